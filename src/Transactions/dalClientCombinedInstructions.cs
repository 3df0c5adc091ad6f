/*
 * Reads and saves the 'LN' slip-book instructions for one slip serial number and prefix, limited
 * to the signed-in user's firm. Each lookup builds an SQL string, runs it through the inherited
 * CurrentDatabase and returns the first table of the resulting DataSet. The lookups check the
 * serial itself (match count, stop ranges, the issuing slip book and its client) and load the
 * on-market, off-market and inter-depository rows stored under it. Queries pass the prefix through
 * getPerfix and sqlPerfix before embedding it, while the save call passes the prefix unchanged as
 * a stored-procedure parameter. Every method catches Exception, hands it to Helper.SendException
 * and does not rethrow.
 */
using System;
using System.Text;
using System.Data.Common;
using Model.User;
using System.Linq;
using System.Data;
using Model.Transactions;


namespace DataAccessLayer.Transactions
{
/// <summary>
/// Data access for combined instructions. The user and CurrentDatabase members used throughout come
/// from DALBase, so every query is scoped by the firm number of the user supplied at construction.
/// </summary>
public sealed class dalClientCombinedInstructions : DALBase
{

   /// <summary>
   /// The user passed here supplies FirmNumber, IsBranchLogin and DBFileDirectory to every later
   /// call, so one instance serves one user.
   /// </summary>
   public dalClientCombinedInstructions(modUsers oUser) : base(oUser) { }
  
   /// <summary>
   /// Normalises a serial-number prefix to the stored width of at least two characters. Null, empty
   /// or whitespace input becomes two spaces. Other input is trimmed and then right-padded to two,
   /// so "A " becomes "A " again and "ABC" stays "ABC" because PadRight never shortens.
   /// </summary>
   public static string getPerfix(string vPerfix)
   {
      string result = string.IsNullOrWhiteSpace(vPerfix) ? "".PadRight(2) : vPerfix.Trim().PadRight(2);
      vPerfix = result;
      return result;
   }

   /// <summary>
   /// Gives the prefix as it is compared inside quoted SQL literals. It is padded first so it
   /// matches the stored two-character value, then each single quote is doubled so that a prefix
   /// such as "O'" becomes "O''" and stays inside the literal.
   /// </summary>
   private static string sqlPerfix(string vPerfix)
   {
      return getPerfix(vPerfix).Replace("'", "''");
   }
    /// <summary>
    /// Counts TBLSERIALNO rows for this firm, slip number, 'LN' tag and padded prefix. The result
    /// is one row with one numeric column, so a count of 0 means the serial and prefix pair is not
    /// on record.
    /// </summary>
    public DataTable getSerialNo(modClientCombinedInstructions vmodClientCombinedInstructions)
    {
        DataSet ds = null;
        string sqlText = string.Empty;
        try
        {
           // The slip number is placed in the text without quotes, so it is compared as a number,
           // while the prefix goes inside quotes after sqlPerfix.
           sqlText = string.Format("SELECT COUNT(*) FROM dpnsdl.TBLSERIALNO WHERE Nfirmnumber = {0} " +
                       " AND Nserialno = {1} AND Cslipbooktag = 'LN' and " +
                       "cserialnopfx='{2}'", user.FirmNumber, vmodClientCombinedInstructions.SLIPNO,sqlPerfix(vmodClientCombinedInstructions.CSERIALNOPFX));

            DbCommand cmd = CurrentDatabase.GetSqlStringCommand(sqlText);
            ds = CurrentDatabase.ExecuteDataSet(cmd);

        }
        catch (Exception serr)
        {
            Helper.SendException(serr);
        }

        return ds.Tables[0];
    }

    //Get The Series is stop or not
    public DataTable getSerialIsStop(modClientCombinedInstructions vmodClientCombinedInstructions)
    {
        DataSet ds = null;
        string sqlText = string.Empty;
        try
        {

            // The slip number is on the left of BETWEEN, so a range with start 100 and end 120
            // matches slips 100 through 120 inclusive. The tag is trimmed before comparison, and
            // this query does not filter on the prefix.
            sqlText = "SELECT Cremarks FROM dpnsdl.TBLCLIENTCHQSTOPDETAILS WHERE Nfirmnumber = "+user.FirmNumber+" AND " + vmodClientCombinedInstructions.SLIPNO + " BETWEEN "
                         + "Nstartchequeno AND Nendchequeno AND TRIM(Cslipbooktag) = 'LN'";
            
            DbCommand cmd = CurrentDatabase.GetSqlStringCommand(sqlText);
            ds = CurrentDatabase.ExecuteDataSet(cmd);
        }
        catch (Exception serr)
        {
            Helper.SendException(serr);
        }

        return ds.Tables[0];
    }

    /// <summary>
    /// Returns the freeze flag and reason and the back-office freeze flag and reason for one client
    /// BOID within the user's firm.
    /// </summary>
    public DataTable getClientStatus(string vClientBOID)
    {
        DataSet ds = null;
        string sqlText = string.Empty;
        try
        {
            // The BOID is bound through the :vClientBOID parameter added below, while the firm
            // number is written into the text.
            sqlText = "Select Cfreezeaccount, Cfreezereason, Cbackofficefreeze, Cbackofficefreezereason From Tblclbackoffdetails "
                    + "Where Nfirmnumber =" + user.FirmNumber + " And Cclientboid = :vClientBOID";
           
            DbCommand cmd = CurrentDatabase.GetSqlStringCommand(sqlText);
            CurrentDatabase.AddInParameter(cmd, "vClientBOID", DbType.AnsiString, vClientBOID);
            ds = CurrentDatabase.ExecuteDataSet(cmd);

        }
        catch (Exception serr)
        {
            Helper.SendException(serr);
        }

        return ds.Tables[0];
    }

    /// <summary>
    /// Finds the slip book that issued this serial and returns one row per matching book, holding
    /// the client, its name and status and several values computed by dpnsdl functions for that
    /// client and serial.
    /// </summary>
    public DataTable getSerialnoDetail( modClientCombinedInstructions vmodClientCombinedInstructions)
    {
        DataSet ds = null;
        StringBuilder sqlText = new StringBuilder();
        try 
        {
            // Each fragment starts and ends with a tab or space because StringBuilder.Append adds
            // no separator, and adjacent fragments would otherwise join into one token.
            sqlText.Append("	SELECT tblclientchq.cclientboid,	");
            sqlText.Append("	       dpnsdl.fnchkvalue('Clmast', nfirmnumber, tblclientchq.cclientboid) AS cclientname,tblclientchq.cstatus,	");
            sqlText.Append("	       dpnsdl.fnchkvalue('StatusCode', nfirmnumber, tblclientchq.cclientboid) AS statuscode,	");
           
            // fn_getinstdet is called three times with mode 1, 2 and 3 to fill noofinst_totqty,
            // dpfinance and issuedate. This first call passes an empty date, and the other two
            // pass today's date as dd/mm/yyyy together with the prefix.
            sqlText.AppendFormat("	       dpnsdl.fn_getinstdet(nfirmnumber, tblclientchq.cclientboid, {0}, 'LN', 1, '','{1}') AS noofinst_totqty,	", vmodClientCombinedInstructions.SLIPNO,sqlPerfix(vmodClientCombinedInstructions.CSERIALNOPFX));
           
            sqlText.Append("	       dpnsdl.fn_getinstdet(nfirmnumber,	");
            sqlText.Append("	                             tblclientchq.cclientboid,	");
            sqlText.Append("	                             " + vmodClientCombinedInstructions.SLIPNO + ",	");
            sqlText.Append("	                             'LN',	");
            sqlText.Append("	                             2,	");
            sqlText.AppendFormat("	                             to_char(SYSDATE, 'dd/mm/yyyy'),'{0}') AS dpfinance,	",sqlPerfix(vmodClientCombinedInstructions.CSERIALNOPFX));
            sqlText.Append("	       dpnsdl.fnchkvalue('Dormant', nfirmnumber, tblclientchq.cclientboid) AS dormant," );
            sqlText.Append("	       dpnsdl.fnchkvalue('ClStatus', nfirmnumber, tblclientchq.cclientboid) AS ClientStatus," );
            sqlText.Append("	      (dpnsdl.fnchkvalue('LastTran', nfirmnumber, tblclientchq.cclientboid)) AS lasttran," );
            sqlText.Append("	       dpnsdl.fnchkvalue('LastBill', nfirmnumber, tblclientchq.cclientboid) AS lastbill," );
            // A linked connection name turns on the fn_getldfinance lookup keyed by the client's
            // 'LD Code'. Without one, the literal 0 keeps an ldbalance column in the result, so
            // the column set is the same either way.
            if (!string.IsNullOrWhiteSpace(vmodClientCombinedInstructions.CLDCONNECTION))
            {
                sqlText.Append("	       dpnsdl.fn_getldfinance(nfirmnumber,	");
                sqlText.Append("	                               dpnsdl.fnchkvalue('LD Code', nfirmnumber, tblclientchq.cclientboid),	");
                sqlText.Append("	                               to_char(SYSDATE, 'dd/mm/yyyy'),	");
                sqlText.Append("	                               1) AS ldbalance,	");
            }
            else
                sqlText.Append("0 AS ldbalance,	");
            sqlText.Append("	       dpnsdl.fn_getinstdet(nfirmnumber,	");
            sqlText.Append("	                             tblclientchq.cclientboid,	");
            sqlText.Append("	                             " + vmodClientCombinedInstructions.SLIPNO + " ,	");
            sqlText.Append("	                             'LN',	");
            sqlText.Append("	                             3,	");
            sqlText.AppendFormat("	                             to_char(SYSDATE, 'dd/mm/yyyy'),'{0}') AS issuedate	",sqlPerfix(vmodClientCombinedInstructions.CSERIALNOPFX));
            sqlText.Append("	  FROM tblclientchq	");
            sqlText.AppendFormat("	WHERE tblclientchq.nfirmnumber = {0}",user.FirmNumber);
            // These two bounds place the slip inside the book's range. A book starting at 101 with
            // 50 slips covers 101 to 101 + 50 - 1 = 150, so slip 150 matches and slip 151 does
            // not.
            sqlText.Append("	       AND nstartchequeno <= " + vmodClientCombinedInstructions.SLIPNO);
            sqlText.Append("	       AND nstartchequeno + ntotalcheques - 1 >= " + vmodClientCombinedInstructions.SLIPNO);
            sqlText.AppendFormat("	       AND tblclientchq.cslipbooktag = 'LN'	and CSERIALNOPFX = '{0}'", sqlPerfix(vmodClientCombinedInstructions.CSERIALNOPFX));
            // Only books whose cgiventopoa is 'N' are returned.
            sqlText.Append("	       And tblclientchq.cgiventopoa ='N'	");
            DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlText));
            ds = CurrentDatabase.ExecuteDataSet(cmd);
        }
        catch (Exception serr)
        {
            Helper.SendException(serr);
        }

        return ds.Tables[0];
    }

    /// <summary>
    /// Loads the active ('A') 'LN' rows in Tbl904offmarket for this serial and prefix whose market
    /// code is anything but '00', joined to ISIN, market type and business-partner tables.
    /// </summary>
    public DataTable getOnMarket(modClientCombinedInstructions vmodClientCombinedInstructions)
    {
        DataSet ds = null;
        StringBuilder sqlText = new StringBuilder();
        try
        {
            sqlText.Append("	SELECT Nserialno, Cclientboid, Tbl904offmarket.Cmarketcode,Tbl904offmarket.NINSTRUCTIONMODE, Ntransferreasoncode ,Ctransferreason,	");
            // Rpad pads the market type description to 35 characters with spaces, giving a fixed
            // width.
            sqlText.Append("	       Rpad(Tblmarkettype.Cmarkettypedesc, 35, ' ') AS Cmarkettypedesc, Csettlementno, Ddateofissue,To_Char(Dinstdatetime, 'dd/mm/yyyy hh24:mi:ss') as EntryDate,	");
            sqlText.Append("	       Dexecutiondate, Tbl904offmarket.Cisincode, Ccompanyname, Nquantity, Ntransaction, Cotherdpid,	");
            sqlText.Append("	       Cbpname, Tbl904offmarket.Cccid,");
            // market is built as trimmed description, '#', market code, '-' and CC id, the same
            // layout that getMarketType(true) produces as finalMarketCode, so the two values can
            // be compared as strings.
            sqlText.Append(@"   trim(Cmarkettypedesc) || '#' || Tbl904offmarket.Cmarketcode || '-' ||  Tbl904offmarket.Cccid  as market,tbl904offmarket.nconsideration, ");
            sqlText.Append(@"	       tbl904offmarket.nmodeofpayment, ");
            sqlText.Append(@"	       tbl904offmarket.dpaymentinstrumentdate, ");
            sqlText.Append(@"	       tbl904offmarket.cbuyersnames, ");
            sqlText.Append(@"	       tbl904offmarket.cbuyersbankaccountnumber, ");
            sqlText.Append(@"	       tbl904offmarket.cbuyersbankname, ");
            sqlText.Append(@"	       tbl904offmarket.cpaymenttransactionrefno ");
            // These are comma-separated inner joins. A row missing from Tblisin, Tblmarkettype or
            // Tblbpmast, or whose partner role is not '03', drops out.
            sqlText.Append("	  FROM Tbl904offmarket, Tblisin, Tblmarkettype, Tblbpmast	");
            sqlText.Append("	  WHERE Tbl904offmarket.Nfirmnumber = "+user.FirmNumber+"	");
            sqlText.Append(@"    AND Tbl904offmarket.Cisincode = Tblisin.Cisincode AND
                                   Tbl904offmarket.Cmarketcode = Tblmarkettype.Cmarketcode AND  Tbl904offmarket.Cccid = Tblmarkettype.Cccid and
                                   Tbl904offmarket.Cotherdpid = Tblbpmast.Cbpid AND Tbl904offmarket.Cstatusflag = 'A' AND
                                   Tblbpmast.Cbprole = '03' AND Cslipbooktag = 'LN' AND Tbl904offmarket.Cmarketcode != '00' AND
                                   Nserialno = " + vmodClientCombinedInstructions.SLIPNO+"");
            sqlText.AppendFormat(" and Cserialnopfx = '{0}'", sqlPerfix(vmodClientCombinedInstructions.CSERIALNOPFX));
            // For a branch login, the fragment returned by GetBranchQuery for this table is
            // appended to the WHERE clause.
            if (user.IsBranchLogin) sqlText.Append(GetBranchQuery("Tbl904offmarket"));
            DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlText));
            ds = CurrentDatabase.ExecuteDataSet(cmd);
        }
        catch (Exception serr)
        {
            Helper.SendException(serr);
        }

        return ds.Tables[0];
    }
    /// <summary>
    /// The off-market counterpart of getOnMarket. It reads the same table but requires market code
    /// '00', drops the market-type join and adds the counterparty BOID Cotherclientboid.
    /// </summary>
    public DataTable getOffMarket(modClientCombinedInstructions vmodClientCombinedInstructions)
    {
        DataSet ds = null;
        StringBuilder sqlText = new StringBuilder();
        try
        {
            sqlText.Append("	SELECT Nserialno,Ntransferreasoncode ,Ctransferreason, Cclientboid, Ddateofissue,Tbl904offmarket.NINSTRUCTIONMODE,Dexecutiondate, Tbl904offmarket.Cisincode, Ccompanyname,	");
            sqlText.Append("	       Nquantity, Ntransaction, Cotherdpid, Cbpname, Cotherclientboid,To_Char(Dinstdatetime, 'dd/mm/yyyy hh24:mi:ss') as EntryDate,tbl904offmarket.nconsideration,	");
            sqlText.Append(@"	       tbl904offmarket.nmodeofpayment, ");
            sqlText.Append(@"	       tbl904offmarket.dpaymentinstrumentdate, ");
            sqlText.Append(@"	       tbl904offmarket.cbuyersnames, ");
            sqlText.Append(@"	       tbl904offmarket.cbuyersbankaccountnumber, ");
            sqlText.Append(@"	       tbl904offmarket.cbuyersbankname, ");
            sqlText.Append(@"	       tbl904offmarket.cpaymenttransactionrefno ");
            sqlText.Append("	  FROM Tbl904offmarket, Tblisin, Tblbpmast	");
            sqlText.Append("	WHERE Tbl904offmarket.Nfirmnumber =" + user.FirmNumber);
            sqlText.Append("	       AND Tbl904offmarket.Cisincode = Tblisin.Cisincode ");
            sqlText.Append("	       AND Tbl904offmarket.Cotherdpid = Tblbpmast.Cbpid	");
            sqlText.Append("	       AND Tbl904offmarket.Cstatusflag = 'A'	");
            // The '00' market code is what divides the rows returned here from those returned by
            // getOnMarket.
            sqlText.Append("	       AND Cslipbooktag = 'LN'	AND Tbl904offmarket.Cmarketcode = '00' ");
            sqlText.Append("	       AND Nserialno =" + vmodClientCombinedInstructions.SLIPNO +"");
            sqlText.AppendFormat(" and Cserialnopfx = '{0}' ", sqlPerfix(vmodClientCombinedInstructions.CSERIALNOPFX));
            if (user.IsBranchLogin) sqlText.Append(GetBranchQuery("Tbl904offmarket"));
            DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlText));
            ds = CurrentDatabase.ExecuteDataSet(cmd);
        }
        catch (Exception serr)
        {
            Helper.SendException(serr);
        }
        return ds.Tables[0];
    }

    /// <summary>
    /// Lists every market type ordered by CC id and then market code. Only the layout of
    /// finalMarketCode depends on the flag.
    /// </summary>
    public DataTable getMarketType(bool vinterdepository)
    {
        DataSet ds = null;
        string sqlText = string.Empty;
        try
        {
            if (!vinterdepository)
            {
                // With CC id X, code 01 and description NORMAL, this gives "X#01-NORMAL".
                sqlText = @"select  Cccid || '#' || Cmarketcode || '-' || Cmarkettypedesc as finalMarketCode,Cccid, Cmarketcode ,Cmarkettypedesc 
                                                    FROM Tblmarkettype  
                                                    ORDER BY Cccid, Cmarketcode";
            }
            else
            {
                // The same row gives "NORMAL#01-X" here, with the description trimmed, matching
                // the market column built in getOnMarket and getInterDepository.
                sqlText = @"select trim(Cmarkettypedesc) || '#' || Cmarketcode || '-' || Cccid as finalMarketCode,
                              Cccid , Cmarketcode  , Cmarkettypedesc                          
                        FROM Tblmarkettype 
                        ORDER BY Cccid, Cmarketcode";
            }

            DbCommand cmd = CurrentDatabase.GetSqlStringCommand(sqlText);
            ds = CurrentDatabase.ExecuteDataSet(cmd);

        }
        catch (Exception serr)
        {
            Helper.SendException(serr);
        }

        return ds.Tables[0];
    }

    /// <summary>
    /// Lists the settlement numbers for one market code and CC id whose pay-in date falls on or
    /// after the execution date. The order is pay-in date and then settlement number, so the first
    /// row is the earliest eligible settlement.
    /// </summary>
    public DataTable getsettlement(string MarketCode,string cccid, DateTime executionDate)
    {
        DataSet ds = null;
        try
        {
            string sqlText = string.Empty;
            // The date is written as text with the .NET pattern dd/MM/yyyy, where MM is the month,
            // and Oracle's to_date reads it back with dd/mm/yyyy, where mm is also the month and
            // letter case does not matter. The time of day is dropped.
            sqlText = "Select csettlementno From dpnsdl.TBLSETTLEMENTMASTER  Where cmarketcode = :MarketCode And dpayindate>=to_date('" + executionDate.ToString("dd/MM/yyyy") + "','dd/mm/yyyy') and cccid = :cccid Order By dpayindate,csettlementno";
            
            DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlText));
            CurrentDatabase.AddInParameter(cmd, "MarketCode", DbType.AnsiString, MarketCode);
            CurrentDatabase.AddInParameter(cmd, "cccid", DbType.AnsiString, cccid);
            ds = CurrentDatabase.ExecuteDataSet(cmd);
        }
        catch (Exception serr)
        {
            Helper.SendException(serr);
        }
        return ds.Tables[0];
    }
    /// <summary>
    /// Loads the active 'LN' inter-depository rows for this serial and prefix, joined to ISIN,
    /// market type (aliased a) and instruction mode so that each row carries its mode description.
    /// </summary>
    public DataTable getInterDepository(modClientCombinedInstructions vmodClientCombinedInstructions)
    {
        DataSet ds = null;
        try
        {
            StringBuilder sqlText = new StringBuilder();
            sqlText.Append("	SELECT Nserialno, Cclientboid, Tbl925interdepository.Cmarketcode, Csettlementno, Ddateofissue, Ntransferreasoncode ,Ctransferreason,	");
            sqlText.Append("	       Dexecutiondate, Tbl925interdepository.Cisincode, Ccompanyname, Nquantity,	");
            // Nvl puts a single space in place of a missing reference number or description. The
            // padded description has no alias, and a.cmarkettypedesc is also selected unpadded
            // further down.
            sqlText.Append("	       Nvl(Cinstructionreferenceno, ' ') as Cinstructionreferenceno, Rpad(Nvl(a.Cmarkettypedesc, ' '), 35, ' '), Ntransaction,	");
            sqlText.Append("	       Ctargetclientid, Tbl925interdepository.Ninstructionmode,	");
            sqlText.Append("	       Tblinstructionmode.Cinstmodedescription, Cstatusflag,	");
            sqlText.Append("	       To_Char(Dinstdatetime, 'dd/mm/yyyy hh24:mi:ss') as EntryDate , Cothersettlement,	");
            sqlText.Append("	       Tbl925interdepository.Cccid,a.cmarkettypedesc, ");

            sqlText.Append(@"	     trim(a.cmarkettypedesc)  || '#' || tbl925interdepository.cmarketcode || '-' || tbl925interdepository.cccid as market,tbl925interdepository.nconsideration,	");
            sqlText.Append(@"	     Tbl925interdepository.nmodeofpayment,	");
            sqlText.Append(@"	     Tbl925interdepository.dpaymentinstrumentdate,	");
            sqlText.Append(@"	     Tbl925interdepository.cbuyersnames,	");
            sqlText.Append(@"	     Tbl925interdepository.cbuyersbankaccountnumber,	");
            sqlText.Append(@"	     Tbl925interdepository.cbuyersbankname,	");
            sqlText.Append(@"	     Tbl925interdepository.cpaymenttransactionrefno	");

            sqlText.Append("	  FROM Tbl925interdepository, Tblisin, Tblmarkettype a, Tblinstructionmode	");
            sqlText.Append("	 WHERE Tbl925interdepository.Nfirmnumber = " + user.FirmNumber + "	");
            sqlText.Append("	       AND Tbl925interdepository.Cisincode = Tblisin.Cisincode AND	 Tbl925interdepository.Cccid = a.Cccid and ");
            sqlText.Append("	       Tbl925interdepository.Cmarketcode = a.Cmarketcode  AND Tbl925interdepository.Cstatusflag = 'A' ");
            // The instruction-mode join is an inner join, so a row whose mode has no
            // Tblinstructionmode entry is not returned.
            sqlText.Append("	       AND  Nserialno = " + vmodClientCombinedInstructions.SLIPNO +" and Cslipbooktag = 'LN' AND Tbl925interdepository.Ninstructionmode = Tblinstructionmode.Ninstructionmode ");
            sqlText.AppendFormat(" and Cserialnopfx = '{0}'", sqlPerfix(vmodClientCombinedInstructions.CSERIALNOPFX));
            if (user.IsBranchLogin) sqlText.Append(GetBranchQuery("Tbl925interdepository"));
        
            DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlText));
            ds = CurrentDatabase.ExecuteDataSet(cmd);
        }
        catch (Exception serr)
        {
            Helper.SendException(serr);
        }
        return ds.Tables[0];
    }


    /// <summary>
    /// Saves one combined instruction through the stored procedure dpnsdl.SP_INSTCLIENTLN and
    /// returns its Oresult text trimmed. CACTION is passed as Imuact, and the on-market, off-market
    /// and inter-depository reason codes, reasons and consideration amounts go in as separate
    /// parameters.
    /// </summary>
    public string saveClientCombinedInstruction(modClientCombinedInstructions vmodClientCombinedInstructions)
    {
        string result = string.Empty;
        try
        {
            result = string.Empty;
            DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_INSTCLIENTLN");
                // Oresult is an output string of up to 5000 characters, and it is read back once
                // the command has run.
                CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "Imuact", DbType.AnsiString, vmodClientCombinedInstructions.CACTION);
                // The firm number here comes from the model, not from user.FirmNumber as in the
                // lookup queries.
                CurrentDatabase.AddInParameter(cmd, "Infirmnumber", DbType.Int32, vmodClientCombinedInstructions.NFIRMNUMBER);
                CurrentDatabase.AddInParameter(cmd, "Inserialno", DbType.Int32, vmodClientCombinedInstructions.SLIPNO);
                CurrentDatabase.AddInParameter(cmd, "Icclientboid", DbType.AnsiString, vmodClientCombinedInstructions.CCLIENTBOID);
                // Both dates are sent as dd/MM/yyyy text, not as date parameters.
                CurrentDatabase.AddInParameter(cmd, "Idissuedate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodClientCombinedInstructions.ISSUEDATE));
                CurrentDatabase.AddInParameter(cmd, "Idexecutiondate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodClientCombinedInstructions.EXECUTIONDATE));
                CurrentDatabase.AddInParameter(cmd, "Iconfilename", DbType.AnsiString, vmodClientCombinedInstructions.CONMARKETFILENAME);
                // The file directory comes from the signed-in user, and the three file names come
                // from the model.
                CurrentDatabase.AddInParameter(cmd, "Icfiledirectory", DbType.AnsiString, user.DBFileDirectory);
                CurrentDatabase.AddInParameter(cmd, "Itranno", DbType.Int32, vmodClientCombinedInstructions.NTRANCTIONNOEDIT);
                CurrentDatabase.AddInParameter(cmd, "Iinstructionmode", DbType.AnsiString, vmodClientCombinedInstructions.INSTRUCTIONMODEID);
                CurrentDatabase.AddInParameter(cmd, "Icofffilename", DbType.AnsiString, vmodClientCombinedInstructions.COFFMARKETFILENAME);
                CurrentDatabase.AddInParameter(cmd, "Icidfilename", DbType.AnsiString, vmodClientCombinedInstructions.CINTERDEPOSITORYFILENAME);
                // The entry method is always sent as 1 from this path.
                CurrentDatabase.AddInParameter(cmd, "Inentrymethod", DbType.Int32, 1);
                CurrentDatabase.AddInParameter(cmd, "Icdormant", DbType.AnsiString, vmodClientCombinedInstructions.DORMANT);

                // The prefix is passed as given, without the trimming and padding that getPerfix
                // applies in the queries.
                CurrentDatabase.AddInParameter(cmd, "ICSERIALNOPFX", DbType.AnsiString, vmodClientCombinedInstructions.CSERIALNOPFX);
             //ON MARKET
                CurrentDatabase.AddInParameter(cmd, "IONTRANSFERREASONCODE", DbType.Int32, vmodClientCombinedInstructions.NONTRANSFERREASONCODE);
                CurrentDatabase.AddInParameter(cmd, "IONTRANSFERREASON", DbType.AnsiString, vmodClientCombinedInstructions.CONTRANSFERREASON);
             //OFF MARKET 
                CurrentDatabase.AddInParameter(cmd, "IOFFTRANSFERREASONCODE", DbType.Int32, vmodClientCombinedInstructions.NOFFTRANSFERREASONCODE);
                CurrentDatabase.AddInParameter(cmd, "IOFFTRANSFERREASON", DbType.AnsiString, vmodClientCombinedInstructions.COFFTRANSFERREASON);
             //INTER DEPOSITORY    
                CurrentDatabase.AddInParameter(cmd, "IIDTRANSFERREASONCODE", DbType.Int32, vmodClientCombinedInstructions.NIDTRANSFERREASONCODE);
                CurrentDatabase.AddInParameter(cmd, "IIDTRANSFERREASON", DbType.AnsiString, vmodClientCombinedInstructions.CIDTRANSFERREASON);

                // The three consideration amounts are sent as 64-bit integers.
                CurrentDatabase.AddInParameter(cmd, "INONCONSIDERATION", DbType.Int64, vmodClientCombinedInstructions.ONCONSIDARATIONAMOUNT);
                CurrentDatabase.AddInParameter(cmd, "INOFFCONSIDERATION", DbType.Int64, vmodClientCombinedInstructions.OFFCONSIDARATIONAMOUNT);
                CurrentDatabase.AddInParameter(cmd, "INIDCONSIDERATION", DbType.Int64, vmodClientCombinedInstructions.IDCONSIDARATIONAMOUNT);

                // The delegate reads Oresult from the command, and the string that
                // Helper.BeginTran returns becomes result.
                result = Helper.BeginTran(CurrentDatabase, cmd, delegate()
                {
                    result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                    return result;
                });
            

        }
        catch (Exception serr)
        {
            Helper.SendException(serr);
        }
        // Trimming removes leading and trailing whitespace from the procedure's message before it
        // is returned.
        return result.Trim();
    }

}
}
