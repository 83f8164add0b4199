/*
 * Runs the report workflow from a report-picker dialog. After OK, the first checked option, tested
 * in a fixed order, selects a SQL query and a typed dataset. The dataset is filled through the
 * main form's dataStore.fillDataSet and handed to a matching report form, which opens without
 * blocking. While the query runs, the main list view shows a wait cursor, and the previous cursor
 * is put back afterwards.
 */
using System;
using System.Windows.Forms;

namespace DalraLix
{
    class ReportMgr
    {
        /// <summary>
        /// Options are tested in this order: cart volts, battery cycles, recharge events, battery
        /// capacity. Only the first checked one runs. On Cancel, or when no option is checked, only
        /// the picker is disposed.
        /// </summary>
        internal void ShowRptSelect()
        {
            // Each branch sets these two values. The query and the table name are passed together
            // to fillDataSet.
            String selectionString = "";
            String tableName = "";

            ReportSel rptSelDlg = new ReportSel();

            if (rptSelDlg.ShowDialog() == DialogResult.OK)
            {

                // if they selected the Cart Voltage Report, show the cart selection dialog 
                if (rptSelDlg.CartVoltsButton.Checked == true)
                {
                    // The cart report needs a second dialog to choose one cart. This dialog is
                    // disposed after its branch whether or not the user pressed OK.
                    CartSelect cartSelDlg = new CartSelect();

                    if (cartSelDlg.ShowDialog() == DialogResult.OK)
                    {
                        // one to change the cursor to an hour glass when recalling the data and updating the label
                        System.Windows.Forms.Cursor tempCursor = ProgramMain.topForm.listViewClass.listView.Cursor;
                        ProgramMain.topForm.listViewClass.listView.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                        CartVoltsDataSet myRptDS = new CartVoltsDataSet();

                        // Single quotes are doubled so the name stays inside the SQL literal, e.g.
                        // Cart's becomes Cart''s. A null name becomes an empty string.
                        String safeCartName = (cartSelDlg.cartName ?? "").Replace("'", "''");
                        // The ID is looked up from the cart name and then placed, as a quoted
                        // literal, in the CartsInfo query below.
                        int cartID = ProgramMain.topForm.dataStore.getDBInt("SELECT ID FROM CartName WHERE cartname = '" + safeCartName + "'");

                        selectionString = "SELECT * FROM CartsInfo WHERE CartID = '" + cartID.ToString() + "'";
                        tableName = "CartsInfo";

                        ProgramMain.topForm.dataStore.fillDataSet(selectionString, myRptDS, tableName);

                        // The report form receives the unescaped name from the dialog, not
                        // safeCartName.
                        CartVoltsReportForm1 cvDlg = new CartVoltsReportForm1(myRptDS, cartSelDlg.cartName);
                        // Show returns at once, so the cursor is restored as soon as the form
                        // opens, not when it closes.
                        cvDlg.Show();

                        ProgramMain.topForm.listViewClass.listView.Cursor = tempCursor;
                    }
                    cartSelDlg.Dispose();
                }
                else if (rptSelDlg.BattCycButton.Checked == true)
                {
                    // Process Battery Replace Cycle Report Query
                    // one to change the cursor to an hour glass when recalling the data and updating the label
                    System.Windows.Forms.Cursor tempCursor = ProgramMain.topForm.listViewClass.listView.Cursor;
                    ProgramMain.topForm.listViewClass.listView.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                    BattCyclesDataSet1 battCyclesRptDS = new BattCyclesDataSet1();

                    // The join pairs each BatteryStats row's cycle count with its cart's name from
                    // CartName.
                    selectionString = "SELECT BatteryStats.BatteryCycles, CartName.cartname FROM BatteryStats INNER JOIN " +
                           "CartName ON BatteryStats.CartID = CartName.ID";
                    tableName = "BattCycles";

                    ProgramMain.topForm.dataStore.fillDataSet(selectionString, battCyclesRptDS, tableName);

                    BattCyclesReportForm1 bcDlg = new BattCyclesReportForm1(battCyclesRptDS);
                    bcDlg.Show();

                    ProgramMain.topForm.listViewClass.listView.Cursor = tempCursor;
                }
                else if (rptSelDlg.RechargeCycButton.Checked == true)
                {
                    // Process Recharge Events Report Query
                    // one to change the cursor to an hour glass when recalling the data and updating the label
                    System.Windows.Forms.Cursor tempCursor = ProgramMain.topForm.listViewClass.listView.Cursor;
                    ProgramMain.topForm.listViewClass.listView.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                    RechargeEvtDataSet rechargeEventsRptDS = new RechargeEvtDataSet();

                    // The join adds the cart name to each recharge event's start and end times and
                    // capacities. Rows are filtered on EndCapacity in the WHERE clause.
                    selectionString = "SELECT     RechargeEvents.ID, CartName.cartname, RechargeEvents.StartRechargeTime, "+
                                      "RechargeEvents.StartCapacity, RechargeEvents.EndRechargeTime, RechargeEvents.EndCapacity "+
                                      "FROM RechargeEvents INNER JOIN  "+
                                      "CartName ON RechargeEvents.CartID = CartName.ID WHERE EndCapacity <> \'NULL\' ";


                    tableName = "RechargeEvts";

                    ProgramMain.topForm.dataStore.fillDataSet(selectionString, rechargeEventsRptDS, tableName);

                    RechargeEventsReportForm1 reDlg = new RechargeEventsReportForm1(rechargeEventsRptDS);
                    reDlg.Show();

                    ProgramMain.topForm.listViewClass.listView.Cursor = tempCursor;
                }

                else if (rptSelDlg.BattCapButton.Checked == true)
                {

                    // Process Battery Capacity Report Query

                    // one to change the cursor to an hour glass when recalling the data and updating the label
                    System.Windows.Forms.Cursor tempCursor = ProgramMain.topForm.listViewClass.listView.Cursor;
                    ProgramMain.topForm.listViewClass.listView.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                    // Selects capacity and cart name for rows whose BatteryCapacity passes the <
                    // '100' comparison.
                    selectionString = "SELECT  BatteryCapacity, cartname FROM BatteryStats inner join CartName on CartName.ID = BatteryStats.CartID WHERE " +
                                      " (BatteryCapacity < '100') ";

                     
                    // Unlike the other branches, this dataset is created after the query string.
                    // The order does not matter, because the query is only text until fillDataSet
                    // runs.
                    BattCapDataSet battCapRptDS = new BattCapDataSet();
                    tableName = "BattCapacity";

                    ProgramMain.topForm.dataStore.fillDataSet(selectionString, battCapRptDS, tableName);

                    BattCapReportForm1 bcDlg = new BattCapReportForm1(battCapRptDS);
                    bcDlg.Show();

                    ProgramMain.topForm.listViewClass.listView.Cursor = tempCursor;
                }
            }
            // The picker's checked states must be read before this call. Disposal happens whether
            // the dialog returned OK or not.
            rptSelDlg.Dispose();
        }
    }
}
