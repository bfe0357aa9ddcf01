/*
 * Downloads a URL to a local file on its own named thread, then raises onDownloadComplete with the
 * local path once the file is saved. Failures while fetching or saving are logged, and the event
 * is not raised.
 */
using System;
using System.IO;
using System.Threading;

namespace Utilities
{
    class Downloader
    {
        public event DownloadCompleteEventHandler onDownloadComplete;

        Thread m_downloadThread;
        String m_url;
        String m_localPath;

        public Downloader(String _url, String localPath, DownloadCompleteEventHandler completedCb)
        {
            m_url = _url;
            m_localPath = localPath;
            // The callback given to the constructor becomes the first subscriber.
            onDownloadComplete += completedCb;
        }

        #region downloadThread
        private void RunThread()
        {
            try
            {
                UpdateUtilities util = new UpdateUtilities();
                Stream response = util.loadFromWeb(m_url);
                CommonOperations.DoSaveContent(response, m_localPath);
                // Raised on the download thread after DoSaveContent has closed the file, so the
                // handler can open it.
                onDownloadComplete(m_localPath);
            }
            catch (Exception exp)
            {
                TraceWrapper.LogException("downloadNewVersion error: " + exp.Message, exp);
            }
        }

        public void Start()
        {
            // Each Start call creates a new thread, and the field keeps only the latest one.
            m_downloadThread = new Thread(RunThread);
            m_downloadThread.Name = "Downloader Thread";

            if (!m_downloadThread.IsAlive)
            {
                m_downloadThread.Start();
            }
        }
        #endregion
    }
}
