/*
 * Builds reject-screen data access for pending instructions held in several Oracle instruction
 * tables and runs the reject stored procedure. GetRejectInstruction chooses one hand-written
 * SELECT by instruction type, adds the shared filters through AppendFilterCondition and then the
 * branch restriction, then runs it and hands back the first result table. GetRejInstructionResult
 * maps the same instruction types to an inoption number for dpnsdl.SP_REJECT and returns its
 * oresult text. GetHoldingDetails totals free balance for one client and ISIN at the firm's latest
 * holding date. Every query reads the firm number and branch-login flag of the user given to the
 * constructor, and every method reports exceptions through Helper.SendException instead of
 * throwing.
 */
using System;
using System.Data;// Managed DataProvider for OLEDB
using System.Data.Common;
using System.Data.OleDb;
using System.Data.Odbc;//Managed DataProvider for ODBC
using System.Data.SqlClient;//Managed DataProvider for SQl SERVER
using Microsoft.Practices.EnterpriseLibrary.Data;// UsING v4.0 OF MSENTERPRISELIBRARY DATA ACCESS
using Model.Transactions;
using System.Text;
using Model.Settings;

namespace DataAccessLayer
{
    /// <summary>
    /// Reject-side data access for one logged-in user; the database handle and user come from
    /// DALBase.
    /// </summary>
    public sealed class dalRejectInstruction : DALBase
    {
        /// <summary>
        /// The user passed to the base constructor supplies the firm number, branch-login flag and
        /// file directory read by every method here.
        /// </summary>
        public dalRejectInstruction(Model.User.modUsers oUser)
            : base(oUser)
        {
 

        }
        #region Methods

        /// <summary>
        /// Returns pending rows (Cstatusflag 'A') of the table that matches
        /// modVerifyInstruction.InstructionType, or null if building or running the query throws.
        /// entryMethod narrows by NENTRYMETHOD inside AppendFilterCondition.
        /// </summary>
        public DataTable GetRejectInstruction(modVerifyInstruction modVerifyInstruction, int entryMethod)
        {
            // Stays null when an exception is caught, which makes the method return null instead
            // of a table.
            DataSet dataset = null;
            StringBuilder OracleQuery = new StringBuilder();
            try
            {
                // Only the listed instruction types add query text. Types that share a case, such
                // as Demat and Repledge, get identical SQL.
                switch (modVerifyInstruction.InstructionType)
                {
                    case InstructionType.Demat_Request:
                    case InstructionType.Repledge_Request:
                        // The serial column joins the prefix to a zero-padded number, so prefix
                        // 'AB' with nserialno 123 gives 'AB0000000123'.
                        OracleQuery.Append(" SELECT cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Cclientname,");
                        OracleQuery.Append(" Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,");
                        // ' ' AS Verify and the literal 'N' are constant placeholder columns, so
                        // column positions in the result follow the SELECT list exactly.
                        OracleQuery.Append(" Nquantity, Cmarkettypedesc, Csettlementno, ' ' AS Verify, 'N', Cmaker, Ntransaction,");
                        OracleQuery.Append(" Nsubtransaction, Ccbmpid, Cchecker, Creverify, Dpnsdl.Fn_Chkent(Nfirmnumber, 4, Ccbmpid) AS DPCMName,");
                        OracleQuery.Append(" Dpnsdl.Fn_Getinstdet(Nfirmnumber, Cclientboid, 0, 'L', 2, To_Char(SYSDATE, 'dd/mm/yyyy'),'') AS LedgerBal ");
                        OracleQuery.Append(" FROM Tbl906onmarket, Tblmarkettype ");
                        OracleQuery.Append(" WHERE Tbl906onmarket.Nfirmnumber = " + user.FirmNumber + " ");
                        // This case and Return_Repledge_Request read the same table and columns;
                        // only the Nfiletype value differs, 906 here and 912 there.
                        OracleQuery.Append(" AND Tbl906onmarket.Nfiletype = 906 ");
                        OracleQuery.Append(" AND Tbl906onmarket.Cstatusflag = 'A' ");
                        OracleQuery.Append(" AND Tbl906onmarket.Cmarketcode = Tblmarkettype.Cmarketcode ");
                        OracleQuery.Append(" AND Tbl906onmarket.Cccid = Tblmarkettype.Cccid ");
                        // Filters are appended after the fixed WHERE terms and before the branch
                        // restriction and ORDER BY, because each piece starts with AND and must
                        // come after WHERE.
                        OracleQuery = AppendFilterCondition(OracleQuery, modVerifyInstruction, entryMethod);                        
                        // Branch logins get the extra clause that GetBranchQuery builds for this
                        // table; other logins see every branch in the firm.
                        if (user.IsBranchLogin) OracleQuery.Append(GetBranchQuery("Tbl906onmarket"));
                        OracleQuery.Append(" ORDER BY Nserialno ");
                        break;
                    case InstructionType.Return_Repledge_Request:
                        OracleQuery.Append(" SELECT cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Cclientname, ");
                        OracleQuery.Append(" Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname, ");
                        OracleQuery.Append(" Nquantity, Cmarkettypedesc, Csettlementno, ' ' AS Verify, 'N', Cmaker, Ntransaction, ");
                        OracleQuery.Append(" Nsubtransaction, Ccbmpid, Cchecker, Creverify, Dpnsdl.Fn_Chkent(Nfirmnumber, 4, Ccbmpid) AS DPCMName, ");
                        OracleQuery.Append(" Dpnsdl.Fn_Getinstdet(Nfirmnumber, Cclientboid, 0, 'L', 2, To_Char(SYSDATE, 'dd/mm/yyyy'),'') AS LedgerBal ");
                        OracleQuery.Append(" FROM Tbl906onmarket, Tblmarkettype");
                        OracleQuery.Append(" WHERE Tbl906onmarket.Nfirmnumber = " + this.user.FirmNumber);
                        OracleQuery.Append(" AND Tbl906onmarket.Nfiletype = 912");
                        OracleQuery.Append(" AND Tbl906onmarket.Cstatusflag = 'A'");
                        OracleQuery.Append(" AND Tbl906onmarket.Cmarketcode = Tblmarkettype.Cmarketcode ");
                        OracleQuery.Append(" AND Tbl906onmarket.Cccid = Tblmarkettype.Cccid ");
                        OracleQuery = AppendFilterCondition(OracleQuery, modVerifyInstruction, entryMethod);
                        if (user.IsBranchLogin) OracleQuery.Append(GetBranchQuery("Tbl906onmarket"));
                        OracleQuery.Append(" ORDER BY Nserialno ");
                        break;
                    case InstructionType.Remat_Request:
                    case InstructionType.Invoke_Request:
                        OracleQuery.Append("	SELECT cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Cclientname,");
                        OracleQuery.Append("	Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,");
                        OracleQuery.Append("	Nquantity, Cmarkettypedesc, Csettlementno, Cotherdpid, ' ' AS Verify, Cmaker, Ntransaction,");
                        OracleQuery.Append("	Nsubtransaction, Cotherclientboid, Cchecker, Cslipbooktag, Creverify,");
                        OracleQuery.Append("	Dpnsdl.Fn_Chkent(Nfirmnumber, 4, Cotherdpid) AS DPCMName,");
                        // When Ntransferreasoncode is 99 the free-text Ctransferreason is
                        // returned. Any other code returns the lookup table's Creasondescription.
                        OracleQuery.Append("	Decode(Ntransferreasoncode,99, Ctransferreason, Creasondescription) As Ctransferreason, ");
                        OracleQuery.Append("	Dpnsdl.Fn_Getinstdet(Nfirmnumber, Cclientboid, 0, 'L', 2, To_Char(SYSDATE, 'dd/mm/yyyy'),'') AS LedgerBal ");
                        OracleQuery.Append("	FROM Tbl904offmarket, Tblmarkettype, Tbltransferreasoncodelookup");
                        OracleQuery.Append("	WHERE Tbl904offmarket.Cmarketcode = Tblmarkettype.Cmarketcode");
                        // Nvl maps a null Cccid to ' ' on both sides, so rows with no Cccid still
                        // join to a market type whose Cccid is also null.
                        OracleQuery.Append("	AND Nvl(Tbl904offmarket.Cccid, ' ') = Nvl(Tblmarkettype.Cccid, ' ')");
                        OracleQuery.Append(" AND Tbl904offmarket.Nfirmnumber = " + user.FirmNumber);
                        OracleQuery.Append("	AND Tbl904offmarket.Nfiletype = 904");
                        OracleQuery.Append("	AND Tbl904offmarket.Nfiletype = Tbltransferreasoncodelookup.Nfiletype");
                        OracleQuery.Append("	AND Tbl904offmarket.ntransferreasoncode = Tbltransferreasoncodelookup.Nreasoncode");
                        OracleQuery.Append("	AND Tbl904offmarket.Cstatusflag = 'A'");
                        OracleQuery = AppendFilterCondition(OracleQuery, modVerifyInstruction, entryMethod);
                        if (user.IsBranchLogin) OracleQuery.Append(GetBranchQuery("Tbl904offmarket"));
                        OracleQuery.Append("	ORDER BY Nserialno ");
                        break;
                    case InstructionType.Inter_Settlement_Release:
                        // The inter-settlement table is joined to Tblmarkettype twice, as Fm for
                        // the from market and Tm for the to market. Both descriptions can then
                        // appear in one row.
                        OracleQuery.Append("	SELECT Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,");
                        OracleQuery.Append("	cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Fm.Cmarkettypedesc as Cfrommarketcode, Cfromsettlementno  , Tm.Cmarkettypedesc as ctomarketcode, Ctosettlementno,");
                        OracleQuery.Append("	Nquantity, Cinstructionreferenceno, ' ' AS Verify, Cmaker, Ntransaction, Nsubtransaction,");
                        // This case has no client BO id column, so the pool account number is used
                        // for the client name and the ledger-balance lookup.
                        OracleQuery.Append("	Cpoolaccountno, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cpoolaccountno) AS Cclientname,");
                        OracleQuery.Append("	Cchecker, Creverify,");
                        OracleQuery.Append("	Dpnsdl.Fn_Getinstdet(Nfirmnumber, Cpoolaccountno, 0, 'L', 2, To_Char(SYSDATE, 'dd/mm/yyyy'),'') AS LedgerBal ");
                        OracleQuery.Append("	FROM Tbl907intersettle, Tblmarkettype Fm, Tblmarkettype Tm");
                        OracleQuery.Append("	WHERE Tbl907intersettle.Cfrommarketcode = Fm.Cmarketcode");
                        OracleQuery.Append("	AND Tbl907intersettle.Cccid = Fm.Cccid ");
                        OracleQuery.Append(" AND Tbl907intersettle.Nfirmnumber = " + user.FirmNumber);
                        OracleQuery.Append("	AND Tbl907intersettle.Ctomarketcode = Tm.Cmarketcode");
                        OracleQuery.Append("	AND Tbl907intersettle.Cotherccid = Tm.Cccid");
                        // Cstatusflag is unqualified here; it resolves to the inter-settlement
                        // table's column.
                        OracleQuery.Append("	AND Cstatusflag = 'A'");
                        OracleQuery = AppendFilterCondition(OracleQuery, modVerifyInstruction, entryMethod);
                        if (user.IsBranchLogin) OracleQuery.Append(GetBranchQuery("Tbl907intersettle"));
                        OracleQuery.Append("	ORDER BY Nserialno ");
                        break;
                    case InstructionType.Inter_Depository_Release:
                        OracleQuery.Append("	SELECT cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Cclientname,");
                        OracleQuery.Append("	Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,");
                        OracleQuery.Append("	Nquantity, Cmarkettypedesc, Csettlementno, Ctargetclientid, ' ' AS Verify, Cmaker,");
                        OracleQuery.Append("	Ntransaction, Nsubtransaction, Cothersettlement, Cchecker, Creverify,");
                        OracleQuery.Append("	Decode(Ntransferreasoncode,99, Ctransferreason, Creasondescription) As Ctransferreason, ");
                        OracleQuery.Append("	Dpnsdl.Fn_Getinstdet(Nfirmnumber, Cclientboid, 0, 'L', 2, To_Char(SYSDATE, 'dd/mm/yyyy'),'') AS LedgerBal ");
                        OracleQuery.Append("	FROM Tbl925interdepository, Tblmarkettype, Tbltransferreasoncodelookup");
                        OracleQuery.Append(" WHERE Tbl925interdepository.Nfirmnumber = " + user.FirmNumber);
                        OracleQuery.Append("	AND Tbl925interdepository.Nfiletype = 925");
                        OracleQuery.Append("	AND Tbl925interdepository.Cstatusflag = 'A'");
                        // The (+) marks are Oracle outer joins, so an inter-depository row with no
                        // matching market type is still returned, with null market columns.
                        OracleQuery.Append("	AND Tbl925interdepository.Cmarketcode = Tblmarkettype.Cmarketcode(+)");
                        OracleQuery.Append("	AND Tbl925interdepository.Cccid = Tblmarkettype.Cccid(+)");
                        OracleQuery.Append("	AND Tbl925interdepository.Nfiletype = Tbltransferreasoncodelookup.Nfiletype");
                        OracleQuery.Append("	AND Tbl925interdepository.ntransferreasoncode = Tbltransferreasoncodelookup.Nreasoncode");
                        OracleQuery = AppendFilterCondition(OracleQuery, modVerifyInstruction, entryMethod);
                        if (user.IsBranchLogin) OracleQuery.Append(GetBranchQuery("Tbl925interdepository"));
                        OracleQuery.Append("	ORDER BY Nserialno ");
                        break;
                    case InstructionType.Scrip_Pool_Request:
                        OracleQuery.Append(" SELECT cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Cclientname,");
                        OracleQuery.Append(" Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,");
                        // For file type 801 the CCMID column shows Cccmid. For 934 and 935 it
                        // shows Cothercmbpid.
                        OracleQuery.Append(" Nquantity, Cmarkettypedesc, Csettlementno, Decode(Nfiletype, 801, Cccmid, Cothercmbpid) as CCMID,");
                        OracleQuery.Append(" ' ' AS Verify, Cmaker, Ntransaction, Nsubtransaction, ' ', Cchecker, Creverify,");
                        OracleQuery.Append(" Cothermarketcode, Cothersettlementno,");
                        OracleQuery.Append(" Dpnsdl.Fn_Getinstdet(Nfirmnumber, Cclientboid, 0, 'L', 2, To_Char(SYSDATE, 'dd/mm/yyyy'),'') AS LedgerBal");
                        OracleQuery.Append(" FROM Tbl801pooltopool, Tblmarkettype");
                        OracleQuery.Append(" WHERE Tbl801pooltopool.Nfirmnumber = " + user.FirmNumber);
                        OracleQuery.Append(" AND (Nfiletype = 801 OR Nfiletype = 934 OR Nfiletype = 935)");
                        OracleQuery.Append(" AND Tbl801pooltopool.Cstatusflag = 'A'");
                        // Like the inter-depository case, this outer join keeps pool rows that
                        // have no market type match.
                        OracleQuery.Append(" AND Tbl801pooltopool.Cmarketcode = Tblmarkettype.Cmarketcode(+)");
                        OracleQuery.Append(" AND Tbl801pooltopool.Cccid = Tblmarkettype.Cccid(+)");
                        OracleQuery = AppendFilterCondition(OracleQuery, modVerifyInstruction, entryMethod);
                        if (user.IsBranchLogin) OracleQuery.Append(GetBranchQuery("Tbl801pooltopool"));
                        OracleQuery.Append(" ORDER BY Nserialno ");
                        break;
                }
                // The SQL text goes to the database unchanged; the only escaping is what
                // EscapeLiteral applied to the filter strings.
                DbCommand sqlcommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(OracleQuery));
                dataset = CurrentDatabase.ExecuteDataSet(sqlcommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // Only the first table of the DataSet is returned. Null means an exception was caught
            // and already reported.
            return dataset != null ? dataset.Tables[0] : null;
        }

        /// <summary>
        /// Appends optional AND clauses to the same builder and returns it. A null
        /// modVerifyInstruction adds nothing, not even the date or entry-method filters.
        /// </summary>
        private StringBuilder AppendFilterCondition(StringBuilder OracleQuery, modVerifyInstruction modVerifyInstruction, int entryMethod)
        {
            if (modVerifyInstruction != null)
            {
                // Branch code, maker and serial bounds are added only when non-blank, and each
                // value is quoted after EscapeLiteral.
                if (!string.IsNullOrWhiteSpace(modVerifyInstruction.CBRANCHCODE)) OracleQuery.Append(" and cbranchcode= '" + EscapeLiteral(modVerifyInstruction.CBRANCHCODE) + "'");
                // A set execution date is rendered as dd/MM/yyyy and parsed back with the same
                // Oracle mask. For example, day 5 of month 3 becomes '05/03/' followed by the
                // four-digit year. Otherwise only rows dated today or later are kept.
                if (modVerifyInstruction.dexecutiondate != null) OracleQuery.Append(" and dexecutiondate=to_date('" + String.Format("{0:dd/MM/yyyy}", modVerifyInstruction.dexecutiondate) + "','dd/MM/yyyy')"); else OracleQuery.Append(" and dexecutiondate >= trunc(sysdate)");
                if (!string.IsNullOrWhiteSpace(modVerifyInstruction.Cmaker)) OracleQuery.Append(" and cmaker= '" + EscapeLiteral(modVerifyInstruction.Cmaker) + "'");
                // The serial bounds are sent as quoted strings and compared with nserialno, so
                // From and To together give an inclusive range. Either bound may be given alone.
                if (!string.IsNullOrWhiteSpace(modVerifyInstruction.nFromSerialNo)) OracleQuery.Append(" and nserialno>= '" + EscapeLiteral(modVerifyInstruction.nFromSerialNo) + "' ");
                if (!string.IsNullOrWhiteSpace(modVerifyInstruction.nToSerialNo)) OracleQuery.Append(" and nserialno<= '" + EscapeLiteral(modVerifyInstruction.nToSerialNo) + "'");
                
                // An entryMethod of 2 keeps only NENTRYMETHOD 2 rows and 1 keeps all other rows.
                // Any other value adds no entry-method filter.
                if (entryMethod == 2) OracleQuery.Append(" AND NENTRYMETHOD = 2 ");
                else if (entryMethod == 1) OracleQuery.Append(" AND NENTRYMETHOD <> 2 ");
            }
            return OracleQuery;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a SQL string literal, so O'Neil
        /// becomes O''Neil. Null is returned as null, and string concatenation then adds nothing.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        
        /// <summary>
        /// Runs dpnsdl.SP_REJECT for the given instruction type and returns its trimmed oresult
        /// message. Without an exception the method returns whatever Helper.BeginTran returns; if
        /// one is caught it is reported, and the message read so far, empty unless set, is returned
        /// trimmed.
        /// </summary>
        public string GetRejInstructionResult(modVerifyInstruction modVerifyInstruction)
        {
            DbCommand cmd = null;
            string Result = string.Empty;
            try
            {
                cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_REJECT");
                // The output parameter allows up to 5000 characters of result text from the
                // procedure.
                CurrentDatabase.AddOutParameter(cmd, "oresult", DbType.AnsiString, 5000);
                // The action code is always "R" in this method.
                CurrentDatabase.AddInParameter(cmd, "imuact", DbType.AnsiString, "R");
                CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);
                // inoption follows the case groups in GetRejectInstruction: 0 for Demat, Repledge
                // and Return Repledge, 1 for Remat and Invoke, 3, 4 and 5 for the remaining three.
                // No type here sends 2. Types outside the switch send no inoption parameter.
                switch (modVerifyInstruction.InstructionType)
                {
                    case InstructionType.Demat_Request:
                    case InstructionType.Repledge_Request:
                    case InstructionType.Return_Repledge_Request:
                        CurrentDatabase.AddInParameter(cmd, "inoption", DbType.Int32, 0);
                        break;
                    case InstructionType.Remat_Request:
                    case InstructionType.Invoke_Request:
                        CurrentDatabase.AddInParameter(cmd, "inoption", DbType.Int32, 1);
                        break;
                    case InstructionType.Inter_Settlement_Release:
                        CurrentDatabase.AddInParameter(cmd, "inoption", DbType.Int32, 3);
                        break;
                    case InstructionType.Inter_Depository_Release:
                        CurrentDatabase.AddInParameter(cmd, "inoption", DbType.Int32, 4);
                        break;
                    case InstructionType.Scrip_Pool_Request:
                        CurrentDatabase.AddInParameter(cmd, "inoption", DbType.Int32, 5);
                        break;
                }
                // The file name comes from the request, while the directory comes from the user,
                // so both identify the file the procedure works with.
                CurrentDatabase.AddInParameter(cmd, "icfilename", DbType.AnsiString, modVerifyInstruction.cFileName);
                CurrentDatabase.AddInParameter(cmd, "icfiledirectory", DbType.AnsiString, user.DBFileDirectory);
                // BeginTran receives the command and a callback that reads oresult. The callback
                // stores the text in Result, and BeginTran's return value then overwrites Result.
                Result = Helper.BeginTran(CurrentDatabase, cmd, () => { Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "oresult")); return Result; });
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // Trailing padding in the fixed-size output value is removed before returning.
            return Result.Trim();
        }

        /// <summary>
        /// to get total holding details based on isin code
        /// </summary>
        /// <param name="ClientBOID"></param>
        /// <param name="isincode"></param>
        /// <returns></returns>
        public DataTable GetHoldingDetails(string ClientBOID,string isincode)
        {
            // Stays null if the query fails, which leads to the null return below.
            DataSet dataset = null;
            StringBuilder SQLQuery = new StringBuilder();
            try
            {
                SQLQuery.Append(" SELECT");
                // One row is produced for each ISIN and holding date. Free balance is summed
                // across the matching Tblboholding rows, so two rows of 100 and 50 give
                // Nfreebalance 150.
                SQLQuery.Append(" Tblboholding.Cisincode ,	");
                SQLQuery.Append("dpnsdl.fnchkvalue('Isin',nfirmnumber,cisincode) as Ccompanyname ,");
                SQLQuery.Append(" sum(Nfreebalance) as Nfreebalance, ");
                SQLQuery.Append(" Dholdingdate FROM ");
                SQLQuery.Append(" Tblboholding WHERE");
                // Client BO id and ISIN are escaped and quoted, and the firm number is inserted as
                // is.
                SQLQuery.Append(" Nfirmnumber = " + user.FirmNumber + " AND Cclientboid = '" + EscapeLiteral(ClientBOID) + "'");
                SQLQuery.Append(" AND Tblboholding.Cisincode = '" + EscapeLiteral(isincode) + "'");
                // Only Nholdingtype 0 rows are counted in the sum.
                SQLQuery.Append(" AND Tblboholding.Nholdingtype = 0");
                // The branch clause goes before the date condition; both start with AND, so either
                // order keeps the SQL valid.
                if (user.IsBranchLogin) SQLQuery.Append(GetBranchQuery("Tblboholding"));                
                // The holding date must equal the firm's latest date in Tbldates. A client with no
                // holding on that date returns an empty table, not older rows.
                SQLQuery.Append(" AND Dholdingdate  = ( SELECT MAX(Dholdingdate) FROM Tbldates WHERE Nfirmnumber = " + user.FirmNumber + ")");
                SQLQuery.Append("group by cisincode,Dholdingdate,nfirmnumber ");
                DbCommand sqlcommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(SQLQuery));
                dataset = CurrentDatabase.ExecuteDataSet(sqlcommand);
                // Returns the first table when a DataSet comes back. A null DataSet or a caught
                // exception falls through to the null return.
                if(dataset != null) return dataset.Tables[0];
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return null;
        }
        #endregion
    }
}
