/*
 * Checks that closing the main window writes the data file, drops the database connection and
 * stops the check-in listener, and that after a restart a saved cart is listed as Off_Line and a
 * zero column width stays.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Xunit;

namespace DalraLix.Tests
{
    public class LifecycleTests : FleetTest
    {
        [Fact]
        public void ClosingSavesAndStopsAndTheNextStartListsKnownCartsOffline()
        {
            Fleet.CheckIn(Fleet.Cart("lc-1", 7));
            Fleet.Refresh();
            Fleet.WaitForSave();
            Fleet.On(() => form.listViewClass.listView.Columns["CYCLEXTR"].Width = 0);
            // With the file gone, only the close itself can write it again.
            File.Delete(TopForm.data_file);

            Fleet.On(() => form.Close());
            Assert.True(File.Exists(TopForm.data_file));
            Assert.False(form.dataStore.bConnected);
            // The listener is stopped, so the request throws WebException and lc-2 is never
            // recorded.
            Assert.Throws<WebException>(() => Fleet.CheckIn(Fleet.Cart("lc-2", 7)));

            Fleet.Restart();
            TopForm next = Fleet.Form;
            Fleet.Refresh();
            Assert.Equal("Off_Line", Fleet.Row("lc-1").SubItems[2].Text);
            Assert.Null(Fleet.Row("lc-2"));
            Assert.False(TopForm.groups[0].CycleXtnder_Visible);
            Assert.Equal(0, Fleet.On(() => next.listViewClass.listView.Columns["CYCLEXTR"].Width));
            Fleet.On(() =>
            {
                TopForm.groups[0].CycleXtnder_Visible = true;
                next.listViewClass.restoreColumnLayout(true);
            });
        }
    }
}
