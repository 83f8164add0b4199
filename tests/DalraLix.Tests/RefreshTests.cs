/*
 * Checks what one refresh, a heartbeat tick, does to the cart list: status text and colours, the
 * ageing of offline carts, the offline and low-battery tabs, the cart count and the event log. It
 * also checks column sorting, one row per cart when one name begins another, and refreshing
 * without a database. Offline carts are added straight to CheckinServer.carts under its lock, with
 * an elapsed time set a given number of hours back.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DalraLix.Tests
{
    public class RefreshTests : FleetTest
    {
        static void Offline(string name, double hoursAgo)
        {
            // hoursAgo 0 leaves elapsedTime at 0; otherwise it holds the ticks of that past
            // moment, so 2 gives now minus two hours, which the refresh shows as More_1_Hr.
            var c = new CartInfo { cartName = name, currentCartStatus = CartStatus.Off_Line, battCapacity = "50" };
            c.elapsedTime = hoursAgo == 0 ? 0 : DateTime.Now.AddHours(-hoursAgo).Ticks;
            lock (CheckinServer.carts)
                CheckinServer.carts.Add(c);
        }

        [Fact]
        public void RefreshAgesOfflineCartsAndFillsListTabsCountAndEventLog()
        {
            Fleet.CheckIn(Fleet.Cart("rf-on", 7));
            Fleet.CheckIn(Fleet.Cart("rf-low", 5));
            Offline("rf-off", 0);
            Offline("rf-1h", 2);
            Offline("rf-4h", 5);
            // Entries are counted first, so the check below needs exactly five more, as many as
            // the carts.
            int logged = Fleet.On(() => form.FMEventLog.Entries.Count);

            Fleet.Refresh();

            // Status 7 shows green and status 5 blue-violet; an offline cart with elapsedTime 0
            // stays Off_Line in black, 2 hours back ages to More_1_Hr in orange, and 5 hours back
            // to More_4_Hrs in red.
            Assert.Equal(Color.Green, Fleet.Row("rf-on").SubItems[2].BackColor);
            Assert.Equal(Color.BlueViolet, Fleet.Row("rf-low").SubItems[2].BackColor);
            Assert.Equal("Off_Line", Fleet.Row("rf-off").SubItems[2].Text);
            Assert.Equal(Color.Black, Fleet.Row("rf-off").SubItems[2].BackColor);
            Assert.Equal("More_1_Hr", Fleet.Row("rf-1h").SubItems[2].Text);
            Assert.Equal(Color.Orange, Fleet.Row("rf-1h").SubItems[2].BackColor);
            Assert.Equal("More_4_Hrs", Fleet.Row("rf-4h").SubItems[2].Text);
            Assert.Equal(Color.Red, Fleet.Row("rf-4h").SubItems[2].BackColor);
            Fleet.On(() =>
            {
                // OFFLINE counts the three offline or aged carts and BAT LOW the one status-5
                // cart; the tool strip counts all five carts.
                Assert.Equal("OFFLINE ( 3 )", form.tabPage1.Text);
                Assert.Equal("BAT LOW ( 1 )", form.tabPage2.Text);
                Assert.Contains(form.OFFVIEW.Items.Cast<ListViewItem>(), i => i.Text.StartsWith("rf-off"));
                Assert.Contains(form.OFFVIEW.Items.Cast<ListViewItem>(), i => i.Text.StartsWith("rf-4h"));
                Assert.Contains(form.BLVIEW.Items.Cast<ListViewItem>(), i => i.Text.StartsWith("rf-low"));
                Assert.Equal("5", form.toolStripCartNumber.Text);
                Assert.Equal(logged + 5, form.FMEventLog.Entries.Count);
            });

            // rf-on missed its check-in: it is offline at the next refresh.
            Fleet.CheckIn(Fleet.Cart("rf-low", 5));
            // Only rf-low checks in again, so rf-on joins the offline carts and the tab goes from
            // 3 to 4.
            Fleet.Refresh();
            Assert.Equal("Off_Line", Fleet.Row("rf-on").SubItems[2].Text);
            Assert.Equal("Batt_Low", Fleet.Row("rf-low").SubItems[2].Text);
            Assert.Equal("OFFLINE ( 4 )", Fleet.On(() => form.tabPage1.Text));
        }

        [Fact]
        public void ColumnClickSortsAscendingThenDescending()
        {
            Fleet.CheckIn(Fleet.Cart("so-a", 7, cycles: 900));
            Fleet.CheckIn(Fleet.Cart("so-b", 7, cycles: 40));
            Fleet.CheckIn(Fleet.Cart("so-c", 7, cycles: 300));
            Fleet.Refresh();
            // Lists the so- names in the current row order and ignores any other rows.
            Func<string> order = () => Fleet.On(() => string.Join(",", form.listViewClass.listView.Items.Cast<ListViewItem>()
                .Select(i => i.SubItems[1].Text).Where(n => n.StartsWith("so-"))));

            // The first click on BATTCY sorts cycles ascending, 40, 300, 900; a second click on it
            // reverses that; a click on CartName sorts ascending again.
            Fleet.On(() => form.listViewClass.ColumnClickHandler(null, new ColumnClickEventArgs((int)StatusListCols.BATTCY)));
            Assert.Equal("so-b,so-c,so-a", order());
            Fleet.On(() => form.listViewClass.ColumnClickHandler(null, new ColumnClickEventArgs((int)StatusListCols.BATTCY)));
            Assert.Equal("so-a,so-c,so-b", order());
            Fleet.On(() => form.listViewClass.ColumnClickHandler(null, new ColumnClickEventArgs((int)StatusListCols.CartName)));
            Assert.Equal("so-a,so-b,so-c", order());
        }

        [Fact]
        public void RefreshKeepsOneRowPerCartWhenANameBeginsAnother()
        {
            ListView list = form.listViewClass.listView;
            // The list's sorter is saved and put back in finally, as later tests share this list.
            System.Collections.IComparer sorter = Fleet.On(() => list.ListViewItemSorter);
            // Sorted by name descending, so pre-10's row comes before pre-1's.
            Fleet.On(() => list.ListViewItemSorter = new ListViewItemComparer((int)StatusListCols.CartName, false));
            try
            {
                // Two rounds, so the second refresh meets rows already listed; exactly one row for
                // each cart is expected, and pre-10 keeps its own status 5 as Batt_Low.
                for (int i = 0; i < 2; i++)
                {
                    Fleet.CheckIn(Fleet.Cart("pre-1", 7));
                    Fleet.CheckIn(Fleet.Cart("pre-10", 5));
                    Fleet.Refresh();
                }
                Assert.Equal(new[] { "pre-10", "pre-1" }, Fleet.On(() => list.Items.Cast<ListViewItem>()
                    .Select(i => i.SubItems[1].Text).Where(n => n.StartsWith("pre-")).ToArray()));
                Assert.Equal("Batt_Low", Fleet.Row("pre-10").SubItems[2].Text);
            }
            finally
            {
                Fleet.On(() => list.ListViewItemSorter = sorter);
            }
        }

        [Fact]
        public void RefreshWithoutDatabaseGoesOn()
        {
            // dataStore is null for two refreshes, one before and one after a check-in, and the
            // cart must still be listed; finally puts the store back for later tests.
            WelvevikDataStor store = form.dataStore;
            form.dataStore = null;
            try
            {
                Fleet.Refresh();
                Fleet.CheckIn(Fleet.Cart("nodb-1", 7));
                Fleet.Refresh();
                Assert.NotNull(Fleet.Row("nodb-1"));
            }
            finally
            {
                form.dataStore = store;
            }
        }
    }
}
