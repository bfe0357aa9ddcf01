// Stand-in for the Google Data client library (Google.GData.Client), which no package registry
// serves: only the members that this project calls.
using System.Collections.Generic;

namespace Google.GData.Client
{
    public class Entry
    {
    }

    public class Feed<T> where T : Entry, new()
    {
        private List<T> m_entries;

        public Feed(IEnumerable<T> entries)
        {
            m_entries = new List<T>(entries);
        }

        public IEnumerable<T> Entries
        {
            get { return m_entries; }
        }
    }

    public class AtomId
    {
        public AtomId(string link)
        {
            AbsoluteUri = link;
        }

        public string AbsoluteUri { get; private set; }
    }

    public class AtomEntry
    {
        public AtomId Id { get; set; }
    }

    public class GDataCredentials
    {
        public string Username { get; set; }
    }
}
