/*
 * Prints the ratio of the desktop's physical horizontal pixels to those reported to this process,
 * or 1 on failure.
 */
using System;
using System.Runtime.InteropServices;
namespace GetScreenScale
{
    class Program
    {
        public const int HORZRES = (8);
        public const int VERTRES = (10);
        public const int DESKTOPVERTRES = (117);
        public const int DESKTOPHORZRES = (118);
        
        [DllImport("user32")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32")]
        static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32")]
        static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        static void Main(string[] args)
        {
            try
            {
                // A zero handle requests the whole screen's device context.
                var hdc = GetDC(IntPtr.Zero);
                try
                {
                    // The float cast avoids integer division, so 1920 over 1536 prints 1.25.
                    Console.Write((float)GetDeviceCaps(hdc, DESKTOPHORZRES) / GetDeviceCaps(hdc, HORZRES));
                }
                finally
                {
                    ReleaseDC(IntPtr.Zero, hdc);
                }
            }
            catch
            {
                Console.Write(1);
            }
            
        }
    }
}
