/*
 * Builds and runs one Oracle query that lists the logged-in firm's transaction history rows with
 * the client, customer status, security, RTA name and address, and the error text of each row's
 * rejection code, for letters grouped by RTA. The SQL is built as text in a fixed order: the
 * select list and joins, then the fixed and parameter-driven filters, then the branch-login
 * restriction, then ORDER BY. Text filter values pass through EscapeSql before being placed inside
 * quoted literals. Only the first table of the resulting DataSet is returned.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using Model.User;
using Model.MainReports;
using Model;
using Model.MainReports.Letters;

namespace DataAccessLayer.MainReports.Letters
{
	/// <summary>
	/// Holds no fields of its own; each call builds a fresh SQL string and reads the firm and
	/// branch context through the user supplied to DALBase.
	/// </summary>
	public sealed class dalDematRejectionRTA : DALBase
	{
		#region Constructors
		public dalDematRejectionRTA(modUsers oUser) : base(oUser)
		{
		}
		#endregion

		#region Selection
        /// <summary>
        /// Get Dematerialisation Acceptance/ Rejection Letter from RTA
        /// </summary>
        /// <param name="vDematRejectionRTAParam">DematRejectionRTAParam</param>
        /// <returns>DataTable</returns>
        public DataTable getDematRejectionRTA(DematRejectionRTAParam vDematRejectionRTAParam)
        {
            // Assigned only after ExecuteDataSet completes; the return after the catch reads it.
            System.Data.DataSet dsResult = null;            
            try
            {
                StringBuilder sbSqlQuery = new StringBuilder();

                // Both tbltrnhistory.cclientboid and tblclmast.cclientboid are selected; the join
                // makes them equal, so the row carries the same value twice.
                sbSqlQuery.Append("select tbltrnhistory.cclientboid, ");
                sbSqlQuery.Append("       tbltrnhistory.nnsdldpmtransactionno, ");
                sbSqlQuery.Append("       tbltrnhistory.nserialno, ");
                sbSqlQuery.Append("       tbltrnhistory.cisincode, ");
                sbSqlQuery.Append("       tbltrnhistory.nquantity, ");
                sbSqlQuery.Append("       tbltrnhistory.dtransactiondate, ");
                sbSqlQuery.Append("       tblclmast.cclientboid, ");
                sbSqlQuery.Append("       tblclmast.cdpinternalreferenceno, ");
                sbSqlQuery.Append("       tblclmast.cclientname, ");
                sbSqlQuery.Append("       tblclmast.cclientstatus, ");
                sbSqlQuery.Append("       tblrta.crtaname, ");
                sbSqlQuery.Append("       tblrta.caddress1, ");
                sbSqlQuery.Append("       tblrta.caddress2, ");
                sbSqlQuery.Append("       tblrta.caddress3, ");
                sbSqlQuery.Append("       tblrta.ccity, ");
                sbSqlQuery.Append("       tblrta.cstate, ");
                sbSqlQuery.Append("       tblrta.cpincode, ");
                sbSqlQuery.Append("       tblisin.cisinshortname, ");
                sbSqlQuery.Append("       tblcuststatus.ccustomerstatus, ");
                sbSqlQuery.Append("       tblclmast.nfirmnumber, ");
                sbSqlQuery.Append("       tblerror.cerrordescription, ");
                sbSqlQuery.Append("       tblrta.crtacode ");
                sbSqlQuery.Append("  From tblclmast, ");
                sbSqlQuery.Append("       tblcldetails, ");
                sbSqlQuery.Append("       tblisin, ");
                sbSqlQuery.Append("       tbltrnhistory, ");
                sbSqlQuery.Append("       tblcuststatus, ");
                sbSqlQuery.Append("       tblrta, ");
                sbSqlQuery.Append("       tblerror ");
                // Comma joins put every join condition in WHERE, so each filter appended later
                // with AND narrows the same row set.
                sbSqlQuery.Append(" Where tbltrnhistory.cclientboid = tblclmast.cclientboid ");
                sbSqlQuery.Append("   and tbltrnhistory.nfirmnumber = tblclmast.nfirmnumber ");
                sbSqlQuery.Append("   and tblclmast.cclientboid = tblcldetails.cclientboid ");
                sbSqlQuery.Append("   and tblclmast.nfirmnumber = tblcldetails.nfirmnumber ");
                // The (+) marks tblcuststatus as the optional side, so a client whose status code
                // has no tblcuststatus row is still listed, with ccustomerstatus null.
                sbSqlQuery.Append("   and tblcldetails.ncustomerstatuscode = ");
                sbSqlQuery.Append("       tblcuststatus.ncustomerstatuscode(+) ");
                sbSqlQuery.Append("   and tblisin.cisincode = tblrta.cisincode(+) ");
                sbSqlQuery.Append("   and tblisin.crtacode = tblrta.crtacode ");
                sbSqlQuery.Append("   and tbltrnhistory.cisincode = tblisin.cisincode(+) ");
                sbSqlQuery.Append("   and tblisin.crtacode = tblrta.crtacode ");
                // Only history rows with these three booking narration codes are reported; the
                // codes are fixed here and not taken from the parameter.
                sbSqlQuery.Append("   and tbltrnhistory.nbookingnarrationcode in (13, 10107, 10108) ");
                // The firm number comes from the logged-in user, not the parameter, so the report
                // is limited to that user's firm.
                sbSqlQuery.Append(string.Format(" And tbltrnhistory.nfirmnumber = {0} ", user.FirmNumber));
                // Each date is written as dd/MM/yyyy text and read back by TO_DATE with the
                // matching mask; >= and <= make both bounds inclusive.
                sbSqlQuery.Append(string.Format("   And tbltrnhistory.dtransactiondate >= TO_DATE('{0}', 'DD/MM/YYYY') ", string.Format("{0:dd/MM/yyyy}", vDematRejectionRTAParam.FromDate)));
                sbSqlQuery.Append(string.Format("   And tbltrnhistory.dtransactiondate <= TO_DATE('{0}', 'DD/MM/YYYY') ", string.Format("{0:dd/MM/yyyy}", vDematRejectionRTAParam.ToDate)));
                if (!string.IsNullOrWhiteSpace(vDematRejectionRTAParam.BranchCode)) sbSqlQuery.Append(string.Format(" And TBLTRNHISTORY.CBRANCHCODE ='{0}' ", EscapeSql(vDematRejectionRTAParam.BranchCode)));
                // With both bounds given, equal values give one exact ISIN and different values an
                // inclusive text range; the UDSRTA list is used only when a bound is blank, so the
                // two never combine.
                if (!string.IsNullOrWhiteSpace(vDematRejectionRTAParam.FromRtaIsinDrnCode) && !string.IsNullOrWhiteSpace(vDematRejectionRTAParam.ToRtaIsinDrnCode))
                {
                    if (vDematRejectionRTAParam.FromRtaIsinDrnCode == vDematRejectionRTAParam.ToRtaIsinDrnCode)
                        sbSqlQuery.Append(string.Format(" And TBLTRNHISTORY.CISINCODE ='{0}'", EscapeSql(vDematRejectionRTAParam.ToRtaIsinDrnCode)));
                    else if (!string.IsNullOrWhiteSpace(vDematRejectionRTAParam.FromRtaIsinDrnCode) && !string.IsNullOrWhiteSpace(vDematRejectionRTAParam.ToRtaIsinDrnCode))                  
                        sbSqlQuery.Append(string.Format(" And TBLTRNHISTORY.CISINCODE >='{0}' and TBLTRNHISTORY.CISINCODE <='{1}'", EscapeSql(vDematRejectionRTAParam.FromRtaIsinDrnCode), EscapeSql(vDematRejectionRTAParam.ToRtaIsinDrnCode)));
                }
                else if (!string.IsNullOrWhiteSpace(vDematRejectionRTAParam.UDSRTA))
                    sbSqlQuery.Append(string.Format(" and TBLTRNHISTORY.CISINCODE in ({0}) ", QuoteList(vDematRejectionRTAParam.UDSRTA)));
                

                // The serial range applies only when both ends are filled; a single bound adds no
                // condition.
                if (!string.IsNullOrWhiteSpace(vDematRejectionRTAParam.CFROMDRFNUMBER) && !string.IsNullOrWhiteSpace(vDematRejectionRTAParam.CTODRFNUMBER))
                {
                    sbSqlQuery.Append(string.Format(" and tbltrnhistory.nserialno >= ('{0}') ", EscapeSql(vDematRejectionRTAParam.CFROMDRFNUMBER)));
                    sbSqlQuery.Append(string.Format(" and tbltrnhistory.nserialno <= ('{0}') ", EscapeSql(vDematRejectionRTAParam.CTODRFNUMBER)));
                }

                // The text rejection code is converted to a number to match tblerror; as an inner
                // join, a row with no error entry of file type 901 drops out.
                sbSqlQuery.Append("   and to_number(tbltrnhistory.crejectioncode1) = tblerror.nerrorcode ");
                sbSqlQuery.Append("   and tblerror.nfiletype = 901 ");

                // Appended after all other conditions and before ORDER BY, so the branch
                // restriction on tblclmast stays in the WHERE part.
                if (user.IsBranchLogin)
                    sbSqlQuery.Append(GetBranchQuery("tblclmast"));

                // Sorting by RTA name first keeps each RTA's rows together, then by client name
                // and BO id within it.
                sbSqlQuery.Append(" order by tblrta.crtaname, tblclmast.cclientname, tblclmast.cclientboid ");

                System.Data.Common.DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSqlQuery));
                dsResult = (System.Data.DataSet)CurrentDatabase.ExecuteDataSet(objCommand);
            }
            catch (Exception oExp)
            {
                // The exception goes to Helper.SendException and is not rethrown.
                Helper.SendException(oExp);
            }
            return dsResult.Tables[0];
        }
		#endregion

        /// <summary>
        /// Doubles each single quote so the value stays one SQL literal, e.g. O'Neil becomes
        /// O''Neil; null is returned as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
	}
}
