/*
 * Drives the main form's tree, list and help menus on the UI thread and answers the dialogs they
 * open. A group is added under the top tree node, saved to and reloaded from data_file, then
 * deleted. The cart context menu toggles monitoring and its colours. The column chooser sets a
 * column's width to zero and back, and the help menu opens the About box and a Reader Error box.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DalraLix.Tests
{
    public class DialogTests : FleetTest
    {
        static TreeNode Child(TreeNode parent, string text)
        {
            // Searches only direct children and returns null when none has that text.
            return parent.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == text);
        }

        [Fact]
        public void GroupsAreAddedSavedRestoredAndDeleted()
        {
            TreeNode carts = Fleet.On(() => form.CartTreeClass.treeView.Nodes[0]);
            // The node menu acts on tnode, so it is set to the top node before its first item
            // opens GroupAdd.
            Fleet.On(() => form.CartTreeClass.nodemenu.tnode = carts);
            Fleet.WithDialogs(() => form.CartTreeClass.nodemenu.cmenu.MenuItems[0].PerformClick(),
                () => Fleet.Answer<GroupAdd>(g => { Fleet.Field<TextBox>(g, "groupNameTextBox").Text = "West"; Fleet.Field<Button>(g, "okButton").PerformClick(); }));
            Assert.NotNull(Fleet.On(() => Child(carts, "West")));

            // Saved to FMCONFIG.DATA as closing does, read back as the next start does.
            Fleet.On(() =>
            {
                // A new SetupBox is created and disposed at once, used only for what its
                // constructor does with the saved list.
                SetupBox.SaveList(TopForm.groups, TopForm.data_file);
                new SetupBox().Dispose();
                Assert.Contains(TopForm.groups[0].cartsNode.children, n => n.nodename == "West");
                // Clearing the tree and calling UpdateTreeView(true) rebuilds it from
                // TopForm.groups, so West reappearing shows it came through the save.
                form.CartTreeClass.treeView.Nodes[0].Nodes.Clear();
                form.CartTreeClass.UpdateTreeView(true);
            });
            carts = Fleet.On(() => form.CartTreeClass.treeView.Nodes[0]);
            TreeNode west = Fleet.On(() => Child(carts, "West"));
            Assert.NotNull(west);

            // The second node menu item removes the group from both the tree and groups[0].
            Fleet.On(() => { form.CartTreeClass.nodemenu.tnode = west; form.CartTreeClass.nodemenu.cmenu.MenuItems[1].PerformClick(); });
            Assert.Null(Fleet.On(() => Child(carts, "West")));
            Assert.DoesNotContain(TopForm.groups[0].cartsNode.children, n => n.nodename == "West");
        }

        [Fact]
        public void CartMenuTurnsMonitoringOnAndOff()
        {
            Fleet.CheckIn(Fleet.Cart("mo-1", 7));
            Fleet.Refresh();
            // The node is looked up by key on every call, searching all levels.
            Func<TreeNode> node = () => Fleet.On(() => form.CartTreeClass.treeView.Nodes.Find("mo-1", true).First());
            // The first cart menu item toggles monitoring for cartname, and clicking it again
            // turns monitoring off.
            Fleet.On(() => { form.CartTreeClass.cartmenu.cartname = "mo-1"; form.CartTreeClass.cartmenu.cmenu.MenuItems[0].PerformClick(); });
            Assert.True(TopForm.groups[0].IsMonitored("mo-1"));
            // A monitored cart shows LightGoldenrodYellow in the tree, while the list row's second
            // cell keeps the default colour; unmonitored, the node turns WhiteSmoke.
            Assert.Equal(Color.LightGoldenrodYellow, node().BackColor);
            Assert.Equal(Control.DefaultForeColor, Fleet.Row("mo-1").SubItems[1].BackColor);

            Fleet.On(() => form.CartTreeClass.cartmenu.cmenu.MenuItems[0].PerformClick());
            Assert.False(TopForm.groups[0].IsMonitored("mo-1"));
            Assert.Equal(Color.WhiteSmoke, node().BackColor);
        }

        [Fact]
        public void ColumnChooserHidesAndShowsAListColumn()
        {
            // Opens the column chooser from the list's context menu, sets checkbox 10 (Batt. Volt)
            // and presses OK.
            Action<bool> choose = visible => Fleet.WithDialogs(() => form.listViewClass.cmenu.cmenu.MenuItems[0].PerformClick(),
                () => Fleet.Answer<ColumnSelect>(c =>
                {
                    CheckBox volts = Fleet.Field<CheckBox[]>(c, "columnCheckBoxes")[10];
                    Assert.Equal("Batt. Volt", volts.Text);
                    volts.Checked = visible;
                    Fleet.Field<Button>(c, "okButton").PerformClick();
                }));
            choose(false);
            // Hiding a column sets its width to zero, while other columns keep their width.
            Assert.Equal(0, Fleet.On(() => form.listViewClass.listView.Columns["BATTVOLTS"].Width));
            Assert.NotEqual(0, Fleet.On(() => form.listViewClass.listView.Columns["CARTNAME"].Width));
            choose(true);
            Assert.NotEqual(0, Fleet.On(() => form.listViewClass.listView.Columns["BATTVOLTS"].Width));
        }

        [Fact]
        public void HelpOpensAboutAndReportsAMissingGuide()
        {
            ToolStripMenuItem help = Fleet.On(() => (ToolStripMenuItem)form.menuStrip1.Items[4]);
            // The third help entry opens the About box without blocking, so it is found among the
            // open forms.
            Fleet.On(() => help.DropDownItems[2].PerformClick());
            AboutBox about = Fleet.On(() => Application.OpenForms.OfType<AboutBox>().Single());
            Assert.Contains("Version 1.0.0", Fleet.On(() => string.Join(" ", about.Controls.Cast<Control>().Select(c => c.Text))));
            Fleet.On(() => Fleet.Field<Button>(about, "okButton").PerformClick());
            Assert.Empty(Fleet.On(() => Application.OpenForms.OfType<AboutBox>().ToList()));

            // The first help entry shows a Reader Error!! box, answered OK.
            Fleet.WithDialogs(() => help.DropDownItems[0].PerformClick(),
                () => Fleet.Answer<Form>(f => { Assert.Equal("Reader Error!!", f.Text); f.DialogResult = DialogResult.OK; }));
        }
    }
}
