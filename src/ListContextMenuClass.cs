/*
 * Builds the right-click menu for the cart list with View, Sort and Report entries, each of which
 * opens a dialog. View and Sort apply the dialog's choice to the main form's list view class and
 * refresh it only when the dialog returns OK. Report hands off to ReportMgr.
 */
using System;
using System.Windows.Forms;

namespace DalraLix
{
  class ListContextMenuClass
  {
    internal ContextMenu cmenu;
    ColumnSelect colsel;

    internal ListContextMenuClass()
    {
      cmenu = new ContextMenu();
      cmenu.MenuItems.Add("View");
      cmenu.MenuItems.Add("Sort");
      // Handlers are wired by index, so the order of the Add calls decides which entry runs which
      // handler.
      cmenu.MenuItems[0].Click += new System.EventHandler(ColSel_Click);
      cmenu.MenuItems[1].Click += new System.EventHandler(SortSel_Click);

      cmenu.MenuItems.Add("Report");
      cmenu.MenuItems[2].Click += new System.EventHandler(ReportSel_Click);
    }

    private void ReportSel_Click(Object sender, System.EventArgs e)
    { 
      ReportMgr rMgr = new ReportMgr();
      rMgr.ShowRptSelect();
    }

    private void ColSel_Click(object sender, System.EventArgs e)
    {
      colsel = new ColumnSelect();
      colsel.ShowDialog();
      if (colsel.DialogResult == DialogResult.OK)
	{
	      // The column choices are applied first, then the layout is restored and the list
	      // redrawn, in that order.
	      colsel.UpdateListDisplay();
	      ProgramMain.topForm.listViewClass.restoreColumnLayout(true);
	      ProgramMain.topForm.listViewClass.UpdateListView(false);
	}

      colsel.Dispose();
    }

    private void SortSel_Click(object sender, System.EventArgs e)
    {
           ColSortSel sortSel = new ColSortSel();
           sortSel.ShowDialog();
	   if (sortSel.DialogResult == DialogResult.OK)
             {
	       System.Windows.Forms.ColumnClickEventArgs ev = new System.Windows.Forms.ColumnClickEventArgs(sortSel.getColumnIndex());
	       // The sort direction is set first, then a header click on the chosen column index is
	       // simulated.
	       ProgramMain.topForm.listViewClass.bSortDir = true;
               ProgramMain.topForm.listViewClass.ColumnClickHandler(null, ev);
	       ProgramMain.topForm.listViewClass.UpdateListView(false);
	     }

	   sortSel.Dispose();
    }


  }
}
