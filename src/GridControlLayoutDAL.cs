/*
 * Stores and reads per-user saved grid layouts in tbluserlayoutconfig. Rows are keyed by the login
 * name, a grid key (CKEY) and a numeric layout id, and the layout itself is held as binary data.
 * Adding assigns the next id and inserts the row as not default. The read methods return one
 * layout's bytes, the user's default layout for a key, or a listing of the user's layouts for a
 * key. Making a layout default first resets the user's flags for that key to 'N' and then sets the
 * chosen row to 'Y'. Errors are passed to Helper.SendException instead of being thrown.
 */
using System;
using System.Data;
using System.Data.Common;
using Model;
using Model.User;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace DataAccessLayer
{
    public sealed class GridControlLayoutDAL : DALBase
    {

        public GridControlLayoutDAL(modUsers oUser)
            : base(oUser)
        {
        }

        /// <summary>
        /// Returns the affected row count as text, "1" for a successful insert, or an empty string
        /// when an exception was handled. The new id is also written back into vGridControlLayout
        /// for the caller.
        /// </summary>
        public string AddUserLayoutConfig(GridControlLayoutSC vGridControlLayout)
        {
            DbCommand cmd = null;
            string strsql = string.Empty;
            string strResult = string.Empty;

            try
            {
                // The id is one more than the table-wide maximum. For example, a maximum of 7
                // gives 8, and an empty table gives NVL 0, so the id is 1.
                strsql = "select NVL(MAX(t.NLAYOUTID),0) from tbluserlayoutconfig t";
                cmd = CurrentDatabase.GetSqlStringCommand(strsql);
                vGridControlLayout.NLAYOUTID = int.Parse(CurrentDatabase.ExecuteScalar(cmd).ToString()) + 1;

                strsql = @"Insert into tbluserlayoutconfig(CUSER,NLAYOUTID,CKEY,CLAYOUTNAME,CLAYOUTDESCRIPTION,CVALUE,CDEFAULT)" +
                            " values(:1, :2, :3, :4, :5, :6,:7)";

                cmd = CurrentDatabase.GetSqlStringCommand(strsql);
                CurrentDatabase.AddInParameter(cmd, ":1", DbType.String, user.LoginName);
                CurrentDatabase.AddInParameter(cmd, ":2", DbType.Int32, vGridControlLayout.NLAYOUTID);
                CurrentDatabase.AddInParameter(cmd, ":3", DbType.String, vGridControlLayout.CKEY);
                CurrentDatabase.AddInParameter(cmd, ":4", DbType.String, vGridControlLayout.CLAYOUTNAME);
                CurrentDatabase.AddInParameter(cmd, ":5", DbType.String, vGridControlLayout.CLAYOUTDESCRIPTION);
                // The layout bytes are bound through DALDatabase.AddBLOB rather than
                // AddInParameter.
                DALDatabase.AddBLOB(CurrentDatabase, cmd, ":6", vGridControlLayout.BVALUE);
                // New layouts start as non-default. Only UpdateDefaultLayoutConfig sets 'Y'.
                CurrentDatabase.AddInParameter(cmd, ":7", DbType.String, "N");

                strResult = Convert.ToString(CurrentDatabase.ExecuteNonQuery(cmd));
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }
            return strResult;
        }

        public string DeleteUserLayoutConfig(GridControlLayoutSC vGridControlLayout)
        {
            DbCommand cmd = null;
            string strsql = string.Empty;
            string strResult = string.Empty;

            try
            {
                // Matches on both the login and the id, so a user can delete only their own rows.
                strsql = @"delete from tbluserlayoutconfig t where t.CUSER=:1 and t.NLAYOUTID = :2";

                DbCommand _deleteCmd = CurrentDatabase.GetSqlStringCommand(strsql);
                CurrentDatabase.AddInParameter(_deleteCmd, ":1", DbType.String, user.LoginName);
                CurrentDatabase.AddInParameter(_deleteCmd, ":2", DbType.Int32, vGridControlLayout.NLAYOUTID);

                int result = CurrentDatabase.ExecuteNonQuery(_deleteCmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }
            return strResult;
        }

        /// <summary>
        /// Reads the binary CVALUE of one of the user's layouts. When no row matches, ExecuteScalar
        /// yields null, and the method returns null.
        /// </summary>
        public byte[] GetLayoutConfigStream(GridControlLayoutSC vGridControlLayout)
        {
            byte[] bytes = null;
            string strsql = string.Empty;

            try
            {
                strsql = @"select t.CVALUE from tbluserlayoutconfig t where t.CUSER=:1 and t.NLAYOUTID = :2";

                DbCommand _deleteCmd = CurrentDatabase.GetSqlStringCommand(strsql);
                CurrentDatabase.AddInParameter(_deleteCmd, ":1", DbType.String, user.LoginName);
                CurrentDatabase.AddInParameter(_deleteCmd, ":2", DbType.Int32, vGridControlLayout.NLAYOUTID);
                bytes = (byte[])CurrentDatabase.ExecuteScalar(_deleteCmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return bytes;
        }

        /// <summary>
        /// Returns a table of CVALUE blobs for the user's rows under this key that are flagged 'Y'.
        /// The table can be empty when no default has been set.
        /// </summary>
        public DataTable LoadDefaultLayout(string vKey)
        {
            DataSet dsDefLayout = null;
            string strsql = string.Empty;
            try
            {
                strsql = @"select t.CVALUE from tbluserlayoutconfig t where t.CUSER=:1 and  t.CKEY =:2 and t.CDEFAULT = :3";

                DbCommand _deleteCmd = CurrentDatabase.GetSqlStringCommand(strsql);
                CurrentDatabase.AddInParameter(_deleteCmd, ":1", DbType.String, user.LoginName);
                CurrentDatabase.AddInParameter(_deleteCmd, ":2", DbType.String, vKey);
                CurrentDatabase.AddInParameter(_deleteCmd, ":3", DbType.String, "Y");
                dsDefLayout = CurrentDatabase.ExecuteDataSet(_deleteCmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dsDefLayout.Tables[0];
        }

        /// <summary>
        /// Lists the description, name, id and default flag of each of the user's layouts for a
        /// key, without the binary value.
        /// </summary>
        public DataTable GetAllLayoutConfigDetails(string vKey)
        {
            DataSet dsLayoutDetails = null;
            string strsql = string.Empty;
            try
            {
                strsql = @"select t.CLAYOUTDESCRIPTION,t.CLAYOUTNAME,t.NLAYOUTID,t.CDEFAULT from tbluserlayoutconfig t where t.CKEY =:1 and t.CUSER=:2";

                DbCommand _deleteCmd = CurrentDatabase.GetSqlStringCommand(strsql);
                CurrentDatabase.AddInParameter(_deleteCmd, ":1", DbType.String, vKey);
                CurrentDatabase.AddInParameter(_deleteCmd, ":2", DbType.String, user.LoginName);
                dsLayoutDetails = CurrentDatabase.ExecuteDataSet(_deleteCmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dsLayoutDetails.Tables[0];
        }

        /// <summary>
        /// Resets every layout of the current user under this key to 'N'. UpdateDefaultLayoutConfig
        /// calls it before flagging a new default.
        /// </summary>
        public void ClearAllDefaultLayoutConfig(string vKey)
        {
            string strsql = string.Empty;
            DbCommand cmd = null;
            try
            {
                strsql = @"update tbluserlayoutconfig t set t.CDEFAULT='N' where t.CKEY =:1 and t.CUSER=:2";
                cmd = CurrentDatabase.GetSqlStringCommand(strsql);
                CurrentDatabase.AddInParameter(cmd, ":1", DbType.String, vKey);
                CurrentDatabase.AddInParameter(cmd, ":2", DbType.String, user.LoginName);
                CurrentDatabase.ExecuteNonQuery(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }
        }

        /// <summary>
        /// The clear must run before the 'Y' update, because running it afterwards would reset the
        /// newly chosen layout as well. The two updates are separate commands. The method returns
        /// the second update's row count as text.
        /// </summary>
        public string UpdateDefaultLayoutConfig(GridControlLayoutSC vGridControlLayout)
        {
            string strsql = string.Empty;
            string strResult = string.Empty;

            try
            {
                ClearAllDefaultLayoutConfig(vGridControlLayout.CKEY);

                // This update matches on key and id only, not on the user. Ids come from the
                // table-wide counter in AddUserLayoutConfig.
                strsql = @"update tbluserlayoutconfig t set t.CDEFAULT='Y' where t.CKEY =:1 and t.NLAYOUTID=:2";

                DbCommand _deleteCmd = CurrentDatabase.GetSqlStringCommand(strsql);
                CurrentDatabase.AddInParameter(_deleteCmd, ":1", DbType.String, vGridControlLayout.CKEY);
                CurrentDatabase.AddInParameter(_deleteCmd, ":2", DbType.Int32, vGridControlLayout.NLAYOUTID);
                strResult = Convert.ToString(CurrentDatabase.ExecuteNonQuery(_deleteCmd));
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return strResult;
        }
    }

}
