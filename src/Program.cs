/*
 * Reads a SQLite connection string from the first command-line argument, test-opens it, then
 * reopens the database with that string and sets an empty password. The static fields carry the
 * string between the two steps, and each step swallows its own exceptions, so failures end
 * silently.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SQLite;

namespace CancelChapeDBPwd
{
    class Program
    {
        protected static DbProviderFactory _fact = null;
        protected static DbConnection _cnn = null;
        protected static DbConnectionStringBuilder _cnnstring = null;

        static void Main(string[] args)
        {
            // Without an argument nothing is opened.
            if (args.Length != 0)
            {
                InitialSQLite(args[0]);
                CancelDatabasePwd();
            }
        }

        private static void InitialSQLite(string connectionString)
        {
            try
            {
                _fact = SQLiteFactory.Instance;
                _cnn = _fact.CreateConnection();
                _cnn.ConnectionString = connectionString;
                _cnnstring = _fact.CreateConnectionStringBuilder();
                // If an earlier call throws, this builder stays null and the next step fails
                // inside its own try.
                _cnnstring.ConnectionString = connectionString;
                _cnn.Open();
                _cnn.Close();
            }
            catch (Exception ex)
            {
                _ = ex.Message;
            }
        }

        private static void CancelDatabasePwd()
        {
            try
            {
                // A fresh connection is built from the saved builder string, not from the test
                // connection.
                using (SQLiteConnection cnn = new SQLiteConnection(_cnnstring.ConnectionString))
                {
                    cnn.Open();
                    //setting the password to null or empty string you can remove it
                    cnn.ChangePassword("");
                }
            }
            catch (Exception ex)
            {
                _ = ex.Message;
            }
        }
    }
}
