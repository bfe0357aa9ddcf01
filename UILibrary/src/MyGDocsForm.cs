using System.Windows.Forms;

namespace UILibrary
{
    /// <summary>
    /// The Google Docs pane's views; ActionPaneBuilder gives them their images and layout.
    /// </summary>
    public partial class MyGDocsForm : UserControl
    {
        public MyGDocsForm()
        {
            InitializeComponent();
        }
    }
}
