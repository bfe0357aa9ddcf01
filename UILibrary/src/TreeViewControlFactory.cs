/*
 * Extends the base control factory so that TreeView nodes survive property copying. Reading
 * properties stores a copy of the top-level node array in this factory, and filling replaces the
 * target's nodes with clones of that array.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;


namespace UILibrary
{
    class TreeViewControlFactory : ControlFactory
    {
        private TreeNode[] m_items;

        public override Hashtable getControlsProperties(Control ctrl_orig)
        {
            TreeView treeview = (ctrl_orig as TreeView);
            m_items = new TreeNode[treeview.Nodes.Count];
            treeview.Nodes.CopyTo(m_items, 0);
            return base.getControlsProperties(ctrl_orig);
        }

        /// <summary>
        /// Relies on an earlier getControlsProperties call on this same instance. TreeNode.Clone
        /// copies each node's whole subtree.
        /// </summary>
        public override void fillProperties(Control ctrl, Hashtable propertyList)
        {
            TreeView treeView = (ctrl as TreeView);
            treeView.Nodes.Clear();
            foreach (TreeNode node in m_items)
            {
                treeView.Nodes.Add((TreeNode)node.Clone());
            }
            base.fillProperties(ctrl, propertyList);
        }
    }
}
