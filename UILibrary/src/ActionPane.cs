using System.Windows.Forms;
using Utilities;

namespace UILibrary
{
    /// <summary>
    /// The pane that CustomActionPane docks into the host: a laid-out MyGDocsForm. Calls the
    /// release callback once, when it is disposed.
    /// </summary>
    public class ActionPane : UserControl
    {
        private OperationDelegate m_release;
        private MyGDocsForm m_myGDocsForm;

        public ActionPane(OperationDelegate release)
        {
            m_release = release;
            m_myGDocsForm = new MyGDocsForm();
            ActionPaneBuilder.layoutControls(m_myGDocsForm);
            Controls.Add(m_myGDocsForm);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_release != null)
            {
                m_release();
                m_release = null;
            }
            base.Dispose(disposing);
        }
    }
}
