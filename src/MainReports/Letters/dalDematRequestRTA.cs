/*
 * Builds and runs one Oracle query that lists physical share entries with a DRN for the logged-in
 * firm, each joined to its ISIN, RTA, security type, client master and details, holders, bank and
 * customer status and sub-status, for request letters to the RTA. Fixed joins come first. Optional
 * filters follow, chosen from the parameter object: DRN, ISIN or RTA code by single value or
 * range, else a UDSRTA list; then a DRF range; then an entry-date or export-date window. The
 * branch-login restriction and ordering close the statement. Text values are escaped by EscapeSql,
 * and the first table of the DataSet is returned.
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
	/// Holds no fields; each call to getDematRequestRTA builds its SQL from scratch.
	/// </summary>
	public sealed class dalDematRequestRTA : DALBase
	{
		#region Constructors
		public dalDematRequestRTA(modUsers oUser) : base(oUser)
		{
		}
		#endregion

		#region Selection
		/// <summary>
        /// Get Dematerialisation Request letter to RTA/Share Issuer
        /// </summary>
        /// <param name="vDematRequestRTAParam">DematRequestRTAParam</param>
        /// <returns>DataTable</returns>
        public DataTable getDematRequestRTA(DematRequestRTAParam vDematRequestRTAParam)
        {
            // Assigned only once ExecuteDataSet completes; the return after the catch reads it.
            System.Data.DataSet dsResult = null;
            try
            {
                StringBuilder sbSqlQuery = new StringBuilder();

                // DISTINCT removes rows that the many-table join produces more than once with
                // identical selected values.
                sbSqlQuery.Append(" Select Distinct Tblrta.Crtacode, Tblrta.Ccontactperson, Tblrta.Crtaname, Tblrta.Caddress1, ");
                sbSqlQuery.Append(" Tblrta.Caddress2, Tblrta.Caddress3, Tblrta.Ccity, Tblrta.Cpincode, Tblrta.Cstate, ");
                sbSqlQuery.Append(" Tblphyshare.Cinternaldocumentid, Tblphyshare.Cisincode, ");
                // Joins company name, security description and the Decode text for code '01' or
                // '02' (a blank otherwise), cuts the result to 140 characters, then turns commas
                // into spaces; e.g. a 150-character name keeps its first 140 characters.
                sbSqlQuery.Append(" Replace(Substr(Trim(Ccompanyname) || ' ' || Trim(Csecuritydescription) || ' ' || ");
                sbSqlQuery.Append(" Decode(Ccompanyunderlwb, '01', 'Under Liquidation/winding-up', '02', ");
                sbSqlQuery.Append(" 'Reference to BIFR and winding up petition filed', ' '), 1, 140), ");
                // Cdrnnumber is returned under the alias Cdrfnumber, while the real Cdrfnumber
                // column comes back as Drfnumber1.
                sbSqlQuery.Append(" ',', ' ') As Ccompanyname, Tblphyshare.Cdrnnumber As Cdrfnumber, ");
                sbSqlQuery.Append(" Tblphyshare.Nquantity As Ntotalquantity, ");
                // When the entry covers the whole quantity (Ntotalquantity equals Nquantity), the
                // stored certificate count is kept; otherwise the count is 1, e.g. 100 of 100
                // keeps Nnoofcertificates and 40 of 100 gives 1.
                sbSqlQuery.Append(" Decode(Tblphyshare.Ntotalquantity, Tblphyshare.Nquantity, ");
                sbSqlQuery.Append(" Tblphyshare.Nnoofcertificates, 1) As Nnoofcertificates, ");
                sbSqlQuery.Append(" Tblphyshare.Cclientboid, Tblclmast.Cclientname, Tblphyshare.Cdrfnumber As Drfnumber1, ");
                sbSqlQuery.Append(" Tblcuststholder.Csecondholdername, Tblcuststholder.Cthirdholdername, ");
                // Reference number as DRF/transaction/sub-transaction, e.g. DRF 'D55', transaction
                // 7 and sub-transaction 2 give 'D55/7/2'.
                sbSqlQuery.Append(" Trim(Cdrfnumber) || '/' || Trim(To_Char(Ntransaction)) || '/' || ");
                sbSqlQuery.Append(" Trim(To_Char(Nsubtransaction)) As Refno, Tblphyshare.Dentrydate, ");
                sbSqlQuery.Append(" Tblcustomerbank.Cbankaccountnumber, Tblcustomerbank.Nbankaccounttype, ");
                sbSqlQuery.Append(" Tblcustomerbank.Cbankname, Tblcustomerbank.Cbankaddress1, ");
                sbSqlQuery.Append(" Tblcustomerbank.Cbankaddress2, Tblcustomerbank.Cbankaddress3, ");
                sbSqlQuery.Append(" Tblcustomerbank.Cbankaddress4, Tblcustomerbank.Cbankpincode, ");
                sbSqlQuery.Append(" Tblcustomerbank.Cbankmicrcode, Tblcustomerbank.cifsccode, Tblcldetails.Cclientaddress1, ");
                sbSqlQuery.Append(" Tblcldetails.Cclientaddress2, Tblcldetails.Cclientaddress3, ");
                sbSqlQuery.Append(" Tblcldetails.Cclientaddress4, Tblcldetails.Cclientpincode, ");
                sbSqlQuery.Append(" Tblcldetails.Cclienttelephoneno, Tblcldetails.Cclientfaxno, ");
                sbSqlQuery.Append(" Tblcldetails.Cclientmobileno, tblcldetails.ddateofbirth, Tblcldetails.Cemailaddress, Tblcldetails.Citpannumber, ");
                sbSqlQuery.Append(" Tblcuststholder.Cshitpannumber, Tblcuststholder.Cthitpannumber, ");
                sbSqlQuery.Append(" Tblcuststatus.Ccustomerstatus, Tblcustsubstatus.Ccustomerstatus AS ccustomersubstatus, Tblrta.Cdesignation ");
                // Every table is joined without (+), so a client lacking a bank, holder, details
                // or status row is left out of the letter list.
                sbSqlQuery.Append(" From Tblphyshare, Tblrta, Tblisin, Tblclmast, Tblsecuritytype, Tblcuststholder, Tblcustomerbank, ");
                sbSqlQuery.Append(" Tblcldetails, Tblcuststatus, Tblcustsubstatus ");
                sbSqlQuery.Append(" Where Tblphyshare.Cisincode = Tblisin.Cisincode ");
                sbSqlQuery.Append(" And Tblisin.Crtacode = Tblrta.Crtacode ");
                sbSqlQuery.Append(" And Tblisin.Cisincode = Tblrta.Cisincode ");
                sbSqlQuery.Append(" And Tblisin.Nsecuritytype = Tblsecuritytype.Nsecuritymaintype ");
                sbSqlQuery.Append(" And Tblisin.Nsecuritysubtype = Tblsecuritytype.Nsecuritysubtype ");
                sbSqlQuery.Append(" And Tblphyshare.Nfirmnumber = Tblclmast.Nfirmnumber ");
                sbSqlQuery.Append(" And Tblphyshare.Cclientboid = Tblclmast.Cclientboid ");
                sbSqlQuery.Append(" And Tblclmast.Nfirmnumber = Tblcustomerbank.Nfirmnumber ");
                sbSqlQuery.Append(" And Tblclmast.Cclientboid = Tblcustomerbank.Cclientboid ");
                sbSqlQuery.Append(" And Tblclmast.Nfirmnumber = Tblcuststholder.Nfirmnumber ");
                sbSqlQuery.Append(" And Tblclmast.Cclientboid = Tblcuststholder.Cclientboid ");
                sbSqlQuery.Append(" And Tblclmast.Nfirmnumber = Tblcldetails.Nfirmnumber ");
                sbSqlQuery.Append(" And Tblclmast.Cclientboid = Tblcldetails.Cclientboid ");
                sbSqlQuery.Append(" And Tblcldetails.Ncustomerstatuscode = Tblcuststatus.Ncustomerstatuscode ");
                // Sub-status matches on both status and sub-status codes, so the pair must exist
                // in Tblcustsubstatus.
                sbSqlQuery.Append(" And Tblcldetails.Ncustomerstatuscode = Tblcustsubstatus.Ncustomerstatuscode ");
                sbSqlQuery.Append(" And Tblcldetails.Ncustomersubstatuscode = Tblcustsubstatus.Ncustomersubstatuscode ");

                // The firm comes from the logged-in user, so the parameter cannot widen the report
                // beyond that firm.
                sbSqlQuery.Append(string.Format(" AND TBLPHYSHARE.NFIRMNUMBER = {0} ", user.FirmNumber));
                if (!string.IsNullOrWhiteSpace(vDematRequestRTAParam.BranchCode)) sbSqlQuery.Append(string.Format(" AND TBLCLMAST.CBRANCHCODE ='{0}' ", EscapeSql(vDematRequestRTAParam.BranchCode)));
                // The UDSRTA list is used only when either bound is blank, so a range and the list
                // never combine.
                if (!string.IsNullOrWhiteSpace(vDematRequestRTAParam.FromRtaIsinDrnCode) && !string.IsNullOrWhiteSpace(vDematRequestRTAParam.ToRtaIsinDrnCode))
                {
                    if (vDematRequestRTAParam.FromRtaIsinDrnCode == vDematRequestRTAParam.ToRtaIsinDrnCode)
                    {
                        // The flags are checked in the order DRN, ISIN, RTA and only the first
                        // true one applies; with none set, equal bounds add no condition at all.
                        if (vDematRequestRTAParam.SearchForDrn)
                            sbSqlQuery.Append(string.Format(" And TBLPHYSHARE.Cdrnnumber ='{0}'", EscapeSql(vDematRequestRTAParam.ToRtaIsinDrnCode)));
                        else if (vDematRequestRTAParam.SearchForIsin)
                            sbSqlQuery.Append(string.Format(" And TBLPHYSHARE.CISINCODE ='{0}'", EscapeSql(vDematRequestRTAParam.ToRtaIsinDrnCode)));
                        else if (vDematRequestRTAParam.SearchForRta)
                            sbSqlQuery.Append(string.Format(" And TBLISIN.CRTACODE ='{0}'", EscapeSql(vDematRequestRTAParam.ToRtaIsinDrnCode)));
                    }
                    else if (!string.IsNullOrWhiteSpace(vDematRequestRTAParam.FromRtaIsinDrnCode) && !string.IsNullOrWhiteSpace(vDematRequestRTAParam.ToRtaIsinDrnCode))
                    {
                        // Different bounds give an inclusive text range on the column picked by
                        // the same flag order; e.g. ISIN bounds 'INE001' and 'INE050' keep every
                        // ISIN sorting between them.
                        if (vDematRequestRTAParam.SearchForDrn)
                            sbSqlQuery.Append(string.Format(" And TBLPHYSHARE.Cdrnnumber >='{0}' And TBLPHYSHARE.Cdrnnumber <='{1}'", EscapeSql(vDematRequestRTAParam.FromRtaIsinDrnCode), EscapeSql(vDematRequestRTAParam.ToRtaIsinDrnCode)));
                        else if (vDematRequestRTAParam.SearchForIsin)
                            sbSqlQuery.Append(string.Format(" And TBLPHYSHARE.CISINCODE >='{0}'  And TBLPHYSHARE.CISINCODE <='{1}'", EscapeSql(vDematRequestRTAParam.FromRtaIsinDrnCode), EscapeSql(vDematRequestRTAParam.ToRtaIsinDrnCode)));
                        else if (vDematRequestRTAParam.SearchForRta)
                            sbSqlQuery.Append(string.Format(" And TBLISIN.CRTACODE >='{0}'  And TBLISIN.CRTACODE <='{1}'", EscapeSql(vDematRequestRTAParam.FromRtaIsinDrnCode), EscapeSql(vDematRequestRTAParam.ToRtaIsinDrnCode)));
                    }
                }
                else if (!string.IsNullOrWhiteSpace(vDematRequestRTAParam.UDSRTA))
                    sbSqlQuery.Append(string.Format(" and tblphyshare.cisincode in ({0}) ", QuoteList(vDematRequestRTAParam.UDSRTA)));

                // DRF bounds compare as text, so '9' sorts after '10'; both ends must be filled or
                // neither is applied.
                if (!string.IsNullOrWhiteSpace(vDematRequestRTAParam.CFROMDRFNUMBER) && !string.IsNullOrWhiteSpace(vDematRequestRTAParam.CTODRFNUMBER))
                {
                    sbSqlQuery.Append(string.Format(" and tblphyshare.cdrfnumber >= '{0}' ", EscapeSql(vDematRequestRTAParam.CFROMDRFNUMBER)));
                    sbSqlQuery.Append(string.Format(" and tblphyshare.cdrfnumber <= '{0}' ", EscapeSql(vDematRequestRTAParam.CTODRFNUMBER)));
                }
                // USEEXPORTDATE picks which date column the FromDate/ToDate window applies to;
                // only one of the two is ever filtered.
                if (vDematRequestRTAParam.USEEXPORTDATE)
                {
                    sbSqlQuery.Append(string.Format("   And TBLPHYSHARE.DEXPORTDATE >= TO_DATE('{0}', 'DD/MM/YYYY') ", string.Format("{0:dd/MM/yyyy}", vDematRequestRTAParam.FromDate)));
                    sbSqlQuery.Append(string.Format("   And TBLPHYSHARE.DEXPORTDATE <= TO_DATE('{0}', 'DD/MM/YYYY') ", string.Format("{0:dd/MM/yyyy}", vDematRequestRTAParam.ToDate)));
                }
                else
                {
                    sbSqlQuery.Append(string.Format("   And TBLPHYSHARE.DENTRYDATE >= TO_DATE('{0}', 'DD/MM/YYYY') ", string.Format("{0:dd/MM/yyyy}", vDematRequestRTAParam.FromDate)));
                    sbSqlQuery.Append(string.Format("   And TBLPHYSHARE.DENTRYDATE <= TO_DATE('{0}', 'DD/MM/YYYY') ", string.Format("{0:dd/MM/yyyy}", vDematRequestRTAParam.ToDate)));
                }

                // In Oracle, trimming a blank string gives null, so blank DRNs fail the first test
                // and a DRN of '0' fails the second; only entries with a real DRN are listed.
                sbSqlQuery.Append("   And Trim(Cdrnnumber) Is Not Null  And Trim(Cdrnnumber) != '0' ");

                // Appended before ORDER BY so the branch restriction on TBLCLMAST stays among the
                // WHERE conditions.
                if (user.IsBranchLogin)
                    sbSqlQuery.Append(GetBranchQuery("TBLCLMAST"));

                // Orders by ISIN, then client BO id, so the entries for one security come
                // together.
                sbSqlQuery.Append(" Order By TBLPHYSHARE.CISINCODE, TBLPHYSHARE.CCLIENTBOID ");

                System.Data.Common.DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSqlQuery));
                dsResult = (System.Data.DataSet)CurrentDatabase.ExecuteDataSet(objCommand);
            }
            catch (Exception oExp)
            {
                // Reported through Helper.SendException; the catch does not rethrow.
                Helper.SendException(oExp);
            }
            return dsResult.Tables[0];
		}
		#endregion

        /// <summary>
        /// Doubles each single quote so the text stays inside its quoted literal; null passes
        /// through as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
	}
}
