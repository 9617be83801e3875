using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BelreRio;
using Xunit;

namespace SelnoRex.Tests
{
    /// <summary>
    /// The main server and sub-server SelnoRexSub1 (temp copies of their output folders, mono-service, real ports,
    /// no MAC allow list) with users srxa/srxb (password srxpass, friends of each other, both in work group wg0001),
    /// and a temp copy of the client's output folder.
    /// </summary>
    public sealed class ClientServerStack : IDisposable
    {
        public const string Pass = "srxpass";
        public readonly MainServerProcess Main = new MainServerProcess();
        public readonly string SubDir = Path.Combine(Path.GetTempPath(), "srx-sub-" + Guid.NewGuid().ToString("N"));
        public readonly string ClientDir = Path.Combine(Path.GetTempPath(), "srx-client-" + Guid.NewGuid().ToString("N"));

        static string Root
        {
            get { return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..")); }
        }

        static string Config
        {
            get { return Path.GetFileName(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'))); }
        }

        internal static void CopyDir(string from, string to)
        {
            foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string t = Path.Combine(to, f.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(t));
                File.Copy(f, t, true);
            }
        }

        public static void Seed()
        {
            const string u = "selnorex_user";
            foreach (string t in new[] { "UserList", "UserOnlineList", "UserFriendList", "UserFriendGroupList", "WorkGroupUserList" })
                SubServerProcess.Sql(u, "Delete From " + t + " Where UserNo In ('srxa','srxb')");
            SubServerProcess.Sql(u, "Insert Into UserList (UserId,UserNo,UserPass,UserTName,UserSex,UserAge,UserZW,UserState,UserLevel,UserRole,UserDetail) Values ('srxa','srxa',@p0,'Srx Alice',1,30,'',1,'5','Users','hello'),('srxb','srxb',@p0,'Srx Bob',1,30,'',1,'5','Users','')",
                CysabexStudioClass.CysabexJM.MD5String(Pass, true));
            SubServerProcess.Sql(u, "Insert Into UserFriendList (cid,UserNo,FriendId,FriendGroupId,FriendRemarkName,OnlinePrompt,StopMessage) Values ('srxab','srxa','srxb','MyFriendsrxa','',1,0),('srxba','srxb','srxa','MyFriendsrxb','',1,0)");
            SubServerProcess.Sql(u, "Insert Into WorkGroupUserList (WId,UserNo,WorkGroupId) Values ('wgu-srxa','srxa','wg0001'),('wgu-srxb','srxb','wg0001')");
            SubServerProcess.Sql("selnorex_msg", "Delete From AddFriendRequest Where ToUserNo In ('srxa','srxb')");
            // role items the menus check (other classes' tests remove them); the client reads them on first use
            SubServerProcess.Sql(u, "Delete From RoleTableItem Where RoleId='Users' And RoleItemName In ('群发','共享目录')");
            SubServerProcess.Sql(u, "Insert Into RoleTableItem (RoleId,RoleItemName,RoleItemValue) Values ('Users','群发','True'),('Users','共享目录','True')");
        }

        public ClientServerStack()
        {
            // the servers' ports are fixed: wait while another run still holds them (its servers may still write sign-ons)
            MainServerProcess.WaitFor(() => !new[] { 9660, 9661, 9667, 9668 }.Any(MainServerProcess.Listening), 300);
            Seed();
            Main.Start();
            CopyDir(Path.Combine(Root, "028_SeldeTra", "bin", Config, "net48"), SubDir);
            ProcessStartInfo psi = new ProcessStartInfo("mono-service", "-l:" + Path.Combine(SubDir, "SeldeTra.lock") + " -d:" + SubDir + " " + Path.Combine(SubDir, "SeldeTra.exe"));
            psi.UseShellExecute = false;
            psi.EnvironmentVariables.Remove("SELNOREX_SERVICE_LIST");
            using (Process p = Process.Start(psi)) p.WaitForExit();
            Assert.True(MainServerProcess.WaitFor(() => MainServerProcess.Listening(9660) && MainServerProcess.Listening(9661), 90), "sub-server did not start");
            Thread.Sleep(3000);
            CopyDir(Path.Combine(Root, "018_SelnoRex", "bin", Config, "net48"), ClientDir);
        }

        /// <summary>Clears the user's sign-on record, as the server does when a client's connection ends.</summary>
        public static void SignedOff(string user)
        {
            SubServerProcess.Sql("selnorex_user", "Delete From UserOnlineList Where UserNo=@p0", user);
        }

        public static int State(string user)
        {
            DataTable dt = SubServerProcess.Rows("selnorex_user", "Select UserOnline From UserOnlineList Where UserNo=@p0", user);
            return dt.Rows.Count == 0 ? -1 : Convert.ToInt32(dt.Rows[0][0]);
        }

        public void Dispose()
        {
            string lockFile = Path.Combine(SubDir, "SeldeTra.lock");
            if (File.Exists(lockFile))
            {
                Process.Start("kill", "-TERM " + File.ReadAllText(lockFile).Trim()).WaitForExit();
                MainServerProcess.WaitFor(() => !File.Exists(lockFile) && !MainServerProcess.Listening(9660), 15);
            }
            foreach (string l in Directory.GetFiles(SubDir, "*.lock"))
                try { Process.Start("kill", "-KILL " + File.ReadAllText(l).Trim()).WaitForExit(); } catch { }
            Process.Start("pkill", "-KILL -f " + SubDir).WaitForExit();
            Main.Dispose();
            try { Directory.Delete(SubDir, true); } catch { }
            try { Directory.Delete(ClientDir, true); } catch { }
        }
    }

    /// <summary>SelnoRex.exe run the way the README starts it (mono), with its own HOME, watched through xdotool.</summary>
    sealed class ClientExe : IDisposable
    {
        public readonly Process P;
        public readonly string Home = Path.Combine(Path.GetTempPath(), "srx-home-" + Guid.NewGuid().ToString("N"));

        public const string MainTitle = "^布谷鸟 2023 - (srxb|Srx Bob)$";

        public ClientExe(string dir, string user, params string[] args) : this(dir, user, null, args)
        {
        }

        /// <summary>language: the interface language saved as the default (data folder) before the start.</summary>
        public ClientExe(string dir, string user, string language, string[] args)
        {
            if (language != null)
            {
                Directory.CreateDirectory(Home);
                File.WriteAllText(Path.Combine(Home, "SelnoRex\\CysabexDefaultLanguage.inf"), language);
            }
            // the first-login notice is a modal dialog; it is shown once per user folder
            if (user != null)
            {
                Directory.CreateDirectory(Path.Combine(Home, "SelnoRex"));
                File.WriteAllText(Path.Combine(Home, "SelnoRex", user + "\\UserTemp.log"), "");
                ClientServerStack.SignedOff(user);
            }
            ProcessStartInfo psi = new ProcessStartInfo("mono", "SelnoRex.exe " + string.Join(" ", args.Select(a => "\"" + a + "\"")));
            psi.WorkingDirectory = dir;
            psi.UseShellExecute = false;
            psi.EnvironmentVariables["HOME"] = Home;
            P = Process.Start(psi);
        }

        public static string Xdotool(string args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, StandardOutputEncoding = Encoding.UTF8 };
            using (Process p = Process.Start(psi))
            {
                string o = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return o.Trim();
            }
        }

        /// <summary>The client's log (data folder).</summary>
        public string Log
        {
            get
            {
                string d = Path.Combine(Home, "SelnoRex", "Log");
                return Directory.Exists(d) ? string.Join("\n", Directory.GetFiles(d).Select(File.ReadAllText)) : "";
            }
        }

        /// <summary>Id of the first visible window whose name matches (regex), or null. Mono's windows carry no
        /// pid, so each test gives its windows names no other window has.</summary>
        public string Window(string name, int seconds = 40, bool whileRunning = true)
        {
            string id = null;
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(name);
            // xdotool's own --name matching misses non-ASCII titles: the names are read one by one and matched here
            // (a form's caption is also drawn in a child window of the same name: the largest one is taken)
            MainServerProcess.WaitFor(() => (id = Xdotool("search --onlyvisible --name .").Split('\n').Where(w => w != "")
                .Where(w => re.IsMatch(Xdotool("getwindowname " + w))).OrderByDescending(Area).FirstOrDefault()) != null || (whileRunning && P.HasExited), seconds);
            return id;
        }

        static int Area(string window)
        {
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(Xdotool("getwindowgeometry " + window), @"Geometry: (\d+)x(\d+)");
            return m.Success ? int.Parse(m.Groups[1].Value) * int.Parse(m.Groups[2].Value) : 0;
        }

        /// <summary>Clicks the OK button of the message box now shown.</summary>
        public void ClickOk()
        {
            string ok = Window("^OK$", 60);
            Assert.NotNull(ok);
            Xdotool("mousemove --window " + ok + " 5 5 click 1");
        }

        /// <summary>Clients this one started (same HOME), e.g. the one that log-out starts.</summary>
        public int[] Started(string exe = "SelnoRex.exe")
        {
            return Directory.GetDirectories("/proc").Select(d => Path.GetFileName(d)).Where(n => n.All(char.IsDigit)).Select(int.Parse)
                .Where(pid => pid != P.Id && Environ(pid).Contains("HOME=" + Home) && File.ReadAllText("/proc/" + pid + "/cmdline").Contains(exe)).ToArray();
        }

        static string Environ(int pid)
        {
            try { return File.ReadAllText("/proc/" + pid + "/environ").Replace('\0', '\n') + "\n"; }
            catch { return ""; }
        }

        public void Dispose()
        {
            foreach (int pid in Started().Concat(Started("GalraNia.exe")))
                try { Process.GetProcessById(pid).Kill(); } catch { }
            try { if (!P.HasExited) P.Kill(); } catch { }
            P.WaitForExit(5000);
            Thread.Sleep(500);
            try { Directory.Delete(Home, true); } catch { }
            try { Directory.Delete(Home + "\\SelnoRex", true); } catch { }
        }
    }

    /// <summary>
    /// Runs inside the client's own AppDomain (ApplicationBase = the client folder, entry assembly SelnoRex.exe) and
    /// reads the running main window on its UI thread.
    /// </summary>
    public class ClientProbe : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }

        static MainHome Main
        {
            get { return Application.OpenForms.OfType<MainHome>().FirstOrDefault(); }
        }

        static T OnUi<T>(Func<MainHome, T> f)
        {
            MainHome mh = Main;
            if (mh == null) return default(T);
            // a window thread that stays blocked fails the test instead of hanging the run
            IAsyncResult r = mh.BeginInvoke(new Func<T>(() => f(mh)));
            if (!r.AsyncWaitHandle.WaitOne(60000)) throw new TimeoutException("the client's window thread did not answer; windows: " + Windows());
            return (T)mh.EndInvoke(r);
        }

        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, Any).GetValue(o);
        }

        static string Windows()
        {
            try { return string.Join(" | ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " '" + f.Text + "'")); }
            catch (Exception e) { return e.Message; }
        }

        static T Opened<T>(Func<T, bool> match) where T : Form
        {
            T f = null;
            for (int i = 0; i < 75 && f == null; i++)
            {
                Thread.Sleep(200);
                f = OnUi(mh => Application.OpenForms.OfType<T>().FirstOrDefault(match));
            }
            return f;
        }

        public bool SignedOn()
        {
            return ClientStaticDataClass.ServerOnline && Main != null && Main.IsLogin && ClientStaticDataClass.UserNode != null;
        }

        /// <summary>What a sign-on that did not end shows: the client's windows and the steps it reached.</summary>
        public string Shown()
        {
            return "ServerOnline=" + ClientStaticDataClass.ServerOnline + " IsLogin=" + (Main != null && Main.IsLogin) + " windows: "
                + string.Join(" | ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " '" + f.Text + "'"));
        }

        /// <summary>(int) state of a user node in the contact tree, -1 when absent.</summary>
        public int FriendState(string userNo)
        {
            return OnUi(mh => { CysabexUserTreeNode n = mh.FindTreeNode(userNo, 1); return n == null ? -1 : (int)n._UserOnline; });
        }

        /// <summary>Image key of a user node in the contact tree when its tree's image list holds it (what is drawn), else null.</summary>
        public string FriendIcon(string userNo)
        {
            return OnUi(mh => { CysabexUserTreeNode n = mh.FindTreeNode(userNo, 1); return n == null || n.TreeView.ImageList == null || !n.TreeView.ImageList.Images.ContainsKey(n.ImageKey) ? null : n.ImageKey; });
        }

        public string FriendGroupOf(string userNo)
        {
            return OnUi(mh => { CysabexUserTreeNode n = mh.FindTreeNode(userNo, 1); return n == null || n.Parent == null ? null : n.Parent.Name; });
        }

        public int OwnState()
        {
            return (int)ClientStaticDataClass.UserOnline;
        }

        /// <summary>Names of the nodes under the work-group tree node wgId after it is expanded.</summary>
        public string[] WorkGroupMembers(string wgId)
        {
            OnUi(mh => { TreeNode n = ((TreeView)Field(mh, "treeCompanyList")).Nodes.Find(wgId, true).FirstOrDefault(); if (n != null) n.Expand(); return 0; });
            Thread.Sleep(3000);
            return OnUi(mh => { TreeNode n = ((TreeView)Field(mh, "treeCompanyList")).Nodes.Find(wgId, true).FirstOrDefault(); return n == null ? new string[0] : n.Nodes.Cast<TreeNode>().Select(x => x.Name).ToArray(); });
        }

        /// <summary>Opens the online-user pane (its title) and lists its nodes.</summary>
        public string[] OnlineUsers()
        {
            OnUi(mh => { typeof(MainHome).GetMethod("panel_OnlineUser_MouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(mh, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) }); return 0; });
            Thread.Sleep(3000);
            return OnUi(mh => ((TreeView)Field(mh, "treeOnlineUserList")).Nodes.Cast<TreeNode>().Select(x => x.Name).ToArray());
        }

        /// <summary>Clicks a menu item (by field name) without waiting for what it opens.</summary>
        public void Click(string item)
        {
            MainHome mh = Main;
            mh.BeginInvoke(new Action(() => ((ToolStripMenuItem)Field(mh, item)).PerformClick()));
        }

        /// <summary>In the open SystemConfig dialog: ticks "keep on top" and clicks its OK button.</summary>
        public bool SetTopWindowInConfigDialog()
        {
            Form sc = null;
            for (int i = 0; i < 50 && sc == null; i++)
            {
                Thread.Sleep(200);
                sc = Main == null ? null : OnUi(mh => Application.OpenForms.OfType<SystemConfig>().FirstOrDefault());
            }
            if (sc == null) return false;
            return (bool)sc.Invoke(new Func<bool>(() =>
            {
                ((CheckBox)sc.Controls.Find("chk_TopWindow", true)[0]).Checked = true;
                ((Button)sc.Controls.Find("BtnLogin", true)[0]).PerformClick();
                return true;
            }));
        }

        public string Config(string item)
        {
            return SystemConfig.GetConfig(item);
        }

        public bool TopMost()
        {
            return OnUi(mh => mh.TopMost);
        }

        public bool TrayIconShown()
        {
            return OnUi(mh => { NotifyIcon ni = (NotifyIcon)Field(mh, "MainMdiIcon"); return ni.Visible && ni.Icon != null; });
        }

        /// <summary>Titles of the notice pop-ups (NotifyMidiForm) now open.</summary>
        public string[] NoticePopups()
        {
            return OnUi(mh => Application.OpenForms.OfType<NotifyMidiForm>().Select(f => ((Control)f).Controls[0].Text).ToArray());
        }

        /// <summary>Texts of the message notice pop-ups (MsgRsMidiWindows) now open.</summary>
        public string[] MsgPopups()
        {
            return OnUi(mh => Application.OpenForms.OfType<MsgRsMidiWindows>().Select(f => f.Text).ToArray());
        }

        /// <summary>Left clicks on the tray icon (each opens the next waiting notice) until the contact-request dialog for
        /// this request is open; then accepts it. False when the dialog did not open.</summary>
        public bool AcceptRequestFromTray(string cid)
        {
            AddUserToFriendRequest f = null;
            for (int i = 0; i < 5 && f == null; i++)
            {
                OnUi(mh => typeof(MainHome).GetMethod("MainMdiIcon_MouseClick", Any).Invoke(mh, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) }));
                f = Opened<AddUserToFriendRequest>(r => r.Name == cid);
            }
            if (f == null) return false;
            ComboBox groups = (ComboBox)Field(f, "txtUserWorkGroup");
            for (int i = 0; i < 100 && OnUi(mh => groups.SelectedValue) == null; i++) Thread.Sleep(100);
            OnUi(mh => typeof(AddUserToFriendRequest).GetMethod("BtnOk_Click", Any).Invoke(f, new object[] { null, EventArgs.Empty }));
            return true;
        }

        /// <summary>Selects a node of the contact tree (a user, or a group by its id; null: leaves it), clicks a menu item and
        /// describes the window it opened, which is then closed; null when none opened.</summary>
        public string Opens(string item, string select = null)
        {
            Form[] before = OnUi(mh =>
            {
                if (select != null) ((TreeView)Field(mh, "TreeFriendList")).SelectedNode = mh.FindTreeNode(select, 1) ?? mh.FindTreeNode(select, 0);
                return Application.OpenForms.Cast<Form>().ToArray();
            });
            Click(item);
            Form f = Opened<Form>(x => !before.Contains(x) && x.Visible);
            if (f == null) return null;
            Thread.Sleep(1000);
            return OnUi(mh =>
            {
                string d = f.GetType().Name;
                if (f is UserInfoForm) d += " " + ((UserInfoForm)f).Stn._UserNo + " page " + ((UserInfoForm)f).SelectedIndex;
                if (f is MsgForm) d += " " + ((MsgForm)f).Stn._UserNo;
                if (f is MsgForm && ((Control)Field(f, "panl_usermsg")).Visible)
                {
                    d += " records";
                    // hidden again before the close, as a user would (with a panel open the window asks first)
                    typeof(MsgForm).GetMethod("set_panl_Right_show_control", Any).Invoke(f, new[] { Field(f, "panl_usermsg"), false });
                }
                if (f is GroupSendForm) d += " " + string.Join(",", ((ListView)Field(f, "listSelectItems")).Items.Cast<ListViewItem>().Select(x => x.Name).OrderBy(x => x));
                f.Close();
                return d;
            });
        }

        /// <summary>Selects a group of the contact tree and clicks its 群发: in the bulk-send window that opens, types the text
        /// and clicks send. Returns the users the window listed.</summary>
        public string[] BulkSendToGroup(string groupId, string text)
        {
            OnUi(mh => ((TreeView)Field(mh, "TreeFriendList")).SelectedNode = mh.FindTreeNode(groupId, 0));
            Click("群发联系人分组ToolStripMenuItem");
            GroupSendForm f = Opened<GroupSendForm>(x => true);
            if (f == null) return new string[0];
            return OnUi(mh =>
            {
                string[] listed = ((ListView)Field(f, "listSelectItems")).Items.Cast<ListViewItem>().Select(x => x.Name).ToArray();
                ((TextBox)Field(f, "txtMsg")).Text = text;
                typeof(GroupSendForm).GetMethod("BtnLogin_Click", Any).Invoke(f, new object[] { null, EventArgs.Empty });
                return listed;
            });
        }

        /// <summary>Reloads one contact group from the server, as accepting a contact does.</summary>
        public void RefreshGroup(string groupId)
        {
            Main.RefreshFriendGroupUserList(groupId);
        }

        /// <summary>The announcement window as the left bar's button opens it: the announcement ids it lists.</summary>
        public string[] Announcements()
        {
            OnUi(mh => typeof(MainHome).GetMethod("btn_Notify_MouseClick", Any).Invoke(mh, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) }));
            NotifyForm f = Opened<NotifyForm>(x => true);
            return OnUi(mh => { string[] ids = ((ListView)Field(f, "_List")).Items.Cast<ListViewItem>().Select(x => x.Name).ToArray(); f.Close(); return ids; });
        }

        public bool Checked(string item)
        {
            return OnUi(mh => ((ToolStripMenuItem)Field(mh, item)).Checked);
        }

        /// <summary>Row height of the contact tree (small icons 25, large 32).</summary>
        public int ContactRowHeight()
        {
            return OnUi(mh => ((TreeView)Field(mh, "TreeFriendList")).ItemHeight);
        }

        public void Exit()
        {
            MainHome mh = Main;
            if (mh != null) mh.BeginInvoke(new Action(() => Application.ExitThread()));
        }
    }

    /// <summary>srxa signed on in an AppDomain of the test process, created on first use.</summary>
    public sealed class InProcessClient : IDisposable
    {
        AppDomain _domain;
        Thread _ui;
        public ClientProbe Probe;

        /// <summary>The client's AppDomain (null before Start), for other probes.</summary>
        public AppDomain Domain
        {
            get { return _domain; }
        }

        public void Start(string clientDir)
        {
            if (Probe != null) return;
            string home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            Directory.CreateDirectory(Path.Combine(home, "SelnoRex"));
            File.WriteAllText(Path.Combine(home, "SelnoRex", "srxa\\UserTemp.log"), "");
            _domain = AppDomain.CreateDomain("srx-client", null, new AppDomainSetup { ApplicationBase = clientDir });
            string exe = Path.Combine(clientDir, "SelnoRex.exe");
            _ui = new Thread(() => { try { _domain.ExecuteAssembly(exe, new[] { "127.0.0.1", "srxa", ClientServerStack.Pass, "1" }); } catch { } });
            _ui.SetApartmentState(ApartmentState.STA);
            _ui.IsBackground = true;
            _ui.Start();
            // the probe's assembly is loaded from the client folder, so it binds to the same SelnoRex.exe as the client
            File.Copy(typeof(ClientProbe).Assembly.Location, Path.Combine(clientDir, Path.GetFileName(typeof(ClientProbe).Assembly.Location)), true);
            Probe = (ClientProbe)_domain.CreateInstanceAndUnwrap(typeof(ClientProbe).Assembly.FullName, typeof(ClientProbe).FullName);
            Assert.True(MainServerProcess.WaitFor(() => Probe.SignedOn(), 60), "srxa did not sign on; " + Probe.Shown());
            Thread.Sleep(3000);
        }

        public void Dispose()
        {
            if (Probe == null) return;
            try { Probe.Exit(); } catch { }
            _ui.Join(5000);
        }
    }

    public sealed class ClientFixture : IDisposable
    {
        public readonly ClientServerStack Stack = new ClientServerStack();
        public readonly InProcessClient A = new InProcessClient();

        public ClientProbe Alice
        {
            get { A.Start(Stack.ClientDir); return A.Probe; }
        }

        public void Dispose()
        {
            try { A.Dispose(); }
            finally { Stack.Dispose(); }
        }
    }

    public class SelnoRexClientStartTests
    {
        [Fact]
        public void Start_WithoutArguments_OpensTheLoginForm()
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "018_SelnoRex", "bin",
                Path.GetFileName(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'))), "net48");
            using (ClientExe c = new ClientExe(Path.GetFullPath(dir), null))
            {
                Assert.NotNull(c.Window(" - 登录$"));
                Assert.NotNull(c.Window("^用户编号:$"));
            }
        }
    }

    [Collection("Servers")]
    public class SelnoRexClientTests : IClassFixture<ClientFixture>
    {
        readonly ClientFixture F;

        public SelnoRexClientTests(ClientFixture f)
        {
            F = f;
        }

        static bool Wait(Func<bool> cond, int seconds = 20)
        {
            return MainServerProcess.WaitFor(cond, seconds);
        }

        [Fact]
        public void SignOn_RightPassword_InEachOnlineState()
        {
            foreach (int state in new[] { 1, 2, 3 })
            {
                using (ClientExe b = new ClientExe(F.Stack.ClientDir, "srxb", "127.0.0.1", "srxb", ClientServerStack.Pass, state.ToString()))
                {
                    Assert.NotNull(b.Window(ClientExe.MainTitle));
                    Assert.True(Wait(() => ClientServerStack.State("srxb") == state), "state " + state);
                }
            }
        }

        [Fact]
        public void SignOn_WrongPassword_RefusedWithTheCodesMessage()
        {
            using (ClientExe b = new ClientExe(F.Stack.ClientDir, "srxb", "127.0.0.1", "srxb", "wrong", "1"))
            {
                b.ClickOk();
                Assert.NotNull(b.Window("^用户名或密码错误。登录失败!$"));
                Assert.Null(b.Window(ClientExe.MainTitle, 3));
            }
        }

        [Fact]
        public void SignOn_EmptyServerOrUserNumber_HandledAsTheCodeDoes()
        {
            // an empty server address resolves (Dns.GetHostAddresses) to this machine, whose server answers
            using (ClientExe b = new ClientExe(F.Stack.ClientDir, "srxb", "", "srxb", ClientServerStack.Pass, "1"))
                Assert.True(b.Window(ClientExe.MainTitle) != null, "exited=" + b.P.HasExited + "\n" + b.Log);
            // an empty user number is asked for on the login form and not found
            using (ClientExe b = new ClientExe(F.Stack.ClientDir, "srxb", "127.0.0.1", "", ClientServerStack.Pass, "1"))
            {
                string login = b.Window("^登录$");
                ClientExe.Xdotool("mousemove --window " + login + " 5 5 click 1");
                Assert.True(b.Window("^获取用户信息失败，或用户不存在！$") != null, "login button " + login + "\n" + b.Log);
            }
        }

        [Fact]
        public void SignOn_SameUserElsewhere_EndsTheFirst()
        {
            using (ClientExe b = new ClientExe(F.Stack.ClientDir, "srxb", "127.0.0.1", "srxb", ClientServerStack.Pass, "1"))
            {
                Assert.NotNull(b.Window(ClientExe.MainTitle));
                using (SubClient elsewhere = SubClient.SignOn("srxb", "MAC-ELSEWHERE"))
                    Assert.True(b.P.WaitForExit(20000), "first client still running:\n" + b.Log);
            }
        }

        [Fact]
        public void LogOut_RestartsTheClient_AndSignsOnAgain()
        {
            using (ClientExe b = new ClientExe(F.Stack.ClientDir, "srxb", "127.0.0.1", "srxb", ClientServerStack.Pass, "1"))
            {
                string w = b.Window(ClientExe.MainTitle);
                Assert.NotNull(w);
                Thread.Sleep(10000); // the data load after sign-on (menus, settings) is done
                // 文件(F) > 注销登录, then Yes in the question box
                ClientExe.Xdotool("mousemove --window " + w + " 30 37 click 1");
                Thread.Sleep(1000);
                ClientExe.Xdotool("mousemove --window " + w + " 60 149 click 1");
                string yes = b.Window("^(Yes|&Yes|是\\(&Y\\)|是)$", 10);
                Assert.NotNull(yes);
                ClientExe.Xdotool("mousemove --window " + yes + " 5 5 click 1");
                Assert.True(b.P.WaitForExit(20000), "old client still running");
                Assert.True(MainServerProcess.WaitFor(() => b.Started().Length == 1, 20), "no new client");
                ClientServerStack.SignedOff("srxb");
                // the new login form remembers the server and the user number: type the password and press Enter
                string login = b.Window(" - 登录$", 40, false);
                Assert.NotNull(login);
                ClientExe.Xdotool("mousemove --window " + login + " 180 90 click 1");
                Thread.Sleep(500);
                ClientExe.Xdotool("type --delay 50 " + ClientServerStack.Pass);
                ClientExe.Xdotool("key Return");
                Assert.NotNull(b.Window(ClientExe.MainTitle, 40, false));
                Assert.True(Wait(() => ClientServerStack.State("srxb") == 1));
            }
        }

        [Fact]
        public void UpdateCheck_NewerServerVersion_StartsTheUpdater()
        {
            string dir = Path.Combine(F.Stack.SubDir, "SelnoRexUpdate"), config = Path.Combine(F.Stack.SubDir, "SubConfig", "SubConfig.xml");
            string saved = File.ReadAllText(config);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "SelnoRexUpdate.xml"), "<SelnoRexUpdate><Version><UpdateNo>99.1</UpdateNo></Version></SelnoRexUpdate>");
            // a forced update asks nothing and looks up no update web server
            File.WriteAllText(config, saved.Replace("</NewDataSet>", "<SystemConfig><ItemName>IsForceUpdate</ItemName><ItemValue>True</ItemValue></SystemConfig></NewDataSet>"));
            try
            {
                using (ClientExe b = new ClientExe(F.Stack.ClientDir, "srxb", "127.0.0.1", "srxb", ClientServerStack.Pass, "1"))
                {
                    // the updater finds no update web server here: it starts the client again and ends
                    Assert.True(Wait(() => b.Started("GalraNia.exe").Length + b.Started().Length > 0, 40), "updater not started:\n" + b.Log);
                    Assert.True(b.P.WaitForExit(20000), "client still running:\n" + b.Log);
                    Wait(() => b.Started("GalraNia.exe").Length == 0, 30); // then Dispose ends the client it started
                }
            }
            finally
            {
                File.WriteAllText(config, saved);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void MainWindow_FriendPresenceFollowsTheFriend()
        {
            ClientProbe a = F.Alice;
            Assert.Equal("MyFriendsrxa", a.FriendGroupOf("srxb"));
            using (SubClient b = SubClient.SignOn("srxb", "MAC-B"))
            {
                Assert.True(Wait(() => a.FriendState("srxb") == 1), "online");
                Assert.True(Wait(() => new[] { "在线", "srxb-1" }.Contains(a.FriendIcon("srxb"))), "online icon");
                b.Send("USOL", "srxb", null, "2");
                Assert.True(Wait(() => a.FriendState("srxb") == 2), "busy");
                Thread.Sleep(1500);
                b.Send("USQT", "srxb", null);
                Assert.True(Wait(() => a.FriendState("srxb") == 0), "signed off");
                Assert.True(Wait(() => new[] { "下线", "srxb-2" }.Contains(a.FriendIcon("srxb"))), "offline icon");
            }
        }

        [Fact]
        public void MainWindow_WorkGroupTreeAndOnlineUsers()
        {
            ClientProbe a = F.Alice;
            Assert.Contains("srxa", a.WorkGroupMembers("wg0001"));
            Assert.Contains("srxa", a.OnlineUsers());
        }

        [Fact]
        public void MainWindow_OwnStateChange_ReachesServerAndFriends()
        {
            ClientProbe a = F.Alice;
            using (SubClient b = SubClient.SignOn("srxb", "MAC-B"))
            {
                SubServerProcess.Online("srxb");
                a.Click("正忙ToolStripMenuItem1");
                b.Expect("USOL", m => m.UserNo == "srxa" && Encoding.UTF8.GetString(m.Detail) == "2", 15000);
                Assert.Equal(2, a.OwnState());
                Assert.True(Wait(() => ClientServerStack.State("srxa") == 2));
                a.Click("上线ToolStripMenuItem1");
                Assert.True(Wait(() => ClientServerStack.State("srxa") == 1));
            }
        }

        [Fact]
        public void SystemConfig_SavedAndReadBack()
        {
            ClientProbe a = F.Alice;
            a.Click("系统设置ToolStripMenuItem");
            Assert.True(a.SetTopWindowInConfigDialog());
            Assert.Equal("True", a.Config("TopWindow"));
            Assert.True(Wait(() => a.TopMost()));
        }

        [Fact]
        public void Language_SavedDefaultAtStart_ThenSwitchedFromTheMenu()
        {
            // a language saved as the default (data folder) is used from the start
            using (ClientExe b = new ClientExe(F.Stack.ClientDir, "srxb", "English", new[] { "127.0.0.1", "srxb", ClientServerStack.Pass, "1" }))
            {
                string w = b.Window("^SelnoRex 2023 - (srxb|Srx Bob)$");
                Assert.NotNull(w);
                Assert.NotNull(b.Window("^Colleagues$"));
                Thread.Sleep(10000); // the data load after sign-on (menus, settings) is done
                // Settings > Language > 简体中文 (menu positions inside the 268x620 main window)
                ClientExe.Xdotool("mousemove --window " + w + " 150 37 click 1");
                Thread.Sleep(1000);
                ClientExe.Xdotool("mousemove --window " + w + " 44 326 click 1");
                Thread.Sleep(1500);
                ClientExe.Xdotool("mousemove --window " + w + " 209 352 click 1");
                Assert.NotNull(b.Window("^布谷鸟 2023 ( V| - )"));
                Assert.Equal("简体中文", File.ReadAllText(Path.Combine(b.Home, "SelnoRex\\CysabexDefaultLanguage.inf")).Trim('\uFEFF'));
            }
        }

        [Fact]
        public void NotifyIcon_AndNoticePopupOnNOTI()
        {
            ClientProbe a = F.Alice;
            Assert.True(a.TrayIconShown());
            SubServerProcess.Sql("selnorex_msg", "Delete From NotifyTable Where NotifyId='srxn1'");
            SubServerProcess.Sql("selnorex_msg", "Insert Into NotifyTable (NotifyId,NotifyTitle,NotifyDetail,NotifyFiles,NotifyTo,NotifyType,NotifyDateTime,NotifyAddrss,NotifySender,NotifyForce,NotifyReaderList) Values ('srxn1','srx notice',@p0,'','{srxa}',0,@p1,'','srxb',0,'')",
                Encoding.UTF8.GetBytes("body"), DateTime.Now);
            using (SubClient b = SubClient.SignOn("srxb", "MAC-B"))
            {
                b.Send("NOTI", "srxb", "{srxa}", "srxn1", "0");
                Assert.True(Wait(() => a.NoticePopups().Contains("srx notice")), "no notice pop-up");
            }
        }

        static void AddUser(string user, string name)
        {
            SubServerProcess.Sql("selnorex_user", "Delete From UserList Where UserNo=@p0", user);
            SubServerProcess.Sql("selnorex_user", "Delete From UserFriendList Where UserNo=@p0 Or FriendId=@p0", user);
            SubServerProcess.Sql("selnorex_user", "Insert Into UserList (UserId,UserNo,UserPass,UserTName,UserSex,UserAge,UserZW,UserState,UserLevel,UserRole,UserDetail) Values (@p0,@p0,@p1,@p2,1,30,'',1,'5','Users','')",
                user, CysabexStudioClass.CysabexJM.MD5String(ClientServerStack.Pass, true), name);
        }

        static string Text(SelnoRex_Msg_Sturct m)
        {
            return ((SelnoRex_UserMsg_Sturct)SelnoRex_Standard_Class.BytesToObject(m.Detail)).Detail;
        }

        [Fact]
        public void ContactRequest_NoticePopup_TrayOpensTheRequest_AcceptedIntoBothLists()
        {
            ClientProbe a = F.Alice;
            AddUser("srxf", "Srx Fred");
            SubServerProcess.Sql("selnorex_msg", "Delete From AddFriendRequest Where UserNo='srxf'");
            SubServerProcess.Sql("selnorex_msg", "Insert Into AddFriendRequest (Cid,CDetail,CRemarkName,CFriendGroupId,UserNo,ToUserNo,CState,CFinish,CCreateTime) Values ('srxq1','hi','Alice','MyFriendsrxf','srxf','srxa',0,0,@p0)", DateTime.Now);
            using (SubClient f = SubClient.SignOn("srxf", "MAC-F"))
            {
                f.Send("UADD", "srxf", "srxa", null, null, "srxq1");
                Assert.True(Wait(() => a.MsgPopups().Contains("请求设为联系人")), "no notice pop-up");
                Assert.True(a.AcceptRequestFromTray("srxq1"), "the tray opened no request dialog");
                f.Expect("UAAD", m => m.Id == "srxq1" && Encoding.UTF8.GetString(m.Detail) == "1", 20000);
                Assert.Equal(2, SubServerProcess.Rows("selnorex_user", "Select UserNo From UserFriendList Where (UserNo='srxa' And FriendId='srxf') Or (UserNo='srxf' And FriendId='srxa')").Rows.Count);
                Assert.True(Wait(() => a.FriendGroupOf("srxf") != null), "srxf not in srxa's contacts");
            }
        }

        [Fact]
        public void BulkSend_OnAContactGroup_ListsItsMembers_AndReachesEach()
        {
            ClientProbe a = F.Alice;
            AddUser("srxg", "Srx Gina");
            SubServerProcess.Sql("selnorex_user", "Insert Into UserFriendList (cid,UserNo,FriendId,FriendGroupId,FriendRemarkName,OnlinePrompt,StopMessage) Values ('srxag','srxa','srxg','MyFriendsrxa','',1,0)");
            a.RefreshGroup("MyFriendsrxa");
            Assert.True(Wait(() => a.FriendGroupOf("srxg") == "MyFriendsrxa"));
            using (SubClient b = SubClient.SignOn("srxb", "MAC-B"))
            using (SubClient g = SubClient.SignOn("srxg", "MAC-G"))
            {
                Assert.True(Wait(() => a.FriendState("srxb") == 1 && a.FriendState("srxg") == 1), "online");
                string[] listed = a.BulkSendToGroup("MyFriendsrxa", "to the group");
                Assert.Contains("srxb", listed);
                Assert.Contains("srxg", listed);
                Assert.Contains("to the group", Text(b.Expect("UMSG", x => x.UserNo == "srxa", 15000)));
                Assert.Contains("to the group", Text(g.Expect("UMSG", x => x.UserNo == "srxa", 15000)));
            }
        }

        [Fact]
        public void Announcements_WindowListsTheUsersAndThePublicOnes()
        {
            ClientProbe a = F.Alice;
            SubServerProcess.Sql("selnorex_msg", "Delete From NotifyTable Where NotifyId In ('srxn2','srxn3')");
            SubServerProcess.Sql("selnorex_msg", "Insert Into NotifyTable (NotifyId,NotifyTitle,NotifyDetail,NotifyFiles,NotifyTo,NotifyType,NotifyDateTime,NotifyAddrss,NotifySender,NotifyForce,NotifyReaderList) Values ('srxn2','to alice',@p0,'','{srxa}',0,@p1,'','srxb',0,''),('srxn3','to all',@p0,'','',2,@p1,'','srxb',0,'')",
                Encoding.UTF8.GetBytes("body"), DateTime.Now);
            string[] listed = a.Announcements();
            Assert.Contains("srxn2", listed);
            Assert.Contains("srxn3", listed);
        }

        [Fact]
        public void MainWindowMenus_ItemsOpenWhatTheyName()
        {
            ClientProbe a = F.Alice;
            // own profile (settings menu, tray menu, short menu) and its password page
            Assert.Equal("UserInfoForm srxa page 0", a.Opens("个人资料设置ToolStripMenuItem"));
            Assert.Equal("UserInfoForm srxa page 0", a.Opens("个人资料ToolStripMenuItem"));
            Assert.Equal("UserInfoForm srxa page 2", a.Opens("修改密码ToolStripMenuItem"));
            // a contact's menu: its messages, bulk send to it
            Assert.Equal("MsgForm srxb records", a.Opens("查看聊天记录ToolStripMenuItem", "srxb"));
            Assert.Equal("GroupSendForm srxb", a.Opens("sendfiledown4", "srxb"));
            // find / add contact, shared disk
            Assert.Equal("FindUserForm", a.Opens("查找添加联系人ToolStripMenuItem"));
            Assert.Equal("UserShareFolderCenter", a.Opens("共享网盘ToolStripMenuItem1"));
        }

        [Fact]
        public void SettingsOptions_ToggleAndWhatReadsThemFollows()
        {
            ClientProbe a = F.Alice;
            // notices, sound and saving are on, small icons off, until the user changes them
            Assert.True(a.Checked("使用提示小窗口ToolStripMenuItem") && a.Checked("有消息时播放声音ToolStripMenuItem") && a.Checked("保存聊天记录ToolStripMenuItem"));
            Assert.Equal(32, a.ContactRowHeight());
            a.Click("使用小图标ToolStripMenuItem");
            Assert.True(Wait(() => a.ContactRowHeight() == 25), "small icons");
            Assert.True(a.Checked("toolStripMenuItem1"), "the group menu's item follows");
            a.Click("toolStripMenuItem1");
            Assert.True(Wait(() => a.ContactRowHeight() == 32), "large icons");
            Assert.False(a.Checked("使用小图标ToolStripMenuItem"));
            a.Click("使用提示小窗口ToolStripMenuItem");
            Assert.True(Wait(() => !a.Checked("使用提示小窗口ToolStripMenuItem")));
            a.Click("使用提示小窗口ToolStripMenuItem");
            Assert.True(Wait(() => a.Checked("使用提示小窗口ToolStripMenuItem")));
        }

        LanguageFaceProbe LanguageFace
        {
            get
            {
                ClientProbe a = F.Alice;
                return (LanguageFaceProbe)F.A.Domain.CreateInstanceAndUnwrap(typeof(LanguageFaceProbe).Assembly.FullName, typeof(LanguageFaceProbe).FullName);
            }
        }

        /// <summary>The in-process client's Application.StartupPath is the test host's folder: a folder the client ships is
        /// copied there from the client's output (the caller deletes it).</summary>
        string BesideTheProgram(string folder)
        {
            string to = Path.Combine(Application.StartupPath, folder);
            ClientServerStack.CopyDir(Path.Combine(F.Stack.ClientDir, folder), to);
            return to;
        }

        [Fact]
        public void Language_English_GivesTheLogoutQuestionAndTheMenusInEnglish()
        {
            string dir = BesideTheProgram("Language");
            LanguageFaceProbe p = LanguageFace;
            try
            {
                string[] english = p.SwitchLanguage("English");
                Assert.Equal("Do you want to log out?", english[0]);
                Assert.Contains("Log out", english);
                Assert.All(english, t => Assert.False(string.IsNullOrEmpty(t) || t.Any(c => c >= '\u4e00' && c <= '\u9fff'), "menu text '" + t + "'"));
                Assert.Contains("注销登录", p.SwitchLanguage("简体中文"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FacePicker_ListsTheShippedFaces()
        {
            string dir = BesideTheProgram("DefaltFace");
            try
            {
                string[] faces = LanguageFace.Faces("srxb");
                Assert.Equal(6, faces.Length);
                Assert.All(faces, f => Assert.True(File.Exists(f), f));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }

    /// <summary>Reads the in-process client's windows for the language and face tests (runs in the client's AppDomain).</summary>
    public class LanguageFaceProbe : MarshalByRefObject
    {
        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        static T OnUi<T>(Func<MainHome, T> f)
        {
            MainHome mh = Application.OpenForms.OfType<MainHome>().First();
            return (T)mh.Invoke(new Func<T>(() => f(mh)));
        }

        static string[] Texts(ToolStripItemCollection items)
        {
            return items.OfType<ToolStripMenuItem>().Where(i => i.Name != "语言ToolStripMenuItem" && i.Name != "更换皮肤ToolStripMenuItem")
                .SelectMany(i => new[] { i.Text }.Concat(Texts(i.DropDownItems))).ToArray();
        }

        /// <summary>Clicks 设置 > 语言 > (language); gives the logout question, then the texts of the main menu.</summary>
        public string[] SwitchLanguage(string language)
        {
            return OnUi(mh =>
            {
                ToolStripMenuItem menu = (ToolStripMenuItem)Field(mh, "语言ToolStripMenuItem");
                // the window lists the languages when it loads: again, now that the Language folder is beside the program
                if (menu.DropDownItems[language] == null)
                    typeof(MainHome).GetMethod("LoadLanguage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(mh, null);
                menu.DropDownItems[language].PerformClick();
                return new[] { CysabexSetLanguage.GetShowString(133) }.Concat(Texts(((ToolStrip)Field(mh, "MainMeun")).Items)).ToArray();
            });
        }

        /// <summary>Opens the chat window with the user, clicks its face button; gives the files of the faces the picker lists.</summary>
        public string[] Faces(string userNo)
        {
            MsgForm f = OnUi(mh => { CysabexUserTreeNode n = mh.FindTreeNode(userNo, 1); n.OpenUserMsg_Form(mh); return n._UserMsg_Form; });
            ToolStrip bar = (ToolStrip)Field(f, "MsgToolBar");
            ListView list = (ListView)Field(Field(Field(f, "_userFaceWindow"), "_Face"), "FaceList");
            f.Invoke(new Action(() => typeof(MsgForm).GetMethod("MsgToolBar_ItemClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(f, new object[] { bar, new ToolStripItemClickedEventArgs(bar.Items.Cast<ToolStripItem>().First(i => "Face".Equals(i.Tag))) })));
            string[] names = new string[0];
            for (int i = 0; i < 40 && names.Length == 0; i++, Thread.Sleep(500))
                names = (string[])f.Invoke(new Func<string[]>(() => list.Items.Cast<ListViewItem>().Select(x => x.Name).ToArray()));
            f.Invoke(new Action(f.Close));
            return names;
        }
    }
}
