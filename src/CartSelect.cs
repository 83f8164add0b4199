/*
 * Lets the user pick a cart by name. The constructor reads every cartname, sorted, through the
 * main form's data store into a list box. OK or a double-click copies the selection into cartName
 * and closes with DialogResult.OK. Cancel closes with DialogResult.Cancel and leaves cartName
 * null.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DalraLix
{
    /// <summary>
    /// Lists the carts of the database's CartName table; on OK cartName is the chosen cart.
    /// </summary>
    internal class CartSelect : Form
    {
        internal string cartName;

        private IContainer components;
        private ListBox cartListBox;
        private Button okButton;
        private Button cancelButton;

        internal CartSelect()
        {
            InitializeComponent();
            DataSet cartNames = new DataSet();
            ProgramMain.topForm.dataStore.fillDataSet("SELECT cartname FROM CartName ORDER BY cartname", cartNames, "CartName");
            // If the data set holds no CartName table, the list stays empty, so OK has nothing to
            // select.
            if (cartNames.Tables.Contains("CartName"))
            {
                foreach (DataRow row in cartNames.Tables["CartName"].Rows)
                    cartListBox.Items.Add(row[0].ToString());
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // A double-click on empty space with no selection also arrives here, and the dialog
            // stays open.
            if (cartListBox.SelectedItem == null)
                return;
            cartName = cartListBox.SelectedItem.ToString();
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
            cartListBox = new ListBox();
            okButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            cartListBox.FormattingEnabled = true;
            cartListBox.Location = new Point(12, 12);
            cartListBox.Name = "cartListBox";
            cartListBox.Size = new Size(200, 160);
            cartListBox.TabIndex = 0;
            cartListBox.DoubleClick += new EventHandler(okButton_Click);
            okButton.Location = new Point(12, 180);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 1;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler(okButton_Click);
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(137, 180);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 2;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            AcceptButton = okButton;
            CancelButton = cancelButton;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(224, 215);
            Controls.Add(cartListBox);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CartSelect";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Select Cart";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
