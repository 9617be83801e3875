using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace CysabexStudioClass.Drawing
{
    /// <summary>
    /// 图片与字节数组互转、缩放、JPEG 压缩
    /// </summary>
    public static class ImageConvert
    {
        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// 位图转为图标：图标是句柄图标的副本，句柄随即销毁
        /// </summary>
        public static Icon BitmapToIcon(Bitmap bmp)
        {
            IntPtr hIcon = bmp.GetHicon();
            try
            {
                return (Icon)Icon.FromHandle(hIcon).Clone();
            }
            finally
            {
                try
                {
                    DestroyIcon(hIcon);
                }
                catch (TypeLoadException)
                {
                    // no user32 (Mono: DllNotFound or EntryPointNotFound): the handle is left as before
                }
            }
        }

        /// <summary>
        /// 字节数组（图片文件内容）转为图片
        /// </summary>
        public static Image ByteToImage(byte[] bytes)
        {
            return Image.FromStream(new MemoryStream(bytes));
        }

        /// <summary>
        /// 图片转为字节数组：按图片原格式保存，内存中生成的图片存为 PNG
        /// </summary>
        public static byte[] ImageToByte(Image img)
        {
            ImageFormat format = img.RawFormat;
            if (format.Guid == ImageFormat.MemoryBmp.Guid)
            {
                format = ImageFormat.Png;
            }
            using (MemoryStream ms = new MemoryStream())
            {
                img.Save(ms, format);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 缩放为 width x height 的新图片
        /// </summary>
        public static Image ReSetImageSize(Image img, int width, int height)
        {
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.DrawImage(img, new Rectangle(0, 0, width, height));
            }
            return bmp;
        }

        /// <summary>
        /// 图片压缩为 JPEG 字节数组
        /// </summary>
        /// <param name="quality">JPEG 质量 0-100</param>
        public static byte[] GetImageCompressByte(Bitmap bmp, int quality)
        {
            ImageCodecInfo jpeg = null;
            foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
            {
                if (codec.FormatID == ImageFormat.Jpeg.Guid)
                {
                    jpeg = codec;
                }
            }
            using (EncoderParameters ps = new EncoderParameters(1))
            using (MemoryStream ms = new MemoryStream())
            {
                ps.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
                bmp.Save(ms, jpeg, ps);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// GetImageCompressByte 的结果还原为图片
        /// </summary>
        public static Image GetImageDeCompress(byte[] bytes)
        {
            return Image.FromStream(new MemoryStream(bytes));
        }
    }
}
