using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CysabexStudioClass;
using MiviLix;
using PriteTix;
using Xunit;

namespace SelnoRex.Tests
{
    /// <summary>
    /// The meeting server TorbeMex (031's output copied to a temp folder) under mono-service on its fixed port 10999.
    /// UserConfig.ini lets tma and tmb create rooms.
    /// </summary>
    public sealed class TorbeMexServer : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "torbemex-test-" + Guid.NewGuid().ToString("N"));
        string LockFile { get { return Path.Combine(Dir, "TorbeMex.lock"); } }

        public TorbeMexServer()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            string from = Path.GetFullPath(Path.Combine(bin, "..", "..", "..", "..", "031_TorbeMex", "bin", Path.GetFileName(Path.GetDirectoryName(bin)), "net48"));
            Directory.CreateDirectory(Dir);
            foreach (string f in Directory.GetFiles(from))
                File.Copy(f, Path.Combine(Dir, Path.GetFileName(f)));
            File.WriteAllText(Path.Combine(Dir, "UserConfig.ini"), "tma;TMB");
            Assert.False(MainServerProcess.Listening(10999), "port 10999 is in use");
            ProcessStartInfo psi = new ProcessStartInfo("mono-service", "-l:" + LockFile + " -d:" + Dir + " " + Path.Combine(Dir, "TorbeMex.exe"));
            psi.UseShellExecute = false;
            using (Process p = Process.Start(psi)) p.WaitForExit();
            Assert.True(MainServerProcess.WaitFor(() => MainServerProcess.Listening(10999)), "TorbeMex did not start");
        }

        public MiviLix_Info_Interface.MiviLix_Info_Interface Meet
        {
            get { return (MiviLix_Info_Interface.MiviLix_Info_Interface)Activator.GetObject(typeof(MiviLix_Info_Interface.MiviLix_Info_Interface), "tcp://127.0.0.1:10999/MiviLixClass"); }
        }

        /// <summary>A room made on the server by tma.</summary>
        public string NewRoom(string pass, int type = 0)
        {
            string id = Guid.NewGuid().ToString("N");
            Assert.True(Meet.CreateRoom(id, "room " + id.Substring(0, 4), pass, "about", type.ToString(), "tma"));
            return id;
        }

        public string[] Users(string room)
        {
            return Meet.GetRoomUserList(room).Rows.Cast<DataRow>().Select(r => r["UserId"].ToString()).ToArray();
        }

        public void Dispose()
        {
            if (File.Exists(LockFile))
            {
                Process.Start("kill", "-TERM " + File.ReadAllText(LockFile).Trim()).WaitForExit();
                MainServerProcess.WaitFor(() => !File.Exists(LockFile) && !MainServerProcess.Listening(10999), 15);
            }
            try { Directory.Delete(Dir, true); } catch { }
        }
    }

    /// <summary>
    /// A meeting client: plug-in 011 with its room list open, given the signed-in user as the client host does.
    /// What the plug-in hands the host to send (OnSendDate), to open (OnOpenUserMsgForm) and to send as a file
    /// (OnSendFile) is kept; Deliver hands the sent data to other clients as the host and sub-server would.
    /// </summary>
    sealed class MeetClient : IDisposable
    {
        public readonly MiviLixClass Snc = new MiviLixClass();
        public readonly List<CysabexSendEventArgs> Sent = new List<CysabexSendEventArgs>();
        public readonly List<string> Opened = new List<string>();
        public readonly List<CysabexSendFileEventArgs> Files = new List<CysabexSendFileEventArgs>();
        public readonly NetmeetingMainHome Home;

        public MeetClient(string id, string name)
        {
            Snc._UserId = id;
            Snc._UserName = name;
            Snc._ServerIp = "127.0.0.1";
            Snc._IsLogined = true;
            Snc.OnSendDate += (s, e) => Sent.Add(e);
            Snc.OnOpenUserMsgForm += (s, u) => Opened.Add(u);
            Snc.OnSendFile += (s, e) => Files.Add(e);
            Snc._Show();
            Home = (NetmeetingMainHome)typeof(MiviLixClass).GetField("_MainHome", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Snc);
            BririToTests.Pump(100);
        }

        public ListView List { get { return (ListView)BririToTests.Find(Home, "listRoomList"); } }
        public RoomNetMeetingFrom Room { get { return Home.RMF as RoomNetMeetingFrom; } }

        public string[] Rooms { get { return List.Items.Cast<ListViewItem>().Select(i => i.Name).ToArray(); } }

        public static void Click(Control root, string name)
        {
            BririToTests.Raise(BririToTests.Find(root, name), "OnMouseClick", BririToTests.Left(2, 2));
        }

        /// <summary>Double-clicks a list item (the "Login" item, or a room by id).</summary>
        public void Open(Func<ListViewItem, bool> which)
        {
            ListViewItem item = List.Items.Cast<ListViewItem>().First(which);
            foreach (ListViewItem i in List.Items) i.Selected = i == item;
            BririToTests.Raise(List, "OnMouseDoubleClick", BririToTests.Left(2, 2, 2));
            BririToTests.Pump(100);
        }

        public void Login(Dialogs d)
        {
            d.Answer<LoginForm>(f => ((Button)BririToTests.Find(f, "btnOK")).PerformClick());
            Open(i => (string)i.Tag == "Login");
        }

        public void Enter(Dialogs d, string room, string pass)
        {
            d.Answer<InputPasswordForm>(f => { BririToTests.Find(f, "txtPassword").Text = pass; ((Button)BririToTests.Find(f, "btnOK")).PerformClick(); });
            Open(i => i.Name == room);
            if (Room != null) BririToTests.PumpUntil(() => Flash.Commands.Any(c => c.StartsWith("Connect|")), 3000);
            BririToTests.Pump(200);
        }

        public CysabexFlashObj Flash { get { return (CysabexFlashObj)BririToTests.Find(Room, "myflashPlayer"); } }
        public DataTable RoomUsers { get { return Room._UserPlayList; } }

        public void Select(string userId)
        {
            if (!BririToTests.Find(Room, "panl_userPanl").Visible) Click(Room, "btn_UserSet"); // the user list (与会人员)
            BririToTests.Pump(100);
            DataGrid g = (DataGrid)BririToTests.Find(Room, "dataUserList");
            g.CurrentCell = new DataGridCell(RoomUsers.Rows.IndexOf(RoomUsers.Select("UserId='" + userId + "'")[0]), 1); // the name column
        }

        /// <summary>The data of what was sent with this head: [head, room, user id, user name, ...].</summary>
        public List<string[]> Data(string head, CysabexSendtoType type, string to)
        {
            return Sent.Where(e => e.SendToType == type && e.ToUserID == to).Select(e => (string[])ObjectConvert.BytesToObject(e.SendBytes)).Where(a => a[0] == head).ToList();
        }

        public void Deliver(params MeetClient[] to)
        {
            foreach (CysabexSendEventArgs e in Sent.ToList())
                foreach (MeetClient c in to)
                    if (e.SendToType == CysabexSendtoType.SendToAll || e.ToUserID == c.Snc._UserId) c.Snc._ReceiveData(e.SendBytes);
            Sent.Clear();
            BririToTests.Pump(100);
        }

        public void Dispose()
        {
            if (Room != null) Room.Close();
            Home.Close();
            Home.Dispose();
        }
    }

    /// <summary>Answers the modal dialogs a test expects, and closes message boxes, keeping their text.</summary>
    sealed class Dialogs : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> _answers = new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        readonly Timer _timer = new Timer { Interval = 50 };

        public Dialogs()
        {
            _timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                        f.Close();
                    }
                    else if (_answers.Count > 0 && _answers.Peek().Key(f))
                        _answers.Dequeue().Value(f);
                }
            };
            _timer.Start();
        }

        public void Answer<T>(Action<T> act) where T : Form
        {
            Answer(f => f is T, f => act((T)f));
        }

        public void Answer(Func<Form, bool> match, Action<Form> act)
        {
            _answers.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(match, act));
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }

    // Runs TorbeMex on its fixed port 10999 and creates forms: collection "Servers", under xvfb-run.
    [Collection("Servers")]
    public class TorbeMexTests : IClassFixture<TorbeMexServer>
    {
        readonly TorbeMexServer _server;

        public TorbeMexTests(TorbeMexServer server)
        {
            _server = server;
        }

        [Fact]
        public void RoomList_AfterLoginShowsTheTwoDefaultRooms()
        {
            using (Dialogs d = new Dialogs())
            using (MeetClient a = new MeetClient("tma", "A"))
            {
                a.Login(d);
                ListViewItem video = a.List.Items["CysabexDefaultRoom"], voice = a.List.Items["CysabexDefaultClassRoom"];
                Assert.Equal(new[] { "视频会议室", "Room", "示例管理员" }, new[] { video.Text, video.ImageKey, video.SubItems[1].Text });
                Assert.Equal(new[] { "语音会议室", "Class" }, new[] { voice.Text, voice.ImageKey });
                Assert.DoesNotContain(a.List.Items.Cast<ListViewItem>(), i => (string)i.Tag == "Login");
            }
        }

        [Fact]
        public void CreateRoom_WithPassword_ListsItAndTellsOthers()
        {
            using (Dialogs d = new Dialogs())
            using (MeetClient a = new MeetClient("tma", "A"))
            using (MeetClient b = new MeetClient("tmb", "B"))
            {
                a.Login(d);
                b.Login(d);
                d.Answer<CreateRoom>(f =>
                {
                    BririToTests.Find(f, "txtRoomName").Text = "周会";
                    BririToTests.Find(f, "txtPassword").Text = "pw1";
                    ((Button)BririToTests.Find(f, "btnOK")).PerformClick();
                });
                MeetClient.Click(a.Home, "btn_AddRoom");
                string[] crm = a.Data("CRM", CysabexSendtoType.SendToAll, "").Single();
                Assert.Equal(new[] { "tma", "A" }, crm.Skip(2));
                Assert.Equal("周会", a.List.Items[crm[1]].Text);
                Assert.Equal("tma", _server.Meet.GetRoomList().Select("RoomId='" + crm[1] + "'")[0]["CreateUserId"]);
                Assert.DoesNotContain(crm[1], b.Rooms);
                a.Deliver(b);
                Assert.Contains(crm[1], b.Rooms);
                Assert.True(_server.Meet.LoginRoom("tmb", "B", crm[1], "pw1"));
            }
        }

        [Fact]
        public void CreateRoom_CreatorNotInUserConfig_IsRefused()
        {
            Assert.False(_server.Meet.CreateRoom(Guid.NewGuid().ToString("N"), "x", "pw", "", "0", "tmc"));
            Assert.True(_server.Meet.CreateRoom(Guid.NewGuid().ToString("N"), "x", "pw", "", "0", "tmb")); // the list is matched without case
        }

        [Fact]
        public void DeleteRoom_NeedsThePassword_AndTellsOthers()
        {
            string room = _server.NewRoom("pw2");
            using (Dialogs d = new Dialogs())
            using (MeetClient a = new MeetClient("tma", "A"))
            using (MeetClient b = new MeetClient("tmb", "B"))
            {
                a.Login(d);
                b.Login(d);
                a.List.Items[room].Selected = true;
                d.Answer<InputPasswordForm>(f => { BririToTests.Find(f, "txtPassword").Text = "bad"; ((Button)BririToTests.Find(f, "btnOK")).PerformClick(); });
                MeetClient.Click(a.Home, "btn_DelRoom");
                Assert.Equal(new[] { "会议室删除失败!" }, d.Messages);
                Assert.Empty(a.Sent);
                d.Answer<InputPasswordForm>(f => { BririToTests.Find(f, "txtPassword").Text = "pw2"; ((Button)BririToTests.Find(f, "btnOK")).PerformClick(); });
                MeetClient.Click(a.Home, "btn_DelRoom");
                Assert.Equal(room, a.Data("DRM", CysabexSendtoType.SendToAll, "").Single()[1]);
                Assert.DoesNotContain(room, a.Rooms);
                a.Deliver(b);
                Assert.DoesNotContain(room, b.Rooms);
                Assert.Empty(_server.Meet.GetRoomList().Select("RoomId='" + room + "'"));
            }
        }

        /// <summary>a and b in a fresh room made by a (tma): b entered first.</summary>
        string TwoInRoom(Dialogs d, MeetClient a, MeetClient b)
        {
            string room = _server.NewRoom("pw3");
            a.Login(d);
            b.Login(d);
            b.Enter(d, room, "pw3");
            a.Enter(d, room, "pw3");
            a.Deliver(b);
            return room;
        }

        [Fact]
        public void EnterRoom_WithPassword_ShowsTheUsers_OneRoomWindowAtATime()
        {
            using (Dialogs d = new Dialogs())
            using (MeetClient a = new MeetClient("tma", "A"))
            using (MeetClient b = new MeetClient("tmb", "B"))
            {
                string room = TwoInRoom(d, a, b);
                Assert.Equal(new[] { "tma", "tmb" }, _server.Users(room).OrderBy(u => u));
                // a's window lists b in play slot 1, tells b (LRM) and plays b's stream
                Assert.Equal(new[] { "tmb|B|1" }, a.RoomUsers.Rows.Cast<DataRow>().Select(r => r["UserId"] + "|" + r["UserName"] + "|" + r["UserPlayId"]));
                Assert.Equal("Connect|rtmp://127.0.0.1:1935/CysabexMeeting", a.Flash.Commands.Single(c => c.StartsWith("Connect|")));
                Assert.Equal(room + "tmb", a.Flash.Players["1"]);
                // b's window learnt of a from the LRM
                Assert.Equal(new[] { "tma" }, b.RoomUsers.Rows.Cast<DataRow>().Select(r => r["UserId"].ToString()));
                Assert.Equal(room + "tma", b.Flash.Players["1"]);
                RoomNetMeetingFrom open = a.Room;
                a.Open(i => i.Name == "CysabexDefaultRoom");
                Assert.Equal(new[] { "已进入会议室!请退出当前的会议室再进行操作。" }, d.Messages);
                Assert.Same(open, a.Room);
            }
        }

        [Fact]
        public void EnterRoom_WrongPassword_IsRefused()
        {
            string room = _server.NewRoom("pw4");
            using (Dialogs d = new Dialogs())
            using (MeetClient b = new MeetClient("tmb", "B"))
            {
                b.Login(d);
                b.Enter(d, room, "bad");
                Assert.Equal(new[] { "无法连接会议室!或会议室人员已满。" }, d.Messages);
                Assert.Null(b.Room);
                Assert.Empty(_server.Users(room));
            }
        }

        [Fact]
        public void LeaveRoom_TellsTheOthersAndLogsOut()
        {
            using (Dialogs d = new Dialogs())
            using (MeetClient a = new MeetClient("tma", "A"))
            using (MeetClient b = new MeetClient("tmb", "B"))
            {
                string room = TwoInRoom(d, a, b);
                MeetClient.Click(a.Room, "btn_Exit");
                BririToTests.Pump(100);
                Assert.Null(a.Home.RMF);
                Assert.Equal(new[] { "tmb" }, _server.Users(room));
                Assert.Equal(room, a.Data("LOM", CysabexSendtoType.SendToUser, "tmb").Single()[1]);
                a.Deliver(b);
                Assert.Equal(0, b.RoomUsers.Rows.Count);
                Assert.Equal("PlayUser|1|" + room + "tma|已退出", b.Flash.Commands.Last());
            }
        }

        [Fact]
        public void DefaultRoom_HoldsAtMost22Users()
        {
            string[] users = Enumerable.Range(1, 23).Select(i => "cap" + i).ToArray();
            try
            {
                Assert.All(users.Take(22), u => Assert.True(_server.Meet.LoginRoom(u, u, "CysabexDefaultClassRoom", "")));
                Assert.False(_server.Meet.LoginRoom(users[22], "x", "CysabexDefaultClassRoom", ""));
                Assert.Equal(22, _server.Users("CysabexDefaultClassRoom").Length);
            }
            finally
            {
                foreach (string u in users) _server.Meet.LogoutRoom("CysabexDefaultClassRoom", u);
            }
        }

        [Fact]
        public void RoomChat_GoesToEachOtherUser()
        {
            using (Dialogs d = new Dialogs())
            using (MeetClient a = new MeetClient("tma", "A"))
            using (MeetClient b = new MeetClient("tmb", "B"))
            {
                string room = TwoInRoom(d, a, b);
                BririToTests.Find(a.Room, "txtInputMsg").Text = "大家好";
                ((Button)BririToTests.Find(a.Room, "btn_SendMsg")).PerformClick();
                Assert.Equal(new[] { "MSG", room, "tma", "A", "大家好" }, a.Data("MSG", CysabexSendtoType.SendToUser, "tmb").Single());
                Assert.EndsWith("A:\n 大家好\n", BririToTests.Find(a.Room, "showMsgInfoBox").Text);
                a.Deliver(b);
                Assert.EndsWith("A:\n 大家好\n", BririToTests.Find(b.Room, "showMsgInfoBox").Text);
            }
        }

        [Fact]
        public void Mute_TurnsTheRemoteSoundOffAndOn()
        {
            using (Dialogs d = new Dialogs())
            using (MeetClient a = new MeetClient("tma", "A"))
            using (MeetClient b = new MeetClient("tmb", "B"))
            {
                TwoInRoom(d, a, b);
                BririTo.CysabexImageFlatPanel sound = (BririTo.CysabexImageFlatPanel)BririToTests.Find(a.Room, "btn_Sound");
                MeetClient.Click(a.Room, "btn_Sound");
                Assert.Equal(new object[] { false, "Sound|False", true }, new object[] { a.Flash.Sound, a.Flash.Commands.Last(), sound.CysabexChecked });
                MeetClient.Click(a.Room, "btn_Sound");
                Assert.Equal(new object[] { true, "Sound|True", false }, new object[] { a.Flash.Sound, a.Flash.Commands.Last(), sound.CysabexChecked });
            }
        }

        [Fact]
        public void Kick_OnlyTheCreator_ClosesTheUsersRoomWindow()
        {
            using (Dialogs d = new Dialogs())
            using (MeetClient a = new MeetClient("tma", "A"))
            using (MeetClient b = new MeetClient("tmb", "B"))
            {
                string room = TwoInRoom(d, a, b);
                MeetClient.Click(b.Room, "btn_RemoveUser");
                Assert.Equal(new[] { "您不是当前会议室的创建人。" }, d.Messages);
                Assert.Empty(b.Data("RRM", CysabexSendtoType.SendToUser, "tma"));
                a.Select("tmb");
                MeetClient.Click(a.Room, "btn_RemoveUser");
                Assert.Single(a.Data("RRM", CysabexSendtoType.SendToUser, "tmb"));
                a.Deliver(b);
                Assert.Null(b.Home.RMF);
                Assert.Equal(new[] { "tma" }, _server.Users(room));
            }
        }

        [Fact]
        public void DirectMessageAndSendFile_GoToTheHostForTheSelectedUser()
        {
            string file = Path.GetTempFileName();
            using (Dialogs d = new Dialogs())
            using (MeetClient a = new MeetClient("tma", "A"))
            using (MeetClient b = new MeetClient("tmb", "B"))
            {
                TwoInRoom(d, a, b);
                a.Select("tmb");
                MeetClient.Click(a.Room, "btn_OpenUserMsgForm");
                Assert.Equal(new[] { "tmb" }, a.Opened);
                FieldInfo ownerField = null;
                d.Answer(f => (ownerField = f.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)) != null, f =>
                {
                    FileDialog owner = (FileDialog)ownerField.GetValue(f);
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner)).Text = file;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner)).PerformClick();
                });
                MeetClient.Click(a.Room, "btn_SendFile");
                Assert.Equal(new[] { "tmb|" + file }, a.Files.Select(e => e.ToUserID + "|" + e.FilePath));
            }
            File.Delete(file);
        }

        [Fact]
        public void Disconnect_LogsTheUserOutOfRooms_ThroughPlugin032()
        {
            using (Dialogs d = new Dialogs())
            using (MeetClient a = new MeetClient("tma", "A"))
            using (MeetClient b = new MeetClient("tmb", "B"))
            {
                string room = TwoInRoom(d, a, b);
                VelneVik.VelneVik plugin = new VelneVik.VelneVik();
                plugin.StartService();
                // the sub-server reports b's disconnect to its plug-ins; 032 logs b out once it has reached TorbeMex
                Assert.True(MainServerProcess.WaitFor(() => { plugin._UserOutLine("tmb"); System.Threading.Thread.Sleep(300); return !_server.Users(room).Contains("tmb"); }, 20));
                Assert.Equal(new[] { "tma" }, _server.Users(room));
                // the client host reports the same to a's plug-in, and a's room window drops b
                a.Snc._UserOutLine("tmb");
                Assert.Equal(0, a.RoomUsers.Rows.Count);
            }
        }

        [Fact]
        public void LoginRoom_UnreadableRoomInfo_IsRefused()
        {
            string dir = Path.Combine(_server.Dir, "RoomList", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "RoomInfo.xml"), "<broken");
            try
            {
                Assert.False(_server.Meet.LoginRoom("tmb", "B", Path.GetFileName(dir), ""));
                Assert.False(_server.Meet.DeleteRoom(Path.GetFileName(dir), "", "tma"));
            }
            finally
            {
                Directory.Delete(dir, true); // an unreadable room also ends GetRoomList early
            }
        }

        [Fact]
        public void OpenReport_RunsTheSetupFormAndExits()
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", Path.Combine(_server.Dir, "TorbeMex.exe") + " OpenReport");
            psi.UseShellExecute = false;
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(_server.Dir, "registry");
            using (Process p = Process.Start(psi))
            {
                Assert.True(p.WaitForExit(60000));
                Assert.Equal(0, p.ExitCode);
            }
        }
    }
}
