using System;
using System.Collections.Generic;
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
    /// Runs in the signed-on client's AppDomain (srxa) and works its chat windows: types into their input boxes and reads
    /// their display boxes through the WebBrowser (on the engine stand-in stubs/mono-webkit).
    /// </summary>
    public class ChatProbe : MarshalByRefObject
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        // kept once found: Mono's Application.OpenForms was seen to lose the main window while it was still open
        static MainHome _main;
        static MainHome Main
        {
            get { return _main != null && !_main.IsDisposed ? _main : (_main = Application.OpenForms.OfType<MainHome>().First()); }
        }

        /// <summary>Runs f on the window's thread; a window thread that stays blocked fails the test instead of hanging the run.</summary>
        static T OnUi<T>(Control c, Func<T> f)
        {
            if (!c.InvokeRequired) return f();
            // a window just shown may not have its handle yet: run on the main window's thread (the same thread) then
            IAsyncResult r = (c.IsHandleCreated ? c : Main).BeginInvoke(f);
            if (!r.AsyncWaitHandle.WaitOne(60000)) throw new TimeoutException("the client's window thread did not answer");
            return (T)c.EndInvoke(r);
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

        /// <summary>
        /// Waits for the sign-on's loading thread to end (contacts, groups, pending friend requests, offline messages), so a
        /// test starts from the client as a user sees it once it has settled, not while that thread still reads the server.
        /// </summary>
        public bool Settled()
        {
            Thread t = (Thread)Field(Main, "_loadThread");
            return t == null || t.Join(60000);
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

        /// <summary>Opens the chat window as a double click does, with its message-record panel (查看聊天记录).</summary>
        public void OpenRecords(string user)
        {
            Open(user);
            MsgForm f = Chat(user);
            OnUi(f, () => typeof(MsgForm).GetMethod("showmsg_fun", Any).Invoke(f, null));
        }

        /// <summary>What the chat window's message-record panel lists.</summary>
        public string RecordPanel(string user)
        {
            MsgForm f = Chat(user);
            WebBrowser b = (WebBrowser)Field(Field(f, "panl_usermsg"), "webBrowser1");
            return OnUi(f, () => b.Document == null ? "" : b.Document.Body.InnerText ?? "");
        }

        public bool IsOpen(string user)
        {
            MsgForm f = Chat(user);
            return f != null && !f.IsDisposed && OnUi(f, () => f.Visible);
        }

        /// <summary>Waits until both boxes of the window have loaded their page (DocumentCompleted).</summary>
        static void Loaded(Form f)
        {
            foreach (string box in new[] { "ShowBox", "InputBox" })
            {
                BririTo.CysabexSuperBoxPro b = (BririTo.CysabexSuperBoxPro)Field(f, box);
                if (!Wait(() => OnUi(f, () => b.IsFinish), v => v)) throw new TimeoutException(box + " did not load");
            }
        }

        public void Loaded(string user)
        {
            Loaded(Chat(user));
        }

        /// <summary>Opens the chat window as a double click on the contact does, and lets its boxes finish loading.</summary>
        public void Open(string user)
        {
            OnUi(Main, () => { Node(user).OpenUserMsg_Form(Main); return 0; });
            Loaded(user);
        }

        static readonly MethodInfo PreviewKey = typeof(Control).GetMethod("OnPreviewKeyDown", Any),
            KeyDown = typeof(Control).GetMethod("OnKeyDown", Any), MouseDown = typeof(Control).GetMethod("OnMouseDown", Any), MouseClick = typeof(Control).GetMethod("OnMouseClick", Any);

        static readonly MethodInfo Post = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic, null,
            new[] { typeof(IntPtr), typeof(Control).Assembly.GetType("System.Windows.Forms.Msg"), typeof(IntPtr), typeof(IntPtr) }, null);

        /// <summary>Types text into the window's input box key by key, each a typed character (WM_CHAR) through the window's
        /// message loop, so the form's menus see it first as they see a typed key; then presses the key, if any.</summary>
        static void TypeKeys(Form f, string text, Keys key = Keys.None)
        {
            WebBrowser input = (WebBrowser)Field(f, "InputBox");
            OnUi(f, () => text.All(c => (bool)Post.Invoke(null, new object[] { input.Handle, Enum.ToObject(Post.GetParameters()[1].ParameterType, 0x0102), (IntPtr)c, IntPtr.Zero })));
            string typed = text.Replace(" ", "");
            if (!Wait(() => OnUi(f, () => (input.Document.Body.InnerText ?? "").Replace(" ", "")), t => t.EndsWith(typed)).EndsWith(typed))
                throw new TimeoutException("typed text not in the input box");
            OnUi(f, () =>
            {
                if (key == Keys.None) return 0;
                PreviewKey.Invoke(input, new object[] { new PreviewKeyDownEventArgs(key) });
                return KeyDown.Invoke(input, new object[] { new KeyEventArgs(key) });
            });
        }

        /// <summary>Types text (and puts in a picture, as the picture button does) into the input box and clicks the send button.</summary>
        public void Send(string user, string text, string picture = null)
        {
            MsgForm f = Chat(user);
            TypeKeys(f, text);
            OnUi(f, () =>
            {
                if (picture != null) ((BririTo.CysabexSuperBoxPro)Field(f, "InputBox")).CysabexInsertImage(picture);
                return typeof(MsgForm).GetMethod("btn_Send_Msg_MouseClick", Any).Invoke(f, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
            });
        }

        /// <summary>Types text into the input box and sends it with Ctrl+Enter (the default of SendMsgKeys).</summary>
        public void Write(string user, string text)
        {
            TypeKeys(Chat(user), text, Keys.Control | Keys.Enter);
        }

        /// <summary>The html of the display box's body.</summary>
        static string[] Shown(Form f)
        {
            WebBrowser box = (WebBrowser)Field(f, "ShowBox");
            return new[] { OnUi(f, () => box.Document.Body.InnerHtml) };
        }

        public string[] Shown(string user)
        {
            return Shown(Chat(user));
        }

        /// <summary>A left click in the display box where it shows the element with this id.</summary>
        public void ClickShown(string user, string id)
        {
            Click((WebBrowser)Field(Chat(user), "ShowBox"), id);
        }

        internal static void Click(WebBrowser box, string id)
        {
            OnUi(box, () =>
            {
                System.Drawing.Rectangle r = box.Document.GetElementById(id).OffsetRectangle;
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2 - box.Document.Body.ScrollTop, 0);
                MouseDown.Invoke(box, new object[] { e });
                return MouseClick.Invoke(box, new object[] { e });
            });
        }

        /// <summary>Clicks the item of the message menu (that a recall mark opens) with this text.</summary>
        public void MessageMenu(string user, string item)
        {
            MsgForm f = Chat(user);
            ContextMenuStrip m = (ContextMenuStrip)Field(f, "menu_Msg");
            if (!Wait(() => OnUi(f, () => m.Visible), v => v)) throw new TimeoutException("no message menu");
            OnUi(f, () => { m.Items.Cast<ToolStripItem>().First(i => i.Name.StartsWith(item)).PerformClick(); return 0; });
        }

        // ---- group chat ----

        static MsgGroupListControl Groups
        {
            get { return Main.msgGroupControl; }
        }

        static MsgGroupForm GroupChat(string id)
        {
            return OnUi(Main, () => Groups.GetMsgGroup(id))._MsgGroupForm;
        }

        static T WaitForm<T>(Func<T, bool> match = null) where T : Form
        {
            for (int i = 0; i < 100; i++)
            {
                T f = OnUi(Main, () => Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible && (match == null || match(x))));
                if (f != null) return f;
                Thread.Sleep(100);
            }
            throw new TimeoutException(typeof(T).Name + " did not open");
        }

        /// <summary>Runs a step that asks yes/no in a message box and answers yes.</summary>
        static void Confirmed(Action step)
        {
            Main.BeginInvoke(step);
            Form box = WaitForm<Form>(f => f.GetType().Name == "MessageBoxForm");
            OnUi(box, () => box.DialogResult = DialogResult.Yes);
        }

        /// <summary>The group ids in the main window's group list.</summary>
        public string[] GroupList()
        {
            return OnUi(Main, () => ((TreeView)Field(Groups, "treeMsgGroupList")).Nodes.OfType<CysabexMsgGroupTreeNode>().Select(n => n._MsgGroupId).ToArray());
        }

        /// <summary>The list's "new group" button: names the group in its dialog and clicks create. Returns the new group's id.</summary>
        public string CreateGroup(string name)
        {
            Main.BeginInvoke(new Action(Groups.CreateNewMsgGroup));
            MsgGroupAddForm d = WaitForm<MsgGroupAddForm>();
            OnUi(d, () => { ((TextBox)Field(d, "_Name")).Text = name; d.Controls.OfType<Button>().Single().PerformClick(); return 0; });
            for (int i = 0; i < 100; i++)
            {
                CysabexMsgGroupTreeNode n = OnUi(Main, () => ((TreeView)Field(Groups, "treeMsgGroupList")).Nodes.OfType<CysabexMsgGroupTreeNode>().FirstOrDefault(x => x._MsgGroupName == name));
                if (n != null) return n._MsgGroupId;
                Thread.Sleep(100);
            }
            return null;
        }

        /// <summary>Opens the group's window (as a double click in the list does) and lets its boxes finish loading.</summary>
        public void OpenGroup(string id)
        {
            OnUi(Main, () => { Groups.OpenMsgForm(id); return 0; });
            Loaded(GroupChat(id));
        }

        /// <summary>Closes the group's window; true while the main window's skin or language event still holds it.</summary>
        public bool CloseGroupStillHooked(string id)
        {
            MsgGroupForm f = GroupChat(id);
            OnUi(f, () => { f.Close(); return 0; });
            return OnUi(Main, () => new[] { "OnSkin", "OnSetLanguage" }.Any(e => ((Delegate)typeof(MainHome).GetField(e, Any).GetValue(Main)).GetInvocationList().Any(d => d.Target == f)));
        }

        /// <summary>A contact dropped onto the member list.</summary>
        public bool AddMember(string id, string user)
        {
            MsgGroupForm f = GroupChat(id);
            return OnUi(f, () => f.MsgGroupUserAdd(new[] { user }));
        }

        public string[] Members(string id)
        {
            MsgGroupForm f = GroupChat(id);
            return OnUi(f, () => ((TreeView)Field(f, "tree_GroupUserList")).Nodes.Cast<TreeNode>().Select(n => n.Name).ToArray());
        }

        static void SelectMember(MsgGroupForm f, string user)
        {
            TreeView t = (TreeView)Field(f, "tree_GroupUserList");
            t.SelectedNode = t.Nodes.Cast<TreeNode>().First(n => n.Name == user);
        }

        /// <summary>The member menu's "@": puts the mention into the input box; then types the text and clicks send.</summary>
        public void MentionAndSend(string id, string user, string text)
        {
            MsgGroupForm f = GroupChat(id);
            OnUi(f, () =>
            {
                SelectMember(f, user);
                return typeof(MsgGroupForm).GetMethod("TaToolStripMenuItem_Click", Any).Invoke(f, new object[] { null, EventArgs.Empty });
            });
            GroupSend(id, text);
        }

        /// <summary>Types the lines into the group window's input box, each but the last ended with Shift+Enter (a line break), and clicks send.</summary>
        public void GroupSend(string id, params string[] lines)
        {
            MsgGroupForm f = GroupChat(id);
            for (int i = 0; i < lines.Length; i++) TypeKeys(f, lines[i], i < lines.Length - 1 ? Keys.Shift | Keys.Enter : Keys.None);
            OnUi(f, () => typeof(MsgGroupForm).GetMethod("btn_Send_Msg_MouseClick", Any).Invoke(f, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) }));
        }

        /// <summary>Waits for the group's window, as the client opens it by itself, to show and load its boxes.</summary>
        public void GroupOpened(string id)
        {
            if (!Wait(() => OnUi(Main, () => { CysabexMsgGroupTreeNode n = Groups.GetMsgGroup(id); return n != null && n._MsgGroupForm != null && n._MsgGroupForm.Visible; }), v => v))
                throw new TimeoutException("the group's window did not open");
            Loaded(GroupChat(id));
        }

        public string[] GroupShown(string id)
        {
            return Shown(GroupChat(id));
        }

        /// <summary>The member menu's "remove from group", confirmed.</summary>
        public void RemoveMember(string id, string user)
        {
            MsgGroupForm f = GroupChat(id);
            OnUi(f, () => { SelectMember(f, user); return 0; });
            Confirmed(() => typeof(MsgGroupForm).GetMethod("从群中移除ToolStripMenuItem_Click", Any).Invoke(f, new object[] { null, EventArgs.Empty }));
        }

        /// <summary>The list's exit button on a group, confirmed: the creator dissolves it, a member leaves.</summary>
        public void QuitOrDelete(string id)
        {
            CysabexMsgGroupTreeNode n = OnUi(Main, () => Groups.GetMsgGroup(id));
            Confirmed(() => Groups.QuitOrDeleteMsgGroup(n));
        }

        /// <summary>The find-group window: searches, picks the group and sends a join request with this text.</summary>
        public string[] FindGroupAndAsk(string text, string id, string note)
        {
            FindMsgGroup w = OnUi(Main, () => { FindMsgGroup x = new FindMsgGroup { MT = Main }; x.Show(); ((TextBox)Field(x, "txt_Serach")).Text = text; typeof(FindMsgGroup).GetMethod("DoSearch", Any).Invoke(x, null); return x; });
            ListView l = (ListView)Field(w, "listSearchList");
            string[] found = OnUi(w, () => l.Items.Cast<ListViewItem>().Select(x => x.Name).ToArray());
            OnUi(w, () => l.Items[id].Selected = true);
            w.BeginInvoke(new Action(() => typeof(FindMsgGroup).GetMethod("SendRequestAddToGroup", Any).Invoke(w, null)));
            MsgGroupAddRequestForm r = WaitForm<MsgGroupAddRequestForm>();
            OnUi(r, () => { ((TextBox)Field(r, "txtRequestText")).Text = note; return typeof(MsgGroupAddRequestForm).GetMethod("BtnOk_Click", Any).Invoke(r, new object[] { null, EventArgs.Empty }); });
            OnUi(w, () => { w.Close(); return 0; });
            return found;
        }

        /// <summary>The admin's join-request window that a UGAQ notice opens: accepts and clicks OK.</summary>
        public void AcceptJoinRequest(string user)
        {
            MsgGroupAddRequestRecvForm f = WaitForm<MsgGroupAddRequestRecvForm>(x => x._UserNo == user);
            OnUi(f, () => { ((RadioButton)Field(f, "acceptrd")).Checked = true; return typeof(MsgGroupAddRequestRecvForm).GetMethod("BtnOk_Click", Any).Invoke(f, new object[] { null, EventArgs.Empty }); });
        }

        /// <summary>What a member's client stores on the server before it sends the UGMS notice.</summary>
        public string StoreGroupMsg(string id, string user, string html)
        {
            return ClientServerDataClass.ClientMsgGroupAddMsgToPro(id, Guid.NewGuid().ToString("N").Substring(16, 8), user, SelnoRex_Standard_Class.ObjectToBytes(
                new SelnoRex_UserMsg_Sturct { UserNo = user, Detail = html, MsgDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }), 0);
        }

        // ---- contacts ----

        static T Wait<T>(Func<T> f, Func<T, bool> ok)
        {
            T v = f();
            for (int i = 0; i < 100 && !ok(v); i++)
            {
                Thread.Sleep(100);
                v = f();
            }
            return v;
        }

        static void Click(Control owner, string method)
        {
            owner.BeginInvoke(new Action(() => owner.GetType().GetMethod(method, Any).Invoke(owner, new object[] { null, EventArgs.Empty })));
        }

        /// <summary>The server's contacts of one friend group, read into the tree as the client refreshes a group.</summary>
        public void RefreshContacts(string friendGroupId)
        {
            OnUi(Main, () => { Main.RefreshFriendGroupUserList(friendGroupId); return 0; });
        }

        /// <summary>The friend-group dialog, opened by the contact menu's "add group" or, for a selected group, "modify group": names it and clicks OK.</summary>
        public void FriendGroupDialog(string groupId, string name)
        {
            if (groupId == null) Click(Main, "添加联系人分组ToolStripMenuItem_Click");
            else
            {
                OnUi(Main, () => Main.TreeFriendList.SelectedNode = Main.FindTreeNode(groupId, 0));
                Click(Main, "修改联系人分组ToolStripMenuItem_Click");
            }
            FriendGroupAddForm f = WaitForm<FriendGroupAddForm>();
            ComboBox parent = (ComboBox)Field(f, "txtUserWorkGroup");
            Wait(() => OnUi(f, () => parent.SelectedValue), v => v != null);
            OnUi(f, () => { ((TextBox)Field(f, "txtGroupName")).Text = name; return typeof(FriendGroupAddForm).GetMethod("BtnOk_Click", Any).Invoke(f, new object[] { null, EventArgs.Empty }); });
        }

        public string ParentOf(string user)
        {
            return OnUi(Main, () => Node(user).Parent.Name);
        }

        /// <summary>The contact's profile window: its refresh (the mobile number it then shows), then its "friend group" change, confirmed.</summary>
        public string MoveByInfoForm(string user, string groupId)
        {
            CysabexUserTreeNode n = Node(user);
            OnUi(Main, () => { n.OpenUserInfo_Form(Main); return 0; });
            UserInfoForm f = n._UserInfo_Form;
            OnUi(f, () => typeof(UserInfoForm).GetMethod("btn_Refresh_Click", Any).Invoke(f, new object[] { null, EventArgs.Empty }));
            string shown = Wait(() => OnUi(f, () => ((TextBox)Field(f, "txtMobile")).Text), v => v != "");
            OnUi(f, () => ((ComboBox)Field(f, "com_FriendGroup")).SelectedValue = groupId);
            Confirmed(() => typeof(UserInfoForm).GetMethod("btn_FriendGroup_Click", Any).Invoke(f, new object[] { null, EventArgs.Empty }));
            Wait(() => ParentOf(user), v => v == groupId);
            OnUi(f, () => { f.Close(); return 0; });
            return shown;
        }

        /// <summary>
        /// The Settings menu turns the contact card on; hovering the contact then shows its card, which is pinned as its
        /// stop button does. What the card shows once loaded: visible, caption and mobile number.
        /// </summary>
        public string HoverCard(string user)
        {
            CysabexUserTreeNode n = Node(user);
            UserShowInfoPanel card = OnUi(Main, () =>
            {
                ((ToolStripMenuItem)Field(Main, "显示用户形象面板ToolStripMenuItem")).PerformClick();
                typeof(MainHome).GetMethod("TreeFriendList_NodeMouseHover", Any).Invoke(Main, new object[] { Main.TreeFriendList, new TreeNodeMouseHoverEventArgs(n) });
                typeof(UserShowInfoPanel).GetMethod("btn_Stop_MouseClick", Any).Invoke(n._UserShowInfoPanel, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                return n._UserShowInfoPanel;
            });
            string shown = Wait(() => OnUi(card, () => card.Visible + " " + ((LinkLabel)Field(card, "link_UserInfo")).Text + " " + ((TextBox)Field(card, "txtMobile")).Text), v => v.EndsWith("5"));
            OnUi(card, () => { card.Close(); return 0; });
            return shown;
        }

        /// <summary>The contact menu's "delete contact" on the selected contact, confirmed in its dialog.</summary>
        public void DeleteContact(string user)
        {
            OnUi(Main, () => Main.TreeFriendList.SelectedNode = Node(user));
            Click(Main, "删除联系人ToolStripMenuItem_Click");
            UserDeleteFrom d = WaitForm<UserDeleteFrom>();
            OnUi(d, () => { d.Controls.OfType<Button>().First(b => b.DialogResult == DialogResult.OK).PerformClick(); return 0; });
        }

        // ---- pickers ----

        /// <summary>A multi-person chat started with a contact: the user picker searches another user, adds it, and OKs.</summary>
        public void MultiChatWith(string user, string alsoSearch)
        {
            CysabexUserTreeNode n = Node(user);
            Main.BeginInvoke(new Action(() => Groups.MultiChat_Create(n)));
            SelectUserForm f = WaitForm<SelectUserForm>();
            Wait(() => OnUi(f, () => ((Label)Field(f, "label7")).Visible), v => !v);
            ListView found = (ListView)Field(f, "listSearchUserList");
            OnUi(f, () => { ((TextBox)Field(f, "txt_Serach")).Text = alsoSearch; return typeof(SelectUserForm).GetMethod("SerchUser", Any).Invoke(f, null); });
            Wait(() => OnUi(f, () => found.Items.ContainsKey(alsoSearch)), v => v);
            OnUi(f, () =>
            {
                found.Items[alsoSearch].Selected = true;
                typeof(SelectUserForm).GetMethod("btn_AddOne_Click", Any).Invoke(f, new object[] { null, EventArgs.Empty });
                return typeof(SelectUserForm).GetMethod("BtnOk_Click", Any).Invoke(f, new object[] { null, EventArgs.Empty });
            });
        }

        /// <summary>The main menu's "find department": the work-group picker searches, picks one and OKs; returns the department then selected in the tree.</summary>
        public string FindDepartment(string text, string groupId)
        {
            Click(Main, "查找部门ToolStripMenuItem_Click");
            SelectWorkGroup f = WaitForm<SelectWorkGroup>();
            ListView l = (ListView)Field(f, "listSearchList");
            OnUi(f, () => { ((TextBox)Field(f, "txt_Serach")).Text = text; return typeof(SelectWorkGroup).GetMethod("Serach", Any).Invoke(f, null); });
            OnUi(f, () => { l.Items[groupId].Selected = true; return typeof(SelectWorkGroup).GetMethod("SelectIt", Any).Invoke(f, null); });
            TreeView t = (TreeView)Field(Main, "treeCompanyList");
            return Wait(() => OnUi(Main, () => t.SelectedNode == null ? null : t.SelectedNode.Name), v => v == groupId);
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

        /// <summary>The tool-bar command "FlashScreen" (nudge); gives the nudge button's Enabled changes during the shake, "!" marking one made off the window's thread.</summary>
        public string Nudge(string user)
        {
            MsgForm f = Chat(user);
            ToolStripItem b = (ToolStripItem)Field(f, "btn_SendFlashScreen");
            string seen = "";
            EventHandler h = delegate { seen += (f.InvokeRequired ? "!" : "") + b.Enabled + " "; };
            SpinWait.SpinUntil(() => b.Enabled, 10000);
            OnUi(f, () => { b.EnabledChanged += h; return typeof(MsgForm).GetMethod("FlashScreenSend", Any).Invoke(f, null); });
            SpinWait.SpinUntil(() => seen.Contains("True"), 10000);
            OnUi(f, () => { b.EnabledChanged -= h; return 0; });
            return seen;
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

        /// <summary>Closes the chat window; a message-record panel left open would first ask whether to close.</summary>
        public void Close(string user)
        {
            MsgForm f = Chat(user);
            OnUi(f, () => typeof(MsgForm).GetMethod("set_panl_Right_show_control", Any).Invoke(f, new object[] { Field(f, "panl_usermsg"), false }));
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
    public class SelnoRexChatTests : IClassFixture<ClientFixture>
    {
        readonly ClientFixture F;
        const string Roles = "Delete From RoleTableItem Where RoleId='Users' And RoleItemName In ('群发','创建群组','创建多人通讯')";

        /// <summary>The role srxa signs on with allows bulk send and creating groups and multi-person chats (the client reads its role at sign-on).</summary>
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
            SubServerProcess.Sql("selnorex_user", "Insert Into RoleTableItem (RoleId,RoleItemName,RoleItemValue) Values ('Users','群发','True'),('Users','创建群组','True'),('Users','创建多人通讯','True')");
        }

        ChatProbe A
        {
            get
            {
                ClientProbe p = F.Alice;
                ChatProbe a = (ChatProbe)F.A.Domain.CreateInstanceAndUnwrap(typeof(ChatProbe).Assembly.FullName, typeof(ChatProbe).FullName);
                Assert.True(a.Settled(), "the client's sign-on loading did not end");
                return a;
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
                a.OpenRecords("srxb");
                string listed = null;
                Assert.True(Wait(() => (listed = a.RecordPanel("srxb")).Contains("hello")), "not listed in the message records: " + listed);
                a.Close("srxb");
            }
        }

        [Fact]
        public void OneToOne_SendFromWindow_ImagesAndReadReceipt()
        {
            ChatProbe a = A;
            string img = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "srxpic" + Guid.NewGuid().ToString("N") + ".png");
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(8, 8)) bmp.Save(img, System.Drawing.Imaging.ImageFormat.Png);
            byte[] bytes = System.IO.File.ReadAllBytes(img);
            using (SubClient b = SubClient.SignOn("srxb", "MAC-B"))
            {
                a.Open("srxb");
                a.Send("srxb", "look ", img);
                SelnoRex_Msg_Sturct m = b.Expect("UMSG", x => x.UserNo == "srxa", 10000);
                SelnoRex_UserMsg_Sturct um = (SelnoRex_UserMsg_Sturct)SelnoRex_Standard_Class.BytesToObject(m.Detail);
                Assert.Contains("look", um.Detail);
                Assert.Equal(bytes, um.ImageList.Single());
                Assert.Contains(um.ID, string.Join("", a.Shown("srxb")));
                // the other side answers with a picture of its own path: the window shows it from a local copy and sends a read receipt
                string id = Guid.NewGuid().ToString("N");
                b.Send("UMSG", "srxb", "srxa", SelnoRex_Standard_Class.ObjectToBytes(new SelnoRex_UserMsg_Sturct
                {
                    ID = id, UserNo = "srxb", ToUserNo = "srxa", Detail = "back <img src='file:///C:/b/pic.png'>", MsgDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                    ImageList = new List<byte[]> { bytes }, ImagePathList = new List<string> { "file:///C:/b/pic.png" }
                }), null, id);
                b.Expect("URDM", x => x.Id == id, 10000);
                string shown = null;
                Assert.True(Wait(() => (shown = a.Shown("srxb").FirstOrDefault(h => h.Contains(id))) != null), "not shown");
                string local = System.Text.RegularExpressions.Regex.Match(shown.Substring(shown.IndexOf(id)), "src='file:///([^']*)'").Groups[1].Value;
                Assert.Equal(bytes, System.IO.File.ReadAllBytes(local));
                a.Close("srxb");
            }
        }

        [Fact]
        public void OneToOne_TwoTypedMessagesSent_RecallMarkClicked()
        {
            ChatProbe a = A;
            using (SubClient b = SubClient.SignOn("srxb", "MAC-B"))
            {
                a.Open("srxb");
                string[] ids = new string[2];
                for (int i = 0; i < 2; i++)
                {
                    a.Write("srxb", "typed " + i);
                    ids[i] = b.Expect("UMSG", x => x.UserNo == "srxa" && ((SelnoRex_UserMsg_Sturct)SelnoRex_Standard_Class.BytesToObject(x.Detail)).Detail.Contains("typed " + i), 10000).Id;
                }
                Assert.True(Wait(() => a.Shown("srxb")[0].Contains("typed 0") && a.Shown("srxb")[0].Contains("typed 1")), "not both shown");
                a.ClickShown("srxb", "img_" + ids[1]);
                a.MessageMenu("srxb", "撤回消息");
                b.Expect("UBAM", m => m.Id == ids[1], 10000);
                Assert.True(Wait(() => !a.Shown("srxb")[0].Contains("typed 1")), "recalled message still shown");
                Assert.Contains("typed 0", a.Shown("srxb")[0]);
                a.Close("srxb");
            }
        }

        [Fact]
        public void Group_CreateAddMemberMentionMessagesAndRemove()
        {
            ChatProbe a = A;
            using (SubClient b = SubClient.SignOn("srxb", "MAC-B"))
            {
                SubServerProcess.Online("srxb"); // as its client's login records it: group notices go to the members listed online
                string id = a.CreateGroup("srxgrp" + Guid.NewGuid().ToString("N").Substring(0, 6));
                Assert.Contains(id, a.GroupList());
                a.OpenGroup(id);
                Assert.True(a.AddMember(id, "srxb"));
                b.Expect("UGAD", m => m.Id == id, 10000);
                Assert.True(Wait(() => a.Members(id).Contains("srxb")), "not in the member list");
                a.MentionAndSend(id, "srxb", "see this");
                b.Expect("UGMS", m => m.Id == id && m.UserNo == "srxa", 10000);
                Assert.True(Wait(() => a.GroupShown(id).Any(h => h.Contains("see this") && h.Contains("ccf13986e1f2srxb"))), "sent message not shown");
                Assert.NotNull(a.StoreGroupMsg(id, "srxb", "from a member"));
                b.Send("UGMS", "srxb", "MsgGroup", null, null, id);
                Assert.True(Wait(() => a.GroupShown(id).Any(h => h.Contains("from a member"))), "member's message not shown");
                a.RemoveMember(id, "srxb");
                b.Expect("UGOT", m => m.Id == id, 10000);
                Assert.True(Wait(() => !a.Members(id).Contains("srxb")), "still listed");
                Assert.False(a.CloseGroupStillHooked(id), "the closed window still gets skin or language changes");
            }
        }

        [Fact]
        public void Group_FindAskToJoinAnswersLeaveAndDissolve()
        {
            ChatProbe a = A;
            string g = "srxg" + Guid.NewGuid().ToString("N").Substring(0, 8);
            SubServerProcess.Sql("selnorex_user", "Insert Into MsgGroupList (MsgGroupId,MsgGroupName,MsgGroupDetail,MsgGroupType,MsgGroupCreateTime) Values (@p0,@p0,'',0,@p1)", g, DateTime.Now);
            SubServerProcess.Sql("selnorex_user", "Insert Into MsgGroupUserList (MsgGroupId,UserNo,IsAdmin) Values (@p0,'srxb',3)", g);
            using (SubClient b = SubClient.SignOn("srxb", "MAC-B"))
            {
                SubServerProcess.Online("srxb"); // as its client's login records it: group notices go to the members listed online
                Assert.Contains(g, a.FindGroupAndAsk(g, g, "let me in"));
                b.Expect("UGAQ", m => m.Id == g && m.UserNo == "srxa", 10000);
                // srxb, the admin, accepts as its client would (request state, membership), then tells srxa
                string cid = SubServerProcess.Rows("selnorex_msg", "Select CId From AddMsgGroupRequest Where MsgGroupId=@p0 And UserNo='srxa'", g).Rows[0][0].ToString();
                SubServerProcess.Sql("selnorex_msg", "Update AddMsgGroupRequest Set CState=1,AdminUserNo='srxb' Where CId=@p0", cid);
                SubServerProcess.Sql("selnorex_user", "Insert Into MsgGroupUserList (MsgGroupId,UserNo,IsAdmin) Values (@p0,'srxa',0)", g);
                b.Send("UGAA", "srxb", "srxa", g + "\t1\t", null, cid);
                Assert.True(Wait(() => a.GroupList().Contains(g)), "accepted group not listed");
                a.QuitOrDelete(g);
                b.Expect("UGOT", m => m.Id == g, 10000);
                Assert.Equal(0, SubServerProcess.Rows("selnorex_user", "Select UserNo From MsgGroupUserList Where MsgGroupId=@p0 And UserNo='srxa'", g).Rows.Count);

                // srxa's own group: srxb asks to join, srxa accepts, then dissolves the group
                string own = a.CreateGroup("srxown" + g);
                SubServerProcess.Sql("selnorex_msg", "Insert Into AddMsgGroupRequest (CId,MsgGroupId,CDetail,UserNo,CState,CCreateTime) Values (@p0,@p1,'hi','srxb',0,@p2)", "c" + g, own, DateTime.Now);
                b.Send("UGAQ", "srxb", "MsgGroup", null, null, own);
                a.AcceptJoinRequest("srxb");
                b.Expect("UGAA", m => m.Id == "c" + g, 10000);
                Assert.Equal(1, SubServerProcess.Rows("selnorex_user", "Select UserNo From MsgGroupUserList Where MsgGroupId=@p0 And UserNo='srxb'", own).Rows.Count);
                a.QuitOrDelete(own);
                b.Expect("UGDL", m => m.Id == own, 10000);
                Assert.DoesNotContain(own, a.GroupList());
            }
        }

        [Fact]
        public void Contacts_FriendGroupAddRenameMoveInfoAndDelete()
        {
            ChatProbe a = A;
            const string u = "selnorex_user";
            foreach (string t in new[] { "UserList", "UserOnlineList" }) SubServerProcess.Sql(u, "Delete From " + t + " Where UserNo='srxe'");
            SubServerProcess.Sql(u, "Delete From UserFriendList Where FriendId='srxe'");
            SubServerProcess.Sql(u, "Delete From UserFriendGroupList Where UserNo='srxa' And FriendGroupName Like 'srxfg%'");
            SubServerProcess.Sql(u, "Insert Into UserList (UserId,UserNo,UserPass,UserTName,UserSex,UserAge,UserZW,UserState,UserLevel,UserRole,UserDetail,UserMobile) Values ('srxe','srxe','x','Srx Eve',2,30,'',1,'5','Users','','13900000005')");
            SubServerProcess.Sql(u, "Insert Into UserFriendList (cid,UserNo,FriendId,FriendGroupId,FriendRemarkName,OnlinePrompt,StopMessage) Values ('srxae','srxa','srxe','MyFriendsrxa','',1,0)");
            a.RefreshContacts("MyFriendsrxa");
            Assert.True(a.HasContact("srxe"));

            a.FriendGroupDialog(null, "srxfg1");
            string gid = SubServerProcess.Rows(u, "Select FriendGroupId From UserFriendGroupList Where UserNo='srxa' And FriendGroupName='srxfg1'").Rows[0][0].ToString();
            a.FriendGroupDialog(gid, "srxfg2");
            Assert.Equal("srxfg2", SubServerProcess.Rows(u, "Select FriendGroupName From UserFriendGroupList Where FriendGroupId=@p0", gid).Rows[0][0].ToString());

            Assert.Equal("True Srx Eve 13900000005", a.HoverCard("srxe"));
            Assert.Equal("13900000005", a.MoveByInfoForm("srxe", gid));
            Assert.Equal(gid, SubServerProcess.Rows(u, "Select FriendGroupId From UserFriendList Where UserNo='srxa' And FriendId='srxe'").Rows[0][0].ToString());

            a.DeleteContact("srxe");
            Assert.True(Wait(() => !a.HasContact("srxe")), "still in the tree");
            Assert.Equal(0, SubServerProcess.Rows(u, "Select FriendId From UserFriendList Where UserNo='srxa' And FriendId='srxe'").Rows.Count);
        }

        [Fact]
        public void Pickers_MultiChatWindowSendsTypedLines_SelectWorkGroup()
        {
            ChatProbe a = A;
            using (SubClient b = SubClient.SignOn("srxb", "MAC-B"))
            {
                SubServerProcess.Online("srxb"); // as its client's login records it: group notices go to the members listed online
                a.MultiChatWith("srxb", "srxa");
                string id = b.Expect("UGAD", null, 10000).Id;
                DataTable members = SubServerProcess.Rows("selnorex_user", "Select UserNo From MsgGroupUserList Where MsgGroupId=@p0 Order By UserNo", id);
                Assert.Equal(new[] { "srxa", "srxb" }, members.Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray());
                // the window the client opens once the picker has closed
                a.GroupOpened(id);
                a.GroupSend(id, "first line", "second line");
                b.Expect("UGMS", m => m.Id == id && m.UserNo == "srxa", 10000);
                byte[] stored = (byte[])SubServerProcess.Rows("selnorex_msg", "Select MsgDetail From MsgGroupMessageTable Where MsgGroupId=@p0", id).Rows[0][0];
                Assert.Matches("first line.*second line", ((SelnoRex_UserMsg_Sturct)SelnoRex_Standard_Class.BytesToObject(stored)).Detail);
                Assert.True(Wait(() => a.GroupShown(id).Any(h => h.Contains("first line") && h.Contains("second line"))), "sent lines not shown");
            }
            Assert.Equal("wg0001", a.FindDepartment("SelnoRex", "wg0001"));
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
                Assert.Equal("False True ", a.Nudge("srxb"));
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
