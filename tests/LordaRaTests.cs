using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using System.Threading.Tasks;
using LordaRa;
using Xunit;

namespace SelnoRex.Tests
{
    /// <summary>
    /// Document server: TCP file server (CysabexStudioTcpFileServerClass) and the Remoting class
    /// (SelnoRexDocumentClass) over the DocumentPath set in DocumentConfig\DocumentConfig.xml.
    /// </summary>
    public class LordaRaServer : IDisposable
    {
        public const int FilePort = 19501, RemotingPort = 19502;
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "lordara_" + Guid.NewGuid().ToString("N"));
        readonly CysabexStudioTcpFileServerClass FileServer = new CysabexStudioTcpFileServerClass(FilePort);
        readonly TcpChannel Channel;

        public LordaRaServer()
        {
            ThreadPool.SetMinThreads(64, 64);
            LordaRa.LordaRa.SaveConfig("DocumentPath", Root);
            Assert.True(FileServer.StartService(new IPEndPoint(IPAddress.Loopback, FilePort)));
            IDictionary props = new Hashtable();
            props["name"] = "LordaRaTests";
            props["port"] = RemotingPort;
            props["bindTo"] = "127.0.0.1";
            Channel = new TcpChannel(props, new BinaryClientFormatterSinkProvider(), new BinaryServerFormatterSinkProvider());
            ChannelServices.RegisterChannel(Channel, false);
            if (!Array.Exists(RemotingConfiguration.GetRegisteredWellKnownServiceTypes(), t => t.ObjectUri == "SelnoRexDocumentClass"))
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(SelnoRexDocumentClass), "SelnoRexDocumentClass", WellKnownObjectMode.SingleCall);
        }

        public void Dispose()
        {
            FileServer.CloseService();
            ChannelServices.UnregisterChannel(Channel);
        }
    }

    public class LordaRaTests : IClassFixture<LordaRaServer>
    {
        const int FilePort = LordaRaServer.FilePort, RemotingPort = LordaRaServer.RemotingPort;
        static readonly string Root = LordaRaServer.Root;
        static readonly string Local = Path.Combine(Path.GetTempPath(), "lordara_local_" + Guid.NewGuid().ToString("N"));

        /// <summary>One transfer on its own connection, as UserRecvFileItemControl does it; returns OnFileSended's flag.</summary>
        static bool Transfer(Action<CysabexStudioTcpFileClientClass> start)
        {
            CysabexStudioTcpFileClientClass c = new CysabexStudioTcpFileClientClass();
            bool ok = false;
            ManualResetEvent done = new ManualResetEvent(false);
            c.OnFileSended += (s, finish) => { ok = finish; done.Set(); };
            Assert.True(c.ConnectToServer("127.0.0.1", FilePort));
            start(c);
            Assert.True(done.WaitOne(20000));
            return ok;
        }

        static string MakeLocalFolder(string name)
        {
            string up = Path.Combine(Local, name, "up");
            Directory.CreateDirectory(Path.Combine(up, "sub"));
            File.WriteAllText(Path.Combine(up, "a.txt"), "hello " + name);
            File.WriteAllBytes(Path.Combine(up, "sub", "b.bin"), new byte[100000]);
            return up;
        }

        [Fact]
        public void FileServer_UploadsFolderAndDownloadsTreeAndList_ForEachDocType()
        {
            // DocType -> where the file server keeps path "p" sent from u1 to u2
            string[] roots = { "OutlineFiles/u2/u1/p", "UserDocuments/u1/p", "WorkGroupDocuments/u2/p", "MsgGroupDocuments/u2/p", "ShareDocuments/p" };
            Parallel.For(0, 5, t =>
            {
                string up = MakeLocalFolder("t" + t);
                Assert.True(Transfer(c => Assert.True(c.UploadFolder(up, "p", "u1", "u2", t) > 0)));
                Assert.Equal("hello t" + t, File.ReadAllText(Path.Combine(Root, roots[t], "up", "a.txt")));
                Assert.Equal(100000, new FileInfo(Path.Combine(Root, roots[t], "up", "sub", "b.bin")).Length);

                string tree = Path.Combine(Local, "tree" + t);
                Directory.CreateDirectory(tree);
                Assert.True(Transfer(c => c.DownloadFile(null, "p", tree, "u2", "u1", t)));
                Assert.Equal("hello t" + t, File.ReadAllText(Path.Combine(tree, "up", "a.txt")));
                Assert.Equal(100000, new FileInfo(Path.Combine(tree, "up", "sub", "b.bin")).Length);
                if (t != 1) return;
                string list = Path.Combine(Local, "list");
                Directory.CreateDirectory(list);
                Assert.True(Transfer(c => c.DownloadFile(new[] { "a.txt" }, "p\\up", list, "u2", "u1", 1)));
                Assert.Equal(new[] { Path.Combine(list, "a.txt") }, Directory.GetFiles(list));
            });
            // an empty folder has nothing to send: the download ends, unsent, instead of waiting
            Directory.CreateDirectory(Path.Combine(Root, "UserDocuments", "u1", "empty"));
            Assert.False(Transfer(c => c.DownloadFile(null, "empty", Local, "u2", "u1", 1)));
        }

        [Fact]
        public void FileServer_RefusesPathsOutsideTheRoot()
        {
            string up = MakeLocalFolder("esc");
            Assert.False(Transfer(c => c.UploadFile(new[] { Path.Combine(up, "a.txt") }, up, "../../esc", "", "u1", "u2", 4)));
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(Root), "esc", "a.txt")));

            string save = Path.Combine(Local, "escdown");
            Directory.CreateDirectory(save);
            Assert.False(Transfer(c => c.DownloadFile(null, "../..", save, "u2", "u1", 4)));
            Assert.Empty(Directory.GetFileSystemEntries(save));
        }

        [Fact]
        public void Remoting_ListsCreatesRenamesMovesAndDeletes()
        {
            SelnoRex_Document_Interface doc = (SelnoRex_Document_Interface)Activator.GetObject(typeof(SelnoRex_Document_Interface),
                "tcp://127.0.0.1:" + RemotingPort + "/SelnoRexDocumentClass");
            Assert.Equal("quarotec(CysabexStudio)", doc.Company);

            // group documents (type 3) under the group id R1, as Document_Control scopes them
            Assert.True(doc.CreateFolder("A", "R1\\", "u1", 3));
            Assert.True(doc.CreateFolder("B", "R1\\A", "u1", 3));
            Assert.False(doc.CreateFolder("x", "R1\\..\\..\\..", "u1", 3));
            string r1 = Path.Combine(Root, "MsgGroupDocuments", "R1");
            File.WriteAllText(Path.Combine(r1, "f.txt"), "12345");
            File.WriteAllText(Path.Combine(r1, "A", "B", "g.txt"), "123");
            Assert.True(doc.SetFileInfo("f.txt", "R1", "u1", 3));

            Assert.Equal(new[] { "A", "A\\B" }, doc.GetFolders("u1", "R1\\", 3));
            DataTable dt = doc.GetFiles("u1", "R1", 3);
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal("f.txt", dt.Rows[0]["FileName"]);
            Assert.Equal("5", dt.Rows[0]["FileSize"]);
            Assert.Equal("u1", dt.Rows[0]["Creater"]);
            Assert.Equal(5, doc.GetFileCountLength("u1", "R1", 3, new[] { "f.txt" }, null));
            Assert.Equal(3, doc.GetFileCountLength("u1", "R1", 3, null, "A"));
            Assert.Equal(new[] { "A", "A\\B" }, doc.GetAllFolders("u1", "R1", 3, "A"));

            Assert.True(doc.ModifyFileName("f.txt", "h.txt", "R1", "u1", 3));
            Assert.True(doc.ModifyFolder("B", "C", "R1\\A", "u1", 3));
            Assert.False(doc.MoveFiles(new[] { "h.txt" }, "R1", "R1\\A", "u1", 3, ""));
            Assert.True(doc.MoveFiles(new[] { "h.txt" }, "R1", "R1\\A", "u1", 3, "ZenroTor2011SelnoRex"));
            dt = doc.GetFiles("u1", "R1\\A", 3);
            Assert.Equal("h.txt", dt.Rows[0]["FileName"]);
            Assert.Equal("u1", dt.Rows[0]["Creater"]);
            Assert.True(File.Exists(Path.Combine(r1, "A", "C", "g.txt")));

            Assert.False(doc.DeleteFiles(new[] { "h.txt" }, "R1\\A", "u1", 3, ""));
            Assert.True(File.Exists(Path.Combine(r1, "A", "h.txt")));
            Assert.True(doc.DeleteFiles(new[] { "h.txt" }, "R1\\A", "u1", 3, "ZenroTor2011SelnoRex"));
            Assert.False(doc.DeleteFolders("R1\\A", "u1", 3, "wrong"));
            Assert.True(doc.DeleteFolders("R1\\A", "u1", 3, "ZenroTor2011SelnoRex"));
            Assert.Empty(doc.GetFolders("u1", "R1", 3));

            // an offline file (type 0) is removed by its receiver with an empty SubKey, as UserRecvFileItemControl does
            Directory.CreateDirectory(Path.Combine(Root, "OutlineFiles", "u2", "u1", "send1"));
            Assert.True(doc.DeleteFolders("u1\\send1", "u2", 0, ""));
            Assert.False(Directory.Exists(Path.Combine(Root, "OutlineFiles", "u2", "u1", "send1")));
        }
    }
}
