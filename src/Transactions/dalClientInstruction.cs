/*
 * Looks up and saves client instructions for slips identified by a serial number plus a
 * two-character prefix, always within the logged-in user's firm. Each reader builds a SQL string,
 * puts the user's FirmNumber straight into the text, binds the slip number, prefix or client id as
 * named parameters, and returns the first table of the resulting data set. Several methods first
 * blank-fill or trim-and-pad the prefix so it compares against a fixed two-character column.
 * Callers can check a slip (serial count, stop list, owning slip book), load an existing
 * off-market or on-market entry, and fill reference lists such as payment modes, market types and
 * settlements. saveClientInstruction then writes the instruction through a stored procedure. Every
 * method hands caught exceptions to Helper.SendException.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Data.Common;
using Model.User;
using Model.Transactions;


namespace DataAccessLayer.Transactions
{
    /// <summary>
    /// Data-access class for client instructions. The members user, CurrentDatabase and
    /// GetBranchQuery are not declared here, so they come from DALBase and depend on the user
    /// object passed to the constructor.
    /// </summary>
    public sealed class dalClientInstruction : DALBase
    {
        /// <summary>
        /// Hands the logged-in user to DALBase, which makes the firm number, branch flag and file
        /// directory used by every method below available.
        /// </summary>
        public dalClientInstruction(modUsers oUser)
            : base(oUser)
        {

        }

        private static string EscapeSql(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns a one-row, one-column table holding how many TBLSERIAL rows with slip book tag
        /// 'L' match this firm, slip number and prefix. A count of 0 means the slip number is not
        /// recorded there. The prefix is normalised the same way as in the other methods: null or
        /// blank becomes two spaces, otherwise it is trimmed and right-padded to two characters,
        /// e.g. "A" becomes "A " and " B" becomes "B ". PadRight does not shorten, so a
        /// three-character prefix stays three characters.
        /// </summary>
        public DataTable getSerialNo(modClientInstruction vmodClientInstruction)
        {
            DataSet oDs = null;
            string strSQL = string.Empty;
            try
            {
                strSQL = String.Format("SELECT COUNT(*) FROM TBLSERIAL WHERE Nfirmnumber = {0}  AND Nserialno = :Nserialno AND Cslipbooktag = 'L' and cserialnopfx=:Cserialnopfx", user.FirmNumber);
                DbCommand SqlCommand = CurrentDatabase.GetSqlStringCommand(strSQL);
                CurrentDatabase.AddInParameter(SqlCommand, "Nserialno", DbType.AnsiString, vmodClientInstruction.SLIPNO);
                CurrentDatabase.AddInParameter(SqlCommand, "Cserialnopfx", DbType.AnsiStringFixedLength, string.IsNullOrWhiteSpace(vmodClientInstruction.CSERIALNOPFX) ? new string(' ',2) : vmodClientInstruction.CSERIALNOPFX.Trim().PadRight(2));
                oDs = CurrentDatabase.ExecuteDataSet(SqlCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return oDs.Tables[0];
        }

        /// <summary>
        /// Returns the Cremarks of stop-list rows in Tblclientchqstop that match this slip. Both
        /// BETWEEN bounds get the same slip number, so the range reduces to Nstartchequeno equal to
        /// the slip. Any rows returned mean the slip has a stop entry, and the remarks explain it.
        /// </summary>
        public DataTable getSerialIsStop(modClientInstruction vmodClientInstruction)
        {
            DataSet oDs = null;
            string strSQL = string.Empty;
            try
            {
                // Unlike the other queries, the slip book tag is trimmed before the 'L'
                // comparison, so a padded tag value still matches here.
                strSQL = String.Format("SELECT Cremarks FROM Tblclientchqstop WHERE Nfirmnumber = {0} AND Nstartchequeno BETWEEN :SlipnoFrom AND :SlipnoTo AND TRIM(Cslipbooktag) = 'L' and Cserialnopfx = :Cserialnopfx ", user.FirmNumber);
                DbCommand SqlCommand = CurrentDatabase.GetSqlStringCommand(strSQL);
                CurrentDatabase.AddInParameter(SqlCommand, "SlipnoFrom", DbType.AnsiString, vmodClientInstruction.SLIPNO);
                CurrentDatabase.AddInParameter(SqlCommand, "SlipnoTo", DbType.AnsiString, vmodClientInstruction.SLIPNO);
                CurrentDatabase.AddInParameter(SqlCommand, "Cserialnopfx", DbType.AnsiStringFixedLength, string.IsNullOrWhiteSpace(vmodClientInstruction.CSERIALNOPFX) ? new string(' ',2) : vmodClientInstruction.CSERIALNOPFX.Trim().PadRight(2));
                oDs = CurrentDatabase.ExecuteDataSet(SqlCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return oDs.Tables[0];
        }

        /// <summary>
        /// Finds the slip book in Tblclientchq whose number range contains the slip and returns the
        /// owning client together with status, dormancy, last transaction and bill values, LD
        /// balance and instruction figures. The figures come from database functions evaluated per
        /// row.
        /// </summary>
        public DataTable getSerialnoDetail(modClientInstruction vmodClientInstruction)
        {
            DataSet oDs = null;
            StringBuilder strSQL = new StringBuilder();
            // The prefix is normalised once and bound to all four prefix placeholders, so every
            // function call and the WHERE clause see the same value.
            string vCSERIALNOPFX = string.IsNullOrWhiteSpace(vmodClientInstruction.CSERIALNOPFX) ? new string(' ',2) : vmodClientInstruction.CSERIALNOPFX.Trim().PadRight(2);

            try
            {
                strSQL.Append("	SELECT Tblclientchq.Cclientboid,");
                strSQL.Append("	       Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Tblclientchq.Cclientboid) AS Cclientname,tblclientchq.cstatus,	");
                strSQL.Append("	       Dpnsdl.Fnchkvalue('StatusCode', Nfirmnumber, Tblclientchq.Cclientboid) AS Statuscode,	");
                // Fn_Getinstdet is called three times with the same client, slip and prefix. Only
                // the mode argument (1, 2, 3) and the date argument change, and each call fills a
                // separate column: Noofinst_Totqty, dpfinance, Issuedate.
                strSQL.Append("	       Dpnsdl.Fn_Getinstdet(Nfirmnumber, Tblclientchq.Cclientboid, :Slipno1, 'L', 1, '', :Cserialnopfx1) AS Noofinst_Totqty,	");
                strSQL.Append("	       Dpnsdl.Fn_Getinstdet(Nfirmnumber,	");
                strSQL.Append("	                             Tblclientchq.Cclientboid,	");
                strSQL.Append("	                             :Slipno2,");
                strSQL.Append("	                             'L',");
                strSQL.Append("	                             2,");
                strSQL.Append("   To_Char(SYSDATE, 'dd/mm/yyyy') ,:Cserialnopfx2) AS dpfinance,	");
                strSQL.Append("	       Dpnsdl.Fnchkvalue('Dormant', Nfirmnumber, Tblclientchq.Cclientboid) AS Dormant,	");
                strSQL.Append("	       Dpnsdl.Fnchkvalue('ClStatus', Nfirmnumber, Tblclientchq.Cclientboid) AS ClientStatus,	");
                strSQL.Append("	       Dpnsdl.Fnchkvalue('LastTran', Nfirmnumber, Tblclientchq.Cclientboid) AS Lasttran,	");
                strSQL.Append("	       Dpnsdl.Fnchkvalue('LastBill', Nfirmnumber, Tblclientchq.Cclientboid) AS Lastbill,	");
                // The Ldbalance column is always present. It is computed through Fn_Getldfinance
                // only when the instruction carries a non-blank CLDCONNECTION, and is the literal
                // 0 otherwise, so callers can read it without checking for the column.
                if (!string.IsNullOrWhiteSpace(vmodClientInstruction.CLDCONNECTION))
                {
                    strSQL.Append("	       Dpnsdl.Fn_Getldfinance(Nfirmnumber,	");
                    strSQL.Append("	                               Dpnsdl.Fnchkvalue('LD Code', Nfirmnumber, Tblclientchq.Cclientboid),	");
                    strSQL.Append("	                               To_Char(SYSDATE, 'dd/mm/yyyy'),	");
                    strSQL.Append("	                               1) AS Ldbalance,	");
                }
                else
                    strSQL.Append("0 as Ldbalance,");

                strSQL.Append("	       Dpnsdl.Fn_Getinstdet(Nfirmnumber,	");
                strSQL.Append("	                             Tblclientchq.Cclientboid,	");
                strSQL.Append("	                             :Slipno3,	");
                strSQL.Append("	                             'L',	");
                strSQL.Append("	                             3,	");
                strSQL.Append("	                             To_Char(SYSDATE, 'dd/mm/yyyy'),:Cserialnopfx3) AS Issuedate	");
                strSQL.Append("	  FROM Tblclientchq	");
                // The firm number is part of the SQL text, while every slip and prefix value is
                // bound separately below.
                strSQL.Append("	WHERE Tblclientchq.Nfirmnumber =" + user.FirmNumber);
                // A book covers Nstartchequeno through Nstartchequeno + Ntotalcheques - 1. For
                // example, start 1001 with 50 slips covers 1001 to 1050, so slip 1050 matches and
                // slip 1051 does not.
                strSQL.Append("	       AND Nstartchequeno <= :Slipno4");
                strSQL.Append("	       AND Nstartchequeno + Ntotalcheques - 1 >= :Slipno5");
                strSQL.Append("	       AND Tblclientchq.Cslipbooktag = 'L'	");
                strSQL.Append("	       AND Tblclientchq.Cserialnopfx = :Cserialnopfx4 ");
                // Only books with Cgiventopoa = 'N' are matched, so slips from books flagged
                // otherwise return no row.
                strSQL.Append("   And Tblclientchq.Cgiventopoa = 'N' ");
                DbCommand SqlCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
                // Each placeholder in the SQL has its own named parameter, so the same slip number
                // is added five times and the same prefix four times. Adding or removing a
                // placeholder requires a matching change here.
                CurrentDatabase.AddInParameter(SqlCommand, "Slipno1", DbType.AnsiString, vmodClientInstruction.SLIPNO);
                CurrentDatabase.AddInParameter(SqlCommand, "Cserialnopfx1", DbType.AnsiStringFixedLength, vCSERIALNOPFX);
                CurrentDatabase.AddInParameter(SqlCommand, "Slipno2", DbType.AnsiString, vmodClientInstruction.SLIPNO);
                CurrentDatabase.AddInParameter(SqlCommand, "Cserialnopfx2", DbType.AnsiStringFixedLength, vCSERIALNOPFX);
                CurrentDatabase.AddInParameter(SqlCommand, "Slipno3", DbType.AnsiString, vmodClientInstruction.SLIPNO);
                CurrentDatabase.AddInParameter(SqlCommand, "Cserialnopfx3", DbType.AnsiStringFixedLength, vCSERIALNOPFX);
                CurrentDatabase.AddInParameter(SqlCommand, "Slipno4", DbType.AnsiString, vmodClientInstruction.SLIPNO);
                CurrentDatabase.AddInParameter(SqlCommand, "Slipno5", DbType.AnsiString, vmodClientInstruction.SLIPNO);
                CurrentDatabase.AddInParameter(SqlCommand, "Cserialnopfx4", DbType.AnsiStringFixedLength, vCSERIALNOPFX);
                oDs = CurrentDatabase.ExecuteDataSet(SqlCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return oDs.Tables[0];
        }

        /// <summary>
        /// Loads the active (Cstatusflag 'A') entry from Tbl904offmarket for this slip and prefix,
        /// joined to ISIN, market type and a business partner whose role is '03'. The market type
        /// join also requires the clearing corporation id to match, so an entry whose market code
        /// and Cccid pair is missing from Tblmarkettype is not returned.
        /// </summary>
        public DataTable getOnMarket(modClientInstruction vmodClientInstruction)
        {
            DataSet oDs = null;
            string vCSERIALNOPFX = string.IsNullOrWhiteSpace(vmodClientInstruction.CSERIALNOPFX) ? new string(' ',2) : vmodClientInstruction.CSERIALNOPFX.Trim().PadRight(2);
            StringBuilder strSQL = new StringBuilder();
            try
            {
                strSQL.Append("	SELECT Nserialno, Ntransferreasoncode,Ctransferreason, Cclientboid, Tbl904offmarket.Cmarketcode,Tbl904offmarket.NINSTRUCTIONMODE,To_Char(Dinstdatetime, 'dd/mm/yyyy hh24:mi:ss') as EntryDate,");
                // Rpad pads the market type description to 35 characters so it has a fixed width.
                // Rpad also cuts longer descriptions down to 35 characters.
                strSQL.Append("	       Rpad(Tblmarkettype.Cmarkettypedesc, 35, ' ') AS Cmarkettypedesc, Csettlementno, Ddateofissue,	");
                strSQL.Append("	       Dexecutiondate, Tbl904offmarket.Cisincode, Ccompanyname, Nquantity, Ntransaction, Cotherdpid,	");
                // The market column is built as trimmed description, '#', market code, '-', Cccid,
                // which is the same layout as finalMarketCode in getMarketType. For example,
                // description "Normal ", code "N" and id "12" give "Normal#N-12", so a loaded
                // entry can be matched against that list.
                strSQL.Append("	       Cbpname, Tbl904offmarket.Cccid, trim(Tblmarkettype.cmarkettypedesc)|| '#' || Tbl904offmarket.Cmarketcode|| '-' ||  Tbl904offmarket.cccid   as market,tbl904offmarket.nconsideration  ");
                strSQL.Append("	  FROM Tbl904offmarket, Tblisin, Tblmarkettype, Tblbpmast	");
                strSQL.Append("	  WHERE Tbl904offmarket.Nfirmnumber = " + user.FirmNumber + "	");
                strSQL.Append("	       AND Tbl904offmarket.Cisincode = Tblisin.Cisincode	");
                strSQL.Append("	       AND Tbl904offmarket.Cmarketcode = Tblmarkettype.Cmarketcode	");
                strSQL.Append("	       AND Tbl904offmarket.Cccid = Tblmarkettype.Cccid	");
                strSQL.Append("	       AND Tbl904offmarket.Cotherdpid = Tblbpmast.Cbpid	");
                strSQL.Append("	       AND Tbl904offmarket.Cstatusflag = 'A' ");
                strSQL.Append("	       AND Cslipbooktag = 'L'	AND Tblbpmast.Cbprole = '03' ");
                strSQL.Append("	       AND Nserialno = :Nserialno");
                strSQL.Append(" and Cserialnopfx = :Cserialnopfx ");
                // For branch logins, the base class supplies an extra filter on Tbl904offmarket.
                // It is appended after all other conditions and before execution.
                if (user.IsBranchLogin) strSQL.Append(GetBranchQuery("Tbl904offmarket"));
                
                DbCommand SqlCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
                CurrentDatabase.AddInParameter(SqlCommand, "Nserialno", DbType.AnsiString, vmodClientInstruction.SLIPNO);
                CurrentDatabase.AddInParameter(SqlCommand, "Cserialnopfx", DbType.AnsiStringFixedLength, vCSERIALNOPFX);
                oDs = CurrentDatabase.ExecuteDataSet(SqlCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return oDs.Tables[0];
        }
        /// <summary>
        /// Loads the active entry for this slip and prefix from the same Tbl904offmarket table as
        /// getOnMarket. The differences are that the counterparty must have business partner role
        /// '01', there is no market type join, and the result adds the counterparty client id,
        /// consideration and payment detail columns.
        /// </summary>
        public DataTable getOffMarket(modClientInstruction vmodClientInstruction)
        {
            DataSet oDs = null;
            string vCSERIALNOPFX = string.IsNullOrWhiteSpace(vmodClientInstruction.CSERIALNOPFX) ? new string(' ',2) : vmodClientInstruction.CSERIALNOPFX.Trim().PadRight(2);
            StringBuilder strSQL = new StringBuilder();
            try
            {
                strSQL.Append("	SELECT Nserialno, Cclientboid, Ddateofissue,Tbl904offmarket.NINSTRUCTIONMODE,Dexecutiondate, Tbl904offmarket.Cisincode, Ccompanyname,To_Char(Dinstdatetime, 'dd/mm/yyyy hh24:mi:ss') as EntryDate,	");
                strSQL.Append("	       Nquantity, Ntransaction, Cotherdpid, Cbpname, Cotherclientboid,tbl904offmarket.nconsideration, Ntransferreasoncode, Ctransferreason, ");
                // IDT PAYMENT DETAILS
                strSQL.Append("	       tbl904offmarket.nmodeofpayment, ");
                strSQL.Append("	       tbl904offmarket.dpaymentinstrumentdate, ");
                strSQL.Append("	       tbl904offmarket.cbuyersnames, ");
                strSQL.Append("	       tbl904offmarket.cbuyersbankaccountnumber, ");
                strSQL.Append("	       tbl904offmarket.cbuyersbankname, ");
                strSQL.Append("	       tbl904offmarket.cpaymenttransactionrefno ");
                strSQL.Append("	  FROM Tbl904offmarket, Tblisin, Tblbpmast	");
                strSQL.Append("	WHERE Tbl904offmarket.Nfirmnumber =" + user.FirmNumber);
                strSQL.Append("	       AND Tbl904offmarket.Cisincode = Tblisin.Cisincode	");
                strSQL.Append("	       AND Tbl904offmarket.Cotherdpid = Tblbpmast.Cbpid	");
                strSQL.Append("	       AND Tbl904offmarket.Cstatusflag = 'A'	");
                // The role filter is what separates this query from getOnMarket ('01' here, '03'
                // there), because both read the same table with the same slip filter.
                strSQL.Append("	       AND Cslipbooktag = 'L'	AND Tblbpmast.Cbprole = '01' ");
                strSQL.Append("	       AND Nserialno = :Nserialno");
                strSQL.Append(" and Cserialnopfx = :Cserialnopfx ");
                if (user.IsBranchLogin) strSQL.Append(GetBranchQuery("Tbl904offmarket"));

                DbCommand SqlCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
                CurrentDatabase.AddInParameter(SqlCommand, "Nserialno", DbType.AnsiString, vmodClientInstruction.SLIPNO);
                CurrentDatabase.AddInParameter(SqlCommand, "Cserialnopfx", DbType.AnsiStringFixedLength, vCSERIALNOPFX);
                oDs = CurrentDatabase.ExecuteDataSet(SqlCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return oDs.Tables[0];
        }

        /// <summary>
        /// Returns the client's free holdings (holding type 0) for each ISIN, valued at the closing
        /// rate. Only rows dated at the firm's latest date in Tbldates, with a market rate as of
        /// the latest Tblmarket update, are included. Rows are ordered by company name.
        /// </summary>
        public DataTable getHoldingDetail(string boid)
        {
            DataSet oDs = null;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("SELECT Tblboholding.Cisincode as isincode, Tblisin.Ccompanyname as srcipname, Nfreebalance as holding, Nvl(Nclosingrate, 0) as closingrate,");
                // Nvl turns a missing balance or rate into 0 before the multiplication. For
                // example, 100 units at a rate of 25.5 gives a value of 2550, and 100 units with a
                // null rate gives 0 instead of null.
                strSql.Append(" Nvl(Nfreebalance, 0) * Nvl(Nclosingrate, 0) as value ,to_char(Dholdingdate,'dd/MM/yyyy') as Dholdingdate   ");
                strSql.Append(" FROM Tblboholding, Tblisin, Tblmarkethistory	");
                strSql.Append(" WHERE Tblboholding.Cisincode = Tblisin.Cisincode	");
                // The (+) makes Tblmarkethistory the optional side of an Oracle outer join on
                // ISIN.
                strSql.Append(" AND Tblboholding.Cisincode = Tblmarkethistory.Cisincode(+)	");
                strSql.Append(" AND Nfirmnumber = " + user.FirmNumber);
                strSql.Append(" AND Cclientboid = :Cclientboid");
                strSql.Append(" AND Tblboholding.Nholdingtype = 0");
                // The latest date is taken per firm from Tbldates and is compared exactly with
                // Dholdingdate, so holdings stored under any other date are left out.
                strSql.Append(" AND Dholdingdate = (SELECT MAX(Dholdingdate) FROM Tbldates WHERE Nfirmnumber = " + user.FirmNumber + ") ");
                strSql.Append(" AND Dmarketrateason = (SELECT MAX(Dlastupdate) FROM Tblmarket)");
                // The branch filter is appended before ORDER BY because the ORDER BY clause has to
                // stay last in the statement.
                if (user.IsBranchLogin) strSql.Append(GetBranchQuery("Tblboholding"));
                strSql.Append(" ORDER BY Tblisin.Ccompanyname");
                DbCommand SqlCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSql));
                CurrentDatabase.AddInParameter(SqlCommand, "Cclientboid", DbType.AnsiStringFixedLength, boid);
                oDs = CurrentDatabase.ExecuteDataSet(SqlCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return oDs.Tables[0];
        }

        /// <summary>
        /// Returns every row and column of Tblmodeofpayment with no filter or ordering, for use as
        /// a payment mode list.
        /// </summary>
        public DataTable getModeOfPayment()
        {
            DataSet oDs = null;
            try
            {
                string strSql = string.Empty;
                strSql = @" select * from Tblmodeofpayment ";
                DbCommand SqlCommand = CurrentDatabase.GetSqlStringCommand(strSql);
                oDs = CurrentDatabase.ExecuteDataSet(SqlCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return oDs.Tables[0];
        }

        /// <summary>
        /// Returns all market types ordered by Cccid and then market code. finalMarketCode joins
        /// the trimmed description, code and Cccid in the same "desc#code-ccid" layout that
        /// getOnMarket returns in its market column.
        /// </summary>
        public DataTable getMarketType()
        {
            DataSet oDs = null;
            try
            {
                string strSql = string.Empty;
                strSql = @"select  trim(Cmarkettypedesc) || '#' || Cmarketcode || '-' || Cccid as finalMarketCode,
                          Cccid , Cmarketcode  ,Cmarkettypedesc
                        FROM Tblmarkettype 
                        ORDER BY Cccid, Cmarketcode";
                DbCommand SqlCommand = CurrentDatabase.GetSqlStringCommand(strSql);
                oDs = CurrentDatabase.ExecuteDataSet(SqlCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return oDs.Tables[0];
        }

        /// <summary>
        /// Returns settlement numbers for the given market code and Cccid whose pay-in date is on
        /// or after the execution date, earliest pay-in first and then by settlement number, so the
        /// first row is the nearest eligible settlement. vSettlement carries the text "No
        /// settlement found" when no row matches, and an empty string otherwise.
        /// </summary>
        public DataTable getsettlement(string cccid, string MarketCode, DateTime executionDate, out string vSettlement)
        {
            DataSet oDs = null;
            try
            {
                string strSql = string.Empty;
                // The execution date is written into the SQL as dd/MM/yyyy text, and to_date reads
                // it back with the matching 'dd/mm/yyyy' mask. The two formats must stay in step,
                // or day and month would be swapped or rejected.
                strSql = "Select csettlementno From tblsetmast  Where cmarketcode=:Cmarketcode And dpayindate>=to_date('" + executionDate.ToString("dd/MM/yyyy") + "','dd/mm/yyyy') and cccid=:Cccid Order By dpayindate,csettlementno";
                DbCommand SqlCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSql));
                CurrentDatabase.AddInParameter(SqlCommand, "Cmarketcode", DbType.AnsiStringFixedLength, MarketCode);
                CurrentDatabase.AddInParameter(SqlCommand, "Cccid", DbType.AnsiStringFixedLength, cccid);
                oDs = CurrentDatabase.ExecuteDataSet(SqlCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // vSettlement is set only after the query. Callers get both the table and the message
            // and can check either one.
            if (oDs.Tables[0].Rows.Count == 0) vSettlement = "No settlement found"; else vSettlement = string.Empty;
            return oDs.Tables[0];
        }
       
        /// <summary>
        /// Saves the instruction through the stored procedure dpnsdl.Sp_Instclient and returns the
        /// procedure's Oresult text with surrounding whitespace removed. The action, option and
        /// transaction-number fields of the model are passed unchanged, so their meaning is decided
        /// by the procedure.
        /// </summary>
        public string saveClientInstruction(modClientInstruction modClientInstruction)
        {
            string result = string.Empty;
            try
            {
                    DbCommand oCommand = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Instclient");
                    // Oresult is an output parameter sized for up to 5000 characters. It is the
                    // only value read back from the procedure.
                    CurrentDatabase.AddOutParameter(oCommand, "Oresult", DbType.AnsiString, 5000);
                    CurrentDatabase.AddInParameter(oCommand, "Imuact", DbType.AnsiString, modClientInstruction.CACTION);
                    CurrentDatabase.AddInParameter(oCommand, "Infirmnumber", DbType.AnsiString, modClientInstruction.NFIRMNUMBER);
                    CurrentDatabase.AddInParameter(oCommand, "Inserialno", DbType.AnsiString, modClientInstruction.SLIPNO);
                    CurrentDatabase.AddInParameter(oCommand, "Icclientboid", DbType.AnsiString, modClientInstruction.CCLIENTBOID);
                    // Issue and execution dates are sent as dd/MM/yyyy strings rather than date
                    // parameters, so the procedure has to read them with the same day-month-year
                    // order.
                    CurrentDatabase.AddInParameter(oCommand, "Idissuedate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", modClientInstruction.ISSUEDATE));
                    CurrentDatabase.AddInParameter(oCommand, "Idexecutiondate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", modClientInstruction.EXECUTIONDATE));
                    CurrentDatabase.AddInParameter(oCommand, "Icfilename", DbType.AnsiString, modClientInstruction.CFILENAME);
                    // The file directory comes from the logged-in user, not from the instruction
                    // model, while the file name comes from the model.
                    CurrentDatabase.AddInParameter(oCommand, "Icfiledirectory", DbType.AnsiString, user.DBFileDirectory);
                    CurrentDatabase.AddInParameter(oCommand, "Itranno", DbType.AnsiString, modClientInstruction.NTRANCTIONNOEDIT);
                    CurrentDatabase.AddInParameter(oCommand, "Iinstructionmode", DbType.AnsiString, modClientInstruction.INSTRUCTIONMODEID);
                    CurrentDatabase.AddInParameter(oCommand, "Ioption", DbType.AnsiString, modClientInstruction.NOPTION);
                    // The entry method is fixed at 1 for every call made from this class.
                    CurrentDatabase.AddInParameter(oCommand, "Inentrymethod", DbType.Int32, 1);
                    CurrentDatabase.AddInParameter(oCommand, "Icdormant", DbType.AnsiString, modClientInstruction.DORMANT);
                    // The prefix uses the same normalisation as the readers, so a save matches
                    // what getSerialNo and the other lookups search for. For example, a blank
                    // prefix is stored as two spaces.
                    CurrentDatabase.AddInParameter(oCommand, "ICSERIALNOPFX", DbType.AnsiString, string.IsNullOrWhiteSpace(modClientInstruction.CSERIALNOPFX) ? new string(' ',2) : modClientInstruction.CSERIALNOPFX.Trim().PadRight(2));
                    CurrentDatabase.AddInParameter(oCommand, "ITRANSFERREASONCODE", DbType.AnsiString, modClientInstruction.NTRANSFERREASONCODE);
                    CurrentDatabase.AddInParameter(oCommand, "ITRANSFERREASON", DbType.AnsiString, modClientInstruction.CTRANSFERREASON);
                    // The consideration amount is the only parameter sent as a 64-bit integer. All
                    // other model values are bound as ANSI strings.
                    CurrentDatabase.AddInParameter(oCommand, "INCONSIDERATION", DbType.Int64, modClientInstruction.CONSIDARATIONAMOUNT);
                    // Helper.BeginTran receives the database, the command and a callback that
                    // reads Oresult. Whatever BeginTran returns becomes the result, and the
                    // callback also assigns result as it reads the output value.
                    result = Helper.BeginTran(CurrentDatabase, oCommand, () => result = Convert.ToString(CurrentDatabase.GetParameterValue(oCommand, "Oresult")));
                
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // Trim removes padding around the procedure's message before it reaches the caller.
            return result.Trim();
        }
    }
}
