using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using Xunit;

namespace SelnoRex.Tests
{
    public class GalraNiaTests
    {
        static string UpdateXml(int port, string aVersion, bool withB)
        {
            return "<?xml version=\"1.0\" standalone=\"yes\"?><SelnoRexUpdate>"
                + "<StartFile><StartFiles>start.sh</StartFiles><StartFilesName>selnorex-test-none</StartFilesName></StartFile>"
                + "<Version><UpdateNo>1</UpdateNo></Version>"
                + "<UpdateServer><ServerUrl>http://127.0.0.1:" + port + "/SelnoRexUpdate/</ServerUrl></UpdateServer>"
                + "<UpdateFiles><FilePath></FilePath><FileName>a.txt</FileName><Size>1</Size><Version>" + aVersion + "</Version><ISReg>false</ISReg></UpdateFiles>"
                + (withB ? "<UpdateFiles><FilePath>Plug_Ins\\</FilePath><FileName>b.txt</FileName><Size>1</Size><Version>1</Version><ISReg>false</ISReg></UpdateFiles>" : "")
                + "</SelnoRexUpdate>";
        }

        static string Xdotool(string args)
        {
            var psi = new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true };
            using (var p = Process.Start(psi)) { string o = p.StandardOutput.ReadLine(); p.WaitForExit(); return o; }
        }

        // Copies GalraNia.exe into a fresh folder (with a.txt "old" and a start.sh that leaves started.txt), puts
        // localXml in $HOME/SelnoRex (the installed copy beside the exe names a dead server), serves serverFiles
        // on 127.0.0.1:port, runs `mono GalraNia.exe` there and clicks OK on its message boxes until it exits.
        static string Run(int port, string localXml, Dictionary<string, string> serverFiles, List<string> served)
        {
            string dir = Path.Combine(Path.GetTempPath(), "galrania-" + Guid.NewGuid().ToString("N"));
            string app = Path.Combine(dir, "app"), home = Path.Combine(dir, "home");
            Directory.CreateDirectory(app);
            Directory.CreateDirectory(Path.Combine(home, "SelnoRex"));
            foreach (string f in new[] { "GalraNia.exe", "GalraNia.exe.config", "System.Resources.Extensions.dll", "System.Memory.dll", "System.Buffers.dll", "System.Numerics.Vectors.dll", "System.Runtime.CompilerServices.Unsafe.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f), Path.Combine(app, f));
            File.WriteAllText(Path.Combine(home, "SelnoRex", "SelnoRexUpdate.xml"), localXml);
            File.WriteAllText(Path.Combine(app, "SelnoRexUpdate.xml"), localXml.Replace(":" + port + "/", ":1/"));
            File.WriteAllText(Path.Combine(app, "a.txt"), "old");
            File.WriteAllText(Path.Combine(app, "start.sh"), "#!/bin/sh\necho started > \"$(dirname \"$0\")/started.txt\"\n");
            Process.Start(new ProcessStartInfo("chmod", "+x start.sh") { WorkingDirectory = app, UseShellExecute = false }).WaitForExit();

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext ctx = listener.GetContext();
                        string path = ctx.Request.Url.AbsolutePath.Replace("/SelnoRexUpdate/", "");
                        lock (served) served.Add(path);
                        string body;
                        if (serverFiles.TryGetValue(path, out body))
                        {
                            byte[] b = System.Text.Encoding.UTF8.GetBytes(body);
                            ctx.Response.ContentLength64 = b.Length;
                            ctx.Response.OutputStream.Write(b, 0, b.Length);
                        }
                        else ctx.Response.StatusCode = 404;
                        ctx.Response.Close();
                    }
                }
                catch { }
            }) { IsBackground = true }.Start();
            try
            {
                var psi = new ProcessStartInfo("mono", "GalraNia.exe") { WorkingDirectory = app, UseShellExecute = false };
                psi.EnvironmentVariables["HOME"] = home;
                using (Process p = Process.Start(psi))
                {
                    for (int i = 0; i < 120 && !p.WaitForExit(500); i++)
                    {
                        string w = Xdotool("search --name ^OK$");
                        if (w != null) Xdotool("mousemove --window " + w + " 5 5 click 1");
                    }
                    Assert.True(p.HasExited, "GalraNia did not close");
                }
            }
            finally
            {
                listener.Close();
            }
            for (int i = 0; i < 20 && !File.Exists(Path.Combine(app, "started.txt")); i++) Thread.Sleep(250);
            return app;
        }

        [Fact]
        public void Update_DownloadsChangedAndNewFiles_BacksUpOld_StartsStartFiles()
        {
            string serverXml = UpdateXml(19101, "2", true);
            var served = new List<string>();
            // the local copy is the client's shipped one, as the client writes it to ~/SelnoRex at sign-on
            string shipped = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelnoRexUpdate.xml"));
            string app = Run(19101, shipped.Replace("http://127.0.0.1/", "http://127.0.0.1:19101/"),
                new Dictionary<string, string> { { "SelnoRexUpdate.xml", serverXml }, { "a.txt", "new-a" }, { "Plug_Ins/b.txt", "new-b" } }, served);

            Assert.Equal("new-a", File.ReadAllText(Path.Combine(app, "a.txt")));
            Assert.Equal("new-b", File.ReadAllText(Path.Combine(app, "Plug_Ins", "b.txt")));
            Assert.Equal(serverXml, File.ReadAllText(Path.Combine(app, "SelnoRexUpdate.xml")));
            string backup = Assert.Single(Directory.GetDirectories(Path.Combine(app, "Backup")));
            Assert.Equal("old", File.ReadAllText(Path.Combine(backup, "a.txt")));
            Assert.True(File.Exists(Path.Combine(backup, "SelnoRexUpdate.xml")));
            Assert.True(File.Exists(Path.Combine(app, "started.txt")), "StartFiles was not started");
            Directory.Delete(Path.GetDirectoryName(app), true);
        }

        [Fact]
        public void NothingToUpdate_StartsStartFilesAndClosesWithoutDownloading()
        {
            string xml = UpdateXml(19102, "1", false);
            var served = new List<string>();
            string app = Run(19102, xml, new Dictionary<string, string> { { "SelnoRexUpdate.xml", xml }, { "a.txt", "new-a" } }, served);

            Assert.Equal(new[] { "SelnoRexUpdate.xml" }, served);
            Assert.Equal("old", File.ReadAllText(Path.Combine(app, "a.txt")));
            Assert.Empty(Directory.GetDirectories(Path.Combine(app, "Backup")));
            Assert.True(File.Exists(Path.Combine(app, "started.txt")), "StartFiles was not started");
            Directory.Delete(Path.GetDirectoryName(app), true);
        }
    }
}
