/*
 * Each search-result row keeps at most one live add-contact window and one profile window, held in
 * its fields. The open methods build a localized title, create and show a window on first use or
 * after it was disposed, then activate it. SetFormIcon later applies a picture to whichever window
 * is still open. Exceptions are caught and discarded, so a failure just leaves no window or icon
 * change.
 */
namespace SelnoRex
{
    using CysabexStudioClass;
    using System.Drawing;
    using System.Windows.Forms;

    public class FindUserListViewItem : ListViewItem
    {
        /// <summary>
        /// Null until OpenAddToFriend first runs; a closed window stays referenced but reports
        /// IsDisposed.
        /// </summary>
        public AddUserToFriend _AddUserToFriend;
        public int _UserOnline;
        public UserInfoForm_Shortcut _UserInfoForm_Shortcut;
        public CysabexUserTreeNode SuTreeNode;

        /// <summary>
        /// SubItems[1] must exist, since its text goes into the title; otherwise the exception is
        /// swallowed and nothing opens.
        /// </summary>
        public void OpenAddToFriend(MainHome mt)
        {
            try
            {
                string str = "添加联系人";
                // Any language other than Simplified Chinese takes its prefix from the language
                // table instead of the built-in text.
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    str = CysabexSetLanguage.GetShowString(0x38);
                }
                str = str + ": ";
                // With SubItems[1] "X" and Name "u7" the title ends in ": X(u7)", and the window's
                // Name is set to the row's key.
                if (this._AddUserToFriend == null)
                {
                    this._AddUserToFriend = new AddUserToFriend();
                    this._AddUserToFriend.MT = mt;
                    this._AddUserToFriend.Text = str + base.SubItems[1].Text + "(" + base.Name + ")";
                    this._AddUserToFriend.Name = base.Name;
                    this._AddUserToFriend.Show();
                }
                // Reached after the null branch too, but a freshly shown window is not disposed,
                // so it is never created twice.
                if (this._AddUserToFriend.IsDisposed)
                {
                    this._AddUserToFriend = new AddUserToFriend();
                    this._AddUserToFriend.MT = mt;
                    this._AddUserToFriend.Text = str + base.SubItems[1].Text + "(" + base.Name + ")";
                    this._AddUserToFriend.Name = base.Name;
                    this._AddUserToFriend.Show();
                }
                // Brings an already open window to the front instead of opening a duplicate.
                this._AddUserToFriend.Activate();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same lifecycle as OpenAddToFriend, with the profile window and its own title prefix.
        /// </summary>
        public void OpenUserInfo(MainHome mt)
        {
            try
            {
                string str = "用户资料";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    str = CysabexSetLanguage.GetShowString(0x1e1);
                }
                str = str + ": ";
                if (this._UserInfoForm_Shortcut == null)
                {
                    this._UserInfoForm_Shortcut = new UserInfoForm_Shortcut();
                    this._UserInfoForm_Shortcut.MT = mt;
                    this._UserInfoForm_Shortcut.Text = str + base.SubItems[1].Text + "(" + base.Name + ")";
                    this._UserInfoForm_Shortcut.Name = base.Name;
                    this._UserInfoForm_Shortcut.Show();
                }
                if (this._UserInfoForm_Shortcut.IsDisposed)
                {
                    this._UserInfoForm_Shortcut = new UserInfoForm_Shortcut();
                    this._UserInfoForm_Shortcut.Text = str + base.SubItems[1].Text + "(" + base.Name + ")";
                    this._UserInfoForm_Shortcut.MT = mt;
                    this._UserInfoForm_Shortcut.Name = base.Name;
                    this._UserInfoForm_Shortcut.Show();
                }
                this._UserInfoForm_Shortcut.Activate();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each window gets its own clone of the picture, so the two icons never share one Image; a
        /// null picture changes nothing.
        /// </summary>
        public void SetFormIcon(Image img)
        {
            try
            {
                if (img == null)
                {
                    return;
                }
                if ((this._UserInfoForm_Shortcut != null) && !this._UserInfoForm_Shortcut.IsDisposed)
                {
                    this._UserInfoForm_Shortcut.Icon = CysabexImageClass.ImageToIcon((Image) img.Clone());
                }
                if ((this._AddUserToFriend != null) && !this._AddUserToFriend.IsDisposed)
                {
                    this._AddUserToFriend.Icon = CysabexImageClass.ImageToIcon((Image) img.Clone());
                }
            }
            catch
            {
            }
        }
    }
}
