/*
 * Starts the desktop app. Paths and tracing are set up first so that later steps can log. One
 * DbOperations object is then shared by the registration check and the main MDI form, which also
 * gets the trace wrapper and the check's result.
 */
using System;
using System.Windows.Forms;
using UILibrary;
using System.Reflection;
using Utilities;

namespace OfficeOnline
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            CommonOperations.initPaths("\\GarviLin\\OfficeOnline\\OfficeOnline.txt", "\\GarviLin\\OfficeOnline\\Info.mdb", Assembly.GetEntryAssembly().GetName().CodeBase);

            Utilities.TraceWrapper t = new Utilities.TraceWrapper();
            t.initTraceListener();
            t.traceSystemInfo(Assembly.GetEntryAssembly().GetName().Version.ToString(), Assembly.GetEntryAssembly().GetName().ToString());

            // create db operation object
            DbOperations objDbOperations = new DbOperations(new DbManager(Utilities.Path.dbPath));

            String googleSheetToBeOpened = String.Empty;
            // Only the first argument is used, as the sheet to open; with no arguments the form
            // gets an empty string.
            if (args.Length > 0)
            {
                googleSheetToBeOpened = args[0];
            }

            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

            // This runs after the visual-style calls because it may show the Registration dialog
            // before the main window.
            bool licenseKeyValid = new LicenseChecker().isLicenseValid(objDbOperations);

            MdiForm mdiform = new MdiForm(googleSheetToBeOpened, objDbOperations, t, licenseKeyValid, Assembly.GetEntryAssembly());
            System.Windows.Forms.Application.Run(mdiform);
        }
    }
}
