/*
 * Builds one 20×20, 32-bit image list from embedded resources and shares it between the form's tab
 * control and its search-results list, then makes the form fill its parent. Tab images are picked
 * by position, so each ImageIndex below depends on the order of the Add calls.
 */
using System.Windows.Forms;

namespace UILibrary
{
    public class ActionPaneBuilder
    {
        public static void layoutControls(MyGDocsForm myGDocsForm)
        {
            ImageList tabImageList = new ImageList();
            tabImageList.ColorDepth = ColorDepth.Depth32Bit;
            tabImageList.TransparentColor = System.Drawing.Color.Transparent;
            tabImageList.ImageSize = new System.Drawing.Size(20, 20);
            // Add order fixes the indexes: UpriseApps is 0, MessageQueuing 1, users 2, and so on
            // up to icon_center at 8. Inserting an image shifts every index set below.
            tabImageList.Images.Add(Properties.Resources.UpriseApps);
            tabImageList.Images.Add(Properties.Resources.MessageQueuing);
            tabImageList.Images.Add(Properties.Resources.users);
            tabImageList.Images.Add(Properties.Resources.Folder);
            tabImageList.Images.Add(Properties.Resources.update_small);
            tabImageList.Images.Add(Properties.Resources.support_small);
            tabImageList.Images.Add(Properties.Resources.linkedin_small);
            tabImageList.Images.Add(Properties.Resources.Settings);
            tabImageList.Images.Add(Properties.Resources.icon_center);
            myGDocsForm.MyGDocsTabControl.ImageList = tabImageList;
            // Tab pages are looked up by Name. A key with no matching page makes the indexer
            // return null, and the assignment then throws.
            myGDocsForm.MyGDocsTabControl.TabPages["SignIn"].ImageIndex = 0;
            myGDocsForm.MyGDocsTabControl.TabPages["ShareTab"].ImageIndex = 2;
            myGDocsForm.MyGDocsTabControl.TabPages["Explorer"].ImageIndex = 3;
            myGDocsForm.MyGDocsTabControl.TabPages["UpdateTab"].ImageIndex = 4;
            myGDocsForm.MyGDocsTabControl.TabPages["SupportTab"].ImageIndex = 5;
            myGDocsForm.MyGDocsTabControl.TabPages["tabWeb"].ImageIndex = 6;
            myGDocsForm.MyGDocsTabControl.TabPages["tabProxy"].ImageIndex = 7;
            myGDocsForm.MyGDocsTabControl.TabPages["tabSalsaDev"].ImageIndex = 8;

            // The list view uses the same 20×20 images for both views, so its large icons are no
            // bigger than its small ones.
            myGDocsForm.listSearchResults.SmallImageList = tabImageList;
            myGDocsForm.listSearchResults.LargeImageList = tabImageList;

            myGDocsForm.Dock = System.Windows.Forms.DockStyle.Fill;
            
        }
    }
}
