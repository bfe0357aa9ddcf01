/*
 * Checks for a newer release on a background thread and, if the user agrees, downloads and
 * launches its installer. RunThread saves the remote manifest to the temp folder and compares its
 * AvailableVersion with the version given to the constructor. It then asks with a Yes/No message
 * box, reads ApplicationUrl from the same manifest and starts a Downloader whose callback runs the
 * downloaded file. Failures before the download starts are logged and end the check silently, and
 * Downloader logs its own failures.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;

namespace Utilities
{
    /// <summary>
    /// Called with the full local path of the downloaded file.
    /// </summary>
    public delegate void DownloadCompleteEventHandler(String appPath);

    class Updater
    {
        Downloader m_downloader;
        Thread m_updateThread;

        String m_appName;
        String m_version;

        UpdateUtilities m_util = new UpdateUtilities();

        public Updater(String appName, String version)
        {
            m_appName = appName;
            m_version = version;
        }

        public void loadManifest(String url, String localPath)
        {
            Stream response = m_util.loadFromWeb(url);
            CommonOperations.DoSaveContent(response, localPath);
        }

        public Boolean isNewVersionExist(String localManifest, String appName)
        {
            String strVersion = m_util.parseLocalManifest(localManifest, appName, "AvailableVersion");

            Version version = new Version(strVersion);
            return (version > new Version(m_version));
        }

        public void downloadNewVersion(String url, String localPath, DownloadCompleteEventHandler completedCb)
        {
            m_downloader = new Downloader(url, localPath, completedCb);
            m_downloader.Start();
        }

        /// <summary>
        /// Runs on the Downloader's thread. Process.Start with a file path opens it with the
        /// shell's default action for that file type.
        /// </summary>
        private void runInstall(String appPath)
        {
            Process.Start(appPath);
        }

        #region updateThread
        private void RunThread()
        {
            try
            {
                // load the manifest from the site
                String manifestUrl = "http://updates.example/downloads/UpdateManifest.xml";
                // The temp file is named after the URL's last segment, and an existing file with
                // that name is overwritten because DoSaveContent uses FileMode.Create.
                String localPath = System.IO.Path.GetTempPath() + System.IO.Path.GetFileName(manifestUrl);
                loadManifest(manifestUrl, localPath);

                // new version distributive exist
                if (isNewVersionExist(localPath, m_appName))
                {
                    // Blocks the update thread until the user answers; nothing is downloaded if
                    // the answer is No.
                    DialogResult result = MessageBox.Show("The new version of Office in Cloud available. Do you want to install it?", "Office in Cloud", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        // load the distributive and install it
                        String appUrl = m_util.parseLocalManifest(localPath, m_appName, "ApplicationUrl");
                        String localAppPath = System.IO.Path.GetTempPath() + System.IO.Path.GetFileName(appUrl);

                        DownloadCompleteEventHandler cb = new DownloadCompleteEventHandler(runInstall);
                        // Returns at once, and the download and install continue on the
                        // Downloader's thread after this thread ends.
                        downloadNewVersion(appUrl, localAppPath, cb);
                    }
                }
            }
            catch (Exception exp)
            {
                TraceWrapper.LogException("checkForUpdates error: " + exp.Message, exp);
            }
        }

        public void Start()
        {
            m_updateThread = new Thread(RunThread);
            m_updateThread.Name = "Updater Thread";

            if (!m_updateThread.IsAlive)
            {
                m_updateThread.Start();
            }
        }
        #endregion
    }
}
