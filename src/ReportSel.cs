/*
 * Lets the user pick one report by radio button. Cart Voltage starts checked, so a choice exists
 * from the start. The buttons are internal so the opener can read which one is Checked after OK
 * closes with DialogResult.OK. Cancel closes with DialogResult.Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalraLix
{
    /// <summary>
    /// Picks one of the four reports that ReportMgr runs.
    /// </summary>
    internal class ReportSel : Form
    {
        private IContainer components;
        private GroupBox reportsGroupBox;
        internal RadioButton CartVoltsButton;
        internal RadioButton BattCycButton;
        internal RadioButton RechargeCycButton;
        internal RadioButton BattCapButton;
        private Button okButton;
        private Button cancelButton;

        internal ReportSel()
        {
            InitializeComponent();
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
            reportsGroupBox = new GroupBox();
            CartVoltsButton = new RadioButton();
            BattCycButton = new RadioButton();
            RechargeCycButton = new RadioButton();
            BattCapButton = new RadioButton();
            okButton = new Button();
            cancelButton = new Button();
            reportsGroupBox.SuspendLayout();
            SuspendLayout();
            CartVoltsButton.AutoSize = true;
            CartVoltsButton.Checked = true;
            CartVoltsButton.Location = new Point(15, 22);
            CartVoltsButton.Name = "CartVoltsButton";
            CartVoltsButton.TabIndex = 0;
            CartVoltsButton.TabStop = true;
            CartVoltsButton.Text = "Cart Voltage";
            CartVoltsButton.UseVisualStyleBackColor = true;
            BattCycButton.AutoSize = true;
            BattCycButton.Location = new Point(15, 47);
            BattCycButton.Name = "BattCycButton";
            BattCycButton.TabIndex = 1;
            BattCycButton.Text = "Battery Cycles";
            BattCycButton.UseVisualStyleBackColor = true;
            RechargeCycButton.AutoSize = true;
            RechargeCycButton.Location = new Point(15, 72);
            RechargeCycButton.Name = "RechargeCycButton";
            RechargeCycButton.TabIndex = 2;
            RechargeCycButton.Text = "Recharge Events";
            RechargeCycButton.UseVisualStyleBackColor = true;
            BattCapButton.AutoSize = true;
            BattCapButton.Location = new Point(15, 97);
            BattCapButton.Name = "BattCapButton";
            BattCapButton.TabIndex = 3;
            BattCapButton.Text = "Battery Capacity";
            BattCapButton.UseVisualStyleBackColor = true;
            reportsGroupBox.Controls.Add(CartVoltsButton);
            reportsGroupBox.Controls.Add(BattCycButton);
            reportsGroupBox.Controls.Add(RechargeCycButton);
            reportsGroupBox.Controls.Add(BattCapButton);
            reportsGroupBox.Location = new Point(12, 12);
            reportsGroupBox.Name = "reportsGroupBox";
            reportsGroupBox.Size = new Size(200, 128);
            reportsGroupBox.TabIndex = 0;
            reportsGroupBox.TabStop = false;
            reportsGroupBox.Text = "Reports";
            okButton.Location = new Point(12, 150);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 1;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler(okButton_Click);
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(137, 150);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 2;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            AcceptButton = okButton;
            CancelButton = cancelButton;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(224, 185);
            Controls.Add(reportsGroupBox);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ReportSel";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Select Report";
            reportsGroupBox.ResumeLayout(false);
            reportsGroupBox.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
