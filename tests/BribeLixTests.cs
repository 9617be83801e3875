using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using BelreRio;
using CysabexStudioClass;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SelnoRex.Tests
{
    /// <summary>
    /// Installs the info service (BribeLix.exe, "SelnoRex-Sub-Info-Service") into a folder of its own with the
    /// SubConfig\ files the sub-server writes (JMout connection strings, MariaDB), seeds users "blxa"/"blxb",
    /// and starts it the way the sub-server does: CysabexTools.SystemServiceStart through a service list.
    /// </summary>
    public class BribeLixService : IDisposable
    {
        public const string ServiceName = "SelnoRex-Sub-Info-Service";
        public const string ServerName = "BlxSub";
        public const string HttpBase = "http://127.0.0.1:9671/SelnoRex_WebService/";
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "bribelix_" + Guid.NewGuid().ToString("N"));

        public static string Conn(string db)
        {
            return "Server=127.0.0.1;Port=3306;Database=" + db + ";Uid=selnorex;Pwd=selnorex;CharSet=utf8mb4";
        }

        public static bool Sql(string db, string sql, params object[] values)
        {
            string[] items = Enumerable.Range(0, values.Length).Select(i => "p" + i).ToArray();
            return new MineVo.MineVo(Conn(db), MineVo.DataBaseType.MySql).ModifyDataBase(sql, items, values);
        }

        public static DataTable Rows(string db, string sql, params object[] values)
        {
            string[] items = Enumerable.Range(0, values.Length).Select(i => "p" + i).ToArray();
            return new MineVo.MineVo(Conn(db), MineVo.DataBaseType.MySql).DTList(sql, items, values);
        }

        /// <summary>An offline message (MsgTempTable) from blxb to blxa, as the sub-server stores it.</summary>
        public static void AddOfflineMsg(string msgId, string text)
        {
            SelnoRex_UserMsg_Sturct um = new SelnoRex_UserMsg_Sturct { UserNo = "blxb", ToUserNo = "blxa", Detail = text, MsgDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
            SelnoRex_Msg_Sturct m = new SelnoRex_Msg_Sturct { Id = msgId, DataHead = "UMSG", UserNo = "blxb", ToUserNo = "blxa", Detail = SelnoRex_Standard_Class.ObjectToBytes(um) };
            Sql("selnorex_msg", "Insert Into MsgTempTable (MsgId,UserNo,Sender,MsgDetail,MsgCreateTime) Values (@p0,@p1,@p2,@p3,@p4)",
                msgId, "blxa", "blxb", SelnoRex_Standard_Class.ObjectToBytes(m), DateTime.Now);
        }

        public BribeLixService()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Dir);
            foreach (string f in Directory.GetFiles(bin, "*.dll").Concat(Directory.GetFiles(bin, "BribeLix.exe*")))
            {
                File.Copy(f, Path.Combine(Dir, Path.GetFileName(f)));
            }
            string sub = Directory.CreateDirectory(Path.Combine(Dir, "SubConfig")).FullName;
            DataTable cfg = new DataTable("SystemConfig");
            cfg.Columns.Add("ItemName");
            cfg.Columns.Add("ItemValue");
            cfg.Rows.Add("ServerName", ServerName);
            cfg.WriteXml(Path.Combine(sub, "SubConfig.xml"), XmlWriteMode.WriteSchema);
            File.AppendAllText(Path.Combine(sub, "ConfigDataBaseType.ini"), "MYSQL", Encoding.UTF8);
            File.AppendAllText(Path.Combine(sub, "ConfigUserData.ini"), CysabexJM.JMout(Conn("selnorex_user"), ServerName), Encoding.UTF8);
            File.AppendAllText(Path.Combine(sub, "ConfigUserIcon.ini"), CysabexJM.JMout(Conn("selnorex_usericon"), ServerName), Encoding.UTF8);
            File.AppendAllText(Path.Combine(sub, "ConfigUserMsg.ini"), CysabexJM.JMout(Conn("selnorex_msg"), ServerName), Encoding.UTF8);
            Directory.CreateDirectory(Path.Combine(Dir, "SelnoRex-Mobile-WebService"));
            File.WriteAllText(Path.Combine(Dir, "SelnoRex-Mobile-WebService", "android.txt"), "2.5.1\nhttp://example.invalid/app.apk");
            Directory.CreateDirectory(Path.Combine(Dir, "Server_Plug_in", "Abet_File", "ServerMsgList"));
            File.WriteAllText(Path.Combine(Dir, "services.list"), ServiceName + "=BribeLix.exe\n");
            Seed();
            Assert.True(WithServiceList(() => CysabexTools.SystemServiceStart(ServiceName)), "service did not start");
            for (int i = 0; i < 100 && Get("Cmd=GetVersion&platform=android") == null; i++)
            {
                System.Threading.Thread.Sleep(200);
            }
        }

        private T WithServiceList<T>(Func<T> f)
        {
            string old = Environment.GetEnvironmentVariable("SELNOREX_SERVICE_LIST");
            Environment.SetEnvironmentVariable("SELNOREX_SERVICE_LIST", Path.Combine(Dir, "services.list"));
            try { return f(); }
            finally { Environment.SetEnvironmentVariable("SELNOREX_SERVICE_LIST", old); }
        }

        private static void Seed()
        {
            string[] u = { "selnorex_user" };
            Sql(u[0], "Delete From UserList Where UserNo In (@p0,@p1,@p2)", "blxa", "blxb", "blxc");
            Sql(u[0], "Delete From UserOnlineList Where UserNo In (@p0,@p1)", "blxa", "blxb");
            Sql(u[0], "Delete From UserFriendList Where UserNo In (@p0,@p1)", "blxa", "blxb");
            Sql(u[0], "Delete From UserFriendGroupList Where UserNo In (@p0,@p1)", "blxa", "blxb");
            Sql(u[0], "Delete From WorkGroup Where WorkGroupId = @p0", "blxwg");
            Sql(u[0], "Delete From WorkGroupUserList Where WorkGroupId = @p0", "blxwg");
            Sql(u[0], "Delete From MsgGroupList Where MsgGroupId = @p0", "blxmg");
            Sql(u[0], "Delete From MsgGroupUserList Where MsgGroupId = @p0", "blxmg");
            Sql(u[0], "Delete From UserSigninTable Where UserNo = @p0", "blxa");
            Sql("selnorex_msg", "Delete From MsgTempTable Where UserNo = @p0", "blxa");
            foreach (string[] r in new[] { new[] { "blxa", "Blx A" }, new[] { "blxb", "Blx B" } })
            {
                Sql(u[0], "Insert Into UserList (UserId,UserNo,UserPass,UserTName,UserSex,UserAge,UserZW,UserState,UserLevel,UserRole,UserDetail) Values (@p0,@p0,@p1,@p2,1,30,'',1,'5','Users','')",
                    r[0], CysabexJM.MD5String("blxpass", true), r[1]);
                Sql(u[0], "Insert Into WorkGroupUserList (WId,UserNo,WorkGroupId) Values (@p0,@p1,@p2)", "wgu-" + r[0], r[0], "blxwg");
            }
            // blxc is in no work group
            Sql(u[0], "Insert Into UserList (UserId,UserNo,UserPass,UserTName,UserSex,UserAge,UserZW,UserState,UserLevel,UserRole,UserDetail) Values (@p0,@p0,@p1,@p0,1,30,'',1,'5','Users','')", "blxc", CysabexJM.MD5String("blxpass", true));
            Sql(u[0], "Insert Into WorkGroup (WorkGroupId,PWorkGroupId,WorkGroupName,SortNum,WorkGroupRestrict) Values (@p0,'1',@p1,0,'')", "blxwg", "BlxGroup");
            Sql(u[0], "Insert Into UserFriendGroupList (UserNo,FriendGroupId,PFriendGroupId,FriendGroupName,FriendGroupSort) Values (@p0,@p1,'1',@p2,-1)", "blxa", "MyFriendblxa", "联系人");
            Sql(u[0], "Insert Into UserFriendList (cid,UserNo,FriendId,FriendGroupId,FriendRemarkName,OnlinePrompt,StopMessage) Values (@p0,@p1,@p2,@p3,'',1,0)", "blxab", "blxa", "blxb", "MyFriendblxa");
            Sql(u[0], "Insert Into MsgGroupList (MsgGroupId,MsgGroupName,MsgGroupDetail,MsgGroupType,MsgGroupLevel,MsgGroupRemark,MsgGroupCreateTime) Values (@p0,@p1,'',0,0,'',@p2)", "blxmg", "BlxChat", DateTime.Now);
            Sql(u[0], "Insert Into MsgGroupUserList (MsgGroupId,UserNo,IsAdmin,MsgGroupUserName,MsgGroupState) Values (@p0,@p1,3,'',0),(@p0,@p2,0,'',0)", "blxmg", "blxa", "blxb");
        }

        /// <summary>GET ?query (JSONP "cb(...)") parsed, or null when nothing answers.</summary>
        public static JObject Get(string query)
        {
            try
            {
                string s = new WebClient { Encoding = Encoding.UTF8 }.DownloadString(HttpBase + "?" + query + "&jsoncallback=cb");
                return s.StartsWith("cb(") ? JObject.Parse(s.Substring(3, s.Length - 4)) : null;
            }
            catch (WebException)
            {
                return null;
            }
        }

        public static string Post(string cmd, object body)
        {
            WebClient wc = new WebClient { Encoding = Encoding.UTF8 };
            return wc.UploadString(HttpBase + "?Cmd=" + cmd, JObject.FromObject(body).ToString());
        }

        public void Dispose()
        {
            WithServiceList(() => { CysabexTools.SystemServiceStop(ServiceName); return 0; });
            System.Diagnostics.Process.Start("pkill", "-KILL -f " + Dir).WaitForExit();
            try { Directory.Delete(Dir, true); } catch { }
        }
    }

    [Collection("Servers")]
    public class BribeLixTests : IClassFixture<BribeLixService>
    {
        private readonly BribeLixService _svc;

        public BribeLixTests(BribeLixService svc)
        {
            _svc = svc;
        }

        private static string[] Column(DataTable dt, string name)
        {
            return dt.Rows.Cast<DataRow>().Select(r => r[name].ToString()).ToArray();
        }

        [Fact]
        public void Remoting_ClientDataApi_AsTheClientConnects()
        {
            BribeLixService.AddOfflineMsg("blxrm1", "remoting hello");
            SelnoRex_RMT_Data.SelnoRex_RMT_Data data = (SelnoRex_RMT_Data.SelnoRex_RMT_Data)Activator.GetObject(
                typeof(SelnoRex_RMT_Data.SelnoRex_RMT_Data), "tcp://127.0.0.1:" + 9661 + "/ZenroTorMESSRemotingClass");

            Assert.Equal("quarotec(ZenroTor)", data.Company);
            Assert.Equal(1, data.ClientUserLogin("blxa", "wrong", "1", "mac-blx", "pc", "1.0"));
            Assert.Equal(0, data.ClientUserLogin("blxa", "blxpass", "1", "mac-blx", "pc", "1.0"));
            Assert.Equal("Blx A", data.ClientGetMyInfo("blxa").Rows[0]["UserTName"]);
            Assert.Contains("blxb", Column(data.ClientUserFriendGetList("blxa"), "FriendId"));
            Assert.Contains("MyFriendblxa", Column(data.ClientUserFriendGetGroupList("blxa"), "FriendGroupId"));
            Assert.Contains("blxwg", Column(data.ClientGetWorkGroupList(), "WorkGroupId"));
            Assert.Contains("blxb", Column(data.ClientGetWorkGroupUserList("blxwg"), "UserNo"));
            Assert.Contains("blxmg", Column(data.ClientMsgGroupGetList("blxa"), "MsgGroupId"));
            Assert.Equal(new[] { "blxrm1" }, data.ClientGetMsgIdList("blxa", "blxpass"));
            SelnoRex_Msg_Sturct msg = (SelnoRex_Msg_Sturct)SelnoRex_Standard_Class.BytesToObject(data.ClientGetMsgDetail("blxa", "blxrm1"));
            Assert.Equal("remoting hello", ((SelnoRex_UserMsg_Sturct)SelnoRex_Standard_Class.BytesToObject(msg.Detail)).Detail);
            Assert.Null(data.ClientGetMsgIdList("blxa", "blxpass"));
            Assert.InRange((data.SubServerDateTime - DateTime.Now).TotalSeconds, -60, 60);
        }

        [Fact]
        public void HttpGet_MobileApi_TokenPasswordAndCalls()
        {
            Assert.Equal(3, (int)BribeLixService.Get("Cmd=Login&userNo=blxa&userPass=wrong")["ResponseStatus"]);
            JObject login = BribeLixService.Get("Cmd=Login&userNo=blxa&userPass=blxpass");
            Assert.Equal(1, (int)login["ResponseStatus"]);
            Assert.StartsWith("blxa\nBlx A\n", (string)login["ResponseDetails"]);
            Assert.Equal(1, (int)BribeLixService.Get("Cmd=Login&userNo=blxc&userPass=blxpass")["ResponseStatus"]);
            string me = "userNo=blxa&token=" + ((string)login["ResponseDetails"]).Split('\n').Last();

            Assert.Equal(0, (int)BribeLixService.Get("Cmd=UserInfoGet&userNo=blxa&friendId=blxb&token=bad")["ResponseStatus"]);
            string info = (string)BribeLixService.Get("Cmd=UserInfoGet&friendId=blxb&" + me)["ResponseDetails"];
            Assert.Contains("<UserTName>Blx B</UserTName>", info);
            Assert.Contains("<IsFriend>1</IsFriend>", info);
            Assert.Contains("blxb\rBlx B\r", (string)BribeLixService.Get("Cmd=ClientGetWorkGroupUserList&workgroupid=blxwg&" + me)["ResponseDetails"]);
            Assert.Contains("\rblxb\r", (string)BribeLixService.Get("Cmd=ClientUserFriendGetListPro&" + me)["ResponseDetails"]);
            Assert.Contains("blxwg\r1\rBlxGroup\r", (string)BribeLixService.Get("Cmd=ClientGetWorkGroupList")["ResponseDetails"]);
            Assert.StartsWith("blxmg\rblxa\rBlxChat\r", (string)BribeLixService.Get("Cmd=ClientMsgGroupGetList&" + me)["ResponseDetails"]);
            Assert.StartsWith("User\nblxb\nBlx B\n", (string)BribeLixService.Get("Cmd=ClientFindUser&findtxt=blxb&" + me)["ResponseDataList"][0]);

            BribeLixService.AddOfflineMsg("blxget1", "get hello");
            Assert.Equal(0, (int)BribeLixService.Get("Cmd=ClientGetMsgList&userNo=blxa&password=x")["ResponseStatus"]);
            string offline = (string)BribeLixService.Get("Cmd=ClientGetMsgList&userNo=blxa&password=blxpass")["ResponseDataList"][0];
            Assert.StartsWith("Msg\nblxb\nblxget1\n", offline);
            Assert.EndsWith("\nget hello", offline);
            Assert.Equal(0, BribeLixService.Rows("selnorex_msg", "Select MsgId From MsgTempTable Where UserNo = @p0", "blxa").Rows.Count);

            Assert.Equal("2.5.1\nhttp://example.invalid/app.apk", (string)BribeLixService.Get("Cmd=GetVersion&platform=android")["ResponseDetails"]);
            Assert.Equal(1, (int)BribeLixService.Get("Cmd=ClientSigninDoSign&userNo=blxa&signinfo=" + Uri.EscapeDataString("blxa\n1\ns1\n正常\n30.1,120.2\n10.0.0.9\nat work"))["ResponseStatus"]);
            Assert.Equal("s1", BribeLixService.Rows("selnorex_user", "Select Sid From UserSigninTable Where UserNo = @p0", "blxa").Rows[0]["Sid"]);
            // blxb signing off with blxa's record id leaves blxa's record as it was
            string cid = (string)BribeLixService.Rows("selnorex_user", "Select Cid From UserSigninTable Where UserNo = @p0", "blxa").Rows[0]["Cid"];
            BribeLixService.Get("Cmd=ClientSigninDoSign&userNo=blxb&signinfo=" + Uri.EscapeDataString("blxb\n" + cid + "\ns1\n正常\n30.1,120.2\n10.0.0.9\nleaving"));
            Assert.Equal(DBNull.Value, BribeLixService.Rows("selnorex_user", "Select SigninDetailDown From UserSigninTable Where Cid = @p0", cid).Rows[0]["SigninDetailDown"]);

            Assert.Equal(0, (int)BribeLixService.Get("Cmd=MsgInterface&userNo=blxa&password=wrong&touserno=blxb&msg=hi")["ResponseStatus"]);
            Assert.Equal(1, (int)BribeLixService.Get("Cmd=MsgInterface&userNo=blxa&password=blxpass&touserno=blxb&msg=hi")["ResponseStatus"]);
            string drop = Directory.GetFiles(Path.Combine(_svc.Dir, "Server_Plug_in", "Abet_File", "ServerMsgList"), "*.sisenmsg").Single();
            Assert.Equal("True\r\nblxa\r\nblxb\r\nFalse\r\nhi", File.ReadAllText(drop, Encoding.UTF8));
        }

        [Fact]
        public void HttpGet_WorkGroupMembers_WithTheTokenLoginHandsBack()
        {
            // as the mobile pages' script fills a group's member list
            string[] login = ((string)BribeLixService.Get("Cmd=Login&userNo=blxa&userPass=blxpass")["ResponseDetails"]).Split('\n');
            string members = (string)BribeLixService.Get("Cmd=ClientGetWorkGroupUserList&workgroupid=blxwg&userNo=blxa&token=" + login[login.Length - 1])["ResponseDetails"];
            Assert.Contains("blxb\rBlx B\r", members);
        }

        [Fact]
        public void HttpPost_ReadChangeCountAndUnknownCmd()
        {
            Assert.Equal("Blx A", (string)JArray.Parse(BribeLixService.Post("ClientGetMyInfo", new { userNo = "blxa" }))[0]["UserTName"]);
            Assert.Equal("True", BribeLixService.Post("ClientModifyUserDetail", new { userNo = "blxa", userPass = "blxpass", Detail = "posted sign" }));
            Assert.Equal("False", BribeLixService.Post("ClientModifyUserDetail", new { userNo = "blxa", userPass = "wrong", Detail = "x" }));
            Assert.Equal("posted sign", BribeLixService.Rows("selnorex_user", "Select UserDetail From UserList Where UserNo = @p0", "blxa").Rows[0]["UserDetail"]);
            Assert.Equal("blxmg", (string)JArray.Parse(BribeLixService.Post("ClientMsgGroupGetList", new { userNo = "blxa" }))[0]["MsgGroupId"]);
            Assert.InRange(int.Parse(BribeLixService.Post("ClientGetUserListCount", new { })), 2, int.MaxValue);
            Assert.Equal("Post:ERROR00005", BribeLixService.Post("NoSuchCommand", new { }));

            // a message is recalled by its sender alone, with the right password
            BribeLixService.AddOfflineMsg("blxback1", "recall me");
            Assert.Equal("False", BribeLixService.Post("ClientDoBackMsg", new { username = "blxb", pass = "wrong", msgid = "blxback1", isMsgGroup = false }));
            BribeLixService.Post("ClientDoBackMsg", new { username = "blxa", pass = "blxpass", msgid = "blxback1", isMsgGroup = false });
            Assert.Equal(1, BribeLixService.Rows("selnorex_msg", "Select MsgId From MsgTempTable Where MsgId = @p0", "blxback1").Rows.Count);
            Assert.Equal("True", BribeLixService.Post("ClientDoBackMsg", new { username = "blxb", pass = "blxpass", msgid = "blxback1", isMsgGroup = false }));
            Assert.Equal(0, BribeLixService.Rows("selnorex_msg", "Select MsgId From MsgTempTable Where MsgId = @p0", "blxback1").Rows.Count);

            // a roamed message's content goes to its sender and receiver only
            BribeLixService.Sql("selnorex_msg", "Delete From MsgTempRecordTable Where MsgId = @p0", "blxroam1");
            BribeLixService.Sql("selnorex_msg", "Insert Into MsgTempRecordTable (MsgId,UserNo,Sender,MsgDetail,MsgCreateTime,MsgType) Values (@p0,@p1,@p2,@p3,@p4,0)",
                "blxroam1", "blxa", "blxb", new byte[] { 1, 2, 3 }, DateTime.Now);
            Assert.Equal("AQID", BribeLixService.Post("ClientGetRoamMsgDetail", new { userNo = "blxa", CmdId = "blxroam1" }));
            Assert.Equal("", BribeLixService.Post("ClientGetRoamMsgDetail", new { userNo = "blxc", CmdId = "blxroam1" }));

            // a receipt for a file sent to several users clears the receiver's own entry only
            BribeLixService.Sql("selnorex_msg", "Delete From SendFileTempTable Where SendIdGroup = @p0", "blxgrpf1");
            Assert.Equal("True", BribeLixService.Post("ClientUserSendFileToGroupUser", new { sendid = "blxgrpf1", ShowText = "f.txt", UserNo = new[] { "blxa", "blxb" }, FromUserNo = "blxc" }));
            BribeLixService.Post("ClientUserSendFileRecv", new { sendid = "blxgrpf1", UserNo = "blxa" });
            Assert.Equal(new[] { "blxb" }, BribeLixService.Rows("selnorex_msg", "Select UserNo From SendFileTempTable Where SendIdGroup = @p0", "blxgrpf1").Rows.Cast<DataRow>().Select(r => r[0].ToString()));
        }

        [Fact]
        public void HttpFile_GetServesAFileUnderTheServiceFolder()
        {
            byte[] bytes = new WebClient().DownloadData(BribeLixService.HttpBase + "SelnoRex-Mobile-WebService/android.txt");
            Assert.Equal("2.5.1\nhttp://example.invalid/app.apk", Encoding.UTF8.GetString(bytes));
            // the service's own settings and the sign-on tokens are not files it serves
            BribeLixService.Get("Cmd=Login&userNo=blxa&userPass=blxpass");
            Assert.Equal("Get:ERROR00004", new WebClient().DownloadString(BribeLixService.HttpBase + "SubConfig/SubConfig.xml"));
            Assert.Equal("Get:ERROR00004", new WebClient().DownloadString(BribeLixService.HttpBase + "SelnoRex-Mobile-WebService/UserTemp/blxa.txt"));
        }
    }
}
