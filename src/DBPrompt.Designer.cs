namespace DalraLix
{
    public class DBPrompt : System.Windows.Forms.Form
    {
        internal string m_dbServer = "";
        internal string m_dbUser = "";
        internal string m_dbPasswd = "";

        internal WelvevikDBType m_dbt;
      
       public DBPrompt()
        {
            InitializeComponent();
            //context help for the database parameters
            this.helpProvider1.SetShowHelp(this.serverBox, true);
            this.helpProvider1.SetHelpString (this.serverBox, "Enter the SQL server address or SQLite filename in this text box.");

            this.helpProvider1.SetShowHelp(this.UserBox, true);
            this.helpProvider1.SetHelpString(this.UserBox, "Enter the user name if required.");

            this.helpProvider1.SetShowHelp(this.PasswdBox, true);
            this.helpProvider1.SetHelpString(this.PasswdBox, "Enter the password in this text box.");

            this.helpProvider1.SetShowHelp(this.groupBox1, true);
            this.helpProvider1.SetHelpString(this.groupBox1, "Select the database type");
        }

        internal void setVals()
        {
            serverBox.Text = m_dbServer;
            UserBox.Text = m_dbUser;
            PasswdBox.Text = m_dbPasswd;
            switch (m_dbt)
            {
                case WelvevikDBType.mySql:
                    MySQLButton.Checked = true;
                    break;
                case WelvevikDBType.Sql:
                    SQLButton.Checked = true;
                    break;
                case WelvevikDBType.Sqlite:
                    liteButton.Checked = true;
                    break;
            }
        }

        private void TestConButton_Click(object sender, System.EventArgs e)
        {
            m_dbServer = this.serverBox.Text;
            m_dbUser = this.UserBox.Text;
            m_dbPasswd = this.PasswdBox.Text;
            m_dbt = WelvevikDBType.Sqlite;
            if (this.SQLButton.Checked)
            {
                m_dbt = WelvevikDBType.Sql;
            }
            else if (MySQLButton.Checked)
            {
                m_dbt = WelvevikDBType.mySql;
            }
            if (m_dbServer == "") 
            {
                messageLabel.Text = "No Server specified!";
                return;
            }
            else
            {
                messageLabel.Text = "Connecting...";
                this.Refresh();
                WelvevikDataStor oTestDBStor = new WelvevikDataStor(m_dbt);
                oTestDBStor.dataBaseName = "WelvevikDatabase";
                oTestDBStor.dataSource = m_dbServer;
                oTestDBStor.username = m_dbUser;
                oTestDBStor.passwd = m_dbPasswd;
                oTestDBStor.buildConnStr();

                messageLabel.Text = oTestDBStor.ConnectionString;
                if (!oTestDBStor.VerifyDB())
                {
                    messageLabel.Text = oTestDBStor.lastError;
                }
                else { messageLabel.Text = "Test OK!"; }
                if (oTestDBStor.bConnected) { oTestDBStor.DisConnect(true); }
            }
        }

        private void okButton_Click(object sender, System.EventArgs e)
        {
            m_dbt = WelvevikDBType.none;
            if (SQLButton.Checked) {m_dbt = WelvevikDBType.Sql;}
            else if (MySQLButton.Checked) { m_dbt = WelvevikDBType.mySql; }
            else if (liteButton.Checked) { m_dbt = WelvevikDBType.Sqlite; }
            m_dbServer = this.serverBox.Text;
            m_dbUser = this.UserBox.Text;
            m_dbPasswd = this.PasswdBox.Text;
            if (m_dbServer == "")
            {
                messageLabel.Text = "No Server specified!";
                return;
            }
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        // Each type's handler acts only when its button is checked; going back to the saved type
        // shows the saved values again.
        private void liteButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!liteButton.Checked)
                return;
            this.ServerPrompt.Text = "SQLite File:";
            this.serverBox.Text = (m_dbt == WelvevikDBType.Sqlite) ? m_dbServer : "FManalytics.db";
            this.UserBox.Text = "";
            this.PasswdBox.Text = "";
            this.UserBox.Enabled = false;
            this.PasswdBox.Enabled = false;
        }

        private void SQLButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!SQLButton.Checked)
                return;
            this.ServerPrompt.Text = "SQL Server:";
            if(m_dbt != WelvevikDBType.Sql)
            {
                this.serverBox.Text = "";
                this.UserBox.Text = "";
                this.PasswdBox.Text = "";
            }
            else
            {
                this.serverBox.Text = m_dbServer;
                this.UserBox.Text = m_dbUser;
                this.PasswdBox.Text = m_dbPasswd;
            }
            this.UserBox.Enabled = true;
            this.PasswdBox.Enabled = true;
        }

        private void MySQLButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!MySQLButton.Checked)
                return;
            this.ServerPrompt.Text = "MySQL Server:";
            if (m_dbt != WelvevikDBType.mySql)
            {
                this.serverBox.Text = "";
                this.UserBox.Text = "";
                this.PasswdBox.Text = "";
            }
            else
            {
                this.serverBox.Text = m_dbServer;
                this.UserBox.Text = m_dbUser;
                this.PasswdBox.Text = m_dbPasswd;
            }
            this.UserBox.Enabled = true;
            this.PasswdBox.Enabled = true;
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
        }

        #region Windows Form Designer generated code

        System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton SQLButton;
        private System.Windows.Forms.RadioButton liteButton;
        private System.Windows.Forms.RadioButton MySQLButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox serverBox;
        private System.Windows.Forms.TextBox UserBox;
        private System.Windows.Forms.TextBox PasswdBox;
        private System.Windows.Forms.Label ServerPrompt;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button TestConButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.HelpProvider helpProvider1;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != components)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SQLButton = new System.Windows.Forms.RadioButton();
            this.liteButton = new System.Windows.Forms.RadioButton();
            this.MySQLButton = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.serverBox = new System.Windows.Forms.TextBox();
            this.UserBox = new System.Windows.Forms.TextBox();
            this.PasswdBox = new System.Windows.Forms.TextBox();
            this.ServerPrompt = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.TestConButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.messageLabel = new System.Windows.Forms.Label();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // SQLButton
            // 
            this.SQLButton.AutoSize = true;
            this.SQLButton.Location = new System.Drawing.Point(6, 19);
            this.SQLButton.Name = "SQLButton";
            this.SQLButton.Size = new System.Drawing.Size(46, 17);
            this.SQLButton.TabIndex = 0;
            this.SQLButton.TabStop = true;
            this.SQLButton.Text = "SQL";
            this.SQLButton.UseVisualStyleBackColor = true;
            this.SQLButton.CheckedChanged += new System.EventHandler(this.SQLButton_CheckedChanged);
            // 
            // liteButton
            // 
            this.liteButton.AutoSize = true;
            this.liteButton.Location = new System.Drawing.Point(6, 42);
            this.liteButton.Name = "liteButton";
            this.liteButton.Size = new System.Drawing.Size(57, 17);
            this.liteButton.TabIndex = 1;
            this.liteButton.TabStop = true;
            this.liteButton.Text = "SQLite";
            this.liteButton.UseVisualStyleBackColor = true;
            this.liteButton.CheckedChanged += new System.EventHandler(this.liteButton_CheckedChanged);
            // 
            // MySQLButton
            // 
            this.MySQLButton.AutoSize = true;
            this.MySQLButton.Location = new System.Drawing.Point(6, 65);
            this.MySQLButton.Name = "MySQLButton";
            this.MySQLButton.Size = new System.Drawing.Size(60, 17);
            this.MySQLButton.TabIndex = 2;
            this.MySQLButton.TabStop = true;
            this.MySQLButton.Text = "MySQL";
            this.MySQLButton.UseVisualStyleBackColor = true;
            this.MySQLButton.CheckedChanged += new System.EventHandler(this.MySQLButton_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.SQLButton);
            this.groupBox1.Controls.Add(this.MySQLButton);
            this.groupBox1.Controls.Add(this.liteButton);
            this.groupBox1.Location = new System.Drawing.Point(12, 23);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(105, 93);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Data base type";
            // 
            // serverBox
            // 
            this.serverBox.Location = new System.Drawing.Point(210, 34);
            this.serverBox.Name = "serverBox";
            this.serverBox.Size = new System.Drawing.Size(173, 20);
            this.serverBox.TabIndex = 4;
            // 
            // UserBox
            // 
            this.UserBox.Location = new System.Drawing.Point(210, 60);
            this.UserBox.Name = "UserBox";
            this.UserBox.Size = new System.Drawing.Size(173, 20);
            this.UserBox.TabIndex = 5;
            // 
            // PasswdBox
            // 
            this.PasswdBox.Location = new System.Drawing.Point(210, 85);
            this.PasswdBox.Name = "PasswdBox";
            this.PasswdBox.PasswordChar = '*';
            this.PasswdBox.Size = new System.Drawing.Size(173, 20);
            this.PasswdBox.TabIndex = 6;
            this.PasswdBox.UseSystemPasswordChar = true;
            // 
            // ServerPrompt
            // 
            this.ServerPrompt.AutoSize = true;
            this.ServerPrompt.Location = new System.Drawing.Point(123, 37);
            this.ServerPrompt.Name = "ServerPrompt";
            this.ServerPrompt.Size = new System.Drawing.Size(62, 13);
            this.ServerPrompt.TabIndex = 7;
            this.ServerPrompt.Text = "DB Server :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(123, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(81, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "DB User Name:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(123, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "DB Password:";
            // 
            // TestConButton
            // 
            this.TestConButton.Location = new System.Drawing.Point(12, 222);
            this.TestConButton.Name = "TestConButton";
            this.TestConButton.Size = new System.Drawing.Size(96, 23);
            this.TestConButton.TabIndex = 10;
            this.TestConButton.Text = "Test Connection";
            this.TestConButton.UseVisualStyleBackColor = true;
            this.TestConButton.Click += new System.EventHandler(this.TestConButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(169, 222);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(96, 23);
            this.cancelButton.TabIndex = 11;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(307, 222);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(96, 23);
            this.okButton.TabIndex = 12;
            this.okButton.Text = "Save";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(15, 119);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(388, 91);
            this.messageLabel.TabIndex = 13;
            this.messageLabel.Text = "  ";
            // 
            // DBPrompt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(413, 260);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.TestConButton);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ServerPrompt);
            this.Controls.Add(this.PasswdBox);
            this.Controls.Add(this.UserBox);
            this.Controls.Add(this.serverBox);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DBPrompt";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DBPrompt";
            this.TopMost = true;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
