// Stand-in for CopyScreenTools.exe, the screen-region capture tool the client starts for a screen shot
// (018 CopyScreen). There is no screen or user to pick a region here: it writes a generated 320x200
// picture (a frame and the time) as JPEG to the path given as its first argument and exits.
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace CopyScreenTools
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                return 1;
            }
            using (Bitmap bmp = new Bitmap(320, 200))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.DrawRectangle(Pens.Red, 10, 10, 300, 180);
                    g.DrawString(DateTime.Now.ToString("HH:mm:ss"), SystemFonts.DefaultFont, Brushes.Black, 20, 20);
                }
                bmp.Save(args[0], ImageFormat.Jpeg);
            }
            return 0;
        }
    }
}
