using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace DalraLix
{
    /// <summary>
    /// This class provides the context menu for the tree showing carts and the wall units that can register
    /// into the application.  The carts are separated into their respective groups.
    /// Selecting a group lets the user view batteries related only to that group;
    /// scheduling alerts, creating reports, and more for only those batteries.
    /// </summary>
    class TreeNodeContextClass
    {
        // the node that was clicked with the right mouse button
        private TreeNode tn;
        // store the context menu for the node
        internal ContextMenu cmenu;

        // to set or get the node
        internal TreeNode tnode
        {
            get
            {
                // Add_Click and Delete_Click both act on this node, so it must be set before the
                // menu is shown.
                return tn;
            }
            set
            {
                tn = value;
            }
        }// end property to get tn

        // constructor
        internal TreeNodeContextClass()
        {
            // create a context menu
            cmenu = new ContextMenu();

            // add items for the user to choose: either to add or to delete
            cmenu.MenuItems.Add("Add Node");
            // The index 0 refers to "Add Node" only because it is the first item added. Inserting
            // items earlier shifts these indices.
            cmenu.MenuItems[0].Click += new EventHandler(Add_Click);
            cmenu.MenuItems.Add("Delete Node");
            cmenu.MenuItems[1].Click += new EventHandler(Delete_Click);
        }// end constructor TreeNodeContextClass

        /// <summary>
        /// Ask the user for a node name to be added to the clicked node
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Add_Click(Object sender, EventArgs e)
        {
            // The name is read from rslt only when the dialog returns OK.
            GroupAdd groupAdd = new GroupAdd();
            
            if (groupAdd.ShowDialog() == DialogResult.OK)
            {
                string newGroup = groupAdd.rslt;

                // not already present?
                TreeNode[] foundNodes = this.tnode.Nodes.Find(newGroup, false);
                // Find with searchAllChildren false matches only the direct children's Key. A name
                // that is already present is skipped silently, and nothing is saved.
                if (foundNodes.Count<TreeNode>() == 0)
                {
                    // The group name is used as both Key and Text so the Find above can match it.
                    // Image index 7 is the group icon slot in the tree's ImageList.
                    tnode.Nodes.Add(newGroup, newGroup, 7);
                    tnode.ExpandAll();
                    // Persist only when a node was actually added. A cancelled dialog or a
                    // duplicate name leaves the saved tree untouched.
                    ProgramMain.topForm.CartTreeClass.saveTree();
                }
            }
        }

        /// <summary>
        /// Deletes the currently selected node
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Delete_Click(Object sender, EventArgs e)
        {
            // remove the mapping of carts to the clicked group node
            removeCartsMapping(tnode);

            // Remove the currently selected node from the TreeView.
            tnode.Remove();
            // The tree is saved after the node is removed, so the saved copy no longer holds the
            // group or its children.
            ProgramMain.topForm.CartTreeClass.saveTree();
        }

        /// <summary>
        /// Remove the groups that a cart has been mapped to, so that
        /// when the node is removed, it cannot fire its OnChanged
        /// method for not grouped carts; it will instead simply no longer
        /// be found in the mapping
        /// The recursive method begins with the given node and iterates
        /// through all the way down to all the child nodes.
        /// </summary>
        /// <param name="node">TreeNode of the group selected</param>
        private void removeCartsMapping(TreeNode node)
        {
            int cnt = 0;
            // This runs before TopForm.groups[0] is read below, so the lookup uses whatever list
            // it leaves in place.
            ProgramMain.topForm.getGroups();

            // The loop runs up to node.Nodes.Count. The walk only reads the tree, so that count
            // stays the same while it runs.
            for (; cnt < node.Nodes.Count; cnt++)
            {
                // A node with a Tag is treated as a cart and cast to CartInfo. A Tag of any other
                // type throws InvalidCastException here.
                if (node.Nodes[cnt].Tag != null)
                {
                    CartInfo ci = (CartInfo)node.Nodes[cnt].Tag;
                    // Only the first Groups entry loses the mapping. A cart name with no mapping
                    // is ignored, because Dictionary.Remove returns false rather than throwing.
                    TopForm.groups[0].CartGroups.Remove(ci.cartName);
                }
                else
                {
                    // A node without a Tag is treated as a subgroup. The recursion goes as deep as
                    // the tree, so carts in nested groups lose their mapping too.
                    removeCartsMapping(node.Nodes[cnt]);
                }
            }
        }
    }

    /// <summary>
    /// This class keeps the information about the titles of
    /// the columns in the data grids, the ordering of the 
    /// columns of such titles.
    /// </summary>
    [Serializable]
    class Groups
    {
        // for visibility states of the Headers/titles
        private bool cartName_visible;
        /// <summary>
        /// The class is [Serializable], so renaming, retyping or removing a field changes its
        /// serialized form.
        /// </summary>
        private bool cartStatus_visible;
        private bool time_OL_visible;
        private bool group_ID_visible;
        private bool username_visible;
        private bool batt_start_visible;
        private bool batt_cycle_visible;
        private bool cyc_per_day_visible;
        private bool repl_batt_visible;
        private bool batt_cap_visible;
        private bool volts_visible;
        private bool current_visible;
        private bool runtime_remaining_visible;
        private bool cyclextndr_visible;
        private bool heartbeatInterval_visible;
        private bool ccc_version_visible;
        private bool adapter_version_visible;
        private bool warnDisplayTime_visible;

        // the ordering or positioning of the Headers/titles
        private int cartName_pos;
        private int cartStatus_pos;
        private int time_OL_pos;
        private int group_ID_pos;
        private int username_pos;
        private int batt_start_pos;
        private int batt_cycle_pos;
        private int cyc_per_day_pos;
        private int repl_batt_pos;
        private int batt_cap_pos;
        private int volts_pos;
        private int current_pos;
        private int runtime_remaining_pos;
        private int cyclextndr_pos;
        private int heartbeatInterval_pos;
        private int ccc_version_pos;
        private int adapter_version_pos;
        private int warnDisplayTime_pos;

        /// <summary>
        /// Small and large font are stored as two separate flags. Nothing in this class stops both
        /// from being true at once.
        /// </summary>
        private bool small_font_selected;
        private bool large_font_selected;
        private string license;
        /// <summary>
        /// The heartbeat interval is kept as a string, in seconds. It is not parsed or
        /// range-checked here.
        /// </summary>
        private string heartbeat_interval;
        private Color back_color;
        private string header_color;
        private int color_select_index;
        /// <summary>
        /// The serial port name is stored exactly as given and is not validated here.
        /// </summary>
        private string commPort;
        private bool bLogAllCarts;
        private List<String> logCarts;

        // root node for all carts
        internal tNodeClass cartsNode;

        // root node for all wall units
        internal tNodeClass wallUNode;

        // mapping of carts to its groups
        internal Dictionary<String, String> CartGroups;

        #region Properties: Getters and Setters

        /// <summary>
        /// get:    retrieve the state
        /// set:    set the state
        /// </summary>
        internal bool BLogAllCarts
        {
            // This flag is stored alongside LogCarts. IsMonitored reads only the list, not this
            // flag.
            get { return bLogAllCarts; }
            set { bLogAllCarts = value; }
        }// end property to BLogAllCarts
        internal List<String> LogCarts
        {
            get { return logCarts; }
            set { logCarts = value; }
        }
        

        /// <summary>
        /// get:    retrieve the stored com port
        /// set:    store the value of the com port
        /// </summary>
        internal string CommPort
        {
            get { return commPort; }
            set { commPort = value; }
        }// end property to get com port string

        /// <summary>
        /// get:    retrieve the license key
        /// set:    store the license key
        /// </summary>
        internal string License
        {
            get { return license; }
            set { license = value; }
        }// end property to License

        /// <summary>
        /// get:    retrieve the visibility state of the column titled CartName
        /// set:    store the visibility state of the column titled CartName
        /// </summary>
        internal bool CartName_Visible
        {
            get { return cartName_visible; }
            set { cartName_visible = value; }
        }// end property to CartName_Visible

        /// <summary>
        /// get:    retrieve the ordering of the column titled CartName
        /// set:    store the ordering of the column titled CartName
        /// </summary>
        internal int CartName_Pos
        {
            get { return cartName_pos; }
            set { cartName_pos = value; }
        }// end property to CartName_Pos

        /// <summary>
        /// get:    retrieve the visibility state of the column titled CartStatus
        /// set:    store the visibility state of the column titled CartStatus
        /// </summary>
        internal bool CartStatus_Visible
        {
            get { return cartStatus_visible; }
            set { cartStatus_visible = value; }
        }// end property to cartStatus_visible

        /// <summary>
        /// get:    retrieve the ordering of the column titled CartStatus
        /// set:    store the ordering of the column titled CartStatus
        /// </summary>
        internal int CartStatus_Pos
        {
            get { return cartStatus_pos; }
            set { cartStatus_pos = value; }
        }// end property to CartStatus_Pos

        /// <summary>
        /// get:    retrieve the visibility state of the column titled Time_OL
        /// set:    store the visibility state of the column titled Time_OL
        /// </summary>
        internal bool Time_OL_Visible
        {
            get { return time_OL_visible; }
            set { time_OL_visible = value; }
        }// end property to Time_OL_Visible

        /// <summary>
        /// get:    retrieve the ordering of the column titled Time_OL
        /// set:    store the ordering of the column titled Time_OL
        /// </summary>
        internal int Time_OL_Pos
        {
            get { return time_OL_pos; }
            set { time_OL_pos = value; }
        }// end property to Time_OL_Pos

        /// <summary>
        /// get:    retrieve the visibility state of the column titled Group_ID
        /// set:    store the visibility state of the column titled Group_ID
        /// </summary>
        internal bool Group_ID_Visible
        {
            get { return group_ID_visible; }
            set { group_ID_visible = value; }
        }// end property to Group_ID_Visible

        /// <summary>
        /// get:    retrieve the ordering of the column titled Group_ID
        /// set:    store the ordering of the column titled Group_ID
        /// </summary>
        internal int Group_ID_Pos
        {
            get { return group_ID_pos; }
            set { group_ID_pos = value; }
        }// end property to Group_ID_Pos

        /// <summary>
        /// get:    retrieve the visibility state of the column titled UserName
        /// set:    store the visibility state of the column titled UserName
        /// </summary>
        internal bool UserName_Visible
        {
            get { return username_visible; }
            set { username_visible = value; }
        }// end property to UserName_Visible

        /// <summary>
        /// get:    retrieve the ordering of the column titled UserName
        /// set:    store the ordering of the column titled UserName
        /// </summary>
        internal int UserName_Pos
        {
            get { return username_pos; }
            set { username_pos = value; }
        }// end property to UserName_Pos

        /// <summary>
        /// get:    retrieve the visibility state of the column titled Batt_Start
        /// set:    store the visibility state of the column titled Batt_Start
        /// </summary>
        internal bool Batt_Start_Visible
        {
            get { return batt_start_visible; }
            set { batt_start_visible = value; }
        }// end property to Batt_Start_Visible

        /// <summary>
        /// get:    retrieve the ordering of the column titled Batt_Start
        /// set:    store the ordering of the column titled Batt_Start
        /// </summary>
        internal int Batt_Start_Pos
        {
            get { return batt_start_pos; }
            set { batt_start_pos = value; }
        }// end property to Batt_Start_Pos

        /// <summary>
        /// get:    retrieve the visibility state of the column titled Total Cycles
        /// set:    store the visibility state of the column titled Total Cycles
        /// </summary>
        internal bool Batt_Cycles_Visible
        {
            get { return batt_cycle_visible; }
            set { batt_cycle_visible = value; }
        }// end property to Batt_Cycles_Visible

        /// <summary>
        /// get:    retrieve the ordering of the column titled Total Cycles
        /// set:    store the ordering of the column titled Total Cycles
        /// </summary>
        internal int Batt_Cycles_Pos
        {
            get { return batt_cycle_pos; }
            set { batt_cycle_pos = value; }
        }// end property to Batt_Cycles_Pos
        /// <summary>
        /// get:    retrieve the visibility state of the column titled Cycles_Per_Day
        /// set:    store the visibility state of the column titled Cycles_Per_Day
        /// </summary>
        internal bool Cycles_Per_Day_Visible
        {
            get { return cyc_per_day_visible; }
            set { cyc_per_day_visible = value; }
        }// end property to Cycles_Per_Day_Visible

        /// <summary>
        /// get:    retrieve the ordering of the column titled Cycles_Per_Day
        /// set:    store the ordering of the column titled Cycles_Per_Day
        /// </summary>
        internal int Cycles_Per_Day_Pos
        {
            get { return cyc_per_day_pos; }
            set { cyc_per_day_pos = value; }
        }// end property to Cycles_Per_Day_Pos

        /// <summary>
        /// get:    retrieve the visibility state of the column titled Repl_Batt
        /// set:    store the visibility state of the column titled Repl_Batt
        /// </summary>
        internal bool Repl_Batt_Visible
        {
            get { return repl_batt_visible; }
            set { repl_batt_visible = value; }
        }// end property to Repl_Batt_Visible

        /// <summary>
        /// get:    retrieve the ordering of the column titled Repl_Batt
        /// set:    store the ordering of the column titled Repl_Batt
        /// </summary>
        internal int Repl_Batt_Pos
        {
            get { return repl_batt_pos; }
            set { repl_batt_pos = value; }
        }// end property to Repl_Batt_Pos

        /// <summary>
        /// get:    retrieve the visibility state of the column titled Batt_Cap
        /// set:    store the visibility state of the column titled Batt_Cap
        /// </summary>
        internal bool Batt_Cap_Visible
        {
            get { return batt_cap_visible; }
            set { batt_cap_visible = value; }
        }// end property to Batt_Cap_Visible

        /// <summary>
        /// get:    retrieve the ordering of the column titled Batt_Cap
        /// set:    store the ordering of the column titled Batt_Cap
        /// </summary>
        internal int Batt_Cap_Pos
        {
            get { return batt_cap_pos; }
            set { batt_cap_pos = value; }
        }// end property to Batt_Cap_Pos

        /// <summary>
        /// get:    retrieve the visibility state of the column titled Volts
        /// set:    store the visibility state of the column titled Volts
        /// </summary>
        internal bool Volts_Visible
        {
            get { return volts_visible; }
            set { volts_visible = value; }
        }// end property to Volts_Visible

        /// <summary>
        /// get:    retrieve the ordering of the column titled Volts
        /// set:    store the ordering of the column titled Volts
        /// </summary>
        internal int Volts_Pos
        {
            get { return volts_pos; }
            set { volts_pos = value; }
        }// end property to Volts_Pos

        /// <summary>
        /// get:    retrieve the visibility state of the column titled Current
        /// set:    store the visibility state of the column titled Current
        /// </summary>
        internal bool Current_Visible
        {
            get { return current_visible; }
            set { current_visible = value; }
        }// end property to Current_Visible

        /// <summary>
        /// get:    retrieve the ordering of the column titled Current
        /// set:    store the ordering of the column titled Current
        /// </summary>
        internal int Current_Pos
        {
            get { return current_pos; }
            set { current_pos = value; }
        }// end property to Current_Pos

        /// <summary>
        /// get:    retrieve the visibility state of the column titled Runtime_Remaining
        /// set:    store the visibility state of the column titled Runtime_Remaining
        /// </summary>
        internal bool Runtime_Remaining_Visible
        {
            get { return runtime_remaining_visible; }
            set { runtime_remaining_visible = value; }
        }// end property to Runtime_Remaining_Visible

        /// <summary>
        /// get:    retrieve the ordering of the column titled Runtime_Remaining
        /// set:    store the ordering of the column titled Runtime_Remaining
        /// </summary>
        internal int Runtime_Remaining_Pos
        {
            get { return runtime_remaining_pos; }
            set { runtime_remaining_pos = value; }
        }// end property to Runtime_Remaining_Pos

        /// <summary>
        /// get:    retrieve the visibility state of the column titled CycleXtnder
        /// set:    store the visibility state of the column titled CycleXtnder
        /// </summary>
        internal bool CycleXtnder_Visible
        {
            get { return cyclextndr_visible; }
            set { cyclextndr_visible = value; }
        }// end property to CycleXtnder_Visible

        /// <summary>
        /// get:    retrieve the ordering of the column titled CycleXtnder
        /// set:    store the ordering of the column titled CycleXtnder
        /// </summary>
        internal int CycleXtnder_Pos
        {
            get { return cyclextndr_pos; }
            set { cyclextndr_pos = value; }
        }// end property to CycleXtnder_Pos

        /// <summary>
        /// get:    retrieve the visibility state of the column titled HeartbeatInterval
        /// set:    store the visibility state of the column titled HeartbeatInterval
        /// </summary>
        internal bool HeartbeatInterval_Visible
        {
            get { return heartbeatInterval_visible; }
            set { heartbeatInterval_visible = value; }
        }// end property to HeartbeatInterval_Visible

        /// <summary>
        /// get:    retrieve the ordering of the column titled HeartbeatInterval
        /// set:    store the ordering of the column titled HeartbeatInterval
        /// </summary>
        internal int HeartbeatInterval_Pos
        {
            get { return heartbeatInterval_pos; }
            set { heartbeatInterval_pos = value; }
        }// end property to HeartbeatInterval_Pos

        /// <summary>
        /// get:    retrieve the visibility state of the column titled CCC_Version
        /// set:    store the visibility state of the column titled CCC_Version
        /// </summary>
        internal bool CCC_Version_Visible
        {
            get { return ccc_version_visible; }
            set { ccc_version_visible = value; }
        }// end property to CCC_Version_Visible

        /// <summary>
        /// get:    retrieve the ordering of the column titled CCC_Version
        /// set:    store the ordering of the column titled CCC_Version
        /// </summary>
        internal int CCC_Version_Pos
        {
            get { return ccc_version_pos; }
            set { ccc_version_pos = value; }
        }// end property to CCC_Version_Pos

        /// <summary>
        /// get:    retrieve the visibility state of the column titled Adapter_version
        /// set:    store the visibility state of the column titled Adapter_version
        /// </summary>
        internal bool Adapter_Version_Visible
        {
            get { return adapter_version_visible; }
            set { adapter_version_visible = value; }
        }// end property to Adapter_Version_Visible

        /// <summary>
        /// get:    retrieve the ordering of the column titled Adapter_Version
        /// set:    store the ordering of the column titled Adapter_Version
        /// </summary>
        internal int Adapter_Version_Pos
        {
            get { return adapter_version_pos; }
            set { adapter_version_pos = value; }
        }// end property to Adapter_Version_Pos

        /// <summary>
        /// get:    retrieve the visibility state of the column titled Warn_Display_Time
        /// set:    store the visibility state of the column titled Warn_Display_Time
        /// </summary>
        internal bool WarnDisplayTime_Visible
        {
            get { return warnDisplayTime_visible; }
            set { warnDisplayTime_visible = value; }
        }// end property to WarnDisplayTime_Visible

        /// <summary>
        /// get:    retrieve the ordering of the column titled Warn_Display_Time
        /// set:    store the ordering of the column titled Warn_Display_Time
        /// </summary>
        internal int WarnDisplayTime_Pos
        {
            get { return warnDisplayTime_pos; }
            set { warnDisplayTime_pos = value; }
        }// end property to WarnDisplayTime_Pos

        /// <summary>
        /// get:    retrieve the state of small font in Header of all datagrids
        /// set:    set the state of small font in Headers of all datagrids
        /// </summary>
        internal bool Small_Font_Selected
        {
            get { return small_font_selected; }
            set { small_font_selected = value; }
        }// end property to Small_Font_Selected

        /// <summary>
        /// get:    retrieve the state of large font in Header of all datagrids
        /// set:    set the state of large font in Headers of all datagrids
        /// </summary>
        internal bool Large_Font_Selected
        {
            get { return large_font_selected; }
            set { large_font_selected = value; }
        }// end property to Large_Font_Selected

        /// <summary>
        /// get:    retrieve the interval in seconds of heartbeat messages from a battery
        /// set:    set the interval in seconds of heartbeat messages from a battery
        /// </summary>
        internal string Heartbeat_Interval
        {
            get { return heartbeat_interval; }
            set { heartbeat_interval = value; }
        }// end property to Heartbeat_Interval

        /// <summary>
        /// get:    retrieve the background color of form embedded datagrids
        /// set:    set the background color of form embedded datagrids
        /// </summary>
        internal System.Drawing.Color Back_Color
        {
            get { return back_color; }
            set { back_color = value; }
        }// end property to Back_Color

        /// <summary>
        /// get:    retrieve the header color of the datagrids
        /// set:    set the header color of the datagrids
        /// </summary>
        internal string Header_Color
        {
            get { return header_color; }
            set { header_color = value; }
        }// end property to Header_Color

        /// <summary>
        /// get:    retrieve the color selection index
        /// set:    set the color selection index
        /// </summary>
        internal int ColorSelectIndex
        {
            get { return color_select_index; }
            set { color_select_index = value; }
        }// end property to ColorSelectIndex

        #endregion Properties: Getters and Setters

        /// <summary>
        /// Constructor for this class
        /// </summary>
        internal Groups( bool timeOLVis,
                        int timeOLPos, 
                        bool groupIDVis, 
                        int groupIDPos, 
                        bool usernameVis,
                        int usernamePos,
                        bool battstartVis, 
                        int battstartPos,
                        bool battcycVis, 
                        int battcycPos,
                        bool cycdayVis, 
                        int cycdayPos,
                        bool replbattVis,
                        int replbattPos,
                        bool battcapVis, 
                        int battcapPos,
                        bool voltsVis, 
                        int voltsPos,
                        bool currVis, 
                        int currPos,
                        bool rtVis, 
                        int rtPos,
                        bool cycxtrVis,
                        int cycxtrPos,
                        bool heartbtVis,
                        int heartbtPos,
                        bool cccverVis,
                        int cccverPos,
                        bool adaptverVis,
                        int adaptverPos,
                        bool warntimeVis,
                        int warntimePos,
                        bool smallFont,
                        bool largeFont,
                        string heartBeat,
                        string lic,
                        Color bc,
                        string hc,
                        int csi,
                        string cp
                    )
        {
            // setup the root node for this object
            cartsNode = new tNodeClass();
            // These root names are fixed strings that identify the two top-level nodes.
            cartsNode.nodename = "Carts";

            // setup the wall unit lights node
            wallUNode = new tNodeClass();
            wallUNode.nodename = "Wall Units";

            // create a cart group relation
            CartGroups = new Dictionary<String, String>();

            // populate the fields

            this.time_OL_visible = timeOLVis;
            // Parameters exist for every column except CartName and CartStatus. Those fields keep
            // their defaults of false and 0 until their setters are called.
            this.time_OL_pos = timeOLPos;
            this.group_ID_visible = groupIDVis;
            this.group_ID_pos = groupIDPos;
            this.username_visible = usernameVis;
            this.username_pos = usernamePos;
            this.batt_start_visible = battstartVis;
            this.batt_start_pos = battstartPos;
            this.batt_cycle_visible = battcycVis;
            this.batt_cycle_pos = battcycPos;
            this.cyc_per_day_visible = cycdayVis;
            this.cyc_per_day_pos = cycdayPos;
            this.repl_batt_visible = replbattVis;
            this.repl_batt_pos = replbattPos;
            this.batt_cap_visible = battcapVis;
            this.batt_cap_pos = battcapPos;
            this.volts_visible = voltsVis;
            this.volts_pos = voltsPos;
            this.current_visible = currVis;
            this.current_pos = currPos;
            this.runtime_remaining_visible = rtVis;
            this.runtime_remaining_pos = rtPos;
            this.cyclextndr_visible = cycxtrVis;
            this.cyclextndr_pos = cycxtrPos;
            this.heartbeatInterval_visible = heartbtVis;
            this.heartbeatInterval_pos = heartbtPos;
            this.ccc_version_visible = cccverVis;
            this.ccc_version_pos = cccverPos;
            this.adapter_version_visible = adaptverVis;
            this.adapter_version_pos = adaptverPos;
            this.warnDisplayTime_visible = warntimeVis;
            this.warnDisplayTime_pos = warntimePos;
            this.small_font_selected = smallFont;
            this.large_font_selected = largeFont;
            this.heartbeat_interval = heartBeat;
            this.license = lic;
            this.back_color = bc;
            this.header_color = hc;
            this.color_select_index = csi;
            this.commPort = cp;
            // LogCarts starts as an empty list, not null, so a fresh instance reports no carts
            // logged.
            this.logCarts = new List<string>();

        }// end constructor Groups

        /// <summary>
        /// retrieves the group that the cart is mapped to
        /// </summary>
        /// <param name="cartname">unique name for the cart</param>
        /// <returns>group name or null</returns>
        internal string getCartGroup(String cartname)
        {
            try
            {
                // The indexer throws KeyNotFoundException for an unmapped cart and
                // ArgumentNullException for a null name. Both are caught, and the method returns
                // null.
                return CartGroups[cartname];
            }
            catch (Exception)
            {
                // fall out and return null
            }
            // Null here means the cart has no group. Callers must check for it before using the
            // result.
            return null;
        }

        /// <summary>
        /// removes the mapping of the cart name to a group
        /// </summary>
        /// <param name="cartname">unique name for the cart</param>
        /// <returns>true or false</returns>
        internal bool removeCartGroup(String cartname)
        {
            // Returns false when the cart had no mapping or when it was already removed.
            return CartGroups.Remove(cartname);
        }

        /// <summary>
        /// store the group to cart relationship
        /// </summary>
        /// <param name="cartname">unique name for the cart</param>
        /// <param name="groups">name of the group</param>
        internal void saveCartGroup(String cartname, String groups)
        {
            try
            {
                // Dictionary.Add throws on an existing key, so the first group stored for a cart
                // is kept. To move a cart, call removeCartGroup first.
                CartGroups.Add(cartname, groups);
            }
            catch (Exception)
            {
                // fall out and do nothing but skip adding it
            }
        }

        /// <summary>
        /// retrieve the logging state for the pack
        /// </summary>
        /// <param name="cartname">the pack name to check if it logs</param>
        /// <returns>true of false indicating the pack has logging enabled
        /// if the logging state is true</returns>
        internal bool IsMonitored(string cartname)
        {
            List<String> carts;

            // The search covers every Groups in TopForm.groups, not only this instance. A cart
            // counts as logged if any entry lists it.
            foreach (Groups grps in TopForm.groups)
            {
                carts = grps.LogCarts;
                // A null LogCarts ends the whole search. Later entries are not checked, and the
                // method returns false.
                if (null == carts)
                {
                    // nothing in list
                    break;
                }
                // List.Find returns null when nothing matches. The comparison is exact and
                // case-sensitive.
                string val = carts.Find(name => name == cartname);
                if (null != val)
                    return true;
            }// end foreach

            
            return false;
        }// end IsMonitored
    }// end class groups
}// end namespace DalraLix
