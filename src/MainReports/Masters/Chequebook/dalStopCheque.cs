/*
 * Reads the current firm's stop-cheque records in a stop-date range, joined to the block-reason
 * lookup. Each row carries a readable book type, status texts, the client name from a database
 * function, and the count of cheques in the stopped range. Optional client-id and cheque-number
 * filters are appended, with client text passed through EscapeSqlLiteral. Results are ordered by
 * stop date.
 */
using System;
using System.Data;
using System.Text;

using Model.Settings;
using Model.Helper;
using Model.MainReports;
using Model.MainReports.Masters.Chequebook;
using Model.User;
using ldNSDLDLL.Class.Reports;

namespace DataAccessLayer.MainReports.Masters.Chequebook
{
    public class dalStopCheque : DALBase
    {
        public dalStopCheque(modUsers oUser)
            : base(oUser)
        {
        }

        /// <summary>
        /// Doubles every single quote so the value stays one quoted SQL literal, so O'Neil becomes
        /// O''Neil. Null stays null, which string.Format writes as empty text.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Both date bounds are inclusive and compared through to_date with an explicit
        /// day/month/year mask.
        /// </summary>
        public DataTable getStopChequeDetails(StopChequeParam vStopChequeParam)
        {
            DataSet ds = null;
            StringBuilder SbSQL = new StringBuilder();
            try
            {
                SbSQL.Append(" Select DECODE(TRIM(CSLIPBOOKTAG), ");
                SbSQL.Append("                'L', ");
                SbSQL.Append("                'Account Transfer', ");
                SbSQL.Append("                'S', ");
                SbSQL.Append("                'CM Delivery Out', ");
                SbSQL.Append("                'ST', ");
                SbSQL.Append("                'CM Pool to Pool', ");
                SbSQL.Append("                'SS', ");
                SbSQL.Append("                'Inter Settlement', ");
               SbSQL.Append("                'N', ");
                 SbSQL.Append("                'Inter Depository', ");
                SbSQL.Append("                'T', ");
                SbSQL.Append("                'CM Payout to Client', ");
                SbSQL.Append("                'W', ");
                SbSQL.Append("                'Pledge Instructions', ");
                SbSQL.Append("                'LN', ");
                SbSQL.Append("                'Client Combined Inst', ");
                SbSQL.Append("                CSLIPBOOKTAG) BOOKTYPE, ");
                SbSQL.Append("         dstopdate, ");
                SbSQL.Append("         cclientboid,");
                SbSQL.AppendFormat("         dpnsdl.fnchkvalue('Clmast', {0}, cclientboid) As cClientName, ", user.FirmNumber);
                SbSQL.Append("         nstartchequeno, ");
                SbSQL.Append("         nendchequeno, ");
                SbSQL.Append("         cremarks, ");
                SbSQL.Append("         coperator,((nendchequeno - nstartchequeno) + 1) As NoofCheques,CSERIALNOPFX,CDISFORMAT, ");
                // Unlisted ndisstatus or cstatus codes decode to null, since neither DECODE has a
                // default.
                SbSQL.Append(" tbldisblockreasoncodelookup.creasondescription,decode(ndisstatus,1,'Blocked',2,'Cancelled') as cdisstatus, ");
                SbSQL.Append("decode(cstatus,'A','Entered','V','Verified','E','Exported') as cstatus,ndisinstructionid ");
                // The comma join is an inner join on the reason code, so a stop row whose code has
                // no lookup entry is left out.
                SbSQL.Append("    From tblclientchqstop,tbldisblockreasoncodelookup ");
                SbSQL.AppendFormat("  Where nfirmnumber = {0} ", user.FirmNumber);
                SbSQL.AppendFormat("  and tblclientchqstop.ndisreasoncode=tbldisblockreasoncodelookup.nreasoncode ");
                SbSQL.AppendFormat("    And dstopdate >= to_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", vStopChequeParam.FromDate));
                SbSQL.AppendFormat("    And dstopdate <= to_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", vStopChequeParam.ToDate));

                // Equal From and To codes give an equality test, and different codes give an
                // inclusive text range. If only one code is filled, equality is tested on that
                // one, so From 'A' with a blank To keeps only 'A'.
                if ((!string.IsNullOrWhiteSpace(vStopChequeParam.FromClientCode)) ||
                   (!string.IsNullOrWhiteSpace(vStopChequeParam.ToClientCode)))
                {
                    if ((!string.IsNullOrWhiteSpace(vStopChequeParam.FromClientCode)) && (!string.IsNullOrWhiteSpace(vStopChequeParam.ToClientCode)))
                    {
                        if (vStopChequeParam.FromClientCode == vStopChequeParam.ToClientCode)
                            SbSQL.Append(string.Format(" and cclientboid ='{0}'", EscapeSqlLiteral(vStopChequeParam.FromClientCode)));
                        else
                            SbSQL.Append(string.Format(" and cclientboid >='{0}' and cclientboid <='{1}'", EscapeSqlLiteral(vStopChequeParam.FromClientCode), EscapeSqlLiteral(vStopChequeParam.ToClientCode)));
                    }
                    else
                        SbSQL.Append(string.Format(" and cclientboid ='{0}'", EscapeSqlLiteral(!string.IsNullOrWhiteSpace(vStopChequeParam.FromClientCode) ? vStopChequeParam.FromClientCode : vStopChequeParam.ToClientCode)));
                }
                // Applied only when both bounds are filled and non-zero. A non-numeric bound makes
                // Convert.ToInt64 throw into the catch below. The whole stopped range must lie
                // inside the bounds, so 100 to 200 keeps 120 to 150 but drops 190 to 210.
                if (!string.IsNullOrWhiteSpace(vStopChequeParam.FromRtaIsinDrnCode) && !string.IsNullOrWhiteSpace(vStopChequeParam.ToRtaIsinDrnCode) &&
                    Convert.ToInt64(vStopChequeParam.FromRtaIsinDrnCode) != 0 && Convert.ToInt64(vStopChequeParam.ToRtaIsinDrnCode) != 0)//Added To Chqeck Whether Blank
                    SbSQL.Append(string.Format(" and NSTARTCHEQUENO >='{0}' and NENDCHEQUENO <='{1}'", Convert.ToInt64(vStopChequeParam.FromRtaIsinDrnCode), Convert.ToInt64( vStopChequeParam.ToRtaIsinDrnCode)));
                SbSQL.Append("   Order By dstopdate ");
                ds = CurrentDatabase.ExecuteDataSet(CurrentDatabase.GetSqlStringCommand(Convert.ToString(SbSQL)));
            }
            catch (Exception ex)
            {
                // Exceptions, including conversion errors from the cheque-number bounds, go to
                // Helper.SendException.
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }
    }
}
