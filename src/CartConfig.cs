/*
 * Presents a dialog for editing cart settings, joins the chosen values into one
 * ampersand-separated string, encrypts it and sends it over HTTP. The string goes to the selected
 * cart, to every reachable cart in the selected group, or to every reachable cart. The target cart
 * and group come from ProgramMain.topForm.listViewClass, and the cart list comes from
 * CartsCopy.cartsCopy, which is locked while it is walked. Each send goes through ProcessRequest,
 * whose port-1223 retry rebuilds the string from the form's fields, so ResetConfigBoxes may blank
 * them only after every send returns. The View Cart Parameters button fetches a cart's current
 * values into the same fields.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Collections.Generic;
using System.Media;

namespace DalraLix
{
    /// <summary>
    /// The form is hidden rather than closed, so one instance is reused. With ControlBox off, the
    /// CLOSE button is the only way to dismiss it, and that button resets the fields first.
    /// </summary>
    class CartConfig : Form
    {
        /// <summary>
        /// Index 0 of every dropdown is a blank item, so these assignments start each list on an
        /// empty choice, which SendCCConfig passes on as an empty field. The constructor ends by
        /// calling Show, so creating the form also displays it.
        /// </summary>
        internal CartConfig()
        {
            InitializeComponent();  //Required for window designer support

            //Initialize all the dropdown lists in the CartConfig Dialog Box.  Anything NOT initialized will be set to a "" blank.
            pin1ComboBox.SelectedIndex = 0;
            pin2ComboBox.SelectedIndex = 0;
            cycleXtenderCombo.SelectedIndex = 0;
            // Unchecked means SendCCConfig sends an empty battery date field.
            battStartDateTimePicker.Checked = false;
            eDrawerUnlockTimeComboBox.SelectedIndex = 0;

            fmOneServerTextBox.Text = "";
            fmTwoServerTextBox.Text = "";
            fmThreeServerTextBox.Text = "";

            emailServerNameTextBox.Text = "";
            emailAcctUserNameTextBox.Text = "";
            emailToTextBox.Text = "";
            emailPasswordTextBox.Text = "";
            emailPortTextBox.Text = "";
            emailBattLowMsgEnableComboBox.SelectedIndex = 0;
            emailReplBattMsgEnableComboBox.SelectedIndex = 0;
            rechgMsgDispTimeComboBox.SelectedIndex = 0;
            hibernateComboBox.Text = "";
            onScreenDisplayComboBox.SelectedIndex = 0;
            // The constructor blanks the port box, while ResetConfigBoxes fills it from
            // SetupBox.ComPort.
            comPortTextBox.Text = "";
       
            //Provide context support with HelpProvider services
            string pinhelptext = "If a cart is equipped with drawers with electronic locks, the unlock PIN numbers may be changed by selecting a new PIN number from the dropdown list for PIN1 and/or PIN2.  \nThe default PINs are “D1”, “D2” (meaning number 1 and number 2 on the keyboard – not keypad) ";
            // Both PIN dropdowns share one help string, which HelpProvider shows as a popup when
            // F1 is pressed on the focused control.
            helpProvider1.SetShowHelp(pin2ComboBox, true);
            helpProvider1.SetHelpString(pin2ComboBox, pinhelptext);
            helpProvider1.SetShowHelp(pin1ComboBox, true);
            helpProvider1.SetHelpString(pin1ComboBox, pinhelptext);



            string emailhelptext = "The CartCare Client application provides a facility for emailing a notification of a battery low condition and/or a battery replacement condition.\nTo enable these email alerts enter:\n1) the email server name\n2) the email account user name\n3) the address of the recipient(s) of the email notifications (email address separated by a comma for multiple email recipients)\n4) the email account password\n5) the email port number (typically 25)\n Select true or false for messages when the battery is low and/or when the battery needs replacement.\nThe cart’s default is to disable email notifications.";

            helpProvider1.SetShowHelp(emailServerNameTextBox, true);
            helpProvider1.SetHelpString(emailServerNameTextBox, emailhelptext);
            helpProvider1.SetShowHelp(emailServerNameTextBox, true);
            helpProvider1.SetHelpString(emailServerNameTextBox, emailhelptext);
            helpProvider1.SetShowHelp(emailAcctUserNameTextBox, true);
            helpProvider1.SetHelpString(emailAcctUserNameTextBox, emailhelptext);
            helpProvider1.SetShowHelp(emailToTextBox, true);
            helpProvider1.SetHelpString(emailToTextBox, emailhelptext);
            helpProvider1.SetShowHelp(emailPasswordTextBox, true);
            helpProvider1.SetHelpString(emailPasswordTextBox, emailhelptext);
            helpProvider1.SetShowHelp(emailPortTextBox, true);
            helpProvider1.SetHelpString(emailPortTextBox, emailhelptext);
            helpProvider1.SetShowHelp(emailReplBattMsgEnableComboBox, true);
            helpProvider1.SetHelpString(emailReplBattMsgEnableComboBox, emailhelptext);
            helpProvider1.SetShowHelp(emailBattLowMsgEnableComboBox, true);
            helpProvider1.SetHelpString(emailBattLowMsgEnableComboBox, emailhelptext);


            string battstartdatehelptext = ("A date should be entered when the battery system is" +
                                            "first put into service and whenever the battery " +
                                            "pack is replaced.\n" +
                                            "To enable a date change, check the small checkbox in " +
                                            "the combo box and select a date from the drop down " +
                                            "calendar tool.");
            helpProvider1.SetShowHelp(battStartDateTimePicker, true);
            helpProvider1.SetHelpString(battStartDateTimePicker, battstartdatehelptext);

            string cyclextenderleveltext = "If a CycleXtender warning is desired, select a value from the dropdown list.\nThe default value is “0” for “no CycleXtender warning”.";
            helpProvider1.SetShowHelp(cycleXtenderCombo, true);
            helpProvider1.SetHelpString(cycleXtenderCombo, cyclextenderleveltext);

            string edrawerunlocktimehelptext = "If a cart is equipped with drawers with electronic locks, " +
                                               "the time that the drawer remains unlocked is " +
                                               "configurable.  If a change from the default is desired, " +
                                               "select the desired time from the dropdown list.\n" +
                                               "The cart’s default value is 3 seconds.";
            // The help text is attached to the group box around the unlock-time dropdown, not to
            // the dropdown itself.
            helpProvider1.SetShowHelp(eDrawerUnlockTimeGroupBox, true);
            helpProvider1.SetHelpString(eDrawerUnlockTimeGroupBox, edrawerunlocktimehelptext);

            string rechargetimedisplayhelptext = "If a cart is not equipped with a computer having audio speakers, the voice warnings might be missed if the operator is not looking at the cart’s screen when the warning is given.  The audible warnings " +
                                                 "also have a warning message box that “slides up” from behind the Windows taskbar (on the right side of the screen).\n" +
                                                 "If a longer on-screen display is desired than that provided by the default value, " +
                                                 "select the desired value from the dropdown list.\n" +
                                                 "The cart’s default value is 3 seconds.";
            helpProvider1.SetShowHelp(rechgMsgDispTimeComboBox, true);
            helpProvider1.SetHelpString(rechgMsgDispTimeComboBox, rechargetimedisplayhelptext);

            
            string powersupplyshutdownhelptext = "If set to true, this will cause the computer to hibernate when the power supply shuts down.\nDefault is off.";
            helpProvider1.SetShowHelp(hibernateComboBox, true);
            helpProvider1.SetHelpString(hibernateComboBox, powersupplyshutdownhelptext);


            string onscreendisplayhelptext = "Enables the client on screen status display"; 
            helpProvider1.SetShowHelp(onScreenDisplayComboBox, true);
            helpProvider1.SetHelpString(onScreenDisplayComboBox, onscreendisplayhelptext);



            // All three Fleet Manager server boxes share this one help string.
            string fmnameshelptext = ("In order for a cart to communicate with one or more " +
                                      "Fleet Managers, the Fleet Manager computer name must be " +
                                      "entered into the cart’s configuration file.  Typically at " +
                                      "least the first Fleet Manager name is entered at the cart " +
                                      "itself.\n" +
                                      "Thereafter, additional Fleet Manager servers may be " +
                                      "configured via the initial Fleet Manager by first entering " +
                                      "the previously entered FM Server One Name and then entering " +
                                      "up to two additional FM Server names.\n" +
                                      "NOTE:  Entering a FM Server name that is incorrect will stop " +
                                      "cart to Fleet Manager communication and may require manual " +
                                      "re-entering of the FM Server name at the cart itself.\n" +
                                      "There are no default FM Server name values.");
            helpProvider1.SetShowHelp(fmOneServerTextBox, true);
            helpProvider1.SetHelpString(fmOneServerTextBox, fmnameshelptext);
            helpProvider1.SetShowHelp(fmThreeServerTextBox, true);
            helpProvider1.SetHelpString(fmThreeServerTextBox, fmnameshelptext);
            helpProvider1.SetShowHelp(fmTwoServerTextBox, true);
            helpProvider1.SetHelpString(fmTwoServerTextBox, fmnameshelptext);
            Show();
        }
        private void configCloseButton_Click(object sender, EventArgs e)
        {
            // The fields are blanked and the send buttons disabled before hiding, so the next
            // showing starts empty.
            ResetConfigBoxes();
            Hide();
        }
        private void sendToOne_Click(object sender, EventArgs e)
        {
            SendCCConfig(Command.ConfigToOne);
        }

        private void sendAllButton_Click(object sender, EventArgs e)
        {
            // The confirmation prompt for this path is shown inside SendCCConfig, not here.
            SendCCConfig(Command.ConfigToAll);
        }

        private void sendToGroupButton_Click(object sender, EventArgs e)
        {
            SendCCConfig(Command.ConfigToGroup);
        }

        //***********************************************************************************
        internal void SendCCConfig(Command cmd)
        {
            // Builds the configuration string once and sends it according to cmd. The three paths
            // differ only in which carts receive it and in the confirmation that the All path asks
            // for.
            string data, configString;
            string battxfield = null;

            // The picker's Text holds the date in the custom MMM-dd-yy format set in
            // InitializeComponent. It is parsed back with the current culture and reformatted the
            // same way, giving a three-letter month, a two-digit day and a two-digit year.
            if (battStartDateTimePicker.Checked)
            {
                DateTime battdt = DateTime.Parse(battStartDateTimePicker.Text, CultureInfo.CurrentCulture);
                battxfield = battdt.ToString("MMM-dd-yy");
            }
            // With the box unchecked the field stays null, and concatenating null yields an empty
            // field between two ampersands.
            if (!battStartDateTimePicker.Checked)
            {
                battxfield = null;
            }
            // There are 20 fields joined by '&', with a trailing ','. They are: machine name, two
            // PINs, CycleXtender level, battery date, unlock time, three FM server names, five
            // email values, two email enables, recharge display time, hibernate, on-screen display
            // and port. For example, with only PIN1 set to D1 the string begins with the machine
            // name followed by "&D1&&". The port field comes from SetupBox.ComPort, not from
            // comPortTextBox.
            configString = Environment.MachineName + "&" + pin1ComboBox.Text + "&" + pin2ComboBox.Text + "&" + cycleXtenderCombo.Text + "&" + battxfield + "&" + eDrawerUnlockTimeComboBox.Text + "&" + fmOneServerTextBox.Text + "&" + fmTwoServerTextBox.Text + "&" + fmThreeServerTextBox.Text + "&" + emailServerNameTextBox.Text + "&" + emailAcctUserNameTextBox.Text + "&" + emailToTextBox.Text + "&" + emailPasswordTextBox.Text + "&" + emailPortTextBox.Text + "&" + emailBattLowMsgEnableComboBox.Text + "&" + emailReplBattMsgEnableComboBox.Text + "&" + rechgMsgDispTimeComboBox.Text + "&" + hibernateComboBox.Text + "&" + onScreenDisplayComboBox.Text + "&" + SetupBox.ComPort + ",";

            switch (cmd)
            {
                case Command.ConfigToOne:
                    // A cart whose name ends in -demo gets no request, but the fields are still
                    // reset below.
                    if (ProgramMain.topForm.listViewClass.selected_cartName.EndsWith("-demo") == false)
                    {
                        // Encrypt the byte array
                        data = Encrypt(configString);
                        // initialize the request
                        request = (HttpWebRequest)WebRequest.Create("http://" + ProgramMain.topForm.listViewClass.selected_cartName + ":" + SetupBox.ComPort + "/CCConfiguration/" + data);
                        // Clearing Proxy sends the request straight to the cart's host name and
                        // port instead of through a configured system proxy.
                        request.Proxy = null;
                        // Runs synchronously, so each cart costs at least the one-second pause
                        // inside ProcessRequest.
                        ProcessRequest(request);
                    }
                    // Must come after ProcessRequest returns, because its port-1223 retry rereads
                    // these fields.
                    ResetConfigBoxes();
                    break;
                case Command.ConfigToGroup:
                    // The lock is held across every request and every one-second pause, so other
                    // code locking the same list waits until all carts are done.
                    lock (CartsCopy.cartsCopy)
                    {
                        foreach (CartInfo cart in CartsCopy.cartsCopy)
                        {
                            // A cart is sent the string only when its name does not end in -demo,
                            // its status is not More_1_Hr, More_4_Hrs or Off_Line, and its groupID
                            // equals the selected group. Encrypt has a fixed key and IV, so every
                            // cart receives the same ciphertext.
                            if (cart.cartName.EndsWith("-demo") == false && cart.currentCartStatus != CartStatus.More_1_Hr && cart.currentCartStatus != CartStatus.More_4_Hrs && cart.currentCartStatus != CartStatus.Off_Line && ProgramMain.topForm.listViewClass.selected_groupID.Equals(cart.groupID))
                            {
                                // Encrypt the byte array
                                data = Encrypt(configString);
                                // initialize the request
                                request = (HttpWebRequest)WebRequest.Create("http://" + cart.cartName + ":" + SetupBox.ComPort + "/CCConfiguration/" + data);
                                request.Proxy = null;
                                ProcessRequest(request);

                            }
                        }
                    }
                    ResetConfigBoxes();
                    break;

                case Command.ConfigToAll:
             
                    // Only an explicit No cancels, and then nothing is sent and the fields keep
                    // their values.
                    DialogResult diaresult = MessageBox.Show("Did You Mean to Send to All Carts?", "All Carts Caution", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    if(diaresult != DialogResult.No) 
                    {
                        lock (CartsCopy.cartsCopy)
                        {
                            foreach (CartInfo cart in CartsCopy.cartsCopy)
                            {
                                // Same filter as the group path, without the group check.
                                if (cart.cartName.EndsWith("-demo") == false && cart.currentCartStatus != CartStatus.More_1_Hr && cart.currentCartStatus != CartStatus.More_4_Hrs && cart.currentCartStatus != CartStatus.Off_Line)
                                {
                                    // encrypt the byte array
                                    data = Encrypt(configString);
                                    // initialize the request
                                    request = (HttpWebRequest)WebRequest.Create("http://" + cart.cartName + ":" + SetupBox.ComPort + "/CCConfiguration/" + data);
                                    request.Proxy = null;
                                    ProcessRequest(request);
                                }
                            }
                        }
                        ResetConfigBoxes();
                    }
                    break;
               
            }
            // Set after every command, including an All send that was cancelled.
            TopForm.reset_requested = true;
        }

        //**********************************************************************************
        internal enum Command
        {
            // Fleet Manager to cart
            ChangeHeartbeat, //Change Heartbeat Status
            /// <summary>
            /// SendCCConfig handles only the three Config values; any other value skips the switch
            /// and only sets TopForm.reset_requested.
            /// </summary>
            ConfigToOne,
            ConfigToGroup,
            ConfigToAll,
            Null
        };

        /// <summary>
        /// Holds the most recent request; both SendCCConfig and the retry in ProcessRequest
        /// overwrite it.
        /// </summary>
        private HttpWebRequest request;

        //************************************************************************************
        private void ProcessRequest(object parameter)
        {
            // Sends one request and waits for its response, pauses one second, then aborts it; the
            // response body is never read. A WebException triggers a single retry to the same host
            // on port 1223. Any other exception, or a failed retry, plays the exclamation sound
            // and writes an Error entry with event ID 10 to FMEventLog.
            try
            {
                HttpWebRequest thisRequest = (HttpWebRequest)parameter;
                thisRequest.GetResponse();
                // The pause runs on the calling thread, which for the button handlers is the UI
                // thread, so the dialog does not respond while sends are in progress.
                Thread.Sleep(1000);
                thisRequest.Abort();
            }
            catch (WebException)
            {
                // for WPF Client Applets with different port # will generate a WebException error 
                // code for port 1223 or...; When this occur, using port 1223 to send the messages
                string data, configString;
                string battxfield = null;

                // Rebuilds the 20-field string from the form's current values, which is why the
                // caller must not reset the fields before this returns.
                if (battStartDateTimePicker.Checked)
                {
                    DateTime battdt = DateTime.Parse(battStartDateTimePicker.Text, CultureInfo.CurrentCulture);
                    battxfield = battdt.ToString("MMM-dd-yy");
                }
                
                 if (!battStartDateTimePicker.Checked)
                {
                    battxfield = null;
                }
               
                // Matches the string built in SendCCConfig except that the last field is the
                // literal 1223 instead of SetupBox.ComPort.
                configString = Environment.MachineName + "&" + pin1ComboBox.Text + "&" + pin2ComboBox.Text + "&" + cycleXtenderCombo.Text + "&" + battxfield + "&" + eDrawerUnlockTimeComboBox.Text + "&" + fmOneServerTextBox.Text + "&" + fmTwoServerTextBox.Text + "&" + fmThreeServerTextBox.Text + "&" + emailServerNameTextBox.Text + "&" + emailAcctUserNameTextBox.Text + "&" + emailToTextBox.Text + "&" + emailPasswordTextBox.Text + "&" + emailPortTextBox.Text + "&" + emailBattLowMsgEnableComboBox.Text + "&" + emailReplBattMsgEnableComboBox.Text + "&" + rechgMsgDispTimeComboBox.Text +"&"+ hibernateComboBox.Text + "&" + onScreenDisplayComboBox.Text + "&" + "1223" + ",";
                
                        // encrypt the byte array
                        data = Encrypt(configString);
                        // initialize the request
                        request = (HttpWebRequest)WebRequest.Create("http://" + ((HttpWebRequest)parameter).RequestUri.Host + ":" + "1223" + "/CCConfiguration/" + data);
                        // The host comes from the failed request's URI, so the retry reaches the
                        // same cart.
                        request.Proxy = null;
                        try
                        {
                            
                            request.GetResponse();
                            Thread.Sleep(1000);
                            request.Abort();
                        }
                        catch
                        {
                            // A failed retry is reported the same way as any other failure, with
                            // event ID 10.
                            SystemSounds.Exclamation.Play();
                            ProgramMain.topForm.FMEventLog.WriteEntry("ProcessRequestException: ", EventLogEntryType.Error, 10);
                        }
                    
            }   
            catch
            {
                SystemSounds.Exclamation.Play();
                ProgramMain.topForm.FMEventLog.WriteEntry("ProcessRequestException: ", EventLogEntryType.Error, 10);
            }
        
        }
       
        //*********************************************************************
        internal static string Encrypt(string data)
        {
            // Encrypts with DES in the provider's default CBC mode with PKCS7 padding and returns
            // Base64. The UTF-8 bytes of one fixed string serve as both key and IV, so that string
            // must be exactly 8 bytes, and equal inputs always give equal outputs. Padding rounds
            // up to a multiple of 8 bytes. For example, Encrypt("&") turns 1 byte into 8, which is
            // 12 Base64 characters, and a 100-byte string becomes 104 bytes, which is 140
            // characters.
            byte[] buffer1 = System.Text.Encoding.UTF8.GetBytes(data);
            byte[] buffer2 = new byte[0];

            byte[] key = System.Text.Encoding.UTF8.GetBytes("CHANGEME");

            // Only buffer2's zero length is used here, as the stream's starting capacity; the
            // stream grows as ciphertext is written.
            MemoryStream stream = new MemoryStream(buffer2.Length);

            DESCryptoServiceProvider desProvider = new DESCryptoServiceProvider();
            desProvider.Padding = PaddingMode.PKCS7;
            ICryptoTransform encrypt = desProvider.CreateEncryptor(key, key);

            CryptoStream cs = new CryptoStream(stream, encrypt, CryptoStreamMode.Write);
            cs.Write(buffer1, 0, buffer1.Length);
            // Writes the padded final block; without this call the last partial block would never
            // reach the stream.
            cs.FlushFinalBlock();
            // Releases the provider's key material; the ciphertext is already in the stream.
            desProvider.Clear();

            // ToArray copies every byte written so far, which is the whole ciphertext.
            buffer2 = stream.ToArray();
            string encryptedData = Convert.ToBase64String(buffer2);
            return encryptedData;
        }
        //******************************************************
        internal void ResetConfigBoxes()
        {
            // Clear the Config Dialog Box
            //Initialize all the dropdown lists in the CartConfig Dialog Box.  Anything NOT initialized will be set to a "" blank.
            pin1ComboBox.SelectedIndex = 0;
            // Returns every dropdown to its blank first item, unchecks the battery date, fills the
            // port box from SetupBox.ComPort and then disables the buttons through
            // ResetConfigButtons.
            pin2ComboBox.SelectedIndex = 0;
            cycleXtenderCombo.SelectedIndex = 0;
            battStartDateTimePicker.Checked = false;
            eDrawerUnlockTimeComboBox.SelectedIndex = 0;

            fmOneServerTextBox.Text = "";
            fmTwoServerTextBox.Text = "";
            fmThreeServerTextBox.Text = "";

            emailServerNameTextBox.Text = "";
            emailAcctUserNameTextBox.Text = "";
            emailToTextBox.Text = "";
            emailPasswordTextBox.Text = "";
            emailPortTextBox.Text = "";
            emailBattLowMsgEnableComboBox.SelectedIndex = 0;
            emailReplBattMsgEnableComboBox.SelectedIndex = 0;
            rechgMsgDispTimeComboBox.SelectedIndex = 0;
            // Here the hibernate dropdown is reset by index, which selects its blank first item.
            hibernateComboBox.SelectedIndex = 0; // reset the power supply dropdown field
            onScreenDisplayComboBox.SelectedIndex = 0;
            
            comPortTextBox.Text = SetupBox.ComPort;
            ResetConfigButtons();
        }

        internal void ResetConfigButtons()
        {
            // Restores the default captions and disables all three send buttons and the load
            // button, then asks the main list view to update with UpdateListView(true).
            sendOneButton.Text = "To: One";
            sendOneButton.Enabled = false;
            sendToGroupButton.Text = "To: Group";
            sendToGroupButton.Enabled = false;
            sendAllButton.Enabled = false;
            loadParaButton.Enabled = false;

            ProgramMain.topForm.listViewClass.UpdateListView(true);
        }

        /// <summary>
        /// Requests /CCParameters/ followed by Encrypt("&amp;") from the selected cart, decrypts
        /// the reply with CheckinServer.Decrypt and splits it on '&amp;'. If anything throws on
        /// SetupBox.ComPort, the same request is tried once on port 1223. If that also fails, it
        /// beeps, logs an Error entry with event ID 11 and returns with the fields unchanged.
        /// </summary>
        private void loadParaButton_Click(object sender, EventArgs ev)
        {
            WebClient wbc = new WebClient();
            string[] words = null;

            // the following little code block to handle 1229 to 1223 client software upgrade to AES encryption using port 1223
            try
            {
                wbc.Proxy = null;
                string cipher_parameter_string = wbc.DownloadString("http://" + ProgramMain.topForm.listViewClass.selected_cartName + ":" + SetupBox.ComPort + "/CCParameters/" + Encrypt("&"));
                string parameter_string = CheckinServer.Decrypt(cipher_parameter_string);
                // Split each datafield
                char[] delimit = new char[] { '&' };
                // The reply must split into at least 33 fields, or the indexing below throws
                // IndexOutOfRangeException.
                words = parameter_string.Split(delimit);
                wbc.Dispose();
            }
            catch (Exception)
            {
                try
                {
                    wbc.Proxy = null;
                    string cipher_parameter_string = wbc.DownloadString("http://" + ProgramMain.topForm.listViewClass.selected_cartName + ":" + "1223" + "/CCParameters/" + Encrypt("&"));
                    string parameter_string = CheckinServer.Decrypt(cipher_parameter_string);
                    // Split each datafield
                    char[] delimit = new char[] { '&' };
                    words = parameter_string.Split(delimit);
                    wbc.Dispose();
                }
                catch
                {
                    SystemSounds.Exclamation.Play();
                    ProgramMain.topForm.FMEventLog.WriteEntry("LoadParameterException: ", EventLogEntryType.Error, 11);
                    wbc.Dispose();
                    return;
                }
            }
            // Update in config
            pin1ComboBox.Text = words[1];
            // Index 0 and indexes 16 and 18 to 29 are not displayed. This reply's layout differs
            // from the string SendCCConfig builds: the recharge time is read from index 17 here,
            // but it sits at index 16 in the outgoing string.
            pin2ComboBox.Text = words[2];
            cycleXtenderCombo.Text = words[3];
            battStartDateTimePicker.Text = words[4];
            eDrawerUnlockTimeComboBox.Text = words[5];
            
            fmOneServerTextBox.Text = words[6];
            fmTwoServerTextBox.Text = words[7];
            fmThreeServerTextBox.Text = words[8];

            emailServerNameTextBox.Text = words[9];
            emailAcctUserNameTextBox.Text = words[10];
            emailToTextBox.Text = words[11];
            emailPasswordTextBox.Text = words[12];
            emailPortTextBox.Text = words[13];
            emailBattLowMsgEnableComboBox.Text = words[14];
            emailReplBattMsgEnableComboBox.Text = words[15];
            rechgMsgDispTimeComboBox.Text = words[17];
            hibernateComboBox.Text = words[30];
            onScreenDisplayComboBox.Text = words[31];
            // The port read back lands only in comPortTextBox; sending still uses
            // SetupBox.ComPort.
            comPortTextBox.Text = words[32]; 

            
        }

        //*********************************************************************
        private IContainer components = null;
        private Label label2;
        private Label label1;
        /// <summary>
        /// These buttons are internal and start disabled in InitializeComponent; ResetConfigButtons
        /// disables them again after each send or close.
        /// </summary>
        internal Button sendToGroupButton;
        internal Button sendAllButton;
        internal Button sendOneButton;
        internal Button configCloseButton;
        internal ComboBox pin2ComboBox;
        internal ComboBox pin1ComboBox;
        private GroupBox pinsGroupBox;
        private GroupBox battDateGroupBox;
        internal DateTimePicker battStartDateTimePicker;
        private GroupBox cycleXtrGroupBox;
        internal ComboBox cycleXtenderCombo;
        private GroupBox groupBox1;
        private Label emailToLabel;
        private TextBox emailToTextBox;
        private TextBox emailPortTextBox;
        private Label emailPortLabel;
        private Label emailPasswordLabel;
        private TextBox emailPasswordTextBox;
        private Label emailUserNameLabel;
        private TextBox emailAcctUserNameTextBox;
        private Label emailServerNameLabel;
        private TextBox emailServerNameTextBox;
        private GroupBox eDrawerUnlockTimeGroupBox;
        internal ComboBox eDrawerUnlockTimeComboBox;
        private TextBox serverOneNameTextBox;
        private Label serverOneNameLabel;
        private TextBox serverTwoNameTextBox;
        private Label serverTwoNameLabel;
        private TextBox serverThreeNameTextBox;
        private Label serverThreeNameLabel;
        private GroupBox fmServerGroupBox;
        private Label label3;
        private TextBox fmThreeServerTextBox;
        private Label label4;
        private TextBox fmTwoServerTextBox;
        private Label label5;
        private TextBox fmOneServerTextBox;
        private GroupBox rechgMsgDispTimeGroupBox;
        internal ComboBox rechgMsgDispTimeComboBox;
        private ComboBox emailBattLowMsgEnableComboBox;
        private Label emailBattLowMsgEnableLabel;
        private ComboBox emailReplBattMsgEnableComboBox;
        private Label emailReplBattMsgEnableLabel;
        private GroupBox hibernateGroupBox;
        internal ComboBox hibernateComboBox;
        internal Button loadParaButton;
        private GroupBox groupBox2;
        internal ComboBox onScreenDisplayComboBox;
        /// <summary>
        /// Supplies the F1 popup text that the constructor attaches to the input controls.
        /// </summary>
        private HelpProvider helpProvider1;
        private Label label6;
        /// <summary>
        /// Shown to the user and filled by the reset and load paths, but SendCCConfig does not read
        /// it.
        /// </summary>
        private TextBox comPortTextBox;

        /// <summary>
        /// Disposes the designer container when one exists, then lets the base form dispose its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every dropdown gets DropDownList style and a blank first item. The battery picker uses
        /// the MMM-dd-yy custom format with a checkbox and starts unchecked. The send and load
        /// buttons start disabled, and only they and CLOSE have Click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CartConfig));
            this.label2 = new Label();
            this.label1 = new Label();
            this.pin2ComboBox = new ComboBox();
            this.pin1ComboBox = new ComboBox();
            this.eDrawerUnlockTimeGroupBox = new GroupBox();
            this.eDrawerUnlockTimeComboBox = new ComboBox();
            this.pinsGroupBox = new GroupBox();
            this.battDateGroupBox = new GroupBox();
            this.battStartDateTimePicker = new DateTimePicker();
            this.cycleXtrGroupBox = new GroupBox();
            this.cycleXtenderCombo = new ComboBox();
            this.groupBox1 = new GroupBox();
            this.emailReplBattMsgEnableComboBox = new ComboBox();
            this.emailReplBattMsgEnableLabel = new Label();
            this.emailBattLowMsgEnableComboBox = new ComboBox();
            this.emailBattLowMsgEnableLabel = new Label();
            this.emailToLabel = new Label();
            this.emailToTextBox = new TextBox();
            this.emailPortTextBox = new TextBox();
            this.emailPortLabel = new Label();
            this.emailPasswordLabel = new Label();
            this.emailPasswordTextBox = new TextBox();
            this.emailUserNameLabel = new Label();
            this.emailAcctUserNameTextBox = new TextBox();
            this.emailServerNameLabel = new Label();
            this.emailServerNameTextBox = new TextBox();
            this.serverOneNameTextBox = new TextBox();
            this.serverOneNameLabel = new Label();
            this.serverTwoNameTextBox = new TextBox();
            this.serverTwoNameLabel = new Label();
            this.serverThreeNameTextBox = new TextBox();
            this.serverThreeNameLabel = new Label();
            this.fmServerGroupBox = new GroupBox();
            this.label3 = new Label();
            this.fmThreeServerTextBox = new TextBox();
            this.label4 = new Label();
            this.fmTwoServerTextBox = new TextBox();
            this.label5 = new Label();
            this.fmOneServerTextBox = new TextBox();
            this.rechgMsgDispTimeGroupBox = new GroupBox();
            this.rechgMsgDispTimeComboBox = new ComboBox();
            this.sendAllButton = new Button();
            this.configCloseButton = new Button();
            this.sendToGroupButton = new Button();
            this.sendOneButton = new Button();
            this.hibernateGroupBox = new GroupBox();
            this.hibernateComboBox = new ComboBox();
            this.loadParaButton = new Button();
            this.groupBox2 = new GroupBox();
            this.onScreenDisplayComboBox = new ComboBox();
            this.helpProvider1 = new HelpProvider();
            this.label6 = new Label();
            this.comPortTextBox = new TextBox();
            this.eDrawerUnlockTimeGroupBox.SuspendLayout();
            this.pinsGroupBox.SuspendLayout();
            this.battDateGroupBox.SuspendLayout();
            this.cycleXtrGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.fmServerGroupBox.SuspendLayout();
            this.rechgMsgDispTimeGroupBox.SuspendLayout();
            this.hibernateGroupBox.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = SystemColors.ControlText;
            this.label2.Location = new Point(88, 29);
            this.label2.Name = "label2";
            this.label2.Size = new Size(38, 15);
            this.label2.TabIndex = 10;
            this.label2.Text = "PIN2";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = SystemColors.ControlText;
            this.label1.Location = new Point(23, 29);
            this.label1.Name = "label1";
            this.label1.Size = new Size(38, 15);
            this.label1.TabIndex = 9;
            this.label1.Text = "PIN1";
            // 
            // pin2ComboBox
            // 
            this.pin2ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.pin2ComboBox.FormattingEnabled = true;
            this.pin2ComboBox.Items.AddRange(new object[] {
            "", "D1", "D2", "D3", "D4", "D5", "D6", "D7", "D8", "D9", "D0",
            "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M",
            "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z"});
            this.pin2ComboBox.Location = new Point(81, 47);
            this.pin2ComboBox.Name = "pin2ComboBox";
            this.pin2ComboBox.Size = new Size(55, 21);
            this.pin2ComboBox.TabIndex = 4;
            // 
            // pin1ComboBox
            // 
            this.pin1ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.pin1ComboBox.FormattingEnabled = true;
            this.pin1ComboBox.Items.AddRange(new object[] {
            "", "D1", "D2", "D3", "D4", "D5", "D6", "D7", "D8", "D9", "D0",
            "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M",
            "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z"});
            this.pin1ComboBox.Location = new Point(16, 47);
            this.pin1ComboBox.Name = "pin1ComboBox";
            this.pin1ComboBox.Size = new Size(55, 21);
            this.pin1ComboBox.TabIndex = 3;
            // 
            // eDrawerUnlockTimeGroupBox
            // 
            this.eDrawerUnlockTimeGroupBox.Controls.Add(this.eDrawerUnlockTimeComboBox);
            this.eDrawerUnlockTimeGroupBox.ForeColor = Color.Blue;
            this.eDrawerUnlockTimeGroupBox.Location = new Point(169, 19);
            this.eDrawerUnlockTimeGroupBox.Name = "eDrawerUnlockTimeGroupBox";
            this.eDrawerUnlockTimeGroupBox.Size = new Size(105, 82);
            this.eDrawerUnlockTimeGroupBox.TabIndex = 14;
            this.eDrawerUnlockTimeGroupBox.TabStop = false;
            this.eDrawerUnlockTimeGroupBox.Text = "e-Drawer Unlock Time";
            // 
            // eDrawerUnlockTimeComboBox
            // 
            this.eDrawerUnlockTimeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.eDrawerUnlockTimeComboBox.FormattingEnabled = true;
            this.eDrawerUnlockTimeComboBox.Items.AddRange(new object[] {
            "", "5 seconds", "10 seconds", "15 seconds", "30 seconds", "1 minute",
            "1.5 minutes", "2 minutes", "3 minutes", "4 minutes", "5 minutes"});
            this.eDrawerUnlockTimeComboBox.Location = new Point(16, 44);
            this.eDrawerUnlockTimeComboBox.Name = "eDrawerUnlockTimeComboBox";
            this.eDrawerUnlockTimeComboBox.Size = new Size(77, 21);
            this.eDrawerUnlockTimeComboBox.TabIndex = 3;
            // 
            // pinsGroupBox
            // 
            this.pinsGroupBox.Controls.Add(this.label1);
            this.pinsGroupBox.Controls.Add(this.pin1ComboBox);
            this.pinsGroupBox.Controls.Add(this.pin2ComboBox);
            this.pinsGroupBox.Controls.Add(this.label2);
            this.pinsGroupBox.ForeColor = Color.Blue;
            this.pinsGroupBox.Location = new Point(14, 19);
            this.pinsGroupBox.Name = "pinsGroupBox";
            this.pinsGroupBox.Size = new Size(149, 82);
            this.pinsGroupBox.TabIndex = 13;
            this.pinsGroupBox.TabStop = false;
            this.pinsGroupBox.Text = "e-Drawer Unlock PINs";
            // 
            // battDateGroupBox
            // 
            this.battDateGroupBox.Controls.Add(this.battStartDateTimePicker);
            this.battDateGroupBox.ForeColor = Color.Blue;
            this.battDateGroupBox.Location = new Point(14, 107);
            this.battDateGroupBox.Name = "battDateGroupBox";
            this.battDateGroupBox.Size = new Size(145, 73);
            this.battDateGroupBox.TabIndex = 18;
            this.battDateGroupBox.TabStop = false;
            this.battDateGroupBox.Text = "Battery Service Start Date";
            // 
            // battStartDateTimePicker
            // 
            this.battStartDateTimePicker.CalendarFont = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.battStartDateTimePicker.Checked = false;
            this.battStartDateTimePicker.CustomFormat = "MMM-dd-yy";
            this.battStartDateTimePicker.Format = DateTimePickerFormat.Custom;
            this.battStartDateTimePicker.Location = new Point(30, 36);
            this.battStartDateTimePicker.Name = "battStartDateTimePicker";
            this.battStartDateTimePicker.ShowCheckBox = true;
            this.battStartDateTimePicker.Size = new Size(99, 20);
            this.battStartDateTimePicker.TabIndex = 15;
            // 
            // cycleXtrGroupBox
            // 
            this.cycleXtrGroupBox.Controls.Add(this.cycleXtenderCombo);
            this.cycleXtrGroupBox.ForeColor = Color.Blue;
            this.cycleXtrGroupBox.Location = new Point(169, 107);
            this.cycleXtrGroupBox.Name = "cycleXtrGroupBox";
            this.cycleXtrGroupBox.Size = new Size(102, 82);
            this.cycleXtrGroupBox.TabIndex = 17;
            this.cycleXtrGroupBox.TabStop = false;
            this.cycleXtrGroupBox.Text = "CycleXtender™  Level";
            // 
            // cycleXtenderCombo
            // 
            this.cycleXtenderCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cycleXtenderCombo.FormattingEnabled = true;
            this.cycleXtenderCombo.Items.AddRange(new object[] {
            "", "0", "20", "30", "40", "50", "60", "70"});
            this.cycleXtenderCombo.Location = new Point(11, 44);
            this.cycleXtenderCombo.Name = "cycleXtenderCombo";
            this.cycleXtenderCombo.Size = new Size(75, 21);
            this.cycleXtenderCombo.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.emailReplBattMsgEnableComboBox);
            this.groupBox1.Controls.Add(this.emailReplBattMsgEnableLabel);
            this.groupBox1.Controls.Add(this.emailBattLowMsgEnableComboBox);
            this.groupBox1.Controls.Add(this.emailBattLowMsgEnableLabel);
            this.groupBox1.Controls.Add(this.emailToLabel);
            this.groupBox1.Controls.Add(this.emailToTextBox);
            this.groupBox1.Controls.Add(this.emailPortTextBox);
            this.groupBox1.Controls.Add(this.emailPortLabel);
            this.groupBox1.Controls.Add(this.emailPasswordLabel);
            this.groupBox1.Controls.Add(this.emailPasswordTextBox);
            this.groupBox1.Controls.Add(this.emailUserNameLabel);
            this.groupBox1.Controls.Add(this.emailAcctUserNameTextBox);
            this.groupBox1.Controls.Add(this.emailServerNameLabel);
            this.groupBox1.Controls.Add(this.emailServerNameTextBox);
            this.groupBox1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.ForeColor = Color.Blue;
            this.groupBox1.Location = new Point(432, 19);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(376, 184);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Email Alert Server";
            // 
            // emailReplBattMsgEnableComboBox
            // 
            this.emailReplBattMsgEnableComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.emailReplBattMsgEnableComboBox.FormattingEnabled = true;
            this.emailReplBattMsgEnableComboBox.Items.AddRange(new object[] {
            "", "True", "False"});
            this.emailReplBattMsgEnableComboBox.Location = new Point(289, 150);
            this.emailReplBattMsgEnableComboBox.Name = "emailReplBattMsgEnableComboBox";
            this.emailReplBattMsgEnableComboBox.Size = new Size(69, 23);
            this.emailReplBattMsgEnableComboBox.TabIndex = 15;
            // 
            // emailReplBattMsgEnableLabel
            // 
            this.emailReplBattMsgEnableLabel.AutoSize = true;
            this.emailReplBattMsgEnableLabel.Font = new Font("Microsoft Sans Serif", 7F);
            this.emailReplBattMsgEnableLabel.Location = new Point(197, 147);
            this.emailReplBattMsgEnableLabel.Name = "emailReplBattMsgEnableLabel";
            this.emailReplBattMsgEnableLabel.Size = new Size(86, 26);
            this.emailReplBattMsgEnableLabel.TabIndex = 14;
            this.emailReplBattMsgEnableLabel.Text = "Replace Battery\r\nMessage Enable";
            this.emailReplBattMsgEnableLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // emailBattLowMsgEnableComboBox
            // 
            this.emailBattLowMsgEnableComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.emailBattLowMsgEnableComboBox.FormattingEnabled = true;
            this.emailBattLowMsgEnableComboBox.Items.AddRange(new object[] {
            "", "True", "False"});
            this.emailBattLowMsgEnableComboBox.Location = new Point(107, 147);
            this.emailBattLowMsgEnableComboBox.Name = "emailBattLowMsgEnableComboBox";
            this.emailBattLowMsgEnableComboBox.Size = new Size(73, 23);
            this.emailBattLowMsgEnableComboBox.TabIndex = 13;
            // 
            // emailBattLowMsgEnableLabel
            // 
            this.emailBattLowMsgEnableLabel.AutoSize = true;
            this.emailBattLowMsgEnableLabel.Font = new Font("Microsoft Sans Serif", 7F);
            this.emailBattLowMsgEnableLabel.Location = new Point(15, 144);
            this.emailBattLowMsgEnableLabel.Name = "emailBattLowMsgEnableLabel";
            this.emailBattLowMsgEnableLabel.Size = new Size(86, 26);
            this.emailBattLowMsgEnableLabel.TabIndex = 12;
            this.emailBattLowMsgEnableLabel.Text = "Battery Low \r\nMessage Enable";
            this.emailBattLowMsgEnableLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // emailToLabel
            // 
            this.emailToLabel.AutoSize = true;
            this.emailToLabel.Font = new Font("Microsoft Sans Serif", 7F);
            this.emailToLabel.Location = new Point(15, 88);
            this.emailToLabel.Name = "emailToLabel";
            this.emailToLabel.Size = new Size(49, 13);
            this.emailToLabel.TabIndex = 9;
            this.emailToLabel.Text = "Email To:";
            // 
            // emailToTextBox
            // 
            this.emailToTextBox.Location = new Point(70, 82);
            this.emailToTextBox.Name = "emailToTextBox";
            this.emailToTextBox.Size = new Size(262, 21);
            this.emailToTextBox.TabIndex = 8;
            // 
            // emailPortTextBox
            // 
            this.emailPortTextBox.Location = new Point(314, 109);
            this.emailPortTextBox.Name = "emailPortTextBox";
            this.emailPortTextBox.Size = new Size(48, 21);
            this.emailPortTextBox.TabIndex = 7;
            this.emailPortTextBox.TextAlign = HorizontalAlignment.Center;
            // 
            // emailPortLabel
            // 
            this.emailPortLabel.AutoSize = true;
            this.emailPortLabel.Font = new Font("Microsoft Sans Serif", 7F);
            this.emailPortLabel.Location = new Point(254, 115);
            this.emailPortLabel.Name = "emailPortLabel";
            this.emailPortLabel.Size = new Size(54, 13);
            this.emailPortLabel.TabIndex = 6;
            this.emailPortLabel.Text = "Email Port";
            // 
            // emailPasswordLabel
            // 
            this.emailPasswordLabel.AutoSize = true;
            this.emailPasswordLabel.Font = new Font("Microsoft Sans Serif", 7F);
            this.emailPasswordLabel.Location = new Point(15, 115);
            this.emailPasswordLabel.Name = "emailPasswordLabel";
            this.emailPasswordLabel.Size = new Size(81, 13);
            this.emailPasswordLabel.TabIndex = 5;
            this.emailPasswordLabel.Text = "Email Password";
            // 
            // emailPasswordTextBox
            // 
            this.emailPasswordTextBox.Location = new Point(102, 109);
            this.emailPasswordTextBox.Name = "emailPasswordTextBox";
            this.emailPasswordTextBox.Size = new Size(145, 21);
            this.emailPasswordTextBox.TabIndex = 4;
            // 
            // emailUserNameLabel
            // 
            this.emailUserNameLabel.AutoSize = true;
            this.emailUserNameLabel.Font = new Font("Microsoft Sans Serif", 7F);
            this.emailUserNameLabel.Location = new Point(15, 55);
            this.emailUserNameLabel.Name = "emailUserNameLabel";
            this.emailUserNameLabel.Size = new Size(86, 13);
            this.emailUserNameLabel.TabIndex = 3;
            this.emailUserNameLabel.Text = "Email User Name";
            // 
            // emailAcctUserNameTextBox
            // 
            this.emailAcctUserNameTextBox.Location = new Point(117, 55);
            this.emailAcctUserNameTextBox.Name = "emailAcctUserNameTextBox";
            this.emailAcctUserNameTextBox.Size = new Size(191, 21);
            this.emailAcctUserNameTextBox.TabIndex = 2;
            // 
            // emailServerNameLabel
            // 
            this.emailServerNameLabel.AutoSize = true;
            this.emailServerNameLabel.Font = new Font("Microsoft Sans Serif", 7F);
            this.emailServerNameLabel.Location = new Point(15, 29);
            this.emailServerNameLabel.Name = "emailServerNameLabel";
            this.emailServerNameLabel.Size = new Size(96, 13);
            this.emailServerNameLabel.TabIndex = 1;
            this.emailServerNameLabel.Text = "Email Server Name";
            // 
            // emailServerNameTextBox
            // 
            this.emailServerNameTextBox.Location = new Point(117, 26);
            this.emailServerNameTextBox.Name = "emailServerNameTextBox";
            this.emailServerNameTextBox.Size = new Size(191, 21);
            this.emailServerNameTextBox.TabIndex = 0;
            // 
            // serverOneNameTextBox
            // 
            this.serverOneNameTextBox.Location = new Point(163, 20);
            this.serverOneNameTextBox.Name = "serverOneNameTextBox";
            this.serverOneNameTextBox.Size = new Size(231, 20);
            this.serverOneNameTextBox.TabIndex = 0;
            // 
            // serverOneNameLabel
            // 
            this.serverOneNameLabel.AutoSize = true;
            this.serverOneNameLabel.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.serverOneNameLabel.Location = new Point(24, 23);
            this.serverOneNameLabel.Name = "serverOneNameLabel";
            this.serverOneNameLabel.Size = new Size(126, 15);
            this.serverOneNameLabel.TabIndex = 1;
            // 
            // serverTwoNameTextBox
            // 
            this.serverTwoNameTextBox.Enabled = false;
            this.serverTwoNameTextBox.Location = new Point(163, 58);
            this.serverTwoNameTextBox.Name = "serverTwoNameTextBox";
            this.serverTwoNameTextBox.Size = new Size(231, 20);
            this.serverTwoNameTextBox.TabIndex = 2;
            // 
            // serverTwoNameLabel
            // 
            this.serverTwoNameLabel.AutoSize = true;
            this.serverTwoNameLabel.Enabled = false;
            this.serverTwoNameLabel.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.serverTwoNameLabel.Location = new Point(280, 107);
            this.serverTwoNameLabel.Name = "serverTwoNameLabel";
            this.serverTwoNameLabel.Size = new Size(126, 15);
            this.serverTwoNameLabel.TabIndex = 3;
            // 
            // serverThreeNameTextBox
            // 
            this.serverThreeNameTextBox.Enabled = false;
            this.serverThreeNameTextBox.Location = new Point(163, 94);
            this.serverThreeNameTextBox.Name = "serverThreeNameTextBox";
            this.serverThreeNameTextBox.Size = new Size(231, 20);
            this.serverThreeNameTextBox.TabIndex = 4;
            // 
            // serverThreeNameLabel
            // 
            this.serverThreeNameLabel.AutoSize = true;
            this.serverThreeNameLabel.Enabled = false;
            this.serverThreeNameLabel.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.serverThreeNameLabel.Location = new Point(24, 97);
            this.serverThreeNameLabel.Name = "serverThreeNameLabel";
            this.serverThreeNameLabel.Size = new Size(135, 15);
            this.serverThreeNameLabel.TabIndex = 5;
            // 
            // fmServerGroupBox
            // 
            this.fmServerGroupBox.Controls.Add(this.label3);
            this.fmServerGroupBox.Controls.Add(this.fmThreeServerTextBox);
            this.fmServerGroupBox.Controls.Add(this.label4);
            this.fmServerGroupBox.Controls.Add(this.fmTwoServerTextBox);
            this.fmServerGroupBox.Controls.Add(this.label5);
            this.fmServerGroupBox.Controls.Add(this.fmOneServerTextBox);
            this.fmServerGroupBox.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.fmServerGroupBox.ForeColor = Color.Blue;
            this.fmServerGroupBox.Location = new Point(125, 195);
            this.fmServerGroupBox.Name = "fmServerGroupBox";
            this.fmServerGroupBox.Size = new Size(280, 101);
            this.fmServerGroupBox.TabIndex = 24;
            this.fmServerGroupBox.TabStop = false;
            this.fmServerGroupBox.Text = "Fleet Manager Servers";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 7F);
            this.label3.Location = new Point(10, 75);
            this.label3.Name = "label3";
            this.label3.Size = new Size(115, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "FM Server Three Name";
            // 
            // fmThreeServerTextBox
            // 
            this.fmThreeServerTextBox.Location = new Point(131, 69);
            this.fmThreeServerTextBox.Name = "fmThreeServerTextBox";
            this.fmThreeServerTextBox.Size = new Size(136, 21);
            this.fmThreeServerTextBox.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Microsoft Sans Serif", 7F);
            this.label4.Location = new Point(10, 48);
            this.label4.Name = "label4";
            this.label4.Size = new Size(108, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "FM Server Two Name";
            // 
            // fmTwoServerTextBox
            // 
            this.fmTwoServerTextBox.Location = new Point(131, 42);
            this.fmTwoServerTextBox.Name = "fmTwoServerTextBox";
            this.fmTwoServerTextBox.Size = new Size(136, 21);
            this.fmTwoServerTextBox.TabIndex = 2;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Microsoft Sans Serif", 7F);
            this.label5.Location = new Point(10, 22);
            this.label5.Name = "label5";
            this.label5.Size = new Size(109, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "FM Server One Name";
            // 
            // fmOneServerTextBox
            // 
            this.fmOneServerTextBox.Location = new Point(131, 16);
            this.fmOneServerTextBox.Name = "fmOneServerTextBox";
            this.fmOneServerTextBox.Size = new Size(136, 21);
            this.fmOneServerTextBox.TabIndex = 0;
            // 
            // rechgMsgDispTimeGroupBox
            // 
            this.rechgMsgDispTimeGroupBox.Controls.Add(this.rechgMsgDispTimeComboBox);
            this.rechgMsgDispTimeGroupBox.ForeColor = Color.Blue;
            this.rechgMsgDispTimeGroupBox.Location = new Point(280, 19);
            this.rechgMsgDispTimeGroupBox.Name = "rechgMsgDispTimeGroupBox";
            this.rechgMsgDispTimeGroupBox.Size = new Size(110, 82);
            this.rechgMsgDispTimeGroupBox.TabIndex = 28;
            this.rechgMsgDispTimeGroupBox.TabStop = false;
            this.rechgMsgDispTimeGroupBox.Text = "Recharge Msg Display Time";
            // 
            // rechgMsgDispTimeComboBox
            // 
            this.rechgMsgDispTimeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.rechgMsgDispTimeComboBox.FormattingEnabled = true;
            this.rechgMsgDispTimeComboBox.Items.AddRange(new object[] {
            "", "3 seconds", "5 seconds", "10 seconds", "30 seconds", "1 minute",
            "1.5 minutes", "2 minutes", "3 minutes", "4 minutes", "5 minutes"});
            this.rechgMsgDispTimeComboBox.Location = new Point(11, 44);
            this.rechgMsgDispTimeComboBox.Name = "rechgMsgDispTimeComboBox";
            this.rechgMsgDispTimeComboBox.Size = new Size(86, 21);
            this.rechgMsgDispTimeComboBox.TabIndex = 3;
            // 
            // sendAllButton
            // 
            this.sendAllButton.Enabled = false;
            this.sendAllButton.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sendAllButton.Image = ((Image)(resources.GetObject("sendAllButton.Image")));
            this.sendAllButton.ImageAlign = ContentAlignment.MiddleLeft;
            this.sendAllButton.Location = new Point(639, 295);
            this.sendAllButton.Name = "sendAllButton";
            this.sendAllButton.Size = new Size(169, 36);
            this.sendAllButton.TabIndex = 15;
            this.sendAllButton.Text = "To: All";
            this.sendAllButton.UseVisualStyleBackColor = true;
            this.sendAllButton.Click += new EventHandler(this.sendAllButton_Click);
            // 
            // configCloseButton
            // 
            this.configCloseButton.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.configCloseButton.Image = ((Image)(resources.GetObject("configCloseButton.Image")));
            this.configCloseButton.ImageAlign = ContentAlignment.MiddleLeft;
            this.configCloseButton.Location = new Point(450, 254);
            this.configCloseButton.Name = "configCloseButton";
            this.configCloseButton.Size = new Size(162, 65);
            this.configCloseButton.TabIndex = 20;
            this.configCloseButton.Text = "CLOSE";
            this.configCloseButton.UseVisualStyleBackColor = true;
            this.configCloseButton.Click += new EventHandler(this.configCloseButton_Click);
            // 
            // sendToGroupButton
            // 
            this.sendToGroupButton.Enabled = false;
            this.sendToGroupButton.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sendToGroupButton.Image = ((Image)(resources.GetObject("sendToGroupButton.Image")));
            this.sendToGroupButton.ImageAlign = ContentAlignment.MiddleLeft;
            this.sendToGroupButton.Location = new Point(639, 253);
            this.sendToGroupButton.Name = "sendToGroupButton";
            this.sendToGroupButton.Size = new Size(169, 36);
            this.sendToGroupButton.TabIndex = 16;
            this.sendToGroupButton.Text = "To: Group";
            this.sendToGroupButton.UseVisualStyleBackColor = true;
            this.sendToGroupButton.Click += new EventHandler(this.sendToGroupButton_Click);
            // 
            // sendOneButton
            // 
            this.sendOneButton.Enabled = false;
            this.sendOneButton.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sendOneButton.Image = ((Image)(resources.GetObject("sendOneButton.Image")));
            this.sendOneButton.ImageAlign = ContentAlignment.MiddleLeft;
            this.sendOneButton.Location = new Point(639, 211);
            this.sendOneButton.Name = "sendOneButton";
            this.sendOneButton.Size = new Size(169, 36);
            this.sendOneButton.TabIndex = 14;
            this.sendOneButton.Text = "To: One";
            this.sendOneButton.UseVisualStyleBackColor = true;
            this.sendOneButton.Click += new EventHandler(this.sendToOne_Click);
            // 
            // hibernateGroupBox
            // 
            this.hibernateGroupBox.Controls.Add(this.hibernateComboBox);
            this.hibernateGroupBox.ForeColor = Color.Blue;
            this.hibernateGroupBox.Location = new Point(280, 107);
            this.hibernateGroupBox.Name = "hibernateGroupBox";
            this.hibernateGroupBox.Size = new Size(110, 82);
            this.hibernateGroupBox.TabIndex = 31;
            this.hibernateGroupBox.TabStop = false;
            this.hibernateGroupBox.Text = "Enter Hibernate on Power Supply Shutdown";
            // 
            // hibernateComboBox
            // 
            this.hibernateComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.hibernateComboBox.FormattingEnabled = true;
            this.hibernateComboBox.Items.AddRange(new object[] {
            "", "True", "False"});
            this.hibernateComboBox.Location = new Point(11, 44);
            this.hibernateComboBox.Name = "hibernateComboBox";
            this.hibernateComboBox.Size = new Size(86, 21);
            this.hibernateComboBox.TabIndex = 3;
            // 
            // loadParaButton
            // 
            this.loadParaButton.Enabled = false;
            this.loadParaButton.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.loadParaButton.Image = ((Image)(resources.GetObject("loadParaButton.Image")));
            this.loadParaButton.ImageAlign = ContentAlignment.MiddleLeft;
            this.loadParaButton.Location = new Point(432, 211);
            this.loadParaButton.Name = "loadParaButton";
            this.loadParaButton.Size = new Size(201, 37);
            this.loadParaButton.TabIndex = 33;
            this.loadParaButton.Text = "View Cart Parameters";
            this.loadParaButton.TextAlign = ContentAlignment.MiddleRight;
            this.loadParaButton.UseVisualStyleBackColor = true;
            this.loadParaButton.Click += new EventHandler(this.loadParaButton_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.onScreenDisplayComboBox);
            this.groupBox2.ForeColor = Color.Blue;
            this.groupBox2.Location = new Point(14, 186);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(105, 82);
            this.groupBox2.TabIndex = 35;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "On-screen Display";
            // 
            // onScreenDisplayComboBox
            // 
            this.onScreenDisplayComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.onScreenDisplayComboBox.FormattingEnabled = true;
            this.onScreenDisplayComboBox.Items.AddRange(new object[] {
            "", "Disable", "Enable"});
            this.onScreenDisplayComboBox.Location = new Point(11, 44);
            this.onScreenDisplayComboBox.Name = "onScreenDisplayComboBox";
            this.onScreenDisplayComboBox.Size = new Size(86, 21);
            this.onScreenDisplayComboBox.TabIndex = 3;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Bold);
            this.label6.ForeColor = Color.Blue;
            this.label6.Location = new Point(6, 282);
            this.label6.Name = "label6";
            this.label6.Size = new Size(119, 13);
            this.label6.TabIndex = 36;
            this.label6.Text = "Communication Port";
            // 
            // comPortTextBox
            // 
            this.comPortTextBox.Location = new Point(30, 299);
            this.comPortTextBox.Name = "comPortTextBox";
            this.comPortTextBox.Size = new Size(48, 20);
            this.comPortTextBox.TabIndex = 37;
            this.comPortTextBox.TextAlign = HorizontalAlignment.Center;
            // 
            // CartConfig
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(823, 341);
            this.ControlBox = false;
            this.Controls.Add(this.comPortTextBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.loadParaButton);
            this.Controls.Add(this.hibernateGroupBox);
            this.Controls.Add(this.rechgMsgDispTimeGroupBox);
            this.Controls.Add(this.fmServerGroupBox);
            this.Controls.Add(this.cycleXtrGroupBox);
            this.Controls.Add(this.battDateGroupBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.pinsGroupBox);
            this.Controls.Add(this.eDrawerUnlockTimeGroupBox);
            this.Controls.Add(this.configCloseButton);
            this.Controls.Add(this.sendToGroupButton);
            this.Controls.Add(this.sendAllButton);
            this.Controls.Add(this.sendOneButton);
            this.Cursor = Cursors.Hand;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CartConfig";
            this.Padding = new Padding(9);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Cart(s) Configuration";
            this.TopMost = true;
            this.eDrawerUnlockTimeGroupBox.ResumeLayout(false);
            this.pinsGroupBox.ResumeLayout(false);
            this.pinsGroupBox.PerformLayout();
            this.battDateGroupBox.ResumeLayout(false);
            this.cycleXtrGroupBox.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.fmServerGroupBox.ResumeLayout(false);
            this.fmServerGroupBox.PerformLayout();
            this.rechgMsgDispTimeGroupBox.ResumeLayout(false);
            this.hibernateGroupBox.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
