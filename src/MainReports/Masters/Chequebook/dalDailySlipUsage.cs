/*
 * Lists instruction slips used in a date range from four tables: tbl904offmarket, tbl906onmarket,
 * tbl925interdepository and tbl907intersettle. The parts are combined with Union All into one
 * Oracle query. Each part filters by the user's firm and execution date and, for branch logins, by
 * its own GetBranchQuery clause. Rows are sorted by file type, description and serial number.
 */
using Model;
using Model.MainReports.Masters.Chequebook;
using Model.User;
using System;
using System.Data;
using System.Text;

namespace DataAccessLayer.MainReports.Masters.Chequebook
{
    public class dalDailySlipUsage : DALBase
    {
        public dalDailySlipUsage(modUsers oUser)
            : base(oUser)
        {
        }

        public DataTable getDailySlipUsageDetails(DailySlipUsageParam vDailySlipUsageParam)
        {

            DataSet dstMain = null;
            StringBuilder sbQuery = new StringBuilder();

            try
            {
                // Distinct removes repeats within each part only, because Union All keeps repeats
                // across parts. The result takes its column names from this first select, so every
                // later part must keep the same column order.
                sbQuery.Append(" Select Distinct nFileType, ");
                // Tags L and LN get their own text. Every other tag, null included, is labelled CM
                // Payout to Client.
                sbQuery.Append("                 Decode(Trim(cslipbooktag), 'L', 'Account Transfer', ");
                sbQuery.Append("                        'LN', 'Client Combined Inst', ");
                sbQuery.Append("                        'CM Payout to Client') As cDescription, ");
                sbQuery.Append("                 nserialno, cclientboid, ");
                sbQuery.Append("                 Trim(dpnsdl.fnchkvalue('Clmast', nfirmnumber, cclientboid)) As cclientname,cdisformat,cserialnopfx ");
                sbQuery.Append("   From tbl904offmarket ");
                sbQuery.AppendFormat("  Where tbl904offmarket.nfirmnumber = {0} ", user.FirmNumber);
                sbQuery.AppendFormat("    And tbl904offmarket.dexecutiondate >= To_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", vDailySlipUsageParam.FromDate));
                sbQuery.AppendFormat("    And tbl904offmarket.dexecutiondate <= To_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", vDailySlipUsageParam.ToDate));

                // The branch clause is appended right after each part's date filter and before the
                // next Union All. This way each part gets a condition naming its own table.
                if (user.IsBranchLogin)
                    sbQuery.Append(GetBranchQuery("tbl904offmarket"));

                sbQuery.Append(" Union All ");

                sbQuery.Append(" Select Distinct nfiletype, ");
                // File type 906 reads Pay In, and any other nfiletype in this table reads Early
                // Payin.
                sbQuery.Append("                 Decode(nfiletype, 906, 'Pay In', 'Early Payin') As cDescription, ");
                sbQuery.Append("                 nserialno, cclientboid, ");
                sbQuery.Append("                 Trim(dpnsdl.fnchkvalue('Clmast', nfirmnumber, cclientboid)) As cclientname,cdisformat,cserialnopfx ");
                sbQuery.Append("   From tbl906onmarket ");
                sbQuery.AppendFormat("  Where tbl906onmarket.nfirmnumber = {0} ", user.FirmNumber);
                sbQuery.AppendFormat("    And tbl906onmarket.dexecutiondate >= To_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", vDailySlipUsageParam.FromDate));
                sbQuery.AppendFormat("    And tbl906onmarket.dexecutiondate <= To_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", vDailySlipUsageParam.ToDate));

                if (user.IsBranchLogin)
                    sbQuery.Append(GetBranchQuery("tbl906onmarket"));

                sbQuery.Append(" Union All ");

                // This part and the 907 part put a fixed number in the first column, so their rows
                // sort by that number.
                sbQuery.Append(" Select Distinct 925, ");
                sbQuery.Append("                 'Inter Dp' as cDescription, ");
                sbQuery.Append("                 nserialno, cclientboid, ");
                sbQuery.Append("                 Trim(dpnsdl.fnchkvalue('Clmast', nfirmnumber, cclientboid)) As cclientname,cdisformat,cserialnopfx ");
                sbQuery.Append("   From tbl925interdepository ");
                sbQuery.AppendFormat("  Where tbl925interdepository.nfirmnumber = {0} ", user.FirmNumber);
                sbQuery.AppendFormat("    And tbl925interdepository.dexecutiondate >= To_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", vDailySlipUsageParam.FromDate));
                sbQuery.AppendFormat("    And tbl925interdepository.dexecutiondate <= To_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", vDailySlipUsageParam.ToDate));

                if (user.IsBranchLogin)
                    sbQuery.Append(GetBranchQuery("tbl925interdepository"));

                sbQuery.Append(" Union All ");

                sbQuery.Append(" Select Distinct 907, ");
                sbQuery.Append("                 'Inter Settle' as cDescription, ");
                // In this part the pool account number fills the cclientboid column, and the name
                // is not trimmed as it is in the other parts.
                sbQuery.Append("                 nserialno, cpoolaccountno, ");
                sbQuery.Append("                 dpnsdl.fnchkvalue('Clmast', nfirmnumber, cpoolaccountno) As cclientname,cdisformat,cserialnopfx ");
                sbQuery.Append("   From tbl907intersettle ");
                sbQuery.AppendFormat("  Where tbl907intersettle.nfirmnumber = {0} ", user.FirmNumber);
                sbQuery.AppendFormat("    And tbl907intersettle.dexecutiondate >= To_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", vDailySlipUsageParam.FromDate));
                sbQuery.AppendFormat("    And tbl907intersettle.dexecutiondate <= To_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", vDailySlipUsageParam.ToDate));

                if (user.IsBranchLogin)
                    sbQuery.Append(GetBranchQuery("tbl907intersettle"));

                // Order By 1, 2, 3 refers to column positions: file type, then description, then
                // serial number.
                sbQuery.Append("  Order By 1, 2, 3 ");

                var sqlCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                dstMain = CurrentDatabase.ExecuteDataSet(sqlCmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }

            return dstMain.Tables[0];
        }
    }
}
