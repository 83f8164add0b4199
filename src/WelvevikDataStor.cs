/*
 * Gives callers one set of database calls that works the same way over SQL Server, SQLite or
 * MySQL. Each call switches on the chosen WelvevikDBType and uses that provider's connection,
 * command, reader or adapter objects. A connection string is either passed in or assembled by a
 * buildConnStr overload, then Connect opens it. VerifyDB chains Connect, an optional CREATE
 * DATABASE with a reconnect, IsDbReady and buildDbTables. SaveCartInfo writes cart readings into
 * the CartsInfo, BatteryStats and RechargeEvents tables through the generic calls. Failures are
 * caught rather than thrown: the message goes to lastError, which most calls clear on entry, and
 * the return value (-1, null or false) signals the failure.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Globalization;
using System.Data.SqlClient;
using System.Data.SQLite;
using MySql.Data.MySqlClient;
using System.Data;


namespace DalraLix
{
    /// <summary>
    /// Holds one live connection at a time for whichever provider m_dbType selects. The three
    /// groups of provider fields below are used exclusively: only the group matching m_dbType is
    /// ever created or read.
    /// </summary>
    public class WelvevikDataStor
    {

        #region datamembers
        /// <summary>
        /// Selects the provider for every switch in this class and is set only by the constructors;
        /// a value of none makes every operation a no-op.
        /// </summary>
        protected WelvevikDBType    m_dbType;
        /// <summary>
        /// Cleared at the start of most methods, so it describes only the latest call. In
        /// SaveCartInfo it is overwritten by each inner call, so it reflects the last one that ran.
        /// </summary>
        protected string        m_lastError;
        /// <summary>
        /// Set to true only after a provider Open() succeeds in Connect. ExecuteReader,
        /// ExecuteNonQuery, getDBInt, IsDbReady and buildDbTables do nothing unless it is true;
        /// fillDataSet does not check it.
        /// </summary>
        protected bool          m_bConnected;
        protected string        m_dataSource;
        protected string        m_database;
        protected string        m_connectionString;
        protected string        m_username;
        protected  string       m_passwd;

        /// <summary>
        /// Used only when m_dbType is Sql; each Connect replaces it with a new SqlConnection built
        /// from m_connectionString.
        /// </summary>
        protected SqlConnection conn;

        /// <summary>
        /// Replaced on every call that runs SQL, so these fields hold only the most recent command,
        /// adapter and reader and are shared by all methods of this instance.
        /// </summary>
        protected SqlCommand commd;
        protected SqlDataAdapter dataAdpt;
        protected SqlDataReader dataReadr;

        /// <summary>
        /// Used only when m_dbType is Sqlite, in the same way as the Sql group above.
        /// </summary>
        protected SQLiteConnection liteconn;
        protected SQLiteCommand litecommd;
        protected SQLiteDataAdapter litedataAdpt;
        protected SQLiteDataReader litedataReadr;

        /// <summary>
        /// Used only when m_dbType is mySql, in the same way as the Sql group above.
        /// </summary>
        protected MySqlConnection myconn;
        protected MySqlCommand mycommd;
        protected MySqlDataAdapter mydataAdpt;
        protected MySqlDataReader mydataReadr;





        #endregion

        #region Properties 

        public WelvevikDBType dbType { get { return m_dbType; } }
        public string lastError { get { return m_lastError; } }

        /// <summary>
        /// Mirrors m_bConnected and lets Connect know whether it must close an existing connection
        /// first.
        /// </summary>
        public bool bConnected { get { return  m_bConnected; } }
        
        /// <summary>
        /// Server name for SQL Server and MySQL, or the database file path for SQLite. Setting it
        /// does not rebuild the connection string; a buildConnStr call must follow.
        /// </summary>
        public string dataSource  { get { return m_dataSource;} 
                                      set { m_dataSource = value; }
                                  
                                  }
        
        /// <summary>
        /// Database name that buildConnStr() puts into the SQL Server and MySQL strings, and that
        /// VerifyDB creates when the database is missing.
        /// </summary>
        public string dataBaseName {  get {  return m_database; }
                                  set { m_database = value;}
            }

        /// <summary>
        /// Writing this replaces the string Connect will use directly. VerifyDB writes it to swap
        /// in a New=True SQLite string.
        /// </summary>
        public string ConnectionString { get { return m_connectionString; }
                                         set { m_connectionString = value; }
          }

        /// <summary>
        /// An empty username means Windows login for SQL Server and no uid/pwd keys for MySQL. A
        /// null value does not count as empty, so it takes the login path with a blank uid.
        /// </summary>
        public string username { get { return m_username; }
                             set { m_username = value; }
                             }

        public string passwd {  get { return m_passwd; }
                             set { m_passwd = value;}
                               }


        #endregion


        #region Constructors
        //------------------------------------------------------

        public WelvevikDataStor(string sDataConnStr, WelvevikDBType dbtype )
        {
            m_lastError = "";
            // The given string is used as is by Connect until a buildConnStr overload overwrites
            // it.
            m_connectionString = sDataConnStr;
            m_dbType = dbtype;
            m_bConnected = false;
        }
        //------------------------------------------------------
        public WelvevikDataStor(WelvevikDBType dbtype)
        {
            m_lastError = "";
            // Stays empty until a buildConnStr overload runs or ConnectionString is set. Connect
            // must not be called before then.
            m_connectionString = "";
            m_dbType = dbtype; // this is instantiated in derived classes
            m_bConnected = false;
        }

        //------------------------------------------------------
        internal void buildConnStr()
        {
            // only initialized if it was NOT built in derived class
            switch (m_dbType)
            {
                // For none the current string is left untouched, so a string set up elsewhere
                // survives.
                case WelvevikDBType.none:
                    break;
                #region Sql
                case WelvevikDBType.Sql:
                    // Pooling is off, so closing the connection really closes it. That lets
                    // VerifyDB drop and reopen after creating a database.
                    // Windows login is used only without a username; with one, the given SQL login is used.
                    m_connectionString = "Data Source = " + m_dataSource + ";Integrated Security=" + (m_username == "") + ";Pooling=False;";
                  
                    // Concatenating the bool writes True or False. For example, dataSource "srv",
                    // an empty username and database "carts" give "Data Source = srv;Integrated
                    // Security=True;Pooling=False;database = carts". With username "u" and
                    // password "p", the string instead holds Integrated Security=False followed by
                    // " uid = u; pwd = p;".
                    if (m_username != "")
                            m_connectionString += " uid = " + m_username + "; pwd = " + m_passwd + ";";
                        
                     m_connectionString += "database = " + m_database;

                    break;
                #endregion Sql
                #region Sqlite

                // Only the file path is used; the database name and credentials play no part for
                // SQLite.
                case WelvevikDBType.Sqlite:

                    m_connectionString = "Data Source = " + m_dataSource + ";Version=3;New=False;Compress=False;";
                    
                    break;
                #endregion Sqlite
                #region Mysql
                case WelvevikDBType.mySql:
                    // MySQL has no Windows-login option here. Without a username the string has
                    // only the server and database keys, for example "Server = srv;database =
                    // carts".
                    m_connectionString = "Server = " + m_dataSource + ";";
                    
                    if (m_username != "")
                        m_connectionString += " uid = " + m_username + "; pwd = " + m_passwd + ";";
                    m_connectionString += "database = " + m_database ;
                    break;
                #endregion Mysql

            }

        }
        //------------------------------------------------------
        internal void buildConnStr(string dbname)
        {
            // only initialized if it was NOT built in derived class
            switch (m_dbType)
            {
                case WelvevikDBType.none:
                    break;
                #region Sql
                // Same layout as buildConnStr(), but the database comes from the argument rather
                // than m_database. VerifyDB uses this to point at "master" while creating the
                // configured database.
                case WelvevikDBType.Sql:
                    m_connectionString = "Data Source = " + m_dataSource + ";Integrated Security=" + (m_username == "") + ";Pooling=False;";

                    if (m_username != "")
                        m_connectionString += " uid = " + m_username + "; pwd = " + m_passwd + ";";

                    m_connectionString += "database = " + dbname;
                    
                    break;
                #endregion Sql
                #region Sqlite

                // The dbname argument is ignored for SQLite; the file at m_dataSource is the
                // database.
                case WelvevikDBType.Sqlite:

                    m_connectionString = "Data Source = " + m_dataSource + ";Version=3;New=False;Compress=False;";
                  
                    break;
                #endregion Sqlite
                #region Mysql
                case WelvevikDBType.mySql:
                    m_connectionString = "Server = " + m_dataSource + ";";
                    
                    if (m_username != "")
                        m_connectionString += " uid = " + m_username + "; pwd = " + m_passwd + ";";
                    // An empty dbname leaves out the database key, so the MySQL connection opens
                    // with no default database.
                    if (dbname != "")
                    {
                        m_connectionString += "database = " + dbname;
                    }
                    break;
                #endregion Mysql
            }
        }
        //------------------------------------------------------
        internal void buildConnStr(string source,string dbname)
        {
            // only initialized if it was NOT built in derived class
            switch (m_dbType)
            {
                case WelvevikDBType.none:
                    break;
                #region Sql
                // Both server and database come from the arguments; m_dataSource and m_database
                // are neither read nor changed.
                case WelvevikDBType.Sql:
                    m_connectionString = "Data Source = " + source + ";Integrated Security=" + (m_username == "") + ";Pooling=False;";

                    if (m_username != "")
                        m_connectionString += " uid = " + m_username + "; pwd = " + m_passwd + ";";

                    m_connectionString += "database = " + dbname;

                    break;
                #endregion Sql
                #region Sqlite

                // Here source replaces m_dataSource as the file path; dbname is ignored.
                case WelvevikDBType.Sqlite:
                    m_connectionString = "Data Source = " + source + ";Version=3;New=False;Compress=False;";

                    break;
                #endregion Sqlite
                #region Mysql
                case WelvevikDBType.mySql:
                    // Unlike the other two overloads, the MySQL string here also carries
                    // New=False;Compress=False.
                    m_connectionString = "Server = " + source + ";New=False;Compress=False;";
                    if (m_username != "")
                        m_connectionString += " uid = " + m_username + "; pwd = " + m_passwd + ";";
                    m_connectionString += "database = " + dbname ;
                    break;
                #endregion Mysql

                    
            }
        }
        //------------------------------------------------------

        internal Boolean VerifyDB()       // return true if a db is opened and exists
        {
            // Returns true only if the final Connect succeeded. When the database is missing it
            // can ask the user to create it, and it builds the tables when CartsInfo cannot be
            // queried.
            m_lastError = "";
            int icode;

            // Connects with whatever m_connectionString holds at this point, so a string must
            // already have been built or supplied.
            icode = Connect(true);

            // Connect returns DBMissing only from its SQLite and generic (MySQL) message checks.
            // For a SqlException it returns the exception's Class, so SQL Server takes this branch
            // only when that number equals the DBMissing code.
            if (icode == (int)WelvevikDBErrors.DBMissing)      // database doesn't exist
            {
                // The configured name is created, so the reconnect through buildConnStr() finds it.
                string s = "CREATE DATABASE " + m_database;
                DialogResult dr;
                dr = MessageBox.Show("Database " + dataSource + " does not exist. Do you wish to create it?", "WelvevikDataStore", MessageBoxButtons.YesNo);
                if (dr == DialogResult.Yes)
                {
                // Points the connection at a database known to exist so that CREATE DATABASE can
                // run: "master" on SQL Server and "mysql" on MySQL. SQLite gets a New=True string
                // instead, and the following Connect itself is the creation step.
                switch (m_dbType)
                    {
                            case WelvevikDBType.Sql:
                                buildConnStr("master");
                                break;
                            case WelvevikDBType.mySql:
                                buildConnStr("mysql");
                                // MySQL's statement gets a trailing semicolon; the SQL Server one
                                // does not.
                                s += ";";
                                break;
                            case WelvevikDBType.Sqlite:
                                ConnectionString = "Data Source=" + m_dataSource + ";Version=3;New=True;Compress=False;";
                                break;
                    }

                   icode = Connect(true); // note this connection is open - not the database we are trying to use
                    if (icode == 0)                     {
                        // No Sqlite case: opening the New=True connection above already produced
                        // the file, so there is no statement to run.
                        switch (m_dbType)
                        {
                            case WelvevikDBType.Sql:
                                SqlCommand commd = new SqlCommand(s, conn);
                                try
                                {
                                    commd.ExecuteNonQuery();
                                }
                                catch (SqlException e)
                                {
                                    // The failure is only recorded, and the flow continues to the
                                    // reconnect. DisConnect and Connect below clear lastError
                                    // again, so the result that remains is that of the reconnect.
                                    m_lastError = e.Message;
                                }
                                break;
                            case WelvevikDBType.mySql:
                                MySqlCommand comdmysql = new MySqlCommand(s, myconn);
                                try
                                {
                                    comdmysql.ExecuteNonQuery();
                                }
                                catch (Exception e)
                                {
                                    m_lastError = e.Message;
                                }
                                break;
                        }
                        
                        
                                 // Rebuilding from m_dataSource and m_database turns the
                                 // connection back to the configured database. For SQLite this
                                 // also replaces the New=True string with the New=False one before
                                 // reconnecting.
                                 try  // try to push new database to the mix without bouncing the program
                                 {  buildConnStr();
                                    DisConnect(true);
                                    icode = Connect(true);
                                }
                                catch (Exception e)  {m_lastError = e.Message;  }
                    
                    }
                         
                }

              } // end of the working db doesnt exist ---
            
            // Runs after either the first connect or the reconnect. A freshly created database has
            // no CartsInfo table, so IsDbReady fails and the tables are built.
            if (icode == 0) // if database exists, see if it has the tables we need
                if (!IsDbReady())
                    buildDbTables();

            // The outcome of buildDbTables is not part of this result; only the last Connect code
            // decides it.
            return icode == 0;
        }

        //------------------------------------------------------
        internal bool IsDbReady()
        {
            // Tests only for the CartsInfo table. It returns false when not connected or when the
            // query throws, which is what happens if the table does not exist.
            m_lastError = "";
            bool bResult = false;

            // sqlite (and others) will throw exception if not table doesnt exist
            string s = @"SELECT COUNT(*) AS Expr1 FROM CartsInfo";

            // COUNT(*) always returns exactly one row, so Read() returns true whenever the table
            // exists, even when it is empty. A missing table throws, and bResult stays false.
            try
            {
                if (m_bConnected)
                {
                    switch (m_dbType)
                    {
                        case WelvevikDBType.Sqlite:
                            litecommd = liteconn.CreateCommand();
                            litecommd.CommandText = s;
                            // Each reader is closed before returning, so the connection is free
                            // for the next command.
                            litedataReadr = litecommd.ExecuteReader();

                            bResult = litedataReadr.Read();
                            litedataReadr.Close();
                            break;
                        case WelvevikDBType.Sql:
                            commd = conn.CreateCommand();
                            commd.CommandText = s;
                            dataReadr = commd.ExecuteReader();

                            bResult = dataReadr.Read();
                            dataReadr.Close();
                            break;
                        case WelvevikDBType.mySql:
                            mycommd = myconn.CreateCommand();
                            mycommd.CommandText = s;
                            mydataReadr = mycommd.ExecuteReader();

                            bResult = mydataReadr.Read();
                            mydataReadr.Close();
                            break;

                    }
                }
            }
            catch (Exception e)
            {
                m_lastError = e.Message;
            }

            return bResult;
        }


        //------------------------------------------------------
        internal int Connect(bool bUpdateUI)
        {
            //Attempts to connect
            // will attempt to ensure disconnect if was trying to connect
            if (bConnected)
            {
                // A reconnect always closes the old connection first. A new connection object is
                // then created from the current string, which lets VerifyDB switch databases.
                DisConnect(bUpdateUI);
            }
            m_lastError = "";
            // 0 means success. The catches below replace it with an error code, or with SQL
            // Server's error class.
            int iret = 0;
            try
            {
                switch (m_dbType)
                {
                    case WelvevikDBType.Sqlite:
                        liteconn = new SQLiteConnection(m_connectionString);
                        liteconn.Open();

                        // m_bConnected is set only after Open() returns. A failed Open leaves it
                        // false, and the catch sets the return code.
                        m_bConnected = true;
                        break;

                    case WelvevikDBType.Sql:
                        conn = new SqlConnection(m_connectionString);
                        conn.Open();
                        m_bConnected = true;

                        break;

                    case WelvevikDBType.mySql:
                        myconn = new MySqlConnection(m_connectionString);
                        myconn.Open();
                        m_bConnected = true;

                        break;

                    // For none nothing opens and the method returns 0 while bConnected stays
                    // false.
                    default:
                    // dbType == none //datastor was inherited
                    //derived class must setup its conn and make bConnected

                        m_bConnected = false; 
                        break;
                } // end of switch dbtype
            } // end of try block
            catch (SqlException e) // this addresses SQL comm errors uniquely
            { m_lastError = e.Message;

              // This returns the SqlException's Class, a severity number, rather than a
              // WelvevikDBErrors value. Callers comparing with 0 still see it as a failure.
              iret = e.Class;
            }
            #region try1Exception handling

            catch (SQLiteException e) // catches all exceptions from sqlite.
            {
                m_lastError = e.Message;
              if (e.Message.Contains("does not exist")) 
                    iret = (int)WelvevikDBErrors.DBMissing;  
              else  // the unimplemented are categorized as access denied
                    iret = (int)WelvevikDBErrors.DBBad;
                
            }
            catch (Exception e)     // catches exceptions thrown from mysql
            {
                m_lastError = e.Message;
                if (e.Message.Contains("Unknown database"))
                    iret = (int)WelvevikDBErrors.DBMissing;
                else 
                    // the unimplemented are categorized as access denied
                    iret = (int)WelvevikDBErrors.DBBad;
            }
            #endregion

            // The form receives the state whether or not the open succeeded. Every call in this
            // file passes true.
            if (bUpdateUI)
                 ProgramMain.topForm.setdbstat(m_bConnected);

            return iret;
        }
        //------------------------------------------------------
        internal Boolean DisConnect(bool bUpdateUI)
        {
            // Returns true only when a connection was open and has now been closed. It returns
            // false when nothing was open or when Close() threw.
            m_lastError = "";
            Boolean ret = false;
            
            try
            {
                if (m_bConnected)
                {
                    switch (m_dbType)
                    {
                        case WelvevikDBType.Sqlite:
                            liteconn.Close();
                            m_bConnected = false;
                            break;
                        case WelvevikDBType.Sql:
                            conn.Close();
                            m_bConnected = false;
                            break;
                        case WelvevikDBType.mySql:
                            myconn.Close();
                            m_bConnected = false;
                            break;
                        default:
                            break;
                    }
                    // ret reflects whether the flag was cleared, so a throwing Close() skips this
                    // line and leaves ret false.
                    ret = !m_bConnected;
                }
            }
            catch (Exception e)
            { m_lastError = e.Message; }

          
            // As in Connect, the form is updated with the current state even after a failure.
            if (bUpdateUI)
                ProgramMain.topForm.setdbstat(m_bConnected);

            return ret;
        }


        //------------------------------------------------------
        internal WelvevikDataReader ExecuteReader(string cmd)
        {
            m_lastError = "";
            // Returns null when not connected or when the command throws. For none it returns a
            // wrapper with no reader set. Otherwise the caller owns the returned reader and must
            // close it before running another command on the same connection.
            WelvevikDataReader jdr = null;
            try
            {
                if (m_bConnected)
                {
                    // The wrapper is created before the command runs, so if ExecuteReader throws,
                    // it is still returned, holding no reader.
                    jdr = new WelvevikDataReader(m_dbType);
                    switch (m_dbType)
                    {
                        case WelvevikDBType.Sqlite:
                            litecommd = liteconn.CreateCommand();
                            litecommd.CommandText = cmd;
                            litedataReadr = litecommd.ExecuteReader();
                            jdr.setReader(litedataReadr);
                            break;
                        case WelvevikDBType.Sql:
                            commd = conn.CreateCommand();
                            commd.CommandText = cmd;
                            dataReadr = commd.ExecuteReader();
                            jdr.setReader(dataReadr);
                            break;
                        case WelvevikDBType.mySql:
                            mycommd = myconn.CreateCommand();
                            mycommd.CommandText = cmd;
                            mydataReadr = mycommd.ExecuteReader();
                            jdr.setReader(mydataReadr);
                            break;
                        default:
                            break;
                     }
                }
            }
            catch (Exception e)
            { m_lastError = e.Message; }
            return jdr;
        }

        //------------------------------------------------------
        internal int ExecuteNonQuery(string cmd)
        {
            m_lastError = "";
            // -1 covers not connected, none, and a thrown exception. Otherwise the provider's
            // affected-row count is returned, which SaveCartInfo uses to decide between UPDATE and
            // INSERT.
            int iret = -1;
            try
            {
                if (m_bConnected)
                {
                    switch (m_dbType)
                    {
                        case WelvevikDBType.Sqlite:
                            litecommd = liteconn.CreateCommand();
                            litecommd.CommandText = cmd;
                            iret = litecommd.ExecuteNonQuery();
                            break;
                        case WelvevikDBType.Sql:
                            commd = conn.CreateCommand();
                            commd.CommandText = cmd;
                            iret = commd.ExecuteNonQuery();
                            break;
                        case WelvevikDBType.mySql:
                            mycommd = myconn.CreateCommand();
                            mycommd.CommandText = cmd;
                            iret = mycommd.ExecuteNonQuery();
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception e)
            { m_lastError = e.Message; }
            return iret;
        }

        //-----------------------------------------------------------
        internal int getDBInt(string cmd)
        {
            m_lastError = "";
            // Returns the first column of the first row as an int. -1 stands for not connected, no
            // row, or an exception, so a stored value of -1 cannot be told apart. SaveCartInfo
            // treats -1 as "name not found".
            int iret = -1;
            if (m_bConnected)
            {
                switch (m_dbType)
                {
                    case WelvevikDBType.Sqlite:
                        SQLiteDataReader litelocalReadr = null;
                        try
                        {
                            litecommd = liteconn.CreateCommand();
                            litecommd.CommandText = cmd;
                            litelocalReadr = litecommd.ExecuteReader();
                            // Only the first row is read. For example, a query returning IDs 4 and
                            // 9 yields 4.
                            if (litelocalReadr.Read())
                                iret = litelocalReadr.GetInt32(0); // 0 --> the first element of read
                        }
                        catch (Exception e)
                        { m_lastError = e.Message; }
                        finally
                        {
                            // The local reader is closed in finally, so a failing GetInt32 (such
                            // as a NULL or non-integer column) still frees the connection for
                            // later commands.
                            if (litelocalReadr != null)
                                litelocalReadr.Close();
                        }
                        break;
                    
                    case WelvevikDBType.Sql:
                        SqlDataReader localReadr = null;
                        try
                        {
                            commd = conn.CreateCommand();
                            commd.CommandText = cmd;
                            localReadr = commd.ExecuteReader();
                            if (localReadr.Read())
                                iret = localReadr.GetInt32(0); // 0 --> the first element of read
                        }
                        catch (Exception e)
                        { m_lastError = e.Message; }
                        finally
                        {
                            if (localReadr != null)
                                localReadr.Close();
                        }
                        break;
                    case WelvevikDBType.mySql:
                        MySqlDataReader mylocalReadr = null;
                        try
                        {
                            mycommd = myconn.CreateCommand();
                            mycommd.CommandText = cmd;
                            mylocalReadr = mycommd.ExecuteReader();
                            if (mylocalReadr.Read())
                                iret = mylocalReadr.GetInt32(0); // 0 --> the first element of read
                        }
                        catch (Exception e)
                        { m_lastError = e.Message; }
                        finally
                        {
                            if (mylocalReadr != null)
                                mylocalReadr.Close();
                        }
                        break;
                    default:
                         break;
                }
            } // end of if connected
            return iret;
        }

        //-----------------------------------------------------------
        internal int fillDataSet(string command, DataSet ds, string tabname = null)
        {
            // Returns the number of rows the adapter added to ds, or -1 on an exception or for
            // none. It does not check m_bConnected, so a connection object that was never created
            // makes Fill throw, and the call returns -1.
            m_lastError = "";
            int iret = -1;
            try
            {
                switch (m_dbType)
                {
                    case WelvevikDBType.Sqlite:

                        litedataAdpt = new SQLiteDataAdapter(command, liteconn);
                        // With no table name the adapter uses its default table name inside the
                        // DataSet; otherwise the rows go into tabname.
                        if (tabname == null)
                            iret = litedataAdpt.Fill(ds);
                        else
                            iret = litedataAdpt.Fill(ds, tabname);
                        break;
                    case WelvevikDBType.Sql:
                        
                        dataAdpt = new SqlDataAdapter(command, conn);
                        if (tabname == null)
                            iret = dataAdpt.Fill(ds);
                        else
                            iret = dataAdpt.Fill(ds, tabname);
                        break;

                    case WelvevikDBType.mySql:
                        mydataAdpt = new MySqlDataAdapter(command, myconn);
                        if (tabname == null)
                            iret = mydataAdpt.Fill(ds);
                        else
                            iret = mydataAdpt.Fill(ds, tabname);
                        break;
                } // end of switch
            } // end of try
            catch (Exception e)
            {  m_lastError = e.Message;
            }
          
            return iret;

        }

        //-----------------------------------------------------------
        private string sqlQuote(string value)
        {
            // Prepares a value for placement between single quotes in the SQL text built below.
            // For example, O'Brien becomes O''Brien, and for MySQL a\b also becomes a\\b. A null
            // value yields an empty string.
            if (value == null)
                return "";
            string s = value;
            // Only MySQL gets backslashes doubled; the other providers receive them unchanged.
            if (m_dbType == WelvevikDBType.mySql)
                s = s.Replace("\\", "\\\\");
            return s.Replace("'", "''");
        }

        #endregion Core

        //-----------------------------------------------------------
        internal bool SaveCartInfo(CartInfo ci, bool bMonitor, long dateTicks)
        {
            // retval and bTime are both set only when a CartsInfo row is inserted. retval also
            // gates the BatteryStats and RechargeEvents work below, and bTime is what the method
            // returns.
            bool retval = false;
            #region save
            bool bTime=false;

            WelvevikDataReader dataReadr;

            bool bUserAdded = false;
            bool bCartAdded = false;
            int cartId=-1;
            int userId = -1;
            int iReadrUserId;
            int rechargeid;
            CartStatus cartStatus = CartStatus.Startup;
            string sDateTime, sEndTime;

            // The shared command and reader fields are reused by every call, so saves through this
            // instance are serialized here. Other methods on the instance take no lock.
            lock (this)
            {
              try
              {
                iReadrUserId = -1;
                cartStatus = CartStatus.Startup;

                 // getDBInt returns -1 when no CartName row matches, which triggers the insert
                 // below.
                 cartId = getDBInt("SELECT ID FROM CartName where cartname='" + sqlQuote(ci.cartName) + "'");

                if (cartId == -1) // atempted add a new cart
                {
                     // A cart that has just been added forces a CartsInfo row.
                     bCartAdded = true;
                     ExecuteNonQuery("INSERT INTO CartName (cartname) VALUES ('" + sqlQuote(ci.cartName) + "')");
                     // The insert returns only a row count, so the new ID is read back by name.
                     cartId = getDBInt("SELECT ID FROM CartName where cartname='" + sqlQuote(ci.cartName) + "'");
                }

                 userId = getDBInt("SELECT ID FROM UserName where username='" + sqlQuote(ci.username) + "'");

                // Users follow the same lookup-or-insert pattern as carts, and a new user also
                // forces a CartsInfo row.
                if (userId == -1) // atempted add a new user
                {
                    bUserAdded = true;
                    ExecuteNonQuery("INSERT INTO UserName (username) VALUES ('" + sqlQuote(ci.username) + "')");
                    userId = getDBInt("SELECT ID FROM UserName where username='" + sqlQuote(ci.username) + "'");
                }

                       
                // A new cart, a new user or bMonitor always records a row. Otherwise a row is
                // written only when the status or user differs from BatteryStats.
                if (bCartAdded || bUserAdded || bMonitor)
                {
                   
                    // Every value, numbers included, is written as a quoted literal. TimeStamp
                    // uses the current culture's DateTime format, and CyclesPerDay uses the
                    // invariant culture so its decimal separator is always a dot.
                    ExecuteNonQuery("INSERT INTO CartsInfo (DateTicks,TimeStamp,CartID,UserID,GroupID,CurrentCartStatus,TimeRemaining,BatteryCapacity,LoadCurrent,BatteryVoltage,CycleXtenderLevel,CyclesPerDay,ElapsedTime) VALUES ('"
                          + DateTime.Now.Ticks.ToString() + "','"
                          + DateTime.Now.ToString() + "','"
                          + cartId + "','"
                          + userId + "','"
                          + sqlQuote(Convert.ToString(ci.groupID)) + "','"
                          + ((int)ci.currentCartStatus).ToString() + "','"
                          + sqlQuote(Convert.ToString(ci.timeRemaining)) + "','"
                          + ci.battCapacity + "','"
                          + ci.current + "','"
                          + ci.volts + "','"
                          + sqlQuote(Convert.ToString(ci.cycleXtrLevel)) + "','"
                          + ci.cycsPerDay.ToString(CultureInfo.InvariantCulture) + "','"
                          + ci.elapsedTime + "')");
                    bTime = true;
                    retval = true;
                }
                else // check to see if there is a meaningful change to report
                {
   
                    iReadrUserId = -1;
                    cartStatus = CartStatus.Startup;
                    // If the cart has no BatteryStats row, Read() fails and the defaults -1 and
                    // Startup remain. Any real userId then differs, so a row is inserted. A null
                    // reader from ExecuteReader makes Read throw, and the outer catch records it.
                    dataReadr = ExecuteReader("SELECT CartStatus,UserID FROM BatteryStats WHERE CartID = '" + cartId.ToString() + "'");
                    if (dataReadr.Read())
                    {
                        cartStatus = (CartStatus)dataReadr.GetInt32(0);
                        iReadrUserId = dataReadr.GetInt32(1);

                    }

                    // The reader is closed before the next command, since the connection cannot
                    // run another command while a reader is still open on it.
                    dataReadr.Close();
                    // For example, a stored status of Recharging with a current status of On_Line
                    // inserts a row. The same user with the same status inserts nothing, and the
                    // method returns false.
                    if (iReadrUserId != userId || cartStatus != ci.currentCartStatus)
                    {
                        ExecuteNonQuery("INSERT INTO CartsInfo (DateTicks,TimeStamp,CartID,UserID,GroupID,CurrentCartStatus,TimeRemaining,BatteryCapacity,LoadCurrent,BatteryVoltage,CycleXtenderLevel,CyclesPerDay,ElapsedTime) VALUES ('"
                           + DateTime.Now.Ticks.ToString() + "','"
                           + DateTime.Now.ToString() + "','"
                           + cartId + "','"
                           + userId + "','"
                           + sqlQuote(Convert.ToString(ci.groupID)) + "','"
                           + ((int)ci.currentCartStatus).ToString() + "','"
                           + sqlQuote(Convert.ToString(ci.timeRemaining)) + "','"
                           + ci.battCapacity + "','"
                           + ci.current + "','"
                           + ci.volts + "','"
                           + sqlQuote(Convert.ToString(ci.cycleXtrLevel)) + "','"
                           + ci.cycsPerDay.ToString(CultureInfo.InvariantCulture) + "','"
                           + ci.elapsedTime + "')");
                        bTime = true;
                        retval = true;
                    }

                }

                // These are reset so the BatteryStats read below starts from the same defaults as
                // before.
                iReadrUserId = -1;
                cartStatus = CartStatus.Startup;
                rechargeid = -1;

                if (retval) // something will be uploaded to battery stats
                {

                    // Reads the cart's previous status before BatteryStats is overwritten at the
                    // end, which is what makes the recharge transitions detectable.
                    dataReadr = ExecuteReader("SELECT CartStatus,UserID,RechargeID FROM BatteryStats WHERE CartID = '" + cartId.ToString() + "'");
                    if (dataReadr.Read())
                    {
                        cartStatus = (CartStatus)dataReadr.GetInt32(0);
                        iReadrUserId = dataReadr.GetInt32(1);
                        rechargeid = dataReadr.GetInt32(2);
                    }
                    dataReadr.Close();

                    // Entering Recharging: a RechargeEvents row is started with the current time,
                    // to the second, and the current capacity.
                    if ((ci.currentCartStatus == CartStatus.Recharging) && (cartStatus != CartStatus.Recharging))
                    {
                        sDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        ExecuteNonQuery("INSERT INTO RechargeEvents(CartID,StartRechargeTime,StartCapacity) VALUES('" + cartId.ToString() + "','" + sDateTime + "','" + ci.battCapacity + "')");
                        // The new event's ID is found by matching cart, start time and capacity,
                        // because the insert does not return it.
                        rechargeid = getDBInt("SELECT ID FROM RechargeEvents WHERE CartID = '" + cartId.ToString() + "' AND StartRechargeTime = '" + sDateTime + "' AND StartCapacity = '" + ci.battCapacity + "'");
                    }
                    else if ((ci.currentCartStatus != CartStatus.Recharging) && (cartStatus == CartStatus.Recharging))
                    {
                        // Leaving Recharging: the open event's ID is taken from BatteryStats, and
                        // its end time and capacity are filled in.
                        rechargeid = getDBInt("SELECT RechargeID FROM BatteryStats WHERE CartID = '" + cartId.ToString() + "'");

                        sEndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        ExecuteNonQuery("UPDATE RechargeEvents SET EndRechargeTime = '" + sEndTime + "',EndCapacity = '" + ci.battCapacity + "' WHERE ID ='" + rechargeid.ToString() + "'");
                    }

                    // Update first and insert only when no row was changed, so each cart keeps one
                    // BatteryStats row.
                    if (ExecuteNonQuery("UPDATE BatteryStats SET BatteryStartDate = '" + ci.battStartDate.ToString("yyyy-MM-dd HH:mm:ss") + "',BatteryReplDate = '" + ci.battReplDate.ToString("yyyy-MM-dd HH:mm:ss") + "',BatteryCycles = '" + ci.battCycles.ToString() + "',CartStatus = '" + ((int)ci.currentCartStatus).ToString() + "',RechargeID = '" + rechargeid.ToString() + "',UserID = '" + userId.ToString() + "',BatteryCapacity= '"+ci.battCapacity+"' WHERE CartID = '" + cartId.ToString() + "'") <= 0)
                        ExecuteNonQuery("INSERT INTO BatteryStats(CartID,BatteryStartDate,BatteryReplDate,BatteryCycles,CartStatus,RechargeID,UserID,BatteryCapacity) VALUES( '" + cartId.ToString() + "','" + ci.battStartDate.ToString("yyyy-MM-dd HH:mm:ss") + "','" + ci.battReplDate.ToString("yyyy-MM-dd HH:mm:ss") + "','" + ci.battCycles.ToString() + "','" + ((int)ci.currentCartStatus).ToString() + "','" + rechargeid.ToString() + "','" + userId.ToString() + "','" + ci.battCapacity + "')");
                }
              }
              catch (Exception e)
              {
                  // Any exception stops the remaining writes. Rows already written stay, and bTime
                  // still reports whether the CartsInfo insert was reached.
                  Trace.WriteLine("SaveCartInfo Exception: " + e.Message);
                  m_lastError = e.Message;
              }
            }

                #endregion save
              
            return bTime;
        }
        //-----------------------------------------------------------


        internal bool buildDbTables()
        {
            // Creates all five tables and seeds CartStatus. It returns true when not connected
            // (nothing runs) or when every statement succeeds, and false after the first failure.
            bool bResult = true;
            m_lastError = "";
            
            // The column order matches the INSERT statements in SaveCartInfo.
            string cart_info = @"CREATE TABLE CartsInfo(DateTicks bigint,TimeStamp varchar(64), CartID integer,UserID integer,GroupID varchar(64),CurrentCartStatus integer,TimeRemaining varchar(64),BatteryCapacity integer,LoadCurrent float,BatteryVoltage float,CycleXtenderLevel varchar(64),CyclesPerDay float,ElapsedTime bigint)";
            string battery_stats = @"CREATE TABLE BatteryStats(CartID integer,BatteryStartDate DateTime,BatteryReplDate DateTime,BatteryCycles int,UserID integer,RechargeID integer,CartStatus integer ,BatteryCapacity integer)";
            string cart_name = "";
            string user_name = "";
            string rechargeevents = "";
            // Only the tables with generated IDs differ by provider: identity on SQL Server,
            // AUTO_INCREMENT on MySQL, and SQLite's integer primary key, which takes an automatic
            // value when omitted.
            switch (m_dbType)
            {
                case WelvevikDBType.Sql:
                    cart_name = @"CREATE TABLE CartName(ID integer primary key identity, cartname varchar(64))";
                    user_name = @"CREATE TABLE UserName (ID integer primary key identity, username varchar(64))";
                    rechargeevents = @"CREATE TABLE RechargeEvents(ID integer primary key identity ,CartID integer,StartRechargeTime DateTime, StartCapacity integer,EndRechargeTime DateTime, EndCapacity integer)";
                    break;
                case WelvevikDBType.mySql:
                    cart_name = @"CREATE TABLE CartName (ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, cartname varchar(64))";
                    user_name = @"CREATE TABLE UserName (ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, username varchar(64))";
                    rechargeevents = @"CREATE TABLE RechargeEvents(ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,CartID integer,StartRechargeTime DateTime, StartCapacity integer,EndRechargeTime DateTime, EndCapacity integer)";
                    break;
                case WelvevikDBType.Sqlite:
                    cart_name = @"CREATE TABLE CartName(ID integer primary key , cartname varchar(64))";
                    user_name = @"CREATE TABLE UserName (ID integer primary key, username varchar(64))";
                    rechargeevents = @"CREATE TABLE RechargeEvents(ID integer primary key ,CartID integer,StartRechargeTime DateTime, StartCapacity integer,EndRechargeTime DateTime, EndCapacity integer)";
                    break;
            }
            // A lookup table holding the eight status rows inserted below, with IDs 1 to 8.
            string cart_status = "CREATE TABLE CartStatus(cartStatusID integer, statu varchar(64), Status varchar(64))";

            string insert_status1 = "INSERT INTO CartStatus(cartStatusID,statu,Status ) VALUES(1,'More_1_Hr','More than 1 hour offline')";
            string insert_status2 = "INSERT INTO CartStatus(cartStatusID,statu,Status ) VALUES(2,'More_4_Hrs','More than 4 hours offline')";
            string insert_status3 = "INSERT INTO CartStatus(cartStatusID,statu,Status ) VALUES(3,'Off_Line','Offline')";
            string insert_status4 = "INSERT INTO CartStatus(cartStatusID,statu,Status ) VALUES(4,'Repl_Batt','Battery replacement')";
            string insert_status5 = "INSERT INTO CartStatus(cartStatusID,statu,Status ) VALUES(5,'Batt_Low','Battery Low')";
            string insert_status6 = "INSERT INTO CartStatus(cartStatusID,statu,Status ) VALUES(6,'Recharging','Recharging')";
            string insert_status7 = "INSERT INTO CartStatus(cartStatusID,statu,Status ) VALUES(7,'On_Line','Online')";
            string insert_status8 = "INSERT INTO CartStatus(cartStatusID,statu,Status ) VALUES(8,'No_USB','NO USB')";

            if (m_bConnected)
            {
                try
                {
                    // One command object runs every statement in order by changing CommandText.
                    // The first failure skips the rest and leaves earlier tables in place.
                    // VerifyDB judges readiness by CartsInfo alone, which is created first here,
                    // so this method is not called again once that table exists.
                    switch (m_dbType)
                    {
                        case WelvevikDBType.Sqlite:
                            litecommd = liteconn.CreateCommand();
                            litecommd.CommandText = cart_info;
                            litecommd.ExecuteNonQuery();


                            litecommd.CommandText = battery_stats;
                            litecommd.ExecuteNonQuery();


                            litecommd.CommandText = rechargeevents;
                            litecommd.ExecuteNonQuery();

                            litecommd.CommandText = cart_name;
                            litecommd.ExecuteNonQuery();

                            litecommd.CommandText = user_name;
                            litecommd.ExecuteNonQuery();

                            litecommd.CommandText = cart_status;
                            litecommd.ExecuteNonQuery();


                            litecommd.CommandText = insert_status1;
                            litecommd.ExecuteNonQuery();

                            litecommd.CommandText = insert_status2;
                            litecommd.ExecuteNonQuery();

                            litecommd.CommandText = insert_status3;
                            litecommd.ExecuteNonQuery();

                            litecommd.CommandText = insert_status4;
                            litecommd.ExecuteNonQuery();


                            litecommd.CommandText = insert_status5;
                            litecommd.ExecuteNonQuery();

                            litecommd.CommandText = insert_status6;
                            litecommd.ExecuteNonQuery();

                            litecommd.CommandText = insert_status7;
                            litecommd.ExecuteNonQuery();

                            litecommd.CommandText = insert_status8;
                            litecommd.ExecuteNonQuery();

                            break;
                        case WelvevikDBType.Sql:
                            commd = conn.CreateCommand();
                            commd.CommandText = cart_info;
                            commd.ExecuteNonQuery();

                            commd.CommandText = battery_stats;
                            commd.ExecuteNonQuery();

                            commd.CommandText = rechargeevents;
                            commd.ExecuteNonQuery();

                            commd.CommandText = cart_name;
                            commd.ExecuteNonQuery();

                            commd.CommandText = user_name;
                            commd.ExecuteNonQuery();

                            commd.CommandText = cart_status;
                            commd.ExecuteNonQuery();


                            commd.CommandText = insert_status1;
                            commd.ExecuteNonQuery();

                            commd.CommandText = insert_status2;
                            commd.ExecuteNonQuery();

                            commd.CommandText = insert_status3;
                            commd.ExecuteNonQuery();

                            commd.CommandText = insert_status4;
                            commd.ExecuteNonQuery();


                            commd.CommandText = insert_status5;
                            commd.ExecuteNonQuery();

                            commd.CommandText = insert_status6;
                            commd.ExecuteNonQuery();

                            commd.CommandText = insert_status7;
                            commd.ExecuteNonQuery();

                            commd.CommandText = insert_status8;
                            commd.ExecuteNonQuery();
                            break;
                        case WelvevikDBType.mySql:
                            mycommd = myconn.CreateCommand();
                            mycommd.CommandText = cart_info;
                            mycommd.ExecuteNonQuery();

                            mycommd.CommandText = battery_stats;
                            mycommd.ExecuteNonQuery();

                            mycommd.CommandText = rechargeevents;
                            mycommd.ExecuteNonQuery();

                            mycommd.CommandText = cart_name;
                            mycommd.ExecuteNonQuery();

                            mycommd.CommandText = user_name;
                            mycommd.ExecuteNonQuery();

                            mycommd.CommandText = cart_status;
                            mycommd.ExecuteNonQuery();


                            mycommd.CommandText = insert_status1;
                            mycommd.ExecuteNonQuery();

                            mycommd.CommandText = insert_status2;
                            mycommd.ExecuteNonQuery();

                            mycommd.CommandText = insert_status3;
                            mycommd.ExecuteNonQuery();

                            mycommd.CommandText = insert_status4;
                            mycommd.ExecuteNonQuery();


                            mycommd.CommandText = insert_status5;
                            mycommd.ExecuteNonQuery();

                            mycommd.CommandText = insert_status6;
                            mycommd.ExecuteNonQuery();

                            mycommd.CommandText = insert_status7;
                            mycommd.ExecuteNonQuery();

                            mycommd.CommandText = insert_status8;
                            mycommd.ExecuteNonQuery();
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception e)
                {
                    // The message of the failing statement is kept, and the tables created before
                    // it remain.
                    m_lastError = e.Message;
                    bResult = false;
                }
            }
            return bResult;
        }
    } // end of class def

} // end of namespace
