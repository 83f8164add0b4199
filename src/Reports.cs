/*
 * Shows report results. Four empty DataSet subclasses give each report its own type. ReportForm
 * shows one table in a read-only grid that fills the window and sizes its columns to their cells.
 * Each report form picks its table by a fixed name and sets the title; the cart voltage form
 * appends the cart name, giving for example "Cart Voltage Report: Cart7".
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DalraLix
{
    // The data sets that WelvevikDataStor.fillDataSet fills for ReportMgr's four reports.
    class CartVoltsDataSet : DataSet { }
    class BattCyclesDataSet1 : DataSet { }
    class RechargeEvtDataSet : DataSet { }
    class BattCapDataSet : DataSet { }

    /// <summary>
    /// A report window: its title and the rows and columns of one table.
    /// </summary>
    class ReportForm : Form
    {
        private IContainer components;
        internal DataGridView reportGrid;

        /// <summary>
        /// The table is bound as given. If the named table is missing from the data set,
        /// Tables[name] gives null and the grid shows no rows.
        /// </summary>
        internal ReportForm(string title, DataTable table)
        {
            InitializeComponent();
            Text = title;
            reportGrid.DataSource = table;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            reportGrid = new DataGridView();
            ((ISupportInitialize)reportGrid).BeginInit();
            SuspendLayout();
            reportGrid.AllowUserToAddRows = false;
            reportGrid.AllowUserToDeleteRows = false;
            reportGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            reportGrid.Dock = DockStyle.Fill;
            reportGrid.Name = "reportGrid";
            reportGrid.ReadOnly = true;
            reportGrid.TabIndex = 0;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(640, 400);
            Controls.Add(reportGrid);
            Name = "ReportForm";
            StartPosition = FormStartPosition.CenterParent;
            ((ISupportInitialize)reportGrid).EndInit();
            ResumeLayout(false);
        }
    }

    class CartVoltsReportForm1 : ReportForm
    {
        internal CartVoltsReportForm1(CartVoltsDataSet dataSet, string cartName)
            : base("Cart Voltage Report: " + cartName, dataSet.Tables["CartsInfo"]) { }
    }

    class BattCyclesReportForm1 : ReportForm
    {
        internal BattCyclesReportForm1(BattCyclesDataSet1 dataSet)
            : base("Battery Cycles Report", dataSet.Tables["BattCycles"]) { }
    }

    class RechargeEventsReportForm1 : ReportForm
    {
        internal RechargeEventsReportForm1(RechargeEvtDataSet dataSet)
            : base("Recharge Events Report", dataSet.Tables["RechargeEvts"]) { }
    }

    class BattCapReportForm1 : ReportForm
    {
        internal BattCapReportForm1(BattCapDataSet dataSet)
            : base("Battery Capacity Report", dataSet.Tables["BattCapacity"]) { }
    }
}
