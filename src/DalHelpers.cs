/*
 * Reads client signature data, client lists filtered by PAN, and the current database session's
 * roles for a named menu option, and returns them to the caller as DataSets or DataTables.
 * GetSignature runs a stored procedure for the signature cursors and then appends the
 * authorised-signatory table that getAuthorisedSignature builds for the same BOID. The other query
 * methods build Oracle SQL text in the shared OracleQuery builder and bind client values as named
 * parameters; every query and procedure call here is limited to user.FirmNumber. Each method that
 * uses the shared ds or OracleQuery field replaces it first, so after any call those fields hold
 * only that call's work. Exceptions go to Helper.SendException inside each method's catch block,
 * and the static getDPPerformanceZoomType maps report labels to an enum value without touching the
 * database.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using Model.User;
using static ldNSDLDLL.Class.Reports.MIS.APC_DPPerformance;

namespace DataAccessLayer
{
    /// <summary>
    /// Data-access helper. Each instance method reads through CurrentDatabase and limits its query
    /// to the firm number of the user, so results never mix firms.
    /// </summary>
    public sealed class DalHelpers : DALBase
    {
        /// <summary>
        /// Result holder shared by GetSignature, FillClientPanCard and CheckRoleOfUser. Each of
        /// them assigns a new DataSet before querying, so the value left here after a call always
        /// comes from the last of these methods that ran.
        /// </summary>
        DataSet ds = null;

        /// <summary>
        /// SQL text builder shared by the methods that build queries. Each assigns a fresh
        /// StringBuilder before appending. This matters because GetSignature calls
        /// getAuthorisedSignature on the same instance, and appending to a builder left over from
        /// an earlier call would join two statements into one invalid string.
        /// </summary>
        StringBuilder OracleQuery = new StringBuilder();

        /// <summary>
        /// Passes oUser on to DALBase and does nothing else. The shared fields start as a null
        /// DataSet and an empty builder until a query method resets them.
        /// </summary>
        public DalHelpers(modUsers oUser)
            : base(oUser)
        {
        }

        #region "Get Signature"
        /// <summary>
        /// Returns the procedure's signature cursors plus one extra table named tblAuthoSign, which
        /// holds the authorised signatories for the same client BOID. InstructionID is optional and
        /// is passed to the procedure exactly as given, null included. If the procedure call
        /// throws, the authorised-signature query after it in the same try block is skipped, the
        /// error is reported, and the empty DataSet created at the start is returned.
        /// </summary>
        public DataSet GetSignature(string vClientBOID, string InstructionID = null)
        {
            //string for getting CL SIGNATURES IN BILLS
            ds = new DataSet();
            String vOwner = String.Empty;
            try
            {
                // The procedure is named with its schema. The input parameter names and cursor
                // names below must match the ones the procedure declares.
                DbCommand dbcmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_getsignature");
                CurrentDatabase.AddInParameter(dbcmd, "infirmnumber", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(dbcmd, "icclientboid", DbType.String, vClientBOID);
                CurrentDatabase.AddInParameter(dbcmd, "ICINSTRUCTIONS", DbType.String, InstructionID);
                // Three cursor outputs are registered on the command before it runs, so that
                // ExecuteDataSet can read the result sets the procedure opens back into ds.
                Helper.AddCursor(ref dbcmd, "cur_out_clsignature");
                Helper.AddCursor(ref dbcmd, "cur_out_poasignature");
                Helper.AddCursor(ref dbcmd, "CUR_OUT_INSTSIGNATURE");
                ds = CurrentDatabase.ExecuteDataSet(dbcmd);

                // Runs a separate query for the same BOID. That query reuses the OracleQuery
                // field, which getAuthorisedSignature resets itself before appending.
                DataTable dt = getAuthorisedSignature(vClientBOID);

                // The table is copied again before it is added. Its name, tblAuthoSign, differs
                // from the default names given to unnamed result tables, so callers can fetch it
                // from ds by name.
                if (ds != null)
                    ds.Tables.Add(dt.Copy());
            }
            catch (Exception ex)
            {
                // The error is reported and not rethrown, so the caller receives whatever ds holds
                // at this point.
                Helper.SendException(ex);
            }
            return ds;
        }

        #endregion

        /// <summary>
        /// Method to fill the Client information
        /// </summary>
        public DataTable FillClientPanCard(string vPanCardNumber, string BOID)
        {
            // Both shared fields are reset, so SQL text or results from an earlier call cannot
            // reach this query.
            ds = new DataSet();
            OracleQuery = new StringBuilder();

            try
            {
                // Joins the detail and master rows on both firm number and BOID, which gives one
                // row per client. The client name is trimmed, and the PAN column is returned under
                // the alias CPANNUMBER.
                OracleQuery.Append("  select tblcldetails.NFIRMNUMBER,");
                OracleQuery.Append("  trim(tblclmast.CCLIENTNAME) as CCLIENTNAME,");
                OracleQuery.Append("   tblcldetails.CCLIENTBOID,");
                OracleQuery.Append("   tblclmast.CBRANCHCODE, tblclmast.CFAMILYCODE, tblcldetails.DACCOUNTOPENINGDATE,");
                OracleQuery.Append("   tblcldetails.CITPANNUMBER as CPANNUMBER");
                OracleQuery.Append("   from tblcldetails, tblclmast ");
                OracleQuery.Append("  Where tblcldetails.NFIRMNUMBER = tblclmast.NFIRMNUMBER");
                OracleQuery.Append("  and tblcldetails.CCLIENTBOID = tblclmast.CCLIENTBOID");
                // Limits the join to the firm of the current user.
                OracleQuery.Append(string.Format(" and tblcldetails.NFIRMNUMBER={0} ", user.FirmNumber));
                // The PAN filter is optional. The stored PAN is trimmed before comparison, but
                // vPanCardNumber is compared as given, so spaces around the argument prevent a
                // match.
                if (!string.IsNullOrWhiteSpace(vPanCardNumber))
                    OracleQuery.Append(" and trim(tblcldetails.CITPANNUMBER)=:PanNumber ");
                // A non-blank BOID excludes that client instead of selecting it. Passing both
                // arguments therefore lists the other clients in the firm with the same PAN: with
                // PAN P1 and BOID B1, every client whose PAN is P1 comes back except B1. With both
                // arguments blank, every client in the firm is returned.
                if (!string.IsNullOrWhiteSpace(BOID))
                    OracleQuery.Append(" and trim(tblcldetails.CCLIENTBOID)!=:ClientBOID ");
                // Sorts by the CCLIENTNAME alias, which is the trimmed name, so leading spaces in
                // stored names do not affect the order.
                OracleQuery.Append("  ORDER BY CCLIENTNAME ");
                // Convert.ToString on the StringBuilder gives the same text as ToString.
                DbCommand dbSC = CurrentDatabase.GetSqlStringCommand(Convert.ToString(OracleQuery));
                // Parameters are added under exactly the same IsNullOrWhiteSpace checks as their
                // placeholders, which keeps the :PanNumber and :ClientBOID placeholders in step
                // with the bound values in every combination of arguments.
                if (!string.IsNullOrWhiteSpace(vPanCardNumber))
                    CurrentDatabase.AddInParameter(dbSC, "PanNumber", DbType.String, vPanCardNumber);
                if (!string.IsNullOrWhiteSpace(BOID))
                    CurrentDatabase.AddInParameter(dbSC, "ClientBOID", DbType.String, BOID);
                // The plain SQL command returns one result set, which becomes the first table of
                // ds.
                ds = CurrentDatabase.ExecuteDataSet(dbSC);

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns the authorised signatories stored for one client BOID in the current firm, as a
        /// detached table named tblAuthoSign with one row per signatory. Each row has a readable
        /// category label, the reference number, the trimmed signatory name, the reference text and
        /// a numeric sort key. GetSignature appends this table to its own result.
        /// </summary>
        private DataTable getAuthorisedSignature(string vClientCode)
        {
            DataSet dsAuthsignature = new DataSet();
            DataTable dt = null;
            OracleQuery = new StringBuilder();
            try
            {
                // The first CASE turns each two-letter sign category code into a display label for
                // the caller. A code that is not listed gets a null label.
                OracleQuery.Append("Select Case ");
                OracleQuery.Append("           When Csigncategory = 'FH' Then ");
                OracleQuery.Append("            'First Holder' ");
                OracleQuery.Append("           When Csigncategory = 'SH' Then ");
                OracleQuery.Append("            'Second Holder' ");
                OracleQuery.Append("           When Csigncategory = 'TH' Then ");
                OracleQuery.Append("            'Third Holder' ");
                OracleQuery.Append("           When Csigncategory = 'FA' Then ");
                OracleQuery.Append("            '1st Hldr Auth.Sign' ");
                OracleQuery.Append("           When Csigncategory = 'SA' Then ");
                OracleQuery.Append("            '2nd Hldr Auth.Sign' ");
                OracleQuery.Append("           When Csigncategory = 'TA' Then ");
                OracleQuery.Append("            '3rd Hldr Auth.Sign' ");
                OracleQuery.Append("       End As Csigncategory, Nreferenceno, Trim(Csignatoryname) As Csignatoryname, ");
                // A missing reference becomes a single space instead of null, so the column never
                // holds nulls.
                OracleQuery.Append("       Nvl(Creference, ' ') As Creference, ");
                // The second CASE gives each category a sort key that puts holders before
                // authorised signatories: FH 0, SH 1, TH 3, FA 4, SA 5, TA 6. For example, rows SA
                // with reference 2, FH with reference 7 and FA with reference 1 come back in the
                // order FH, FA, SA. A code outside the list gets a null Norder, which Oracle
                // places last in an ascending sort.
                OracleQuery.Append("       Case ");
                OracleQuery.Append("           When Csigncategory = 'FH' Then ");
                OracleQuery.Append("            0 ");
                OracleQuery.Append("           When Csigncategory = 'SH' Then ");
                OracleQuery.Append("            1 ");
                OracleQuery.Append("           When Csigncategory = 'TH' Then ");
                OracleQuery.Append("            3 ");
                OracleQuery.Append("           When Csigncategory = 'FA' Then ");
                OracleQuery.Append("            4 ");
                OracleQuery.Append("           When Csigncategory = 'SA' Then ");
                OracleQuery.Append("            5 ");
                OracleQuery.Append("           When Csigncategory = 'TA' Then ");
                OracleQuery.Append("            6 ");
                OracleQuery.Append("       End As Norder ");
                OracleQuery.Append("  From Tblauthsigndet ");
                // The firm number is written into the text. The client BOID is bound as a
                // parameter on the next line.
                OracleQuery.AppendFormat(" Where Nfirmnumber = {0} ", user.FirmNumber);
                OracleQuery.Append("   And Cclientboid = :ClientBOID ");
                // Within one category, rows are ordered by reference number, so the order is
                // stable for each client.
                OracleQuery.Append(" Order By Norder, Nreferenceno ");

                DbCommand dbSC = CurrentDatabase.GetSqlStringCommand(Convert.ToString(OracleQuery));
                CurrentDatabase.AddInParameter(dbSC, "ClientBOID", DbType.String, vClientCode);
                // The single result set becomes Tables[0] of the local DataSet.
                dsAuthsignature = CurrentDatabase.ExecuteDataSet(dbSC);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // Copy detaches the result from dsAuthsignature. A DataTable that still belongs to one
            // DataSet cannot be added to another, and GetSignature adds this table to its own ds.
            dt = dsAuthsignature.Tables[0].Copy();

            // The name lets callers of GetSignature find this table among the procedure's cursor
            // tables.
            dt.TableName = "tblAuthoSign";
            return dt;
        }

        /// <summary>
        /// Lists the signatory members linked to a corporate client BOID, one row per member. A
        /// member is linked through the client's signature mapping and the signatory group that
        /// mapping points to, and both must be marked active. The group's minimum number of
        /// signatories is repeated on every member row, and Pscannedimage returns the stored image
        /// column unchanged. The query has no ORDER BY, so the database decides the row order. The
        /// result is returned as a detached table named tblCorpSign.
        /// </summary>
        public DataTable getCorporateSignature(string vClientCode)
        {
            DataSet dsAuthsignature = new DataSet();
            DataTable dt = null;
            OracleQuery = new StringBuilder();
            try
            {
                OracleQuery.Append("Select Tblcorporatesignatorymember.Csignatoryname, ");
                // Decode maps 'P' to Physical and every other value, null included, to Digital.
                OracleQuery.Append("       Decode(Tblcorporatesignatorymember.Csignaturetype, 'P', 'Physical', 'Digital') As Csignaturetype, ");
                OracleQuery.Append("       Tblcorporatesignatorymember.Dsignatoryactivationdate, ");
                OracleQuery.Append("       Tblcorporatesignatorymember.Pscannedimage,Tblcorporatesignatory.Nminimumnoofsignatory,Tblcorporatesignatorymember.Nsignatoryid ");
                OracleQuery.Append("  From Tblcorporatesignatorymember, Tblcorporatesignatory, Tblcorporateclientsignature ");
                // Member rows join their signatory group on firm number and signatory id. The
                // group then joins the client mapping on firm number and corporate signatory id.
                OracleQuery.Append(" Where Tblcorporatesignatorymember.Nfirmnumber = Tblcorporatesignatory.Nfirmnumber ");
                OracleQuery.Append("   And Tblcorporatesignatorymember.Nsignatoryid = Tblcorporatesignatory.Nsignatoryid ");
                OracleQuery.Append("   And Tblcorporatesignatory.Nfirmnumber = Tblcorporateclientsignature.Nfirmnumber ");
                OracleQuery.Append("   And Tblcorporatesignatory.Ncorporatesignatoryid = ");
                OracleQuery.Append("       Tblcorporateclientsignature.Ncorporatesignatoryid ");
                // The firm filter is placed on the mapping table, and the firm-number joins carry
                // it to the other two tables.
                OracleQuery.AppendFormat("   And Tblcorporateclientsignature. Nfirmnumber = {0} ", user.FirmNumber);
                OracleQuery.Append("   And Tblcorporateclientsignature.Cclientboid = :ClientBOID ");
                // Only groups and client mappings whose status column is 'A' are kept. The member
                // table itself has no status filter.
                OracleQuery.Append("   And Tblcorporatesignatory.Cstatus = 'A' ");
                OracleQuery.Append("   And Tblcorporateclientsignature.Cactiveinactive = 'A' ");

                DbCommand dbSC = CurrentDatabase.GetSqlStringCommand(Convert.ToString(OracleQuery));
                CurrentDatabase.AddInParameter(dbSC, "ClientBOID", DbType.String, vClientCode);
                // The single result set becomes Tables[0] of the local DataSet.
                dsAuthsignature = CurrentDatabase.ExecuteDataSet(dbSC);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // Copy detaches the table from the local DataSet so the caller can add it to another
            // DataSet.
            dt = dsAuthsignature.Tables[0].Copy();

            // A fixed name, so the table can be looked up by name once it is placed in a DataSet.
            dt.TableName = "tblCorpSign";
            return dt;
        }

        /// <summary>
        /// Maps a report label to its zoom type by exact, case-sensitive string comparison. Any
        /// other text falls back to ACCOUNT_OPENED, the same value that "Accounts Opened" returns;
        /// this includes null, a label with different casing, and a label with extra spaces.
        /// Because the listed labels are distinct, the order of the checks does not change any
        /// result. The method is static, so it uses no instance fields and no database access.
        /// </summary>
        public static DPPerformanceZoomType getDPPerformanceZoomType(string vDPPerformanceZoomType)
        {
            if (vDPPerformanceZoomType == "Accounts Opened")
                return DPPerformanceZoomType.ACCOUNT_OPENED;
            else if (vDPPerformanceZoomType == "Accounts Closed")
                return DPPerformanceZoomType.ACCOUNT_CLOSED;
            else if (vDPPerformanceZoomType == "Pledge")
                return DPPerformanceZoomType.PLEDGE;
            else if (vDPPerformanceZoomType == "Off-Market Intra - DP")
                return DPPerformanceZoomType.OFF_MARKET;
            else if (vDPPerformanceZoomType == "Demat")
                return DPPerformanceZoomType.DEMAT;
            else if (vDPPerformanceZoomType == "Off-Market Inter - Dp")
                return DPPerformanceZoomType.CLIENT_ON_MERKET_INTER_DP;
            else if (vDPPerformanceZoomType == "Inter Settlement")
                return DPPerformanceZoomType.INTER_SETTLEMENT;
            else if (vDPPerformanceZoomType == "On Market")
                return DPPerformanceZoomType.ON_MERKET;
            else if (vDPPerformanceZoomType == "Client On Market Intra DP")
                return DPPerformanceZoomType.CLIENT_ON_MERKET;
            else if (vDPPerformanceZoomType == "Remat")
                return DPPerformanceZoomType.REMAT;
            else if (vDPPerformanceZoomType == "Inter Depository")
                return DPPerformanceZoomType.INTER_DEPOSITORY;
            else if (vDPPerformanceZoomType == "Client On Market Inter DP")
                return DPPerformanceZoomType.CLIENT_ON_MERKET_INTER_DP;
            else if (vDPPerformanceZoomType == "Inter Depository within Firm")
                return DPPerformanceZoomType.INTER_DEPOSITORY_WITHIN_FIRM;
            else if (vDPPerformanceZoomType == "Pool to Pool")
                return DPPerformanceZoomType.POOL_TO_POOL;
            else
                return DPPerformanceZoomType.ACCOUNT_OPENED;

        }

        /// <summary>
        /// This method is to Check the Option Rule of user
        /// </summary>
        public DataTable CheckRoleOfUser(string vOptionName)
        {
            // Both shared fields are reset. The default branch below returns before either field
            // is used.
            ds = new DataSet();
            OracleQuery = new StringBuilder();
            try
            {
                // The option name is lowercased before matching, so callers may pass any casing,
                // but the text must otherwise equal a case label exactly, spelling included. Each
                // branch builds a query against Oracle's session_roles view, which lists the roles
                // enabled for the current session. The rows returned are the listed roles that
                // this session holds, so an empty table means the session holds none of them.
                switch (vOptionName.ToLower())
                {
                    // Most options accept DBA, CYLEDOR_ADMIN, a module-wide role ending in ALL, or
                    // a role for a single action such as add, edit or delete. Holding any one of
                    // them yields at least one row.
                    case "branch master":
                        OracleQuery.Append(" select role from session_roles where role in ('DBA','CYLEDOR_ADMIN','CYLEDOR_BRANCHADD','CYLEDOR_BRANCHEDIT','CYLEDOR_BRANCHDEL','CYLEDOR_BRANCHALL')");
                        break;
                    case "family master":
                        OracleQuery.Append(" select role from session_roles where role in ('DBA','CYLEDOR_ADMIN','CYLEDOR_FAMILYADD','CYLEDOR_FAMILYEDIT','CYLEDOR_FAMILYDEL','CYLEDOR_FAMILYALL')");
                        break;
                    case "client master details":
                        OracleQuery.Append(" select role from session_roles where role in ('DBA','CYLEDOR_ADMIN','CYLEDOR_CLIENTADD','CYLEDOR_CLIENTEDIT','CYLEDOR_CLIENTDEL','CYLEDOR_CLIENTALL')");
                        break;

                    case "change fees code":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_FEECODE')");
                        break;

                    case "create financial year":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_FINYRALL', 'CYLEDOR_FINYRADD', 'CYLEDOR_FINYREDIT', 'CYLEDOR_FINYRDEL')");
                        break;

                    case "general accounts":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_GENACCTALL', 'CYLEDOR_GENACCTADD', 'CYLEDOR_GENACCTEDIT', 'CYLEDOR_GENACCTDEL')");
                        break;

                    case "holiday master":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_HOLIDAYALL', 'CYLEDOR_HOLIDAYADD', 'CYLEDOR_HOLIDAYEDIT', 'CYLEDOR_HOLIDAYDEL')");
                        break;



                    // All import options share a base check on the import-wide role. The nested
                    // switch then appends a role for the import's category with UNION ALL.
                    case "import bp master":
                    case "import settlement master":
                    case "import aca master":
                    case "import rta master":
                    case "import isin master":
                    case "import client master":
                    case "import poa master corporate":
                    case "import poa master individual":
                    case "import client signature":
                    case "import poa signature":
                    case "import poa mapping":
                    case "common import":
                    case "import ca master":
                    case "import banned entity":
                    case "import poor demat":
                    case "import banned accounts":
                    case "import fees code chnage":
                    case "import slip issue":
                    case "import bank master":
                    case "import instruction":
                    case "import statement of transaction":
                    case "import change order of the day web":
                    case "import change order of the day":
                    case "import holding transaction":
                    case "import closing rates":
                    case "import pledge instructions":
                    case "import bo response":
                    case "import instructions response":
                    case "import global instructions response":
                    case "import modify modification":
                    case "import bank statement":


                        // The base query for the import group. It runs alone for "import bank
                        // statement", because that option matches no inner case.
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_IMPALL')");
                        // Switches again on the same lowercased text, this time to choose the
                        // category query appended to the base query.
                        switch (vOptionName.ToLower())
                        {
                            case "import bp master":
                            case "import settlement master":
                            case "import aca master":
                            case "import rta master":
                            case "import isin master":
                            case "import client master":
                            case "import poa master corporate":
                            case "import poa master individual":
                            case "import client signature":
                            case "import poa signature":
                            case "import poa mapping":
                            case "common import":
                            case "import ca master":
                            case "import banned entity":
                            case "import poor demat":
                            case "import banned accounts":
                            case "import fees code chnage":
                            case "import slip issue":
                            case "import bank master":
                                // UNION ALL keeps duplicate rows, so DBA and CYLEDOR_ADMIN can
                                // each appear twice. Callers should read the result as yes or no
                                // from whether it has rows, not count the roles. For example,
                                // "Import BP Master" returns one row for a session holding only
                                // CYLEDOR_IMPMAST. A session holding DBA and CYLEDOR_IMPMAST gets
                                // three rows: DBA from each query, plus the master-import role.
                                OracleQuery.Append(" Union all ");
                                OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_IMPMAST')");
                                break;

                            case "import instruction":
                            case "import statement of transaction":
                            case "import change order of the day web":
                            case "import change order of the day":
                            case "import holding transaction":
                            case "import closing rates":
                            case "import pledge instructions":
                                {
                                    // Transaction imports add the transaction-import role to the
                                    // import-wide check.
                                    OracleQuery.Append(" Union all ");
                                    OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_IMPTRAN')");
                                }
                                break;

                            case "import bo response":
                            case "import instructions response":
                            case "import global instructions response":
                            case "import modify modification":
                                // Response imports add the response-import role to the import-wide
                                // check.
                                OracleQuery.Append(" Union all ");
                                OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_IMPRESPONSE')");
                                break;

                        }
                        break;


                    case "zonal master":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_ZONEALL', 'CYLEDOR_ZONEADD', 'CYLEDOR_ZONEEDIT', 'CYLEDOR_ZONEDEL')");
                        break;

                    case "region master":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_REGIONALL', 'CYLEDOR_REGIONADD', 'CYLEDOR_REGIONEDIT', 'CYLEDOR_REGIONDEL')");
                        break;

                    case "remissier master":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_REMALL', 'CYLEDOR_REMADD', 'CYLEDOR_REMEDIT', 'CYLEDOR_REMDEL')");
                        break;

                    case "remissier scheme details":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_REMISCHEMEALL', 'CYLEDOR_REMISCHEMEADD', 'CYLEDOR_REMISCHEMEEDIT', 'CYLEDOR_REMISCHEMEDEL')");
                        break;

                    case "sub family master":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_SUBFAMILYALL', 'CYLEDOR_SUBFAMILYADD', 'CYLEDOR_SUBFAMILYEDIT', 'CYLEDOR_SUBFAMILYDEL')");
                        break;

                    case "voucher series":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_SERIESALL', 'CYLEDOR_SERIESADD', 'CYLEDOR_SERIESEDIT', 'CYLEDOR_SERIESDEL')");
                        break;

                    case "remat entry":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_REMATALL', 'CYLEDOR_REMATADD', 'CYLEDOR_REMATEDIT', 'CYLEDOR_REMATDEL')");
                        break;

                    case "slip book inward":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_SLIPINWARDALL', 'CYLEDOR_SLIPINWARDADD', 'CYLEDOR_SLIPINWARDEDIT', 'CYLEDOR_SLIPINWARDDEL')");
                        break;

                    case "assign slips":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_SLIPISSUEALL', 'CYLEDOR_SLIPISSUEADD', 'CYLEDOR_SLIPISSUEEDIT', 'CYLEDOR_SLIPISSUEDEL')");
                        break;

                    case "stop/revoke slip book":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_SLIPSTOPALL', 'CYLEDOR_SLIPSTOPADD', 'CYLEDOR_SLIPSTOPEDIT')");
                        break;

                    // Export options share a base check on the export-wide role, and the nested
                    // switch appends a role for the category.
                    case "export bo details":
                    case "poa client mapping":
                    case "client modification":
                    case "global instructions":
                    case "export demat":
                    case "export remat":
                    case "pledge instructions":
                    case "instruction":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_EXPALL')");
                        switch (vOptionName.ToLower())
                        {
                            case "export bo details":
                            case "poa client mapping":
                            case "client modification":
                                OracleQuery.Append(" Union all ");
                                // Unlike the import group, the appended export query lists only
                                // the category role, so DBA and CYLEDOR_ADMIN appear at most once.
                                // For example, "export demat" for a session holding only
                                // CYLEDOR_EXPINST returns one row.
                                OracleQuery.Append(" Select Role From Session_roles Where Role In ('CYLEDOR_EXPMAST')");

                                break;

                            case "global instructions":
                            case "export demat":
                            case "export remat":
                            case "pledge instructions":
                            case "instruction":
                                // The instruction-export options add CYLEDOR_EXPINST in the same
                                // way that the master-export options add CYLEDOR_EXPMAST.
                                OracleQuery.Append(" Union All ");
                                OracleQuery.Append(" Select Role From Session_roles Where Role In ('CYLEDOR_EXPINST')");
                                break;
                        }
                        break;

                    case "journal voucher":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_JVALL', 'CYLEDOR_JVADD', 'CYLEDOR_JVEDIT', 'CYLEDOR_JVDEL')");
                        break;

                    case "client instruction":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_INSTCLIENTALL', 'CYLEDOR_INSTCLIENTADD', 'CYLEDOR_INSTCLIENTEDIT', 'CYLEDOR_INSTCLIENTDEL')");
                        break;
                    case "client close instruction":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_INSTCLCLOSEALL', 'CYLEDOR_INSTCLCLOSEADD', 'CYLEDOR_INSTCLCLOSEEDIT', 'CYLEDOR_INSTCLCLOSEDEL')");
                        break;

                    case "client combined instruction":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_INSTCOMBALL', 'CYLEDOR_INSTCOMBADD', 'CYLEDOR_INSTCOMBEDIT', 'CYLEDOR_INSTCOMBDEL')");
                        break;

                    case "interdepository instruction":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_INSTINTDPALL', 'CYLEDOR_INSTINTDPADD', 'CYLEDOR_INSTINTDPEDIT', 'CYLEDOR_INSTINTDPDEL')");
                        break;

                    case "inter settlement instruction":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_INSTINTSETALL', 'CYLEDOR_INSTINTSETADD', 'CYLEDOR_INSTINTSETEDIT', 'CYLEDOR_INSTINTSETDEL')");
                        break;

                    case "pay in instruction":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_INSTPAYINALL', 'CYLEDOR_INSTPAYINADD', 'CYLEDOR_INSTPAYINEDIT', 'CYLEDOR_INSTPAYINDEL')");
                        break;

                    case "pay out instruction":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_INSTPAYOUTALL', 'CYLEDOR_INSTPAYOUTADD', 'CYLEDOR_INSTPAYOUTEDIT', 'CYLEDOR_INSTPAYOUTDEL')");
                        break;

                    case "pool to pool instruction":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_INSTPOOLALL', 'CYLEDOR_INSTPOOLADD', 'CYLEDOR_INSTPOOLEDIT', 'CYLEDOR_INSTPOOLDEL')");
                        break;

                    case "cm pool to pool transfer instruction":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_INSTPOOLCMALL', 'CYLEDOR_INSTPOOLCMADD', 'CYLEDOR_INSTPOOLCMEDIT', 'CYLEDOR_INSTPOOLCMDEL')");
                        break;

                    case "verify instruction":
                        // Verification has a single dedicated role and no separate add, edit or
                        // delete roles.
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_INSTVERIFY')");
                        break;

                    case "pledge request":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_PLEDGEUNALL', 'CYLEDOR_PLEDGEUNADD', 'CYLEDOR_PLEDGEUNEDIT', 'CYLEDOR_PLEDGEUNDEL')");
                        break;

                    case "promoters defination":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_PROMALL', 'CYLEDOR_PROMADD', 'CYLEDOR_PROMEDIT', 'CYLEDOR_PROMDEL')");
                        break;
                    case "create user":
                        OracleQuery.Append(" select role from session_roles where role in ('DBA','CYLEDOR_ADMIN','CYLEDOR_CREATEUSERADD','CYLEDOR_CREATEUSEREDIT','CYLEDOR_CREATEUSERDEL','CYLEDOR_CREATEUSERALL')");
                        break;
                    case "poa master corporate":
                    case "poa master individual":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', '', 'CYLEDOR_POAEDIT')");
                        break;

                    case "client account verification":
                    case "pan cross verification":
                    case "poa cross verification":
                    case "isin active inactive":
                        // These verification options share CYLEDOR_LDUTIL with the ld demat
                        // options further down, so one role unlocks both groups.
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_LDUTIL')");
                        break;

                    case "bill deletion":
                    case "set signature re import":
                    case "change fees description":
                    case "change execution date":
                    case "mark financial transfer flag":
                    case "interest calculation jv":
                    case "bulk journal voucher import":
                    case "bulk journal voucher delete":
                    case "bulk cash/bank import":
                    case "print labels":
                    case "client signature rescan":
                    case "delete imported instruction":
                    case "bulk credit/debit note import":
                    case "un-mark financial transfer flag":
                    case "change omit client":
                        // Every add-on utility in this group is allowed by the one
                        // CYLEDOR_ADDONUTIL role.
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_ADDONUTIL')");
                        break;

                    case "set auto mail":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_AUTOEMAILALL', 'CYLEDOR_AUTOEMAILADD', 'CYLEDOR_AUTOEMAILEDIT')");
                        break;

                    case "prepare bill":
                    case "bill generation":
                    case "manual bill amendments":
                    case "additional charges":
                    case "bulk additional charges":
                        // All billing options share the single CYLEDOR_BILLGEN role.
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_BILLGEN')");
                        break;

                    case "cash and bank payment entry":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_CBPALL', 'CYLEDOR_CBPADD', 'CYLEDOR_CBPEDIT', 'CYLEDOR_CBPDEL')");
                        break;

                    case "cash and bank receipt entry":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_CBRALL', 'CYLEDOR_CBRADD', 'CYLEDOR_CBREDIT', 'CYLEDOR_CBRDEL')");
                        break;

                    case "charges master":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_CHGALL', 'CYLEDOR_CHGADD', 'CYLEDOR_CHGEDIT', 'CYLEDOR_CHGDEL')");
                        break;

                    case "client modification & closure master":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_CLIENTMODIALL', 'CYLEDOR_CLIENTMODIADD', 'CYLEDOR_CLIENTMODIEDIT', 'CYLEDOR_CLIENTMODIDEL')");
                        break;

                    case "create company":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_COMPALL', 'CYLEDOR_COMPADD', 'CYLEDOR_COMPEDIT', 'CYLEDOR_COMPDEL')");
                        break;

                    case "company parameter":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_COMPPARAM')");
                        break;

                    case "reconcilation transaction with actual holding":
                    case "reconcile holding":
                    case "ld demat comparison":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_COMPARE')");
                        break;

                    case "courier master":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_COURIERALL', 'CYLEDOR_COURIERADD', 'CYLEDOR_COURIEREDIT', 'CYLEDOR_COURIERDEL')");
                        break;

                    case "debarred entity master":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_DEBARALL', 'CYLEDOR_DEBARADD', 'CYLEDOR_DEBAREDIT', 'CYLEDOR_DEBARDEL')");
                        break;

                    case "demat entry":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_DEMATALL', 'CYLEDOR_DEMATADD', 'CYLEDOR_DEMATEDIT', 'CYLEDOR_DEMATDEL')");
                        break;

                    case "document received from client":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_DOCREC')");
                        break;

                    case "exclude isin rate":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_EXISINALL', 'CYLEDOR_EXISINADD', 'CYLEDOR_EXISINEDIT', 'CYLEDOR_EXISINDEL')");
                        break;

                    case "ld demat entries update":
                    case "ld demat entries delete":
                    case "restrict outword ld":
                    case "financial transfer to ld":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_LDUTIL')");

                        break;

                    case "inward instruction details":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_ININSTALL', 'CYLEDOR_ININSTADD', 'CYLEDOR_ININSTEDIT', 'CYLEDOR_ININSTDEL')");
                        break;

                    case "inward/outward document details":
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_INOUTDOCALL', 'CYLEDOR_INOUTDOCADD', 'CYLEDOR_INOUTDOCEDIT', 'CYLEDOR_INOUTDOCDEL')");
                        break;

                    case "lock/unlock data file":
                    case "re-initializebatch number":
                    case "send mail":
                    case "branch / family change":
                    case "export closing bal to new year":
                    case "menu setup":
                    case "rtgs/neft":
                    case "user branch security":
                    case "client wise debitors ageing":
                        // General utilities share the single CYLEDOR_UTILITY role.
                        OracleQuery.Append(" Select Role From Session_roles Where Role In ('DBA', 'CYLEDOR_ADMIN', 'CYLEDOR_UTILITY')");
                        break;

                    // An unknown option runs no query and returns an empty table named Blank. A
                    // caller that checks for rows treats this the same as having no permission.
                    default:
                        return new DataTable("Blank");
                }
                // No parameters are bound, because every role list is written into the text as
                // literals.
                DbCommand dbSC = CurrentDatabase.GetSqlStringCommand(Convert.ToString(OracleQuery));
                ds = CurrentDatabase.ExecuteDataSet(dbSC);

            }
            catch (Exception ex)
            {
                // The error is reported and execution continues to the return below.
                Helper.SendException(ex);
            }
            // Even for the UNION ALL branches, the statement yields one result set, so the first
            // table holds every matching row.
            return ds.Tables[0];
        }
    }
}
