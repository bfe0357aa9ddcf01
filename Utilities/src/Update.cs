/*
 * Starts a background update check for the given application name and version by creating and
 * starting an Updater.
 */
using System;

namespace Utilities
{
    public class Update
    {
        Updater m_updater;

        public void checkForUpdates(String appName, String version)
        {
            m_updater = new Updater(appName, version);
            m_updater.Start();
        }
    }
}
