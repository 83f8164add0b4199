using System;
using System.Collections;
using System.Windows.Forms;

namespace DalraLix
{
    /// <summary>
    /// Orders tree nodes by severity (a lower image index first), then by text. The two roots keep
    /// their places: "Carts" is Nodes[0] and "Wall Units" Nodes[1].
    /// </summary>
    class TreeNodeSorter : IComparer
    {
        public int Compare(object x, object y)
        {
            TreeNode tx = (TreeNode)x;
            TreeNode ty = (TreeNode)y;

            if (tx.Parent == null && ty.Parent == null)
                return (tx.Text == "Carts" ? 0 : 1) - (ty.Text == "Carts" ? 0 : 1);

            int returnVal = tx.ImageIndex.CompareTo(ty.ImageIndex);
            if (returnVal == 0)
                returnVal = String.Compare(tx.Text, ty.Text);
            return returnVal;
        }
    }
}
