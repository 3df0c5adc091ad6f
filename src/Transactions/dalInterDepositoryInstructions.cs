/*
 * Supplies the lookups behind entering and editing inter-depository instruction slips, and saves
 * them through a stored procedure. A slip is identified by firm number, serial number and a
 * two-character prefix. getSerialNoList and getSerialIsStop check the number against Tblserial and
 * the stop list. getSerialNoDetail pulls the owning slip book with the client's status and finance
 * figures, and getSerailDetailEdit reloads saved lines. getMarketType, getsettlement,
 * getInstructionMode, getHoldingDetail and getCCID fill the other fields, and InterDepository
 * passes the finished instruction to dpnsdl.SP_INTERDEPOSITORY. Every method except
 * getInstructionMode and InterDepository catches failures and passes them to Helper.SendException.
 */
using System;
using System.Data;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using Model.User;
using Model.Transactions;
using Oracle.ManagedDataAccess.Client;
namespace DataAccessLayer.Transactions
{
    /// <summary>
    /// Each query reads FirmNumber, and where relevant IsBranchLogin, LoginName and
    /// DBFileDirectory, from the user given to DALBase.
    /// </summary>
    public sealed class dalInterDepositoryInstructions : DALBase
    {
        #region Constructor
        public dalInterDepositoryInstructions(modUsers oUser)
            : base(oUser)
        {
        }
        #endregion
        #region Inter Depository Instructions
        public DataTable getSerialNoList(modInterDepositoryInstructions modInterDepositoryInstructions,bool Isedit)
        {
             

            // Counts Tblserial rows for this firm with the slip number, tag 'N' and the normalised
            // prefix. The returned table has one row and one column, and zero means no such record
            // exists.
            DataSet ds = null;
            try
            {
                string strQuery = string.Format("SELECT COUNT(*) " +
                                              "FROM Tblserial " +
                                              "WHERE Nfirmnumber = {0}  " +
                                              "AND Nserialno = {1} " +
                                              "AND Cslipbooktag = 'N' " +
                                              "and cserialnopfx=:pfx",
                                              user.FirmNumber, modInterDepositoryInstructions.SLIPNO);
                DbCommand strCommand = CurrentDatabase.GetSqlStringCommand(strQuery);
                // A blank prefix becomes two spaces and any other is trimmed and padded to two,
                // e.g. 'A' becomes 'A '. The value is sent as fixed-length text because the SQL
                // compares it with Cserialnopfx without padding it.
                CurrentDatabase.AddInParameter(strCommand, "pfx", DbType.AnsiStringFixedLength, string.IsNullOrWhiteSpace(modInterDepositoryInstructions.CSERIALNOPFX)? "".PadRight(2): modInterDepositoryInstructions.CSERIALNOPFX.Trim().PadRight(2));

                ds = CurrentDatabase.ExecuteDataSet(strCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }//end getSerialNoList
        /// <summary>
        ///  Verify whether slip is STOP
        /// </summary>
        /// <param name="modInterDepositoryInstructions"></param>
        /// <returns></returns>
        public DataTable getSerialIsStop(modInterDepositoryInstructions modInterDepositoryInstructions)
        {
            // Returns the Cremarks of this firm's stop records for the slip; an empty table means
            // no stop record matched.
            DataSet ds = null;
            try
            {
                string strQuery = string.Empty;
                // BETWEEN {1} AND {1} uses the slip number as both bounds, so only a stop row
                // whose Nstartchequeno equals it matches. Slip 1020 matches a row starting at 1020
                // but not one starting at 1001. TRIM lets a padded tag such as 'N ' count as 'N'.
                strQuery = string.Format("SELECT Cremarks " +
                                              "FROM Tblclientchqstop " +
                                              "WHERE Nfirmnumber = {0} " +
                                              "AND Nstartchequeno BETWEEN {1} AND {1} " +
                                              "AND TRIM(Cslipbooktag) = 'N'  and Cserialnopfx = Rpad(Nvl(trim(:pfx), ' '), 2, ' ')", user.FirmNumber,
                                              modInterDepositoryInstructions.SLIPNO);
                DbCommand strCommand = CurrentDatabase.GetSqlStringCommand(strQuery);
                CurrentDatabase.AddInParameter(strCommand, "pfx", DbType.AnsiString, string.IsNullOrWhiteSpace(modInterDepositoryInstructions.CSERIALNOPFX)? "".PadRight(2): modInterDepositoryInstructions.CSERIALNOPFX.Trim().PadRight(2));
                ds = CurrentDatabase.ExecuteDataSet(strCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }//end getSerialIsStop
        /// <summary>
        /// getInstructionMode
        /// </summary>
        /// <returns></returns>
        public DataTable getInstructionMode()
        {
            // There is no try block here, so a failing query reaches the caller directly.
            DataSet ds = null;

                string strQuery = string.Empty;
                // Rpad to 35 followed by trim keeps at most the first 35 characters of each
                // description, without trailing blanks; a 40-character text comes back cut to 35.
                // Rows are ordered by the second column, the mode number. DiaplayMember and
                // ValueMember, spelled as shown, are the column names callers receive.
                strQuery = "SELECT trim(Rpad(Cinstmodedescription, 35, '  ')) as DiaplayMember, Ninstructionmode as ValueMember " +
                                "FROM Tblinstructionmode " +
                                 "order by 2";

                DbCommand strCommand = CurrentDatabase.GetSqlStringCommand(strQuery);
                ds = CurrentDatabase.ExecuteDataSet(strCommand);
            
            return ds.Tables[0];
        }//end getInstructionMode
        /// <summary>
        /// get Serial Detail
        /// </summary>
        /// <param name="modInterDepositoryInstructions"></param>
        /// <returns></returns>
        public DataTable getSerialNoDetail(modInterDepositoryInstructions modInterDepositoryInstructions)
        {
            // Returns the slip books of this firm tagged 'N' whose range contains the slip number.
            // Each row carries the client's name, status code, dormant flag, client status, last
            // transaction and last bill values from Fnchkvalue, plus the figures computed by
            // Fn_Getinstdet.
            DataSet ds = null;
           
            try
            {
                StringBuilder strQuery = new StringBuilder();
                strQuery.Append("SELECT Tblclientchq.Cclientboid,Cdisformat,Tblclientchq.cstatus,");
                strQuery.Append("Dpnsdl.Fnchkvalue('Clmast', Tblclientchq.Nfirmnumber, Tblclientchq.Cclientboid) AS Cclientname,");
                // Fn_Getinstdet is called three times with the same firm, client, slip and tag 'N'
                // but with selectors 1, 2 and 3, filling noofinstandtotqty, dpfinance and
                // issuedate. Only the second and third calls pass today's date as dd/mm/yyyy text;
                // the first passes ''.
                strQuery.Append("Dpnsdl.Fnchkvalue('StatusCode', Tblclientchq.Nfirmnumber, Tblclientchq.Cclientboid) as StatusCode,"); strQuery.Append("Dpnsdl.Fn_Getinstdet(Tblclientchq.Nfirmnumber, Tblclientchq.Cclientboid, "); strQuery.Append(modInterDepositoryInstructions.SLIPNO + ", 'N', 1,'',:pfx1) as noofinstandtotqty,");
                strQuery.Append("Dpnsdl.Fn_Getinstdet(Tblclientchq.Nfirmnumber,");
                strQuery.Append("Tblclientchq.Cclientboid,");
                strQuery.Append(modInterDepositoryInstructions.SLIPNO + ",");
                strQuery.Append("'N',");
                strQuery.Append(" 2 ,");
                strQuery.Append("To_Char(SYSDATE, 'dd/mm/yyyy'), :pfx2) as dpfinance,");
                strQuery.Append("Dpnsdl.Fnchkvalue('Dormant', Tblclientchq.Nfirmnumber, Tblclientchq.Cclientboid) as Dormant,");
                strQuery.Append("Dpnsdl.Fnchkvalue('ClStatus', Tblclientchq.Nfirmnumber, Tblclientchq.Cclientboid) as ClientStatus,");
                strQuery.Append("Dpnsdl.Fnchkvalue('LastTran', Tblclientchq.Nfirmnumber, Tblclientchq.Cclientboid)as  LastTran,");
                strQuery.Append("Dpnsdl.Fnchkvalue('LastBill', Tblclientchq.Nfirmnumber, Tblclientchq.Cclientboid) as LastBill,");
                // When CLDCONNECTION is blank, ldfinance is the constant 0. Otherwise
                // Fn_Getldfinance receives the firm, the client's 'LD Code' value from Fnchkvalue,
                // today's date and 1. Both branches end with a comma because another column
                // follows.
                if (!string.IsNullOrWhiteSpace(modInterDepositoryInstructions.CLDCONNECTION) )
                {
                    strQuery.Append("Dpnsdl.Fn_Getldfinance(Tblclientchq.Nfirmnumber,");
                    strQuery.Append("Dpnsdl.Fnchkvalue('LD Code',");
                    strQuery.Append("Tblclientchq.Nfirmnumber,\t");
                    strQuery.Append("Tblclientchq.Cclientboid),");
                    strQuery.Append("To_Char(SYSDATE, 'dd/mm/yyyy'),");
                    strQuery.Append("1) as ldfinance ,");
                }
                else strQuery.Append("0 as ldfinance ,");
                strQuery.Append("Dpnsdl.Fn_Getinstdet(Tblclientchq.Nfirmnumber,");
                strQuery.Append("Tblclientchq.Cclientboid,");
                strQuery.Append(modInterDepositoryInstructions.SLIPNO + ",");
                strQuery.Append("'N',");
                strQuery.Append("3,");
                // Only pfx3 is normalised in SQL through Rpad, Nvl and trim. The issuedate column
                // is the last one before FROM, so it has no trailing comma.
                strQuery.Append("To_Char(SYSDATE, 'dd/mm/yyyy'),Rpad(Nvl(trim(:pfx3), ' '), 2, ' ')) as issuedate ");     

                strQuery.Append("FROM Tblclientchq");
                // The same range test as in the POA lookup: a book starting at 501 with 25 slips
                // covers 501 to 525, so slip 525 matches and 526 does not.
                strQuery.Append
                    (
                        " WHERE Tblclientchq.Nfirmnumber = " + user.FirmNumber
                        + " AND Nstartchequeno <= " + modInterDepositoryInstructions.SLIPNO + " AND "
                    );
                strQuery.Append("Nstartchequeno + Ntotalcheques - 1 >= " + modInterDepositoryInstructions.SLIPNO
                    + " AND Tblclientchq.Cslipbooktag = 'N' and Cserialnopfx = :pfx4"); 

                DbCommand strCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQuery));
                // The four prefix parameters are added in the order their placeholders appear in
                // the text, pfx1 to pfx4, so names and positions agree. pfx1 and pfx4 are
                // normalised here in C#.
                CurrentDatabase.AddInParameter(strCommand, "pfx1", DbType.AnsiString, string.IsNullOrWhiteSpace(modInterDepositoryInstructions.CSERIALNOPFX) ? "".PadRight(2) : modInterDepositoryInstructions.CSERIALNOPFX.Trim().PadRight(2));
                // pfx2 and pfx3 receive CSERIALNOPFX as it stands, which may be null or untrimmed;
                // pfx3 is padded on the server, while pfx2 is not padded anywhere.
                CurrentDatabase.AddInParameter(strCommand, "pfx2", DbType.AnsiString, modInterDepositoryInstructions.CSERIALNOPFX);
                CurrentDatabase.AddInParameter(strCommand, "pfx3", DbType.AnsiString, modInterDepositoryInstructions.CSERIALNOPFX);
                CurrentDatabase.AddInParameter(strCommand, "pfx4", DbType.AnsiStringFixedLength, string.IsNullOrWhiteSpace(modInterDepositoryInstructions.CSERIALNOPFX)? "".PadRight(2): modInterDepositoryInstructions.CSERIALNOPFX.Trim().PadRight(2));
                ds = CurrentDatabase.ExecuteDataSet(strCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }//end getSerialNoDetail
        /// <summary>
        /// Get Account Holding
        /// </summary>
        /// <param name="boid"></param>
        /// <returns></returns>
        public DataTable getHoldingDetail(string boid)
        {
            // Lists the client's Nholdingtype 0 holdings for this firm at the firm's latest
            // Tbldates holding date, priced at the closing rate of the latest Tblmarket update and
            // sorted by company name.
            DataSet ds = null;
            try
            {
                StringBuilder strQuery = new StringBuilder();
                // value multiplies free balance by closing rate after Nvl turns either null into
                // 0. A balance of 200 at a rate of 12.5 gives 2500, and a null rate gives 0.
                // Dholdingdate is returned as dd/MM/yyyy text.
                strQuery.Append
                    (
                        "SELECT"
                        + " Tblboholding.Cisincode as isincode,"
                        + " Tblisin.Ccompanyname as srcipname,"
                        + " Nfreebalance as holding,"               
                        + " Nvl(Nclosingrate, 0) as closingrate,"
                        + " Nvl(Nfreebalance, 0) * Nvl(Nclosingrate, 0) as value" + " ,to_char(Dholdingdate,'dd/MM/yyyy') as Dholdingdate  "
                        + " FROM Tblboholding, Tblisin, Tblmarkethistory" + "\t"
                        + " WHERE Tblboholding.Cisincode = Tblisin.Cisincode\t"
                        + " AND Tblboholding.Cisincode = Tblmarkethistory.Cisincode(+)\t"
                        + " AND Nfirmnumber = " + user.FirmNumber
                        + " AND Cclientboid = :boid"
                        + " AND Tblboholding.Nholdingtype = 0"
                        + " AND Dholdingdate = (SELECT MAX(Dholdingdate) FROM Tbldates WHERE Nfirmnumber = " + user.FirmNumber + ")"
                        + " AND Dmarketrateason = (SELECT MAX(Dlastupdate) FROM Tblmarket)"                       
                    );
                // The branch filter must come before ORDER BY so that it stays inside the WHERE
                // clause.
                if(user.IsBranchLogin)strQuery.Append(GetBranchQuery("Tblboholding"));
                strQuery.Append(" ORDER BY Tblisin.Ccompanyname");
                DbCommand oCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQuery));
                // The client BOID is bound as fixed-length text rather than written into the SQL.
                CurrentDatabase.AddInParameter(oCommand, "boid", DbType.AnsiStringFixedLength, boid);
                ds = CurrentDatabase.ExecuteDataSet(oCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }//end getHoldingDetail
        /// <summary>
        /// Get target Client Information during inter depository edit
        /// </summary>
        /// <param name="modInterDepositoryInstructions"></param>
        /// <returns></returns>
        public DataTable getSerailDetailEdit(modInterDepositoryInstructions modInterDepositoryInstructions)
        {
            // Uses the same joins as the dalInterDPPOA version but with no cpoa filter and no
            // client name column. It adds the buyer names, payment reference, buyer bank account
            // and bank name, payment instrument date and mode of payment.
            DataSet ds = null;
            try
            {
                StringBuilder strQuery = new StringBuilder();
             

                strQuery.Append("	SELECT Nserialno, Cclientboid, Ctransferreason, Ntransferreasoncode, Tbl925interdepository.Cmarketcode, Csettlementno, Ddateofissue,	");
                strQuery.Append("	       Dexecutiondate, Tbl925interdepository.Cisincode, Ccompanyname, Nquantity,	");
                strQuery.Append("	       Nvl(Cinstructionreferenceno, ' ') as Cinstructionreferenceno, Rpad(Nvl(a.Cmarkettypedesc, ' '), 35, ' ') as Cmarkettypedesc, Ntransaction,	");
                strQuery.Append("	       Ctargetclientid, Tbl925interdepository.Ninstructionmode,	");
                strQuery.Append("	       Tblinstructionmode.Cinstmodedescription, Cstatusflag,	");
                strQuery.Append("	       Dinstdatetime as EntryDate, Cothersettlement,	");
                strQuery.Append("	       Tbl925interdepository.Cccid,a.cmarkettypedesc,	");
                strQuery.Append("	       Tbl925interdepository.Nconsideration,	");
                // finalMarketCode again has the form description#marketcode-CCID. The trailing
                // comma is needed because the buyer and payment columns follow.
                strQuery.Append("        trim(a.cmarkettypedesc) || '#' || tbl925interdepository.cmarketcode || '-' || tbl925interdepository.cccid as finalMarketCode, ");
                strQuery.Append("	       tbl925interdepository.cbuyersnames,	");
                strQuery.Append("	       tbl925interdepository.cpaymenttransactionrefno,	");
                strQuery.Append("	       tbl925interdepository.cbuyersbankaccountnumber,	");
                strQuery.Append("	       tbl925interdepository.cbuyersbankname,	");
                strQuery.Append("	       tbl925interdepository.dpaymentinstrumentdate,	");
                strQuery.Append("	       tbl925interdepository.nmodeofpayment	");
                strQuery.Append("	  FROM Tbl925interdepository, Tblisin, Tblmarkettype a, Tblinstructionmode" + "\t");
                strQuery.Append("	 WHERE Tbl925interdepository.Nfirmnumber = " + user.FirmNumber);
                strQuery.Append("	       AND Tbl925interdepository.Cisincode = Tblisin.Cisincode	");
                // Outer joins on market code and CCID keep lines that have no market type; their
                // description then comes back as 35 spaces.
                strQuery.Append("	       AND a.Cmarketcode(+) = Tbl925interdepository.Cmarketcode	");
                strQuery.Append("	       AND a.Cccid(+) = Tbl925interdepository.Cccid	");
                strQuery.Append("	       AND Tbl925interdepository.Ninstructionmode = Tblinstructionmode.Ninstructionmode	");

                // The slip number is written into the text, while the prefix is bound as two
                // fixed-length characters and compared without server-side padding.
                strQuery.AppendFormat("  AND Nserialno = {0} and Cserialnopfx = :pfx", modInterDepositoryInstructions.SLIPNO);

                // The branch filter is added ahead of ORDER BY Nsubtransaction, which returns the
                // lines in sub-transaction order.
                if (user.IsBranchLogin) strQuery.Append(GetBranchQuery("Tbl925interdepository"));
                strQuery.Append("	 ORDER BY Nsubtransaction	");
                // Prepare a native DBCommand using a standard SQL statement
                DbCommand oCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQuery));
                CurrentDatabase.AddInParameter(oCommand, "pfx", DbType.AnsiStringFixedLength, string.IsNullOrWhiteSpace(modInterDepositoryInstructions.CSERIALNOPFX)? "".PadRight(2): modInterDepositoryInstructions.CSERIALNOPFX.Trim().PadRight(2));

                // Execute the command and store the results in a DataSet
                ds = CurrentDatabase.ExecuteDataSet(oCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }//end getSerailDetailEdit
        /// <summary>
        /// Get Market Type
        /// </summary>
        /// <returns></returns>
        public DataTable getMarketType()
        {
            DataSet ds = null;
            try
            {
                string strQuery = string.Empty;
                // Here finalMarketCode is CCID, '#', market code, '-', description, e.g.
                // '12#01-DESC'. Rows are sorted by CCID and then by market code.
                strQuery = "select Cccid || '#' || Cmarketcode || '-' || Cmarkettypedesc as finalMarketCode,Cccid , Cmarketcode ,Cmarkettypedesc"
                                          + " FROM Tblmarkettype "
                                          + " ORDER BY Cccid, Cmarketcode";

                DbCommand oCommand = CurrentDatabase.GetSqlStringCommand(strQuery);
                ds = CurrentDatabase.ExecuteDataSet(oCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }//end getMarketType

        /// <summary>
        /// Get Settlement
        /// </summary>
        /// <returns></returns>
        public DataTable getsettlement(string MarketCode,DateTime executionDate)
        {
            DataSet ds = null;

            string strmarketCode = string.Empty;
            string strCcCode = string.Empty;

            string strQuery = string.Empty;
            try
            {
                string marketCode;
                string marketType;

                // Both codes come from the second '#'-separated piece of MarketCode, split on '-'.
                // Its first part is bound as marketcode and its second as cccid, so 'DESC#01-12'
                // gives marketcode '01' and cccid '12'. A blank MarketCode leaves both empty, and
                // text lacking '#' or '-' throws inside the try block.
                if (!string.IsNullOrWhiteSpace(MarketCode))
                {
                    marketType = MarketCode.Split('#')[1].Split('-')[0];
                    marketCode = MarketCode.Split('#')[1].Split('-')[1];
                    strmarketCode = marketType;
                    strCcCode = marketCode;
                    
                }
                // The execution date is written into the SQL as dd/MM/yyyy text and read back with
                // to_date. Only settlements with a pay-in date on or after that day are listed,
                // earliest pay-in date first, then by settlement number.
                strQuery = "Select csettlementno From tblsetmast  Where cmarketcode=:marketcode And cccid = :cccid And dpayindate>=to_date('" + executionDate.ToString("dd/MM/yyyy") + "','dd/mm/yyyy') Order By dpayindate,csettlementno";

                DbCommand oCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQuery));
                CurrentDatabase.AddInParameter(oCommand, "marketcode", DbType.AnsiStringFixedLength, strmarketCode);
                CurrentDatabase.AddInParameter(oCommand, "cccid", DbType.AnsiStringFixedLength, strCcCode);

                ds = CurrentDatabase.ExecuteDataSet(oCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }//end getsettlement

        /// <summary>
        /// Add Inter Depository Instructions
        /// </summary>
        /// <param name="InterDepositoryInstructions"></param>
        public string InterDepository(modInterDepositoryInstructions InterDepositoryInstructions)
        {
            string Result = string.Empty;
            DbCommand cmd = null;

            // Builds the call to dpnsdl.SP_INTERDEPOSITORY. CACTION is the action code, and the
            // procedure's message returns through Oresult, sized for up to 5000 characters.
            cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_INTERDEPOSITORY");
            CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
            CurrentDatabase.AddInParameter(cmd, "Imuact", DbType.AnsiString, InterDepositoryInstructions.CACTION);
            CurrentDatabase.AddInParameter(cmd, "Infirmnumber", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "Inserialno", DbType.Int32, InterDepositoryInstructions.SLIPNO);
            CurrentDatabase.AddInParameter(cmd, "Icclientboid", DbType.AnsiString, InterDepositoryInstructions.CCLIENTBOID);
            // Issue and execution dates are sent as dd/MM/yyyy text, and the login name is passed
            // alongside the file name and the user's file directory.
            CurrentDatabase.AddInParameter(cmd, "Idissuedate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", InterDepositoryInstructions.ISSUEDATE));
            CurrentDatabase.AddInParameter(cmd, "Idexecutiondate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", InterDepositoryInstructions.EXECUTIONDATE));
            CurrentDatabase.AddInParameter(cmd, "Icusername", DbType.AnsiString, user.LoginName);
            CurrentDatabase.AddInParameter(cmd, "Icfilename", DbType.AnsiString, InterDepositoryInstructions.CFILENAME);
            CurrentDatabase.AddInParameter(cmd, "Icfiledirectory", DbType.AnsiString, user.DBFileDirectory);
            CurrentDatabase.AddInParameter(cmd, "Itranno", DbType.Int32, InterDepositoryInstructions.NTRANCTIONNOEDIT);
            // Iccmben is 'Y' only when CLIENTSTATUSCODE is 6 and 'N' for every other code.
            if (InterDepositoryInstructions.CLIENTSTATUSCODE == 6)
                CurrentDatabase.AddInParameter(cmd, "Iccmben", DbType.AnsiString, "Y");
            else
                CurrentDatabase.AddInParameter(cmd, "Iccmben", DbType.AnsiString, "N");
            CurrentDatabase.AddInParameter(cmd, "Iinstructionmode", DbType.Int32, InterDepositoryInstructions.INSTRUCTIONMODEID);
            CurrentDatabase.AddInParameter(cmd, "Inentrymethod", DbType.Int32, 1);
            CurrentDatabase.AddInParameter(cmd, "Icdormant", DbType.AnsiString, InterDepositoryInstructions.DORMANT);
            // The prefix is normalised as in the queries: blank becomes two spaces, and anything
            // else is trimmed and padded to two characters.
            CurrentDatabase.AddInParameter(cmd, "ICSERIALNOPFX", DbType.AnsiString, string.IsNullOrWhiteSpace(InterDepositoryInstructions.CSERIALNOPFX)? "".PadRight(2): InterDepositoryInstructions.CSERIALNOPFX.Trim().PadRight(2));

            CurrentDatabase.AddInParameter(cmd, "ITRANSFERREASONCODE", DbType.AnsiString, InterDepositoryInstructions.NTRANSFERREASONCODE);
            CurrentDatabase.AddInParameter(cmd, "ITRANSFERREASON", DbType.AnsiString, InterDepositoryInstructions.CTRANSFERREASON);
            CurrentDatabase.AddInParameter(cmd, "INCONSIDERATION", DbType.Int64, InterDepositoryInstructions.CONSIDARATIONAMOUNT);

            // BeginTran receives the command and a callback that reads Oresult. Unlike
            // ConfigInterDPPOA, the message is not checked with ExceptionFormating.HasError here;
            // callers get the trimmed text as returned.
            Result = Helper.BeginTran(CurrentDatabase, cmd, () =>
                {
                    //Return the message from the out parameter
                    Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                    return Result;
                });
            return Result.Trim();
        }//end InterDepository
        #endregion
        public string getCCID(string BOID)
        {
            // Resolves a client's cassociatedccid in two lookups: first the client's
            // ccorrespondingbpid in tblcldetails, then that value matched against cbpid in
            // tblbpdetail.
            DataSet ds = null;
            string strCCID = string.Empty;
            string strQuery;
            try
            {
                strQuery = "select ccorrespondingbpid from tblcldetails t where t.cclientboid=:boid";
                DbCommand oCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQuery));
                CurrentDatabase.AddInParameter(oCommand, "boid", DbType.AnsiStringFixedLength, BOID);
                ds = CurrentDatabase.ExecuteDataSet(oCommand);

                // An empty string is returned when the client has no tblcldetails row; when
                // several rows exist, only the first is used.
                if (ds == null || ds.Tables[0].Rows.Count == 0) return string.Empty;

                strQuery = "select cassociatedccid from tblbpdetail where cbpid=:bpid";
                oCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQuery));
                CurrentDatabase.AddInParameter(oCommand, "bpid", DbType.AnsiStringFixedLength, Convert.ToString(ds.Tables[0].Rows[0]["ccorrespondingbpid"]));
                ds = CurrentDatabase.ExecuteDataSet(oCommand);
                // The second lookup likewise returns an empty string when no tblbpdetail row
                // matches, and it reads only the first row otherwise.
                if (ds == null || ds.Tables[0].Rows.Count == 0) return string.Empty;

                strCCID = ds.Tables[0].Rows[0]["cassociatedccid"].ToString();
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
                // strCCID is set only by the last step of the try block, so after a failure is
                // passed to SendException the value returned here is still empty.
                return strCCID;
            }

            return strCCID;
        }//end getCCID
    }//end class dalInterDepositoryInstructions
}
