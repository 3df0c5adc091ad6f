/*
 * Summarises ledger postings per account for one account group. Tblledger is joined to
 * Tblgeneralacct on firm and account code and limited to the user's firm and financial year, the
 * requested group code and an inclusive ledger-date range. The rows are then grouped by account
 * code and name. Each row carries total debits, total credits and the net balance split over two
 * columns.
 */
using System;
using System.Data.Common;
using System.Linq;
using System.Text;

using ldNSDLDLL.Class.Reports;
using System.Data;
using Model.User;
using Model;
using Model.Helper;
using Model.MainReports;
using Model.Settings;
namespace DataAccessLayer.MainReports
{
    public sealed class dalGroupAccountClassification : DALBase
    {
        public dalGroupAccountClassification(Model.User.modUsers oUser)
            : base(oUser)
        {
        }
        public DataTable getGroupAccountClassification(GroupAccountClassificationParam vGroupAccountClassificationParam)
        {
            DataSet vDataSet = null;
            try
            {
                StringBuilder vsbSql = new StringBuilder();

                vsbSql.Append("SELECT Tblledger.Caccountcode, ");
                vsbSql.Append("       Caccountname, ");
                vsbSql.Append("       SUM(Nledgerdebitamt) AS nDrAmount, ");
                vsbSql.Append("       SUM(Nledgercreditamt) AS nCrAmount, ");

                // At most one of the two net columns is non-zero. nNetTotalCr holds debits minus
                // credits when that is positive, nNetTotalDr holds the absolute difference when
                // credits are larger, and equal totals give 0 in both. For example, debits 500 and
                // credits 200 give nNetTotalCr 300 and nNetTotalDr 0.
                vsbSql.Append("       case ");
                vsbSql.Append("         when SUM(Nledgerdebitamt) - SUM(Nledgercreditamt) > 0 then ");
                vsbSql.Append("          Abs(SUM(Nledgerdebitamt) - SUM(Nledgercreditamt)) ");
                vsbSql.Append("         else ");
                vsbSql.Append("          0 ");
                vsbSql.Append("       end as nNetTotalCr, ");
                vsbSql.Append("       case ");
                vsbSql.Append("         when SUM(Nledgerdebitamt) - SUM(Nledgercreditamt) < 0 then ");
                vsbSql.Append("          Abs(SUM(Nledgerdebitamt) - SUM(Nledgercreditamt)) ");
                vsbSql.Append("         else ");
                vsbSql.Append("          0 ");
                vsbSql.Append("       end as nNetTotalDr ");

                vsbSql.Append("  FROM Tblledger, Tblgeneralacct ");
                vsbSql.Append(" WHERE Tblledger.Nfirmnumber = Tblgeneralacct.Nfirmnumber ");
                vsbSql.Append("   AND Tblledger.Caccountcode = Tblgeneralacct.Caccountcode ");
                vsbSql.AppendFormat("   AND Tblledger.Nfirmnumber = {0} ",user.FirmNumber);
                vsbSql.AppendFormat("   AND Cfinancialyear = '{0}' ", user.FinancialYear);
                // Single quotes in the group code are doubled so the value stays inside its SQL
                // literal.
                vsbSql.AppendFormat("   AND Cgroupcode = '{0}' ", Convert.ToString(vGroupAccountClassificationParam.GROUPCODE).Replace("'", "''"));
                // Dates are written with the dd/MM/yyyy pattern and parsed by to_date with the
                // same mask, and both bounds are inclusive.
                vsbSql.AppendFormat("    And Dledgerdate >= to_date('{0}','dd/MM/yyyy') ",string.Format("{0:dd/MM/yyyy}",vGroupAccountClassificationParam.FromDate));
                vsbSql.AppendFormat("    And Dledgerdate <= to_date('{0}','dd/MM/yyyy') ",string.Format("{0:dd/MM/yyyy}",vGroupAccountClassificationParam.ToDate));
                vsbSql.Append(" GROUP BY Tblledger.Caccountcode, Caccountname ");
                DbCommand Command = CurrentDatabase.GetSqlStringCommand(Convert.ToString(vsbSql));
                vDataSet = CurrentDatabase.ExecuteDataSet(Command);


            }
            catch (Exception e)
            {
                Helper.SendException(e);
            }

            return vDataSet.Tables[0];
        }
   
    }
}
