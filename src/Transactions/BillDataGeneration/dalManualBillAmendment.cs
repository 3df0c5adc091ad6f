/*
 * Reads bill and billed-transaction data for a manual bill amendment screen and passes an amended
 * file to the database. getFilterData and getISIN fill the lookup lists. getBillDetails first
 * finds the transaction-date window covered by the bills in a date range, then lists the billed
 * debit transactions inside that window. saveManualBillDetails sends a file name to a stored
 * procedure and returns the procedure's text result. Every bill query is limited to the user's
 * firm number and, for a branch login, also to the clause GetBranchQuery returns; free-text filter
 * values go into the SQL after EscapeSql.
 */
using System;
using System.Text;
using Model.Transactions.BillDataGeneration;
using Model.User;
using System.Data;
using System.Data.Common;


namespace DataAccessLayer.Transactions.BillDataGeneration
{
    /// <summary>
    /// The user passed to the base constructor supplies the firm number, branch-login flag, file
    /// directory and financial year that every query and the save call use.
    /// </summary>
    public class dalManualBillAmendment : DALBase
    {
        public dalManualBillAmendment(modUsers user) : base(user) { }

        /// <summary>
        /// Doubles every single quote, so a value such as AB'C becomes AB''C and stays one SQL
        /// string literal; null stays null, and AppendFormat writes a null argument as empty text.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region Present Details

        /// <summary>
        /// Returns the distinct values the user can pick for one filter kind among bills dated from
        /// FromDate to ToDate: branch codes with names, family codes with names, client BO ids with
        /// names, bill numbers, or bill amounts. Name columns come from dpnsdl.fnchkvalue with one
        /// lookup key per kind and are trimmed. The two-column lists sort by name and then code
        /// (Order By 2,1); bill numbers and amounts sort by their own value.
        /// </summary>
        public DataTable getFilterData(string FilterCondition, DateTime FromDate, DateTime ToDate)
        {
            DataSet dsDetails = null;
            StringBuilder SqlQuery = new StringBuilder();
            try
            {
                // FilterCondition must match a case label exactly, including letter case; any
                // other value leaves the query text empty.
                switch (FilterCondition)
                {
                    case "Branch":
                        SqlQuery.Append("Select Distinct cbranchcode, ");
                        SqlQuery.Append("Trim(dpnsdl.fnchkvalue('BranchName',nfirmnumber,cclientboid)) As cBranchName");
                        SqlQuery.Append(" From tblbillsummary ");
                        SqlQuery.AppendFormat("Where nfirmnumber = {0}", user.FirmNumber);
                        // Both bounds are inclusive, and each date is written as a quoted literal:
                        // two-digit day, abbreviated month name and four-digit year, with no
                        // separators.
                        SqlQuery.AppendFormat("And dBillDate >= '{0:ddMMMyyyy}' ", FromDate);
                        SqlQuery.AppendFormat("And dBillDate <= '{0:ddMMMyyyy}' ", ToDate);
                        // For a branch login, the restriction from GetBranchQuery for
                        // tblbillsummary is added before the ORDER BY.
                        if (user.IsBranchLogin) SqlQuery.Append(GetBranchQuery("tblbillsummary"));
                        SqlQuery.Append("Order By 2,1 ");
                        break;
                    case "Family":
                        SqlQuery.Append("Select Distinct dpnsdl.fnchkvalue('FamilyCode',nfirmnumber,cclientboid) as familycode, ");
                        SqlQuery.Append("Trim(dpnsdl.fnchkvalue('FamilyName',nfirmnumber,cclientboid)) As cFamilyName ");
                        SqlQuery.Append(" From tblbillsummary ");
                        SqlQuery.AppendFormat("Where nfirmnumber = {0}", user.FirmNumber);
                        SqlQuery.AppendFormat("And dBillDate >= '{0:ddMMMyyyy}' ", FromDate);
                        SqlQuery.AppendFormat("And dBillDate <= '{0:ddMMMyyyy}' ", ToDate);
                        if (user.IsBranchLogin) SqlQuery.Append(GetBranchQuery("tblbillsummary"));
                        SqlQuery.Append("Order By 2,1 ");
                        break;
                    case "Client":
                        SqlQuery.Append("Select Distinct cclientboid, ");
                        SqlQuery.Append("Trim(dpnsdl.fnchkvalue('Clmast',nfirmnumber,cclientboid)) As cClientName");
                        SqlQuery.Append(" From tblbillsummary ");
                        SqlQuery.AppendFormat("Where nfirmnumber = {0}", user.FirmNumber);
                        SqlQuery.AppendFormat("And dBillDate >= '{0:ddMMMyyyy}' ", FromDate);
                        SqlQuery.AppendFormat("And dBillDate <= '{0:ddMMMyyyy}' ", ToDate);
                        if (user.IsBranchLogin) SqlQuery.Append(GetBranchQuery("tblbillsummary"));
                        SqlQuery.Append("Order By 2,1 ");
                        break;
                    case "BillNo":
                        SqlQuery.Append("Select Distinct nBillNumber ");
                        SqlQuery.Append(" From tblbillsummary ");
                        SqlQuery.AppendFormat("Where nfirmnumber = {0}", user.FirmNumber);
                        SqlQuery.AppendFormat("And dBillDate >= '{0:ddMMMyyyy}' ", FromDate);
                        SqlQuery.AppendFormat("And dBillDate <= '{0:ddMMMyyyy}' ", ToDate);
                        if (user.IsBranchLogin) SqlQuery.Append(GetBranchQuery("tblbillsummary"));
                        SqlQuery.Append("Order By 1 ");
                        break;
                    case "Amount":
                        SqlQuery.Append("Select Distinct Nbillamount ");
                        SqlQuery.Append(" From tblbillsummary ");
                        SqlQuery.AppendFormat("Where nfirmnumber = {0}", user.FirmNumber);
                        SqlQuery.AppendFormat("And dBillDate >= '{0:ddMMMyyyy}' ", FromDate);
                        SqlQuery.AppendFormat("And dBillDate <= '{0:ddMMMyyyy}' ", ToDate);
                        if (user.IsBranchLogin) SqlQuery.Append(GetBranchQuery("tblbillsummary"));
                        SqlQuery.Append("Order By 1 ");
                        break;
                    default:
                        break;
                }
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(SqlQuery));
                dsDetails = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception Ex)
            {
                Helper.SendException(Ex);
            }
            return dsDetails.Tables[0];
        }

        /// <summary>
        /// Lists every ISIN code with its trimmed company name, with no firm or date filter, sorted
        /// by name and then code.
        /// </summary>
        public DataTable getISIN()
        {
            DataSet dsDetails = null;
            StringBuilder SqlQuery = new StringBuilder();
            try
            {
                SqlQuery.Append("Select Distinct cisincode, ");
                SqlQuery.Append("Trim(ccompanyname) As cIsinName ");
                SqlQuery.Append("From tblisin ");
                SqlQuery.Append("Order By 2,1 ");
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(SqlQuery));
                dsDetails = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception Ex)
            {
                Helper.SendException(Ex);
            }
            return dsDetails.Tables[0];
        }


        #endregion

        #region ADD HOLDING DETAILS

        /// <summary>
        /// Collects the billed transactions behind bills dated from modParam.FromDate to
        /// modParam.ToDate. The first query folds those bills into one window, from the earliest
        /// start transaction date to the latest end date. The second query reads Tbltrnhistory over
        /// that window and keeps rows marked billed ('Y') on the debit side with a positive fee
        /// code and bill number, then applies the optional range filters from modParam.
        /// </summary>
        public DataTable getBillDetails(modManualBillamendments modParam)
        {
            DataSet dsDetails = null;
            StringBuilder SqlQuery = new StringBuilder();

            try
            {

                #region Get BILL DETAILS 

                DataSet dsBillDetails = null;
                try
                {
                    // Min and Max turn all matching bills into one row that holds the overall
                    // transaction-date window.
                    SqlQuery.Append("Select Min(Dstarttransactiondate) As Dstarttransactiondate,");
                    SqlQuery.Append("Max(Dendtransactiondate) As Dendtransactiondate");
                    SqlQuery.Append(" From Tblbillsummary ");
                    SqlQuery.AppendFormat("Where Nfirmnumber = {0}", user.FirmNumber);
                    SqlQuery.AppendFormat("  And Dbilldate >= '{0:ddMMMyyyy}'", modParam.FromDate);
                    SqlQuery.AppendFormat("  And Dbilldate <= '{0:ddMMMyyyy}'", modParam.ToDate);
                    if (user.IsBranchLogin) SqlQuery.Append(GetBranchQuery("tblbillsummary"));

                    DbCommand vdBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(SqlQuery));
                    dsBillDetails = CurrentDatabase.ExecuteDataSet(vdBCommand);
                }
                catch (Exception vEx)
                {
                    Helper.SendException(vEx);
                }

                // With no result set or no row, 'No records found' goes to
                // Model.ExceptionFormating.SendException and the transaction query is not run.
                if (dsBillDetails == null || dsBillDetails.Tables[0].Rows.Count == 0)
                {
                    Model.ExceptionFormating.SendException("No records found");
                }
                #endregion
                else
                {
                    // A new builder is needed because SqlQuery still holds the window query.
                    SqlQuery = new StringBuilder();

                    SqlQuery.Append("Select Nbillnumber, Dtransactiondate, Cclientboid, ");

                    SqlQuery.Append("Trim(Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid)) As Cclientname, Cisincode,");
                    SqlQuery.Append("Trim(Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode)) As Cisinname, Cdrcr, Nquantity,");
                    // Cclrate is the Fn_Billmarketrate value for the row's ISIN on its transaction
                    // date, passed as dd/mm/yyyy text with the firm number and a single space as
                    // the last argument.
                    SqlQuery.Append(" Dpnsdl.Fn_Billmarketrate(Cisincode,");
                    SqlQuery.Append(" To_Char(Dtransactiondate, 'dd/mm/yyyy'),");
                    SqlQuery.Append(" Nfirmnumber,");
                    SqlQuery.Append("    ' ') As Cclrate, Nrateapplied, Nnsdlrateapplicable, Nmanualrate, ");
                    SqlQuery.Append(" Nnsdldpmtransactionno, Nfeescode, Rowid");
                    SqlQuery.Append("  From Tbltrnhistory ");
                    SqlQuery.AppendFormat(" Where Nfirmnumber = {0} ", user.FirmNumber);
                    // The window bounds come from the first query's single row.
                    SqlQuery.AppendFormat("  And Dtransactiondate >= '{0:ddMMMyyyy}' ", dsBillDetails.Tables[0].Rows[0]["Dstarttransactiondate"]);
                    SqlQuery.AppendFormat("  And Dtransactiondate <= '{0:ddMMMyyyy}' ", dsBillDetails.Tables[0].Rows[0]["Dendtransactiondate"]);
                    SqlQuery.Append("  And Ctransactionbilled = 'Y' ");
                    SqlQuery.Append("  And Cdrcr = 'D' ");
                    SqlQuery.Append("   And Nfeescode > 0 ");
                    SqlQuery.Append(" And Nbillnumber > 0 ");
                    // Each from/to pair gives independent inclusive bounds, and a blank value
                    // drops that side. Giving only a from branch returns that branch and every
                    // later code in string order.
                    if (!string.IsNullOrWhiteSpace(modParam.CFROMBRANCH)) SqlQuery.AppendFormat("  And Cbranchcode >= '{0}' ", EscapeSql(modParam.CFROMBRANCH));
                    if (!string.IsNullOrWhiteSpace(modParam.CTOBRANCH)) SqlQuery.AppendFormat("  And Cbranchcode <= '{0}' ", EscapeSql(modParam.CTOBRANCH));
                    // Family bounds are compared with the trimmed family code looked up for each
                    // client, not with a stored column.
                    if (!string.IsNullOrWhiteSpace(modParam.FromFamilyCode)) SqlQuery.AppendFormat(" And Trim(Dpnsdl.Fnchkvalue('FamilyCode', Nfirmnumber, Cclientboid)) >= '{0}' ", EscapeSql(modParam.FromFamilyCode));
                    if (!string.IsNullOrWhiteSpace(modParam.ToFamilyCode)) SqlQuery.AppendFormat(" And Trim(Dpnsdl.Fnchkvalue('FamilyCode', Nfirmnumber, Cclientboid)) <= '{0}' ", EscapeSql(modParam.ToFamilyCode));
                    // Bill-number bounds treat zero as not set, so a from of 100 and a to of 0
                    // keep every bill numbered 100 or above.
                    if (!string.IsNullOrWhiteSpace(Convert.ToString(modParam.NFROMBILLNUMBER)) && modParam.NFROMBILLNUMBER != 0) SqlQuery.AppendFormat(" And Nbillnumber>= {0}", modParam.NFROMBILLNUMBER);
                    if (!string.IsNullOrWhiteSpace(Convert.ToString(modParam.NTOBILLNUMBER)) && modParam.NTOBILLNUMBER != 0) SqlQuery.AppendFormat(" And Nbillnumber<= {0}", modParam.NTOBILLNUMBER);
                    if (!string.IsNullOrWhiteSpace(modParam.CFROMISINCODE)) SqlQuery.AppendFormat(" And cisincode >= '{0}'", EscapeSql(modParam.CFROMISINCODE));
                    if (!string.IsNullOrWhiteSpace(modParam.CTOISINCODE)) SqlQuery.AppendFormat(" And cisincode <= '{0}'", EscapeSql(modParam.CTOISINCODE));
                    if (user.IsBranchLogin) SqlQuery.Append(GetBranchQuery("Tbltrnhistory"));
                    // Rows sort by bill number, transaction date, client name, client BO id, ISIN
                    // name, then ISIN code.
                    SqlQuery.Append(" Order By 1, 2, 4, 3, 6, 5 ");
                    DbCommand vDBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(SqlQuery));
                    dsDetails = CurrentDatabase.ExecuteDataSet(vDBCommand);
                }
            }
            catch (Exception Ex)
            {
                Helper.SendException(Ex);
            }
            return dsDetails.Tables[0];
        }
        #endregion

        #region SAVE
        /// <summary>
        /// Runs dpnsdl.sp_manualbillamendments with action 'I' for the given file name. It sends
        /// the user's firm number, database file directory and financial year, plus CSTONNET
        /// unchanged. The procedure's reply comes back in the ORESULT output parameter, sized at
        /// 5000 characters.
        /// </summary>
        public string saveManualBillDetails(string filename, string CSTONNET)
        {
            string Result = string.Empty; 
         
            try
            { 
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_manualbillamendments");
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "IUACT",DbType.AnsiString, "I");
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Double, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "ICFILENAME", DbType.AnsiString, filename);
                CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY",DbType.AnsiString, user.DBFileDirectory);
                CurrentDatabase.AddInParameter(cmd, "ICFINANCIALYEAR", DbType.AnsiString,  user.FinancialYear);
                CurrentDatabase.AddInParameter(cmd, "ICSTONNET", DbType.AnsiString, CSTONNET);
               
                // Helper.BeginTran runs the command and calls the lambda, which reads ORESULT into
                // Result and returns it. BeginTran's own return value then becomes Result, and
                // that text is trimmed before it is returned.
                Result = Helper.BeginTran(CurrentDatabase, cmd, () => { Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT")); return Result; });
            }
            catch (Exception Ex)
            {
                Helper.SendException(Ex);
            }
            return Result.Trim();
        }
        #endregion
    }
}
