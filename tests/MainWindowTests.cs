/*
 * Exercises the MDI main window and the updater. The window tests build an MdiForm on a fresh
 * database and trace file. They check that an unlicensed start ends with the form disposed, that a
 * sheet argument opens one child titled with it, and that closing the window detaches tracing from
 * the log file. The updater tests write small manifest files and check version comparison and the
 * case of a missing application. The download test captures Trace output in memory and polls it
 * for the error line, because Start returns before the download ends.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using OfficeOnline;
using OfficeOnline.Properties;
using Utilities;
using Xunit;
using Path = System.IO.Path;

public class MainWindowTests
{
    private static MdiForm newMainWindow(string sheet, bool licenseKeyValid)
    {
        return new MdiForm(sheet, TestSupport.NewDb(), TestSupport.NewTrace(), licenseKeyValid, typeof(MdiForm).Assembly);
    }

    [Fact]
    public void AnUnregisteredStartIsRefusedAndTheWindowClosesItself()
    {
        MdiForm mainWindow = newMainWindow("https://docs.google.com/spreadsheets/d/1", false);
        // Application.Run blocks until the form closes; the timer cancels the refusal message box
        // so the run can return.
        using (TestSupport.CancelDialogs())
        {
            Application.Run(mainWindow);
        }
        // A closed modeless form is disposed, so IsDisposed shows that the window closed itself
        // rather than staying open.
        Assert.True(mainWindow.IsDisposed);
        Assert.Empty(mainWindow.MdiChildren);
    }

    [Fact]
    public void TheSheetArgumentOpensOneTitledChildWindow()
    {
        using (MdiForm mainWindow = newMainWindow("https://docs.google.com/spreadsheets/d/1", true))
        {
            mainWindow.Show();
            Assert.True(mainWindow.IsMdiContainer);
            Assert.Equal(Resources.ApplicationName, mainWindow.Text);
            Form child = Assert.Single(mainWindow.MdiChildren);
            Assert.Equal("https://docs.google.com/spreadsheets/d/1", child.Text);
            mainWindow.Close();
        }
        // This line is written after the close, and it must not appear in the file NewTrace
        // pointed logPath at, which shows the close removed the file listener.
        Trace.WriteLine("after the window closed");
        Assert.DoesNotContain("after the window closed", File.ReadAllText(Utilities.Path.logPath));
    }

    [Fact]
    public void WithoutASheetNoChildWindowOpens()
    {
        using (MdiForm mainWindow = newMainWindow("", true))
        {
            mainWindow.Show();
            Assert.Empty(mainWindow.MdiChildren);
            mainWindow.Close();
        }
    }

    private static string manifest(string application, string version)
    {
        string file = Path.GetTempFileName();
        // The layout parsed below is Applications, then ApplicationName with a name attribute,
        // holding AvailableVersion and ApplicationUrl.
        File.WriteAllText(file, "<Applications><ApplicationName name=\"" + application + "\"><AvailableVersion>" + version +
            "</AvailableVersion><ApplicationUrl>http://updates.example/downloads/Setup.exe</ApplicationUrl></ApplicationName></Applications>");
        return file;
    }

    [Fact]
    public void OnlyAHigherAvailableVersionIsNew()
    {
        Updater updater = new Updater("OfficeOnline", "1.0.2.0");
        Assert.True(updater.isNewVersionExist(manifest("OfficeOnline", "1.0.10.0"), "OfficeOnline"));
        Assert.False(updater.isNewVersionExist(manifest("OfficeOnline", "1.0.2.0"), "OfficeOnline"));
        Assert.False(updater.isNewVersionExist(manifest("OfficeOnline", "0.9.0.0"), "OfficeOnline"));
    }

    [Fact]
    public void AnApplicationMissingFromTheManifestReadsAsNoVersion()
    {
        Assert.Equal("0.0.0.0", new UpdateUtilities().parseLocalManifest(manifest("OtherApp", "2.0.0.0"), "OfficeOnline", "AvailableVersion"));
    }

    [Fact]
    public void TheManifestIsFetchedThroughTheProxyAndSaved()
    {
        string local = Path.GetTempFileName();
        // The fetched manifest is saved to the local path and then parsed from there like any
        // local manifest.
        new Updater("OfficeOnline", "1.0.0.0").loadManifest("http://updates.example/downloads/UpdateManifest.xml", local);
        Assert.Equal("1.0.0.0", new UpdateUtilities().parseLocalManifest(local, "OfficeOnline", "AvailableVersion"));
    }

    [Fact]
    public void AFailedDownloadIsLoggedAndNothingIsStarted()
    {
        StringWriter log = new StringWriter();
        TextWriterTraceListener listener = new TextWriterTraceListener(log);
        Trace.Listeners.Add(listener);
        bool completed = false;
        // The callback sets completed only on success, so it must stay false for a missing file.
        new Downloader("http://updates.example/downloads/Missing.exe", Path.GetTempFileName(), appPath => completed = true).Start();

        // Up to 100 polls of 100 ms, about ten seconds, stopping as soon as the error line
        // appears.
        for (int wait = 0; wait < 100 && !log.ToString().Contains("downloadNewVersion error"); wait++)
        {
            System.Threading.Thread.Sleep(100);
        }
        // Removed before the asserts so a failing assert cannot leave the listener attached for
        // later tests.
        Trace.Listeners.Remove(listener);
        Assert.Contains("downloadNewVersion error: The remote server returned an error: (404)", log.ToString());
        Assert.False(completed);
    }
}
