/*
 * Builds a snapshot of the connected carts on each refresh and can save it to a database on a
 * background thread. MakeCartsCopy locks cartsCopy and then CheckinServer.carts, ages offline
 * carts by elapsed time, logs and beeps on status changes, and copies each cart into a new
 * CartInfo. It also fills the offline and low-battery tabs from comma-joined name lists. After the
 * list and tree views refresh, a separate copy of the snapshot goes to doDBWork, which starts
 * CopyToDB on a new thread unless the static bDBBusy flag shows an earlier save is still running.
 */
using System;
using System.Collections.Generic;
using System.Media;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;

namespace DalraLix
{
  class CartsCopy
  {
    /// <summary>
    /// Shared by all instances; each MakeCartsCopy call clears and refills it while holding its
    /// lock.
    /// </summary>
    internal static List<CartInfo> cartsCopy = new List<CartInfo>();
    /// <summary>
    /// Rows for the offline tab from the last refresh; the last element is the empty text after the
    /// trailing comma.
    /// </summary>
    internal static string[] off = null;
    internal static string[] battlow = null;
    internal TimeSpan elapsed_ticks;
    /// <summary>
    /// Carts seen in the last pass; when the license cap stops the loop it holds one more than the
    /// cap, e.g. 1501.
    /// </summary>
    internal int connected_carts_count;

    internal bool cartMatch;
    internal bool userMatch;

    public int filterLevel;
    internal int sqlcounter=1;

    internal string current="";
    internal string[] dt= new string[3];
    public string groupFilter="";
    internal System.Threading.Thread CopyThread;

    /// <summary>
    /// Set before the worker starts and cleared at the end of CopyToDB; a refresh that sees it true
    /// skips the save instead of starting a second one.
    /// </summary>
    internal static bool bDBBusy=false;

    /// <summary>
    /// The flag is set before the thread starts, so a refresh that runs before the worker gets
    /// going still sees it as busy.
    /// </summary>
    internal void doDBWork(List<CartInfo> dbcartsCopy)
    {
      bDBBusy = true;
      CopyThread = new Thread(CopyToDB);
      CopyThread.Name = "CartsCopyThread";
      CopyThread.Start(dbcartsCopy);
    }

    /// <summary>
    /// Runs on the worker thread with its own database connection; any exception is traced and the
    /// connection closed, and the flag is cleared afterward in every case so later saves are not
    /// blocked forever.
    /// </summary>
    internal void CopyToDB(Object data)
    {
      List<CartInfo> dbcartsCopy = (List<CartInfo>)data;
      WelvevikDataStor tmpDB = null;
   
      try
	{
			if (TopForm.m_bUseDB)
			{
				bool bMonitored;
				tmpDB = new WelvevikDataStor(ProgramMain.topForm.dataStore.ConnectionString, ProgramMain.topForm.dataStore.dbType);
				// A return of 0 means connected; any other value skips the save, but the list is
				// still cleared and the flag dropped below.
				int retval = tmpDB.Connect(false);
				if (retval == 0)
				{
					long Ticks;
					foreach (CartInfo c in dbcartsCopy)
					{
						// Each cart gets its own timestamp, taken just before its row is saved.
						Ticks = DateTime.Now.Ticks;
						bMonitored = false;
						//the presence of the group info is determined by the Groups vector
						if (TopForm.groups.Count != 0)
						{
							// Only the first group entry decides whether a cart is monitored.
							if (TopForm.groups[0].IsMonitored(c.cartName))
								bMonitored = true;
						}
						tmpDB.SaveCartInfo(c, bMonitored, Ticks);
					}

					tmpDB.DisConnect(false);
				}
			}
      }
      catch (Exception e)
	{
	  Trace.WriteLine("CopyToDB exception: " + e.Message);
	  if (tmpDB != null)
	    tmpDB.DisConnect(false);
	}

      // This clears only the worker's own list, because MakeCartsCopy passes a new list and not
      // cartsCopy.
      dbcartsCopy.Clear();
      bDBBusy = false;
    }


    internal void MakeCartsCopy()
    {
      int license_max;

      System.Windows.Forms.Cursor cursorState;
      string OFF = "";
      string BLOW = "";

      // Held for the whole rebuild, including the UI updates and the save hand-off, so code
      // locking cartsCopy never sees it half built.
      lock (cartsCopy)
	{
	  
	  CartInfo w = null;
	  cartsCopy.Clear();

	  connected_carts_count = 0;
	  ProgramMain.topForm.listViewClass.license_exceeded = false;
	 
	   license_max =  1500;

	  // Saved so the wait cursor can be undone once the views are refreshed.
	  cursorState = ProgramMain.topForm.Cursor;
	  ProgramMain.topForm.Cursor = Cursors.WaitCursor;

	  lock (CheckinServer.carts)
	    {
	      foreach (CartInfo c in CheckinServer.carts)
		{
		  connected_carts_count++;
		  // The count rises before the test, so the 1501st cart sets license_exceeded and ends the
		  // loop without being copied, and no later cart is copied.
		  if (connected_carts_count > license_max)
		    {
		      ProgramMain.topForm.listViewClass.license_exceeded = true;
		      break;
		    }
		  // Any offline-type status is aged again from elapsedTime; any other status clears the
		  // timer, so the next offline period starts from zero.
		  switch (c.currentCartStatus)
		    {
		    case CartStatus.More_1_Hr:
		    case CartStatus.More_4_Hrs:
		    case CartStatus.Off_Line:
		      {
			// On the first offline pass the timer starts at the current time.
			if (c.elapsedTime == 0)
			  c.elapsedTime = DateTime.Now.Ticks;

			elapsed_ticks = new TimeSpan(DateTime.Now.Ticks - c.elapsedTime);
			 
			  // E.g. 2 hours since elapsedTime gives More_1_Hr, 5 hours gives More_4_Hrs and 30
			  // minutes stays Off_Line; exactly 1.0 or 4.0 hours is not greater, so it stays at
			  // the lower level.
			  c.currentCartStatus = CartStatus.Off_Line;
			  if (elapsed_ticks.TotalHours.CompareTo(1.0) > 0)  //greater
			    {
			      c.currentCartStatus = CartStatus.More_1_Hr;
			    }
			  if (elapsed_ticks.TotalHours.CompareTo(4.0) > 0)   //greater
			    {
			      c.currentCartStatus = CartStatus.More_4_Hrs;
			    }

			  break;
			  
		      }

		    default:
		      {
					c.elapsedTime = 0;
					break;
		      }
		    }


		  // priorCartStatus is updated only after the copy below, so this check also sees any
		  // change made by the aging step.
		  if (c.currentCartStatus != c.priorCartStatus)
		    {


		      ProgramMain.topForm.FMEventLog.WriteEntry(
								"Status Change - CartID: " + c.cartName +
								"\nFrom: " + c.priorCartStatus.ToString() + "   To: " + c.currentCartStatus.ToString() +
								"\nBattey Capacity = " + c.battCapacity,
								EventLogEntryType.Information, 2);


  
		      if ((c.currentCartStatus == CartStatus.Off_Line) ||
			  (c.currentCartStatus == CartStatus.More_1_Hr) ||
			  (c.currentCartStatus == CartStatus.More_4_Hrs))
			{
			      if ((SetupBox.statusChgSound == true) && (CheckinServer.carts.Count < 30)) //dont squawk if > 30 carts as it may get annoying
				{
				  SystemSounds.Beep.Play();
				}
			}


		    }



		  w = new CartInfo();
	
		  w.cartName			= c.cartName;
		  w.currentCartStatus		= c.currentCartStatus;
		  w.priorCartStatus		= c.priorCartStatus;
		  w.username			= c.username;
		  w.elapsedTime			= c.elapsedTime;
					
		  
		  ProgramMain.topForm.getGroups();
	  
		  lock (TopForm.groups)
		    {
	      
		      // Each group writes groupID in turn, so the value from the last group in the list is
		      // the one kept.
		      foreach(Groups g in TopForm.groups)
			{
			 w.groupID = g.getCartGroup(w.cartName);
			}
		    }
		  w.battCapacity		= c.battCapacity;
		  w.battCycles			= c.battCycles;
		  w.volts			= c.volts;
		  w.current			= c.current;
		  w.timeRemaining		= c.timeRemaining;
					
		  w.cycleXtrLevel		= c.cycleXtrLevel;
					
		  w.cccver			= c.cccver;
		  w.adptver			= c.adptver;
					
		  if (c.battStartDate.Year == 0)
		    {
		      c.battStartDate.AddYears(1900);
		    }
					
		  w.battStartDate		= c.battStartDate;
		  w.heartBeatInterval		= c.heartBeatInterval;
		  w.warningDisplayTime		= c.warningDisplayTime;

		  w.cycsPerDay			= c.cycsPerDay;
		  if (c.battReplDate.Year == 0)
		    {
		      c.battReplDate.AddYears(1900);
		    }

		  w.battReplDate		=c.battReplDate;

		  // This lock is already held by this thread, and Monitor locks can be re-entered by the
		  // same thread.
		  lock (cartsCopy)
		    {
		      cartsCopy.Add(w);
		      c.priorCartStatus = c.currentCartStatus;
					
		      if ((c.currentCartStatus == CartStatus.Off_Line) || (c.currentCartStatus == CartStatus.More_1_Hr) || (c.currentCartStatus == CartStatus.More_4_Hrs))
			{
			  // Each entry is the name, five spaces, the group and a comma, and the Split below
			  // depends on that comma.
			  OFF = OFF + c.cartName + "     " +w.groupID+",";
			}
					
		      if (c.currentCartStatus == CartStatus.Batt_Low)
			{
			  BLOW = BLOW + c.cartName + "     " + w.groupID+",";
			}
		    }
		}

	      // Each entry ends with a comma, so Split leaves one empty trailing element; the counts
	      // and the rows leave it out. E.g. "A     1,B     2," splits into 3 parts, shown as 2.
	      char[] spl = new char[] { ',' };
	      battlow = BLOW.Split(spl);
	      off = OFF.Split(spl);
	  
	      int offLength = off.Length - 1;
	      int battlowLength = battlow.Length - 1;

	      ProgramMain.topForm.OFFVIEW.Items.Clear();
	      ProgramMain.topForm.BLVIEW.Items.Clear();

	      ProgramMain.topForm.tabPage1.Text = "OFFLINE ( " + offLength.ToString() + " )";
	      ProgramMain.topForm.tabPage2.Text = "BAT LOW ( " + battlowLength.ToString() + " )";
				
	      for (int i = 0; i < battlowLength; i++)
		{
		  ProgramMain.topForm.BLVIEW.Items.Add(battlow[i]);
		}

	      for (int o = 0; o < offLength; o++)
		{
		  ProgramMain.topForm.OFFVIEW.Items.Add(off[o]);
		}

	      // After the snapshot every live cart is marked Off_Line, so on the next pass a cart
	      // whose status was not set again in the meantime is treated as offline and starts aging.
	      CheckinServer.carts.ForEach(obj => obj.currentCartStatus = CartStatus.Off_Line);
	    }//lock carts

	  ProgramMain.topForm.listViewClass.UpdateListView(false);

	  ProgramMain.topForm.CartTreeClass.UpdateTreeView(true);
      
	  TopForm.reset_requested = false;
	  ProgramMain.topForm.Cursor = cursorState;

	  // The database save happens only for feature code A1 when the data store is connected.
	  if ((ProgramMain.topForm.setupBox.feature_code.Equals("A1")) && (ProgramMain.topForm.dataStore != null) &&
	      (ProgramMain.topForm.dataStore.bConnected == true))
	    {
	      // A separate list, so the worker can go through it and clear it while later refreshes
	      // rebuild cartsCopy.
	      List <CartInfo> dbcartsCopy = new List<CartInfo>(cartsCopy);
	      if (bDBBusy == false)
		{
		  doDBWork(dbcartsCopy);
		}
	      else
		{
		  Trace.WriteLine("Skipping db update, still busy");
		}
	    }
	}//lock cartsCopy

      
      ProgramMain.topForm.toolStripCartNumber.Text = connected_carts_count.ToString();

    }//function
  }
  

 
  /// <summary>
  /// Per-cart record used both for live carts and for snapshot copies; priorCartStatus keeps the
  /// last recorded status so that changes can be logged.
  /// </summary>
  [Serializable]
  public class CartInfo
  {
    public string cartName;
    public CartStatus currentCartStatus;
    internal CartStatus priorCartStatus;
    public long elapsedTime;
			
    public string cycleXtrLevel;
    public string battCapacity;
    public int battCycles;
    public string volts;
    public string current;
    public string rechging;
    public string cccver;
    public string adptver;
    public string username;
    public string timeRemaining;
    internal double cycsPerDay;
    public string groupID ="";

    public DateTime battStartDate;
    internal DateTime battReplDate;
			
    internal string heartBeatInterval;
    internal string warningDisplayTime;
    internal string comPort;

    /// <summary>
    /// Current and prior status both start at Startup, so the first move away from Startup is
    /// logged as a status change.
    /// </summary>
    public CartInfo()
      {
	cartName = "";
	currentCartStatus = CartStatus.Startup;
	priorCartStatus = CartStatus.Startup;
	groupID = "";
	elapsedTime = 0;
	cycleXtrLevel = "";
	battCapacity = "";
	battCycles = 0;
	volts = "";
	current = "";
	rechging = "";
	cccver = "";
	adptver = "";
	username = "";
	timeRemaining = "";
	cycsPerDay = 0.0;
	battStartDate = DateTime.Parse("1-1-2012");
	heartBeatInterval = "";
	warningDisplayTime = "";
	comPort = "";
      }
  }
}
