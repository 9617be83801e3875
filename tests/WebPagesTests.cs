using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace SelnoRex.Tests
{
    /// <summary>
    /// Starts the mobile web site (SelnoRex_Mobile) once with its own serve.sh (nginx +
    /// fastcgi-mono-server4) and seeds users, groups, messages and an icon into the MariaDB that
    /// db/mariadb.sh runs and ../Config.xml names.
    /// </summary>
    public class WebSiteFixture : IDisposable
    {
        public const int Port = 19580;
        public readonly string Root, Site;

        public WebSiteFixture()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "SelnoRex.sln"))) dir = Path.GetDirectoryName(dir);
            Root = dir;
            Site = Path.Combine(Root, "SelnoRex_Mobile");
            Seed();
            Assert.Equal(0, Serve("start"));
        }

        public void Dispose()
        {
            Serve("stop");
            string files = Path.Combine(Site, "Documents", "OutlineFiles", "wpu2");
            if (Directory.Exists(files)) Directory.Delete(files, true);
            File.Delete(Path.Combine(Site, "UserIcon", "wpu1.jpg"));
        }

        int Serve(string cmd)
        {
            var p = Process.Start(new ProcessStartInfo("bash", "SelnoRex_Mobile/serve.sh " + cmd + " " + Port) { WorkingDirectory = Root, UseShellExecute = false });
            p.WaitForExit();
            return p.ExitCode;
        }

        static void Exec(MineVo.MineVo db, string sql, params object[] values)
        {
            var names = new List<string>();
            foreach (Match m in Regex.Matches(sql, "@(\\w+)")) if (!names.Contains(m.Groups[1].Value)) names.Add(m.Groups[1].Value);
            db.ModifyDataBase(sql, names.ToArray(), values);
        }

        void Seed()
        {
            Func<string, MineVo.MineVo> db = name => new MineVo.MineVo("Server=127.0.0.1;Port=3306;Database=" + name + ";Uid=selnorex;Pwd=selnorex;CharSet=utf8mb4", MineVo.DataBaseType.MySql);
            var user = db("selnorex_user");
            var msg = db("selnorex_msg");
            var icon = db("selnorex_usericon");
            Exec(user, "DELETE FROM UserList WHERE UserNo IN (@a,@b,@c)", "wpu1", "wpu2", "wpu3");
            Exec(user, "DELETE FROM UserFriendList WHERE UserNo=@a", "wpu1");
            Exec(user, "DELETE FROM UserFriendGroupList WHERE UserNo=@a", "wpu1");
            Exec(user, "DELETE FROM WorkGroup WHERE WorkGroupId IN (@a,@b)", "wpw1", "wpw2");
            Exec(msg, "DELETE FROM MsgTempTable WHERE UserNo IN (@a,@b)", "wpu1", "wpu9");
            Exec(msg, "DELETE FROM SendFileTempTable WHERE UserNo IN (@a,@b)", "wpu1", "wpu9");
            Exec(icon, "DELETE FROM UserIconList WHERE UserNo=@a", "wpu1");

            Exec(user, "INSERT INTO UserList(UserId,UserNo,UserPass,UserTName,UserDetail) VALUES (@i,@n,@p,@t,@d)", "wpu1", "wpu1", "p", "Tom", "");
            Exec(user, "INSERT INTO UserList(UserId,UserNo,UserPass,UserTName,UserDetail) VALUES (@i,@n,@p,@t,@d)", "wpu2", "wpu2", "p", "Ann", "at work");
            Exec(user, "INSERT INTO UserList(UserId,UserNo,UserPass,UserTName,UserDetail) VALUES (@i,@n,@p,@t,@d)", "wpu3", "wpu3", "p", "Bob", "");
            Exec(user, "INSERT INTO UserFriendList(CId,UserNo,FriendId,FriendRemarkName,FriendGroupId) VALUES (@c,@u,@f,@r,@g)", "wpc1", "wpu1", "wpu2", "Annie", "wpg1");
            Exec(user, "INSERT INTO UserFriendGroupList(FriendGroupId,PFriendGroupId,FriendGroupName,FriendGroupSort,UserNo) VALUES (@i,@p,@n,@s,@u)", "wpg1", "1", "Team", 1, "wpu1");
            Exec(user, "INSERT INTO UserFriendGroupList(FriendGroupId,PFriendGroupId,FriendGroupName,FriendGroupSort,UserNo) VALUES (@i,@p,@n,@s,@u)", "wpg2", "wpg1", "Team Sub", 1, "wpu1");
            Exec(user, "INSERT INTO WorkGroup(WorkGroupId,PWorkGroupId,WorkGroupName,SortNum) VALUES (@i,@p,@n,@s)", "wpw1", "1", "WP Dept", 1);
            Exec(user, "INSERT INTO WorkGroup(WorkGroupId,PWorkGroupId,WorkGroupName,SortNum) VALUES (@i,@p,@n,@s)", "wpw2", "wpw1", "WP Sub", 1);
            // two unread messages and one pending offline file from wpu2, one pending file from wpu3
            Exec(msg, "INSERT INTO MsgTempTable(MsgId,UserNo,MsgDetail,Sender,MsgCreateTime) VALUES (@i,@u,@d,@s,@t)", "wpm1", "wpu1", new byte[] { 1 }, "wpu2", DateTime.Now);
            Exec(msg, "INSERT INTO MsgTempTable(MsgId,UserNo,MsgDetail,Sender,MsgCreateTime) VALUES (@i,@u,@d,@s,@t)", "wpm2", "wpu1", new byte[] { 2 }, "wpu2", DateTime.Now);
            Exec(msg, "INSERT INTO SendFileTempTable(SendFileId,UserNo,FromUserNo,SendedTime,SendFileState) VALUES (@i,@u,@f,@t,@s)", "wpf1", "wpu1", "wpu2", DateTime.Now, 0);
            Exec(msg, "INSERT INTO SendFileTempTable(SendFileId,UserNo,FromUserNo,SendedTime,SendFileState) VALUES (@i,@u,@f,@t,@s)", "wpf2", "wpu1", "wpu3", DateTime.Now, 0);
            // for wpu9: a message from wpu33 and a file from wpu3, whose number starts wpu33's
            Exec(msg, "INSERT INTO MsgTempTable(MsgId,UserNo,MsgDetail,Sender,MsgCreateTime) VALUES (@i,@u,@d,@s,@t)", "wpm9", "wpu9", new byte[] { 9 }, "wpu33", DateTime.Now);
            Exec(msg, "INSERT INTO SendFileTempTable(SendFileId,UserNo,FromUserNo,SendedTime,SendFileState) VALUES (@i,@u,@f,@t,@s)", "wpf9", "wpu9", "wpu3", DateTime.Now, 0);
            using (var bmp = new System.Drawing.Bitmap(8, 8))
            using (var ms = new MemoryStream())
            {
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                Exec(icon, "INSERT INTO UserIconList(UserNo,UserIcon) VALUES (@u,@i)", "wpu1", ms.ToArray());
            }
        }

        public class Reply
        {
            public int Status;
            public string Body;
            public byte[] Bytes;
            public WebHeaderCollection Headers;
        }

        public CookieContainer Cookies = new CookieContainer();

        public Reply Send(string path, byte[] body = null, string contentType = null)
        {
            var req = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + Port + "/" + path);
            req.AllowAutoRedirect = false;
            req.CookieContainer = Cookies;
            if (body != null)
            {
                req.Method = "POST";
                req.ContentType = contentType;
                using (var s = req.GetRequestStream()) s.Write(body, 0, body.Length);
            }
            HttpWebResponse resp;
            try { resp = (HttpWebResponse)req.GetResponse(); }
            catch (WebException ex) when (ex.Response != null) { resp = (HttpWebResponse)ex.Response; }
            using (resp)
            using (var ms = new MemoryStream())
            {
                resp.GetResponseStream().CopyTo(ms);
                return new Reply { Status = (int)resp.StatusCode, Bytes = ms.ToArray(), Body = Encoding.UTF8.GetString(ms.ToArray()), Headers = resp.Headers };
            }
        }

        /// <summary>Posts a page's form back: its hidden fields plus the given fields and an optional file.</summary>
        public Reply PostBack(string path, string html, IDictionary<string, string> fields, string fileField = null, string fileName = null, byte[] file = null)
        {
            var all = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "<input [^>]*type=\"hidden\"[^>]*>"))
            {
                var name = Regex.Match(m.Value, "name=\"([^\"]*)\"");
                if (name.Success) all[name.Groups[1].Value] = WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
            }
            foreach (var kv in fields) all[kv.Key] = kv.Value;
            string boundary = "----wp" + Guid.NewGuid().ToString("N");
            var body = new StringBuilder();
            foreach (var kv in all) body.Append("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + kv.Key + "\"\r\n\r\n" + kv.Value + "\r\n");
            var bytes = new MemoryStream();
            var head = Encoding.UTF8.GetBytes(body.ToString());
            bytes.Write(head, 0, head.Length);
            if (fileField != null)
            {
                var fh = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                bytes.Write(fh, 0, fh.Length);
                bytes.Write(file, 0, file.Length);
                bytes.Write(new byte[] { 13, 10 }, 0, 2);
            }
            var tail = Encoding.UTF8.GetBytes("--" + boundary + "--\r\n");
            bytes.Write(tail, 0, tail.Length);
            return Send(path, bytes.ToArray(), "multipart/form-data; boundary=" + boundary);
        }

        /// <summary>Puts a file into the site's offline-file store, where MsgShow's upload puts it.</summary>
        public string PutOfflineFile(string to, string from, string key, string name, string text)
        {
            string dir = Path.Combine(Site, "Documents", "OutlineFiles", to, from, key);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, name), text);
            return dir;
        }
    }

    public class WebPagesTests : IClassFixture<WebSiteFixture>
    {
        readonly WebSiteFixture web;

        public WebPagesTests(WebSiteFixture web)
        {
            this.web = web;
        }

        /// <summary>Every picture the page names (src and CSS url(), relative to the page) answers 200.</summary>
        void AssertPicturesLoad(string page, string body)
        {
            foreach (Match m in Regex.Matches(body, "(?:src=['\"]|url\\()([^'\")]+)"))
            {
                string path = new Uri(new Uri("http://site/" + page), WebUtility.HtmlDecode(m.Groups[1].Value)).PathAndQuery.TrimStart('/');
                Assert.True(web.Send(path).Status == 200, path);
            }
        }

        [Fact]
        public void MainPage_ShowsUserAndSavesIconFromIconDatabase()
        {
            File.Delete(Path.Combine(web.Site, "UserIcon", "wpu1.jpg"));
            var r = web.Send("SelnoRex_Mobile_Main.aspx?UserNo=wpu1&UserPass=pw&UserOnline=1&ServerIP=127.0.0.1&UserTName=Tom");
            Assert.Equal(200, r.Status);
            Assert.Contains(">Tom(wpu1)<", r.Body);
            Assert.Contains("src=\"UserIcon/wpu1.jpg\"", r.Body);
            Assert.Contains("value=\"pw\"", r.Body);
            Assert.True(File.Exists(Path.Combine(web.Site, "UserIcon", "wpu1.jpg")));
        }

        [Fact]
        public void PagesForUnknownUser_AnswerWithDefaults()
        {
            var main = web.Send("SelnoRex_Mobile_Main.aspx?UserNo=wpnobody&UserPass=x&UserOnline=1&ServerIP=127.0.0.1&UserTName=Nobody");
            Assert.Equal(200, main.Status);
            Assert.Contains("src=\"UserIcon/SelnoRex-User-None-Icon.gif\"", main.Body);
            var list = web.Send("Msg/MsgList.aspx?UserNo=wpnobody");
            Assert.Equal(200, list.Status);
            Assert.Matches("<div id=\"MsgUserList\">\\s*</div>", list.Body);
            var contacts = web.Send("Contact/ContactList.aspx?UserNo=wpnobody");
            Assert.Equal(200, contacts.Status);
            Assert.Contains("ShowGroupUserList('MyFriendwpnobody');", contacts.Body);
        }

        [Fact]
        public void MainPage_WithoutUserNo_LandsOnTheErrorPage()
        {
            var r = web.Send("SelnoRex_Mobile_Main.aspx");
            Assert.Equal(302, r.Status);
            Assert.EndsWith("/ErrorPage.aspx", r.Headers["Location"]);
        }

        [Fact]
        public void MainPage_LinksToThePagesOfTheSite()
        {
            var main = web.Send("SelnoRex_Mobile_Main.aspx?UserNo=wpu1&UserPass=pw&UserOnline=1&ServerIP=127.0.0.1&UserTName=Tom");
            var links = Regex.Matches(main.Body, "<a [^>]*href=\"([^\"]+)\"");
            Assert.Equal(5, links.Count);
            foreach (Match m in links)
            {
                // the page's script puts the user after a trailing "UserNo="
                string href = m.Groups[1].Value + (m.Groups[1].Value.EndsWith("UserNo=") ? "wpu1" : "");
                Assert.True(web.Send(href).Status == 200, href);
            }
        }

        [Fact]
        public void PagesImagesAndFaces_AreShipped()
        {
            foreach (var image in new[] { "Images/sppp.gif", "UserIcon/SelnoRex-User-None-Icon.gif", "DefaltFace/1.GIF" })
                Assert.Equal("GIF8", Encoding.ASCII.GetString(web.Send(image).Bytes, 0, 4));
            Assert.Contains("SelectFace('1.GIF');", web.Send("DefaltFace/DefaultFace.aspx").Body);
        }

        [Fact]
        public void StaticPages_Answer()
        {
            foreach (var page in new[] { "Logout.aspx", "ErrorPage.aspx", "WaitingPage.aspx", "Main.aspx", "Documents/DownloadFiles.aspx" })
            {
                var r = web.Send(page);
                Assert.True(r.Status == 200, page + " " + r.Status);
                Assert.Contains("id=\"form1\"", r.Body);
            }
        }

        [Fact]
        public void OpenPhoneAndOpenSms_FillTheNumber()
        {
            Assert.Contains("value=\"13800138000\"", web.Send("OpenPhone.aspx?Tel=13800138000").Body);
            Assert.Contains("value=\"13900139000\"", web.Send("OpenSMS.aspx?Tel=13900139000").Body);
        }

        [Fact]
        public void MsgList_CountsUnreadMessagesAndPendingFilesPerSender()
        {
            var r = web.Send("Msg/MsgList.aspx?UserNo=wpu1");
            Assert.Equal(200, r.Status);
            Assert.Contains("OpenUserMsg('wpu2','Annie');", r.Body);
            Assert.Contains("id ='msg_count_wpu2'>3<", r.Body);
            Assert.Contains("OpenUserMsg('wpu3','Bob');", r.Body);
            Assert.Contains("id ='msg_count_wpu3'>1<", r.Body);
            Assert.Contains("LoadLastMsgUserList();", r.Body);
            AssertPicturesLoad("Msg/MsgList.aspx", r.Body);
            var prefix = web.Send("Msg/MsgList.aspx?UserNo=wpu9");
            Assert.Equal(200, prefix.Status);
            Assert.Contains("id ='msg_count_wpu33'>1<", prefix.Body);
            Assert.Contains("id ='msg_count_wpu3'>1<", prefix.Body);
        }

        [Fact]
        public void MsgShow_ShowsThePartnerAndUploadsAnOfflineFile()
        {
            var page = web.Send("Msg/MsgShow.aspx?UserNo=wpu2&UserTName=Ann");
            Assert.Contains("name=\"txt_userTName\" id=\"txt_userTName\" type=\"hidden\" value=\"Ann\"", page.Body);
            var r = web.PostBack("Msg/MsgShow.aspx", page.Body, new Dictionary<string, string> { { "MyUserNo", "wpu1" }, { "btn_UploadFilePro", "Send" } },
                "SendFileObj", "hello.txt", Encoding.UTF8.GetBytes("hello"));
            var key = Regex.Match(r.Body, "SendFileFinish\\('(\\w+)','hello.txt'\\)").Groups[1].Value;
            Assert.NotEqual("", key);
            Assert.Equal("hello", File.ReadAllText(Path.Combine(web.Site, "Documents", "OutlineFiles", "wpu2", "wpu1", key, "hello.txt")));
            Assert.Contains(">hello.txt<", web.Send("Documents/ShowOfflineFile.aspx?UserNo=wpu2&Sender=wpu1&Id=" + key + "&UserTName=Tom").Body);
            var quoted = web.PostBack("Msg/MsgShow.aspx", page.Body, new Dictionary<string, string> { { "MyUserNo", "wpu1" }, { "btn_UploadFilePro", "Send" } },
                "SendFileObj", "Tom's.txt", Encoding.UTF8.GetBytes("hello"));
            Assert.Matches("SendFileFinish\\('\\w+','Tom\\\\u0027s.txt'\\);", quoted.Body);
        }

        [Fact]
        public void ShowOfflineFile_ListsTheFilesAndDownloadsTheSelectedOne()
        {
            web.PutOfflineFile("wpu2", "wpu1", "wpkey1", "a.txt", "offline A");
            web.PutOfflineFile("wpu2", "wpu1", "wpkey1/sub", "c.txt", "in a folder");
            web.PutOfflineFile("wpu2", "wpu1", "wpkey1", "Tom's.txt", "quoted");
            var page = web.Send("Documents/ShowOfflineFile.aspx?UserNo=wpu2&Sender=wpu1&Id=wpkey1&UserTName=Tom");
            Assert.Equal(200, page.Status);
            Assert.Contains(">Tom&#39;s.txt<", page.Body);
            AssertPicturesLoad("Documents/ShowOfflineFile.aspx", page.Body);
            var link = Regex.Match(page.Body, "__doPostBack\\(&#39;treeFolderList&#39;,&#39;([^&]*)&#39;\\)\"[^>]*>a.txt<");
            Assert.True(link.Success, page.Body);
            string arg = link.Groups[1].Value;
            var r = web.PostBack("Documents/ShowOfflineFile.aspx", page.Body, new Dictionary<string, string> { { "__EVENTTARGET", "treeFolderList" }, { "__EVENTARGUMENT", arg } });
            Assert.Equal("offline A", r.Body);
            Assert.Equal("attachment; filename=a.txt", r.Headers["Content-Disposition"]);
        }

        [Fact]
        public void DownloadFile_LinksTheFilesForDirectDownload()
        {
            web.PutOfflineFile("wpu2", "wpu1", "wpkey2", "b.txt", "offline B");
            web.PutOfflineFile("wpu2", "wpu1", "wpkey2/sub", "c.txt", "in a folder");
            web.PutOfflineFile("wpu2", "wpu1", "wpkey2", "Tom's.txt", "quoted");
            var page = web.Send("Documents/DownloadFile.aspx?UserNo=wpu2&Sender=wpu1&Id=wpkey2");
            Assert.Equal(200, page.Status);
            Assert.Contains("<a href='OutlineFiles/wpu2/wpu1/wpkey2/b.txt'>b.txt</a>", page.Body);
            Assert.Contains("<a href='OutlineFiles/wpu2/wpu1/wpkey2/Tom&#39;s.txt'>Tom&#39;s.txt</a>", page.Body);
            AssertPicturesLoad("Documents/DownloadFile.aspx", page.Body);
            Assert.Equal("offline B", web.Send("Documents/OutlineFiles/wpu2/wpu1/wpkey2/b.txt").Body);
        }

        [Fact]
        public void WorkGroup_BuildsTheNestedTree()
        {
            var r = web.Send("WorkGroup/WorkGroup.aspx");
            Assert.Equal(200, r.Status);
            Assert.Matches("ShowGroupUserList\\('wpw1'\\);.*WP Dept.*id='ProNode-wpw1'.*ShowGroupUserList\\('wpw2'\\);.*WP Sub", r.Body);
        }

        [Fact]
        public void ContactList_BuildsGroupsWithTheVirtualOnes()
        {
            var r = web.Send("Contact/ContactList.aspx?UserNo=wpu1");
            Assert.Equal(200, r.Status);
            // sorted by FriendGroupSort: 联系人 (-1), Team (1) with Team Sub inside, 临时联系人 (9999), 黑名单 (10001)
            Assert.Matches("联系人.*Team.*id='ProNode-wpg1'.*Team Sub.*临时联系人.*黑名单", r.Body);
        }

        [Fact]
        public void DefaultFace_ListsTheGifsAndCachesAJpgCopy()
        {
            string gif = Path.Combine(web.Site, "DefaltFace", "wpface.GIF");
            using (var bmp = new System.Drawing.Bitmap(4, 4)) bmp.Save(gif, System.Drawing.Imaging.ImageFormat.Gif);
            try
            {
                var r = web.Send("DefaltFace/DefaultFace.aspx");
                Assert.Contains("<img src='wpface.GIF.jpg' onClick =\"SelectFace('wpface.GIF');\"", r.Body);
                Assert.True(File.Exists(gif + ".jpg"));
            }
            finally
            {
                File.Delete(gif);
                File.Delete(gif + ".jpg");
            }
        }
    }
}
