using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BelreRio;
using PriteTix;
using Xunit;

namespace SelnoRex.Tests
{
    /// <summary>
    /// Stands in for the sub-server and the client host between client plug-ins and server plug-ins: a client plug-in's
    /// OnSendDate becomes a PISD (Id = the plug-in's _ID, OtherData = the send type) and, sent to the service, reaches
    /// the server plug-in with that _ID (as SubServer_Client_Service.PlugInMsgToServer); a server plug-in's OnSend
    /// becomes the PISD that SeldeTra.PlugInSendPugMsg builds and is handed to the client plug-in with that _ID.
    /// Every PISD crosses the wire format (SelnoRex_Standard_Class).
    /// </summary>
    sealed class PisdRelay
    {
        readonly List<SelnoRex_Tools_Msg_Interface> _Clients = new List<SelnoRex_Tools_Msg_Interface>();
        readonly List<SelnoRex_Server_Inteface> _Servers = new List<SelnoRex_Server_Inteface>();
        public readonly List<SelnoRex_Msg_Sturct> ToUsers = new List<SelnoRex_Msg_Sturct>();

        static SelnoRex_Msg_Sturct Wire(SelnoRex_Msg_Sturct m)
        {
            return (SelnoRex_Msg_Sturct)SelnoRex_Standard_Class.BytesToObject(SelnoRex_Standard_Class.ObjectToBytes(m));
        }

        public void Client(SelnoRex_Tools_Msg_Interface c)
        {
            _Clients.Add(c);
            c.OnSendDate += (s, e) =>
            {
                SelnoRex_Msg_Sturct m = Wire(new SelnoRex_Msg_Sturct { Id = c._ID, DataHead = "PISD", Detail = e.SendBytes, UserNo = e.SenderID, ToUserNo = e.ToUserID, OtherData = (int)e.SendToType });
                if ((CysabexSendtoType)m.OtherData == CysabexSendtoType.SendToSevice)
                    _Servers.Single(p => p._ID == m.Id)._ReceiveData(m.Detail);
            };
        }

        public void Server(SelnoRex_Server_Inteface p)
        {
            _Servers.Add(p);
            p.OnSend += (s, e) =>
            {
                SelnoRex_Msg_Sturct m = Wire(new SelnoRex_Msg_Sturct { Id = p._ID, DataHead = "PISD", Detail = e.SendBytes, UserNo = e.SenderID, ToUserNo = e.ToUserID, OtherData = (int)e.SendToType });
                lock (ToUsers) ToUsers.Add(m);
                _Clients.Single(c => c._ID == m.Id)._ReceiveData(m.Detail);
            };
        }
    }

    static class Ui
    {
        public static void PumpUntil(Func<bool> done, int ms = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static T Open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().LastOrDefault(f => !f.IsDisposed); // Mono keeps a form closed in its Load listed
        }

        public static T Get<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>Calls a form's private event handler, as a click on its menu item or button does.</summary>
        public static void Click(object form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>Acts, as a user would, on the next open form that matches (e.g. a modal dialog a click is about to show).</summary>
        public static void Answer(Func<Form, bool> match, Action<Form> act)
        {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(o => o.Visible && !o.IsDisposed && match(o));
                if (f == null) return;
                t.Stop();
                t.Dispose();
                act(f);
            };
            t.Start();
        }

        /// <summary>Answers the next message boxes, one after the other, with these results.</summary>
        public static void AnswerMessageBoxes(params DialogResult[] results)
        {
            Queue<DialogResult> next = new Queue<DialogResult>(results);
            Form last = null;
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(o => o.GetType().Name == "MessageBoxForm" && o.Visible && o != last);
                if (f == null) return;
                last = f;
                f.DialogResult = next.Dequeue();
                if (next.Count == 0) { t.Stop(); t.Dispose(); }
            };
            t.Start();
        }

        public static Form Host()
        {
            Form f = new Form();
            f.Show();
            return f;
        }
    }

    public class PluginDb
    {
        public static string Conn = "Server=127.0.0.1;Port=3306;Database=selnorex_user;Uid=selnorex;Pwd=selnorex;CharSet=utf8mb4";

        public static DataTable Rows(string sql, params object[] values)
        {
            return new MineVo.MineVo(Conn, MineVo.DataBaseType.MySql).DTList(sql, values.Select((v, i) => "p" + i).ToArray(), values);
        }

        public static void Sql(string sql, params object[] values)
        {
            new MineVo.MineVo(Conn, MineVo.DataBaseType.MySql).ModifyDataBase(sql, values.Select((v, i) => "p" + i).ToArray(), values);
        }

        public static string NewId(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
        }
    }

    // Client plug-ins DrabeTra (SMS, news, schedule, local command endpoint) and SigninClient with their server halves,
    // driven through the PriteTix interfaces as the client host and the sub-server drive them. Creates forms: run under xvfb-run.
    [Collection("Servers")]
    public class DrabeTraPluginTests
    {
        [Fact]
        public void Sms_PickRecipients_Send_ModemSends_ReceivedSmsShows()
        {
            string modem = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GsmModem");
            if (File.Exists(Path.Combine(modem, "sent.txt"))) File.Delete(Path.Combine(modem, "sent.txt"));
            DataTable groups = new DataTable();
            groups.Columns.Add("WorkGroupId");
            groups.Columns.Add("PWorkGroupId");
            groups.Columns.Add("WorkGroupName");
            groups.Columns.Add("SortNum", typeof(int));
            groups.Rows.Add("g1", "1", "Sales", 0);
            DataTable users = new DataTable();
            users.Columns.Add("UserNo");
            users.Columns.Add("UserTName");
            users.Columns.Add("UserMobile");
            users.Rows.Add("smsb", "Bee", "13800000002");
            users.Rows.Add("smsc", "Cee", "13800000003");

            DrabeTra.GSM_Plugins_Class gsm = new DrabeTra.GSM_Plugins_Class { _UserNo = "smsa", _UserName = "Ay", _IsLogined = true };
            DrabeTraServer.GSM_Server_Plugins_Class server = new DrabeTraServer.GSM_Server_Plugins_Class();
            PisdRelay relay = new PisdRelay();
            relay.Client(gsm);
            relay.Server(server);
            gsm.OnGetWorkGroup += (s, e) => gsm._UpdateWorkGroup(groups);
            gsm.OnGetUserList += (s, e) => gsm._UpdateUserList(e.WorkGroupId == "g1" ? users : null);
            Form host = Ui.Host();
            gsm._SetInvokeObj(host);
            server.StartService();
            try
            {
                // the user menu on contact smsb: the host sets the selected user, then _Show opens the send window
                gsm._SelectedUserId = "smsb";
                gsm._SelectedUserNo = "smsb";
                gsm._SelectedUserName = "Bee";
                gsm._SelectedUserData = users;
                gsm._Show();
                DrabeTra.GSM_SendMSG send = Ui.Open<DrabeTra.GSM_SendMSG>();
                Assert.Equal("Bee", Ui.Get<TextBox>(send, "txtToUsers").Text);

                Ui.Answer(f => f is DrabeTra.GSM_SelectUsers, f =>
                {
                    TreeView tree = Ui.Get<TreeView>(f, "treeWorkGroupList");
                    Ui.PumpUntil(() => tree.Nodes.Count == 1);
                    tree.SelectedNode = tree.Nodes[0];
                    Ui.Get<Button>(f, "btn_AddAll").PerformClick();
                    Ui.Get<Button>(f, "button1").PerformClick();
                });
                Ui.Click(send, "btnSelect_Click");
                Assert.Equal("Bee;Cee(smsc)", Ui.Get<TextBox>(send, "txtToUsers").Text);
                Ui.Get<TextBox>(send, "txtMsg").Text = "meeting at 3";
                Ui.Click(send, "btnSend_Click");
                Assert.Equal(new[] { "13800000002\tmeeting at 3", "13800000003\tmeeting at 3" }, File.ReadAllLines(Path.Combine(modem, "sent.txt")));

                // an answer from Cee's phone reaches the modem and is shown to the sender
                File.WriteAllText(Path.Combine(modem, "inbox", "in1.sms"), "13800000003\nok, see you");
                Ui.PumpUntil(() => Ui.Open<DrabeTra.GSM_MSGShow>() != null);
                DrabeTra.GSM_MSGShow shown = Ui.Open<DrabeTra.GSM_MSGShow>();
                Assert.Equal("ok, see you", Ui.Get<TextBox>(shown, "txtMsg").Text);
                Assert.StartsWith("Cee(smsc)(smsc)", Ui.Get<Label>(shown, "labFrom").Text);
                Assert.Equal("smsa", relay.ToUsers.Single().ToUserNo);
                shown.Close();
            }
            finally
            {
                server.StopService();
                host.Close();
                Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SelnoRex", "smsa"), true); // the plug-in's SMS log
            }
        }

        [Fact]
        public void News_OpensItsPageWithTheUserNumber()
        {
            int port = 19000 + new Random().Next(500, 999);
            HttpListener web = new HttpListener();
            web.Prefixes.Add("http://127.0.0.1:" + port + "/SelnoRex_News/");
            web.Start();
            ConcurrentQueue<string> asked = new ConcurrentQueue<string>();
            ThreadPool.QueueUserWorkItem(o =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext c = web.GetContext();
                        asked.Enqueue(c.Request.Url.PathAndQuery);
                        byte[] page = Encoding.UTF8.GetBytes("<html>news</html>");
                        c.Response.OutputStream.Write(page, 0, page.Length);
                        c.Response.Close();
                    }
                }
                catch { }
            });
            DrabeTra.SelnoRex_News_Tools_Plugins news = new DrabeTra.SelnoRex_News_Tools_Plugins { _UserNo = "newsa", _ServerIp = "127.0.0.1:" + port };
            Form host = Ui.Host();
            news._SetInvokeObj(host);
            try
            {
                news._Show();
                DrabeTra.NewsForm page = Ui.Open<DrabeTra.NewsForm>();
                Assert.Equal("http://127.0.0.1:" + port + "/SelnoRex_News/?userno=newsa", page.ServerIP);
                Assert.Equal("主题资讯", page.Text);
                Assert.Contains("/SelnoRex_News/?userno=newsa", asked);
                WebBrowser shown = Ui.Get<WebBrowser>(page, "webBrowser2");
                Ui.PumpUntil(() => shown.Document != null && shown.Document.Body.InnerText == "news");
                Assert.Equal("news", shown.Document.Body.InnerText);
                page.Close();
            }
            finally
            {
                web.Close();
                host.Close();
            }
        }

        [Fact]
        public void Schedule_StartsCysabexRcWhenPresent()
        {
            string dir = Path.Combine(Application.StartupPath, "CysabexRc");
            string marker = Path.Combine(Path.GetTempPath(), "cysabexrc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string exe = Path.Combine(dir, "CysabexRc.exe");
                File.WriteAllText(exe, "#!/bin/sh\ntouch " + marker + "\n");
                Process.Start("chmod", "+x " + exe).WaitForExit();
                new DrabeTra.SelnoRex_CysabexRc_Plugins()._Show();
                Ui.PumpUntil(() => File.Exists(marker), 5000);
                Assert.True(File.Exists(marker));
            }
            finally
            {
                Directory.Delete(dir, true);
                File.Delete(marker);
            }
        }

        [Fact]
        public void LocalEndpoint_CommandFileAndHttp_OpenChat_SendMessage_SendFile()
        {
            DrabeTra.SelnoRex_ASystemMsg_Plugins p = new DrabeTra.SelnoRex_ASystemMsg_Plugins { _UserNo = "loca" };
            BlockingCollection<string> got = new BlockingCollection<string>();
            p.OnOpenUserMsgForm += (s, user) => got.Add("open " + user);
            p.OnSendDate += (s, e) => got.Add("msg " + e.SenderID + ">" + e.ToUserID + " " + e.SendToType + " " + e.IsMsg + " " + e.Detail);
            p.OnSendFile += (s, e) => got.Add("file " + e.ToUserID + " " + e.FilePath);
            p._IsLogined = true;
            string next;

            File.WriteAllText(Path.Combine(DrabeTra.SelnoRex_ASystemMsg_Plugins.GetMsgFolder, "MsgCommand", Guid.NewGuid().ToString("N") + ".sisenmsg"), "1\nlocb\n");
            Assert.True(got.TryTake(out next, 10000));
            Assert.Equal("open locb", next);

            using (WebClient page = new WebClient())
            {
                // a web page's request (it carries an Origin) does nothing
                page.Headers["Origin"] = "http://example.com";
                page.UploadString("http://127.0.0.1:49876/SelnoRex_MsgService/", "{\"Cmd\":\"msg\",\"ToUserNo\":\"locb\",\"Msg\":\"from a page\"}");
                Assert.Null(page.ResponseHeaders["Access-Control-Allow-Origin"]);
                Assert.False(got.TryTake(out next, 2000));
            }
            using (WebClient web = new WebClient())
            {
                Assert.Equal("0", web.UploadString("http://127.0.0.1:49876/SelnoRex_MsgService/", "{\"Cmd\":\"msg\",\"ToUserNo\":\"locb\",\"Msg\":\"hello\"}"));
                Assert.True(got.TryTake(out next, 5000));
                Assert.Equal("msg loca>locb SendToUser True hello", next);
                web.UploadString("http://127.0.0.1:49876/SelnoRex_MsgService/", "{\"Cmd\":\"file\",\"ToUserNo\":\"locb\",\"File\":\"/tmp/report.txt\"}");
                Assert.True(got.TryTake(out next, 5000));
                Assert.Equal("file locb /tmp/report.txt", next);
            }
        }
    }

    [Collection("Servers")]
    public class SigninPluginTests
    {
        [Fact]
        public void Signin_ClockIn_IsRecordedAndListed()
        {
            IxvaVio.SeldeTra_DataBase_Class._DataBaseTypeStr = "MYSQL";
            IxvaVio.SeldeTra_DataBase_Class._SqlConnStr_UserData = PluginDb.Conn;
            string user = PluginDb.NewId("sgn"), sid = PluginDb.NewId("sid");
            PluginDb.Sql("Insert Into UserSigninTypeTable (Sid,SName,StartTime,EndTime,SSort) Values (@p0,'Day','00:00','23:59',0)", sid);
            PluginDb.Sql("Insert Into UserSigninTypeUserList (Sid,UserNo) Values (@p0,@p1)", sid, user);
            SigninClient.SigninClass page = new SigninClient.SigninClass { _UserNo = user, _IsLogined = true };
            PisdRelay relay = new PisdRelay();
            relay.Client(page);
            relay.Server(new SigninServer.SigninServerClass());
            Form form = page._ParentFrom;
            form.Show();
            try
            {
                page._OnSelected();
                Button clock = Ui.Get<Button>(form, "btnSignin");
                Assert.True(clock.Enabled);
                Assert.Equal("上班打卡", clock.Text);
                Assert.Equal("Day", Ui.Get<Label>(form, "labSigninType").Text);

                clock.PerformClick();
                DataTable rows = PluginDb.Rows("Select SigninState,SigninDateTimeUp From UserSigninTable Where UserNo=@p0 And Sid=@p1", user, sid);
                Assert.Equal(1, rows.Rows.Count);
                Assert.Equal("迟到", rows.Rows[0]["SigninState"]);
                Assert.StartsWith("打卡成功", Ui.Get<Label>(form, "labResult").Text);
                Assert.Equal("下班打卡", clock.Text); // the page asked again: now the clock-out of the same record
                Assert.Equal(1, Ui.Get<ListView>(form, "listRecord").Items.Count);
                Assert.Equal(user, relay.ToUsers.Last().ToUserNo);
            }
            finally
            {
                form.Close();
                PluginDb.Sql("Delete From UserSigninTable Where UserNo=@p0", user);
                PluginDb.Sql("Delete From UserSigninTypeUserList Where UserNo=@p0", user);
                PluginDb.Sql("Delete From UserSigninTypeTable Where Sid=@p0", sid);
            }
        }
    }

    /// <summary>
    /// The remote-manager service (WelvaToService.exe, tcp 9664) run under mono-service from a copy of its output folder,
    /// on the MariaDB user database; a department with an enabled user "rma.." (password rmpw) who logs in as its manager.
    /// </summary>
    public sealed class RemoteManagerService : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "welvato-" + Guid.NewGuid().ToString("N"));
        public readonly string Dept = PluginDb.NewId("rmd"), Manager = PluginDb.NewId("rma");

        public RemoteManagerService()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            string from = Path.GetFullPath(Path.Combine(bin, "..", "..", "..", "..", "025_WelvaToService", "bin", Path.GetFileName(Path.GetDirectoryName(bin)), "net48"));
            Directory.CreateDirectory(Dir);
            foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(Dir, Path.GetFileName(f)));
            PluginDb.Sql("Insert Into WorkGroup (WorkGroupId,PWorkGroupId,WorkGroupName,WorkGroupRemark,SortNum) Values (@p0,'1','Plug-in dept','',0)", Dept);
            PluginDb.Sql("Insert Into UserList (UserId,UserNo,UserPass,UserTName,UserSex,UserAge,UserZW,UserState,UserLevel) Values (@p0,@p0,@p1,'Manager',1,30,'',1,'5')", Manager, CysabexStudioClass.CysabexJM.MD5String("rmpw", true));
            PluginDb.Sql("Insert Into WorkGroupUserList (WId,UserNo,WorkGroupId) Values (@p0,@p0,@p1)", Manager, Dept);
            Process.Start(new ProcessStartInfo("mono-service", "-l:" + Path.Combine(Dir, "svc.lock") + " -d:" + Dir + " " + Path.Combine(Dir, "WelvaToService.exe")) { UseShellExecute = false }).WaitForExit();
            Assert.True(MainServerProcess.WaitFor(() => MainServerProcess.Listening(9664), 30), "remote manager service did not start");
        }

        public void Dispose()
        {
            string lockFile = Path.Combine(Dir, "svc.lock");
            if (File.Exists(lockFile)) Process.Start("kill", "-TERM " + File.ReadAllText(lockFile).Trim()).WaitForExit();
            MainServerProcess.WaitFor(() => !MainServerProcess.Listening(9664), 15);
            PluginDb.Sql("Delete From WorkGroupUserList Where WorkGroupId In (Select WorkGroupId From WorkGroup Where WorkGroupId=@p0 Or PWorkGroupId=@p0)", Dept);
            PluginDb.Sql("Delete From WorkGroup Where WorkGroupId=@p0 Or PWorkGroupId=@p0", Dept);
            PluginDb.Sql("Delete From UserList Where UserNo=@p0", Manager);
            try { Directory.Delete(Dir, true); } catch { }
        }
    }

    [Collection("Servers")]
    public class WelvaToPluginTests : IClassFixture<RemoteManagerService>
    {
        readonly RemoteManagerService F;
        public WelvaToPluginTests(RemoteManagerService f) { F = f; }

        /// <summary>Opens the plug-in as the host's button does and logs in through its login dialog.</summary>
        WelvaTo.Remote_Manager_Client Open(string password)
        {
            WelvaTo.SelnoRex_Remote_Manager_Class plugin = new WelvaTo.SelnoRex_Remote_Manager_Class { _UserNo = F.Manager, _ServerIp = "127.0.0.1", _IsLogined = true };
            Ui.Answer(f => f is WelvaTo.LoginForm, f =>
            {
                Ui.Get<TextBox>(f, "txtUserPass").Text = password;
                Ui.Get<Button>(f, "btnOK").PerformClick();
                if (f.DialogResult != DialogResult.OK) Ui.Get<Button>(f, "btnCancel").PerformClick();
            });
            plugin._Show();
            return Ui.Open<WelvaTo.Remote_Manager_Client>();
        }

        static TreeNode Node(WelvaTo.Remote_Manager_Client rm, string id)
        {
            return Ui.Get<TreeView>(rm, "treeGroupList").Nodes.Find(id, true).SingleOrDefault();
        }

        static void Dialog<T>(WelvaTo.Remote_Manager_Client rm, string handler, Action<T> fill) where T : Form
        {
            Ui.Answer(f => f is T, f => { fill((T)f); Ui.Get<Button>(f, "btnOK").PerformClick(); });
            Ui.Click(rm, handler);
        }

        [Fact]
        public void LogIn_WrongPasswordRefused_ThenListsOwnDepartmentAndItsUsers()
        {
            Ui.AnswerMessageBoxes(DialogResult.OK); // "用户名或密码错误!"
            Open("wrong");
            Assert.Null(Ui.Open<WelvaTo.Remote_Manager_Client>());

            WelvaTo.Remote_Manager_Client rm = Open("rmpw");
            try
            {
                TreeView tree = Ui.Get<TreeView>(rm, "treeGroupList");
                Assert.Equal(F.Dept, tree.Nodes.Cast<TreeNode>().Single().Name);
                Assert.Equal("Plug-in dept", tree.Nodes[0].Text);
                tree.SelectedNode = tree.Nodes[0];
                ListViewItem item = Ui.Get<ListView>(rm, "listUserList").Items.Cast<ListViewItem>().Single();
                Assert.Equal(new[] { F.Manager, "Manager", "男" }, item.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(3).Select(s => s.Text));
            }
            finally
            {
                rm.Close();
            }
        }

        [Fact]
        public void Department_AddModifyDelete()
        {
            WelvaTo.Remote_Manager_Client rm = Open("rmpw");
            try
            {
                TreeView tree = Ui.Get<TreeView>(rm, "treeGroupList");
                tree.SelectedNode = tree.Nodes[0];
                Dialog<WelvaTo.AddWorkGroup>(rm, "添加子部门ToolStripMenuItem_Click", f => Ui.Get<TextBox>(f, "txtWorkGroupName").Text = "Sub");
                DataTable row = PluginDb.Rows("Select WorkGroupId From WorkGroup Where PWorkGroupId=@p0 And WorkGroupName='Sub'", F.Dept);
                string sub = row.Rows[0][0].ToString();
                Assert.NotNull(Node(rm, sub));

                tree.SelectedNode = Node(rm, sub);
                Dialog<WelvaTo.AddWorkGroup>(rm, "toolStripButton15_Click", f =>
                {
                    Assert.Equal("Sub", Ui.Get<TextBox>(f, "txtWorkGroupName").Text);
                    Ui.Get<TextBox>(f, "txtWorkGroupName").Text = "Sub 2";
                });
                Assert.Equal("Sub 2", PluginDb.Rows("Select WorkGroupName From WorkGroup Where WorkGroupId=@p0", sub).Rows[0][0]);
                Assert.Equal("Sub 2", Node(rm, sub).Text);

                tree.SelectedNode = Node(rm, sub);
                Ui.AnswerMessageBoxes(DialogResult.Yes);
                Ui.Click(rm, "toolStripButton16_Click");
                Assert.Null(Node(rm, sub));
                Assert.Equal(0, PluginDb.Rows("Select WorkGroupId From WorkGroup Where WorkGroupId=@p0", sub).Rows.Count);
            }
            finally
            {
                rm.Close();
            }
        }

        [Fact]
        public void User_AddModifyDisableEnableDelete()
        {
            string user = PluginDb.NewId("rmu");
            WelvaTo.Remote_Manager_Client rm = Open("rmpw");
            try
            {
                Func<int> state = () => Convert.ToInt32(PluginDb.Rows("Select UserState From UserList Where UserNo=@p0", user).Rows[0][0]);
                TreeView tree = Ui.Get<TreeView>(rm, "treeGroupList");
                ListView list = Ui.Get<ListView>(rm, "listUserList");
                tree.SelectedNode = tree.Nodes[0];
                Dialog<WelvaTo.AddUser>(rm, "添加用户ToolStripMenuItem2_Click", f =>
                {
                    Ui.Get<TextBox>(f, "txtUserNo").Text = user;
                    Ui.Get<TextBox>(f, "txtUserPass").Text = "pw";
                    Ui.Get<TextBox>(f, "txtUserTName").Text = "New";
                    Ui.Get<TextBox>(f, "txtUserMobile").Text = "139";
                });
                Assert.Equal(1, PluginDb.Rows("Select UserNo From WorkGroupUserList Where UserNo=@p0 And WorkGroupId=@p1", user, F.Dept).Rows.Count);
                Assert.Equal(CysabexStudioClass.CysabexJM.MD5String("pw", true), PluginDb.Rows("Select UserPass From UserList Where UserNo=@p0", user).Rows[0][0]);
                list.Items[user].Selected = true;

                Dialog<WelvaTo.AddUser>(rm, "toolStripButton17_Click", f =>
                {
                    Assert.Equal("139", Ui.Get<TextBox>(f, "txtUserMobile").Text);
                    Ui.Get<TextBox>(f, "txtUserTName").Text = "Renamed";
                });
                Assert.Equal("Renamed", PluginDb.Rows("Select UserTName From UserList Where UserNo=@p0", user).Rows[0][0]);
                Assert.Equal("Renamed", list.Items[user].SubItems[1].Text);

                list.Items[user].Selected = true;
                Ui.AnswerMessageBoxes(DialogResult.Yes, DialogResult.OK);
                Ui.Click(rm, "禁用帐号ToolStripMenuItem_Click");
                Assert.Equal(0, state());
                Ui.AnswerMessageBoxes(DialogResult.Yes, DialogResult.OK);
                Ui.Click(rm, "启用帐号ToolStripMenuItem_Click");
                Assert.Equal(1, state());

                Ui.AnswerMessageBoxes(DialogResult.Yes);
                Ui.Click(rm, "toolStripButton19_Click");
                Assert.Null(list.Items[user]);
                Assert.Equal(0, PluginDb.Rows("Select UserNo From UserList Where UserNo=@p0", user).Rows.Count);
            }
            finally
            {
                rm.Close();
                PluginDb.Sql("Delete From WorkGroupUserList Where UserNo=@p0", user);
                PluginDb.Sql("Delete From UserList Where UserNo=@p0", user);
            }
        }
    }
}

namespace SelnoRex.Tests
{
    /// <summary>Runs in a client's AppDomain: the plug-ins its loader (Plug_Ins.Plug_Ins_Controls) hosts, on the UI thread.</summary>
    public class PluginHostProbe : MarshalByRefObject
    {
        public const string Signin = "6ce7876f-5a4e-4b59-8106-9940abe8b805", Meeting = "754c80ae-e095-461c-8e74-ddee12465cf6",
            LocalEndpoint = "5b3c0d2e-8a41-4f6c-9e27-d1f0a6b4c713", Sms = "780eb0f5-5a14-4286-ad9c-b5dd94a3d888";
        readonly List<string> _changes = new List<string>();

        public override object InitializeLifetimeService()
        {
            return null;
        }

        static MainHome Main
        {
            get { return Application.OpenForms.OfType<MainHome>().FirstOrDefault(); }
        }

        static T OnUi<T>(Func<T> f)
        {
            return (T)Main.Invoke(f);
        }

        static Form Open(string type)
        {
            return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == type && !f.IsDisposed);
        }

        static object Member(object o, string name)
        {
            const BindingFlags b = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo f = o.GetType().GetField(name, b);
            return f != null ? f.GetValue(o) : o.GetType().GetProperty(name, b).GetValue(o, null);
        }

        public bool SignedOn()
        {
            return ClientStaticDataClass.ServerOnline && Main != null && Main.IsLogin && ClientStaticDataClass.UserNode != null;
        }

        public string State()
        {
            Thread t = (Thread)Member(Main, "_loadThread");
            return "load thread " + (t == null ? "none" : t.ThreadState.ToString()) + ", plug-ins " + Plug_Ins.Plug_Ins_Controls._Plug_Ins_List.Count
                + ", form " + OnUi(() => Main.panl_plugins.FindForm() != null) + ", buttons " + string.Join(",", LeftButtons());
        }

        public string[] LeftButtons()
        {
            return OnUi(() => Main.MySelectPanl.Controls.Cast<Control>().Select(c => c.Name).ToArray());
        }

        /// <summary>Clicks (or double-clicks) a control of an open form (a left button when form is null), after
        /// selecting the list item with this name or tag; does not wait for the dialog it may open.</summary>
        public void Click(string form, string control, string item = null, bool twice = false)
        {
            Main.BeginInvoke(new Action(() =>
            {
                Control c = form == null ? Main.MySelectPanl.Controls[control] : Open(form).Controls.Find(control, true)[0];
                ListView l = c as ListView;
                if (item != null) foreach (ListViewItem i in l.Items) i.Selected = i.Name == item || Equals(i.Tag, item);
                typeof(Control).GetMethod(twice ? "OnMouseDoubleClick" : "OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, twice ? 2 : 1, 2, 2, 0) });
            }));
        }

        /// <summary>Fills text boxes (name, text, ...) of the next dialog of this type and presses its OK button.</summary>
        public void Answer(string form, params string[] boxes)
        {
            new Thread(() =>
            {
                for (int i = 0; i < 300; i++, Thread.Sleep(100))
                {
                    Form f = null;
                    try { f = Application.OpenForms.Cast<Form>().LastOrDefault(o => o.GetType().Name == form && o.Visible); } catch { }
                    if (f == null) continue;
                    f.Invoke(new Action(() => { for (int b = 0; b < boxes.Length; b += 2) f.Controls.Find(boxes[b], true)[0].Text = boxes[b + 1]; ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick(); }));
                    return;
                }
            }) { IsBackground = true }.Start();
        }

        public bool IsOpen(string form)
        {
            return OnUi(() => Open(form) != null && Open(form).Visible);
        }

        /// <summary>Text of a control on the form of a page plug-in.</summary>
        public string PageText(string id, string control)
        {
            return OnUi(() => ((PriteTix.SelnoRex_Page_Interface)Plug_Ins.Plug_Ins_Controls._Get_Plug_Ins(id))._ParentFrom.Controls.Find(control, true)[0].Text);
        }

        public string[] Items(string form, string list)
        {
            return OnUi(() => Open(form) == null ? new string[0] : ((ListView)Open(form).Controls.Find(list, true)[0]).Items.Cast<ListViewItem>().Select(i => i.Name).ToArray());
        }

        /// <summary>Users listed in the open meeting room window.</summary>
        public string[] RoomUsers()
        {
            return OnUi(() => { object r = Member(Open("NetmeetingMainHome"), "RMF"); return r == null ? null : ((DataTable)Member(r, "_UserPlayList")).Rows.Cast<DataRow>().Select(d => d["UserId"].ToString()).ToArray(); });
        }

        /// <summary>Calls a public method of a loaded plug-in (off the UI thread, as the plug-ins' own threads do).</summary>
        public object Call(string id, string method, params object[] args)
        {
            object p = Plug_Ins.Plug_Ins_Controls._Get_Plug_Ins(id);
            return p.GetType().GetMethod(method).Invoke(p, args);
        }

        /// <summary>The local endpoint plug-in's message request (OnSendDate with IsMsg), as its command file "3" makes it.</summary>
        public void SendMsg(string to, string text)
        {
            Call(LocalEndpoint, "SendMsg", new PriteTix.CysabexSendEventArgs { ToUserID = to, SendBytes = Encoding.UTF8.GetBytes(text), SendToType = PriteTix.CysabexSendtoType.SendToUser, IsMsg = true, Detail = text });
        }

        public int Rows(string id, string staticTable)
        {
            DataTable dt = (DataTable)Plug_Ins.Plug_Ins_Controls._Get_Plug_Ins(id).GetType().GetField(staticTable).GetValue(null);
            return dt == null ? -1 : dt.Rows.Count;
        }

        public bool ChatOpen(string user)
        {
            return OnUi(() => { CysabexUserTreeNode n = Main.FindTreeNode(user, 1); return n != null && n._UserMsg_Form != null && !n._UserMsg_Form.IsDisposed; });
        }

        /// <summary>The chat window's 扩展 menu (user-menu plug-ins); its Load is raised here as MediaProbe.EnsureLoaded does.</summary>
        public string[] ChatMenu(string user)
        {
            return OnUi(() =>
            {
                MsgForm f = Main.FindTreeNode(user, 1)._UserMsg_Form;
                if (Member(Member(f, "panl_remote"), "Stn") == null)
                    typeof(MsgForm).GetMethod("MsgForm_Load", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { f, EventArgs.Empty });
                return ((ToolStripMenuItem)Member(f, "扩展XToolStripMenuItem")).DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
            });
        }

        public string History(string user)
        {
            return ClientUserDataBaseClass.UserMsgGetList(user, user);
        }

        /// <summary>Keeps what the meeting plug-in reports through OnUserOnLineChange (the host's user off-line).</summary>
        public void WatchMeetingUsers()
        {
            object p = Plug_Ins.Plug_Ins_Controls._Get_Plug_Ins(Meeting);
            EventInfo ev = p.GetType().GetEvent("OnUserOnLineChange");
            ev.AddEventHandler(p, Delegate.CreateDelegate(ev.EventHandlerType, this, GetType().GetMethod("Changed")));
        }

        public void Changed(string id, string state)
        {
            lock (_changes) _changes.Add(id + ":" + state);
        }

        public string[] Changes()
        {
            lock (_changes) return _changes.ToArray();
        }

        public void SetOwnState(string menuItem)
        {
            Main.BeginInvoke(new Action(() => ((ToolStripMenuItem)typeof(MainHome).GetField(menuItem, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Main)).PerformClick()));
        }

        public void Exit()
        {
            MainHome mh = Main;
            if (mh != null) mh.BeginInvoke(new Action(() => Application.ExitThread()));
        }
    }

    /// <summary>A client signed on as user in an AppDomain of the test process (the probe binds to the client folder's SelnoRex.exe).</summary>
    public sealed class PluginHostClient : IDisposable
    {
        readonly Thread _ui;
        public readonly PluginHostProbe Probe;

        public PluginHostClient(string clientDir, string user)
        {
            string home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            Directory.CreateDirectory(Path.Combine(home, "SelnoRex"));
            File.WriteAllText(Path.Combine(home, "SelnoRex", user + "\\UserTemp.log"), "");
            AppDomain domain = AppDomain.CreateDomain("srx-" + user, null, new AppDomainSetup { ApplicationBase = clientDir });
            _ui = new Thread(() => { try { domain.ExecuteAssembly(Path.Combine(clientDir, "SelnoRex.exe"), new[] { "127.0.0.1", user, ClientServerStack.Pass, "1" }); } catch { } });
            _ui.SetApartmentState(ApartmentState.STA);
            _ui.IsBackground = true;
            _ui.Start();
            File.Copy(typeof(PluginHostProbe).Assembly.Location, Path.Combine(clientDir, Path.GetFileName(typeof(PluginHostProbe).Assembly.Location)), true);
            Probe = (PluginHostProbe)domain.CreateInstanceAndUnwrap(typeof(PluginHostProbe).Assembly.FullName, typeof(PluginHostProbe).FullName);
            Assert.True(MainServerProcess.WaitFor(() => Probe.SignedOn(), 60), user + " did not sign on");
            Assert.True(MainServerProcess.WaitFor(() => Probe.LeftButtons().Contains(PluginHostProbe.Meeting), 240), user + ": no plug-in buttons: " + Probe.State());
        }

        public void Dispose()
        {
            try { Probe.Exit(); } catch { }
            _ui.Join(10000);
        }
    }

    /// <summary>Servers, the meeting server TorbeMex (srxa and srxb may create and enter rooms), a sign-in shift for srxa, srxa and srxb signed on.</summary>
    public sealed class PluginHostFixture : IDisposable
    {
        public readonly ClientServerStack Stack = new ClientServerStack();
        public readonly TorbeMexServer Meet;
        public readonly string Sid = PluginDb.NewId("sid");
        public PluginHostClient A, B;

        public PluginHostFixture()
        {
            try
            {
                Meet = new TorbeMexServer();
                File.WriteAllText(Path.Combine(Meet.Dir, "UserConfig.ini"), "srxa;srxb");
                PluginDb.Sql("Insert Into UserSigninTypeTable (Sid,SName,StartTime,EndTime,SSort) Values (@p0,'Day','00:00','23:59',0)", Sid);
                PluginDb.Sql("Insert Into UserSigninTypeUserList (Sid,UserNo) Values (@p0,'srxa')", Sid);
                A = new PluginHostClient(Stack.ClientDir, "srxa");
                B = new PluginHostClient(Stack.ClientDir, "srxb");
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public void Dispose()
        {
            if (A != null) A.Dispose();
            if (B != null) B.Dispose();
            PluginDb.Sql("Delete From UserSigninTypeUserList Where Sid=@p0", Sid);
            PluginDb.Sql("Delete From UserSigninTypeTable Where Sid=@p0", Sid);
            if (Meet != null) Meet.Dispose();
            Stack.Dispose();
        }
    }

    // The client's plug-in host with srxa and srxb signed on (in-process clients: a test process of its own, see tests/run.sh).
    [Collection("Servers")]
    public class ClientPluginHostTests : IClassFixture<PluginHostFixture>
    {
        readonly PluginHostFixture F;
        readonly PluginHostProbe A, B;

        public ClientPluginHostTests(PluginHostFixture f)
        {
            F = f;
            A = f.A.Probe;
            B = f.B.Probe;
        }

        static bool Wait(Func<bool> cond, int seconds = 20)
        {
            return MainServerProcess.WaitFor(cond, seconds);
        }

        [Fact]
        public void SignOn_PluginButtonsAndMenus_ThePagePluginTalksToItsServerHalf()
        {
            // tool plug-ins with an icon (meeting, news, remote manager, schedule) and page plug-ins get a left button
            Assert.Subset(new HashSet<string>(A.LeftButtons()), new HashSet<string> { "Left_" + PluginHostProbe.Signin, PluginHostProbe.Meeting,
                "4e355ee7-2289-401d-85ff-ca1d67035896", "e490c9d8-cabd-49da-9340-457d4fba9589", "39c9d566-c4b6-419d-b3fc-680b44fcb888" });
            A.Click(null, PluginHostProbe.Meeting);
            Assert.True(Wait(() => A.IsOpen("NetmeetingMainHome")), "meeting room list not opened");
            // the sign-in page asks its server plug-in (PISD to the service) and shows the shift it answers (PISD back)
            A.Click(null, "Left_" + PluginHostProbe.Signin);
            Assert.True(Wait(() => A.PageText(PluginHostProbe.Signin, "labSigninType") == "Day"), "no answer from the server plug-in");
        }

        [Fact]
        public void PluginRequests_ReachTheClient_WorkGroups_Chat_Message()
        {
            Assert.Equal(true, A.Call(PluginHostProbe.Sms, "GetWorkGroupList"));
            Assert.True(A.Rows(PluginHostProbe.Sms, "_WorkGroupTable") > 0);
            Assert.Equal(true, A.Call(PluginHostProbe.Sms, "GetUserListTable", "wg0001"));
            Assert.True(A.Rows(PluginHostProbe.Sms, "_UserListTable") >= 2);
            A.Call(PluginHostProbe.LocalEndpoint, "OpenUserMsgForm", "srxb");
            Assert.True(Wait(() => A.ChatOpen("srxb")), "chat window not opened");
            Assert.Contains("手机短信", A.ChatMenu("srxb"));
            A.SendMsg("srxb", "from the plug-in");
            Assert.True(Wait(() => B.History("srxa").Contains("from the plug-in")), "message not received");
        }

        [Fact]
        public void UserOffline_ReachesThePlugins()
        {
            A.WatchMeetingUsers();
            B.SetOwnState("隐身ToolStripMenuItem1");
            try
            {
                Assert.True(Wait(() => A.Changes().Contains("srxb:0")), "off-line not passed on");
            }
            finally
            {
                B.SetOwnState("上线ToolStripMenuItem1");
            }
        }

        [Fact]
        public void Meeting_HostedByTheClient_ListCreateEnterLeave()
        {
            foreach (PluginHostProbe p in new[] { A, B })
            {
                p.Click(null, PluginHostProbe.Meeting);
                Assert.True(Wait(() => p.IsOpen("NetmeetingMainHome")));
                p.Answer("LoginForm");
                p.Click("NetmeetingMainHome", "listRoomList", "Login", true);
                Assert.True(Wait(() => p.Items("NetmeetingMainHome", "listRoomList").Contains("CysabexDefaultRoom")), "no room list");
            }
            // create: the other client is told (CRM through the sub-server) and lists the room
            string[] before = A.Items("NetmeetingMainHome", "listRoomList");
            A.Answer("CreateRoom", "txtRoomName", "host room", "txtPassword", "hostpw");
            A.Click("NetmeetingMainHome", "btn_AddRoom");
            string room = null;
            Assert.True(Wait(() => (room = A.Items("NetmeetingMainHome", "listRoomList").Except(before).FirstOrDefault()) != null), "room not created");
            Assert.True(Wait(() => B.Items("NetmeetingMainHome", "listRoomList").Contains(room)), "CRM not received");
            // enter: b learns of a (LRM), a leaves: b is told (LOM) and the server logs a out
            A.Answer("InputPasswordForm", "txtPassword", "hostpw");
            A.Click("NetmeetingMainHome", "listRoomList", room, true);
            Assert.True(Wait(() => F.Meet.Users(room).Contains("srxa")), "a not in the room");
            B.Answer("InputPasswordForm", "txtPassword", "hostpw");
            B.Click("NetmeetingMainHome", "listRoomList", room, true);
            Assert.True(Wait(() => A.RoomUsers() != null && A.RoomUsers().Contains("srxb")), "LRM not received");
            A.Click("RoomNetMeetingFrom", "btn_Exit");
            Assert.True(Wait(() => !F.Meet.Users(room).Contains("srxa")), "a not logged out");
            Assert.True(Wait(() => B.RoomUsers() != null && B.RoomUsers().Length == 0), "LOM not received");
        }
    }
}
