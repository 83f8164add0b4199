/*
 * Checks what the first start leaves, where the database prompt got Yes and SQLite: the five menu
 * names in order, the Carts and Wall Units tree roots, the 20 list columns, the tab titles, a
 * connected and ready database, and the two files written to the working folder.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DalraLix.Tests
{
    public class StartTests : FleetTest
    {
        [Fact]
        public void FirstStartShowsTheMainWindowAndSetsUpTheDatabase()
        {
            Fleet.Refresh();
            Fleet.On(() =>
            {
                Assert.Equal(new[] { "View Mode", "Cart Configuration", "Fleet Manager Setup", "History", "Help" },
                    form.menuStrip1.Items.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.Equal("Carts", form.CartTreeClass.treeView.Nodes[0].Text);
                Assert.Equal("Wall Units", form.CartTreeClass.treeView.Nodes[1].Text);
                Assert.Equal("         Cart Name        ", form.listViewClass.listView.Columns[1].Text);
                Assert.Equal(20, form.listViewClass.listView.Columns.Count);
                Assert.StartsWith("OFFLINE ( ", form.tabPage1.Text);
                Assert.StartsWith("BAT LOW ( ", form.tabPage2.Text);
                Assert.True(form.dataStore.bConnected);
                Assert.True(form.dataStore.IsDbReady());
            });
            // Both files are looked for in Fleet.Dir, the folder the start made the current
            // directory.
            Assert.True(File.Exists(Path.Combine(Fleet.Dir, "WelvevikDB.inf")));
            Assert.True(File.Exists(Path.Combine(Fleet.Dir, "FManalytics.db")));
        }
    }
}
