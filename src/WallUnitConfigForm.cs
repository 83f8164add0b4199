/*
 * Provides a dialog for editing wall unit settings. The caller fills the boxes through the setter
 * methods and picks a heading with setLevel. It then shows the form, whose Ok and Cancel buttons
 * return DialogResult.OK or Cancel, and reads the entered values back through GetInfo.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WelvevikFleetMannagerTest;

namespace DalraLix
{
    public class WallUnitConfigForm : Form
    {
        private int treeLevel;
        private IContainer components;
        private TextBox WallUnitNameBox;
        private Label label2;
        private TextBox UserNameBox;
        private Label label3;
        private Label label4;
        private Label label1;
        private TextBox groupIDBox;
        private NumericTextBox screenHeightBox;
        private Button OKbutton;
        private Button cancelbutton;
        private Label label5;
        private TextBox PinBox;
        private Label label6;
        private NumericTextBox CurrPosBox;

        public WallUnitConfigForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Level 0 targets all wall units and hides the name box, and level 1 targets a group. Any
        /// other value, including a negative one, targets a single unit.
        /// </summary>
        public void setLevel(int lvl)
        {
            this.treeLevel = lvl;
            switch (lvl)
            {
                case 0:
                    this.label4.Text = "Configure all wall units";
                    this.WallUnitNameBox.Visible = false;
                    return;
                case 1:
                    this.label4.Text = "Configure all wall units in group:";
                    return;
                default:
                    this.label4.Text = "Configure wall unit:";
                    return;
            }
        }

        public void setUserName(string name)
        {
            this.UserNameBox.Text = name;
        }

        public void setName(string name)
        {
            this.WallUnitNameBox.Text = name;
        }

        public void SetGroup(string groupID)
        {
            this.groupIDBox.Text = groupID;
        }

        public void SetHeight(int ht)
        {
            this.screenHeightBox.Text = ht.ToString();
        }

        public void SetCurrPos(int pos)
        {
            this.CurrPosBox.Text = pos.ToString();
        }

        /// <summary>
        /// Builds the result from the group, unit name and user name boxes plus the box labelled
        /// User Screen Position. Text that does not parse as an int, such as an empty box, gives a
        /// height of 0.
        /// </summary>
        public wallUnitInfo GetInfo()
        {
            return new wallUnitInfo()
            {
                groupid = this.groupIDBox.Text,
                unitName = this.WallUnitNameBox.Text,
                userName = this.UserNameBox.Text,
                userdisplayhight = int.TryParse(this.screenHeightBox.Text, out int height) ? height : 0
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.WallUnitNameBox = new TextBox();
            this.label2 = new Label();
            this.UserNameBox = new TextBox();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label1 = new Label();
            this.groupIDBox = new TextBox();
            this.OKbutton = new Button();
            this.cancelbutton = new Button();
            this.screenHeightBox = new NumericTextBox();
            this.label5 = new Label();
            this.PinBox = new TextBox();
            this.label6 = new Label();
            this.CurrPosBox = new NumericTextBox();
            this.SuspendLayout();
            this.WallUnitNameBox.Location = new Point(143, 12);
            this.WallUnitNameBox.Name = "WallUnitNameBox";
            this.WallUnitNameBox.Size = new Size(116, 20);
            this.WallUnitNameBox.TabIndex = 1;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(3, 65);
            this.label2.Name = "label2";
            this.label2.Size = new Size(63, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "User Name:";
            this.UserNameBox.Location = new Point(143, 62);
            this.UserNameBox.Name = "UserNameBox";
            this.UserNameBox.Size = new Size(116, 20);
            this.UserNameBox.TabIndex = 3;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(3, 115);
            this.label3.Name = "label3";
            this.label3.Size = new Size(109, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "User Screen Position:";
            this.label4.AutoSize = true;
            this.label4.Location = new Point(3, 15);
            this.label4.Name = "label4";
            this.label4.Size = new Size(84, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Wall Unit Name:";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 40);
            this.label1.Name = "label1";
            this.label1.Size = new Size(53, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Group ID:";
            this.groupIDBox.Location = new Point(143, 37);
            this.groupIDBox.Name = "groupIDBox";
            this.groupIDBox.Size = new Size(116, 20);
            this.groupIDBox.TabIndex = 8;
            this.OKbutton.DialogResult = DialogResult.OK;
            this.OKbutton.Location = new Point(6, 163);
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.Size = new Size(75, 23);
            this.OKbutton.TabIndex = 10;
            this.OKbutton.Text = "Ok";
            this.OKbutton.UseVisualStyleBackColor = true;
            this.cancelbutton.DialogResult = DialogResult.Cancel;
            this.cancelbutton.Location = new Point(184, 163);
            this.cancelbutton.Name = "cancelbutton";
            this.cancelbutton.Size = new Size(75, 23);
            this.cancelbutton.TabIndex = 11;
            this.cancelbutton.Text = "Cancel";
            this.cancelbutton.UseVisualStyleBackColor = true;
            this.screenHeightBox.AllowSpace = false;
            this.screenHeightBox.Location = new Point(143, 112);
            this.screenHeightBox.Name = "screenHeightBox";
            this.screenHeightBox.Size = new Size(116, 20);
            this.screenHeightBox.TabIndex = 9;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(3, 90);
            this.label5.Name = "label5";
            this.label5.Size = new Size(25, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Pin:";
            this.PinBox.Location = new Point(143, 87);
            this.PinBox.Name = "PinBox";
            this.PinBox.PasswordChar = '*';
            this.PinBox.Size = new Size(116, 20);
            this.PinBox.TabIndex = 13;
            this.PinBox.UseSystemPasswordChar = true;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(3, 140);
            this.label6.Name = "label6";
            this.label6.Size = new Size(118, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Current Screen Position";
            this.CurrPosBox.AllowSpace = false;
            this.CurrPosBox.Location = new Point(143, 137);
            this.CurrPosBox.Name = "CurrPosBox";
            this.CurrPosBox.Size = new Size(116, 20);
            this.CurrPosBox.TabIndex = 15;
            this.AcceptButton = this.OKbutton;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelbutton;
            this.ClientSize = new Size(266, 196);
            this.Controls.Add(this.CurrPosBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.PinBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cancelbutton);
            this.Controls.Add(this.OKbutton);
            this.Controls.Add(this.screenHeightBox);
            this.Controls.Add(this.groupIDBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.UserNameBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.WallUnitNameBox);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WallUnitConfigForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Wall Unit Configuration";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
