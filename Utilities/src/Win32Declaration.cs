/*
 * Declares the user32 calls used to size, reparent, raise and post messages to windows and to swap
 * a window procedure. The SetWindowLong overload that takes a delegate installs a managed
 * callback. The one that takes an IntPtr sets a raw pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace Utilities
{
    /// <summary>
    /// The user32 calls that dock a pane inside a host's window. Returns that carry a window
    /// procedure are pointer-sized.
    /// </summary>
    public class Win32Declaration
    {
        /// <summary>
        /// The delegate must stay referenced for as long as it is installed, since collecting it
        /// would leave native code calling freed memory.
        /// </summary>
        public delegate int WndProcDelegate(IntPtr hWnd, uint msg, int wParam, int lParam);

        /// <summary>
        /// Sequential layout matches the native rectangle of four 32-bit integers in this order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// The client rectangle always starts at 0,0.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool GetClientRect(IntPtr hWnd, ref RECT lpRect);

        [DllImport("user32.dll")]
        public static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

        [DllImport("user32.dll")]
        public static extern bool BringWindowToTop(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern int CallWindowProc(IntPtr lpPrevWndFunc, IntPtr hWnd, uint Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, WndProcDelegate dwNewLong);

        [DllImport("user32.dll")]
        public static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong);
    }
}
