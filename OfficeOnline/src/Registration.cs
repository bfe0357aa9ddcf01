/*
 * Handles the Register click. It requires all three fields, logs in to the licence manager and
 * adds a remote contact only when none exists for the e-mail. It then records the contact locally,
 * reloads the registered user and rejects a blocked or expired licence by throwing. Success sets
 * the OK result. Any exception is logged and shown in the red label, and the dialog stays open for
 * another try; Cancel closes it with the Cancel result.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using LicenseManager;
using OfficeOnline.Properties;
using Utilities;

namespace OfficeOnline
{
    /// <summary>
    /// First-run registration: registers the user with the licence server and stores the contact.
    /// Closes with OK only when registration succeeded; a refusal stays shown in the dialog.
    /// </summary>
    public partial class Registration : Form
    {
        private static string ZOHO_USER = "YOUR_ZOHO_USER";
        private static string ZOHO_PASSWORD = "YOUR_ZOHO_PASSWORD";

        private DbOperations m_dbOperations;
        private Assembly m_assembly;

        public Registration(DbOperations dbOperations, Assembly assembly)
        {
            InitializeComponent();
            m_dbOperations = dbOperations;
            m_assembly = assembly;
        }

        private void buttonRegister_Click(object sender, EventArgs e)
        {
            // Only empty fields are refused; text made only of spaces passes this check.
            if (textFirstName.Text.Length == 0 || textLastName.Text.Length == 0 || textEmail.Text.Length == 0)
            {
                labelMessage.Text = Resources.ErrorPrefix + "please fill in the first name, the last name and the e-mail.";
                return;
            }

            try
            {
                ZohoLicenseManager licenseManager = new ZohoLicenseManager(ZOHO_USER, ZOHO_PASSWORD, m_dbOperations, m_assembly);
                licenseManager.Login();
                // The lookup is by e-mail alone, so registering again with the same address adds
                // no second remote contact, and changed names are not sent.
                if (licenseManager.SearchForContact(textEmail.Text) == null)
                {
                    ZohoTypes.ZohoContact contact = new ZohoTypes.ZohoContact();
                    contact.FirtsName = textFirstName.Text;
                    contact.LastName = textLastName.Text;
                    contact.Email = textEmail.Text;
                    licenseManager.InsertContact(contact);
                }
                // The local record is written before the blocked and expired checks, so it stays
                // even when one of them throws.
                m_dbOperations.AddRegisterContact(textFirstName.Text, textLastName.Text, textEmail.Text);

                licenseManager.LoadRegisteredUser();
                if (licenseManager.RegisteredContactBlocked())
                {
                    throw new ZohoLicenseBlocked();
                }
                if (licenseManager.RegisteredLicenseExpired())
                {
                    throw new ZohoLicenseExpired();
                }
                licenseManager.RegisteredContactUpdate();

                // Setting DialogResult closes the modal dialog; this line is reached only when no
                // step above threw.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                TraceWrapper.LogException("Registration error: " + ex.Message, ex);
                labelMessage.Text = Resources.ErrorPrefix + ex.Message;
            }
        }
    }
}
