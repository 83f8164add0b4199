using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DalraLix
{
    public partial class ColSortSel : Form
    {
        public ColSortSel()
        {
            InitializeComponent();
            // One help text is shared by every column button and shown when help is requested on
            // that button.
            string msg = @"The List View can be sorted by column by left clicking on the column header of the column you wish to sort by. To reverse the order, click a second time. Column sorting is also selectable from the “Sort” item on the context menu";
            helpProvider1.SetShowHelp(cartNameButton, true);
            helpProvider1.SetHelpString(cartNameButton, msg);
            helpProvider1.SetShowHelp(cartStatusButton, true);
            helpProvider1.SetHelpString(cartStatusButton, msg);
            helpProvider1.SetShowHelp(timeOLButton, true);
            helpProvider1.SetHelpString(timeOLButton, msg);
            helpProvider1.SetShowHelp(groupIdButton, true);
            helpProvider1.SetHelpString(groupIdButton, msg);
            helpProvider1.SetShowHelp(userNameButton, true);
            helpProvider1.SetHelpString(userNameButton, msg);
            helpProvider1.SetShowHelp(battStartButton, true);
            helpProvider1.SetHelpString(battStartButton, msg);
            helpProvider1.SetShowHelp(battCycButton, true);
            helpProvider1.SetHelpString(battCycButton, msg);
            helpProvider1.SetShowHelp(cycDayButton, true);
            helpProvider1.SetHelpString(cycDayButton, msg);
            helpProvider1.SetShowHelp(replBattDateButton, true);
            helpProvider1.SetHelpString(replBattDateButton, msg);
            helpProvider1.SetShowHelp(battCapButton, true);
            helpProvider1.SetHelpString(battCapButton, msg);
            helpProvider1.SetShowHelp(battVoltsButton, true);
            helpProvider1.SetHelpString(battVoltsButton, msg);
            helpProvider1.SetShowHelp(loadCurrButton, true);
            helpProvider1.SetHelpString(loadCurrButton, msg);
            helpProvider1.SetShowHelp(rtRemainButton, true);
            helpProvider1.SetHelpString(rtRemainButton, msg);
            helpProvider1.SetShowHelp(cycXtrButton, true);
            helpProvider1.SetHelpString(cycXtrButton, msg);
            helpProvider1.SetShowHelp(cccVerButton, true);
            helpProvider1.SetHelpString(cccVerButton, msg);
            helpProvider1.SetShowHelp(refIntvButton, true);
            helpProvider1.SetHelpString(refIntvButton, msg);
            helpProvider1.SetShowHelp(warnTimeButton, true);
            helpProvider1.SetHelpString(warnTimeButton, msg);
            helpProvider1.SetShowHelp(adptVerButton, true);
            helpProvider1.SetHelpString(adptVerButton, msg);
        }
        /// <summary>
        /// Returns 1 to 17 from the first checked button in this order, not tab order:
        /// refIntvButton gives 15 and cccVerButton 16. Index 0 is never returned. The buttons share
        /// one group box, so at most one is checked.
        /// </summary>
        internal int getColumnIndex()
        {
            if (cartNameButton.Checked)
                return 1;
            if (cartStatusButton.Checked)
                return 2;
            if (timeOLButton.Checked)
                return 3;
            if (groupIdButton.Checked)
                return 4;
            if (userNameButton.Checked)
                return 5;
            if (battStartButton.Checked)
                return 6;
            if (battCycButton.Checked)
                return 7;
            if (cycDayButton.Checked)
                return 8;
            if (replBattDateButton.Checked)
                return 9;
            if (battCapButton.Checked)
                return 10;
            if (battVoltsButton.Checked)
                return 11;
            if (loadCurrButton.Checked)
                return 12;
            if (rtRemainButton.Checked)
                return 13;
            if (cycXtrButton.Checked)
                return 14;
            if(refIntvButton.Checked)
                return 15;
            if(cccVerButton.Checked)
                return 16;
            if (adptVerButton.Checked)
                return 17;
            // Reached for warnTimeButton and also when no button is checked, so both yield 18.
            return 18;
        }
        private void OKbutton_Click(object sender, EventArgs e)
        {
            // Cancel needs no handler because its DialogResult property closes the dialog as
            // Cancel. OK sets the result here so the caller can tell a confirmed choice.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
