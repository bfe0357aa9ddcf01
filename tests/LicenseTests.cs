/*
 * Checks the licence gate and the registration dialog, each against a fresh copy of the database
 * from TestSupport. checkWithFirstRun sets FirstRun under a per-user registry key and runs
 * LicenseChecker while a timer cancels any modal dialog. It asserts the value is unchanged, then
 * restores or removes it. fill drives the Registration form through its controls and clicks
 * register. The dialog tests read its message and result, then confirm that no contact row was
 * written, since LookForContact throws on an empty table.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using OfficeOnline;
using OfficeOnline.Properties;
using Utilities;
using Xunit;

public class LicenseTests
{
    private const string KEY = "Software\\GarviLin\\OfficeOnline";

    private static bool checkWithFirstRun(int firstRun, DbOperations db)
    {
        // CreateSubKey opens the key writable and creates it if absent, so the SetValue calls
        // below succeed.
        RegistryKey key = Registry.CurrentUser.CreateSubKey(KEY);
        // Null when no FirstRun existed; the finally block uses this to choose between deleting
        // the key and restoring the old value.
        object saved = key.GetValue("FirstRun");
        key.SetValue("FirstRun", firstRun);
        // Started before the check so a modal dialog raised inside isLicenseValid is answered with
        // Cancel instead of blocking the test.
        Timer cancel = TestSupport.CancelDialogs();
        try
        {
            bool valid = new LicenseChecker().isLicenseValid(db);
            // The registry hands back a boxed value, so both sides are compared as strings; for
            // example, 1 must still read 1 after a cancelled registration.
            Assert.Equal(firstRun.ToString(), key.GetValue("FirstRun").ToString());
            return valid;
        }
        finally
        {
            cancel.Dispose();
            if (saved == null) Registry.CurrentUser.DeleteSubKeyTree(KEY);
            else key.SetValue("FirstRun", saved);
        }
    }

    [Fact]
    public void ARegisteredUserPassesWithoutTheDialog()
    {
        Assert.True(checkWithFirstRun(0, TestSupport.NewDb()));
    }

    [Fact]
    public void ACancelledRegistrationIsNoLicenceAndStaysAFirstRun()
    {
        // With FirstRun at 1 a registration dialog is expected; the timer cancels it, so the check
        // must report no licence.
        Assert.False(checkWithFirstRun(1, TestSupport.NewDb()));
    }

    private static Registration fill(DbOperations db, string email)
    {
        Registration registration = new Registration(db, typeof(Registration).Assembly);
        // Shown first because Button.PerformClick only raises Click on a control that can be
        // selected, which needs a visible form.
        registration.Show();
        registration.textFirstName.Text = "Ada";
        registration.textLastName.Text = "Lovelace";
        registration.textEmail.Text = email;
        registration.buttonRegister.PerformClick();
        return registration;
    }

    [Fact]
    public void AnEmptyFieldIsRefusedBeforeAnythingIsSent()
    {
        DbOperations db = TestSupport.NewDb();
        using (Registration registration = fill(db, ""))
        {
            Assert.Contains("e-mail", registration.labelMessage.Text);
            Assert.StartsWith(Resources.ErrorPrefix, registration.labelMessage.Text);
            Assert.NotEqual(DialogResult.OK, registration.DialogResult);
        }
        Assert.ThrowsAny<Exception>(() => db.LookForContact());
    }

    [Fact]
    public void TheLicenceServersRefusalStaysInTheDialog()
    {
        DbOperations db = TestSupport.NewDb();
        using (Registration registration = fill(db, "ada@example.com"))
        {
            Assert.StartsWith(Resources.ErrorPrefix, registration.labelMessage.Text);
            // The error is not about the e-mail field, so validation passed and the refusal came
            // later, with the form still open.
            Assert.DoesNotContain("e-mail", registration.labelMessage.Text);
            Assert.NotEqual(DialogResult.OK, registration.DialogResult);
            Assert.True(registration.Visible);
        }
        Assert.ThrowsAny<Exception>(() => db.LookForContact());
    }
}
