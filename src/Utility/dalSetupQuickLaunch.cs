/*
 * Clears the quick launch flag on every menu row of the current operator and firm, then sets it
 * again for each supplied menu entry with a non-blank ID. Both updates run in one Oracle
 * transaction, and the second uses array binding so a single command updates all the entries. Any
 * exception rolls back both updates and is passed to Helper.SendException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Model.User;
using System.Data.Common;
using Oracle.ManagedDataAccess.Client;


namespace DataAccessLayer.Utility
{
    public class dalSetupQuickLaunch : DALBase
    {
        public dalSetupQuickLaunch(modUsers user) : base(user)
        {
        }
        public string UpdateQuickLaunchOption(List<modMenu> mQuickLaunchlist)
        {
            string pstrMessage = string.Empty;

            var objConnection = DBConnection.OraConnection(DBConnection.getConnectionString(user));

            objConnection.Open();

            dynamic objCommand = objConnection.CreateCommand();

            dynamic objTransaction;

            // Both statements share this transaction, so the reset and the new flags are committed
            // together or not at all.
            objTransaction = objConnection.BeginTransaction();

            objCommand.Transaction = objTransaction;

            int intRowsAffected;

            try
            {
                // Resetting every row first means menu entries absent from the list end up with
                // 'N'.
                objCommand.CommandText = " update tblmenu t set t.cquicklaunch='N' ";

                string strWCondition = "where t.coperator=:i_Operator ";

                objCommand.CommandText += strWCondition;

                strWCondition = string.Format(" and t.nfirmnumber={0} ", user.FirmNumber);

                objCommand.CommandText += strWCondition;

                objCommand.CommandType = CommandType.Text;

                // Binding by name matters because the second statement adds :i_IndexNumber before
                // :i_ID, while its text uses them in the opposite order.
                objCommand.BindByName = true;

                objCommand.Parameters.Add(":i_Operator", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), user.LoginName, ParameterDirection.Input);

                intRowsAffected = objCommand.ExecuteNonQuery();

                // Clearing stops the scalar :i_Operator from this statement reaching the
                // array-bound statement below.
                objCommand.Parameters.Clear();

                // With no entry carrying a non-blank ID, only the reset runs before the commit.
                if (mQuickLaunchlist.Any(x => !string.IsNullOrWhiteSpace(x.ID)))
                {
                    objCommand.CommandText = " update tblmenu t set t.cquicklaunch = :i_ID ";

                    objCommand.CommandText += " where t.nindexnumber = :i_IndexNumber ";

                    strWCondition = " and t.coperator= :i_Operator ";

                    objCommand.CommandText += strWCondition;

                    strWCondition = string.Format(" and t.nfirmnumber={0} ", user.FirmNumber);

                    objCommand.CommandText += strWCondition;

                    objCommand.CommandType = CommandType.Text;

                    objCommand.BindByName = true;

                    // The statement executes once per array element, so with three entries that
                    // have IDs, every bound array below must hold three values.
                    objCommand.ArrayBindCount = mQuickLaunchlist.Where(x => !string.IsNullOrWhiteSpace(x.ID)).Count();

                    // A non-numeric ID makes Convert.ToInt32 throw, which is caught below and
                    // rolls back the reset as well.
                    objCommand.Parameters.Add(":i_IndexNumber", Enum.Parse(DBConnection.OraDbType(), "Int32"), mQuickLaunchlist.Where(x => !string.IsNullOrWhiteSpace(x.ID)).Select(x => Convert.ToInt32(x.ID)).ToArray(), ParameterDirection.Input);

                    objCommand.Parameters.Add(":i_ID", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), mQuickLaunchlist.Where(x => !string.IsNullOrWhiteSpace(x.ID)).Select(x => x.CQUICKLAUNCHID).ToArray(), ParameterDirection.Input);

                    // The login name is repeated once per row because every array-bound parameter
                    // needs ArrayBindCount values.
                    objCommand.Parameters.Add(":i_Operator", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), mQuickLaunchlist.Where(x => !string.IsNullOrWhiteSpace(x.ID)).Select(x => user.LoginName).ToArray(), ParameterDirection.Input);

                    intRowsAffected = objCommand.ExecuteNonQuery();

                    objCommand.Parameters.Clear();
                }

                objTransaction.Commit();
            }
            catch (Exception e)
            {
                objTransaction.Rollback();

                Helper.SendException(e);
            }
            finally
            {
                objCommand.Dispose();
                objTransaction.Dispose();
                objConnection.Close();
                objConnection.Dispose();
            }
            pstrMessage = "Records Saved Successfully.";

            return pstrMessage;
        }
    }
}
