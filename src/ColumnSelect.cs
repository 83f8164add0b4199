/*
 * Edits which list columns are visible. The constructor first has the list view save its current
 * layout into the Groups entries, then sets one check box per column from the first entry's flags.
 * OK closes with DialogResult.OK and Cancel with DialogResult.Cancel; neither writes anything
 * back. UpdateListDisplay copies the boxes into every entry's flags through the index order that
 * columnNames sets.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalraLix
{
    /// <summary>
    /// One check box per list column, from the Groups entries' visibility flags as the list shows
    /// them now. UpdateListDisplay writes the boxes back into the flags of every entry.
    /// </summary>
    internal class ColumnSelect : Form
    {
        /// <summary>
        /// Entry i here names check box i, matches visible[i] in the constructor and matches the
        /// flag assigned from columnCheckBoxes[i] in UpdateListDisplay, so adding or moving a
        /// column means changing all three together.
        /// </summary>
        private static readonly string[] columnNames = { "Cart Name", "Cart Status", "Time O/L", "GroupID", "UserName",
            "Batt. Start Date", "Batt. Cyc", "Cycles/Day", "Repl.Batt. Date", "Batt. Cap", "Batt. Volt", "Load Current",
            "R/T Remaining", "CycleXtr", "Ref Intrvl", "CCC Ver", "Adpt Ver", "Warn Time" };

        private IContainer components;
        private GroupBox columnsGroupBox;
        /// <summary>
        /// There is one box per columnNames entry, nine to a column: box i sits at x = 15 + (i / 9)
        /// * 150, y = 20 + (i % 9) * 23, so box 10 (Batt. Volt) is at (165, 43).
        /// </summary>
        private CheckBox[] columnCheckBoxes;
        private Button okButton;
        private Button cancelButton;

        internal ColumnSelect()
        {
            InitializeComponent();
            // saveColumnLayout gives every entry the same layout, so the first entry holds it.
            ProgramMain.topForm.listViewClass.saveColumnLayout();
            // TopForm.groups needs at least one entry here.
            Groups entry = TopForm.groups[0];
            bool[] visible = { entry.CartName_Visible, entry.CartStatus_Visible, entry.Time_OL_Visible, entry.Group_ID_Visible,
                entry.UserName_Visible, entry.Batt_Start_Visible, entry.Batt_Cycles_Visible, entry.Cycles_Per_Day_Visible,
                entry.Repl_Batt_Visible, entry.Batt_Cap_Visible, entry.Volts_Visible, entry.Current_Visible,
                entry.Runtime_Remaining_Visible, entry.CycleXtnder_Visible, entry.HeartbeatInterval_Visible,
                entry.CCC_Version_Visible, entry.Adapter_Version_Visible, entry.WarnDisplayTime_Visible };
            // visible has 18 items, as many as columnNames, so every box gets a value.
            for (int i = 0; i < visible.Length; i++)
                columnCheckBoxes[i].Checked = visible[i];
        }

        /// <summary>
        /// Every entry gets the same flags, not just the first one, which keeps them alike. OK
        /// itself only closes the dialog, so the flags change only when this method is called.
        /// </summary>
        internal void UpdateListDisplay()
        {
            foreach (Groups entry in TopForm.groups)
            {
                entry.CartName_Visible = columnCheckBoxes[0].Checked;
                entry.CartStatus_Visible = columnCheckBoxes[1].Checked;
                entry.Time_OL_Visible = columnCheckBoxes[2].Checked;
                entry.Group_ID_Visible = columnCheckBoxes[3].Checked;
                entry.UserName_Visible = columnCheckBoxes[4].Checked;
                entry.Batt_Start_Visible = columnCheckBoxes[5].Checked;
                entry.Batt_Cycles_Visible = columnCheckBoxes[6].Checked;
                entry.Cycles_Per_Day_Visible = columnCheckBoxes[7].Checked;
                entry.Repl_Batt_Visible = columnCheckBoxes[8].Checked;
                entry.Batt_Cap_Visible = columnCheckBoxes[9].Checked;
                entry.Volts_Visible = columnCheckBoxes[10].Checked;
                entry.Current_Visible = columnCheckBoxes[11].Checked;
                entry.Runtime_Remaining_Visible = columnCheckBoxes[12].Checked;
                entry.CycleXtnder_Visible = columnCheckBoxes[13].Checked;
                entry.HeartbeatInterval_Visible = columnCheckBoxes[14].Checked;
                entry.CCC_Version_Visible = columnCheckBoxes[15].Checked;
                entry.Adapter_Version_Visible = columnCheckBoxes[16].Checked;
                entry.WarnDisplayTime_Visible = columnCheckBoxes[17].Checked;
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            columnsGroupBox = new GroupBox();
            columnCheckBoxes = new CheckBox[columnNames.Length];
            okButton = new Button();
            cancelButton = new Button();
            columnsGroupBox.SuspendLayout();
            SuspendLayout();
            for (int i = 0; i < columnNames.Length; i++)
            {
                columnCheckBoxes[i] = new CheckBox();
                columnCheckBoxes[i].AutoSize = true;
                columnCheckBoxes[i].Location = new Point(15 + (i / 9) * 150, 20 + (i % 9) * 23);
                columnCheckBoxes[i].Name = "columnCheckBox" + i;
                columnCheckBoxes[i].TabIndex = i;
                columnCheckBoxes[i].Text = columnNames[i];
                columnCheckBoxes[i].UseVisualStyleBackColor = true;
                columnsGroupBox.Controls.Add(columnCheckBoxes[i]);
            }
            columnsGroupBox.Location = new Point(12, 12);
            columnsGroupBox.Name = "columnsGroupBox";
            columnsGroupBox.Size = new Size(300, 230);
            columnsGroupBox.TabIndex = 0;
            columnsGroupBox.TabStop = false;
            columnsGroupBox.Text = "Visible Columns";
            okButton.Location = new Point(12, 252);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 1;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler(okButton_Click);
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(237, 252);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 2;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            AcceptButton = okButton;
            CancelButton = cancelButton;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(324, 287);
            Controls.Add(columnsGroupBox);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ColumnSelect";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "View Columns";
            columnsGroupBox.ResumeLayout(false);
            columnsGroupBox.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
