/*
 * Runs a stored-procedure command inside its own transaction, turns exceptions into
 * CustomException, adds Oracle ref-cursor output parameters and prints a command's parameters
 * while debugging. BeginTran opens a new connection and executes the command. It then calls the
 * caller's callback, which can read output values; the string the callback returns decides whether
 * to commit and is also the result. SendException throws on every path, mapping Oracle errors by
 * their Number to a message and an ExceptionType.
 */
using System;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;
using System.Diagnostics;
using System.ServiceModel;
using Model;
using Oracle.ManagedDataAccess.Client;

namespace DataAccessLayer
{
    public static class Helper
    {
        /// <summary>
        /// The callback runs after execution but before commit or rollback, so it can read the
        /// command's output parameters while the transaction is still open.
        /// </summary>
        public static string BeginTran(this Database CurrentDatabase, DbCommand vDbCommand, Func<string> vCommitCondition)
        {
            string Result = null;

            using (DbConnection DbCon = CurrentDatabase.CreateConnection())
            {
                DbCon.Open();
                DbTransaction DbTran = DbCon.BeginTransaction();

                try
                {
                    CurrentDatabase.ExecuteNonQuery(vDbCommand, DbTran);

                    Result = vCommitCondition();

                    // Only a result that starts with one of these five prefixes commits; any other
                    // text rolls back but is still returned. For example, "99 saved" commits and
                    // "01 failed" rolls back.
                    if (Result.StartsWith("99") || Result.StartsWith("98") || Result.StartsWith("97") || Result.StartsWith("96") || Result.StartsWith("95"))
                        DbTran.Commit();
                    else
                        DbTran.Rollback();
                }
                catch (Exception ex)
                {
                    // If the failure happened before the callback produced a result, the original
                    // exception message is sent; otherwise the callback's result text replaces it.
                    if (Result == null)
                        throw new System.ServiceModel.FaultException(ex.Message);
                    throw new System.ServiceModel.FaultException(Result);
                }
                DbCon.Close();
            }
            return Result;
        }

        public static void SendException(this Exception ex)
        {

            // The exception type is matched by its full name and Number is read dynamically, so
            // the Oracle exception type is never referenced by type here.
            if (ex.GetType().FullName == "Oracle.ManagedDataAccess.Client.OracleException")
            {
                dynamic OracleEx = ex;
                if (OracleEx.Number == 1017)
                    throw new CustomException("Error", "Invalid Username or Password. Please try again.", Settings.ExceptionType.Validation);
                else if (OracleEx.Number == 1031)
                    throw new CustomException("Error", "Insufficient privileges. Contact to Addministrator.", Settings.ExceptionType.Validation);
                else if (OracleEx.Number == 6550)
                {
                    if (ex.Message.Contains("insufficient privilege to access object"))
                        throw new CustomException("Error", "Insufficient privileges. Contact to Addministrator.", Settings.ExceptionType.Validation);
                    // A 6550 error without the privilege text passes its own message through as an
                    // Error.
                    throw new CustomException("Error", ex.Message, Settings.ExceptionType.Error);
                }
                else if (OracleEx.Number == 28000)
                    throw new CustomException("Error", "User Account is locked. Contact to Administrator.", Settings.ExceptionType.Validation);
                else if (OracleEx.Number == 28001)
                    throw new CustomException("Error", "The password has expired.", Settings.ExceptionType.Error);
                throw new CustomException("Error", ex.Message, Settings.ExceptionType.Error);
            }
            // Any exception that is not from Oracle becomes a Warning with its own message,
            // including the FaultException that BeginTran throws.
            throw new CustomException("Error", ex.Message, Settings.ExceptionType.Warning);

        }

        public static void AddCursor(ref DbCommand DbCommand, string CursorName)
        {
            var Paramter = DbCommand.CreateParameter();

            Paramter.Direction = ParameterDirection.Output;
            Paramter.DbType = DbType.Object;
            Paramter.ParameterName = CursorName;
            // OracleDbType is set by reflection, so the command's parameters must have that
            // property; otherwise GetProperty returns null and this line throws.
            Paramter.GetType().GetProperty("OracleDbType").GetSetMethod().Invoke(Paramter, new object[] { OracleDbType.RefCursor });
            DbCommand.Parameters.Add(Paramter);
        }
        internal static void AnalyseParameter(this DbCommand DbCommand)
        {
            string strParameters;
            DbParameter oPrm;
            int intCounter;

            strParameters = "PROCEDURE NAME : " + DbCommand.CommandText + Environment.NewLine + "PARAMETERS :" + Environment.NewLine;
            intCounter = 0;
            while (intCounter < DbCommand.Parameters.Count)
            {
                oPrm = DbCommand.Parameters[intCounter];
                strParameters = strParameters + Convert.ToString(oPrm.Direction).Trim() + "->" + Convert.ToString(oPrm.ParameterName).Trim() + " = " + Convert.ToString(oPrm.Value).Trim() + Environment.NewLine;
                intCounter++;
            }
            Debug.WriteLine(strParameters);
            // Breaks into an attached debugger after the procedure name and every parameter's
            // direction, name and value have been written to debug output.
            Debugger.Break();
        }
    }

}
