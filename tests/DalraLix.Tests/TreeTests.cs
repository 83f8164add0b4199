/*
 * Checks the cart tree: carts placed under their group path, the list filtered by a selected
 * group, a cart dragged onto a group, an empty group selected, and a wall unit under its group
 * that opens its configuration dialog. The tree's private handlers are called by reflection with
 * built event arguments, on the UI thread, in place of mouse input.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DalraLix.Tests
{
    public class TreeTests : FleetTest
    {
        /// <summary>
        /// Walks the tree from its roots by backslash-separated node texts and returns null at the
        /// first part with no match; an empty part only matches a node whose text is empty.
        /// </summary>
        static TreeNode Node(string path)
        {
            return Fleet.On(() =>
            {
                TreeNodeCollection nodes = Fleet.Form.CartTreeClass.treeView.Nodes;
                TreeNode found = null;
                foreach (string part in path.Split('\\'))
                {
                    found = nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == part);
                    if (found == null)
                        return null;
                    nodes = found.Nodes;
                }
                return found;
            });
        }

        /// <summary>
        /// Sets the selection, then calls the AfterSelect handler directly with ByMouse as the
        /// action; callers run it on the UI thread.
        /// </summary>
        static void Select(TreeNode node)
        {
            Fleet.Form.CartTreeClass.treeView.SelectedNode = node;
            TreeHandler("StatusTreeView_AfterSelect", new TreeViewEventArgs(node, TreeViewAction.ByMouse));
        }

        static void TreeHandler(string name, EventArgs e)
        {
            StatusTreeView tree = Fleet.Form.CartTreeClass;
            typeof(StatusTreeView).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { tree.treeView, e });
        }

        [Fact]
        public void CartsArePlacedByGroupPathAndDraggedOntoAGroup()
        {
            // Group paths use forward slashes and become nested nodes, so North/Floor2 puts tr-1
            // under Carts, North, Floor2, while tr-2 has no group and sits under the root.
            Fleet.On(() => TopForm.groups[0].saveCartGroup("tr-1", "North/Floor2"));
            Fleet.CheckIn(Fleet.Cart("tr-1", 5));
            Fleet.CheckIn(Fleet.Cart("tr-2", 7));
            Fleet.Refresh();
            Assert.NotNull(Node("Carts\\North\\Floor2\\tr-1"));
            Assert.Equal(1, Node("Carts\\North").ImageIndex);
            Assert.NotNull(Node("Carts\\tr-2"));

            // Selecting the group filters the list to its carts.
            Fleet.On(() => Select(Node("Carts\\North\\Floor2")));
            Assert.Equal("North/Floor2", form.cartsCopyClass.groupFilter);
            Assert.Null(Fleet.Row("tr-2"));
            Assert.NotNull(Fleet.Row("tr-1"));
            Fleet.On(() => Select(Node("Carts")));

            // Dropping tr-2 on North assigns it there.
            Drop("tr-2", Node("Carts\\North"));
            Assert.Equal("North", TopForm.groups[0].getCartGroup("tr-2"));
            Fleet.Refresh();
            Assert.NotNull(Node("Carts\\North\\tr-2"));
            Assert.Null(Node("Carts\\tr-2"));

            // A drop on a wall-unit node is refused; a drop on the root puts the cart back there, once.
            Drop("tr-2", Node("Wall Units"));
            Assert.Equal("North", TopForm.groups[0].getCartGroup("tr-2"));
            Drop("tr-2", Node("Carts"));
            Fleet.Refresh();
            Assert.NotNull(Node("Carts\\tr-2"));
            // "Carts\\" splits into Carts and an empty name, so this finds a child of Carts with
            // empty text; there must be none after the drop on the root.
            Assert.Null(Node("Carts\\"));
        }

        static void Drop(string cartName, TreeNode target)
        {
            Fleet.On(() =>
            {
                TreeView tv = Fleet.Form.CartTreeClass.treeView;
                // The drop point is the target's top-left corner plus 2 pixels, turned to screen
                // coordinates as DragEventArgs carries them; the dragged data is the cart object
                // itself.
                Point at = tv.PointToScreen(new Point(target.Bounds.X + 2, target.Bounds.Y + 2));
                CartInfo cart = CartsCopy.cartsCopy.First(c => c.cartName == cartName);
                TreeHandler("tvDragDrop", new DragEventArgs(new DataObject(cart), 0, at.X, at.Y, DragDropEffects.Move, DragDropEffects.Move));
            });
        }

        [Fact]
        public void SelectingAGroupWithNoCartsSelectsTheGroup()
        {
            Fleet.Refresh();
            // The node gets the name and text Empty, image index 7 and no carts; it is removed and
            // the tree saved at the end, so it does not remain for later tests.
            TreeNode empty = Fleet.On(() => Node("Carts").Nodes.Add("Empty", "Empty", 7));
            Fleet.On(() => Select(empty));
            Assert.Equal(currSelectionType.Group, form.currSelType);
            Assert.Equal("Empty", form.listViewClass.selected_groupID);
            Assert.Equal("Empty", form.cartsCopyClass.groupFilter);
            Fleet.On(() => { Select(Node("Carts")); empty.Remove(); form.CartTreeClass.saveTree(); });
        }

        [Fact]
        public void WallUnitIsPlacedUnderItsGroupAndOpensItsDialog()
        {
            // Wall unit check-ins are &-separated like carts; the dialog shows user bob, group
            // Floor2, current position 100 and screen height 110 from it.
            Fleet.CheckIn("WallUnit&wu-1&bob&Floor2&4&100&1234&3&110&0");
            Fleet.Refresh();
            TreeNode unit = Node("Wall Units\\Floor2\\wu-1");
            Assert.NotNull(unit);

            Fleet.WithDialogs(() => Select(unit),
                () => Fleet.Answer<WallUnitConfigForm>(f =>
                {
                    Assert.Equal("bob", Fleet.Field<TextBox>(f, "UserNameBox").Text);
                    Assert.Equal("Floor2", Fleet.Field<TextBox>(f, "groupIDBox").Text);
                    Assert.Equal("110", Fleet.Field<TextBox>(f, "screenHeightBox").Text);
                    Assert.Equal("100", Fleet.Field<TextBox>(f, "CurrPosBox").Text);
                    // With screen height cleared, GetInfo yields 0 for the display height rather
                    // than failing.
                    Fleet.Field<TextBox>(f, "screenHeightBox").Text = "";
                    Assert.Equal(0, f.GetInfo().userdisplayhight);
                    Fleet.Field<Button>(f, "OKbutton").PerformClick();
                    Assert.Equal(DialogResult.OK, f.DialogResult);
                }));
        }
    }
}
