/*
 * Drives the main menu by index, with View Mode at 0, Fleet Manager Setup at 2 and History at 3,
 * on the UI thread through Fleet.On. It checks the list's view modes and default layout, saving
 * and cancelling the setup box, and clearing all cart data.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DalraLix.Tests
{
    public class MenuTests : FleetTest
    {
        static ToolStripItem Menu(int menu, int item)
        {
            return Fleet.On(() => ((ToolStripMenuItem)Fleet.Form.menuStrip1.Items[menu]).DropDownItems[item]);
        }

        [Fact]
        public void ViewModeSwitchesIconAndListViewAndRestoresTheDefaultLayout()
        {
            Fleet.CheckIn(Fleet.Cart("vm-1", 7));
            Fleet.Refresh();
            Fleet.On(() => Menu(0, 0).PerformClick());
            Assert.Equal(View.Tile, Fleet.On(() => form.listViewClass.listView.View));
            Fleet.On(() => Menu(0, 1).PerformClick());
            Assert.Equal(View.Details, Fleet.On(() => form.listViewClass.listView.View));
            Assert.NotNull(Fleet.Row("vm-1"));

            // USERNAME is moved to position 2; item 2 of View Mode must put it back at position 5.
            Fleet.On(() => form.listViewClass.listView.Columns["USERNAME"].DisplayIndex = 2);
            Fleet.On(() => Menu(0, 2).PerformClick());
            Assert.Equal(5, Fleet.On(() => form.listViewClass.listView.Columns["USERNAME"].DisplayIndex));
        }

        [Fact]
        public void SetupSaveWritesTheConfigurationAndCancelRestoresIt()
        {
            SetupBox setup = form.setupBox;
            ComboBox interval = Fleet.Field<ComboBox>(setup, "heartbeatIntervalComboBox");
            Fleet.On(() =>
            {
                // Item 2 of the strip opens the setup box itself, with no drop-down; its fields
                // are private and are reached by reflection.
                form.menuStrip1.Items[2].PerformClick();
                Assert.True(setup.Visible);
                interval.Text = "5 minutes";
                setup.colorSchemeComboBox.SelectedItem = "Desert View";
                // Close saves: the data file exists, group 0 holds the chosen interval, and Desert
                // View makes the list background Tan.
                Fleet.Field<Button>(setup, "setupCloseButton").PerformClick();
            });
            Assert.False(setup.Visible);
            Assert.True(File.Exists(TopForm.data_file));
            Assert.Equal("5 minutes", TopForm.groups[0].Heartbeat_Interval);
            Assert.Equal(Color.Tan, Fleet.On(() => form.listViewClass.listView.BackColor));

            Fleet.On(() =>
            {
                form.menuStrip1.Items[2].PerformClick();
                interval.Text = "10 minutes";
                // Cancel puts back the saved 5 minutes over the unsaved 10 minutes.
                Fleet.Field<Button>(setup, "setupCancelButton").PerformClick();
                Assert.Equal("5 minutes", interval.Text);

                // The last round saves 1 minute and Silver Fox, which the tests sharing this Fleet
                // Manager then run with.
                form.menuStrip1.Items[2].PerformClick();
                interval.Text = "1 minute";
                setup.colorSchemeComboBox.SelectedItem = "Silver Fox";
                Fleet.Field<Button>(setup, "setupCloseButton").PerformClick();
            });
        }

        [Fact]
        public void ResetCartsDataEmptiesTheList()
        {
            Fleet.CheckIn(Fleet.Cart("rs-1", 7));
            Fleet.Refresh();
            Assert.NotNull(Fleet.Row("rs-1"));
            // History item 0 empties the check-in list, its copy and the list view.
            Fleet.On(() => Menu(3, 0).PerformClick());
            Assert.Empty(CheckinServer.carts);
            Assert.Empty(CartsCopy.cartsCopy);
            Assert.Equal(0, Fleet.On(() => form.listViewClass.listView.Items.Count));
        }
    }
}
