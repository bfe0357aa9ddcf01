/*
 * Covers Utilities: path setup, the credential, local-copy and contact tables of the database, the
 * asynchronous iteration and operation helpers, and the trace log. Each database test takes its
 * own copy of the shipped Info.mdb from TestSupport, so rows written in one test are not seen by
 * another. The asynchronous tests wait up to ten seconds on a ManualResetEvent set by the finish
 * callback. The trace test points the static log path at a temporary file through NewTrace,
 * writes, and shuts the listener down before reading the file back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Google.GData.Client;
using Utilities;
using Xunit;
using Path = System.IO.Path;

public class UtilitiesTests
{
    [Fact]
    public void InitPathsCopiesTheShippedDatabaseFromTheCodeBaseFolder()
    {
        // A fresh folder name each run; the cleanup below deletes it under ApplicationData, where
        // initPaths is expected to root these paths.
        string folder = "\\OfficeOnlineTests\\" + Guid.NewGuid();
        // The assembly's CodeBase tells initPaths where to find the shipped database it copies.
        CommonOperations.initPaths(folder + "\\OfficeOnline.txt", folder + "\\Info.mdb", Assembly.GetExecutingAssembly().CodeBase);

        Assert.True(File.Exists(Utilities.Path.dbPath));
        Assert.True(Directory.Exists(Utilities.Path.documentPath));
        Directory.Delete(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/OfficeOnlineTests", true);
    }

    [Fact]
    public void CredentialsAreLoadedBackOnlyWhenRememberedAndThePasswordIsNotStoredAsText()
    {
        string file = TestSupport.NewDbFile();
        DbOperations db = new DbOperations(new DbManager(file));
        DataType.Credentials saved = new DataType.Credentials();
        saved.m_Cred.Username = "ada@example.com";
        saved.m_password = "secret";
        saved.m_remember = true;
        db.DoSaveCredentials(saved);
        // The raw file text must show the username but not the password in plain form.
        Assert.Contains("ada@example.com", File.ReadAllText(file));
        Assert.DoesNotContain("secret", File.ReadAllText(file));

        DataType.Credentials loaded = new DataType.Credentials();
        db.DoLoadCredentials(loaded);
        Assert.Equal("ada@example.com", loaded.m_Cred.Username);
        // The password comes back equal to the original, so the stored form is one the loader can
        // reverse.
        Assert.Equal("secret", loaded.m_password);
        Assert.True(loaded.m_remember);

        // Saving again with remember off must clear what loads back: no username and remember
        // false.
        saved.m_remember = false;
        db.DoSaveCredentials(saved);
        DataType.Credentials forgotten = new DataType.Credentials();
        db.DoLoadCredentials(forgotten);
        Assert.Null(forgotten.m_Cred.Username);
        Assert.False(forgotten.m_remember);
    }

    [Fact]
    public void ARegisteredLocalCopyIsFoundBothWaysUntilItsFileIsGone()
    {
        DbOperations db = TestSupport.NewDb();
        string file = Path.GetTempFileName();
        AtomEntry entry = new AtomEntry();
        entry.Id = new AtomId("https://docs.google.com/feeds/documents/sheet1");
        DataType.DocumentInfo registered = new DataType.DocumentInfo();
        registered.m_FullName = file;
        registered.m_DocEntry = entry;
        // One registration links the file path to the entry's Id, and the lookups below use it in
        // both directions.
        db.DoRegisterLocalCopy(registered);

        DataType.DocumentInfo byFile = new DataType.DocumentInfo();
        byFile.m_FullName = file;
        db.DoLookupRemoteCopy(byFile);
        // A lookup by local path fills m_RemoteId with the entry Id's AbsoluteUri.
        Assert.Equal(entry.Id.AbsoluteUri, byFile.m_RemoteId);

        DataType.DocumentInfo byRemote = new DataType.DocumentInfo();
        byRemote.m_DocEntry = entry;
        db.DoLookupLocalCopy(byRemote);
        Assert.Equal(file, byRemote.m_FullName);

        // Once the file is deleted, both lookups must come back empty, so the link depends on the
        // file still existing.
        File.Delete(file);
        DataType.DocumentInfo gone = new DataType.DocumentInfo();
        gone.m_DocEntry = entry;
        db.DoLookupLocalCopy(gone);
        Assert.Null(gone.m_FullName);
        DataType.DocumentInfo dropped = new DataType.DocumentInfo();
        dropped.m_FullName = file;
        db.DoLookupRemoteCopy(dropped);
        Assert.Null(dropped.m_RemoteId);
    }

    [Fact]
    public void ARegisteredContactIsLookedUpAndAnEmptyTableThrows()
    {
        DbOperations db = TestSupport.NewDb();
        // An empty contact table throws rather than returning null.
        Assert.ThrowsAny<Exception>(() => db.LookForContact());

        db.AddRegisterContact("Ada", "Lovelace", "ada@example.com");
        Assert.Equal("ada@example.com", db.LookForContact());
    }

    [Fact]
    public void AnIterationNotifiesEveryEntryAndThenFinishes()
    {
        List<Entry> entries = new List<Entry> { new Entry(), new Entry(), new Entry() };
        List<Entry> notified = new List<Entry>();
        int notifiedAtFinish = -1;
        ManualResetEvent finished = new ManualResetEvent(false);
        // The first delegate fills the wrapper's feed, the second is called for each entry, and
        // the third is called once at the end.
        DoIterationASync<Entry> iteration = new DoIterationASync<Entry>(
            (sender, wrapper) => wrapper.m_Feed = new Feed<Entry>(entries),
            entry => notified.Add(entry),
            () => { notifiedAtFinish = notified.Count; finished.Set(); });

        iteration.StartAction();

        Assert.True(finished.WaitOne(10000));
        Assert.Equal(entries, notified);
        // The count taken inside the finish callback must already be 3, so every entry is notified
        // before finishing, in feed order.
        Assert.Equal(3, notifiedAtFinish);
    }

    [Fact]
    public void AnOperationFinishesEvenWhenItThrows()
    {
        ManualResetEvent finished = new ManualResetEvent(false);
        // The action throws, and the finish callback must still run, otherwise WaitOne below times
        // out.
        DoOperationASync<DataType.Credentials> operation = new DoOperationASync<DataType.Credentials>(
            (sender, cred) => { throw new InvalidOperationException(); },
            new DataType.Credentials(),
            () => finished.Set());

        operation.StartAction();

        Assert.True(finished.WaitOne(10000));
    }

    [Fact]
    public void LoggedExceptionsAndTheStackReachTheLogFile()
    {
        TraceWrapper traceWrapper = TestSupport.NewTrace();
        traceWrapper.traceSystemInfo("1.2.3.4", "OfficeOnline");
        TraceWrapper.LogException("sync failed", new IOException("disk full"));
        TraceWrapper.LogCurrentStack();
        // Shut down before ReadAllText so the file holds everything written above.
        traceWrapper.shutdownTraceListener();

        string log = File.ReadAllText(Utilities.Path.logPath);
        Assert.Contains("Version: 1.2.3.4", log);
        Assert.Contains("sync failed", log);
        Assert.Contains("disk full", log);
        // The test's own method name is expected in the log from LogCurrentStack.
        Assert.Contains("LoggedExceptionsAndTheStackReachTheLogFile", log);
    }
}
