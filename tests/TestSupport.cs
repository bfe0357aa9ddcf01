using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utilities;
using Path = System.IO.Path;
using Xunit;

// The tests share Windows Forms' message loop, the trace listeners and the registry.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSupport
{
    /// <summary>
    /// A DbOperations on a copy of the shipped Info.mdb in a new temporary folder.
    /// </summary>
    public static DbOperations NewDb()
    {
        return new DbOperations(new DbManager(NewDbFile()));
    }

    /// <summary>
    /// A copy of the shipped Info.mdb in a new temporary folder.
    /// </summary>
    public static string NewDbFile()
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        string db = Path.Combine(folder, "Info.mdb");
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "Db", "Info.mdb"), db);
        return db;
    }

    /// <summary>
    /// A trace wrapper writing to a new temporary file, as the program starts it.
    /// </summary>
    public static TraceWrapper NewTrace()
    {
        Utilities.Path.logPath = Path.GetTempFileName();
        TraceWrapper traceWrapper = new TraceWrapper();
        traceWrapper.initTraceListener();
        return traceWrapper;
    }

    /// <summary>
    /// Cancels every modal dialog, message boxes included, once this thread runs its messages.
    /// </summary>
    public static Timer CancelDialogs()
    {
        Timer timer = new Timer();
        timer.Interval = 200;
        timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (form.Modal)
                {
                    form.DialogResult = DialogResult.Cancel;
                }
            }
        };
        timer.Start();
        return timer;
    }
}
