/*
 * Builds one Oracle SQL text for a dormant-account report from a DormantAccountParam, runs it on
 * CurrentDatabase and returns the first table of the resulting DataSet. Every filter value is
 * written straight into the text, so ToBranchCodeLiteral and ToSqlText turn entered codes into SQL
 * literals before they are appended. When both holding dates are set, the query values each
 * client's free balance at that day's market rate; otherwise it lists clients with an empty value
 * column. Either way, two SELECTs with the same filters are combined, by MINUS or, for the "No
 * Trans. No Holding" choice, by INTERSECT. That combination picks clients by whether they appear
 * in Tbltrandates and in Tblbodates between FromDate and ToDate.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.Helper;
using Model.User;
using Model;

namespace DataAccessLayer.MISReports.ClientStatus
{
    /// <summary>
    /// Holds no state of its own; each call builds its query afresh from the parameters and from
    /// the user's FirmNumber and IsBranchLogin.
    /// </summary>
    public sealed class dalDormantAccount : DALBase
    {

        /// <summary>
        /// The user given here goes to DALBase; getDormantAccount reads FirmNumber from user to
        /// scope every SELECT and subquery to one firm.
        /// </summary>
        public dalDormantAccount(modUsers oUser)
            : base(oUser)
        {
        }


        /// <summary>
        /// Returns one row per selected client with the columns Cclientboid, Cclientname,
        /// Cdpstatusdescription, Branchname, Familyname, Nvalue and Opendate, sorted by client
        /// name. Any date left null in the parameters is replaced by today's date in dd/MM/yyyy
        /// form before it reaches To_Date.
        /// </summary>
        public DataTable getDormantAccount(Model.MISReports.ClientStatus.DormantAccountParam vDormantAccount)
        {
            // Stays null unless ExecuteDataSet completes.
            DataSet dsDormantAccount = null;
            string strOpenDate = vDormantAccount.dAccountOpenDate == null ? DateTime.Today.Date.ToShortDateString() : string.Format("{0:dd/MM/yyyy}", vDormantAccount.dAccountOpenDate);

            try
            {
                // The Append calls write the SQL in reading order and each fragment begins with
                // spaces or AND, so the order of calls is the grammar of the statement; for
                // example, a subquery's closing parenthesis must come after all of its filters.
                StringBuilder sbQuery = new StringBuilder();

                // Both holding dates must be non-null to get the valued query; if only one is
                // given, the else branch runs and Nvalue comes back empty.
                if (vDormantAccount.dHoldingDate != null && vDormantAccount.dHoldingRateDate != null)
                {
                    #region Holding

                    // First half of the MINUS: clients of the firm, after all filters, whose
                    // Cclientboid is not among the Tbltrandates rows dated inside the FromDate to
                    // ToDate window, that is, clients with no transactions in that window.
                    sbQuery.Append("SELECT DISTINCT Tblclmast.Cclientboid, trim(Tblclmast.Cclientname) AS Cclientname,");
                    sbQuery.Append("                Tbldpstatus.Cdpstatusdescription,");
                    sbQuery.Append("                Dpnsdl.Fnchkvalue('BranchName', Tblclmast.Nfirmnumber, Tblclmast.Cclientboid) AS Branchname,");
                    sbQuery.Append("                Dpnsdl.Fnchkvalue('FamilyName', Tblclmast.Nfirmnumber, Tblclmast.Cclientboid) AS Familyname,");
                    // A client's value is the sum over its holdings of free balance times that
                    // day's closing rate, and Nvl makes an unrated ISIN count as zero. Example: a
                    // holding of 100 at rate 12.5 and a holding of 40 with no rate give 1250 + 0 =
                    // 1250.
                    sbQuery.Append("                SUM(Tblboholding.Nfreebalance * Nvl(Tblmarkethistory.Nclosingrate, 0)) AS Nvalue,");
                    sbQuery.Append("                Tblcldetails.Daccountopeningdate AS Opendate");
                    sbQuery.Append("  FROM Tblclmast, Tblcldetails, Tbldpstatus, Tblboholding, Tblmarkethistory");
                    sbQuery.Append(" WHERE Tblcldetails.Nfirmnumber = Tblclmast.Nfirmnumber");
                    sbQuery.Append("       AND Tblcldetails.Cclientboid = Tblclmast.Cclientboid");
                    sbQuery.Append("       AND Tblclmast.Cclientstatus = Tbldpstatus.Cdpstatus");
                    sbQuery.Append("       AND Tblclmast.Nfirmnumber = Tblboholding.Nfirmnumber");
                    sbQuery.Append("       AND Tblclmast.Cclientboid = Tblboholding.Cclientboid");
                    // The (+) makes Tblmarkethistory an outer join, so a holding with no market
                    // row is still summed, as zero, and the client is not dropped.
                    sbQuery.Append("       AND Tblboholding.Cisincode = Tblmarkethistory.Cisincode(+)");
                    sbQuery.Append(string.Format("       AND Tblclmast.Nfirmnumber = {0}", user.FirmNumber));

                    // The branch filter is added only for a non-blank BranchCode;
                    // ToBranchCodeLiteral decides whether the code is written as a bare number or
                    // as a quoted string.
                    if (!string.IsNullOrWhiteSpace(vDormantAccount.BranchCode))
                        sbQuery.Append(string.Format("        AND tblClmast.cbranchcode = {0}", ToBranchCodeLiteral(vDormantAccount.BranchCode)));

                    // A family filter is added only when both ends are given; if either end is
                    // blank, no family filter applies. Equal ends give an equality test and
                    // different ends an inclusive text range, so F01 to F09 keeps F01, F05 and
                    // F09.
                    if (!string.IsNullOrWhiteSpace(vDormantAccount.FromFamilyCode) && !string.IsNullOrWhiteSpace(vDormantAccount.ToFamilyCode))
                    {
                        if (vDormantAccount.FromFamilyCode == vDormantAccount.ToFamilyCode)
                            sbQuery.Append(string.Format(" and tblClmast.cfamilycode ='{0}'", ToSqlText(vDormantAccount.ToFamilyCode)));
                        else if (!string.IsNullOrWhiteSpace(vDormantAccount.FromFamilyCode) && !string.IsNullOrWhiteSpace(vDormantAccount.ToFamilyCode))
                            sbQuery.Append(string.Format(" and tblClmast.cfamilycode >='{0}' and tblClmast.cfamilycode <='{1}'", ToSqlText(vDormantAccount.FromFamilyCode), ToSqlText(vDormantAccount.ToFamilyCode)));
                    }

                    // Only accounts opened strictly before dAccountOpenDate, or before today if it
                    // is null, are considered; an account opened on that exact date is left out.
                    sbQuery.Append(string.Format("        AND Tblcldetails.Daccountopeningdate < To_Date('{0}', 'dd/mm/yyyy')",
                                                                        vDormantAccount.dAccountOpenDate == null ? DateTime.Today.Date.ToString("dd/MM/yyyy") : string.Format("{0:dd/MM/yyyy}", vDormantAccount.dAccountOpenDate)));

                    // When bActiveClient is set, rows are limited to client status code '01'; when
                    // it is false, clients of every status appear with their Tbldpstatus
                    // description.
                    if (vDormantAccount.bActiveClient)
                        sbQuery.Append("       AND Tblclmast.Cclientstatus = '01'");

                    // Holdings are read only from the snapshot dated dHoldingDate, so a client
                    // with no Tblboholding row on that date cannot appear in the valued query.
                    sbQuery.Append(string.Format("       AND Tblboholding.Dholdingdate = To_Date('{0}', 'dd/mm/yyyy')",
                                                 vDormantAccount.dHoldingDate == null ? DateTime.Today.Date.ToString("dd/MM/yyyy") : string.Format("{0:dd/MM/yyyy}", vDormantAccount.dHoldingDate)));

                    // The (+) is kept on the rate-date condition as well so the join stays outer;
                    // without it, unrated holdings would be filtered out instead of being valued
                    // at zero.
                    sbQuery.Append(string.Format("       AND Tblmarkethistory.Dmarketrateason(+) = To_Date('{0}', 'dd/mm/yyyy')",
                                                 vDormantAccount.dHoldingRateDate == null ? DateTime.Today.Date.ToString("dd/MM/yyyy") : string.Format("{0:dd/MM/yyyy}", vDormantAccount.dHoldingRateDate)));

                    //Checking for Branch Login for Security
                    if (user.IsBranchLogin)
                        sbQuery.Append(GetBranchQuery("Tblclmast"));

                    // Clients with any Tbltrandates row in the window are excluded here.
                    sbQuery.Append("       AND Tblclmast.Cclientboid NOT IN");
                    sbQuery.Append("       (SELECT DISTINCT Tbltrandates.Cclientboid");
                    sbQuery.Append("              FROM Tbltrandates");
                    sbQuery.Append(string.Format("             WHERE Tbltrandates.Nfirmnumber = {0}", user.FirmNumber));

                    // Both ends of the window are inclusive, and each defaults to today when null,
                    // so leaving FromDate and ToDate empty checks today's activity only.
                    sbQuery.Append(string.Format("                    AND Tbltrandates.Dtrandate >= To_Date('{0}', 'dd/mm/yyyy')",
                                                 vDormantAccount.FromDate == null ? DateTime.Today.Date.ToString("dd/MM/yyyy") : string.Format("{0:dd/MM/yyyy}", vDormantAccount.FromDate)));
                    sbQuery.Append(string.Format("                    AND Tbltrandates.Dtrandate <= To_Date('{0}', 'dd/mm/yyyy')",
                                            vDormantAccount.ToDate == null ? DateTime.Today.Date.ToString("dd/MM/yyyy") : string.Format("{0:dd/MM/yyyy}", vDormantAccount.ToDate)));

                    //Checking for Branch Login for Security
                    if (user.IsBranchLogin)
                        sbQuery.Append(GetBranchQuery("Tbltrandates"));

                    // Closes the NOT IN subquery; any filter appended after this point applies to
                    // the outer query.
                    sbQuery.Append(")");
                    // The firm number is grouped as well because the Fnchkvalue calls in the
                    // select list take Tblclmast.Nfirmnumber and Cclientboid as arguments.
                    sbQuery.Append(" GROUP BY Tblclmast.Nfirmnumber, Tblclmast.Cclientboid, Tblclmast.Cclientname, Tblcldetails.Daccountopeningdate,");
                    sbQuery.Append("          Tbldpstatus.Cdpstatusdescription");


                    // MINUS removes from the first result every row that the second SELECT also
                    // returns. Both halves share the same joins, filters and columns, so a client
                    // is removed when it also has no Tblbodates rows in the window. What remains
                    // are clients with no transactions that do have holding-date records in the
                    // period.
                    sbQuery.Append(" MINUS ");



                    // This half repeats the first one clause for clause; only the NOT IN subquery
                    // differs. A filter changed in one half must be changed in the other too, or
                    // the MINUS will compare rows drawn from different sets of clients.
                    sbQuery.Append("SELECT DISTINCT Tblclmast.Cclientboid, trim(Tblclmast.Cclientname) AS Cclientname,");
                    sbQuery.Append("                Tbldpstatus.Cdpstatusdescription,");
                    sbQuery.Append("                Dpnsdl.Fnchkvalue('BranchName', Tblclmast.Nfirmnumber, Tblclmast.Cclientboid) AS Branchname,");
                    sbQuery.Append("                Dpnsdl.Fnchkvalue('FamilyName', Tblclmast.Nfirmnumber, Tblclmast.Cclientboid) AS Familyname,");
                    sbQuery.Append("                SUM(Tblboholding.Nfreebalance * Nvl(Tblmarkethistory.Nclosingrate, 0)) AS Nvalue,");
                    sbQuery.Append("                Tblcldetails.Daccountopeningdate AS Opendate");
                    sbQuery.Append("  FROM Tblclmast, Tblcldetails, Tbldpstatus, Tblboholding, Tblmarkethistory");
                    sbQuery.Append(" WHERE Tblcldetails.Nfirmnumber = Tblclmast.Nfirmnumber");
                    sbQuery.Append("       AND Tblcldetails.Cclientboid = Tblclmast.Cclientboid");
                    sbQuery.Append("       AND Tblclmast.Cclientstatus = Tbldpstatus.Cdpstatus");
                    sbQuery.Append("       AND Tblclmast.Nfirmnumber = Tblboholding.Nfirmnumber");
                    sbQuery.Append("       AND Tblclmast.Cclientboid = Tblboholding.Cclientboid");
                    sbQuery.Append("       AND Tblboholding.Cisincode = Tblmarkethistory.Cisincode(+)");
                    sbQuery.Append(string.Format("       AND Tblclmast.Nfirmnumber = {0}", user.FirmNumber));

                    if (!string.IsNullOrWhiteSpace(vDormantAccount.BranchCode))
                        sbQuery.Append(string.Format("        AND tblClmast.cbranchcode = {0}", ToBranchCodeLiteral(vDormantAccount.BranchCode)));

                    if (!string.IsNullOrWhiteSpace(vDormantAccount.FromFamilyCode) && !string.IsNullOrWhiteSpace(vDormantAccount.ToFamilyCode))
                    {
                        if (vDormantAccount.FromFamilyCode == vDormantAccount.ToFamilyCode)
                            sbQuery.Append(string.Format(" and tblClmast.cfamilycode ='{0}'", ToSqlText(vDormantAccount.ToFamilyCode)));
                        else if (!string.IsNullOrWhiteSpace(vDormantAccount.FromFamilyCode) && !string.IsNullOrWhiteSpace(vDormantAccount.ToFamilyCode))
                            sbQuery.Append(string.Format(" and tblClmast.cfamilycode >='{0}' and tblClmast.cfamilycode <='{1}'", ToSqlText(vDormantAccount.FromFamilyCode), ToSqlText(vDormantAccount.ToFamilyCode)));
                    }

                    sbQuery.Append(string.Format("        AND Tblcldetails.Daccountopeningdate < To_Date('{0}', 'dd/mm/yyyy')",
                                                                        vDormantAccount.dAccountOpenDate == null ? DateTime.Today.Date.ToString("dd/MM/yyyy") : string.Format("{0:dd/MM/yyyy}", vDormantAccount.dAccountOpenDate)));

                    if (vDormantAccount.bActiveClient)
                        sbQuery.Append("       AND Tblclmast.Cclientstatus = '01'");

                    sbQuery.Append(string.Format("       AND Tblboholding.Dholdingdate = To_Date('{0}', 'dd/mm/yyyy')",
                                                 vDormantAccount.dHoldingDate == null ? DateTime.Today.Date.ToString("dd/MM/yyyy") : string.Format("{0:dd/MM/yyyy}", vDormantAccount.dHoldingDate)));

                    sbQuery.Append(string.Format("       AND Tblmarkethistory.Dmarketrateason(+) = To_Date('{0}', 'dd/mm/yyyy')",
                                                 vDormantAccount.dHoldingRateDate == null ? DateTime.Today.Date.ToString("dd/MM/yyyy") : string.Format("{0:dd/MM/yyyy}", vDormantAccount.dHoldingRateDate)));

                    //Checking for Branch Login for Security
                    if (user.IsBranchLogin)
                        sbQuery.Append(GetBranchQuery("Tblclmast"));

                    // Here the window test reads Tblbodates.Dholdingdate, with the same FromDate
                    // and ToDate defaults as the transaction subquery.
                    sbQuery.Append("       AND Tblclmast.Cclientboid NOT IN");
                    sbQuery.Append("       (SELECT DISTINCT Tblbodates.Cclientboid");
                    sbQuery.Append("              FROM Tblbodates");
                    sbQuery.Append(string.Format("             WHERE Tblbodates.Nfirmnumber = {0}", user.FirmNumber));

                    sbQuery.Append(string.Format("                    AND Tblbodates.Dholdingdate >= To_Date('{0}', 'dd/mm/yyyy')",
                                                 vDormantAccount.FromDate == null ? DateTime.Today.Date.ToString("dd/MM/yyyy") : string.Format("{0:dd/MM/yyyy}", vDormantAccount.FromDate)));
                    sbQuery.Append(string.Format("                    AND Tblbodates.Dholdingdate <= To_Date('{0}', 'dd/mm/yyyy')",
                                            vDormantAccount.ToDate == null ? DateTime.Today.Date.ToString("dd/MM/yyyy") : string.Format("{0:dd/MM/yyyy}", vDormantAccount.ToDate)));

                    //Checking for Branch Login for Security
                    if (user.IsBranchLogin)
                        sbQuery.Append(GetBranchQuery("Tblbodates"));

                    sbQuery.Append(")");
                    sbQuery.Append(" GROUP BY Tblclmast.Nfirmnumber, Tblclmast.Cclientboid, Tblclmast.Cclientname, Tblcldetails.Daccountopeningdate,");
                    sbQuery.Append("          Tbldpstatus.Cdpstatusdescription");
                    // ORDER BY 2 sorts by the trimmed client name; in a compound query it must
                    // follow the last SELECT, and it orders the whole combined set.
                    sbQuery.Append(" ORDER BY 2");

                    #endregion Holding
                }
                else
                {
                    // The "No Trans. No Holding" choice is matched by exact string, case and
                    // spacing included; any other value, null included, takes the MINUS path. That
                    // path's first SELECT skips DISTINCT because INTERSECT already returns
                    // distinct rows.
                    if (vDormantAccount.cHoldingDetails == "No Trans. No Holding")
                        sbQuery.Append(" SELECT Tblclmast.Cclientboid, trim(Tblclmast.Cclientname) As Cclientname,");
                    else
                        sbQuery.Append("SELECT DISTINCT Tblclmast.Cclientboid, trim(Tblclmast.Cclientname) AS Cclientname,");
                    sbQuery.Append("        Tbldpstatus.Cdpstatusdescription,");
                    sbQuery.Append("        Dpnsdl.Fnchkvalue('BranchName', Tblcldetails.Nfirmnumber, Tblcldetails.Cclientboid) AS Branchname,");
                    // The '' AS Nvalue column keeps the same column list as the valued query;
                    // Oracle treats an empty string as NULL, so Nvalue is empty in this shape.
                    sbQuery.Append("        Dpnsdl.Fnchkvalue('FamilyName', Tblcldetails.Nfirmnumber, Tblcldetails.Cclientboid) AS Familyname, '' AS Nvalue,");
                    sbQuery.Append("        Tblcldetails.Daccountopeningdate AS Opendate");
                    // Tblboholding is not joined here, so a client with no holdings at all can
                    // still be listed.
                    sbQuery.Append("   FROM Tblclmast, Tblcldetails, Tbldpstatus");
                    sbQuery.Append("  WHERE Tblcldetails.Nfirmnumber = Tblclmast.Nfirmnumber");
                    sbQuery.Append("        AND Tblcldetails.Cclientboid = Tblclmast.Cclientboid");
                    sbQuery.Append("        AND Tblclmast.Cclientstatus = Tbldpstatus.Cdpstatus");
                    sbQuery.Append(string.Format("        AND Tblclmast.Nfirmnumber = {0}", user.FirmNumber));

                    if (!string.IsNullOrWhiteSpace(vDormantAccount.BranchCode))
                        sbQuery.Append(string.Format("        AND tblClmast.cbranchcode = {0}", ToBranchCodeLiteral(vDormantAccount.BranchCode)));

                    // The branch and family filters are repeated in each SELECT so that both sides
                    // of the set operator are drawn from the same clients.
                    if (!string.IsNullOrWhiteSpace(vDormantAccount.FromFamilyCode) && !string.IsNullOrWhiteSpace(vDormantAccount.ToFamilyCode))
                    {
                        if (vDormantAccount.FromFamilyCode == vDormantAccount.ToFamilyCode)
                            sbQuery.Append(string.Format(" and tblClmast.cfamilycode ='{0}'", ToSqlText(vDormantAccount.ToFamilyCode)));
                        else if (!string.IsNullOrWhiteSpace(vDormantAccount.FromFamilyCode) && !string.IsNullOrWhiteSpace(vDormantAccount.ToFamilyCode))
                            sbQuery.Append(string.Format(" and tblClmast.cfamilycode >='{0}' and tblClmast.cfamilycode <='{1}'", ToSqlText(vDormantAccount.FromFamilyCode), ToSqlText(vDormantAccount.ToFamilyCode)));
                    }

                    sbQuery.Append(string.Format("        AND Tblcldetails.Daccountopeningdate < To_Date('{0}', 'dd/mm/yyyy')",
                                                    vDormantAccount.dAccountOpenDate == null ? DateTime.Today.Date.ToString("dd/MM/yyyy") : string.Format("{0:dd/MM/yyyy}", vDormantAccount.dAccountOpenDate)));

                    if (vDormantAccount.bActiveClient)
                        sbQuery.Append("        AND Tblclmast.Cclientstatus = '01'");

                    //Checking for Branch Login for Security
                    if (user.IsBranchLogin)
                        sbQuery.Append(GetBranchQuery("Tblclmast"));

                    // This is the same transaction-window exclusion as in the valued query: it
                    // drops clients with any Tbltrandates row from FromDate to ToDate.
                    sbQuery.Append("        AND Tblclmast.Cclientboid NOT IN");
                    sbQuery.Append("        (SELECT DISTINCT Tbltrandates.Cclientboid");
                    sbQuery.Append("               FROM Tbltrandates");
                    sbQuery.Append(string.Format("              WHERE Tbltrandates.Nfirmnumber = {0}", user.FirmNumber));

                    sbQuery.Append(string.Format("                    AND Tbltrandates.Dtrandate >= To_Date('{0}', 'dd/mm/yyyy')",
                                                 vDormantAccount.FromDate == null ? DateTime.Today.Date.ToString("dd/MM/yyyy") : string.Format("{0:dd/MM/yyyy}", vDormantAccount.FromDate)));
                    sbQuery.Append(string.Format("                    AND Tbltrandates.Dtrandate <= To_Date('{0}', 'dd/mm/yyyy')",
                                            vDormantAccount.ToDate == null ? DateTime.Today.Date.ToString("dd/MM/yyyy") : string.Format("{0:dd/MM/yyyy}", vDormantAccount.ToDate)));

                    //Checking for Branch Login for Security
                    if (user.IsBranchLogin)
                        sbQuery.Append(GetBranchQuery("Tbltrandates"));

                    sbQuery.Append(")");


                    // INTERSECT keeps clients found by both SELECTs, that is, those with neither
                    // transactions nor Tblbodates rows in the window. MINUS keeps clients with no
                    // transactions that do have Tblbodates rows there.
                    if (vDormantAccount.cHoldingDetails == "No Trans. No Holding")
                    {
                        sbQuery.Append(" INTERSECT");
                        sbQuery.Append(" SELECT Tblclmast.Cclientboid, trim(Tblclmast.Cclientname) AS Cclientname,");
                    }
                    else
                    {
                        sbQuery.Append(" MINUS ");
                        sbQuery.Append("SELECT DISTINCT Tblclmast.Cclientboid, trim(Tblclmast.Cclientname) AS Cclientname,");
                    }

                    sbQuery.Append("        Tbldpstatus.Cdpstatusdescription,");
                    sbQuery.Append("        Dpnsdl.Fnchkvalue('BranchName', Tblclmast.Nfirmnumber, Tblclmast.Cclientboid) AS Branchname,");
                    sbQuery.Append("        Dpnsdl.Fnchkvalue('FamilyName', Tblclmast.Nfirmnumber, Tblclmast.Cclientboid) AS Familyname, '' AS Nvalue,");
                    sbQuery.Append("        Tblcldetails.Daccountopeningdate AS Opendate");
                    sbQuery.Append("   FROM Tblclmast, Tblcldetails, Tbldpstatus");
                    sbQuery.Append("  WHERE Tblcldetails.Nfirmnumber = Tblclmast.Nfirmnumber");
                    sbQuery.Append("        AND Tblcldetails.Cclientboid = Tblclmast.Cclientboid");
                    sbQuery.Append("        AND Tblclmast.Cclientstatus = Tbldpstatus.Cdpstatus");
                    sbQuery.Append(string.Format("        AND Tblclmast.Nfirmnumber =  {0}", user.FirmNumber));

                    if (!string.IsNullOrWhiteSpace(vDormantAccount.BranchCode))
                        sbQuery.Append(string.Format("        AND tblClmast.cbranchcode = {0}", ToBranchCodeLiteral(vDormantAccount.BranchCode)));

                    if (!string.IsNullOrWhiteSpace(vDormantAccount.FromFamilyCode) && !string.IsNullOrWhiteSpace(vDormantAccount.ToFamilyCode))
                    {
                        if (vDormantAccount.FromFamilyCode == vDormantAccount.ToFamilyCode)
                            sbQuery.Append(string.Format(" and tblClmast.cfamilycode ='{0}'", ToSqlText(vDormantAccount.ToFamilyCode)));
                        else if (!string.IsNullOrWhiteSpace(vDormantAccount.FromFamilyCode) && !string.IsNullOrWhiteSpace(vDormantAccount.ToFamilyCode))
                            sbQuery.Append(string.Format(" and tblClmast.cfamilycode >='{0}' and tblClmast.cfamilycode <='{1}'", ToSqlText(vDormantAccount.FromFamilyCode), ToSqlText(vDormantAccount.ToFamilyCode)));
                    }

                    sbQuery.Append(string.Format("        AND Tblcldetails.Daccountopeningdate < To_Date('{0}', 'dd/mm/yyyy')",
                                                    vDormantAccount.dAccountOpenDate == null ? DateTime.Today.Date.ToString("dd/MM/yyyy") : string.Format("{0:dd/MM/yyyy}", vDormantAccount.dAccountOpenDate)));

                    if (vDormantAccount.bActiveClient)
                        sbQuery.Append("        AND Tblclmast.Cclientstatus = '01'");

                    //Checking for Branch Login for Security
                    if (user.IsBranchLogin)
                        sbQuery.Append(GetBranchQuery("Tblclmast"));

                    // Excludes clients with any Tblbodates row in the window; the operator chosen
                    // above decides whether these clients form the result or are taken away from
                    // it.
                    sbQuery.Append("        AND Tblclmast.Cclientboid NOT IN");
                    sbQuery.Append("        (SELECT DISTINCT Tblbodates.Cclientboid");
                    sbQuery.Append("               FROM Tblbodates");
                    sbQuery.Append(string.Format("              WHERE Tblbodates.Nfirmnumber =  {0}", user.FirmNumber));

                    sbQuery.Append(string.Format("                    AND Tblbodates.Dholdingdate >= To_Date('{0}', 'dd/mm/yyyy')",
                                                 vDormantAccount.FromDate == null ? DateTime.Today.Date.ToString("dd/MM/yyyy") : string.Format("{0:dd/MM/yyyy}", vDormantAccount.FromDate)));
                    sbQuery.Append(string.Format("                    AND Tblbodates.Dholdingdate <= To_Date('{0}', 'dd/mm/yyyy')",
                                            vDormantAccount.ToDate == null ? DateTime.Today.Date.ToString("dd/MM/yyyy") : string.Format("{0:dd/MM/yyyy}", vDormantAccount.ToDate)));

                    //Checking for Branch Login for Security
                    if (user.IsBranchLogin)
                        sbQuery.Append(GetBranchQuery("Tblclmast"));

                    // Closes the Tblbodates subquery before the ORDER BY that covers the whole
                    // combined result.
                    sbQuery.Append(")");

                    sbQuery.Append("  ORDER BY 2");
                }

                // GetSqlStringCommand receives the finished text with no parameters, so every
                // value must already be embedded as a literal by the code above.
                DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));

                // ExecuteDataSet runs the statement and fills a DataSet whose first table holds
                // the combined, sorted rows.
                dsDormantAccount = CurrentDatabase.ExecuteDataSet(dbCmd);

            }
            catch (Exception error)
            {
                // Any exception thrown while building or running the query is passed to
                // Helper.SendException and is not rethrown here.
                Helper.SendException(error);
            }

            return dsDormantAccount.Tables[0];
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside '...' in the SQL text; for example,
        /// A'B becomes A''B. A null value throws from Replace, which is why every caller checks
        /// IsNullOrWhiteSpace first.
        /// </summary>
        private static string ToSqlText(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// When the trimmed code is all digits it returns a bare number, so " 12 " becomes 12.
        /// Otherwise it returns a quoted literal built from the untrimmed code, so " B1" becomes '
        /// B1'. An all-blank code would pass the All check as empty, but every caller filters out
        /// blank codes first.
        /// </summary>
        private static string ToBranchCodeLiteral(string branchCode)
        {
            string code = branchCode.Trim();
            if (code.All(c => c >= '0' && c <= '9'))
                return code;
            return "'" + ToSqlText(branchCode) + "'";
        }
    }
}
