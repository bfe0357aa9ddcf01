/*
 * Groups the event payloads that carry sign-in credentials, one document's name, remote id and
 * entry, or a whole feed of entries.
 */
using System;
using Google.GData.Client;

namespace Utilities
{
    public class DataType
    {
        public class Credentials : EventArgs
        {
            public GDataCredentials m_Cred = new GDataCredentials();

            public String m_password;

            public bool m_remember;
        }

        public class DocumentInfo : EventArgs
        {
            public String m_FullName;

            public String m_RemoteId;

            public AtomEntry m_DocEntry;
        }

        /// <summary>
        /// T is constrained like Feed&lt;T&gt; itself: an Entry type with a parameterless
        /// constructor.
        /// </summary>
        public class FeedWrapper<T> : EventArgs where T : Entry, new()
        {
            public Feed<T> m_Feed;
        }
    }
}
