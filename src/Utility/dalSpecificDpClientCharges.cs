/*
 * Reads and edits the current firm's rows in tblcdsldp, each pairing a CCDSLDPID with a
 * CCLIENTBOID. GetSpecificDpClientCharges returns every such row with its Oracle ROWID.
 * SetSpecificDpClientCharges inserts a row, or takes such a ROWID back as CROWID to update or
 * delete one. Each statement is restricted to the logged-in user's firm number.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Data;
using Model;

namespace DataAccessLayer.Utility
{
    public class dalSpecificDpClientCharges : DALBase
    {
        public dalSpecificDpClientCharges(Model.User.modUsers user) : base(user)
        { }

        public DataTable GetSpecificDpClientCharges()
        {

            DataSet ds = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                // ROWID is selected so the caller can hand it back as CROWID when editing or
                // deleting that row.
                sb.Append("select CCDSLDPID, CCLIENTBOID, ROWID from tblcdsldp");
                sb.Append(" WHERE nfirmnumber = " + user.FirmNumber);
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception Ex)
            {
                Helper.SendException(Ex);
            }
            return ds.Tables[0];
        }

        public string SetSpecificDpClientCharges(Model.Utility.modSpecificDpClientCharges vSpecificDpClientCharges)
        {
            string result = string.Empty;
            try
            {
                StringBuilder sb = new StringBuilder();
                // CACTION is compared case-sensitively; the firm number is written into the SQL
                // text, while the row values go through bind variables.
                if (vSpecificDpClientCharges.CACTION == "Add")
                {
                    sb.Append("Insert into tblcdsldp (NFIRMNUMBER, CCDSLDPID, CCLIENTBOID)");
                    sb.AppendFormat(" values ({0}, :CCDSLDPID, :CCLIENTBOID)", user.FirmNumber);
                }
                else if (vSpecificDpClientCharges.CACTION == "Edit")
                {
                    sb.Append("Update tblcdsldp Set ");
                    sb.Append(" CCDSLDPID = :CCDSLDPID,");
                    sb.Append(" CCLIENTBOID = :CCLIENTBOID");
                    sb.AppendFormat(" WHERE nfirmnumber = {0} And ROWID = :CROWID", user.FirmNumber);
                }
                else if (vSpecificDpClientCharges.CACTION == "Delete")
                {
                    sb.Append("Delete From tblcdsldp ");
                    sb.AppendFormat(" WHERE nfirmnumber = {0} And ROWID = :CROWID", user.FirmNumber);
                }
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(sb.ToString());
                if (vSpecificDpClientCharges.CACTION == "Add" || vSpecificDpClientCharges.CACTION == "Edit")
                {
                    // A null value is bound as DBNull.Value, which stores NULL in the column.
                    CurrentDatabase.AddInParameter(cmd, "CCDSLDPID", DbType.String, (object)vSpecificDpClientCharges.CCDSLDPID ?? DBNull.Value);
                    CurrentDatabase.AddInParameter(cmd, "CCLIENTBOID", DbType.String, (object)vSpecificDpClientCharges.CCLIENTBOID ?? DBNull.Value);
                }
                // Edit and Delete both locate the row by identifier; Add has no WHERE clause and
                // binds none.
                if (vSpecificDpClientCharges.CACTION == "Edit" || vSpecificDpClientCharges.CACTION == "Delete")
                {
                    CurrentDatabase.AddInParameter(cmd, "CROWID", DbType.String, (object)vSpecificDpClientCharges.CROWID ?? DBNull.Value);
                }
                int intresults = CurrentDatabase.ExecuteNonQuery(cmd);
                // Success is reported only when at least one row changed. For example, an Edit
                // whose ROWID no longer exists or belongs to another firm affects 0 rows and
                // returns the empty string. All three actions share the same success text.
                if (intresults > 0) result = "99~Record Updated Successfully";
            }
            catch (Exception Ex)
            {
                Helper.SendException(Ex);
            }
            return result;
        }
    }
}
