/*
 * Imports a valuation file through a stored procedure and then reads back the stored client
 * valuations for the user's firm on a given date, joined to client names. The procedure's text
 * result decides whether the read-back query runs. If the result signals an error, it is reported
 * and the select is skipped.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;

using Model;
using Model.User;

namespace DataAccessLayer.Files
{
    public class dalBSDAValuation : DALBase
    {
        public dalBSDAValuation(modUsers user) : base(user)
        {

        }

        public DataTable getValuation(string vFileName, DateTime valuationDate)
        {
            DataSet dsvaluation = null;
            StringBuilder strSql = new StringBuilder();
            string result = string.Empty;

            // The procedure receives the file name, the firm number and the user's database file
            // directory. Its status text comes back in oresult, which is up to 5000 characters.
            DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_importbsdavaluation");
            CurrentDatabase.AddOutParameter(cmd, "oresult", DbType.AnsiString, 5000);
            CurrentDatabase.AddInParameter(cmd, "iuact", DbType.AnsiString, vFileName);
            CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "icfiledirectory", DbType.AnsiString, user.DBFileDirectory);
            // oresult is read inside the delegate passed to Helper.BeginTran, and its value
            // becomes result.
            result = Helper.BeginTran(CurrentDatabase, cmd, delegate
            {
                return (result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "oresult")));
            });

            if (ExceptionFormating.HasError(result))
                ExceptionFormating.SendException(result);
            else
            {
                try
                {
                    strSql.Append(" Select v.Cclientboid, Nvl(Trim(c.Cclientname), ' ') As Cclientname, v.Dvaluationdate, v.Nvaluation, ");
                    strSql.Append(" v.NNdebtsecuritiesvaluation, v.NNnondebtsecuritiesvaluation, v.NCbsdaflag ");
                    strSql.Append("   From tblbsdaclientvaluation v, tblclmast c ");
                    // The (+) marks make these Oracle outer joins. A valuation with no matching
                    // client row is still returned, and Nvl gives it a single-space name.
                    strSql.Append("  Where v.Nfirmnumber = c.Nfirmnumber(+) ");
                    strSql.Append("  And v.Cclientboid = c.Cclientboid(+) ");
                    strSql.AppendFormat(" And v.Nfirmnumber = {0}", user.FirmNumber);
                    // Trunc removes the stored time of day, and the parameter is formatted as
                    // yyyyMMdd, so rows match on the calendar day only.
                    strSql.AppendFormat("   And Trunc(v.Dvaluationdate) = To_Date('{0}', 'yyyyMMdd') ", valuationDate.ToString("yyyyMMdd"));

                    cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSql));
                    dsvaluation = CurrentDatabase.ExecuteDataSet(cmd);
                }
                catch (Exception ex)
                {
                    Helper.SendException(ex);
                }
            }

            return dsvaluation.Tables[0];
        }

    }
}
