using System;
using System.Collections.Concurrent;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Text;
using System.Threading;
using BelreRio;
using CysabexStudioClass;
using CysabexStudioClass.Net.Tcp.Client;
using DorriLix;
using PriteTix;
using Xunit;

namespace SelnoRex.Tests
{
    /// <summary>
    /// The main server and the sub-server SelnoRexSub1 (seeded by db/schema.sql), each run under mono-service from a
    /// temp copy of its output folder, on the real ports. The main server's settings say WatchMsg/RoamMsg/HideTopUser
    /// but it has no licence. Users sdta/sdtb are online on this sub-server (as the info service's login leaves them),
    /// sdtb has sdta as a friend, sdtd is on the peer SelnoRexSub2, sdtc is offline; group sdtgrp: sdta admin, sdtb.
    /// A meeting server stand-in for plug-in 032 answers on 10999 in the test process.
    /// </summary>
    public sealed class SubServerProcess : IDisposable
    {
        public const string Name = "SelnoRexSub1", Peer = "SelnoRexSub2", PeerKeys = "sub2key", PeerId = "sdtpeer";
        public readonly MainServerProcess Main = new MainServerProcess();
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "seldetra-test-" + Guid.NewGuid().ToString("N"));
        readonly TcpChannel _meeting;

        public static string Conn(string db)
        {
            return "Server=127.0.0.1;Port=3306;Database=" + db + ";Uid=selnorex;Pwd=selnorex;CharSet=utf8mb4";
        }

        public static DataTable Rows(string db, string sql, params object[] values)
        {
            return new MineVo.MineVo(Conn(db), MineVo.DataBaseType.MySql).DTList(sql, values.Select((v, i) => "p" + i).ToArray(), values);
        }

        public static void Sql(string db, string sql, params object[] values)
        {
            new MineVo.MineVo(Conn(db), MineVo.DataBaseType.MySql).ModifyDataBase(sql, values.Select((v, i) => "p" + i).ToArray(), values);
        }

        public static void Online(string user, string server = Name)
        {
            Sql("selnorex_user", "Delete From UserOnlineList Where UserNo=@p0", user);
            Sql("selnorex_user", "Insert Into UserOnlineList (UId,UserNo,UserOnline,SubServerName,UserLastDateTime) Values (@p0,@p0,1,@p1,@p2)", user, server, DateTime.Now);
        }

        static void Clean()
        {
            foreach (string t in new[] { "UserOnlineList", "UserFriendList", "MsgGroupUserList" })
                Sql("selnorex_user", "Delete From " + t + " Where UserNo Like 'sdt%'");
            Sql("selnorex_msg", "Delete From MsgTempTable Where Sender Like 'sdt%'");
            GalnoTor.ServerDatabaseClass.SubServerDelete(PeerId);
        }

        public SubServerProcess()
        {
            Clean();
            Online("sdtz"); // left over from an earlier run: cleared at start
            Sql("selnorex_user", "Insert Into UserFriendList (cid,UserNo,FriendId) Values ('sdt1','sdtb','sdta')");
            Sql("selnorex_user", "Insert Into MsgGroupUserList (MsgGroupId,UserNo,IsAdmin) Values ('sdtgrp','sdta',3),('sdtgrp','sdtb',0)");
            Assert.True(GalnoTor.ServerDatabaseClass.SubServerAdd(PeerId, Peer, PeerKeys, "127.0.0.1", ""));

            _meeting = new TcpChannel(new System.Collections.Hashtable { { "port", 10999 }, { "name", "sdt-meeting" } }, null, null);
            ChannelServices.RegisterChannel(_meeting, false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(MeetingStandIn), "MiviLixClass", WellKnownObjectMode.Singleton);

            DataTable cfg = new DataTable();
            cfg.ReadXml(Path.Combine(Main.Dir, "Config.xml"));
            foreach (DataRow r in cfg.Rows)
                if (r["ItemName"].ToString().StartsWith("Is")) r["ItemValue"] = "True";
            cfg.WriteXml(Path.Combine(Main.Dir, "Config.xml"), XmlWriteMode.WriteSchema);
            Main.Start();

            string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            string from = Path.GetFullPath(Path.Combine(bin, "..", "..", "..", "..", "028_SeldeTra", "bin", Path.GetFileName(Path.GetDirectoryName(bin)), "net48"));
            foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string to = Path.Combine(Dir, f.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            Directory.CreateDirectory(Path.Combine(Dir, "MAC_Constraint"));
            File.WriteAllLines(Path.Combine(Dir, "MAC_Constraint", "Allow.txt"), new[] { "MAC-A1", "MAC-A2", "MAC-B" });

            ProcessStartInfo psi = new ProcessStartInfo("mono-service", "-l:" + Path.Combine(Dir, "SeldeTra.lock") + " -d:" + Dir + " " + Path.Combine(Dir, "SeldeTra.exe"));
            psi.UseShellExecute = false;
            psi.EnvironmentVariables.Remove("SELNOREX_SERVICE_LIST");
            using (Process p = Process.Start(psi)) p.WaitForExit();
            // the copy may bring the plug-in registrations of a sub-server started from its own folder: the port tells it is up
            Assert.True(MainServerProcess.WaitFor(() => Directory.GetFiles(Path.Combine(Dir, "Server_Plug_in"), "*.plugin").Length == 4 && MainServerProcess.Listening(9660), 90),
                "sub-server did not start:\n" + Log);
            Online("sdta");
            Online("sdtb");
            Online("sdtd", Peer);
        }

        public string Log
        {
            get { return Directory.Exists(Path.Combine(Dir, "SystemLog")) ? string.Join("\n", Directory.GetFiles(Path.Combine(Dir, "SystemLog")).Select(File.ReadAllText)) : ""; }
        }

        public string Ini(string name)
        {
            string f = Path.Combine(Dir, "SubConfig", name);
            return File.Exists(f) ? CysabexJM.JMin(File.ReadAllText(f), Name) : null;
        }

        public void Dispose()
        {
            string lockFile = Path.Combine(Dir, "SeldeTra.lock");
            if (File.Exists(lockFile))
            {
                Process.Start("kill", "-TERM " + File.ReadAllText(lockFile).Trim()).WaitForExit();
                MainServerProcess.WaitFor(() => !File.Exists(lockFile) && !MainServerProcess.Listening(9660), 15);
            }
            foreach (string l in Directory.GetFiles(Dir, "*.lock"))
                try { Process.Start("kill", "-KILL " + File.ReadAllText(l).Trim()).WaitForExit(); } catch { }
            Process.Start("pkill", "-KILL -f " + Dir).WaitForExit();
            Main.Dispose();
            ChannelServices.UnregisterChannel(_meeting);
            Clean();
            try { Directory.Delete(Dir, true); } catch { }
        }
    }

    /// <summary>Meeting server stand-in on 10999 (plug-in 032 calls TestConn, then LogoutRoom when a user leaves).</summary>
    public class MeetingStandIn : MarshalByRefObject, MiviLix_Info_Interface.MiviLix_Info_Interface
    {
        public static volatile bool Tested;
        public static readonly ConcurrentQueue<string> LoggedOut = new ConcurrentQueue<string>();
        public string TestConn() { Tested = true; return "CysabexStudio"; }
        public void LogoutRoom(string UserId) { LoggedOut.Enqueue(UserId); }
        public DataTable GetRoomList() { throw new NotSupportedException(); }
        public bool CreateRoom(string RoomId, string RoomName, string RoomPass, string RoomDetail, string RoomType, string UserId) { throw new NotSupportedException(); }
        public bool DeleteRoom(string RoomId, string RoomPass, string UserId) { throw new NotSupportedException(); }
        public DataTable GetRoomUserList(string RoomId) { throw new NotSupportedException(); }
        public bool LoginRoom(string UserId, string UserName, string RoomId, string RoomPass) { throw new NotSupportedException(); }
        public void LogoutRoom(string RoomId, string UserId) { throw new NotSupportedException(); }
        public override object InitializeLifetimeService() { return null; }
    }

    /// <summary>A desktop client's TCP connection to the sub-server (9660), sending SelnoRex_Msg_Sturct as 018 does.</summary>
    sealed class SubClient : IDisposable
    {
        readonly CysabexStudioTcpClientClass _c = new CysabexStudioTcpClientClass();
        readonly BlockingCollection<SelnoRex_Msg_Sturct> _in = new BlockingCollection<SelnoRex_Msg_Sturct>();
        public volatile bool Closed;
        string _user;
        Stopwatch _since;

        public SubClient()
        {
            _c.OnReceive += (s, b) => _in.Add((SelnoRex_Msg_Sturct)SelnoRex_Standard_Class.BytesToObject(b));
            _c.OnConnectClose += (s, e) => Closed = true;
            Assert.True(_c.ConnectToServer("127.0.0.1", 9660));
        }

        /// <summary>Signs on (USNA, MAC in ToUserNo and OtherData, state in Detail) and waits for the USNA answer.</summary>
        public static SubClient SignOn(string user, string mac)
        {
            SubClient c = new SubClient();
            c.Send("USNA", user, mac, "1", mac);
            c.Expect("USNA");
            c._user = user;
            c._since = Stopwatch.StartNew();
            return c;
        }

        public string Send(string head, string user, string to, object detail = null, object other = null, string id = null)
        {
            SelnoRex_Msg_Sturct m = new SelnoRex_Msg_Sturct { Id = id ?? Guid.NewGuid().ToString("N"), DataHead = head, UserNo = user, ToUserNo = to, OtherData = other };
            m.Detail = detail is string ? Encoding.UTF8.GetBytes((string)detail) : (byte[])detail;
            Assert.True(_c.SendData(SelnoRex_Standard_Class.ObjectToBytes(m)));
            return m.Id;
        }

        /// <summary>The next message with this head (others are skipped).</summary>
        public SelnoRex_Msg_Sturct Expect(string head, Func<SelnoRex_Msg_Sturct, bool> match = null, int ms = 8000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            SelnoRex_Msg_Sturct m;
            while (_in.TryTake(out m, Math.Max(0, ms - (int)sw.ElapsedMilliseconds)))
                if (m.DataHead == head && (match == null || match(m))) return m;
            throw new Xunit.Sdk.XunitException("no " + head + " arrived");
        }

        public void Dispose()
        {
            if (_user != null && !Closed)
            {
                Thread.Sleep(Math.Max(0, 1500 - (int)_since.ElapsedMilliseconds)); // the server ends the sign-on (1 s) before it reads USQT
                Send("USQT", _user, null);
                Thread.Sleep(300);
            }
            _c.Close();
        }
    }

    [Collection("ProgramFolderFiles")]
    public class SeldeTraTests : IClassFixture<SubServerProcess>
    {
        readonly SubServerProcess F;
        public SeldeTraTests(SubServerProcess f)
        {
            F = f;
            SubServerProcess.Online("sdta");
            SubServerProcess.Online("sdtb");
        }

        static bool Wait(Func<bool> cond, int seconds = 10) { return MainServerProcess.WaitFor(cond, seconds); }

        [Fact]
        public void Start_RegistersWithMain_PullsSettings_ListensAndLoadsPlugins()
        {
            Assert.Contains("*已连接主控服务器远端数据!", F.Log);
            Assert.Contains("*已通知辅助服务器并联!", F.Log);
            Assert.Contains("平行服务器:" + SubServerProcess.Name + ",进行连接", F.Main.Log); // VADE accepted
            Assert.Equal(SubServerProcess.Conn("selnorex_user"), F.Ini("ConfigUserData.ini"));
            Assert.Equal("MYSQL", File.ReadAllText(Path.Combine(F.Dir, "SubConfig", "ConfigDataBaseType.ini")).Trim('\uFEFF'));
            Assert.True(MainServerProcess.Listening(9661), "info service");
            Assert.True(MainServerProcess.Listening(9669));
            Assert.Equal(0, SubServerProcess.Rows("selnorex_user", "Select UserNo From UserOnlineList Where UserNo='sdtz'").Rows.Count);
        }

        [Fact]
        public void LicenceGate_NoLicenceFromMain_KeepsWatchRoamHideOff()
        {
            Assert.False(File.Exists(Path.Combine(F.Dir, "SubConfig", "License.ini")));
            Assert.Equal(new[] { "False", "False", "False" }, new[] { F.Ini("Other1.ini"), F.Ini("Other2.ini"), F.Ini("Other3.ini") });
        }

        [Fact]
        public void SignOn_AllowedMac_TellsFriends_SecondMacEndsFirst_OtherMacRefused()
        {
            using (SubClient b = SubClient.SignOn("sdtb", "MAC-B"))
            using (SubClient a = SubClient.SignOn("sdta", "MAC-A1"))
            {
                b.Expect("USOL", m => m.UserNo == "sdta");
                using (SubClient a2 = SubClient.SignOn("sdta", "MAC-A2"))
                {
                    a.Expect("URTL");
                    Assert.True(Wait(() => a.Closed));
                }
            }
            using (SubClient x = new SubClient())
            {
                x.Send("USNA", "sdtc", "MAC-X", "1", "MAC-X");
                Assert.True(Wait(() => x.Closed));
            }
        }

        [Fact]
        public void Presence_UsolAnsweredUtct_UpdatesOnlineList_UsqtSignsOff()
        {
            Func<DataTable> row = () => SubServerProcess.Rows("selnorex_user", "Select UserOnline From UserOnlineList Where UserNo='sdta'");
            using (SubClient b = SubClient.SignOn("sdtb", "MAC-B"))
            {
                SubClient a = SubClient.SignOn("sdta", "MAC-A1");
                a.Send("USOL", "sdta", null, "2");
                a.Expect("UTCT");
                b.Expect("USOL", m => m.UserNo == "sdta" && Encoding.UTF8.GetString(m.Detail) == "2");
                Assert.True(Wait(() => Convert.ToInt32(row().Rows[0][0]) == 2));
                a.Dispose(); // USQT
                b.Expect("USOL", m => m.UserNo == "sdta" && Encoding.UTF8.GetString(m.Detail) == "0");
                Assert.True(Wait(() => row().Rows.Count == 0));
            }
        }

        [Fact]
        public void Umsg_ToOnlineUserArrives_ToOfflineUserIsKept()
        {
            using (SubClient b = SubClient.SignOn("sdtb", "MAC-B"))
            using (SubClient a = SubClient.SignOn("sdta", "MAC-A1"))
            {
                string id = a.Send("UMSG", "sdta", "sdtb", "hi");
                Assert.Equal("hi", Encoding.UTF8.GetString(b.Expect("UMSG", m => m.Id == id).Detail));
                string off = a.Send("UMSG", "sdta", "sdtc", "later");
                Assert.True(Wait(() => SubServerProcess.Rows("selnorex_msg", "Select MsgId From MsgTempTable Where MsgId=@p0 And UserNo='sdtc'", off).Rows.Count == 1));
                Thread.Sleep(500); // WatchMsg is off: nothing recorded
                Assert.Equal(0, SubServerProcess.Rows("selnorex_msg", "Select MsgId From MsgTempRecordTable Where Sender='sdta'").Rows.Count);
            }
        }

        [Fact]
        public void BulkSend_UgsmAndUsgf_OneMessagePerUser()
        {
            using (SubClient b = SubClient.SignOn("sdtb", "MAC-B"))
            using (SubClient a = SubClient.SignOn("sdta", "MAC-A1"))
            {
                a.Send("UGSM", "sdta", "sdtb\tsdtc", "all");
                Assert.Equal("all", Encoding.UTF8.GetString(b.Expect("UMSG").Detail));
                Assert.True(Wait(() => SubServerProcess.Rows("selnorex_msg", "Select MsgId From MsgTempTable Where UserNo='sdtc' And Sender='sdta'").Rows.Count >= 1));
                a.Send("USGF", "sdta", "sdtb\t", "file");
                Assert.Equal("sdtb", b.Expect("USGF").ToUserNo);
            }
        }

        [Fact]
        public void MessageGroup_HeadsReachOnlineMembersAndAdmins()
        {
            using (SubClient b = SubClient.SignOn("sdtb", "MAC-B"))
            using (SubClient a = SubClient.SignOn("sdta", "MAC-A1"))
            {
                foreach (string head in new[] { "UGMS", "UGOT", "UGAD", "UGAQ" })
                {
                    b.Send(head, "sdtb", "MsgGroup", "sdtb", null, "sdtgrp");
                    a.Expect(head, m => m.Id == "sdtgrp");
                }
                DataTable members = new DataTable("Members");
                members.Columns.Add("UserNo");
                members.Columns.Add("SubServerName");
                members.Rows.Add("sdtb", SubServerProcess.Name);
                a.Send("UGDL", "sdta", "MsgGroup", SelnoRex_Standard_Class.ObjectToBytes(members), null, "sdtgrp");
                b.Expect("UGDL", m => m.Id == "sdtgrp");
            }
        }

        [Fact]
        public void PluginData_Notices_And_UdpRegistry_PISD_NOTI_UURP()
        {
            using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            using (SubClient b = SubClient.SignOn("sdtb", "MAC-B"))
            using (SubClient a = SubClient.SignOn("sdta", "MAC-A1"))
            {
                udp.Client.ReceiveTimeout = 5000;
                byte[] hello = SelnoRex_Standard_Class.ObjectToBytes(new SelnoRex_Msg_Sturct { DataHead = "UTCI", UserNo = "sdtb" });
                udp.Send(hello, hello.Length, new IPEndPoint(IPAddress.Loopback, 9660));
                IPEndPoint from = null;
                SelnoRex_Msg_Sturct uurp = (SelnoRex_Msg_Sturct)SelnoRex_Standard_Class.BytesToObject(udp.Receive(ref from));
                Assert.Equal("UURP", uurp.DataHead);
                Assert.Equal(udp.Client.LocalEndPoint.ToString(), uurp.OtherData);

                a.Send("PISD", "sdta", "sdtb", "plug", (int)CysabexSendtoType.SendToUser);
                Assert.Equal("plug", Encoding.UTF8.GetString(b.Expect("PISD").Detail));

                a.Send("NOTI", "sdta", "{sdtb}", "notice", "0");
                while (((SelnoRex_Msg_Sturct)SelnoRex_Standard_Class.BytesToObject(udp.Receive(ref from))).DataHead != "NOTI") { }
            }
        }

        [Fact]
        public void TwoSubServers_UserReachesUserOnPeer_Through9669_ElseThroughMain()
        {
            SubServerProcess.Online("sdtd", SubServerProcess.Peer);
            using (SubClient a = SubClient.SignOn("sdta", "MAC-A1"))
            {
                BlockingCollection<SelnoRex_Server_NetDataStruct> got = new BlockingCollection<SelnoRex_Server_NetDataStruct>();
                CysabexStudioTcpClientClass peer = new CysabexStudioTcpClientClass();
                peer.OnReceive += (s, b) => got.Add((SelnoRex_Server_NetDataStruct)SelnoRex_Standard_Class.BytesToObject(b));
                Assert.True(peer.ConnectToServer("127.0.0.1", 9669));
                peer.SendData(SelnoRex_Standard_Class.ObjectToBytes(new SelnoRex_Server_NetDataStruct { DataHead = "SUNA", ServerName = SubServerProcess.Peer }));
                Thread.Sleep(500);
                string id = a.Send("UMSG", "sdta", "sdtd", "via 9669");
                SelnoRex_Server_NetDataStruct d;
                Assert.True(got.TryTake(out d, 5000));
                Assert.Equal(new[] { "UMSG", "sdtd", id }, new[] { d.DataHead, d.ToUserId, d.Id });

                string back = Guid.NewGuid().ToString("N");
                byte[] msg = SelnoRex_Standard_Class.ObjectToBytes(new SelnoRex_Msg_Sturct { Id = back, DataHead = "UMSG", UserNo = "sdtd", ToUserNo = "sdta" });
                peer.SendData(SelnoRex_Standard_Class.ObjectToBytes(new SelnoRex_Server_NetDataStruct { DataHead = "UMSG", ServerName = SubServerProcess.Peer, ToUserId = "sdta", Detail = msg }));
                a.Expect("UMSG", m => m.Id == back);
                peer.Close();

                using (SubServerConnection main = new SubServerConnection())
                {
                    main.Vade(SubServerProcess.Peer, SubServerProcess.PeerKeys);
                    Assert.True(Wait(() => SubServerProcess.Rows("selnorex_main", "Select SubServerName From SubServerList Where SubServerName=@p0 And SubServerState=1", SubServerProcess.Peer).Rows.Count == 1));
                    id = a.Send("UMSG", "sdta", "sdtd", "via main");
                    SelnoRex_Server_NetDataStruct? m;
                    while ((m = main.Next(5000)) != null && m.Value.DataHead != "UMSG") { }
                    Assert.Equal(id, m.Value.Id);
                    Assert.Equal(SubServerProcess.Name, m.Value.ServerName);
                }
            }
        }

        [Fact]
        public void Plugin001_DroppedFileIsSentAndRemoved()
        {
            using (SubClient b = SubClient.SignOn("sdtb", "MAC-B"))
            {
                string file = Path.Combine(F.Dir, "Server_Plug_in", "Abet_File", "ServerMsgList", "sdt.sisenmsg");
                File.WriteAllText(file, "True\nsdta\nsdtb\nFalse\nhello\ndrop");
                SelnoRex_UserMsg_Sturct um = (SelnoRex_UserMsg_Sturct)SelnoRex_Standard_Class.BytesToObject(b.Expect("UMSG", null, 10000).Detail);
                Assert.Equal("hello<br>drop", um.Detail);
                Assert.True(Wait(() => !File.Exists(file)));
            }
        }

        [Fact]
        public void Plugin032_UserLeaving_IsLoggedOutOfMeetingRooms()
        {
            Assert.True(Wait(() => MeetingStandIn.Tested, 15), "plug-in never reached the meeting server");
            SubClient.SignOn("sdta", "MAC-A1").Dispose();
            Assert.True(Wait(() => MeetingStandIn.LoggedOut.Contains("sdta")));
        }
    }
}
