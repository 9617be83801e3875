using System.ComponentModel;
using System.Windows.Forms;

namespace SelnoRex
{
    /// <summary>
    /// 不显示的窗口，只保存主窗口用到的图片（树的悬停、选中与分组图，选中按钮的底图，消息图标）
    /// </summary>
    public class TempObjForm : Form
    {
        public PictureBox tempimages;
        public PictureBox AutoTalkTxt;
        public PictureBox atew;
        public PictureBox msgshow;

        public TempObjForm()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TempObjForm));
            tempimages = new PictureBox();
            AutoTalkTxt = new PictureBox();
            atew = new PictureBox();
            msgshow = new PictureBox();
            tempimages.Image = (System.Drawing.Image)resources.GetObject("tempimages.Image");
            tempimages.InitialImage = (System.Drawing.Image)resources.GetObject("tempimages.InitialImage");
            tempimages.ErrorImage = (System.Drawing.Image)resources.GetObject("tempimages.ErrorImage");
            tempimages.BackgroundImage = (System.Drawing.Image)resources.GetObject("tempimages.BackgroundImage");
            AutoTalkTxt.Image = (System.Drawing.Image)resources.GetObject("AutoTalkTxt.Image");
            atew.Image = (System.Drawing.Image)resources.GetObject("atew.Image");
            atew.BackgroundImage = (System.Drawing.Image)resources.GetObject("atew.BackgroundImage");
            msgshow.Image = (System.Drawing.Image)resources.GetObject("msgshow.Image");
            Controls.AddRange(new Control[] { tempimages, AutoTalkTxt, atew, msgshow });
            ShowInTaskbar = false;
        }
    }
}
