using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BelreRio;
using CysabexStudioClass;

namespace SelnoRex
{
    /// <summary>
    /// 删除联系人确认
    /// </summary>
    public class UserDeleteFrom : Form
    {
        public MainHome MT;
        public CysabexUserTreeNode Stn;
        public Image img;

        public UserDeleteFrom()
        {
            Text = "删除联系人";
            Size = new Size(320, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            PictureBox pic = new PictureBox();
            pic.Location = new Point(10, 10);
            pic.Size = new Size(40, 40);
            pic.SizeMode = PictureBoxSizeMode.StretchImage;
            Label lab = new Label();
            lab.Location = new Point(60, 14);
            lab.Size = new Size(240, 40);
            Button ok = new Button();
            ok.Text = "删除";
            ok.Location = new Point(130, 80);
            ok.DialogResult = DialogResult.OK;
            ok.Click += delegate
            {
                // 服务器上删除联系人，失败时窗口不关闭
                if (!ClientServerDataClass.ClientUserFriendDelete(ClientStaticDataClass.UserNo, Stn._UserNo))
                {
                    DialogResult = DialogResult.None;
                }
            };
            Button cancel = new Button();
            cancel.Text = "取消";
            cancel.Location = new Point(215, 80);
            cancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { pic, lab, ok, cancel });
            CancelButton = cancel;
            Load += delegate
            {
                pic.Image = img;
                lab.Text = "确定从联系人中删除“" + (Stn == null ? "" : Stn.Text) + "”吗？";
            };
        }
    }
}
