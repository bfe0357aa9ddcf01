/*
 * Lets any thread change common WinForms control state. Each public method checks InvokeRequired.
 * Off the UI thread it queues the matching private setter with BeginInvoke and returns at once
 * without waiting for it to run; on the UI thread it calls the setter directly. The delegate types
 * exist to give BeginInvoke a typed target, whose arguments are passed as an object array.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace UILibrary
{
    public class ThreadSafeUIOperations
    {
        internal delegate void BoolPropertyDelegate(Control ctrl, bool Val);
        internal delegate void TextPropertyDelegate(Control ctrl, string Val);
        internal delegate void UrlPropertyDelegate(WebBrowser ctrl, string Val);
        internal delegate void ForeColorPropertyDelegate(Control ctrl, Color Val);
        internal delegate void ListBoxItemDelegate(CheckedListBox Ctrl, string Msg, bool CheckState);
        internal delegate void SimpleListBoxItemDelegate(ListView listBox, ListViewItem Msg);
        internal delegate void Int32TabPropertyDelegate(TabControl ctrl, int Val);

        private void SetVisibleThreadSafe(Control Ctrl, bool Val)
        {
            Ctrl.Visible = Val;
        }

        private void SetEnabledThreadSafe(Control Ctrl, bool Val)
        {
            Ctrl.Enabled = Val;
        }

        private void SetTextThreadSafe(Control Ctrl, string Val)
        {
            Ctrl.Text = Val;
        }

        private void SetUrlThreadSafe(WebBrowser Ctrl, string Val)
        {
            // new Uri throws for a relative or malformed string. When the call is queued, that
            // exception is raised on the UI thread, not in the caller.
            Ctrl.Url = new Uri(Val);
        }

        private void SetForeColorThreadSafe(Control Ctrl, Color Val)
        {
            Ctrl.ForeColor = Val;
        }

        private void AddListBoxItemThreadSafe(CheckedListBox Ctrl, string Msg, bool CheckState)
        {
            // Adds the text with its initial checked state. Text that is already present gives a
            // second item.
            Ctrl.Items.Add(Msg, CheckState);
        }

        private void AddSimpleListBoxItemThreadSafe(ListView Ctrl, ListViewItem Msg)
        {
            Ctrl.Items.Add(Msg);
        }

        private void SetTabThreadSafe(TabControl Ctrl, int Val)
        {
            // SelectTab throws ArgumentOutOfRangeException for an index outside the tab pages.
            Ctrl.SelectTab(Val);
        }

        //public methods
        public void SetVisible(Control Ctrl, bool Val)
        {
            if (Ctrl.InvokeRequired)
            {
                BoolPropertyDelegate dlate = new BoolPropertyDelegate(SetVisibleThreadSafe);
                // Because BeginInvoke is asynchronous, calls from one thread are applied in the
                // order they were queued. A caller that checks the control straight afterwards may
                // still see the old value.
                Ctrl.BeginInvoke(dlate, new object[] { Ctrl, Val });
            }
            else SetVisibleThreadSafe(Ctrl, Val);
        }

        /// <summary>
        /// Unlike the other methods, the direct branch sets Enabled inline instead of calling
        /// SetEnabledThreadSafe; the effect is the same.
        /// </summary>
        public void SetEnabled(Control Ctrl, bool Val)
        {
            if (Ctrl.InvokeRequired)
            {
                BoolPropertyDelegate dlate = new BoolPropertyDelegate(SetEnabledThreadSafe);
                Ctrl.BeginInvoke(dlate, new object[] { Ctrl, Val });
            }
            else Ctrl.Enabled = Val;
        }

        public void SetText(Control Ctrl, string Val)
        {
            if (Ctrl.InvokeRequired)
            {
                // Val may be null, in which case the control's Text becomes empty.
                TextPropertyDelegate dlate = new TextPropertyDelegate(SetTextThreadSafe);
                Ctrl.BeginInvoke(dlate, new object[] { Ctrl, Val });
            }
            else SetTextThreadSafe(Ctrl, Val);
        }
        public void SetUrl(WebBrowser Ctrl, string Val)
        {
            if (Ctrl.InvokeRequired)
            {
                UrlPropertyDelegate dlate = new UrlPropertyDelegate(SetUrlThreadSafe);
                Ctrl.BeginInvoke(dlate, new object[] { Ctrl, Val });
            }
            else SetUrlThreadSafe(Ctrl, Val);
        }
        public void SetForeColor(Control Ctrl, Color Val)
        {
            if (Ctrl.InvokeRequired)
            {
                ForeColorPropertyDelegate dlate = new ForeColorPropertyDelegate(SetForeColorThreadSafe);
                Ctrl.BeginInvoke(dlate, new object[] { Ctrl, Val });
            }
            else SetForeColorThreadSafe(Ctrl, Val);
        }
        public void AddListBoxItem(CheckedListBox Ctrl, string Msg, bool CheckState)
        {
            if (Ctrl.InvokeRequired)
            {
                ListBoxItemDelegate dlate = new ListBoxItemDelegate(AddListBoxItemThreadSafe);
                Ctrl.BeginInvoke(dlate, new object[] { Ctrl, Msg, CheckState });
            }
            else AddListBoxItemThreadSafe(Ctrl, Msg ,CheckState);
        }

        public void AddSimpleListBoxItem(ListView Ctrl, ListViewItem Msg)
        {
            if (Ctrl.InvokeRequired)
            {
                SimpleListBoxItemDelegate dlate = new SimpleListBoxItemDelegate(AddSimpleListBoxItemThreadSafe);
                // The same ListViewItem instance is added, not a copy. An item may belong to only
                // one ListView, so passing one that is already in a list throws, on the UI thread
                // if the call was queued.
                Ctrl.BeginInvoke(dlate, new object[] { Ctrl, Msg });
            }
            else AddSimpleListBoxItemThreadSafe(Ctrl, Msg);
        }

        public void SetTab(TabControl Ctrl, int Val)
        {
            if (Ctrl.InvokeRequired)
            {
                Int32TabPropertyDelegate dlate = new Int32TabPropertyDelegate(SetTabThreadSafe);
                Ctrl.BeginInvoke(dlate, new object[] { Ctrl, Val });
            }
            else SetTabThreadSafe(Ctrl, Val);
        }
        
    }



}
