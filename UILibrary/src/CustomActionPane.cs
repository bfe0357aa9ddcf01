/*
 * Hosts a WinForms ActionPane inside a native window given by handle. It reparents the pane into
 * that window, sizes it to the window's client area, and subclasses the window's procedure so that
 * later child-creation and move events keep the pane attached and fitted. buildActionPane sets
 * this up and release puts the previous procedure back. buildActionPane must run first, since
 * release writes back m_oldWndProc.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Utilities;

namespace UILibrary
{
    public class CustomActionPane
    {
        /// <summary>
        /// These are private messages in the application range above WM_APP. They are posted back
        /// to the pane window, so reparenting and fitting run after the triggering message has
        /// finished.
        /// </summary>
        private const uint WM_REPARENT_PANE = 0x8001;
        private const uint WM_FIT_PANE = 0x8002;
        private const uint WM_PARENTNOTIFY = 0x0210;
        private const uint WM_WINDOWPOSCHANGED = 0x0047;
        private const int GWL_WNDPROC = -4;

        IntPtr m_hAppWnd = IntPtr.Zero;
        IntPtr m_hPaneWnd = IntPtr.Zero;
        IntPtr m_oldWndProc = IntPtr.Zero;
        public ActionPane m_actionPane;
        private int m_paneWidth;
        /// <summary>
        /// The delegate is held in a field so it stays reachable. Native code holds only a function
        /// pointer, and a collected delegate would crash on the next message.
        /// </summary>
        Win32Declaration.WndProcDelegate m_newProc;
        private float dpi;


        public CustomActionPane(IntPtr hAppWnd, IntPtr hPaneWnd)
        {
            m_hAppWnd = hAppWnd;
            m_hPaneWnd = hPaneWnd;
            m_actionPane = new ActionPane(release);
        }


        private void fitWindow(IntPtr hParentWnd, IntPtr hWnd)
        {
            Win32Declaration.RECT rc = new Win32Declaration.RECT();
            Win32Declaration.GetClientRect(hParentWnd, ref rc);
            Win32Declaration.MoveWindow(hWnd, rc.Left, rc.Top, rc.Right - rc.Left, rc.Bottom - rc.Top, true);
            Win32Declaration.BringWindowToTop(hWnd);
        }


        /// <summary>
        /// Every message, handled or not, is then passed to the saved procedure, so the window
        /// keeps its own behaviour.
        /// </summary>
        private int MineWndProc(IntPtr hWnd, uint msg, int wParam, int lParam)
        {
            switch (msg)
            {
                case WM_REPARENT_PANE:
                    {
                        Win32Declaration.SetParent(m_actionPane.Handle, m_hPaneWnd);
                        fitWindow(m_hPaneWnd, m_actionPane.Handle);
                        break;
                    }
                case WM_PARENTNOTIFY:
                    {
                        // A wParam of 1 is WM_CREATE, meaning a child was created in the pane
                        // window. The pane is then reparented again on a later pass.
                        if (wParam == 1)
                        {
                            Win32Declaration.PostMessage(m_hPaneWnd, WM_REPARENT_PANE, IntPtr.Zero, IntPtr.Zero);
                        }
                        break;
                    }
                case WM_FIT_PANE:
                    {
                        fitWindow(hWnd, m_actionPane.Handle);
                        break;
                    }
                case WM_WINDOWPOSCHANGED:
                    {
                        Win32Declaration.PostMessage(m_hPaneWnd, WM_FIT_PANE, IntPtr.Zero, IntPtr.Zero);
                        break;
                   }
            }

            return Win32Declaration.CallWindowProc(m_oldWndProc, hWnd, msg, wParam, lParam);
        }


        private void subclassActionPane()
        {
            Win32Declaration.SetParent(m_actionPane.Handle, m_hPaneWnd);

            m_newProc = new Win32Declaration.WndProcDelegate(MineWndProc);
            // SetWindowLong returns the previous procedure. MineWndProc forwards to it, and
            // release restores it.
            m_oldWndProc = Win32Declaration.SetWindowLong(m_hPaneWnd, GWL_WNDPROC, m_newProc);
        }


        public void buildActionPane()
        {
            subclassActionPane();

            Win32Declaration.RECT rc = new Win32Declaration.RECT();
            Win32Declaration.GetClientRect(m_hPaneWnd, ref rc);

            MatchWordSize(rc.Left, rc.Top, rc.Right - rc.Left, rc.Bottom - rc.Top);
            Graphics g = m_actionPane.CreateGraphics();
            dpi = g.DpiX;
            g.Dispose();
            m_actionPane.Show();

            fitWindow(m_hPaneWnd, m_actionPane.Handle);
        }


        public void release()
        {
            Win32Declaration.SetWindowLong(m_hPaneWnd, GWL_WNDPROC, m_oldWndProc);
        }


        private void MatchWordSize(double top, double left, double width, double height)
        {
            m_actionPane.Top = (int)top;
            m_actionPane.Left = (int)left;
            m_actionPane.Height = (int)height ;
            m_actionPane.Width = (int)width;
        }
    }
}
