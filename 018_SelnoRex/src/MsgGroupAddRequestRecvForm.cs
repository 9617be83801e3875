/*
 * Shows another user's request to join a chat group and sends the manager's decision back through
 * Mgn. Once the dialog shows, its thread fills in the name, the request text, the profile fields and
 * the photo, trying local data first and then the server. The user node it builds is reused to
 * fetch the remote photo. OK reports 1 for accept or 2 for refuse, with the reason text. Any other
 * close by the user reports 3 once, guarded by IsDoit.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace SelnoRex
{
	public partial class MsgGroupAddRequestRecvForm : Form
    {
        /// <summary>
        /// Must be set before Load, since LoadData, LoadUserIcon and ShowUserInfo all call into it.
        /// </summary>
        public MainHome MT;

        /// <summary>
        /// _UserNo and _Detail must be set before Load: the first keys every lookup and both
        /// reports, and the second is shown as the request text.
        /// </summary>
        public string _UserNo;
        public string _Detail;

        /// <summary>
        /// Built in LoadUserInfo and passed to GetRemoteUserIcon; it stays null if no user record
        /// could be loaded.
        /// </summary>
        private CysabexUserTreeNode Stn;//接收请求的的用户节点
        /// <summary>
        /// Must be set before the form closes, because both the OK path and the closing handler
        /// report through it.
        /// </summary>
        public CysabexMsgGroupTreeNode Mgn;
        /// <summary>
        /// Set by OK so that the closing handler does not report state 3 after a decision was
        /// already sent.
        /// </summary>
        private bool IsDoit;
        
        public MsgGroupAddRequestRecvForm()
		{
			InitializeComponent();
        }

        private void MsgGroupAddRequestRecvForm_Load(object sender, EventArgs e)
		{
            // LoadData runs once the dialog has appeared, on its thread: Mono's LinkLabel fails to
            // paint when it is laid out from another thread.
            BeginInvoke(new MethodInvoker(LoadData));

            if(CysabexSetLanguage._SelectDefaultLanguage!=0)
            SetLanguage();
		}

        private void MsgGroupAddRequestRecvForm_FormClosing(object sender, FormClosingEventArgs e)
        {
           
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Close() called from OK or Cancel also counts as UserClosing, so without IsDoit a
                // decided request would be reported a second time with 3. Cancel and the close box
                // both end here with state 3 and an empty reason.
                if (IsDoit == false)
                    Mgn.SetUserAddGroupRequestState(this.Name, _UserNo, "", 3);               

            }
        }

        private void LoadData()
        {
            link_UserNo.Text = _UserNo;
            labShowText.Text = _Detail;

            // Order matters: LoadUserInfo creates Stn, which LoadUserIcon then passes on for the
            // remote photo fetch.
            LoadUserInfo();
            LoadUserIcon();
        }

        //加载用户信息
        private void LoadUserInfo()
        {
            try
            {
                // Local data comes first; the server is asked only when no local table is
                // returned.
                DataTable Dt = MT.GetUserLocalData(_UserNo);
                if (Dt == null)
                {
                    Dt = ClientServerDataClass.ClientGetMyInfo(_UserNo);
                }

                if (Dt == null)
                {
                    return;
                }

                // A null or empty result leaves the designer's placeholder texts in place.
                if (Dt.Rows.Count == 0)
                {
                    return;
                }

                string UserZw = "职位:";
                string UserGender = "性别:";
                string UserAge = "年龄:";
                string _Secrecy = "保密";
                string _Male = "男";
                string _Female = "女";
                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    UserZw = CysabexSetLanguage.GetShowString(459);
                    UserGender = CysabexSetLanguage.GetShowString(479);
                    UserAge = CysabexSetLanguage.GetShowString(659);
                    _Secrecy = CysabexSetLanguage.GetShowString(454);
                    _Male = CysabexSetLanguage.GetShowString(455);
                    _Female = CysabexSetLanguage.GetShowString(456);

                }

                // Replaces the bare user number with the form "name(1001)".
                link_UserNo.Text = Dt.Rows[0]["UserTName"].ToString() + "(" + Dt.Rows[0]["UserNo"].ToString() + ")";

                labZw.Text = UserZw + Dt.Rows[0]["UserZw"].ToString();

                int Sex = 0;
                try
                {
                    // An empty or non-numeric value leaves Sex at 0, which shows the secrecy text.
                    // Values other than 0, 1 and 2 leave labSex unchanged.
                    Sex = int.Parse(Dt.Rows[0]["UserSex"].ToString());
                }
                catch { }

                switch (Sex)
                {
                    //保密
                    case 0:
                        {
                            labSex.Text = UserGender + _Secrecy;

                            break;
                        }

                    case 1:
                        {
                            labSex.Text = UserGender + _Male;
                            break;
                        }

                    case 2:
                        {
                            labSex.Text = UserGender + _Female;
                            break;
                        }
                }

                int Age = 0;
                try
                {
                    Age = int.Parse(Dt.Rows[0]["UserAge"].ToString());
                }
                catch { }

                // An age of 0, or one that is missing or unparseable, shows the secrecy text
                // instead of 0.
                if (Age == 0)
                {
                    txtAge.Text = UserAge + _Secrecy;
                }
                else
                {
                    txtAge.Text = UserAge + Age.ToString();
                }

                // The node is always created as Online, whatever the user's real state is.
                Stn = MT.CreateNewUserTreeNode(_UserNo, Dt.Rows[0]["UserTName"].ToString(), UserOnlineState.Online);

                Dt.Dispose();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("下载用户信息(加入群组):" + ex.ToString());
            }

        }
       
        //加载用户头像
        private void LoadUserIcon()
        {
            try
            {
                // Reads the local face cache and asks for the remote photo only on a miss, then
                // reads the cache again. If it is still empty, the placeholder photo stays.
                Image _Icon = MT.GetLocalUserFace(_UserNo, 1);
                if (_Icon == null)
                {
                    MT.GetRemoteUserIcon(Stn);
                }
               
                _Icon = MT.GetLocalUserFace(_UserNo, 1);
                if (_Icon == null)
                {
                    return;
                }

                // A copy goes into the box. A photo larger than the 38×38 box in either dimension
                // is stretched to fit: 48×40 stretches, while 32×32 is centred.
                PicUserIcon.Image = _Icon.Clone() as Image;
                if (PicUserIcon.Image.Width > PicUserIcon.Width || PicUserIcon.Image.Height > PicUserIcon.Height)
                {
                    PicUserIcon.SizeMode = PictureBoxSizeMode.StretchImage;
                }
                else
                {
                    PicUserIcon.SizeMode = PictureBoxSizeMode.CenterImage;
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("加载用户头你(加入群组):" + ex.ToString());
            }

        }

        private void link_UserNo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowUserInfo();
        }

        //显示用户资料
        private void ShowUserInfo()
        {
            // A user already in the contact tree gets the main window's info view. Otherwise a
            // modal shortcut window opens, titled with the link text and named with the user
            // number, and is disposed after it closes.
            CysabexUserTreeNode _Stn = MT.FindTreeNode(_UserNo, 1);
            if (_Stn != null)
            {
                MT.ShowUserInfoWindows(_Stn);
            }
            else
            {
                Image _clone = PicUserIcon.Image.Clone() as Image;
                Icon _icon = CysabexImageClass.ImageToIcon(_clone);

                UserInfoForm_Shortcut _UIF = new UserInfoForm_Shortcut();
                if (_icon != null)
                    _UIF.Icon = _icon;

                string _UserInfo = "用户资料";
                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    _UserInfo = CysabexSetLanguage.GetShowString(481);

                }
                _UserInfo += ": ";

                _UIF.Text = _UserInfo + link_UserNo.Text;
                _UIF.MT = MT;
                _UIF.Name = _UserNo;
                _UIF.ShowDialog(this);
                _UIF.Dispose();
                if (_icon != null)
                    _icon.Dispose();
                if (_clone != null)
                    _clone.Dispose();
            }
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler, which checks which button raised the event
            // rather than its Checked value. The reason box is editable and focused only for the
            // refuse button.
            if (sender == acceptrd)
            {
                txtNoAcceptText.ReadOnly = true;
            }
            else
            {
                txtNoAcceptText.ReadOnly = false;
                txtNoAcceptText.Focus();
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            IsDoit = true;
            // 2 is the default, so anything other than the accept button being checked reports a
            // refusal. The reason text is passed even when accepting.
            int Type = 2;
            if (acceptrd.Checked)
            {
                Type = 1;
            }

            Mgn.SetUserAddGroupRequestState(this.Name, _UserNo, txtNoAcceptText.Text, Type);
            Close();
           
        }

        private void txtNoAcceptText_Enter(object sender, EventArgs e)
        {
            ClientStaticDataClass.SetIMEInput(sender);
        }
       
        /// <summary>
        /// 设置语言
        /// </summary>
        public void SetLanguage()
        {
            // Failures while relabelling are swallowed, which leaves the built-in Chinese texts.
            try
            {
                CysabexSetLanguage.SetControlText(acceptrd, 414);
                CysabexSetLanguage.SetControlText(radioButton2, 415);
                CysabexSetLanguage.SetControlText(label1, 661, ":");
               
                CysabexSetLanguage.SetControlText(BtnOk, 271);
                CysabexSetLanguage.SetControlText(BtnCancel, 272);
            }
            catch { }
        }
	}
}
