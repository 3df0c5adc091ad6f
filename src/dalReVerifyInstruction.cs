/*
 * Reads one firm's instructions that have status flag 'V' and Creverify 'Y', and submits the
 * re-verify action to the database. GetReVerifyInstruction first reads the latest market-rate
 * date. It then builds an Oracle SELECT whose table, columns and file-type filter depend on the
 * instruction type, adds optional branch, date, maker and serial-number filters, and returns the
 * rows. GetREInstructionResult calls dpnsdl.SP_VERIFY with action code "RE" and an option number
 * chosen from the same instruction type, and returns the procedure's output text. Both methods
 * read the firm number, login and database connection that come from the user given at
 * construction, and both report exceptions through Helper.SendException instead of rethrowing
 * them.
 */
using System;
using System.Data;
using System.Text;
using Model.User;
using Model.Settings;
using Model.Transactions;
using System.Data.Common;
using System.ServiceModel;

namespace DataAccessLayer
{
    /// <summary>
    /// Holds no fields of its own. Each method builds a fresh command against CurrentDatabase, so
    /// calls do not depend on each other's order.
    /// </summary>
    public sealed class dalReVerifyInstruction : DALBase
    {
        /// <summary>
        /// The user given here reaches the base class, which supplies the user and CurrentDatabase
        /// members that both methods read. FirmNumber from that user scopes every query and
        /// procedure call to one firm.
        /// </summary>
        public dalReVerifyInstruction(modUsers oUser)
            : base(oUser)
        {

        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal; for example
        /// a'b becomes a''b. Null comes back as null, which string.Format renders as empty text.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Runs two queries in sequence. The first yields the market-rate date. The second is the
        /// instruction query, whose text is assembled from the instruction-type case plus the
        /// optional filters. Returns the result table, or null if anything throws.
        /// </summary>
        public DataTable GetReVerifyInstruction(modVerifyInstruction modVerifyInstruction)
        {
            DataSet ds = null;
            StringBuilder query = new StringBuilder();
            DataTable dt = null;
            try
            {
                // The newest Dmarketrateason is read first because every case except the
                // institutional ones passes it to Fn_Billmarketrate as the rate date.
                query.Append("Select Max(Dmarketrateason) As Dmarketrateason From MV_MarketDate ");

                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(query));

                ds = CurrentDatabase.ExecuteDataSet(cmd);

                dt = ds.Tables[0];

                // If MV_MarketDate is empty, MAX returns a single NULL row. Field<DateTime> cannot
                // convert that NULL, so the catch block runs and the method returns null.
                DateTime dMarketRateAsOn = dt.Rows[0].Field<DateTime>("Dmarketrateason");

                ds = new DataSet();
                dt = null;

                // Clear lets the same builder hold the second query without the first query's text
                // left in front of it.
                query.Clear();

                // Each case chooses the source table, its extra columns and its Nfiletype filter.
                // Every case except the institutional ones also adds the branch restriction for
                // branch logins.
                switch (modVerifyInstruction.InstructionType)
                {
                    // These two types share one query on Tbl906onmarket with Nfiletype 906.
                    // OnMarketBitMarket below reads the same table with identical columns but
                    // filters on 912.
                    case InstructionType.OnMarketOnMarket:
                    case InstructionType.BitMarketOnMarket:
                        // The serial shown is the prefix followed by nserialno left-padded with
                        // zeros to 10 characters; for example, prefix 'A' and 42 give
                        // 'A0000000042'. Oracle LPAD also cuts longer values down to 10
                        // characters.
                        query.Append(@" SELECT cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Cclientname,");
                        query.Append(" Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,");
                        query.Append(" Dpnsdl.Fnchkvalue('BranchCode', Nfirmnumber, Cclientboid) As Cbranchcode, Dpnsdl.Fnchkvalue('BranchName', Nfirmnumber, Cclientboid) As Cbranchname,");
                        query.Append(" Dpnsdl.Fnchkvalue('FamilyCode', Nfirmnumber, Cclientboid) As Cfamilycode, Dpnsdl.Fnchkvalue('FamilyName', Nfirmnumber, Cclientboid) As Cfamilyname,");
                        query.Append(" Nquantity, Cmarkettypedesc, Csettlementno, ' ' AS Verify, 'N', Cchecker, Ntransaction,");
                        // {0:dd/MM/yyyy} writes the market-rate date as quoted day/month/year
                        // text, so Fn_Billmarketrate receives a string. Rowid is exposed as cRowid
                        // so each row keeps its database row identity.
                        query.AppendFormat(@" Nsubtransaction, Ccbmpid, Cmaker, Dpnsdl.Fn_Chkent(Nfirmnumber, 4, Ccbmpid),Tbl906onmarket.Nfiletype,Tbl906onmarket.Rowid as cRowid,cdormant,Tbl906onmarket.Cccid,Tbl906onmarket.cinstructionreferenceno, dpnsdl.Fn_Billmarketrate(Cisincode,'{0:dd/MM/yyyy}',Nfirmnumber,'') as Nmarketrate",dMarketRateAsOn);
                        query.Append(" FROM Tbl906onmarket, Tblmarkettype");
                        // The firm number is written directly into the text as a literal, not
                        // passed as a parameter.
                        query.Append(string.Format(@" WHERE Tbl906onmarket.Nfirmnumber = {0} ", user.FirmNumber));
                        query.Append(" AND Tbl906onmarket.Nfiletype = 906");
                        query.Append(" AND Tbl906onmarket.Cstatusflag = 'V'");
                        query.Append(" AND Creverify = 'Y'");
                        // Plain joins on both market code and Cccid, so an instruction without a
                        // matching Tblmarkettype row is left out.
                        query.Append(" AND Tbl906onmarket.Cmarketcode = Tblmarkettype.Cmarketcode");
                        query.Append(" AND Tbl906onmarket.Cccid = Tblmarkettype.Cccid ");
                        // For branch logins, GetBranchQuery appends a further condition on the
                        // named table.
                        if (user.IsBranchLogin) query.Append(GetBranchQuery("Tbl906onmarket"));
                        break;
                    case InstructionType.OnMarketBitMarket:
                        query.Append(@" SELECT cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Cclientname,");
                        query.Append(" Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,");
                        query.Append(" Dpnsdl.Fnchkvalue('BranchCode', Nfirmnumber, Cclientboid) As Cbranchcode, Dpnsdl.Fnchkvalue('BranchName', Nfirmnumber, Cclientboid) As Cbranchname,");
                        query.Append(" Dpnsdl.Fnchkvalue('FamilyCode', Nfirmnumber, Cclientboid) As Cfamilycode, Dpnsdl.Fnchkvalue('FamilyName', Nfirmnumber, Cclientboid) As Cfamilyname,");
                        query.Append(" Nquantity, Cmarkettypedesc, Csettlementno, ' ' AS Verify, 'N', Cchecker, Ntransaction,");
                        query.AppendFormat(" Nsubtransaction, Ccbmpid, Cmaker, Dpnsdl.Fn_Chkent(Nfirmnumber, 4, Ccbmpid),Tbl906onmarket.Nfiletype,Tbl906onmarket.Rowid as cRowid,cdormant,Tbl906onmarket.Cccid,Tbl906onmarket.cinstructionreferenceno, dpnsdl.Fn_Billmarketrate(Cisincode,'{0:dd/MM/yyyy}',Nfirmnumber,'') as Nmarketrate",dMarketRateAsOn);
                        query.Append(" FROM Tbl906onmarket, Tblmarkettype");
                        query.Append(string.Format(@" WHERE Tbl906onmarket.Nfirmnumber = {0} ", user.FirmNumber));
                        // This is the only line where this case differs from the previous one.
                        query.Append(" AND Tbl906onmarket.Nfiletype = 912");
                        query.Append(" AND Tbl906onmarket.Cstatusflag = 'V'");
                        query.Append(" AND Creverify = 'Y'");
                        query.Append(" AND Tbl906onmarket.Cmarketcode = Tblmarkettype.Cmarketcode");
                        query.Append(" AND Tbl906onmarket.Cccid = Tblmarkettype.Cccid ");
                        if (user.IsBranchLogin) query.Append(GetBranchQuery("Tbl906onmarket"));
                        break;
                    // Both off-market types read Tbl904offmarket with Nfiletype 904 and add the
                    // counterparty, consideration and buyer-payment columns.
                    case InstructionType.OffMarketOffMarket:
                    case InstructionType.OffMarketBitStar:
                        query.Append(" SELECT cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Cclientname,");
                        query.Append(" Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,");
                        query.Append(" Dpnsdl.Fnchkvalue('BranchCode', Nfirmnumber, Cclientboid) As Cbranchcode, Dpnsdl.Fnchkvalue('BranchName', Nfirmnumber, Cclientboid) As Cbranchname,");
                        query.Append(" Dpnsdl.Fnchkvalue('FamilyCode', Nfirmnumber, Cclientboid) As Cfamilycode, Dpnsdl.Fnchkvalue('FamilyName', Nfirmnumber, Cclientboid) As Cfamilyname,");
                        query.Append(" Nquantity, Cmarkettypedesc, Csettlementno, Cotherdpid, ' ' AS Verify, Cchecker, Ntransaction, Nconsideration, ");
                        query.Append(" Nsubtransaction, Cotherclientboid, Cmaker, Cslipbooktag, Dpnsdl.Fn_Chkent(Nfirmnumber, 4, Cotherdpid) AS DPCMName,");
                        // Cotherclientname is looked up only when Cotherdpid equals CCURRDPID;
                        // otherwise it is an empty string. CCURRDPID is escaped because it sits
                        // inside quotes.
                        query.AppendFormat(@"	decode(Cotherdpid,'{0}',Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cotherclientboid),'') as Cotherclientname, ", EscapeSqlLiteral(modVerifyInstruction.CCURRDPID));
                        // Reason code 99 takes the free-text Ctransferreason. Any other code takes
                        // the description from the lookup table.
                        query.AppendFormat(" Decode(Ntransferreasoncode,99, Ctransferreason, Creasondescription) As Ctransferreason,Tbl904offmarket.Nfiletype,Tbl904offmarket.Rowid as cRowid,cdormant,Tbl904offmarket.Cccid,Tbl904offmarket.dinstdatetime, dpnsdl.Fn_Billmarketrate(Cisincode,'{0:dd/MM/yyyy}',Nfirmnumber,'') as Nmarketrate, ",dMarketRateAsOn);
                        query.Append(@"	tbl904offmarket.cbuyersnames, ");
                        query.Append(@"	tbl904offmarket.cbuyersbankaccountnumber, ");
                        query.Append(@"	tbl904offmarket.cbuyersbankname, ");
                        query.Append(@"	tbl904offmarket.dpaymentinstrumentdate, ");
                        query.Append(@"	tbl904offmarket.cpaymenttransactionrefno, ");
                        query.Append(@"	tbl904offmarket.nmodeofpayment ");
                        query.Append(" FROM Tbl904offmarket, Tblmarkettype,Tbltransferreasoncodelookup");
                        query.Append(string.Format(" WHERE Tbl904offmarket.Nfirmnumber = {0}", user.FirmNumber));
                        query.Append(" AND Tbl904offmarket.Cmarketcode = Tblmarkettype.Cmarketcode");
                        // Both sides are wrapped in Nvl(..., ' '), so two NULL Cccid values still
                        // match. Plain equality never treats NULL as equal.
                        query.Append(" AND Nvl(Tbl904offmarket.Cccid, ' ') = Nvl(Tblmarkettype.Cccid, ' ')");
                        query.Append(" AND Tbl904offmarket.Nfiletype = 904");
                        query.Append(" AND Tbl904offmarket.Nfiletype = Tbltransferreasoncodelookup.Nfiletype");
                        query.Append(" AND Tbl904offmarket.ntransferreasoncode = Tbltransferreasoncodelookup.Nreasoncode");
                        query.Append(" AND Tbl904offmarket.Cstatusflag = 'V'");
                        query.Append(" AND Creverify = 'Y' ");
                        if (user.IsBranchLogin) query.Append(GetBranchQuery("Tbl904offmarket"));
                        break;
                    // Tblmarkettype is joined twice: Fm matches the from market on Cccid and Tm
                    // matches the to market on Cotherccid. Client, branch and family lookups are
                    // keyed by Cpoolaccountno here, not Cclientboid.
                    case InstructionType.InterSettlement:
                        query.Append(" SELECT Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,");
                        query.Append(" cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Fm.Cmarkettypedesc AS Cfrommarketcode, Cfromsettlementno, Tm.Cmarkettypedesc AS Ctomarketcode, Ctosettlementno,");
                        query.Append(" Dpnsdl.Fnchkvalue('BranchCode', Nfirmnumber, Cpoolaccountno) As Cbranchcode, Dpnsdl.Fnchkvalue('BranchName', Nfirmnumber, Cpoolaccountno) As Cbranchname,");
                        query.Append(" Dpnsdl.Fnchkvalue('FamilyCode', Nfirmnumber, Cpoolaccountno) As Cfamilycode, Dpnsdl.Fnchkvalue('FamilyName', Nfirmnumber, Cpoolaccountno) As Cfamilyname,");
                        query.Append(" Nquantity, Cinstructionreferenceno, ' ' AS Verify, Cchecker, Ntransaction, Nsubtransaction,");
                        query.Append(" Cpoolaccountno, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cpoolaccountno) AS Cclientname,");
                        query.AppendFormat(@" Cmaker,Tbl907intersettle.Nfiletype,Tbl907intersettle.Rowid as cRowid,cdormant, dpnsdl.Fn_Billmarketrate(Cisincode,'{0:dd/MM/yyyy}',Nfirmnumber,'') as Nmarketrate",dMarketRateAsOn);
                        query.Append(" FROM Tbl907intersettle, Tblmarkettype Fm, Tblmarkettype Tm");
                        query.Append(string.Format(" WHERE Tbl907intersettle.Nfirmnumber = {0}", user.FirmNumber));
                        query.Append(" AND Tbl907intersettle.Cfrommarketcode = Fm.Cmarketcode");
                        query.Append(" AND Tbl907intersettle.Cccid = Fm.Cccid");
                        query.Append(" AND Tbl907intersettle.Ctomarketcode = Tm.Cmarketcode");
                        query.Append(" AND Tbl907intersettle.Cotherccid = Tm.Cccid");
                        query.Append(" AND Cstatusflag = 'V'");
                        query.Append(" AND Creverify = 'Y' ");
                        if (user.IsBranchLogin) query.Append(GetBranchQuery("Tbl907intersettle"));
                        break;
                    // Reads Tbl925interdepository with Nfiletype 925. The reason logic is the same
                    // as in the off-market case.
                    case InstructionType.OffMarketIDT:
                        query.Append(" SELECT cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Cclientname,");
                        query.Append(" Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,");
                        query.Append(" Dpnsdl.Fnchkvalue('BranchCode', Nfirmnumber, Cclientboid) As Cbranchcode, Dpnsdl.Fnchkvalue('BranchName', Nfirmnumber, Cclientboid) As Cbranchname,");
                        query.Append(" Dpnsdl.Fnchkvalue('FamilyCode', Nfirmnumber, Cclientboid) As Cfamilycode, Dpnsdl.Fnchkvalue('FamilyName', Nfirmnumber, Cclientboid) As Cfamilyname,");
                        query.Append(" Nquantity, Cmarkettypedesc, Csettlementno, Ctargetclientid, ' ' AS Verify, Cchecker,");
                        query.Append(" Ntransaction, Nsubtransaction, Cothersettlement, Cmaker, Nconsideration, ");
                        query.AppendFormat(" Decode(Ntransferreasoncode,99, Ctransferreason, Creasondescription) As Ctransferreason,Tbl925interdepository.Nfiletype,Tbl925interdepository.Rowid as cRowid,cdormant, ");
                        query.AppendFormat(" tbl925interdepository.cinstructionreferenceno, tbl925interdepository.ctransferreason,tbl925interdepository.dinstdatetime, dpnsdl.Fn_Billmarketrate(Cisincode,'{0:dd/MM/yyyy}',Nfirmnumber,'') as Nmarketrate, ",dMarketRateAsOn);
                        query.Append(@"	tbl925interdepository.cbuyersnames, ");
                        query.Append(@"	tbl925interdepository.cbuyersbankaccountnumber, ");
                        query.Append(@"	tbl925interdepository.cbuyersbankname, ");
                        query.Append(@"	tbl925interdepository.dpaymentinstrumentdate, ");
                        query.Append(@"	tbl925interdepository.cpaymenttransactionrefno, ");
                        query.Append(@"	tbl925interdepository.nmodeofpayment ");
                        query.Append(" FROM Tbl925interdepository, Tblmarkettype, Tbltransferreasoncodelookup ");
                        query.Append(string.Format(" WHERE Tbl925interdepository.Nfirmnumber = {0}", user.FirmNumber));
                        query.Append(" AND Tbl925interdepository.Nfiletype = 925");
                        query.Append(" AND Tbl925interdepository.Cstatusflag = 'V'");
                        query.Append(" AND Creverify = 'Y'");
                        // The (+) makes Tblmarkettype optional, so an instruction with no
                        // market-type match is still returned, with Cmarkettypedesc NULL.
                        query.Append(" AND Tbl925interdepository.Cmarketcode = Tblmarkettype.Cmarketcode(+)");
                        query.Append(" AND Tbl925interdepository.Cccid = Tblmarkettype.Cccid(+) ");
                        // The reason lookup stays a plain join, so rows need a matching file type
                        // and reason code.
                        query.Append(" AND Tbl925interdepository.Nfiletype = Tbltransferreasoncodelookup.Nfiletype");
                        query.Append(" AND Tbl925interdepository.ntransferreasoncode = Tbltransferreasoncodelookup.Nreasoncode");
                        if (user.IsBranchLogin) query.Append(GetBranchQuery("Tbl925interdepository"));
                        break;
                    // The slip-book case covers three file types in Tbl801pooltopool. CCMID takes
                    // Cccmid for file type 801 and Cothercmbpid for 934 or 935.
                    case InstructionType.OffMarketSlipBook:
                        query.Append(" SELECT cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Cclientname,");
                        query.Append(" Dexecutiondate, Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Ccompanyname,");
                        query.Append(" Dpnsdl.Fnchkvalue('BranchCode', Nfirmnumber, Cclientboid) As Cbranchcode, Dpnsdl.Fnchkvalue('BranchName', Nfirmnumber, Cclientboid) As Cbranchname,");
                        query.Append(" Dpnsdl.Fnchkvalue('FamilyCode', Nfirmnumber, Cclientboid) As Cfamilycode, Dpnsdl.Fnchkvalue('FamilyName', Nfirmnumber, Cclientboid) As Cfamilyname,");
                        query.Append(" Nquantity, Cmarkettypedesc, Csettlementno, Decode(Tbl801pooltopool.Nfiletype, 801, Cccmid, Cothercmbpid) as CCMID,");
                        query.Append(" ' ' AS Verify, Cchecker, Ntransaction, Nsubtransaction, Cmaker, Cothermarketcode,");
                        query.AppendFormat(" Cothersettlementno,Tbl801pooltopool.Nfiletype,Tbl801pooltopool.Rowid as cRowid,cdormant, dpnsdl.Fn_Billmarketrate(Cisincode,'{0:dd/MM/yyyy}',Nfirmnumber,'') as Nmarketrate",dMarketRateAsOn);
                        query.Append(" FROM Tbl801pooltopool, Tblmarkettype");
                        query.Append(string.Format(" WHERE Tbl801pooltopool.Nfirmnumber = {0}", user.FirmNumber));
                        query.Append(" AND (Nfiletype = 801 OR Nfiletype = 934 OR Nfiletype = 935)");
                        query.Append(" AND Tbl801pooltopool.Cstatusflag = 'V'");
                        query.Append(" AND Creverify = 'Y'");
                        query.Append(" AND Tbl801pooltopool.Cmarketcode = Tblmarkettype.Cmarketcode(+)");
                        query.Append(" AND Tbl801pooltopool.Cccid = Tblmarkettype.Cccid(+) ");
                        if (user.IsBranchLogin) query.Append(GetBranchQuery("Tbl801pooltopool"));
                        break;
                    // Both types read Tbl940941actransmissionclosure: InstitutionalSettlement
                    // filters on Nfiletype 941 and InstitutionalSettlementOthers on 940. This case
                    // adds no market-rate column and no branch restriction.
                    case InstructionType.InstitutionalSettlement:
                    case InstructionType.InstitutionalSettlementOthers:
                        query.Append(" Select Cserialnopfx || Lpad(Nserialno, 10, '0') As Nserialno, Cclientboid,");
                        query.Append("        Trim(Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid)) As Cclientname, Dexecutiondate,");
                        query.Append("        Dpnsdl.Fnchkvalue('BranchCode', Nfirmnumber, Cclientboid) As Cbranchcode, Dpnsdl.Fnchkvalue('BranchName', Nfirmnumber, Cclientboid) As Cbranchname,");
                        query.Append("        Dpnsdl.Fnchkvalue('FamilyCode', Nfirmnumber, Cclientboid) As Cfamilycode, Dpnsdl.Fnchkvalue('FamilyName', Nfirmnumber, Cclientboid) As Cfamilyname,");
                        query.Append("        Cotherdpid, Cotherclientboid, Tbltransferreasoncodelookup.Creasondescription,");
                        query.Append("        Cdemiseindicatorflag,");
                        query.Append("        Decode(Ntransferreasoncode,99, Ctransferreason, Creasondescription) As Ctransferreason, ");
                        // Turns the flag into display text: 'Y' gives 'Initiate Closure', and any
                        // other value gives 'Do not Initiate Closure'.
                        query.Append("        Decode(Caccountclosureflag, 'Y', 'Initiate Closure', 'Do not Initiate Closure') As CACCOUNTCLOSUREFLAG,");
                        query.Append("        ' ' As Verify, Cmaker, Ntransaction, Nsubtransaction, Cchecker,Tbl940941actransmissionclosure.Nfiletype,Tbl940941actransmissionclosure.Rowid as cRowid ");
                        query.Append("   From Tbl940941actransmissionclosure, Tbltransferreasoncodelookup");
                        query.Append("  Where Tbl940941actransmissionclosure.Ntransferreasoncode = Tbltransferreasoncodelookup.Nreasoncode");
                        query.Append("    And Tbl940941actransmissionclosure.Nfiletype = Tbltransferreasoncodelookup.Nfiletype");
                        query.Append(string.Format("    And Tbl940941actransmissionclosure.Nfirmnumber = {0}", user.FirmNumber));
                        query.Append(string.Format("    And Tbl940941actransmissionclosure.Nfiletype = {0}", modVerifyInstruction.InstructionType == InstructionType.InstitutionalSettlement ? 941 : 940));
                        query.Append("    And Tbl940941actransmissionclosure.Cstatusflag = 'V'");
                        query.Append(" AND Tbl940941actransmissionclosure.Creverify = 'Y'");
                        break;
                }

                // The optional filters are appended after whichever case ran, so they apply to
                // that case's table. A blank text field adds no condition.
                if (modVerifyInstruction != null)
                {

                    // Branch filter on an exact cbranchcode match, escaped and quoted.
                    if (!string.IsNullOrWhiteSpace(modVerifyInstruction.CBRANCHCODE)) query.Append(string.Format(@" and cbranchcode= '{0}'", EscapeSqlLiteral(modVerifyInstruction.CBRANCHCODE)));
                    // An explicit date matches dexecutiondate against midnight of that day.
                    // Without one, re-verify mode looks back to midnight two days ago (today plus
                    // the two previous days), and any other call starts at midnight today.
                    if (modVerifyInstruction.dexecutiondate != null) query.Append(string.Format(@" and dexecutiondate=to_date('{0:dd/MM/yyyy}','dd/MM/yyyy')", modVerifyInstruction.dexecutiondate));
                    else if (modVerifyInstruction.IsReVerify) query.Append(" and dexecutiondate>= trunc(sysdate-2)");
                    else query.Append(" and dexecutiondate>= trunc(sysdate)");
                    // Restricts rows to one maker's entries.
                    if (!string.IsNullOrWhiteSpace(modVerifyInstruction.Cmaker)) query.Append(string.Format(@" and cmaker= '{0}'", EscapeSqlLiteral(modVerifyInstruction.Cmaker)));
                    // Inclusive serial bounds, each quoted; a caller may supply only the lower,
                    // only the upper, both, or neither.
                    if (!string.IsNullOrWhiteSpace(modVerifyInstruction.nFromSerialNo)) query.Append(string.Format(" and nserialno>= '{0}' ", EscapeSqlLiteral(modVerifyInstruction.nFromSerialNo)));
                    if (!string.IsNullOrWhiteSpace(modVerifyInstruction.nToSerialNo)) query.Append(string.Format(" and nserialno<= '{0}'", EscapeSqlLiteral(modVerifyInstruction.nToSerialNo)));
                }

                // Orders rows by transaction, then sub-transaction, so callers receive them
                // grouped by transaction number.
                query.Append(" ORDER BY Ntransaction, Nsubtransaction");

                // A new command is built from the finished text; the first command is not reused.
                DbCommand cmd1 = CurrentDatabase.GetSqlStringCommand(Convert.ToString(query));

                ds = CurrentDatabase.ExecuteDataSet(cmd1);

                // Only the first result table is returned.
                if (ds != null) return ds.Tables[0];
            }
            catch (Exception ex)
            {
                // The exception is reported and not rethrown, so callers see null rather than an
                // error.
                Helper.SendException(ex);
            }
            return null;
        }

        /// <summary>
        /// Submits the re-verify action for one instruction type and file. Returns the procedure's
        /// trimmed output text, or an empty string if an exception occurs before Result is
        /// assigned.
        /// </summary>
        public string GetREInstructionResult(modVerifyInstruction modReVerifyInstruction)
        {
            string Result = string.Empty;
            try
            {

                // Parameters are added in the order shown: output first, then action, firm,
                // option, user name, file name and directory.
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_VERIFY");
                // The output buffer holds up to 5000 characters of result text.
                CurrentDatabase.AddOutParameter(cmd, "oresult", DbType.AnsiString, 5000);
                // "RE" is the action code sent for this call.
                CurrentDatabase.AddInParameter(cmd, "imuact", DbType.AnsiString, "RE");
                CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);
                // Option numbers by type: 0 for the three on-market types, 1 for both off-market
                // types, 3 for inter-settlement, 4 for IDT and 5 for slip book. The institutional
                // types match no case, so no inoption parameter is added for them.
                switch (modReVerifyInstruction.InstructionType)
                {
                    case InstructionType.OnMarketOnMarket:
                    case InstructionType.BitMarketOnMarket:
                    case InstructionType.OnMarketBitMarket:
                        CurrentDatabase.AddInParameter(cmd, "inoption", DbType.Int32, 0);
                        break;
                    case InstructionType.OffMarketOffMarket:
                    case InstructionType.OffMarketBitStar:
                        CurrentDatabase.AddInParameter(cmd, "inoption", DbType.Int32, 1);
                        break;
                    case InstructionType.InterSettlement:
                        CurrentDatabase.AddInParameter(cmd, "inoption", DbType.Int32, 3);
                        break;
                    case InstructionType.OffMarketIDT:
                        CurrentDatabase.AddInParameter(cmd, "inoption", DbType.Int32, 4);
                        break;
                    case InstructionType.OffMarketSlipBook:
                        CurrentDatabase.AddInParameter(cmd, "inoption", DbType.Int32, 5);
                        break;
                }
                // The user name, file name and file directory are passed as plain text parameters.
                CurrentDatabase.AddInParameter(cmd, "icusername", DbType.AnsiString, user.LoginName);
                CurrentDatabase.AddInParameter(cmd, "icfilename", DbType.AnsiString, modReVerifyInstruction.cFileName);
                CurrentDatabase.AddInParameter(cmd, "icfiledirectory", DbType.AnsiString, user.DBFileDirectory);

                // Result takes whatever Helper.BeginTran returns. The delegate itself returns the
                // oresult output value converted to a string.
                Result = Helper.BeginTran(CurrentDatabase, cmd, () =>
                {
                    Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "oresult"));
                    return Result;
                });

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // Trimming removes any padding around the output text. Result starts as string.Empty,
            // so a failure before assignment returns "".
            return Result.Trim();
        }
    }
}
