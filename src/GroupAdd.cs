/*
 * Asks for a group name. OK trims the text and closes with DialogResult.OK only if something is
 * left, leaving the trimmed name in rslt; for example, " Ward 3 " becomes "Ward 3". Cancel closes
 * with DialogResult.Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalraLix
{
    /// <summary>
    /// Asks for the name of a new group; on OK the name is in rslt.
    /// </summary>
    internal class GroupAdd : Form
    {
        internal string rslt = "";

        private IContainer components;
        private Label groupNameLabel;
        private TextBox groupNameTextBox;
        private Button okButton;
        private Button cancelButton;

        internal GroupAdd()
        {
            InitializeComponent();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            rslt = groupNameTextBox.Text.Trim();
            // A blank or all-space entry keeps the dialog open, with rslt set to "".
            if (rslt == "")
                return;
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
            groupNameLabel = new Label();
            groupNameTextBox = new TextBox();
            okButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            groupNameLabel.AutoSize = true;
            groupNameLabel.Location = new Point(12, 15);
            groupNameLabel.Name = "groupNameLabel";
            groupNameLabel.Size = new Size(70, 13);
            groupNameLabel.TabIndex = 0;
            groupNameLabel.Text = "Group Name:";
            groupNameTextBox.Location = new Point(95, 12);
            groupNameTextBox.Name = "groupNameTextBox";
            groupNameTextBox.Size = new Size(160, 20);
            groupNameTextBox.TabIndex = 1;
            okButton.Location = new Point(12, 45);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 2;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler(okButton_Click);
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(180, 45);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 3;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            AcceptButton = okButton;
            CancelButton = cancelButton;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(267, 80);
            Controls.Add(groupNameLabel);
            Controls.Add(groupNameTextBox);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "GroupAdd";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Add Group";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
