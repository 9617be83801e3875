using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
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
            F.Answer = DialogResult.OK;
            Assert.False(File.Exists(Path.Combine(DocumentFixture.Root, "MsgGroupDocuments", "G100", "plan.txt")));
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
}
