/*
 * Builds and runs one SQL query that lists the clients whose audited details changed in a chosen
 * kind of data within a date range. The report parameter's option string picks one of nine
 * branches. Each branch joins one audit table to the client master and status tables, limits rows
 * to the user's firm and the date range, and keeps rows where at least one old/new column pair
 * differs. Every branch returns the same four columns, so the caller can show the result the same
 * way for any option. For branch logins a branch restriction on the client master is appended, and
 * the first result table is returned.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using Model.User;
using Model.Utility.AuditTrail;
  
namespace DataAccessLayer.Utility.Audit_Trails
{
    /// <summary>
    /// Relies on members not declared here: the logged-in user, CurrentDatabase and GetBranchQuery,
    /// all used below to scope and run the query.
    /// </summary>
    public class dalDetailReport : DALBase
    {
        /// <summary>
        /// The user passed to the base class supplies FirmNumber and IsBranchLogin, which scope
        /// every query this class builds.
        /// </summary>
        public dalDetailReport(modUsers oUser) : base(oUser) { }

        /// <summary>
        /// Load Those accounts which are changed with respect to date range selected by the user..
        /// </summary>
        public DataTable getDetailReportDetails(modDetailReportparam vmodDetailReportparam)
        {
            // Filled by ExecuteDataSet below; only its first table is returned.
            DataSet ds = null;

            // Each branch below appends a complete statement to this builder, and the branch
            // clause may add more text after it.
            StringBuilder sbSql = new StringBuilder();

            // Options are matched by exact, case-sensitive string equality. A value matching no
            // branch appends no select text at all.
            if (vmodDetailReportparam.cboOption == "Address")
            {
                // Every branch selects these same four columns with the same alias, so one result
                // shape serves all options. There is no Distinct, so a client gets one row per
                // matching audit row: two changes in range give two rows.
                sbSql.AppendFormat(" Select Tblauditcldetail.Cclientboid, Trim(Tblclmast.Cclientname) As Cclientname, ");
                sbSql.AppendFormat("        Tblclmast.Cdpinternalreferenceno, Tbldpstatus.Cdpstatusdescription ");
                sbSql.AppendFormat("   From Tblauditcldetail, Tblclmast, Tbldpstatus ");
                sbSql.AppendFormat("  Where Tblauditcldetail.Cclientboid = Tblclmast.Cclientboid ");
                // The firm number goes into the text unquoted, as a numeric literal in default
                // string form.
                sbSql.AppendFormat("    And Tblauditcldetail.Nfirmnumber = {0} ", user.FirmNumber);
                // Matching firm numbers across both tables ties each audit row to the master row
                // of the same firm, not just the same client id.
                sbSql.AppendFormat("    And Tblauditcldetail.Nfirmnumber = Tblclmast.Nfirmnumber ");
                // Inner join on status: a client whose status code has no row in Tbldpstatus drops
                // out of the report.
                sbSql.AppendFormat("    And Tbldpstatus.Cdpstatus = Tblclmast.Cclientstatus ");
                // Trunc drops the time of day, so both bounds cover whole days. An edit late in
                // the afternoon on the ToDate day still passes the upper bound. The date is
                // written as day, abbreviated month name and four-digit year inside quotes, and
                // the database converts that text for the comparison.
                sbSql.AppendFormat("    And Trunc(Tblauditcldetail.Dmodifieddate) >= '{0:dd-MMM-yyyy}' ", vmodDetailReportparam.FromDate);
                sbSql.AppendFormat("    And Trunc(Tblauditcldetail.Dmodifieddate) <= '{0:dd-MMM-yyyy}' ", vmodDetailReportparam.ToDate);
                // Only this branch wraps both sides in Nvl(...,' '), so a null on one side still
                // counts as a change. Old null and new '12' compare as ' ' against '12' and the
                // row is kept, while two nulls compare equal and are not reported.
                sbSql.AppendFormat("    And (Nvl(Trim(Tblauditcldetail.Cclientaddress1old), ' ') <> Nvl(Trim(Tblauditcldetail.Cclientaddress1new), ' ') Or ");
                sbSql.AppendFormat("        Nvl(Trim(Tblauditcldetail.Cclientaddress2old), ' ') <> Nvl(Trim(Tblauditcldetail.Cclientaddress2new), ' ') Or ");
                sbSql.AppendFormat("        Nvl(Trim(Tblauditcldetail.Cclientaddress3old), ' ') <> Nvl(Trim(Tblauditcldetail.Cclientaddress3new), ' ') Or ");
                sbSql.AppendFormat("        Nvl(Trim(Tblauditcldetail.Cclientaddress4old), ' ') <> Nvl(Trim(Tblauditcldetail.Cclientaddress4new), ' ') Or ");
                sbSql.AppendFormat("        Nvl(Trim(Tblauditcldetail.Cclientpincodeold), ' ') <> Nvl(Trim(Tblauditcldetail.Cclientpincodenew), ' ') Or ");
                sbSql.AppendFormat("        Nvl(Trim(Tblauditcldetail.Cclientfaxnoold), ' ') <> Nvl(Trim(Cclientfaxnonew), ' ') Or ");
                sbSql.AppendFormat("        Nvl(Trim(Tblauditcldetail.Cclientmobilenoold), ' ') <> Nvl(Trim(Cclientmobilenonew), ' ') Or ");
                sbSql.AppendFormat("        Nvl(Trim(Cemailaddressold), ' ') <> Nvl(Trim(Cemailaddressnew), ' ') Or ");
                // The closing parenthesis keeps the whole Or group as one condition. Anything
                // appended later is then And-ed with all of it, not only with the last comparison.
                sbSql.AppendFormat("        Nvl(Trim(Tblauditcldetail.Cclienttelephonenoold), ' ') <> Nvl(Trim(Cclienttelephonenonew), ' ')) ");
            }
            else if (vmodDetailReportparam.cboOption == "Bank Details")
            {
                // Same shape as the address branch, reading the bank audit table.
                sbSql.AppendFormat(" Select Tblauditclbank.Cclientboid, Trim(Tblclmast.Cclientname) As Cclientname, ");
                sbSql.AppendFormat("        Tblclmast.Cdpinternalreferenceno, Tbldpstatus.Cdpstatusdescription ");
                sbSql.AppendFormat("   From Tblauditclbank, Tblclmast, Tbldpstatus ");
                sbSql.AppendFormat("  Where Tblauditclbank.Cclientboid = Tblclmast.Cclientboid ");
                sbSql.AppendFormat("    And Tblauditclbank.Nfirmnumber = {0} ", user.FirmNumber);
                sbSql.AppendFormat("    And Tblauditclbank.Nfirmnumber = Tblclmast.Nfirmnumber ");
                sbSql.AppendFormat("    And Tbldpstatus.Cdpstatus = Tblclmast.Cclientstatus ");
                sbSql.AppendFormat("    And Trunc(Tblauditclbank.Dmodifieddate) >= '{0:dd-MMM-yyyy}' ", vmodDetailReportparam.FromDate);
                sbSql.AppendFormat("    And Trunc(Tblauditclbank.Dmodifieddate) <= '{0:dd-MMM-yyyy}' ", vmodDetailReportparam.ToDate);
                // Unlike the address branch, there is no Nvl here. If either side is null, that
                // comparison does not hold, so a change between null and a value does not by
                // itself select the row.
                sbSql.AppendFormat("    And (Trim(Tblauditclbank.Cbankaddress1old) <> Trim(Tblauditclbank.Cbankaddress1new) Or ");
                sbSql.AppendFormat("        Trim(Tblauditclbank.Cbankaddress2old) <> Trim(Tblauditclbank.Cbankaddress2new) Or ");
                sbSql.AppendFormat("        Trim(Tblauditclbank.Cbankaddress3old) <> Trim(Tblauditclbank.Cbankaddress3new) Or ");
                sbSql.AppendFormat("        Trim(Tblauditclbank.Cbankaddress4old) <> Trim(Tblauditclbank.Cbankaddress4new) Or ");
                sbSql.AppendFormat("        Trim(Tblauditclbank.Cbankpincodeold) <> Trim(Tblauditclbank.Cbankpincodenew) Or ");
                sbSql.AppendFormat("        Trim(Tblauditclbank.Cbankaccountnumberold) <> Trim(Tblauditclbank.Cbankaccountnumbernew) Or ");
                // The account type pair is compared as stored, without Trim.
                sbSql.AppendFormat("        Tblauditclbank.Nbankaccounttypeold <> Tblauditclbank.Nbankaccounttypenew Or ");
                sbSql.AppendFormat("        Trim(Tblauditclbank.Cbanknameold) <> Trim(Tblauditclbank.Cbanknamenew) Or ");
                sbSql.AppendFormat("        Trim(Tblauditclbank.Cbankmicrcodeold) <> Trim(Tblauditclbank.Cbankmicrcodenew)) ");
            }
            else if (vmodDetailReportparam.cboOption == "Branch/Family")
            {
                // This branch and the Client Name branch both read Tblauditclmast but test
                // different columns. A single audit row that changed both the branch and the name
                // appears under both options.
                sbSql.AppendFormat(" Select Tblauditclmast.Cclientboid, Trim(Tblclmast.Cclientname) As Cclientname, ");
                sbSql.AppendFormat("        Tblclmast.Cdpinternalreferenceno, Tbldpstatus.Cdpstatusdescription ");
                sbSql.AppendFormat("   From Tblauditclmast, Tblclmast, Tbldpstatus ");
                sbSql.AppendFormat("  Where Tblauditclmast.Cclientboid = Tblclmast.Cclientboid ");
                sbSql.AppendFormat("    And Tblauditclmast.Nfirmnumber = {0} ", user.FirmNumber);
                sbSql.AppendFormat("    And Tblauditclmast.Nfirmnumber = Tblclmast.Nfirmnumber ");
                sbSql.AppendFormat("    And Tbldpstatus.Cdpstatus = Tblclmast.Cclientstatus ");
                sbSql.AppendFormat("    And Trunc(Tblauditclmast.Dmodifieddate) >= '{0:dd-MMM-yyyy}' ", vmodDetailReportparam.FromDate);
                sbSql.AppendFormat("    And Trunc(Tblauditclmast.Dmodifieddate) <= '{0:dd-MMM-yyyy}' ", vmodDetailReportparam.ToDate);
                // These codes are compared without Trim, so a difference only in surrounding
                // spaces still counts as a change.
                sbSql.AppendFormat("    And (Tblauditclmast.Cbranchcodeold <> Tblauditclmast.Cbranchcodenew Or ");
                sbSql.AppendFormat("        Tblauditclmast.Cfamilycodeold <> Tblauditclmast.Cfamilycodenew) ");
            }
            else if (vmodDetailReportparam.cboOption == "Client Name")
            {
                sbSql.AppendFormat(" Select Tblauditclmast.Cclientboid, Trim(Tblclmast.Cclientname) As Cclientname, ");
                sbSql.AppendFormat("        Tblclmast.Cdpinternalreferenceno, Tbldpstatus.Cdpstatusdescription ");
                sbSql.AppendFormat("   From Tblauditclmast, Tblclmast, Tbldpstatus ");
                sbSql.AppendFormat("  Where Tblauditclmast.Cclientboid = Tblclmast.Cclientboid ");
                sbSql.AppendFormat("    And Tblauditclmast.Nfirmnumber = {0} ", user.FirmNumber);
                sbSql.AppendFormat("    And Tblauditclmast.Nfirmnumber = Tblclmast.Nfirmnumber ");
                sbSql.AppendFormat("    And Tbldpstatus.Cdpstatus = Tblclmast.Cclientstatus ");
                sbSql.AppendFormat("    And Trunc(Tblauditclmast.Dmodifieddate) >= '{0:dd-MMM-yyyy}' ", vmodDetailReportparam.FromDate);
                sbSql.AppendFormat("    And Trunc(Tblauditclmast.Dmodifieddate) <= '{0:dd-MMM-yyyy}' ", vmodDetailReportparam.ToDate);
                // A single comparison, so it needs no parentheses for the appended branch clause
                // to apply correctly.
                sbSql.AppendFormat("    And Trim(Tblauditclmast.Cclientnameold) <> Trim(Tblauditclmast.Cclientnamenew) ");
            }
            else if (vmodDetailReportparam.cboOption == "Foreign/Corresspondance")
            {
                // The option text must match this spelling exactly for this branch to run.
                sbSql.AppendFormat(" Select Tblauditclforcorraddress.Cclientboid, Trim(Tblclmast.Cclientname) As Cclientname, ");
                sbSql.AppendFormat("        Tblclmast.Cdpinternalreferenceno, Tbldpstatus.Cdpstatusdescription ");
                sbSql.AppendFormat("   From Tblauditclforcorraddress, Tblclmast, Tbldpstatus ");
                sbSql.AppendFormat("  Where Tblauditclforcorraddress.Cclientboid = Tblclmast.Cclientboid ");
                sbSql.AppendFormat("    And Tblauditclforcorraddress.Nfirmnumber = {0} ", user.FirmNumber);
                sbSql.AppendFormat("    And Tblauditclforcorraddress.Nfirmnumber = Tblclmast.Nfirmnumber ");
                sbSql.AppendFormat("    And Tbldpstatus.Cdpstatus = Tblclmast.Cclientstatus ");
                sbSql.AppendFormat("    And Trunc(Tblauditclforcorraddress.Dmodifieddate) >= '{0:dd-MMM-yyyy}' ", vmodDetailReportparam.FromDate);
                sbSql.AppendFormat("    And Trunc(Tblauditclforcorraddress.Dmodifieddate) <= '{0:dd-MMM-yyyy}' ", vmodDetailReportparam.ToDate);
                sbSql.AppendFormat("    And (Trim(Tblauditclforcorraddress.Cforcorraddress1old) <> ");
                sbSql.AppendFormat("        Trim(Tblauditclforcorraddress.Cforcorraddress1new) Or ");
                sbSql.AppendFormat("        Trim(Tblauditclforcorraddress.Cforcorraddress2old) <> ");
                sbSql.AppendFormat("        Trim(Tblauditclforcorraddress.Cforcorraddress2new) Or ");
                sbSql.AppendFormat("        Trim(Tblauditclforcorraddress.Cforcorraddress3old) <> ");
                sbSql.AppendFormat("        Trim(Tblauditclforcorraddress.Cforcorraddress3new) Or ");
                sbSql.AppendFormat("        Trim(Tblauditclforcorraddress.Cforcorraddress4old) <> ");
                sbSql.AppendFormat("        Trim(Tblauditclforcorraddress.Cforcorraddress4new) Or ");
                sbSql.AppendFormat("        Trim(Tblauditclforcorraddress.Cforcorrpincodeold) <> ");
                sbSql.AppendFormat("        Trim(Tblauditclforcorraddress.Cforcorrpincodenew) Or ");
                // The flag pair is part of the test, so a change only in the flag lists the client
                // even when every address line is unchanged.
                sbSql.AppendFormat("        Trim(Tblauditclforcorraddress.Cforcorrflagold) <> ");
                sbSql.AppendFormat("        Trim(Tblauditclforcorraddress.Cforcorrflagnew)) ");
            }
            else if (vmodDetailReportparam.cboOption == "Guardian Details")
            {
                sbSql.AppendFormat(" Select Tblauditclminor.Cclientboid, Trim(Tblclmast.Cclientname) As Cclientname, ");
                sbSql.AppendFormat("        Tblclmast.Cdpinternalreferenceno, Tbldpstatus.Cdpstatusdescription ");
                sbSql.AppendFormat("   From Tblauditclminor, Tblclmast, Tbldpstatus ");
                sbSql.AppendFormat("  Where Tblauditclminor.Cclientboid = Tblclmast.Cclientboid ");
                sbSql.AppendFormat("    And Tblauditclminor.Nfirmnumber = {0} ", user.FirmNumber);
                sbSql.AppendFormat("    And Tblauditclminor.Nfirmnumber = Tblclmast.Nfirmnumber ");
                sbSql.AppendFormat("    And Tbldpstatus.Cdpstatus = Tblclmast.Cclientstatus ");
                sbSql.AppendFormat("    And Trunc(Tblauditclminor.Dmodifieddate) >= '{0:dd-MMM-yyyy}' ", vmodDetailReportparam.FromDate);
                sbSql.AppendFormat("    And Trunc(Tblauditclminor.Dmodifieddate) <= '{0:dd-MMM-yyyy}' ", vmodDetailReportparam.ToDate);
                sbSql.AppendFormat("    And (Trim(Tblauditclminor.Cguardiannameold) <> Trim(Tblauditclminor.Cguardiannamenew) Or ");
                sbSql.AppendFormat("        Trim(Tblauditclminor.Cguardianaddress1old) <> Trim(Tblauditclminor.Cguardianaddress1new) Or ");
                sbSql.AppendFormat("        Trim(Tblauditclminor.Cguardianaddress2old) <> Trim(Tblauditclminor.Cguardianaddress2new) Or ");
                sbSql.AppendFormat("        Trim(Tblauditclminor.Cguardianaddress3old) <> Trim(Tblauditclminor.Cguardianaddress3new) Or ");
                sbSql.AppendFormat("        Trim(Tblauditclminor.Cguardianaddress4old) <> Trim(Tblauditclminor.Cguardianaddress4new) Or ");
                sbSql.AppendFormat("        Trim(Tblauditclminor.Cguardianpincodeold) <> Trim(Tblauditclminor.Cguardianpincodenew) Or ");
                // The date pair is compared directly, time included, without Trunc or Nvl.
                sbSql.AppendFormat("        Tblauditclminor.Dguardiandobold <> Tblauditclminor.Dguardiandobnew) ");
            }
            else if (vmodDetailReportparam.cboOption == "IIIrd Holder Details")
            {
                // The IIIrd and IInd options both read Tblauditclstholder. They differ only in
                // which prefixed column set they test, th here and sh in the next branch.
                sbSql.AppendFormat(" Select Tblauditclstholder.Cclientboid, Trim(Tblclmast.Cclientname) As Cclientname, ");
                sbSql.AppendFormat("        Tblclmast.Cdpinternalreferenceno, Tbldpstatus.Cdpstatusdescription ");
                sbSql.AppendFormat("   From Tblauditclstholder, Tblclmast, Tbldpstatus ");
                sbSql.AppendFormat("  Where Tblauditclstholder.Cclientboid = Tblclmast.Cclientboid ");
                sbSql.AppendFormat("    And Tblauditclstholder.Nfirmnumber = {0} ", user.FirmNumber);
                sbSql.AppendFormat("    And Tblauditclstholder.Nfirmnumber = Tblclmast.Nfirmnumber ");
                sbSql.AppendFormat("    And Tbldpstatus.Cdpstatus = Tblclmast.Cclientstatus ");
                sbSql.AppendFormat("    And Trunc(Tblauditclstholder.Dmodifieddate) >= '{0:dd-MMM-yyyy}' ", vmodDetailReportparam.FromDate);
                sbSql.AppendFormat("    And Trunc(Tblauditclstholder.Dmodifieddate) <= '{0:dd-MMM-yyyy}' ", vmodDetailReportparam.ToDate);
                sbSql.AppendFormat("    And (Tblauditclstholder.Cthirdholdernameold <> Tblauditclstholder.Cthirdholdernamenew Or ");
                sbSql.AppendFormat("        Tblauditclstholder.Cthfatherhusbandnameold <> Tblauditclstholder.Cthfatherhusbandnamenew Or ");
                sbSql.AppendFormat("        Tblauditclstholder.Cthemailold <> Tblauditclstholder.Cthemailnew Or ");
                sbSql.AppendFormat("        Tblauditclstholder.Cthsmsflagold <> Tblauditclstholder.Cthsmsflagnew) ");
            }
            else if (vmodDetailReportparam.cboOption == "IInd  Holder Details")
            {
                // The option literal contains two spaces after "IInd". A caller passing a single
                // space matches no branch.
                sbSql.AppendFormat(" Select Tblauditclstholder.Cclientboid, Trim(Tblclmast.Cclientname) As Cclientname, ");
                sbSql.AppendFormat("        Tblclmast.Cdpinternalreferenceno, Tbldpstatus.Cdpstatusdescription ");
                sbSql.AppendFormat("   From Tblauditclstholder, Tblclmast, Tbldpstatus ");
                sbSql.AppendFormat("  Where Tblauditclstholder.Cclientboid = Tblclmast.Cclientboid ");
                sbSql.AppendFormat("    And Tblauditclstholder.Nfirmnumber = {0} ", user.FirmNumber);
                sbSql.AppendFormat("    And Tblauditclstholder.Nfirmnumber = Tblclmast.Nfirmnumber ");
                sbSql.AppendFormat("    And Tbldpstatus.Cdpstatus = Tblclmast.Cclientstatus ");
                sbSql.AppendFormat("    And Trunc(Tblauditclstholder.Dmodifieddate) >= '{0:dd-MMM-yyyy}' ", vmodDetailReportparam.FromDate);
                sbSql.AppendFormat("    And Trunc(Tblauditclstholder.Dmodifieddate) <= '{0:dd-MMM-yyyy}' ", vmodDetailReportparam.ToDate);
                sbSql.AppendFormat("    And (Tblauditclstholder.Csecondholdernameold <> Tblauditclstholder.Csecondholdernamenew Or ");
                sbSql.AppendFormat("        Tblauditclstholder.Cshfatherhusbandnameold <> Tblauditclstholder.Cshfatherhusbandnamenew Or ");
                sbSql.AppendFormat("        Tblauditclstholder.Cshemailold <> Tblauditclstholder.Cshemailnew Or ");
                sbSql.AppendFormat("        Tblauditclstholder.Cshsmsflagold <> Tblauditclstholder.Cshsmsflagnew) ");
            }
            else if (vmodDetailReportparam.cboOption == "Nominee Details")
            {
                // Nominee branch; the test covers the nominee's name, address lines, pincode and
                // minor date of birth.
                sbSql.AppendFormat(" Select Tblauditclnominee.Cclientboid, Trim(Tblclmast.Cclientname) As Cclientname, ");
                sbSql.AppendFormat("        Tblclmast.Cdpinternalreferenceno, Tbldpstatus.Cdpstatusdescription ");
                sbSql.AppendFormat("   From Tblauditclnominee, Tblclmast, Tbldpstatus ");
                sbSql.AppendFormat("  Where Tblauditclnominee.Cclientboid = Tblclmast.Cclientboid ");
                sbSql.AppendFormat("    And Tblauditclnominee.Nfirmnumber = {0} ", user.FirmNumber);
                sbSql.AppendFormat("    And Tblauditclnominee.Nfirmnumber = Tblclmast.Nfirmnumber ");
                sbSql.AppendFormat("    And Tbldpstatus.Cdpstatus = Tblclmast.Cclientstatus ");
                sbSql.AppendFormat("    And Trunc(Tblauditclnominee.Dmodifieddate) >= '{0:dd-MMM-yyyy}' ", vmodDetailReportparam.FromDate);
                sbSql.AppendFormat("    And Trunc(Tblauditclnominee.Dmodifieddate) <= '{0:dd-MMM-yyyy}' ", vmodDetailReportparam.ToDate);
                sbSql.AppendFormat("    And (Trim(Tblauditclnominee.Cnomineeaddress1old) <> Trim(Tblauditclnominee.Cnomineeaddress1new) Or ");
                sbSql.AppendFormat("        Trim(Tblauditclnominee.Cnomineeaddress2old) <> Trim(Tblauditclnominee.Cnomineeaddress2new) Or ");
                sbSql.AppendFormat("        Trim(Tblauditclnominee.Cnomineeaddress3old) <> Trim(Tblauditclnominee.Cnomineeaddress3new) Or ");
                sbSql.AppendFormat("        Trim(Tblauditclnominee.Cnomineeaddress4old) <> Trim(Tblauditclnominee.Cnomineeaddress4new) Or ");
                sbSql.AppendFormat("        Trim(Tblauditclnominee.Cnomineepincodeold) <> Trim(Tblauditclnominee.Cnomineepincodenew) Or ");
                sbSql.AppendFormat("        Trim(Tblauditclnominee.Cnomineenameold) <> Trim(Tblauditclnominee.Cnomineenamenew) Or ");
                // The date pair is compared directly, like the guardian date of birth above.
                sbSql.AppendFormat("        Tblauditclnominee.Dnomineeminordobold <> Tblauditclnominee.Dnomineeminordobnew) ");
            }

            // Restrict to the user's branch
            if (user.IsBranchLogin) sbSql.Append(GetBranchQuery("Tblclmast"));

            // The chosen branch's text, plus the branch clause for branch logins, becomes one SQL
            // string command on the base class's database.
            DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSql));
            // Runs the statement and fills a new DataSet with its results.
            ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            // The statement is a single select, so its rows are in the first table.
            return ds.Tables[0];
        }
    }
}
