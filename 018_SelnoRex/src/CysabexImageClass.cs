/*
 * Static GDI+ helpers that each build a new image or byte array from an input image: corner or
 * centred overlays, grayscale, partial transparency, icon conversion, JPEG compression and
 * full-size copies. Nearly every method catches all exceptions and returns null, or returns the
 * caller's image in SetButtonImage, instead of throwing. The two byte conversions and BitmapToIcon
 * are passed through to CysabexStudioClass.Drawing.ImageConvert. Returned bitmaps are new objects
 * that the caller owns.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing.Drawing2D;

namespace SelnoRex
{
    public class CysabexImageClass
    {
        //获取带外框头像
        public static System.Drawing.Image ImageAddImage(System.Drawing.Image img, System.Drawing.Image addimg)
        {
            try
            {
                // Either input being null yields null; otherwise addimg is drawn at its natural
                // size in the bottom-right corner of img.
                if (img == null || addimg == null) return null;
                return ImageAddImage(img, addimg, addimg.Width, addimg.Height);
            }
            catch { }
            return null;
        }


        public static System.Drawing.Image ImageGetThumbnailImage(System.Drawing.Image img)
        {
            try
            {
                // Asking for a thumbnail at the image's own size gives a full-size copy that does
                // not depend on the source; the callback and its data pointer are not used.
                return img.GetThumbnailImage(img.Width, img.Height, null, new IntPtr());
            }
            catch { }
            return null;
        }

        //图片嵌入
        public static Image ImageAddImage(Image img, Image addimg, int width, int height)
        {
            try
            {
                // The base image is stretched onto a new bitmap of its own size, then addimg is
                // drawn at (W - width, H - height). For a 100x100 base and a 20x20 overlay that is
                // (80, 80). An overlay larger than the base gets a negative offset and is clipped.
                Bitmap bmp = new Bitmap(img.Width, img.Height);
                Graphics g = Graphics.FromImage(bmp);
                g.DrawImage(img, 0, 0, bmp.Width, bmp.Height);
                g.DrawImage(addimg, bmp.Width - width, bmp.Height - height, width, height);
                g.Dispose();
                return bmp;
            }
            catch
            {
                return null;
            }
        }

        public static System.Drawing.Image ColorToWB(System.Drawing.Image img)
        {
            try
            {
                // GDI+ multiplies the row vector [R G B A 1] by this matrix, so every output
                // channel becomes 0.3R + 0.59G + 0.11B and alpha is unchanged. For example, pure
                // red (255, 0, 0) becomes about (76, 76, 76).
                float[][] matrixItems ={
               new float[] {0.3f, 0.3f, 0.3f, 0, 0},
               new float[] {0.59f, 0.59f, 0.59f, 0, 0},
               new float[] {0.11f,0.11f, 0.11f, 0, 0},
               new float[] {0, 0, 0, 1, 0},
               new float[] {0, 0, 0, 0, 1}};
                ColorMatrix colorMatrix = new ColorMatrix(matrixItems);
                ImageAttributes imgAttr = new ImageAttributes();
                imgAttr.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                Bitmap bmp = new Bitmap(img.Width, img.Height);
                Graphics g = Graphics.FromImage(bmp);
                g.DrawImage(img, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, (float)bmp.Width, (float)bmp.Height, GraphicsUnit.Pixel, imgAttr);
                g.Dispose();
                imgAttr.Dispose();
                return bmp;
            }
            catch
            {
                return null;
            }
        }

        //IMAGE转Byte
        public static byte[] ImageToByte(System.Drawing.Image img)
        {
            // Unlike the other helpers this has no try block, so exceptions from the library call
            // reach the caller.
            return CysabexStudioClass.Drawing.ImageConvert.ImageToByte(img);
        }

        //Byte转Image
        public static System.Drawing.Image ByteToImage(Byte[] bytes)
        {
            return CysabexStudioClass.Drawing.ImageConvert.ByteToImage(bytes);
        }

        //转Icon类型
        public static System.Drawing.Icon ImageToIcon(System.Drawing.Image img)
        {
            try
            {
                Icon convertedIcon = null;
                // Only Bitmap instances are converted; any other Image subclass, such as a
                // metafile, returns null.
                System.Drawing.Bitmap bmp = img as Bitmap;
                if (bmp != null)
                {
                    convertedIcon = CysabexStudioClass.Drawing.ImageConvert.BitmapToIcon(bmp);
                }
                return convertedIcon;
            }
            catch 
            {
                return null;
            }
        }

        public static System.Drawing.Icon ImageToIcon(System.Drawing.Image img,int width,int height)
        {
            try
            {
                Icon convertedIcon = null;
                // The image is first scaled to width x height, and that temporary bitmap is
                // disposed in the finally block whether or not the conversion succeeds.
                System.Drawing.Bitmap bmp = img.GetThumbnailImage(width, height, null, new IntPtr()) as Bitmap;
                if (bmp != null)
                {
                    try
                    {
                        convertedIcon = ImageToIcon(bmp);
                    }
                    finally
                    {
                        bmp.Dispose();
                    }
                }
                return convertedIcon;
            }
            catch
            {
                return null;
            }
        }

        //返回透明时旧图片
        public static System.Drawing.Image ImageToTM(System.Drawing.Image img)
        {
            try
            {
                Bitmap bmp = new Bitmap(img.Width, img.Height);
                Graphics g = Graphics.FromImage(bmp);
                // This is an identity matrix except that alpha is scaled by 0.7, so a fully opaque
                // pixel (alpha 255) is drawn with alpha of about 178, roughly 70% opacity.
                ColorMatrix colorMatrix = new ColorMatrix(new float[][] {
    new float[] {1, 0, 0, 0, 0},
    new float[] {0, 1, 0, 0, 0},
    new float[] {0, 0, 1, 0, 0},
    new float[] { 0,0,0,0.7f,0},
    new float[] {0, 0, 0, 0, 1}});
                ImageAttributes imgAttr = new ImageAttributes();
                imgAttr.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default,
                 ColorAdjustType.Bitmap);
                g.DrawImage(img, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, bmp.Width, bmp.Height,
                   GraphicsUnit.Pixel, imgAttr);
                g.Dispose();
                imgAttr.Dispose();
                return bmp;
            }
            catch
            {
                return null;
            }
        }

        //头像居中嵌入
        public static System.Drawing.Image ImageAddImage_Center(System.Drawing.Image img, System.Drawing.Image addimg)
        {
            try
            {
                // The copy keeps the base at its original size, and the overlay is centred. A
                // 40x40 overlay on a 100x100 base lands at (30, 30).
                System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(img);
                Graphics g = Graphics.FromImage(bmp);
                g.DrawImage(addimg, (bmp.Width - addimg.Width) / 2, (bmp.Height - addimg.Height) / 2, addimg.Width, addimg.Height);
                g.Dispose();
                return bmp;
            }
            catch
            {
                return null;
            }
        }

        public static byte[] ImageCompress(string imgPath)
        {
            byte[] datas = null;
            try
            {
                // The loaded image is disposed once it has been encoded; a missing or unreadable
                // file leaves datas null.
                using (System.Drawing.Image img = System.Drawing.Image.FromFile(imgPath))
                {
                    datas = ImageCompress(img);
                }
            }
            catch { }
            return datas;
        }

        public static byte[] ImageCompress(System.Drawing.Image img)
        {
            byte[] datas = null;
            try
            {
                System.Drawing.Imaging.ImageCodecInfo codecInfo=null;
                // If no JPEG encoder is installed, codecInfo stays null, Save throws, and the
                // method returns null.
                foreach (System.Drawing.Imaging.ImageCodecInfo ici in System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders())
                {
                    if (ici.MimeType == "image/jpeg")
                    {
                        codecInfo =ici;
                        break;
                    }
                }
                System.Drawing.Imaging.EncoderParameters ep = new System.Drawing.Imaging.EncoderParameters(1);
                ep.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality,(long)50);  //0是最差, 100最高

                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                img.Save(ms,codecInfo, ep);
                datas = new byte[(int)ms.Length];
                // Save leaves the stream position at the end, so it is rewound before the bytes
                // are copied out.
                ms.Position=0;
                ms.Read(datas,0,datas.Length);
                ms.Dispose();
            }
            catch {}
            return datas;
        }

        public static Image SetButtonImage(Image img,string path)
        {
            try
            {
                // A missing file returns the caller's image unchanged, as a fallback.
                if (!File.Exists(path))
                {
                    return img;
                }
                Image value_img = Image.FromFile(path);
                // Copying through GetThumbnailImage lets the file-backed image be disposed right
                // away, which releases the lock Image.FromFile holds on the file.
                Image new_img=value_img.GetThumbnailImage(value_img.Width,value_img.Height,null,new IntPtr());
                value_img.Dispose();
                return new_img;
            }
            catch { }
            return img;
        }
    }
}
