/*
 * Reads and saves cash/bank receipts, payments and journal vouchers for the signed-in user's firm
 * and financial year. Each read method builds SQL in a StringBuilder, runs it through
 * CurrentDatabase and returns the first table of the result. The firm number is written straight
 * into the SQL text, while financial year, voucher number, account code and client id go in as
 * colon-named bind parameters. Most lookups add a branch clause from GetBranchQuery when the user
 * has a branch login. The two save methods run stored procedures through Helper.BeginTran and
 * return the trimmed text of the output parameter.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using Model;
using Model.User;
using Model.Transactions;
using Model.Settings;
using System.Data.Common;

namespace DataAccessLayer.Transactions
{
    /// <summary>
    /// Data access for the payment, receipt and journal voucher screens; every query is scoped by
    /// the inherited user's FirmNumber and, where relevant, FinancialYear.
    /// </summary>
    public class dalPaymentEntry : DataAccessLayer.DALBase
    {
        /// <summary>
        /// Hands the user to DALBase, which exposes it as the user field that every method below
        /// reads for firm, year, login name and branch settings.
        /// </summary>
        public dalPaymentEntry(modUsers user)
            : base(user)
        {
        }

        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Lists the voucher number series for the current firm and financial year, filtered by
        /// series tag according to the screen's entry type.
        /// </summary>
        public DataTable getCBSeries(string vEntryType)
        {
            StringBuilder sbSql = new StringBuilder();
            DataSet ds = null;
            try
            {
                sbSql.Append("SELECT NFIRMNUMBER ,CSERIESCODE ,CSERIESDESCRIPTION ,CSERIESTAG ,CSERIESMONTH ,CSERIESTYPE ,DSERIESDATE , ");
                sbSql.Append("NLASTSERIESNO ,CBRANCHCODE ,NCORRELATE ,CBANKCODE ,CLDVERIFY ,CFINANCIALYEAR  FROM TBLSERIES t ");
                
                // The comparisons are exact and case-sensitive: "Payment" gives PY, "JV" gives JV,
                // "CashBoth" gives both PY and RE, and any other value, including null, falls
                // through to RE only.
                if (vEntryType == "Payment")
                    sbSql.Append(" where t.cseriestag='PY' ");
                else if (vEntryType == "JV")
                    sbSql.Append(" where t.cseriestag='JV' ");
                else if (vEntryType == "CashBoth")
                    sbSql.Append(" where (t.cseriestag='PY' or t.cseriestag='RE') ");
                else
                    sbSql.Append(" where t.cseriestag='RE' ");
                
                // Every branch above ends with a WHERE clause, so this fragment must begin with
                // "and".
                sbSql.Append(string.Format(" and t.cfinancialyear = :cfinancialyear and t.nfirmnumber = {0} ", user.FirmNumber));
            }
            catch (Exception eX)
            {
                Helper.SendException(eX);
            }
            
            DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSql));
            CurrentDatabase.AddInParameter(dbCmd, "cfinancialyear", DbType.String, user.FinancialYear);
            ds = CurrentDatabase.ExecuteDataSet(dbCmd);
            return ds.Tables[0];
        }
        /// <summary>
        /// Returns the firm's branches, narrowed to the user's own branch through GetBranchQuery on
        /// alias "t" for a branch login.
        /// </summary>
        public DataTable getBranchDetail()
        {
            StringBuilder sbSql = new StringBuilder();
            DataSet ds = null;
            try
            {
                sbSql.Append("select NFIRMNUMBER,CBRANCHCODE,CBRANCHNAME ");
                sbSql.Append(" from  TBLBRMAST t ");
                sbSql.Append(string.Format(" where t.nfirmnumber = {0}", user.FirmNumber));
                if (user.IsBranchLogin)
                    sbSql.Append(GetBranchQuery("t"));
            }
            catch (Exception eX)
            {
                Helper.SendException(eX);
            }
           
            DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSql));
            ds = CurrentDatabase.ExecuteDataSet(dbCmd);
            return ds.Tables[0];
        }
        /// <summary>
        /// Returns the firm's cash and bank accounts, meaning general accounts in group CASHACCTS
        /// or BANKACCTS whose cdpaccount flag is 'N'; no branch filter is applied here.
        /// </summary>
        public DataTable getCashBankDetail()
        {
            StringBuilder sbSql = new StringBuilder();
            DataSet ds = null;
            try
            {
                sbSql.Append("SELECT NFIRMNUMBER,CACCOUNTCODE,CACCOUNTNAME,CGROUPCODE,CBRANCHCODE,CDPACCOUNT FROM TBLGENERALACCT t ");
                sbSql.Append(" where  t.cgroupcode in('CASHACCTS','BANKACCTS') and ");
                sbSql.Append(string.Format(" t.nfirmnumber = {0} and t.cdpaccount = 'N'", user.FirmNumber));
            }
            catch (Exception eX)
            {
                Helper.SendException(eX);
            }
           
            DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSql));
            ds = CurrentDatabase.ExecuteDataSet(dbCmd);
            return ds.Tables[0];
        }
        /// <summary>
        /// Works out the running balance of one cash or bank account for the current financial
        /// year.
        /// </summary>
        public DataTable getLedgerDetail(string vAccountCode)
        {
            StringBuilder sbSql = new StringBuilder();
            DataSet ds = null;
            try
            {
                // Debit minus credit summed over all ledger rows; with no GROUP BY the result is
                // always one row, and its value is NULL when no ledger rows match. Ledger debits
                // of 500 and credits of 200 give 300.
                sbSql.Append("select sum(NLEDGERDEBITAMT - NLEDGERCREDITAMT) as NCASHBANKBALANCEAMOUNT from TBLLEDGER t where  ");
                sbSql.Append(string.Format(" t.nfirmnumber = {0} and t.cfinancialyear = :cfinancialyear and t.caccountcode = :caccountcode", user.FirmNumber));
                if (user.IsBranchLogin)
                    sbSql.Append(GetBranchQuery("t"));
            }
            catch (Exception eX)
            {
                Helper.SendException(eX);
            }
            
            DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSql));
            CurrentDatabase.AddInParameter(dbCmd, "cfinancialyear", DbType.String, user.FinancialYear);
            CurrentDatabase.AddInParameter(dbCmd, "caccountcode", DbType.String, vAccountCode);
            ds = CurrentDatabase.ExecuteDataSet(dbCmd);
            return ds.Tables[0];
        }
        /// <summary>
        /// Returns all general accounts of the firm, with the branch clause added for a branch
        /// login.
        /// </summary>
        public DataTable getGeneralAccount()
        {
            StringBuilder sbSql = new StringBuilder();
            DataSet ds = null;
            try
            {
                sbSql.Append("select NFIRMNUMBER,CACCOUNTCODE,CACCOUNTNAME,CGROUPCODE,CBRANCHCODE,CDPACCOUNT from TBLGENERALACCT  t where  ");
                sbSql.Append(string.Format(" t.nfirmnumber = {0} ", user.FirmNumber));
                if (user.IsBranchLogin)
                    sbSql.Append(GetBranchQuery("t"));
            }
            catch (Exception eX)
            {
                Helper.SendException(eX);
            }
            
            DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSql));
            ds = CurrentDatabase.ExecuteDataSet(dbCmd);
            return ds.Tables[0];
        }
        /// <summary>
        /// Looks up one general account by code; the table is empty when the code is unknown or,
        /// for a branch login, belongs to another branch.
        /// </summary>
        public DataTable getParticularAccount(string caccountcode)
        {
            StringBuilder sbSql = new StringBuilder();
            DataSet ds = null;
            try
            {
                sbSql.Append("select CACCOUNTCODE,CACCOUNTNAME ,CGROUPCODE,CBRANCHCODE, CDPACCOUNT from TBLGENERALACCT  t where  ");
                sbSql.Append(string.Format(" t.nfirmnumber = {0} and t.CACCOUNTCODE= :caccountcode ", user.FirmNumber));
                if (user.IsBranchLogin)
                    sbSql.Append(GetBranchQuery("t"));
            }
            catch (Exception eX)
            {
                Helper.SendException(eX);
            }
           
            DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSql));
            CurrentDatabase.AddInParameter(dbCmd, "caccountcode", DbType.String, caccountcode);
            ds = CurrentDatabase.ExecuteDataSet(dbCmd);
            return ds.Tables[0];
        }
        /// <summary>
        /// Loads the header of a receipt or payment voucher by joining the cash/bank record to its
        /// branch and account. If the number in CDOCUMENT finds nothing, the query is run once more
        /// with a number built from the series, and that number is stored back into CDOCUMENT.
        /// </summary>
        public DataTable getPaymentDetail(modPaymentEntry vmodPaymentEntry)
        {
            StringBuilder sbSql;
            DataSet ds = null;
            string vDocumentPrefix = vmodPaymentEntry.CDOCUMENT;
            bool vEntryNotFound=false;
            // Runs at most twice: the first pass uses the given voucher number, and a second pass
            // happens only when the first returns no rows.
            while (true)
            {
                sbSql = new StringBuilder();
                ds = null;
                try
                {
                    sbSql.Append(" select  ");
                    sbSql.Append(" DCASHBANKDATE,");
                    sbSql.Append(" TBLCASHBANKRP.CACCOUNTCODE, ");
                    sbSql.Append(" TBLCASHBANKRP.CBRANCHCODE, ");
                    sbSql.Append(" NVOUCHERAMOUNT,  ");
                    sbSql.Append(" CCHEQUENUMBER, ");
                    sbSql.Append(" CDEBITCREDIT, ");
                    sbSql.Append(" CCONTRAENTRY, ");
                    sbSql.Append(" CBRANCHNAME, ");
                    // Commas in account names are replaced by spaces in the result.
                    sbSql.Append(" REPLACE(CACCOUNTNAME, ',', ' ') AS CACCOUNTNAME, ");
                    sbSql.Append(" CVOUCHERNUMBER  ");
                    sbSql.Append(" FROM ");
                    sbSql.Append(" Tblcashbankrp, Tblbrmast, Tblgeneralacct ");
                    sbSql.Append(string.Format(" WHERE Tblcashbankrp.Nfirmnumber ={0}", user.FirmNumber));
                    sbSql.Append(" AND Cvouchernumber = :cvouchernumber ");
                    // Only the exact value "Payment" selects payment rows ('P'); every other entry
                    // type reads receipt rows ('R').
                    if (vmodPaymentEntry.CENTRYTYPE == "Payment")
                        sbSql.Append(" AND Creceiptpayment = 'P' ");
                    else
                        sbSql.Append(" AND Creceiptpayment = 'R' ");
                    
                    sbSql.Append(" AND Tblcashbankrp.Cfinancialyear = :cfinancialyear ");
                    sbSql.Append(string.Format(" AND Tblbrmast.Nfirmnumber = {0} ", user.FirmNumber));
                    sbSql.Append(string.Format(" AND Tblgeneralacct.Nfirmnumber = {0} ", user.FirmNumber));
                    // These conditions join the three tables in the FROM list; each table is also
                    // limited to the firm number.
                    sbSql.Append(" AND Tblbrmast.Cbranchcode = Tblcashbankrp.Cbranchcode  ");
                    sbSql.Append(" AND Tblcashbankrp.Caccountcode = Tblgeneralacct.Caccountcode ");
                    if (user.IsBranchLogin)
                        sbSql.Append(GetBranchQuery("Tblbrmast"));
                    
                    DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSql));
                    CurrentDatabase.AddInParameter(dbCmd, "cvouchernumber", DbType.String, vDocumentPrefix);
                    CurrentDatabase.AddInParameter(dbCmd, "cfinancialyear", DbType.String, user.FinancialYear);
                    ds = CurrentDatabase.ExecuteDataSet(dbCmd);

                    // The vEntryNotFound flag makes the fallback happen once, so an empty second
                    // result breaks out and is returned as an empty table.
                    if (ds.Tables[0].Rows.Count == 0 && !vEntryNotFound)
                    {
                        // Prefix PY or RE, then the trimmed series code right-padded to 8
                        // characters, then the last series number left-padded with zeros to 4
                        // digits; a payment with series code "AB" and NLASTSERIESNO 7 gives "PYAB
                        // 0007", 14 characters long.
                        vDocumentPrefix = string.Format("{0}{1}{2}",(vmodPaymentEntry.CENTRYTYPE == "Payment" ? "PY" : "RE") , vmodPaymentEntry.CSERIESCODE.Trim().PadRight(8,' '),Convert.ToString(vmodPaymentEntry.NLASTSERIESNO).PadLeft(4,'0'));
                        // Written back so that a later getPaymentEntryDetail call on the same
                        // model uses the number that was actually searched.
                        vmodPaymentEntry.CDOCUMENT = vDocumentPrefix;
                        vEntryNotFound = true;
                        continue;
                    }
                    
                }
                catch (Exception eX)
                {
                    Helper.SendException(eX);
                }
                break;
            }
           
            return ds.Tables[0];
        }
        /// <summary>
        /// Loads the detail lines of the voucher in CDOCUMENT together with their account names.
        /// When the entry is a contra entry, only one side of the lines is returned.
        /// </summary>
        public DataTable getPaymentEntryDetail(modPaymentEntry vmodPaymentEntry)
        {
            StringBuilder sbSql = new StringBuilder();
            DataSet ds = null;
            try
            {
                sbSql.Append(" 	SELECT TBLCASHBANKDET.CACCOUNTCODE, ");
                sbSql.Append(" REPLACE(CACCOUNTNAME, ',', ' ') AS CACCOUNTNAME, ");
                sbSql.Append(" NDEBITAMOUNT, ");
                sbSql.Append(" NCREDITAMOUNT, ");
                sbSql.Append(" CDEBITCREDIT, ");
                sbSql.Append(" CRECEIPTCHEQUENO, ");
                sbSql.Append(" CBANKCODE, ");
                sbSql.Append(" CBANKACCOUNTNUMBER, ");
                sbSql.Append(" CENTRYDESCRIPTION ");
                sbSql.Append(" 	  FROM TBLCASHBANKDET, TBLGENERALACCT ");
                sbSql.Append(string.Format(" WHERE Tblcashbankdet.Nfirmnumber = {0}	", user.FirmNumber));
                sbSql.Append(string.Format(" AND Tblgeneralacct.Nfirmnumber = {0} ", user.FirmNumber));
                sbSql.Append(" AND Cvouchernumber = :cvouchernumber ");
                sbSql.Append(" AND Tblcashbankdet.Caccountcode = Tblgeneralacct.Caccountcode ");
                sbSql.Append(" AND Tblcashbankdet.Cfinancialyear = :cfinancialyear ");
                if (user.IsBranchLogin)
                    sbSql.Append(GetBranchQuery("TBLGENERALACCT"));
                // The contra filters compare against the exact strings "Payment" and "Recipt". A
                // contra payment keeps only 'Dr' lines and a contra "Recipt" keeps only 'Cr'
                // lines; any other type, or CCONTRAENTRY other than "Y", returns lines of both
                // sides.
                if (vmodPaymentEntry.CENTRYTYPE == "Payment" && vmodPaymentEntry.CCONTRAENTRY == "Y")
                    sbSql.Append(" AND Cdebitcredit = 'Dr' ");
                if (vmodPaymentEntry.CENTRYTYPE == "Recipt" && vmodPaymentEntry.CCONTRAENTRY == "Y")
                    sbSql.Append(" AND Cdebitcredit = 'Cr' ");
                
            }
            catch (Exception eX)
            {
                Helper.SendException(eX);
            }

            DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSql));
            // CDOCUMENT is used as it stands, so if getPaymentDetail ran first on this model, any
            // fallback number it stored is used here.
            CurrentDatabase.AddInParameter(dbCmd, "cvouchernumber", DbType.String, vmodPaymentEntry.CDOCUMENT);
            CurrentDatabase.AddInParameter(dbCmd, "cfinancialyear", DbType.String, user.FinancialYear);
            ds = CurrentDatabase.ExecuteDataSet(dbCmd);
            return ds.Tables[0];
        }
        /// <summary>
        /// Saves a receipt or payment through the Sp_Cashbank procedure and returns the procedure's
        /// message. The result is an empty string when an exception is caught.
        /// </summary>
        public string SavePaymentDetail(modPaymentEntry vmodPaymentEntry)
        {
            string Result=string.Empty;
            try
            {
                DbCommand cmd = this.CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Cashbank");
                // Output parameter that receives up to 5000 characters of result text from the
                // procedure.
                this.CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);

                this.CurrentDatabase.AddInParameter(cmd, "IMUACT", System.Data.DbType.String, vmodPaymentEntry.CMUACT);
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Double, this.user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "ICFINANCIALYEAR", DbType.String, this.user.FinancialYear);
                // The voucher date is sent as a dd/MM/yyyy string, not as a date value, so 5 March
                // 2024 is passed as "05/03/2024".
                CurrentDatabase.AddInParameter(cmd, "IDCASHBANKDATE", DbType.String, string.Format("{0:dd/MM/yyyy}", vmodPaymentEntry.DVOUCHERDATE));
                CurrentDatabase.AddInParameter(cmd, "ICVOUCHERNUMBER", DbType.String, vmodPaymentEntry.CDOCUMENT);                
                CurrentDatabase.AddInParameter(cmd, "ICACCOUNTCODE", DbType.String, vmodPaymentEntry.CACCOUNTCODE);
                CurrentDatabase.AddInParameter(cmd, "ICBRANCHCODE", DbType.String, vmodPaymentEntry.CBRANCHCODE);
                CurrentDatabase.AddInParameter(cmd, "INVOUCHERAMOUNT", DbType.Double, vmodPaymentEntry.NAMOUNT);
                CurrentDatabase.AddInParameter(cmd, "ICDEBITCREDIT", DbType.String, vmodPaymentEntry.CDEBITCREDIT);
                CurrentDatabase.AddInParameter(cmd, "ICCHEQUENUMBER", DbType.String, vmodPaymentEntry.CCHEQUENUMBER);
                CurrentDatabase.AddInParameter(cmd, "ICRECEIPTPAYMENT", DbType.String, vmodPaymentEntry.CRECEIPTPAYMENT); //R/P;
                CurrentDatabase.AddInParameter(cmd, "ICCONTRAENTRY", DbType.String, vmodPaymentEntry.CCONTRAENTRY); 
                // A null description is sent as an empty string.
                CurrentDatabase.AddInParameter(cmd, "ICENTRYDESCRIPTION", DbType.String, vmodPaymentEntry.CENTRYDESCRIPTION == null ? string.Empty : vmodPaymentEntry.CENTRYDESCRIPTION);
                CurrentDatabase.AddInParameter(cmd, "ICLASTMODIFIEDBY", DbType.String, user.LoginName);
                CurrentDatabase.AddInParameter(cmd, "ICFILENAME", DbType.String, vmodPaymentEntry.CFILENAME);
                CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY", DbType.String, user.DBFileDirectory);

                // BeginTran receives the command and a callback that reads Oresult, and its return
                // value becomes Result.
                Result = Helper.BeginTran(this.CurrentDatabase, cmd, delegate()
                {
                    Result = Convert.ToString(this.CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                    return Result;
                });
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // Trailing padding in the output text is trimmed away.
            return Result.Trim();
        }
        /// <summary>
        /// Returns the bank account records stored for one client BOID in the firm; no branch
        /// filter is applied.
        /// </summary>
        public DataTable getReciptBankDetail(string vBoid)
        {
            StringBuilder sbSql = new StringBuilder();
            DataSet ds = null;
            try
            {
                sbSql.Append("select NFIRMNUMBER,CCLIENTBOID,CDPINTERNALREFERENCENO,CBANKACCOUNTNUMBER,NBANKACCOUNTTYPE,CBANKNAME,CBANKPINCODE,CBANKMICRCODE,CIFSCCODE from	");
                sbSql.Append("TBLCUSTOMERBANK t where ");
                sbSql.Append(string.Format(" t.nfirmnumber = {0} and t.CCLIENTBOID= :cclientboid ", user.FirmNumber));
            }
            catch (Exception eX)
            {
                Helper.SendException(eX);
            }
            
            DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSql));
            CurrentDatabase.AddInParameter(dbCmd, "cclientboid", DbType.String, vBoid);
            ds = CurrentDatabase.ExecuteDataSet(dbCmd);
            return ds.Tables[0];
        }
        /// <summary>
        /// Saves a journal voucher or a credit note through its stored procedure and returns the
        /// trimmed result message. The command is disposed in the finally block whether or not an
        /// exception occurred.
        /// </summary>
        public string SaveJournalVoucher(modJournalVoucher vmodJournalVoucher)
        {
            string mResult = string.Empty;
            DbCommand mDbCommand = null;
            try
            {
                // The form type chooses the procedure. The two parameter sets are the same except
                // that the journal procedure takes the description as CJOURNALDESCRIPTION, while
                // the credit note procedure takes it as CDESCRIPTION.
                if (vmodJournalVoucher.FormType == FormType.JournalVoucher)
                {
                    mDbCommand = this.CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_JVOUCHER");
                    // Result text of up to 5000 characters, declared as AnsiString for this
                    // procedure.
                    this.CurrentDatabase.AddOutParameter(mDbCommand, "ORESULT", DbType.AnsiString, 5000);

                    this.CurrentDatabase.AddInParameter(mDbCommand, "CMUACT", DbType.String, vmodJournalVoucher.CMUACT);
                    this.CurrentDatabase.AddInParameter(mDbCommand, "NFIRMNUMBER", DbType.Int32, this.user.FirmNumber);
                    this.CurrentDatabase.AddInParameter(mDbCommand, "CFINANCIALYEAR", DbType.String, this.user.FinancialYear);
                    this.CurrentDatabase.AddInParameter(mDbCommand, "DJOURNALDATE", DbType.String, string.Format("{0:dd/MM/yyyy}",vmodJournalVoucher.DJOURNALDATE));
                    this.CurrentDatabase.AddInParameter(mDbCommand, "CJOURNALVOUCHER", DbType.String, vmodJournalVoucher.CJOURNALVOUCHER);                    
                    this.CurrentDatabase.AddInParameter(mDbCommand, "CBRANCHCODE", DbType.String, vmodJournalVoucher.CBRANCHCODE);
                    this.CurrentDatabase.AddInParameter(mDbCommand, "CFILENAME", DbType.String, vmodJournalVoucher.FileName);
                    this.CurrentDatabase.AddInParameter(mDbCommand, "CFILEDIRECTORY", DbType.String, this.user.DBFileDirectory);
                    this.CurrentDatabase.AddInParameter(mDbCommand, "CJOURNALDESCRIPTION", DbType.String, vmodJournalVoucher.CJOURNALDESCRIPTION);

                }
                else if (vmodJournalVoucher.FormType == FormType.CreditNote)
                {
                    // Same parameter set as the journal branch, but the output parameter is
                    // declared as DbType.String here.
                    mDbCommand = this.CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Creditnote");
                    this.CurrentDatabase.AddOutParameter(mDbCommand, "ORESULT", DbType.String, 5000);

                    this.CurrentDatabase.AddInParameter(mDbCommand, "CMUACT", DbType.String, vmodJournalVoucher.CMUACT);
                    this.CurrentDatabase.AddInParameter(mDbCommand, "NFIRMNUMBER", DbType.Int32, this.user.FirmNumber);
                    this.CurrentDatabase.AddInParameter(mDbCommand, "CFINANCIALYEAR", DbType.String, this.user.FinancialYear);
                    this.CurrentDatabase.AddInParameter(mDbCommand, "DJOURNALDATE", DbType.String, string.Format("{0:dd/MM/yyyy}", vmodJournalVoucher.DJOURNALDATE));
                    this.CurrentDatabase.AddInParameter(mDbCommand, "CJOURNALVOUCHER", DbType.String, vmodJournalVoucher.CJOURNALVOUCHER);
                    this.CurrentDatabase.AddInParameter(mDbCommand, "CBRANCHCODE", DbType.String, vmodJournalVoucher.CBRANCHCODE);
                    this.CurrentDatabase.AddInParameter(mDbCommand, "CFILENAME", DbType.String, vmodJournalVoucher.FileName);
                    this.CurrentDatabase.AddInParameter(mDbCommand, "CFILEDIRECTORY", DbType.String, this.user.DBFileDirectory);
                    this.CurrentDatabase.AddInParameter(mDbCommand, "CDESCRIPTION", DbType.String, vmodJournalVoucher.CJOURNALDESCRIPTION);

                }                
                // The callback reads ORESULT from the command, and the value BeginTran returns is
                // kept as the result.
                mResult = Helper.BeginTran(CurrentDatabase, mDbCommand, delegate()
                {
                    mResult = Convert.ToString(this.CurrentDatabase.GetParameterValue(mDbCommand, "ORESULT"));
                    return mResult;
                });
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            finally
            {
                // The null check covers the case where an exception is thrown before a command is
                // created.
                if (mDbCommand != null)
                    mDbCommand.Dispose();
            }
            return mResult.Trim();
        }
        /// <summary>
        /// Loads the lines of a journal voucher, ordered by njournalorder and joined to their
        /// account names. If the given number finds nothing, the query is retried once with a
        /// number built from the series.
        /// </summary>
        public DataTable getJournalVoucherDetail(modJournalVoucher vmodJournalVoucher)
        {
            // Unlike getPaymentDetail, the fallback number is kept only in this local variable and
            // is never written back to the model.
            string vDocument = vmodJournalVoucher.CJOURNALVOUCHER;
            bool vEntryNotFound = false;
            StringBuilder sbSql;
            DataSet ds = null;
            while (true)
            {
                sbSql = new StringBuilder();
                ds = null;

                try
                {
                    sbSql.Append(" Select djournaldate,tbljournal.cjournalvoucher,tbljournal.cbranchcode, 	");
                    sbSql.Append(" tbljournaldet.caccountcode,  Replace(caccountname,',',' ') As caccountname, 	");
                    sbSql.Append(" tbljournaldet.njournaldebit,tbljournaldet.njournalcredit, 	");
                    sbSql.Append(" tbljournaldet.cjournaldebitcredit,tbljournaldet.njournalorder, 	");
                    sbSql.Append(" tbljournaldet.cjournaldescription,tbljournaldet.cfinancialyear 	");
                    sbSql.Append(" From tbljournal,tbljournaldet,tblgeneralacct 	");
                    sbSql.Append(string.Format(" Where tbljournal.nfirmnumber = {0}	", user.FirmNumber));
                    sbSql.Append(" And tbljournal.cfinancialyear= :cfinancialyear");
                    sbSql.Append(" And tbljournal.cjournalvoucher= :cjournalvoucher ");
                    sbSql.Append(" And tbljournal.nfirmnumber = tbljournaldet.nfirmnumber 	");
                    sbSql.Append(" And tbljournal.cjournalvoucher = tbljournaldet.cjournalvoucher 	");
                    sbSql.Append(" And tbljournaldet.nFirmNumber = tblgeneralacct.nFirmNumber 	");
                    sbSql.Append(" And tbljournaldet.caccountcode = tblgeneralacct.caccountcode 	");
                    sbSql.Append(" And tbljournaldet.cfinancialyear=:cdetfinancialyear	");
                    sbSql.Append(" Order by njournalorder 	");
                    DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSql));
                    CurrentDatabase.AddInParameter(dbCmd, "cfinancialyear", DbType.String, user.FinancialYear);
                    CurrentDatabase.AddInParameter(dbCmd, "cjournalvoucher", DbType.String, vDocument);
                    CurrentDatabase.AddInParameter(dbCmd, "cdetfinancialyear", DbType.String, user.FinancialYear);
                    ds = CurrentDatabase.ExecuteDataSet(dbCmd);

                    if (ds.Tables[0].Rows.Count == 0 && !vEntryNotFound)
                    {
                        // CSERIESTYPE, then the trimmed series code padded to 8 characters, then
                        // the last number zero-padded to 4 digits. Type "JV", code "AB" and number
                        // 12 give "JVAB      0012".
                        vDocument = string.Format("{0}{1}{2}", vmodJournalVoucher.CSERIESTYPE, vmodJournalVoucher.CSERIESCODE.Trim().PadRight(8, ' '), Convert.ToString(vmodJournalVoucher.NLASTSERIESNO).PadLeft(4, '0'));
                        vEntryNotFound = true;
                        continue;
                    }
                }
                catch (Exception eX)
                {
                    Helper.SendException(eX);
                }
                break;
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// Lists the journal lines of every voucher whose number starts with the given series type
        /// and code in the current financial year, ordered by voucher number, the third selected
        /// column.
        /// </summary>
        public DataTable getJournalVoucherPreview(string CSeriesType,string CSeriesCode)
        {
            // The code is trimmed but the type is not, so the prefix is the type followed directly
            // by the bare code.
            string vSeries = CSeriesType + CSeriesCode.Trim();

            StringBuilder sbsql = new StringBuilder();
            DataSet ds = null;
            try
            {
                sbsql.Append(" Select c.caccountname, t.caccountcode, t.cjournalvoucher, ");
                sbsql.Append(" t.tjournaldatetime, j.djournaldate, t.cjournaldescription ");
                sbsql.Append(" From tbljournal j, tbljournaldet t,tblgeneralacct c ");
                sbsql.Append(" Where j.nfirmnumber = t.nfirmnumber ");
                sbsql.Append(" And j.cjournalvoucher = t.cjournalvoucher ");
                sbsql.Append(" And t.nfirmnumber = c.nfirmnumber ");
                sbsql.Append(" And t.caccountcode = c.caccountcode ");
                sbsql.Append(" And t.caccountcode = c.caccountcode ");
                sbsql.Append(" And j.cfinancialyear=:cfinancialyear ");
                // The parameter is a prefix; the SQL concatenates '%' onto it to form the LIKE
                // pattern.
                sbsql.Append(" And j.cjournalvoucher like :cjournalvoucher || '%' ");
                sbsql.Append(string.Format(" and t.nfirmnumber = {0} ", user.FirmNumber));
                sbsql.Append(" Order by 3 ");
                DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbsql));
                CurrentDatabase.AddInParameter(dbCmd, "cfinancialyear", DbType.String, user.FinancialYear);
                // A prefix of 8 characters or fewer gets one trailing space to match the code's
                // padding. "JVAB" becomes "JVAB ", which matches "JVAB      0012" but not "JVABC
                // 0001".
                CurrentDatabase.AddInParameter(dbCmd, "cjournalvoucher", DbType.String, vSeries.Length<=8?vSeries + " ":vSeries);
                ds = CurrentDatabase.ExecuteDataSet(dbCmd);
            }
            catch (Exception eX)
            {
                Helper.SendException(eX);
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// Lists the detail lines of every cash/bank voucher whose number starts with vSeries in
        /// the current financial year, ordered by voucher number.
        /// </summary>
        public DataTable getCashBankReceiptPaymentPreview(string vSeries)
        {
            StringBuilder sbSql = new StringBuilder();
            DataSet ds = null;
            try
            {
                sbSql.Append(" select c.caccountname, t.caccountcode, t.cvouchernumber, j.dcashbankdate, t.centrydescription ");
                sbSql.Append(" from tblcashbankrp j, tblcashbankdet t,tblgeneralacct c ");
                sbSql.Append(" where j.nfirmnumber = t.nfirmnumber ");
                sbSql.Append(" and j.cvouchernumber=t.cvouchernumber ");
                sbSql.Append(" and  t.nfirmnumber = c.nfirmnumber  ");
                sbSql.Append(" and t.caccountcode=c.caccountcode ");
                sbSql.Append(" and j.cfinancialyear=:cfinancialyear ");
                sbSql.Append(" and j.cvouchernumber like :cvouchernumber || '%' ");
                sbSql.Append(string.Format(" and t.nfirmnumber={0} ", user.FirmNumber));
                sbSql.Append(" order by 3 ");
            }
            catch (Exception eX)
            {   
                Helper.SendException(eX);
            }
          

            DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSql));
            CurrentDatabase.AddInParameter(dbCmd, "cfinancialyear", DbType.String, user.FinancialYear);
            // The same rule as the journal preview applies: a prefix of 8 characters or fewer gets
            // one trailing space, so "PYAB" searches "PYAB %" and does not match series codes that
            // merely start with "AB".
            CurrentDatabase.AddInParameter(dbCmd, "cvouchernumber", DbType.String, vSeries.Length <= 8 ? vSeries + " " : vSeries);
            ds = CurrentDatabase.ExecuteDataSet(dbCmd);
            return ds.Tables[0];
        }
    }
}
