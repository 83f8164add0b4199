using System;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Net.Sockets;
using System.IO;
using System.Xml.Serialization;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Data.Common;

namespace DalraLix
{
    class TopForm : Form
    {
        private IContainer components;
        private Label maxUsersLabel;
        private TextBox licenseTextBox;
        internal System.Windows.Forms.Timer heartbeatTimer;
        internal WebBrowser browser;
        private ToolStripMenuItem viewModeToolStripMenuItem;
        private ToolStripMenuItem iconViewToolStripMenuItem;
        private ToolStripMenuItem listViewToolStripMenuItem;
        internal MenuStrip menuStrip1;
        private ToolStripMenuItem historyToolStripMenuItem;

        private ToolStripMenuItem fmSetupToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem userGuideToolStripMenuItem;
        internal System.Diagnostics.EventLog FMEventLog;
        private ToolStripSeparator toolStripSeparator1;
        internal Label initializingDBLabel;
        internal Panel formPanel;
        internal static bool reset_requested = false;
        private ToolStripMenuItem cartsConfigurationToolStripMenuItem;
        private StatusStrip topformStatusStrip;
        private ToolStripStatusLabel refreshTimeToolStripStatusLabel;
        private ToolStripProgressBar refreshTimeToolStripProgressBar;
        internal static bool m_bInUpdate = false;
        private System.Windows.Forms.Timer refreshProgressBarTimer;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private SplitContainer splitContainer2;
        internal BackgroundWorker backgroundWorker1 = new BackgroundWorker();
        internal currSelectionType currSelType = currSelectionType.All;

        private ToolStripMenuItem defaultLayoutToolStripMenuItem;
        private ToolStripMenuItem resetToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private int expired_counter = 360;
        private int expiration_interval = 3600000;
        private ToolStripStatusLabel toolStripStatusLabel2;
        internal ToolStripStatusLabel toolStripCartNumber;
        private ToolStripMenuItem changeDatabaseToolStripMenuItem;
        internal enum DisplayMode { ListDisplay, IconDisplay };

        internal static string colorSetStr = "Silver Fox";
        internal static List<Groups> groups = new List<Groups>();

        internal static string data_file = "FMCONFIG.DATA";
        private HelpProvider helpProvider1;
        internal static bool bSqlDataBusy = false;
        internal static DisplayMode currentDisplayMode = DisplayMode.ListDisplay;
        internal DataSet DS = new DataSet();
        internal DataTable DT = new DataTable();
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripMenuItem reportsToolStripMenuItem;
        private TabControl tabControl1;
        internal TabPage tabPage1;
        internal TabPage tabPage2;
        internal ListView OFFVIEW;
        internal ListView BLVIEW;
        internal WelvevikDataStor dataStore;
        internal CheckinServer checkinServer;
        internal SplitContainer splitContainer1;
        internal StatusTreeView CartTreeClass;
        internal StatusListView listViewClass;
        internal CartsCopy cartsCopyClass;
        internal WallUnitsCopy wallUnitsCopyClass;
        internal SetupBox setupBox;
        internal CartConfig cartConfig;
        internal ProgressIndicator sortingProgressIndicator;
        internal static bool m_bUseDB = false;
        public string OurPath = Environment.GetEnvironmentVariable("ProgramFiles");
        private Object thisLock = new Object();
        internal WelvevikDBInfo dbinf;
        private Thread SQLGridThread;
        internal SQLiteConnection sql_con;
        internal SQLiteCommand sql_cmd;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TopForm));
            this.formPanel = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.OFFVIEW = new System.Windows.Forms.ListView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.BLVIEW = new System.Windows.Forms.ListView();
            this.initializingDBLabel = new System.Windows.Forms.Label();
            this.topformStatusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripCartNumber = new System.Windows.Forms.ToolStripStatusLabel();
            this.refreshTimeToolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.refreshTimeToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.viewModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iconViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.defaultLayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cartsConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fmSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.historyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userGuideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.browser = new System.Windows.Forms.WebBrowser();
            this.heartbeatTimer = new System.Windows.Forms.Timer(this.components);
            this.maxUsersLabel = new System.Windows.Forms.Label();
            this.licenseTextBox = new System.Windows.Forms.TextBox();
            this.FMEventLog = new System.Diagnostics.EventLog();
            this.refreshProgressBarTimer = new System.Windows.Forms.Timer(this.components);
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.sortingProgressIndicator = new ProgressIndicator();
            this.formPanel.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.topformStatusStrip.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FMEventLog)).BeginInit();
            this.SuspendLayout();
            // 
            // formPanel
            // 
            this.formPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.formPanel.Controls.Add(this.splitContainer1);
            this.formPanel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.formPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formPanel.Location = new System.Drawing.Point(0, 24);
            this.formPanel.Name = "formPanel";
            this.formPanel.Size = new System.Drawing.Size(1028, 528);
            this.formPanel.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.initializingDBLabel);
            this.splitContainer1.Panel2.Controls.Add(this.sortingProgressIndicator);
            this.splitContainer1.Size = new System.Drawing.Size(1024, 524);
            this.splitContainer1.SplitterDistance = 169;
            this.splitContainer1.TabIndex = 3;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Panel2.AutoScroll = true;
            this.splitContainer2.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer2.Panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer2_Panel2_Paint);
            this.splitContainer2.Size = new System.Drawing.Size(169, 524);
            this.splitContainer2.SplitterDistance = 275;
            this.splitContainer2.SplitterWidth = 6;
            this.splitContainer2.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(169, 243);
            this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.Transparent;
            this.tabPage1.Controls.Add(this.OFFVIEW);
            this.tabPage1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(161, 217);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "OFFLINE ( 0 )";
            // 
            // OFFVIEW
            // 
            this.OFFVIEW.BackColor = System.Drawing.SystemColors.Window;
            this.OFFVIEW.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OFFVIEW.GridLines = true;
            this.OFFVIEW.Location = new System.Drawing.Point(3, 3);
            this.OFFVIEW.Name = "OFFVIEW";
            this.OFFVIEW.Size = new System.Drawing.Size(155, 211);
            this.OFFVIEW.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.OFFVIEW.TabIndex = 1;
            this.OFFVIEW.TileSize = new System.Drawing.Size(168, 20);
            this.OFFVIEW.UseCompatibleStateImageBehavior = false;
            this.OFFVIEW.View = System.Windows.Forms.View.Tile;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.BLVIEW);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(161, 217);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "BAT LOW ( 0 )";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // BLVIEW
            // 
            this.BLVIEW.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BLVIEW.Location = new System.Drawing.Point(3, 3);
            this.BLVIEW.Name = "BLVIEW";
            this.BLVIEW.Size = new System.Drawing.Size(155, 211);
            this.BLVIEW.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.BLVIEW.TabIndex = 1;
            this.BLVIEW.TileSize = new System.Drawing.Size(168, 20);
            this.BLVIEW.UseCompatibleStateImageBehavior = false;
            this.BLVIEW.View = System.Windows.Forms.View.Tile;
            // 
            // initializingDBLabel
            // 
            this.initializingDBLabel.AutoSize = true;
            this.initializingDBLabel.BackColor = System.Drawing.Color.Tan;
            this.initializingDBLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.initializingDBLabel.ForeColor = System.Drawing.Color.Blue;
            this.initializingDBLabel.Location = new System.Drawing.Point(210, 220);
            this.initializingDBLabel.Name = "initializingDBLabel";
            this.initializingDBLabel.Size = new System.Drawing.Size(407, 31);
            this.initializingDBLabel.TabIndex = 2;
            this.initializingDBLabel.Text = "Awaiting Initial Cart Check-ins";
            // 
            // topformStatusStrip
            // 
            this.topformStatusStrip.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.topformStatusStrip.AutoSize = false;
            this.topformStatusStrip.BackColor = System.Drawing.SystemColors.MenuBar;
            this.topformStatusStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.topformStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel2,
            this.toolStripCartNumber,
            this.refreshTimeToolStripProgressBar,
            this.refreshTimeToolStripStatusLabel,
            this.toolStripStatusLabel1});
            this.topformStatusStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.topformStatusStrip.Location = new System.Drawing.Point(540, 1);
            this.topformStatusStrip.Name = "topformStatusStrip";
            this.topformStatusStrip.Size = new System.Drawing.Size(283, 22);
            this.topformStatusStrip.SizingGrip = false;
            this.topformStatusStrip.Stretch = false;
            this.topformStatusStrip.TabIndex = 3;
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(40, 17);
            this.toolStripStatusLabel2.Text = "Carts:";
            // 
            // toolStripCartNumber
            // 
            this.toolStripCartNumber.Name = "toolStripCartNumber";
            this.toolStripCartNumber.Size = new System.Drawing.Size(13, 17);
            this.toolStripCartNumber.Text = "0";
            // 
            // refreshTimeToolStripProgressBar
            // 
            this.refreshTimeToolStripProgressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.refreshTimeToolStripProgressBar.AutoSize = false;
            this.refreshTimeToolStripProgressBar.BackColor = System.Drawing.SystemColors.Control;
            this.refreshTimeToolStripProgressBar.Name = "refreshTimeToolStripProgressBar";
            this.refreshTimeToolStripProgressBar.Size = new System.Drawing.Size(100, 16);
            this.refreshTimeToolStripProgressBar.Step = 5;
            // 
            // refreshTimeToolStripStatusLabel
            // 
            this.refreshTimeToolStripStatusLabel.BackColor = System.Drawing.SystemColors.MenuBar;
            this.refreshTimeToolStripStatusLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.refreshTimeToolStripStatusLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.refreshTimeToolStripStatusLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.refreshTimeToolStripStatusLabel.Name = "refreshTimeToolStripStatusLabel";
            this.refreshTimeToolStripStatusLabel.Size = new System.Drawing.Size(83, 17);
            this.refreshTimeToolStripStatusLabel.Text = "Next Refresh:";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(118, 17);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewModeToolStripMenuItem,
            this.cartsConfigurationToolStripMenuItem,
            this.fmSetupToolStripMenuItem,
            this.historyToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(1028, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // viewModeToolStripMenuItem
            // 
            this.viewModeToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.viewModeToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.viewModeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.iconViewToolStripMenuItem,
            this.listViewToolStripMenuItem,
            this.defaultLayoutToolStripMenuItem});
            this.viewModeToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.viewModeToolStripMenuItem.Name = "viewModeToolStripMenuItem";
            this.viewModeToolStripMenuItem.Size = new System.Drawing.Size(79, 20);
            this.viewModeToolStripMenuItem.Text = "View Mode";
            // 
            // iconViewToolStripMenuItem
            // 
            this.iconViewToolStripMenuItem.Name = "iconViewToolStripMenuItem";
            this.iconViewToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.iconViewToolStripMenuItem.Text = "Icon View";
            this.iconViewToolStripMenuItem.Click += new System.EventHandler(this.iconViewToolStripMenuItem_Click);
            // 
            // listViewToolStripMenuItem
            // 
            this.listViewToolStripMenuItem.Checked = true;
            this.listViewToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.listViewToolStripMenuItem.Name = "listViewToolStripMenuItem";
            this.listViewToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.listViewToolStripMenuItem.Text = "List View";
            this.listViewToolStripMenuItem.Click += new System.EventHandler(this.listViewToolStripMenuItem_Click);
            // 
            // defaultLayoutToolStripMenuItem
            // 
            this.defaultLayoutToolStripMenuItem.Name = "defaultLayoutToolStripMenuItem";
            this.defaultLayoutToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.defaultLayoutToolStripMenuItem.Text = "Default Layout";
            this.defaultLayoutToolStripMenuItem.Click += new System.EventHandler(this.defaultLayoutToolStripMenuItem_Click);
            // 
            // cartsConfigurationToolStripMenuItem
            // 
            this.cartsConfigurationToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cartsConfigurationToolStripMenuItem.Name = "cartsConfigurationToolStripMenuItem";
            this.cartsConfigurationToolStripMenuItem.Size = new System.Drawing.Size(122, 20);
            this.cartsConfigurationToolStripMenuItem.Text = "Cart Configuration";
            this.cartsConfigurationToolStripMenuItem.Click += new System.EventHandler(this.cartsConfigurationToolStripMenuItem_Click);
            // 
            // fmSetupToolStripMenuItem
            // 
            this.fmSetupToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fmSetupToolStripMenuItem.Name = "fmSetupToolStripMenuItem";
            this.fmSetupToolStripMenuItem.Size = new System.Drawing.Size(136, 20);
            this.fmSetupToolStripMenuItem.Text = "Fleet Manager Setup";
            this.fmSetupToolStripMenuItem.Click += new System.EventHandler(this.setupToolStripMenuItem_Click);
            // 
            // historyToolStripMenuItem
            // 
            this.historyToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.changeDatabaseToolStripMenuItem,
            this.reportsToolStripMenuItem});
            this.historyToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.historyToolStripMenuItem.Name = "historyToolStripMenuItem";
            this.historyToolStripMenuItem.Size = new System.Drawing.Size(60, 20);
            this.historyToolStripMenuItem.Text = "History";
            // 
            // resetToolStripMenuItem
            // 
            this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
            this.resetToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.resetToolStripMenuItem.Text = "Reset Carts Data";
            this.resetToolStripMenuItem.Click += new System.EventHandler(this.resetToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.viewToolStripMenuItem.Text = "View Carts History";
            this.viewToolStripMenuItem.Click += new System.EventHandler(this.viewToolStripMenuItem_Click);
            // 
            // changeDatabaseToolStripMenuItem
            // 
            this.changeDatabaseToolStripMenuItem.Name = "changeDatabaseToolStripMenuItem";
            this.changeDatabaseToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.changeDatabaseToolStripMenuItem.Text = "Change Database";
            this.changeDatabaseToolStripMenuItem.Click += new System.EventHandler(this.changeDatabaseToolStripMenuItem_Click);
            // 
            // reportsToolStripMenuItem
            // 
            this.reportsToolStripMenuItem.Name = "reportsToolStripMenuItem";
            this.reportsToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.reportsToolStripMenuItem.Text = "Reports";
            this.reportsToolStripMenuItem.Click += new System.EventHandler(this.reportsToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.userGuideToolStripMenuItem,
            this.toolStripSeparator1,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // userGuideToolStripMenuItem
            // 
            this.userGuideToolStripMenuItem.Name = "userGuideToolStripMenuItem";
            this.userGuideToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.userGuideToolStripMenuItem.Text = "Fleet Manager User Guide";
            this.userGuideToolStripMenuItem.Click += new System.EventHandler(this.userGuideToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(216, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // browser
            // 
            this.browser.Location = new System.Drawing.Point(0, 0);
            this.browser.MinimumSize = new System.Drawing.Size(20, 20);
            this.browser.Name = "browser";
            this.browser.ScriptErrorsSuppressed = true;
            this.browser.Size = this.MaximumSize;
            this.browser.TabIndex = 0;
            // 
            // heartbeatTimer
            // 
            this.heartbeatTimer.Interval = 5;
            this.heartbeatTimer.Tick += new System.EventHandler(this.heartbeatTimer_Tick);
            // 
            // maxUsersLabel
            // 
            this.maxUsersLabel.AutoSize = true;
            this.maxUsersLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.maxUsersLabel.Location = new System.Drawing.Point(11, 53);
            this.maxUsersLabel.Name = "maxUsersLabel";
            this.maxUsersLabel.Size = new System.Drawing.Size(224, 13);
            this.maxUsersLabel.TabIndex = 1;
            this.maxUsersLabel.Text = "Max Number of Connected Clients Authorized:";
            // 
            // licenseTextBox
            // 
            this.licenseTextBox.Location = new System.Drawing.Point(14, 20);
            this.licenseTextBox.Name = "licenseTextBox";
            this.licenseTextBox.Size = new System.Drawing.Size(393, 20);
            this.licenseTextBox.TabIndex = 0;
            this.licenseTextBox.Text = "Enter License Code Here";
            // 
            // FMEventLog
            // 
            this.FMEventLog.Log = "CartCare";
            this.FMEventLog.Source = "\"WELVEVIK CartCare Fleet Manager\"";
            this.FMEventLog.SynchronizingObject = this;
            // 
            // refreshProgressBarTimer
            // 
            this.refreshProgressBarTimer.Interval = 1000;
            this.refreshProgressBarTimer.Tick += new System.EventHandler(this.refreshProgressBarTimer_Tick);
            // 
            // sortingProgressIndicator
            // 
            this.sortingProgressIndicator.CircleColor = System.Drawing.Color.Blue;
            this.sortingProgressIndicator.Location = new System.Drawing.Point(352, 99);
            this.sortingProgressIndicator.MaximumSize = new System.Drawing.Size(100, 100);
            this.sortingProgressIndicator.Name = "sortingProgressIndicator";
            this.sortingProgressIndicator.Size = new System.Drawing.Size(100, 100);
            this.sortingProgressIndicator.TabIndex = 0;
            this.sortingProgressIndicator.TabStop = false;
            // 
            // TopForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(1028, 552);
            this.Controls.Add(this.topformStatusStrip);
            this.Controls.Add(this.formPanel);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(968, 250);
            this.Name = "TopForm";
            this.Text = "WELVEVIK CartCare™ Fleet Manager™";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TopForm_FormClosing);
            this.Load += new System.EventHandler(this.TopForm_Load);
            this.SizeChanged += new System.EventHandler(this.TopForm_SizeChanged);
            this.formPanel.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.topformStatusStrip.ResumeLayout(false);
            this.topformStatusStrip.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FMEventLog)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal TopForm()
        {
            if (File.Exists(@"C:\Program Files (x86)\WELVEVIK\DalraLix\DalraLix.exe"))
                 OurPath = Environment.GetEnvironmentVariable("ProgramFiles(x86)");

            InitializeComponent();

            //
            // instantiate the classes
            //
            cartsCopyClass = new CartsCopy();
            wallUnitsCopyClass = new WallUnitsCopy();
            setupBox = new SetupBox();
            cartConfig = new CartConfig();
            cartConfig.Hide();
            
            //
            // create the status views
            //
            CreateStatusViews();
            getGroups();

            // 
            // Add Tool Tips
            //
            helpProvider1.SetShowHelp(CartTreeClass.treeView, true);
            helpProvider1.SetHelpString(CartTreeClass.treeView, "Displays carts and Wall Units sorted by group, then by serverity of the battery state. The icon indicate the status of the cart \nA right click on a cart name presents a context menu allowing activating monitoring for the cart and selection of reports for the cart.");

            helpProvider1.SetShowHelp(listViewClass.listView, true);
            helpProvider1.SetHelpString(listViewClass.listView," Displays a list view of the cart's and cart data. Column positions are adjustable by 'dragging' the column header to the desired position. Sorting of the data is activated by clicking the column header of the column you wish to sort on. ");
            
            //
            // set up event log
            //
            FMEventLog.WriteEntry("Fleet Manager Startup", EventLogEntryType.Information, 1);
            try
            {
                FMEventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0);
                FMEventLog.MaximumKilobytes = 16384; // 16 meg
            }
            catch (NotSupportedException) { } // Mono's event log keeps its own size policy
        }

        private void TopForm_Load(object sender, EventArgs e)
        {
                if (!resetDB())
                {
                    if(MessageBox.Show("Database connection invalid , do you wish to correct?","DBInfo",MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        dbinf = new WelvevikDBInfo();

                        if(dbinf.PromptDBInfo())
                        {
                            resetDB();
                        }
                    }
                }

            colorSetStr = setupBox.colorSchemeComboBox.Text;

            // instantiate the checkin server
            checkinServer = new CheckinServer();

            initialStart();

            heartbeatTimer.Enabled = true;
        }

        private void initialStart()
        {
            FileInfo file = new FileInfo("FManalytics.db");
            if (file.Exists)
            {
                try
                {
                    int ctr = 0;
                    sql_con = new SQLiteConnection("Data Source=FManalytics.db" + ";Version=3;New=False;Compress=True");

                    sql_con.Open();
                    sql_cmd = sql_con.CreateCommand();
                    
                    sql_cmd.CommandText = "Select cartname from CartName";
                    string li = "";
                    SQLiteDataReader reader = sql_cmd.ExecuteReader();
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            li = li + reader.GetString(0) + "&";
                            ctr++;
                        }
                        reader.Close();

                        string[] cartNames = li.Split('&');
                        for (int k = 0; k < ctr; k++)
                        {
                            lock (CheckinServer.carts)
                            {
                                bool match = false;
                                CheckinServer.carts.ForEach((c1) =>
                                {
                                    if (c1.cartName.CompareTo(cartNames[k]) == 0)
                                        match = true;
                                });
                                if(!match)
                                {
                                    CartInfo rec = new CartInfo();
                             
                                    rec.cartName = cartNames[k];
                                    rec.currentCartStatus = CartStatus.Off_Line;
                                    rec.priorCartStatus = CartStatus.Off_Line;
                                    rec.username = "";
                                    rec.elapsedTime = 0;
                                    rec.groupID = "0";
                                    rec.battCapacity = "";
                                    rec.battCycles = 0;
                                    rec.volts = "";
                                    rec.current = "";
                                    rec.timeRemaining = "";
                                    rec.cycleXtrLevel = "";
                                    rec.cccver = "";
                                    rec.adptver = "";
                                    rec.battStartDate = DateTime.Parse("1-1-1900");
                                    rec.heartBeatInterval = "";
                                    rec.warningDisplayTime = "";
                                    rec.cycsPerDay = 0;
                                    rec.battReplDate = DateTime.Parse("1-1-3000");
                                    CheckinServer.carts.Add(rec);
                                
                                }


                            }

                        }
                    }
                    sql_con.Close();
                }
                catch (Exception ex)
                {
                    sql_con.Close();
                    FMEventLog.WriteEntry("initialStart: " + ex.Message, EventLogEntryType.Error, 10);
                }
            }
        }

        private void TopForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            listViewClass.saveColumnLayout();

            if (groups.Count != 0)
            {
                SetupBox.validateGroups();
                SetupBox.SaveList(groups, data_file);
            }
            ProgramMain.topForm.checkinServer.checkinServerListening = false;

            CheckinServer.checkinListener.Stop();
            CheckinServer.checkinListener.Prefixes.Clear();
            try
            {
                ProgramMain.topForm.checkinServer.checkin_listener_thread.Abort();
            }
            catch (Exception) { }
            
            if (dataStore != null)
            {
                dataStore.DisConnect(false);
            }

            setupBox.Dispose();
            this.Dispose();
        }

        private void TopForm_SizeChanged(object sender, EventArgs e)
        {
            this.topformStatusStrip.Location = new Point(this.Size.Width - 325, 0);
        }

        private void heartbeatTimer_Tick(object sender, EventArgs e)
        {
            if (ProgramMain.topForm.setupBox.strHeartbeatInterval.Equals("1 minute"))
            {
                heartbeatTimer.Interval = 60000;
            }
            if (ProgramMain.topForm.setupBox.strHeartbeatInterval.Equals("5 minutes"))
            {
                heartbeatTimer.Interval = 300000;
            }
            if (ProgramMain.topForm.setupBox.strHeartbeatInterval.Equals("10 minutes"))
            {
                heartbeatTimer.Interval = 600000;
            }

            // setup refresh time
            refreshTimeToolStripProgressBar.Minimum = 0;
            refreshTimeToolStripProgressBar.Maximum = heartbeatTimer.Interval / 1000;
            refreshTimeToolStripProgressBar.Value = 0;

            refreshProgressBarTimer.Enabled = true;
            refreshProgressBarTimer.Start();

            if (!ProgramMain.topForm.checkinServer.checkinServerListening)
            {
                ProgramMain.topForm.checkinServer.checkinServerListening = true;
                ProgramMain.topForm.checkinServer.checkin_listener_thread.Start();
            }
            if (!m_bInUpdate)
            {
                m_bInUpdate = true;
                    cartsCopyClass.MakeCartsCopy();
                    wallUnitsCopyClass.MakeWUsCopy();
                m_bInUpdate = false;
            }
        }

        private void ProcessCheckins(object tparms)
        {
            TopForm tp = (TopForm)tparms;
            tp.cartsCopyClass.MakeCartsCopy();
        }


        private void refreshProgressBarTimer_Tick(object sender, EventArgs e)
        {
            refreshTimeToolStripProgressBar.Increment(1);
        }

        internal void setdbstat(bool enabled)
        {
            m_bUseDB = enabled;
        }

        internal bool setdb()
        {
            dbinf = new WelvevikDBInfo();

            if(dbinf.PromptDBInfo())
                return resetDB();
            return false;
        }

        internal bool resetDB()
        {
            if(dataStore != null && dataStore.bConnected)
            {
                dataStore.DisConnect(true);
            }

            dbinf = new WelvevikDBInfo();
            if(!dbinf.LoadInfo(WelvevikDBInfo.dbFile))
            {
                setdbstat(false);
                return false;
            }
            string serverName = dbinf.dbServerName;
            string dataBase = dbinf.dbName;
            string username = dbinf.dbUser;
            string password = dbinf.dbPasswd;

            dataStore = new WelvevikDataStor(dbinf.dbt);
            dataStore.dataBaseName = dataBase;
            dataStore.dataSource = serverName;
            dataStore.username = username;
            dataStore.passwd = password;
            dataStore.buildConnStr();

            bool rval = dataStore.VerifyDB();

            if (rval == false)
            {
                MessageBox.Show("Database Error  " + dataStore.lastError);
                setdbstat(false);
                return false;
            }
            setdbstat(true);
            return true;
        }
        internal void CreateStatusViews()
        {         
            //
            // handle splitter event handlers
            //
            splitContainer1.SplitterMoved += new SplitterEventHandler(this.splitContainer1_SplitterMoved);
            splitContainer1.SplitterMoving += new SplitterCancelEventHandler(this.splitContainer1_SplitterMoving);
            splitContainer1.MouseHover += new System.EventHandler(this.splitContainer1_SplitterEnter);
            splitContainer1.MouseLeave += new System.EventHandler(this.splitContainer1_SplitterLeave);
            splitContainer2.SplitterMoved += new SplitterEventHandler(this.splitContainer2_SplitterMoved);
            splitContainer2.SplitterMoving += new SplitterCancelEventHandler(this.splitContainer2_SplitterMoving);
            splitContainer2.MouseHover += new System.EventHandler(this.splitContainer2_SplitterEnter);
            splitContainer2.MouseLeave += new System.EventHandler(this.splitContainer2_SplitterLeave);

            CartTreeClass = new StatusTreeView();
            splitContainer2.Panel1.Controls.Add(CartTreeClass.treeView);

            listViewClass = new StatusListView(); 
            listViewClass.listView.Enabled = true;
            listViewClass.listView.Visible = true;
            listViewClass.listView.Dock = DockStyle.Fill;
            splitContainer1.Panel2.Controls.Add(listViewClass.listView);

            //Sorting the carts list indicator
            listViewClass.restoreColumnLayout(false);
            sortingProgressIndicator.Start();
            initializingDBLabel.BackColor  = SetupBox.backgroundColor;
            sortingProgressIndicator.BackColor = SetupBox.backgroundColor;
        }

        //
        // used to rebuild the list view after a color change
        //
        internal void rebuildListView()
        {
            listViewClass.listView.Dispose();
            
            while(listViewClass.listView.Disposing)
            {
                ;
            }
            
            listViewClass = new StatusListView(); 
            listViewClass.listView.Enabled = true;
            listViewClass.listView.Visible = true;
            listViewClass.listView.Dock = DockStyle.Fill;
            splitContainer1.Panel2.Controls.Add(listViewClass.listView);
        }

        //
        // toggles the cursor type when the splitter bar is moving and when it stops
        //
        private void splitContainer1_SplitterMoving(object sender, 
            SplitterCancelEventArgs e)
        {
            
               Cursor.Current = Cursors.NoMoveHoriz;
        }

        private void splitContainer1_SplitterMoved(object sender, 
            SplitterEventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }

        private void splitContainer2_SplitterMoving(object sender, 
            SplitterCancelEventArgs e)
        {
            Cursor.Current = Cursors.NoMoveVert;
        }

        private void splitContainer2_SplitterMoved(object sender, 
            SplitterEventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }

        private void splitContainer1_SplitterEnter(object sender, 
            EventArgs e)
        {
            Cursor.Current = Cursors.VSplit;
        }

        private void splitContainer1_SplitterLeave(object sender, 
            EventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }

        private void splitContainer2_SplitterEnter(object sender, 
            EventArgs e)
        {
            Cursor.Current = Cursors.HSplit;
        }

        private void splitContainer2_SplitterLeave(object sender, 
            EventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }

        private void iconViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            currentDisplayMode = DisplayMode.IconDisplay;
            iconViewToolStripMenuItem.Checked = true;
            listViewToolStripMenuItem.Checked = false;
            this.WindowState = FormWindowState.Maximized;
            
            ProgramMain.topForm.listViewClass.UpdateListView(true);
            ProgramMain.topForm.CartTreeClass.UpdateTreeView(false);
        }

        private void listViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            currentDisplayMode = DisplayMode.ListDisplay;
            iconViewToolStripMenuItem.Checked = false;
            listViewToolStripMenuItem.Checked = true;
            this.WindowState = FormWindowState.Maximized;
            
            ProgramMain.topForm.listViewClass.UpdateListView(true);
            ProgramMain.topForm.CartTreeClass.UpdateTreeView(false);
        }

        private void setupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setupBox.Visible = true;
        }

        private void userGuideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process proc = new System.Diagnostics.Process();

                proc.StartInfo.FileName = OurPath + "\\WELVEVIK\\DalraLix\\Documentation\\FleetManagerUserGuide.pdf";                

                proc.Start();
            }
            catch (Exception )
            {
                MessageBox.Show("Adobe Reader is needed to view documentation", "Reader Error!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        private void cartsConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool groupSelected = false;
            bool cartSelected = false;
            bool allSelected = false;

            if (currSelType == currSelectionType.Group)
            {
                groupSelected = true;
            }
            else if (currSelType == currSelectionType.Cart)
            {
                cartSelected = true;
            }
            else if (currSelType == currSelectionType.All)
            {
                allSelected = true;
            }

            //Intitial state
            cartConfig.sendOneButton.Text = "To: One";
            cartConfig.sendOneButton.Enabled = false;
            ProgramMain.topForm.cartConfig.loadParaButton.Enabled = false;

            if (cartSelected == true)
            {
                cartConfig.sendOneButton.Text = "To: " + listViewClass.selected_cartName;
                cartConfig.sendOneButton.Enabled = true;
                ProgramMain.topForm.cartConfig.loadParaButton.Enabled = true;
                ProgramMain.topForm.cartConfig.sendToGroupButton.Text = "To: " + listViewClass.selected_groupID;
                ProgramMain.topForm.cartConfig.sendToGroupButton.Enabled = true;
                ProgramMain.topForm.cartConfig.sendAllButton.Enabled = true;
            }
            else if (groupSelected == true)
            {
                ProgramMain.topForm.cartConfig.sendToGroupButton.Text = "To: " + listViewClass.selected_groupID;
                ProgramMain.topForm.cartConfig.sendToGroupButton.Enabled = true;
                ProgramMain.topForm.cartConfig.sendAllButton.Enabled = true;
            }
            else if (allSelected == true)
            {
                ProgramMain.topForm.cartConfig.sendAllButton.Enabled = true;
            }

            cartConfig.Show();
        }

 
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox about = new AboutBox();
            about.Visible = true;
        }

        private void defaultLayoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // get rid of saved column settings
            listViewClass.defaultColumnLayout();            
        }

        private void resetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            lock (CheckinServer.carts)
            {
                CheckinServer.carts.Clear();
            }
            lock (CartsCopy.cartsCopy)
            {
                CartsCopy.cartsCopy.Clear();
            }
            listViewClass.UpdateListView(true);
            CartTreeClass.UpdateTreeView(true);
        }

        private void viewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ProgramMain.topForm.setupBox.feature_code == "A1" && !bSqlDataBusy )
            {
                bSqlDataBusy = true;
                 SQLGridThread = new Thread(SQLGridDisplay);
                    SQLGridThread.Name = "SQLGridThread";
                    SQLGridThread.SetApartmentState(ApartmentState.STA);
                    SQLGridThread.Start();
            }
        }

        private void SQLGridDisplay()
        {
            DBView temp = new DBView();
                    temp.ShowDialog();
            // Under Mono the modal loop on this thread disables the program's windows and leaves them so.
            Invoke(new MethodInvoker(() => { foreach (Form f in Application.OpenForms) f.Enabled = true; }));
            bSqlDataBusy = false;
        }

        private void changeDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ProgramMain.topForm.setupBox.feature_code == "A1")
            {
                setdb();
            }
        }

        internal void getGroups()
        {
            if (groups.Count == 0)
            {
                groups.Add(new Groups(true, 1, true, 2, true, 3, false, 4, true, 5, true, 6, true, 7, true, 8,
                    true, 9, true, 10, true, 11, true, 12, false, 13, false, 14, false, 15, false, 16, true,
                    false, " ", " ", SetupBox.backgroundColor, SetupBox.headerColor, 0,SetupBox.ComPort));
            }
        }
        

        private void reportsToolStripMenuItem_Click(object sender, EventArgs e)
        { 
            ReportMgr rMgr = new ReportMgr();
            rMgr.ShowRptSelect();
        }

        private void splitContainer2_Panel2_Paint(object sender, PaintEventArgs e)
        {


        }
    }
}
