/*
 * Groups the contact record used by ZohoLicenseManager with an operations interface. ZohoContact
 * is a plain data holder: GetZohoContact fills its properties, and they are read again when the
 * CRM XML is built. Each of its interface methods throws NotSupportedException.
 */
using System;

namespace LicenseManager
{
   public class ZohoTypes
    {

        public interface ZohoOperatable
        {
            void Search(object id);

            void Insert(object [] args);

            void Update(object id, object[] args);
        }

        public class ZohoContact : ZohoOperatable
        {
            public string ID { get; set; }

            public string FirtsName { get; set; }

            public string LastName { get; set; }

            public string Email { get; set; }

            public string Phone { get; set; }

            public bool Blocked { get; set; }

            public string Company { get; set; }

            public DateTime LastLogin { get; set; }

            public DateTime FirstLogin { get; set; }

            /// <summary>
            /// Compared against the manager's CRM time to decide expiry; it keeps a fixed early
            /// default when the CRM sends no value.
            /// </summary>
            public DateTime ExpiredOn { get; set; }

            public string ProductCode { get; set; }

            #region ZohoOperatable Members

            public void Search(object id)
            {
                throw new NotSupportedException();
            }

            public void Insert(object[] args)
            {
                throw new NotSupportedException();
            }

            public void Update(object id, object[] args)
            {
                throw new NotSupportedException();
            }

            #endregion
        }
    }
}
