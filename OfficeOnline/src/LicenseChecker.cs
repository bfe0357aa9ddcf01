/*
 * Keeps a per-user registry flag to decide whether registration is done. A missing key is created
 * with FirstRun set to 1. A FirstRun of 1 shows the Registration dialog, and only an OK result
 * sets it to 0, so later starts skip the dialog. Any exception is logged and shown in a message
 * box, and the result stays false.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;
using UILibrary;
using Utilities;
using Microsoft.Win32;
using System.Reflection;


namespace OfficeOnline
{
    class LicenseChecker
    {

        /// <summary>
        /// Returns true once registration is done, either earlier or in this call. Returns false
        /// when the dialog is cancelled or any step throws.
        /// </summary>
        public bool isLicenseValid(DbOperations dbOperations) 
        {

            bool ret = false;

            try
            {
                RegistryKey baseRegistryKey = Registry.CurrentUser;
                // The key is opened writable because the flag may be reset to 0 below; null means
                // this user has no key yet.
                RegistryKey sk1 = baseRegistryKey.OpenSubKey("Software\\GarviLin\\OfficeOnline", true);

                if (sk1 == null)
                {
                    sk1 = baseRegistryKey.CreateSubKey("Software\\GarviLin\\OfficeOnline", RegistryKeyPermissionCheck.ReadWriteSubTree);
                    sk1.SetValue("FirstRun", 1);

                }

                // If the key exists without a FirstRun value, GetValue returns null, so ToString
                // throws and the catch path returns false.
                if (sk1.GetValue("FirstRun").ToString().Equals("1"))
                {
                    // do normal registration
                    Registration registration = new Registration(dbOperations, Assembly.GetEntryAssembly());
                    if (DialogResult.OK == registration.ShowDialog())
                    {
                        // set new values in registry
                        sk1.SetValue("FirstRun", 0);
                        ret = true;
                    }
                }
                else
                {
                    ret = true;
                }
            }
            catch (Exception ex)
            {
                Utilities.TraceWrapper.LogException("ThisAddIn_Startup error: " + ex.Message, ex);


                MessageBox.Show("Office In Cloud for Google Docs (Excel 2007) was not properly installed. \n Please contact GarviLin support.", "Office In Cloud Error Message");
            }

            return ret;
        }
    }
}
