/*
 * Reads cheque-book inward entries for the user's firm whose inward date lies in the requested
 * range and returns them as one DataTable. A single Oracle query turns slip-book tags into
 * descriptions, returns the date as text and derives the number of books from the slip range.
 */
using Model;
using Model.MainReports.Masters.Chequebook;
using Model.User;
using System;
using System.Data;
using System.Text;

namespace DataAccessLayer.MainReports.Masters.Chequebook
{
    public sealed class dalChequeBookSummary : DALBase
    {
        public dalChequeBookSummary(modUsers oUser)
            : base(oUser)
        {
        }

        public DataTable getChequeBookSummary(ChequeBookSummaryParam vChequeBookSummaryParam)
        {

            DataSet dstMain = null;
            StringBuilder sbQuery = new StringBuilder();

            try
            {
                // DECODE maps each trimmed tag to a description. A tag that is not in the list
                // comes back as stored, without trimming.
                sbQuery.Append(" Select DECODE(TRIM(CSLIPBOOKTAG), ");
                sbQuery.Append("               'L', ");
                sbQuery.Append("               'Account Transfer', ");
                sbQuery.Append("               'S', ");
                sbQuery.Append("               'CM Delivery Out', ");
                sbQuery.Append("               'ST', ");
                sbQuery.Append("               'CM Pool to Pool', ");
                sbQuery.Append("               'SS', ");
                sbQuery.Append("               'Inter Settlement', ");
                sbQuery.Append("               'N', ");
                sbQuery.Append("               'Inter Depository', ");
                sbQuery.Append("               'T', ");
                sbQuery.Append("               'CM Payout to Client', ");
                sbQuery.Append("               'W', ");
                sbQuery.Append("               'Pledge Instructions', ");
                sbQuery.Append("               'LN', ");
                sbQuery.Append("               'Client Combined Inst', ");
                sbQuery.Append("               CSLIPBOOKTAG) BOOKTYPE, ");
                // The inward date is returned as dd/mm/yyyy text preceded by chr(160), so this
                // column is a string, not a date.
                sbQuery.Append("        chr(160) || to_char(tblChqbookinward.dInwarddate, 'dd/mm/yyyy') as dInwarddate, ");
                // noofbooks counts the numbers from start to end inclusive. For example, start 101
                // and end 110 give 110 - 101 + 1 = 10.
                sbQuery.Append("        tblChqbookinward.nEndslipno - tblChqbookinward.nStartSlipno + 1 as noofbooks, ");
                sbQuery.Append("        tblChqbookinward.nnoofslipsperbook, ");
                sbQuery.Append("        tblChqbookinward.cOperator,tblChqbookinward.cserialnopfx,tblChqbookinward.cdisformat ");
                sbQuery.Append("   From tblChqbookinward tblChqbookinward ");
                sbQuery.AppendFormat("  Where tblChqbookinward.nFirmnumber = {0} ", user.FirmNumber);
                // The dates are written as dd/MM/yyyy and read back by to_date as midnight values.
                // Entries timed after midnight on ToDate are therefore not included.
                sbQuery.AppendFormat("    and tblChqbookinward.dInwarddate >= to_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", vChequeBookSummaryParam.FromDate));
                sbQuery.AppendFormat("    and tblChqbookinward.dInwarddate <= to_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", vChequeBookSummaryParam.ToDate));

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
