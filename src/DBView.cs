/*
 * Shows every CartsInfo record, joined with cart, user and battery data, in a read-only grid built
 * on the first Load. Closing by the user only hides the form, so Load does not run again and later
 * shows keep the first rows. The columns start hidden and become visible only after the query
 * runs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace DalraLix
{
    public partial class DBView : Form
    {
        public DBView()
        {
            InitializeComponent();
            // The Load handler is attached here rather than in the designer code.
            this.Load += new EventHandler(DBView_Load);
        }
        private void Form1_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling a user's close keeps the form and its grid for reuse; an exit or a
            // shutdown closes it.
            if (e is FormClosingEventArgs closing && closing.CloseReason != CloseReason.UserClosing)
                return;
            this.Hide();
            e.Cancel = true;
        }

        /// <summary>
        /// Fills the grid with one row per CartsInfo record, with the cart and user names, the
        /// status name and the cart's battery dates and cycles.
        /// </summary>
        private void DBView_Load(object sender, EventArgs e)
        {
            // When dataStore is null, no CartsInfo table exists, so the grid shows its headers
            // with no rows.
            DataSet history = new DataSet();
            if (ProgramMain.topForm.dataStore != null)
                ProgramMain.topForm.dataStore.fillDataSet("SELECT CartsInfo.DateTicks, CartsInfo.TimeStamp, CartName.cartname, UserName.username, " +
                    "CartsInfo.GroupID, CartsInfo.CurrentCartStatus, CartsInfo.TimeRemaining, CartsInfo.BatteryCapacity, CartsInfo.LoadCurrent, " +
                    "CartsInfo.BatteryVoltage, CartsInfo.CycleXtenderLevel, BatteryStats.BatteryStartDate, BatteryStats.BatteryReplDate, " +
                    "CartsInfo.CyclesPerDay, BatteryStats.BatteryCycles, CartsInfo.ElapsedTime FROM CartsInfo " +
                    "LEFT JOIN CartName ON CartsInfo.CartID = CartName.ID LEFT JOIN UserName ON CartsInfo.UserID = UserName.ID " +
                    "LEFT JOIN BatteryStats ON CartsInfo.CartID = BatteryStats.CartID ORDER BY CartsInfo.DateTicks", history, "CartsInfo");

            foreach (DataGridViewColumn column in dataGridView1.Columns)
                column.Visible = true;
            dataGridView1.ColumnHeadersVisible = true;
            if (!history.Tables.Contains("CartsInfo"))
                return;

            int sequence = 0;
            foreach (DataRow row in history.Tables["CartsInfo"].Rows)
            {
                // The query's sixteen columns line up with the grid's sixteen columns in order.
                // DateTicks in cell 0 is replaced with a running count, so the first row shows 1.
                object[] cells = row.ItemArray;
                cells[0] = ++sequence;
                // The status number is shown as its CartStatus name. A number with no matching
                // member shows as digits.
                if (cells[5] != DBNull.Value)
                    cells[5] = ((CartStatus)Convert.ToInt32(cells[5])).ToString();
                // ElapsedTime is taken as a tick count and subtracted from the row's DateTicks.
                // For example, a difference of 36,000,000,000 ticks shows as "0.01:00:00". A null
                // or zero value leaves the cell empty.
                long offlineSince = (cells[15] == DBNull.Value) ? 0 : Convert.ToInt64(cells[15]);
                cells[15] = (offlineSince == 0) ? "" : new TimeSpan(Convert.ToInt64(row[0]) - offlineSince).ToString(@"d\.hh\:mm\:ss");
                dataGridView1.Rows.Add(cells);
            }
        }
    }
}
