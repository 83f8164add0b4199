/*
 * Wraps a data reader from SQLite, SQL Server or MySQL behind one set of calls, picking the
 * provider by the type given to the constructor. The caller must pass the matching provider reader
 * to setReader before calling Read, the getters or Close. Every method switches on the stored type
 * and uses only that provider's field, while the other two fields stay null.
 */
using System;
using System.Text;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data.Common;
using MySql.Data.MySqlClient;

namespace DalraLix
{
    public class WelvevikDataReader
    {
        /// <summary>
        /// Only setReader assigns these fields, and it sets only the one that matches m_dbType.
        /// </summary>
        protected SQLiteDataReader litedataReadr;
        protected SqlDataReader dataReadr;
        protected MySqlDataReader mydataReadr;
        protected WelvevikDBType m_dbType;

        public WelvevikDataReader(WelvevikDBType dbtype)
        {
            m_dbType = dbtype;
        }
        internal WelvevikDBType getDBType()
        {
            return m_dbType;
        }
        /// <summary>
        /// The object is cast to the provider type for m_dbType, so a reader from another provider
        /// throws InvalidCastException. For an unknown type the object is dropped.
        /// </summary>
        internal void setReader(Object reader)
        {
            switch (m_dbType)
            {
                case WelvevikDBType.Sqlite:
                    litedataReadr = (SQLiteDataReader)reader;
                    break;
                case WelvevikDBType.Sql:
                    dataReadr = (SqlDataReader)reader;
                    break;
                case WelvevikDBType.mySql:
                    mydataReadr = (MySqlDataReader)reader;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns false for an unknown type, which a read loop treats the same as having no more
        /// rows.
        /// </summary>
        internal bool Read()
        {
            switch (m_dbType)
            {
                case WelvevikDBType.Sqlite:
                    return litedataReadr.Read();
                case WelvevikDBType.Sql:
                    return dataReadr.Read();
                case WelvevikDBType.mySql: return mydataReadr.Read();
                default:
                    break;
            }
            return false;
        }
        internal int GetInt32(int i)
        {
            switch (m_dbType)
            {
                case WelvevikDBType.Sqlite:
                    return litedataReadr.GetInt32(i);
                case WelvevikDBType.Sql:
                    return dataReadr.GetInt32(i);
                case WelvevikDBType.mySql:
                    return mydataReadr.GetInt32(i);
                default:
                    break;
            }
            // For an unknown type this returns -1, the same value a column holding -1 yields;
            // GetInt64 behaves the same way.
            return -1;
        }
        internal Int64 GetInt64(int i)
        {
            switch (m_dbType)
            {
                case WelvevikDBType.Sqlite:
                    return litedataReadr.GetInt64(i);
                case WelvevikDBType.Sql:
                    return dataReadr.GetInt64(i);
                case WelvevikDBType.mySql:
                    return mydataReadr.GetInt64(i);
                default:
                    break;
            }
            return -1;
        }
        /// <summary>
        /// Closes only the reader of the current type; for an unknown type it does nothing.
        /// </summary>
        internal void Close()
        {            
            switch (m_dbType)
            {
                case WelvevikDBType.Sqlite:
                    litedataReadr.Close();
                    break;
                case WelvevikDBType.Sql:
                    dataReadr.Close();
                    break;
                case WelvevikDBType.mySql:
                    mydataReadr.Close();
                    break;
                default:
                    break;
            }
            return;
        }
        internal string GetString(int i)
        {
            switch (m_dbType)
            {
                case WelvevikDBType.Sqlite:
                    return litedataReadr.GetString(i);
                case WelvevikDBType.Sql:
                    return dataReadr.GetString(i);
                case WelvevikDBType.mySql:
                    return mydataReadr.GetString(i);
                    
                default:
                    break;
            }
            // An unknown type yields an empty string rather than an exception.
            return "";
        }
    }
}
