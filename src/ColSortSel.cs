/*
 * Shows a fixed dialog where the user picks one list column to sort by. After OK, getColumnIndex
 * maps the checked radio button to a StatusListCols value as an int. The designer sets Enter to
 * trigger OK and Escape to trigger Cancel, which returns DialogResult.Cancel. The constructor
 * gives every radio button the same F1 help text.
 */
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
            // This must run first, because helpProvider1 and every radio button stay null until it
            // creates them, and the help calls below would throw.
            InitializeComponent();
            // One text serves all eighteen radio buttons. HelpProvider shows it when a button has
            // focus and F1 is pressed.
            string msg = @"The List View can be sorted by column by left clicking on the column header of the column you wish to sort by. To reverse the order, click a second time. Column sorting is also selectable from the “Sort” item on the context menu";
            // Each button needs both the SetShowHelp and SetHelpString calls. A button added in
            // the designer without this pair gets no F1 help.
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
        /// Returns the list column of the first checked button in this order, not tab order:
        /// refIntvButton gives REFINTRVL and cccVerButton CCVER. Key is never returned. The buttons share
        /// one group box, so at most one is checked.
        /// </summary>
        internal int getColumnIndex()
        {
            // The designer sets no button as checked, so a freshly opened dialog confirmed with OK
            // reaches the final return. A newly added button also needs its own branch above that
            // return, or it would sort by WARNTIME.
            if (cartNameButton.Checked)
                return (int)StatusListCols.CartName;
            if (cartStatusButton.Checked)
                return (int)StatusListCols.CartStatus;
            if (timeOLButton.Checked)
                return (int)StatusListCols.TimeOL;
            if (groupIdButton.Checked)
                return (int)StatusListCols.GROUPID;
            if (userNameButton.Checked)
                return (int)StatusListCols.USERNAME;
            if (battStartButton.Checked)
                return (int)StatusListCols.BATTSTART;
            if (battCycButton.Checked)
                return (int)StatusListCols.BATTCY;
            if (cycDayButton.Checked)
                return (int)StatusListCols.CYCDAY;
            if (replBattDateButton.Checked)
                return (int)StatusListCols.REPLBATT;
            if (battCapButton.Checked)
                return (int)StatusListCols.BATTCAP;
            if (battVoltsButton.Checked)
                return (int)StatusListCols.BATTVOLTS;
            if (loadCurrButton.Checked)
                return (int)StatusListCols.LOADCURRENT;
            if (rtRemainButton.Checked)
                return (int)StatusListCols.RTREMAIN;
            if (cycXtrButton.Checked)
                return (int)StatusListCols.CYCLEXTR;
            if(refIntvButton.Checked)
                return (int)StatusListCols.REFINTRVL;
            if(cccVerButton.Checked)
                return (int)StatusListCols.CCVER;
            if (adptVerButton.Checked)
                return (int)StatusListCols.ADAPTVER;
            // Reached for warnTimeButton and also when no button is checked, so both yield WARNTIME.
            return (int)StatusListCols.WARNTIME;
        }
        /// <summary>
        /// The OK button has no DialogResult set in the designer, unlike Cancel. Without this
        /// assignment, pressing OK or Enter would close the dialog without reporting OK.
        /// </summary>
        private void OKbutton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
