/*
 * Checks the action-pane layout. layoutControls is expected to give each tab an image from one
 * ImageList, share that list with the search results, and make the form fill its parent.
 * CustomActionPane is expected to size its pane to a native host window and follow that window's
 * resizes. After the pane is disposed, its old handle must no longer follow. Sizes are read with
 * GetClientRect through Win32Declaration, so the checks see the native window rather than the
 * managed Size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using UILibrary;
using Utilities;
using Xunit;

public class PaneTests
{
    [Fact]
    public void TheTabsAndTheSearchListShareOneImageListAndTheFormFillsItsParent()
    {
        using (Form parent = new Form())
        {
            MyGDocsForm form = new MyGDocsForm();
            parent.Controls.Add(form);
            ActionPaneBuilder.layoutControls(form);

            // Each name's position is its expected ImageIndex; the null keeps index 1, whose tab
            // is not checked, for nine images in all.
            string[] tabs = { "SignIn", null, "ShareTab", "Explorer", "UpdateTab", "SupportTab", "tabWeb", "tabProxy", "tabSalsaDev" };
            for (int index = 0; index < tabs.Length; index++)
            {
                if (tabs[index] != null)
                {
                    Assert.Equal(index, form.MyGDocsTabControl.TabPages[tabs[index]].ImageIndex);
                }
            }
            Assert.Equal(9, form.MyGDocsTabControl.ImageList.Images.Count);
            Assert.Same(form.MyGDocsTabControl.ImageList, form.listSearchResults.SmallImageList);
            Assert.Same(form.MyGDocsTabControl.ImageList, form.listSearchResults.LargeImageList);
            Assert.Equal(parent.ClientRectangle, form.Bounds);
        }
    }

    private static Size clientSize(IntPtr window)
    {
        Win32Declaration.RECT rc = new Win32Declaration.RECT();
        Win32Declaration.GetClientRect(window, ref rc);
        // GetClientRect reports client coordinates, so Left and Top are zero and Right minus Left
        // is the width.
        return new Size(rc.Right - rc.Left, rc.Bottom - rc.Top);
    }

    [Fact]
    public void TheDockedPaneIsFittedRefittedOnAMoveAndReleasedAtTeardown()
    {
        using (Form host = new Form())
        {
            Panel pane = new Panel();
            host.Controls.Add(pane);
            host.Show();
            // The panel is set to 300 x 500 before the pane is built, so the pane must start at
            // that size.
            Win32Declaration.MoveWindow(pane.Handle, 0, 0, 300, 500, true);

            CustomActionPane customPane = new CustomActionPane(host.Handle, pane.Handle);
            customPane.buildActionPane();
            IntPtr actionPane = customPane.m_actionPane.Handle;
            Assert.Equal(new Size(300, 500), customPane.m_actionPane.Size);
            Assert.Equal(new Size(300, 500), clientSize(actionPane));

            // Resizing only the host panel must carry through to the pane's native window.
            Win32Declaration.MoveWindow(pane.Handle, 0, 0, 350, 600, true);
            Assert.Equal(new Size(350, 600), clientSize(actionPane));

            // After disposal the recorded handle is expected to keep 350 x 600, so the move to 200
            // x 200 must no longer reach it.
            customPane.m_actionPane.Dispose();
            Win32Declaration.MoveWindow(pane.Handle, 0, 0, 200, 200, true);
            Assert.Equal(new Size(350, 600), clientSize(actionPane));
        }
    }
}
