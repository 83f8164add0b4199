namespace DalraLix
{
    partial class DBView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBView));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.sequence = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cartname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.loggin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.group = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.remain = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.capacity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.load = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.voltage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cycle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.start = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.replacement = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cyclea = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cycles = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.offline = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.ColumnHeadersVisible = false;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.sequence,
            this.date,
            this.cartname,
            this.loggin,
            this.group,
            this.status,
            this.remain,
            this.capacity,
            this.load,
            this.voltage,
            this.cycle,
            this.start,
            this.replacement,
            this.cyclea,
            this.cycles,
            this.offline});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.Size = new System.Drawing.Size(809, 514);
            this.dataGridView1.TabIndex = 31;
            // 
            // sequence
            // 
            this.sequence.HeaderText = "Sequence";
            this.sequence.Name = "sequence";
            this.sequence.ReadOnly = true;
            this.sequence.Visible = false;
            // 
            // date
            // 
            this.date.HeaderText = "Date/Time";
            this.date.Name = "date";
            this.date.ReadOnly = true;
            this.date.Visible = false;
            // 
            // cartname
            // 
            this.cartname.HeaderText = "Cart Name";
            this.cartname.Name = "cartname";
            this.cartname.ReadOnly = true;
            this.cartname.Visible = false;
            // 
            // loggin
            // 
            this.loggin.HeaderText = "Loggin Name";
            this.loggin.Name = "loggin";
            this.loggin.ReadOnly = true;
            this.loggin.Visible = false;
            // 
            // group
            // 
            this.group.HeaderText = "Group Name";
            this.group.Name = "group";
            this.group.ReadOnly = true;
            this.group.Visible = false;
            // 
            // status
            // 
            this.status.HeaderText = "Status";
            this.status.Name = "status";
            this.status.ReadOnly = true;
            this.status.Visible = false;
            // 
            // remain
            // 
            this.remain.HeaderText = "Time Remaining";
            this.remain.Name = "remain";
            this.remain.ReadOnly = true;
            this.remain.Visible = false;
            // 
            // capacity
            // 
            this.capacity.HeaderText = "Capacity";
            this.capacity.Name = "capacity";
            this.capacity.ReadOnly = true;
            this.capacity.Visible = false;
            // 
            // load
            // 
            this.load.HeaderText = "Load Current";
            this.load.Name = "load";
            this.load.ReadOnly = true;
            this.load.Visible = false;
            // 
            // voltage
            // 
            this.voltage.HeaderText = "Battery Voltage";
            this.voltage.Name = "voltage";
            this.voltage.ReadOnly = true;
            this.voltage.Visible = false;
            // 
            // cycle
            // 
            this.cycle.HeaderText = "Cycle Xtender";
            this.cycle.Name = "cycle";
            this.cycle.ReadOnly = true;
            this.cycle.Visible = false;
            // 
            // start
            // 
            this.start.HeaderText = "Start Date";
            this.start.Name = "start";
            this.start.ReadOnly = true;
            this.start.Visible = false;
            // 
            // replacement
            // 
            this.replacement.HeaderText = "Replacement Date";
            this.replacement.Name = "replacement";
            this.replacement.ReadOnly = true;
            this.replacement.Visible = false;
            // 
            // cyclea
            // 
            this.cyclea.HeaderText = "Cycle Average";
            this.cyclea.Name = "cyclea";
            this.cyclea.ReadOnly = true;
            this.cyclea.Visible = false;
            // 
            // cycles
            // 
            this.cycles.HeaderText = "Total Cycle";
            this.cycles.Name = "cycles";
            this.cycles.ReadOnly = true;
            this.cycles.Visible = false;
            // 
            // offline
            // 
            this.offline.HeaderText = "Time Offline";
            this.offline.Name = "offline";
            this.offline.ReadOnly = true;
            this.offline.Visible = false;
            // 
            // DBView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(809, 514);
            this.Controls.Add(this.dataGridView1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "WELVEVIK CART DATABASE";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        internal System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn sequence;
        private System.Windows.Forms.DataGridViewTextBoxColumn date;
        private System.Windows.Forms.DataGridViewTextBoxColumn cartname;
        private System.Windows.Forms.DataGridViewTextBoxColumn loggin;
        private System.Windows.Forms.DataGridViewTextBoxColumn group;
        private System.Windows.Forms.DataGridViewTextBoxColumn status;
        private System.Windows.Forms.DataGridViewTextBoxColumn remain;
        private System.Windows.Forms.DataGridViewTextBoxColumn capacity;
        private System.Windows.Forms.DataGridViewTextBoxColumn load;
        private System.Windows.Forms.DataGridViewTextBoxColumn voltage;
        private System.Windows.Forms.DataGridViewTextBoxColumn cycle;
        private System.Windows.Forms.DataGridViewTextBoxColumn start;
        private System.Windows.Forms.DataGridViewTextBoxColumn replacement;
        private System.Windows.Forms.DataGridViewTextBoxColumn cyclea;
        private System.Windows.Forms.DataGridViewTextBoxColumn cycles;
        private System.Windows.Forms.DataGridViewTextBoxColumn offline;
    }
}
