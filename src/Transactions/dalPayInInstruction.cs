/*
 * Reads and saves instruction-slip data for the current user's firm through the Enterprise Library
 * Database that DALBase exposes as CurrentDatabase. Lookup methods build SQL text by
 * concatenation, quote string values through EscapeSql and normalize the serial-number prefix to
 * two characters, either with getPerfix or the same inline expression. They return a DataTable or
 * a string covering serial counts, stop remarks, the slip book range holding a slip, CC id
 * lookups, and stored slips in Tbl906onmarket, Tbl904offmarket and Tbl907intersettle. The three
 * Save methods call dpnsdl stored procedures with typed parameters and return the trimmed Oresult
 * text obtained through Helper.BeginTran. InsertUpdateScannedImage writes a slip image to
 * Tblinstform with bound parameters, and each method passes exceptions to Helper.SendException
 * without rethrowing them.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.Transactions;
using Model.Settings;

namespace DataAccessLayer.Transactions
{
    /// <summary>
    /// Most queries here filter on the firm number of the user given to the constructor. Because
    /// exceptions are only reported and not rethrown, the string-returning methods give back an
    /// empty string on failure.
    /// </summary>
    public class dalPayInInstruction:DALBase
    {
        /// <summary>
        /// Hands the user to DALBase; the methods below read FirmNumber, LoginName, DBFileDirectory
        /// and IsBranchLogin from the inherited user member.
        /// </summary>
        public dalPayInInstruction(Model.User.modUsers oUser) : base(oUser)
        { }
        /// <summary>
        /// To Get count of Serial No in Tblserial
        /// </summary>
        /// <param name="SLIPNO"></param>
        /// <param name="SlipbookTag"></param>
        /// <returns></returns>
        public DataTable getSerialNoList(Nullable<Int64> SLIPNO, String SlipbookTag, string vPerfix)
        {
            DataSet ds = null;
            try
            {
                // Yields a one-row table whose single column is the number of Tblserial rows
                // matching firm, slip number, slip book tag and normalized prefix, so zero means
                // no match. The tag and prefix sit inside quoted literals, so EscapeSql doubles
                // their apostrophes, while the numeric values are written unquoted.
                string strQry = "SELECT COUNT(*) FROM Tblserial WHERE Nfirmnumber = " + user.FirmNumber + "  AND Nserialno = " + SLIPNO + " AND Cslipbooktag = '" + EscapeSql(SlipbookTag) + "' and cserialnopfx='" + EscapeSql(getPerfix(vPerfix)) + "'";
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(strQry);
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                // The failure is reported through Helper.SendException and execution continues to
                // the return below.
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// Check any cheque  STOP Details
        /// </summary>
        /// <param name="SLIPNO"></param>
        /// <param name="SlipbookTag"></param>
        /// <returns></returns>
        public String getSerialIsStop(Nullable<Int64> SLIPNO, String SlipbookTag,string vPerfix)
        {
            DataSet ds = null;
            string retVal=string.Empty;
            try
            {
                string  strQry =string.Empty;
                // Using SLIPNO as both BETWEEN bounds matches only rows whose Nstartchequeno
                // equals the slip number. The prefix is normalized in SQL: trimmed, a blank one
                // replaced by a space, then padded with RPAD to two characters, so 'A' compares as
                // 'A ', the same form getPerfix gives. The stored tag is trimmed before the
                // comparison.
                strQry = string.Format("SELECT Cremarks FROM Tblclientchqstop WHERE Nfirmnumber = {0} AND Nstartchequeno BETWEEN {1} AND {1} AND TRIM(Cslipbooktag) = '{2}' and Cserialnopfx = Rpad(Nvl(trim('{3}'), ' '), 2, ' ') ", user.FirmNumber,SLIPNO,EscapeSql(SlipbookTag),EscapeSql(vPerfix));
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(strQry);
                ds = CurrentDatabase.ExecuteDataSet(cmd);
                if (ds.Tables[0]!=null)
                {
                    if (ds.Tables[0].Rows.Count>0)
                    {
                        // Only the first row's Cremarks is used. No row and a null remark both
                        // leave the empty-string result, so a non-empty return means a matching
                        // stop row with a remark was found.
                        retVal= (ds.Tables[0].Rows[0][0]==DBNull.Value) ? string.Empty : Convert.ToString(ds.Tables[0].Rows[0][0]);
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return retVal;
        }

        /// <summary>
        /// Maps a client BO id to an associated CC id. It returns an empty string when the BP id
        /// found is blank, when the second query gives no table, or when a failure is reported.
        /// </summary>
        public String getCorrespondanceBpID(String vClientBoid,String SlipbookTag)
        {
            DataSet ds = null;
            string retVal = string.Empty;
            try
            {
                string strQry = string.Empty;
                // This is the first of two lookups: the client's corresponding BP id from
                // Tblcldetails for the user's firm. The second lookup maps that BP id to
                // cassociatedccid in tblbpdetail, which is not filtered by firm.
                strQry = string.Format("Select Ccorrespondingbpid from Tblcldetails Where nfirmnumber = {0} and cclientboid = '{1}'",user.FirmNumber, EscapeSql(vClientBoid));
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(strQry);
                ds = CurrentDatabase.ExecuteDataSet(cmd);
                if (ds != null && ds.Tables.Count>0)
                {
                    // Convert.ToString turns a DBNull BP id into an empty string, which the
                    // whitespace test below treats as no BP id, so the second query is skipped.
                    String cBpID=Convert.ToString(ds.Tables[0].Rows[0][0]);
                    if (!string.IsNullOrWhiteSpace(cBpID))
                    {
                        strQry = string.Empty;
                        // Unlike GetCCID, this lookup does not filter on cbprole, so it takes the
                        // first matching tblbpdetail row the database returns.
                        strQry = string.Format("Select cassociatedccid from tblbpdetail Where cbpid = '{0}'",EscapeSql(cBpID));
                        cmd = CurrentDatabase.GetSqlStringCommand(strQry);
                        ds = CurrentDatabase.ExecuteDataSet(cmd);
                        if (ds != null && ds.Tables.Count > 0)
                        {
                            retVal = Convert.ToString(ds.Tables[0].Rows[0][0]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return retVal;
        }
        /// <summary>
        /// Normalizes a serial-number prefix to the two-character form compared against
        /// Cserialnopfx. Null or whitespace becomes two spaces, 'A' or ' A ' becomes 'A ', and 'AB'
        /// stays 'AB'. PadRight never shortens, so 'ABC' comes back as 'ABC'. Applying it twice
        /// gives the same value as applying it once.
        /// </summary>
        public static string getPerfix(string vPerfix)
        {

            string cPerfix = string.IsNullOrWhiteSpace(vPerfix) ? "".PadRight(2) : vPerfix.Trim().PadRight(2);
            vPerfix = cPerfix;
            return vPerfix;
        }

        /// <summary>
        /// Doubles each apostrophe so a value placed between single quotes in the built SQL stays a
        /// single literal; for example it's becomes it''s. A null value is returned as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// To Get Serial No Details of client slip book [ table Tblclientchq]
        /// </summary>
        /// <param name="SLIPNO"></param>
        /// <param name="SlipbookTag"></param>
        /// <returns></returns>
        public DataTable getSerialDetail(Nullable<Int64> SLIPNO, String SlipbookTag,string CLDCONNECTION, string vPerfix)
        {
            DataSet ds = null;
            // This is the same normalization getPerfix performs, done once here so each prefix
            // literal in the query below uses the two-character form.
            vPerfix = string.IsNullOrWhiteSpace(vPerfix) ? "".PadRight(2) : vPerfix.Trim().PadRight(2);
        try 
	    {
	        StringBuilder sbQry = new StringBuilder();
	         // Builds one SELECT over Tblclientchq in which most columns come from Dpnsdl package
	         // functions evaluated for each matching slip book row. Fnchkvalue is called with
	         // different first arguments ('Clmast', 'StatusCode', 'Dormant' and so on), and each
	         // call fills the column named by its alias.
	         sbQry.Append("	SELECT Tblclientchq.Cclientboid,	");
	         sbQry.Append("	 Dpnsdl.Fnchkvalue('Clmast', Tblclientchq.Nfirmnumber, Tblclientchq.Cclientboid) AS Cclientname,Tblclientchq.cstatus,	");
	         sbQry.Append("	 Dpnsdl.Fnchkvalue('StatusCode', Tblclientchq.Nfirmnumber, Tblclientchq.Cclientboid) as CSTATUSCODE ,	");
             // Fn_Getinstdet is called with selectors 1, 2 and 3 plus the slip number, tag and
             // prefix. Selector 1 passes an empty date argument, while 2 and 3 pass today's
             // SYSDATE as dd/mm/yyyy text.
             sbQry.AppendFormat(" Dpnsdl.Fn_Getinstdet(Tblclientchq.Nfirmnumber, Tblclientchq.Cclientboid, {0}, '{1}', 1, '','{2}') as CNOOFINST_TOTQTY,	",SLIPNO,EscapeSql(SlipbookTag),EscapeSql(vPerfix));
             sbQry.AppendFormat(" Dpnsdl.Fn_Getinstdet(Tblclientchq.Nfirmnumber, Tblclientchq.Cclientboid, {0}, '{1}', 2, To_Char(SYSDATE, 'dd/mm/yyyy'),'{2}') as dpfinance,	", SLIPNO,EscapeSql(SlipbookTag),EscapeSql(vPerfix));
             sbQry.AppendFormat(" Dpnsdl.Fn_Getinstdet(Tblclientchq.Nfirmnumber, Tblclientchq.Cclientboid, {0}, '{1}', 3, To_Char(SYSDATE, 'dd/mm/yyyy'),'{2}') as DISSUEDATE,	",SLIPNO,EscapeSql(SlipbookTag),EscapeSql(vPerfix));
	         sbQry.Append(" Dpnsdl.Fnchkvalue('Dormant', Nfirmnumber, Tblclientchq.Cclientboid) AS Dormant,	");
	         sbQry.Append(" Dpnsdl.Fnchkvalue('ClStatus', Nfirmnumber, Tblclientchq.Cclientboid) AS ClientStatus,	");
	         sbQry.Append(" Dpnsdl.Fnchkvalue('LastTran', Nfirmnumber, Tblclientchq.Cclientboid) AS Lasttran,	");
	         sbQry.Append(" Dpnsdl.Fnchkvalue('LastBill', Nfirmnumber, Tblclientchq.Cclientboid) AS Lastbill,	");
	         // With a non-blank CLDCONNECTION, Ldbalance is computed by Fn_Getldfinance from the
	         // client's 'LD Code' value and today's date. Otherwise a constant 0 is selected, so
	         // the result always has an Ldbalance column for callers to read.
	         if (!string.IsNullOrWhiteSpace(CLDCONNECTION))
	         {
                 sbQry.Append("       Dpnsdl.Fn_Getldfinance(Nfirmnumber,	");
	             sbQry.Append("	     Dpnsdl.Fnchkvalue('LD Code', Nfirmnumber, Tblclientchq.Cclientboid),	");
	             sbQry.Append("	     To_Char(SYSDATE, 'dd/mm/yyyy'),	");
	             sbQry.Append("	     1) AS Ldbalance	");

	         }
	         else sbQry.Append(" 0 as Ldbalance");

	         sbQry.Append(" FROM Tblclientchq	");
             // Selects the slip book whose range contains the slip. A book starting at 1001 with
             // 25 slips covers 1001 through 1025 (1001 + 25 - 1), so slip 1010 matches and slip
             // 1026 does not.
             sbQry.AppendFormat(" WHERE Tblclientchq.Nfirmnumber = {0} AND Nstartchequeno <= {1} AND	", user.FirmNumber, SLIPNO);
             sbQry.AppendFormat("Nstartchequeno + Ntotalcheques - 1 >= {0} AND TRIM(Tblclientchq.Cslipbooktag) = '{1}'", SLIPNO, EscapeSql(SlipbookTag));
             // The prefix was already normalized above, so it is compared directly without another
             // getPerfix call.
             sbQry.AppendFormat(" And tblclientchq.cserialnopfx='{0}'", EscapeSql(vPerfix));

             DbCommand cmd = CurrentDatabase.GetSqlStringCommand(sbQry.ToString());
             ds = CurrentDatabase.ExecuteDataSet(cmd);
                    
	    }
	     catch (Exception ex)
	     {
	         Helper.SendException(ex);
	     }
	        return ds.Tables[0];
        }

        /// <summary>
        /// Maps a client BO id to a CC id in two queries: first the corresponding BP id from
        /// tblcldetails for the user's firm, then cassociatedccid from tblbpdetail limited to
        /// cbprole '03'. It returns an empty string when either query finds no row or a failure is
        /// reported.
        /// </summary>
        public string GetCCID(string vBOID)
        {
            string _retVal =  string.Empty;
            StringBuilder strQuery = new StringBuilder ();
            try
            {
                strQuery.AppendFormat ("select t.ccorrespondingbpid from tblcldetails t where t.cclientboid='{0}' and t.nfirmnumber={1} ",EscapeSql(vBOID), user.FirmNumber);
                DbCommand cmd =CurrentDatabase.GetSqlStringCommand (Convert.ToString (strQuery));
                DataSet ds = CurrentDatabase.ExecuteDataSet(cmd);
                // The DataSet, the table and the row count are all checked before reading, so an
                // unknown client gives an empty result rather than an exception.
                if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
                {
                    String cBpID = Convert.ToString(ds.Tables[0].Rows[0][0]);
                    strQuery = new StringBuilder();
                    strQuery.AppendFormat("select cassociatedccid from tblbpdetail where cbpid='{0}' and cbprole='03'", EscapeSql(cBpID));
                    cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQuery));

                    ds = new DataSet();
                    ds = CurrentDatabase.ExecuteDataSet(cmd);
                    {
                        // The same guard is applied to the second lookup, and only its first row's
                        // value is returned.
                        if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
                        {
                            _retVal = Convert.ToString(ds.Tables[0].Rows[0][0]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return _retVal;
        }
        /// <summary>
        /// To get Instruction details on instruction form[ table Tbl906onmarket]
        /// </summary>
        /// <param name="SLIPNO"></param>
        /// <returns></returns>
        public DataTable getInstructionDetail(Nullable<Int64> SLIPNO, string vPerfix)
        {
            // The prefix is normalized here and again by getPerfix below. Because getPerfix
            // returns an already normalized value unchanged ('A ' trims to 'A' and pads back to 'A
            // '), the double call does not alter the comparison.
            vPerfix = string.IsNullOrWhiteSpace(vPerfix) ? "".PadRight(2) : vPerfix.Trim().PadRight(2);
            DataSet ds = null;
            try
            {
                StringBuilder strQry = new StringBuilder();
                // Inner-joins Tbl906onmarket to Tblisin, to Tblmarkettype on both market code and
                // CC id, and to Tblinstructionmode, so a slip row with no match in any of these is
                // left out. The market type description is padded to 35 characters, and
                // Dinstdatetime is returned as dd/mm/yyyy hh24:mi:ss text.
                strQry.Append("	SELECT Nserialno, Tbl906onmarket.Cmarketcode, Rpad(Tblmarkettype.Cmarkettypedesc, 35, ' ') as Cmarkettypedesc	,");
                strQry.Append("	       Csettlementno, Ddateofissue, Dexecutiondate, Tbl906onmarket.Cisincode, Ccompanyname,	");
                strQry.Append("	       Nquantity, Cinstructionreferenceno, Ntransaction, Tbl906onmarket.Ninstructionmode,	");
                strQry.Append("	       Tblinstructionmode.Cinstmodedescription, Nfiletype, Cstatusflag, Cmaker,	");
                strQry.Append("	       To_Char(Dinstdatetime, 'dd/mm/yyyy hh24:mi:ss') as Dinstdatetime, Tbl906onmarket.Cccid	");
                strQry.Append("	  FROM Tbl906onmarket, Tblisin, Tblmarkettype, Tblinstructionmode	");
                strQry.AppendFormat("	 WHERE Tbl906onmarket.Nfirmnumber = {0} AND Tbl906onmarket.Cisincode = Tblisin.Cisincode AND	", user.FirmNumber);
                strQry.Append("	       Tblmarkettype.Cmarketcode = Tbl906onmarket.Cmarketcode AND	");
                strQry.Append("	       Tblmarkettype.Cccid = Tbl906onmarket.Cccid AND	");
                strQry.Append("	       Tbl906onmarket.Ninstructionmode = Tblinstructionmode.Ninstructionmode AND	");
                // Rows are chosen by firm, serial number and prefix only; this query has no slip
                // book tag condition.
                strQry.AppendFormat("	       Nserialno = {0}	", SLIPNO);
                strQry.AppendFormat(" and Tbl906onmarket.Cserialnopfx = '{0}'", EscapeSql(getPerfix(vPerfix)));
                // For branch logins, the text GetBranchQuery returns for this table name is
                // appended directly after the prefix condition.
                if (user.IsBranchLogin)
                    strQry.Append(GetBranchQuery("Tbl906onmarket"));
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(strQry.ToString());
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// To get Instruction details on instruction form[ table Tbl904offmarket]
        /// </summary>
        /// <param name="SLIPNO"></param>
        /// <returns></returns>
        public DataTable getInstructionDetailPayout(Nullable<Int64> SLIPNO,string vPerfix)
        {
            DataSet ds = null;
            // Normalized once here and then passed through getPerfix again in the query, with the
            // same result.
            vPerfix = string.IsNullOrWhiteSpace(vPerfix) ? "".PadRight(2) : vPerfix.Trim().PadRight(2);

            try
            {
                StringBuilder strQry = new StringBuilder();
                // Reads an off-market slip from Tbl904offmarket together with its transfer reason,
                // consideration, buyer and payment columns.
                strQry.Append("	SELECT Nserialno, Cclientboid, Tbl904offmarket.Cmarketcode, Csettlementno, Ddateofissue,	");
                strQry.Append("	       Dexecutiondate, Tbl904offmarket.Cisincode, Ccompanyname, Nquantity,  Tbl904offmarket.Ctransferreason,Tbl904offmarket.Ntransferreasoncode,	");
                // Nvl with Rpad turns a missing market type into 35 spaces, and a null instruction
                // reference number into a single space.
                strQry.Append("	       Nvl(Cinstructionreferenceno, ' ') as Cinstructionreferenceno, Rpad(Nvl(a.Cmarkettypedesc, ' '), 35, ' ') as Cmarkettypedesc, Ntransaction,	");
                strQry.Append("	       Cotherclientboid, Tbl904offmarket.Ninstructionmode, Tblinstructionmode.Cinstmodedescription,	");
                strQry.Append("	       Cotherdpid, Cstatusflag, Tbl904offmarket.Cccid,tbl904offmarket.nconsideration,	");
                strQry.Append("	      tbl904offmarket.cbuyersnames, tbl904offmarket.cbuyersbankaccountnumber,	");
                strQry.Append("	      tbl904offmarket.cbuyersbankname,         	");
                strQry.Append("	      tbl904offmarket.dpaymentinstrumentdate,  	");
                strQry.Append("	      tbl904offmarket.cpaymenttransactionrefno,	");
                strQry.Append("	      tbl904offmarket.nmodeofpayment	");
                strQry.Append("	  FROM Tbl904offmarket, Tblisin, Tblmarkettype a, Tblinstructionmode	");
                strQry.AppendFormat("	 WHERE Tbl904offmarket.Nfirmnumber = {0} AND Tbl904offmarket.Cisincode = Tblisin.Cisincode AND	", user.FirmNumber);
                // The Oracle (+) markers make Tblmarkettype an outer join on market code and CC
                // id, so slips without a market type row are still returned. Tblisin and
                // Tblinstructionmode remain inner joins.
                strQry.Append("	       a.Cmarketcode(+) = Tbl904offmarket.Cmarketcode AND a.Cccid(+) = Tbl904offmarket.Cccid AND	");
                strQry.AppendFormat(" Tbl904offmarket.Ninstructionmode = Tblinstructionmode.Ninstructionmode AND Nserialno = {0} ", SLIPNO);
                strQry.AppendFormat(" and Tbl904offmarket.Cserialnopfx = '{0}'", EscapeSql(getPerfix(vPerfix)));  
                // Only rows whose trimmed slip book tag is 'T' are read, because this method takes
                // no tag argument.
                strQry.Append("	    AND TRIM(Tbl904offmarket.Cslipbooktag) = 'T'	");
                // For branch logins, the text GetBranchQuery returns for Tbl904offmarket is
                // appended after the tag condition.
                if (user.IsBranchLogin)
                    strQry.Append(GetBranchQuery("Tbl904offmarket"));
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(strQry.ToString());
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// To get InterSettelment Details on instruction form [ Table: Tbl907intersettle]
        /// </summary>
        /// <param name="SLIPNO"></param>
        /// <returns></returns>
        public DataTable getInterSettelmentDetail(Nullable<Int64> SLIPNO, string vPerfix)
        {
            DataSet ds = null;
            vPerfix = string.IsNullOrWhiteSpace(vPerfix) ? "".PadRight(2) : vPerfix.Trim().PadRight(2);

            try
            {
                StringBuilder strQry = new StringBuilder();
            // Tblmarkettype is joined twice. Alias a resolves the from-market against the slip's
            // Cccid, and alias b resolves the to-market against Cotherccid, giving Cfrommarket and
            // Ctomarket. Both are inner joins, so a missing market type on either side drops the
            // slip.
            strQry.Append("	SELECT Nserialno,	");
            strQry.Append("	  Cpoolaccountno,	");
            strQry.Append("	  Cfrommarketcode,	");
            strQry.Append("	  Cfromsettlementno,	");
            strQry.Append("	  Ctomarketcode,	");
            strQry.Append("	  Ctosettlementno,	");
            strQry.Append("	  Ddateofissue,	");
            strQry.Append("	  Dexecutiondate,	");
            strQry.Append("	  Tbl907intersettle.Cisincode,	");
            strQry.Append("	  Ccompanyname,	");
            strQry.Append("	  Nquantity,	");
            strQry.Append("	  Nvl(Cinstructionreferenceno, ' ') as CINSTRUCTIONREFERENCENO,	");
            strQry.Append("	  Rpad(Nvl(A.Cmarkettypedesc, ' '), 35, ' ') As Cfrommarket,	");
            strQry.Append("	  Rpad(NVL(b.Cmarkettypedesc, ' '), 35, ' ') as Ctomarket,	");
            strQry.Append("	  Ntransaction,	");
            strQry.Append("	  Tbl907intersettle.Ninstructionmode,	");
            strQry.Append("	  Tblinstructionmode.Cinstmodedescription,	");
            strQry.Append("	  Cstatusflag,	");
            strQry.Append("	  Tbl907intersettle.Cccid,	");
            strQry.Append("	  Tbl907intersettle.Cotherccid	");
            strQry.Append("	FROM Tbl907intersettle,	");
            strQry.Append("	  Tblisin,	");
            strQry.Append("	  Tblmarkettype a,	");
            strQry.Append("	  Tblmarkettype b,	");
            strQry.Append("	  Tblinstructionmode	");
            strQry.AppendFormat("	WHERE Tbl907intersettle.Nfirmnumber    = {0}	", user.FirmNumber);
            strQry.Append("	AND Tbl907intersettle.Cisincode        = Tblisin.Cisincode	");
            strQry.Append("	AND a.Cmarketcode                      = Tbl907intersettle.Cfrommarketcode	");
            strQry.Append("	AND a.Cccid                            = Tbl907intersettle.Cccid	");
            strQry.Append("	AND b.Cmarketcode                      = Tbl907intersettle.Ctomarketcode	");
            strQry.Append("	AND b.Cccid                            = Tbl907intersettle.Cotherccid	");
            strQry.Append("	AND Tbl907intersettle.Ninstructionmode = Tblinstructionmode.Ninstructionmode	");
            strQry.AppendFormat("	AND Nserialno                          = {0}	", SLIPNO);
            // vPerfix was normalized at the top of the method and is used as is.
            strQry.AppendFormat(" and Tbl907intersettle.Cserialnopfx = '{0}'", EscapeSql(vPerfix));  
            if (user.IsBranchLogin)
                strQry.Append(GetBranchQuery("Tbl907intersettle"));

            DbCommand cmd = CurrentDatabase.GetSqlStringCommand(strQry.ToString());
            ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// Save Instruction detail[ Payin Instuction on market[906] ]
        /// </summary>
        /// <param name="modPayInInstruction"></param>
        /// <param name="Action"></param>
        /// <returns></returns>
        public string SavePayinInst(modPayInInstruction vmodPayInInstruction, Model.Settings.Action Action)
        {
            string result=string.Empty ;
            try
            {                  
                // Calls dpnsdl.sp_instpayin with the slip values. Oresult is an output parameter
                // of up to 5000 characters whose value becomes the method's return.
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_instpayin");
                CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "Imuact", DbType.AnsiString, Action);
                CurrentDatabase.AddInParameter(cmd, "Infirmnumber", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "Inserialno", DbType.Int32, vmodPayInInstruction.NSLIPNO);
                CurrentDatabase.AddInParameter(cmd, "Icclientboid", DbType.AnsiString, vmodPayInInstruction.CCLIENTBOID);
                CurrentDatabase.AddInParameter(cmd, "Ininstructiontype", DbType.Int32, vmodPayInInstruction.INSTRUCTIONTYPE);
                // Dates are sent as dd/MM/yyyy text rather than as date parameters; a null date
                // formats as an empty string.
                CurrentDatabase.AddInParameter(cmd, "Idissuedate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}",vmodPayInInstruction.DISSUEDATE ));
                CurrentDatabase.AddInParameter(cmd, "Idexecutiondate", DbType.AnsiString,string.Format("{0:dd/MM/yyyy}", vmodPayInInstruction.DEXECUTIONDATE));
                CurrentDatabase.AddInParameter(cmd, "Icusername", DbType.AnsiString, user.LoginName);
                CurrentDatabase.AddInParameter(cmd, "Iconfilename", DbType.AnsiString, vmodPayInInstruction.CFILENAME);
                CurrentDatabase.AddInParameter(cmd, "Icfiledirectory", DbType.AnsiString, user.DBFileDirectory);
                CurrentDatabase.AddInParameter(cmd, "Itranno", DbType.Double, vmodPayInInstruction.NTRANCTIONNOEDIT);
                CurrentDatabase.AddInParameter(cmd, "Iinstructionmode", DbType.Int32, vmodPayInInstruction.INSTRUCTIONMODEID);
                // The entry method is always sent as 0 by this call, as it is in the other two
                // saves.
                CurrentDatabase.AddInParameter(cmd, "Inentrymethod", DbType.Int32, 0);

                // The prefix is passed exactly as the model holds it; no getPerfix normalization
                // is applied on this path.
                CurrentDatabase.AddInParameter(cmd, "ICSERIALNOPFX", DbType.AnsiString, vmodPayInInstruction.CSERIALNOPFX);
                // Helper.BeginTran receives the command and a delegate that reads Oresult, and the
                // string BeginTran returns is assigned to result. If anything throws, result keeps
                // its empty starting value.
                result = Helper.BeginTran(CurrentDatabase, cmd, delegate
                {
                    result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                    return result;
                });               
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);             
            }
            // Surrounding whitespace is trimmed from the procedure's reply before it is returned.
            return result.Trim();
        }
        /// <summary>
        /// Save Instruction detail[ PayOut Instuction off market[904] ]
        /// </summary>
        /// <param name="modPayInInstruction"></param>
        /// <param name="Action"></param>
        /// <returns></returns>
        public string SavePayOutInst(modPayInInstruction vmodPayInInstruction, Model.Settings.Action Action)
        {           
            string result=string.Empty ;
            try
            {                  
                // This off-market save uses the same core parameters as SavePayinInst but sends no
                // instruction type. It adds the Iccmben flag, the transfer reason code and text,
                // and the consideration amount.
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_INSTPAYOUT");
                CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "Imuact", DbType.AnsiString, Action);
                CurrentDatabase.AddInParameter(cmd, "Infirmnumber", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "Inserialno", DbType.Int32, vmodPayInInstruction.NSLIPNO);
                CurrentDatabase.AddInParameter(cmd, "Icclientboid", DbType.AnsiString, vmodPayInInstruction.CCLIENTBOID);
                CurrentDatabase.AddInParameter(cmd, "Idissuedate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodPayInInstruction.DISSUEDATE));
                CurrentDatabase.AddInParameter(cmd, "Idexecutiondate", DbType.AnsiString,string.Format("{0:dd/MM/yyyy}", vmodPayInInstruction.DEXECUTIONDATE));
                CurrentDatabase.AddInParameter(cmd, "Icusername", DbType.AnsiString, user.LoginName);
                CurrentDatabase.AddInParameter(cmd, "icfilename", DbType.AnsiString, vmodPayInInstruction.CFILENAME);
                CurrentDatabase.AddInParameter(cmd, "Icfiledirectory", DbType.AnsiString, user.DBFileDirectory);
                CurrentDatabase.AddInParameter(cmd, "Itranno", DbType.Double, vmodPayInInstruction.NTRANCTIONNOEDIT);
                // Iccmben is 'Y' only when CSTATUSCODE is exactly "6"; any other value, including
                // null, sends 'N'.
                CurrentDatabase.AddInParameter(cmd, "Iccmben", DbType.AnsiString,(vmodPayInInstruction.CSTATUSCODE=="6")? "Y":"N");
                CurrentDatabase.AddInParameter(cmd, "Iinstructionmode", DbType.Int32, vmodPayInInstruction.INSTRUCTIONMODEID);
                CurrentDatabase.AddInParameter(cmd, "Inentrymethod", DbType.Int32,0);
                CurrentDatabase.AddInParameter(cmd, "ICSERIALNOPFX", DbType.AnsiString, vmodPayInInstruction.CSERIALNOPFX);
                CurrentDatabase.AddInParameter(cmd, "ITRANSFERREASONCODE", DbType.AnsiString, vmodPayInInstruction.NTRANSFERREASONCODE);
                CurrentDatabase.AddInParameter(cmd, "ITRANSFERREASON", DbType.AnsiString, vmodPayInInstruction.CTRANSFERREASON);
                CurrentDatabase.AddInParameter(cmd, "INCONSIDERATION", DbType.Double, vmodPayInInstruction.CONSIDARATIONAMOUNT);
              
                // The result is read back exactly as in SavePayinInst, through the Oresult output
                // parameter.
                result = Helper.BeginTran(CurrentDatabase, cmd, delegate
                {
                    result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                    return result;
                });               
              
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);           
            }
            return result.Trim();
        }
        /// <summary>
        /// Save Instruction detail[ Inter Settlment Instuction on market[907] ]
        /// </summary>
        /// <param name="modPayInInstruction"></param>
        /// <param name="Action"></param>
        /// <returns></returns>
        public string SaveInterSettelment(modPayInInstruction vmodPayInInstruction, Model.Settings.Action Action)
        {
            string result=string.Empty ;
            try
            {
                // For an inter-settlement save, CCLIENTBOID is sent as the pool account number,
                // and the from/to market codes and settlement numbers come from the model. The
                // serial number goes as Double here, while the other two saves send it as Int32.
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Instintersettle");
                CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "Imuact", DbType.AnsiString, Action);
                CurrentDatabase.AddInParameter(cmd, "Infirmnumber", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "Inserialno", DbType.Double, vmodPayInInstruction.NSLIPNO);
                CurrentDatabase.AddInParameter(cmd, "Icpoolaccountno", DbType.AnsiString, vmodPayInInstruction.CCLIENTBOID);
                CurrentDatabase.AddInParameter(cmd, "Icfrommarketcode", DbType.AnsiString, vmodPayInInstruction.CFROMMARKETTYPE);
                CurrentDatabase.AddInParameter(cmd, "Icfromsettlementno", DbType.AnsiString, vmodPayInInstruction.CFROMSETTLEMENTNO);
                CurrentDatabase.AddInParameter(cmd, "Ictomarketcode", DbType.AnsiString,vmodPayInInstruction.CTOMARKETTYPE);
                CurrentDatabase.AddInParameter(cmd, "Ictosettlementno", DbType.AnsiString,vmodPayInInstruction.CTOSETTLEMENTNO);
                CurrentDatabase.AddInParameter(cmd, "Idissuedate", DbType.AnsiString,string.Format("{0:dd/MM/yyyy}", vmodPayInInstruction.DISSUEDATE));
                CurrentDatabase.AddInParameter(cmd, "Idexecutiondate", DbType.AnsiString,string.Format("{0:dd/MM/yyyy}", vmodPayInInstruction.DEXECUTIONDATE));
                CurrentDatabase.AddInParameter(cmd, "Icusername", DbType.AnsiString, user.LoginName);
                CurrentDatabase.AddInParameter(cmd, "Icfilename", DbType.AnsiString,vmodPayInInstruction.CFILENAME);
                CurrentDatabase.AddInParameter(cmd, "Icfiledirectory", DbType.AnsiString,user.DBFileDirectory);
                CurrentDatabase.AddInParameter(cmd, "Itranno", DbType.Double,vmodPayInInstruction.NTRANCTIONNOEDIT);
                CurrentDatabase.AddInParameter(cmd, "Iinstructionmode", DbType.Int32, vmodPayInInstruction.INSTRUCTIONMODEID);
                CurrentDatabase.AddInParameter(cmd, "Inentrymethod", DbType.Int32,0);
                 CurrentDatabase.AddInParameter(cmd, "icserialnopfx", DbType.AnsiString,vmodPayInInstruction.CSERIALNOPFX);
                 // icdisformat is sent only by this save.
                 CurrentDatabase.AddInParameter(cmd, "icdisformat", DbType.AnsiString,vmodPayInInstruction.CDISFORMAT);
                result = Helper.BeginTran(CurrentDatabase, cmd, delegate
                {
                    result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                    return result;
                });                          
            }
            catch (Exception ex)
            {
               Helper.SendException(ex);             
            }
            return result.Trim();
        }
        /// <summary>
        /// Save scanned image for instruction 
        /// </summary>
        /// <param name="nFirmnumber"></param>
        /// <param name="slipno"></param>
        /// <param name="SlipbookTag"></param>
        /// <param name="filetype"></param>
        /// <param name="image"></param>
        public void InsertUpdateScannedImage(int nFirmnumber, Nullable<Int64> slipno, String SlipbookTag, String filetype, byte[] image, string SerialNoPfx)
        {
            // A null image skips all database work, so nothing is written and no error is
            // reported.
            if (image != null)
            {
                DbCommand cmd = null;
                String sqlQuery = string.Empty;
                try
                {
                    // The method updates first and inserts only when no row matched, so repeat
                    // calls for the same firm, serial, file type, tag and prefix replace the
                    // stored image instead of adding rows.
                    sqlQuery = "update Tblinstform set PSCANNEDIMAGE = :1 where  NFIRMNUMBER =:2 and  NSERIALNO=:3 and CFILETYPE= :4 and CSLIPBOOKTAG=:5 and Cserialnopfx=:6";
                    cmd = CurrentDatabase.GetSqlStringCommand(sqlQuery);
                    // Parameters use positional names :1 to :6 and are added in placeholder order.
                    // Here the image is :1, while in the INSERT below it is :5, so each parameter
                    // list must follow its own statement.
                    DbParameter dbImage = cmd.CreateParameter();
                    dbImage.DbType = DbType.Binary;
                    dbImage.ParameterName = ":1";
                    dbImage.Direction = ParameterDirection.Input;
                    dbImage.Value = image;
                    cmd.Parameters.Add(dbImage);

                    dbImage = cmd.CreateParameter();
                    dbImage.DbType = DbType.Int32;
                    dbImage.ParameterName = ":2";
                    dbImage.Direction = ParameterDirection.Input;
                    // The firm number comes from the argument rather than from the user, so the
                    // caller decides which firm the image belongs to.
                    dbImage.Value = nFirmnumber;
                    cmd.Parameters.Add(dbImage);

                    dbImage = cmd.CreateParameter();
                    dbImage.DbType = DbType.Int64;
                    dbImage.ParameterName = ":3";
                    dbImage.Direction = ParameterDirection.Input;
                    dbImage.Value = slipno;
                    cmd.Parameters.Add(dbImage);

                    dbImage = cmd.CreateParameter();
                    dbImage.DbType = DbType.String;
                    dbImage.ParameterName = ":4";
                    dbImage.Direction = ParameterDirection.Input;
                    dbImage.Value = filetype;
                    cmd.Parameters.Add(dbImage);

                    dbImage = cmd.CreateParameter();
                    dbImage.DbType = DbType.String;
                    dbImage.ParameterName = ":5";
                    dbImage.Direction = ParameterDirection.Input;
                    dbImage.Value = SlipbookTag;
                    cmd.Parameters.Add(dbImage);

                    dbImage = cmd.CreateParameter();
                    dbImage.DbType = DbType.String;
                    dbImage.ParameterName = ":6";
                    dbImage.Direction = ParameterDirection.Input;
                    dbImage.Value = SerialNoPfx;
                    cmd.Parameters.Add(dbImage);
                    // ExecuteNonQuery returns the count of rows updated; zero means no row exists
                    // for this key yet, so an insert follows.
                    if (CurrentDatabase.ExecuteNonQuery(cmd)==0)
                    {
                        sqlQuery = "insert into Tblinstform (NFIRMNUMBER, NSERIALNO,CFILETYPE,CSLIPBOOKTAG,PSCANNEDIMAGE,Cserialnopfx) values (:1,:2,:3,:4,:5,:6) ";
                        // The parameters are cleared from the update command before a new command
                        // is built for the INSERT.
                        cmd.Parameters.Clear();
                        cmd = CurrentDatabase.GetSqlStringCommand(sqlQuery);

                        dbImage = cmd.CreateParameter();
                        dbImage.DbType = DbType.Int32;
                        dbImage.ParameterName = ":1";
                        dbImage.Direction = ParameterDirection.Input;
                        dbImage.Value = nFirmnumber;
                        cmd.Parameters.Add(dbImage);
                        dbImage = cmd.CreateParameter();
                        dbImage.DbType = DbType.Int64;
                        dbImage.ParameterName = ":2";
                        dbImage.Direction = ParameterDirection.Input;
                        dbImage.Value = slipno;
                        cmd.Parameters.Add(dbImage);
                        dbImage = cmd.CreateParameter();
                        dbImage.DbType = DbType.String;
                        dbImage.ParameterName = ":3";
                        dbImage.Direction = ParameterDirection.Input;
                        dbImage.Value = filetype;
                        cmd.Parameters.Add(dbImage);
                        dbImage = cmd.CreateParameter();
                        dbImage.DbType = DbType.String;
                        dbImage.ParameterName = ":4";
                        dbImage.Direction = ParameterDirection.Input;
                        dbImage.Value = SlipbookTag;
                        cmd.Parameters.Add(dbImage);

                        dbImage = cmd.CreateParameter();
                        dbImage.DbType = DbType.Binary;
                        dbImage.ParameterName = ":5";
                        dbImage.Direction = ParameterDirection.Input;
                        dbImage.Value = image;
                        cmd.Parameters.Add(dbImage);

                        dbImage = cmd.CreateParameter();
                        dbImage.DbType = DbType.String;
                        dbImage.ParameterName = ":6";
                        dbImage.Direction = ParameterDirection.Input;
                        dbImage.Value = SerialNoPfx;
                        cmd.Parameters.Add(dbImage);

                        CurrentDatabase.ExecuteNonQuery(cmd);
                    }                    
                }
                catch (Exception ex)
                {
                    Helper.SendException(ex);                       
                }
                finally
                {
                    // Disposes whichever command cmd refers to last, which is the INSERT command
                    // when an insert ran.
                    if (cmd != null)
                        cmd.Dispose();
                }
              
            }
        }
    
    }
}
