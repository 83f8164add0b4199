/*
 * Checks that check-ins through Fleet create one CartInfo per cart name and then update that same
 * object on later check-ins. It also checks that the fleet manager web page renders the carts of
 * the last refresh.
 */
using System;
using Xunit;

namespace DalraLix.Tests
{
    public class CheckinTests : FleetTest
    {
        [Fact]
        public void CartsCheckInOnBothPortsAsNewAndRepeatCarts()
        {
            // The battery start date is sent as yyyy-MM-dd text, 100 days before today.
            string start = DateTime.Today.AddDays(-100).ToString("yyyy-MM-dd");
            // The second argument is the port the check-in arrives on: 1223 here and 80 on the
            // repeat, so both ports are covered.
            Fleet.CheckIn(Fleet.Cart("ck-1", 7, "ann", 80, 50, start), 1223);
            CartInfo cart = Fleet.Checked("ck-1");
            Assert.Equal(CartStatus.On_Line, cart.currentCartStatus);
            Assert.Equal("ann", cart.username);
            // As the fifth argument goes from 50 to 100, the expected replacement span after the
            // start date halves from 1200 to 600 days.
            Assert.Equal(0.5, cart.cycsPerDay, 3);
            Assert.Equal(DateTime.Today.AddDays(-100).AddDays(1200), cart.battReplDate);

            Fleet.CheckIn(Fleet.Cart("ck-1", 6, "bob", 70, 100, start), 80);
            // Assert.Same shows that a repeat check-in updates the existing CartInfo rather than
            // replacing it.
            Assert.Same(cart, Fleet.Checked("ck-1"));
            Assert.Equal(CartStatus.Recharging, cart.currentCartStatus);
            Assert.Equal("bob", cart.username);
            Assert.Equal(DateTime.Today.AddDays(-100).AddDays(600), cart.battReplDate);
        }

        [Fact]
        public void FleetPageListsTheCartsOfTheLastRefresh()
        {
            Fleet.CheckIn(Fleet.Cart("web<1>", 5));
            // The page is expected to list the cart only after a refresh.
            Fleet.Refresh();
            string page = Fleet.Get("http://127.0.0.1:80/Checkin/FleetManagerData");
            // The name holds < and >, which the page must HTML-escape, and status 5 must show as
            // Batt_Low in a BlueViolet cell.
            Assert.Contains("web&lt;1&gt; &nbsp;</td>", page);
            Assert.Contains("bgcolor=\"BlueViolet\">Batt_Low", page);
            Assert.EndsWith("</table> </body> </html>", page);
        }
    }
}
