/*
 * Acts as an Office host for CustomActionPane. It shows a form holding a panel, sizes the panel to
 * 300 by 500 and builds the action pane into it. It then resizes the panel to 350 by 600, as a
 * host would, and releases the pane. After each step it prints the client sizes of the panel and
 * of the ActionPane, so their sizes can be compared step by step.
 */
using System;
using System.Windows.Forms;
using UILibrary;
using Utilities;

namespace ActionPaneExample
{
    /// <summary>
    /// Does an Office host's part for CustomActionPane: a host window with a pane window, the
    /// ActionPane docked into the pane, a resize of the pane, and the release.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Form host = new Form();
            Panel pane = new Panel();
            host.Controls.Add(pane);
            host.Show();

            Win32Declaration.MoveWindow(pane.Handle, 0, 0, 300, 500, true);
            CustomActionPane customPane = new CustomActionPane(host.Handle, pane.Handle);
            print("pane sized", pane, customPane);

            customPane.buildActionPane();
            print("pane built", pane, customPane);

            // This repeats the host's own resize so the printout shows the ActionPane's size after
            // the panel grows from 300 by 500 to 350 by 600.
            Win32Declaration.MoveWindow(pane.Handle, 0, 0, 350, 600, true);
            print("host resized the pane", pane, customPane);

            customPane.release();
            print("released", pane, customPane);
        }

        static void print(String step, Panel pane, CustomActionPane customPane)
        {
            Win32Declaration.RECT paneRect = new Win32Declaration.RECT();
            Win32Declaration.RECT actionPaneRect = new Win32Declaration.RECT();
            // With a client rectangle, Right and Bottom are the width and height.
            Win32Declaration.GetClientRect(pane.Handle, ref paneRect);
            Win32Declaration.GetClientRect(customPane.m_actionPane.Handle, ref actionPaneRect);
            Console.WriteLine("{0}: pane {1}x{2}, ActionPane {3}x{4}", step,
                paneRect.Right, paneRect.Bottom, actionPaneRect.Right, actionPaneRect.Bottom);
        }
    }
}
