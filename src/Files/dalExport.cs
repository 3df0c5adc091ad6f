/*
 * Builds Oracle queries and stored procedure calls that list and export instructions, demat, remat
 * and pledge records, DIS slips, holdings and client modification data, each scoped to the current
 * user's firm number. Query methods assemble SQL text in a StringBuilder, run it through
 * CurrentDatabase.ExecuteDataSet and return the first table, so a screen typically calls a get
 * method to show candidate rows and then an Export or set method that runs a dpnsdl stored
 * procedure. Procedure calls add an Oresult output parameter and pass Helper.BeginTran a callback
 * that reads it back; the trimmed text is either returned as it is or, for three holding and
 * transaction exports, replaced by "99" plus the file name when ExceptionFormating.HasError finds
 * no error. User-typed text reaches SQL only through toSqlText or toSqlNumber. Two exports,
 * scanned DIS images and client modification, are handed to classes from ldNSDLDLL that receive
 * CurrentDatabase as their connection.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;

using Model;
using Model.Settings;
using Model.Files;
using Model.User;
using Model.Helper;

using Oracle.ManagedDataAccess.Client;
using ldNSDLDLL;
using ldNSDLDLL.Class.Exports;


namespace DataAccessLayer.Files
{
    /// <summary>
    /// Sealed data-access class whose SQL is Oracle dialect throughout: || concatenation, Decode,
    /// NVL, Trunc(Sysdate), To_char and the (+) outer-join marker. Every statement is plain text
    /// with values formatted straight into it, so numeric values such as user.FirmNumber and
    /// InstructionID appear as digits and every free-text value must pass through toSqlText before
    /// being placed between quotes.
    /// </summary>
    public sealed class dalExport : DALBase
    {
        /// <summary>
        /// Only forwards oUser to DALBase; the class declares no fields of its own, so each call's
        /// result depends on its arguments, on user and on CurrentDatabase.
        /// </summary>
        public dalExport(modUsers oUser) : base(oUser)
        {
        }

        #region Instruction Export

        /// <summary>
        /// Returns the instructions ready for export for one instruction type. The switch picks the
        /// source table, the column list and the status rule, the optional filters from
        /// getFilterQuery are appended after it, and the complete text runs as one query whose
        /// first result table is returned. Column sets differ from branch to branch, so callers
        /// must read columns by the names each branch selects rather than by position.
        /// </summary>
        public DataTable getInstructionList(ParametersExportInstruction exportInstruction)
        {
            DataSet ds = null;
            // Every fragment appended below starts with whitespace, so consecutive Append calls
            // never fuse two keywords or identifiers; a new fragment should follow the same
            // pattern.
            StringBuilder sbQuery = new StringBuilder();
            try
            {
                // Most grouped cases read one shared table and tell the grouped types apart with
                // Nfiletype = InstructionID; the account closure and freeze branches instead fix
                // Nfiletype from the instruction type itself.
                switch (exportInstruction.instructionType)
                {
                    case InstructionType.OnMarketTransfer:
                    case InstructionType.RejectedOnMarket:
                    case InstructionType.Margin:
                        #region OnMarket, RejectedOnmarket & Pledge Upload

                        // cserialnopfx is joined to nserialno left-padded with zeros to 10
                        // characters, so prefix AB and number 42 give AB0000000042. The result
                        // reuses the name Nserialno, but the serial filter from getFilterQuery
                        // sits in the WHERE clause, where Oracle sees the table column nserialno
                        // and not this padded text. Fnchkvalue is called per row with a lookup
                        // key, the firm number and a code, and its results are exposed as
                        // Cclientname and Ccompanyname.
                        sbQuery.Append(" SELECT cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Cclientname,");
                        sbQuery.Append(" Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,");
                        // Verify is an eight-space constant column and 'N' a constant column that
                        // Oracle names after the literal; both are the same in every row.
                        sbQuery.Append(" Nquantity, Cmarkettypedesc, Csettlementno, '        ' AS Verify, 'N', Cmaker, Ntransaction,");
                        sbQuery.Append(" Nsubtransaction");
                        sbQuery.Append(" FROM Tbl906onmarket, Tblmarkettype ");
                        // Firm number and InstructionID are formatted straight into the text;
                        // comparing InstructionID with Nfiletype is what separates on-market,
                        // rejected on-market and margin rows, which share Tbl906onmarket.
                        sbQuery.Append(string.Format(" WHERE Tbl906onmarket.Nfirmnumber = {0} ", user.FirmNumber));
                        sbQuery.Append(string.Format(" AND Tbl906onmarket.Nfiletype ={0}", exportInstruction.InstructionID));
                        // A row qualifies when Cstatusflag is V with Creverify N, or R with
                        // Creverify Y. The same pair of combinations selects exportable rows in
                        // the off-market, inter-settlement, inter-depository and pool branches
                        // here and in the bulk export query, while the pending queries use A, or V
                        // with Creverify Y.
                        sbQuery.Append(" AND ((Tbl906onmarket.Cstatusflag = 'V' AND Creverify = 'N') OR ");
                        sbQuery.Append(" (Tbl906onmarket.Cstatusflag = 'R' AND Creverify = 'Y'))");
                        sbQuery.Append(" AND Tbl906onmarket.Cmarketcode = Tblmarkettype.Cmarketcode");
                        sbQuery.Append(" AND Tbl906onmarket.Cccid = Tblmarkettype.Cccid");
                        sbQuery.Append(" AND Tbl906onmarket.CCCID=TBLMARKETTYPE.CCCID(+) ");
                        #endregion
                        break;
                    case InstructionType.OffMarketTransfer:
                    case InstructionType.RejctOffMarket:
                        #region OffMarket & Rejected OffMarket
                        sbQuery.Append(" SELECT cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Cclientname,");
                        sbQuery.Append(" Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,");
                        // Off-market rows are not joined to a market type table, so single-space
                        // constants stand in for Cmarkettypedesc, Csettlementno and
                        // Ctargetclientid; unlike the on-market branch this one has no 'N' column.
                        sbQuery.Append(" Nquantity, ' ' as Cmarkettypedesc , ' ' as Csettlementno, ' ' as Ctargetclientid, '        ' AS Verify, Cmaker, Ntransaction, Nsubtransaction ");
                        sbQuery.Append(" FROM Tbl904offmarket ");
                        sbQuery.Append(string.Format(" WHERE Tbl904offmarket.Nfirmnumber = {0}", user.FirmNumber));
                        sbQuery.Append(string.Format(" AND Tbl904offmarket.Nfiletype = {0} ", exportInstruction.InstructionID));
                        // The status columns are unqualified here because Tbl904offmarket is the
                        // only table in the FROM list.
                        sbQuery.Append(" AND ((Cstatusflag = 'V' AND Creverify = 'N') OR (Cstatusflag = 'R' AND Creverify = 'Y'))");
                        #endregion
                        break;
                    case InstructionType.InterSettlement:
                        #region Inter Settlement
                        // Inter-settlement rows carry a pool account rather than a client BOID, so
                        // the client name lookup uses Cpoolaccountno; the column order also
                        // differs, with the execution date and ISIN first and the serial number
                        // fourth.
                        sbQuery.Append("	SELECT Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,	");
                        sbQuery.Append("	       cserialnopfx || Lpad(nserialno,10,'0') as Nserialno , Cfrommarketcode, Cfromsettlementno, Cmarkettypedesc, Ctosettlementno, Nquantity,	");
                        sbQuery.Append("	       Cinstructionreferenceno, '        ' AS Verify, Cmaker, Ntransaction, Nsubtransaction,	");
                        sbQuery.Append("	       Cpoolaccountno, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cpoolaccountno) AS Cclientname	");
                        sbQuery.Append("	  FROM Tbl907intersettle, Tblmarkettype	");
                        sbQuery.Append(string.Format("	 WHERE Tbl907intersettle.Nfirmnumber = {0}	", user.FirmNumber));
                        sbQuery.Append(string.Format("	 AND Tbl907intersettle.Nfiletype = {0}	", exportInstruction.InstructionID));
                        sbQuery.Append("	       AND ((Cstatusflag = 'V' AND Creverify = 'N') OR (Cstatusflag = 'R' AND Creverify = 'Y'))	");
                        // The market type description comes from the destination side of the
                        // transfer, matched through Ctomarketcode and Cotherccid.
                        sbQuery.Append("	       AND Tbl907intersettle.Ctomarketcode = Tblmarkettype.Cmarketcode	");
                        sbQuery.Append("	       AND Tbl907intersettle.Cotherccid = Tblmarkettype.Cccid	");
                         sbQuery.Append("           AND Tbl907intersettle.CCCID=TBLMARKETTYPE.CCCID(+) ");
                        #endregion
                        break;
                    case InstructionType.InterDepositoryTransfer:
                        #region Inter Depository
                        // Inter-depository rows return Ctargetclientid in place of the constant
                        // used for off-market rows.
                        sbQuery.Append("	SELECT cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Cclientname,	");
                        sbQuery.Append("	       Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,	");
                        sbQuery.Append("	       Nquantity, Cmarkettypedesc, Csettlementno, Ctargetclientid, '        ' AS Verify, Cmaker,	");
                        sbQuery.Append("	       Ntransaction, Nsubtransaction	");
                        sbQuery.Append("	  FROM Tbl925interdepository, Tblmarkettype	");
                        sbQuery.Append(string.Format("	 WHERE Tbl925interdepository.Nfirmnumber = {0}	", user.FirmNumber));
                        sbQuery.Append(string.Format("	       AND Tbl925interdepository.Nfiletype = {0}	", exportInstruction.InstructionID));
                        sbQuery.Append("	       AND ((Cstatusflag = 'V' AND Creverify = 'N') OR (Cstatusflag = 'R' AND Creverify = 'Y'))	");
                        // Both market type conditions carry (+), so an inter-depository
                        // instruction with no matching market code or Cccid is still returned,
                        // with a null Cmarkettypedesc.
                        sbQuery.Append("	       AND Tbl925interdepository.Cmarketcode = Tblmarkettype.Cmarketcode(+)	");
                        sbQuery.Append("           AND TBL925INTERDEPOSITORY.CCCID=TBLMARKETTYPE.CCCID(+) ");
                        #endregion
                        break;
                    case InstructionType.InternalSettlement:
                    case InstructionType.ForceBuyIn:
                    case InstructionType.ForceSaleOut:
                    case InstructionType.MarkForRejection:
                        #region Internal Settlement, Force Buy, Force sale & Mark for Rejection Upload
                        // Internal settlement, force buy-in, force sale-out and mark-for-rejection
                        // rows all live in Tbl801pooltopool and are separated only by Nfiletype =
                        // InstructionID.
                        sbQuery.Append("	SELECT cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Cclientname,	");
                        sbQuery.Append("	       Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,	");
                        // Decode picks Cccmid when Nfiletype is 801 and Cothercmbpid for any other
                        // file type in this group; either way the column is named CCMID.
                        sbQuery.Append("	       Nquantity, Cmarkettypedesc, Csettlementno, Decode(Nfiletype, 801, Cccmid, Cothercmbpid) as CCMID ,	");
                        sbQuery.Append("	       '        ' AS Verify, Cmaker, Ntransaction, Nsubtransaction, Cothermarketcode,	");
                        sbQuery.Append("	       Cothersettlementno	");
                        sbQuery.Append("	  FROM Tbl801pooltopool, Tblmarkettype	");
                        sbQuery.Append(string.Format("	 WHERE Tbl801pooltopool.Nfirmnumber = {0}", user.FirmNumber));
                        sbQuery.Append(string.Format("	       AND Nfiletype = {0} 	", exportInstruction.InstructionID));
                        sbQuery.Append(" AND ((Cstatusflag = 'V' AND Creverify = 'N') OR (Cstatusflag = 'R' AND Creverify = 'Y'))");
                        // With (+) on both join conditions, pool rows without a market type match
                        // are kept and show a null market description.
                        sbQuery.Append(" AND Tbl801pooltopool.Cmarketcode = Tblmarkettype.Cmarketcode(+)");
                        sbQuery.Append(" AND Tbl801pooltopool.Cccid = Tblmarkettype.Cccid(+)");
                        sbQuery.Append(" AND Tbl801pooltopool.CCCID=TBLMARKETTYPE.CCCID(+) ");
                        #endregion
                        break;

                    case InstructionType.DPAccountClosure:
                    case InstructionType.POAAccountClosure:
                        #region Account Closure
                        // Account closure rows come from one table joined to the reason lookup on
                        // both reason code and Nfiletype, so a reason description matches only
                        // within its own file type. Decode shows Caccountclosureflag Y as Initiate
                        // Closure and every other value, null included, as Do not Initiate
                        // Closure.
                        sbQuery.Append(" Select Cserialnopfx || Lpad(Nserialno, 10, '0') As Nserialno, Cclientboid, ");
                        sbQuery.Append(" Trim(Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid)) As Cclientname, Dexecutiondate, ");
                        sbQuery.Append(" Cotherdpid, Cotherclientboid, Tbltransferreasoncodelookup.Creasondescription, ");
                        sbQuery.Append(" Cdemiseindicatorflag, Decode(Caccountclosureflag, 'Y', 'Initiate Closure', 'Do not Initiate Closure') As CACCOUNTCLOSUREFLAG, ");
                        sbQuery.Append(" ' ' As cVerify, Cmaker, Ntransaction, Nsubtransaction, Cchecker ");
                        sbQuery.Append(" From Tbl940941actransmissionclosure, Tbltransferreasoncodelookup ");
                        sbQuery.Append(" Where Tbl940941actransmissionclosure.Ntransferreasoncode = Tbltransferreasoncodelookup.Nreasoncode  ");
                        sbQuery.Append(" And Tbl940941actransmissionclosure.Nfiletype = Tbltransferreasoncodelookup.Nfiletype ");
                        sbQuery.Append(string.Format(" And Tbl940941actransmissionclosure.Nfirmnumber = {0}", user.FirmNumber));
                        // Only status V rows are listed for closures, with no Creverify condition,
                        // unlike the transfer branches above.
                        sbQuery.Append("  And Tbl940941actransmissionclosure.Cstatusflag = 'V' ");

                        // POAAccountClosure is bound to Nfiletype 940 and DPAccountClosure to 941;
                        // getMaker repeats the same mapping, so the two places have to change
                        // together.
                        if (exportInstruction.instructionType == InstructionType.POAAccountClosure)
                            sbQuery.Append(" And Tbl940941actransmissionclosure.Nfiletype In (940) ");
                        else if (exportInstruction.instructionType == InstructionType.DPAccountClosure)
                            sbQuery.Append(" And Tbl940941actransmissionclosure.Nfiletype In (941) ");
                        #endregion
                        break;
                    case InstructionType.FreezeInstruction:
                    case InstructionType.UnFreezeInstruction:
                        // Freeze and unfreeze share one table; the ternary below sends
                        // FreezeInstruction as Nfiletype 936 and UnFreezeInstruction, the only
                        // other type reaching this case, as 937. t.rowid, Oracle's physical row
                        // address, is also returned with the maker and checker.
                        sbQuery.Append("  select t.cclientboid,");
                        sbQuery.Append("  Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, t.cclientboid) AS Cclientname,");
                        sbQuery.Append("  t.cisincode,");
                        sbQuery.Append("  Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, t.cisincode) AS Ccompanyname,");
                        sbQuery.Append("  t.ddateofissue,");
                        sbQuery.Append("  t.dexecutiondate,");
                        sbQuery.Append("  t.nquantity,");
                        sbQuery.Append("  t.creasondescription as freezedesc,");
                        sbQuery.Append("  r.creasondescription,");
                        sbQuery.Append("  l.cleveldescription,");
                        sbQuery.Append("  t.ntransaction,");
                        sbQuery.Append("  t.cremarks,");
                        sbQuery.Append("  t.cfreezereferenceno,nsubtransaction,");
                        sbQuery.Append("  t.cmaker,t.cchecker,t.rowid");
                        // The level and reason lookups are inner joins, so a freeze row whose
                        // level or reason code has no lookup entry is not listed.
                        sbQuery.Append("  from tbl936937accountfreezeunfreeze t,");
                        sbQuery.Append("  tblfreezeunfreezelevellookup   l,");
                        sbQuery.Append("  tblfreezeunfreezereasonlookup  r");
                        sbQuery.AppendFormat("  where t.nfirmnumber = {0}",user.FirmNumber);
                        sbQuery.Append("  and t.nfreezeunfreezelevel = l.nfreezeunfreezelevel");
                        sbQuery.Append("  and t.nreasoncode = r.nreasoncode");
                        sbQuery.AppendFormat(" and t.nfiletype = {0}", exportInstruction.instructionType == InstructionType.FreezeInstruction ?936:937);
                        // Only status V rows are exported here; the pending list reads the same
                        // table with status A.
                        sbQuery.AppendFormat(" and t.cstatusflag='V' ");
                        break;
                }
                // Filters are appended after every branch, which works because each branch's text
                // ends inside its WHERE clause and every fragment from getFilterQuery begins with
                // AND. The filter names Dexecutiondate, Cmaker, Cbranchcode and Nserialno without
                // a table prefix, so a new branch must select from tables where those names
                // resolve unambiguously.
                sbQuery.Append(getFilterQuery(exportInstruction));
                // The StringBuilder is turned into plain SQL text and executed as a single
                // command.
                DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                ds = CurrentDatabase.ExecuteDataSet(objCommand);
            }
            catch (Exception ex)
            {
                // Errors go to Helper.SendException and are not rethrown in this method; what a
                // caller sees after a failure depends on that helper.
                Helper.SendException(ex);
            }
            // The single SELECT fills the first table of the DataSet.
            return ds.Tables[0];
        }

        /// <summary>
        /// Lists instructions still pending for the same instruction types as getInstructionList:
        /// status A, or status V with Creverify Y. No getFilterQuery filters are applied, the
        /// column list is shorter, and Creverify is returned, which separates the two qualifying
        /// states.
        /// </summary>
        public DataTable getPendingInstructionList(ParametersExportInstruction exportInstruction)
        {
            DataSet ds = null;
            StringBuilder sbQuery = new StringBuilder();

            try
            {
                switch (exportInstruction.instructionType)
                {
                    case InstructionType.OnMarketTransfer:
                    case InstructionType.RejectedOnMarket:
                    case InstructionType.Margin:
                        #region On market
                        // Pending lists start with the client columns and put the padded serial
                        // number near the end, a different order from the export list.
                        sbQuery.Append(" 	SELECT Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Cclientname,	");
                        sbQuery.Append(" 	       Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,	");
                        sbQuery.Append(" 	       Nquantity, Cmarkettypedesc, Csettlementno, cserialnopfx || Lpad(nserialno,10,'0') as Nserialno , Creverify	");
                        sbQuery.Append(" 	  FROM Tbl906onmarket, Tblmarkettype	");
                        sbQuery.Append(string.Format(" 	 WHERE Tbl906onmarket.Nfirmnumber = {0}	", user.FirmNumber));
                        sbQuery.Append(string.Format(" 	       AND Tbl906onmarket.Nfiletype = {0}	", exportInstruction.InstructionID));
                        // Status A rows qualify regardless of Creverify; status V rows qualify
                        // only with Creverify Y, the combination that getInstructionList treats as
                        // not yet exportable.
                        sbQuery.Append(" 	       AND ((Tbl906onmarket.Cstatusflag = 'A') OR	");
                        sbQuery.Append(" 	       (Tbl906onmarket.Cstatusflag = 'V' AND Creverify = 'Y'))	");
                        // Both joins to Tblmarkettype are plain equalities, so pending rows
                        // without a matching market code and Cccid are left out.
                        sbQuery.Append(" 	       AND Tbl906onmarket.Cmarketcode = Tblmarkettype.Cmarketcode	");
                        sbQuery.Append(" 	       AND Tbl906onmarket.Cccid = Tblmarkettype.Cccid	");
                        #endregion
                        break;
                    case InstructionType.OffMarketTransfer:
                    case InstructionType.RejctOffMarket:
                        #region Off market
                        sbQuery.Append(" 	SELECT Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Cclientname,	");
                        sbQuery.Append(" 	       Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,	");
                        sbQuery.Append(" 	       Nquantity, Cmarkettypedesc, Csettlementno, cserialnopfx || Lpad(nserialno,10,'0') as Nserialno , Creverify	");
                        // Unlike the export query for the same table, the pending off-market query
                        // joins Tblmarkettype, so an off-market row must have a matching market
                        // code and Cccid to be listed here.
                        sbQuery.Append(" 	  FROM Tbl904offmarket, Tblmarkettype	");
                        sbQuery.Append(string.Format(" 	 WHERE Tbl904offmarket.Nfirmnumber ={0}	", user.FirmNumber));
                        sbQuery.Append(string.Format(" 	       AND Tbl904offmarket.Nfiletype = {0}	", exportInstruction.InstructionID));
                        sbQuery.Append(" 	       AND ((Tbl904offmarket.Cstatusflag = 'A') OR	");
                        sbQuery.Append(" 	       (Tbl904offmarket.Cstatusflag = 'V' AND Creverify = 'Y'))	");
                        sbQuery.Append(" 	       AND Tbl904offmarket.Cmarketcode = Tblmarkettype.Cmarketcode	");
                        sbQuery.Append(" 	       AND Tbl904offmarket.Cccid = Tblmarkettype.Cccid	");
                        #endregion
                        break;

                    case InstructionType.InterSettlement:
                        #region Inter Settlement
                        // Pending inter-settlement rows match the source market through
                        // Cfrommarketcode and Cccid, while the export query matches the
                        // destination through Ctomarketcode and Cotherccid; the pool account
                        // stands in for the client BOID.
                        sbQuery.Append(" 	SELECT Cpoolaccountno, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cpoolaccountno) AS Cclientname,	");
                        sbQuery.Append(" 	       Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,	");
                        sbQuery.Append(" 	       Nquantity, Cmarkettypedesc, Cfromsettlementno, cserialnopfx || Lpad(nserialno,10,'0') as Nserialno , Creverify	");
                        sbQuery.Append(" 	  FROM Tbl907intersettle, Tblmarkettype	");
                        sbQuery.Append(string.Format(" 	 WHERE Tbl907intersettle.Nfirmnumber = {0}	", user.FirmNumber));
                        sbQuery.Append(string.Format(" 	       AND Tbl907intersettle.Nfiletype = {0}	", exportInstruction.InstructionID));
                        sbQuery.Append(" 	       AND ((Tbl907intersettle.Cstatusflag = 'A') OR	");
                        sbQuery.Append(" 	       (Tbl907intersettle.Cstatusflag = 'V' AND Creverify = 'Y'))	");
                        sbQuery.Append(" 	       AND Tbl907intersettle.Cfrommarketcode = Tblmarkettype.Cmarketcode	");
                        sbQuery.Append(" 	       AND Tbl907intersettle.Cccid = Tblmarkettype.Cccid	");
                        #endregion
                        break;

                    case InstructionType.InterDepositoryTransfer:
                        #region Inter Despository
                        // Pending inter-depository rows need a market type match, whereas the
                        // export query keeps them through an outer join.
                        sbQuery.Append(" 	SELECT Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Cclientname,	");
                        sbQuery.Append(" 	       Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,	");
                        sbQuery.Append(" 	       Nquantity, Cmarkettypedesc, Csettlementno, cserialnopfx || Lpad(nserialno,10,'0') as Nserialno , Creverify	");
                        sbQuery.Append(" 	  FROM Tbl925interdepository, Tblmarkettype	");
                        sbQuery.Append(string.Format(" 	 WHERE Tbl925interdepository.Nfirmnumber = {0}	", user.FirmNumber));
                        sbQuery.Append(string.Format(" 	       AND Tbl925interdepository.Nfiletype = {0}	", exportInstruction.InstructionID));
                        sbQuery.Append(" 	       AND ((Tbl925interdepository.Cstatusflag = 'A') OR	");
                        sbQuery.Append(" 	       (Tbl925interdepository.Cstatusflag = 'V' AND Creverify = 'Y'))	");
                        sbQuery.Append(" 	       AND Tbl925interdepository.Cmarketcode = Tblmarkettype.Cmarketcode	");
                        sbQuery.Append(" 	       AND Tbl925interdepository.Cccid = Tblmarkettype.Cccid	");
                        #endregion
                        break;
                    case InstructionType.InternalSettlement:
                    case InstructionType.ForceBuyIn:
                    case InstructionType.ForceSaleOut:
                    case InstructionType.MarkForRejection:
                        #region Internal Settlement, Force BuyIn, Force sale & Mark for rejection
                        sbQuery.Append(" 	SELECT Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Cclientname,	");
                        sbQuery.Append(" 	       Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,	");
                        // This group also returns Cothercmbpid, Cothermarketcode and
                        // Cothersettlementno, so its table has more columns than the other pending
                        // branches.
                        sbQuery.Append(" 	       Nquantity, Cmarkettypedesc, Csettlementno, cserialnopfx || Lpad(nserialno,10,'0') as Nserialno , Creverify, Cothercmbpid,	");
                        sbQuery.Append(" 	       Cothermarketcode, Cothersettlementno	");
                        sbQuery.Append(" 	  FROM Tbl801pooltopool, Tblmarkettype	");
                        sbQuery.Append(string.Format(" 	 WHERE Tbl801pooltopool.Nfirmnumber = {0}	", user.FirmNumber));
                        sbQuery.Append(string.Format(" 	       AND Nfiletype = {0}	", exportInstruction.InstructionID));
                        sbQuery.Append(" 	       AND ((Tbl801pooltopool.Cstatusflag = 'A') OR	");
                        sbQuery.Append(" 	       (Tbl801pooltopool.Cstatusflag = 'V' AND Creverify = 'Y'))	");
                        sbQuery.Append(" 	       AND Tbl801pooltopool.Cmarketcode = Tblmarkettype.Cmarketcode	");
                        sbQuery.Append(" 	       AND Tbl801pooltopool.Cccid = Tblmarkettype.Cccid	");
                        #endregion
                        break;

                    case InstructionType.FreezeInstruction:
                    case InstructionType.UnFreezeInstruction:
                        // Same freeze and unfreeze query as in getInstructionList apart from the
                        // status flag, which is A here and V there.
                        sbQuery.Append("  select t.cclientboid,");
                        sbQuery.Append("  Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, t.cclientboid) AS Cclientname,");
                        sbQuery.Append("  t.cisincode,");
                        sbQuery.Append("  Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, t.cisincode) AS Ccompanyname,");
                        sbQuery.Append("  t.ddateofissue,");
                        sbQuery.Append("  t.dexecutiondate,");
                        sbQuery.Append("  t.nquantity,");
                        sbQuery.Append("  t.creasondescription as freezedesc,");
                        sbQuery.Append("  r.creasondescription,");
                        sbQuery.Append("  l.cleveldescription,");
                        sbQuery.Append("  t.ntransaction,");
                        sbQuery.Append("  t.cremarks,");
                        sbQuery.Append("  t.cfreezereferenceno,nsubtransaction,");
                        sbQuery.Append("  t.cmaker,t.cchecker,t.rowid");
                        sbQuery.Append("  from tbl936937accountfreezeunfreeze t,");
                        sbQuery.Append("  tblfreezeunfreezelevellookup   l,");
                        sbQuery.Append("  tblfreezeunfreezereasonlookup  r");
                        sbQuery.AppendFormat("  where t.nfirmnumber = {0}", user.FirmNumber);
                        sbQuery.Append("  and t.nfreezeunfreezelevel = l.nfreezeunfreezelevel");
                        sbQuery.Append("  and t.nreasoncode = r.nreasoncode");
                        sbQuery.AppendFormat(" and t.nfiletype = {0}", exportInstruction.instructionType == InstructionType.FreezeInstruction ? 936 : 937);
                        sbQuery.AppendFormat(" and t.cstatusflag='A' ");
                        break;
                }
                // The account closure types have no case in this method's switch, so instead of
                // running the command the method returns an empty DataSet holding one table with
                // no columns and no rows; callers still receive a DataTable object for them.
                if ((exportInstruction.instructionType != InstructionType.POAAccountClosure) &&
                    (exportInstruction.instructionType != InstructionType.DPAccountClosure))
                {
                    DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                    ds = CurrentDatabase.ExecuteDataSet(objCommand);
                }
                else
                {
                    ds = new DataSet();
                    ds.Tables.Add(new DataTable());
                }
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Builds the optional AND clauses that getInstructionList appends. Each condition is
        /// written only when its field is filled, and each goes through AppendLine, so the result
        /// is a series of lines, some of them empty; a parameter set with nothing filled yields
        /// only line breaks, which leave the query unchanged.
        /// </summary>
        private string getFilterQuery(ParametersExportInstruction exportInstruction)
        {
            // A maker or bank code that is null, empty or only whitespace adds no condition;
            // otherwise Cmaker or Cbranchcode must equal the text exactly, after toSqlText has
            // doubled any single quotes.
            StringBuilder sbFilterQuery = new StringBuilder();
            // Serial bounds pass through toSqlNumber, which yields NULL for blank or non-numeric
            // text, and NVL(NULL, Nserialno) then compares the column with itself. With From 100
            // and To empty the clause reads Nserialno >= NVL(100, Nserialno) AND Nserialno <=
            // NVL(NULL, Nserialno), so only the lower bound applies; the clause is skipped only
            // when both bounds are blank.
            try
            {
                // A date condition is added only when ExecutionDate has a value other than
                // DateTime.MinValue. The date is written as dd/MM/yyyy text and read back by
                // to_date with the same mask, which yields midnight, so only rows whose
                // Dexecutiondate is stored with no time of day on that date match.
                sbFilterQuery.AppendLine(exportInstruction.ExecutionDate.HasValue && exportInstruction.ExecutionDate != DateTime.MinValue 
                    ? string.Format(" AND Dexecutiondate = to_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", exportInstruction.ExecutionDate)) 
                    : string.Empty);

                //Maker
                sbFilterQuery.AppendLine(string.IsNullOrWhiteSpace(exportInstruction.Maker) 
                    ? string.Empty : string.Format(" AND Cmaker = '{0}'", toSqlText(exportInstruction.Maker)));

                //Bank Code
                sbFilterQuery.AppendLine(string.IsNullOrWhiteSpace(exportInstruction.BankCode) 
                    ? string.Empty : string.Format(" AND Cbranchcode = '{0}'", toSqlText(exportInstruction.BankCode)));

                //Serial nos
                sbFilterQuery.AppendLine(string.IsNullOrWhiteSpace(exportInstruction.FromSerialNo) && string.IsNullOrWhiteSpace(exportInstruction.ToSerialNo)
                    ? string.Empty : string.Format(" AND Nserialno >= NVL({0}, Nserialno) AND Nserialno <= NVL({1}, Nserialno)", toSqlNumber(exportInstruction.FromSerialNo), toSqlNumber(exportInstruction.ToSerialNo)));
            }
            catch (Exception ex)
            {
                // A failure while building is reported through Helper.SendException, and whatever
                // had been appended before it is still returned.
                Helper.SendException(ex);
            }
            return sbFilterQuery.ToString();
        }

        /// <summary>
        /// Doubles every single quote so the value stays inside the quoted literal it is placed in:
        /// a'b becomes a''b. Null stays null, and string.Format writes null as nothing, leaving an
        /// empty literal ''.
        /// </summary>
        private static string toSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the digits of a parsed long, or the SQL keyword NULL when parsing fails.
        /// long.TryParse accepts surrounding spaces and a leading sign, so " 42 " gives 42 and -7
        /// gives -7, while 12.5, letters, null or a number beyond the long range give NULL, which
        /// getFilterQuery turns into no bound on that side.
        /// </summary>
        private static string toSqlNumber(string value)
        {
            long number;
            return long.TryParse(value, out number) ? number.ToString() : "NULL";
        }

        /// <summary>
        /// Reads ninternettrnid and ninternetinstid from dpnsdl.TBLPARAMETERSET for the user's firm
        /// and returns them unchanged, one row per parameter set row of that firm; nothing is
        /// exported here.
        /// </summary>
        public DataTable chkSpeedEFormat()
        {
            DataSet ds = null;
            StringBuilder sbQuery = new StringBuilder();

            try
            {
                sbQuery.Append(string.Format("select ninternettrnid,ninternetinstid from dpnsdl.TBLPARAMETERSET where nfirmnumber={0}",user.FirmNumber));
                DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                ds = CurrentDatabase.ExecuteDataSet(objCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        #endregion

        /// <summary>
        /// Export Instruction to Files
        /// </summary>
        /// <param name="exportInstruction"></param>
        /// <returns></returns>
        public string ExportInstruction(TempExportInstruction exportInstruction)
        {
            // Result is empty only until Helper.BeginTran returns; the method's output is whatever
            // BeginTran produces, trimmed.
            string Result = string.Empty;
         
            #region Procedure
            // Runs dpnsdl.Sp_Exportinstructions with the export option, firm, file name, the
            // user's DBFileDirectory and the format. Oresult is sized at 10000 characters here,
            // twice the 5000 used by the other procedure calls in this class.
            var cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Exportinstructions");

            CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 10000);
            // Parameter names must match the procedure's argument names; here Imuact carries
            // exportInstruction.Option, while ExportDematRemat puts a file type or a fixed number
            // into the same argument.
            CurrentDatabase.AddInParameter(cmd, "Imuact", DbType.AnsiString, exportInstruction.Option);
            CurrentDatabase.AddInParameter(cmd, "Infirmnumber", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "Icfilename", DbType.AnsiString, exportInstruction.FileName);
            CurrentDatabase.AddInParameter(cmd, "Icdirectory", DbType.AnsiString, user.DBFileDirectory);
            CurrentDatabase.AddInParameter(cmd, "Icformat", DbType.AnsiString, exportInstruction.Format);

            // The callback reads the Oresult output parameter into Result and returns it; Result
            // then takes whatever Helper.BeginTran returns.
            Result = Helper.BeginTran(CurrentDatabase, cmd, () =>
            {
                Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                return Result;
            });
            #endregion
            // Trim removes padding around the procedure's message before it reaches the caller.
            return Result.Trim();
        }

        /// <summary>
        /// Gets the list of Makers to be populated in GUI
        /// </summary>
        public DataTable getMaker(InstructionType instructionType)
        {
            // Lists distinct Cmaker values for the firm from the table behind the chosen
            // instruction type, using the same case grouping as getInstructionList; the column is
            // named maker.
            DataSet ds = null;
            StringBuilder sbQuery = new StringBuilder();

            try
            {
                // Makers are filtered by Nfiletype only for account closures, so grouped types
                // that share a table get the same list: OnMarketTransfer and Margin both see every
                // maker in Tbl906onmarket for the firm.
                switch (instructionType)
                {
                    case InstructionType.OnMarketTransfer:
                    case InstructionType.RejectedOnMarket:
                    case InstructionType.Margin:
                        #region on market
                        // SELECT DISTINCT returns each maker once; rows with a null maker collapse
                        // into a single null row.
                        sbQuery.Append(string.Format(" select distinct( cmaker) as maker from Tbl906onmarket where nfirmnumber= {0} ", user.FirmNumber));
                        #endregion
                        break;

                    case InstructionType.OffMarketTransfer:
                    case InstructionType.RejctOffMarket:
                        #region off market
                        sbQuery.Append(string.Format(" select distinct( cmaker) as maker from tbl904offmarket  where nfirmnumber= {0} ", user.FirmNumber));
                        #endregion
                        break;

                    case InstructionType.InterSettlement:
                        #region inter settlement
                        sbQuery.Append(string.Format(" select distinct( cmaker) as maker from Tbl907intersettle where nfirmnumber= {0} ", user.FirmNumber));
                        #endregion
                        break;

                    case InstructionType.InterDepositoryTransfer:
                        #region inter despository
                        sbQuery.Append(string.Format(" select distinct( cmaker) as maker from Tbl925interdepository where nfirmnumber= {0} ", user.FirmNumber));
                        #endregion
                        break;

                    case InstructionType.InternalSettlement:
                    case InstructionType.ForceBuyIn:
                    case InstructionType.ForceSaleOut:
                    case InstructionType.MarkForRejection:
                        #region buyin,force sale, internal settlement and mark for rejection

                        sbQuery.Append(string.Format(" select distinct( cmaker) as maker from Tbl801pooltopool where nfirmnumber= {0} ", user.FirmNumber));

                        #endregion
                        break;

                    case InstructionType.DPAccountClosure:
                    case InstructionType.POAAccountClosure:
                        #region Account Closure
                        sbQuery.Append(
                            string.Format(" select distinct( cmaker) as maker from Tbl940941actransmissionclosure where nfirmnumber= {0} ",
                                          user.FirmNumber));
                        // Account closure makers are narrowed to Nfiletype 940 for
                        // POAAccountClosure and 941 for DPAccountClosure, matching
                        // getInstructionList.
                        if (instructionType == InstructionType.POAAccountClosure)
                            sbQuery.Append(" And Tbl940941actransmissionclosure.Nfiletype In (940) ");
                        else if (instructionType == InstructionType.DPAccountClosure)
                            sbQuery.Append(" And Tbl940941actransmissionclosure.Nfiletype In (941) ");
                        #endregion
                        break;
                }
                DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                ds = CurrentDatabase.ExecuteDataSet(objCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        #region "Dematerialisation and Rematerialisation..."

        /// <summary>
        /// Gets the demat and remat records
        /// </summary>
        public DataTable getExportRecords(TempExportDematRemat ExportParameters)
        {
            // Returns the records ready for demat, remat or pledge export, choosing the query from
            // ExportParameters.ExportType; each branch has its own column set that includes a
            // constant 'N' column.
            DataSet ds = null;
            StringBuilder sbQuery = new StringBuilder();

            try
            {
                switch (ExportParameters.ExportType)
                {
                    case modTypes.ImportTypes.Dem_Phy_Clt:
                        // Demat rows come from the vwphyshare view with status V only and are
                        // ordered by NTRANSACTION then nsubtransaction; the remat and pledge
                        // branches set no order.
                        sbQuery.Append("Select DENTRYDATE,CDRNNUMBER,CCLIENTBOID,CISINCODE,cCompanyname, ");
                        sbQuery.Append("NQUANTITY,DDISPATCHDATE,NSTARTDISTINCTIVENO, ");
                        sbQuery.Append("NENDDISTINCTIVENO,CFOLIONUMBER,cclientname,NTRANSACTION,'N',csecondholdername,cthirdholdername  ");
                        sbQuery.Append("From vwphyshare ");
                        sbQuery.Append(string.Format("where NFIRMNUMBER={0} ", user.FirmNumber));
                        sbQuery.Append("And CSTATUSFLAG = 'V'");
                        sbQuery.Append("Order By NTRANSACTION,nsubtransaction ");
                        break;
                    case modTypes.ImportTypes.Rem_Phy_Iss_Pri:
                    case modTypes.ImportTypes.Rem_Phy_Clt:
                        // Both remat types read tblremat and differ only in the FileType sent as
                        // Nfiletype.
                        sbQuery.Append("Select DENTRYDATE,NRRNNUMBER,CRRFNUMBER,CCLIENTBOID,CISINCODE,  ");
                        sbQuery.Append("dpnsdl.fnchkvalue('Isin',NFIRMNUMBER ,CISINCODE) ccompanyname,  ");
                        // Decode shows NTYPEOFSECURITIES codes 1 to 5 as text and gives null for
                        // any other code; ctypeoflot M shows as Market Lot and every other value,
                        // null included, as Jumbo.
                        sbQuery.Append("DeCode(NTYPEOFSECURITIES,1,'Equity',2,'Debentures',3,'Bonds',4,'Units',5,'Others') as NTYPEOFSECURITIES, ");
                        sbQuery.Append("NQUANTITY,DeCode(ctypeoflot,'M','Market Lot','Jumbo') as ctypeoflot, ");
                        sbQuery.Append("NTRANSACTION,'N', dpnsdl.fnchkvalue('Clmast', NFIRMNUMBER,CCLIENTBOID) CCLIENTNAME, csecondholder,cthirdholder ");
                        sbQuery.Append("From tblremat ");
                        // EntryDate is formatted dd/MM/yyyy into the text and read back with
                        // to_date, so only rows whose DENTRYDATE has no time of day on that date
                        // match; firm, status V and FileType narrow the rows further.
                        sbQuery.Append(string.Format("where NFIRMNUMBER={0} and  DENTRYDATE=to_date('{1:dd/MM/yyyy}','dd/mm/yyyy') And CSTATUSFLAG = 'V' And Nfiletype = {2} ", user.FirmNumber, ExportParameters.EntryDate, ExportParameters.FileType));

                        sbQuery.Append("And CSTATUSFLAG = 'V'");
                        break;
                    case modTypes.ImportTypes.Pledge:
                        // Pledge rows use the same status pair as instruction export, V with
                        // Creverify N or R with Creverify Y, for the given FileType; Nserialno is
                        // returned as stored, without the prefix and padding used for instruction
                        // serials.
                        sbQuery.Append("SELECT Nserialno, Ddateofpledge, Cpledgorboid,  ");
                        sbQuery.Append("TRIM(Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cpledgorboid)) AS Cclientname,  ");
                        sbQuery.Append("TRIM(Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode)) AS Cisinname, Cisincode, Nquantity, ");
                        sbQuery.Append("Cpledgeedpid, Cpledgeeclientid, Cagreementno, Norderrefno, Dpledgereleasedate, Cmaker,Ntransaction, Nsubtransaction, 'N' ");
                        sbQuery.Append("FROM Tblpledgedtl ");
                        sbQuery.Append(string.Format("where Nfirmnumber={0} AND ((Cstatusflag = 'V' And Creverify = 'N') Or (Cstatusflag = 'R' And Creverify = 'Y')) AND Nfiletype={1}", user.FirmNumber, ExportParameters.FileType));
                        break;
                }

                DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                ds = CurrentDatabase.ExecuteDataSet(objCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Export remat/demat notes
        /// </summary>
        /// <returns></returns>
        public string ExportDematRemat(TempExportDematRemat exportParamter)
        {
            // Chooses the Imuact value by export type and otherwise sends
            // dpnsdl.Sp_Exportinstructions the same arguments as ExportInstruction, with Icformat
            // always N and Oresult sized at 5000.
            string Result = string.Empty;
            DbCommand cmd = null;

            switch (exportParamter.ExportType)
            {
                case modTypes.ImportTypes.Dem_Phy_Clt:
                    #region Dematerialisation
                    // Demat sends the fixed Imuact 901, given as an int to an AnsiString
                    // parameter; the remat and pledge branches send FileType converted to a
                    // string.
                    cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Exportinstructions");
                    CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
                    CurrentDatabase.AddInParameter(cmd, "Imuact", DbType.AnsiString, 901);
                    CurrentDatabase.AddInParameter(cmd, "Infirmnumber", DbType.Int32, user.FirmNumber);
                    CurrentDatabase.AddInParameter(cmd, "Icfilename", DbType.AnsiString, Convert.ToString(exportParamter.FileName));
                    CurrentDatabase.AddInParameter(cmd, "Icdirectory", DbType.AnsiString, user.DBFileDirectory);
                    CurrentDatabase.AddInParameter(cmd, "Icformat", DbType.AnsiString, "N");
                    #endregion
                    break;

                case modTypes.ImportTypes.Rem_Phy_Iss_Pri:
                case modTypes.ImportTypes.Rem_Phy_Clt:
                    #region Rematerialisation
                    // Both remat import types share one command; only FileType tells them apart in
                    // the procedure call.
                    cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Exportinstructions");
                    CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
                    CurrentDatabase.AddInParameter(cmd, "Imuact", DbType.AnsiString, Convert.ToString(exportParamter.FileType));
                    CurrentDatabase.AddInParameter(cmd, "Infirmnumber", DbType.Int32, user.FirmNumber);
                    CurrentDatabase.AddInParameter(cmd, "Icfilename", DbType.AnsiString, Convert.ToString(exportParamter.FileName));
                    CurrentDatabase.AddInParameter(cmd, "Icdirectory", DbType.AnsiString, user.DBFileDirectory);
                    CurrentDatabase.AddInParameter(cmd, "Icformat", DbType.AnsiString, "N");
                    #endregion
                    break;
                case modTypes.ImportTypes.Pledge:
                    // Pledge builds a parameter set identical to remat; the two branches differ
                    // only in which ExportType reaches them.
                    cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Exportinstructions");
                    CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
                    CurrentDatabase.AddInParameter(cmd, "Imuact", DbType.AnsiString, Convert.ToString(exportParamter.FileType));
                    CurrentDatabase.AddInParameter(cmd, "Infirmnumber", DbType.Int32, user.FirmNumber);
                    CurrentDatabase.AddInParameter(cmd, "Icfilename", DbType.AnsiString, Convert.ToString(exportParamter.FileName));
                    CurrentDatabase.AddInParameter(cmd, "Icdirectory", DbType.AnsiString, user.DBFileDirectory);
                    CurrentDatabase.AddInParameter(cmd, "Icformat", DbType.AnsiString, "N");
                    break;
            }

            // Whichever branch built cmd, the result text comes from Oresult through the BeginTran
            // callback and is trimmed before returning.
            Result = Helper.BeginTran(CurrentDatabase, cmd, () =>
            {
                Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                return Result;
            });
            return Result.Trim();
        }

        /// <summary>
        /// Gets the list of Entry dates to populate in GUI
        /// </summary>
        public DataTable getRematEntryDate()
        {
            // Lists each distinct dentrydate in dpnsdl.TBLREMATSHARES for the firm under the
            // column name dates; there is no ORDER BY, so the order is whatever Oracle returns.
            DataSet ds = null;
            StringBuilder sbQuery = new StringBuilder();

            try
            {
                sbQuery.Append(string.Format("select distinct(dentrydate) as dates from dpnsdl.TBLREMATSHARES where nfirmnumber={0} ", user.FirmNumber));
                DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                ds = CurrentDatabase.ExecuteDataSet(objCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        #endregion

        #region "Export DIS"

        /// <summary>
        /// Exports DIS slips through dpnsdl.Sp_Dismasterupload for book and slip number ranges and
        /// an issue date range, writing into the user's DBFileDirectory. The value sent as imuact
        /// is the slip prefix when a prefix or a starting slip number is given, otherwise 99, and a
        /// slip type of All is sent as an empty tag.
        /// </summary>
        public string ExportDIS(modDisExport vDisExport)
        {
            string Result = String.Empty;
            string vDisType = string.Empty;

            // If only nFromSlipNo is set and the prefix is blank, vDisType becomes that blank
            // prefix rather than 99; 99 is sent only when both the prefix and the starting slip
            // number are missing.
            if (!string.IsNullOrWhiteSpace(vDisExport.cSlipPreFix) || vDisExport.nFromSlipNo.HasValue)
                vDisType = vDisExport.cSlipPreFix;// As SlipPrefix are only numeric/ "00" no issues
            else
                vDisType = "99";

            // Empty DisType exports both original and work copies
            if (vDisExport.cDisType == "All")
                vDisExport.cDisType = string.Empty;

            #region EXPORT DIS
            Result = string.Empty;

            // The procedure name is resolved in the dpnsdl schema; imuact receives vDisType, and
            // the slip type travels separately in icslipbooktag.
            var cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Dismasterupload");

            CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
            CurrentDatabase.AddInParameter(cmd, "imuact", DbType.AnsiString, vDisType);
            CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);
            // Book numbers and slip numbers are passed unchanged as Int32 parameters, from and to
            // bounds in separate arguments.
            CurrentDatabase.AddInParameter(cmd, "inbooknofrom", DbType.Int32, vDisExport.nFromBookNo);
            CurrentDatabase.AddInParameter(cmd, "inbooknoto", DbType.Int32, vDisExport.nToBookNo);
            CurrentDatabase.AddInParameter(cmd, "inslipnofrom", DbType.Int32, vDisExport.nFromSlipNo);
            CurrentDatabase.AddInParameter(cmd, "inslipnoto", DbType.Int32, vDisExport.nToSlipNo);
            // Issue dates are sent as dd/MM/yyyy strings rather than date parameters, so the
            // procedure must read that format.
            CurrentDatabase.AddInParameter(cmd, "idissuedonfrom", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vDisExport.dFromDate));
            CurrentDatabase.AddInParameter(cmd, "idissuedonto", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vDisExport.dToDate));
            CurrentDatabase.AddInParameter(cmd, "icfiledirectory", DbType.AnsiString, user.DBFileDirectory);
            // icslipbooktag receives cDisType after the All-to-empty change above, and
            // icexporttype passes CEXPORTTYPE straight through.
            CurrentDatabase.AddInParameter(cmd, "icslipbooktag", DbType.AnsiString, vDisExport.cDisType);
            CurrentDatabase.AddInParameter(cmd, "icexporttype", DbType.AnsiString, vDisExport.CEXPORTTYPE);
            

            // The trimmed Oresult text is returned as it is; this method applies no success check
            // of its own.
            Result = Helper.BeginTran(CurrentDatabase, cmd, () =>
            {
                Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                    return Result;
            });
            #endregion

            return Result.Trim();
        }

        #endregion

        #region "Export Holding"

        /// <summary>
        /// Runs dpnsdl.Sp_Exportholding for one holding date and segment account, writing a file
        /// named ExportHldg into the user's DBFileDirectory. POA clients are sent as mode P and all
        /// others as T. On success the caller gets the file name with 99 in front, 99ExportHldg;
        /// otherwise it gets the procedure's text.
        /// </summary>
        public string ExportHolding(DateTime vHoldingDate, string vSegmentAc, bool vIsPOAClient)
        {
            string Result = String.Empty;
            string vFilename = "ExportHldg";
            string vPOAType = string.Empty;

            if (vIsPOAClient)
                vPOAType = "P";
            else
                vPOAType = "T";

            #region Export Holding
            Result = string.Empty;

            // Oresult is declared with room for 5000 characters of result or error text.
            var cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Exportholding");

            CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
            CurrentDatabase.AddInParameter(cmd, "Imuact", DbType.AnsiString, vPOAType);
            CurrentDatabase.AddInParameter(cmd, "Infirmnumber", DbType.Int32, user.FirmNumber);
            // This holding export also sends the user's login name as Icusername, which
            // ExportODINHolding does not.
            CurrentDatabase.AddInParameter(cmd, "Icusername", DbType.AnsiString, user.LoginName);
            // The holding date is sent as dd/MM/yyyy text built by DateTime.ToString, so any time
            // of day in vHoldingDate is dropped.
            CurrentDatabase.AddInParameter(cmd, "Idholdingdate", DbType.AnsiString, vHoldingDate.ToString("dd/MM/yyyy"));
            CurrentDatabase.AddInParameter(cmd, "Icsegmentac", DbType.AnsiString, vSegmentAc);
            CurrentDatabase.AddInParameter(cmd, "Icfiledirectory", DbType.AnsiString, user.DBFileDirectory);
            CurrentDatabase.AddInParameter(cmd, "Icoutfile", DbType.AnsiString, vFilename);


            Result = Helper.BeginTran(CurrentDatabase, cmd, () =>
            {
                Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                    return Result;
            });

            // ExceptionFormating.HasError judges success from the Oresult text; only when it
            // reports no error is Result replaced by 99 plus the file name, so an error message
            // passes through unchanged.
            if (!ExceptionFormating.HasError(Result))
                Result = "99" + vFilename;
            #endregion

            return Result.Trim();
        }

        #endregion

        #region "Export to Miles"
        /// <summary>
        /// Exports transactions for a group code and date range through dpnsdl.Sp_Expmilestran into
        /// vOutputFileName. vTranType must be exactly "On Market" to send On; any other text,
        /// including different casing or null, sends Off.
        /// </summary>
        public string ExportTranMiles(string vGroupcode, DateTime vStartDate, DateTime vEndDate, string vTranType, string vOutputFileName)
        {
            string Result = String.Empty;
            string vType = string.Empty;

            if (vTranType == "On Market")
                vType = "On";
            else
                vType = "Off";

            #region Export Transaction
            Result = string.Empty;

            // The procedure writes into user.DBFileDirectory under the caller's vOutputFileName.
            var cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Expmilestran");

            CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
            CurrentDatabase.AddInParameter(cmd, "Imuact", DbType.AnsiString, vType);
            CurrentDatabase.AddInParameter(cmd, "Infirmnumber", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "Icgroupcode", DbType.AnsiString, vGroupcode);
            // Both range ends go as dd/MM/yyyy strings in Idfromdate and Idtodate.
            CurrentDatabase.AddInParameter(cmd, "Idfromdate", DbType.AnsiString, vStartDate.ToString("dd/MM/yyyy"));
            CurrentDatabase.AddInParameter(cmd, "Idtodate", DbType.AnsiString, vEndDate.ToString("dd/MM/yyyy"));
            CurrentDatabase.AddInParameter(cmd, "Icfiledirectory", DbType.AnsiString, user.DBFileDirectory);
            CurrentDatabase.AddInParameter(cmd, "Icoutfile", DbType.AnsiString, vOutputFileName);


            Result = Helper.BeginTran(CurrentDatabase, cmd, () =>
            {
                Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                return Result;
            });


            // On success the caller receives 99 followed by vOutputFileName, for example 99trades
            // for a file named trades; otherwise the procedure's text is returned.
            if (!ExceptionFormating.HasError(Result))
                Result = "99" + vOutputFileName;
            #endregion

            return Result.Trim();
        }

        /// <summary>
        /// Exports holdings for a group code on one date through dpnsdl.Sp_Expmileshold, following
        /// the same success rule as ExportTranMiles: 99 plus vOutputFileName when HasError reports
        /// nothing, the procedure's text otherwise.
        /// </summary>
        public string ExportHoldingMiles(string vGroupcode, DateTime vHolding, string vOutputFileName)
        {
            string Result = String.Empty;

            #region Export Transaction
            Result = string.Empty;

            var cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Expmileshold");

            CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
            CurrentDatabase.AddInParameter(cmd, "Imuact", DbType.AnsiString, "");
            CurrentDatabase.AddInParameter(cmd, "Infirmnumber", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "Icgroupcode", DbType.AnsiString, vGroupcode);
            // Only a single holding date is sent, formatted dd/MM/yyyy, with no range.
            CurrentDatabase.AddInParameter(cmd, "Idholdingdate", DbType.AnsiString, vHolding.ToString("dd/MM/yyyy"));
            CurrentDatabase.AddInParameter(cmd, "Icfiledirectory", DbType.AnsiString, user.DBFileDirectory);
            CurrentDatabase.AddInParameter(cmd, "Icoutfile", DbType.AnsiString, vOutputFileName);


            Result = Helper.BeginTran(CurrentDatabase, cmd, () =>
            {
                Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                return Result;
            });


            if (!ExceptionFormating.HasError(Result))
                Result = "99" + vOutputFileName;
            #endregion

            return Result.Trim();
        }
        #endregion

        #region Bulk Export

        /// <summary>
        /// Returns exportable rows of every kind in one table: on-market, off-market or CL,
        /// inter-settlement, inter-depository, pool, pledge, demat and remat, stacked with UNION
        /// ALL and tagged by the first column Cinttype. Two common table expressions come first:
        /// Tblcl holds client names for the firm, optionally narrowed to one branch, and Tblis
        /// holds one company description per ISIN code.
        /// </summary>
        public DataTable getBulkExportInstruction(string vBranchCode, bool IsExportAll)
        {
            DataSet ds = null;
            StringBuilder sbQuery = new StringBuilder();

            try
            {
                // Tblcl keeps the firm's clients and, when vBranchCode is not blank, only those
                // whose trimmed cbranchcode equals it; every branch that inner joins Tblcl
                // therefore drops instructions of clients outside that branch.
                sbQuery.Append("With Tblcl As ");
                sbQuery.AppendFormat(" (Select Cclientboid As Cboid, Trim(Cclientname) As Cclientname From Tblclmast Where Nfirmnumber = {0} ", user.FirmNumber);
                if (!string.IsNullOrWhiteSpace(vBranchCode))
                    sbQuery.AppendFormat("   And trim(cbranchcode) = '{0}' ", toSqlText(vBranchCode));
                sbQuery.Append(" ),");
                // Tblis builds each description from company name, short name, security
                // description and, for Ccompanyunderlwb 01 or 02, a status phrase, joined by
                // single spaces; Replace then turns every comma into a space, so the description
                // never contains a comma.
                sbQuery.Append("Tblis As ");
                sbQuery.Append(" (Select Tblisin.Cisincode As Cisin, ");
                sbQuery.Append("         Replace(Trim(Tblisin.Ccompanyname) || ' ' || Trim(Tblisin.Cisinshortname) || ' ' || ");
                sbQuery.Append("                  Trim(Tblsecuritytype.Csecuritydescription) || ' ' || Decode(Ccompanyunderlwb, '01', 'Under Liquidation/winding-up', '02', 'Reference to BIFR and winding up petition filed', ' '), ");
                sbQuery.Append("                  ',', ");
                sbQuery.Append("                  ' ') As Ccompanyname ");
                sbQuery.Append("    From Tblisin, Tblsecuritytype ");
                // Tblisin joins Tblsecuritytype on both main type and subtype, so an ISIN whose
                // type pair has no row there is absent from Tblis, and branches joining Tblis drop
                // its instructions.
                sbQuery.Append("   Where Tblisin.Nsecuritytype = Tblsecuritytype.Nsecuritymaintype ");
                sbQuery.Append("     And Tblisin.Nsecuritysubtype = Tblsecuritytype.Nsecuritysubtype) ");

                // Every UNION ALL branch must return the same number of columns in the same order
                // with compatible types, and the result takes its column names from this first
                // branch; a new column therefore has to be added at the same position in all eight
                // branches, with a placeholder where a kind has no such value.
                sbQuery.Append("Select 'On' As Cinttype, cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Cclientname, Dexecutiondate, Cisincode, ");
                sbQuery.Append("       Ccompanyname, Nquantity, Cmarkettypedesc As Frmrkt, Csettlementno As Frsett, ' ' As Tomrkt, ");
                sbQuery.Append("       ' ' As Tosett, ' ' As Trclid, '        ' As Verify, Cmaker, Ntransaction, Nsubtransaction ");
                // These placeholders fill the pledge, demat and remat fields for instruction rows.
                // Oracle treats '' as NULL, so the '' placeholders come back as null while the ' '
                // placeholders come back as one space.
                sbQuery.Append(",'' as Cpledgeedpid,'' as Cpledgeeclientid,'' as Cagreementno,0 as Norderrefno,null as Dpledgereleasedate ");
                sbQuery.Append(",' ' as CDRNNUMBER,0 as NSTARTDISTINCTIVENO,0 as NENDDISTINCTIVENO,' ' as CFOLIONUMBER,' ' as csecondholdername,' ' as cthirdholdername");
                sbQuery.Append(", 0 as NRRNNUMBER,' ' as CRRFNUMBER, ' ' as NTYPEOFSECURITIES, ' ' as ctypeoflot ");
                sbQuery.Append("  From Tbl906onmarket t, Tblmarkettype, Tblcl, Tblis ");
                sbQuery.Append(" Where t.Cclientboid = Tblcl.Cboid ");
                sbQuery.Append("   And t.Cisincode = Tblis.Cisin ");
                sbQuery.Append("   And t.Cmarketcode = Tblmarkettype.Cmarketcode ");
                sbQuery.Append("   And t.Cccid = Tblmarkettype.Cccid ");
                sbQuery.AppendFormat("   And Nfirmnumber = {0} ", user.FirmNumber);
                // Instructions of the dated kinds are included only when Dexecutiondate is today
                // or later, Trunc(Sysdate) being midnight of the database server's current day;
                // the pledge, demat and remat branches have no date condition.
                sbQuery.Append("   And Dexecutiondate >= Trunc(Sysdate) ");
                sbQuery.Append("   And ((Cstatusflag = 'V' And Creverify = 'N') Or (Cstatusflag = 'R' And Creverify = 'Y')) ");
                sbQuery.Append("Union All ");
                // Off-market rows are tagged CL when the trimmed Cslipbooktag is L or LN and Off
                // otherwise. A null tag makes NOT IN unknown rather than true, so it falls to the
                // Else and is tagged CL.
                sbQuery.Append("Select Case ");
                sbQuery.Append("            When Trim(Cslipbooktag) Not In ('L', 'LN') Then ");
                sbQuery.Append("             'Off' ");
                sbQuery.Append("            Else ");
                sbQuery.Append("             'CL' ");
                sbQuery.Append("        End As Cinttype, cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Cclientname, Dexecutiondate, Cisincode, ");
                sbQuery.Append("       Ccompanyname, Nquantity, ' ' As Frmrkt, ' ' As Frsett, ' ' As Tomrkt, ' ' As Tosett, ");
                sbQuery.Append("       ' ' As Trclid, '        ' As Verify, Cmaker, Ntransaction, Nsubtransaction ");
                sbQuery.Append(",'' as Cpledgeedpid,'' as Cpledgeeclientid,'' as Cagreementno,0 as Norderrefno,null as Dpledgereleasedate ");
                sbQuery.Append(",' ' as CDRNNUMBER,0 as NSTARTDISTINCTIVENO,0 as NENDDISTINCTIVENO,' ' as CFOLIONUMBER,' ' as csecondholdername,' ' as cthirdholdername");
                sbQuery.Append(", 0 as NRRNNUMBER,' ' as CRRFNUMBER, ' ' as NTYPEOFSECURITIES, ' ' as ctypeoflot ");
                sbQuery.Append("  From Tbl904offmarket t, Tblcl, Tblis ");
                sbQuery.Append(" Where t.Cclientboid = Tblcl.Cboid ");
                sbQuery.Append("   And t.Cisincode = Tblis.Cisin ");
                sbQuery.AppendFormat("   And Nfirmnumber = {0} ", user.FirmNumber);
                // Only Nfiletype 904 is taken from Tbl904offmarket; rows with any other file type
                // in that table are not part of the bulk export.
                sbQuery.Append("   And Nfiletype = 904 ");
                sbQuery.Append("   And Dexecutiondate >= Trunc(Sysdate) ");
                sbQuery.Append("   And ((Cstatusflag = 'V' And Creverify = 'N') Or (Cstatusflag = 'R' And Creverify = 'Y')) ");
                sbQuery.Append("Union All ");
                // Inter-settlement joins Tblmarkettype twice: as the source market through
                // Cfrommarketcode and Cccid, and under the alias Tblmarkettypeto as the
                // destination through Ctomarketcode and Cotherccid, producing both Frmrkt and
                // Tomrkt.
                sbQuery.Append("Select 'IS', cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cpoolaccountno As Cclientboid, Cclientname, Dexecutiondate, Cisincode, ");
                sbQuery.Append("       Ccompanyname, Nquantity, Tblmarkettype.Cmarkettypedesc As Frmrkt, Cfromsettlementno As Frsett, ");
                sbQuery.Append("       Tblmarkettypeto.Cmarkettypedesc As Tomrkt, Ctosettlementno As Tosett, ' ' As Trclid, ");
                sbQuery.Append("       '        ' As Verify, Cmaker, Ntransaction, Nsubtransaction ");
                sbQuery.Append(",'' as Cpledgeedpid,'' as Cpledgeeclientid,'' as Cagreementno,0 as Norderrefno,null as Dpledgereleasedate ");
                sbQuery.Append(",' ' as CDRNNUMBER,0 as NSTARTDISTINCTIVENO,0 as NENDDISTINCTIVENO,' ' as CFOLIONUMBER,' ' as csecondholdername,' ' as cthirdholdername");
                sbQuery.Append(", 0 as NRRNNUMBER,' ' as CRRFNUMBER, ' ' as NTYPEOFSECURITIES, ' ' as ctypeoflot ");
                sbQuery.Append("  From Tbl907intersettle t, Tblmarkettype, Tblmarkettype Tblmarkettypeto, Tblcl, Tblis ");
                sbQuery.Append(" Where t.Cpoolaccountno = Tblcl.Cboid ");
                sbQuery.Append("   And t.Cisincode = Tblis.Cisin ");
                sbQuery.Append("   And t.Cfrommarketcode = Tblmarkettype.Cmarketcode ");
                sbQuery.Append("   And t.Cccid = Tblmarkettype.Cccid ");
                sbQuery.Append("   And t.Ctomarketcode = Tblmarkettypeto.Cmarketcode ");
                sbQuery.Append("   And t.Cotherccid = Tblmarkettypeto.Cccid ");
                sbQuery.AppendFormat("   And Nfirmnumber = {0} ", user.FirmNumber);
                sbQuery.Append("   And Dexecutiondate >= Trunc(Sysdate) ");
                sbQuery.Append("   And ((Cstatusflag = 'V' And Creverify = 'N') Or (Cstatusflag = 'R' And Creverify = 'Y')) ");
                sbQuery.Append("Union All ");
                sbQuery.Append("Select 'ID', cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Cclientname, Dexecutiondate, Cisincode, Ccompanyname, Nquantity, ");
                sbQuery.Append("       Cmarkettypedesc As Frmrkt, Csettlementno As Frsett, ' ' As Tomrkt, ' ' As Tosett, ");
                sbQuery.Append("       Ctargetclientid As Trclid, '        ' As Verify, Cmaker, Ntransaction, Nsubtransaction ");
                sbQuery.Append(",'' as Cpledgeedpid,'' as Cpledgeeclientid,'' as Cagreementno,0 as Norderrefno,null as Dpledgereleasedate ");
                sbQuery.Append(",' ' as CDRNNUMBER,0 as NSTARTDISTINCTIVENO,0 as NENDDISTINCTIVENO,' ' as CFOLIONUMBER,' ' as csecondholdername,' ' as cthirdholdername");
                sbQuery.Append(", 0 as NRRNNUMBER,' ' as CRRFNUMBER, ' ' as NTYPEOFSECURITIES, ' ' as ctypeoflot ");
                sbQuery.Append("  From Tbl925interdepository t, Tblmarkettype, Tblcl, Tblis ");
                sbQuery.Append(" Where t.Cclientboid = Tblcl.Cboid ");
                sbQuery.Append("   And t.Cisincode = Tblis.Cisin ");
                // Inter-depository rows outer join Tblmarkettype, so a row without a market type
                // is kept with a null Frmrkt; only Nfiletype 925 is taken.
                sbQuery.Append("   And t.Cmarketcode = Tblmarkettype.Cmarketcode(+) ");
                sbQuery.Append("   And t.Cccid = Tblmarkettype.Cccid(+) ");
                sbQuery.AppendFormat("   And Nfirmnumber = {0} ", user.FirmNumber);
                sbQuery.Append("   And Nfiletype = 925 ");
                sbQuery.Append("   And Dexecutiondate >= Trunc(Sysdate) ");
                sbQuery.Append("   And ((Cstatusflag = 'V' And Creverify = 'N') Or (Cstatusflag = 'R' And Creverify = 'Y')) ");
                sbQuery.Append("Union All ");
                sbQuery.Append("Select 'PP', cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Cclientname, Dexecutiondate, Cisincode, Ccompanyname, Nquantity, ");
                sbQuery.Append("       Cmarkettypedesc As Frmrkt, Csettlementno As Frsett, ' ' As Tomrkt, ' ' As Tosett, ");
                // Pool rows always show Cccmid as Trclid, whereas getInstructionList switches
                // between Cccmid and Cothercmbpid on Nfiletype 801.
                sbQuery.Append("       Cccmid As Trclid, '        ' As Verify, Cmaker, Ntransaction, Nsubtransaction ");
                sbQuery.Append(",'' as Cpledgeedpid,'' as Cpledgeeclientid,'' as Cagreementno,0 as Norderrefno,null as Dpledgereleasedate ");
                sbQuery.Append(",' ' as CDRNNUMBER,0 as NSTARTDISTINCTIVENO,0 as NENDDISTINCTIVENO,' ' as CFOLIONUMBER,' ' as csecondholdername,' ' as cthirdholdername");
                sbQuery.Append(", 0 as NRRNNUMBER,' ' as CRRFNUMBER, ' ' as NTYPEOFSECURITIES, ' ' as ctypeoflot ");
                sbQuery.Append("  From Tbl801pooltopool t, Tblmarkettype, Tblcl, Tblis ");
                sbQuery.Append(" Where t.Cclientboid = Tblcl.Cboid ");
                sbQuery.Append("   And t.Cisincode = Tblis.Cisin ");
                sbQuery.Append("   And t.Cmarketcode = Tblmarkettype.Cmarketcode ");
                sbQuery.Append("   And t.Cccid = Tblmarkettype.Cccid ");
                sbQuery.AppendFormat("   And Nfirmnumber = {0} ", user.FirmNumber);
                // Pool rows of Nfiletype 801, 934 and 935 are included.
                sbQuery.Append("   And Nfiletype In (801, 934, 935) ");
                sbQuery.Append("   And Dexecutiondate >= Trunc(Sysdate) ");
                sbQuery.Append("   And ((Cstatusflag = 'V' And Creverify = 'N') Or (Cstatusflag = 'R' And Creverify = 'Y')) ");
                sbQuery.Append("Union All ");
                // Pledge rows convert the numeric Nserialno with To_Char so the column type
                // matches the text serials of the other branches, and ddateofpledge fills the
                // execution date column.
                sbQuery.Append("Select 'PL', To_Char(Nserialno) as Nserialno, Cpledgorboid As Cclientboid, Cclientname, ");
                sbQuery.Append(" ddateofpledge As Dexecutiondate, Cisincode, Ccompanyname, Nquantity,");
                sbQuery.Append(" ' ' As Frmrkt, '' As Frsett, '' As Tomrkt,");
                sbQuery.Append(" '' As Tosett, '' As Trclid, '        ' As Verify, Cmaker,");
                sbQuery.Append("  Ntransaction, Nsubtransaction,Cpledgeedpid,Cpledgeeclientid,Cagreementno,Norderrefno, Dpledgereleasedate ");
                sbQuery.Append(",' ' as CDRNNUMBER,0 as NSTARTDISTINCTIVENO,0 as NENDDISTINCTIVENO,' ' as CFOLIONUMBER,' ' as csecondholdername,' ' as cthirdholdername");
                sbQuery.Append(", 0 as NRRNNUMBER,' ' as CRRFNUMBER, ' ' as NTYPEOFSECURITIES, ' ' as ctypeoflot ");
                sbQuery.Append(" From Tblpledgedtl t, Tblcl, Tblis");
                // Tblcl is outer joined for pledges, so a pledge is kept with a null client name
                // even when its pledgor is outside the chosen branch or missing from Tblclmast.
                sbQuery.Append(" Where t.Cpledgorboid = Tblcl.Cboid(+)");
                sbQuery.Append("  And t.Cisincode = Tblis.Cisin");
                sbQuery.AppendFormat("  And t.Nfirmnumber = {0}", user.FirmNumber);
                sbQuery.Append("  And ((t.Cstatusflag = 'V' And t.Creverify = 'N') Or (t.Cstatusflag = 'R' And t.Creverify = 'Y'))");
                sbQuery.Append("Union All ");
                // Demat rows read vwphyshare directly without Tblcl or Tblis, so the branch filter
                // does not apply to them; DENTRYDATE fills the execution date and the serial
                // number is a single space.
                sbQuery.Append(" Select 'DM',' ' Nserialno, Cclientboid, Cclientname, DENTRYDATE as Dexecutiondate,Cisincode,Ccompanyname, ");
                sbQuery.Append("  Nquantity, ' ' As Frmrkt,' ' As Frsett,' ' As Tomrkt,' ' As Tosett, ' ' As Trclid, '        ' As Verify, Cmaker,");
                sbQuery.Append(" Ntransaction, Nsubtransaction, '' as Cpledgeedpid, '' as Cpledgeeclientid, '' as Cagreementno, 0 as Norderrefno,null as Dpledgereleasedate,");
                sbQuery.Append("CDRNNUMBER, NSTARTDISTINCTIVENO, NENDDISTINCTIVENO, CFOLIONUMBER,csecondholdername, cthirdholdername");
                sbQuery.Append(", 0 as NRRNNUMBER,' ' as CRRFNUMBER, ' ' as NTYPEOFSECURITIES, ' ' as ctypeoflot ");
                sbQuery.Append(" From vwphyshare t ");
                sbQuery.AppendFormat("  Where t.Nfirmnumber = {0} And t.Cstatusflag = 'V' ", user.FirmNumber);
                sbQuery.Append("   Union All ");
                // Remat rows come from tblremat with Nfiletype 902 only; names come from
                // Fnchkvalue instead of the CTEs, Nsubtransaction is fixed at 0, and the holder
                // and type columns are renamed to the names the first branch established.
                sbQuery.Append(" Select 'RM', ' ' Nserialno,Cclientboid, dpnsdl.fnchkvalue('Clmast', NFIRMNUMBER,CCLIENTBOID) CCLIENTNAME, DENTRYDATE as Dexecutiondate, ");
                sbQuery.Append("   Cisincode, dpnsdl.fnchkvalue('Isin',NFIRMNUMBER ,CISINCODE) ccompanyname,Nquantity,' ' As Frmrkt, ' ' As Frsett,' ' As Tomrkt, ' ' As Tosett, ");
                sbQuery.Append("  ' ' As Trclid, '        ' As Verify, Cmaker, Ntransaction, 0 as Nsubtransaction, '' as Cpledgeedpid, '' as Cpledgeeclientid, '' as Cagreementno, 0 as Norderrefno, ");
                sbQuery.Append("     null as Dpledgereleasedate, ' ' as CDRNNUMBER, 0 as NSTARTDISTINCTIVENO, 0 as NENDDISTINCTIVENO, ' ' as CFOLIONUMBER, csecondholder as csecondholdername, ");
                sbQuery.Append("   cthirdholder as cthirdholdername, NRRNNUMBER,CRRFNUMBER, ");
                sbQuery.Append("    DeCode(NTYPEOFSECURITIES,1,'Equity',2,'Debentures',3,'Bonds',4,'Units',5,'Others') as NTYPEOFSECURITIES, ");
                sbQuery.Append("   DeCode(ctypeoflot,'M','Market Lot','Jumbo') as ctypeoflot ");
                sbQuery.Append("  From tblremat ");
                sbQuery.AppendFormat(" where NFIRMNUMBER={0} And CSTATUSFLAG = 'V' And Nfiletype = 902 ", user.FirmNumber);
                sbQuery.Append(" And CSTATUSFLAG = 'V' ");

                DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                ds = CurrentDatabase.ExecuteDataSet(objCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Same CTEs and UNION ALL layout as getBulkExportInstruction, but selects pending rows:
        /// status A, or V with Creverify Y, and for dated kinds an execution date from five days
        /// before today onward. The column list is shorter, ending with Creverify instead of the
        /// pledge, demat and remat placeholders.
        /// </summary>
        public DataTable getBulkPendingInstruction(string vBranchCode, bool IsExportAll)
        {
            DataSet ds = null;
            StringBuilder sbQuery = new StringBuilder();

            try
            {
                // Tblcl and Tblis are built exactly as in getBulkExportInstruction, including the
                // optional branch filter.
                sbQuery.Append("With Tblcl As ");
                sbQuery.AppendFormat(" (Select Cclientboid As Cboid, Trim(Cclientname) As Cclientname From Tblclmast Where Nfirmnumber = {0} ", user.FirmNumber);
                if (!string.IsNullOrWhiteSpace(vBranchCode))
                    sbQuery.AppendFormat("   And trim(cbranchcode) = '{0}' ", toSqlText(vBranchCode));
                sbQuery.Append(" ),");
                sbQuery.Append("Tblis As ");
                sbQuery.Append(" (Select Tblisin.Cisincode As Cisin, ");
                sbQuery.Append("         Replace(Trim(Tblisin.Ccompanyname) || ' ' || Trim(Tblisin.Cisinshortname) || ' ' || ");
                sbQuery.Append("                  Trim(Tblsecuritytype.Csecuritydescription) || ' ' || Decode(Ccompanyunderlwb, '01', 'Under Liquidation/winding-up', '02', 'Reference to BIFR and winding up petition filed', ' '), ");
                sbQuery.Append("                  ',', ");
                sbQuery.Append("                  ' ') As Ccompanyname ");
                sbQuery.Append("    From Tblisin, Tblsecuritytype ");
                sbQuery.Append("   Where Tblisin.Nsecuritytype = Tblsecuritytype.Nsecuritymaintype ");
                sbQuery.Append("     And Tblisin.Nsecuritysubtype = Tblsecuritytype.Nsecuritysubtype) ");
                sbQuery.Append("Select 'On' As Cinttype, cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Cclientname, Dexecutiondate, Cisincode, ");
                sbQuery.Append("       Ccompanyname, Nquantity, Cmarkettypedesc As Frmrkt, Csettlementno As Frsett, ' ' As Tomrkt, ");
                sbQuery.Append("       ' ' As Tosett, ' ' As Trclid, '        ' As Verify, Cmaker, Ntransaction, Nsubtransaction,Creverify ");
                sbQuery.Append("  From Tbl906onmarket t, Tblmarkettype, Tblcl, Tblis ");
                sbQuery.Append(" Where t.Cclientboid = Tblcl.Cboid ");
                sbQuery.Append("   And t.Cisincode = Tblis.Cisin ");
                sbQuery.Append("   And t.Cmarketcode = Tblmarkettype.Cmarketcode ");
                sbQuery.Append("   And t.Cccid = Tblmarkettype.Cccid ");
                sbQuery.AppendFormat("   And Nfirmnumber = {0} ", user.FirmNumber);
                // Trunc(Sysdate-5) is midnight five days back, so if today is day 10 of a month,
                // rows executed on day 5 or later qualify.
                sbQuery.Append("   And Dexecutiondate >= Trunc(Sysdate-5) ");
                sbQuery.Append("   And ((Cstatusflag = 'A') Or (Cstatusflag = 'V' And Creverify = 'Y')) ");
                sbQuery.Append("Union All ");
                // A null or other Cslipbooktag is tagged exactly as in the export query: L or LN
                // after trimming give Off only when NOT IN is true, otherwise CL.
                sbQuery.Append("Select Case ");
                sbQuery.Append("           When Trim(Cslipbooktag) Not In ('L', 'LN') Then ");
                sbQuery.Append("            'Off' ");
                sbQuery.Append("           Else ");
                sbQuery.Append("            'CL' ");
                sbQuery.Append("       End As Cinttype, cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Cclientname, Dexecutiondate, Cisincode, Ccompanyname, ");
                sbQuery.Append("       Nquantity, ' ' As Frmrkt, ' ' As Frsett, ' ' As Tomrkt, ' ' As Tosett, ' ' As Trclid, ");
                sbQuery.Append("       '        ' As Verify, Cmaker, Ntransaction, Nsubtransaction,Creverify ");
                sbQuery.Append("  From Tbl904offmarket t, Tblcl, Tblis ");
                sbQuery.Append(" Where t.Cclientboid = Tblcl.Cboid ");
                sbQuery.Append("   And t.Cisincode = Tblis.Cisin ");
                sbQuery.AppendFormat("   And Nfirmnumber = {0} ", user.FirmNumber);
                sbQuery.Append("   And Nfiletype = 904 ");
                sbQuery.Append("   And Dexecutiondate >= Trunc(Sysdate-5) ");
                sbQuery.Append("   And ((Cstatusflag = 'A') Or (Cstatusflag = 'V' And Creverify = 'Y')) ");
                sbQuery.Append("Union All ");
                sbQuery.Append("Select 'IS', cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cpoolaccountno As Cclientboid, Cclientname, Dexecutiondate, Cisincode, ");
                sbQuery.Append("       Ccompanyname, Nquantity, Tblmarkettype.Cmarkettypedesc As Frmrkt, Cfromsettlementno As Frsett, ");
                sbQuery.Append("       Tblmarkettypeto.Cmarkettypedesc As Tomrkt, Ctosettlementno As Tosett, ' ' As Trclid, ");
                sbQuery.Append("       '        ' As Verify, Cmaker, Ntransaction, Nsubtransaction,Creverify ");
                sbQuery.Append("  From Tbl907intersettle t, Tblmarkettype, Tblmarkettype Tblmarkettypeto, Tblcl, Tblis ");
                sbQuery.Append(" Where t.Cpoolaccountno = Tblcl.Cboid ");
                sbQuery.Append("   And t.Cisincode = Tblis.Cisin ");
                sbQuery.Append("   And t.Cfrommarketcode = Tblmarkettype.Cmarketcode ");
                sbQuery.Append("   And t.Cccid = Tblmarkettype.Cccid ");
                sbQuery.Append("   And t.Ctomarketcode = Tblmarkettypeto.Cmarketcode ");
                sbQuery.Append("   And t.Cotherccid = Tblmarkettypeto.Cccid ");
                sbQuery.AppendFormat("   And Nfirmnumber = {0} ", user.FirmNumber);
                sbQuery.Append("   And Dexecutiondate >= Trunc(Sysdate-5) ");
                sbQuery.Append("   And ((Cstatusflag = 'A') Or (Cstatusflag = 'V' And Creverify = 'Y')) ");
                sbQuery.Append("Union All ");
                sbQuery.Append("Select 'ID', cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Cclientname, Dexecutiondate, Cisincode, Ccompanyname, Nquantity, ");
                sbQuery.Append("       Cmarkettypedesc As Frmrkt, Csettlementno As Frsett, ' ' As Tomrkt, ' ' As Tosett, ");
                sbQuery.Append("       Ctargetclientid As Trclid, '        ' As Verify, Cmaker, Ntransaction, Nsubtransaction,Creverify ");
                sbQuery.Append("  From Tbl925interdepository t, Tblmarkettype, Tblcl, Tblis ");
                sbQuery.Append(" Where t.Cclientboid = Tblcl.Cboid ");
                sbQuery.Append("   And t.Cisincode = Tblis.Cisin ");
                // Unlike the bulk export query, the pending inter-depository branch joins
                // Tblmarkettype without (+), so a row needs a market type match to be listed.
                sbQuery.Append("   And t.Cmarketcode = Tblmarkettype.Cmarketcode ");
                sbQuery.Append("   And t.Cccid = Tblmarkettype.Cccid ");
                sbQuery.AppendFormat("   And Nfirmnumber = {0} ", user.FirmNumber);
                sbQuery.Append("   And Nfiletype = 925 ");
                sbQuery.Append("   And Dexecutiondate >= Trunc(Sysdate-5) ");
                sbQuery.Append("   And ((Cstatusflag = 'A') Or (Cstatusflag = 'V' And Creverify = 'Y')) ");
                sbQuery.Append("Union All ");
                sbQuery.Append("Select 'PP',cserialnopfx || Lpad(nserialno,10,'0') as  Nserialno, Cclientboid, Cclientname, Dexecutiondate, Cisincode, Ccompanyname, Nquantity, ");
                sbQuery.Append("       Cmarkettypedesc As Frmrkt, Csettlementno As Frsett, ' ' As Tomrkt, ' ' As Tosett, ");
                sbQuery.Append("       Cccmid As Trclid, '        ' As Verify, Cmaker, Ntransaction, Nsubtransaction,Creverify ");
                sbQuery.Append("  From Tbl801pooltopool t, Tblmarkettype, Tblcl, Tblis ");
                sbQuery.Append(" Where t.Cclientboid = Tblcl.Cboid ");
                sbQuery.Append("   And t.Cisincode = Tblis.Cisin ");
                sbQuery.Append("   And t.Cmarketcode = Tblmarkettype.Cmarketcode ");
                sbQuery.Append("   And t.Cccid = Tblmarkettype.Cccid ");
                sbQuery.AppendFormat("   And Nfirmnumber = {0} ", user.FirmNumber);
                sbQuery.Append("   And Nfiletype In (801, 934, 935) ");
                sbQuery.Append("   And Dexecutiondate >= Trunc(Sysdate-5) ");
                sbQuery.Append("   And ((Cstatusflag = 'A') Or (Cstatusflag = 'V' And Creverify = 'Y')) ");
                sbQuery.Append("Union All ");
                // Pending pledges apply the A, or V with Creverify Y, rule to the pledge table's
                // own columns and, as in the export query, keep pledgors outside Tblcl through the
                // outer join.
                sbQuery.Append("Select 'PL', To_Char(Nserialno) as Nserialno, Cpledgorboid As Cclientboid, Cclientname, ");
                sbQuery.Append(" ddateofpledge As Dexecutiondate, Cisincode, Ccompanyname, Nquantity,");
                sbQuery.Append(" ' ' As Frmrkt, '' As Frsett, '' As Tomrkt,");
                sbQuery.Append(" '' As Tosett, '' As Trclid, '        ' As Verify,Cmaker, Ntransaction, Nsubtransaction, Creverify ");
                sbQuery.Append(" From Tblpledgedtl t, Tblcl, Tblis");
                sbQuery.Append(" Where t.Cpledgorboid = Tblcl.Cboid(+)");
                sbQuery.Append("  And t.Cisincode = Tblis.Cisin");
                sbQuery.AppendFormat("  And t.Nfirmnumber = {0}", user.FirmNumber);
                sbQuery.Append("  And ((t.Cstatusflag = 'A') Or (t.Cstatusflag = 'V' And t.Creverify = 'Y'))");
                sbQuery.Append("Union All ");
                // Demat and remat pending rows need status A only and supply ' ' for Creverify so
                // the column count stays equal across branches.
                sbQuery.Append(" Select 'DM',' ' as Nserialno, Cclientboid, Cclientname, DENTRYDATE as Dexecutiondate,Cisincode,Ccompanyname, ");
                sbQuery.Append("  Nquantity, ' ' As Frmrkt,' ' As Frsett,' ' As Tomrkt,' ' As Tosett, ' ' As Trclid, '        ' As Verify,");
                sbQuery.Append("  Cmaker, Ntransaction, Nsubtransaction, ' ' as  Creverify");
                sbQuery.Append(" From vwphyshare t ");
                sbQuery.AppendFormat("  Where t.Nfirmnumber = {0} And t.Cstatusflag = 'A' ", user.FirmNumber);
                sbQuery.Append("   Union All ");
                sbQuery.Append(" Select 'RM', ' ' as Nserialno,Cclientboid, dpnsdl.fnchkvalue('Clmast', NFIRMNUMBER,CCLIENTBOID) CCLIENTNAME, DENTRYDATE as Dexecutiondate, ");
                sbQuery.Append("   Cisincode, dpnsdl.fnchkvalue('Isin',NFIRMNUMBER ,CISINCODE) ccompanyname,Nquantity,' ' As Frmrkt, ' ' As Frsett,' ' As Tomrkt, ' ' As Tosett, ");
                sbQuery.Append("  ' ' As Trclid, '        ' As Verify,Cmaker, Ntransaction, 0 as Nsubtransaction, ' ' as  Creverify ");
                sbQuery.Append("  From tblremat ");
                sbQuery.AppendFormat(" where NFIRMNUMBER={0} And CSTATUSFLAG = 'A' ", user.FirmNumber);

                DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                ds = CurrentDatabase.ExecuteDataSet(objCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Lists TBLIMPEXP entries for the firm whose cfiletype is one of 904, 906, 907, 912, 925,
        /// 901 or 902, whose cimpexpstatus is E and whose dimpexpdate lies at least 30 days before
        /// now. dimpexpdate is returned as dd/mm/yyyy text while dfiledate stays a date.
        /// </summary>
        public DataTable getBulkExportedFiles()
        {
            DataSet ds = null;
            StringBuilder sbQuery = new StringBuilder();

            try
            {
                sbQuery.Append("SELECT cfilename, ");
                sbQuery.Append("        dfiledate, ");
                sbQuery.Append("        to_char(dimpexpdate, 'dd/mm/yyyy') as dimpexpdate, ");
                sbQuery.Append("        nnoofrecords, ");
                sbQuery.Append("        nfailurerecords, ");
                sbQuery.Append("        cusername, ");
                sbQuery.Append("        cfailurereason ");
                sbQuery.Append("   FROM TBLIMPEXP ");
                sbQuery.AppendFormat("  WHERE nfirmnumber = {0} ", user.FirmNumber);
                sbQuery.Append("    AND (cfiletype = '904' or cfiletype = '906' or cfiletype = '907' or ");
                sbQuery.Append("        cfiletype = '912' or cfiletype = '925' or cfiletype = '901' or ");
                sbQuery.Append("        cfiletype = '902') ");
                // sysdate - 30 subtracts whole days while keeping the time of day, so an entry
                // exactly 30 days old by the clock qualifies and one a few hours younger does not.
                sbQuery.Append("    AND cimpexpstatus = 'E' And dimpexpdate <= sysdate - 30 ");
                sbQuery.Append("  ORDER BY dimpexpdate DESC ");

                DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                ds = CurrentDatabase.ExecuteDataSet(objCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Runs dpnsdl.sp_bulkexport, sending vDpId as imuact with the firm, file name and the
        /// user's DBFileDirectory, and returns the trimmed output text.
        /// </summary>
        public string setBulkExportInstruction(string vDpId, string vFileName)
        {
            string Result = string.Empty;
            #region EXPORT INSTRUCTION

            var cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_bulkexport");
            CurrentDatabase.AddOutParameter(cmd, "oresult", DbType.AnsiString, 5000);
            CurrentDatabase.AddInParameter(cmd, "imuact", DbType.AnsiString, vDpId);
            CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "icfilename", DbType.AnsiString, vFileName);
            CurrentDatabase.AddInParameter(cmd, "icfiledirectory", DbType.AnsiString, user.DBFileDirectory);
            

            Result = Helper.BeginTran(CurrentDatabase, cmd, () =>
            {
                Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                    return Result;
            });
            #endregion
            return Result.Trim();
        }

        #endregion

        #region "DIS Scanned Image Export"

        /// <summary>
        /// Hands scanned DIS image export to APC_ExportDISScanedImage, giving it CurrentDatabase as
        /// OraConnection, the user's login, decrypted password, DataString, DPID, firm number and
        /// FiredFrom, plus the type mapped by getDISType, dFromDate and a local output path.
        /// Problems come back through strErrorDesc; when HasError finds one it goes to
        /// ExceptionFormating.SendException, and the returned result is trimmed.
        /// </summary>
        public string ExportDISScannedImage(modDisExport vDisExport)
        {
            string Result = string.Empty;
            string strErrorDesc = string.Empty;
            // A new helper instance is made for every call, so no state carries over between
            // exports; its connection is assigned before the export call.
            APC_ExportDISScanedImage ExportDIS = new APC_ExportDISScanedImage();
            ExportDIS.OraConnection = CurrentDatabase;
            // Only dFromDate is taken from the date fields; the book and slip ranges of
            // modDisExport are not part of this call.
            Result = ExportDIS.ExportDISScanedImage(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, this.getDISType(vDisExport.cDisType), vDisExport.dFromDate, user.DPID, user.FirmNumber, user.FiredFrom, vDisExport.LocalOutputPath, ref strErrorDesc);
            if (ExceptionFormating.HasError(strErrorDesc))
                ExceptionFormating.SendException(strErrorDesc);
            return Result.Trim();
        }

        /// <summary>
        /// Maps the slip type codes All, L, LN, S, T, ST, N and SS to DISExportType values;
        /// matching is exact and case-sensitive, and any other code, null included, maps to All.
        /// </summary>
        private APC_ExportDISScanedImage.DISExportType getDISType(string DisType)
        {
            switch(DisType)
            {
                case "All":
                    return APC_ExportDISScanedImage.DISExportType.All;
                case "L":
                    return APC_ExportDISScanedImage.DISExportType.LDC;
                case "LN":
                    return APC_ExportDISScanedImage.DISExportType.LN;
                case "S":
                    return APC_ExportDISScanedImage.DISExportType.SAC;
                case "T":
                    return APC_ExportDISScanedImage.DISExportType.TRN;
                case "ST":
                    return APC_ExportDISScanedImage.DISExportType.SAT;
                case "N":
                    return APC_ExportDISScanedImage.DISExportType.NOMR;
                case "SS":
                    return APC_ExportDISScanedImage.DISExportType.SSA;
                default:
                    return APC_ExportDISScanedImage.DISExportType.All;

            }
        }
        #endregion

        #region "Export to ODIN"

        /// <summary>
        /// Runs dpnsdl.Sp_Exportholdingtoodin for the date in vDisExport.dFromDate, with mode P
        /// when IsPOA is set and N otherwise, writing a file named ODINHolding into the user's
        /// DBFileDirectory. The procedure text is used only for the error check, which hands any
        /// error to ExceptionFormating.SendException.
        /// </summary>
        public string ExportODINHolding(modDisExport vDisExport)
        {
            string Result = String.Empty;
            string vFilename = "ODINHolding";

            #region Export Holding to ODIN

            #region Procedure
            var cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Exportholdingtoodin");

            CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
            // This mode pair is P and N, whereas ExportHolding sends P and T.
            CurrentDatabase.AddInParameter(cmd, "Imuact", DbType.AnsiString, vDisExport.IsPOA ? "P" : "N");
            CurrentDatabase.AddInParameter(cmd, "Infirmnumber", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "Idholdingdate", DbType.AnsiString, vDisExport.dFromDate.ToString("dd/MM/yyyy"));
            CurrentDatabase.AddInParameter(cmd, "Icfiledirectory", DbType.AnsiString, user.DBFileDirectory);
            CurrentDatabase.AddInParameter(cmd, "Icoutfile", DbType.AnsiString, vFilename);


            Result = Helper.BeginTran(CurrentDatabase, cmd, () =>
            {
                Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                return Result;
            });
            #endregion

            if (ExceptionFormating.HasError(Result))
                ExceptionFormating.SendException(Result);

            #endregion


            // The returned name is the constant set above, without the 99 prefix used by
            // ExportHolding; callers never receive the Oresult text from this method.
            return vFilename;
        }

        #endregion

        #region Export Client Modification
        /// <summary>
        /// Lists client modification records in status V for the firm, joined to Tblclmast on firm
        /// and BOID for the current name and branch code, together with a blank Cstatus column and
        /// the entry date and time; a modification whose client has no Tblclmast row is not listed.
        /// </summary>
        public DataTable getClientModification()
        {
            DataSet ds = null;
            StringBuilder sbQuery = new StringBuilder();

            try
            {
                #region Query
                sbQuery.Append("SELECT Tblnsdlclmast.Ntransactionno, ");
                sbQuery.Append("       Tblnsdlclmast.Creferenceno, ");
                sbQuery.Append("       Tblnsdlclmast.Cclientboid, ");
                sbQuery.Append("       Tblclmast.Cclientname, ");
                sbQuery.Append("       Tblclmast.Cbranchcode, ");
                sbQuery.Append("       ' ' AS Cstatus, tblnsdlclmast.dentrydate, tblnsdlclmast.centrytime ");
                sbQuery.Append("  FROM Tblnsdlclmast, Tblclmast ");
                sbQuery.AppendFormat(" WHERE Tblnsdlclmast.Nfirmnumber = {0} ", user.FirmNumber);
                sbQuery.Append("   AND Tblnsdlclmast.Nfirmnumber = Tblclmast.Nfirmnumber ");
                sbQuery.Append("   AND Tblnsdlclmast.Cclientboid = Tblclmast.Cclientboid ");
                sbQuery.Append("   AND Tblnsdlclmast.Cstatusflag = 'V' ");
                #endregion

                DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                ds = CurrentDatabase.ExecuteDataSet(objCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns POA link rows, each joined to its Tblpoa entry on firm and cpoaid with
        /// csignatoryid '00000000', for clients that have a Tblnsdlclmast record with the given
        /// status flag; cpoastatus shows 01 as Active and any other value as Closed. There is no
        /// try/catch here, so database errors reach the caller directly.
        /// </summary>
        public DataTable GetClientModificationPOALink(string flag)
        {
            DataSet ds = null;
            StringBuilder sbQuery = new StringBuilder();

            sbQuery.AppendFormat(" Select t.*,p.cpoaname, Decode(p.cpoastatus,'01','Active','Closed') As cpoastatus from tblnsdlclientpoadetails t, tblpoa p",user.FirmNumber);
            sbQuery.AppendFormat(" where t.nfirmnumber = p.nfirmnumber",user.FirmNumber);
            sbQuery.AppendFormat(" and t.cpoaid = p.cpoaid");
            sbQuery.AppendFormat(" and p.csignatoryid='00000000'");
            sbQuery.AppendFormat(" and t.nfirmnumber =  {0} ", user.FirmNumber);
            // IN only tests membership, so a client with several matching modification records
            // still yields each POA link row once; flag is quoted through toSqlText.
            sbQuery.AppendFormat(" and t.cclientboid In (Select distinct cclientboid from Tblnsdlclmast where Cstatusflag = '{0}' And nfirmnumber = {1}) ", toSqlText(flag), user.FirmNumber);
            DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
            ds = CurrentDatabase.ExecuteDataSet(objCommand);
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns the full modification for one client and transaction number as one wide row of
        /// main, holder, bank and nominee data. The four tables are inner joined on firm, BOID and
        /// transaction number, so if the holder, bank or nominee row is missing, nothing comes
        /// back; only status V records are read.
        /// </summary>
        public DataTable getClientModificationDetails(string vClientBoid, long vTransactionNo)
        {
            DataSet ds = null;
            StringBuilder sbQuery = new StringBuilder();
            string strSeparator = string.Empty;

            try
            {
                #region Query
                sbQuery.AppendFormat(" Select Tblnsdlclmast.Ntransactionno, Tblnsdlclmast.Cclientboid, Tblnsdlclmast.Cstandinginstruction, ");
                sbQuery.AppendFormat("        Tblnsdlclmast.Cclientshortname, Tblnsdlclmast.Coccupationcode, Tblnsdlclmast.Cclientname, ");
                sbQuery.AppendFormat("        Tblnsdlclmast.Cclientfatherhusbandname, Tblnsdlclmast.Cclientpan, Tblnsdlclmast.Dclientdob, ");
                sbQuery.AppendFormat("        Tblnsdlclmast.Cclientaddindicator, Tblnsdlclmast.Cclientaddress1, ");
                sbQuery.AppendFormat("        Tblnsdlclmast.Cclientaddress2, Tblnsdlclmast.Cclientaddress3, Tblnsdlclmast.Cclientaddress4, ");
                sbQuery.AppendFormat("        Tblnsdlclmast.Cclientpincode, Tblnsdlclmast.Cclientphoneno, Tblnsdlclmast.Cclientfaxno, ");
                sbQuery.AppendFormat("        Tblnsdlclmast.Cclientforcoraddress1, Tblnsdlclmast.Cclientforcoraddress2, ");
                sbQuery.AppendFormat("        Tblnsdlclmast.Cclientforcoraddress3, Tblnsdlclmast.Cclientforcoraddress4, ");
                sbQuery.AppendFormat("        Tblnsdlclmast.Cclientforcorpincode, Tblnsdlclmast.Cclientforcorphoneno, ");
                sbQuery.AppendFormat("        Tblnsdlclmast.Cclientforcorfaxno, Tblnsdlclmast.Cclientemailid, Tblnsdlclmast.Cclientmobileno, ");
                sbQuery.AppendFormat("        Tblnsdlclmast.Cclientsms, Tblnsdlclmast.Cclientauthflag, Tblnsdlclmast.Cclientpanflag, ");
                sbQuery.AppendFormat("        Tblnsdlclmast.Cclientnonominationflag, Tblnsdlclmast.Cclientcommodityflag, ");
                sbQuery.AppendFormat("        Tblnsdlclmast.Cclientclosurereason, Tblnsdlclsecondthirdholdermast.Csecondholdername, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Csecondholderfatherhusbandname, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Cthirdholdername, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Cthirdholderfatherhusbandname, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Csecondholderpan, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Cthirdholderpan, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Csecondholderemailid, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Csecondholdermobileno, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Csecondholdersms, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Csecondholderauthflag, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Csecondholderpanflag, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Cthirdholderemailid, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Cthirdholdermobileno, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Cthirdholdersms, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Cthirdholderauthflag, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Cthirdholderpanflag, Tblnsdlclbankmast.Cbankaccountno, ");
                sbQuery.AppendFormat("        Tblnsdlclbankmast.Cbankaccounttype, Tblnsdlclbankmast.Cbankname, Tblnsdlclbankmast.Cifsc, ");
                sbQuery.AppendFormat("        Tblnsdlclbankmast.Crbirefno, Tblnsdlclbankmast.Crbiappdate, Tblnsdlclbankmast.Csebiregno, ");
                sbQuery.AppendFormat("        Tblnsdlclbankmast.Ctaxdedcstatus, Tblnsdlclbankmast.Cmicrcode, ");
                sbQuery.AppendFormat("        Tblnsdlclbankmast.Cbankaddress1, Tblnsdlclbankmast.Cbankaddress2, ");
                sbQuery.AppendFormat("        Tblnsdlclbankmast.Cbankaddress3, Tblnsdlclbankmast.Cbankaddress4, ");
                sbQuery.AppendFormat("        Tblnsdlclbankmast.Cbankpincode, Tblnsdlclnomineemast.Cnomineeguardianindicator, ");
                sbQuery.AppendFormat("        Tblnsdlclnomineemast.Cnomineeguardianname, Tblnsdlclnomineemast.Cminornomineeindicator, ");
                sbQuery.AppendFormat("        Tblnsdlclnomineemast.Cminornomineeguardianname, Tblnsdlclnomineemast.Cminornomineedob, ");
                sbQuery.AppendFormat("        Tblnsdlclnomineemast.Cnomineeaddress1, Tblnsdlclnomineemast.Cnomineeaddress2, ");
                sbQuery.AppendFormat("        Tblnsdlclnomineemast.Cnomineeaddress3, Tblnsdlclnomineemast.Cnomineeaddress4, ");
                sbQuery.AppendFormat("        Tblnsdlclnomineemast.Cnomineepincode, Tblnsdlclnomineemast.Cminornomineeguardianadd1, ");
                sbQuery.AppendFormat("        Tblnsdlclnomineemast.Cminornomineeguardianadd2, ");
                sbQuery.AppendFormat("        Tblnsdlclnomineemast.Cminornomineeguardianadd3, ");
                sbQuery.AppendFormat("        Tblnsdlclnomineemast.Cminornomineeguardianadd4, ");
                sbQuery.AppendFormat("        Tblnsdlclnomineemast.Cminornomineeguardianpincode, Tblnsdlclmast.Creferenceno, Tblnsdlclmast.Cmaker, ");
                // BrCode comes from Fnchkvalue with the BranchCode key and the client BOID,
                // evaluated for the row.
                sbQuery.AppendFormat("        dpnsdl.Fnchkvalue('BranchCode', Tblnsdlclmast.Nfirmnumber, Tblnsdlclmast.Cclientboid) As BrCode, ");
                sbQuery.AppendFormat("        Tblnsdlclmast.Cbsdaflag,Tblnsdlclmast.Crgess, Tblnsdlclmast.Cnamechangereasonfirstholder, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Cnamechangereasonsecondholder, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Cnamechangereasonthirdholder, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Dshdob, Tblnsdlclsecondthirdholdermast.Dthdob, ");
                sbQuery.AppendFormat("        Tblnsdlclmast.Calternateemailid, Tblnsdlclmast.Cautopledgeindicator, Tblnsdlclmast.Cestatement, ");
                sbQuery.AppendFormat("        Tblnsdlclmast.Creceiveannualreports, Tblnsdlclmast.Cclmodificationclosurereason, ");
                sbQuery.AppendFormat("        Tblnsdlclmast.Cemailidfamilyflag, Tblnsdlclmast.Cmobilenumberfamilyflag, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Cshemailidfamilyflag, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Cshmobilenumberfamilyflag, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Cthemailidfamilyflag, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Cthmobilenumberfamilyflag, Tblnsdlclmast.Csaral, ");
                sbQuery.AppendFormat("        Tblnsdlclmast.Cproofofaddresssubmitted, Tblnsdlclmast.Cpositiveconfirmation, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Cshreceiveannualreports, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Cthreceiveannualreports, ");
                sbQuery.AppendFormat("        Tblnsdlclmast.Cfirstholderaadhaar, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Csecondholderaadhaar, ");
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Cthirdholderaadhaar, ");
                // From here on most columns carry no table prefix, so each such name must exist in
                // only one of the four joined tables or Oracle rejects the query as ambiguous.
                sbQuery.AppendFormat("        Ccustodialflag,C2ndaltemailid,C3rdaltemailid,C2ndnomineename,C2ndminornomineeguardianname,C3rdnomineename,", user.FirmNumber);
                sbQuery.AppendFormat("        C3rdminornomineeguardianname,Ddob2ndminornominee,Ddob3rdminornominee,Nflagforsharepercentage,", user.FirmNumber);
                sbQuery.AppendFormat("        N2ndnomineeguardiansame1st,N3rdnomineeguardiansame1st, C1stnomineesharepercentage, C2ndnomineesharepercentage,", user.FirmNumber);
                sbQuery.AppendFormat("        C3rdnomineesharepercentage, C1stnomineeaadhaarid, C1stnomineepan, C2ndnomineeaadhaarid,", user.FirmNumber);
                sbQuery.AppendFormat("        C2ndnomineepan, C3rdnomineeaadhaarid, C3rdnomineepan, C2ndnomineeaddress1,", user.FirmNumber);
                sbQuery.AppendFormat("        C2ndnomineeaddress2, C2ndnomineeaddress3, C2ndnomineeaddress4, C2ndnomineepincode,", user.FirmNumber);
                sbQuery.AppendFormat("        C3rdnomineeaddress1, C3rdnomineeaddress2, C3rdnomineeaddress3, C3rdnomineeaddress4,", user.FirmNumber);
                sbQuery.AppendFormat("        C3rdnomineepincode, N1stnomineenmobileno, C1stnomineentelno, C1stnomineenemailid,", user.FirmNumber);
                sbQuery.AppendFormat("        N2ndnomineenmobileno, C2ndnomineentelno, C2ndnomineenemailid, N3rdnomineenmobileno,", user.FirmNumber);
                sbQuery.AppendFormat("        C3rdnomineentelno, C3rdnomineenemailid, C2ndguardianaddress1, C2ndguardianaddress2,", user.FirmNumber);
                sbQuery.AppendFormat("        C2ndguardianaddress3, C2ndguardianaddress4, C2ndguardianpincode, C3rdguardianaddress1,", user.FirmNumber);
                sbQuery.AppendFormat("        C3rdguardianaddress2, C3rdguardianaddress3, C3rdguardianaddress4, C3rdguardianpincode,", user.FirmNumber);
                sbQuery.AppendFormat("        N1stguardianmobileno, C1stguardiantelno, C1stguardianemailid, N2ndguardianmobileno,", user.FirmNumber);
                sbQuery.AppendFormat("        C2ndguardiantelno, C2ndguardianemailid, N3rdguardianmobileno, C3rdguardiantelno,", user.FirmNumber);
                sbQuery.AppendFormat("        C3rdguardianemailid, dentrydate, centrytime, ", user.FirmNumber);
                sbQuery.AppendFormat("        Tblnsdlclmast.Nnumberofcoparcenersormembers, ", user.FirmNumber);
                sbQuery.AppendFormat("        Tblnsdlclmast.Cnameofkarta, ", user.FirmNumber);
                sbQuery.AppendFormat("        Tblnsdlclmast.Nancestralflag, ", user.FirmNumber);
                sbQuery.AppendFormat("        Tblnsdlclmast.Cfathersnameofkarta, ", user.FirmNumber);
                sbQuery.AppendFormat("        Tblnsdlclmast.Ngenderofkarta, ", user.FirmNumber);
                sbQuery.AppendFormat("        Tblnsdlclmast.Naadhaarofkarta, ", user.FirmNumber);
                sbQuery.AppendFormat("        Tblnsdlclmast.Ddateofformation, ", user.FirmNumber);
                sbQuery.AppendFormat("        Tblnsdlclmast.Ddobofkarta, ", user.FirmNumber);
                sbQuery.AppendFormat("        Tblnsdlclmast.Cpanofkarta, ", user.FirmNumber);
                sbQuery.AppendFormat("        Tblnsdlclmast.Caadhaarauthenticatedwithuidai, ", user.FirmNumber);
                sbQuery.AppendFormat("        Tblnsdlclmast.Creasonfornonupdationofaadhaar, ", user.FirmNumber);
                sbQuery.AppendFormat("        Tblnsdlclmast.Cupiid, ", user.FirmNumber);
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Cshaadhaarauthwithuidai, ", user.FirmNumber);
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Cshreasonfornonupofaadhaar, ", user.FirmNumber);
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Cthaadhaarauthwithuidai, ", user.FirmNumber);
                sbQuery.AppendFormat("        Tblnsdlclsecondthirdholdermast.Cthreasonfornonupofaadhaar ", user.FirmNumber);
                sbQuery.AppendFormat("   From Tblnsdlclmast, Tblnsdlclsecondthirdholdermast, Tblnsdlclbankmast, Tblnsdlclnomineemast ", user.FirmNumber);
                sbQuery.AppendFormat("  Where Tblnsdlclmast.Nfirmnumber = Tblnsdlclsecondthirdholdermast.Nfirmnumber ", user.FirmNumber);
                sbQuery.AppendFormat("    And Tblnsdlclmast.Nfirmnumber = Tblnsdlclbankmast.Nfirmnumber ", user.FirmNumber);
                sbQuery.AppendFormat("    And Tblnsdlclmast.Nfirmnumber = Tblnsdlclnomineemast.Nfirmnumber ", user.FirmNumber);
                sbQuery.AppendFormat("    And Tblnsdlclmast.Cclientboid = Tblnsdlclsecondthirdholdermast.Cclientboid ", user.FirmNumber);
                sbQuery.AppendFormat("    And Tblnsdlclmast.Cclientboid = Tblnsdlclbankmast.Cclientboid ", user.FirmNumber);
                sbQuery.AppendFormat("    And Tblnsdlclmast.Cclientboid = Tblnsdlclnomineemast.Cclientboid ", user.FirmNumber);
                sbQuery.AppendFormat("    And Tblnsdlclmast.Ntransactionno = Tblnsdlclsecondthirdholdermast.Ntransactionno ", user.FirmNumber);
                sbQuery.AppendFormat("    And Tblnsdlclmast.Ntransactionno = Tblnsdlclbankmast.Ntransactionno ", user.FirmNumber);
                sbQuery.AppendFormat("    And Tblnsdlclmast.Ntransactionno = Tblnsdlclnomineemast.Ntransactionno ", user.FirmNumber);
                sbQuery.AppendFormat("    And Tblnsdlclmast.Cstatusflag = 'V' ", user.FirmNumber);
                // Firm, BOID and transaction number pin the result to one modification; the BOID
                // is quoted through toSqlText and the long transaction number is written as
                // digits.
                sbQuery.AppendFormat("    And Tblnsdlclmast.Nfirmnumber = {0} ", user.FirmNumber);
                sbQuery.AppendFormat("    And Tblnsdlclmast.Cclientboid = '{0}' ", toSqlText(vClientBoid));
                sbQuery.AppendFormat("    And Tblnsdlclmast.ntransactionno = {0} ", vTransactionNo);
                #endregion

                DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                ds = CurrentDatabase.ExecuteDataSet(objCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns part of the same modification data as getClientModificationDetails turned on its
        /// side: the inner query selects one row with a readable alias per field, and UNPIVOT turns
        /// it into rows of Description and Value pairs, one per alias listed. This version does not
        /// check the status flag.
        /// </summary>
        public DataTable getClientModificationDetails_Old(string vClientBoid, long vTransactionNo)
        {
            DataSet ds = null;
            StringBuilder sbQuery = new StringBuilder();
            string strSeparator = string.Empty;

            try
            {
                sbQuery.Append("Select * ");
                // The transaction number is converted with To_char because UNPIVOT puts every
                // listed column into the single Value column, which needs one compatible data
                // type.
                sbQuery.Append("  From (SELECT To_char(Tblnsdlclmast.ntransactionno) as \"Transaction No.\" , ");
                // UNPIVOT leaves out null values by default, so a null field produces no row; nvl
                // makes the Reference No. row appear even when no reference is stored.
                sbQuery.Append("               nvl(Tblnsdlclmast.Creferenceno, ' ') as \"Reference No.\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientboid as \"Client BOID\", ");
                sbQuery.Append("               Tblnsdlclmast.Cstandinginstruction as \"Standing Instruction\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientshortname as \"Client Short Name\", ");
                sbQuery.Append("               Tblnsdlclmast.Coccupationcode as \"Occupation Code\",  ");
                sbQuery.Append("               Tblnsdlclmast.Cclientname as \"Client Name\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientfatherhusbandname as \"Client Father/Husband Name\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientpan as \"Client Pan No.\", ");
                sbQuery.Append("               Tblnsdlclmast.Dclientdob as \"Client Date of Birth\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientaddress1 as \"Client Address 1\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientaddress2 as \"Client Address 2\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientaddress3 as \"Client Address 3\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientaddress4 as \"Client Address 4\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientpincode as \"Client Pin Code\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientphoneno as \"Client Phone No.\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientfaxno as \"Client Fax No.\",  ");
                sbQuery.Append("               Tblnsdlclmast.Cclientforcoraddress1 as \"Client Cor. Address 1\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientforcoraddress2 as \"Client Cor. Address 2\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientforcoraddress3 as \"Client Cor. Address 3\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientforcoraddress4 as \"Client Cor. Address 4\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientforcorpincode as \"Client Cor. Pin Code\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientforcorphoneno as \"Client Cor. Phone No.\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientforcorfaxno as \"Client Cor. Fax No.\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientemailid as \"Client Cor. Email-ID\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientmobileno as \"Client Cor. Mobile No.\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientsms as \"Client SMS\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientauthflag as \"Client Auth. Flag\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientpanflag as \"Client Pan Flag\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientnonominationflag as \"Client No Nomination Flag\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientcommodityflag as \"Client Commodity Flag\", ");
                sbQuery.Append("               Tblnsdlclmast.Cclientclosurereason as \"Client Closure Reason\", ");
                sbQuery.Append("               Tblnsdlclsecondthirdholdermast.Csecondholdername as \"2nd Holder Name\", ");
                sbQuery.Append("               Tblnsdlclsecondthirdholdermast.Csecondholderfatherhusbandname as \"2nd Holder Father/Husband Name\", ");
                sbQuery.Append("               Tblnsdlclsecondthirdholdermast.Cthirdholdername as \"3rd Holder Name\", ");
                sbQuery.Append("               Tblnsdlclsecondthirdholdermast.Cthirdholderfatherhusbandname as \"3rd Holder Father/Husband Name\", ");
                sbQuery.Append("               Tblnsdlclsecondthirdholdermast.Csecondholderpan as \"2nd Holder Pan No.\", ");
                sbQuery.Append("               Tblnsdlclsecondthirdholdermast.Cthirdholderpan as \"3rd Holder Pan No.\", ");
                sbQuery.Append("               Tblnsdlclsecondthirdholdermast.Csecondholderemailid as \"2nd Holder Email-ID\", ");
                sbQuery.Append("               Tblnsdlclsecondthirdholdermast.Csecondholdermobileno as \"2nd Holder Mobile No.\", ");
                sbQuery.Append("               Tblnsdlclsecondthirdholdermast.Csecondholdersms as \"2nd Holder SMS\", ");
                sbQuery.Append("               Tblnsdlclsecondthirdholdermast.Csecondholderauthflag as \"2nd Holder Auth.Flag\", ");
                sbQuery.Append("               Tblnsdlclsecondthirdholdermast.Csecondholderpanflag as \"2nd Holder Pan Flag\", ");
                sbQuery.Append("               Tblnsdlclsecondthirdholdermast.Cthirdholderemailid as \"3rd Holder Email-ID\", ");
                sbQuery.Append("               Tblnsdlclsecondthirdholdermast.Cthirdholdermobileno as \"3rd Holder Mobile No\", ");
                sbQuery.Append("               Tblnsdlclsecondthirdholdermast.Cthirdholdersms as \"3rd Holder SMS\", ");
                sbQuery.Append("               Tblnsdlclsecondthirdholdermast.Cthirdholderauthflag as \"3rd Holder Auth.Flag\", ");
                sbQuery.Append("               Tblnsdlclsecondthirdholdermast.Cthirdholderpanflag as \"3rd Holder Pan Flag\", ");
                sbQuery.Append("               Tblnsdlclbankmast.Cbankaccountno as \"Bank Account No.\", ");
                sbQuery.Append("               Tblnsdlclbankmast.Cbankaccounttype as \"Bank Account Type\", ");
                sbQuery.Append("               Tblnsdlclbankmast.Cbankname as \"Bank Name\", ");
                sbQuery.Append("               Tblnsdlclbankmast.Cifsc as \"IFSC\", ");
                sbQuery.Append("               Tblnsdlclbankmast.Crbirefno AS \"RBI Reference No\", ");
                sbQuery.Append("               Tblnsdlclbankmast.Crbiappdate as \"RBI App. Date\", ");
                sbQuery.Append("               Tblnsdlclbankmast.Csebiregno AS \"SEBI Register No.\", ");
                sbQuery.Append("               Tblnsdlclbankmast.Ctaxdedcstatus as \"Tax Deduction Status\", ");
                sbQuery.Append("               Tblnsdlclbankmast.Cmicrcode as \"MICR Code\", ");
                sbQuery.Append("               Tblnsdlclbankmast.Cbankaddress1 AS \"Bank Address 1\", ");
                sbQuery.Append("               Tblnsdlclbankmast.Cbankaddress2 AS \"Bank Address 2\", ");
                sbQuery.Append("               Tblnsdlclbankmast.Cbankaddress3 AS \"Bank Address 3\", ");
                sbQuery.Append("               Tblnsdlclbankmast.Cbankaddress4 AS \"Bank Address 4\", ");
                sbQuery.Append("               Tblnsdlclbankmast.Cbankpincode AS \"Bank Pin Code\", ");
                sbQuery.Append("               Tblnsdlclnomineemast.Cnomineeguardianindicator as \"Nominee/Guardian Indicator\", ");
                sbQuery.Append("               Tblnsdlclnomineemast.Cnomineeguardianname as \"Nominee/Guardian Name\", ");
                sbQuery.Append("               Tblnsdlclnomineemast.Cminornomineeindicator as \"Minor Nominee Indicator\", ");
                sbQuery.Append("               Tblnsdlclnomineemast.Cminornomineeguardianname as \"Minor Nominee/Guardian Name\", ");
                sbQuery.Append("               Tblnsdlclnomineemast.Cminornomineedob as \"Minor Nominee DOB\", ");
                sbQuery.Append("               Tblnsdlclnomineemast.Cnomineeaddress1 as \"Nominee Address 1\", ");
                sbQuery.Append("               Tblnsdlclnomineemast.Cnomineeaddress2 as \"Nominee Address 2\", ");
                sbQuery.Append("               Tblnsdlclnomineemast.Cnomineeaddress3 as \"Nominee Address 3\", ");
                sbQuery.Append("               Tblnsdlclnomineemast.Cnomineeaddress4 as \"Nominee Address 4\", ");
                sbQuery.Append("               Tblnsdlclnomineemast.Cnomineepincode as \"Nominee Pin Code\", ");
                sbQuery.Append("               Tblnsdlclnomineemast.Cminornomineeguardianadd1 as \"Minor Nominee/Guardian Add 1\", ");
                sbQuery.Append("               Tblnsdlclnomineemast.Cminornomineeguardianadd2 as \"Minor Nominee/Guardian Add 2\", ");
                sbQuery.Append("               Tblnsdlclnomineemast.Cminornomineeguardianadd3 as \"Minor Nominee/Guardian Add 3\", ");
                sbQuery.Append("               Tblnsdlclnomineemast.Cminornomineeguardianadd4 as \"Minor Nominee/Guardian Add 4\", ");
                sbQuery.Append("               Tblnsdlclnomineemast.Cminornomineeguardianpincode as \"Minor Nominee/Guardian Pin\" ");
                sbQuery.Append("          FROM Tblnsdlclmast, ");
                sbQuery.Append("               Tblnsdlclsecondthirdholdermast, ");
                sbQuery.Append("               Tblnsdlclbankmast, ");
                sbQuery.Append("               Tblnsdlclnomineemast ");
                sbQuery.Append("         WHERE Tblnsdlclmast.Nfirmnumber = ");
                sbQuery.Append("               Tblnsdlclsecondthirdholdermast.Nfirmnumber ");
                sbQuery.Append("           AND Tblnsdlclmast.Nfirmnumber = Tblnsdlclbankmast.Nfirmnumber ");
                sbQuery.Append("           AND Tblnsdlclmast.Nfirmnumber = Tblnsdlclnomineemast.Nfirmnumber ");
                sbQuery.Append("           AND Tblnsdlclmast.Cclientboid = ");
                sbQuery.Append("               Tblnsdlclsecondthirdholdermast.Cclientboid ");
                sbQuery.Append("           AND Tblnsdlclmast.Cclientboid = Tblnsdlclbankmast.Cclientboid ");
                sbQuery.Append("           AND Tblnsdlclmast.Cclientboid = Tblnsdlclnomineemast.Cclientboid ");
                sbQuery.Append("           AND Tblnsdlclmast.Ntransactionno = ");
                sbQuery.Append("               Tblnsdlclsecondthirdholdermast.Ntransactionno ");
                sbQuery.Append("           AND Tblnsdlclmast.Ntransactionno = ");
                sbQuery.Append("               Tblnsdlclbankmast.Ntransactionno ");
                sbQuery.Append("           AND Tblnsdlclmast.Ntransactionno = ");
                sbQuery.Append("               Tblnsdlclnomineemast.Ntransactionno ");
                sbQuery.AppendFormat("           AND Tblnsdlclmast.Nfirmnumber = {0} ", user.FirmNumber);
                sbQuery.AppendFormat("           AND Tblnsdlclmast.Cclientboid = '{0}' ", toSqlText(vClientBoid));
                // The inner query's closing parenthesis is written in this AppendFormat, followed
                // directly by the UNPIVOT list; each quoted name in that list must match an alias
                // above exactly, including case, spaces and punctuation.
                sbQuery.AppendFormat("           AND Tblnsdlclmast.ntransactionno = {0}) Unpivot(Value for Description in(\"Transaction No.\", ", vTransactionNo);
                sbQuery.Append("                                                                                     \"Reference No.\", ");
                sbQuery.Append("                                                                                     \"Client BOID\", ");
                sbQuery.Append("                                                                                     \"Standing Instruction\", ");
                sbQuery.Append("                                                                                     \"Client Short Name\", ");
                sbQuery.Append("                                                                                     \"Occupation Code\", ");
                sbQuery.Append("                                                                                     \"Client Name\", ");
                sbQuery.Append("                                                                                     \"Client Father/Husband Name\", ");
                sbQuery.Append("                                                                                     \"Client Pan No.\", ");
                sbQuery.Append("                                                                                     \"Client Date of Birth\", ");
                sbQuery.Append("                                                                                     \"Client Address 1\", ");
                sbQuery.Append("                                                                                     \"Client Address 2\", ");
                sbQuery.Append("                                                                                     \"Client Address 3\", ");
                sbQuery.Append("                                                                                     \"Client Address 4\", ");
                sbQuery.Append("                                                                                     \"Client Pin Code\", ");
                sbQuery.Append("                                                                                     \"Client Phone No.\", ");
                sbQuery.Append("                                                                                     \"Client Fax No.\", ");
                sbQuery.Append("                                                                                     \"Client Cor. Address 1\", ");
                sbQuery.Append("                                                                                     \"Client Cor. Address 2\", ");
                sbQuery.Append("                                                                                     \"Client Cor. Address 3\", ");
                sbQuery.Append("                                                                                     \"Client Cor. Address 4\", ");
                sbQuery.Append("                                                                                     \"Client Cor. Pin Code\", ");
                sbQuery.Append("                                                                                     \"Client Cor. Phone No.\", ");
                sbQuery.Append("                                                                                     \"Client Cor. Fax No.\", ");
                sbQuery.Append("                                                                                     \"Client Cor. Email-ID\", ");
                sbQuery.Append("                                                                                     \"Client Cor. Mobile No.\", ");
                sbQuery.Append("                                                                                     \"Client SMS\", ");
                sbQuery.Append("                                                                                     \"Client Auth. Flag\", ");
                sbQuery.Append("                                                                                     \"Client Pan Flag\", ");
                sbQuery.Append("                                                                                     \"Client No Nomination Flag\", ");
                sbQuery.Append("                                                                                     \"Client Commodity Flag\", ");
                sbQuery.Append("                                                                                     \"Client Closure Reason\", ");
                sbQuery.Append("                                                                                     \"2nd Holder Name\", ");
                sbQuery.Append("                                                                                     \"2nd Holder Father/Husband Name\", ");
                sbQuery.Append("                                                                                     \"3rd Holder Name\", ");
                sbQuery.Append("                                                                                     \"3rd Holder Father/Husband Name\", ");
                sbQuery.Append("                                                                                     \"2nd Holder Pan No.\", ");
                sbQuery.Append("                                                                                     \"3rd Holder Pan No.\", ");
                sbQuery.Append("                                                                                     \"2nd Holder Email-ID\", ");
                sbQuery.Append("                                                                                     \"2nd Holder Mobile No.\", ");
                sbQuery.Append("                                                                                     \"2nd Holder SMS\", ");
                sbQuery.Append("                                                                                     \"2nd Holder Auth.Flag\", ");
                sbQuery.Append("                                                                                     \"2nd Holder Pan Flag\", ");
                sbQuery.Append("                                                                                     \"3rd Holder Email-ID\", ");
                sbQuery.Append("                                                                                     \"3rd Holder Mobile No\", ");
                sbQuery.Append("                                                                                     \"3rd Holder SMS\", ");
                sbQuery.Append("                                                                                     \"3rd Holder Auth.Flag\", ");
                sbQuery.Append("                                                                                     \"3rd Holder Pan Flag\", ");
                sbQuery.Append("                                                                                     \"Bank Account No.\", ");
                sbQuery.Append("                                                                                     \"Bank Account Type\", ");
                sbQuery.Append("                                                                                     \"Bank Name\", ");
                sbQuery.Append("                                                                                     \"IFSC\", ");
                sbQuery.Append("                                                                                     \"RBI Reference No\", ");
                sbQuery.Append("                                                                                     \"RBI App. Date\", ");
                sbQuery.Append("                                                                                     \"SEBI Register No.\", ");
                sbQuery.Append("                                                                                     \"Tax Deduction Status\", ");
                sbQuery.Append("                                                                                     \"MICR Code\", ");
                sbQuery.Append("                                                                                     \"Bank Address 1\", ");
                sbQuery.Append("                                                                                     \"Bank Address 2\", ");
                sbQuery.Append("                                                                                     \"Bank Address 3\", ");
                sbQuery.Append("                                                                                     \"Bank Address 4\", ");
                sbQuery.Append("                                                                                     \"Bank Pin Code\", ");
                sbQuery.Append("                                                                                     \"Nominee/Guardian Indicator\", ");
                sbQuery.Append("                                                                                     \"Nominee/Guardian Name\", ");
                sbQuery.Append("                                                                                     \"Minor Nominee Indicator\", ");
                sbQuery.Append("                                                                                     \"Minor Nominee/Guardian Name\", ");
                sbQuery.Append("                                                                                     \"Minor Nominee DOB\", ");
                sbQuery.Append("                                                                                     \"Nominee Address 1\", ");
                sbQuery.Append("                                                                                     \"Nominee Address 2\", ");
                sbQuery.Append("                                                                                     \"Nominee Address 3\", ");
                sbQuery.Append("                                                                                     \"Nominee Address 4\", ");
                sbQuery.Append("                                                                                     \"Nominee Pin Code\", ");
                sbQuery.Append("                                                                                     \"Minor Nominee/Guardian Add 1\", ");
                sbQuery.Append("                                                                                     \"Minor Nominee/Guardian Add 2\", ");
                sbQuery.Append("                                                                                     \"Minor Nominee/Guardian Add 3\", ");
                sbQuery.Append("                                                                                     \"Minor Nominee/Guardian Add 4\", ");
                sbQuery.Append("                                                                                     \"Minor Nominee/Guardian Pin\")) ");

                DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                ds = CurrentDatabase.ExecuteDataSet(objCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// Hands the client modification export to APC_ExportClientModification with
        /// CurrentDatabase as its connection, the user's login, decrypted password, DataString,
        /// firm, FiredFrom and database server credentials, plus the file name and output and local
        /// paths. The method returns errorMsg, the text the export writes through its ref
        /// parameter, after passing it to ExceptionFormating.SendException when HasError finds an
        /// error.
        /// </summary>
        public string setClientModification(string vFileName,string outputPath,string LocalPath)
        {
            string Result = string.Empty;
            string errorMsg = string.Empty;
            #region EXPORT INSTRUCTION
            ldNSDLDLL.Class.Exports.APC_ExportClientModification eclientmod = new APC_ExportClientModification();
            eclientmod.OraConnection = CurrentDatabase;
            Result = eclientmod.ExportClientModification(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, vFileName, user.FirmNumber, user.FiredFrom, outputPath, LocalPath, user.DBServerUserName, user.DBServerPassword, ref errorMsg);
            if (ExceptionFormating.HasError(errorMsg))
                    ExceptionFormating.SendException(errorMsg);
            #endregion
            // The caller gets errorMsg rather than the export's return value, so an empty or
            // non-error string here is the only sign of success.
            return errorMsg;
        }
        #endregion
    }
}
