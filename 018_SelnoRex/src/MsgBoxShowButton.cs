using System.Drawing;
using System.Windows.Forms;
using BririTo;

namespace SelnoRex
{
    /// <summary>
    /// 主窗口工具条上的消息盒子按钮：图标居中显示
    /// </summary>
    public class MsgBoxShowButton : CysabexImageFlatPanel
    {
        private Image _ShowImage;

        public MsgBoxShowButton()
        {
            BackgroundImageLayout = ImageLayout.Center;
        }

        public Image ShowImage
        {
            get { return _ShowImage; }
            set
            {
                _ShowImage = value;
                BackgroundImage = value;
            }
        }

        /// <summary>
        /// 按钮文字取当前语言的“消息盒子”（630）
        /// </summary>
        public void SetLanguage()
        {
            string s = CysabexSetLanguage.GetShowString(630);
            if (s != null)
            {
                AccessibleName = s;
            }
        }
    }
}
