// Stand-in for the desktop: screen grab and mouse/keyboard input injection, used by the client's remote
// assistance sender (018 RemoteDesktopSenderClass). There is no screen to grab or input to inject here:
// Grab() draws a generated 640x480 desktop (a bar that moves with each grab), MouseEvent and KeyEvent
// note the injected input in Injected instead of moving a real pointer or pressing a real key.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Stubs
{
    internal static class ScreenDevice
    {
        private static int _Frame;

        /// <summary>Input injected so far, e.g. "MouseLeftDown 10,20" or "KeyDown A".</summary>
        internal static readonly List<string> Injected = new List<string>();

        internal static Bitmap Grab()
        {
            Bitmap bmp = new Bitmap(640, 480);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.SteelBlue);
                g.FillRectangle(Brushes.White, (_Frame++ * 16) % 640, 100, 16, 64);
            }
            return bmp;
        }

        internal static void MouseEvent(object type, Point location)
        {
            lock (Injected)
            {
                Injected.Add(type + " " + location.X + "," + location.Y);
            }
        }

        internal static void KeyEvent(Keys key, bool down)
        {
            lock (Injected)
            {
                Injected.Add((down ? "KeyDown " : "KeyUp ") + key);
            }
        }
    }
}
