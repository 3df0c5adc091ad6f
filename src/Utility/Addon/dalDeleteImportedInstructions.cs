/*
 * Lists and deletes the firm's imported instruction batches for one instruction code and execution
 * date. getImportedInstructionsBatchNo returns the distinct Nimpbatchno values.
 * getDeleteImportedInstructions lists the rows of one batch, passed in as CBATCHNO.
 * setDeleteImportedInstructions hands that same code, date and batch to a stored procedure. Both
 * queries share one filter: the logged-in user's firm number, the date sent as a dd/MM/yyyy string
 * and read back with TO_DATE, status 'A' and entry method 1 or 3. The queries differ only in which
 * table and columns each instruction code selects.
 */
using System;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Data;
using System.Transactions;
using System.Data.SqlClient;
using Model;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.Utility;
using Model.User;
using Model.Utility.Addon;

namespace DataAccessLayer.Utility.Addon
{
    /// <summary>
    /// Uses the user passed to DALBase for the firm number and branch-login flag, and
    /// CurrentDatabase for every command.
    /// </summary>
    public class dalDeleteImportedInstructions : DALBase
    {
        public dalDeleteImportedInstructions(Model.User.modUsers user)
            : base(user)
        {
        }

        #region Select 
        /// <summary>
        /// Builds one SELECT from the instruction code, then binds firm, file type (when used) and
        /// date. For example, code 906 gives "Select Distinct Nimpbatchno From Tbl906onmarket Where
        /// Nfirmnumber = :pFirmNumber And Nfiletype = :pFileType ..." with pFileType bound to 906.
        /// </summary>
        public DataTable getImportedInstructionsBatchNo(Model.Utility.Addon.DeleteImportedInstructionsParam vDeleteImportedInstructionsParam)
        {
            DataSet dstbl = null;
            try
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("Select Distinct Nimpbatchno ");
                // Several codes share a table: 912 reads Tbl906onmarket, and 934 and 935 read
                // Tbl801pooltopool. The Nfiletype condition added below tells their rows apart.
                switch (vDeleteImportedInstructionsParam.NINSTRUCTIONCODE)
                {
                    case 801:
                        builder.Append(" From Tbl801pooltopool Where Nfirmnumber = :pFirmNumber "); break;
                    case 904:
                        builder.Append(" From Tbl904offmarket Where Nfirmnumber = :pFirmNumber "); break;
                    case 906:
                        builder.Append(" From Tbl906onmarket Where Nfirmnumber = :pFirmNumber "); break;
                    case 907:
                        builder.Append(" From Tbl907intersettle Where Nfirmnumber = :pFirmNumber "); break;
                    case 912:
                        builder.Append(" From Tbl906onmarket Where Nfirmnumber = :pFirmNumber "); break;
                    case 925:
                        builder.Append(" From Tbl925interdepository Where Nfirmnumber = :pFirmNumber "); break;
                    case 934: builder.Append(" From Tbl801pooltopool Where Nfirmnumber = :pFirmNumber "); break;
                    case 935: builder.Append(" From Tbl801pooltopool Where Nfirmnumber = :pFirmNumber "); break;
                }
                // Codes 934 and 935 are matched together through a literal IN list, so either code
                // returns the batches of both file types. Every other code filters on its own code
                // as the file type.
                bool singleFileType = vDeleteImportedInstructionsParam.NINSTRUCTIONCODE != 934 && vDeleteImportedInstructionsParam.NINSTRUCTIONCODE != 935;
                if (singleFileType)
                    builder.Append(" And Nfiletype = :pFileType ");
                else
                    builder.Append(" And Nfiletype In (934, 935) ");
                // These conditions start with And because each table branch above ends in the
                // Where on firm number.
                builder.Append("   And Dexecutiondate = TO_DATE(:pExecDate, 'DD/MM/YYYY') ");
                builder.Append("   And Cstatusflag = 'A' ");
                builder.Append("   And Nentrymethod In (1, 3) ");
                DbCommand dcmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(builder));
                CurrentDatabase.AddInParameter(dcmd, "pFirmNumber", DbType.Int32, user.FirmNumber);
                // pFileType is bound only when the SQL names it. For 934 and 935 the IN list holds
                // literals, so there is no placeholder to bind.
                if (singleFileType)
                    CurrentDatabase.AddInParameter(dcmd, "pFileType", DbType.Int32, vDeleteImportedInstructionsParam.NINSTRUCTIONCODE);
                // The dd/MM/yyyy format matches the 'DD/MM/YYYY' mask that TO_DATE applies in the
                // SQL.
                CurrentDatabase.AddInParameter(dcmd, "pExecDate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vDeleteImportedInstructionsParam.FromDate));
                dstbl = CurrentDatabase.ExecuteDataSet(dcmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // Only the first result table is used, since the command runs a single SELECT.
            return dstbl.Tables[0];
        }

        /// <summary>
        /// Selects six shared columns (serial, client, issue date, execution date, ISIN, quantity),
        /// then appends the code-specific columns and table. The quoted aliases become the column
        /// headers of the returned DataTable.
        /// </summary>
        public DataTable getDeleteImportedInstructions(Model.Utility.Addon.DeleteImportedInstructionsParam vDeleteImportedInstructionsParam)
        {
            DataSet dstbl = null;
            try
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("   Select Nserialno as \"Sr. No.\",");
                builder.Append(" Cclientboid as \"Client ID\",");
                builder.Append("  Ddateofissue as \"Issue Date\",");
                builder.Append("  Dexecutiondate as \"Exec.Date\",");
                builder.Append("   Cisincode as \"ISIN Code\",");
                builder.Append("   Nquantity as \"Quantity\",");

                // Each branch ends its column list without a trailing comma and adds its own FROM
                // and Where on firm number. The shared conditions after the switch can then follow
                // with And.
                switch (vDeleteImportedInstructionsParam.NINSTRUCTIONCODE)
                {
                    case 801:
                    case 934:
                    case 935:
                        // Fn_Chkent is called with the firm number, 5 and the market code joined
                        // to the CC id by Oracle's || operator. Other branches pass their own
                        // market columns the same way.
                        builder.Append("     dpnsdl.Fn_Chkent(Nfirmnumber, 5, cmarketcode || cccid) As \"Mkt\",");
                        builder.Append("   csettlementno as \"Sett No.\",");
                        builder.Append("   cccmid as \"CC-CM ID\",");
                        builder.Append("   cmaker as \"Maker\",");
                        builder.Append("   dpnsdl.Fn_Chkent(nfirmnumber,5 ,cothermarketcode || cotherccid) as \"Oth Mkt\",");
                        builder.Append("   cothersettlementno as \"Oth Sett\"");
                        builder.Append("   from tbl801pooltopool");
                        builder.Append("  Where Nfirmnumber = :pFirmNumber ");
                        // For branch logins, this appends the clause GetBranchQuery builds for the
                        // table name. It goes here so it sits between the Where and the shared
                        // filters below.
                        if (user.IsBranchLogin) builder.Append(GetBranchQuery("tbl801pooltopool"));
                        break;
                    case 904:
                        builder.Append("   dpnsdl.Fn_Chkent(Nfirmnumber, 5, Cmarketcode || cccid) As \"Mkt\",");
                        builder.Append("   Csettlementno as \"Sett.No\",");
                        builder.Append("   Cotherdpid as \"DP/BP Id\",");
                        builder.Append("    Cmaker as \"Maker\",");
                        builder.Append("    Cotherclientboid as \"Other Client\"");
                        builder.Append(" From Tbl904offmarket");
                        builder.Append("  Where Nfirmnumber = :pFirmNumber ");
                        if (user.IsBranchLogin) builder.Append(GetBranchQuery("Tbl904offmarket"));
                        break;
                    case 906:
                    case 912:
                        builder.Append(" dpnsdl.Fn_Chkent(Nfirmnumber, 5, cmarketcode || cccid) As \"Mkt\",");
                        builder.Append(" csettlementno as \"Sett No.\",");
                        builder.Append(" cmaker as \"Maker\",");
                        builder.Append(" ccbmpid as \"CBMP id\"");
                        builder.Append(" from tbl906onmarket");
                        builder.Append("  Where Nfirmnumber = :pFirmNumber ");
                        if (user.IsBranchLogin) builder.Append(GetBranchQuery("tbl906onmarket"));
                        break;
                    case 907:
                        // Inter-settlement rows have a from-market and a to-market, so Fn_Chkent
                        // is called twice with the same cccid and a different market code each
                        // time.
                        builder.Append(" dpnsdl.Fn_Chkent(Nfirmnumber, 5, cfrommarketcode || cccid) As \"Fr.Mkt\", ");
                        builder.Append(" cfromsettlementno as \"Fr.Sett No.\", ");
                        builder.Append(" dpnsdl.Fn_Chkent(Nfirmnumber, 5, ctomarketcode || cccid) as \"To.Mkt\", ");
                        builder.Append(" ctosettlementno as \"To Sett\", ");
                        builder.Append(" cmaker as \"Maker\" ");
                        builder.Append(" from tbl907intersettle ");
                        builder.Append("  Where Nfirmnumber = :pFirmNumber ");
                        if (user.IsBranchLogin) builder.Append(GetBranchQuery("tbl907intersettle"));
                        break;
                    case 925:
                        builder.Append("   dpnsdl.Fn_Chkent(Nfirmnumber, 5, Cmarketcode || cccid) As \"Mkt\",");
                        builder.Append("     Csettlementno as \"Sett.No\",");
                        builder.Append("     Ctargetclientid as \"Target Client\",");
                        builder.Append("     Cmaker as \"Maker\" ");
                        builder.Append(" From Tbl925interdepository");
                        builder.Append("  Where Nfirmnumber = :pFirmNumber ");
                        if (user.IsBranchLogin) builder.Append(GetBranchQuery("Tbl925interdepository"));
                        break;
                }

                builder.Append("  And Dexecutiondate = TO_DATE(:pExecDate, 'DD/MM/YYYY') ");
                builder.Append("  And Cstatusflag = 'A'");
                builder.Append("  And Nentrymethod In (1, 3)");
                // pBatchNo narrows the list to one import batch, typically a value returned by
                // getImportedInstructionsBatchNo for the same code and date.
                builder.Append("    And Nimpbatchno = :pBatchNo ");
                // Rows come back in Nsubtransaction order.
                builder.Append(" Order By Nsubtransaction");
                DbCommand dcmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(builder));
                CurrentDatabase.AddInParameter(dcmd, "pFirmNumber", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(dcmd, "pExecDate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vDeleteImportedInstructionsParam.FromDate));
                CurrentDatabase.AddInParameter(dcmd, "pBatchNo", DbType.AnsiString, vDeleteImportedInstructionsParam.CBATCHNO);
                dstbl = CurrentDatabase.ExecuteDataSet(dcmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dstbl.Tables[0];
        }
        #endregion

        #region Setting Methods
        /// <summary>
        /// Runs dpnsdl.sp_deleteimpinst for the firm, instruction code, execution date and batch,
        /// and returns the procedure's ORESULT text.
        /// </summary>
        public string setDeleteImportedInstructions(Model.Utility.Addon.DeleteImportedInstructionsParam vDeleteImportedInstructionsParam)
        {
            string Result = string.Empty;
            var cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_deleteimpinst");

            // ORESULT is read back as text of up to 5000 characters.
            CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);

            // The instruction code is sent as an AnsiString in IUACT.
            CurrentDatabase.AddInParameter(cmd, "IUACT", DbType.AnsiString, vDeleteImportedInstructionsParam.NINSTRUCTIONCODE);
            CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);
            // FromDate goes through Convert.ToDateTime before formatting, so the procedure
            // receives a dd/MM/yyyy string like the queries do.
            CurrentDatabase.AddInParameter(cmd, "idexecdate", DbType.AnsiString, Convert.ToDateTime(vDeleteImportedInstructionsParam.FromDate).ToString("dd/MM/yyyy"));
            CurrentDatabase.AddInParameter(cmd, "inbatch", DbType.AnsiString, vDeleteImportedInstructionsParam.CBATCHNO);

            // The callback reads ORESULT once the command has run. Whatever string BeginTran
            // returns replaces Result, and that value is trimmed below.
            Result = Helper.BeginTran(CurrentDatabase, cmd, () => 
            {
                Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));
                return Result;
            });

            return Result.Trim();
        }
        #endregion
    }
}
