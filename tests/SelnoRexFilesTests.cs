using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using System.Windows.Forms;
using LordaRa;
using Xunit;

namespace SelnoRex.Tests
{
    /// <summary>
    /// The document server on the client's fixed ports (file server 9665, Remoting 9666, 127.0.0.1) over a temp
    /// DocumentPath, and a UI thread that hosts the client's document controls. Message boxes the controls show are
    /// answered by <see cref="Answer"/> and recorded in <see cref="Boxes"/>.
    /// </summary>
    public sealed class DocumentFixture : IDisposable
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "srx-docs-" + Guid.NewGuid().ToString("N"));
        public static readonly string Local = Path.Combine(Path.GetTempPath(), "srx-docs-local-" + Guid.NewGuid().ToString("N"));
        readonly CysabexStudioTcpFileServerClass FileServer = new CysabexStudioTcpFileServerClass(9665);
        readonly TcpChannel Channel;
        readonly ValriLin.SelnoRex_NetRelay_TcpService_Class Relay = new ValriLin.SelnoRex_NetRelay_TcpService_Class();
        public Form Host;
        readonly Thread Ui;
        public DialogResult Answer = DialogResult.OK;
        public readonly List<string> Boxes = new List<string>();

        public DocumentFixture()
        {
            ThreadPool.SetMinThreads(64, 64);
            LordaRa.LordaRa.SaveConfig("DocumentPath", Root);
            Assert.True(FileServer.StartService(new IPEndPoint(IPAddress.Loopback, 9665)));
            IDictionary props = new Hashtable();
            props["name"] = "SelnoRexFilesTests";
            props["port"] = 9666;
            props["bindTo"] = "127.0.0.1";
            Channel = new TcpChannel(props, new BinaryClientFormatterSinkProvider(), new BinaryServerFormatterSinkProvider());
            ChannelServices.RegisterChannel(Channel, false);
            if (!Array.Exists(RemotingConfiguration.GetRegisteredWellKnownServiceTypes(), t => t.ObjectUri == "SelnoRexDocumentClass"))
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(SelnoRexDocumentClass), "SelnoRexDocumentClass", WellKnownObjectMode.SingleCall);
            // any relay on 9670 pairs the two ends (a relay service someone else left running is used as is)
            Assert.True(MainServerProcess.Listening(9670) || Relay.StartService(9670));
            Directory.CreateDirectory(Local);
            ClientStaticDataClass.ServerIp = "127.0.0.1";
            ClientStaticDataClass.UserNo = "srxdoc";

            ManualResetEvent ready = new ManualResetEvent(false);
            Ui = new Thread(() =>
            {
                Host = new Form { Width = 700, Height = 500 };
                System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 200 };
                t.Tick += (s, e) => AnswerBoxes();
                t.Start();
                Host.Shown += (s, e) => ready.Set();
                Application.Run(Host);
            });
            Ui.SetApartmentState(ApartmentState.STA);
            Ui.IsBackground = true;
            Ui.Start();
            Assert.True(ready.WaitOne(20000));
        }

        /// <summary>Clicks the button of the wanted result on every open message box (Mono's MessageBoxForm).</summary>
        void AnswerBoxes()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (f.GetType().Name != "MessageBoxForm" || !f.Visible) continue;
                var text = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                lock (Boxes) Boxes.Add(text == null ? f.Text : (string)text.GetValue(f));
                Button b = AllControls(f).OfType<Button>().FirstOrDefault(x => x.DialogResult == Answer) ?? AllControls(f).OfType<Button>().FirstOrDefault();
                if (b != null) b.PerformClick(); else f.Close();
            }
        }

        static IEnumerable<Control> AllControls(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in AllControls(x)) yield return y;
            }
        }

        public T OnUi<T>(Func<T> f)
        {
            return (T)Host.Invoke(f);
        }

        public string[] TakeBoxes()
        {
            lock (Boxes) { string[] r = Boxes.ToArray(); Boxes.Clear(); return r; }
        }

        public void Dispose()
        {
            try { Host.Invoke(new Action(() => Host.Close())); } catch { }
            FileServer.CloseService();
            Relay.StopService();
            ChannelServices.UnregisterChannel(Channel);
            try { Directory.Delete(Root, true); } catch { }
            try { Directory.Delete(Local, true); } catch { }
        }
    }

    [Collection("Servers")]
    public class SelnoRexFilesTests : IClassFixture<DocumentFixture>
    {
        readonly DocumentFixture F;

        public SelnoRexFilesTests(DocumentFixture f)
        {
            F = f;
        }

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(o);
        }

        Document_Control NewDocumentControl(int type, string rootId)
        {
            return F.OnUi(() =>
            {
                F.Host.Controls.Clear();
                Document_Control dc = new Document_Control { Dock = DockStyle.Fill, DocumentType = type, DocumentRootId = rootId };
                F.Host.Controls.Add(dc);
                Assert.True(dc.ConnectServer("127.0.0.1"));
                dc.GetFolder("");
                return dc;
            });
        }

        string[] Listed(Document_Control dc)
        {
            return F.OnUi(() => Field<ListView>(dc, "lv_doc_FileList").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
        }

        string LocalFile(string name, string text)
        {
            string p = Path.Combine(DocumentFixture.Local, name);
            File.WriteAllText(p, text);
            return p;
        }

        [Fact]
        public void UserDocuments_UploadListNewFolderRenameMoveFindDownloadDelete()
        {
            Document_Control dc = NewDocumentControl(1, null);
            string mine = Path.Combine(DocumentFixture.Root, "UserDocuments", "srxdoc");

            F.OnUi(() => { dc.UploadFile(new[] { LocalFile("report.txt", "quarterly") }, ""); return 0; });
            Assert.Equal("quarterly", File.ReadAllText(Path.Combine(mine, "report.txt")));
            F.OnUi(() => { dc.GetFiles(""); return 0; });
            Assert.Contains("report.txt", Listed(dc));

            F.OnUi(() => { dc.CreateFolder("old", ""); return 0; });
            Assert.True(Directory.Exists(Path.Combine(mine, "old")));
            TreeView tree = Field<TreeView>(dc, "treeFolderList");
            TreeNode folder = F.OnUi(() =>
            {
                // the end of a label edit, as the tree raises it; the tree then shows the new label
                TreeNode n = tree.Nodes["old"];
                NodeLabelEditEventArgs e = new NodeLabelEditEventArgs(n, "Reports");
                dc.GetType().GetMethod("treeFolderList_AfterLabelEdit", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(dc, new object[] { tree, e });
                if (!e.CancelEdit) n.Text = "Reports";
                return n;
            });
            Assert.True(Directory.Exists(Path.Combine(mine, "Reports")));

            Assert.True(F.OnUi(() => dc.MoveFiles(new[] { "report.txt" }, "", "Reports")));
            Assert.True(File.Exists(Path.Combine(mine, "Reports", "report.txt")));
            Assert.Contains("report.txt", Listed(dc));
            F.OnUi(() => { dc.FindFile("port"); return 0; });
            Assert.Equal(1, F.OnUi(() => Field<ListView>(dc, "lv_doc_FileList").SelectedItems.Count));

            string save = Path.Combine(DocumentFixture.Local, "save");
            Directory.CreateDirectory(save);
            F.TakeBoxes();
            F.OnUi(() => { dc.DownloadFile(new[] { "report.txt" }, null, "Reports", save, null); return 0; });
            Assert.Equal("quarterly", File.ReadAllText(Path.Combine(save, "report.txt")));
            Assert.Contains("已下载!", F.TakeBoxes());
            F.OnUi(() => { dc.DownloadFile(null, "Reports", "", save, null); return 0; });
            Assert.Equal("quarterly", File.ReadAllText(Path.Combine(save, "Reports", "report.txt")));

            F.Answer = DialogResult.Yes;
            F.OnUi(() => { tree.SelectedNode = folder; dc.FindFile("report"); dc.DeleteFile(true); return 0; });
            F.Answer = DialogResult.OK;
            Assert.False(File.Exists(Path.Combine(mine, "Reports", "report.txt")));
        }

        [Fact]
        public void GroupDocuments_UploadToTheGroupFolder_DeleteNeedsTheOwnersSubKey()
        {
            Document_Control dc = NewDocumentControl(3, "G100");
            // a member whose role may not upload (MsgGroupForm sets UserIsUploadFile from the role)
            F.TakeBoxes();
            F.OnUi(() => { dc.UserIsUploadFile = false; dc.UploadFile(new[] { LocalFile("plan.txt", "group plan") }, ""); dc.UserIsUploadFile = true; return 0; });
            Assert.Contains("权限不足，无法上传文件!", F.TakeBoxes());
            Assert.False(File.Exists(Path.Combine(DocumentFixture.Root, "MsgGroupDocuments", "G100", "plan.txt")));
            F.OnUi(() => { dc.UploadFile(new[] { LocalFile("plan.txt", "group plan") }, ""); return 0; });
            Assert.Equal("group plan", File.ReadAllText(Path.Combine(DocumentFixture.Root, "MsgGroupDocuments", "G100", "plan.txt")));
            F.OnUi(() => { dc.GetFiles("G100"); return 0; });
            Assert.Contains("plan.txt", Listed(dc));

            F.Answer = DialogResult.Yes;
            F.TakeBoxes();
            F.OnUi(() => { dc.FindFile("plan"); dc.DeleteFile(true); return 0; });
            Assert.True(File.Exists(Path.Combine(DocumentFixture.Root, "MsgGroupDocuments", "G100", "plan.txt")), "deleted without the sub key");
            Assert.Contains("删除失败!", F.TakeBoxes());

            F.OnUi(() => { dc.DocumentSubKey = "ZenroTor2011SelnoRex"; dc.FindFile("plan"); dc.DeleteFile(true); return 0; });
            Assert.False(File.Exists(Path.Combine(DocumentFixture.Root, "MsgGroupDocuments", "G100", "plan.txt")));
            // a folder delete with no folder selected leaves the group's store alone
            F.OnUi(() => { Field<TreeView>(dc, "treeFolderList").SelectedNode = null; dc.DeleteFile(false); return 0; });
            F.Answer = DialogResult.OK;
            Assert.True(Directory.Exists(Path.Combine(DocumentFixture.Root, "MsgGroupDocuments", "G100")));
        }

        [Fact]
        public void SharedFolder_UploadAFolderIntoASubfolderThroughTheRelay()
        {
            string share = Path.Combine(DocumentFixture.Local, "share");
            Directory.CreateDirectory(Path.Combine(share, "in"));
            string pics = Path.Combine(DocumentFixture.Local, "pics");
            Directory.CreateDirectory(Path.Combine(pics, "2024"));
            File.WriteAllText(Path.Combine(pics, "2024", "a.txt"), "photo a");
            File.WriteAllBytes(Path.Combine(pics, "b.bin"), new byte[20000]);
            string cmd = Guid.NewGuid().ToString("N");

            UserShare_Upload up = F.OnUi(() =>
            {
                UserShare_Upload u = new UserShare_Upload { _CommandId = cmd, _ShareId = "s1", _SharePath = "\\in", _ServerIP = "127.0.0.1", _UploadFolder = pics, _IsFileOrFolder = false };
                Assert.True(u.ConnectToServer());
                F.Host.Controls.Add(u);
                return u;
            });
            // the owner's side, as UserShareStaticClass starts it for a GetUpload request
            F.OnUi(() =>
            {
                UserShare_Upload_Show owner = new UserShare_Upload_Show { _CommandId = cmd, _SharePath = share + Path.DirectorySeparatorChar, _ServerIP = "127.0.0.1", _UserNo = "srxreq", MT = new MainHome() };
                owner.ShowForm();
                return 0;
            });
            Assert.True(MainServerProcess.WaitFor(() => F.OnUi(() => up.IsDisposed), 30), "upload did not end");
            Assert.True(up._IsFinish);
            Assert.Equal("photo a", File.ReadAllText(Path.Combine(share, "in", "pics", "2024", "a.txt")));
            Assert.True(MainServerProcess.WaitFor(() => File.Exists(Path.Combine(share, "in", "pics", "b.bin")) && new FileInfo(Path.Combine(share, "in", "pics", "b.bin")).Length == 20000, 10));
        }

        [Fact]
        public void SharedFolder_DownloadAFolderThroughTheRelay()
        {
            string share = Path.Combine(DocumentFixture.Local, "share2");
            Directory.CreateDirectory(Path.Combine(share, "in", "docs", "old"));
            File.WriteAllText(Path.Combine(share, "in", "docs", "old", "c.txt"), "shared c");
            string save = Path.Combine(DocumentFixture.Local, "got", "docs");
            string cmd = Guid.NewGuid().ToString("N");

            UserShare_Download down = F.OnUi(() =>
            {
                // as UserShareShowControls starts it: the folder as its tree path inside the share
                UserShare_Download d = new UserShare_Download { _CommandId = cmd, _ServerIP = "127.0.0.1", _DownloadFolder = "\\in\\docs", _DownloadSavePath = save, _ShareId = "s2", _IsFileOrFolder = false };
                Assert.True(d.ConnectToServer());
                F.Host.Controls.Add(d);
                return d;
            });
            F.OnUi(() =>
            {
                UserShare_Download_Show owner = new UserShare_Download_Show { _CommandId = cmd, _SharePath = share, _ServerIP = "127.0.0.1", _UserNo = "srxreq", MT = new MainHome() };
                owner.ShowForm();
                return 0;
            });
            // the file is readable once the download has closed it
            Assert.True(MainServerProcess.WaitFor(() => { try { return File.ReadAllText(Path.Combine(save, "old", "c.txt")) == "shared c"; } catch (IOException) { return false; } }, 30));
        }
    }

    /// <summary>Runs in a client's AppDomain: calls into the chat window with a peer and its file items on the UI thread.</summary>
    public class FileProbe : MarshalByRefObject
    {
        const BindingFlags All = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        static Form Main
        {
            get { return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName == "SelnoRex.MainHome"); }
        }

        static object Member(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All | BindingFlags.DeclaredOnly);
                if (f != null) return f.GetValue(o);
                PropertyInfo p = t.GetProperty(name, All | BindingFlags.DeclaredOnly);
                if (p != null) return p.GetValue(o, null);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>Sets a static field of a client type, e.g. ("SelnoRex.ClientStaticDataClass", "AutoRecvFiles", true).</summary>
        public void Set(string type, string field, object value)
        {
            Main.GetType().Assembly.GetType(type).GetField(field, All).SetValue(null, value);
        }

        static object Target(string peer, string item)
        {
            object n = peer == null ? null : Main.GetType().GetMethod("FindTreeNode", new[] { typeof(string), typeof(int) }).Invoke(Main, new object[] { peer, 1 });
            if (item == "node") return n;
            object form = peer == null ? Main : n == null ? null : Member(n, "_UserMsg_Form");
            if (form == null || item == null) return form;
            if (item.StartsWith(".")) return Member(form, item.Substring(1));
            // an item of the file panel, by its type name
            return ((Control)Member(form, "PanelSendfile_Space")).Controls.Cast<Control>().FirstOrDefault(c => c.GetType().Name == item);
        }

        /// <summary>Calls method on the chat window with peer (item null) or on its first file item of type item, on the UI thread.</summary>
        public string Call(string peer, string item, string method, params object[] args)
        {
            return (string)Main.Invoke(new Func<string>(() =>
            {
                object o = Target(peer, item);
                MethodInfo m = o.GetType().GetMethods(All).First(x => x.Name == method && x.GetParameters().Length == args.Length);
                object r = m.Invoke(o, args.Select((a, i) => a == null && m.GetParameters()[i].ParameterType == typeof(MouseEventArgs)
                    ? new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) : a).ToArray());
                return r == null ? null : r.ToString();
            }));
        }

        /// <summary>Clicks the element with this id in the display box of the chat window with peer, once it is shown.</summary>
        public void ClickShown(string peer, string id)
        {
            WebBrowser box = (WebBrowser)Member(Target(peer, null), "ShowBox");
            if (!SpinWait.SpinUntil(() => (bool)Main.Invoke(new Func<bool>(() => box.Document.GetElementById(id) != null)), 30000)) throw new TimeoutException(id + " not shown");
            ChatProbe.Click(box, id);
        }

        public void SetItem(string peer, string item, string field, object value)
        {
            Main.Invoke(new Action(() =>
            {
                object o = Target(peer, item);
                string[] path = field.Split('.');
                for (int i = 0; i < path.Length - 1; i++) o = Member(o, path[i]);
                FieldInfo f = o.GetType().GetField(path[path.Length - 1], All);
                if (f == null) o.GetType().GetProperty(path[path.Length - 1]).SetValue(o, value, null);
                else f.SetValue(o, f.FieldType.IsEnum ? Enum.ToObject(f.FieldType, value) : value);
            }));
        }

        static IEnumerable<TreeNode> Nodes(TreeNodeCollection c)
        {
            foreach (TreeNode n in c)
            {
                yield return n;
                foreach (TreeNode x in Nodes(n.Nodes)) yield return x;
            }
        }

        /// <summary>The full paths of the nodes of the TreeView field tree of the target.</summary>
        public string Tree(string peer, string item, string tree)
        {
            return (string)Main.Invoke(new Func<string>(() => string.Join(",", Nodes(((TreeView)Member(Target(peer, item), tree)).Nodes).Select(n => n.FullPath))));
        }

        /// <summary>Raises a tree's node mouse event (handler method) for the node at fullPath, or ends its label edit with label.</summary>
        public void Node(string peer, string item, string tree, string fullPath, string method, string label = null)
        {
            Main.Invoke(new Action(() =>
            {
                object o = Target(peer, item);
                TreeView t = (TreeView)Member(o, tree);
                TreeNode n = Nodes(t.Nodes).First(x => x.FullPath == fullPath);
                MethodInfo m = o.GetType().GetMethod(method, All);
                if (label == null)
                {
                    m.Invoke(o, new object[] { t, new TreeNodeMouseClickEventArgs(n, MouseButtons.Left, 1, 0, 0) });
                    return;
                }
                NodeLabelEditEventArgs e = new NodeLabelEditEventArgs(n, label);
                m.Invoke(o, new object[] { t, e });
                if (!e.CancelEdit) n.Text = n.Name = label;
            }));
        }

        static IEnumerable<Control> Controls(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in Controls(x)) yield return y;
            }
        }

        /// <summary>From now on answers message boxes with Yes/OK, new-folder dialogs with name, and save dialogs with the name they
        /// propose in folder save.</summary>
        public void AnswerDialogs(string name, string save = null)
        {
            System.Windows.Forms.Timer t = null;
            Main.Invoke(new Action(() =>
            {
                t = new System.Windows.Forms.Timer { Interval = 300 };
                t.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray())
                    {
                        if (f.GetType().Name == "DialogForm" && save != null)
                        {
                            object d = Member(f, "owner");
                            ((Control)Member(d, "fileNameComboBox")).Text = Path.Combine(save, ((Control)Member(d, "fileNameComboBox")).Text);
                            ((Button)Member(d, "openSaveButton")).PerformClick();
                        }
                        if (f.GetType().Name == "UserShare_NewFolder") ((Control)Member(f, "_Name")).Text = name;
                        if (f.GetType().Name != "UserShare_NewFolder" && f.GetType().Name != "MessageBoxForm") continue;
                        Button[] bs = Controls(f).OfType<Button>().ToArray();
                        Button b = bs.FirstOrDefault(x => x.DialogResult == DialogResult.Yes || x.DialogResult == DialogResult.OK) ?? bs.First();
                        b.PerformClick();
                    }
                };
                t.Start();
            }));
        }

        /// <summary>Selects the items of a ListView field of the target whose text is text.</summary>
        public void Select(string peer, string item, string list, string text)
        {
            Main.Invoke(new Action(() => { foreach (ListViewItem i in ((ListView)Member(Target(peer, item), list)).Items) i.Selected = i.Text == text; }));
        }

        /// <summary>The texts of the items of a ListView field of the target.</summary>
        public string ListTexts(string peer, string item, string field)
        {
            return (string)Main.Invoke(new Func<string>(() => string.Join(",", ((ListView)Member(Target(peer, item), field)).Items.Cast<ListViewItem>().Select(i => i.Text))));
        }

        public string Get(string peer, string item, string field)
        {
            return (string)Main.Invoke(new Func<string>(() => { object o = Target(peer, item); return o == null ? null : "" + Member(o, field); }));
        }

        /// <summary>The type names of the items in the file panel of the chat window with peer.</summary>
        public string Items(string peer)
        {
            return (string)Main.Invoke(new Func<string>(() =>
            {
                object form = Target(peer, null);
                return form == null ? "" : string.Join(",", ((Control)Member(form, "PanelSendfile_Space")).Controls.Cast<Control>().Select(c => c.GetType().Name));
            }));
        }

        public void CallStatic(string type, string method, params object[] args)
        {
            Main.Invoke(new Action(() => Main.GetType().Assembly.GetType(type).GetMethod(method, All).Invoke(null, args)));
        }

        public static FileProbe In(MediaClient c)
        {
            AppDomain d = (AppDomain)typeof(MediaClient).GetField("_domain", All).GetValue(c);
            return (FileProbe)d.CreateInstanceFromAndUnwrap(typeof(FileProbe).Assembly.Location, typeof(FileProbe).FullName);
        }
    }

    /// <summary>The document server as the README starts it (mono-service, file server 9665, Remoting 9666), from a temp copy.</summary>
    public sealed class DocumentServiceFixture : IDisposable
    {
        readonly string Dir = Path.Combine(Path.GetTempPath(), "srx-docsvc-" + Guid.NewGuid().ToString("N"));

        public DocumentServiceFixture()
        {
            string bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "020_LordaRaService", "bin",
                Path.GetFileName(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'))), "net48"));
            foreach (string f in Directory.GetFiles(bin, "*", SearchOption.AllDirectories))
            {
                string t = Path.Combine(Dir, f.Substring(bin.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(t));
                File.Copy(f, t);
            }
            Process.Start("mono-service", "-l:" + Path.Combine(Dir, "LordaRaService.lock") + " -d:" + Dir + " " + Path.Combine(Dir, "LordaRaService.exe")).WaitForExit();
            Assert.True(MainServerProcess.WaitFor(() => MainServerProcess.Listening(9665) && MainServerProcess.Listening(9666), 30), "document server did not start");
        }

        public void Dispose()
        {
            string l = Path.Combine(Dir, "LordaRaService.lock");
            if (File.Exists(l))
            {
                Process.Start("kill", "-TERM " + File.ReadAllText(l).Trim()).WaitForExit();
                MainServerProcess.WaitFor(() => !MainServerProcess.Listening(9665), 15);
            }
            try { Directory.Delete(Dir, true); } catch { }
        }
    }

    /// <summary>Sending files and folders between two signed-on clients (srxa, srxb): online through a direct port or the relay.</summary>
    [Collection("Servers")]
    public class SelnoRexFileSendTests : IClassFixture<MediaFixture>, IClassFixture<DocumentServiceFixture>
    {
        readonly MediaFixture F;
        readonly FileProbe A, B;
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "srx-send-" + Guid.NewGuid().ToString("N"));

        public SelnoRexFileSendTests(MediaFixture f, DocumentServiceFixture d)
        {
            F = f;
            A = FileProbe.In(f.A);
            B = FileProbe.In(f.B);
            SubServerProcess.Sql("selnorex_user", "Delete From RoleTableItem Where RoleId='Users' And RoleItemName='发送文件'");
            SubServerProcess.Sql("selnorex_user", "Insert Into RoleTableItem (RoleId,RoleItemName,RoleItemValue) Values ('Users','发送文件','1')");
            A.Set("SelnoRex.SelnoRex_UserRole_Class", "_RoleItems", null);
            B.Set("SelnoRex.ClientStaticDataClass", "AutoRecvFiles_Path", Path.Combine(Dir, "recv"));
            B.Set("SelnoRex.ClientStaticDataClass", "AutoRecvFiles", false);
            f.A.Probe.Open("srxb");
            f.A.Probe.EnsureLoaded("srxb");
        }

        static bool Wait(Func<bool> cond, int seconds = 30)
        {
            return MainServerProcess.WaitFor(cond, seconds);
        }

        static string Received(string name)
        {
            string r = Path.Combine(Dir, "recv");
            return Directory.Exists(r) ? Directory.GetFiles(r, name, SearchOption.AllDirectories).FirstOrDefault() : null;
        }

        static string Local(string rel, string text)
        {
            string p = Path.Combine(Dir, "local", rel);
            Directory.CreateDirectory(Path.GetDirectoryName(p));
            File.WriteAllText(p, text);
            return p;
        }

        [Fact]
        public void Online_FileDirect_FolderThroughTheRelay_ReceiverCancels()
        {
            A.Call("srxb", null, "SendFile", (object)new[] { Local("a.txt", "online a") });
            F.B.Probe.EnsureLoaded("srxa");
            Assert.True(Wait(() => B.Items("srxa") == "UserOnlineRecvFileControl"), "offer not shown: " + B.Items("srxa"));
            B.Call("srxa", "UserOnlineRecvFileControl", "btn_Recv_MouseClick", null, null);
            Assert.True(Wait(() => Received("a.txt") != null && File.ReadAllText(Received("a.txt")) == "online a"), "file not received");
            Assert.True(Wait(() => A.Items("srxb") == "" && B.Items("srxa") == ""), "items left: " + A.Items("srxb") + " / " + B.Items("srxa"));

            Local(Path.Combine("pics", "2024", "p.txt"), "photo p");
            A.Call("srxb", null, "SendFile", (object)new[] { Path.Combine(Dir, "local", "pics") });
            Assert.True(Wait(() => B.Items("srxa") == "UserOnlineRecvFileControl"));
            // the sender's port can't be reached (as behind NAT): the receiver goes through the relay
            B.SetItem("srxa", "UserOnlineRecvFileControl", "_SendFileServerIP", "127.0.0.1:1");
            B.Call("srxa", "UserOnlineRecvFileControl", "AutoRecvFile");
            Assert.True(Wait(() => Received("p.txt") != null && File.ReadAllText(Received("p.txt")) == "photo p", 60), "folder not received");
            Assert.EndsWith(Path.Combine("pics", "2024", "p.txt"), Received("p.txt"));

            A.Call("srxb", null, "SendFile", (object)new[] { Local("c.txt", "cancelled c") });
            Assert.True(Wait(() => B.Items("srxa") == "UserOnlineRecvFileControl"));
            // in English the cancel link reads Cancel
            B.CallStatic("SelnoRex.CysabexSetLanguage", "SelectLanguage", Path.Combine(F.Stack.ClientDir, "Language", "English.xml"), "English");
            B.Call("srxa", "UserOnlineRecvFileControl", "SetLanguage");
            string cancel = B.Get("srxa", "UserOnlineRecvFileControl", "btn_Cancel");
            B.CallStatic("SelnoRex.CysabexSetLanguage", "SelectLanguage", Path.Combine(F.Stack.ClientDir, "Language", "简体中文.xml"), "简体中文");
            B.Call("srxa", "UserOnlineRecvFileControl", "btn_Cancel_MouseClick", null, null);
            Assert.True(Wait(() => A.Items("srxb") == "" && B.Items("srxa") == ""), "cancel: " + A.Items("srxb") + " / " + B.Items("srxa"));
            Assert.Null(Received("c.txt"));
            Assert.EndsWith("Text: Cancel", cancel);
        }

        static int Count(string items, string type)
        {
            return items.Split(',').Count(x => x == type);
        }

        /// <summary>The command endpoint of srxa's client (which the fixture lets take the port first).</summary>
        static string Post(string json)
        {
            using (WebClient web = new WebClient())
            {
                System.Threading.Tasks.Task<string> r = web.UploadStringTaskAsync("http://127.0.0.1:49876/SelnoRex_MsgService/", json);
                if (!r.Wait(30000)) throw new TimeoutException("the command endpoint did not answer");
                return r.Result;
            }
        }

        [Fact]
        public void CommandEndpoint_MessageThenFileBackToBack_FileOfferedEachTime()
        {
            string file = Local("cmd.txt", "12345678901234567890");
            for (int i = 1; i <= 5; i++)
            {
                int n = i;
                System.Threading.Tasks.Task<string> msg = System.Threading.Tasks.Task.Run(() => Post("{\"Cmd\":\"msg\",\"ToUserNo\":\"srxb\",\"Msg\":\"via endpoint " + n + "\"}"));
                Thread.Sleep(50);
                Assert.Equal("0", Post("{\"Cmd\":\"file\",\"ToUserNo\":\"srxb\",\"File\":\"" + file + "\"}"));
                Assert.Equal("0", msg.Result);
                Assert.True(Wait(() => Count(A.Items("srxb"), "UserOnlineSendFileContorl") == n && Count(B.Items("srxa"), "UserOnlineRecvFileControl") == n),
                    "try " + i + ": " + A.Items("srxb") + " / " + B.Items("srxa"));
            }
            // srxb turns down all offers but the last, takes that one and gets the bytes
            for (int left = 4; left > 0; left--)
            {
                B.Call("srxa", "UserOnlineRecvFileControl", "btn_Cancel_MouseClick", null, null);
                int n = left;
                Assert.True(Wait(() => Count(A.Items("srxb"), "UserOnlineSendFileContorl") == n && Count(B.Items("srxa"), "UserOnlineRecvFileControl") == n));
            }
            B.Call("srxa", "UserOnlineRecvFileControl", "btn_Recv_MouseClick", null, null);
            Assert.True(Wait(() => Received("cmd.txt") != null && File.ReadAllText(Received("cmd.txt")) == "12345678901234567890"), "file not received");
            Assert.True(Wait(() => A.Items("srxb") == "" && B.Items("srxa") == ""), "items left: " + A.Items("srxb") + " / " + B.Items("srxa"));
        }

        [Fact]
        public void Offline_ReceivedAtNextSignOn_AutoReceive_Records()
        {
            SubServerProcess.Sql("selnorex_msg", "Delete From SendFileTempTable Where UserNo='srxb'");
            // srxb shows as offline to srxa: the item hands the file to the file server and tells srxb (USFL)
            A.SetItem("srxb", "node", "_UserOnline", 0);
            A.Call("srxb", null, "SendFile", (object)new[] { Local("undone.txt", "undone u") });
            F.B.Probe.EnsureLoaded("srxa");
            Assert.True(Wait(() => B.Items("srxa") == "UserRecvFileItemControl"), "offer not shown: " + B.Items("srxa"));
            // the sender withdraws it (the undo link): srxb's offer goes, and the next sign-on does not list it
            A.ClickShown("srxb", "undo_sendFile_" + B.Get("srxa", "UserRecvFileItemControl", "_SendId"));
            Assert.True(Wait(() => B.Items("srxa") == ""), "undo not seen: " + B.Items("srxa"));
            A.Call("srxb", null, "SendFile", (object)new[] { Local("off.txt", "offline o") });
            A.SetItem("srxb", "node", "_UserOnline", 1);
            Assert.True(Wait(() => B.Items("srxa") == "UserRecvFileItemControl"), "offer not shown: " + B.Items("srxa"));
            // signed off before receiving: the item goes with the window; the next sign-on lists it from the server
            B.Call("srxa", null, "UserDoUndoSendFile", B.Get("srxa", "UserRecvFileItemControl", "_SendId"));
            Assert.Equal("", B.Items("srxa"));
            // the auto-receive option, turned on from the Settings menu (saved, and read back as sign-on reads it)
            B.CallStatic("SelnoRex.SystemConfig", "SaveConfig", "AutoRecvFile_Path", Path.Combine(Dir, "recv"));
            B.Call(null, ".自动接收文件ToolStripMenuItem", "PerformClick");
            Assert.Equal("True", B.Get(null, ".自动接收文件ToolStripMenuItem", "Checked"));
            B.Call(null, null, "LoadUserRecvFileFromServer");
            Assert.True(Wait(() => Received("off.txt") != null && File.ReadAllText(Received("off.txt")) == "offline o"), "not received: " + B.Items("srxa"));
            Assert.True(Wait(() => B.Items("srxa") == ""));
            Assert.Null(Received("undone.txt"));
            B.Call(null, ".panl_recvfilelist", "LoadFileList");
            Assert.True(Wait(() => B.ListTexts(null, ".panl_recvfilelist", "listFileList").Contains("off.txt")), "records: " + B.ListTexts(null, ".panl_recvfilelist", "listFileList"));

            B.Call(null, ".自动接收文件ToolStripMenuItem", "PerformClick");
        }

        [Fact]
        public void SharedFolder_ListMakeRenameDelete_AUserNotAllowedDoesNotSeeIt()
        {
            string name = "share" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string share = Path.GetDirectoryName(Path.GetDirectoryName(Local(Path.Combine(name, "in", "x.txt"), "shared x")));
            string hidden = Path.GetDirectoryName(Local(Path.Combine("hidden" + name, "h.txt"), "hidden h"));
            SubServerProcess.Sql("selnorex_user", "Delete From RoleTableItem Where RoleId='Users' And RoleItemName='共享目录'");
            SubServerProcess.Sql("selnorex_user", "Insert Into RoleTableItem (RoleId,RoleItemName,RoleItemValue) Values ('Users','共享目录','1')");
            A.Set("SelnoRex.SelnoRex_UserRole_Class", "_RoleItems", null);
            // srxa shares one folder with everybody (writable) and one with srxz only
            A.Call(null, null, "btn_UserShareDir_MouseClick", null, null);
            A.SetItem(null, "._UserShareFolderCenter", "_Write.Checked", true);
            A.Call(null, "._UserShareFolderCenter", "AddShare", share);
            A.SetItem(null, "._UserShareFolderCenter", "_Users.Text", "srxz");
            A.Call(null, "._UserShareFolderCenter", "AddShare", hidden);

            F.B.Probe.Open("srxa");
            F.B.Probe.EnsureLoaded("srxa");
            string save = Path.Combine(Path.GetTempPath(), "srx-share-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(save);
            B.AnswerDialogs("made", save);
            const string ui = ".userShareShowControls";
            B.Call("srxa", null, "btn_UserShareFolder_MouseClick", null, null);
            Assert.True(Wait(() => B.Tree("srxa", ui, "treeFolderList").Split(',').Contains(name)), "shares: " + B.Tree("srxa", ui, "treeFolderList"));
            Assert.DoesNotContain("hidden" + name, B.Tree("srxa", ui, "treeFolderList").Split(','));
            B.Node("srxa", ui, "treeFolderList", name, "treeFolderList_NodeMouseClick");
            B.Node("srxa", ui, "treeFolderList", name, "treeFolderList_NodeMouseDoubleClick");
            Assert.True(Wait(() => B.Tree("srxa", ui, "treeFolderList").Split(',').Contains(name + "\\in")), B.Tree("srxa", ui, "treeFolderList"));
            B.Node("srxa", ui, "treeFolderList", name + "\\in", "treeFolderList_NodeMouseClick");
            Assert.True(Wait(() => B.ListTexts("srxa", ui, "lv_doc_FileList") == "x.txt"), "files: " + B.ListTexts("srxa", ui, "lv_doc_FileList"));

            B.Call("srxa", ui, "NewFolder");
            Assert.True(Directory.Exists(Path.Combine(share, "in", "made")));
            B.Node("srxa", ui, "treeFolderList", name + "\\in\\made", "treeFolderList_NodeMouseClick");
            B.Node("srxa", ui, "treeFolderList", name + "\\in\\made", "treeFolderList_AfterLabelEdit", "done");
            Assert.True(Directory.Exists(Path.Combine(share, "in", "done")) && !Directory.Exists(Path.Combine(share, "in", "made")));
            B.Call("srxa", ui, "删除ToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.False(Directory.Exists(Path.Combine(share, "in", "done")));

            // asked by its id, a share not shared with srxb still lists nothing to srxb
            A.CallStatic("SelnoRex.ClientUserDataBaseClass", "ShareAdd", "hid" + name, "hidden" + name, hidden, "(srxz)\t", "", 1);
            System.Data.DataTable t = new System.Data.DataTable();
            t.Columns.Add("ShareId"); t.Columns.Add("ShareFolderShowName"); t.Columns.Add("ShareType");
            t.Rows.Add("hid" + name, "hidden" + name, "1");
            B.Call("srxa", ui, "LoadShareList", t);
            B.Node("srxa", ui, "treeFolderList", "hidden" + name, "treeFolderList_NodeMouseClick");
            Assert.False(Wait(() => B.ListTexts("srxa", ui, "lv_doc_FileList") != "", 5), "files: " + B.ListTexts("srxa", ui, "lv_doc_FileList"));
        }
    }
}
