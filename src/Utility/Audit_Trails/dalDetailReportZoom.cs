/*
 * For one client picked from the detail report, fetches every audit row for the chosen kind of
 * data, with all old/new column pairs and the modification date. The option string selects one of
 * nine branches, using the same literals as the detail report, so the caller must pass the option
 * that produced the row. The client id is inserted as a quoted literal after single quotes are
 * doubled. Unlike the detail report, no date range or branch clause is applied; rows are limited
 * by client id and firm only. The first result table is returned.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using Model.User;
using Model.Utility.AuditTrail;
  
namespace DataAccessLayer.Utility.Audit_Trails
{
    /// <summary>
    /// Shares the base class's user and database with the detail report class and follows the same
    /// build-then-execute pattern.
    /// </summary>
    public class dalDetailReportZoom : DALBase
    {
        /// <summary>
        /// The user supplies the firm number added to every query below.
        /// </summary>
        public dalDetailReportZoom(modUsers oUser) : base(oUser) { }

        /// <summary>
        /// Makes any value usable inside a single-quoted SQL literal by doubling each quote: ab'c
        /// becomes ab''c. A null object gives an empty string through Convert.ToString.
        /// </summary>
        private static string EscapeLiteral(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// The row argument only provides CCLIENTBOID. An option matching no branch leaves the
        /// builder empty.
        /// </summary>
        public DataTable getDetailReportZoomDetails(string _cboOption, modDetailReport _currentrow)
        {
            DataSet ds = null;            

            StringBuilder sbSql = new StringBuilder();

            // The option literals must match the detail report's exactly, including the two spaces
            // in the IInd holder option.
            if (_cboOption == "Address")
            {
                // Columns come in old/new pairs followed by Dmodifieddate, so each returned row
                // shows one audited change and when it happened. Rows are not ordered here.
                sbSql.AppendFormat(" Select Cclientaddress1old, Cclientaddress1new, Cclientaddress2old, Cclientaddress2new, ");
                sbSql.AppendFormat("        Cclientaddress3old, Cclientaddress3new, Cclientaddress4old, Cclientaddress4new, ");
                sbSql.AppendFormat("        Cclientpincodeold, Cclientpincodenew, Cclientfaxnoold, Cclientfaxnonew, Cclientmobilenoold, ");
                sbSql.AppendFormat("        Cclientmobilenonew, Cemailaddressold, Cemailaddressnew, Cclienttelephonenoold, ");
                sbSql.AppendFormat("        Cclienttelephonenonew, Dmodifieddate ");
                sbSql.AppendFormat("   From Tblauditcldetail ");
                // The client id is escaped before it is placed between the quotes.
                sbSql.AppendFormat("  Where Tblauditcldetail.Cclientboid = '{0}' ", EscapeLiteral(_currentrow.CCLIENTBOID));
                // The firm filter keeps the same client id from another firm out of the result.
                sbSql.AppendFormat("    And Tblauditcldetail.Nfirmnumber = {0} ", user.FirmNumber);
            }
            else if (_cboOption == "Bank Details")
            {
                sbSql.AppendFormat(" Select Cbankaddress1old, Cbankaddress1new, Cbankaddress2old, Cbankaddress2new, Cbankaddress3old, ");
                sbSql.AppendFormat("        Cbankaddress3new, Cbankaddress4old, Cbankaddress4new, Cbankpincodeold, Cbankpincodenew, ");
                sbSql.AppendFormat("        Cbankaccountnumberold, Cbankaccountnumbernew, Nbankaccounttypeold, Nbankaccounttypenew, ");
                sbSql.AppendFormat("        Cbanknameold, Cbanknamenew, Cbankmicrcodeold, Cbankmicrcodenew, Dmodifieddate ");
                sbSql.AppendFormat("   From Tblauditclbank ");
                sbSql.AppendFormat("  Where Tblauditclbank.Cclientboid = '{0}' ", EscapeLiteral(_currentrow.CCLIENTBOID));
                sbSql.AppendFormat("    And Tblauditclbank.Nfirmnumber = {0} ", user.FirmNumber);
            }
            else if (_cboOption == "Branch/Family")
            {
                // Branch/Family and Client Name read the same audit table and return all of the
                // client's rows in it, including rows where the selected columns did not change.
                sbSql.AppendFormat(" Select Cbranchcodeold, Cbranchcodenew, Cfamilycodeold, Cfamilycodenew, Dmodifieddate ");
                sbSql.AppendFormat("   From Tblauditclmast ");
                sbSql.AppendFormat("  Where Tblauditclmast.Cclientboid = '{0}' ", EscapeLiteral(_currentrow.CCLIENTBOID));
                sbSql.AppendFormat("    And Tblauditclmast.Nfirmnumber = {0} ", user.FirmNumber);
            }
            else if (_cboOption == "Client Name")
            {
                sbSql.AppendFormat(" Select Cclientnameold, Cclientnamenew, Dmodifieddate ");
                sbSql.AppendFormat("   From Tblauditclmast ");
                sbSql.AppendFormat("  Where Tblauditclmast.Cclientboid = '{0}' ", EscapeLiteral(_currentrow.CCLIENTBOID));
                sbSql.AppendFormat("    And Tblauditclmast.Nfirmnumber = {0} ", user.FirmNumber);
            }
            else if (_cboOption == "Foreign/Corresspondance")
            {
                sbSql.AppendFormat(" Select Cforcorraddress1old, Cforcorraddress1new, Cforcorraddress2old, Cforcorraddress2new, ");
                sbSql.AppendFormat("        Cforcorraddress3old, Cforcorraddress3new, Cforcorraddress4old, Cforcorraddress4new, ");
                sbSql.AppendFormat("        Cforcorrpincodeold, Cforcorrpincodenew, Cforcorrflagold, Cforcorrflagnew, Dmodifieddate ");
                sbSql.AppendFormat("   From Tblauditclforcorraddress ");
                sbSql.AppendFormat("  Where Tblauditclforcorraddress.Cclientboid = '{0}' ", EscapeLiteral(_currentrow.CCLIENTBOID));
                sbSql.AppendFormat("    And Tblauditclforcorraddress.Nfirmnumber = {0} ", user.FirmNumber);
            }
            else if (_cboOption == "Guardian Details")
            {
                sbSql.AppendFormat(" Select Cguardianaddress1old, Cguardianaddress1new, Cguardianaddress2old, Cguardianaddress2new, ");
                sbSql.AppendFormat("        Cguardianaddress3old, Cguardianaddress3new, Cguardianaddress4old, Cguardianaddress4new, ");
                sbSql.AppendFormat("        Cguardianpincodeold, Cguardianpincodenew, Cguardiannameold, Cguardiannamenew, Dguardiandobold, ");
                sbSql.AppendFormat("        Dguardiandobnew, Dmodifieddate ");
                sbSql.AppendFormat("   From Tblauditclminor ");
                sbSql.AppendFormat("  Where Tblauditclminor.Cclientboid = '{0}' ", EscapeLiteral(_currentrow.CCLIENTBOID));
                sbSql.AppendFormat("    And Tblauditclminor.Nfirmnumber = {0} ", user.FirmNumber);
            }
            else if (_cboOption == "IIIrd Holder Details")
            {
                // The IIIrd and IInd options read the same table and differ only in the th- versus
                // sh-prefixed columns.
                sbSql.AppendFormat(" Select Cthirdholdernameold, Cthirdholdernamenew, Cthfatherhusbandnameold, Cthfatherhusbandnamenew, ");
                sbSql.AppendFormat("        Cthemailold, Cthemailnew, Cthsmsflagold, Cthsmsflagnew, Dmodifieddate ");
                sbSql.AppendFormat("   From Tblauditclstholder ");
                sbSql.AppendFormat("  Where Tblauditclstholder.Cclientboid = '{0}' ", EscapeLiteral(_currentrow.CCLIENTBOID));
                sbSql.AppendFormat("    And Tblauditclstholder.Nfirmnumber = {0} ", user.FirmNumber);
            }
            else if (_cboOption == "IInd  Holder Details")
            {
                sbSql.AppendFormat(" Select Csecondholdernameold, Csecondholdernamenew, Cshfatherhusbandnameold, Cshfatherhusbandnamenew, ");
                sbSql.AppendFormat("        Cshemailold, Cshemailnew, Cshsmsflagold, Cshsmsflagnew, Dmodifieddate ");
                sbSql.AppendFormat("   From Tblauditclstholder ");
                sbSql.AppendFormat("  Where Tblauditclstholder.Cclientboid = '{0}' ", EscapeLiteral(_currentrow.CCLIENTBOID));
                sbSql.AppendFormat("    And Tblauditclstholder.Nfirmnumber = {0} ", user.FirmNumber);
            }
            else if (_cboOption == "Nominee Details")
            {
                sbSql.AppendFormat(" Select Cnomineeaddress1old, Cnomineeaddress1new, Cnomineeaddress2old, Cnomineeaddress2new, ");
                sbSql.AppendFormat("        Cnomineeaddress3old, Cnomineeaddress3new, Cnomineeaddress4old, Cnomineeaddress4new, ");
                sbSql.AppendFormat("        Cnomineepincodeold, Cnomineepincodenew, Cnomineenameold, Cnomineenamenew, Dnomineeminordobold, ");
                sbSql.AppendFormat("        Dnomineeminordobnew, Dmodifieddate ");
                sbSql.AppendFormat("   From Tblauditclnominee ");
                sbSql.AppendFormat("  Where Tblauditclnominee.Cclientboid = '{0}' ", EscapeLiteral(_currentrow.CCLIENTBOID));
                sbSql.AppendFormat("    And Tblauditclnominee.Nfirmnumber = {0} ", user.FirmNumber);
            }
            // The built text is executed as one SQL string command, and only the first result
            // table is returned.
            DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSql));
            ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            return ds.Tables[0];
        }
    }
}
