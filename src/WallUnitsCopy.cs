/*
 * Keeps a snapshot of the wall units that have checked in. MakeWUsCopy empties wallUsCopy, refills
 * it with field-by-field copies of each CheckinServer.wallunits entry, and then redraws the tree.
 * wallUnitInfo is the record both lists hold.
 */
using System;
using System.Collections.Generic;

namespace DalraLix
{
    class WallUnitsCopy
    {
        internal static List<wallUnitInfo> wallUsCopy = new List<wallUnitInfo>();

        /// <summary>
        /// Rebuilds the snapshot list from the wall units that have checked in, then redraws the
        /// tree so new wall units show at this refresh.
        /// </summary>
        internal void MakeWUsCopy()
        {
            // The snapshot lock is taken before the check-in list's lock; code elsewhere that
            // takes both in the other order could deadlock with this.
            lock (wallUsCopy)
            {
                wallUsCopy.Clear();
                lock (CheckinServer.wallunits)
                {
                    foreach (wallUnitInfo wu in CheckinServer.wallunits)
                    {
                        // These are new objects, so later changes to the check-in entries do not
                        // reach the snapshot until the next call.
                        wallUnitInfo w = new wallUnitInfo();
                        w.unitName = wu.unitName;
                        w.userName = wu.userName;
                        w.groupid = wu.groupid;
                        w.userid = wu.userid;
                        w.currdisplayHight = wu.currdisplayHight;
                        w.pin = wu.pin;
                        w.userAccessCnt = wu.userAccessCnt;
                        w.userdisplayhight = wu.userdisplayhight;
                        w.flags = wu.flags;
                        wallUsCopy.Add(w);
                    }
                }
            }
            // This runs after both locks are released, so the redraw holds neither of them.
            ProgramMain.topForm.CartTreeClass.UpdateTreeView(false);
        }
    }

    [Serializable]
    public class wallUnitInfo
    {
        public string unitName = "";
        public string userName = "";
        public string groupid = "";
        public int userid;
        public int currdisplayHight;
        public string pin = "";
        public int userAccessCnt;
        public int userdisplayhight;
        public int flags;
    }
}
