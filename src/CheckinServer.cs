/*
 * Runs an HTTP check-in endpoint where wall units and carts report their state, and keeps the
 * latest report from each in two shared static lists. The constructor registers two listener
 * prefixes and starts the listener. DoCheckin then runs on its own thread, takes requests one at a
 * time and hands each to ProcessRequest. A request whose path contains FleetManagerData gets back
 * the document built by WebBuild. Any other request gets an empty OK, and its path after /Checkin/
 * is Base64-decoded and DES-decrypted by Decrypt into an ampersand-separated record whose first
 * field picks wall unit or cart and whose second names the entry to update or add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;
using System.Net.Sockets;
using DalraLix.Properties;

namespace DalraLix
{
    class CheckinServer
    {
        /// <summary>
        /// Both lists are shared by every instance and replaced each time the constructor runs.
        /// ProcessRequest locks each list while it matches and adds entries.
        /// </summary>
        internal static List<CartInfo> carts;
        internal static List<wallUnitInfo> wallunits;
        internal static HttpListener checkinListener;
        /// <summary>
        /// True while ProcessRequest is handling a request. Every exit from ProcessRequest,
        /// including its catch, sets it back to false.
        /// </summary>
        internal static bool checkin_listener_busy = false;
        /// <summary>
        /// DoCheckin loops only while this is true, so it has to be set before the thread is
        /// started. No code in this class sets it.
        /// </summary>
        internal bool checkinServerListening;
        internal Thread checkin_listener_thread;

        internal SortParameter sortParameter = SortParameter.byCartStatus;
        /// <summary>
        /// Holds the message of the last listener exception caught in DoCheckin. It stays empty
        /// until one occurs.
        /// </summary>
        internal string lastError = "";

        internal CheckinServer()
        {
            carts = new List<CartInfo>();
            wallunits = new List<wallUnitInfo>();
            checkinListener = new HttpListener();
            // The '+' host matches any host name, so requests on the configured port are accepted
            // whatever address they were sent to. The second prefix adds the fixed port 1223 for
            // the same path.
            string radioPrefix = "http://+:" + SetupBox.ComPort + "/Checkin/";
            string ethMetPrefix = "http://+:1223/Checkin/";
            checkinListener.Prefixes.Add(radioPrefix);
            checkinListener.Prefixes.Add(ethMetPrefix);
            // With this set, a client that disconnects before its response is written does not
            // make the write throw.
            checkinListener.IgnoreWriteExceptions = true;
            // Once started, the listener queues requests from construction onward. The thread
            // below is created here but not started.
            checkinListener.Start();
            checkin_listener_thread = new Thread(DoCheckin);
            checkin_listener_thread.Name = "CheckinServer Thread";
        }

        internal void DoCheckin()
        {
            while (checkinServerListening)
            {
                try
                {
                    // GetContext blocks until a request arrives, so requests are processed one
                    // after another on this thread and a slow ProcessRequest delays the next one.
                    HttpListenerContext listenerContext = checkinListener.GetContext();
                    ProcessRequest(listenerContext);
                }
                catch (HttpListenerException hle)
                {
                    // Listener errors are recorded and the loop keeps going. Every other exception
                    // is caught inside ProcessRequest.
                    lastError = hle.Message;
                }
                catch (InvalidOperationException ioe)
                {
                    lastError = ioe.Message;
                }
            }
        }   // end public void DoCheckin()

        /// <summary>
        /// Every exception here is swallowed by the outer catch, whether it comes from a short
        /// record, a number that does not parse or a failed decryption, so a malformed check-in is
        /// dropped without a reply change. A parse error partway through a matched entry leaves the
        /// fields set before it already changed.
        /// </summary>
        private static void ProcessRequest(Object listenerContext)
        {
            checkin_listener_busy = true;
            try
            {
                HttpListenerContext context = (HttpListenerContext)listenerContext;
                HttpListenerRequest request = context.Request;

                HttpListenerResponse response = context.Response;
                Stream output = response.OutputStream;

                // Contains matches the text anywhere in the path, not only as the last segment.
                if (request.Url.AbsolutePath.Contains("FleetManagerData"))
                {
                    WebBuild FMdoc = new WebBuild();
                    string txtmsg = FMdoc.GetDoc();
                    byte[] buffer = Encoding.UTF8.GetBytes(txtmsg);
                    response.ContentLength64 = buffer.Length;
                    output.Write(buffer, 0, buffer.Length);
                    response.StatusCode = (int)HttpStatusCode.OK;
                    output.Close();
                    checkin_listener_busy = false;
                    return;
                }

                //send a response
                response.StatusCode = (int)HttpStatusCode.OK;
                // The reply is closed before the record is parsed, so the sender gets OK even if
                // the record is later rejected.
                output.Close();

                // Get the requested string.
                string tmpstr = request.RawUrl.Remove(0, "/Checkin/".Length);      //removes the http://.FMPORT#/Checkin/ characters
                // RawUrl starts with the path, so removing the length of /Checkin/ leaves only the
                // Base64 text. Any extra characters such as a query string would make the Base64
                // decode throw.
                string dstr = Decrypt(tmpstr);
                char[] charSeparators = new char[] { '&' };
                String[] query = dstr.Split(charSeparators);
                bool match = false;
                // Wall unit records need ten fields, with name, user name, group id, user id,
                // current display height, pin, access count, user display height and flags at
                // indices 1 to 9. Any other first field is treated as a cart.
                if (query[0] == "WallUnit")
                {
                    lock (wallunits)             // lock collection while iterating
                    {
                        wallunits.ForEach(wu1 =>
                        {
                            // CompareTo returns 0 only for equal names. If several entries share a
                            // name, each one is updated, and match keeps a further duplicate from
                            // being added.
                            int res = wu1.unitName.CompareTo(query[1]);
                            if (res == 0)
                            {
                                //  it has already checked in, update this info
                                match = true;
                                wu1.unitName = query[1];
                                wu1.userName = query[2];
                                wu1.groupid = query[3];
                                wu1.userid = int.Parse(query[4]);
                                wu1.currdisplayHight = int.Parse(query[5]);
                                wu1.pin = query[6];
                                wu1.userAccessCnt = int.Parse(query[7]);
                                wu1.userdisplayhight = int.Parse(query[8]);
                                wu1.flags = int.Parse(query[9]);
                            }
                        });

                        // it didnt match any of the known wall units, add it
                        if (!match)
                        {
                            wallUnitInfo wu = new wallUnitInfo();
                            wu.unitName = query[1];
                            wu.userName = query[2];
                            wu.groupid = query[3];
                            wu.userid = int.Parse(query[4]);
                            wu.currdisplayHight = int.Parse(query[5]);
                            wu.pin = query[6];
                            wu.userAccessCnt = int.Parse(query[7]);
                            wu.userdisplayhight = int.Parse(query[8]);
                            wu.flags = int.Parse(query[9]);
                            wallunits.Add(wu);
                        }
                    }
                }
                else  // it is a cart
                {
                    lock (carts)              // lock collection while iterating
                    {
                        // Cart records need fifteen fields. Index 2 is the numeric CartStatus,
                        // index 5 is the cycle count and index 12 is the battery start date, while
                        // the rest are stored as strings.
                        carts.ForEach(c1 =>
                        {
                            int res = c1.cartName.CompareTo(query[1]);
                            if (res == 0)
                            {
                                // it has already checked in, update this info
                                match = true;
                                c1.cartName = query[1];
                                c1.currentCartStatus = (CartStatus)Int16.Parse(query[2]);
                                c1.username = query[3];
                                c1.groupID = "0";
                                c1.battCapacity = query[4];
                                c1.battCycles = Int16.Parse(query[5]);
                                c1.volts = query[6];
                                c1.current = query[7];
                                c1.timeRemaining = query[8];
                                c1.cycleXtrLevel = query[9];
                                c1.cccver = query[10];
                                c1.adptver = query[11];
                                try
                                {
                                    c1.battStartDate = DateTime.Parse(query[12]);
                                }
                                catch (Exception)
                                {
                                    // If the start date field does not parse, a fixed date literal
                                    // is parsed instead, under the current culture.
                                    c1.battStartDate = DateTime.Parse("09-01-01");
                                }
                                c1.heartBeatInterval = query[13];
                                c1.warningDisplayTime = query[14].Replace("\0", "");     // remove the null
                                // Example: 300 cycles over 150 days gives 2 cycles per day, and
                                // 600 / 2 puts the replacement date 300 days after the start. If
                                // the start date is today, Days is 0, the double division gives
                                // infinity and the replacement date equals the start date.
                                if (c1.battCycles != 0)
                                {
                                    // take care of battery replacement calcs
                                    double cycsperday = ((double)c1.battCycles) /
                                                         (double)(DateTime.Today - c1.battStartDate).Days;
                                    DateTime battReplDate = c1.battStartDate.AddDays(600 / cycsperday);
                                    c1.cycsPerDay = cycsperday;
                                    c1.battReplDate = battReplDate;
                                }
                            }

                        });

                        if (!match)
                        {
                            // this is a new cart, add it
                            CartInfo c = new CartInfo();
                            c.cartName = query[1];
                            // A new CartInfo has no earlier report, so prior status takes whatever
                            // current status the new object starts with, before that is
                            // overwritten below.
                            c.priorCartStatus = c.currentCartStatus;
                            c.currentCartStatus = (CartStatus)Int32.Parse(query[2]);
                            c.username = query[3];
                            c.groupID = "0";
                            c.battCapacity = query[4];
                            c.battCycles = Int16.Parse(query[5]);
                            c.volts = query[6];
                            c.current = query[7];
                            c.timeRemaining = query[8];
                            c.cycleXtrLevel = query[9];
                            c.cccver = query[10];
                            c.adptver = query[11];
                            try
                            {
                                c.battStartDate = DateTime.Parse(query[12]);
                            }
                            catch (Exception)
                            {
                                c.battStartDate = DateTime.Parse("09-01-01");
                            }
                            c.heartBeatInterval = query[13];
                            c.warningDisplayTime = query[14].Replace("\0", "");     // remove the null
                            // Uses the same replacement-date calculation as for a known cart.
                            if (c.battCycles != 0)
                            {
                                // take care of battery replacement calcs
                                double cycsperday = ((double)c.battCycles) /
                                                     (double)(DateTime.Today - c.battStartDate).Days;
                                DateTime battReplDate = c.battStartDate.AddDays(600 / cycsperday);
                                c.cycsPerDay = cycsperday;
                                c.battReplDate = battReplDate;
                            }
                            // The cart is added only after all its fields have parsed, so a failed
                            // parse never leaves a half-filled new cart in the list.
                            carts.Add(c);
                        }
                    }      // end lock
                }
                checkin_listener_busy = false;
            }
            catch (Exception)
            {
                // Resets the flag when any step fails, because the normal reset above is then
                // skipped.
                checkin_listener_busy = false;
            }
        }

        internal static string Decrypt(string data)
        {
            string stringKey = "changeme";
            // The key text must encode to exactly 8 bytes for DES. The same bytes serve as both
            // key and IV.
            byte[] input = Encoding.UTF8.GetBytes(stringKey);

            // Declare the array and initialize it with decoded string values.
            byte[] message = Convert.FromBase64String(data);
            // The buffer matches the ciphertext length, which includes padding, so bytes past the
            // plaintext stay zero and decode as NUL characters. This is why the last cart field
            // has NULs removed.
            byte[] decrypted = new byte[message.Length];

            // Declare a new DESCryptoServiceProvider object.
            DESCryptoServiceProvider desProvider = new DESCryptoServiceProvider();

            // Declare a MemoryStream as the backing store for the decrypted data.
            MemoryStream msDecrypt = new MemoryStream(message);

            // Declare an ICryptoTransform, set it to the DesCryptoServiceProvider
            // object's Decryptor, and declare a CryptoStream using these objects.
            ICryptoTransform decryptor = desProvider.CreateDecryptor(input, input);
            CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
            // Only one Read call is made. The provider's default CBC mode and PKCS7 padding apply,
            // and a padding error surfaces as an exception that ProcessRequest catches.
            csDecrypt.Read(decrypted, 0, decrypted.Length);

            string cleartext = Encoding.UTF8.GetString(decrypted);
            // Disposing the CryptoStream also closes the MemoryStream beneath it.
            csDecrypt.Dispose();
            desProvider.Dispose();
            return cleartext;
        }


    }       //  end class CheckinServer

}   // end namespace
