using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SelnoRex.Tests
{
    /// <summary>Runs in a client's AppDomain: reaches the chat window with a peer and its panels on the UI thread.</summary>
    public class MediaProbe : MarshalByRefObject
    {
        // the client's own copies of its types (the test assembly may see other copies of SelnoRex.exe)
        static Form _Main;

        // Mono ends the client on an exception in its UI thread: what it was, to say why the main window is gone
        static string _UiError;

        // kept once found: under Mono the main window may drop out of Application.OpenForms while it lives on
        static Form Main
        {
            get
            {
                if (_Main == null || _Main.IsDisposed)
                    _Main = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName == "SelnoRex.MainHome");
                if (_Main == null && !string.IsNullOrEmpty(_UiError))
                    throw new InvalidOperationException("the client ended on an exception in its UI thread:" + _UiError);
                return _Main;
            }
        }

        static Type ClientType(string name)
        {
            string dir = Path.GetDirectoryName(Main.GetType().Assembly.Location);
            // a library the test assembly references too (CysabexStudioClass) may be bound to the test folder's copy
            Assembly[] all = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a.Location != "").ToArray();
            return all.Where(a => Path.GetDirectoryName(a.Location) == dir).Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
                ?? all.Select(a => a.GetType(name)).First(t => t != null);
        }

        static object Member(Type t, object o, string name)
        {
            BindingFlags b = BindingFlags.NonPublic | BindingFlags.Public | (o == null ? BindingFlags.Static : BindingFlags.Instance);
            for (; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, b | BindingFlags.DeclaredOnly);
                if (f != null) return f.GetValue(o);
                PropertyInfo p = t.GetProperty(name, b | BindingFlags.DeclaredOnly);
                if (p != null) return p.GetValue(o, null);
            }
            throw new MissingFieldException(name);
        }

        public bool SignedOn()
        {
            if (_UiError == null)
            {
                _UiError = "";
                Application.ThreadException += (o, e) => { _UiError += "\n" + e.Exception; Application.Exit(); };
            }
            if (Main == null) return false;
            Type c = ClientType("SelnoRex.ClientStaticDataClass");
            return (bool)Member(c, null, "ServerOnline") && (bool)Member(Main.GetType(), Main, "IsLogin") && Member(c, null, "UserNode") != null;
        }

        public string State()
        {
            return "forms=" + string.Join(",", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + ":" + f.Text));
        }

        static object Field(object o, string name)
        {
            return Member(o.GetType(), o, name);
        }

        static object Resolve(object o, string path)
        {
            foreach (string p in path.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
                o = o == null ? null : Field(o, p);
            return o;
        }

        static object Node(string peer)
        {
            return Main.GetType().GetMethod("FindTreeNode", new[] { typeof(string), typeof(int) }).Invoke(Main, new object[] { peer, 1 });
        }

        static object Form(string peer)
        {
            object n = Node(peer);
            return n == null ? null : Field(n, "_UserMsg_Form");
        }

        static object Plain(object v)
        {
            if (v == null || v is string || v is bool || v is int) return v;
            Image i = v as Image;
            if (i != null) return "Image " + i.Width + "x" + i.Height;
            return v.ToString();
        }

        public void Open(string peer)
        {
            Main.Invoke(new Action(() => { object n = Node(peer); Main.GetType().GetMethod("OpenUserMsgForm", new[] { n.GetType() }).Invoke(Main, new[] { n }); }));
        }

        /// <summary>
        /// Calls a method of the object at path (fields from the chat window with peer, or an open form of that type
        /// when peer starts with "form:") on the UI thread; a string parameter gets arg. Without wait it only posts the
        /// call (for one that shows a modal dialog).
        /// </summary>
        public object Run(string peer, string path, string method, string arg = null, bool wait = true)
        {
            Func<object> call = () =>
            {
                object o = Resolve(peer == "main" ? Main : peer.StartsWith("form:") ? Application.OpenForms.Cast<Form>().First(f => f.GetType().Name == peer.Substring(5)) : Form(peer), path);
                MethodInfo m = o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Where(x => x.Name == method)
                    .OrderBy(x => x.GetParameters().Length).First();
                object[] args = m.GetParameters().Select(p =>
                    p.ParameterType == typeof(MouseEventArgs) ? new MouseEventArgs(MouseButtons.Left, 1, 40, 30, 0)
                    : p.ParameterType == typeof(KeyEventArgs) ? new KeyEventArgs(Keys.A)
                    : p.ParameterType == typeof(string) ? arg
                    : p.ParameterType == typeof(bool) ? true
                    : p.ParameterType == typeof(EventArgs) ? EventArgs.Empty : (object)null).ToArray();
                return Plain(m.Invoke(o, args));
            };
            if (wait) return Main.Invoke(call);
            Main.BeginInvoke(call);
            return null;
        }

        /// <summary>Selects the first item of the list view at path.</summary>
        public void SelectFirst(string peer, string path)
        {
            Main.Invoke(new Action(() => ((ListView)Resolve(Form(peer), path)).Items[0].Selected = true));
        }

        public bool FormOpen(string type)
        {
            return (bool)Main.Invoke(new Func<bool>(() => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == type)));
        }

        /// <summary>Images in the input box of the chat window with peer (their paths).</summary>
        public string[] Inserted(string peer)
        {
            return (string[])Main.Invoke(new Func<string[]>(() => ((WebBrowser)Resolve(Form(peer), "InputBox")).Document.Images.Cast<HtmlElement>()
                .Select(i => i.GetAttribute("src").Substring("file:///".Length)).ToArray()));
        }

        /// <summary>Waits until the chat window with peer is open and its Load has given its panels MT/Stn.</summary>
        public void EnsureLoaded(string peer)
        {
            for (int i = 0; i < 100 && (Get(peer, "panl_remote.Stn") == null || !true.Equals(Get(peer, "InputBox.IsFinish"))); i++) Thread.Sleep(200);
        }

        public object Get(string peer, string path)
        {
            return Main.Invoke(new Func<object>(() => { object f = Form(peer); return f == null ? null : Plain(Resolve(f, path)); }));
        }

        /// <summary>A static field of a stand-in (e.g. "Stubs.ScreenDevice", "Injected").</summary>
        public string Stub(string type, string field)
        {
            object v = Member(ClientType(type), null, field);
            IEnumerable e = v as IEnumerable;
            if (e != null && !(v is string)) lock (v) return string.Join("|", e.Cast<object>());
            return v.ToString();
        }

        public void Exit()
        {
            Form mh = Main;
            if (mh != null) mh.BeginInvoke(new Action(() => Application.ExitThread()));
        }
    }

    /// <summary>A client signed on as user in its own AppDomain of the test process.</summary>
    public sealed class MediaClient : IDisposable
    {
        AppDomain _domain;
        Thread _ui;
        public MediaProbe Probe;

        public MediaClient(string clientDir, string user)
        {
            string home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            Directory.CreateDirectory(Path.Combine(home, "SelnoRex"));
            File.WriteAllText(Path.Combine(home, "SelnoRex", user + "\\UserTemp.log"), "");
            _domain = AppDomain.CreateDomain("srx-" + user, null, new AppDomainSetup { ApplicationBase = clientDir });
            string exe = Path.Combine(clientDir, "SelnoRex.exe");
            _ui = new Thread(() => { try { _domain.ExecuteAssembly(exe, new[] { "127.0.0.1", user, ClientServerStack.Pass, "1" }); } catch { } });
            _ui.SetApartmentState(ApartmentState.STA);
            _ui.IsBackground = true;
            _ui.Start();
            Probe = (MediaProbe)_domain.CreateInstanceFromAndUnwrap(typeof(MediaProbe).Assembly.Location, typeof(MediaProbe).FullName);
            Assert.True(MainServerProcess.WaitFor(() => Probe.SignedOn(), 60), user + " did not sign on: " + Probe.State());
        }

        public void Dispose()
        {
            try { Probe.Exit(); } catch { }
            _ui.Join(10000);
        }
    }

    /// <summary>Servers, the relay (mono-service, as the README starts it) and srxa and srxb signed on.</summary>
    public sealed class MediaFixture : IDisposable
    {
        public readonly ClientServerStack Stack = new ClientServerStack();
        readonly string RelayLock = Path.Combine(Path.GetTempPath(), "srx-relay-" + Guid.NewGuid().ToString("N") + ".lock");
        public MediaClient A, B;

        public MediaFixture()
        {
            try
            {
                Start();
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        void Start()
        {
            foreach (string item in new[] { "远程协助", "语音视频" })
            {
                SubServerProcess.Sql("selnorex_user", "Delete From RoleTableItem Where RoleId='Users' And RoleItemName=@p0", item);
                SubServerProcess.Sql("selnorex_user", "Insert Into RoleTableItem (RoleId,RoleItemName,RoleItemValue) Values ('Users',@p0,'1')", item);
            }
            string r = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "023_ValriLinService", "bin",
                Path.GetFileName(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'))), "net48"));
            Process.Start("mono-service", "-l:" + RelayLock + " -d:" + r + " " + Path.Combine(r, "ValriLinService.exe")).WaitForExit();
            Assert.True(MainServerProcess.WaitFor(() => MainServerProcess.Listening(9670), 30), "relay did not start");
            A = new MediaClient(Stack.ClientDir, "srxa");
            // the machine's command endpoint goes to the client whose plug-ins start first: srxa's, before srxb signs on
            Assert.True(MainServerProcess.WaitFor(() => MainServerProcess.Listening(49876), 30), "srxa's command endpoint did not open");
            B = new MediaClient(Stack.ClientDir, "srxb");
            Thread.Sleep(3000);
        }

        public void Dispose()
        {
            if (A != null) A.Dispose();
            if (B != null) B.Dispose();
            if (File.Exists(RelayLock))
            {
                Process.Start("kill", "-TERM " + File.ReadAllText(RelayLock).Trim()).WaitForExit();
                MainServerProcess.WaitFor(() => !MainServerProcess.Listening(9670), 15);
            }
            Stack.Dispose();
        }
    }

    [Collection("Servers")]
    public class SelnoRexMediaTests : IClassFixture<MediaFixture>
    {
        readonly MediaProbe A, B;

        public SelnoRexMediaTests(MediaFixture f)
        {
            A = f.A.Probe;
            B = f.B.Probe;
            A.Open("srxb");
            A.EnsureLoaded("srxb");
        }

        static bool Wait(Func<bool> cond, int seconds = 20)
        {
            return MainServerProcess.WaitFor(cond, seconds);
        }

        [Fact]
        public void RemoteAssistance_RefuseThenAccept_ScreenArrives_InputGoesBack_Close()
        {
            A.Run("srxb", "", "btn_Remote_MouseClick");
            B.EnsureLoaded("srxa");
            Assert.True(Wait(() => Equals(B.Get("srxa", "remoteDesktop._IsSelected"), true)), "request not shown");
            B.Run("srxa", "remoteDesktop", "Refuse_Click");
            Assert.True(Wait(() => Equals(A.Get("srxb", "panl_remote._IsSelected"), false)), "refuse not seen");

            A.Run("srxb", "", "btn_Remote_MouseClick");
            Assert.True(Wait(() => Equals(B.Get("srxa", "remoteDesktop._IsSelected"), true) && Equals(B.Get("srxa", "remoteDesktop._Accept.Visible"), true)));
            B.Run("srxa", "remoteDesktop", "Accept_Click");
            Assert.True(Wait(() => Equals(B.Get("srxa", "remoteDesktop._Desktop.bmpScreen"), "Image 640x480")), "no screen");

            A.Run("srxb", "panl_remote", "lnkRemoteControl_MouseClick");
            Assert.True(Wait(() => Equals(B.Get("srxa", "remoteDesktop._Desktop._IsControlRemote"), true)), "control not allowed");
            B.Run("srxa", "remoteDesktop._Desktop", "picMScreen_MouseDown");
            B.Run("srxa", "remoteDesktop._Desktop", "txtKeyInput_KeyDown");
            Assert.True(Wait(() => A.Stub("Stubs.ScreenDevice", "Injected").Contains("MouseLeftDown") && A.Stub("Stubs.ScreenDevice", "Injected").Contains("KeyDown A")),
                A.Stub("Stubs.ScreenDevice", "Injected"));

            B.Run("srxa", "remoteDesktop", "Close_Click");
            Assert.True(Wait(() => Equals(A.Get("srxb", "panl_remote._IsSelected"), false)), "sharer not closed");
            Assert.True(Wait(() => Equals(B.Get("srxa", "remoteDesktop._IsSelected"), false)), "viewer not closed");
        }

        /// <summary>srxb's panel shows srxa's latest call request.</summary>
        bool Asked(string panel)
        {
            return Equals(B.Get("srxa", panel + ".pan_Recver.Visible"), true) && Equals(B.Get("srxa", panel + "._TempCommandID"), A.Get("srxb", panel + "._TempCommandID"));
        }

        static long Played(MediaProbe p)
        {
            return long.Parse(p.Stub("Stubs.SoundCard", "PlayedBytes"));
        }

        /// <summary>
        /// A calls B with the chat window's button: B refuses, A calls again, B accepts and the media must then flow both
        /// ways (flowing is asked just before the accept, for its starting point), and A's hang-up closes both panels.
        /// </summary>
        void CallRefusedThenAcceptedThenClosed(string button, string panel, Func<Func<bool>> flowing)
        {
            A.Run("srxb", "", button);
            B.EnsureLoaded("srxa");
            Assert.True(Wait(() => Asked(panel)), "request not shown");
            B.Run("srxa", panel, "btn_Refuse_Click");
            Assert.True(Wait(() => Equals(A.Get("srxb", panel + "._IsSelected"), false)), "refuse not seen");

            A.Run("srxb", "", button);
            Assert.True(Wait(() => Asked(panel)));
            Func<bool> flows = flowing();
            B.Run("srxa", panel, "btn_Accept_Click");
            Assert.True(Wait(flows), "no media both ways");

            A.Run("srxb", panel, "btn_Close_Click");
            Assert.True(Wait(() => Equals(B.Get("srxa", panel + "._IsSelected"), false)), "callee not closed");
            Assert.True(Wait(() => Equals(A.Get("srxb", panel + "._IsSelected"), false)), "caller not closed");
        }

        [Fact]
        public void Voice_RefuseThenAccept_SamplesBothWays_Close()
        {
            CallRefusedThenAcceptedThenClosed("btn_Voice_MouseClick", "panl_voice", () =>
            {
                long a0 = Played(A), b0 = Played(B);
                return () => Played(A) > a0 + 8192 && Played(B) > b0 + 8192;
            });
        }

        [Fact]
        public void Video_RefuseThenAccept_FramesBothWays_Close()
        {
            CallRefusedThenAcceptedThenClosed("btn_Video_MouseClick", "panl_vedio", () =>
                () => A.Get("srxb", "panl_vedio.UserShowImage.Image") != null && B.Get("srxa", "panl_vedio.UserShowImage.Image") != null);
        }

        [Fact]
        public void VoiceMessage_RecordedAndSent_FetchedIntoTheInbox_Played()
        {
            A.Run("srxb", "", "OpenRecordSound");
            A.Run("srxb", "_RecordSoundControls", "btn_Add_MouseDown");
            Assert.True(A.FormOpen("SendRecordSoundForm"), "recorder not shown");
            A.Run("form:SendRecordSoundForm", "", "btn_Record_Click");
            Thread.Sleep(1500);
            A.Run("form:SendRecordSoundForm", "", "btn_Send_Click");
            Assert.False(A.FormOpen("SendRecordSoundForm"), "not sent");

            B.Run("main", "", "LoadRecordSound");
            B.Open("srxa");
            B.EnsureLoaded("srxa");
            B.Run("srxa", "", "OpenRecordSound");
            int n = 0;
            Assert.True(Wait(() => (n = (int)B.Get("srxa", "_RecordSoundControls.list_RecordList.Items.Count")) > 0), "not in the inbox");
            B.SelectFirst("srxa", "_RecordSoundControls.list_RecordList");
            B.Run("srxa", "_RecordSoundControls", "_playrecord");
            string played = B.Stub("Stubs.SoundCard", "_OpenFiles").Split('|').Last();
            Assert.EndsWith(".nscd.mp3", played);
            byte[] mp3 = File.ReadAllBytes(played);
            Assert.True(mp3.Length > 1000 && mp3[0] == 'I' && mp3[1] == 'D' && mp3[2] == '3', "not the mp3 of the recording: " + mp3.Length);
            Assert.Equal(n - 1, B.Get("srxa", "_RecordSoundControls.list_RecordList.Items.Count"));
        }

        static Size ImageSize(string file)
        {
            using (Image i = Image.FromFile(file)) return i.Size;
        }

        [Fact]
        public void ScreenCapture_IntoTheMessage()
        {
            int before = A.Inserted("srxb").Length;
            A.Run("srxb", "", "屏幕截图ToolStripMenuItem_Click");
            string[] now = A.Inserted("srxb");
            Assert.Equal(before + 1, now.Length);
            Assert.Equal(new Size(320, 200), ImageSize(now.Last()));
        }

        [Fact]
        public void DrawingBoard_ImageOfTheChatEditedIntoTheMessage()
        {
            string img = Path.Combine(Path.GetTempPath(), "srxdraw" + Guid.NewGuid().ToString("N") + ".jpg");
            using (Bitmap b = new Bitmap(64, 48)) b.Save(img, System.Drawing.Imaging.ImageFormat.Jpeg);
            int before = A.Inserted("srxb").Length;
            A.Run("srxb", "", "ShowBox_OnDrawingImage", "file:///" + img, false);
            Assert.True(Wait(() => A.FormOpen("DrawingImagePanel")), "drawing board not shown");
            A.Run("form:DrawingImagePanel", "", "btn_Ok_LinkClicked");
            Assert.True(Wait(() => A.Inserted("srxb").Length == before + 1), "nothing inserted");
            Assert.True(File.Exists(A.Inserted("srxb").Last()));
            File.Delete(img);
        }
    }
}
