/*
 * Saves and restores named states of a form's controls. Taking a snapshot walks every descendant
 * control, stores a ControlFactory clone of each keyed by Name, and files the set under a state
 * name, replacing any earlier set with that name. Applying a state walks the live controls again
 * and copies properties from the stored clone with the same Name, using a type-specific factory.
 * getSnapshot instead builds a detached Form from fresh clones.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

namespace UILibrary
{
    public class SnapshotManager
    {
        private Dictionary<string, SnapShot> m_states = new Dictionary<string, SnapShot>();

        #region private implementations
        private ArrayList GetControls(ContainerControl cc, Type ctype)
        {
            ArrayList temp = new ArrayList();
            AddControls(ref temp, cc.Controls, ctype);
            return temp;
        }

        /// <summary>
        /// The walk is depth-first, so a parent is added before its children. Controls are added
        /// only when ctype is null, which is what every caller here passes.
        /// </summary>
        private void AddControls(ref ArrayList al, Control.ControlCollection cc, Type ctype)
        {
            foreach (Control c in cc)
            {
                if (ctype == null)
                {
                    al.Add(c);
                }
                if (c.HasChildren)
                {
                    AddControls(ref al, c.Controls, ctype);
                }
            }
        }

        /// <summary>
        /// Saving under an existing state name replaces the whole previous set rather than merging,
        /// so controls absent now also disappear from that state.
        /// </summary>
        private void saveControlCollection(string stateName , ArrayList ctrls)
        {
            SnapShot ss = new SnapShot();
            ss.m_collectionControls = new Dictionary<string, Control>();
            foreach (Control c in ctrls)
            {
                ControlFactory factory = new ControlFactory();
                // Controls sharing a Name anywhere in the tree keep the last one's copy.
                ss.m_collectionControls[c.Name] = factory.clone(c);
            }
            if (m_states.ContainsKey(stateName))
            {
                m_states[stateName] = ss;
            }
            else
            {
                m_states.Add(stateName, ss);
            }
        }
        #endregion

        public void takeSnapshot(string stateName, UserControl frm)
        {
            ArrayList al = GetControls(frm.GetContainerControl() as ContainerControl, null);
            saveControlCollection(stateName, al);
        }

        public void takeSnapshot(string stateName, Form frm)
        {
            ArrayList al = GetControls(frm.GetContainerControl() as ContainerControl, null);
            saveControlCollection(stateName, al);
        }

        public Form getSnapshot(string stateName)
        {
            // Returns null for an unknown state name. Otherwise it returns a new Form that has not
            // been shown, holding one clone per saved entry, all added directly to the form rather
            // than in their original nesting.
            Form frm = null;
            if (m_states.ContainsKey(stateName))
            {
                frm = new Form();
                ControlFactory factory;
                foreach (KeyValuePair<string, Control> entry in m_states[stateName].m_collectionControls)
                {
                    factory = new ControlFactory();
                    frm.Controls.Add(factory.clone(entry.Value));
                }
            }
            return frm;
        }

        private void applySnapshotImpl(string stateName, ArrayList al)
        {
            if (m_states.ContainsKey(stateName))
            {
                Control ctrl = null, ctrl_temp= null;                
                ControlFactory factory = null;
                Hashtable prt=null;
                
                foreach (object c in al)
                {
                    ctrl = (c as Control);
                    // Live controls with no saved entry under their name are left unchanged. The
                    // factory is chosen by the saved clone's type name; properties are read from
                    // the clone first and then written to the live control.
                    if (m_states[stateName].m_collectionControls.ContainsKey(ctrl.Name))
                    {
                        ctrl_temp=  m_states[stateName].m_collectionControls[ctrl.Name];
                        if (ctrl_temp != null)
                        {
                            factory = FactoryLocator.getFactory(ctrl_temp.GetType().Name);
                            prt = factory.getControlsProperties(ctrl_temp);
                            factory.fillProperties(ctrl, prt);
                        }
                    }
                }
            }
        }

        public void applySnapshot(string stateName, UserControl frm)
        {
            ArrayList al = GetControls(frm.GetContainerControl() as ContainerControl, null);
            applySnapshotImpl(stateName, al);
        }

        public void applySnapshot(string stateName, Form frm)
        {
            ArrayList al = GetControls(frm.GetContainerControl() as ContainerControl, null);
            applySnapshotImpl(stateName, al);
        }

    }
}
