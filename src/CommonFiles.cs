/*
 * Shared enumerations for sorting, database kind and error codes, cart and image states, group and
 * selection scope, and status list columns. StatusListCols numbers the columns from Key = 0, and
 * ColumnLayout takes its values from those members, so the two stay aligned when columns move.
 */
namespace DalraLix
{
    internal enum SortParameter
    {
        byDepartment,
        byBattCycles,
        byCartStatus,
        byCyclesPerDay,
        byBattReplDate
    }


    public enum WelvevikDBType
    {
        none = 0,
        Sql,
        Sqlite,
        mySql
    }

    public enum WelvevikDBErrors
    {
        none = 0,
        /// <summary>
        /// Error codes have explicit values: none is 0, DBMissing is 11 and DBBad is 22.
        /// </summary>
        DBMissing = 11,
        DBBad = 22
    }

    public enum ImageState
    {
        /// <summary>
        /// The names here match CartStatus, but the numbers differ: Repl_Batt is 0 here and 4 in
        /// CartStatus. Casting between the two enums by number gives a different name.
        /// </summary>
        Repl_Batt = 0,
        Batt_Low,
        Recharging,
        More_4_Hrs,
        More_1_Hr,
        No_USB,
        Off_Line,
        On_Line
    };

    public enum CartStatus
    {
        Startup = 0,
        More_1_Hr,
        More_4_Hrs,
        Off_Line,
        Repl_Batt,
        Batt_Low,
        Recharging,
        On_Line,
        No_USB
    }

    public enum GroupID
    {
        Group0, Group1, Group2, Group3, Group4, Group5, Group6, Group7, Group8, Group9
    }

    internal enum currSelectionType
    {
        Cart,
        Group,
        All
    }

    internal enum StatusListCols
    {
        /// <summary>
        /// Each value is a column index. For example, CartStatus is 2 and RTREMAIN is 13.
        /// </summary>
        Key = 0,
        CartName,
        CartStatus,
        TimeOL,
        GROUPID,
        USERNAME,
        BATTSTART,
        BATTCY,
        CYCDAY,
        REPLBATT,
        BATTCAP,
        BATTVOLTS,
        LOADCURRENT,
        RTREMAIN,
        CYCLEXTR,
        REFINTRVL,
        CCVER,
        ADAPTVER,
        WARNTIME
    };

    /// <summary>
    /// The list columns that ListViewItemComparer sorts by value rather than by text.
    /// </summary>
    internal enum ColumnLayout
    {
        /// <summary>
        /// Each member copies a StatusListCols value: ILSTATUS is 2, ILREPLDATE is 6 and
        /// ILTIME2REPL is 13. Reordering StatusListCols shifts these values too.
        /// </summary>
        ILSTATUS = StatusListCols.CartStatus,
        ILELAPSEDTIME = StatusListCols.TimeOL,
        ILREPLDATE = StatusListCols.BATTSTART,
        ILCYCLECOUNT = StatusListCols.BATTCY,
        ILCYCLERATE = StatusListCols.CYCDAY,
        ILNEXTREPLDATE = StatusListCols.REPLBATT,
        ILPERCENTSOC = StatusListCols.BATTCAP,
        ILTIME2REPL = StatusListCols.RTREMAIN
    }
}
