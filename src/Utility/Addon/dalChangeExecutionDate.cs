/*
 * Lists and updates execution dates of depository transactions of four kinds, chosen by a numeric
 * Type: 906 On Market, 904 Off Market, 925 InterDepository and 907 InterSettlement.
 * getChangeExecutionDate builds an Oracle SELECT for the matching table and returns the active
 * rows whose execution date equals SelectDate. SetProcedure sends the same Type as its text label,
 * with SelectDate and UpdateDate, to Sp_changeexecdate and returns its ORESULT message. Both
 * methods restrict the work to the firm number of the user given at construction.
 */
#region using directives

using System;
using System.Text;
using System.Data;
using Model.User;
using DataAccessLayer;
using Model.Utility.Addon;
using Oracle.ManagedDataAccess.Client;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;


#endregion

namespace DataAccessLayer.Utility.Addon
{
	public class dalChangeExecutionDate : DALBase
	{
        public dalChangeExecutionDate(modUsers oUser)
            : base(oUser)
        {
        }

        /// <summary>
        /// Maps the numeric Type to the label sent as ICOPTION. Any Type other than the four listed
        /// leaves the label empty, and the procedure is still called with it.
        /// </summary>
        public string SetProcedure(ChangeExecutionDateparam vmodChangeExecutionDate)
        {
            string result = string.Empty;
            string type = string.Empty;
            if (vmodChangeExecutionDate.Type == 906)
                type = "On Market";
            else if (vmodChangeExecutionDate.Type == 904)
                type = "Off Market";
            else if (vmodChangeExecutionDate.Type == 925)
                type = "InterDepository";
            else if (vmodChangeExecutionDate.Type == 907)
                type = "InterSettlement";
            result = string.Empty;
            DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_changeexecdate");
            CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
            // The action code is bound as an empty string.
            CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.AnsiString,"");
            // The firm number is bound as Int16 here, while the other classes in this namespace
            // bind it as Int32.
            CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int16, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "ICOPTION", DbType.AnsiString, type);
            // Both dates are bound as AnsiString text in dd/MM/yyyy form, with a numeric month,
            // rather than as date parameters. SelectDate goes to IDDATEOFISSUE and UpdateDate goes
            // to IDEXECDATE.
            CurrentDatabase.AddInParameter(cmd, "IDDATEOFISSUE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodChangeExecutionDate.SelectDate));
            CurrentDatabase.AddInParameter(cmd, "IDEXECDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodChangeExecutionDate.UpdateDate));

            // The delegate reads the output parameter back. The string Helper.BeginTran returns is
            // trimmed before it is returned.
            result = Helper.BeginTran(CurrentDatabase, cmd, delegate
            {
                result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                return result;
            });
            return result.Trim();
        }

        /// <summary>
        /// Appends one of four SELECT statements to a StringBuilder depending on Type, runs it with
        /// ExecuteDataSet and returns the first table. Each query joins the transaction table to
        /// tblClmast on firm number and client id and to tblIsin on cIsincode. It also joins
        /// tblMarkettype with outer joins. It then keeps only rows of this firm, this nFiletype,
        /// cStatusflag 'A' and a dExecutiondate equal to SelectDate.
        /// </summary>
        public DataTable getChangeExecutionDate(ChangeExecutionDateparam vmodChangeExecutionDate)
        {
            DataSet ds = null;
            StringBuilder sb = new StringBuilder();

            // Type decides both the table that is read and which extra columns appear. Only 906,
            // 904, 925 and 907 build and run a query.
            if (vmodChangeExecutionDate.Type == 906)
            {
                sb.Append("Select tbl906onmarket.nSerialno, ");
                sb.Append("     tbl906Onmarket.cClientboid, ");
                sb.Append("     tblClmast.cClientname, ");
                sb.Append("     tbl906onmarket.cIsincode, ");
                sb.Append("     tblIsin.cIsinshortname, ");
                sb.Append("     tblMarkettype.cmarkettypedesc, ");
                sb.Append("     tbl906onmarket.ccbmpid, ");
                sb.Append("     tbl906onmarket.csettlementno, ");
                sb.Append("     tbl906onmarket.nQuantity ");
                sb.Append("  From tblMarkettype  tblMarkettype, ");
                sb.Append("     tbl906onmarket tbl906onmarket, ");
                sb.Append("     tblClmast      tblClmast, ");
                sb.Append("     tblIsin  tblIsin ");
                sb.Append("   Where tblClmast.nFirmNumber = tbl906onmarket.nFirmNumber ");
                sb.Append("    And tblClmast.cClientboid = tbl906onmarket.cclientboid ");
                // The (+) marks make the market-type join an Oracle outer join. A row whose
                // cMarketcode and cccid pair has no tblMarkettype entry is still returned, with a
                // null cmarkettypedesc.
                sb.Append("    And tbl906onmarket.cMarketcode = tblMarkettype.cMarketcode(+) ");
                sb.Append("     And tbl906onmarket.cccid = tblmarkettype.cccid(+) ");
                sb.Append("     And tblIsin.cIsincode = tbl906onmarket.cIsincode ");
                sb.Append(string.Format( "   And tbl906onmarket.nFirmnumber = {0} " ,user.FirmNumber ));
                // SelectDate is embedded as a quoted literal in dd/MMM/yyyy form, so the month
                // appears as an abbreviated name from the current culture. Oracle then compares
                // that text with dExecutiondate.
                sb.Append(string.Format( "   And tbl906onmarket.dExecutiondate = '{0:dd/MMM/yyyy}' " , vmodChangeExecutionDate.SelectDate  ));
                sb.Append(string.Format( "   And tbl906onmarket.nFiletype = {0} " ,vmodChangeExecutionDate.Type ));
                sb.Append("     And tbl906onmarket.cStatusflag = 'A' ");

                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            else if (vmodChangeExecutionDate.Type == 904)
            {
                // Off-market rows add cOtherdpid and cOtherclientboid and drop the ccbmpid column
                // that the 906 query returns.
                sb.Append("Select tbl904Offmarket.nSerialno, ");
                sb.Append("    tbl904offmarket.cClientboid, ");
                sb.Append("    tblClmast.cClientname, ");
                sb.Append("    tbl904offmarket.cIsincode, ");
                sb.Append("    tblIsin.cIsinshortname, ");
                sb.Append("    tblMarkettype.cmarkettypedesc, ");
                sb.Append("    tbl904offmarket.csettlementno, ");
                sb.Append("    tbl904offmarket.cOtherdpid, ");
                sb.Append("    tbl904offmarket.cOtherclientboid, ");
                sb.Append("    tbl904offmarket.nQuantity ");
                sb.Append("  From tblMarkettype   tblMarkettype, ");
                sb.Append("    tbl904offmarket tbl904offmarket, ");
                sb.Append("    tblClmast    tblClmast, ");
                sb.Append("    tblIsin     tblIsin ");
                sb.Append("  Where tblClmast.nFirmNumber = tbl904offmarket.nFirmNumber ");
                sb.Append("    And tblClmast.cClientboid = tbl904offmarket.cclientboid ");
                sb.Append("    And tblIsin.cIsincode = tbl904offmarket.cIsincode ");
                sb.Append("    And tbl904offmarket.cmarketcode = tblMarkettype.cMarketcode(+) ");
                sb.Append("    And tbl904offmarket.cccid = tblmarkettype.cccid(+) ");
                sb.Append(string.Format("   And tbl904offmarket.nFirmnumber = {0} " , user.FirmNumber ));
                // The date filter uses the same dd/MMM/yyyy literal as the 906 branch, while
                // SetProcedure sends dd/MM/yyyy to the procedure.
                sb.Append(string.Format("   And tbl904offmarket.dExecutiondate = '{0:dd/MMM/yyyy}' ", vmodChangeExecutionDate.SelectDate ));
                sb.Append(string.Format("   And tbl904offmarket.nFiletype = {0} " , vmodChangeExecutionDate.Type));
                sb.Append("     And tbl904offmarket.cStatusflag = 'A' ");

                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            else if (vmodChangeExecutionDate.Type == 925)
            {
                // Inter-depository rows add ctargetclientid and have no ccbmpid or other-DP
                // columns.
                sb.Append(" Select tbl925interdepository.nSerialno, ");
                sb.Append("       tbl925interdepository.cClientboid, ");
                sb.Append("        tblClmast.cClientname, ");
                sb.Append("        tbl925interdepository.cIsincode, ");
                sb.Append("        tblIsin.cIsinshortname, ");
                sb.Append("        tblMarkettype.cMarkettypedesc,");
                sb.Append("        tbl925interdepository.cSettlementno, ");
                sb.Append("        tbl925interdepository.ctargetclientid, ");
                sb.Append("        tbl925interdepository.nQuantity ");
                sb.Append("   From tblMarkettype         tblMarkettype, ");
                sb.Append("        tbl925interdepository tbl925interdepository, ");
                sb.Append("        tblClmast             tblClmast, ");
                sb.Append("        tblIsin               tblIsin ");
                sb.Append("  Where tblClmast.nFirmNumber = tbl925interdepository.nFirmNumber ");
                sb.Append("    And tbl925interdepository.cMarketcode = tblMarkettype.cMarketcode(+) ");
                sb.Append("    And tbl925interdepository.cccid = tblmarkettype.cccid(+) ");
                sb.Append("    And tblClmast.cClientboid = tbl925interdepository.cclientboid ");
                sb.Append("    And tblIsin.cIsincode = tbl925interdepository.cIsincode ");
                sb.Append( string.Format( "    And tbl925interdepository.nFirmnumber = {0} ", user.FirmNumber ));
                sb.Append( string.Format( "    And tbl925interdepository.dExecutiondate = '{0:dd/MMM/yyyy}' ", vmodChangeExecutionDate.SelectDate ));
                sb.Append(string.Format("    And tbl925interdepository.nFiletype = {0} " , vmodChangeExecutionDate.Type));
                sb.Append("    And tbl925interdepository.cStatusflag = 'A' ");
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            else if (vmodChangeExecutionDate.Type == 907)
            {
                // Inter-settlement rows are keyed by cPoolaccountno instead of cClientboid. They
                // carry both a from and a to settlement number, each with its own market type.
                sb.Append(" Select tbl907intersettle.nSerialno, ");
                sb.Append("     tbl907intersettle.cPoolaccountno, ");
                sb.Append("     tblClmast.cClientname, ");
                sb.Append("     tbl907intersettle.cIsincode, ");
                sb.Append("     tblIsin.cIsinshortname, ");
                sb.Append("     tblMarkettype.cMarkettypedesc, ");
                sb.Append("     tbl907intersettle.cFromSettlementno, ");
                sb.Append("     tblMarkettype2.cMarkettypedesc, ");
                sb.Append("     tbl907intersettle.ctosettlementno, ");
                sb.Append("     tbl907intersettle.nQuantity ");
                sb.Append("   From tblMarkettype     tblMarkettype, ");
                // tblMarkettype is joined twice, and both joins are outer joins, so the result has
                // two cMarkettypedesc columns. The tblMarkettype alias serves the from side
                // (cFromMarketcode with cccid), and tblMarkettype2 serves the to side
                // (ctomarketcode with cotherccid).
                sb.Append("     tblMarkettype     tblMarkettype2, ");
                sb.Append("     tbl907intersettle tbl907intersettle, ");
                sb.Append("     tblClmast   tblClmast, ");
                sb.Append("     tblIsin     tblIsin ");
                sb.Append("  Where tblClmast.nFirmNumber = tbl907intersettle.nFirmNumber ");
                sb.Append("     And tbl907intersettle.cFromMarketcode = tblMarkettype.cMarketcode(+) ");
                sb.Append("     And tbl907intersettle.cccid = tblmarkettype.cccid(+) ");
                sb.Append("     And tbl907intersettle.ctomarketcode = tblMarkettype2.cMarketcode(+) ");
                sb.Append("     And tbl907intersettle.cotherccid = tblMarkettype2.cccid(+) ");
                // The client master row is matched on the pool account number. A pool account with
                // no tblClmast row for this firm therefore drops out of the result.
                sb.Append("     And tblClmast.cClientboid = tbl907intersettle.cPoolaccountno ");
                sb.Append("     And tblIsin.cIsincode = tbl907intersettle.cIsincode ");
                sb.Append( string.Format( "   And tbl907intersettle.nFirmnumber = {0} ", user.FirmNumber  ));
                sb.Append( string.Format( "   And tbl907intersettle.dExecutiondate = '{0:dd/MMM/yyyy}' " , vmodChangeExecutionDate.SelectDate ));
                sb.Append(string.Format("   And tbl907intersettle.nFiletype = {0} " , vmodChangeExecutionDate.Type));
                sb.Append("     And tbl907intersettle.cStatusflag = 'A' ");

                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            // The first table holds the query's rows and may be empty when nothing matches the
            // date and status filters.
            return ds.Tables[0];
        }
	}
}
