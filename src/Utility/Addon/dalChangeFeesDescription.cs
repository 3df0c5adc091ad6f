/*
 * Reads the fee description table for display and saves fee descriptions from a file through
 * SP_CHANGEFEESDESCRIPTION, returning its ORESULT text.
 */
#region using directives

using System;
using System.Data;
using System.Text;
using DataAccessLayer;
using Model.User;
using Oracle.ManagedDataAccess.Client;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;


#endregion

namespace DataAccessLayer.Utility.Addon
{
	public class dalChangeFeesDescription : DALBase
	{
        public dalChangeFeesDescription( modUsers user)
            : base(user)
        {

        }
        /// <summary>
        /// Returns every tbldpclfees row ordered by nfeescode. Decode shows capplyservicetax 'Y' as
        /// 'Yes' and any other value, including null, as 'No'. A database error is caught and
        /// handed to Helper.SendException.
        /// </summary>
        public DataTable getFeesDescription()
        {
            DataSet ds = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Select cfeesdescription, cnewfeesdescription, Decode(capplyservicetax, 'Y', 'Yes', 'No') as capplyservicetax, ");
                sb.Append(" nfeescode From tbldpclfees Order By nfeescode ");
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception e) {
                Helper.SendException(e);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Sends action "U", the user's firm number and file directory, and FileName to
        /// SP_CHANGEFEESDESCRIPTION. The text parameters here use DbType.String rather than
        /// AnsiString.
        /// </summary>
        public string saveFeesDescription(string FileName)
        {
            string result = string.Empty;
            DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_CHANGEFEESDESCRIPTION");
            CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
            CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.String, "U");
            CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "ICDIRECTORY", DbType.String, user.DBFileDirectory);
            CurrentDatabase.AddInParameter(cmd, "ICFILENAME", DbType.String, FileName);
            // The delegate reads ORESULT. What Helper.BeginTran returns is trimmed and becomes the
            // result.
            result = Helper.BeginTran(CurrentDatabase, cmd, delegate
            {
                result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));
                return result;
            });
            return result.Trim();
        }
	}
}
