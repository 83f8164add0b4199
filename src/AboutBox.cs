using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DalraLix
{
    /// <summary>
    /// Shows the product name and the assembly's version.
    /// </summary>
    internal class AboutBox : Form
    {
        private IContainer components;
        private Label productLabel;
        private Label versionLabel;
        private Button okButton;

        internal AboutBox()
        {
            // This must come first: the labels are created inside it, so setting their text before
            // this call would hit null fields.
            InitializeComponent();
            productLabel.Text = Application.ProductName;
            versionLabel.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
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
            productLabel = new Label();
            versionLabel = new Label();
            okButton = new Button();
            SuspendLayout();
            productLabel.AutoSize = true;
            productLabel.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            productLabel.Location = new Point(12, 15);
            productLabel.Name = "productLabel";
            productLabel.TabIndex = 0;
            versionLabel.AutoSize = true;
            versionLabel.Location = new Point(12, 40);
            versionLabel.Name = "versionLabel";
            versionLabel.TabIndex = 1;
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(197, 70);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 2;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler(okButton_Click);
            AcceptButton = okButton;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(284, 105);
            Controls.Add(productLabel);
            Controls.Add(versionLabel);
            Controls.Add(okButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AboutBox";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "About";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
