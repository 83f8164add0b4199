/*
 * Checks the History menu's reports and its stored-rows view against carts that the refresh has
 * saved to the database. KnownRows checks carts in over two refreshes and waits for each
 * background save, so the database holds rows from both rounds. Report works the report chooser
 * through WithDialogs: the menu click runs on the UI thread while the answers, run on the test
 * thread, pick a radio button and answer any later dialog. The report's grid table is then taken
 * and the form closed, so the next report finds exactly one form of its type.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DalraLix.Tests
{
    public class HistoryTests : FleetTest
    {
        /// <summary>Carts saved by the refresh: rp-a low, rp-b full, rp-c a finished recharge, rp-d still recharging.</summary>
        void KnownRows()
        {
            // Capacity and cycles are set per cart so the report rows can be told apart, such as
            // rp-a at 40 and rp-b at 100 in the capacity report.
            Fleet.CheckIn(Fleet.Cart("rp-a", 7, capacity: 40, cycles: 111));
            Fleet.CheckIn(Fleet.Cart("rp-b", 7, capacity: 100, cycles: 222));
            Fleet.CheckIn(Fleet.Cart("rp-c", 6, capacity: 20));
            Fleet.CheckIn(Fleet.Cart("rp-d", 6, capacity: 25));
            // Refresh waits for an earlier save before its tick; this second wait lets the save
            // started by this tick end before the next check-ins change the carts.
            Fleet.Refresh();
            Fleet.WaitForSave();
            // Second round: rp-a goes from 7 to 5, rp-c from 6 to 7, and rp-d stays at 6 with a
            // new capacity; rp-b does not check in again.
            Fleet.CheckIn(Fleet.Cart("rp-a", 5, capacity: 40, cycles: 111));
            Fleet.CheckIn(Fleet.Cart("rp-c", 7, capacity: 90));
            Fleet.CheckIn(Fleet.Cart("rp-d", 6, capacity: 30));
            Fleet.Refresh();
            Fleet.WaitForSave();
        }

        /// <summary>
        /// Index 3 of the menu strip is History, as the menu names in StartTests show; item is a
        /// position in its drop-down.
        /// </summary>
        static ToolStripItem HistoryMenu(int item)
        {
            return Fleet.On(() => ((ToolStripMenuItem)Fleet.Form.menuStrip1.Items[3]).DropDownItems[item]);
        }

        /// <summary>
        /// The first answer checks the radio button field named by button and presses OK; the more
        /// actions then answer later dialogs in order, such as the cart chooser of the volts
        /// report.
        /// </summary>
        internal static DataTable Report<T>(string button, params Action[] more) where T : ReportForm
        {
            Fleet.WithDialogs(() => HistoryMenu(3).PerformClick(), new Action[] {
                () => Fleet.Answer<ReportSel>(r => { Fleet.Field<RadioButton>(r, button).Checked = true; Fleet.Field<Button>(r, "okButton").PerformClick(); }) }
                .Concat(more).ToArray());
            // Runs after WithDialogs has returned, so the report is open; Single throws if no form
            // or several of type T are open, which is why each report is closed here.
            return Fleet.On(() =>
            {
                T report = Application.OpenForms.OfType<T>().Single();
                var table = (DataTable)report.reportGrid.DataSource;
                report.Close();
                return table;
            });
        }

        /// <summary>
        /// Values are turned to text in the table's row order, so numbers and strings compare
        /// alike.
        /// </summary>
        internal static string[] Column(DataTable t, string name)
        {
            return t.Rows.Cast<DataRow>().Select(r => r[name].ToString()).ToArray();
        }

        [Fact]
        public void EachReportShowsTheRowsOfItsQuery()
        {
            KnownRows();
            // Only rp-a is chosen, so its two saved rows come back in order: status 7 from the
            // first round, then 5.
            DataTable volts = Report<CartVoltsReportForm1>("CartVoltsButton", () => Fleet.Answer<CartSelect>(c =>
            {
                ListBox carts = Fleet.Field<ListBox>(c, "cartListBox");
                carts.SelectedItem = "rp-a";
                Fleet.Field<Button>(c, "okButton").PerformClick();
            }));
            Assert.Equal(2, volts.Rows.Count);
            Assert.Equal(new[] { "7", "5" }, Column(volts, "CurrentCartStatus"));

            // rp-b checked in once, with 222 cycles, so its single row holds that count.
            DataTable cycles = Report<BattCyclesReportForm1>("BattCycButton");
            Assert.Contains("rp-a", Column(cycles, "cartname"));
            Assert.Equal("222", cycles.Rows.Cast<DataRow>().Single(r => r["cartname"].ToString() == "rp-b")["BatteryCycles"].ToString());

            // rp-c went from 6 to 7 between the rounds and is listed; rp-d stayed at 6 and is not.
            DataTable recharges = Report<RechargeEventsReportForm1>("RechargeCycButton");
            Assert.Contains("rp-c", Column(recharges, "cartname"));
            Assert.DoesNotContain("rp-d", Column(recharges, "cartname"));

            // rp-a, at capacity 40, is expected in this report, and rp-b, at 100, is not.
            DataTable capacity = Report<BattCapReportForm1>("BattCapButton");
            Assert.Contains("rp-a", Column(capacity, "cartname"));
            Assert.DoesNotContain("rp-b", Column(capacity, "cartname"));

            // Cancel shows nothing.
            Fleet.WithDialogs(() => HistoryMenu(3).PerformClick(), () => Fleet.Answer<ReportSel>(r => Fleet.Field<Button>(r, "cancelButton").PerformClick()));
            Assert.Empty(Fleet.On(() => Application.OpenForms.OfType<ReportForm>().ToList()));
        }

        [Fact]
        public void ViewCartsHistoryShowsTheStoredRows()
        {
            KnownRows();
            // The expected count comes from the database itself, so it holds however many rows
            // earlier tests have saved in the shared database.
            int stored = Fleet.On(() => form.dataStore.getDBInt("SELECT COUNT(*) FROM CartsInfo"));
            // Only the item lookup runs through On; the view then opens by itself, so the loop
            // polls OpenForms for up to 200 × 50 ms, about ten seconds.
            HistoryMenu(1).PerformClick();
            DBView view = null;
            for (int i = 0; i < 200 && view == null; i++)
            {
                Thread.Sleep(50);
                view = Fleet.On(() => Application.OpenForms.OfType<DBView>().FirstOrDefault());
            }
            Assert.NotNull(view);
            try
            {
                // The grid is filled while the view loads, on its own thread.
                int shown = 0;
                // The Sleep sits in the loop's increment, so each read is followed by a 50 ms
                // pause; the loop gives up after 100 reads and the Assert then reports the last
                // count.
                for (int i = 0; i < 100 && shown != stored; i++, Thread.Sleep(50))
                    shown = (int)view.Invoke(new Func<int>(() => view.dataGridView1.Rows.Count));
                Assert.Equal(stored, shown);
                // Cells are read through view.Invoke, on the thread that owns the view.
                view.Invoke(new Action(() =>
                {
                    DataGridView grid = view.dataGridView1;
                    Assert.True(grid.ColumnHeadersVisible);
                    DataGridViewRow rpd = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["cartname"].Value == "rp-d");
                    // Single expects exactly one stored row for rp-d, the one with the first-round
                    // capacity 25 rather than 30; its status shows the name Recharging, and the
                    // user is nurse, the Cart default.
                    Assert.Equal("Recharging", rpd.Cells["status"].Value);
                    Assert.Equal("25", rpd.Cells["capacity"].Value.ToString());
                    Assert.Equal("nurse", rpd.Cells["loggin"].Value);
                }));
            }
            finally
            {
                // Closing in finally keeps a failed check from leaving the view open for later
                // tests.
                view.Invoke(new Action(() => view.Close()));
            }
            // Waits up to 100 × 50 ms for TopForm.bSqlDataBusy to clear, then expects the main
            // form and its cart configuration to be enabled again.
            for (int i = 0; i < 100 && TopForm.bSqlDataBusy; i++)
                Thread.Sleep(50);
            Assert.False(TopForm.bSqlDataBusy);
            Assert.True(Fleet.On(() => form.Enabled && form.cartConfig.Enabled));
        }
    }
}
