/*
 * Shows cart and wall-unit status in a WinForms tree with two roots, "Carts" and "Wall Units", and
 * lets the user regroup carts by drag and drop. UpdateTreeView rebuilds the tree from the shared
 * CartsCopy and WallUnitsCopy lists. It first re-creates the saved group layout with restoreTree,
 * then places each cart under its slash-separated group path, and ends by storing the layout back
 * with saveTree. Selections pass a group or cart filter to the list view. Drops rewrite a cart's
 * group in TopForm.groups and CartsCopy. Node Tags mark the kind: a CartInfo means a cart, a
 * string means a wall-unit group.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DalraLix
{
    /// <summary>
    /// Owns the TreeView, its image list and two context menus; callers place treeView on a form
    /// and call UpdateTreeView to refresh it.
    /// </summary>
    class StatusTreeView
    {
        /// <summary>
        /// Roots are always Nodes[0] "Carts" and Nodes[1] "Wall Units" once UpdateTreeView has run;
        /// several methods index them by position.
        /// </summary>
        internal TreeView treeView;
        /// <summary>
        /// Image positions follow the order of the Add calls in the constructor, so index 7 is the
        /// on-line image and is used as the neutral start value.
        /// </summary>
        ImageList imgl;
        internal TreeCartContextClass cartmenu;
        internal TreeNodeContextClass nodemenu;
        /// <summary>
        /// True while a drop rearranges nodes; UpdateTreeView returns at once while it is set, so a
        /// rebuild started by a selection change during the removals does not run against a
        /// half-moved tree.
        /// </summary>
        internal bool bMoving = false;

        internal StatusTreeView()
        {
            treeView = new TreeView();
            imgl = new ImageList();

            treeView.Enabled = true;
            treeView.Visible = true;
            treeView.Dock = DockStyle.Fill;
            treeView.BackColor = Color.WhiteSmoke;

            // Set the tree view as a drag-and-drop target.
            treeView.AllowDrop = true;

            // Add the events and event handlers for the drag-and-drop functionality. 
            treeView.DragEnter += new DragEventHandler(tvDragEnter);
            treeView.DragDrop += new DragEventHandler(tvDragDrop);
            treeView.DragOver += new DragEventHandler(tvDragOver);

            cartmenu = new TreeCartContextClass();
            nodemenu = new TreeNodeContextClass();

            // Image order matters: status images go from index 0 to 7, and UpdateTreeView gives
            // each parent the smallest index among its carts.
            imgl.Images.Add(Properties.Resources.replaceBatt);
            imgl.Images.Add(Properties.Resources.lowBattery);
            imgl.Images.Add(Properties.Resources.recharge);
            imgl.Images.Add(Properties.Resources.morethanfourhrs);
            imgl.Images.Add(Properties.Resources.onehrsoffline);
            imgl.Images.Add(Properties.Resources.noUSB);
            imgl.Images.Add(Properties.Resources.offLine);
            imgl.Images.Add(Properties.Resources.onLine);
            treeView.ImageList = imgl;

            // Sort in UpdateTreeView orders siblings through this comparer.
            treeView.TreeViewNodeSorter = new TreeNodeSorter();
            treeView.AfterSelect += new TreeViewEventHandler(StatusTreeView_AfterSelect);
            treeView.MouseClick += new MouseEventHandler(StatusTreeView_MouseClick);
            treeView.MouseDown += new MouseEventHandler(StatusTreeView_MouseDown);
        }

        /// <summary>
        /// Every drag over the tree is shown as a move; tvDragDrop alone decides whether the drop
        /// is used.
        /// </summary>
        private void tvDragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Moves a dragged cart into the group node it was dropped on and rewrites its group path
        /// everywhere it is kept.
        /// </summary>
        private void tvDragDrop(object sender, DragEventArgs e)
        { 
            bMoving = true;

            // Drop coordinates come in screen space and must be converted to client space before
            // hit-testing.
            TreeNode currentNode = treeView.GetNodeAt(
                  treeView.PointToClient(new Point(e.X, e.Y)));

            if (currentNode == null)
            {
                bMoving = false;
                return; // Sanity.
            }

            // Only group nodes under "Carts" have a null Tag, because cart nodes carry their
            // CartInfo. A cart dropped on another cart or on a wall-unit node is ignored.
            if (currentNode.Tag != null || !isInCartsTree(currentNode))
            {
                bMoving = false;
                return;
            }

            // Only cart drags carry a CartInfo; wall-unit group nodes hold a string Tag, so
            // MouseDown also starts a drag for them, and this returns null and ends the drop.
            CartInfo ti = (CartInfo)e.Data.GetData(typeof(CartInfo));
            if (ti == null)
            {
                bMoving = false;
                return;
            }

            string groupID = "";
            ProgramMain.topForm.getGroups();
            lock (TopForm.groups)
            {
                // Builds the group path by walking up to the "Carts" root and prepending each
                // name. Example: a drop on "B" under "A" under "Carts" gives "B", then "A/B". A
                // drop on the root itself gives "", which UpdateTreeView reads as "directly under
                // Carts".
                for (var node = currentNode; node != null; node = node.Parent)
                {
                    if (node.Text.CompareTo("Carts") == 0) // if we get to the root name, we are done
                        break;

                    if (groupID.Length == 0)
                        groupID = node.Text;
                    else
                    {
                        groupID = node.Text + "/" + groupID;
                    }
                }

                ti.groupID = groupID;
                // Each Groups entry gets the new mapping; the Remove before Add leaves one entry
                // per cart name.
                foreach (Groups g in TopForm.groups)
                {
                    g.CartGroups.Remove(ti.cartName);
                    g.CartGroups.Add(ti.cartName, groupID);
                }
            }
            // CartsCopy is the list UpdateTreeView reads, so its groupID must also change or the
            // next rebuild would put the cart back under its old group.
            lock (CartsCopy.cartsCopy)
            {
                CartInfo ci1 = CartsCopy.cartsCopy.Find(ci => ci.cartName == ti.cartName);
                ci1.groupID = groupID;
            }

            // Search is by node key across the whole tree, because cart nodes are keyed by cart
            // name and the old node may sit under any group.
            TreeNode[] tns = treeView.Nodes.Find(ti.cartName, true);
            if (tns.Count() > 0)
            {
                for (int i = 0; i < tns.Count(); i++)
                {
                    tns[i].Remove();
                }
            }
            TreeNode targetNode = currentNode.Nodes.Add(ti.cartName, ti.cartName);
            targetNode.Tag = ti;
            // Cleared before the rebuild, which would return at once if the flag were still set.
            bMoving = false;
            UpdateTreeView(false);
            ProgramMain.topForm.listViewClass.UpdateListView(false);
            currentNode.Expand();
        }

        private void tvDragOver(object sender, DragEventArgs e) 
        { 
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// A left press on any node with a Tag starts a drag with that Tag as data; DoDragDrop does
        /// not return until the drag ends.
        /// </summary>
        private void StatusTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                TreeNode aNode = treeView.GetNodeAt(e.Location);

                if ((aNode != null) && (aNode.Tag != null))
                    treeView.DoDragDrop(aNode.Tag, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Only mouse selections change the filter. Under "Carts" the selection picks one cart, a
        /// group or all carts for the list view; under "Wall Units" it opens the config dialog for
        /// the clicked name.
        /// </summary>
        private void StatusTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if ((treeView.SelectedNode != null) && (e.Action == TreeViewAction.ByMouse))
            {
                if (isInCartsTree(treeView.SelectedNode))
                {
                    string nodeText = treeView.SelectedNode.Text;
                    int nodeLevel = treeView.SelectedNode.Level;
                    // Level is 0 for the root, 1 for top-level groups, and so on; the list view
                    // filter receives it next to the group path.
                    ProgramMain.topForm.cartsCopyClass.filterLevel = nodeLevel;
                    if((nodeLevel == 0) && nodeText.Equals("Carts"))
                        nodeText = "";
                    TreeNode ancestor = treeView.SelectedNode;
                    string groupstr = nodeText;
                    int nlevel = nodeLevel;
                    // A node with a Tag is a cart, so its own name is not part of the group path.
                    if (treeView.SelectedNode.Tag != null)
                        groupstr = "";
                    // Prepends ancestor names up to but not including the level-0 root. Example:
                    // cart "X" at level 3 under Carts/A/B starts with "", becomes "B", then "A/B".
                    // A group "B" at level 2 under "A" gives "A/B".
                    while (nlevel-- > 1)
                    {
                        if (ancestor.Parent != null)
                        {
                            ancestor = ancestor.Parent;
                            string path = ancestor.Text; 
                            if (groupstr.Count() != 0)
                                path = path + "/" + groupstr;
                            groupstr = path;
                        }
                    }
                    ProgramMain.topForm.cartsCopyClass.groupFilter = groupstr;
                    // A node with a Tag means one cart. The root means all carts. Any other node,
                    // with or without carts, is a group.
                    if (treeView.SelectedNode.Tag != null)
                    {
                        ProgramMain.topForm.listViewClass.selected_cartName = nodeText;
                        ProgramMain.topForm.currSelType = currSelectionType.Cart;
                    }
                    else if (treeView.SelectedNode.Parent == null)
                    {
                        ProgramMain.topForm.currSelType = currSelectionType.All;
                    }
                    else
                    {
                        ProgramMain.topForm.listViewClass.selected_groupID = groupstr;
                        ProgramMain.topForm.currSelType = currSelectionType.Group;
                    }

                    ProgramMain.topForm.listViewClass.UpdateListView(true);
                    UpdateTreeView(false);
                }
                else
                {
                    // Wall-unit branch: the first wallUnitInfo whose unitName equals the node text
                    // fills the dialog; with no match only the name and level are set.
                    string walluName = treeView.SelectedNode.Text;
                    int walllevel = treeView.SelectedNode.Level;
                    treeView.SelectedNode.ImageIndex = 7;
                    WallUnitConfigForm cfg = new WallUnitConfigForm();
                    cfg.setName(treeView.SelectedNode.Text);
                    cfg.setLevel(walllevel);
                    lock (WallUnitsCopy.wallUsCopy)
                    {
                        foreach(wallUnitInfo wuinfo1 in WallUnitsCopy.wallUsCopy)
                        {
                            if(wuinfo1.unitName.Equals(walluName))
                            {
                                cfg.setUserName(wuinfo1.userName);
                                cfg.SetGroup(wuinfo1.groupid.ToString());
                                cfg.SetHeight(wuinfo1.userdisplayhight);
                                cfg.SetCurrPos(wuinfo1.currdisplayHight);
                                break;
                            }
                        }
                    }
                    UpdateTreeView(false);
                    // Modal; the dialog is disposed only after the user closes it.
                    cfg.ShowDialog();
                    cfg.Dispose();
                }
            }
            else if (treeView.SelectedNode != null)
                UpdateTreeView(false);
        }

        /// <summary>
        /// Climbs to the top-level node and returns false only when that root is "Wall Units";
        /// nodes under "Carts" and the roots return true.
        /// </summary>
        bool isInCartsTree(TreeNode tn)
        {
            bool b = true;
            for(; tn.Parent != null; tn = tn.Parent);
            if (tn.Text == "Wall Units")
                b = false;
            return b;
        }

        /// <summary>
        /// Right clicks under "Carts" open a context menu: a cart leaf gets the cart menu, the root
        /// or a group gets the node menu, and wall-unit nodes get none.
        /// </summary>
        internal void StatusTreeView_MouseClick(Object sender, System.Windows.Forms.MouseEventArgs args)
        {
            if (args.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // Point where mouse is clicked.
                Point p = new Point(args.X, args.Y);

                // Get the node at the current mouse pointer location.
                TreeNode node = treeView.GetNodeAt(p);
                if (node == null)
                    return;

                // A cart is a childless, non-root node with a Tag; the FullPath check then keeps
                // wall-unit group nodes, whose Tag is a string, out of the cart menu.
                if ((node.Nodes.Count == 0) && (node.Parent != null) && (node.Tag != null))
                {
                    if (node.FullPath.StartsWith("Carts"))
                    {
                        bool monitored = false;
                        ProgramMain.topForm.getGroups();
                        // Monitoring state is read from the first Groups entry only, the same
                        // source UpdateTreeView uses for the node colour.
                        monitored = TopForm.groups[0].IsMonitored(node.Text);
                        cartmenu.cartname = node.Text;
                        // The cart menu's first item acts as the monitored toggle, so its check
                        // mark is set before showing.
                        cartmenu.cmenu.MenuItems[0].Checked = monitored;
                        cartmenu.cmenu.Show(treeView, args.Location);
                    }
                }
                else if (node.FullPath.StartsWith("Carts"))
                {
                    nodemenu.tnode = node;  // pass the node to the context menu
                    nodemenu.cmenu.Show(treeView, args.Location);
                }
            }
        }

        /// <summary>
        /// Rebuilds the tree in place: existing nodes are reused, and missing roots, groups, carts
        /// and wall units are added. Status images are recalculated from CartsCopy on every call.
        /// </summary>
        internal void UpdateTreeView(bool bRedraw)
        {
            if (bMoving)
                return;

            try
            {
                // BeginUpdate stops repainting until EndUpdate; both paths, success and catch,
                // must reach EndUpdate.
                treeView.BeginUpdate();

                TreeNode node;
                TreeNode node1;
                TreeNode tn;
                TreeNode wallUNode,targetNode;
                TreeNode[] tns;
                bool expandRoot = false;
                node1 = null;

                ProgramMain.topForm.getGroups();
                if (treeView.Nodes.Count == 0)
                {
                    node = treeView.Nodes.Add("Carts", "Carts", 7);
                    wallUNode = treeView.Nodes.Add("Wall Units", "Wall Units", 7);
                 }
                else
                {
                    node = treeView.Nodes[0];
                    wallUNode = treeView.Nodes[1];
                }
                // Restores saved group nodes first, so empty groups with no carts still show after
                // a rebuild.
                restoreTree();
                // An empty "Carts" root after restoring means the first fill, so the root is
                // expanded at the end; otherwise all images are reset to 7 so a cart that
                // recovered does not leave a worse image on its parents.
                if (node.Nodes.Count == 0)
                    expandRoot = true;
                else
                    resetImages(node);

                lock (CartsCopy.cartsCopy)
                {
                    ProgramMain.topForm.getGroups();
                    foreach (CartInfo ci in CartsCopy.cartsCopy)
                    {
                        bool monitored = false;
                        int idx = 7;

                        string grp = ci.groupID;
                        // No group, or the empty group of a cart dropped on the root, places the
                        // cart under "Carts".
                        if (!String.IsNullOrEmpty(grp))
                        {
                            // Get the group names
                            char[] delimiters = new char[] { '/' };
                            string[] groups = grp.Split(delimiters);

                            // search for a parent to contain the cart
                            tn = node;
                            // Walks or creates one child per path segment. Example: "A/B" finds or
                            // adds "A" under "Carts", then "B" under "A"; node1 ends at "B".
                            for (int i = 0; i < groups.Count(); i++)
                            {
                                node1 = null;
                                for (int j = 0; j < tn.Nodes.Count; j++)
                                {
                                    if (tn.Nodes[j].Text == groups[i])
                                    {
                                        node1 = tn.Nodes[j];        // point to the parent decending
                                        break;
                                    }
                                }
                                // if a parent node does not exist, create one then point to it
                                if(node1 == null)
                                {
                                    node1 = tn.Nodes.Add(groups[i], groups[i], idx);
                                }
                                tn = node1;
                            }
                        }
                        else
                            node1 = node;

                        string cartName = ci.cartName;
                        switch (ci.currentCartStatus)
                        {
                            case CartStatus.Repl_Batt:
                                idx = (int)ImageState.Repl_Batt;
                                break;

                            case CartStatus.Batt_Low:
                                idx = (int)ImageState.Batt_Low;
                                break;

                            case CartStatus.Recharging:
                                idx = (int)ImageState.Recharging;
                                break;

                            case CartStatus.More_4_Hrs:
                                idx = (int)ImageState.More_4_Hrs;
                                break;

                            case CartStatus.More_1_Hr:
                                idx = (int)ImageState.More_1_Hr;
                                break;

                            case CartStatus.No_USB:
                                idx = (int)ImageState.No_USB;
                                break;

                            case CartStatus.Off_Line:
                                idx = (int)ImageState.Off_Line;
                                break;

                            default:
                                idx = (int)ImageState.On_Line;
                                break;

                        }
                        monitored = TopForm.groups[0].IsMonitored(cartName);

                        // Lookup is by key among direct children only; new cart nodes are keyed by
                        // cart name and carry their CartInfo so drag and selection can use it.
                        tns = node1.Nodes.Find(cartName, false);
                        if (tns.Count() == 0)
                        {
                            targetNode = node1.Nodes.Add(cartName, cartName, idx);
                            targetNode.Tag = ci;
                           
                            // Monitored carts get a yellow background; the Checked flag mirrors
                            // the same state.
                            if(monitored)
                            {
                                targetNode.Checked = true;
                                targetNode.BackColor = Color.LightGoldenrodYellow;
                            }
                            else
                            {
                                targetNode.Checked = false;
                                targetNode.BackColor = Color.WhiteSmoke;
                            }
                        }
                        else
                        {
                            tns[0].ImageIndex = idx;
                            if (monitored)
                            {
                                tns[0].Checked = true;
                                tns[0].BackColor = Color.LightGoldenrodYellow;
                            }
                            else
                            {
                                tns[0].Checked = false;
                                tns[0].BackColor = Color.WhiteSmoke;
                            }
                        }
                        // Each parent keeps the smallest image index among its carts. Example:
                        // carts with 7 and 1 in group "A" leave "A", and the "Carts" root above
                        // it, at 1.
                        if (node1.ImageIndex > idx)
                            node1.ImageIndex = idx;
                        tn = node1;
                        // update parents
                        while ((tn = tn.Parent) != null)
                        {
                            if (tn.ImageIndex > idx)
                                tn.ImageIndex = idx;
                        }
                    }
                }
                // Wall units sit one level down under a group node whose Tag holds the group id;
                // if several nodes match, the last one found is used.
                lock (WallUnitsCopy.wallUsCopy)
                {
                    foreach (wallUnitInfo wi in WallUnitsCopy.wallUsCopy)
                    {
                        node1 = null;
                        string grp = wi.groupid;
                        for (int j = 0; j < wallUNode.Nodes.Count; j++)
                        {
                            string gname = (string)(wallUNode.Nodes[j].Tag);
                            if (gname == wi.groupid)
                            {
                                node1 = wallUNode.Nodes[j];
                            }
                        }
                        // if a parent node does not exist, create one then point to it
                        if (node1 == null)
                        {
                            // New group nodes use the group id as key, text and Tag; wall-unit
                            // nodes get image 7 and no Tag.
                            node1 = wallUNode.Nodes.Add(grp, grp, 7);
                            node1.Tag = wi.groupid;
                        }
                        string unitName = wi.unitName;
                        tns = node1.Nodes.Find(unitName, false);
                        if (tns.Count() == 0)
                        {
                            node1.Nodes.Add(unitName, unitName, 7);
                        }
                    }
                }

                treeView.Visible = true;
                treeView.Sort();
                if (expandRoot)
                    treeView.Nodes[0].Expand();
                treeView.EndUpdate();
                treeView.Refresh();
                // Saves the group layout after each rebuild, so new group nodes made from cart
                // paths are restored next time.
                saveTree();
            }
            catch (Exception e)
            {
                // Any failure while rebuilding ends the update and is reported in a message box,
                // not passed on.
                treeView.EndUpdate();
                MessageBox.Show("TreeView Error  " + e.Message);
            }
        }

        /// <summary>
        /// Sets the neutral image on the node and, recursively, on every node below it, carts
        /// included; UpdateTreeView then sets the real cart images again.
        /// </summary>
        void resetImages(TreeNode baseNode)
        {
            baseNode.ImageIndex = 7;
            for (int i = 0; i < baseNode.Nodes.Count; i++)
            {
                resetImages(baseNode.Nodes[i]);
            }
        }
      
        /// <summary>
        /// Reads the cartsNode of the last Groups entry the loop visits, the same entry saveTree
        /// fills, and rebuilds its group structure under the "Carts" root.
        /// </summary>
        internal void restoreTree()
        {
            tNodeClass tnode = null;
            ProgramMain.topForm.getGroups();
            foreach (Groups g in TopForm.groups)
            {
                tnode = g.cartsNode;
            }

            TreeNode cartsRoot = treeView.Nodes[0];
            if (tnode != null)
                restoreNode(cartsRoot, tnode);
        }

        /// <summary>
        /// Recursively adds each saved child that is not yet under treenode, keyed by name with
        /// image 7, and descends into it; existing nodes are reused and none are removed.
        /// </summary>
        internal void restoreNode(TreeNode treenode, tNodeClass tnode)
        {
            TreeNode[] tns;
            for (int i = 0; i < tnode.children.Count(); i++)
            {
                tns = treenode.Nodes.Find(tnode.children[i].nodename, false);
                TreeNode tn = null;
                if (tns.Count() == 0)
                {
                    tn = treenode.Nodes.Add(tnode.children[i].nodename,tnode.children[i].nodename, 7);
                }
                else
                    tn = tns[0];
                restoreNode(tn, tnode.children[i]);
            }
        }

        /// <summary>
        /// Makes sure every Groups entry has a cartsNode and a wallUNode and empties existing cart
        /// lists, then writes the current group layout into the cartsNode reached last.
        /// </summary>
        internal void saveTree()
        {
            TreeNode cartsRoot;
            tNodeClass tnode = null;
            tNodeClass tnode1 = null;

            ProgramMain.topForm.getGroups();
            foreach (Groups g in TopForm.groups)
            {
                tnode = g.cartsNode;
                if (tnode == null)
                {
                    tnode = new tNodeClass();
                    tnode.nodename = "Carts";
                    g.cartsNode = tnode;
                }
                else
                    tnode.children.Clear();

                tnode1 = g.wallUNode;
                if (tnode1 == null)
                {
                    tnode1 = new tNodeClass();
                    tnode1.nodename = "Wall Units";
                    g.wallUNode = tnode1;
                }
            }
            // save the cart tree
            cartsRoot = treeView.Nodes[0];
            // Only children of "Carts" are saved; the wall-unit tree is not walked.
            tnode.nodename = cartsRoot.Text;
            for(int i = 0; i < cartsRoot.GetNodeCount(false); i++ )
                saveNode(cartsRoot.Nodes[i], tnode);
        }

        /// <summary>
        /// Copies a group node and its group descendants into a new tNodeClass under tnode,
        /// skipping carts. If findNode reports a matching child, that child is replaced so a name
        /// is stored once.
        /// </summary>
        internal void saveNode(TreeNode treenode, tNodeClass tnode)
        {
            if (treenode.Tag != null)       // if we have a tag it is a cart, ignore it
                return;
            tNodeClass tn = new tNodeClass();
            tn.nodename = treenode.Text;
            for (int i = 0; i < treenode.GetNodeCount(false); i++)
            {
                var t1 = treenode.Nodes[i];
                if(t1.Tag == null )
                    saveNode(t1, tn);
            }
            int existingIndex = -1;
            if ((existingIndex = tnode.findNode(tn)) != -1)
                tnode.children.RemoveAt(existingIndex);
            tnode.children.Add(tn);
        }
    }
}
