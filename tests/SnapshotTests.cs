/*
 * Checks SnapshotManager and ThreadSafeUIOperations. newForm builds a form with a named text box,
 * a check box and a two-level tree. The snapshot tests store it under a name, then change it or
 * fetch a copy. They compare text, check state and a root-node summary from nodes. The last test
 * calls each setter from a worker thread, joins it, and pumps pending messages with DoEvents
 * before asserting, so any work posted to the UI thread has run.
 */
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using UILibrary;
using Xunit;

public class SnapshotTests
{
    private static Form newForm()
    {
        Form form = new Form();
        // Names matter because every assert finds controls with Controls[name].
        form.Controls.Add(new TextBox { Name = "name", Text = "Ada" });
        form.Controls.Add(new CheckBox { Name = "remember", Checked = true });
        TreeView tree = new TreeView { Name = "folders" };
        // Documents gets one child and Shared none, so nodes yields Documents1 and Shared0.
        tree.Nodes.Add("Documents").Nodes.Add("Sheets");
        tree.Nodes.Add("Shared");
        form.Controls.Add(tree);
        return form;
    }

    private static string[] nodes(Control tree)
    {
        // Only root nodes are summarised, each as its text followed by its child count, for
        // example Documents1; grandchildren are not compared.
        return ((TreeView)tree).Nodes.Cast<TreeNode>().Select(node => node.Text + node.Nodes.Count).ToArray();
    }

    [Fact]
    public void AppliedSnapshotsBringBackTextChecksAndNodes()
    {
        SnapshotManager snapshots = new SnapshotManager();
        using (Form form = newForm())
        {
            form.Show();
            snapshots.takeSnapshot("saved", form);
            // Each of the three controls is changed after the snapshot, so the asserts below can
            // only pass if applySnapshot restores all of them.
            form.Controls["name"].Text = "Grace";
            ((CheckBox)form.Controls["remember"]).Checked = false;
            ((TreeView)form.Controls["folders"]).Nodes.Clear();

            snapshots.applySnapshot("saved", form);

            Assert.Equal("Ada", form.Controls["name"].Text);
            Assert.True(((CheckBox)form.Controls["remember"]).Checked);
            Assert.Equal(new[] { "Documents1", "Shared0" }, nodes(form.Controls["folders"]));
            // Restoring must also leave every control visible on the shown form.
            Assert.All(form.Controls.Cast<Control>(), control => Assert.True(control.Visible));
        }
    }

    [Fact]
    public void ASnapshotIsGivenAsANewFormOfClonesAndAnUnknownNameAsNull()
    {
        SnapshotManager snapshots = new SnapshotManager();
        using (Form form = newForm())
        {
            snapshots.takeSnapshot("saved", form);
            // The snapshot comes back as a separate Form that the using block disposes while the
            // original form stays in place.
            using (Form copy = snapshots.getSnapshot("saved"))
            {
                // A distinct instance with equal values shows the copy holds clones, not the
                // original controls.
                Assert.NotSame(form.Controls["name"], copy.Controls["name"]);
                Assert.Equal("Ada", copy.Controls["name"].Text);
                Assert.True(((CheckBox)copy.Controls["remember"]).Checked);
                Assert.Equal(new[] { "Documents1", "Shared0" }, nodes(copy.Controls["folders"]));
            }
        }
        // An unknown name must give null rather than throw.
        Assert.Null(snapshots.getSnapshot("unknown"));
    }

    [Fact]
    public void ControlsWithoutNamesDoNotStopTheSnapshot()
    {
        SnapshotManager snapshots = new SnapshotManager();
        using (Form form = new Form())
        {
            // Both text boxes have empty names; the snapshot must still be taken and be
            // retrievable.
            form.Controls.Add(new TextBox { Text = "Ada" });
            form.Controls.Add(new TextBox { Text = "Grace" });
            snapshots.takeSnapshot("saved", form);
            Assert.NotNull(snapshots.getSnapshot("saved"));
        }
    }

    [Fact]
    public void SettersFromAWorkerThreadReachTheControls()
    {
        ThreadSafeUIOperations ui = new ThreadSafeUIOperations();
        using (Form form = new Form())
        {
            Label status = new Label();
            Button signIn = new Button();
            TabControl tabs = new TabControl();
            tabs.TabPages.Add("one");
            tabs.TabPages.Add("two");
            ListView results = new ListView();
            CheckedListBox documents = new CheckedListBox();
            form.Controls.AddRange(new Control[] { status, signIn, tabs, results, documents });
            form.Show();

            // A thread other than the one that created the controls, so every setter has to cross
            // threads.
            Thread worker = new Thread(() =>
            {
                ui.SetText(status, "Signed in");
                ui.SetEnabled(signIn, false);
                ui.SetVisible(status, false);
                ui.SetForeColor(status, Color.Red);
                ui.SetTab(tabs, 1);
                ui.AddSimpleListBoxItem(results, new ListViewItem("Budget"));
                ui.AddListBoxItem(documents, "Budget", true);
                ui.AddListBoxItem(documents, "Notes", false);
            });
            worker.Start();
            worker.Join();
            // Join only waits for the worker; DoEvents then runs messages queued for this thread
            // before the controls are read.
            Application.DoEvents();

            Assert.Equal("Signed in", status.Text);
            Assert.False(signIn.Enabled);
            Assert.False(status.Visible);
            Assert.Equal(Color.Red, status.ForeColor);
            Assert.Equal(1, tabs.SelectedIndex);
            Assert.Equal("Budget", results.Items[0].Text);
            // The checked flag passed with each item must land at that item's index: Budget
            // checked at 0, Notes unchecked at 1.
            Assert.True(documents.GetItemChecked(0));
            Assert.False(documents.GetItemChecked(1));
        }
    }
}
