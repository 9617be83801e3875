using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BelreRio;
using CysabexStudioClass.Net.Tcp.Client;
using DorriLix;
using Xunit;
using S = GalnoTor.ServerDatabaseClass;

namespace SelnoRex.Tests
{
    /// <summary>
    /// The main server (022_IxlaVo's output folder, copied to a temp folder) run under mono-service on its real
    /// ports 9667/9668; it starts its two services through the service-manager stand-in (services.list).
    /// </summary>
    public sealed class MainServerProcess : IDisposable
    {
        public readonly string Dir;
        string LockFile { get { return Path.Combine(Dir, "IxlaVo.lock"); } }

        public MainServerProcess()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            string config = Path.GetFileName(Path.GetDirectoryName(bin));
            string root = Path.GetFullPath(Path.Combine(bin, "..", "..", "..", ".."));
            string from = Path.Combine(root, "022_IxlaVo", "bin", config, "net48");
            Dir = Path.Combine(Path.GetTempPath(), "ixlavo-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            foreach (string f in Directory.GetFiles(from))
                File.Copy(f, Path.Combine(Dir, Path.GetFileName(f)));
        }

        public void Start()
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono-service", "-l:" + LockFile + " -d:" + Dir + " " + Path.Combine(Dir, "IxlaVo.exe"));
            psi.UseShellExecute = false;
            psi.EnvironmentVariables.Remove("SELNOREX_SERVICE_LIST");
            bool busy = Listening(9667) || Listening(9668);
            if (!busy)
                using (Process p = Process.Start(psi)) p.WaitForExit();
            if (busy || !WaitFor(() => Listening(9667) && Listening(9668) && File.Exists(Path.Combine(Dir, "SelnoRex-Main-DataRevise-Service.lock"))))
            {
                string log = Log;
                Dispose(); // a failed fixture is not disposed by xunit
                Assert.True(false, busy ? "ports 9667/9668 are in use" : "main server did not start:\n" + log);
            }
        }

        public void Stop()
        {
            if (!File.Exists(LockFile)) return;
            Process.Start("kill", "-TERM " + File.ReadAllText(LockFile).Trim()).WaitForExit();
            // the services it started stop after it, each removing its own lock (it waits up to 30 s for each, and the
            // revise service lets its running pass end first)
            WaitFor(() => Directory.GetFiles(Dir, "*.lock").Length == 0 && !Listening(9667) && !Listening(9668), 60);
        }

        public string Log
        {
            get { return Directory.Exists(Path.Combine(Dir, "SystemLog")) ? string.Join("\n", Directory.GetFiles(Path.Combine(Dir, "SystemLog")).Select(File.ReadAllText)) : ""; }
        }

        public static bool Listening(int port)
        {
            try { using (TcpClient c = new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }

        public static bool WaitFor(Func<bool> cond, int seconds = 30)
        {
            for (int i = 0; i < seconds * 10; i++)
            {
                // a file still being written by the program under test is shared-locked under Mono: look again
                try { if (cond()) return true; } catch (IOException) { }
                Thread.Sleep(100);
            }
            return cond();
        }

        public void Dispose()
        {
            if (!Directory.Exists(Dir)) return;
            Stop();
            foreach (string l in Directory.GetFiles(Dir, "*.lock"))
                try { Process.Start("kill", "-KILL " + File.ReadAllText(l).Trim()).WaitForExit(); } catch { }
            try { Directory.Delete(Dir, true); } catch { }
        }
    }

    /// <summary>A sub-server's connection to the main server's TCP hub (9667), as 028 makes it.</summary>
    sealed class SubServerConnection : IDisposable
    {
        public readonly CysabexStudioTcpClientClass Client = new CysabexStudioTcpClientClass();
        public readonly System.Collections.Concurrent.BlockingCollection<SelnoRex_Server_NetDataStruct> Received = new System.Collections.Concurrent.BlockingCollection<SelnoRex_Server_NetDataStruct>();
        public volatile bool Closed;

        public SubServerConnection()
        {
            Client.OnReceive += (s, b) => Received.Add((SelnoRex_Server_NetDataStruct)SelnoRex_Standard_Class.BytesToObject(b));
            Client.OnConnectClose += (s, e) => Closed = true;
            Assert.True(Client.ConnectToServer("127.0.0.1", 9667));
        }

        public void Send(string head, string serverName, string toServerName, byte[] detail)
        {
            SelnoRex_Server_NetDataStruct d = new SelnoRex_Server_NetDataStruct();
            d.Id = Guid.NewGuid().ToString("N");
            d.DataHead = head;
            d.ServerName = serverName;
            d.ToServerName = toServerName;
            d.Detail = detail;
            Assert.True(Client.SendData(SelnoRex_Standard_Class.ObjectToBytes(d)));
        }

        public void Vade(string name, string keys)
        {
            Send("VADE", name, null, Encoding.UTF8.GetBytes(name + "\n" + keys));
        }

        public SelnoRex_Server_NetDataStruct? Next(int ms = 3000)
        {
            SelnoRex_Server_NetDataStruct d;
            return Received.TryTake(out d, ms) ? d : (SelnoRex_Server_NetDataStruct?)null;
        }

        public void Dispose() { Client.Close(); }
    }

    // Uses the program folder's Config.xml (GalnoTor) and the fixed ports 9667/9668.
    [Collection("ProgramFolderFiles")]
    public class IxlaVoTests : IClassFixture<IxlaVoTests.Server>
    {
        public sealed class Server : IDisposable
        {
            public readonly MainServerProcess P;
            public readonly string Id2 = "t" + Guid.NewGuid().ToString("N").Substring(0, 10), Name2 = "Sub2" + Guid.NewGuid().ToString("N").Substring(0, 8);
            public Server()
            {
                Assert.True(S.SubServerAdd(Id2, Name2, "k2", "127.0.0.1", ""));
                try { P = new MainServerProcess(); P.Start(); }
                catch { S.SubServerDelete(Id2); throw; }
            }
            public void Dispose()
            {
                P.Dispose();
                S.SubServerDelete(Id2);
            }
        }

        const string Name1 = "SelnoRexSub1", Keys1 = "sub1key"; // seeded by db/schema.sql
        readonly Server F;
        public IxlaVoTests(Server f)
        {
            F = f;
            // a sub-server closed by the test before is logged out by the server a moment later
            Assert.True(MainServerProcess.WaitFor(() => State(Name1) == 0 && State(F.Name2) == 0, 10));
        }

        static int State(string name)
        {
            return S.GetSubServerList().Rows.Cast<DataRow>().Where(r => r["SubServerName"].ToString() == name).Select(r => Convert.ToInt32(r["SubServerState"])).Single();
        }

        static SelnoRex_Server_RMT_Interface Remote
        {
            get { return (SelnoRex_Server_RMT_Interface)Activator.GetObject(typeof(SelnoRex_Server_RMT_Interface), "tcp://127.0.0.1:9668/IxlaVo_Remoting"); }
        }

        [Fact]
        public void Vade_MatchingKeys_MarksOnline_DisconnectMarksOffline()
        {
            using (SubServerConnection c = new SubServerConnection())
            {
                c.Vade(Name1, Keys1);
                Assert.True(MainServerProcess.WaitFor(() => State(Name1) == 1, 10));
            }
            Assert.True(MainServerProcess.WaitFor(() => State(Name1) == 0, 10));
        }

        [Fact]
        public void Vade_WrongKeys_ClosesConnection()
        {
            using (SubServerConnection c = new SubServerConnection())
            {
                c.Vade(Name1, "wrong");
                Assert.True(MainServerProcess.WaitFor(() => c.Closed, 10));
            }
        }

        [Fact]
        public void Lser_IsSentToAllConnections()
        {
            using (SubServerConnection b = new SubServerConnection())
            {
                // the server takes a connection in on a pool thread: b's own LSER coming back shows it has b
                b.Send("LSER", F.Name2, null, new byte[0]);
                Assert.Equal(F.Name2, b.Next().Value.ServerName);
                using (SubServerConnection a = new SubServerConnection())
                {
                    a.Send("LSER", Name1, null, new byte[0]);
                    Assert.Equal("LSER", a.Next().Value.DataHead);
                    Assert.Equal(Name1, b.Next().Value.ServerName);
                }
            }
        }

        [Fact]
        public void OtherHead_GoesToToServerName_OnlyFromValidatedSender()
        {
            using (SubServerConnection a = new SubServerConnection())
            using (SubServerConnection b = new SubServerConnection())
            {
                a.Send("UMSG", Name1, F.Name2, new byte[] { 1 }); // not validated yet: dropped
                a.Vade(Name1, Keys1);
                b.Vade(F.Name2, "k2");
                Assert.True(MainServerProcess.WaitFor(() => State(Name1) == 1 && State(F.Name2) == 1, 10));
                a.Send("UMSG", Name1, F.Name2, new byte[] { 2 });
                SelnoRex_Server_NetDataStruct got = b.Next().Value;
                Assert.Equal(new byte[] { 2 }, got.Detail);
                Assert.Null(b.Next(500));
                Assert.Null(a.Next(500));
            }
        }

        [Fact]
        public void OtherHead_ToServerNotConnected_GoesNowhere()
        {
            using (SubServerConnection a = new SubServerConnection())
            using (SubServerConnection b = new SubServerConnection())
            {
                a.Vade(Name1, Keys1);
                Assert.True(MainServerProcess.WaitFor(() => State(Name1) == 1, 10));
                a.Send("UMSG", Name1, F.Name2, new byte[] { 3 });
                Assert.Null(b.Next(1000));
                Assert.Null(a.Next(100));
            }
        }

        [Fact]
        public void DataService_AnswersCompanyValidationConnStringsAndLists()
        {
            SelnoRex_Server_RMT_Interface r = Remote;
            Assert.Equal("CysabexStudio2011Service", r.Company);
            Assert.False(r.SubServerOnline(Name1, "wrong"));
            Assert.Null(r.GetUserDataBaseConnStr(Name1, "wrong"));
            Assert.True(r.SubServerOnline(Name1, Keys1));
            Assert.Contains("Database=selnorex_user", r.GetUserDataBaseConnStr(Name1, Keys1));
            Assert.Contains("Database=selnorex_usericon", r.GetUserIconDataBaseConnStr(Name1, Keys1));
            Assert.Contains("Database=selnorex_msg", r.GetUserMsgDataBaseConnStr(Name1, Keys1));
            Assert.Contains("Database=selnorex_main", r.GetMainDataBaseConnStr(Name1, Keys1));
            Assert.Equal("MYSQL", r.GetDataBaseType(Name1, Keys1));
            Assert.Null(r.GetLicense());

            using (SubServerConnection b = new SubServerConnection())
            {
                b.Vade(F.Name2, "k2");
                Assert.True(MainServerProcess.WaitFor(() => State(F.Name2) == 1, 10));
                DataTable list = r.GetSubServerList(Name1, Keys1);
                Assert.Contains(F.Name2, list.Rows.Cast<DataRow>().Select(x => x["SubServerName"].ToString()));
                Assert.DoesNotContain(Name1, list.Rows.Cast<DataRow>().Select(x => x["SubServerName"].ToString()));
            }
        }
    }

    [Collection("ProgramFolderFiles")]
    public class IxlaVoStartStopTests
    {
        [Fact]
        public void Start_ResetsSubServers_OpensPortsAndServices_StopClosesThem()
        {
            using (MainServerProcess p = new MainServerProcess())
            {
                Assert.True(S.SubServerValidate("SelnoRexSub1", "sub1key"));
                p.Start();
                Assert.DoesNotContain("SelnoRexSub1", S.GetSubServerList("x").Rows.Cast<DataRow>().Select(r => r["SubServerName"].ToString()));
                Assert.True(File.Exists(Path.Combine(p.Dir, "SelnoRex-Main-Data-Service.lock")));
                Assert.True(MainServerProcess.WaitFor(() => p.Log.Contains("已启用主控数据修正服务。"), 30));
                p.Stop();
                Assert.False(MainServerProcess.Listening(9667));
                Assert.False(MainServerProcess.Listening(9668));
                Assert.Empty(Directory.GetFiles(p.Dir, "*.lock").Select(Path.GetFileName));
                Assert.Contains("-----------停止服务-----------", p.Log);
            }
        }

        [Fact]
        public void OpenReport_OpensPortProbeFormAndExits()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IxlaVo.exe");
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" OpenReport");
            psi.UseShellExecute = false;
            using (Process p = Process.Start(psi))
            {
                Assert.True(p.WaitForExit(30000));
                Assert.Equal(0, p.ExitCode);
            }
        }
    }
}
