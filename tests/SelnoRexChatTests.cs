using System;
using System.Data;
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
    /// Runs in the signed-on client's AppDomain (srxa) and works its chat windows. Mono's WebBrowser has no engine here,
    /// so the chat box never raises DocumentCompleted; Loaded() raises it the way the browser would.
    /// </summary>
    public class ChatProbe : MarshalByRefObject
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static MainHome Main
        {
            get { return Application.OpenForms.OfType<MainHome>().First(); }
        }

        static T OnUi<T>(Control c, Func<T> f)
        {
            return (T)c.Invoke(f);
        }

        static CysabexUserTreeNode Node(string user)
        {
            return OnUi(Main, () => Main.FindTreeNode(user, 1));
        }

        static MsgForm Chat(string user)
        {
            return Node(user)._UserMsg_Form;
        }

        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, Any).GetValue(o);
        }

        public string[] Queued(string user)
        {
            CysabexUserTreeNode n = Node(user);
            lock (n.UserRecvMsgList) return n.UserRecvMsgList.Select(m => m.ID).ToArray();
        }

        /// <summary>The local history as the history viewer reads it.</summary>
        public string History(string user)
        {
            return ClientUserDataBaseClass.UserMsgGetList(user, user);
        }

        public bool IsOpen(string user)
        {
            MsgForm f = Chat(user);
            return f != null && !f.IsDisposed && OnUi(f, () => f.Visible);
        }

        /// <summary>Raises the chat box's DocumentCompleted, as a browser does once its page has loaded.</summary>
        public void Loaded(string user)
        {
            MsgForm f = Chat(user);
            WebBrowser box = (WebBrowser)Field(f, "ShowBox");
            OnUi(f, () => typeof(WebBrowser).GetMethod("OnDocumentCompleted", Any).Invoke(box, new object[] { new WebBrowserDocumentCompletedEventArgs(new Uri("about:blank")) }));
        }

        public string Title(string user)
        {
            MsgForm f = Chat(user);
            return OnUi(f, () => f.Text);
        }

        /// <summary>A key press in the input box (the typing notice).</summary>
        public void Type(string user)
        {
            MsgForm f = Chat(user);
            OnUi(f, () => typeof(MsgForm).GetMethod("InputBox_PreviewKeyDown", Any).Invoke(f, new object[] { null, new PreviewKeyDownEventArgs(Keys.A) }));
        }

        /// <summary>The tool-bar command "FlashScreen" (nudge).</summary>
        public void Nudge(string user)
        {
            MsgForm f = Chat(user);
            OnUi(f, () => typeof(MsgForm).GetMethod("FlashScreenSend", Any).Invoke(f, null));
        }

        public int SignRequests(string user)
        {
            MsgForm f = Chat(user);
            return OnUi(f, () => ((Control)Field(f, "panl_CheckMsg")).Controls.OfType<UserCheckMsgControl>().Count());
        }

        /// <summary>Clicks "sign" on the first pending signed message.</summary>
        public void Sign(string user)
        {
            MsgForm f = Chat(user);
            OnUi(f, () =>
            {
                UserCheckMsgControl c = ((Control)Field(f, "panl_CheckMsg")).Controls.OfType<UserCheckMsgControl>().First();
                return typeof(UserCheckMsgControl).GetMethod("btn_Recv_MouseClick", Any).Invoke(c, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
            });
        }

        public void Close(string user)
        {
            MsgForm f = Chat(user);
            OnUi(f, () => { f.Close(); return 0; });
        }

        /// <summary>The friend-request dialog as a notice row opens it; picks accept or refuse and clicks OK.</summary>
        public void AnswerFriendRequest(string cid, string user, bool accept)
        {
            AddUserToFriendRequest f = OnUi(Main, () => { AddUserToFriendRequest r = new AddUserToFriendRequest { MT = Main, _UserNo = user, Name = cid }; r.Show(); return r; });
            ComboBox groups = (ComboBox)Field(f, "txtUserWorkGroup");
            for (int i = 0; i < 100 && OnUi(f, () => groups.SelectedValue) == null; i++) Thread.Sleep(100);
            OnUi(f, () =>
            {
                ((RadioButton)Field(f, accept ? "radioButton1" : "radioButton2")).Checked = true;
                return typeof(AddUserToFriendRequest).GetMethod("BtnOk_Click", Any).Invoke(f, new object[] { null, EventArgs.Empty });
            });
        }

        /// <summary>The find-contact panel's search; the user numbers it lists.</summary>
        public string[] FindUser(string text)
        {
            FindFriendPanel p = OnUi(Main, () => { FindFriendPanel x = new FindFriendPanel { MT = Main }; x.CreateControl(); x.SearchUser(text); return x; });
            string[] found = new string[0];
            for (int i = 0; i < 100 && found.Length == 0; i++)
            {
                Thread.Sleep(100);
                found = OnUi(Main, () => p.list_UserList.Items.Cast<ListViewItem>().Select(x => x.Name).ToArray());
            }
            return found;
        }

        public bool HasContact(string user)
        {
            return Node(user) != null;
        }

        /// <summary>The bulk-send window for these contacts: types the text and clicks send.</summary>
        public void BulkSend(string[] users, string text)
        {
            OnUi(Main, () =>
            {
                GroupSendForm f = new GroupSendForm { MT = Main, _SelectedUserList = users.Select(u => Main.FindTreeNode(u, 1)).ToArray() };
                f.Show();
                ((TextBox)Field(f, "txtMsg")).Text = text;
                return typeof(GroupSendForm).GetMethod("BtnLogin_Click", Any).Invoke(f, new object[] { null, EventArgs.Empty });
            });
        }

        FaceSelectForm _face;

        /// <summary>
        /// The emoticon panel's "add face" (modify=false) or "note" (modify=true) on an image: fills its dialog with
        /// the group and note and clicks OK. Returns the panel's face groups afterwards.
        /// </summary>
        public string[] EditFace(string image, string group, string note, bool modify)
        {
            if (_face == null) _face = OnUi(Main, () => (FaceSelectForm)Field(new FaceSelectForm_Windows(), "_Face"));
            Main.BeginInvoke(new Action(() => typeof(FaceSelectForm).GetMethod(modify ? "ModifyFace" : "AddImage", Any).Invoke(_face, new object[] { image })));
            FaceModifyForm d = null;
            for (int i = 0; i < 100 && d == null; i++)
            {
                Thread.Sleep(100);
                d = OnUi(Main, () => Application.OpenForms.OfType<FaceModifyForm>().FirstOrDefault());
            }
            OnUi(d, () =>
            {
                ((ComboBox)Field(d, "txtFaceGroup")).Text = group;
                ((TextBox)Field(d, "textBox1")).Text = note;
                return typeof(FaceModifyForm).GetMethod("BtnOk_Click", Any).Invoke(d, new object[] { null, EventArgs.Empty });
            });
            string[] groups = new string[0];
            for (int i = 0; i < 50 && !groups.Contains(group); i++)
            {
                Thread.Sleep(100);
                groups = OnUi(Main, () => ((TreeView)Field(_face, "treeFaceGroup")).Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            }
            return groups;
        }

        public string CustomFaceFolder()
        {
            return ClientStaticDataClass.GetUserCustomFaceFolder;
        }

        /// <summary>The sign-on step that fetches the messages the server kept while this user was away.</summary>
        public void LoadOfflineMessages()
        {
            typeof(MainHome).GetMethod("LoadServerUserMsg", Any).Invoke(Main, null);
        }
    }

    [Collection("Servers")]
    public class SelnoRexChatTests : IClassFixture<ClientFixture>, IDisposable
    {
        readonly ClientFixture F;
        const string Roles = "Delete From RoleTableItem Where RoleId='Users' And RoleItemName='群发'";

        /// <summary>The role srxa signs on with allows bulk send (the client reads its role at sign-on).</summary>
        public SelnoRexChatTests(ClientFixture f)
        {
            F = f;
            // the in-process client's Application.StartupPath is the test host's folder, so its first-use copy of
            // User.xml (the empty local history database) is made here
            string db = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SelnoRex", "srxa", "User.db");
            if (!System.IO.File.Exists(db) || new System.IO.FileInfo(db).Length == 0)
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(db));
                System.IO.File.Copy(System.IO.Path.Combine(F.Stack.ClientDir, "User.xml"), db, true);
            }
            SubServerProcess.Sql("selnorex_user", Roles);
            SubServerProcess.Sql("selnorex_user", "Insert Into RoleTableItem (RoleId,RoleItemName,RoleItemValue) Values ('Users','群发','True')");
        }

        public void Dispose()
        {
            SubServerProcess.Sql("selnorex_user", Roles);
        }

        ChatProbe A
        {
            get
            {
                ClientProbe p = F.Alice;
                return (ChatProbe)F.A.Domain.CreateInstanceAndUnwrap(typeof(ChatProbe).Assembly.FullName, typeof(ChatProbe).FullName);
            }
        }

        static bool Wait(Func<bool> cond, int seconds = 20)
        {
            return MainServerProcess.WaitFor(cond, seconds);
        }

        static byte[] UserMsg(string id, string html, object other = null)
        {
            return SelnoRex_Standard_Class.ObjectToBytes(new SelnoRex_UserMsg_Sturct
            {
                ID = id, UserNo = "srxb", ToUserNo = "srxa", Detail = html, OtherData = other,
                MsgDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
            });
        }

        static string Say(SubClient b, string html, object other = null)
        {
            string id = Guid.NewGuid().ToString("N");
            b.Send("UMSG", "srxb", "srxa", UserMsg(id, html, other), null, id);
            return id;
        }

        [Fact]
        public void OneToOne_ReceivedWhileClosed_QueuedAndInHistory()
        {
            ChatProbe a = A;
            using (SubClient b = SubClient.SignOn("srxb", "MAC-B"))
            {
                string id1 = Say(b, "first <b>hello</b>");
                Assert.True(Wait(() => a.Queued("srxb").Contains(id1)), "not queued");
                Assert.Contains("hello", a.History("srxb"));
            }
        }

        [Fact]
        public void OneToOne_TypingNudgeAndRecall()
        {
            ChatProbe a = A;
            using (SubClient b = SubClient.SignOn("srxb", "MAC-B"))
            {
                b.Send("FLSH", "srxb", "srxa");
                Assert.True(Wait(() => a.IsOpen("srxb")), "a nudge opens the chat");
                a.Loaded("srxb");
                b.Send("UINP", "srxb", "srxa");
                Assert.True(Wait(() => a.Title("srxb").EndsWith("正在输入...")), "typing");
                a.Type("srxb");
                b.Expect("UINP", m => m.UserNo == "srxa", 10000);
                a.Nudge("srxb");
                b.Expect("FLSH", m => m.UserNo == "srxa", 10000);
                string id = Say(b, "take this back");
                Assert.True(Wait(() => a.History("srxb").Contains("take this back")), "not in history");
                b.Send("UBAM", "srxb", "srxa", null, null, id);
                Assert.True(Wait(() => !a.History("srxb").Contains("take this back")), "recalled");
                a.Close("srxb");
            }
        }

        [Fact]
        public void OneToOne_SignedMessage_SigningAnswersTheSender()
        {
            ChatProbe a = A;
            using (SubClient b = SubClient.SignOn("srxb", "MAC-B"))
            {
                const string marker = "3f852891-3a99-4dbf-bc27-2efd387e542e";
                Say(b, "please sign", marker);
                Assert.True(Wait(() => a.IsOpen("srxb") && a.SignRequests("srxb") == 1), "no sign request");
                a.Sign("srxb");
                SelnoRex_Msg_Sturct m = b.Expect("UMSG", x => x.UserNo == "srxa", 10000);
                SelnoRex_UserMsg_Sturct um = (SelnoRex_UserMsg_Sturct)SelnoRex_Standard_Class.BytesToObject(m.Detail);
                Assert.Equal(marker + "please sign", um.Detail);
                Assert.Equal(0, a.SignRequests("srxb"));
                a.Close("srxb");
            }
        }

        [Fact]
        public void Contacts_FindUser_FriendRequestAcceptedAndRefused()
        {
            ChatProbe a = A;
            foreach (string t in new[] { "UserList", "UserOnlineList" })
                SubServerProcess.Sql("selnorex_user", "Delete From " + t + " Where UserNo In ('srxc','srxd')");
            SubServerProcess.Sql("selnorex_user", "Delete From UserFriendList Where UserNo In ('srxc','srxd') Or FriendId In ('srxc','srxd')");
            SubServerProcess.Sql("selnorex_user", "Insert Into UserList (UserId,UserNo,UserPass,UserTName,UserSex,UserAge,UserZW,UserState,UserLevel,UserRole,UserDetail) Values ('srxc','srxc',@p0,'Srx Carol',1,30,'',1,'5','Users',''),('srxd','srxd',@p0,'Srx Dave',1,30,'',1,'5','Users','')",
                CysabexStudioClass.CysabexJM.MD5String(ClientServerStack.Pass, true));
            SubServerProcess.Sql("selnorex_msg", "Delete From AddFriendRequest Where UserNo In ('srxc','srxd')");
            SubServerProcess.Sql("selnorex_msg", "Insert Into AddFriendRequest (Cid,CDetail,CRemarkName,CFriendGroupId,UserNo,ToUserNo,CState,CFinish,CCreateTime) Values ('srxr1','hi','Alice','MyFriendsrxc','srxc','srxa',0,0,@p0),('srxr2','hi','Alice','MyFriendsrxd','srxd','srxa',0,0,@p0)", DateTime.Now);
            Assert.Contains("srxc", a.FindUser("srxc"));
            using (SubClient c = SubClient.SignOn("srxc", "MAC-C"))
            using (SubClient d = SubClient.SignOn("srxd", "MAC-D"))
            {
                a.AnswerFriendRequest("srxr1", "srxc", true);
                c.Expect("UAAD", m => m.Id == "srxr1" && Encoding.UTF8.GetString(m.Detail) == "1", 20000);
                Assert.Equal(1, SubServerProcess.Rows("selnorex_user", "Select FriendId From UserFriendList Where UserNo='srxa' And FriendId='srxc'").Rows.Count);
                Assert.True(Wait(() => a.HasContact("srxc")), "new contact not in the tree");
                a.AnswerFriendRequest("srxr2", "srxd", false);
                d.Expect("UAAD", m => m.Id == "srxr2" && Encoding.UTF8.GetString(m.Detail) == "2", 20000);
                Assert.Equal("2", SubServerProcess.Rows("selnorex_msg", "Select CState From AddFriendRequest Where Cid='srxr2'").Rows[0][0].ToString());
                Assert.Equal(0, SubServerProcess.Rows("selnorex_user", "Select FriendId From UserFriendList Where UserNo='srxa' And FriendId='srxd'").Rows.Count);
            }
        }

        [Fact]
        public void BulkSend_TextReachesEachSelectedUser()
        {
            ChatProbe a = A;
            using (SubClient b = SubClient.SignOn("srxb", "MAC-B"))
            {
                a.BulkSend(new[] { "srxb" }, "to all of you");
                SelnoRex_Msg_Sturct m = b.Expect("UMSG", x => x.UserNo == "srxa", 10000);
                SelnoRex_UserMsg_Sturct um = (SelnoRex_UserMsg_Sturct)SelnoRex_Standard_Class.BytesToObject(m.Detail);
                Assert.StartsWith("4aa43c5a-78a8-4ba9-9f63-8efefb9ea8b3", um.Detail);
                Assert.Contains("to all of you", um.Detail);
            }
        }

        [Fact]
        public void Emoticons_AddCustomFaceThenChangeItsNote()
        {
            ChatProbe a = A;
            string img = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "srxface" + Guid.NewGuid().ToString("N") + ".png");
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(16, 16)) bmp.Save(img, System.Drawing.Imaging.ImageFormat.Png);
            Assert.Contains("srxfun", a.EditFace(img, "srxfun", "smile", false));
            string face = System.IO.Path.Combine(a.CustomFaceFolder(), "srxfun", System.IO.Path.GetFileName(img));
            Assert.True(System.IO.File.Exists(face), "face not in its group folder");
            Assert.Contains("smile", System.IO.File.ReadAllText(face + ".xml"));
            a.EditFace(face, "srxfun", "grin", true);
            Assert.Contains("grin", System.IO.File.ReadAllText(face + ".xml"));
        }

        [Fact]
        public void OneToOne_OfflineMessagesFetchedAtSignOn()
        {
            ChatProbe a = A;
            string id = Guid.NewGuid().ToString("N");
            SelnoRex_Msg_Sturct sns = new SelnoRex_Msg_Sturct { Id = id, DataHead = "UMSG", UserNo = "srxb", ToUserNo = "srxa", Detail = UserMsg(id, "while you were away") };
            SubServerProcess.Sql("selnorex_msg", "Insert Into MsgTempTable (MsgId,UserNo,Sender,MsgDetail,MsgCreateTime) Values (@p0,'srxa','srxb',@p1,@p2)",
                id, SelnoRex_Standard_Class.ObjectToBytes(sns), DateTime.Now);
            a.LoadOfflineMessages();
            Assert.Contains("while you were away", a.History("srxb"));
            Assert.Equal(0, SubServerProcess.Rows("selnorex_msg", "Select MsgId From MsgTempTable Where MsgId=@p0", id).Rows.Count);
        }
    }
}
