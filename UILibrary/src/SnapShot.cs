using System.Collections.Generic;
using System.Windows.Forms;

namespace UILibrary
{
    /// <summary>
    /// One saved state: clones of the controls, by name.
    /// </summary>
    public class SnapShot
    {
        public Dictionary<string, Control> m_collectionControls;
    }
}
