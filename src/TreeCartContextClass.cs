/*
 * Builds a two-item context menu for the cart named in cartname, which stays "" until it is set.
 * Monitor toggles whether that cart is logged, then redraws the tree and the list. Report opens
 * the report picker through ReportMgr.
 */
using System;
using System.Windows.Forms;

namespace DalraLix
{
    /// <summary>
    /// The context menu of a cart in the tree: item 0 turns the cart's monitoring on or off, item 1
    /// opens the reports.
    /// </summary>
    class TreeCartContextClass
    {
        internal ContextMenu cmenu;
        internal string cartname = "";

        internal TreeCartContextClass()
        {
            cmenu = new ContextMenu();
            cmenu.MenuItems.Add("Monitor");
            cmenu.MenuItems[0].Click += new EventHandler(Monitor_Click);
            cmenu.MenuItems.Add("Report");
            cmenu.MenuItems[1].Click += new EventHandler(Report_Click);
        }

        private void Monitor_Click(Object sender, EventArgs e)
        {
            ProgramMain.topForm.getGroups();
            // The check and the change run under one lock, so no other holder of the lock sees the
            // groups halfway through. Only the first entry is asked; a monitored cart is removed
            // from every entry, but a new one is added to the first entry only.
            lock (TopForm.groups)
            {
                if (TopForm.groups[0].IsMonitored(cartname))
                {
                    foreach (Groups g in TopForm.groups)
                        g.LogCarts.Remove(cartname);
                }
                else
                    TopForm.groups[0].LogCarts.Add(cartname);
            }
            ProgramMain.topForm.CartTreeClass.UpdateTreeView(false);
            ProgramMain.topForm.listViewClass.UpdateListView(false);
        }

        private void Report_Click(Object sender, EventArgs e)
        {
            ReportMgr rMgr = new ReportMgr();
            rMgr.ShowRptSelect();
        }
    }
}
