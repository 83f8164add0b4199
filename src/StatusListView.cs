/*
 * Shows cart status records as rows of a Windows Forms ListView and keeps that list, the column
 * layout and the current cart selection in step with shared program state. UpdateListView reads
 * the shared CartsCopy.cartsCopy list under a lock and fills one row per cart. It either rebuilds
 * every row or reuses the row whose Tag holds the same cart name, and it colours cells by cart
 * status and by whether the row is the selected cart. Column order and visibility are copied to
 * and from the TopForm.groups entries by saveColumnLayout and restoreColumnLayout, using the
 * column Name keys set in the constructor. A left click records the selected cart from the clicked
 * row's cells, redraws through UpdateListView(false) and starts a drag whose data is that row's
 * CartInfo.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Media;
using System.Windows.Forms;
using System.IO;
using DalraLix.Properties;
using System.Runtime;
using static DalraLix.TopForm;
using System.Diagnostics;
using System.Collections;
using System.Drawing.Imaging;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Security.Policy;

namespace DalraLix
{
    /// <summary>
    /// Wraps one ListView together with its context menu, sort state and selection state; the rest
    /// of the program reads the public fields (listView, selected_cartName, itemIndex and the other
    /// selection fields) directly.
    /// </summary>
    class StatusListView
    {

        internal ListView listView;
        internal ListContextMenuClass cmenu;
        /// <summary>
        /// Time since the cart's stored tick count, recomputed for each offline cart while rows are
        /// filled; after a refresh it holds the value for the last such cart.
        /// </summary>
        internal TimeSpan elapsed_ticks;
        ImageList fmImageList;
        /// <summary>
        /// Name of the selected cart; an empty string means no selection, and UpdateListView then
        /// skips looking up its row.
        /// </summary>
        internal string selected_cartName = "";
        internal string selected_groupID = "";
        internal string selected_currentCartStatus;
        internal string selected_userName;
        /// <summary>
        /// The two font flags start as small font on, large font off; the constructor can replace
        /// both from the group settings.
        /// </summary>
        private bool smallfont = true;
        private bool largefont;

        /// <summary>
        /// Index of the selected cart's row, or -1 when nothing is selected or its row could not be
        /// found.
        /// </summary>
        internal int itemIndex = -1;
        internal bool license_exceeded;
        /// <summary>
        /// Serialises UpdateListView; the lock is re-entrant on one thread, so the call from
        /// listView_MouseDown does not block on it.
        /// </summary>
        private object listLock = new object();
        internal static bool heartbeat_active;
        /// <summary>
        /// Index of the column last clicked for sorting; -1 until the first click, which always
        /// sorts with bSortDir true.
        /// </summary>
        internal int selectedCol = -1;
        internal bool bSortDir = true;
        /// <summary>
        /// Bold font shared by the column headers and the coloured cells; it stays null until a
        /// header has been drawn, and cells added before that get a null font argument.
        /// </summary>
        private Font headerFont;

        internal StatusListView()
        {
            listView =      new ListView();
            listView.AllowDrop = true;

            cmenu = new ListContextMenuClass();
            listView.ContextMenu = cmenu.cmenu;

            // Owner drawing is turned on only for the details list so the headers can be painted
            // in the chosen colour; tile mode uses the control's own drawing.
            if (TopForm.currentDisplayMode == TopForm.DisplayMode.ListDisplay)
            {
                listView.View = View.Details;
                listView.OwnerDraw = true;
            }
            
            if (TopForm.currentDisplayMode == TopForm.DisplayMode.IconDisplay)
            {
                listView.View = View.Tile;
                listView.OwnerDraw = false;
            }
            // The view is set again from currentDisplayMode on every UpdateListView call, so the
            // Details view forced at the end of this constructor lasts only until the first
            // refresh.
            listView.Location = new Point(620, 035);
            listView.Name = "listView";
            listView.BackColor = SetupBox.backgroundColor;
            listView.TabIndex = 1;
            listView.UseCompatibleStateImageBehavior = false;
            listView.AllowColumnReorder = true; 
            listView.GridLines =  true;
            listView.FullRowSelect = true;
            // TileSize only has an effect in tile view, which icon display mode switches to.
            listView.TileSize = new Size(250, 120);
            listView.Cursor = Cursors.Hand;

            listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
            listView.MultiSelect = false;

            listView.HideSelection = false;
            listView.Sorting = SortOrder.None;
            listView.DrawColumnHeader += listView_DrawColumnHeader;
            listView.DrawItem += listView_DrawItem;
            listView.DrawSubItem += listView_DrawSubItems;
            listView.MouseDown += listView_MouseDown;
            listView.DragOver += dragOver;

            // The font flags come from the group settings only when the data file exists;
            // otherwise the small-font default stays.
            if (File.Exists(TopForm.data_file))
            {
                // Each entry overwrites both flags, so with several groups the last entry decides
                // the font.
                foreach (Groups entry in TopForm.groups)
                {
                    this.smallfont = entry.Small_Font_Selected;
                    this.largefont = entry.Large_Font_Selected;
                }
            }

            // When both flags are set the large font wins because it is applied second; when
            // neither is set the ListView keeps its default font.
            if (this.smallfont)
            {
                listView.Font = new Font("Microsoft Sans Serif", 09, FontStyle.Bold);
            }
            if (this.largefont)
            {
                listView.Font = new Font("Microsoft Sans Serif", 12, FontStyle.Bold);
            }

            // icons for when in large picture mode
            fmImageList = new ImageList();
            // New rows take their image index from the integer value of the cart's status, so the
            // position of each image in this list is what ties a status value to its icon.
            fmImageList.Images.Add(Resources.onLine);
            fmImageList.Images.Add(Resources.onehrsoffline);
            fmImageList.Images.Add(Resources.morethanfourhrs);
            fmImageList.Images.Add(Resources.offLine);
            fmImageList.Images.Add(Resources.replaceBatt);
            fmImageList.Images.Add(Resources.lowBattery);
            fmImageList.Images.Add(Resources.recharge);
            fmImageList.Images.Add(Resources.onLine);
            fmImageList.Images.Add(Resources.noUSB);

            fmImageList.ImageSize = new Size(75, 75);
            listView.LargeImageList = fmImageList;

            // Columns 0 ("Key") and the last ("dummy") are created with width 0, so they stay
            // hidden; defaultColumnLayout leaves both of them alone.
            listView.Columns.Add("Key", 0);
            // Width -2 makes the column size itself to its header text, so the spaces padding each
            // header set how wide the column opens.
            listView.Columns.Add("CARTNAME", "         Cart Name        ", -2, HorizontalAlignment.Center, -1);
            listView.Columns.Add("CARTSTATUS", "  Cart Status   ", -2, HorizontalAlignment.Center, -1);
            listView.Columns.Add("TIMEOL", "  Time O/L  ", -2, HorizontalAlignment.Center, -1);
            listView.Columns.Add("GROUPID", "     GroupID     ", -2, HorizontalAlignment.Center, -1);
            listView.Columns.Add("USERNAME", "  UserName  ", -2, HorizontalAlignment.Center, -1);
            listView.Columns.Add("BATTSTART", " Batt. Start Date ", -2, HorizontalAlignment.Center, -1);
            listView.Columns.Add("BATTCY", "Batt.Cyc", -2, HorizontalAlignment.Center, -1);
            listView.Columns.Add("CYCDAY", " Cycles/Day ", -2, HorizontalAlignment.Center, -1);
            listView.Columns.Add("REPLBATT", " Repl.Batt. Date ", -2, HorizontalAlignment.Center, -1);
            listView.Columns.Add("BATTCAP", " Batt. Cap ", -2, HorizontalAlignment.Center, -1);
            listView.Columns.Add("BATTVOLTS", "Batt. Volt", -2, HorizontalAlignment.Center, -1);
            listView.Columns.Add("LOADCURRENT", "Load Current", -2, HorizontalAlignment.Center, -1);
            listView.Columns.Add("RTREMAIN", "   R/T Remaining    ", -2, HorizontalAlignment.Center, -1);
            listView.Columns.Add("CYCLEXTR", "CycleXtr", -2, HorizontalAlignment.Center, -1);
            listView.Columns.Add("REFINTRVL", "  Ref Intrvl  ", -2, HorizontalAlignment.Center, -1);
            listView.Columns.Add("CCVER", "  CCC Ver  ", -2, HorizontalAlignment.Center, -1);
            listView.Columns.Add("ADAPTVER", "  Adpt Ver  ", -2, HorizontalAlignment.Center, -1);
            listView.Columns.Add("WARNTIME", "  Warn Time  ", -2, HorizontalAlignment.Center, -1);
            // The Name keys passed as the first argument are what saveColumnLayout and
            // restoreColumnLayout use to find each column, so renaming one needs the same change
            // in both.
            listView.Columns.Add("dummy", 0);

            listView.View = View.Details;

            listView.ColumnClick += new ColumnClickEventHandler(ColumnClickHandler);
        }
        //=================
        // handle item drag and drop
        void dragOver(object sender, DragEventArgs e)
        {
            // Sets the Move effect for every drag that passes over the list, matching the
            // Move-only drag that listView_MouseDown starts.
            e.Effect = DragDropEffects.Move;
        }
        //=================
        // column positions
        internal void saveColumnLayout()
        {
            // getGroups runs first so the loop writes into the current group entries; the same
            // layout is then copied into every entry.
            ProgramMain.topForm.getGroups();
            foreach (Groups entry in TopForm.groups)
            {              

                 // A column counts as visible when its width is not 0, which is the same rule
                 // restoreColumnLayout uses when it sets widths of -2 or 0.
                 entry.CartName_Pos = listView.Columns["CARTNAME"].DisplayIndex;
                entry.CartName_Visible = (listView.Columns["CARTNAME"].Width == 0 ? false : true);

                entry.CartStatus_Pos = listView.Columns["CARTSTATUS"].DisplayIndex;
                entry.CartStatus_Visible = (listView.Columns["CARTSTATUS"].Width == 0 ? false : true);

                entry.Time_OL_Pos = listView.Columns["TIMEOL"].DisplayIndex;
                entry.Time_OL_Visible = (listView.Columns["TIMEOL"].Width == 0 ? false : true);

                entry.Group_ID_Pos = listView.Columns["GROUPID"].DisplayIndex;
                entry.Group_ID_Visible = (listView.Columns["GROUPID"].Width == 0 ? false : true);

                entry.UserName_Pos = listView.Columns["USERNAME"].DisplayIndex;
                entry.UserName_Visible = (listView.Columns["USERNAME"].Width == 0 ? false : true);

                entry.Batt_Start_Pos = listView.Columns["BATTSTART"].DisplayIndex;
                entry.Batt_Start_Visible = (listView.Columns["BATTSTART"].Width == 0 ? false : true);

                entry.Batt_Cycles_Pos = listView.Columns["BATTCY"].DisplayIndex;
                entry.Batt_Cycles_Visible = (listView.Columns["BATTCY"].Width == 0 ? false : true);

                entry.Cycles_Per_Day_Pos = listView.Columns["CYCDAY"].DisplayIndex;
                entry.Cycles_Per_Day_Visible = (listView.Columns["CYCDAY"].Width == 0 ? false : true);

                entry.Repl_Batt_Pos = listView.Columns["REPLBATT"].DisplayIndex;
                entry.Repl_Batt_Visible = (listView.Columns["REPLBATT"].Width == 0 ? false : true);

                entry.Batt_Cap_Pos = listView.Columns["BATTCAP"].DisplayIndex;
                entry.Batt_Cap_Visible = (listView.Columns["BATTCAP"].Width == 0 ? false : true);

                entry.Volts_Pos = listView.Columns["BATTVOLTS"].DisplayIndex;
                entry.Volts_Visible = (listView.Columns["BATTVOLTS"].Width == 0 ? false : true);

                entry.Current_Pos = listView.Columns["LOADCURRENT"].DisplayIndex;
                entry.Current_Visible = (listView.Columns["LOADCURRENT"].Width == 0 ? false : true);

                entry.Runtime_Remaining_Pos = listView.Columns["RTREMAIN"].DisplayIndex;
                entry.Runtime_Remaining_Visible = (listView.Columns["RTREMAIN"].Width == 0 ? false : true);

                entry.CycleXtnder_Pos = listView.Columns["CYCLEXTR"].DisplayIndex;
                entry.CycleXtnder_Visible = (listView.Columns["CYCLEXTR"].Width == 0 ? false : true);

                entry.HeartbeatInterval_Pos = listView.Columns["REFINTRVL"].DisplayIndex;
                entry.HeartbeatInterval_Visible = (listView.Columns["REFINTRVL"].Width == 0 ? false : true);

                entry.CCC_Version_Pos = listView.Columns["CCVER"].DisplayIndex;
                entry.CCC_Version_Visible = (listView.Columns["CCVER"].Width == 0 ? false : true);

                entry.Adapter_Version_Pos = listView.Columns["ADAPTVER"].DisplayIndex;
                entry.Adapter_Version_Visible = (listView.Columns["ADAPTVER"].Width == 0 ? false : true);

                entry.WarnDisplayTime_Pos = listView.Columns["WARNTIME"].DisplayIndex;
                entry.WarnDisplayTime_Visible = (listView.Columns["WARNTIME"].Width == 0 ? false : true);
            }
        }
        //=================
        internal void restoreColumnLayout(bool bVisOnly)
        {
            // With bVisOnly true only the widths are applied and the current column order is kept;
            // when there are several groups, the last entry's values are the ones that stay.
            foreach (Groups entry in TopForm.groups)
            {
                if (!bVisOnly)
                    listView.Columns["CARTNAME"].DisplayIndex = entry.CartName_Pos;
                // A visible column gets width -2, so it opens to header size rather than to any
                // width it had before.
                listView.Columns["CARTNAME"].Width = (entry.CartName_Visible) ? -2 : 0;
                if (!bVisOnly)
                    listView.Columns["CARTSTATUS"].DisplayIndex = entry.CartStatus_Pos;
                listView.Columns["CARTSTATUS"].Width = (entry.CartStatus_Visible) ? -2 : 0;
                if (!bVisOnly)
                    listView.Columns["TIMEOL"].DisplayIndex = entry.Time_OL_Pos;
                listView.Columns["TIMEOL"].Width = (entry.Time_OL_Visible) ? -2 : 0;

                if (!bVisOnly)
                    listView.Columns["GROUPID"].DisplayIndex = entry.Group_ID_Pos;
                listView.Columns["GROUPID"].Width = (entry.Group_ID_Visible) ? -2 : 0;
                if (!bVisOnly)
                    listView.Columns["USERNAME"].DisplayIndex = entry.UserName_Pos;
                listView.Columns["USERNAME"].Width = (entry.UserName_Visible) ? -2 : 0;
                if (!bVisOnly)
                    listView.Columns["BATTSTART"].DisplayIndex = entry.Batt_Start_Pos;
                listView.Columns["BATTSTART"].Width = (entry.Batt_Start_Visible) ? -2 : 0;
                if (!bVisOnly)
                    listView.Columns["BATTCY"].DisplayIndex = entry.Batt_Cycles_Pos;
                listView.Columns["BATTCY"].Width = (entry.Batt_Cycles_Visible) ? -2 : 0;
                if (!bVisOnly)
                    listView.Columns["CYCDAY"].DisplayIndex = entry.Cycles_Per_Day_Pos;
                listView.Columns["CYCDAY"].Width = (entry.Cycles_Per_Day_Visible) ? -2 : 0;
                if (!bVisOnly)
                    listView.Columns["REPLBATT"].DisplayIndex = entry.Repl_Batt_Pos;
                listView.Columns["REPLBATT"].Width = (entry.Repl_Batt_Visible) ? -2 : 0;
                if (!bVisOnly)
                    listView.Columns["BATTCAP"].DisplayIndex = entry.Batt_Cap_Pos;
                listView.Columns["BATTCAP"].Width = (entry.Batt_Cap_Visible) ? -2 : 0;
                if (!bVisOnly)
                    listView.Columns["BATTVOLTS"].DisplayIndex = entry.Volts_Pos;
                listView.Columns["BATTVOLTS"].Width = (entry.Volts_Visible) ? -2 : 0;
                if (!bVisOnly)
                    listView.Columns["LOADCURRENT"].DisplayIndex = entry.Current_Pos;
                listView.Columns["LOADCURRENT"].Width = (entry.Current_Visible) ? -2 : 0;
                if (!bVisOnly)
                    listView.Columns["RTREMAIN"].DisplayIndex = entry.Runtime_Remaining_Pos;
                listView.Columns["RTREMAIN"].Width = (entry.Runtime_Remaining_Visible) ? -2 : 0;
                if (!bVisOnly)
                    listView.Columns["CYCLEXTR"].DisplayIndex = entry.CycleXtnder_Pos;
                listView.Columns["CYCLEXTR"].Width = (entry.CycleXtnder_Visible) ? -2 : 0;
                if (!bVisOnly)
                    listView.Columns["REFINTRVL"].DisplayIndex = entry.HeartbeatInterval_Pos;
                listView.Columns["REFINTRVL"].Width = (entry.HeartbeatInterval_Visible) ? -2 : 0;
                if (!bVisOnly)
                    listView.Columns["CCVER"].DisplayIndex = entry.CCC_Version_Pos;
                listView.Columns["CCVER"].Width = (entry.CCC_Version_Visible) ? -2 : 0;
                if (!bVisOnly)
                    listView.Columns["ADAPTVER"].DisplayIndex = entry.Adapter_Version_Pos;
                listView.Columns["ADAPTVER"].Width = (entry.Adapter_Version_Visible) ? -2 : 0;
                if (!bVisOnly)
                    listView.Columns["WARNTIME"].DisplayIndex = entry.WarnDisplayTime_Pos;
                listView.Columns["WARNTIME"].Width = (entry.WarnDisplayTime_Visible) ? -2 : 0;
            }
        }
        //=======================
        internal void defaultColumnLayout()
        {
           // Count is 20, so columns 1 to 18 are reset to their creation order and header-sized
           // widths, and the hidden Key and dummy columns keep width 0.
           for (int column = 1; column < listView.Columns.Count-1; column++)
            {
                listView.Columns[column].DisplayIndex = column;
                listView.Columns[column].Width = -2;               
            }
            listView.Refresh();
        }        
        //===============
        internal void ColumnClickHandler(Object o, ColumnClickEventArgs e)
        {
            // The sort flag toggles only when the same column is clicked twice in a row; for
            // example, clicking column 3 gives true, clicking it again gives false, and then
            // clicking column 5 gives true again.
            if (this.selectedCol == -1)
            {
                this.bSortDir = true;
            }
            else
            {
                if (this.selectedCol == e.Column)
                {
                    this.bSortDir = !this.bSortDir;
                }
                else
                {
                    this.bSortDir = true;
                }
            }

            // Assigning ListViewItemSorter sorts the rows right away; UpdateListView later sets it
            // to null and back, which sorts them again with this comparer.
            listView.ListViewItemSorter = new ListViewItemComparer(e.Column, bSortDir);
            this.selectedCol = e.Column;
        }
        //=================
        void listView_DrawColumnHeader(Object sender, DrawListViewColumnHeaderEventArgs e){
            StringFormat sf;
            sf = new StringFormat();

            // The header text is centred horizontally within the header bounds.
            sf.Alignment = StringAlignment.Center;

            // A header colour name that matches no case leaves the header unfilled.
            switch (SetupBox.headerColor)
            {
                case "Gray":
                    e.Graphics.FillRectangle(Brushes.SlateGray, e.Bounds);
                    break;

                case "Blue":
                    e.Graphics.FillRectangle(Brushes.Blue, e.Bounds);
                    break;
                case "Brown":
                    e.Graphics.FillRectangle(Brushes.Brown, e.Bounds);
                    break;
                case "Red":
                    e.Graphics.FillRectangle(Brushes.Red, e.Bounds);
                    break;
                case "Green":
                    e.Graphics.FillRectangle(Brushes.Green, e.Bounds);
                    break;
                case "Navy":
                    e.Graphics.FillRectangle(Brushes.Navy, e.Bounds);
                    break;
                case "Orange":
                    e.Graphics.FillRectangle(Brushes.OrangeRed, e.Bounds);
                    break;
                case "Purple":
                    e.Graphics.FillRectangle(Brushes.Purple, e.Bounds);
                    break;
            }
            // Hidden columns have width 0 and get no text drawn; if neither font flag is set, no
            // header text is drawn at all.
            if (e.Bounds.Width != 0)
            {
                // headerFont is made here, once per size, and later used for subitem fonts in
                // UpdateListView, so it stays null until a header has been drawn.
                if (this.smallfont)
                {
                    if (headerFont == null || headerFont.Size != 9)
                        headerFont = new Font("Microsoft Sans Serif", 9, FontStyle.Bold);
                    e.Graphics.DrawString(e.Header.Text, headerFont, Brushes.White, e.Bounds, sf);
                }
                if (this.largefont)
                {
                    if (headerFont == null || headerFont.Size != 12)
                        headerFont = new Font("Microsoft Sans Serif", 12, FontStyle.Bold);
                    e.Graphics.DrawString(e.Header.Text, headerFont, Brushes.White, e.Bounds, sf);
                }
            }
        }
        //=========
        void listView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // Rows and cells are drawn the default way, which keeps each cell's own colours; these
            // handlers exist because owner drawing is on in list mode for the sake of the headers.
            e.DrawBackground();
            e.DrawText();
        }
        //===================
        void listView_DrawSubItems(object sender, DrawListViewSubItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawText();
        }
        //=======================
        internal void UpdateListView(bool bRedraw)
        {           
            ListViewItem lvItem = null;
            // The current sorter is saved and removed so rows are not re-sorted while they are
            // added and rebuilt, then put back once the rows are filled.
            IComparer itemSort = listView.ListViewItemSorter;
            bool bSelectedCart;
            bool visRow;

            lock (listLock)
            {
                try
                {
                    lvItem = null;

                    listView.ListViewItemSorter = null;

                    // BeginUpdate stops repainting until the matching EndUpdate, which both the
                    // normal path and the catch call.
                    listView.BeginUpdate();

                    if (this.selected_cartName != "")
                    {
                        // The selected row's index is taken from the rows as they stand before
                        // this rebuild; with no selected name or no match it becomes -1.
                        lvItem = listView.FindItemWithText(this.selected_cartName);
                    }
                    if (lvItem != null)
                    {
                        this.itemIndex = lvItem.Index;
                    }
                    else
                    {
                        this.itemIndex = -1;
                    }

                    if (TopForm.currentDisplayMode == TopForm.DisplayMode.ListDisplay)
                    {
                        listView.View = View.Details;
                        listView.OwnerDraw = true;
                    }

                    if (TopForm.currentDisplayMode == TopForm.DisplayMode.IconDisplay)
                    {
                        listView.View = View.Tile;
                        listView.OwnerDraw = false;
                    }

                    // With bRedraw every row is removed and rebuilt from the cart list; without
                    // it, existing rows are reused and only carts with no row get a new one.
                    if (bRedraw)
                    {
                        listView.Items.Clear();
                    }

                     // display cart info
                    lock (CartsCopy.cartsCopy){
                        foreach (CartInfo c in CartsCopy.cartsCopy)
                        {
                            bSelectedCart = false;

                            // bSelectedCart marks the selected cart so its row is drawn in inverted
                            // blue and white.
                            if (c.cartName == this.selected_cartName)
                            {
                                bSelectedCart = true;
                            }

                            // blank out for now
                            ProgramMain.topForm.initializingDBLabel.Visible = false;
                            ProgramMain.topForm.sortingProgressIndicator.Visible = false;
                            ProgramMain.topForm.sortingProgressIndicator.Stop();

                            visRow = false;
                            // A non-empty filter shows only carts whose group ID starts with it;
                            // for example, the filter "A1" keeps "A1" and "A12" but not "B1", and
                            // a cart with a null group ID is hidden.
                            if (!ProgramMain.topForm.cartsCopyClass.groupFilter.Equals(""))
                            {   
                                if (c.groupID != null && c.groupID.StartsWith(ProgramMain.topForm.cartsCopyClass.groupFilter))
                                {
                                    visRow = true;
                                }
                            }
                            else
                            {
                                visRow = true;
                            }

                            if (visRow)
                            {
                                Trace.WriteLine("doCopy begin");
                                bool bMonitored = false;
                                lvItem = null;

                                if (!bRedraw)
                                {
                                    Trace.WriteLine("doCopy -redraw");
                                    // The row is found by the cart its Tag holds, so a name that
                                    // begins another cart's name or equals a cell of another row
                                    // does not match it. The search is skipped on an empty list.
                                    if (listView.Items.Count != 0)
                                        lvItem = listView.Items.Cast<ListViewItem>().FirstOrDefault(i => ((CartInfo)i.Tag).cartName == c.cartName);
                                }

                                if (lvItem == null)
                                {
                                    Trace.WriteLine("doCopy null listviewItem");
                                    // A new row starts with the image of the cart's current
                                    // status; its cells are cleared and rebuilt just below, like
                                    // those of a reused row.
                                    lvItem = new ListViewItem( new String[] { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""}, (int)c.currentCartStatus);
                                    listView.Items.Add(lvItem);
                                }

                                // Clearing the cells and adding them back in column order keeps
                                // each value under the right header whether the row is new or
                                // reused.
                                lvItem.SubItems.Clear();
                                lvItem.Tag = null;
                                lvItem.UseItemStyleForSubItems = false;
                                // The Tag holds the CartInfo, which is what the row lookup above
                                // compares and what a drag carries.
                                lvItem.Tag = c;

                                // The group ID is refreshed from the first group entry after the
                                // filter check, so a changed group affects filtering only on the
                                // next pass; an empty groups list throws here and ends in the
                                // catch.
                                ProgramMain.topForm.getGroups();
                                c.groupID = TopForm.groups[0].getCartGroup(c.cartName);
                                bMonitored = TopForm.groups[0].IsMonitored(c.cartName);

                                if (TopForm.currentDisplayMode == TopForm.DisplayMode.IconDisplay)
                                {
                                     lvItem.Text = " ";
                                }

                                // For a row that is not selected, a monitored cart's name is drawn
                                // with the list background colour as text on the default text
                                // colour, which inverts it; an unmonitored name uses the item's
                                // plain style.
                                if (!bSelectedCart)
                                {
                                    if (bMonitored)
                                    {
                                        lvItem.SubItems.Add(c.cartName, SetupBox.backgroundColor, Control.DefaultForeColor, headerFont);
                                    }
                                    else
                                    {
                                        lvItem.SubItems.Add(c.cartName);
                                    }
                                }
                                else
                                {
                                    // On the selected row a monitored name is drawn blue on white
                                    // and an unmonitored one white on blue, so the two stay
                                    // distinguishable while selected.
                                    if (bMonitored)
                                        lvItem.SubItems.Add(c.cartName, Color.Blue, Color.White, headerFont);
                                    else
                                        lvItem.SubItems.Add(c.cartName, Color.White, Color.Blue, headerFont);
                                }

                                // The status cell shows the enum name as text, which
                                // listView_MouseDown later compares against the offline status
                                // names.
                                ListViewItem.ListViewSubItem lvsi = lvItem.SubItems.Add(c.currentCartStatus.ToString());

                                if (TopForm.currentDisplayMode == TopForm.DisplayMode.ListDisplay)
                                {
                                    lvsi.ForeColor = Color.White;
                                }

                                if (TopForm.currentDisplayMode == TopForm.DisplayMode.IconDisplay)
                                {
                                    lvsi.ForeColor = Color.Black;
                                }

                                // Each case adds exactly one time cell before the group ID, and
                                // the status cell's background colour shows the status.
                                switch (c.currentCartStatus)
                                {
                                    case CartStatus.More_1_Hr:
                                    case CartStatus.More_4_Hrs:
                                    case CartStatus.Off_Line:

                                        // The cart's elapsedTime is read as a tick count; for
                                        // example, a cart last seen 90 minutes ago shows "1.5 Hrs"
                                        // with an orange status cell, one seen five hours ago
                                        // shows red, and one seen within the hour stays black.
                                        elapsed_ticks = new TimeSpan(DateTime.Now.Ticks - c.elapsedTime);
                                        if (!bSelectedCart)
                                            lvItem.SubItems.Add(elapsed_ticks.TotalHours.ToString("#.##") + " Hrs");
                                        else
                                            lvItem.SubItems.Add(elapsed_ticks.TotalHours.ToString("#.##") + " Hrs", Color.White, Color.Blue, headerFont);
                                        lvsi.BackColor = Color.Black;

                                        // The checks are strict, so exactly 1 or 4 hours keeps the
                                        // lower colour, and the red check runs second so it
                                        // overrides orange.
                                        if (elapsed_ticks.TotalHours.CompareTo(1) > 0)
                                        {
                                            lvsi.BackColor = Color.Orange;
                                        }
                                        if (elapsed_ticks.TotalHours.CompareTo(4) > 0)
                                        {
                                            lvsi.BackColor = Color.Red;
                                        }
                                        break;

                                    case CartStatus.On_Line:
                                        // Every status handled from here down sets the status to
                                        // the value it already has and sets elapsedTime to 0,
                                        // leaving the time cell empty.
                                        c.currentCartStatus = CartStatus.On_Line;
                                        lvsi.BackColor = Color.Green;
                                        c.elapsedTime = 0;
                                        if (!bSelectedCart)
                                            lvItem.SubItems.Add("");
                                        else
                                            lvItem.SubItems.Add("", Color.White, Color.Blue, headerFont);
                                        break;

                                    case CartStatus.Batt_Low:
                                        c.currentCartStatus = CartStatus.Batt_Low;
                                        lvsi.BackColor = Color.BlueViolet;
                                        c.elapsedTime = 0;
                                        if (!bSelectedCart)
                                            lvItem.SubItems.Add("");
                                        else
                                            lvItem.SubItems.Add("", Color.White, Color.Blue, headerFont);
                                        break;

                                    case CartStatus.Repl_Batt:
                                        c.currentCartStatus = CartStatus.Repl_Batt;
                                        lvsi.BackColor = Color.Blue;
                                        c.elapsedTime = 0;
                                        if (!bSelectedCart)
                                            lvItem.SubItems.Add("");
                                        else
                                            lvItem.SubItems.Add("", Color.White, Color.Blue, headerFont);
                                        break;

                                    case CartStatus.No_USB:
                                        c.currentCartStatus = CartStatus.No_USB;
                                        lvsi.BackColor = Color.Brown;
                                        c.elapsedTime = 0;
                                        if (!bSelectedCart)
                                            lvItem.SubItems.Add("");
                                        else
                                            lvItem.SubItems.Add("", Color.White, Color.Blue, headerFont);
                                        break;

                                    case CartStatus.Recharging:
                                        c.currentCartStatus = CartStatus.Recharging;
                                        lvsi.BackColor = Color.DeepPink;
                                        c.elapsedTime = 0;
                                        if (!bSelectedCart)
                                            lvItem.SubItems.Add("");
                                        else
                                            lvItem.SubItems.Add("", Color.White, Color.Blue, headerFont);
                                        break;
                                }

                                // The group ID cell follows the time cell in both display modes;
                                // the remaining cells are added only in details view.
                                if (!bSelectedCart)
                                    lvItem.SubItems.Add(c.groupID);
                                else
                                    lvItem.SubItems.Add(c.groupID, Color.White, Color.Blue, headerFont);

                                // These 14 cells fill the USERNAME to WARNTIME columns in the
                                // order they were created; dates print as month abbreviation,
                                // two-digit day and two-digit year.
                                if (listView.View == View.Details)
                                {
                                    if (!bSelectedCart)
                                    {
                                        lvItem.SubItems.Add(c.username);
                                        lvItem.SubItems.Add(c.battStartDate.ToString("MMM-dd-yy"));
                                        lvItem.SubItems.Add(c.battCycles.ToString());
                                        lvItem.SubItems.Add(c.cycsPerDay.ToString("#.##"));
                                        lvItem.SubItems.Add(c.battReplDate.ToString("MMM-dd-yy"));
                                        lvItem.SubItems.Add(c.battCapacity.ToString());
                                        lvItem.SubItems.Add(c.volts);
                                        lvItem.SubItems.Add(c.current);
                                        lvItem.SubItems.Add(c.timeRemaining);
                                        lvItem.SubItems.Add(c.cycleXtrLevel);
                                        lvItem.SubItems.Add(c.heartBeatInterval);
                                        lvItem.SubItems.Add(c.cccver);
                                        lvItem.SubItems.Add(c.adptver);
                                        lvItem.SubItems.Add(c.warningDisplayTime);
                                    }
                                    else
                                    {
                                        // Every cell of the selected row is drawn white on blue
                                        // with the header font, which is what marks the selected
                                        // row across the list.
                                        lvItem.SubItems.Add(c.username, Color.White, Color.Blue, headerFont);
                                        lvItem.SubItems.Add(c.battStartDate.ToString("MMM-dd-yy"), Color.White, Color.Blue, headerFont);
                                        lvItem.SubItems.Add(c.battCycles.ToString(), Color.White, Color.Blue, headerFont);
                                        lvItem.SubItems.Add(c.cycsPerDay.ToString("#.##"), Color.White, Color.Blue, headerFont);
                                        lvItem.SubItems.Add(c.battReplDate.ToString("MMM-dd-yy"), Color.White, Color.Blue, headerFont);
                                        lvItem.SubItems.Add(c.battCapacity.ToString(), Color.White, Color.Blue, headerFont);
                                        lvItem.SubItems.Add(c.volts, Color.White, Color.Blue, headerFont);
                                        lvItem.SubItems.Add(c.current, Color.White, Color.Blue, headerFont);
                                        lvItem.SubItems.Add(c.timeRemaining, Color.White, Color.Blue, headerFont);
                                        lvItem.SubItems.Add(c.cycleXtrLevel, Color.White, Color.Blue, headerFont);
                                        lvItem.SubItems.Add(c.heartBeatInterval, Color.White, Color.Blue, headerFont);
                                        lvItem.SubItems.Add(c.cccver, Color.White, Color.Blue, headerFont);
                                        lvItem.SubItems.Add(c.adptver, Color.White, Color.Blue, headerFont);
                                        lvItem.SubItems.Add(c.warningDisplayTime, Color.White, Color.Blue, headerFont);
                                    }
                                }
                            }
                        }
                    }

                    // An exception ends the update and restores the sorter in the catch below.
                    listView.EndUpdate();

                    // Putting the saved sorter back sorts the rebuilt rows again by the column
                    // last clicked; when none was set, the rows keep their added order.
                    listView.Refresh();
                    listView.ListViewItemSorter = itemSort;
                }
                catch (Exception x)
                {
                    // Ending the update and restoring the sorter here keeps the list repainting
                    // and sorted even when filling the rows fails part way.
                    listView.EndUpdate();
                    listView.ListViewItemSorter = itemSort;
                    MessageBox.Show("ListView Error  " + x.Message);
                }
            }
        }
        //===============================
        private void listView_MouseDown(object sender, MouseEventArgs e)
        {
            Point pt = new Point();
            ListViewItem myItem;

            // Only the left button selects or drags; a press on empty space returns before
            // anything changes.
            if (e.Button == MouseButtons.Left)
            {
                pt.X = e.X;
                pt.Y = e.Y;

                myItem = listView.GetItemAt(pt.X, pt.Y);
                if (myItem == null)  return; 

                // The selection is recorded only in details view; in tile view a press still
                // starts the drag below.
                if (listView.View == View.Details)
                {
                    listView.HitTest(pt.X, pt.Y);
                    if (myItem != null)
                    {
                        this.itemIndex = myItem.Index;
                        // The selection fields are read from the clicked row's cells, so they
                        // reflect what the list showed at the moment of the click.
                        this.selected_cartName = myItem.SubItems[(int)StatusListCols.CartName].Text;
                        this.selected_groupID = myItem.SubItems[(int)StatusListCols.GROUPID].Text;
                        this.selected_currentCartStatus = myItem.SubItems[(int)StatusListCols.CartStatus].Text;
                        this.selected_userName = myItem.SubItems[(int)StatusListCols.USERNAME].Text;
                        ProgramMain.topForm.currSelType = currSelectionType.Cart;
                        // The list is refreshed without a full rebuild so the new selection gets
                        // its white-on-blue colours.
                        this.UpdateListView(false);
                        SystemSounds.Asterisk.Play();

                        // The send buttons are enabled and labelled only when the status text is
                        // not one of the three offline names; for an offline cart they are left as
                        // they are.
                        if (!this.selected_currentCartStatus.Equals("Off_Line") &&
                           !this.selected_currentCartStatus.Equals("More_1_Hr") &&
                           !this.selected_currentCartStatus.Equals("More_4_Hrs"))
                        {
                            ProgramMain.topForm.cartConfig.sendOneButton.Text = "To: " + this.selected_cartName;
                            ProgramMain.topForm.cartConfig.sendToGroupButton.Text = "To: " + this.selected_groupID;

                            ProgramMain.topForm.cartConfig.sendOneButton.Enabled = true;
                            ProgramMain.topForm.cartConfig.sendToGroupButton.Enabled = true;
                            ProgramMain.topForm.cartConfig.sendAllButton.Enabled = true;
                            ProgramMain.topForm.cartConfig.loadParaButton.Enabled = true;
                        }
                    }
                } 



                // allow drag+drop for ungrouping
                listView.DoDragDrop(myItem.Tag, DragDropEffects.Move);
            }
        }
        //==================
    }
}
