/*
 * Drives the Cart Configuration dialog against a CartStub process run under mono, which prints a
 * line for each configuration it receives; the tests count and inspect those lines. StartCarts
 * launches the process and waits for it to listen, and Fleet4 sets up groups and check-ins. Select
 * then picks a cart or group and opens the dialog through the menu, after which each test clicks
 * send buttons. The heard list is filled on the output-reading thread and read on the test thread,
 * so both sides lock it. Dispose kills the process before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DalraLix.Tests
{
    /// <summary>Cart Configuration against the cart stand-in, which listens as the carts on [::1].</summary>
    public class ConfigTests : FleetTest
    {
        Process cartStub;
        /// <summary>
        /// Holds every stdout line of the process, appended from the asynchronous output callback.
        /// </summary>
        readonly List<string> heard = new List<string>();

        void StartCarts(string ports, string units = "")
        {
            // Climbs five directories up from the test assembly's folder to reach the built
            // CartStub.exe.
            string exe = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(typeof(ConfigTests).Assembly.CodeBase).LocalPath), "../../../../../stubs/CartStub/bin/Debug/net48/CartStub.exe"));
            // The process listens on the given comma-separated ports, and the extra argument
            // string is appended unchanged; stdout is redirected so it can be captured.
            cartStub = Process.Start(new ProcessStartInfo("mono", exe + " --listen " + ports + " --fm 127.0.0.1:9 " + units)
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true });
            cartStub.OutputDataReceived += (s, e) => { if (e.Data != null) lock (heard) heard.Add(e.Data); };
            cartStub.BeginOutputReadLine();
            // Waits at most 200 × 50 ms = 10 seconds, stopping early once a configuration line has
            // arrived or the process reports listening on the last port in the list.
            for (int i = 0; i < 200 && Configurations().Count == 0 && !Heard("listening on [::1]:" + ports.Split(',').Last()); i++)
                Thread.Sleep(50);
        }

        /// <summary>
        /// Both readers work under the lock because the output thread may be adding a line at the
        /// same moment.
        /// </summary>
        bool Heard(string line) { lock (heard) return heard.Contains(line); }
        List<string> Configurations() { lock (heard) return heard.Where(l => l.StartsWith("CCConfiguration for ")).ToList(); }

        public override void Dispose()
        {
            // The check skips Kill when the process was never started or has already exited.
            if (cartStub != null && !cartStub.HasExited)
                cartStub.Kill();
            base.Dispose();
        }

        /// <summary>Three carts of group G ([0::1] low, [::0:1] gone offline) and one of no group, after two refreshes.</summary>
        void Fleet4()
        {
            // Each name is removed and then saved under group G on the UI thread, so it ends up in
            // G.
            foreach (string c in new[] { "[::1]", "[0::1]", "[::0:1]" })
                Fleet.On(() => { TopForm.groups[0].removeCartGroup(c); TopForm.groups[0].saveCartGroup(c, "G"); });
            // [::0:1] checks in only before the first refresh, which is what leaves it offline by
            // the second.
            Fleet.CheckIn(Fleet.Cart("[::0:1]", 7));
            Fleet.Refresh();
            Fleet.CheckIn(Fleet.Cart("[::1]", 7));
            Fleet.CheckIn(Fleet.Cart("[0::1]", 5));
            // [0:0::1] gets no group entry, making it the cart outside G.
            Fleet.CheckIn(Fleet.Cart("[0:0::1]", 7));
            Fleet.Refresh();
        }

        void Select(string cart, string group, currSelectionType type)
        {
            Fleet.On(() =>
            {
                // The selection fields and currSelType decide which cart or group the dialog acts
                // on, and menu item 1 opens Cart Configuration.
                form.listViewClass.selected_cartName = cart;
                form.listViewClass.selected_groupID = group;
                form.currSelType = type;
                form.menuStrip1.Items[1].PerformClick();
            });
        }

        [Fact]
        public void ConfigurationGoesToOneToTheGroupAndToAllOnlineCarts()
        {
            // The process listens on both 80 and 1223.
            StartCarts("80,1223");
            Fleet4();
            Select("[::1]", "G", currSelectionType.Cart);
            // Send One yields one line whose body carries the chosen pin value between ampersands
            // and ends with the port 80.
            Fleet.On(() => { form.cartConfig.pin1ComboBox.SelectedItem = "D5"; form.cartConfig.sendOneButton.PerformClick(); });
            Assert.Single(Configurations());
            Assert.Contains("&D5&", Configurations()[0]);
            Assert.EndsWith("&80,", Configurations()[0]);

            Select("[::1]", "G", currSelectionType.Group);
            Fleet.On(() => form.cartConfig.sendToGroupButton.PerformClick());
            // The group send adds two lines to the earlier one, for three.
            Assert.Equal(3, Configurations().Count);

            Select("[::1]", "G", currSelectionType.All);
            // Send All first asks for confirmation in an All Carts Caution box; answering Yes adds
            // three more lines, for six.
            Fleet.WithDialogs(() => form.cartConfig.sendAllButton.PerformClick(),
                () => Fleet.Answer<Form>(f => { Assert.Equal("All Carts Caution", f.Text); f.DialogResult = DialogResult.Yes; }));
            Assert.Equal(6, Configurations().Count);
            // Every line, whatever cart it targeted, was received by [::1] on port 80.
            Assert.All(Configurations(), l => Assert.StartsWith("CCConfiguration for [::1] on port 80: ", l));
            Fleet.On(() => form.cartConfig.configCloseButton.PerformClick());
        }

        [Fact]
        public void ViewCartParametersFillsTheDialogFromTheCart()
        {
            // The extra argument defines a cart with fixed parameter values that the process
            // answers with.
            StartCarts("80,1223", "cart=[::1],7,alice,95,300,12.6,1.0,5:00,0,1.0,1.0,2024-03-05");
            Fleet4();
            Select("[::1]", "G", currSelectionType.Cart);
            Fleet.On(() =>
            {
                form.cartConfig.loadParaButton.PerformClick();
                // Load Parameters fills the dialog from the cart's reply, the battery start date
                // included.
                Assert.Equal(new DateTime(2024, 3, 5), form.cartConfig.battStartDateTimePicker.Value.Date);
                form.cartConfig.pin2ComboBox.SelectedItem = "K";
                form.cartConfig.rechgMsgDispTimeComboBox.SelectedItem = "10 seconds";
                form.cartConfig.hibernateComboBox.SelectedItem = "True";
                form.cartConfig.sendOneButton.PerformClick();
            });
            Select("[::1]", "G", currSelectionType.Cart);
            // The reopened dialog starts with pin 2 empty, so the values checked below can only
            // come from loading again.
            Assert.Equal("", Fleet.On(() => form.cartConfig.pin2ComboBox.Text));
            Fleet.On(() => form.cartConfig.loadParaButton.PerformClick());
            Fleet.On(() =>
            {
                Assert.Equal("K", form.cartConfig.pin2ComboBox.Text);
                Assert.Equal("10 seconds", form.cartConfig.rechgMsgDispTimeComboBox.Text);
                Assert.Equal("True", form.cartConfig.hibernateComboBox.Text);
                // comPortTextBox is not reachable from outside the dialog, so it is read through
                // Fleet.Field.
                Assert.Equal("80", Fleet.Field<TextBox>(form.cartConfig, "comPortTextBox").Text);
                form.cartConfig.configCloseButton.PerformClick();
            });
        }

        [Fact]
        public void FailedRequestIsRetriedOn1223ToTheSameCart()
        {
            // Only 1223 is open this time, so nothing is listening on port 80.
            StartCarts("1223");
            Fleet4();
            // The selected cart name uses the reserved .invalid domain, so it cannot resolve to a
            // host.
            Select("elsewhere.invalid", "G", currSelectionType.Group);
            Fleet.On(() => form.cartConfig.sendToGroupButton.PerformClick());
            // Both lines arrive on port 1223 and their bodies end with 1223, so the retried
            // request carries the port it finally went out on.
            Assert.Equal(2, Configurations().Count);
            Assert.All(Configurations(), l => Assert.StartsWith("CCConfiguration for [::1] on port 1223: ", l));
            Assert.All(Configurations(), l => Assert.EndsWith("&1223,", l));
            Fleet.On(() => form.cartConfig.configCloseButton.PerformClick());
        }
    }
}
