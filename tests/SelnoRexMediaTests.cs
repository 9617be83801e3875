using System;
using System.Collections;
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
        static Form Main
        {
            get { return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName == "SelnoRex.MainHome"); }
        }

        static Type ClientType(string name)
        {
            string dir = Path.GetDirectoryName(Main.GetType().Assembly.Location);
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && Path.GetDirectoryName(a.Location) == dir)
                .Select(a => a.GetType(name)).First(t => t != null);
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
            Main.Invoke(new Action(() => Main.GetType().GetMethod("OpenShowMsgForm").Invoke(Main, new[] { Node(peer) })));
        }

        /// <summary>Calls a method of the object at path (fields from the chat window with peer) on the UI thread.</summary>
        public object Run(string peer, string path, string method)
        {
            return Main.Invoke(new Func<object>(() =>
            {
                object o = Resolve(Form(peer), path);
                MethodInfo m = o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                object[] args = m.GetParameters().Select(p =>
                    p.ParameterType == typeof(MouseEventArgs) ? new MouseEventArgs(MouseButtons.Left, 1, 40, 30, 0)
                    : p.ParameterType == typeof(KeyEventArgs) ? new KeyEventArgs(Keys.A)
                    : p.ParameterType == typeof(EventArgs) ? EventArgs.Empty : (object)null).ToArray();
                return Plain(m.Invoke(o, args));
            }));
        }

        /// <summary>
        /// Under Mono the chat window (MsgForm, shown by CysabexUserTreeNode.OpenUserMsg_Form) is shown without its Load
        /// event being raised, so its panels never get MT/Stn; until that is mended (chat window part), raise it here.
        /// </summary>
        public void EnsureLoaded(string peer)
        {
            for (int i = 0; i < 100 && Form(peer) == null; i++) Thread.Sleep(200);
            Main.Invoke(new Action(() =>
            {
                Form f = (Form)Form(peer);
                if (Field(Field(f, "panl_remote"), "Stn") == null)
                    f.GetType().GetMethod("MsgForm_Load", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { f, EventArgs.Empty });
            }));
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
    }
}
