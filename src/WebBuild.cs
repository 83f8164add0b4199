/*
 * Builds an HTML status page as one string, with one table row for each cart in
 * CartsCopy.cartsCopy. The fixed header markup starts the page and leaves the table open. GetDoc
 * appends one row of 17 cells for each cart, in the same order as the header columns, and then
 * closes the page with the tail markup. The status cell is coloured by the cart's status, and the
 * off-line time is worked out from the cart's stored tick count.
 */
using System;
using System.Net;

namespace DalraLix
{
    class WebBuild
    {
        /// <summary>
        /// Ends just after the header row, with the table still open, so GetDoc can append rows
        /// straight after it. Any column added here needs a matching cell in GetDoc at the same
        /// position, or the columns shift.
        /// </summary>
        public string doc = @"<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd""> <html xmlns=""http://www.w3.org/1999/xhtml"" ><head><title>Untitled Page</title> </head> <body> <table style=""border-style: double; width: 100%; height: 130px; font-family: 'Courier New', Courier, monospace; font-size: medium""> <tr> <td bgcolor=""AppWorkspace"">Cart Name    &nbsp;</td> <td bgcolor=""AppWorkspace"">Cart Status    &nbsp;</td> <td bgcolor=""AppWorkspace"">Time Off Line    &nbsp;</td> <td bgcolor=""AppWorkspace"">Group     &nbsp;</td> <td bgcolor=""AppWorkspace"">User Name     &nbsp;</td> <td bgcolor=""AppWorkspace"">Battery Start Date     &nbsp;</td> <td bgcolor=""AppWorkspace"">Cart Battery Cycles     &nbsp;</td> <td bgcolor=""AppWorkspace"">Cycles per Day     &nbsp;</td> <td bgcolor=""AppWorkspace""> Repl. Battry Date     &nbsp;</td> <td bgcolor=""AppWorkspace"">Battery Voltage     &nbsp;</td> <td bgcolor=""AppWorkspace"">Load Current     &nbsp;</td> <td bgcolor=""AppWorkspace"">Run Time remaining     &nbsp;</td> <td bgcolor=""AppWorkspace"">Cycle Extender     &nbsp;</td> <td bgcolor=""AppWorkspace"">Refresh Interval     &nbsp;</td> <td bgcolor=""AppWorkspace"">Client Version     &nbsp;</td> <td bgcolor=""AppWorkspace"">Adapter Version     &nbsp;</td> <td bgcolor=""AppWorkspace"">Warning Time     &nbsp;</td> </tr>";
        /// <summary>
        /// Closes the table, body and html elements that doc leaves open. It must come after the
        /// last row.
        /// </summary>
        public string docTail = " </table> </body> </html>";

        /// <summary>
        /// Convert.ToString turns a null value into an empty string. HtmlEncode then escapes
        /// characters such as &lt; and &amp;, so cart text shows as text and cannot break the table
        /// markup.
        /// </summary>
        private static string HtmlText(object value)
        {
            return WebUtility.HtmlEncode(Convert.ToString(value));
        }

        /// <summary>
        /// Works on a local copy of doc, so the header field stays the same between calls. If there
        /// are no carts, the result is a table with only the header row.
        /// </summary>
        public string GetDoc()
        {
            string docTmp = doc;
            TimeSpan spanTime;
            // Rows appear in the order the collection enumerates its carts.
            foreach (CartInfo cart in CartsCopy.cartsCopy)
            {
                docTmp += @"<tr> ";
                docTmp += @"<td style=""font-family: Arial, Helvetica, sans-serif; font-size: small; border-style: solid "" bgcolor=""Window""> ";
                docTmp += HtmlText(cart.cartName);
                docTmp += @" &nbsp;</td> ";
                // This opening tag is left without its closing '>' on purpose. The switch below
                // adds the bgcolor attribute and the '>'.
                docTmp += @"<td  style=""font-family: Arial, Helvetica, sans-serif; font-size: small; border-style: solid """;
                // Off_Line and More_1_Hr share orange. Any status not listed here falls to Window,
                // the same background as the plain cells.
                switch (cart.currentCartStatus)
                {
                    case (CartStatus.More_1_Hr):
                    case (CartStatus.Off_Line):
                        docTmp += @"bgcolor=""Orange"">";
                        break;
                    case (CartStatus.More_4_Hrs):
                        docTmp += @"bgcolor=""Red"">";
                        break;
                    case (CartStatus.No_USB):
                        docTmp += @"bgcolor=""Brown"">";
                        break;
                    case (CartStatus.Batt_Low):
                        docTmp += @"bgcolor=""BlueViolet"">";
                        break;
                    case (CartStatus.On_Line):
                        docTmp += @"bgcolor=""Green"">";
                        break;
                    case (CartStatus.Recharging):
                        docTmp += @"bgcolor=""DeepPink"">";
                        break;
                    case (CartStatus.Repl_Batt):
                        docTmp += @"bgcolor=""Blue"">";
                        break;
                    default:
                        docTmp += @"bgcolor=""Window"">";
                        break;
                }
                // The enum value is written by its name, for example "On_Line". It is not passed
                // through HtmlText.
                docTmp += cart.currentCartStatus;
                docTmp += @" &nbsp;</td> ";
                // Only the three off-line states show an elapsed time. Every other status shows a
                // zero span, "00:00:00".
                if ((cart.currentCartStatus == CartStatus.Off_Line) ||
                    (cart.currentCartStatus == CartStatus.More_1_Hr) ||
                    (cart.currentCartStatus == CartStatus.More_4_Hrs))
                {
                    // Treats elapsedTime as a DateTime.Now tick count taken when the cart went off
                    // line. For example, a cart that dropped 90 minutes ago gives 5.4e10 ticks,
                    // which prints as "01:30:00" plus a seven-digit fraction of a second.
                    spanTime = new TimeSpan(DateTime.Now.Ticks - cart.elapsedTime);
                }
                else
                {
                    spanTime = new TimeSpan(0);
                }
                docTmp += @"<td  style=""font-family: Arial, Helvetica, sans-serif; font-size: small; border-style: solid "" bgcolor=""Window""> ";
                // The default TimeSpan format adds a day count for spans over 24 hours, for
                // example "1.02:00:00".
                docTmp += spanTime.ToString();
                docTmp += @" &nbsp;</td> ";
                // Each remaining cell has the same style and a Window background, and its value
                // goes through HtmlText. The cells follow the header order from Group to Warning
                // Time.
                docTmp += @"<td style=""font-family: Arial, Helvetica, sans-serif; font-size: small; border-style: solid "" bgcolor=""Window""> ";
                docTmp += HtmlText(cart.groupID);
                docTmp += @" &nbsp;</td> ";
                docTmp += @"<td style=""font-family: Arial, Helvetica, sans-serif; font-size: small; border-style: solid "" bgcolor=""Window""> ";
                docTmp += HtmlText(cart.username);
                docTmp += @" &nbsp;</td> ";
                docTmp += @"<td style=""font-family: Arial, Helvetica, sans-serif; font-size: small; border-style: solid "" bgcolor=""Window""> ";
                docTmp += HtmlText(cart.battStartDate);
                docTmp += @" &nbsp;</td> ";
                docTmp += @"<td style=""font-family: Arial, Helvetica, sans-serif; font-size: small; border-style: solid "" bgcolor=""Window""> ";
                docTmp += HtmlText(cart.battCycles);
                docTmp += @" &nbsp;</td> ";
                docTmp += @"<td style=""font-family: Arial, Helvetica, sans-serif; font-size: small; border-style: solid "" bgcolor=""Window""> ";
                docTmp += HtmlText(cart.cycsPerDay);
                docTmp += @" &nbsp;</td> ";
                docTmp += @"<td style=""font-family: Arial, Helvetica, sans-serif; font-size: small; border-style: solid "" bgcolor=""Window""> ";
                docTmp += HtmlText(cart.battReplDate);
                docTmp += @" &nbsp;</td> ";
                docTmp += @"<td style=""font-family: Arial, Helvetica, sans-serif; font-size: small; border-style: solid "" bgcolor=""Window""> ";
                docTmp += HtmlText(cart.volts);
                docTmp += @" &nbsp;</td> ";
                docTmp += @"<td style=""font-family: Arial, Helvetica, sans-serif; font-size: small; border-style: solid "" bgcolor=""Window""> ";
                docTmp += HtmlText(cart.current);
                docTmp += @" &nbsp;</td> ";
                docTmp += @"<td style=""font-family: Arial, Helvetica, sans-serif; font-size: small; border-style: solid "" bgcolor=""Window""> ";
                docTmp += HtmlText(cart.timeRemaining);
                docTmp += @" &nbsp;</td> ";
                docTmp += @"<td style=""font-family: Arial, Helvetica, sans-serif; font-size: small; border-style: solid "" bgcolor=""Window""> ";
                docTmp += HtmlText(cart.cycleXtrLevel);
                docTmp += @" &nbsp;</td> ";
                docTmp += @"<td style=""font-family: Arial, Helvetica, sans-serif; font-size: small; border-style: solid "" bgcolor=""Window""> ";
                docTmp += HtmlText(cart.heartBeatInterval);
                docTmp += @" &nbsp;</td> ";
                docTmp += @"<td style=""font-family: Arial, Helvetica, sans-serif; font-size: small; border-style: solid "" bgcolor=""Window""> ";
                docTmp += HtmlText(cart.cccver);
                docTmp += @" &nbsp;</td> ";
                docTmp += @"<td style=""font-family: Arial, Helvetica, sans-serif; font-size: small; border-style: solid "" bgcolor=""Window""> ";
                docTmp += HtmlText(cart.adptver);
                docTmp += @" &nbsp;</td> ";
                docTmp += @"<td style=""font-family: Arial, Helvetica, sans-serif; font-size: small; border-style: solid "" bgcolor=""Window""> ";
                docTmp += HtmlText(cart.warningDisplayTime);
                docTmp += @" &nbsp;</td> ";
                // Closes the row for this cart. Without it, the next cart's cells would join the
                // same row.
                docTmp += @"</tr>";
            }
            // Added after the loop even when there are no carts, so the returned page is always
            // closed.
            docTmp += docTail;
            return docTmp;
        }
    }

}
