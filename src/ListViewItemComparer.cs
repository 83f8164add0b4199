/*
 * Sorts ListView rows for column-header sorting by comparing the CartInfo object stored in each
 * item's Tag. The column index picks which cart field to compare, ties fall back to the cart name,
 * and the direction flag set at construction decides the order. ListViewColumnStatus is a separate
 * serializable record of one column's index, width and display position.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace DalraLix
{
    class ListViewItemComparer : IComparer
    {
        /// <summary>
        /// Column index, matched against ColumnLayout values in Compare; any other value falls
        /// through to a plain text compare of that subitem.
        /// </summary>
        int col;
        /// <summary>
        /// When true, x is compared against y; when false, every comparison swaps its operands so
        /// the whole order reverses.
        /// </summary>
        bool bAscend;

        /// <summary>
        /// Sorts on column index 0, ascending.
        /// </summary>
        public ListViewItemComparer()
        {
            col = 0;
            bAscend = true;
        }
        public ListViewItemComparer(int column, bool bDir)
        {
            col = column;
            bAscend = bDir;
        }
        /// <summary>
        /// Both arguments must be ListViewItems, or the casts throw InvalidCastException. A Tag
        /// that is not a CartInfo also throws. A null Tag casts to null and only fails later, in a
        /// case that reads a cart field.
        /// </summary>
        public int Compare(object x, object y)
        {
            int returnVal = 0;

            CartInfo xCart = (CartInfo)((ListViewItem)x).Tag;
            CartInfo yCart = (CartInfo)((ListViewItem)y).Tag;

            switch (col)
            {
                case (int)ColumnLayout.ILSTATUS: // Compare by cart status, then cartName
                    if (bAscend)
                    {
                        // Descending order swaps x and y in the tie-break too, not just the
                        // primary key. Two carts with equal status named "A" and "B" sort A-then-B
                        // ascending and B-then-A descending.
                        returnVal = xCart.currentCartStatus.CompareTo(yCart.currentCartStatus);
                        if (returnVal == 0)
                            returnVal = xCart.cartName.CompareTo(yCart.cartName);
                    }
                    else
                    {
                        returnVal = yCart.currentCartStatus.CompareTo(xCart.currentCartStatus);
                        if (returnVal == 0)
                            returnVal = yCart.cartName.CompareTo(xCart.cartName);
                    }
                    break;
                case (int)ColumnLayout.ILELAPSEDTIME:
                    if (bAscend)
                    {
                        returnVal = xCart.elapsedTime.CompareTo(yCart.elapsedTime);
                        if (returnVal == 0)
                            returnVal = xCart.cartName.CompareTo(yCart.cartName);
                    }
                    else
                    {
                        returnVal = yCart.elapsedTime.CompareTo(xCart.elapsedTime);
                        if (returnVal == 0)
                            returnVal = yCart.cartName.CompareTo(xCart.cartName);
                    }
                    break;
                case (int)ColumnLayout.ILREPLDATE:
                    if (bAscend)
                    {
                        returnVal = xCart.battStartDate.CompareTo(yCart.battStartDate);
                        if (returnVal == 0)
                            returnVal = xCart.cartName.CompareTo(yCart.cartName);
                    }
                    else
                    {
                        returnVal = yCart.battStartDate.CompareTo(xCart.battStartDate);
                        if (returnVal == 0)
                            returnVal = yCart.cartName.CompareTo(xCart.cartName);
                    }
                    break;
                case (int)ColumnLayout.ILCYCLECOUNT:
                    if (bAscend)
                    {
                        returnVal = xCart.battCycles.CompareTo(yCart.battCycles);
                        if (returnVal == 0)
                            returnVal = xCart.cartName.CompareTo(yCart.cartName);
                    }
                    else
                    {
                        returnVal = yCart.battCycles.CompareTo(xCart.battCycles);
                        if (returnVal == 0)
                            returnVal = yCart.cartName.CompareTo(xCart.cartName);
                    }
                    break;
                case (int)ColumnLayout.ILCYCLERATE:
                    if (bAscend)
                    {
                        returnVal = xCart.cycsPerDay.CompareTo(yCart.cycsPerDay);
                        if (returnVal == 0)
                            returnVal = xCart.cartName.CompareTo(yCart.cartName);
                    }
                    else
                    {
                        returnVal = yCart.cycsPerDay.CompareTo(xCart.cycsPerDay);
                        if (returnVal == 0)
                            returnVal = yCart.cartName.CompareTo(xCart.cartName);
                    }
                    break;
                case (int)ColumnLayout.ILNEXTREPLDATE:
                    if (bAscend)
                    {
                        returnVal = xCart.battReplDate.CompareTo(yCart.battReplDate);
                        if (returnVal == 0)
                            returnVal = xCart.cartName.CompareTo(yCart.cartName);
                    }
                    else
                    {
                        returnVal = yCart.battReplDate.CompareTo(xCart.battReplDate);
                        if (returnVal == 0)
                            returnVal = yCart.cartName.CompareTo(xCart.cartName);
                    }
                    break;
                case (int)ColumnLayout.ILTIME2REPL:
                    if (bAscend)
                    {
                        returnVal = xCart.timeRemaining.CompareTo(yCart.timeRemaining);
                        if (returnVal == 0)
                            returnVal = xCart.cartName.CompareTo(yCart.cartName);
                    }
                    else
                    {
                        returnVal = yCart.timeRemaining.CompareTo(xCart.timeRemaining);
                        if (returnVal == 0)
                            returnVal = yCart.cartName.CompareTo(xCart.cartName);
                    }
                    break;
                // battCapacity is turned into a number so that, for example, 9 sorts before 85,
                // which a text compare would not do.
                case (int)ColumnLayout.ILPERCENTSOC:
                    int xBatt;
                    try
                    {
                        // Any exception from the conversion, such as non-numeric text or a value
                        // outside the Int16 range, counts the cart as 0. Such carts therefore sort
                        // together with carts at 0.
                        xBatt = Convert.ToInt16(xCart.battCapacity);
                    }
                    catch (Exception)
                    {
                        xBatt = 0;
                    }
                    int yBatt;
                    try
                    {
                        yBatt = Convert.ToInt16(yCart.battCapacity);
                    }
                    catch (Exception)
                    {
                        yBatt = 0;
                    }
                    if (bAscend)
                    {
                        // Both values fit in Int16, so the difference cannot overflow an int, and
                        // only its sign matters. For 85 and 40 the result is 45, so the 40 cart
                        // sorts first in ascending order.
                        returnVal = xBatt - yBatt;
                        if (returnVal == 0)
                            returnVal = xCart.cartName.CompareTo(yCart.cartName);
                    }
                    else
                    {
                        returnVal = yBatt - xBatt;
                        if (returnVal == 0)
                            returnVal = yCart.cartName.CompareTo(xCart.cartName);
                    }
                    break;
                default:
                    // For all others just string compare
                    if (bAscend)
                    {
                        // Uses the displayed subitem text with String.Compare's culture-sensitive
                        // rules and no cart-name tie-break. An item with fewer subitems than col +
                        // 1 throws here.
                        returnVal = String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
                    }
                    else
                    {
                        returnVal = String.Compare(((ListViewItem)y).SubItems[col].Text, ((ListViewItem)x).SubItems[col].Text);
                    }
                    break;
            }
            return returnVal;
        }
    }

    /// <summary>
    /// Marked serializable so column layouts can be written and read back with .NET runtime
    /// serialization, which stores all three fields.
    /// </summary>
    [Serializable()]
    class ListViewColumnStatus
    {
        /// <summary>
        /// Index of the column in the ListView's column collection. This can differ from where the
        /// column is shown, which is held in ColumnDisplayIndex.
        /// </summary>
        internal int ColumnIndex;
        internal int ColumnWidth;
        internal int ColumnDisplayIndex;

        /// <summary>
        /// -1 in every field marks a status that has not been filled from a real column.
        /// </summary>
        internal ListViewColumnStatus()
        {
            ColumnIndex = -1;
            ColumnWidth = -1;
            ColumnDisplayIndex = -1;
        }
        /// <summary>
        /// Arguments go in the order index, width, display position. Swapping them would restore
        /// columns at the wrong width or position.
        /// </summary>
        internal ListViewColumnStatus(int Index, int Width, int DisplayIdx)
        {
            ColumnIndex = Index;
            ColumnWidth = Width;
            ColumnDisplayIndex = DisplayIdx;
        }
    }

}
