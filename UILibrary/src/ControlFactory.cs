using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace UILibrary
{
    /// <summary>
    /// Copies a control's state as the designer sees it: its browsable, writable properties that
    /// the designer serializes, and its name. Visibility is left out: it reads false on a form
    /// that is not shown yet.
    /// </summary>
    public class ControlFactory
    {
        public Control clone(Control ctrl_orig)
        {
            Control ctrl = (Control)Activator.CreateInstance(ctrl_orig.GetType());
            ControlFactory factory = FactoryLocator.getFactory(ctrl_orig.GetType().Name);
            factory.fillProperties(ctrl, factory.getControlsProperties(ctrl_orig));
            return ctrl;
        }

        public virtual Hashtable getControlsProperties(Control ctrl_orig)
        {
            Hashtable propertyList = new Hashtable();
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(ctrl_orig))
            {
                if (property.IsBrowsable && !property.IsReadOnly && property.Name != "Visible"
                    && property.SerializationVisibility != DesignerSerializationVisibility.Hidden)
                {
                    propertyList[property.Name] = property.GetValue(ctrl_orig);
                }
            }
            propertyList["Name"] = ctrl_orig.Name;
            return propertyList;
        }

        public virtual void fillProperties(Control ctrl, Hashtable propertyList)
        {
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(ctrl))
            {
                if (propertyList.ContainsKey(property.Name))
                {
                    property.SetValue(ctrl, propertyList[property.Name]);
                }
            }
        }
    }
}
