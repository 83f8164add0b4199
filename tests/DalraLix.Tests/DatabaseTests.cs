using System;
using System.IO;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Xunit;

namespace DalraLix.Tests
{
    public class DatabaseTests : FleetTest
    {
        internal const string MariaDb = "127.0.0.1";

        internal static void DropMariaDbDatabase(string name = "WelvevikDatabase")
        {
            // The connection names no database, so the target database can be dropped.
            using (var conn = new MySqlConnection("Server=" + MariaDb + ";uid=fleet;pwd=fleet"))
            {
                conn.Open();
                // IF EXISTS makes this do nothing when the database is absent; the name is
                // concatenated into the SQL, so it must be a plain identifier.
                new MySqlCommand("DROP DATABASE IF EXISTS " + name, conn).ExecuteNonQuery();
            }
        }

        public override void Dispose()
        {
            form.setdbstat(true);
            base.Dispose();
        }

        [Theory]
        [InlineData(WelvevikDBType.Sqlite)]
        [InlineData(WelvevikDBType.mySql)]
        public void VerifyDbCreatesTheDatabaseAndSaveCartInfoKeepsHistory(WelvevikDBType type)
        {
            // MariaDB gets a database of another name than the program's, which VerifyDB creates.
            var store = new WelvevikDataStor(type) { dataBaseName = type == WelvevikDBType.Sqlite ? "WelvevikDatabase" : "FleetVerify" };
            // Each SQLite run gets a new file named by a GUID, so the database never exists
            // beforehand.
            if (type == WelvevikDBType.Sqlite)
                store.dataSource = Path.Combine(Fleet.Dir, "verify-" + Guid.NewGuid().ToString("N") + ".db");
            else
            {
                DropMariaDbDatabase("FleetVerify");
                store.dataSource = MariaDb;
                store.username = "fleet";
                store.passwd = "fleet";
            }
            // buildConnStr has to run after the source and login fields are set, because the
            // connection string is built from them.
            store.buildConnStr();
            bool verified = false;
            // For MariaDB, VerifyDB shows a WelvevikDataStore box before creating the database,
            // answered Yes; the SQLite path is called without a dialog answerer.
            if (type == WelvevikDBType.mySql)
                Fleet.WithDialogs(() => verified = store.VerifyDB(),
                    () => Fleet.Answer<Form>(f => { Assert.Equal("WelvevikDataStore", f.Text); f.DialogResult = DialogResult.Yes; }));
            else
                verified = store.VerifyDB();
            // lastError becomes the assertion message if verification fails.
            Assert.True(verified, store.lastError);
            Assert.True(store.IsDbReady());
            // A new database is seeded with eight CartStatus rows.
            Assert.Equal(8, store.getDBInt("SELECT COUNT(*) FROM CartStatus"));

            Func<string, int> count = sql => store.getDBInt(sql);
            var cart = new CartInfo { cartName = "db-1", username = "ann", currentCartStatus = CartStatus.On_Line, battCapacity = "80",
                volts = "12.5", current = "1.2", battCycles = 10, battStartDate = new DateTime(2024, 1, 1) };
            // The first save writes, and saving the same unchanged cart again returns false and
            // adds no row.
            Assert.True(store.SaveCartInfo(cart, false, 0));
            Assert.False(store.SaveCartInfo(cart, false, 0));
            Assert.Equal(1, count("SELECT COUNT(*) FROM CartsInfo"));
            Assert.Equal(1, count("SELECT COUNT(*) FROM BatteryStats"));

            cart.currentCartStatus = CartStatus.Recharging;
            cart.battCapacity = "30";
            Assert.True(store.SaveCartInfo(cart, false, 0));
            // Switching to Recharging opens a RechargeEvents row with start capacity 30 and no end
            // capacity yet.
            Assert.Equal(1, count("SELECT COUNT(*) FROM RechargeEvents WHERE StartCapacity = 30 AND EndCapacity IS NULL"));
            // The true second argument saves the unchanged cart anyway, so CartsInfo has three
            // rows: the first save, the Recharging change and this forced one.
            Assert.True(store.SaveCartInfo(cart, true, 0));
            Assert.Equal(3, count("SELECT COUNT(*) FROM CartsInfo"));

            cart.currentCartStatus = CartStatus.On_Line;
            cart.battCapacity = "95";
            Assert.True(store.SaveCartInfo(cart, false, 0));
            // Going back On_Line at 95 closes that event with EndCapacity 95 and adds a fourth
            // history row.
            Assert.Equal(1, count("SELECT COUNT(*) FROM RechargeEvents WHERE StartCapacity = 30 AND EndCapacity = 95"));
            Assert.Equal(4, count("SELECT COUNT(*) FROM CartsInfo"));
            // BatteryStats still holds one row, now carrying the latest status, so it is updated
            // rather than appended.
            Assert.Equal(1, count("SELECT COUNT(*) FROM BatteryStats"));
            Assert.Equal((int)CartStatus.On_Line, count("SELECT CartStatus FROM BatteryStats"));

            // Another user is logged once, and a culture with a decimal comma stores the cycles per day.
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE formats 1.5 as 1,5, and the later query checks that the value still lands as
            // 1.5.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                // The new username counts as a change and is saved once, and the repeat returns
                // false.
                cart.username = "bob";
                cart.cycsPerDay = 1.5;
                Assert.True(store.SaveCartInfo(cart, false, 0));
                Assert.False(store.SaveCartInfo(cart, false, 0));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
            // Five rows: the four before plus the user change.
            Assert.Equal(5, count("SELECT COUNT(*) FROM CartsInfo"));
            Assert.Equal(1, count("SELECT COUNT(*) FROM CartsInfo WHERE CyclesPerDay = 1.5"));
            store.DisConnect(false);
        }

        [Fact]
        public void SqlServerUsesTheGivenLoginAndWindowsLoginWithoutOne()
        {
            var store = new WelvevikDataStor(WelvevikDBType.Sql) { dataBaseName = "WelvevikDatabase", dataSource = "db-server", username = "fleet", passwd = "fleet" };
            store.buildConnStr();
            // With a username the connection string uses that login, so IntegratedSecurity is
            // false.
            Assert.False(new System.Data.SqlClient.SqlConnectionStringBuilder(store.ConnectionString).IntegratedSecurity);
            store.username = "";
            store.buildConnStr();
            // An empty username switches to Windows authentication.
            Assert.True(new System.Data.SqlClient.SqlConnectionStringBuilder(store.ConnectionString).IntegratedSecurity);
        }

        [Fact]
        public void DatabasePromptShowsTheSavedSqliteFile()
        {
            Fleet.On(() =>
            {
                var prompt = new DBPrompt { m_dbt = WelvevikDBType.Sqlite, m_dbServer = "custom.db", m_dbUser = "", m_dbPasswd = "" };
                // setVals copies the m_ fields into the controls, and for SQLite the server box
                // shows the file name.
                prompt.setVals();
                Assert.Equal("custom.db", Fleet.Field<TextBox>(prompt, "serverBox").Text);
                prompt.Dispose();
            });
        }

        [Fact]
        public void DatabaseInfoFileIsWrittenEncryptedAndReadBack()
        {
            string file = Path.Combine(Fleet.Dir, "info-test.inf");
            new WelvevikDBInfo { dbt = WelvevikDBType.mySql, dbServerName = "db-server", dbUser = "fleet", dbPasswd = "secret" }.SaveInfo(file);
            // The saved file does not contain the server name as plain text, yet LoadInfo restores
            // every field.
            Assert.DoesNotContain("db-server", File.ReadAllText(file));
            var info = new WelvevikDBInfo();
            Assert.True(info.LoadInfo(file));
            Assert.Equal(WelvevikDBType.mySql, info.dbt);
            Assert.Equal("db-server", info.dbServerName);
            Assert.Equal("fleet", info.dbUser);
            Assert.Equal("secret", info.dbPasswd);
            // LoadInfo returns false for a file that does not exist.
            Assert.False(new WelvevikDBInfo().LoadInfo(Path.Combine(Fleet.Dir, "missing.inf")));
        }

        static void Prompt(Action<DBPrompt> act)
        {
            // Menu item 3's third entry opens the database prompt, which act then drives.
            ToolStripMenuItem history = Fleet.On(() => (ToolStripMenuItem)Fleet.Form.menuStrip1.Items[3]);
            Fleet.WithDialogs(() => history.DropDownItems[2].PerformClick(), () => Fleet.Answer<DBPrompt>(act));
        }

        /// <summary>
        /// The prompt's controls are not reachable from outside, so both helpers go through
        /// Fleet.Field.
        /// </summary>
        static void Click(DBPrompt p, string button) { Fleet.Field<Button>(p, button).PerformClick(); }
        static string Message(DBPrompt p) { return Fleet.Field<Label>(p, "messageLabel").Text; }

        [Fact]
        public void ChangeDatabaseTestsAndSwitchesToMariaDbAndBack()
        {
            DropMariaDbDatabase();
            // The MariaDB database was just dropped, so switching shows a WelvevikDataStore box to
            // create it; a separate thread waits for it by title while the main answerer is busy
            // with the prompt.
            var create = new System.Threading.Thread(() => Fleet.Answer<Form>(f => f.DialogResult = DialogResult.Yes, "WelvevikDataStore"));
            create.Start();
            Prompt(p =>
            {
                Fleet.Field<RadioButton>(p, "SQLButton").Checked = true;
                Fleet.Field<TextBox>(p, "serverBox").Text = "127.0.0.1";
                Click(p, "TestConButton");
                Assert.NotEqual("Test OK!", Message(p));

                Fleet.Field<RadioButton>(p, "MySQLButton").Checked = true;
                Click(p, "okButton");
                // With MySQL selected, OK is refused with this message before the server, user and
                // password are filled in.
                Assert.Equal("No Server specified!", Message(p));
                Fleet.Field<TextBox>(p, "serverBox").Text = MariaDb;
                Fleet.Field<TextBox>(p, "UserBox").Text = "fleet";
                Fleet.Field<TextBox>(p, "PasswdBox").Text = "fleet";
                Click(p, "TestConButton");
                Assert.Equal("Test OK!", Message(p));
                Click(p, "okButton");
            });
            // Join ensures the creation box was answered before the switch is checked.
            create.Join();
            Assert.Equal(WelvevikDBType.mySql, form.dataStore.dbType);
            Assert.True(form.dataStore.bConnected);

            // The refresh saves the carts into MariaDB.
            Fleet.CheckIn(Fleet.Cart("maria-1", 7));
            Fleet.Refresh();
            // WaitForSave lets the save started by the refresh finish before the query runs.
            Fleet.WaitForSave();
            Assert.Equal(1, Fleet.On(() => form.dataStore.getDBInt("SELECT COUNT(*) FROM CartName WHERE cartname = 'maria-1'")));
            // The battery capacity report reads the same MariaDB data.
            Assert.Contains("maria-1", HistoryTests.Column(HistoryTests.Report<BattCapReportForm1>("BattCapButton"), "cartname"));

            // Switching back to SQLite needs only the radio button and OK.
            Prompt(p => { Fleet.Field<RadioButton>(p, "liteButton").Checked = true; Click(p, "okButton"); });
            Assert.Equal(WelvevikDBType.Sqlite, form.dataStore.dbType);
            Assert.True(form.dataStore.bConnected);
        }
    }
}
