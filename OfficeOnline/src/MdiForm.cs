/*
 * The main MDI container window. On load it stops at once unless the licence flag passed in is
 * true, showing a message and closing. Otherwise it checks for updates against the running
 * assembly's version and then opens the sheet address from the command line, if any. Each sheet
 * opens in its own child window that holds a WebBrowser filling it. Closing the window shuts the
 * trace listener down.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using OfficeOnline.Properties;
using UILibrary;
using Utilities;

namespace OfficeOnline
{
    /// <summary>
    /// The main window. An unregistered start is refused; otherwise it checks for updates and
    /// opens the sheet given on the command line in a child window.
    /// </summary>
    public partial class MdiForm : Form
    {
        private String m_googleSheetToBeOpened;
        private TraceWrapper m_traceWrapper;
        private bool m_licenseKeyValid;
        private Assembly m_assembly;

        public MdiForm(String googleSheetToBeOpened, DbOperations dbOperations, TraceWrapper traceWrapper, bool licenseKeyValid, Assembly assembly)
        {
            InitializeComponent();
            Text = Resources.ApplicationName;
            Icon = Resources.GarviLin;

            m_googleSheetToBeOpened = googleSheetToBeOpened;
            m_traceWrapper = traceWrapper;
            m_licenseKeyValid = licenseKeyValid;
            m_assembly = assembly;
        }

        private void MdiForm_Load(object sender, EventArgs e)
        {
            if (!m_licenseKeyValid)
            {
                MessageBox.Show(Resources.ApplicationName + " must be registered first.", Resources.ApplicationName);
                Close();
                return;
            }

            new Update().checkForUpdates(Resources.AppUpdateName, m_assembly.GetName().Version.ToString());

            // An empty string means nothing to open, but the value must not be null, since Length
            // is read without a check.
            if (m_googleSheetToBeOpened.Length > 0)
            {
                openSheet(m_googleSheetToBeOpened);
            }
        }

        private void openSheet(String googleSheet)
        {
            Uri sheetUri;
            // Only absolute addresses pass; a bare name such as abc fails, shows the error and
            // opens no window.
            if (!Uri.TryCreate(googleSheet, UriKind.Absolute, out sheetUri))
            {
                MessageBox.Show(Resources.ErrorPrefix + googleSheet + " is not an address.", Resources.ApplicationName);
                return;
            }

            Form sheetForm = new Form();
            // MdiParent is set before Show so the child opens inside this container rather than as
            // a top-level window.
            sheetForm.MdiParent = this;
            sheetForm.Text = googleSheet;
            WebBrowser browser = new WebBrowser();
            browser.Dock = DockStyle.Fill;
            sheetForm.Controls.Add(browser);
            sheetForm.Show();
            // The address is handed to the browser only after it is docked and its window shown.
            new ThreadSafeUIOperations().SetUrl(browser, googleSheet);
        }

        private void MdiForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_traceWrapper.shutdownTraceListener();
        }
    }
}
