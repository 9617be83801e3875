using System;
using System.Runtime.InteropServices;

namespace BririTo
{
    /// <summary>
    /// user32 paint calls that CysabexTreeViewList uses to take over WM_PAINT of the native tree.
    /// </summary>
    public static class TreeViewWin32
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct PAINTSTRUCT
        {
            public IntPtr hdc;
            public int fErase;
            public RECT rcPaint;
            public int fRestore;
            public int fIncUpdate;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] rgbReserved;
        }

        [DllImport("user32.dll", EntryPoint = "GetUpdateRect")]
        private static extern int GetUpdateRectNative(IntPtr hWnd, ref RECT rect, bool bErase);

        /// <summary>
        /// Non-zero when the window has a region to paint. Only Windows has user32 and a native
        /// tree; elsewhere (Mono on X11) the TreeView paints itself in managed code, so there is
        /// no native region to take over and 0 hands WM_PAINT to the base control.
        /// </summary>
        public static int GetUpdateRect(IntPtr hWnd, ref RECT rect, bool bErase)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return 0;
            }
            return GetUpdateRectNative(hWnd, ref rect, bErase);
        }

        [DllImport("user32.dll")]
        public static extern IntPtr BeginPaint(IntPtr hWnd, ref PAINTSTRUCT lpPaint);

        [DllImport("user32.dll")]
        public static extern bool EndPaint(IntPtr hWnd, ref PAINTSTRUCT lpPaint);
    }
}
