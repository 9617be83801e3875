/*
 * Fills a fixed dialog with the requesting user's name and number and the message sent with the
 * contact request. Both are loaded once the dialog shows, after the Load handler
 * swaps the button captions for the chosen language. MT and _UserNo must be set before
 * the form is shown, because the loader reads them. Both buttons only close the dialog.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace SelnoRex
{
    public partial class AddUserToFriendRequestRevert : Form
    {
        /// <summary>
        /// If this is not assigned, LoadUserInfo throws inside its try, so the error is logged and
        /// the name label keeps its designer text.
        /// </summary>
        public MainHome MT;
        public string _UserNo;
        public AddUserToFriendRequestRevert()
        {
            InitializeComponent();
        }

        private void AddUserToFriendRequestRevert_Load(object sender, EventArgs e)
        {
            // Data loading runs once the dialog has appeared, on its thread: Mono's LinkLabel fails
            // to paint when it is laid out from another thread.
            BeginInvoke(new MethodInvoker(LoadData));

            //设置语言
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                SetLanguage();
            }
        }

        private void LoadData()
        {
            LoadUserInfo();
            LoadAddFriendInfo();
        }

        private void LoadUserInfo()
        {
            try
            {
                // The local data is tried first, and the server is asked only when it returns
                // null. A null or empty result from both leaves the label unchanged.
                DataTable dt_UserTable = MT.GetUserLocalData(_UserNo);
                if (dt_UserTable == null)
                {
                    dt_UserTable = ClientServerDataClass.ClientGetMyInfo(_UserNo);
                }
                if (dt_UserTable == null)
                {
                    return;
                }
                if (dt_UserTable.Rows.Count == 0)
                {
                    return;
                }
                // A row with UserTName X and UserNo 1001 is shown as X(1001).
                link_UserNo.Text = dt_UserTable.Rows[0]["UserTName"].ToString() + "(" + dt_UserTable.Rows[0]["UserNo"].ToString() + ")";
                dt_UserTable.Dispose();
            }
            catch (Exception e_LoadUserInfo)
            {
                ClientStaticDataClass.LogWrite("下载用户信息(申请联系人):" + e_LoadUserInfo.ToString());
            }
        }

        private void LoadAddFriendInfo()
        {
            try
            {
                // Only the first returned row's CToUserNoDetail is shown. Failures are ignored
                // without logging, unlike in LoadUserInfo.
                DataTable dt_AddFriendInfo = ClientServerDataClass.ClientUserFriendGetRequest(this.Name, ClientStaticDataClass.UserNo);
                if (dt_AddFriendInfo == null)
                {
                    return;
                }
                if (dt_AddFriendInfo.Rows.Count == 0)
                {
                    dt_AddFriendInfo.Dispose();
                    return;
                }
                labShowText.Text = dt_AddFriendInfo.Rows[0]["CToUserNoDetail"].ToString();
                dt_AddFriendInfo.Dispose();
            }
            catch
            {

            }
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        public void SetLanguage()
        {
            CysabexSetLanguage.SetControlText(BtnOk, 271); //('确定')
            CysabexSetLanguage.SetControlText(BtnCancel, 272); //('取消')
        }
    }
}
