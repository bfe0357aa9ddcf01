/*
 * Signs in to Zoho CRM over HTTP, keeps the session ticket and a reference time, then reads,
 * creates and updates one contact record that carries licence data. Login must run first: it
 * parses a line-based response into the ticket and m_CRMTime. The search, insert and update
 * requests embed the ticket, and insert and update stamp the time into their XML.
 * LoadRegisteredUser takes an email from DbOperations, searches the CRM and caches the parsed
 * contact in m_contact. RegisteredContactUpdate, RegisteredContactBlocked and
 * RegisteredLicenseExpired work on that cached contact. Insert and update build their XML payload
 * by hand and send it in the query string, and GetZohoContact parses the XML responses.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Xml;
using Utilities;
using System.Reflection;
using System.Timers;
using System.Globalization;

namespace LicenseManager
{
    /// <summary>
    /// Thrown by Login when the response has no RESULT=TRUE entry.
    /// </summary>
    public class ZohoAuthorizationException : Exception
    {
    }

    public class ZohoLicenseBlocked : Exception
    {
    }

    public class ZohoLicenseExpired : Exception
    {
    }

    /// <summary>
    /// Thrown by LoadRegisteredUser after it logs whatever failed; the original exception is not
    /// attached as an inner exception.
    /// </summary>
    public class ZohoUserDataException : Exception
    {
    }

    public class ZohoLicenseManager
    {

        private static string ZOHO_API_KEY = "YOUR_ZOHO_API_KEY";
        private static string ZOHO_SERVICE = "ZohoCRM";
        private static string ZOHO_API_URL = "https://accounts.zoho.com/";
        private static string ZOHO_CRM_URL = "https://crm.zoho.com/";
        /// <summary>
        /// Length of a new contact's trial in days; InsertContact sets ExpiredOn this many days
        /// after m_CRMTime.
        /// </summary>
        private static int TRIAL_PERIOD = 60;

        /// <summary>
        /// Reference time for login stamps and the expiry check; it starts as the local time at
        /// construction and is reset by each successful Login.
        /// </summary>
        public  DateTime m_CRMTime { get; set; }
        /// <summary>
        /// Session ticket from Login, passed in every CRM query string; it is empty until Login
        /// succeeds, and Logout leaves it as it is.
        /// </summary>
        private string m_Ticket { get; set; }
        private string m_UserName { get; set; }
        private string m_Password { get; set; }

        private DbOperations m_dbOperations;
        /// <summary>
        /// Contact cached by LoadRegisteredUser; it stays null until then and also when the search
        /// finds no match, so the Registered members need a successful load first.
        /// </summary>
        private ZohoTypes.ZohoContact m_contact;

        /// <summary>
        /// Assembly whose product attribute is written into the Product Code field.
        /// </summary>
        private Assembly m_assembly;

        public ZohoLicenseManager(string username, string password, DbOperations dbOperations, Assembly assembly)
        {
            m_UserName = username;
            m_Password = password;
            m_Ticket = "";
            m_dbOperations = dbOperations;
            m_contact = null;
            m_CRMTime = DateTime.Now;
            m_assembly = assembly;
        }

        public void Login()
        {
            // Both credentials are escaped, and a null username or password is sent as an empty
            // value.
            string uri = ZOHO_API_URL + "login?servicename=" + ZOHO_SERVICE + "&FROM_AGENT=true&LOGIN_ID=" + Uri.EscapeDataString(m_UserName ?? "") + "&PASSWORD=" + Uri.EscapeDataString(m_Password ?? "");

            HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(uri);
            httpReq.Credentials = CredentialCache.DefaultNetworkCredentials;
            httpReq.Proxy = CommonOperations.GetProxy();
            httpReq.Method = "GET";
            HttpWebResponse httpResp = (HttpWebResponse)httpReq.GetResponse();
            Stream respStream = httpResp.GetResponseStream();

            StreamReader respReader = new StreamReader(respStream, Encoding.UTF8);
            string respString = respReader.ReadToEnd();
            httpResp.Close();
            respReader.Close();

            // Splitting on both CR and LF leaves empty entries between CRLF pairs; the helpers
            // scan every entry, so the blanks do no harm.
            char[] delimiterChars = {'\n','\r'};
            string[] resultValue = respString.Split(delimiterChars);

            // Ticket and time are taken only after RESULT=TRUE; on failure the previous ticket and
            // time stay as they were.
            if (GetLoginResult(resultValue) == false)
            {
                throw new ZohoAuthorizationException(); 
            }
            else
            {
                m_Ticket = GetLoginTicket(resultValue);
                m_CRMTime = GetCRMTime(resultValue);
            }
        }

        public void Logout()
        {
        }

        public void LoadRegisteredUser()
        {
            try
            {
                // Any failure here is logged and turned into ZohoUserDataException, including a
                // failure inside SearchForContact other than a WebException. A search with no hit
                // is not a failure: m_contact simply becomes null.
                string email = m_dbOperations.LookForContact();
                m_contact = SearchForContact(email);
            }
            catch (Exception e)
            {
                TraceWrapper.LogException("RegisteredContactUpdate error:" + e.Message, e);
                throw new ZohoUserDataException();
            }
        }

        public ZohoTypes.ZohoContact SearchForContact(string email)
        {
            ZohoTypes.ZohoContact contact = null;
            try
            {
                // Only the search word is escaped; apikey and ticket are appended as they are.
                string uri = ZOHO_CRM_URL + "crm/private/xml/Contacts/getAllSearchRecords?apikey=" + ZOHO_API_KEY + "&ticket=" + m_Ticket + "&searchWord=" + Uri.EscapeDataString(email ?? "");
                HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(uri);
                httpReq.Credentials = CredentialCache.DefaultCredentials;
                httpReq.Proxy = CommonOperations.GetProxy();
                httpReq.Method = "GET";
                HttpWebResponse httpResp = (HttpWebResponse)httpReq.GetResponse();
                Stream respStream = httpResp.GetResponseStream();

                XmlTextReader reader = new XmlTextReader(respStream);

           
                // GetZohoContact reads the whole response and returns null when it finds no ID
                // field.
                contact = GetZohoContact(reader);

                httpResp.Close();
                respStream.Close();
            }
            catch (WebException)
            {
            }
            // A WebException is swallowed, so a network or HTTP error and a search with no hit
            // both yield null.
            return contact;
        }

        /// <summary>
        /// Returns the Product of the assembly's first AssemblyProductAttribute, or an empty string
        /// when it has none.
        /// </summary>
        private string AssemblyProduct(Assembly assmbl)
        {
            object[] attributes;
            attributes = assmbl.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
            if (attributes.Length == 0)
            {
                return "";
            }
            else {
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        /// <summary>
        /// Sends Last Login, Last Name and Product Code for the record picked by contact.ID; the
        /// contact's other fields are not sent. A WebException is swallowed, so the caller gets no
        /// sign of failure.
        /// </summary>
        public void UpdateContact(ZohoTypes.ZohoContact contact)
        {
            StringBuilder xmlRequest = new StringBuilder();
            xmlRequest.AppendLine();
            xmlRequest.AppendLine("<Contacts>");
            xmlRequest.Append("<row no=");
            xmlRequest.Append('"');
            xmlRequest.Append('1');
            xmlRequest.Append('"');
            xmlRequest.Append(">");
            xmlRequest.AppendLine();
            xmlRequest.Append("<fieldlabel value=");
            xmlRequest.Append('"');
            xmlRequest.Append("Last Login");
            xmlRequest.Append('"');
            xmlRequest.Append(">");
            // Last Login is the CRM reference time plus one minute, so 10:15:00 is sent as
            // 10:16:00.
            xmlRequest.Append(m_CRMTime.AddMinutes(1).ToString("yyyy-MM-dd hh:mm:ss") + "</fieldlabel>");
            xmlRequest.AppendLine();
            xmlRequest.Append("<fieldlabel value=");
            xmlRequest.Append('"');
            xmlRequest.Append("Last Name");
            xmlRequest.Append('"');
            xmlRequest.Append(">");
            xmlRequest.Append(contact.LastName + "</fieldlabel>");
            xmlRequest.AppendLine();
            
            xmlRequest.AppendLine();
            xmlRequest.Append("<fieldlabel value=");
            xmlRequest.Append('"');
            xmlRequest.Append("Product Code");
            xmlRequest.Append('"');
            xmlRequest.Append(">");
            string Product = contact.ProductCode;
            // Appends this assembly's product name after a space unless it already occurs in the
            // stored code: "A" with product "B" becomes "A B", while "A B" stays unchanged. With
            // an empty product name IndexOf returns 0, so nothing is appended.
            if (Product.IndexOf(AssemblyProduct(m_assembly)) < 0)
            {
               Product = Product + " " + AssemblyProduct(m_assembly);
            }
            xmlRequest.Append(Product + "</fieldlabel>");
            xmlRequest.AppendLine();
            
            xmlRequest.AppendLine("</row>");
            xmlRequest.AppendLine("</Contacts>");
            // The XML goes into the query string exactly as built, and the record to change is
            // chosen by contact.ID.
            string uri = ZOHO_CRM_URL + "crm/private/xml/Contacts/updateRecords?apikey=" + ZOHO_API_KEY + "&ticket=" + m_Ticket + "&xmlData=" + xmlRequest.ToString() + "&id=" + contact.ID;

            try
            {
                HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(uri);
                httpReq.Credentials = CredentialCache.DefaultCredentials;
                httpReq.Proxy = CommonOperations.GetProxy();
                httpReq.Method = "POST";
                HttpWebResponse httpResp = (HttpWebResponse)httpReq.GetResponse();
                Stream respStream = httpResp.GetResponseStream();

                StreamReader respReader = new StreamReader(respStream, Encoding.UTF8);
                string respString = respReader.ReadToEnd();
                httpResp.Close();
                respStream.Close();
            }
            catch (WebException)
            {
            }
            return;
        }

        /// <summary>
        /// Creates a CRM contact from the given fields, stamps both first and last login with
        /// m_CRMTime, and starts a trial ending TRIAL_PERIOD days later. On success the new
        /// record's ID is copied back into the passed contact.
        /// </summary>
        public void InsertContact(ZohoTypes.ZohoContact contact)
        {
            StringBuilder xmlRequest = new StringBuilder();
            xmlRequest.AppendLine();
            xmlRequest.AppendLine("<Contacts>");
            xmlRequest.AppendLine();
            xmlRequest.Append("<row no=");
            xmlRequest.Append('"');
            xmlRequest.Append('1');
            xmlRequest.Append('"');
            xmlRequest.Append(">");
            xmlRequest.AppendLine();
            xmlRequest.Append("<fieldlabel value=");
            xmlRequest.Append('"');
            xmlRequest.Append("First Name");
            xmlRequest.Append('"');
            xmlRequest.Append(">");
            xmlRequest.Append(contact.FirtsName + "</fieldlabel>");
            xmlRequest.AppendLine();
            xmlRequest.Append("<fieldlabel value=");
            xmlRequest.Append('"');
            xmlRequest.Append("Email");
            xmlRequest.Append('"');
            xmlRequest.Append(">");
            xmlRequest.Append(contact.Email + "</fieldlabel>");
            xmlRequest.AppendLine();
            xmlRequest.Append("<fieldlabel value=");
            xmlRequest.Append('"');
            xmlRequest.Append("Phone");
            xmlRequest.Append('"');
            xmlRequest.Append(">");
            xmlRequest.Append(contact.Phone + "</fieldlabel>");
            xmlRequest.AppendLine();
            xmlRequest.Append("<fieldlabel value=");
            xmlRequest.Append('"');
            xmlRequest.Append("Last Login");
            xmlRequest.Append('"');
            xmlRequest.Append(">");
            xmlRequest.Append(m_CRMTime.ToString("yyyy-MM-dd hh:mm:ss") + "</fieldlabel>");
            xmlRequest.AppendLine();
            xmlRequest.Append("<fieldlabel value=");
            xmlRequest.Append('"');
            xmlRequest.Append("First Login");
            xmlRequest.Append('"');
            xmlRequest.Append(">");
            xmlRequest.Append(m_CRMTime.ToString("yyyy-MM-dd hh:mm:ss") + "</fieldlabel>");
            xmlRequest.AppendLine();
            xmlRequest.Append("<fieldlabel value=");
            xmlRequest.Append('"');
            xmlRequest.Append("ExpiredOn");
            xmlRequest.Append('"');
            xmlRequest.Append(">");
            // Expiry is the CRM time plus TRIAL_PERIOD days; with 60 days, noon on day 1 gives
            // noon on day 61.
            xmlRequest.Append(m_CRMTime.AddDays(TRIAL_PERIOD).ToString("yyyy-MM-dd hh:mm:ss") + "</fieldlabel>");
            xmlRequest.AppendLine();
            xmlRequest.Append("<fieldlabel value=");
            xmlRequest.Append('"');
            xmlRequest.Append("Last Name");
            xmlRequest.Append('"');
            xmlRequest.Append(">");
            xmlRequest.Append(contact.LastName + "</fieldlabel>");
            xmlRequest.AppendLine();
            
            xmlRequest.AppendLine();
            xmlRequest.Append("<fieldlabel value=");
            xmlRequest.Append('"');
            xmlRequest.Append("Company");
            xmlRequest.Append('"');
            xmlRequest.Append(">");
            xmlRequest.Append(contact.Company + "</fieldlabel>");
            xmlRequest.AppendLine();
            xmlRequest.AppendLine();
            xmlRequest.Append("<fieldlabel value=");
            xmlRequest.Append('"');
            xmlRequest.Append("Product Code");
            xmlRequest.Append('"');
            xmlRequest.Append(">");
            // Unlike UpdateContact, the product code here is only this assembly's product name.
            xmlRequest.Append(AssemblyProduct(m_assembly) + "</fieldlabel>");
            xmlRequest.AppendLine();
            xmlRequest.AppendLine("</row>");
            xmlRequest.AppendLine("</Contacts>");

            string uri = ZOHO_CRM_URL + "crm/private/xml/Contacts/insertRecords?apikey=" + ZOHO_API_KEY + "&ticket=" + m_Ticket + "&xmlData=" + xmlRequest.ToString();

            try
            {
                HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(uri);
                httpReq.Credentials = CredentialCache.DefaultCredentials;
                httpReq.Proxy = CommonOperations.GetProxy();
                httpReq.Method = "POST";
                HttpWebResponse httpResp = (HttpWebResponse)httpReq.GetResponse();
                Stream respStream = httpResp.GetResponseStream();

                XmlTextReader reader = new XmlTextReader(respStream);

                ZohoTypes.ZohoContact newContact = GetZohoContact(reader);
                // If the response has no ID field, contact.ID keeps its previous value; a
                // WebException likewise leaves it unchanged.
                if (newContact != null)
                {
                    contact.ID = newContact.ID;
                }

                httpResp.Close();
                respStream.Close();
            }
            catch (WebException)
            {
            }
            return;
        }

        /// <summary>
        /// Returns true only when some entry is exactly RESULT=TRUE; the 7 skipped characters are
        /// the prefix, so RESULT=true or a trailing space counts as false.
        /// </summary>
        private bool GetLoginResult(string[] responseValues)
        {
            foreach (string s in responseValues)
            {
                if (s.StartsWith("RESULT="))
                {
                   string result = s.Substring(7);
                   if (result.Equals("TRUE")) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each entry that starts with # and is longer than one character is parsed as the
        /// timestamp after the #. It is tried first with a PST suffix and then with PDT, and if
        /// both fail the second exception leaves Login.
        /// </summary>
        private DateTime GetCRMTime(string[] responseValues)
        {
            foreach (string s in responseValues)
            {
                if (s.StartsWith("#") & s.Length>1)
                {
                    try
                    {
                        DateTime result = DateTime.ParseExact(s.Substring(1), "ddd MMM dd HH:mm:ss PST yyyy", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);
                    }
                    catch (Exception) 
                    {
                        DateTime result = DateTime.ParseExact(s.Substring(1), "ddd MMM dd HH:mm:ss PDT yyyy", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);                        
                    }
                }
            }
            return DateTime.Now;
        }

        /// <summary>
        /// Returns the text after the first TICKET= entry, or an empty string when no entry has
        /// that prefix.
        /// </summary>
        private string GetLoginTicket(string[] responseValues)
        {
            string result = "";
            foreach (string s in responseValues)
            {
                if (s.StartsWith("TICKET="))
                {
                    result = s.Substring(7);
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// Scans the whole XML stream for fieldlabel elements and takes the text right after each
        /// recognised value attribute. Later matches overwrite earlier ones, so with several rows
        /// the last row's fields win.
        /// </summary>
        private ZohoTypes.ZohoContact GetZohoContact(XmlTextReader reader)
        {
            ZohoTypes.ZohoContact result=null;
            string firtsName = "";
            string lastName = "";
            string id = "";
            // Dates missing from the response, or sent as the text null, keep this fixed default
            // value.
            DateTime lastLogin = new DateTime(1899, 1, 1);
            DateTime firstLogin = new DateTime(1899, 1, 1);
            DateTime expiredOn = new DateTime(1899, 1, 1);

            string email = "";
            string phone = "";
            bool blocked = false;
            string company = "";
            string productCode = "";

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "fieldlabel" && reader.HasAttributes)
                {
                    // Both CONTACTID and Id are accepted as the record identifier.
                    if (reader.GetAttribute("value").Equals("CONTACTID") || reader.GetAttribute("value").Equals("Id"))
                    {
                        // Read moves to the element's text node, whose Value is the field content.
                        reader.Read();
                        id = reader.Value;
                    }
                    else if (reader.GetAttribute("value").Equals("First Name"))
                    {
                        reader.Read();
                        firtsName = reader.Value;
                    }
                    else if (reader.GetAttribute("value").Equals("Last Name"))
                    {
                        reader.Read();
                        lastName = reader.Value;
                    }
                    else if (reader.GetAttribute("value").Equals("Email"))
                    {
                        reader.Read();
                        email = reader.Value;
                    }
                    else if (reader.GetAttribute("value").Equals("Phone"))
                    {
                        reader.Read();
                        phone = reader.Value;
                    }
                    else if (reader.GetAttribute("value").Equals("Last Login")) 
                    {
                        reader.Read();
                        if (reader.Value != "null")
                        {
                             // DateTime.Parse uses the current culture and throws on text it
                             // cannot read; that exception leaves GetZohoContact.
                             lastLogin = DateTime.Parse(reader.Value);
                        }
                    }
                    else if (reader.GetAttribute("value").Equals("First Login"))
                    {
                        reader.Read();
                        if (reader.Value != "null")
                        {
                            firstLogin = DateTime.Parse(reader.Value);
                        }
                    }
                    else if (reader.GetAttribute("value").Equals("ExpiredOn"))
                    {
                        reader.Read();
                        if (reader.Value != "null")
                        {
                            expiredOn = DateTime.Parse(reader.Value);
                        }
                    }                    
                    else if (reader.GetAttribute("value").Equals("Product Code"))
                    {
                        reader.Read();
                        productCode = reader.Value;
                    }
                    else if (reader.GetAttribute("value").Equals("Blocked"))
                    {
                        reader.Read();
                        if (reader.Value != "null")
                        {
                            // bool.Parse accepts only true or false in any letter case and throws
                            // on anything else.
                            blocked = bool.Parse(reader.Value);
                        }
                    }
                    else if (reader.GetAttribute("value").Equals("Company"))
                    {
                        reader.Read();
                        company = reader.Value;
                    }                    
                }
            }

            // Without an ID no contact is built and null is returned, whatever other fields were
            // read.
            if (id != "")
            {
               result = new ZohoTypes.ZohoContact();
               result.ID = id;
               result.FirtsName = firtsName;
               result.LastName = lastName;
               result.LastLogin = lastLogin;
               result.FirstLogin = firstLogin;
               result.ExpiredOn = expiredOn;
               result.Email = email;
               result.Phone = phone;
               result.Company = company;
               result.Blocked = blocked;
               result.ProductCode = productCode;
            }
            return result;
        }

        /// <summary>
        /// Writes the cached contact back through UpdateContact; any exception, including one from
        /// a null m_contact, is logged and swallowed.
        /// </summary>
        public void RegisteredContactUpdate()
        {
            try
            {
                UpdateContact(m_contact);
            }
            catch (Exception e)
            {
                TraceWrapper.LogException("RegisteredContactUpdate error:" + e.Message, e);
                return;
            }
        }

        /// <summary>
        /// Reads the Blocked flag of the cached contact, so LoadRegisteredUser must have found a
        /// contact first.
        /// </summary>
        public bool RegisteredContactBlocked()
        {
            return m_contact.Blocked;
        }

        public bool RegisteredLicenseExpired()
        {
            // TimeSpan.Days truncates toward zero, so a licence counts as expired only once
            // m_CRMTime is at least a full day past ExpiredOn: 23 hours past gives Days 0 and
            // false, while 25 hours past gives -1 and true.
            if (m_contact.ExpiredOn.Subtract(m_CRMTime).Days < 0)
            {
                return true;
            }
            return false;            
        }
    }
}
