/*
 * Builds and runs Oracle SQL that lists instruction rows with status flag 'A' for the user's firm,
 * using one query shape per group of instruction types, and calls the stored procedure
 * dpnsdl.SP_VERIFY with action "V". GetVerifyInstruction first reads the latest market-rate date.
 * It then reuses the same StringBuilder to append the SELECT for the requested type, with shared
 * filters from AppendFilterCondition and a branch restriction for branch logins. Text from the
 * request passes through EscapeLiteral before it goes inside quoted SQL literals.
 * GetHoldingDetails totals one client's free balance for one ISIN. Every public method hands
 * exceptions to Helper.SendException and does not rethrow them.
 */
using Model.Settings;
using System;
using Model.User;
using Model.Transactions;
using System.Data;
using System.Data.Common;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Linq;

namespace DataAccessLayer
{
    /// <summary>
    /// Data access for instruction verification; the user and CurrentDatabase members used
    /// throughout come from DALBase, set up from the user passed to the constructor.
    /// </summary>
    public sealed class dalVerifyInstruction : DALBase
    {
        /// <summary>
        /// The user is handed to DALBase, which supplies the firm number, login name, branch-login
        /// flag and file directory read by the queries and the stored procedure call.
        /// </summary>
        public dalVerifyInstruction(modUsers oUser)
            : base(oUser)
        {
        }

        /// <summary>
        /// Returns the instruction rows for modVerifyInstruction.InstructionType, filtered by the
        /// request fields and by entryMethod. A type that matches none of the branches yields an
        /// empty DataTable rather than null. A failure returns whatever oDataTable held when the
        /// exception was caught.
        /// </summary>
        public DataTable GetVerifyInstruction(modVerifyInstruction modVerifyInstruction, int entryMethod)
        {
            DataSet oDataSet = new DataSet();
            DataTable oDataTable = null;
            // One builder serves both the market-date query and the instruction query, so it must
            // be cleared between them.
            StringBuilder OracleQuery = new StringBuilder();
            try
            {
                // MAX over the whole view gives one row even when the view is empty, with a null
                // value in that case.
                OracleQuery.Append("Select Max(Dmarketrateason) As Dmarketrateason From MV_MarketDate ");
                DbCommand SqlCommand = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(OracleQuery));
                oDataSet = this.CurrentDatabase.ExecuteDataSet(SqlCommand);
                oDataTable = oDataSet.Tables[0];
                // Field<DateTime> throws on a null value, so an empty MV_MarketDate makes the
                // method fall into the catch before any instruction query is built.
                DateTime dMarketRateAsOnDate = oDataTable.Rows[0].Field<DateTime>("Dmarketrateason");
                /////////////////////////////////////////////////////////////////
                // Purchase, Sale and MF
                /////////////////////////////////////////////////////////////////
                oDataSet = new DataSet();
                oDataTable = null;
                // Without this Clear the instruction SELECT would be appended after the
                // market-date query and produce invalid SQL.
                OracleQuery.Clear();
                // Each type value appears in only one of the branch conditions, so at most one
                // branch appends a query.
                if (modVerifyInstruction.InstructionType == InstructionType.Sale || modVerifyInstruction.InstructionType == InstructionType.Purchase || modVerifyInstruction.InstructionType == InstructionType.MF)
                {
                    // The display serial joins the prefix to the number padded to ten digits:
                    // prefix 'A' with nserialno 123 gives 'A0000000123'. The raw number is also
                    // returned as serialNo.
                    OracleQuery.Append(" SELECT cserialnopfx || Lpad(nserialno,10,'0') as Nserialno," +
                                       "nserialno as serialNo,cserialnopfx , Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Cclientname,");
                    OracleQuery.Append(" Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,");
                    OracleQuery.Append(" Dpnsdl.Fnchkvalue('BranchCode', Nfirmnumber, Cclientboid) As Cbranchcode, Dpnsdl.Fnchkvalue('BranchName', Nfirmnumber, Cclientboid) As Cbranchname,");
                    OracleQuery.Append(" Dpnsdl.Fnchkvalue('FamilyCode', Nfirmnumber, Cclientboid) As Cfamilycode, Dpnsdl.Fnchkvalue('FamilyName', Nfirmnumber, Cclientboid) As Cfamilyname,");
                    // Verify is a blank placeholder column; every branch returns it.
                    OracleQuery.Append(" Nquantity, Cmarkettypedesc, Csettlementno, ' ' AS Verify, 'N', Cmaker, Ntransaction,");
                    OracleQuery.Append(" Nsubtransaction, Ccbmpid, Cchecker, Creverify, Dpnsdl.Fn_Chkent(Nfirmnumber, 4, Ccbmpid) AS DPCMName,");
                    // LedgerBal is computed per row by Fn_Getinstdet for the row's client, using
                    // the database server's current date formatted as dd/mm/yyyy.
                    OracleQuery.Append(" Dpnsdl.Fn_Getinstdet(Nfirmnumber, Cclientboid, 0, 'L', 2, To_Char(SYSDATE, 'dd/mm/yyyy'),'') AS LedgerBal ");
                    OracleQuery.Append(" ,Tbl906onmarket.Rowid as cRowid ,Tbl906onmarket.nfiletype,cdormant, ");
                    // The market-rate date read above is written into the SQL as a day-first
                    // dd/MM/yyyy literal, so Fn_Billmarketrate prices each ISIN as of that date,
                    // not as of today.
                    OracleQuery.AppendFormat(" Tbl906onmarket.cinstructionreferenceno,Tbl906onmarket.Cccid, dpnsdl.Fn_Billmarketrate(Cisincode,'{0:dd/MM/yyyy}',Nfirmnumber,'') as Nmarketrate ", dMarketRateAsOnDate);
                    OracleQuery.Append(" FROM Tbl906onmarket, Tblmarkettype ");
                    OracleQuery.Append(String.Format(" WHERE Tbl906onmarket.Nfirmnumber = {0} ", user.FirmNumber));
                    // MF instructions are read with file type 912; Sale and Purchase are read with
                    // 906.
                    OracleQuery.AppendFormat(" AND Tbl906onmarket.Nfiletype = {0} ", modVerifyInstruction.InstructionType == InstructionType.MF ? 912 : 906);
                    OracleQuery.Append(" AND Tbl906onmarket.Cstatusflag = 'A' ");
                    // This is a plain inner join on market code and Cccid, so rows with no
                    // matching market type are not returned.
                    OracleQuery.Append(" AND Tbl906onmarket.Cmarketcode = Tblmarkettype.Cmarketcode ");
                    OracleQuery.Append(" AND Tbl906onmarket.Cccid = Tblmarkettype.Cccid ");

                    // The helper appends to the same builder and returns it, so this reassignment
                    // keeps the same object. Its conditions start with "and", so they must follow
                    // a WHERE that already has a condition.
                    OracleQuery = AppendFilterCondition(OracleQuery, modVerifyInstruction, entryMethod);
                    // For branch logins, GetBranchQuery's text for this table is added to the
                    // WHERE clause after the filters and before ORDER BY.
                    if (user.IsBranchLogin)
                        OracleQuery.Append(GetBranchQuery("Tbl906onmarket"));
                    // Ordering by transaction and then sub-transaction keeps the sub-rows of a
                    // transaction together.
                    OracleQuery.Append(" ORDER BY Tbl906onmarket.Ntransaction, Tbl906onmarket.Nsubtransaction ");
                }
                /////////////////////////////////////////////////////////////////
                //Repurchase
                /////////////////////////////////////////////////////////////////
                if (modVerifyInstruction.InstructionType == InstructionType.Repurchase || modVerifyInstruction.InstructionType == InstructionType.MFR)
                {
                    OracleQuery.Append("	SELECT cserialnopfx || Lpad(nserialno,10,'0') as Nserialno,nserialno as serialNo,cserialnopfx, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Cclientname,");
                    OracleQuery.Append("	Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,");
                    OracleQuery.Append("    Dpnsdl.Fnchkvalue('BranchCode', Nfirmnumber, Cclientboid) As Cbranchcode, Dpnsdl.Fnchkvalue('BranchName', Nfirmnumber, Cclientboid) As Cbranchname,");
                    OracleQuery.Append("    Dpnsdl.Fnchkvalue('FamilyCode', Nfirmnumber, Cclientboid) As Cfamilycode, Dpnsdl.Fnchkvalue('FamilyName', Nfirmnumber, Cclientboid) As Cfamilyname,");
                    OracleQuery.Append("	Nquantity, Cmarkettypedesc, Csettlementno, Cotherdpid, ' ' AS Verify, Cmaker, Ntransaction, Nconsideration, ");
                    OracleQuery.Append("	Nsubtransaction, Cotherclientboid, Cchecker, Cslipbooktag, Creverify, ");
                    // The counterparty's client name is looked up only when Cotherdpid equals the
                    // request's CCURRDPID. For any other depository id the column is an empty
                    // string.
                    OracleQuery.AppendFormat("	decode(Cotherdpid,'{0}',Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cotherclientboid),'') as Cotherclientname, ", EscapeLiteral(modVerifyInstruction.CCURRDPID));
                    // Reason code 99 shows Ctransferreason; any other code shows
                    // Creasondescription from the reason-code lookup.
                    OracleQuery.Append("	Dpnsdl.Fn_Chkent(Nfirmnumber, 4, Cotherdpid) AS DPCMName, Decode(Ntransferreasoncode,99, Ctransferreason, Creasondescription) As Ctransferreason, ");
                    OracleQuery.Append("	Dpnsdl.Fn_Getinstdet(Nfirmnumber, Cclientboid, 0, 'L', 2, To_Char(SYSDATE, 'dd/mm/yyyy'),'') AS LedgerBal,cslipbooktag ");
                    OracleQuery.AppendFormat(" ,Tbl904offmarket.Rowid as cRowid ,Tbl904offmarket.nfiletype,cdormant,Tbl904offmarket.cinstructionreferenceno,Tbl904offmarket.Cccid,Tbl904offmarket.dinstdatetime, dpnsdl.Fn_Billmarketrate(Cisincode,'{0:dd/MM/yyyy}',Nfirmnumber,'') as Nmarketrate, ", dMarketRateAsOnDate);
                    OracleQuery.Append("	tbl904offmarket.cbuyersnames, ");
                    OracleQuery.Append("	tbl904offmarket.cbuyersbankaccountnumber, ");
                    OracleQuery.Append("	tbl904offmarket.cbuyersbankname, ");
                    OracleQuery.Append("	To_Char(tbl904offmarket.dpaymentinstrumentdate, 'dd/mm/yyyy') As dpaymentinstrumentdate, ");
                    OracleQuery.Append("	tbl904offmarket.cpaymenttransactionrefno, ");
                    OracleQuery.Append("	tbl904offmarket.nmodeofpayment ");
                    OracleQuery.Append("	FROM Tbl904offmarket, Tblmarkettype, Tbltransferreasoncodelookup");
                    OracleQuery.Append("	WHERE Tbl904offmarket.Cmarketcode = Tblmarkettype.Cmarketcode");
                    // Both sides are wrapped in Nvl because plain equality never matches nulls.
                    // Without it, rows whose Cccid is null would drop out even when the market
                    // type's Cccid is also null.
                    OracleQuery.Append("	AND Nvl(Tbl904offmarket.Cccid, ' ') = Nvl(Tblmarkettype.Cccid, ' ')");
                    OracleQuery.Append(String.Format(" AND Tbl904offmarket.Nfirmnumber = {0}", user.FirmNumber));
                    // Repurchase and MFR share file type 904, so this branch returns the same rows
                    // for either type.
                    OracleQuery.Append("	AND Tbl904offmarket.Nfiletype = 904");
                    // Joining on both file type and reason code keeps one lookup row per
                    // instruction, even where different file types reuse the same reason code.
                    OracleQuery.Append("	AND Tbl904offmarket.Nfiletype = Tbltransferreasoncodelookup.Nfiletype");
                    OracleQuery.Append("	AND Tbl904offmarket.ntransferreasoncode = Tbltransferreasoncodelookup.Nreasoncode");
                    OracleQuery.Append("	AND Tbl904offmarket.Cstatusflag = 'A'");
                    OracleQuery = AppendFilterCondition(OracleQuery, modVerifyInstruction, entryMethod);
                    if (user.IsBranchLogin)
                        OracleQuery.Append(GetBranchQuery("Tbl904offmarket"));
                    OracleQuery.Append("	ORDER BY Tbl904offmarket.Ntransaction, Tbl904offmarket.Nsubtransaction ");
                }
                /////////////////////////////////////////////////////////////////
                //Interdepository
                /////////////////////////////////////////////////////////////////
                if (modVerifyInstruction.InstructionType == InstructionType.Interdepository)
                {
                    // This branch keys client, branch and family lookups on Cpoolaccountno rather
                    // than a client BO id.
                    OracleQuery.Append("	SELECT Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,");
                    // Tblmarkettype is joined twice, as Fm for the from-market and Tm for the
                    // to-market, so each side gets its own market type description.
                    OracleQuery.Append("	cserialnopfx || Lpad(nserialno,10,'0') as Nserialno,nserialno as serialNo,cserialnopfx, Fm.Cmarkettypedesc as Cfrommarketcode, Cfromsettlementno  , Tm.Cmarkettypedesc as ctomarketcode, Ctosettlementno,");
                    OracleQuery.Append("    Dpnsdl.Fnchkvalue('BranchCode', Nfirmnumber, Cpoolaccountno) As Cbranchcode, Dpnsdl.Fnchkvalue('BranchName', Nfirmnumber, Cpoolaccountno) As Cbranchname,");
                    OracleQuery.Append("    Dpnsdl.Fnchkvalue('FamilyCode', Nfirmnumber, Cpoolaccountno) As Cfamilycode, Dpnsdl.Fnchkvalue('FamilyName', Nfirmnumber, Cpoolaccountno) As Cfamilyname,");
                    OracleQuery.Append("	Nquantity, Cinstructionreferenceno, ' ' AS Verify, Cmaker, Ntransaction, Nsubtransaction,");
                    OracleQuery.Append("	Cpoolaccountno, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cpoolaccountno) AS Cclientname,");
                    OracleQuery.Append("	Cchecker, Creverify,");
                    OracleQuery.Append("	Dpnsdl.Fn_Getinstdet(Nfirmnumber, Cpoolaccountno, 0, 'L', 2, To_Char(SYSDATE, 'dd/mm/yyyy'),'') AS LedgerBal ");
                    OracleQuery.AppendFormat(" ,Tbl907intersettle.Rowid as cRowid ,Tbl907intersettle.nfiletype,cdormant, dpnsdl.Fn_Billmarketrate(Cisincode,'{0:dd/MM/yyyy}',Nfirmnumber,'') as Nmarketrate ", dMarketRateAsOnDate);
                    OracleQuery.Append("	FROM Tbl907intersettle, Tblmarkettype Fm, Tblmarkettype Tm");
                    OracleQuery.Append("	WHERE Tbl907intersettle.Cfrommarketcode = Fm.Cmarketcode");
                    OracleQuery.Append("	AND Tbl907intersettle.Cccid = Fm.Cccid ");
                    OracleQuery.Append(String.Format(" AND Tbl907intersettle.Nfirmnumber = {0}", user.FirmNumber));
                    OracleQuery.Append("	AND Tbl907intersettle.Ctomarketcode = Tm.Cmarketcode");
                    // The to-market is matched on Cotherccid rather than Cccid, so the two sides
                    // can belong to different Cccid values.
                    OracleQuery.Append("	AND Tbl907intersettle.Cotherccid = Tm.Cccid");
                    // Cstatusflag is unqualified here; it resolves to Tbl907intersettle as the
                    // column owner among the joined tables.
                    OracleQuery.Append("	AND Cstatusflag = 'A'");
                    OracleQuery = AppendFilterCondition(OracleQuery, modVerifyInstruction, entryMethod);
                    if (user.IsBranchLogin)
                        OracleQuery.Append(GetBranchQuery("Tbl907intersettle"));
                    OracleQuery.Append("	ORDER BY Tbl907intersettle.Ntransaction, Tbl907intersettle.Nsubtransaction");
                }
                //////////////////////////////////////////////////////////////////
                //Interdepository Transfer
                /////////////////////////////////////////////////////////////////
                if (modVerifyInstruction.InstructionType == InstructionType.DepToDep)
                {
                    OracleQuery.Append("	SELECT cserialnopfx || Lpad(nserialno,10,'0') as Nserialno,nserialno as serialNo,cserialnopfx, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Cclientname,");
                    OracleQuery.Append("	Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,");
                    OracleQuery.Append("    Dpnsdl.Fnchkvalue('BranchCode', Nfirmnumber, Cclientboid) As Cbranchcode, Dpnsdl.Fnchkvalue('BranchName', Nfirmnumber, Cclientboid) As Cbranchname,");
                    OracleQuery.Append("    Dpnsdl.Fnchkvalue('FamilyCode', Nfirmnumber, Cclientboid) As Cfamilycode, Dpnsdl.Fnchkvalue('FamilyName', Nfirmnumber, Cclientboid) As Cfamilyname,");
                    OracleQuery.Append("	Nquantity, Cmarkettypedesc, Csettlementno, Ctargetclientid, ' ' AS Verify, Cmaker, Nconsideration, ");
                    OracleQuery.Append("	Ntransaction, Nsubtransaction, Cothersettlement, Cchecker, Creverify, Decode(Ntransferreasoncode,99, Ctransferreason, Creasondescription) As Ctransferreason, ");
                    OracleQuery.Append("	Dpnsdl.Fn_Getinstdet(Nfirmnumber, Cclientboid, 0, 'L', 2, To_Char(SYSDATE, 'dd/mm/yyyy'),'') AS LedgerBal,cslipbooktag ");
                    OracleQuery.Append(" ,Tbl925interdepository.Rowid as cRowid ,Tbl925interdepository.nfiletype,cdormant, Tbl925interdepository.ntransferreasoncode, ");
                    OracleQuery.AppendFormat(" tbl925interdepository.cinstructionreferenceno, tbl925interdepository.ctransferreason,tbl925interdepository.dinstdatetime, dpnsdl.Fn_Billmarketrate(Cisincode,'{0:dd/MM/yyyy}',Nfirmnumber,'') as Nmarketrate, ", dMarketRateAsOnDate);
                    OracleQuery.Append("	tbl925interdepository.cbuyersnames, ");
                    OracleQuery.Append("	tbl925interdepository.cbuyersbankaccountnumber, ");
                    OracleQuery.Append("	tbl925interdepository.cbuyersbankname, ");
                    OracleQuery.Append("	To_Char(tbl925interdepository.dpaymentinstrumentdate, 'dd/mm/yyyy') As dpaymentinstrumentdate, ");
                    OracleQuery.Append("	tbl925interdepository.cpaymenttransactionrefno, ");
                    OracleQuery.Append("	tbl925interdepository.nmodeofpayment ");
                    OracleQuery.Append("	FROM Tbl925interdepository, Tblmarkettype, Tbltransferreasoncodelookup");
                    OracleQuery.Append(String.Format(" WHERE Tbl925interdepository.Nfirmnumber = {0}", user.FirmNumber));
                    OracleQuery.Append("	AND Tbl925interdepository.Nfiletype = 925");
                    OracleQuery.Append("	AND Tbl925interdepository.Cstatusflag = 'A'");
                    // The (+) marks make the market-type join an Oracle outer join, so rows
                    // without a matching market type still come back, with null Cmarkettypedesc.
                    OracleQuery.Append("	AND Tbl925interdepository.Cmarketcode = Tblmarkettype.Cmarketcode(+)");
                    OracleQuery.Append("	AND Tbl925interdepository.Cccid = Tblmarkettype.Cccid(+)");
                    // The reason-code join is an inner join, so a row whose reason code has no
                    // lookup entry for file type 925 is not returned.
                    OracleQuery.Append("	AND Tbl925interdepository.Nfiletype = Tbltransferreasoncodelookup.Nfiletype");
                    OracleQuery.Append("	AND Tbl925interdepository.ntransferreasoncode = Tbltransferreasoncodelookup.Nreasoncode");
                    OracleQuery = AppendFilterCondition(OracleQuery, modVerifyInstruction, entryMethod);
                    if (user.IsBranchLogin)
                        OracleQuery.Append(GetBranchQuery("Tbl925interdepository"));
                    OracleQuery.Append("	ORDER BY Tbl925interdepository.Ntransaction, Tbl925interdepository.Nsubtransaction");
                }
                /////////////////////////////////////////////////////////////////
                //Conversion
                /////////////////////////////////////////////////////////////////
                if (modVerifyInstruction.InstructionType == InstructionType.Conversion)
                {
                    OracleQuery.Append(" SELECT cserialnopfx || Lpad(nserialno,10,'0') as Nserialno,nserialno as serialNo,cserialnopfx, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Cclientname,");
                    OracleQuery.Append(" Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,");
                    OracleQuery.Append(" Dpnsdl.Fnchkvalue('BranchCode', Nfirmnumber, Cclientboid) As Cbranchcode, Dpnsdl.Fnchkvalue('BranchName', Nfirmnumber, Cclientboid) As Cbranchname,");
                    OracleQuery.Append(" Dpnsdl.Fnchkvalue('FamilyCode', Nfirmnumber, Cclientboid) As Cfamilycode, Dpnsdl.Fnchkvalue('FamilyName', Nfirmnumber, Cclientboid) As Cfamilyname,");
                    // The CCMID column takes Cccmid for file type 801 and Cothercmbpid for the
                    // other file types this branch reads (934 and 935).
                    OracleQuery.Append(" Nquantity, Cmarkettypedesc, Csettlementno, Decode(Nfiletype, 801, Cccmid, Cothercmbpid) as CCMID,");
                    OracleQuery.Append(" ' ' AS Verify, Cmaker, Ntransaction, Nsubtransaction, ' ', Cchecker, Creverify,");
                    OracleQuery.Append(" Cothermarketcode, Cothersettlementno,");
                    OracleQuery.Append(" Dpnsdl.Fn_Getinstdet(Nfirmnumber, Cclientboid, 0, 'L', 2, To_Char(SYSDATE, 'dd/mm/yyyy'),'') AS LedgerBal");
                    OracleQuery.AppendFormat(" ,Tbl801pooltopool.Rowid as cRowid ,Tbl801pooltopool.nfiletype,cdormant, dpnsdl.Fn_Billmarketrate(Cisincode,'{0:dd/MM/yyyy}',Nfirmnumber,'') as Nmarketrate ", dMarketRateAsOnDate);
                    OracleQuery.Append(" FROM Tbl801pooltopool, Tblmarkettype");
                    OracleQuery.Append(String.Format(" WHERE Tbl801pooltopool.Nfirmnumber = {0}", user.FirmNumber));
                    // Conversion covers three file types in one table, unlike the other branches,
                    // which each fix a single file type.
                    OracleQuery.Append(" AND (Nfiletype = 801 OR Nfiletype = 934 OR Nfiletype = 935)");
                    OracleQuery.Append(" AND Tbl801pooltopool.Cstatusflag = 'A'");
                    // The outer join keeps conversion rows that have no matching market type.
                    OracleQuery.Append(" AND Tbl801pooltopool.Cmarketcode = Tblmarkettype.Cmarketcode(+)");
                    OracleQuery.Append(" AND Tbl801pooltopool.Cccid = Tblmarkettype.Cccid(+)");
                    OracleQuery = AppendFilterCondition(OracleQuery, modVerifyInstruction, entryMethod);
                    if (user.IsBranchLogin)
                        OracleQuery.Append(GetBranchQuery("Tbl801pooltopool"));
                    OracleQuery.Append(" ORDER BY Tbl801pooltopool.Ntransaction, Tbl801pooltopool.Nsubtransaction");
                }
                if (modVerifyInstruction.InstructionType == InstructionType.ACTransmission || modVerifyInstruction.InstructionType == InstructionType.ACCorpTransmission)
                {
                    // Unlike the other branches, this one returns no ISIN, quantity or ledger
                    // balance and adds no ORDER BY, so row order is whatever the database returns.
                    OracleQuery.Append(" Select Cserialnopfx || Lpad(Nserialno, 10, '0') As Nserialno,nserialno as serialNo,cserialnopfx, Cclientboid,");
                    OracleQuery.Append("        Trim(Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid)) As Cclientname, Dexecutiondate,");
                    OracleQuery.Append("        Dpnsdl.Fnchkvalue('BranchCode', Nfirmnumber, Cclientboid) As Cbranchcode, Dpnsdl.Fnchkvalue('BranchName', Nfirmnumber, Cclientboid) As Cbranchname,");
                    OracleQuery.Append("        Dpnsdl.Fnchkvalue('FamilyCode', Nfirmnumber, Cclientboid) As Cfamilycode, Dpnsdl.Fnchkvalue('FamilyName', Nfirmnumber, Cclientboid) As Cfamilyname,");
                    OracleQuery.Append("        Cotherdpid, Cotherclientboid, Tbltransferreasoncodelookup.Creasondescription,");
                    OracleQuery.Append("        Cdemiseindicatorflag, Decode(Ntransferreasoncode,99, Ctransferreason, Creasondescription) As Ctransferreason, ");
                    // 'Y' becomes 'Initiate Closure'. Any other flag value, including null,
                    // becomes 'Do not Initiate Closure'.
                    OracleQuery.Append("        Decode(Caccountclosureflag, 'Y', 'Initiate Closure', 'Do not Initiate Closure') As CACCOUNTCLOSUREFLAG,");
                    OracleQuery.Append("        ' ' As Verify, Cmaker, Ntransaction, Nsubtransaction, Cchecker");
                    // Nmarketrate is the constant 0 here, so the column still exists for callers
                    // even though no rate is looked up.
                    OracleQuery.AppendFormat(" ,Tbl940941actransmissionclosure.Rowid as cRowid ,Tbl940941actransmissionclosure.nfiletype, 0 as Nmarketrate ", dMarketRateAsOnDate);
                    OracleQuery.Append("   From Tbl940941actransmissionclosure, Tbltransferreasoncodelookup");
                    OracleQuery.Append("  Where Tbl940941actransmissionclosure.Ntransferreasoncode = Tbltransferreasoncodelookup.Nreasoncode");
                    OracleQuery.Append("    And Tbl940941actransmissionclosure.Nfiletype = Tbltransferreasoncodelookup.Nfiletype");
                    OracleQuery.Append(String.Format("    And Tbl940941actransmissionclosure.Nfirmnumber = {0}", user.FirmNumber));
                    // ACTransmission reads file type 941 and ACCorpTransmission reads 940.
                    OracleQuery.Append(String.Format("    And Tbl940941actransmissionclosure.Nfiletype = {0}", modVerifyInstruction.InstructionType == InstructionType.ACTransmission ? 941 : 940));
                    // The filters come before the status condition here; all conditions are joined
                    // by AND, so the order does not change the result.
                    OracleQuery = AppendFilterCondition(OracleQuery, modVerifyInstruction, entryMethod);
                    OracleQuery.Append("    And Tbl940941actransmissionclosure.Cstatusflag = 'A'");
                    if (user.IsBranchLogin)
                        OracleQuery.Append(GetBranchQuery("Tbl940941actransmissionclosure"));
                }
                // An empty builder means no branch matched the instruction type. In that case no
                // query runs and an empty table is returned.
                if (!String.IsNullOrWhiteSpace(Convert.ToString(OracleQuery)))
                {
                    SqlCommand = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(OracleQuery));
                    oDataSet = this.CurrentDatabase.ExecuteDataSet(SqlCommand);
                    oDataTable = oDataSet.Tables[0];
                }
                else
                    oDataTable = new DataTable();
            }
            catch (Exception exception)
            {
                // The exception is not rethrown. After the reset at the start of the branch
                // section, a failure returns null to the caller.
                Helper.SendException(exception);
            }
            return oDataTable;
        }

        /// <summary>
        /// Appends the shared optional filters to a query that already has a WHERE clause. The
        /// column names are unqualified, so each binds to whichever table in the caller's FROM list
        /// owns it. When the request is null, nothing is appended.
        /// </summary>
        private StringBuilder AppendFilterCondition(StringBuilder OracleQuery, modVerifyInstruction modVerifyInstruction, int entryMethod)
        {
            if (modVerifyInstruction != null)
            {
                // Blank or whitespace-only fields add no condition, and the same holds for Cmaker
                // and both serial bounds.
                if (!String.IsNullOrWhiteSpace(modVerifyInstruction.CBRANCHCODE))
                    OracleQuery.Append(String.Format(" and cbranchcode= '{0}'", EscapeLiteral(modVerifyInstruction.CBRANCHCODE)));
                // An explicit execution date matches that single day. Without one, IsAllVerify
                // widens the window to today and the two previous days (trunc(sysdate-2)).
                // Otherwise only today and later are included.
                if (modVerifyInstruction.dexecutiondate.HasValue)
                    OracleQuery.Append(String.Format(" and dexecutiondate=to_date('{0:dd/MM/yyyy}','dd/MM/yyyy')", modVerifyInstruction.dexecutiondate));
                else if (modVerifyInstruction.IsAllVerify)
                    OracleQuery.Append(" and dexecutiondate>=trunc(sysdate-2)");
                else
                    OracleQuery.Append(" and dexecutiondate>=trunc(sysdate)");
                if (!String.IsNullOrWhiteSpace(modVerifyInstruction.Cmaker))
                    OracleQuery.Append(String.Format(" and cmaker= '{0}'", EscapeLiteral(modVerifyInstruction.Cmaker)));
                // Either serial bound can be given alone. With both, for example 100 and 200, the
                // conditions become nserialno >= '100' and nserialno <= '200'.
                if (!String.IsNullOrWhiteSpace(modVerifyInstruction.nFromSerialNo))
                    OracleQuery.Append(String.Format(" and nserialno>= '{0}' ", EscapeLiteral(modVerifyInstruction.nFromSerialNo)));
                if (!String.IsNullOrWhiteSpace(modVerifyInstruction.nToSerialNo))
                    OracleQuery.Append(String.Format(" and nserialno<= '{0}'", EscapeLiteral(modVerifyInstruction.nToSerialNo)));

                // entryMethod 2 keeps only rows with NENTRYMETHOD 2, and 1 keeps every other entry
                // method. Any other value, such as 0, adds no entry-method condition.
                if (entryMethod == 2)
                    OracleQuery.Append(" AND NENTRYMETHOD = 2 ");
                else if (entryMethod == 1)
                    OracleQuery.Append(" AND NENTRYMETHOD <> 2 ");
            }
            return OracleQuery;
        }

        /// <summary>
        /// Doubles each single quote so the text stays inside one SQL string literal: ab'c becomes
        /// ab''c. Convert.ToString turns a null object into an empty string.
        /// </summary>
        private static string EscapeLiteral(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Calls dpnsdl.SP_VERIFY with action "V" for the request's instruction type and returns
        /// the procedure's oresult text, trimmed. It returns an empty string if an exception is
        /// caught before Result is assigned.
        /// </summary>
        public string GetVInstructionResult(modVerifyInstruction modVerifyInstruction)
        {
            DbCommand SqlCommand = null;
            string Result = String.Empty;
            try
            {
                #region DepHLib.Generic.StoreProcParameters
                SqlCommand = this.CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_VERIFY");
                // The out parameter holds up to 5000 characters of result text from the procedure.
                this.CurrentDatabase.AddOutParameter(SqlCommand, "oresult", DbType.AnsiString, 5000);
                this.CurrentDatabase.AddInParameter(SqlCommand, "imuact", DbType.AnsiString, "V");
                this.CurrentDatabase.AddInParameter(SqlCommand, "infirmnumber", DbType.Int32, user.FirmNumber);
                // The option numbers follow the same type groups as the query branches in
                // GetVerifyInstruction. A type outside these cases adds no inoption parameter at
                // all.
                switch (modVerifyInstruction.InstructionType)
                {
                    case InstructionType.Purchase:
                    case InstructionType.Sale:
                    case InstructionType.MF:
                        this.CurrentDatabase.AddInParameter(SqlCommand, "inoption", DbType.Int32, 0);
                        break;
                    case InstructionType.Repurchase:
                    case InstructionType.MFR:
                        this.CurrentDatabase.AddInParameter(SqlCommand, "inoption", DbType.Int32, 1);
                        break;
                    case InstructionType.Interdepository:
                        this.CurrentDatabase.AddInParameter(SqlCommand, "inoption", DbType.Int32, 3);
                        break;
                    case InstructionType.DepToDep:
                        this.CurrentDatabase.AddInParameter(SqlCommand, "inoption", DbType.Int32, 4);
                        break;
                    case InstructionType.Conversion:
                        this.CurrentDatabase.AddInParameter(SqlCommand, "inoption", DbType.Int32, 5);
                        break;
                    case InstructionType.ACTransmission:
                    case InstructionType.ACCorpTransmission:
                        this.CurrentDatabase.AddInParameter(SqlCommand, "inoption", DbType.Int32, 2);
                        break;
                }
                this.CurrentDatabase.AddInParameter(SqlCommand, "icusername", DbType.AnsiString, user.LoginName);
                this.CurrentDatabase.AddInParameter(SqlCommand, "icfilename", DbType.AnsiString, modVerifyInstruction.cFileName);
                this.CurrentDatabase.AddInParameter(SqlCommand, "icfiledirectory", DbType.AnsiString, user.DBFileDirectory);

                // The lambda reads oresult from the command and sets Result. BeginTran's return
                // value is then assigned to Result as well, so that value is what gets returned.
                Result = Helper.BeginTran(CurrentDatabase, SqlCommand, () =>
                    {
                        Result = Convert.ToString(this.CurrentDatabase.GetParameterValue(SqlCommand, "oresult"));
                        return Result;
                    });

                #endregion DepHLib.Generic.StoreProcParameters
            }
            catch (Exception exception)
            {
                Helper.SendException(exception);
            }
            return Result.Trim();
        }

        /// <summary>
        /// Returns one row per ISIN with the summed free balance for the client on the firm's
        /// latest holding date, or null when the query fails.
        /// </summary>
        public DataTable GetHoldingDetails(String ClientBOID, String isincode)
        {
            DataSet oDataSet = null;
            StringBuilder OracleQuery = new StringBuilder();
            try
            {
                OracleQuery.Append(" SELECT");
                OracleQuery.Append(" Tblboholding.Cisincode ,	");
                OracleQuery.Append("dpnsdl.fnchkvalue('Isin',nfirmnumber,cisincode) as Ccompanyname ,");
                // Several holding rows for the same client, ISIN and date are summed: free
                // balances of 100 and 50 give one row with 150.
                OracleQuery.Append(" sum(Nfreebalance) as Nfreebalance, ");
                OracleQuery.Append(" Dholdingdate FROM ");
                OracleQuery.Append(" Tblboholding WHERE");
                // The firm number is formatted in directly as a number, while the client id and
                // ISIN are escaped and quoted.
                OracleQuery.Append(String.Format(" Nfirmnumber = {0} AND Cclientboid = '{1}'", user.FirmNumber, EscapeLiteral(ClientBOID)));
                OracleQuery.Append(String.Format(" AND Tblboholding.Cisincode = '{0}'", EscapeLiteral(isincode)));
                // Only holding type 0 is counted.
                OracleQuery.Append(" AND Tblboholding.Nholdingtype = 0");
                if (user.IsBranchLogin)
                    OracleQuery.Append(GetBranchQuery("Tblboholding"));
                // The latest date comes from Tbldates for the firm, not from Tblboholding. If no
                // holdings exist for that date, the result has no rows.
                OracleQuery.Append(String.Format(" AND Dholdingdate  = ( SELECT MAX(Dholdingdate) FROM Tbldates WHERE Nfirmnumber = {0})", user.FirmNumber));
                // Grouping on ISIN, date and firm collapses the filtered rows into one row, since
                // the WHERE clause already fixes all three.
                OracleQuery.Append("group by cisincode,Dholdingdate,nfirmnumber ");
                DbCommand SqlCommand = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(OracleQuery));
                oDataSet = this.CurrentDatabase.ExecuteDataSet(SqlCommand);
                // A table is returned only when a data set came back; otherwise the method falls
                // through to return null.
                if (oDataSet != null)
                    return oDataSet.Tables[0];
            }
            catch (Exception exception)
            {
                Helper.SendException(exception);
            }
            return null;
        }
    }
}
