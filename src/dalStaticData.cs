/*
 * Runs read-only lookup queries for master data and for the line items of instruction slips, and
 * returns their results, mostly as the first table of a DataSet. The lookups cover families,
 * branches, zones, regions, account groups, bank and cash accounts, ISINs, business partners,
 * POAs, couriers, lock-in codes, dispatch modes, rejection reasons and transfer reasons. Each
 * query method builds SQL text, turns it into a command with CurrentDatabase.GetSqlStringCommand,
 * binds caller-supplied strings as named Oracle parameters, and runs it with ExecuteDataSet.
 * Numbers such as the firm, slip and lock-in code are formatted into the text. Many queries are
 * limited to the user's firm number, and for a branch login a clause from GetBranchQuery for the
 * queried table is appended. getRecords and getLDFirmList instead pass the user's login details,
 * with the password decrypted, to ldNSDLDLL classes, and get errors back as a log string.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;
using System.Linq;

namespace DataAccessLayer
{
    /// <summary>
    /// Its only state is the reused ds field and OracleQuery builder. Each public method issues one
    /// query or one library call and returns its result, so the methods need no particular calling
    /// order.
    /// </summary>
    public sealed class dalStaticData : DALBase
    {
        #region Private Declaration
        /// <summary>
        /// BankCode, GroupMasterCode, ZonalMasterCode, RegionMaster, getBranches, getSingleRecord,
        /// getTranferReason and getEmailID all store their result here. Each of those calls
        /// overwrites it, so a returned table belongs to the DataSet of the latest such call.
        /// </summary>
        DataSet ds = null;
        /// <summary>
        /// BankCode, GroupMasterCode, ZonalMasterCode, RegionMaster and getBranches reuse this
        /// builder, and each begins with Clear() so text from an earlier statement never carries
        /// into the next one. getFamily declares a local builder of the same name that hides this
        /// field.
        /// </summary>
        System.Text.StringBuilder OracleQuery = new System.Text.StringBuilder();
        #endregion

        #region Constructor
        /// <summary>
        /// Hands the logged-in user model to DALBase. The methods below read the firm number,
        /// branch-login flag, login name, data string, password and financial year from user.
        /// </summary>
        public dalStaticData(Model.User.modUsers oUser)
            : base(oUser)
        {
        }
        #endregion

        #region Family Master Code

        /// <summary>
        /// Get the Family Master Code from DB
        /// </summary>
        /// <returns>Data Table </returns>
        public DataTable FamilyMasterCode(string _BranchCode)
        {
            DataSet _ds = null;
            StringBuilder Query = new StringBuilder();
            try
            {
                // The WHERE clause is built as an optional "CBRANCHCODE = :BranchCode AND "
                // followed by the firm predicate, so the trailing AND is always completed. With
                // _BranchCode "B1" and firm 7 the text reads "... WHERE  CBRANCHCODE = :BranchCode
                // AND  NFIRMNUMBER=7 ... ORDER BY 1".
                Query.Append("SELECT ");
                Query.Append("CFAMILYCODE,CFAMILYNAME ");
                Query.Append("FROM TBLFAMILY WHERE ");
                if (!String.IsNullOrWhiteSpace(_BranchCode))
                    Query.Append(" CBRANCHCODE = :BranchCode AND ");
                Query.Append(String.Format(" NFIRMNUMBER={0} ", user.FirmNumber));
                // For a branch login, the GetBranchQuery clause for TBLFAMILY goes after the firm
                // filter and before ORDER BY. ORDER BY 1 then sorts on the first selected column,
                // CFAMILYCODE.
                if (user.IsBranchLogin)
                    Query.Append(GetBranchQuery("TBLFAMILY"));
                Query.Append("ORDER BY 1 ");
                DbCommand DBConnectn = CurrentDatabase.GetSqlStringCommand(Convert.ToString(Query));
                // The parameter is bound under the same test that put :BranchCode into the text,
                // so the placeholder and its value always appear together. A null, empty or blank
                // code adds neither.
                if (!String.IsNullOrWhiteSpace(_BranchCode))
                    CurrentDatabase.AddInParameter(DBConnectn, "BranchCode", DbType.String, _BranchCode);
                _ds = CurrentDatabase.ExecuteDataSet(DBConnectn);
            }
            catch (Exception _Exception)
            {
                // Any failure while building or running the command is handed to
                // Helper.SendException.
                Helper.SendException(_Exception);
            }
            return _ds.Tables[0];
        }
        #endregion

        #region Get Bank Account Code
        /// <summary>
        /// Get the Bank Account Code from database
        /// </summary>
        /// <returns></returns>
        public DataTable BankCode()
        {
            try
            {
                // Bank accounts are the TBLGENERALACCT rows in group BANKACCTS, with name and code
                // aliased CBANKNAME and CBANKCODE. The query has no firm-number filter, and ORDER
                // BY 1 sorts by account name.
                OracleQuery.Clear().Append(" select caccountname AS CBANKNAME, caccountcode AS CBANKCODE ");
                OracleQuery.Append(" from TBLGENERALACCT ");
                OracleQuery.Append(" where cgroupcode = 'BANKACCTS' ");
                if (user.IsBranchLogin)
                    OracleQuery.Append(GetBranchQuery("TBLGENERALACCT"));
                OracleQuery.Append(" ORDER BY 1 ");
                DbCommand DBConnectn = CurrentDatabase.GetSqlStringCommand(Convert.ToString(OracleQuery));
                ds = CurrentDatabase.ExecuteDataSet(DBConnectn);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return ds.Tables[0];
        }
        #endregion

        #region Group Master Code

        /// <summary>
        /// Get the Group Master Code from DB
        /// </summary>
        /// <returns>Data Table </returns>
        public DataTable GroupMasterCode()
        {
            try
            {
                // Lists every account group code and type from TBLACCOUNTGROUP, ordered by code,
                // with no firm or branch filter.
                OracleQuery.Clear().Append(" SELECT ");
                OracleQuery.Append(" CACCOUNTGROUPCODE,CACCOUNTGROUPTYPE ");
                OracleQuery.Append(" FROM TBLACCOUNTGROUP ");
                OracleQuery.Append(String.Format("ORDER BY CACCOUNTGROUPCODE", user.FirmNumber));
                DbCommand DBConnectn = CurrentDatabase.GetSqlStringCommand(Convert.ToString(OracleQuery));

                ds = CurrentDatabase.ExecuteDataSet(DBConnectn);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return ds.Tables[0];
        }
        #endregion

        #region Zonal Master Code

        /// <summary>
        /// Get the Zonal Master Code from DB
        /// </summary>
        /// <returns>Data Table </returns>
        public DataTable ZonalMasterCode()
        {
            try
            {
                // Zones of the user's firm, ordered by zone code. The firm number is formatted
                // into the text and no branch clause is added.
                OracleQuery.Clear().Append(" SELECT ");
                OracleQuery.Append(" CZOCODE,CZONAME ");
                OracleQuery.Append(" FROM TBLZOMAST ");
                OracleQuery.Append(String.Format("WHERE NFIRMNUMBER={0} ORDER BY CZOCODE", user.FirmNumber));
                DbCommand DBConnectn = CurrentDatabase.GetSqlStringCommand(Convert.ToString(OracleQuery));

                ds = CurrentDatabase.ExecuteDataSet(DBConnectn);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return ds.Tables[0];
        }
        #endregion

        #region Region Master Code

        /// <summary>
        /// Get the Region Master Code from DB
        /// </summary>
        /// <returns>Data Table </returns>
        public DataTable RegionMaster()
        {
            try
            {
                // Regions of the user's firm, ordered by region code, following the same pattern
                // as ZonalMasterCode.
                OracleQuery.Clear().Append(" SELECT ");
                OracleQuery.Append(" CROCODE,CRONAME ");
                OracleQuery.Append(" FROM TBLROMAST ");
                OracleQuery.Append(String.Format("WHERE NFIRMNUMBER={0} ORDER BY CROCODE", user.FirmNumber));
                DbCommand DBConnectn = CurrentDatabase.GetSqlStringCommand(Convert.ToString(OracleQuery));

                ds = CurrentDatabase.ExecuteDataSet(DBConnectn);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return ds.Tables[0];
        }
        #endregion region

        #region getBaranches

        /// <summary>
        /// Get the branches from DB
        /// </summary>
        /// <returns>Data Table </returns>
        public DataTable getBranches()
        {
            try
            {
                // Branches of the user's firm. For a branch login, the TBLBRMAST clause from
                // GetBranchQuery comes before the ORDER BY on branch name.
                OracleQuery.Clear().Append(string.Format("SELECT CBRANCHCODE,CBRANCHNAME FROM TBLBRMAST WHERE NFIRMNUMBER ={0} ", user.FirmNumber));
                if (user.IsBranchLogin)
                    OracleQuery.Append(GetBranchQuery("TBLBRMAST"));
                OracleQuery.Append(" ORDER BY CBRANCHNAME ");
                DbCommand DBConnectn = CurrentDatabase.GetSqlStringCommand(Convert.ToString(OracleQuery));
                ds = CurrentDatabase.ExecuteDataSet(DBConnectn);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return ds.Tables[0];
        }
        #endregion

        #region Get Family
        public DataTable getFamily()
        {
            DataSet DS = null;
            // This local builder hides the shared OracleQuery field, so this method leaves the
            // field untouched.
            StringBuilder OracleQuery = new StringBuilder();
            try
            {
                // Because CBRANCHCODE is in the select list, DISTINCT keeps one row per family
                // code, name and branch combination. No ORDER BY is applied, so row order is left
                // to the database.
                OracleQuery.Append(string.Format("SELECT DISTINCT CFAMILYCODE,CFAMILYNAME,CBRANCHCODE FROM TBLFAMILY WHERE NFIRMNUMBER={0}", user.FirmNumber));
                if (user.IsBranchLogin)
                    OracleQuery.Append(GetBranchQuery("TBLFAMILY"));
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(OracleQuery));
                DS = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return DS.Tables[0];
        }
        #endregion

        #region Get Records
        public DataSet getRecords(Model.Package package)
        {
            // Starts as an empty DataSet and is replaced by whatever GetCommonMaster returns.
            DataSet _ds = new DataSet();
            string _ErrLog = string.Empty;
            ldNSDLDLL.Class.Masters.APC_CommonMaster _APC_CommonMaster = new ldNSDLDLL.Class.Masters.APC_CommonMaster();
            // The library object runs its queries on this class's CurrentDatabase connection.
            _APC_CommonMaster.OraConnection = CurrentDatabase;
            // Arguments are positional and must keep the library's order: login name, decrypted
            // password, data string, firm number, then the client flag. The flag is true when
            // either package.Client or package.OnlyClient is set, so Client false with OnlyClient
            // true still passes true. Next come the package's per-master selections, then
            // FiredFrom and the error log by reference.
            _ds = _APC_CommonMaster.GetCommonMaster(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password),
                user.DataString, user.FirmNumber, package.Client | package.OnlyClient ? true : false,
                package.Branch, package.Family, package.ClientStatus,
                package.CustomerStatus, package.FeeMaster, package.GroupMaster,
                package.CustomerStatus, package.CustomerCategory, package.CustomerOccupation,
                package.BankAccountType, package.BillingFrequency, package.SMSDetails,
                package.Remissier, package.POA, package.Document,
                package.Dispatch, package.AnnualIncome, package.RiskCategory,
                package.StateMaster, package.BankMaster, package.CoparcenerMaster,
                package.AadhaarNonUpdationReasonMaster, user.FiredFrom, ref _ErrLog);
            // The library reports problems as text in _ErrLog rather than by throwing. When
            // HasError finds an error in that text, it is forwarded through
            // ExceptionFormating.SendException.
            if (Model.ExceptionFormating.HasError(_ErrLog))
                Model.ExceptionFormating.SendException(_ErrLog);
            return _ds;
        }
        #endregion

        #region Function to get all IsinIDs
        /// <summary>
        /// Function to get all IsinIDs
        /// </summary>
        /// <returns></returns>
        public DataTable getAllIsinId()
        {
            DataSet DS = null;
            string Oracle = string.Empty;
            try
            {
                // An inner join links each ISIN to its DP status description through
                // Csecuritystatus = cdpstatus, so an ISIN whose status has no tbldpstatus row is
                // left out. Rows are sorted by company name.
                Oracle = " SELECT Cisincode as IsinCode, Ccompanyname as CompanyName,Csecuritystatus,CDPSTATUSDESCRIPTION \r\n" +
                "FROM TBLISIN,tbldpstatus\r\n" +
                "where TBLISIN.Csecuritystatus=tbldpstatus.cdpstatus ORDER BY Ccompanyname";
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Oracle);
                DS = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return DS.Tables[0];
        }
        #endregion

        #region Function to get Particular IsinID
        /// <summary>
        /// Function to get Particular IsinIDs
        /// </summary>
        /// <returns></returns>
        public DataTable getParticularIsinID(string isincode)
        {
            DataSet DS = null;
            string Oracle = string.Empty;
            try
            {
                // Same join as getAllIsinId, narrowed to the one ISIN bound as :IsinCode. A code
                // with no match yields an empty table.
                Oracle = " SELECT Cisincode as IsinCode, Ccompanyname as CompanyName,Csecuritystatus,CDPSTATUSDESCRIPTION \r\n" +
                "FROM TBLISIN,tbldpstatus\r\n" +
                "where TBLISIN.Csecuritystatus=tbldpstatus.cdpstatus and TBLISIN.Cisincode=:IsinCode "+"ORDER BY Ccompanyname";
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Oracle);
                CurrentDatabase.AddInParameter(dbCommand, "IsinCode", DbType.String, isincode);
                DS = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return DS.Tables[0];
        }
        #endregion

        #region Function to get all ComapnyCode

        /// <summary>
        /// Function to get all ComapnyCode
        /// </summary>
        /// <returns></returns>
        public DataTable getAllBPId(bool IsCMId)
        {
            DataSet DS = null;
            string Oracle = string.Empty;
            try
            {
                // IsCMId selects cbprole '03' instead of '01'. The detail row must match both the
                // BP id and the role, and partners with cbpstatus '05' are excluded. Rows are
                // sorted by partner name.
                Oracle = "SELECT a.Cbpid, a.Cbpname, b.cassociatedccid " +
                "FROM TBLBPMAST A, tblbpdetail B " +
                 (IsCMId ? "WHERE A.cbprole='03' " : "WHERE A.cbprole='01' ") +
                    "and B.CBPID = a.cbpid and b.cbprole =a.cbprole and a.cbpstatus != '05' " +
                    "ORDER BY Cbpname ";
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Oracle);
                DS = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return DS.Tables[0];
        }
        #endregion

        #region Function to get Particular Compnay Code
        /// <summary>
        /// Function to get Particular BP Id
        /// </summary>
        /// <returns></returns>
        public DataTable getParticularBPId(string companyName, bool IsCMId)
        {
            DataSet DS = null;
            string Oracle = string.Empty;
            try
            {
                // Repeats the getAllBPId text without its ORDER BY, so the id filter can be placed
                // before the ordering that is added afterwards.
                Oracle = "SELECT a.Cbpid, a.Cbpname, b.cassociatedccid " +
                 "FROM TBLBPMAST A, tblbpdetail B " +
                 (IsCMId ? "WHERE A.cbprole='03' " : "WHERE A.cbprole='01' ") +
                     "and B.CBPID = a.cbpid and b.cbprole =a.cbprole and a.cbpstatus != '05' ";
                Oracle = Oracle + " and A.Cbpid=:BpId ";
                Oracle = Oracle + "ORDER BY Cbpname ";
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Oracle);
                // The companyName argument is the value bound to :BpId and compared with A.Cbpid.
                CurrentDatabase.AddInParameter(dbCommand, "BpId", DbType.String, companyName);
                DS = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return DS.Tables[0];
        }

        /// <summary>
        /// Get Showing Instruction Detail Option
        /// </summary>
        /// <returns></returns>
        public string showInstructionDetail()
        {
            string strQuery = string.Empty;
            DataSet ds = null;
            try
            {
                // Upper on both sides makes the user id match case-insensitive, so a login name
                // "abc" finds a stored "ABC". The firm number is formatted in and the login name
                // is bound.
                strQuery = " SELECT Cshowinstdet FROM TBLPROFILE WHERE Nfirmnumber = " + user.FirmNumber + " AND Upper(Cuserid) = Upper(:LoginName)";
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(strQuery);
                CurrentDatabase.AddInParameter(dbCommand, "LoginName", DbType.String, user.LoginName);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            // Returns the first matching row's Cshowinstdet through Convert.ToString, so a
            // database null becomes an empty string. No matching profile row also gives an empty
            // string.
            if (ds.Tables[0].Rows.Count > 0)
                return Convert.ToString(ds.Tables[0].Rows[0][0]);
            else
                return string.Empty;
        }
        #endregion

        /// <summary>
        /// Get ClientInstruction
        /// </summary>
        /// <param name="slipno"></param>
        /// <returns></returns>
        public DataTable getClientInst(long? slipno)
        {
            string Oracle = string.Empty;
            DataSet ds = null;
            try
            {
                // Each row carries the ISIN, a Cisinname column from Dpnsdl.Fnchkvalue('Isin',
                // firm, ISIN), the quantity and a serial/transaction/subtransaction reference;
                // serial 12, transaction 3 and subtransaction 1 give "12/3/1". Only rows of the
                // slip with Cslipbooktag 'L' are read from the detail table.
                Oracle = "SELECT Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Cisinname, Nquantity, "
                        + " To_Char(Nserialno) || '/' || To_Char(Ntransaction) || '/' || To_Char(Nsubtransaction) AS Crefrence "
                        + " FROM dpnsdl.TBL904OFFMARKETDETAILS "
                        + " WHERE Nfirmnumber = " + user.FirmNumber + " AND Nserialno = " + slipno + " AND Cslipbooktag = 'L' ";
                if (user.IsBranchLogin)
                    Oracle += GetBranchQuery("dpnsdl.TBL904OFFMARKETDETAILS");
                // ORDER BY 4 sorts on Crefrence, the fourth column, which is text built by
                // concatenation.
                Oracle += "ORDER BY 4";
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Oracle);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Get off market instruction reference against slip no
        /// </summary>
        /// <param name="slipno"></param>
        /// <returns></returns>
        public DataTable getClientInstRef(long? slipno)
        {
            string Oracle = string.Empty;
            DataSet ds = null;
            try
            {
                // Reads tbl904offmarket itself and builds the reference from serial and
                // subtransaction only, so 12 and 1 give "12/1". Rows are limited to Cslipbooktag
                // 'T' and come back without an ORDER BY.
                Oracle = "SELECT Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Cisinname, Nquantity, "
                        + "To_Char(Nserialno) || '/' || To_Char(Nsubtransaction) AS Crefrence "
                        + "FROM tbl904offmarket WHERE Nfirmnumber = " + user.FirmNumber + " and tbl904offmarket.cslipbooktag='T' and tbl904offmarket.nserialno= " + slipno;
                if (user.IsBranchLogin)
                    Oracle += GetBranchQuery("tbl904offmarket");
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Oracle);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Get combined instruction against slip no
        /// </summary>
        /// <param name="slipno"></param>
        /// <returns></returns>
        public DataTable getClientCombinedInst(long? slipno, string boid)
        {
            StringBuilder Oracle = new StringBuilder();
            DataSet ds = null;
            try
            {
                // A slip number of -1 switches both halves of the UNION ALL to a per-client filter
                // on CCLIENTBOID instead of on Cslipbooktag 'LN'. Nserialno is still compared with
                // -1 in that text.
                if (slipno == -1)
                {
                    Oracle.Append("	SELECT Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Cisinname,Nquantity,  	");
                    Oracle.Append("TO_CHAR(Nserialno)  || '/'  || TO_CHAR(Ntransaction)  || '/'  || TO_CHAR(Nsubtransaction) AS Crefrence	");
                    Oracle.Append(" FROM Tbl904offmarket  	");
                    Oracle.Append("  WHERE Nfirmnumber = " + user.FirmNumber);
                    Oracle.Append("  AND Nserialno     = " + slipno);
                    // In the off-market half the branch clause goes before the BOID predicate; in
                    // the interdepository half it goes after. Each half gets the clause for its
                    // own table.
                    if (user.IsBranchLogin)
                        Oracle.Append(GetBranchQuery("Tbl904offmarket"));
                    // The two halves use separate placeholders, :Boid and :Boid2, and both are
                    // bound to the same boid value further down.
                    Oracle.Append("  AND CCLIENTBOID = :Boid  union all                 	");
                    Oracle.Append("  SELECT Cisincode,	");
                    Oracle.Append("   Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Cisinname,	");
                    Oracle.Append("   Nquantity,	");
                    Oracle.Append("   TO_CHAR(Nserialno)	");
                    Oracle.Append("   || '/'	");
                    Oracle.Append("   || TO_CHAR(Nsubtransaction) AS Crefrence	");
                    // Interdepository rows have no transaction number, so their reference is
                    // serial/subtransaction ("12/1") against "12/3/1" from the off-market half.
                    // Both halves select four matching columns so the UNION ALL lines up.
                    Oracle.Append("  FROM Tbl925interdepository	");
                    Oracle.Append("  WHERE Nfirmnumber =" + user.FirmNumber);
                    Oracle.Append("  AND Nserialno     = " + slipno);
                    Oracle.Append("  AND CCLIENTBOID = :Boid2	");
                    if (user.IsBranchLogin)
                        Oracle.Append(GetBranchQuery("Tbl925interdepository"));
                    // ORDER BY 4 applies to the whole union and compares Crefrence as text, so
                    // "12/10/1" sorts before "12/2/1".
                    Oracle.Append("  ORDER BY 4");
                }
                else
                {
                    // Any other slip number reads the 'LN'-tagged rows of that slip from both
                    // tables, with no BOID filter and no bound parameters.
                    Oracle.Append("	SELECT Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Cisinname,Nquantity,  	");
                    Oracle.Append("TO_CHAR(Nserialno)  || '/'  || TO_CHAR(Ntransaction)  || '/'  || TO_CHAR(Nsubtransaction) AS Crefrence	");
                    Oracle.Append(" FROM Tbl904offmarket  	");
                    Oracle.Append("  WHERE Nfirmnumber = " + user.FirmNumber);
                    Oracle.Append("  AND Nserialno     = " + slipno);
                    if (user.IsBranchLogin)
                        Oracle.Append(GetBranchQuery("Tbl904offmarket"));
                    Oracle.Append("  AND Cslipbooktag  = 'LN'  union all                 	");
                    Oracle.Append("  SELECT Cisincode,	");
                    Oracle.Append("   Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Cisinname,	");
                    Oracle.Append("   Nquantity,	");
                    Oracle.Append("   TO_CHAR(Nserialno)	");
                    Oracle.Append("   || '/'	");
                    Oracle.Append("   || TO_CHAR(Nsubtransaction) AS Crefrence	");
                    Oracle.Append("  FROM Tbl925interdepository	");
                    Oracle.Append("  WHERE Nfirmnumber =" + user.FirmNumber);
                    Oracle.Append("  AND Nserialno     = " + slipno);
                    Oracle.Append("  AND Cslipbooktag  = 'LN'	");
                    if (user.IsBranchLogin)
                        Oracle.Append(GetBranchQuery("Tbl925interdepository"));
                    Oracle.Append("  ORDER BY 4");
                }
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(Oracle));
                // Parameters are bound only in the -1 case, because only that text contains :Boid
                // and :Boid2.
                if (slipno == -1)
                {
                    CurrentDatabase.AddInParameter(dbCommand, "Boid", DbType.String, boid);
                    CurrentDatabase.AddInParameter(dbCommand, "Boid2", DbType.String, boid);
                }
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Get interdepo instruction against slip no
        /// </summary>
        /// <param name="slipno"></param>
        /// <returns></returns>
        public DataTable getInterdepoInst(long? slipno)
        {
            string Oracle = string.Empty;
            DataSet ds = null;
            try
            {
                // Interdepository rows of the slip tagged 'N', with a serial/subtransaction
                // reference. Any branch clause sits between these filters and ORDER BY 4.
                Oracle = " SELECT Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Cisinname, Nquantity,\r\n" +
                         "                           To_Char(Nserialno) || '/' || To_Char(Nsubtransaction) AS Crefrence\r\n" +
                         "                           FROM Tbl925interdepository\r\n" +
                         "                           WHERE Nfirmnumber = " + user.FirmNumber + " AND Nserialno = " + slipno + " AND Cslipbooktag = 'N' ";
                if (user.IsBranchLogin)
                    Oracle += GetBranchQuery("Tbl925interdepository");
                Oracle += "ORDER BY 4";
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Oracle);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Get Pledge :: Reference
        /// </summary>
        /// <param name="slipno"></param>
        /// <returns></returns>
        public DataTable getPledgeRefrence(long? slipno)
        {
            string Oracle = string.Empty;
            DataSet ds = null;
            try
            {
                // Pledge detail rows of the slip, with the ISIN name trimmed and a three-part
                // reference such as "12/3/1". No branch clause is added, and rows are ordered by
                // nsubtransaction rather than by the reference text.
                Oracle = "Select cisincode,Trim(dpnsdl.fnchkvalue('Isin',nfirmnumber,cisincode)) as Cisinname,\r\n" +
                        "                            Nquantity,\r\n" +
                        "                            to_char(nserialno) || '/' || to_char(ntransaction) || '/' || to_char(nsubtransaction) as Crefrence\r\n" +
                        "                            From tblpledgedtl \r\n" +
                        "                            WHERE nfirmnumber=" + user.FirmNumber + " \r\n" +
                        "                            AND nserialno=" + slipno + "\r\n" +
                        "                            Order By nsubtransaction";
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Oracle);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return ds.Tables[0];
        }

        public DataTable getPayInInstruction(long? slipno)
        {
            DataSet ds = null;
            try
            {
                string Oracle = string.Empty;
                // On-market rows of the slip from Tbl906onmarket, with no slip book tag filter.
                // The reference keeps all three parts and is the ORDER BY 4 column.
                Oracle = "SELECT Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Cisinname, Nquantity,  To_Char(Nserialno) || '/' || To_Char(Ntransaction) || '/' || To_Char(Nsubtransaction) AS Crefrence  FROM Tbl906onmarket  WHERE Nfirmnumber = " + user.FirmNumber + " AND Nserialno = " + slipno;
                if (user.IsBranchLogin)
                    Oracle += GetBranchQuery("Tbl906onmarket");
                Oracle += " ORDER BY 4";
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Oracle);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Get Interdepo Settlement slip no instruction
        /// </summary>
        /// <param name="vslipno"></param>
        /// <returns></returns>
        public DataTable getInterSettlement(long? vslipno)
        {
            DataSet ds = null;
            try
            {
                string Oracle = string.Empty;
                // Same row shape and ordering as getPayInInstruction, read from tbl907intersettle
                // for vslipno.
                Oracle = "SELECT Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Cisinname, Nquantity,  To_Char(Nserialno) || '/' || To_Char(Ntransaction) || '/' || To_Char(Nsubtransaction) AS Crefrence  FROM tbl907intersettle  WHERE Nfirmnumber = " + user.FirmNumber + " AND Nserialno = " + vslipno;
                if (user.IsBranchLogin)
                    Oracle += GetBranchQuery("tbl907intersettle");
                Oracle += "ORDER BY 4";
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Oracle);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Get Pool To Pool Instruction
        /// </summary>
        /// <param name="slipno"></param>
        /// <returns></returns>
        public DataTable getPoolToPoolInstruction(long? slipno)
        {
            DataSet ds = null;
            try
            {
                string Oracle = string.Empty;
                // Same row shape and ordering as getPayInInstruction, read from tbl801pooltopool.
                Oracle = "SELECT Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Cisinname, Nquantity,  To_Char(Nserialno) || '/' || To_Char(Ntransaction) || '/' || To_Char(Nsubtransaction) AS Crefrence  FROM tbl801pooltopool  WHERE Nfirmnumber = " + user.FirmNumber + " AND Nserialno = " + slipno;
                if (user.IsBranchLogin)
                    Oracle += GetBranchQuery("tbl801pooltopool");
                Oracle += "ORDER BY 4";
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Oracle);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return ds.Tables[0];
        }
        #region get clients
        /// <summary>
        /// Get Client Details By BO id and Branch code
        /// </summary>
        /// <param name="BOID"></param>
        /// <returns></returns>
        public DataTable getClient(string BOID,string BranchCode,string FromFamilyCode,string ToFamilyCode)
        {
            DataSet DS = null;
            StringBuilder Query = new StringBuilder();
            try
            {
                // The query shape depends on which arguments are present. Branch plus from-family
                // filters on branch and a family range; branch alone filters on branch; no branch
                // becomes a BOID lookup joined to family and branch names. In the first two
                // shapes, a non-empty BOID adds an exact BOID filter.
                if (!String.IsNullOrWhiteSpace(BranchCode) &&
                    !String.IsNullOrWhiteSpace(FromFamilyCode))
                {
                    if (!String.IsNullOrEmpty(BOID))
                    {
                        // BETWEEN is inclusive at both ends, so a From of "F01" and a To of "F03"
                        // match codes from F01 through F03, both ends included, under text
                        // comparison.
                        Query.Append(string.Format("select  CCLIENTBOID,CCLIENTNAME,CBRANCHCODE,CFAMILYCODE,CGROUPCODE,CLDCLIENTCODE, CCLIENTSTATUS  from TBLCLMAST where nfirmnumber={0} and cclientboid=:Boid and cbranchcode=:BranchCode and cfamilycode between :FromFamilyCode and :ToFamilyCode",
                            user.FirmNumber));
                    }
                    else
                    {
                        Query.Append(string.Format("select  CCLIENTBOID,CCLIENTNAME,CBRANCHCODE,CFAMILYCODE,CGROUPCODE,CLDCLIENTCODE, CCLIENTSTATUS  from TBLCLMAST where nfirmnumber={0} and cbranchcode=:BranchCode and cfamilycode between :FromFamilyCode and :ToFamilyCode",
                            user.FirmNumber));
                    }
                }
                else
                    if (!String.IsNullOrWhiteSpace(BranchCode))
                    {
                        if (!String.IsNullOrEmpty(BOID))
                            Query.Append(string.Format("select  CCLIENTBOID,CCLIENTNAME,CBRANCHCODE,CFAMILYCODE,CGROUPCODE,CLDCLIENTCODE, CCLIENTSTATUS  from TBLCLMAST where nfirmnumber={0} and cclientboid=:Boid and cbranchcode=:BranchCode", user.FirmNumber));
                        else
                            Query.Append(string.Format("select  CCLIENTBOID,CCLIENTNAME,CBRANCHCODE,CFAMILYCODE,CGROUPCODE,CLDCLIENTCODE, CCLIENTSTATUS  from TBLCLMAST where nfirmnumber={0} and cbranchcode=:BranchCode", user.FirmNumber));
                    }
                    else
                    {
                        // Without a branch code, the BOID is always used. The select adds
                        // CBRANCHNAME and CFAMILYNAME by joining TBLFAMILY on family code and
                        // TBLBRMAST, aliased TBLBRANCHMASTER, on branch code, each limited to the
                        // same firm.
                        Query.Append(string.Format(" SELECT TBLCLMAST.CCLIENTBOID, TBLCLMAST.CCLIENTNAME, TBLCLMAST.CBRANCHCODE, TBLBRANCHMASTER.CBRANCHNAME,"));
                        Query.Append(string.Format(" TBLCLMAST.CFAMILYCODE, TBLFAMILY.CFAMILYNAME, TBLCLMAST.CGROUPCODE, TBLCLMAST.CLDCLIENTCODE, TBLCLMAST.CCLIENTSTATUS"));
                        Query.Append(string.Format(" FROM TBLCLMAST TBLCLMAST, TBLFAMILY TBLFAMILY, TBLBRMAST TBLBRANCHMASTER"));
                        Query.Append(string.Format(" WHERE TBLCLMAST.NFIRMNUMBER={0} AND TBLCLMAST.CCLIENTBOID=:Boid", user.FirmNumber));
                        Query.Append(string.Format(" AND TBLCLMAST.CFAMILYCODE = TBLFAMILY.CFAMILYCODE AND TBLFAMILY.NFIRMNUMBER={0}", user.FirmNumber));
                        Query.Append(string.Format(" AND TBLBRANCHMASTER.CBRANCHCODE = TBLCLMAST.CBRANCHCODE AND TBLBRANCHMASTER.NFIRMNUMBER={0}", user.FirmNumber));
                    }
                // In all three shapes the branch-login clause is built against TBLCLMAST.
                if (user.IsBranchLogin)
                    Query.Append(GetBranchQuery("TBLCLMAST"));
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(Query));
                // These tests mirror the text. :Boid exists when a BOID is given or the branch is
                // blank, :BranchCode whenever a branch is given, and the family pair only with
                // branch plus from-family. For BOID "" and branch "B1" no :Boid appears and none
                // is bound.
                if (!String.IsNullOrEmpty(BOID) || String.IsNullOrWhiteSpace(BranchCode))
                    CurrentDatabase.AddInParameter(dbCommand, "Boid", DbType.String, BOID);
                if (!String.IsNullOrWhiteSpace(BranchCode))
                    CurrentDatabase.AddInParameter(dbCommand, "BranchCode", DbType.String, BranchCode);
                if (!String.IsNullOrWhiteSpace(BranchCode) &&
                    !String.IsNullOrWhiteSpace(FromFamilyCode))
                {
                    CurrentDatabase.AddInParameter(dbCommand, "FromFamilyCode", DbType.String, FromFamilyCode);
                    CurrentDatabase.AddInParameter(dbCommand, "ToFamilyCode", DbType.String, ToFamilyCode);
                }
                DS = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return DS.Tables[0];
        }
        #endregion

        #region Get GetSingle Record
        public DataTable getSingleRecord(Model.Settings.ReportName vReportName, Dictionary<string, object> vParamList)
        {
            // There is no try/catch in this method, so query failures reach the caller.
            DataTable dt = new DataTable();
            string sqlStr = string.Empty;
            // Each supported report maps to a query returning one column aliased Name for the code
            // bound as :Code. The value is a branch name, family name, courier name, series
            // description, general account name, ISIN company name or fee main code. Any other
            // report returns null before a command is built.
            switch (vReportName)
            {
                case Model.Settings.ReportName.ClientNonAvailabilityOfBalanceCertificateReport:
                case Model.Settings.ReportName.InformationLinkageReport:
                case Model.Settings.ReportName.PledgeInvocationInitiatedByTheInitiatingDPReport:
                    // The branch and family name lookups have no firm filter of their own. A
                    // branch login appends that table's GetBranchQuery clause.
                    sqlStr = "Select TBLBRMAST.Cbranchname as Name From TBLBRMAST TBLBRMAST where TBLBRMAST.Cbranchcode = :Code";
                    if (user.IsBranchLogin)
                        sqlStr += GetBranchQuery("TBLBRMAST");
                    break;
                case Model.Settings.ReportName.BalanceVerificationNotExecuted:
                case Model.Settings.ReportName.ClientzeroStatementReport:
                case Model.Settings.ReportName.BalanceVerificationTaggingFailedReport:
                    sqlStr = "Select TBLFAMILY.Cfamilyname as Name From TBLFAMILY  TBLFAMILY where TBLFAMILY.Cfamilycode = :Code";
                    if (user.IsBranchLogin)
                        sqlStr += GetBranchQuery("TBLFAMILY");
                    break;
                case Model.Settings.ReportName.ClientsOnPOBOAccountReport:
                    sqlStr = "Select T.Ccouriername as Name From TBLCOURIER T where T.Ccouriercode =:Code";
                    break;
                case Model.Settings.ReportName.InvalidSignatureFile:
                    // The series lookup also restricts by financial year, bound below as
                    // :FinancialYear from the user.
                    sqlStr = string.Format(@"Select Cseriesdescription as Name From TBLSERIES where Nfirmnumber= {0} and Cfinancialyear=:FinancialYear
                                     And Cseriescode = :Code", user.FirmNumber);
                    if (user.IsBranchLogin)
                        sqlStr += GetBranchQuery("TBLSERIES");
                    break;
                case Model.Settings.ReportName.FeesDueAsPerTheFinalDemand:
                    // Account codes whose group is SDEBTOR are excluded from the name lookup.
                    sqlStr = string.Format(@"select Caccountname as Name from Tblgeneralacct where Cgroupcode != 'SDEBTOR' 
                                    And Nfirmnumber = {0} and Caccountcode = :Code ", user.FirmNumber);
                    if (user.IsBranchLogin)
                        sqlStr += GetBranchQuery("Tblgeneralacct");
                    break;
                case Model.Settings.ReportName.ReportForHolderInformationUniqueID:
                case Model.Settings.ReportName.ReportForHolderInformation:
                    sqlStr = "SELECT Ccompanyname as Name FROM TBLISIN WHERE Cisincode=:Code"
                                    ;
                    break;
                case Model.Settings.ReportName.PeriodWiseDemat:
                    sqlStr = string.Format(@"select distinct cfeesmaincode as Name from tblclfees where nfirmnumber = {0} and cfeesmaincode=:Code", user.FirmNumber);
                    break;
                default:
                    return null;
            }
            DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(sqlStr);
            // Only the InvalidSignatureFile text contains :FinancialYear, so the extra bind is
            // limited to that report.
            if (vReportName == Model.Settings.ReportName.InvalidSignatureFile)
                CurrentDatabase.AddInParameter(dbCommand, "FinancialYear", DbType.String, user.FinancialYear);
            // The code is the first entry of vParamList in enumeration order, converted to string,
            // and any further entries are ignored. An empty dictionary makes ElementAt(0) throw
            // ArgumentOutOfRangeException.
            CurrentDatabase.AddInParameter(dbCommand, "Code", DbType.String, Convert.ToString(vParamList.ElementAt(0).Value));
            // The result is stored in the shared ds field before its first table is returned.
            ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            return ds.Tables[0];
        }
        #endregion

        #region get Data to POA
        public DataTable getPOA(string POAID)
        {
            DataSet DS = null;
            StringBuilder Query = new StringBuilder();
            try
            {
                // Looks up one POA of the user's firm by the id bound as :PoaId.
                Query.AppendFormat("Select Cpoaid,Cpoaname,Cpoaidtype,Cpoaidtype From Tblpoa where nfirmnumber = {0} and cpoaid = :PoaId",
                    user.FirmNumber);
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(Query));
                CurrentDatabase.AddInParameter(dbCommand, "PoaId", DbType.String, POAID);
                DS = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return DS.Tables[0];
        }
        #endregion

        #region get Data to POA for SignatoryID
        public DataTable getPOAForSignatoryId(string POAID)
        {
            DataSet DS = null;
            StringBuilder Query = new StringBuilder();
            try
            {
                // Same as getPOA, with the extra condition csignatoryid = '00000000'.
                Query.AppendFormat("Select Cpoaid,Cpoaname,Cpoaidtype,Cpoaidtype From Tblpoa where csignatoryid='00000000' And nfirmnumber = {0} and cpoaid = :PoaId",
                    user.FirmNumber);
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(Query));
                CurrentDatabase.AddInParameter(dbCommand, "PoaId", DbType.String, POAID);
                DS = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return DS.Tables[0];
        }
        #endregion

        #region Get CourierCode

        /// <summary>
        /// Get the Courier Code from DB
        /// </summary>
        /// <returns>Data Table </returns>
        public DataTable getCourierMasterCode(string vCourierCode)
        {
            DataSet DS = null;
            StringBuilder Query = new StringBuilder();
            try
            {
                // A null or blank code lists every courier. Otherwise the WHERE clause and its
                // :CourierCode bind are both added under the same test.
                Query.Append("SELECT CCOURIERCODE, CCOURIERNAME FROM TBLCOURIER ");
                if (!String.IsNullOrWhiteSpace(vCourierCode))
                    Query.Append(" Where CCOURIERCODE = :CourierCode");
                DbCommand DBConnectn = CurrentDatabase.GetSqlStringCommand(Convert.ToString(Query));
                if (!String.IsNullOrWhiteSpace(vCourierCode))
                    CurrentDatabase.AddInParameter(DBConnectn, "CourierCode", DbType.String, vCourierCode);
                DS = CurrentDatabase.ExecuteDataSet(DBConnectn);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return DS.Tables[0];
        }
        #endregion

        #region Get LockInCode
        public DataTable getLockInCode(int? vLockInCode)
        {
            string Query = string.Empty;
            DataSet DS = null;
            try
            {
                Query = "SELECT NLOCKINCODE,CLOCKINDESCRIPTION FROM tbllockincode";
                // A filter is applied only when a value is present and not negative. Null or -1
                // lists every lock-in code, while 5 yields " Where NLOCKINCODE = 5" with the
                // number formatted into the text.
                if (vLockInCode.HasValue && Convert.ToInt32(vLockInCode) >= 0)
                    Query += string.Format(" Where NLOCKINCODE = {0}", vLockInCode);
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Query);
                DS = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return DS.Tables[0];
        }
        #endregion

        #region get dispatchmode
        public DataTable getDispatchMode()
        {
            string Query = string.Empty;
            DataSet DS = null;
            try
            {
                // Returns every dispatch mode code and description, unfiltered and unordered.
                Query = "select T.Ndispatchcode as Ndispatchcode,T.Cdespatchdesc as Cdespatchdesc  from TBLDISPATCHMODE T";
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Query);
                DS = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return DS.Tables[0];
        }
        #endregion

        #region Get Rejection code
        public DataTable getRejctionCode(string vRejetionCode)
        {
            DataSet DS = null;
            try
            {
                string sqlStr = string.Format("select T.CREJECTIONCODE,T.CREJECTIONREASON  from TBLREJREASON T ");
                // Follows the same optional-filter pattern as getCourierMasterCode. A blank code
                // lists all rejection reasons; a code adds the WHERE clause and its :RejectionCode
                // bind.
                if (!String.IsNullOrWhiteSpace(vRejetionCode))
                {
                    sqlStr = sqlStr + " where T.CREJECTIONCODE = :RejectionCode";
                }
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(sqlStr);
                if (!String.IsNullOrWhiteSpace(vRejetionCode))
                    CurrentDatabase.AddInParameter(dbCommand, "RejectionCode", DbType.String, vRejetionCode);
                DS = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return DS.Tables[0];
        }
        #endregion

        #region Get execution date lock
        public DataTable getExecutionDateLock()
        {
            DataSet ds = null;
            try
            {
                // Reads the Dinstdate rows of Tbllockdetails for the firm and the user's financial
                // year. The year is bound, while the firm number is formatted in.
                string sqlStr = String.Format(@"SELECT Dinstdate 
                                        FROM Tbllockdetails
                                        WHERE Nfirmnumber = {0}
                                        AND Cfinancialyear = :FinancialYear ", user.FirmNumber);

                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(sqlStr);
                CurrentDatabase.AddInParameter(dbCommand, "FinancialYear", DbType.String, user.FinancialYear);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return ds.Tables[0];
        }
        #endregion

        #region Get Account code
        public DataTable getCashBankCode(Model.Settings.CashBank vCashBank)
        {
            DataSet ds = null;
            try
            {
                // The text ends with IN, and the group list after it comes from vCashBank. None
                // gives ('BANKACCTS','CASHACCTS') and Cash gives ('CASHACCTS').
                string sqlStr = "select TBLGENERALACCT.CACCOUNTCODE,TBLGENERALACCT.CACCOUNTNAME from TBLGENERALACCT TBLGENERALACCT where TBLGENERALACCT.CGROUPCODE in";
                if (vCashBank == Model.Settings.CashBank.None)
                    sqlStr += "('BANKACCTS','CASHACCTS')";
                else if (vCashBank == Model.Settings.CashBank.Cash)
                    sqlStr += @"('CASHACCTS')";
                else if (vCashBank == Model.Settings.CashBank.Both)
                    sqlStr += @"('BANKACCTS')";

                // The branch-login clause is appended after the group list.
                if (user.IsBranchLogin)
                    sqlStr += GetBranchQuery("TBLGENERALACCT");

                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(sqlStr);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return ds.Tables[0];
        }
        #endregion

        #region Get Transfer Reason
        public DataTable getTranferReason(Model.Settings.InstructionType vInstructionType)
        {
            string fileType = string.Empty;
            // Maps the instruction type to the transfer file types whose reason codes apply. IDTI
            // takes 904 and 925, INTA takes 925 alone, and OFMI and RMAT take 904 alone. The list
            // is placed into IN (...) as text.
            switch (vInstructionType)
            {
                case Model.Settings.InstructionType.IDTI:
                    fileType = "904,925"; break;
                case Model.Settings.InstructionType.INTA:
                    fileType = "925"; break;
                case Model.Settings.InstructionType.OFMI:
                case Model.Settings.InstructionType.RMAT:
                    fileType = "904"; break;   
            }
            string Oracle = string.Empty;
            Oracle = string.Format(@"Select * From  Tbltransferreasoncodelookup where Nfiletype in ({0})", fileType);
            // There is no try/catch here. Every column of the lookup table is returned through the
            // shared ds field.
            DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Oracle);
            ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            return ds.Tables[0];
        }
        #endregion
        #region get LD first list
        /// <summary>
        /// get the firm code list for LD user
        /// </summary>
        /// <returns></returns>
        public DataTable getLDFirmList(string cLDConnectString)
        {
            DataTable dt = null;
            string _ErrLog = string.Empty;
            // Sets up the link object with the caller's LD connect string and an empty LD firm
            // number. It also gets the user's firm, data string, FiredFrom, login name and
            // decrypted password, and runs on CurrentDatabase.
            ldNSDLDLL.Class.Utility.APC_LDLink _FirmList = new ldNSDLDLL.Class.Utility.APC_LDLink();
            _FirmList.LDConnectString = cLDConnectString;
            _FirmList.LDFirmNumber = "";
            _FirmList.SELVOTECFirmNumber = user.FirmNumber;
            _FirmList.OraConnection = CurrentDatabase;
            _FirmList.SELVOTECDataString = user.DataString;
            _FirmList.FiredFrom = user.FiredFrom;
            _FirmList.SELVOTECUserName = user.LoginName;
            _FirmList.SELVOTECPassword = Model.Helper.EncryptionUtility.Decrypt(user.Password);
            // LDFirmnumbersList reports problems through _ErrLog instead of throwing. A logged
            // error is forwarded via ExceptionFormating.SendException, and the table is returned
            // as received.
            dt = _FirmList.LDFirmnumbersList(ref _ErrLog);
            if (Model.ExceptionFormating.HasError(_ErrLog))
                Model.ExceptionFormating.SendException(_ErrLog);
            return dt;
        }
        #endregion

        #region get EmailID

        /// <summary>
        /// Get the e-mail address of a client from DB
        /// </summary>
        /// <returns>Data Table </returns>
        public DataTable getEmailID(string vBOID)
        {


            try
            {
                string strQuery = string.Empty;
                // Reads cemailaddress from tblcldetails for the client bound as :Boid, with no
                // firm or branch filter. An unknown BOID gives a table with no rows.
                strQuery = "select t.cemailaddress from tblcldetails t where t.cclientboid=:Boid"; 
                DbCommand DBConnectn = CurrentDatabase.GetSqlStringCommand(strQuery);
                CurrentDatabase.AddInParameter(DBConnectn, "Boid", DbType.String, vBOID);
                // The result is stored in the shared ds field, which the return statement then
                // reads.
                ds = CurrentDatabase.ExecuteDataSet(DBConnectn);
            }
            catch (Exception _Exception)
            {
                Helper.SendException(_Exception);
            }
            return ds.Tables[0];
        }
        
        #endregion
    }
}
