/*
 * Provides a setup dialog for display and polling preferences and keeps them in every Groups entry
 * of TopForm.groups, which is stored in TopForm.data_file with binary serialization. The
 * constructor and Cancel both read the file back and copy each group's settings into the controls
 * and the static color fields. SAVE and CLOSE works the other way round: it refreshes the list
 * through topForm.getGroups, writes the current choices onto every group, saves the list, hides
 * the form and asks the main form to rebuild its list and tree views. The colors, sound flags and
 * port are static, so they are shared with any code that reads them through the class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Management;

namespace DalraLix
{
    /// <summary>
    /// ControlBox is turned off, so the two buttons are the form's own way out. Both hide the
    /// instance that topForm.setupBox refers to rather than closing it.
    /// </summary>
    internal class SetupBox : Form
    {
        /// <summary>
        /// Holds the last result of GetSerialNumber. It stays null until that method finds a BIOS
        /// instance.
        /// </summary>
        private string id;

        internal static int licenseLevel = 3;

        internal static bool msgArrivalSound = true;

        internal static bool statusChgSound = true;
        internal bool checkbox_state_changed = false;
        internal static long expirationTicks = 0;
        /// <summary>
        /// Must match one of the heartbeat combo items ("1 minute", "5 minutes", "10 minutes"). It
        /// is updated from the saved file in the constructor and from the combo on SAVE and CLOSE.
        /// </summary>
        internal string strHeartbeatInterval = "1 minute";
        internal bool heartbeatValueChanged = false;
        internal static Color backgroundColor = Color.LightGray;
        /// <summary>
        /// The header color is kept as a color name string, while the background is a Color value.
        /// </summary>
        internal static string headerColor = "Gray";
        /// <summary>
        /// Index into the eight color scheme items. The color handler sets it, and saving stores it
        /// as each group's ColorSelectIndex.
        /// </summary>
        internal int colorSelectIndex = 0;
        internal string feature_code = "A1";

        /// <summary>
        /// ComPort follows the text box after load and on each save. LastComPort is set only at the
        /// end of the constructor, so it keeps the port that was loaded when the form was built.
        /// </summary>
        internal static string ComPort = "80";
        internal static string LastComPort = "80";

        private IContainer components;
        private Button setupCancelButton;
        private Button setupCloseButton;
        private CheckBox statusChgNotificationCheckBox;
        private GroupBox listViewFontGroupBox;
        private RadioButton largerFontSizeRadioButton;
        private RadioButton smallFontSizeRadioButton;
        private GroupBox heartbeatIntervalGroupBox;
        private ComboBox heartbeatIntervalComboBox;
        private Label label1;
        internal ComboBox colorSchemeComboBox;
        private HelpProvider helpProvider1;
        private TextBox comPortTextBox;
        private Label comPortLabel;

        internal SetupBox()
        {
            // Controls and event handlers exist only after InitializeComponent, so it must run
            // before any control is touched below.
            this.InitializeComponent();
            this.heartbeatIntervalComboBox.Text = this.strHeartbeatInterval;
            this.colorSchemeComboBox.SelectedIndex = this.colorSelectIndex;
            comPortTextBox.Text = ComPort;

            // With no data file, the controls keep the designer defaults and the values set just
            // above.
            if (File.Exists(TopForm.data_file))
            {
                TopForm.groups = this.SetupRestoreList<List<Groups>>(TopForm.data_file);
                // Every group is copied into the same controls in turn, so with several groups the
                // last one decides what the form shows. An empty list leaves the defaults.
                foreach (Groups group in TopForm.groups)
                {
                    this.smallFontSizeRadioButton.Checked = group.Small_Font_Selected;
                    this.largerFontSizeRadioButton.Checked = group.Large_Font_Selected;
                    this.heartbeatIntervalComboBox.Text = group.Heartbeat_Interval;
                    this.strHeartbeatInterval = group.Heartbeat_Interval;
                    backgroundColor = group.Back_Color;
                    headerColor = group.Header_Color;
                    this.colorSchemeComboBox.SelectedIndex = group.ColorSelectIndex;
                    this.colorSelectIndex = group.ColorSelectIndex;
                    this.comPortTextBox.Text = group.CommPort;
                }
            }
                // The help strings are registered whether or not the data file exists yet.
                this.helpProvider1.SetShowHelp(this.statusChgNotificationCheckBox, true);
                this.helpProvider1.SetHelpString(this.statusChgNotificationCheckBox, "This enables a chime sound notification when a cart\x2019s status has changed");
                string fontSizeHelpText = "Two font sizes are available for the display of the cart\x2019s parameters when in List View mode.\nThe default smaller size allows more columns to be presented without requiring horizontal scrolling and the larger size is easier to read.  Selection is made by clicking on the appropriate radio button and then pressing the SAVE and CLOSE button to cause the new font size to take effect.";
                this.helpProvider1.SetShowHelp(this.smallFontSizeRadioButton, true);
                this.helpProvider1.SetHelpString(this.smallFontSizeRadioButton, fontSizeHelpText);
                this.helpProvider1.SetShowHelp(this.largerFontSizeRadioButton, true);
                this.helpProvider1.SetHelpString(this.largerFontSizeRadioButton, fontSizeHelpText);
                this.helpProvider1.SetShowHelp(this.colorSchemeComboBox, true);
                this.helpProvider1.SetHelpString(this.colorSchemeComboBox, "The Fleet Manager has a number of pre-defined background color and header coloring schemes.  The default scheme is called Silver Fox.\nOther color schemes may be viewed and saved by selecting the color scheme from the drop-down list on the Color Scheme combobox control");
                this.helpProvider1.SetShowHelp(this.heartbeatIntervalComboBox, true);
                this.helpProvider1.SetHelpString(this.heartbeatIntervalComboBox, "The Fleet Manager collects inputs from properly configured carts and updates the main screen periodically.  The period for collecting the information is called the Refresh Interval.  By default the interval is set at one minute but for larger cart populations and/or slower networks (e.g. those communicating via a Virtual Private Network), longer refresh intervals are selectable");
            // The port is read back from the text box here, so it holds the saved CommPort when
            // the file was read and the current ComPort otherwise.
            ComPort = comPortTextBox.Text;
            LastComPort = ComPort;
        }

        /// <summary>
        /// Creates or overwrites dataFile and writes the whole object graph of obj with
        /// BinaryFormatter, which requires the types involved to be marked serializable.
        /// </summary>
        internal static void SaveList<T>(T obj, string dataFile)
        {
            FileStream fileStream = File.Create(dataFile);
            new BinaryFormatter().Serialize(fileStream, obj);
            fileStream.Close();
        }

        /// <summary>
        /// Reads back an object written by SaveList. The cast throws InvalidCastException if the
        /// file holds another type, and File.OpenRead throws if the file is missing, so the callers
        /// here check File.Exists first.
        /// </summary>
        internal T SetupRestoreList<T>(string dataFile)
        {
            FileStream fileStream = File.OpenRead(dataFile);
            T obj = (T)new BinaryFormatter().Deserialize(fileStream);
            fileStream.Close();
            return obj;
        }

        /// <summary>
        /// Discards unsaved font, interval and color choices by reloading the saved file and
        /// pushing each group's values back into the controls and static colors. It then hides the
        /// form and writes nothing to disk.
        /// </summary>
        private void setupCancelButton_Click(object sender, EventArgs e)
        {
            if (File.Exists(TopForm.data_file))
            {
                TopForm.groups = this.SetupRestoreList<List<Groups>>(TopForm.data_file);
                foreach (Groups group in TopForm.groups)
                {
                    this.smallFontSizeRadioButton.Checked = group.Small_Font_Selected;
                    this.largerFontSizeRadioButton.Checked = group.Large_Font_Selected;
                    this.heartbeatIntervalComboBox.Text = group.Heartbeat_Interval;
                    backgroundColor = group.Back_Color;
                    headerColor = group.Header_Color;
                    this.colorSelectIndex = group.ColorSelectIndex;
                    this.colorSchemeComboBox.SelectedIndex = group.ColorSelectIndex;
                }
            }
            ProgramMain.topForm.setupBox.Visible = false;
        }

        /// <summary>
        /// The first test turns the flag on when the box is checked. An unchecked box falls through
        /// to the last line, so the flag ends equal to the box state.
        /// </summary>
        private void StatusChgNotificationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (this.statusChgNotificationCheckBox.Checked)
                SetupBox.statusChgSound = true;
            if (this.statusChgNotificationCheckBox.Checked)
                return;
            SetupBox.statusChgSound = false;
        }
      
        /// <summary>
        /// Builds a machine identifier by hashing the MOF text of a Win32_BIOS instance joined with
        /// the computer name, using string.GetHashCode. The leading minus is trimmed, so a hash of
        /// -123 becomes "123". Each instance overwrites id, so the last one wins, and with no
        /// instances the previous id is returned.
        /// </summary>
        internal string GetSerialNumber()
        {
            char[] trimChars = new char[1] { '-' };
            foreach (ManagementObject instance in new ManagementClass("Win32_BIOS").GetInstances())
                this.id = (instance.GetText(TextFormat.Mof) + SystemInformation.ComputerName).GetHashCode().ToString().TrimStart(trimChars);

            return this.id;
        }

        /// <summary>
        /// Refreshes TopForm.groups and replaces a heartbeat interval of a single space with "1
        /// minute". Other values, including an empty string, are left as they are, and nothing is
        /// saved here.
        /// </summary>
        internal static void validateGroups()
        {
            ProgramMain.topForm.getGroups();
            foreach (Groups group in TopForm.groups)
            {
                if (group.Heartbeat_Interval == " ")
                    group.Heartbeat_Interval = "1 minute";
            }
        }
        
        private void setupCloseButton_Click(object sender, EventArgs e)
        {
            this.strHeartbeatInterval = this.heartbeatIntervalComboBox.Text;
            // Port text that is empty or a single space falls back to "80" before it is copied to
            // ComPort and into the groups.
            if (comPortTextBox.Text == "" || comPortTextBox.Text == " " || comPortTextBox.Text == null)
                comPortTextBox.Text = "80";
            ComPort = comPortTextBox.Text;
            ProgramMain.topForm.getGroups();
            // Every group gets the same font, interval, colors and port, so these settings apply
            // to all groups. The list is saved before the form hides and the main views are asked
            // to rebuild.
            foreach (Groups group in TopForm.groups)
            {
                group.Small_Font_Selected = this.smallFontSizeRadioButton.Checked;
                group.Large_Font_Selected = this.largerFontSizeRadioButton.Checked;
                group.Heartbeat_Interval = this.strHeartbeatInterval;
                group.Back_Color = SetupBox.backgroundColor;
                group.Header_Color = SetupBox.headerColor;
                group.ColorSelectIndex = this.colorSelectIndex;
                group.CommPort = comPortTextBox.Text;
            }
            SetupBox.SaveList<List<Groups>>(TopForm.groups, TopForm.data_file);
            ProgramMain.topForm.setupBox.Visible = false;
            ProgramMain.topForm.rebuildListView();
            ProgramMain.topForm.listViewClass.UpdateListView(true);
            ProgramMain.topForm.CartTreeClass.UpdateTreeView(true);
        }

        /// <summary>
        /// Maps the chosen scheme name to a background Color and a header color name, and records
        /// the combo index. For example, "Sunset" gives Color.Salmon with an "Orange" header. A
        /// name not in the switch leaves all three values unchanged.
        /// </summary>
        private void colorSchemeComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            switch (this.colorSchemeComboBox.Text)
            {
                case "Silver Fox":
                    SetupBox.backgroundColor = Color.Silver;
                    SetupBox.headerColor = "Gray";
                    this.colorSelectIndex = this.colorSchemeComboBox.SelectedIndex;
                    break;
                case "SeaGreen Blue":
                    SetupBox.backgroundColor = Color.LightGreen;
                    SetupBox.headerColor = "Blue";
                    this.colorSelectIndex = this.colorSchemeComboBox.SelectedIndex;
                    break;
                case "Desert View":
                    SetupBox.backgroundColor = Color.Tan;
                    SetupBox.headerColor = "Brown";
                    this.colorSelectIndex = this.colorSchemeComboBox.SelectedIndex;
                    break;
                case "Pretty In Pink":
                    SetupBox.backgroundColor = Color.Pink;
                    SetupBox.headerColor = "Red";
                    this.colorSelectIndex = this.colorSchemeComboBox.SelectedIndex;
                    break;
                case "Green Fields":
                    SetupBox.backgroundColor = Color.YellowGreen;
                    SetupBox.headerColor = "Green";
                    this.colorSelectIndex = this.colorSchemeComboBox.SelectedIndex;
                    break;
                case "Blue On Blue":
                    SetupBox.backgroundColor = Color.PowderBlue;
                    SetupBox.headerColor = "Navy";
                    this.colorSelectIndex = this.colorSchemeComboBox.SelectedIndex;
                    break;
                case "Sunset":
                    SetupBox.backgroundColor = Color.Salmon;
                    SetupBox.headerColor = "Orange";
                    this.colorSelectIndex = this.colorSchemeComboBox.SelectedIndex;
                    break;
                case "Misty Morning":
                    SetupBox.backgroundColor = Color.MistyRose;
                    SetupBox.headerColor = "Purple";
                    this.colorSelectIndex = this.colorSchemeComboBox.SelectedIndex;
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout that wires the check box, both buttons and the color combo to their
        /// handlers. The status-change box and the smaller font start checked, and both combos are
        /// drop-down lists, so only their listed items can be chosen.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(SetupBox));
            statusChgNotificationCheckBox = new CheckBox();
            listViewFontGroupBox = new GroupBox();
            smallFontSizeRadioButton = new RadioButton();
            largerFontSizeRadioButton = new RadioButton();
            heartbeatIntervalGroupBox = new GroupBox();
            heartbeatIntervalComboBox = new ComboBox();
            setupCloseButton = new Button();
            setupCancelButton = new Button();
            label1 = new Label();
            colorSchemeComboBox = new ComboBox();
            helpProvider1 = new HelpProvider();
            comPortTextBox = new TextBox();
            comPortLabel = new Label();
            listViewFontGroupBox.SuspendLayout();
            heartbeatIntervalGroupBox.SuspendLayout();
            SuspendLayout();
            statusChgNotificationCheckBox.AutoSize = true;
            statusChgNotificationCheckBox.Checked = true;
            statusChgNotificationCheckBox.CheckState = CheckState.Checked;
            statusChgNotificationCheckBox.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            statusChgNotificationCheckBox.Location = new Point(17, 9);
            statusChgNotificationCheckBox.Name = "statusChgNotificationCheckBox";
            statusChgNotificationCheckBox.Size = new Size(178, 17);
            statusChgNotificationCheckBox.TabIndex = 28;
            statusChgNotificationCheckBox.Text = "Status Change Notification";
            statusChgNotificationCheckBox.UseVisualStyleBackColor = true;
            statusChgNotificationCheckBox.CheckedChanged += new EventHandler(StatusChgNotificationCheckBox_CheckedChanged);
            listViewFontGroupBox.Controls.Add(smallFontSizeRadioButton);
            listViewFontGroupBox.Controls.Add(largerFontSizeRadioButton);
            listViewFontGroupBox.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            listViewFontGroupBox.ForeColor = Color.Blue;
            listViewFontGroupBox.Location = new Point(20, 101);
            listViewFontGroupBox.Name = "listViewFontGroupBox";
            listViewFontGroupBox.Size = new Size(196, 73);
            listViewFontGroupBox.TabIndex = 30;
            listViewFontGroupBox.TabStop = false;
            listViewFontGroupBox.Text = "List View Font Size";
            smallFontSizeRadioButton.AutoSize = true;
            smallFontSizeRadioButton.Checked = true;
            smallFontSizeRadioButton.ForeColor = SystemColors.ControlText;
            smallFontSizeRadioButton.Location = new Point(10, 20);
            smallFontSizeRadioButton.Name = "smallFontSizeRadioButton";
            smallFontSizeRadioButton.Size = new Size(139, 19);
            smallFontSizeRadioButton.TabIndex = 0;
            smallFontSizeRadioButton.TabStop = true;
            smallFontSizeRadioButton.Text = "Smaller Font Size";
            smallFontSizeRadioButton.UseVisualStyleBackColor = true;
            largerFontSizeRadioButton.AutoSize = true;
            largerFontSizeRadioButton.ForeColor = SystemColors.ControlText;
            largerFontSizeRadioButton.Location = new Point(10, 45);
            largerFontSizeRadioButton.Name = "largerFontSizeRadioButton";
            largerFontSizeRadioButton.Size = new Size(131, 19);
            largerFontSizeRadioButton.TabIndex = 1;
            largerFontSizeRadioButton.Text = "Larger Font Size";
            largerFontSizeRadioButton.UseVisualStyleBackColor = true;
            heartbeatIntervalGroupBox.Controls.Add(heartbeatIntervalComboBox);
            heartbeatIntervalGroupBox.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            heartbeatIntervalGroupBox.ForeColor = Color.Blue;
            heartbeatIntervalGroupBox.Location = new Point(236, 101);
            heartbeatIntervalGroupBox.Name = "heartbeatIntervalGroupBox";
            heartbeatIntervalGroupBox.Size = new Size(189, 73);
            heartbeatIntervalGroupBox.TabIndex = 31;
            heartbeatIntervalGroupBox.TabStop = false;
            heartbeatIntervalGroupBox.Text = "Refresh Interval";
            heartbeatIntervalComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            heartbeatIntervalComboBox.FormattingEnabled = true;
            heartbeatIntervalComboBox.Items.AddRange(new object[3] { "1 minute", "5 minutes", "10 minutes" });
            heartbeatIntervalComboBox.Location = new Point(28, 30);
            heartbeatIntervalComboBox.Name = "heartbeatIntervalComboBox";
            heartbeatIntervalComboBox.Size = new Size(110, 23);
            heartbeatIntervalComboBox.TabIndex = 0;
            setupCloseButton.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            setupCloseButton.Image = (Image)componentResourceManager.GetObject("setupCloseButton.Image");
            setupCloseButton.ImageAlign = ContentAlignment.MiddleLeft;
            setupCloseButton.Location = new Point(20, 194);
            setupCloseButton.Name = "setupCloseButton";
            setupCloseButton.Size = new Size(144, 34);
            setupCloseButton.TabIndex = 27;
            setupCloseButton.Text = "SAVE and CLOSE";
            setupCloseButton.TextAlign = ContentAlignment.MiddleRight;
            setupCloseButton.UseVisualStyleBackColor = true;
            setupCloseButton.Click += new EventHandler(setupCloseButton_Click);
            setupCancelButton.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            setupCancelButton.Image = (Image)componentResourceManager.GetObject("setupCancelButton.Image");
            setupCancelButton.ImageAlign = ContentAlignment.MiddleLeft;
            setupCancelButton.Location = new Point(322, 194);
            setupCancelButton.Name = "setupCancelButton";
            setupCancelButton.Size = new Size(103, 36);
            setupCancelButton.TabIndex = 24;
            setupCancelButton.Text = "CANCEL";
            setupCancelButton.TextAlign = ContentAlignment.MiddleRight;
            setupCancelButton.UseVisualStyleBackColor = true;
            setupCancelButton.Click += new EventHandler(setupCancelButton_Click);
            label1.BorderStyle = BorderStyle.Fixed3D;
            label1.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.ForeColor = Color.Blue;
            label1.Image = (Image)componentResourceManager.GetObject("label1.Image");
            label1.ImageAlign = ContentAlignment.MiddleLeft;
            label1.Location = new Point(233, 9);
            label1.Name = "label1";
            label1.Size = new Size(190, 74);
            label1.TabIndex = 34;
            label1.Text = "Color Scheme";
            colorSchemeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            colorSchemeComboBox.Font = new Font("Comic Sans MS", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            colorSchemeComboBox.ForeColor = Color.Blue;
            colorSchemeComboBox.FormattingEnabled = true;
            colorSchemeComboBox.Items.AddRange(new object[8] { "Silver Fox", "SeaGreen Blue", "Desert View", "Pretty In Pink", "Green Fields", "Blue On Blue", "Sunset", "Misty Morning" });
            colorSchemeComboBox.Location = new Point(264, 42);
            colorSchemeComboBox.Name = "colorSchemeComboBox";
            colorSchemeComboBox.Size = new Size(143, 24);
            colorSchemeComboBox.TabIndex = 35;
            colorSchemeComboBox.SelectedValueChanged += new EventHandler(colorSchemeComboBox_SelectedValueChanged);
            comPortTextBox.Location = new Point(72, 63);
            comPortTextBox.Name = "comPortTextBox";
            comPortTextBox.Size = new Size(58, 20);
            comPortTextBox.TabIndex = 36;
            comPortLabel.AutoSize = true;
            comPortLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            comPortLabel.ForeColor = Color.Black;
            comPortLabel.Location = new Point(42, 47);
            comPortLabel.Name = "comPortLabel";
            comPortLabel.Size = new Size(123, 13);
            comPortLabel.TabIndex = 37;
            comPortLabel.Text = "Communication Port:";
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(445, 247);
            ControlBox = false;
            Controls.Add(comPortLabel);
            Controls.Add(comPortTextBox);
            Controls.Add(colorSchemeComboBox);
            Controls.Add(label1);
            Controls.Add(heartbeatIntervalGroupBox);
            Controls.Add(listViewFontGroupBox);
            Controls.Add(statusChgNotificationCheckBox);
            Controls.Add(setupCloseButton);
            Controls.Add(setupCancelButton);
            Cursor = Cursors.Hand;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SetupBox";
            Padding = new Padding(9);
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "WELVEVIK CartCare FleetManager Setup";
            TopMost = true;
            listViewFontGroupBox.ResumeLayout(false);
            listViewFontGroupBox.PerformLayout();
            heartbeatIntervalGroupBox.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
