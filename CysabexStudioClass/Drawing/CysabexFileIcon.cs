using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace CysabexStudioClass.Drawing
{
    /// <summary>
    /// 文件和文件夹图标：按扩展名画出的文件图标，打开/关闭的文件夹图标
    /// </summary>
    public class CysabexFileIcon
    {
        /// <summary>
        /// 图标大小：Large 32, Small 16, ExtraLarge 48 像素
        /// </summary>
        public enum IconSize
        {
            Large = 0,
            Small = 1,
            ExtraLarge = 2
        }

        public enum FolderType
        {
            Open = 0,
            Closed = 1
        }

        private static readonly Color[] ExtensionColors = new Color[] {
            Color.SteelBlue, Color.SeaGreen, Color.Firebrick, Color.DarkOrange,
            Color.MediumPurple, Color.Teal, Color.SlateGray, Color.Goldenrod };

        private static int Pixels(IconSize size)
        {
            switch (size)
            {
                case IconSize.Small:
                    return 16;
                case IconSize.ExtraLarge:
                    return 48;
                default:
                    return 32;
            }
        }

        /// <summary>
        /// 文件图标：按文件名的扩展名画出（文件不必存在）
        /// </summary>
        /// <param name="linkOverlay">是否加快捷方式箭头</param>
        public static Icon GetFileIcon(string name, IconSize size, bool linkOverlay)
        {
            int n = Pixels(size);
            string ext = Path.GetExtension(name).TrimStart('.').ToUpper();
            int hash = 0;
            foreach (char c in ext)
            {
                hash = hash * 31 + c;
            }
            Color band = ExtensionColors[(hash & 0x7fffffff) % ExtensionColors.Length];

            Bitmap bmp = new Bitmap(n, n);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                float l = n * 0.15f, r = n * 0.85f - 1, t = 0.5f, b = n - 1, fold = n * 0.25f;
                PointF[] page = new PointF[] {
                    new PointF(l, t), new PointF(r - fold, t), new PointF(r, t + fold), new PointF(r, b), new PointF(l, b) };
                g.FillPolygon(Brushes.White, page);
                g.DrawPolygon(Pens.Gray, page);
                g.DrawLines(Pens.Gray, new PointF[] { new PointF(r - fold, t), new PointF(r - fold, t + fold), new PointF(r, t + fold) });
                RectangleF bandRect = new RectangleF(l + 1, n * 0.55f, r - l - 1, n * 0.3f);
                using (SolidBrush bandBrush = new SolidBrush(band))
                {
                    g.FillRectangle(bandBrush, bandRect);
                }
                if (n >= 32 && ext.Length > 0)
                {
                    using (Font f = new Font(FontFamily.GenericSansSerif, n / 6f, FontStyle.Bold, GraphicsUnit.Pixel))
                    using (StringFormat sf = new StringFormat())
                    {
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Center;
                        g.DrawString(ext.Length > 4 ? ext.Substring(0, 4) : ext, f, Brushes.White, bandRect, sf);
                    }
                }
                if (linkOverlay)
                {
                    float a = n * 0.4f;
                    g.FillRectangle(Brushes.White, 0, n - a, a, a - 1);
                    g.DrawRectangle(Pens.Black, 0, n - a, a - 1, a - 1);
                    using (Pen arrow = new Pen(Color.Blue, Math.Max(1f, n / 16f)))
                    {
                        arrow.EndCap = LineCap.ArrowAnchor;
                        g.DrawLine(arrow, a * 0.2f, n - a * 0.2f, a * 0.8f, n - a * 0.8f);
                    }
                }
            }
            return ImageConvert.BitmapToIcon(bmp);
        }

        /// <summary>
        /// 文件夹图标
        /// </summary>
        public static Icon GetFolderIcon(IconSize size, FolderType folderType)
        {
            int n = Pixels(size);
            Bitmap bmp = new Bitmap(n, n);
            using (Graphics g = Graphics.FromImage(bmp))
            using (SolidBrush back = new SolidBrush(Color.FromArgb(230, 180, 40)))
            using (SolidBrush front = new SolidBrush(Color.FromArgb(255, 215, 90)))
            using (Pen edge = new Pen(Color.FromArgb(170, 120, 20)))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                float top = n * 0.2f, tab = n * 0.4f, b = n * 0.85f, r = n - 1;
                PointF[] body = new PointF[] {
                    new PointF(0, top), new PointF(tab, top), new PointF(tab + n * 0.08f, top + n * 0.1f),
                    new PointF(r, top + n * 0.1f), new PointF(r, b), new PointF(0, b) };
                g.FillPolygon(back, body);
                g.DrawPolygon(edge, body);
                PointF[] flap;
                if (folderType == FolderType.Open)
                {
                    flap = new PointF[] {
                        new PointF(n * 0.15f, top + n * 0.25f), new PointF(r, top + n * 0.25f),
                        new PointF(r - n * 0.15f, b), new PointF(0, b) };
                }
                else
                {
                    flap = new PointF[] {
                        new PointF(0, top + n * 0.2f), new PointF(r, top + n * 0.2f), new PointF(r, b), new PointF(0, b) };
                }
                g.FillPolygon(front, flap);
                g.DrawPolygon(edge, flap);
            }
            return ImageConvert.BitmapToIcon(bmp);
        }
    }
}
