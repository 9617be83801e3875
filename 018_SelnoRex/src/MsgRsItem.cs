/*
 * Each instance is one notification row whose behaviour is chosen by `_MsgType`. The owner fills
 * the public fields (`MT`, `_MsgType`, `_SuTreeNode`, `_ShowText`, `_ShowImage`, `_BorderColor`)
 * and then calls `SetControlStyle` to push them into the child controls. Mouse handlers show or
 * hide the border panels and the ignore link. A left click runs `ShowMsg`, which opens the
 * matching window; the ignore link runs `HLFun`, which may decline the request. Both then hide and
 * dispose the row, so every row is used once. Extra data for each type travels in
 * `_SuTreeNode._OtherData1` to `_OtherData4`.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BelreRio;
using PriteTix;
using System.Threading;
using System.Drawing.Drawing2D;

namespace SelnoRex
{
    public partial class MsgRsItem : UserControl
    {
        /// <summary>
        /// Must be assigned before the control loads, because `MsgRsItem_Load` subscribes to its
        /// language event and most actions open windows through it.
        /// </summary>
        public MainHome MT = default(MainHome);
        /// <summary>
        /// Selects the branch in `SetControlStyle`, `ShowMsg` and `HLFun`; the case comments in
        /// `ShowMsg` name each value. Values outside those cases give a row that only disappears
        /// when clicked.
        /// </summary>
        public int _MsgType = 0;
        /// <summary>
        /// Carries the sender or request. Its text color, message list, Tag and `_OtherData` slots
        /// are read differently per message type.
        /// </summary>
        public CysabexUserTreeNode _SuTreeNode = null;

        public string _ShowText = "";
        public Image _ShowImage = null;

        public MsgRsItem()
        {
            // Enabling double buffering together with `UserPaint` keeps the hover repaint of
            // borders and background from flickering.
            InitializeComponent();
            //設定不閃屏
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);


            this.BackColor = Color.Transparent;//設定透明底

            this.Disposed += new EventHandler(MsgRsItem_Disposed);
        }

        private void MsgRsItem_Load(object sender, EventArgs e)
        {
            // When the selected language is the enum's zero value, the designer's built-in texts
            // stay; any other value replaces them at once. Later switches arrive through
            // `MT_OnSetLanguage`.
            if (((int)(CysabexSetLanguage._SelectDefaultLanguage)) != 0)
            {
                SetLanguage();
            }

            MT.OnSetLanguage += new MainHome.OnSetLanguageHandler(MT_OnSetLanguage);
        }

        private void MsgRsItem_Disposed(object sender, EventArgs e)
        {
            if (MT != null)
            {
                MT.OnSetLanguage -= new MainHome.OnSetLanguageHandler(MT_OnSetLanguage);
            }
        }

        /// <summary>
        /// Read only inside `SetControlStyle`, so changing it afterwards has no effect until that
        /// method is called again.
        /// </summary>
        public Color _BorderColor = Color.CornflowerBlue;

        /// <summary>
        /// Copies the public fields into the children and lays out the right-hand side. If
        /// `_SuTreeNode` is null, the exception thrown at the color line is swallowed: the text is
        /// already set, but borders, icon and counter keep their designer values.
        /// </summary>
        public void SetControlStyle()
        {
            try
            {
                lab_ShowText.Text = _ShowText;
                lab_ShowText.ForeColor = _SuTreeNode.SuperShowColor;
                p_b1.BackColor = _BorderColor;
                p_b2.BackColor = _BorderColor;
                p_b3.BackColor = _BorderColor;
                p_b4.BackColor = _BorderColor;
                pan_ShowImage.BackgroundImage = _ShowImage;

                // Leaves room for the counter. With the designer width of 182 and link width of
                // 31, this gives 182 - 31 - 30 = 121.
                btn_HL.Left = this.Width - btn_HL.Width - 30;
                labShowMsgCount.Visible = false;
                // Cases 0, 1 and 8 show a counter at the right edge (182 - 19 - 2 = 161). Cases 3,
                // 4, 6 and 7 have no counter, so the link moves closer to the edge: 182 - 31 - 6 =
                // 145.
                switch (_MsgType)
                {
                    case 0:
                        // For example, three entries in `UserRecvMsgList` display "(3)".
                        labShowMsgCount.Text = "(" + _SuTreeNode.UserRecvMsgList.Count.ToString() + ")";
                        labShowMsgCount.Visible = true;
                        labShowMsgCount.Left = this.Width - labShowMsgCount.Width - 2;
                        break;
                    case 1:
                        try
                        {
                            // The group node is kept in the tree node's Tag. A missing or
                            // non-group Tag simply leaves the counter hidden.
                            CysabexMsgGroupTreeNode MsgGroupNode = ((TreeNode)_SuTreeNode).Tag as CysabexMsgGroupTreeNode;
                            if (MsgGroupNode != null)
                            {
                                labShowMsgCount.Text = "(" + MsgGroupNode._MsgList.Count.ToString() + ")";
                                labShowMsgCount.Visible = true;
                                labShowMsgCount.Left = this.Width - labShowMsgCount.Width - 2;
                            }
                        }
                        catch
                        {
                            ;
                        }
                        break;
                    case 3:
                        btn_HL.Left = this.Width - btn_HL.Width - 6;
                        break;
                    case 4:
                        btn_HL.Left = this.Width - btn_HL.Width - 6;
                        break;
                    case 6:
                        btn_HL.Left = this.Width - btn_HL.Width - 6;
                        break;
                    case 7:
                        btn_HL.Left = this.Width - btn_HL.Width - 6;
                        break;
                    case 8:
                        // Offline messages add one to the list count, so two stored entries
                        // display "(3)".
                        labShowMsgCount.Text = "(" + (_SuTreeNode.UserRecvMsgList.Count + 1).ToString() + ")";
                        labShowMsgCount.Visible = true;
                        labShowMsgCount.Left = this.Width - labShowMsgCount.Width - 2;
                        break;
                }

            }
            catch
            {
                ;
            }
        }

        private void MsgRsItem_MouseMove(object sender, MouseEventArgs e)
        {
            // Mouse-move fires repeatedly; once the top-left border is visible, the highlight is
            // already on and nothing is redone.
            if (p_b1.Visible == true)
            {
                return;
            }
            p_b1.Visible = true;
            p_b2.Visible = true;
            p_b3.Visible = true;
            p_b4.Visible = true;


            btn_HL.Visible = true;


            this.BackColor = Color.AliceBlue;
        }

        private void MsgRsItem_MouseLeave(object sender, EventArgs e)
        {
            MouseLeave_Fun();
        }

        /// <summary>
        /// The label and the link raise `MouseLeave` too. Leaving a child while still inside the
        /// row would otherwise clear the highlight.
        /// </summary>
        private void MouseLeave_Fun()
        {
            try
            {
                Point pp = new Point();
                // Converts the client origin (0,0) to screen coordinates, so the rectangle covers
                // the row on screen and can be compared with `Control.MousePosition`.
                pp = this.PointToScreen(pp);
                Rectangle r = new Rectangle(pp, this.Size);
                if (r.Contains(Control.MousePosition) == true)
                {
                    return;
                }

                p_b1.Visible = false;
                p_b2.Visible = false;
                p_b3.Visible = false;
                p_b4.Visible = false;


                btn_HL.Visible = false;

                this.BackColor = Color.Transparent;
            }
            catch
            {
                ;
            }
        }

        private void MsgRsItem_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the left button acts; right or middle clicks leave the row in place.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            ShowMsg();
        }

        private void btn_HL_MouseMove(object sender, MouseEventArgs e)
        {

        }

        private void MsgRsItem_SizeChanged(object sender, EventArgs e)
        {
        }


        private void btn_HL_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            HLFun();
        }

        /// <summary>
        /// Hides the row first, so it vanishes from the list at once. For friend requests (3), the
        /// decline is sent on a background thread so the UI does not wait on the server call. Group
        /// join requests (6) are marked as ignored; the other types are just dismissed.
        /// </summary>
        public void HLFun()
        {
            this.Visible = false;

            switch (_MsgType)
            {
                case 3:       // 要求加為好友 忽略
                    Thread T1 = new Thread(NotAcceptFriend) { IsBackground = true };
                    T1.Start();
                    break;
                case 6:        //群組加入 請求  忽略    GroupAdd
                    MsgGroupUserAddRequest_HL();
                    break;
                case 0:     //顯示 來訊息
                    break;
                case 1:     //群組訊息
                    break;
                case 2:
                    break;

                case 7:        //遭群主退會
                    break;

            }
            // Disposing ends the row's life even though the thread started for case 3 may still be
            // running; that thread reads `_SuTreeNode` from this instance.
            Dispose();
        }



        /// <summary>
        /// Any exception from the chosen action is swallowed, and the row is hidden and disposed
        /// whether or not a window opened.
        /// </summary>
        public void ShowMsg()
        {
            try
            {
                switch (_MsgType)
                {
                    case 0:
                        ShowMsg_Fun1();
                        break;
                    case 1:
                        ShowMsgGroup_Fun();
                        break;
                    case 3:       // 要求加為好友
                        UserToFriendRequest();
                        break;
                    case 4:       // 要求加為好友的回復
                        UserToFriendRevert();
                        break;
                    case 5:       //好友上線 通知
                        MT.OpenUserMsgForm(_SuTreeNode);
                        break;
                    case 6:        //群組加入 請求   GroupAdd
                        MsgGroupUserAddRequest();
                        break;
                    case 7:        //遭群主退會
                        MsgGroupUserAddRequestRecall();
                        break;
                    case 8:     //顯示離線 來訊息
                        ShowMsg_Fun1();
                        break;
                    default:
                        break;
                }
            }
            catch
            {
            }

            this.Visible = false;
            this.Dispose();
        }

        private void ShowMsg_Fun1()  // 0:一般用戶 1:特別用戶 2:未知用戶
        {
            // Only tree type 1 opens a chat window; other tree types are dismissed without opening
            // anything.
            if (_SuTreeNode == null)
            {
                return;
            }
            switch (_SuTreeNode._TreeType)
            {
                case 1:
                    MT.OpenUserMsgForm(_SuTreeNode);
                    break;
            }
        }

        private void UserToFriendRequest()
        {
            try
            {
                // `_OtherData1` must hold a `SelnoRex_Msg_Sturct`; anything else throws and is
                // swallowed, so nothing opens.
                SelnoRex_Msg_Sturct MsgSturct = (SelnoRex_Msg_Sturct)(_SuTreeNode._OtherData1);
                // If the sender is already a friend, the request is closed with state "1" and no
                // dialog is shown. Otherwise, the request dialog is opened, with the request Id
                // stored in the form's Name.
                if (ClientServerDataClass.ClientUserFriendExist(MsgSturct.UserNo, ClientStaticDataClass.UserNo) == true)
                {
                    ClientServerDataClass.ClientUserFriendSetRequestFinish(MsgSturct.Id, "1");
                }
                else
                {
                    AddUserToFriendRequest ar = new AddUserToFriendRequest();
                    ar._UserNo = MsgSturct.UserNo;
                    ar.Name = MsgSturct.Id;
                    ar.MT = MT;
                    ar.Show();
                    ar.Activate();
                }
            }
            catch
            {
                ;
            }
        }

        private void NotAcceptFriend()
        {
            try
            {
                SelnoRex_Msg_Sturct MsgSturct = (SelnoRex_Msg_Sturct)(_SuTreeNode._OtherData1);
                // The ignore path closes the same request record with state "2".
                ClientServerDataClass.ClientUserFriendSetRequestFinish(MsgSturct.Id, "2");
            }
            catch
            {
                ;
            }

        }


        private void UserToFriendRevert()
        {
            try
            {
                SelnoRex_Msg_Sturct MsgSturct = (SelnoRex_Msg_Sturct)(_SuTreeNode._OtherData1);

                // The reply form gets the row's own text as its title, and the request Id as its
                // Name.
                AddUserToFriendRequestRevert ar = new AddUserToFriendRequestRevert();
                ar.Name = MsgSturct.Id;
                ar.Text = _ShowText;
                ar._UserNo = MsgSturct.UserNo;
                ar.MT = MT;
                ar.Show();
                ar.Activate();
            }
            catch
            {
                ;
            }
        }



        private void ShowMsgGroup_Fun()
        {

            CysabexMsgGroupTreeNode tag= ((TreeNode)_SuTreeNode).Tag as CysabexMsgGroupTreeNode;
            if (tag == null)
            {
                return;
            }
            tag.OpenMsgGroupForm();
        }



        private void MsgGroupUserAddRequest()
        {
            try
            {
                // Join requests keep the group node in `_OtherData1` and the request row in
                // `_OtherData2`. If either is missing or of another type, the method returns
                // without opening anything.
                CysabexMsgGroupTreeNode GroupNode = _SuTreeNode._OtherData1 as CysabexMsgGroupTreeNode;
                if (GroupNode == null)
                {
                    return;
                }
                DataRow CRow = _SuTreeNode._OtherData2 as DataRow;
                if (CRow == null)
                {
                    return;
                }

                // The columns CId, UserNo and CDetail must exist in the row; a missing column
                // throws and is swallowed.
                GroupNode.OpenUserAddGroupRequestForm(CRow["CId"].ToString(), CRow["UserNo"].ToString(), CRow["CDetail"].ToString());
            }
            catch
            {
            }
        }


        private void MsgGroupUserAddRequest_HL()
        {
            try
            {
                CysabexMsgGroupTreeNode GroupNode = _SuTreeNode._OtherData1 as CysabexMsgGroupTreeNode;
                if (GroupNode == null)
                {
                    return;
                }
                DataRow CRow = _SuTreeNode._OtherData2 as DataRow;
                if (CRow == null)
                {
                    return;
                }

                // Ignoring records state 3 with an empty detail for the same CId and UserNo that
                // `MsgGroupUserAddRequest` would open.
                GroupNode.SetUserAddGroupRequestState(CRow["CId"].ToString(), CRow["UserNo"].ToString(), "", 3);
            }
            catch
            {
            }
        }

        



        // 7
        public void MsgGroupUserAddRequestRecall()
        {
            try
            {
                MsgGroupAddRequestReCallForm tmpF = new MsgGroupAddRequestReCallForm();
                tmpF.MT = MT;
                // Case 7 data layout: `_OtherData2` holds the user number, `_OtherData4` the group
                // id, `_OtherData3` the outcome flag, and `_OtherData1` the detail text. A null
                // slot throws and no form is shown.
                tmpF._UserNo = _SuTreeNode._OtherData2.ToString();
                tmpF._MsgGroupId = _SuTreeNode._OtherData4.ToString();

                string tex1="已同意您加入群组";
                string tex2 = "拒绝您加入群组";

                if (((int)(CysabexSetLanguage._SelectDefaultLanguage)) != 0)
                {
                    tex1 = CysabexSetLanguage.GetShowString(618);
                    tex2 = CysabexSetLanguage.GetShowString(619);
                }

                // Only the string "1" counts as approval: it keeps the default title and shows the
                // approval text as detail. Any other value sets the refusal title and uses
                // `_OtherData1` as detail.
                if (_SuTreeNode._OtherData3.ToString() == "1")
                {
                    tmpF._Detail = tex1;
                }
                else
                {
                    tmpF.Text = tex2;
                    tmpF._Detail = _SuTreeNode._OtherData1.ToString();
                }
                tmpF.Show();
            }
            catch
            {
                ;
            }
        }


        /// <summary>
        /// Raised by `MT` when the user switches language, so rows that are already shown relabel
        /// their ignore link.
        /// </summary>
        private void MT_OnSetLanguage(object sender, EventArgs e)
        {
            SetLanguage();
        }


        public void SetLanguage()
        {
            try
            {
                CysabexSetLanguage.SetControlText(btn_HL, 771);          //忽略
            }
            catch
            {
            }
        }

    }
}
