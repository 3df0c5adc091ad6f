/*
 * Reads and saves a user's profile settings in tblprofile for the current firm and login, using
 * the user and CurrentDatabase that DALBase supplies. getProfileDetail runs a text query and
 * returns its first result table. SaveProfileDetail passes the edited settings to a stored
 * procedure through Helper.BeginTran and returns the procedure's trimmed output message. In both
 * methods, exceptions go to Helper.SendException and are not rethrown.
 */
using DataAccessLayer.Utility;
using Model.Utility;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Data;
using System.Data.Common;
using System.Text;

namespace DataAccessLayer.Utility
{
    public class dalProfileSetup : DALBase
    {
        /// <summary>
        /// Passes the user to DALBase, which provides the user and CurrentDatabase that both
        /// methods read.
        /// </summary>
        public dalProfileSetup(Model.User.modUsers oUser)
            : base(oUser)
        {

        }
        public DataTable getProfileDetail()
        {
            DataSet ds = null;
            StringBuilder sbSql = new StringBuilder();
            try
            {
                sbSql.Append("Select NFIRMNUMBER	,CUSERID, NSMSPROVIDER	,NMASTERSORTING	,NREPORTSORTING	,CDOWNLOADDIRECTORY	,");
                sbSql.Append(" CSMSUSER	,CSMSPASSWORD	,CSMSFROM	,CSHOWINSTDET	,");
                sbSql.Append(" CAUTOSAVE	,CEXPORTDIRECTORY	from tblprofile ");
                // The firm number is formatted into the query text, while the login name is bound
                // as the CUSERID parameter below.
                sbSql.Append(string.Format(" WHERE Nfirmnumber = {0} AND CUSERID = :CUSERID", user.FirmNumber));
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSql));
                CurrentDatabase.AddInParameter(dbCommand, "CUSERID", DbType.AnsiString, user.LoginName);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            finally { }
            // The first table holds the rows matching this firm and login, which may be none.
            return ds.Tables[0];
        }
        public string SaveProfileDetail(modProfileSetup vmodProfileSetup)
        {
            string result = string.Empty;
            try
            {
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand(string.Format("dpnsdl.Sp_Profile"));
                // The output parameter carries the procedure's message, up to 5000 characters.
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
                // This action code tells the shared procedure to perform a profile save.
                CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.AnsiString, Convert.ToString(Model.Settings.Action.SAVEPROFILE));
                // The firm comes from the current user rather than the passed model, but the user
                // id comes from the model.
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "ICUSERID", DbType.AnsiString, vmodProfileSetup.CUSERID);
                CurrentDatabase.AddInParameter(cmd, "INMASTERSORTING", DbType.Int64, vmodProfileSetup.NMASTERSORTING);
                CurrentDatabase.AddInParameter(cmd, "INREPORTSORTING", DbType.AnsiString, vmodProfileSetup.NREPORTSORTING);
                CurrentDatabase.AddInParameter(cmd, "ICDOWNLOADDIRECTORY", DbType.AnsiString, vmodProfileSetup.CDOWNLOADDIRECTORY);
                CurrentDatabase.AddInParameter(cmd, "ICSHOWINSTDET", DbType.AnsiString, vmodProfileSetup.CSHOWINSTDET);
                CurrentDatabase.AddInParameter(cmd, "ICAUTOSAVE", DbType.AnsiString, vmodProfileSetup.CAUTOSAVE);
                CurrentDatabase.AddInParameter(cmd, "ICEXPORTDIRECTORY", DbType.AnsiString, vmodProfileSetup.CEXPORTDIRECTORY);

                // The callback reads the output parameter, and whatever BeginTran returns becomes
                // result.
                result = Helper.BeginTran(CurrentDatabase, cmd,
                () =>
                {
                    result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                    return result;
                });
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            finally { }
            // If an exception was caught, result is still the empty string it started as, so an
            // empty string is returned.
            return result.Trim();
        }
    }
}
