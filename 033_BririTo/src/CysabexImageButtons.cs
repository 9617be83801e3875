/*
 * A panel that acts as an image button, showing MouseLeaveImage normally and MouseMoveImage while
 * the pointer is over it. The image to show is kept in backimage; the mouse handlers change it,
 * and _DrawImage copies it into BackgroundImage with no layout scaling.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BririTo
{
    /// <summary>
    /// 透明图片按钮组件
    /// </summary>
    public class CysabexImageButtons : System.Windows.Forms.Panel
    {
        //组建鼠标进入图片
        private Image _MouseMoveImage;
        //组件鼠标离开时图片
        private Image _MouseLeaveImage;
        //后台背景图片
        private Image backimage;

        /// <summary>
        /// 构造函数
        /// </summary>
        public CysabexImageButtons()
        {
            try
            {
                // Double buffering and user painting reduce flicker when the background swaps.
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.UserPaint, true);
                this.Paint += new PaintEventHandler(CysabexImageButtons_Paint);
                this.MouseMove += new MouseEventHandler(CysabexImageButtons_MouseMove);
                this.MouseLeave += new EventHandler(CysabexImageButtons_MouseLeave);
            }
            catch { }
        }

        /// <summary>
        /// 经过按钮时图片
        /// </summary>
        public Image MouseMoveImage
        {
            get { return _MouseMoveImage; }
            set
            {
                _MouseMoveImage = value;
            }
        }

        /// <summary>
        /// 鼠标离开时图片
        /// </summary>
        public Image MouseLeaveImage
        {
            get { return _MouseLeaveImage; }
            set
            {
                _MouseLeaveImage = value;
                // Also makes this the current image, so it shows before any mouse event.
                backimage = value;
            }
        }

        //绘制图形
        private void CysabexImageButtons_Paint(object sender, PaintEventArgs e)
        {
            _DrawImage(e.Graphics);
        }

        //绘制图形
        private void _DrawImage(Graphics g)
        {
            // A null image leaves BackgroundImage as it was; for example, hovering with no
            // MouseMoveImage set keeps the leave image.
            if (backimage == null)
            {
                return;
            }
            try
            {
                // The Graphics argument is not used; setting BackgroundImage makes the control
                // repaint itself.
                this.BackgroundImage = backimage;
                this.BackgroundImageLayout = ImageLayout.None;
            }
            catch { }
        }

        //鼠标移动事件
        private void CysabexImageButtons_MouseMove(object sender, MouseEventArgs e)
        {
            // MouseMove fires repeatedly, so the image is swapped only on the first move.
            if (backimage != _MouseMoveImage)
            {
                backimage = _MouseMoveImage;
                using (Graphics g = this.CreateGraphics()) _DrawImage(g);
            }
        }

        //鼠标离开事件
        private void CysabexImageButtons_MouseLeave(object sender, EventArgs e)
        {
            backimage = _MouseLeaveImage;
            using (Graphics g = this.CreateGraphics()) _DrawImage(g);
        }
    }
}
