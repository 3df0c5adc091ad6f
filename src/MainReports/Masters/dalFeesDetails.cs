/*
 * Reads fee-code assignments for the current firm's clients with status '01' by joining tblcustfee
 * to tblclmast on client id and firm. It returns the client id, trimmed name, fee code, validity
 * dates, family, client code and branch. Optional branch, family-range and client-id or
 * client-name filters are appended, with text passed through EscapeSqlLiteral, and branch logins
 * get an extra branch condition from the base class.
 */
using System;
using System.Data;
using System.Text;

using ldNSDLDLL.Class.Masters;

using Model.MainReports.Masters;
using Model.MainReports;
using Model.User;
using Model.Settings;

namespace DataAccessLayer.MainReports.Masters
{
    public class dalFeesDetails : DALBase
    {
        public dalFeesDetails(modUsers user)
            : base(user)
        {
        }

        /// <summary>
        /// Doubles single quotes so each filter value stays inside its quoted literal; null stays
        /// null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// getFeesDetails
        /// </summary>
        /// <param name="vmodFeesCodeReport">vmodFeesCodeReport</param>
        /// <returns>dtblFeesDetails</returns>
        public DataTable getFeesDetails(modFeesCodeReportParam vmodFeesCodeReport)
        {
            DataSet ds = null;

            StringBuilder SbSQL = new StringBuilder();
            try
            {
                SbSQL.Append(" select t.cclientboid,Trim(c.cclientname) as cclientname,t.cfeesmaincode,t.dfromdate,t.dtodate,c.cfamilycode, ");
                SbSQL.Append(" c.cldclientcode,c.cbranchcode ");
                SbSQL.Append(" from tblcustfee t,tblclmast c ");
                SbSQL.Append(" where t.cclientboid=c.cclientboid ");
                SbSQL.Append(" and c.nfirmnumber=t.nfirmnumber ");
                SbSQL.AppendFormat(" and c.nfirmnumber={0} and cclientstatus='01'", user.FirmNumber);

                if (!string.IsNullOrWhiteSpace(vmodFeesCodeReport.BranchCode))
                    SbSQL.AppendFormat(" and c.cbranchcode='{0}' ", EscapeSqlLiteral(vmodFeesCodeReport.BranchCode));

                // The family range is applied only when both ends are filled; a single end is
                // ignored.
                if (!string.IsNullOrWhiteSpace(vmodFeesCodeReport.FromFamilyCode) && !string.IsNullOrWhiteSpace(vmodFeesCodeReport.ToFamilyCode))
                    SbSQL.Append(string.Format(" and c.CFAMILYCODE >='{0}' and c.CFAMILYCODE <='{1}'", EscapeSqlLiteral(vmodFeesCodeReport.FromFamilyCode), EscapeSqlLiteral(vmodFeesCodeReport.ToFamilyCode)));//Added To Check Null
                // The client-id filter takes priority, and the name range is used only when the
                // two client codes are not both filled. Equal codes become an equality test.
                if (!string.IsNullOrWhiteSpace(vmodFeesCodeReport.FromClientCode) && !string.IsNullOrWhiteSpace(vmodFeesCodeReport.ToClientCode))
                {
                    if (vmodFeesCodeReport.FromClientCode == vmodFeesCodeReport.ToClientCode)
                        SbSQL.Append(string.Format(" and c.Cclientboid ='{0}'", EscapeSqlLiteral(vmodFeesCodeReport.ToClientCode)));
                    else if (!string.IsNullOrWhiteSpace(vmodFeesCodeReport.FromClientCode) && (!string.IsNullOrWhiteSpace(vmodFeesCodeReport.ToClientCode)))
                        SbSQL.Append(string.Format(" and c.Cclientboid >='{0}' and c.Cclientboid <='{1}'", EscapeSqlLiteral(vmodFeesCodeReport.FromClientCode), EscapeSqlLiteral(vmodFeesCodeReport.ToClientCode)));
                }
                else if (!string.IsNullOrWhiteSpace(vmodFeesCodeReport.FromName) && !string.IsNullOrWhiteSpace(vmodFeesCodeReport.ToName))
                    SbSQL.Append(string.Format(" and Trim(c.cclientname) >='{0}' and Trim(c.cclientname) <='{1}'", EscapeSqlLiteral(vmodFeesCodeReport.FromName), EscapeSqlLiteral(vmodFeesCodeReport.ToName)));
                // GetBranchQuery from the base class supplies the branch restriction for branch
                // logins, built against the tblclmast alias c.
                if (user.IsBranchLogin)
                    SbSQL.Append(GetBranchQuery("c"));

                ds = CurrentDatabase.ExecuteDataSet(CurrentDatabase.GetSqlStringCommand(Convert.ToString(SbSQL)));
            }
            catch (Exception ex)
            {
                // Exceptions from building or running the query are passed to
                // Helper.SendException.
                Helper.SendException(ex);
            }

            return ds.Tables[0];
        }
    }
}
