/*
 * Builds Oracle connections, data adapters, provider factories and Enterprise Library Database
 * objects for the data layer, all through static members. Connection strings are composed from a
 * user's data source, login name and password, with pooling switched off. When a connection is
 * created with FireEvent, its info messages reach a handler that stores the text after the first
 * colon in the shared static MessageInfo, so each new message overwrites the last one from any
 * connection. ExecuteReader lends the inner reader of a DataReaderWrapper to a callback and
 * disposes the wrapper afterwards.
 */
using System;

using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DataAccessLayer;
using Model.User;
using Oracle.ManagedDataAccess.Client;
using CYLEDOR.DAL;
using Model.Helper;

namespace DataAccessLayer
{
    /// <summary>
    /// This Class for Database Connectivity.
    /// </summary>
    public static class DBConnection
    {
        /// <summary>
        /// Static and shared by every caller; holds the latest trimmed info message, or an empty
        /// string.
        /// </summary>
        public static String MessageInfo;

        /// <summary>
        /// The connection is created but not opened; any exception is logged and null is returned,
        /// so callers must check for null.
        /// </summary>
        public static dynamic OraConnection(string ConnectionString, bool FireEvent = false)
        {
            try
            {
                var loOracleConnection = new OracleConnection();
                loOracleConnection.ConnectionString = ConnectionString;
                // The handler unsubscribes itself on the first message, so only one message per
                // connection is captured.
                if(FireEvent) loOracleConnection.InfoMessage += new OracleInfoMessageEventHandler(loOracleConnection_InfoMessage);
                return loOracleConnection;
            }
            catch(Exception ex)
            {
                CYLEDOR.DAL.SELVOTECException.WriteErrorLog(ex, "");
                return null;
            }
        }
               
        public static Object OraAdapter(dynamic OraCommand)
        {
            // The cast throws InvalidCastException when the argument is not an OracleCommand.
            return new OracleDataAdapter((OracleCommand)OraCommand);
        }
        
        public static void loOracleConnection_InfoMessage(object sender, OracleInfoMessageEventArgs eventArgs)
        {            
            (sender as OracleConnection).InfoMessage -= new OracleInfoMessageEventHandler(loOracleConnection_InfoMessage);
            
            if (!String.IsNullOrWhiteSpace(eventArgs.Message))
            {
                    // The text after the first colon is kept, so "ABC-1: done" becomes "done";
                    // with no colon, IndexOf gives -1 and the whole message is kept.
                    MessageInfo = eventArgs.Message.Substring(eventArgs.Message.IndexOf(":") + 1).Trim();
            }
            else
            {
                MessageInfo = String.Empty;
            }
        }

        public static dynamic OraDbType()
        {
            Object loOracleEnum;
            // Returns the OracleDbType Type object itself, not an enum value.
            loOracleEnum = typeof(OracleDbType);
            return loOracleEnum;
        }

        public static DbProviderFactory GetDbProvider()
        {
            try
            {
                dynamic loOraDbProvider = new OracleClientFactory();
                return (DbProviderFactory)loOraDbProvider;
            }
            catch(Exception ex)
            {
                CYLEDOR.DAL.SELVOTECException.WriteErrorLog(ex, "");
                return null;
            }            
        }

        public static Database GetDatabase(modUsers oUser)
        {
            try
            {
                // Unlike getConnectionString, the password here is placed into the string exactly
                // as given.
                string conn;
                conn = string.Format("Data Source={0};User Id={1};Password={2};Pooling=FALSE;", oUser.DataString, oUser.LoginName, oUser.Password);//Password decripted before it coming
                Database loDatabase = new GenericDatabase(conn, GetDbProvider());
                return loDatabase;
            }
            catch
            {
                return null;
            }
        }

        public static string getConnectionString(modUsers oUser)
        {
            try
            {
                // The stored password is decrypted first; if Decrypt or the formatting throws,
                // null is returned instead of a string.
                string strConn = string.Format("Data Source={0};User Id={1};Password={2};Pooling=FALSE;", oUser.DataString, oUser.LoginName, EncryptionUtility.Decrypt(oUser.Password));
                return strConn;
            }
            catch
            {
                return null;
            }
        }

        public static Database GetDatabase(String _ConnectionString)
        {
            try
            {
                Database loDatabase = new GenericDatabase(_ConnectionString, GetDbProvider());
                return loDatabase;
            }
            catch
            {
                return null;
            }
        }

        internal static void ExecuteReader(this Database currentDatabase, DbCommand DbCommand, DALBase.BorrowReader vBorrowReader)
        {
            // The borrowed reader is valid only inside the callback, because the using block
            // disposes the wrapper once vBorrowReader returns.
            using (DataReaderWrapper oDataReaderWrapper = currentDatabase.ExecuteReader(DbCommand) as DataReaderWrapper)
            {
                DbDataReader borrowedReader = oDataReaderWrapper.InnerReader as DbDataReader;
                vBorrowReader(borrowedReader);
            }
        }
    }
}
