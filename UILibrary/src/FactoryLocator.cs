using System;

namespace UILibrary
{
    /// <summary>
    /// Gives the factory that copies a control of the named type.
    /// </summary>
    public class FactoryLocator
    {
        public static ControlFactory getFactory(String typeName)
        {
            if (typeName == "TreeView")
            {
                return new TreeViewControlFactory();
            }
            return new ControlFactory();
        }
    }
}
