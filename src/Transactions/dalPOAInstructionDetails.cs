/*
 * Reads and saves power-of-attorney (POA) delivery instructions that are keyed by a firm number, a
 * slip number, a slip book tag and a two-character serial prefix. The lookups run first: the
 * slip's book, its stop status, its serial-number count, the client's active POA links, any saved
 * instruction and its detail lines. Each lookup builds Oracle SQL, binds the tag, prefix or client
 * id as parameters and returns the first table of the result. The firm number always comes from
 * the logged-in user, and branch users get an extra clause from GetBranchQuery. savePOADetails
 * writes the instruction through one stored procedure and returns that procedure's trimmed text
 * result.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using Model.Transactions;
using Model.User;
namespace DataAccessLayer.Transactions
{
    /// <summary>
    /// Data access for POA instructions. The user passed to the constructor supplies the firm
    /// number, the branch-login flag and the file directory used by every query and save.
    /// </summary>
    public class dalPOAInstructionDetails : DALBase
    {
        public dalPOAInstructionDetails(modUsers user)
            : base(user)
        {

        }
        /// <summary>
        /// Normalises a serial-number prefix so the bound value has at least two characters. For
        /// example, null or blank becomes two spaces, " A " becomes "A " and "AB" stays "AB". A
        /// longer value such as "ABC" is trimmed but not cut, because PadRight never shortens a
        /// string.
        /// </summary>
        public static string getPerfix(string vPerfix)
        {
            // The value is trimmed before padding so that stray outer spaces do not leave prefixes
            // such as "A" and " A" unequal when they are compared with cserialnopfx.
            vPerfix = string.IsNullOrWhiteSpace(vPerfix) ? "".PadRight(2) : vPerfix.Trim().PadRight(2);
            return vPerfix;
        }

        /// <summary>
        /// Finds the slip book (Tblclientchq row) whose number range contains the slip number and
        /// that was issued to a POA. It returns the client BO id, the POA name, the book tag, the
        /// issue date and the prefix.
        /// </summary>
        public DataTable getSerialnoDetail(modPOAInstructionParam vmodPOA)
        {
            DataSet DS = null;

            try
            {
                StringBuilder SQL = new StringBuilder();
                SQL.Append(" Select Tblclientchq.Cclientboid, ");
                // The client name comes from the Fnchkvalue database function with the 'POANAME'
                // key, not from a join.
                SQL.Append(" Dpnsdl.Fnchkvalue('POANAME', Nfirmnumber, Tblclientchq.Cclientboid) As Cclientname, ");
                SQL.Append(" Tblclientchq.Cslipbooktag,Tblclientchq.Dissuedon,Tblclientchq.cserialnopfx");
                SQL.Append(" From Tblclientchq ");
                SQL.AppendFormat(" Where Tblclientchq.Nfirmnumber = {0}", this.user.FirmNumber);
                // The database repeats getPerfix's normalisation. Oracle RPAD pads to exactly two
                // characters and also cuts longer values, so the comparison works however the
                // prefix arrived.
                SQL.Append(" And Cserialnopfx = Rpad(Nvl(trim(:pSerialNoPfx), ' '), 2, ' ')");
                // A book covers Nstartchequeno to Nstartchequeno + Ntotalcheques - 1. For example,
                // a start of 100 and a total of 25 cover slips 100 to 124, so slip 124 matches and
                // slip 125 does not.
                SQL.AppendFormat(" And Nstartchequeno <= {0} ", vmodPOA.SLIPNO);
                SQL.AppendFormat(" And Nstartchequeno + Ntotalcheques - 1 >= {0} ", vmodPOA.SLIPNO);
                // Only books marked as given to a POA qualify, so a slip from an ordinary client
                // book returns no rows here.
                SQL.Append("   And Tblclientchq.Cgiventopoa = 'Y' ");

                DbCommand oCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(SQL));
                // The value is bound as a fixed-length ANSI string so it compares as padded CHAR
                // data against cserialnopfx.
                CurrentDatabase.AddInParameter(oCommand, "pSerialNoPfx", DbType.AnsiStringFixedLength, getPerfix(vmodPOA.CSERIALNOPFX));
                DS = CurrentDatabase.ExecuteDataSet(oCommand);
            }
            catch (Exception ex)
            { Helper.SendException(ex); }
            return DS.Tables[0];
        }

        /// <summary>
        /// Returns a one-row, one-column table holding the number of TBLSERIALNO rows for this
        /// firm, slip, book tag and prefix. The count shows whether that serial number is already
        /// recorded.
        /// </summary>
        public DataTable getSerialNo(modPOAInstructionParam vmodPOA)
        {
            DataSet DS = null;

            string SQL = string.Empty;
            try
            {
                // The firm and slip numbers are formatted straight into the text. The tag and
                // prefix are bind variables, and the prefix goes through getPerfix first.
                SQL = string.Format("SELECT COUNT(*) FROM dpnsdl.TBLSERIALNO WHERE Nfirmnumber = {0} AND Nserialno = {1} AND Cslipbooktag = :pSlipBookTag and cserialnopfx=:pSerialNoPfx", user.FirmNumber, vmodPOA.SLIPNO);
                DbCommand oCommand = CurrentDatabase.GetSqlStringCommand(SQL);
                CurrentDatabase.AddInParameter(oCommand, "pSlipBookTag", DbType.AnsiStringFixedLength, vmodPOA.CSLIPBOOKTAG);
                CurrentDatabase.AddInParameter(oCommand, "pSerialNoPfx", DbType.AnsiStringFixedLength, getPerfix(vmodPOA.CSERIALNOPFX));
                DS = CurrentDatabase.ExecuteDataSet(oCommand);

            }
            catch (Exception ex)
            { Helper.SendException(ex); }
            return DS.Tables[0];
        }

        /// <summary>
        /// Returns the remarks of every stop record whose start-to-end range includes the slip
        /// number for this tag and prefix. An empty table means no stop covers the slip.
        /// </summary>
        public DataTable getSerialIsStop(modPOAInstructionParam vmodPOA)
        {

            DataSet DS = null;
            StringBuilder SQL = new StringBuilder();
            try
            {
                // The slip number is placed on the left of BETWEEN, and the next Append supplies
                // the range columns, so these two lines form a single condition.
                SQL.AppendFormat("SELECT Cremarks FROM dpnsdl.TBLCLIENTCHQSTOPDETAILS WHERE Nfirmnumber = {0} and {1}", user.FirmNumber, vmodPOA.SLIPNO);
                // The stored tag is trimmed on the database side but the bound tag is not, so the
                // caller's tag must carry no padding for a match.
                SQL.Append(" BETWEEN Nstartchequeno AND Nendchequeno AND TRIM(Cslipbooktag) = :pSlipBookTag");
                SQL.Append(" and cserialnopfx=:pSerialNoPfx");
                DbCommand oCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(SQL));
                CurrentDatabase.AddInParameter(oCommand, "pSlipBookTag", DbType.AnsiStringFixedLength, vmodPOA.CSLIPBOOKTAG);
                CurrentDatabase.AddInParameter(oCommand, "pSerialNoPfx", DbType.AnsiStringFixedLength, getPerfix(vmodPOA.CSERIALNOPFX));
                DS = CurrentDatabase.ExecuteDataSet(oCommand);
            }
            catch (Exception ex)
            { Helper.SendException(ex); }
            return DS.Tables[0];
        }

        /// <summary>
        /// Lists the distinct BO ids, names and status of clients linked to the given POA id whose
        /// link is in force on the execution date. A client id narrows the list to one BO id, and
        /// null or empty lists all linked clients.
        /// </summary>
        public DataTable getBOID(DateTime ExecutionDate, string POAID, string Clientid)
        {
            DataSet DS = null;
            StringBuilder SQL = new StringBuilder();

            try
            {

                SQL.Append("   Select Distinct Tblclpoa.Cclientboid, Trim(Tblclmast.Cclientname) As Cclientname, Tblclmast.Cclientstatus ");
                SQL.Append("  From Tblclpoa, Tblclmast Where Tblclpoa.Nfirmnumber = Tblclmast.Nfirmnumber ");
                SQL.Append("  And Tblclpoa.Cclientboid = Tblclmast.Cclientboid ");
                // The link must have add/delete flag 'A' and status 'E', and the client master
                // status must be '01'. All three are needed for a row.
                SQL.Append("   And Tblclpoa.Cadddelflag = 'A' ");
                SQL.Append("  And Tblclpoa.Cstatusflag = 'E' ");
                SQL.Append("   And Tblclmast.Cclientstatus = '01' ");
                SQL.AppendFormat("   And Tblclpoa.Nfirmnumber = {0} ", user.FirmNumber);
                // The execution date is written as day, abbreviated month and four-digit year in
                // the current culture. Oracle converts that text implicitly when it compares it
                // with the truncated deactivation date. A link with no deactivation date always
                // passes.
                SQL.AppendFormat("   And (Tblclpoa.Ddeactivationdate Is Null Or Trunc(Tblclpoa.Ddeactivationdate) >= '{0}') ", ExecutionDate.ToString("ddMMMyyyy"));
                SQL.Append("   And Tblclpoa.Cpoaid = :pPoaId ");
                // The link must also have been created on or before the execution date. Together
                // with the earlier line, the date has to fall inside the link's active window.
                SQL.AppendFormat("   And Trunc(Tblclpoa.Dcreationdate) <= '{0}' ", ExecutionDate.ToString("ddMMMyyyy"));
                // The client clause and its bind parameter further down use the same IsNullOrEmpty
                // test. If the two drift apart, the placeholder and the bound parameters no longer
                // match.
                if (!string.IsNullOrEmpty(Clientid))
                    SQL.Append("   And Tblclpoa.Cclientboid = :pClientBoid ");

                // For branch users, the clause that GetBranchQuery builds for the Tblclmast alias
                // is appended to the WHERE text.
                if (user.IsBranchLogin)
                    SQL.Append(GetBranchQuery("Tblclmast"));
                DbCommand oCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(SQL));
                CurrentDatabase.AddInParameter(oCommand, "pPoaId", DbType.AnsiStringFixedLength, POAID);
                if (!string.IsNullOrEmpty(Clientid))
                    CurrentDatabase.AddInParameter(oCommand, "pClientBoid", DbType.AnsiStringFixedLength, Clientid);
                DS = CurrentDatabase.ExecuteDataSet(oCommand);

            }
            catch (Exception ex)
            { Helper.SendException(ex); }
            return DS.Tables[0];
        }

        /// <summary>
        /// Saves a POA instruction through dpnsdl.Sp_Instpoa and returns the procedure's ORESULT
        /// text, trimmed. This method has no catch block, so any exception reaches the caller,
        /// unlike the lookup methods.
        /// </summary>
        public String savePOADetails(modPOAInstructionParam vmodPOA)
        {
            string Result = string.Empty;
            DbCommand oDbCommand;

            // The CACTION value is passed as IMUACT and tells the procedure which action to
            // perform.
            oDbCommand = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Instpoa");
            // The output buffer is sized at 5000 characters, so the procedure's message must fit
            // within that length.
            CurrentDatabase.AddOutParameter(oDbCommand, "ORESULT", DbType.AnsiString, 5000);
            CurrentDatabase.AddInParameter(oDbCommand, "IMUACT", DbType.String, vmodPOA.CACTION);
            CurrentDatabase.AddInParameter(oDbCommand, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(oDbCommand, "ICSERIALNOPFX", DbType.String, vmodPOA.CSERIALNOPFX);
            CurrentDatabase.AddInParameter(oDbCommand, " ICSLIPBOOKTAG", DbType.String, vmodPOA.CSLIPBOOKTAG);
            CurrentDatabase.AddInParameter(oDbCommand, "INSERIALNO", DbType.Int64, vmodPOA.SLIPNO);
            CurrentDatabase.AddInParameter(oDbCommand, "ICPOAID", DbType.String, vmodPOA.CCLIENTBOID);
            // Both dates reach the procedure as day/month/year text rather than date values.
            CurrentDatabase.AddInParameter(oDbCommand, "IDISSUEDATE", DbType.String, vmodPOA.DISSUEDON.ToString("dd/MM/yyyy"));
            CurrentDatabase.AddInParameter(oDbCommand, "IDEXECUTIONDATE", DbType.String, vmodPOA.DEXECUTIONDATE.ToString("dd/MM/yyyy"));
            // A blank or null market type is replaced by a fixed default market code before it is
            // sent.
            CurrentDatabase.AddInParameter(oDbCommand, "ICMARKETCODE", DbType.String, string.IsNullOrWhiteSpace(vmodPOA.MARKETTYPE) ? "#00-IN000000" : vmodPOA.MARKETTYPE);
            CurrentDatabase.AddInParameter(oDbCommand, "ICSETTLEMENTNO", DbType.String, vmodPOA.CSETTLEMENTNO);
            CurrentDatabase.AddInParameter(oDbCommand, "ICFILENAME", DbType.String, vmodPOA.FileName);
            CurrentDatabase.AddInParameter(oDbCommand, "ICDIRECTORY", DbType.String, this.user.DBFileDirectory);
            CurrentDatabase.AddInParameter(oDbCommand, "ITRANNO", DbType.Int32, vmodPOA.ITRANNO);
            CurrentDatabase.AddInParameter(oDbCommand, "IINSTRUCTIONMODE", DbType.String, vmodPOA.INSTRUCTIONMODEID);
            CurrentDatabase.AddInParameter(oDbCommand, "INENTRYMETHOD", DbType.Int32, vmodPOA.INENTRYMETHOD);
            // The numeric reason code is converted to text because the procedure parameter is
            // declared as a string.
            CurrentDatabase.AddInParameter(oDbCommand, "ITRANSFERREASONCODE", DbType.String, Convert.ToString(vmodPOA.NREASONCODE));
            CurrentDatabase.AddInParameter(oDbCommand, "ITRANSFERREASON", DbType.String, vmodPOA.CTRANSFERREASON);
            CurrentDatabase.AddInParameter(oDbCommand, "INCONSIDERATION", DbType.Double, vmodPOA.CONSIDARATIONAMOUNT);

            // Helper.BeginTran receives the database, the command and a callback. The callback
            // reads the output parameter, and whatever BeginTran returns becomes Result.
            Result= Helper.BeginTran(CurrentDatabase, oDbCommand, () =>
            {
                Result = Convert.ToString(CurrentDatabase.GetParameterValue(oDbCommand, "Oresult"));
                return Result;
            });
                // Trimming removes the padding the procedure leaves in the fixed-size output. A
                // null Result would throw here.
                return Result.Trim();
        }
        /// <summary>
        /// Returns every client-master column for the given BO id within the user's firm, plus the
        /// branch clause for branch users. An empty table means the BO id was not found in that
        /// scope.
        /// </summary>
        public DataTable verifyBOID(string cclientid)
        {

            DataSet DS = null;

            string SQL = string.Empty;
            try
            {
                // The BO id is bound as a parameter and the firm number is concatenated in. The
                // table alias "t" is also passed to GetBranchQuery below.
                SQL = " select * from dpnsdl.tblclientmaster t where t.cclientboid=:pClientBoid and t.Nfirmnumber=" + this.user.FirmNumber + "";
                if (this.user.IsBranchLogin)
                    SQL += GetBranchQuery("t");

                DbCommand oCommand = CurrentDatabase.GetSqlStringCommand(SQL);
                CurrentDatabase.AddInParameter(oCommand, "pClientBoid", DbType.AnsiStringFixedLength, cclientid);
                DS = CurrentDatabase.ExecuteDataSet(oCommand);

            }
            catch (Exception ex)
            { Helper.SendException(ex); }
            return DS.Tables[0];
        }
        /// <summary>
        /// Loads the saved POA off-market instruction for a slip. The instruction row is joined to
        /// the ISIN master, the market type and the business-partner master, filtered by book tag,
        /// normalised prefix and slip number.
        /// </summary>
        public DataTable getSerialData(modPOAInstructionParam vmodParam)
        {

            DataSet DS = null;

            try
            {

                StringBuilder SQL = new StringBuilder();
                SQL.Append("	 SELECT Nserialno, Ntransferreasoncode, Ctransferreason, Cclientboid, Tbl904offmarket.Cmarketcode, ");
                // The market type description is padded to 35 characters, which gives a
                // fixed-width column.
                SQL.Append("	    tbl904offmarket.cccid, Tbl904offmarket.NINSTRUCTIONMODE, Rpad(Tblmarkettype.Cmarkettypedesc, 35, ' ') AS Cmarkettypedesc, ");
                SQL.Append("	    Csettlementno, Ddateofissue, Dexecutiondate, Tbl904offmarket.Cisincode,Ccompanyname,Nquantity, Ntransaction, ");
                SQL.Append("	    Cotherdpid, Tbl904offmarket.Cotherclientboid, Cbpname, ");
                // Builds a combined market value in the form description#marketcode-ccid, for
                // example "X#A1-B2". Callers can split it on '#' and '-'.
                SQL.Append("	    trim(Tblmarkettype.cmarkettypedesc) || '#' || Tbl904offmarket.Cmarketcode || '-' || Tbl904offmarket.cccid as market, ");
                SQL.Append("	   trim(Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber,Tbl904offmarket.Cclientboid)) AS Cclientname,Tbl904offmarket.Nconsideration ");
                SQL.Append("	    FROM Tbl904offmarket, Tblisin, Tblmarkettype, Tblbpmast ");
                SQL.AppendFormat("	   WHERE Tbl904offmarket.Nfirmnumber = {0} ", user.FirmNumber);
                SQL.Append("	    AND Tbl904offmarket.Cisincode = Tblisin.Cisincode ");
                SQL.Append("	    AND Tbl904offmarket.Cmarketcode = Tblmarkettype.Cmarketcode ");
                SQL.Append("	    AND Tbl904offmarket.Cccid = Tblmarkettype.Cccid ");
                SQL.Append("	    AND Tbl904offmarket.Cotherdpid = Tblbpmast.Cbpid ");
                // Only rows flagged as POA instructions with status 'A' are returned, so other
                // off-market rows for the same slip are left out.
                SQL.Append("	    and Tbl904offmarket.Cpoa = 'Y' ");
                SQL.Append("	    AND Tbl904offmarket.Cstatusflag = 'A'");
                SQL.Append("	    AND Cslipbooktag = :pSlipBookTag ");
                // The prefix is bound after getPerfix and then normalised again by RPAD, so a null
                // or blank prefix matches a stored two-space prefix.
                SQL.Append("	    and Cserialnopfx = Rpad(Nvl(trim(:pSerialNoPfx), ' '), 2, ' ') ");
                // The slip number is written inside quotes here, so Oracle compares Nserialno with
                // a text literal that it converts implicitly.
                SQL.AppendFormat("	     AND Nserialno = '{0}' ", vmodParam.SLIPNO);

                if (user.IsBranchLogin)
                    SQL.Append(GetBranchQuery("Tbl904offmarket"));

                DbCommand oCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(SQL));
                CurrentDatabase.AddInParameter(oCommand, "pSlipBookTag", DbType.AnsiStringFixedLength, vmodParam.CSLIPBOOKTAG);
                CurrentDatabase.AddInParameter(oCommand, "pSerialNoPfx", DbType.AnsiStringFixedLength, getPerfix(vmodParam.CSERIALNOPFX));
                DS = CurrentDatabase.ExecuteDataSet(oCommand);
            }
            catch (Exception ex)
            { Helper.SendException(ex); }
            return DS.Tables[0];
        }
        /// <summary>
        /// Builds the same count as getSerialNo from the same firm, slip, tag and prefix filters,
        /// with StringBuilder assembly in place of a single format string.
        /// </summary>
        public DataTable getSerialNoCount(modPOAInstructionParam modPOA)
        {

            DataSet DS = null;
            StringBuilder SQL = new StringBuilder();
            try
            {
                // The count is the only column, so the caller reads the first cell of the first
                // row.
                SQL.AppendFormat("SELECT COUNT(*) FROM dpnsdl.TBLSERIALNO WHERE Nfirmnumber = {0} AND Nserialno = {1}", user.FirmNumber, modPOA.SLIPNO);
                SQL.Append(" AND Cslipbooktag = :pSlipBookTag and cserialnopfx=:pSerialNoPfx");
                DbCommand oCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(SQL));
                CurrentDatabase.AddInParameter(oCommand, "pSlipBookTag", DbType.AnsiStringFixedLength, modPOA.CSLIPBOOKTAG);
                CurrentDatabase.AddInParameter(oCommand, "pSerialNoPfx", DbType.AnsiStringFixedLength, getPerfix(modPOA.CSERIALNOPFX));
                DS = CurrentDatabase.ExecuteDataSet(oCommand);


            }
            catch (Exception ex)
            { Helper.SendException(ex); }
            return DS.Tables[0];
        }
        /// <summary>
        /// Lists the detail lines of the instruction for a slip and book tag: client, ISIN, ISIN
        /// name, quantity, reference and status. The prefix does not filter this query.
        /// </summary>
        public DataTable getclientInstructions(modPOAInstructionParam modPOA)
        {
            DataSet DS = null;

            try
            {

                StringBuilder SQL = new StringBuilder();
                SQL.Append("   SELECT TBL904OFFMARKETDETAILS.Cclientboid, ");
                SQL.Append("  trim(Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber,TBL904OFFMARKETDETAILS.Cclientboid)) AS Cclientname, ");
                SQL.Append("  Cisincode,  Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Cisinname,  Nquantity, ");
                // The reference joins serial, transaction and sub-transaction numbers with
                // slashes. For example, 12, 3 and 1 give "12/3/1".
                SQL.Append("      To_Char(Nserialno) || '/' || To_Char(Ntransaction) || '/' || ");
                SQL.Append("      To_Char(Nsubtransaction) AS Crefrence,cstatusflag ");
                SQL.Append("       FROM dpnsdl.TBL904OFFMARKETDETAILS ");
                SQL.AppendFormat("      WHERE Nfirmnumber = {0} ", user.FirmNumber);
                SQL.AppendFormat("       AND Nserialno ={0} ", modPOA.SLIPNO);
                SQL.Append("        AND Cslipbooktag = :pSlipBookTag ");
                // The branch clause has to be appended before ORDER BY, because any condition
                // placed after it would make the SQL invalid.
                if (user.IsBranchLogin)
                    SQL.Append(GetBranchQuery("TBL904OFFMARKETDETAILS"));
                // Sorts by the fourth selected column, Cisinname. Adding or reordering columns in
                // the SELECT changes which column is used for sorting.
                SQL.Append("      ORDER BY 4 ");


                DbCommand oCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(SQL));
                CurrentDatabase.AddInParameter(oCommand, "pSlipBookTag", DbType.AnsiStringFixedLength, modPOA.CSLIPBOOKTAG);
                DS = CurrentDatabase.ExecuteDataSet(oCommand);
            }
            catch (Exception ex)
            { Helper.SendException(ex); }
            return DS.Tables[0];
        }
    }
}
