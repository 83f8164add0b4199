/*
 * Stores and restores connection settings for one of three database types in a file, and lets a
 * user edit them through a dialog. PromptDBInfo loads the file, fills the dialog with the current
 * values, and on OK saves the edited ones. SaveInfo joins type, server, user and password with
 * '&', encrypts the text with DES, encodes it as Base64, and writes a length byte followed by the
 * ASCII text. LoadInfo reverses these steps with Decrypt and splits the result on '&'. Encrypt and
 * Decrypt both read the static key field, so they must see the same value.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography;
using MySql.Data.MySqlClient;


namespace DalraLix
{
    public class WelvevikDBInfo
    {
        public static string dbFile = "WelvevikDB.inf";
        /// <summary>
        /// Its UTF-8 bytes serve as both the DES key and the IV. DES takes an 8-byte key, so a
        /// value of any other byte length makes CreateEncryptor and CreateDecryptor throw.
        /// </summary>
        internal static string dbfkey = "CHANGEME"; 

		public string dbServerName;
		public string dbUser;
		public string dbPasswd;
        public WelvevikDBType dbt;
        /// <summary>
        /// SaveInfo does not write this field and LoadInfo does not read it, so it keeps this
        /// default unless code sets it.
        /// </summary>
        public string dbName = "WelvevikDatabase";
        internal string lastError = "";

        internal bool SaveInfo(string filename)
        {
            // The trailing '&' matters: Decrypt returns extra '\0' characters after the text, and
            // they fall into a fifth, ignored field instead of the password.
            string st = dbt.ToString() + "&" + dbServerName + "&" + dbUser + "&" + dbPasswd + "&";
            string st2 = Encrypt(st);
            string decs = Decrypt(st2);

            FileStream fs = File.Create(filename);
            // Base64 output is plain ASCII, so this encoding loses nothing.
            byte[] buff = System.Text.Encoding.ASCII.GetBytes(st2);
            fs.WriteByte((byte)(buff.Length));
            fs.Write(buff, 0, buff.Length);
            fs.Close();
            return true;
        }
        internal bool LoadInfo(string filename)
        {
            
            bool ret = false;
            byte[] theBytes = new byte[2048];
            string encostring = "";
            string decstring = "";

            try
            {
                char[] splitchar = { '&' };
                FileStream fss = File.Open(filename,FileMode.Open, FileAccess.Read);
                
                // The length byte wraps past 255, so the text is read to the end of the file.
                fss.ReadByte();
                int len = fss.Read(theBytes, 0, theBytes.Length - 1);
                fss.Close();
                // Only len bytes were filled, so the rest of the 2048-byte buffer stays zero and
                // the decoded string ends in '\0' characters. Decrypt trims these before Base64
                // decoding.
                theBytes[len] = 0;
                encostring = System.Text.Encoding.ASCII.GetString(theBytes);
                decstring = Decrypt(encostring);

                string[] flds = decstring.Split(splitchar);

                // A type string that matches none of the three names leaves dbt unchanged.
                string sdbt = flds[0];
                if (sdbt == "Sql") dbt = WelvevikDBType.Sql;
                else if (sdbt == "Sqlite") dbt = WelvevikDBType.Sqlite;
                else if (sdbt == "mySql") dbt = WelvevikDBType.mySql; 
                dbServerName = flds[1];
                dbUser = flds[2];
                dbPasswd = flds[3];

                ret = true;
            }
            catch (Exception ex)
            {
                // A missing file, bad Base64 or fewer than four fields ends up here. Fields
                // assigned before the failure stay set, and the method returns false.
                lastError = ex.Message;
            }


            return ret;

        }
        internal bool PromptDBInfo()
        {
            // The result is ignored: if loading fails, the dialog is filled with whatever the
            // fields already hold.
            LoadInfo(dbFile);

            DBPrompt dbp = new DBPrompt();
            dbp.m_dbt = dbt;
            dbp.m_dbServer = dbServerName;
            dbp.m_dbUser = dbUser;
            dbp.m_dbPasswd = dbPasswd;
            dbp.setVals();                    

            DialogResult r = dbp.ShowDialog();

            // Only an OK result rewrites the file. On cancel the fields keep the values LoadInfo
            // put in them.
            if (r == DialogResult.OK)
            {
                dbServerName = dbp.m_dbServer;
                dbUser = dbp.m_dbUser;
                dbPasswd = dbp.m_dbPasswd;
                dbt = dbp.m_dbt;
                SaveInfo(dbFile);

                return true;
            }
            return false;
        }

        public WelvevikDBInfo()
        {
        }

        private static string encrypttest;
        internal static string Encrypt(string data)
        {
            byte[] clearData = UTF8Encoding.UTF8.GetBytes(data);

            byte[] cryptedByteArray = new byte[0];
            byte[] allowedKey = UTF8Encoding.UTF8.GetBytes(dbfkey);
            MemoryStream dataStream = new MemoryStream(cryptedByteArray.Length);
            DESCryptoServiceProvider crypto = new DESCryptoServiceProvider();
            crypto.Padding = PaddingMode.PKCS7;
            // This uses the provider's default CBC mode with PKCS7 padding. For example, a 30-byte
            // string pads to 32 bytes, which Base64 turns into 44 characters.
            ICryptoTransform encryptor = crypto.CreateEncryptor(allowedKey, allowedKey);
            CryptoStream stream = new CryptoStream(dataStream, encryptor, CryptoStreamMode.Write);
            stream.Write(clearData, 0, clearData.Length);
            stream.FlushFinalBlock();
            crypto.Clear();
            cryptedByteArray = dataStream.ToArray();
            string encrypt64 = Convert.ToBase64String(cryptedByteArray);
            encrypttest = encrypt64;
            return encrypt64;
        }

        internal static string Decrypt(string data)
        {
            char[] charsToTrim = { '\0' };
            byte[] allowedKey = UTF8Encoding.UTF8.GetBytes(dbfkey);
            
            string data2 = data.Trim(charsToTrim);
            byte[] cryptedByteArray = Convert.FromBase64String(data2);
            // The buffer is sized to the ciphertext, which is at least as long as the plaintext.
            // After the padding is stripped, the unused tail stays zero and becomes '\0'
            // characters in the returned string.
            byte[] plainbytes = new byte[cryptedByteArray.Length];
            
            DESCryptoServiceProvider crypto = new DESCryptoServiceProvider();
            crypto.Padding = PaddingMode.PKCS7;
            MemoryStream dataStream = new MemoryStream(cryptedByteArray);
            ICryptoTransform descrypto = crypto.CreateDecryptor(allowedKey, allowedKey);
            CryptoStream stream = new CryptoStream(dataStream, descrypto, CryptoStreamMode.Read);
            
            stream.Read(plainbytes, 0, plainbytes.Length);
            string plains = UTF8Encoding.UTF8.GetString(plainbytes);
            
            
            return plains;
        }

    }

}
