/*
 * Builds and runs three Oracle SQL reports over obligated bill rows for the current user's firm
 * and a from/to transaction date range. getObligationBillDetails returns one summed row per
 * client, getObligationBillDetailsZoom lists one client's individual charge rows by date, and
 * getObligationReport returns each bill row with market, address and ledger balance columns. Each
 * method renders its dates as ddMMMyyyy text, builds the statement in a StringBuilder, runs it
 * through CurrentDatabase and returns the first table of the result. The summary and the report
 * read only rows whose post flag is 'N'; the zoom query has no post-flag filter.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using Model.Transactions.BillDataGeneration;
using Model.Transactions;

namespace DataAccessLayer.MainReports.ClientWiseDetails
{
    /// <summary>
    /// Gets CurrentDatabase and the user (firm number, financial year) from DALBase through the
    /// user passed to the constructor.
    /// </summary>
    public class dalObligationBill : DALBase
    {
        public dalObligationBill(Model.User.modUsers oUser)
            : base(oUser)
        {

        }

        /// <summary>
        /// Produces one row per client BO ID with the client name, the client code, the exact
        /// two-decimal bill total and the same total passed through dpnsdl.fn_roundedoff.
        /// </summary>
        public DataTable getObligationBillDetails(BillPreparationParam vBillPreparationParam)
        {
            DataSet oDataSet = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(" Select Tblobligatedbill.Cclientboid, Trim(Tblclmast.Cclientname) As Cclientname, ");
                sb.Append(" Tblclmast.Cldclientcode, ");
                // Each charge column is rounded to two decimals before the row sum, and the
                // grouped sum is rounded again. For example, two rows of 1.004 give 1.00 + 1.00 =
                // 2.00, where rounding the raw sum 2.008 would give 2.01.
                sb.Append(" Round(Sum(Round(Tblobligatedbill.Nnsdlcharges,2) + Round(Tblobligatedbill.Ncourierchg,2) + ");
                sb.Append(" Round(Tblobligatedbill.Nservicetax,2) + Round(Tblobligatedbill.Nswachabharatcess,2) + ");
                sb.Append("  Round(Tblobligatedbill.Nkrishikalyancess,2)+Round(Tblobligatedbill.ncgstvalue,2)+Round(Tblobligatedbill.nsgstvalue,2)+Round(Tblobligatedbill.nugstvalue,2)+Round(Tblobligatedbill.nigstvalue,2)), ");
                sb.Append("  2) As Nobligatedbill, ");
                // The expression summed here is the same as the one for Nobligatedbill. NROUNDOFF
                // is written into the SQL as the first argument: 0 is sent as 1, and any other
                // value, such as 5, is sent unchanged.
                sb.AppendFormat(" dpnsdl.fn_roundedoff({0},Sum(Round(Tblobligatedbill.Nnsdlcharges,2) + Round(Tblobligatedbill.Ncourierchg,2) + ", (vBillPreparationParam.NROUNDOFF == 0 ? 1 : vBillPreparationParam.NROUNDOFF));
                sb.Append(" Round(Tblobligatedbill.Nservicetax,2) + Round(Tblobligatedbill.Nswachabharatcess,2) + ");
                sb.Append("  Round(Tblobligatedbill.Nkrishikalyancess,2)+Round(Tblobligatedbill.ncgstvalue,2)+Round(Tblobligatedbill.nsgstvalue,2)+Round(Tblobligatedbill.nugstvalue,2)+Round(Tblobligatedbill.nigstvalue,2)) ");
                sb.Append("  ) As NroundedBillAmt ");
                sb.Append("  From Tblobligatedbill, Tblclmast ");
                sb.Append("  Where Tblobligatedbill.Nfirmnumber = Tblclmast.Nfirmnumber ");
                sb.Append("  And Tblobligatedbill.Cclientboid = Tblclmast.Cclientboid ");
                // The firm number is formatted straight into the text, so every query reads only
                // the logged-in user's firm.
                sb.AppendFormat("  And Tblobligatedbill.Nfirmnumber = {0} ", this.user.FirmNumber);
                sb.Append(" And Tblobligatedbill.cbillpostflag='N' ");
                // The month abbreviation follows the current culture of the running thread, so the
                // database has to accept that text as a date.
                sb.AppendFormat("  And Tblobligatedbill.Dtransactiondate >= '{0}' ", Convert.ToDateTime(vBillPreparationParam.FromDate).ToString("ddMMMyyyy"));
                sb.AppendFormat("  And Tblobligatedbill.Dtransactiondate <= '{0}' ", Convert.ToDateTime(vBillPreparationParam.ToDate).ToString("ddMMMyyyy"));
                // The client filter is added only for a non-blank BO ID. Doubling each single
                // quote keeps a quote inside the value within the SQL string literal.
                if (!string.IsNullOrWhiteSpace(vBillPreparationParam.CCLIENTBOID))
                    sb.AppendFormat("  And Tblobligatedbill.Cclientboid = '{0}' ", vBillPreparationParam.CCLIENTBOID.Replace("'", "''"));
                // Name and client code are grouped along with the BO ID so that they can appear in
                // the select list next to the sums.
                sb.Append("  Group By Tblobligatedbill.Cclientboid, Tblclmast.Cclientname, Tblclmast.Cldclientcode ");
                // The filter sums the raw, unrounded values of only the five non-GST charge
                // columns. A client whose only nonzero amounts are in the GST columns is therefore
                // left out.
                sb.Append(" Having Sum(Tblobligatedbill.Nnsdlcharges + Tblobligatedbill.Ncourierchg + Tblobligatedbill.Nservicetax + Tblobligatedbill.Nswachabharatcess + Tblobligatedbill.Nkrishikalyancess) != 0 ");
                sb.Append("  Order By Tblobligatedbill.Cclientboid ");
                DbCommand dbComm = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                oDataSet = this.CurrentDatabase.ExecuteDataSet(dbComm);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // Returns the first table of the result set that the query produced.
            return oDataSet.Tables[0];
        }

        /// <summary>
        /// The client comes from the separate BoID argument, not from
        /// vBillPreparationParam.CCLIENTBOID. The date range is still read from
        /// vBillPreparationParam.
        /// </summary>
        public DataTable getObligationBillDetailsZoom(BillPreparationParam vBillPreparationParam, string BoID)
        {
            DataSet oDataSet = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(" Select Tblobligatedbill.Cisincode, ");
                // Rows whose ISIN equals the fixed literal get a label instead of a name: fee code
                // 2 becomes 'Scheme Charges' and any other code 'Other Charges'. All other rows
                // take the value returned by Dpnsdl.Fnchkvalue for their ISIN.
                sb.Append("  Case");
                sb.Append("  When Tblobligatedbill.Cisincode = 'XXXXXXXXXXXX' Then");
                sb.Append("  Case");
                sb.Append("    When Tblobligatedbill.Nfeecode = 2 Then");
                sb.Append("     'Scheme Charges'");
                sb.Append("    Else");
                sb.Append("      'Other Charges'");
                sb.Append("   End");
                sb.Append("   Else");
                sb.Append("   Dpnsdl.Fnchkvalue('Isin', Tblobligatedbill.Nfirmnumber, Tblobligatedbill.Cisincode) ");
                sb.Append("    End As Ccompanyname, ");
                sb.Append(" Tbldpclfees.Cnewfeesdescription, ");
                sb.Append(" Tblobligatedbill.Dtransactiondate, ");
                // In this query Nobligatedbill holds only NSDL plus courier charges. Each tax and
                // cess is returned as its own column, unlike the summary, which adds them all into
                // one figure.
                sb.Append(" Round(Round(Tblobligatedbill.Nnsdlcharges, 2) + ");
                sb.Append(" Round(Tblobligatedbill.Ncourierchg, 2),  ");
                sb.Append(" 2) As Nobligatedbill, ");
                sb.Append(" Round(Tblobligatedbill.Nservicetax, 2) As Nservicetax, ");
                sb.Append(" Round(Tblobligatedbill.Nswachabharatcess, 2) As Nswachabharatcess, ");
                sb.Append(" Round(Tblobligatedbill.Nkrishikalyancess, 2) As Nkrishikalyancess, ");
                sb.Append(" Round(Tblobligatedbill.ncgstvalue, 2) As ncgstvalue, ");
                sb.Append(" Round(Tblobligatedbill.nsgstvalue, 2) As nsgstvalue,");
                sb.Append(" Round(Tblobligatedbill.nugstvalue, 2) As nugstvalue, ");
                sb.Append(" Round(Tblobligatedbill.nigstvalue, 2) As nigstvalue ");
                sb.Append(" From Tblobligatedbill, Tbldpclfees ");
                sb.AppendFormat(" Where Tblobligatedbill.Nfirmnumber = {0} ", this.user.FirmNumber);
                // This is an inner join on fee code, so a bill row whose fee code is not in
                // Tbldpclfees drops out of the zoom.
                sb.AppendFormat(" And Tblobligatedbill.Nfeecode = Tbldpclfees.Nfeescode ");
                sb.AppendFormat(" And Tblobligatedbill.Dtransactiondate >= '{0}' ", Convert.ToDateTime(vBillPreparationParam.FromDate).ToString("ddMMMyyyy"));
                sb.AppendFormat(" And Tblobligatedbill.Dtransactiondate <= '{0}' ", Convert.ToDateTime(vBillPreparationParam.ToDate).ToString("ddMMMyyyy"));
                // A null BoID becomes an empty literal, so Replace is never called on null.
                sb.AppendFormat(" And Tblobligatedbill.Cclientboid = '{0}' ", (BoID ?? string.Empty).Replace("'", "''"));
                sb.Append(" Order By Tblobligatedbill.Dtransactiondate ");
                DbCommand dbComm = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                oDataSet = this.CurrentDatabase.ExecuteDataSet(dbComm);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return oDataSet.Tables[0];
        }

        /// <summary>
        /// Returns one row per unposted bill row with a nonzero NSDL charge. Each row carries
        /// market type, rate, charge split, correspondence address, holder names and ledger
        /// figures, ordered by client and then by date.
        /// </summary>
        public DataTable getObligationReport(BillPreparationParam vBillPreparationParam)
        {
            DataSet oDataSet = null;
            try
            {
                StringBuilder rSQ = new StringBuilder();
                // For each account code, t_Ledger sums debit minus credit inside the date range.
                // Entry code 1 goes to Npreviousbalance and every other entry code to
                // Notheradjustments.
                rSQ.Append(" With t_Ledger As ");
                rSQ.Append("  (Select t.Caccountcode,");
                rSQ.Append("  Sum(Case");
                rSQ.Append("   When t.Nentrycode = 1 Then");
                rSQ.Append("  t.Nledgerdebitamt - t.Nledgercreditamt");
                rSQ.Append("   Else");
                rSQ.Append(" 0");
                // Npaymentreceived is a constant 0 in this query.
                rSQ.Append("  End) As Npreviousbalance, 0 As Npaymentreceived,");
                rSQ.Append(" Sum(Case");
                rSQ.Append("  When t.Nentrycode != 1 Then");
                rSQ.Append("  t.Nledgerdebitamt - t.Nledgercreditamt");
                rSQ.Append("  Else");
                rSQ.Append("  0");
                rSQ.Append("  End) As Notheradjustments");
                rSQ.Append("  From Tblledger t");
                // The firm and financial-year filters are repeated in both CTEs, so ledger figures
                // stay within the user's firm and year.
                rSQ.AppendFormat("  Where t.Nfirmnumber = {0}", this.user.FirmNumber);
                rSQ.AppendFormat("  And t.Cfinancialyear = '{0}'", this.user.FinancialYear);
                rSQ.AppendFormat("  And t.Dledgerdate >= '{0}'", Convert.ToDateTime(vBillPreparationParam.FromDate).ToString("ddMMMyyyy"));
                rSQ.AppendFormat("  And t.Dledgerdate <= '{0}'", Convert.ToDateTime(vBillPreparationParam.ToDate).ToString("ddMMMyyyy"));
                if (!string.IsNullOrWhiteSpace(vBillPreparationParam.CCLIENTBOID))
                    rSQ.AppendFormat("  And t.Caccountcode = '{0}'", vBillPreparationParam.CCLIENTBOID.Replace("'", "''"));
                rSQ.Append("  Group By t.Caccountcode),");
                // t_Previousbalance sums debit minus credit for ledger rows in the same financial
                // year dated before FromDate.
                rSQ.Append(" t_Previousbalance As");
                rSQ.Append("  (Select t.Caccountcode, Nvl(Sum(t.Nledgerdebitamt - t.Nledgercreditamt), 0) As Npreviousbalance");
                rSQ.Append("  From Tblledger t");
		rSQ.AppendFormat("  Where t.Nfirmnumber = {0}", this.user.FirmNumber);
                rSQ.AppendFormat("  And t.Cfinancialyear = '{0}'", this.user.FinancialYear);
                rSQ.AppendFormat("  And t.Dledgerdate < '{0}'", Convert.ToDateTime(vBillPreparationParam.FromDate).ToString("ddMMMyyyy"));
                if (!string.IsNullOrWhiteSpace(vBillPreparationParam.CCLIENTBOID))
                    rSQ.AppendFormat("  And t.Caccountcode = '{0}'", vBillPreparationParam.CCLIENTBOID.Replace("'", "''"));
                // Both CTEs group by account code, so each bill row joins at most one row from
                // each of them and no bill row is repeated.
                rSQ.Append("  Group By t.Caccountcode)");
                rSQ.Append(" Select t.Cclientboid, Trim(c.Cclientname) As Cclientname, t.Dtransactiondate,");
                rSQ.Append("  t.Nnsdldpmtransactionno, t.Cisincode,");
                rSQ.Append("  Case");
                rSQ.Append("  When t.Cisincode = 'XXXXXXXXXXXX' Then");
                rSQ.Append(" Case");
                rSQ.Append("  When t.Nfeecode = 2 Then");
                rSQ.Append("  'Scheme Charges'");
                rSQ.Append("  Else");
                rSQ.Append("  'Other Charges'");
                rSQ.Append(" End");
                rSQ.Append(" Else");
                rSQ.Append(" Dpnsdl.Fnchkvalue('Isin', t.Nfirmnumber, t.Cisincode)");
                // A missing market type description becomes a single space rather than null.
                rSQ.Append(" End As Cisinname, t.Cmarketcode, Nvl(m.Cmarkettypedesc, ' ') As Cmarkettypedesc,");
                rSQ.Append(" t.Csettlementno, t.Nquantity,");
                // The rate comes from Dpnsdl.Fn_Billmarketrate for the ISIN and transaction date;
                // null becomes 0.
                rSQ.Append(" Nvl(Dpnsdl.Fn_Billmarketrate(t.Cisincode, t.Dtransactiondate, t.Nfirmnumber, ''), 0) As Nrate,");
                // The charge is split by the same ISIN literal. Other ISINs put NSDL plus courier
                // into Nmarketcharges, while literal rows put only the NSDL charge into
                // Nadditionalcharges, so their courier charge is not shown.
                rSQ.Append(" Case");
                rSQ.Append(" When t.Cisincode != 'XXXXXXXXXXXX' Then");
                rSQ.Append(" Round(t.Nnsdlcharges, 2) + Round(t.Ncourierchg,2)");
                rSQ.Append(" Else");
                rSQ.Append("  0");
                rSQ.Append(" End As Nmarketcharges,");
                rSQ.Append(" Case");
                rSQ.Append("  When t.Cisincode = 'XXXXXXXXXXXX' Then");
                rSQ.Append(" Round(t.Nnsdlcharges, 2)");
                rSQ.Append("  Else");
                rSQ.Append("  0");
                rSQ.Append(" End As Nadditionalcharges, Round(t.Nservicetax, 2) As Nservicetax,");
                rSQ.Append(" Round(t.Nswachabharatcess, 2) As Nswachabharatcess,");
                rSQ.Append(" Round(t.Nkrishikalyancess, 2) As Nkrishikalyancess,");
                // When the correspondence flag is 'N' the client's own address fields are used;
                // any other flag value selects the correspondence fields.
                rSQ.Append(" Decode(c.Cforcorrflag, 'N', c.Cclientaddress1, c.Cforcorraddress1) As Cclientaddress1,");
                rSQ.Append("  Decode(c.Cforcorrflag, 'N', c.Cclientaddress2, c.Cforcorraddress2) As Cclientaddress2,");
                rSQ.Append(" Decode(c.Cforcorrflag, 'N', c.Cclientaddress3, c.Cforcorraddress3) As Cclientaddress3,");
                rSQ.Append(" Decode(c.Cforcorrflag, 'N', c.Cclientaddress4, c.Cforcorraddress4) As Cclientaddress4,");
                rSQ.Append(" Decode(c.Cforcorrflag, 'N', c.Cclientpincode, c.Cforcorrpincode) As Cclientpincode,");
                rSQ.Append(" Decode(c.Cforcorrflag, 'N', c.Cclienttelephoneno, c.Cforcorrphoneno) As Cclienttelephoneno,");
                rSQ.Append(" c.Cbranchcode, c.Cfamilycode, c.Cgroupcode, c.Csecondholdername, c.Cthirdholdername,");
                // Previous balance adds the in-range entry-code-1 total to the pre-FromDate total.
                // For example, 100 from t_Ledger and 50 from t_Previousbalance give 150; a missing
                // side counts as 0.
                rSQ.Append(" (Nvl(l.Npreviousbalance, 0) + Nvl(p.Npreviousbalance, 0)) As Npreviousbalance,");
                rSQ.Append(" Nvl(l.Npaymentreceived, 0) As Npaymentreceived,");
                rSQ.Append(" Nvl(l.Notheradjustments, 0) As Notheradjustments,");
                rSQ.Append(" t.ncgstvalue, t.nsgstvalue, t.nugstvalue,t.nigstvalue ");
                rSQ.Append(" From Tblobligatedbill t, Tblmarkettype m, Vwclient c, t_Ledger l, t_Previousbalance p");
                // The Oracle (+) outer joins keep bill rows that have no market type or no ledger
                // rows. Their ledger columns are then filled by the Nvl calls above.
                rSQ.Append(" Where t.Cccmid = m.Cccid(+)");
                rSQ.Append(" And t.Cmarketcode = m.Cmarketcode(+)");
                rSQ.Append(" And t.Nfirmnumber = c.Nfirmnumber");
                rSQ.Append(" And t.Cclientboid = c.Cclientboid");
                rSQ.Append(" And t.Cclientboid = l.Caccountcode(+)");
                rSQ.Append(" And t.Cclientboid = p.Caccountcode(+)");
                rSQ.Append(" And t.cbillpostflag='N' ");
                rSQ.AppendFormat(" And t.Dtransactiondate >= '{0}'", Convert.ToDateTime(vBillPreparationParam.FromDate).ToString("ddMMMyyyy"));
                rSQ.AppendFormat("And t.Dtransactiondate <= '{0}'", Convert.ToDateTime(vBillPreparationParam.ToDate).ToString("ddMMMyyyy"));
                if (!string.IsNullOrWhiteSpace(vBillPreparationParam.CCLIENTBOID))
                    rSQ.AppendFormat("And t.Cclientboid = '{0}'", vBillPreparationParam.CCLIENTBOID.Replace("'", "''"));
                // Bill rows whose NSDL charge is exactly zero are left out, even when they carry
                // other charges.
                rSQ.Append(" And t.Nnsdlcharges != 0");
                rSQ.Append(" Order By t.Cclientboid, t.Dtransactiondate");
                DbCommand dbComm = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(rSQ));
                oDataSet = this.CurrentDatabase.ExecuteDataSet(dbComm);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return oDataSet.Tables[0];
        }

       
    }
}
