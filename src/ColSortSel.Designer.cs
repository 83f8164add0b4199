namespace DalraLix
{
    partial class ColSortSel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.cartNameButton = new System.Windows.Forms.RadioButton();
            this.cartStatusButton = new System.Windows.Forms.RadioButton();
            this.timeOLButton = new System.Windows.Forms.RadioButton();
            this.groupIdButton = new System.Windows.Forms.RadioButton();
            this.userNameButton = new System.Windows.Forms.RadioButton();
            this.battStartButton = new System.Windows.Forms.RadioButton();
            this.battCycButton = new System.Windows.Forms.RadioButton();
            this.cycDayButton = new System.Windows.Forms.RadioButton();
            this.replBattDateButton = new System.Windows.Forms.RadioButton();
            this.battCapButton = new System.Windows.Forms.RadioButton();
            this.battVoltsButton = new System.Windows.Forms.RadioButton();
            this.loadCurrButton = new System.Windows.Forms.RadioButton();
            this.rtRemainButton = new System.Windows.Forms.RadioButton();
            this.cycXtrButton = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.warnTimeButton = new System.Windows.Forms.RadioButton();
            this.adptVerButton = new System.Windows.Forms.RadioButton();
            this.cccVerButton = new System.Windows.Forms.RadioButton();
            this.refIntvButton = new System.Windows.Forms.RadioButton();
            this.cancelbutton = new System.Windows.Forms.Button();
            this.OKbutton = new System.Windows.Forms.Button();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cartNameButton
            // 
            this.cartNameButton.AutoSize = true;
            this.cartNameButton.Location = new System.Drawing.Point(9, 28);
            this.cartNameButton.Name = "cartNameButton";
            this.cartNameButton.Size = new System.Drawing.Size(75, 17);
            this.cartNameButton.TabIndex = 0;
            this.cartNameButton.TabStop = true;
            this.cartNameButton.Text = "Cart Name";
            this.cartNameButton.UseVisualStyleBackColor = true;
            // 
            // cartStatusButton
            // 
            this.cartStatusButton.AutoSize = true;
            this.cartStatusButton.Location = new System.Drawing.Point(9, 51);
            this.cartStatusButton.Name = "cartStatusButton";
            this.cartStatusButton.Size = new System.Drawing.Size(77, 17);
            this.cartStatusButton.TabIndex = 1;
            this.cartStatusButton.TabStop = true;
            this.cartStatusButton.Text = "Cart Status";
            this.cartStatusButton.UseVisualStyleBackColor = true;
            // 
            // timeOLButton
            // 
            this.timeOLButton.AutoSize = true;
            this.timeOLButton.Location = new System.Drawing.Point(9, 74);
            this.timeOLButton.Name = "timeOLButton";
            this.timeOLButton.Size = new System.Drawing.Size(70, 17);
            this.timeOLButton.TabIndex = 2;
            this.timeOLButton.TabStop = true;
            this.timeOLButton.Text = "Time O/L";
            this.timeOLButton.UseVisualStyleBackColor = true;
            // 
            // groupIdButton
            // 
            this.groupIdButton.AutoSize = true;
            this.groupIdButton.Location = new System.Drawing.Point(9, 97);
            this.groupIdButton.Name = "groupIdButton";
            this.groupIdButton.Size = new System.Drawing.Size(65, 17);
            this.groupIdButton.TabIndex = 3;
            this.groupIdButton.TabStop = true;
            this.groupIdButton.Text = "GroupID";
            this.groupIdButton.UseVisualStyleBackColor = true;
            // 
            // userNameButton
            // 
            this.userNameButton.AutoSize = true;
            this.userNameButton.Location = new System.Drawing.Point(9, 120);
            this.userNameButton.Name = "userNameButton";
            this.userNameButton.Size = new System.Drawing.Size(75, 17);
            this.userNameButton.TabIndex = 4;
            this.userNameButton.TabStop = true;
            this.userNameButton.Text = "UserName";
            this.userNameButton.UseVisualStyleBackColor = true;
            // 
            // battStartButton
            // 
            this.battStartButton.AutoSize = true;
            this.battStartButton.Location = new System.Drawing.Point(9, 143);
            this.battStartButton.Name = "battStartButton";
            this.battStartButton.Size = new System.Drawing.Size(98, 17);
            this.battStartButton.TabIndex = 5;
            this.battStartButton.TabStop = true;
            this.battStartButton.Text = "Batt. Start Date";
            this.battStartButton.UseVisualStyleBackColor = true;
            // 
            // battCycButton
            // 
            this.battCycButton.AutoSize = true;
            this.battCycButton.Location = new System.Drawing.Point(9, 166);
            this.battCycButton.Name = "battCycButton";
            this.battCycButton.Size = new System.Drawing.Size(68, 17);
            this.battCycButton.TabIndex = 6;
            this.battCycButton.TabStop = true;
            this.battCycButton.Text = "Batt. Cyc";
            this.battCycButton.UseVisualStyleBackColor = true;
            // 
            // cycDayButton
            // 
            this.cycDayButton.AutoSize = true;
            this.cycDayButton.Location = new System.Drawing.Point(9, 189);
            this.cycDayButton.Name = "cycDayButton";
            this.cycDayButton.Size = new System.Drawing.Size(80, 17);
            this.cycDayButton.TabIndex = 7;
            this.cycDayButton.TabStop = true;
            this.cycDayButton.Text = "Cycles/Day";
            this.cycDayButton.UseVisualStyleBackColor = true;
            // 
            // replBattDateButton
            // 
            this.replBattDateButton.AutoSize = true;
            this.replBattDateButton.Location = new System.Drawing.Point(9, 212);
            this.replBattDateButton.Name = "replBattDateButton";
            this.replBattDateButton.Size = new System.Drawing.Size(101, 17);
            this.replBattDateButton.TabIndex = 8;
            this.replBattDateButton.TabStop = true;
            this.replBattDateButton.Text = "Repl. Batt. Date";
            this.replBattDateButton.UseVisualStyleBackColor = true;
            // 
            // battCapButton
            // 
            this.battCapButton.AutoSize = true;
            this.battCapButton.Location = new System.Drawing.Point(113, 28);
            this.battCapButton.Name = "battCapButton";
            this.battCapButton.Size = new System.Drawing.Size(69, 17);
            this.battCapButton.TabIndex = 9;
            this.battCapButton.TabStop = true;
            this.battCapButton.Text = "Batt. Cap";
            this.battCapButton.UseVisualStyleBackColor = true;
            // 
            // battVoltsButton
            // 
            this.battVoltsButton.AutoSize = true;
            this.battVoltsButton.Location = new System.Drawing.Point(113, 51);
            this.battVoltsButton.Name = "battVoltsButton";
            this.battVoltsButton.Size = new System.Drawing.Size(68, 17);
            this.battVoltsButton.TabIndex = 10;
            this.battVoltsButton.TabStop = true;
            this.battVoltsButton.Text = "Batt. Volt";
            this.battVoltsButton.UseVisualStyleBackColor = true;
            // 
            // loadCurrButton
            // 
            this.loadCurrButton.AutoSize = true;
            this.loadCurrButton.Location = new System.Drawing.Point(114, 74);
            this.loadCurrButton.Name = "loadCurrButton";
            this.loadCurrButton.Size = new System.Drawing.Size(86, 17);
            this.loadCurrButton.TabIndex = 11;
            this.loadCurrButton.TabStop = true;
            this.loadCurrButton.Text = "Load Current";
            this.loadCurrButton.UseVisualStyleBackColor = true;
            // 
            // rtRemainButton
            // 
            this.rtRemainButton.AutoSize = true;
            this.rtRemainButton.Location = new System.Drawing.Point(114, 97);
            this.rtRemainButton.Name = "rtRemainButton";
            this.rtRemainButton.Size = new System.Drawing.Size(98, 17);
            this.rtRemainButton.TabIndex = 12;
            this.rtRemainButton.TabStop = true;
            this.rtRemainButton.Text = "R/T Remaining";
            this.rtRemainButton.UseVisualStyleBackColor = true;
            // 
            // cycXtrButton
            // 
            this.cycXtrButton.AutoSize = true;
            this.cycXtrButton.Location = new System.Drawing.Point(114, 120);
            this.cycXtrButton.Name = "cycXtrButton";
            this.cycXtrButton.Size = new System.Drawing.Size(64, 17);
            this.cycXtrButton.TabIndex = 13;
            this.cycXtrButton.TabStop = true;
            this.cycXtrButton.Text = "CycleXtr";
            this.cycXtrButton.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.warnTimeButton);
            this.groupBox1.Controls.Add(this.adptVerButton);
            this.groupBox1.Controls.Add(this.cccVerButton);
            this.groupBox1.Controls.Add(this.refIntvButton);
            this.groupBox1.Controls.Add(this.cycXtrButton);
            this.groupBox1.Controls.Add(this.rtRemainButton);
            this.groupBox1.Controls.Add(this.loadCurrButton);
            this.groupBox1.Controls.Add(this.battVoltsButton);
            this.groupBox1.Controls.Add(this.battCapButton);
            this.groupBox1.Controls.Add(this.replBattDateButton);
            this.groupBox1.Controls.Add(this.cycDayButton);
            this.groupBox1.Controls.Add(this.battCycButton);
            this.groupBox1.Controls.Add(this.battStartButton);
            this.groupBox1.Controls.Add(this.userNameButton);
            this.groupBox1.Controls.Add(this.groupIdButton);
            this.groupBox1.Controls.Add(this.timeOLButton);
            this.groupBox1.Controls.Add(this.cartStatusButton);
            this.groupBox1.Controls.Add(this.cartNameButton);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(217, 240);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Columns";
            // 
            // warnTimeButton
            // 
            this.warnTimeButton.AutoSize = true;
            this.warnTimeButton.Location = new System.Drawing.Point(114, 212);
            this.warnTimeButton.Name = "warnTimeButton";
            this.warnTimeButton.Size = new System.Drawing.Size(77, 17);
            this.warnTimeButton.TabIndex = 17;
            this.warnTimeButton.TabStop = true;
            this.warnTimeButton.Text = "Warn Time";
            this.warnTimeButton.UseVisualStyleBackColor = true;
            // 
            // adptVerButton
            // 
            this.adptVerButton.AutoSize = true;
            this.adptVerButton.Location = new System.Drawing.Point(113, 189);
            this.adptVerButton.Name = "adptVerButton";
            this.adptVerButton.Size = new System.Drawing.Size(66, 17);
            this.adptVerButton.TabIndex = 16;
            this.adptVerButton.TabStop = true;
            this.adptVerButton.Text = "Adpt Ver";
            this.adptVerButton.UseVisualStyleBackColor = true;
            // 
            // cccVerButton
            // 
            this.cccVerButton.AutoSize = true;
            this.cccVerButton.Location = new System.Drawing.Point(113, 166);
            this.cccVerButton.Name = "cccVerButton";
            this.cccVerButton.Size = new System.Drawing.Size(65, 17);
            this.cccVerButton.TabIndex = 15;
            this.cccVerButton.TabStop = true;
            this.cccVerButton.Text = "CCC Ver";
            this.cccVerButton.UseVisualStyleBackColor = true;
            // 
            // refIntvButton
            // 
            this.refIntvButton.AutoSize = true;
            this.refIntvButton.Location = new System.Drawing.Point(114, 143);
            this.refIntvButton.Name = "refIntvButton";
            this.refIntvButton.Size = new System.Drawing.Size(68, 17);
            this.refIntvButton.TabIndex = 14;
            this.refIntvButton.TabStop = true;
            this.refIntvButton.Text = "Ref Intrvl";
            this.refIntvButton.UseVisualStyleBackColor = true;
            // 
            // cancelbutton
            // 
            this.cancelbutton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelbutton.Location = new System.Drawing.Point(160, 258);
            this.cancelbutton.Name = "cancelbutton";
            this.cancelbutton.Size = new System.Drawing.Size(69, 23);
            this.cancelbutton.TabIndex = 15;
            this.cancelbutton.Text = "Cancel";
            this.cancelbutton.UseVisualStyleBackColor = true;
            // 
            // OKbutton
            // 
            this.OKbutton.Location = new System.Drawing.Point(12, 258);
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.Size = new System.Drawing.Size(75, 23);
            this.OKbutton.TabIndex = 16;
            this.OKbutton.Text = "OK";
            this.OKbutton.UseVisualStyleBackColor = true;
            this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
            // 
            // ColSortSel
            // 
            this.AcceptButton = this.OKbutton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelbutton;
            this.ClientSize = new System.Drawing.Size(236, 290);
            this.ControlBox = false;
            this.Controls.Add(this.OKbutton);
            this.Controls.Add(this.cancelbutton);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColSortSel";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Column Sort";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.RadioButton cartNameButton;
        private System.Windows.Forms.RadioButton cartStatusButton;
        private System.Windows.Forms.RadioButton timeOLButton;
        private System.Windows.Forms.RadioButton groupIdButton;
        private System.Windows.Forms.RadioButton userNameButton;
        private System.Windows.Forms.RadioButton battStartButton;
        private System.Windows.Forms.RadioButton battCycButton;
        private System.Windows.Forms.RadioButton cycDayButton;
        private System.Windows.Forms.RadioButton replBattDateButton;
        private System.Windows.Forms.RadioButton battCapButton;
        private System.Windows.Forms.RadioButton battVoltsButton;
        private System.Windows.Forms.RadioButton loadCurrButton;
        private System.Windows.Forms.RadioButton rtRemainButton;
        private System.Windows.Forms.RadioButton cycXtrButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton cccVerButton;
        private System.Windows.Forms.RadioButton refIntvButton;
        private System.Windows.Forms.RadioButton warnTimeButton;
        private System.Windows.Forms.RadioButton adptVerButton;
        private System.Windows.Forms.Button cancelbutton;
        private System.Windows.Forms.Button OKbutton;
        private System.Windows.Forms.HelpProvider helpProvider1;
    }
}
