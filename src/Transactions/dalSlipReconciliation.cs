/*
 * Reads and updates slip reconciliation data for the logged-in user's firm, using the DALBase
 * database connection. One method hands a date range and filter codes to an external
 * reconciliation component, together with the user's decrypted credentials. Another builds a
 * SELECT for a single slip, and an instruction-type code picks which table it reads. A third runs
 * a stored procedure inside a helper-managed transaction and returns the procedure's text result.
 * Exceptions are handed to helper routines inside each method, and the method then returns
 * whatever table or string it holds.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using Model.Transactions;
using Model.User;
using Oracle.ManagedDataAccess.Client;
using ldNSDLDLL.Class.Reconcile;
using Model.Helper;

namespace DataAccessLayer.Transactions
{
    /// <summary>
    /// Every query and call here is scoped to user.FirmNumber, the firm of the user given to the
    /// constructor, so one instance only ever sees one firm's rows.
    /// </summary>
    public class dalSlipReconciliation : DALBase
    {
        /// <summary>
        /// The user goes to DALBase; the user field and CurrentDatabase used by the methods below
        /// are not declared in this class, so they come from that base.
        /// </summary>
        public dalSlipReconciliation(modUsers user)
            : base(user)
        {

        }

        /// <summary>
        /// Delegates the reconciliation to APC_SlipReconciliation rather than querying here. It
        /// passes the login name, decrypted password, data string, firm, date range, the
        /// instruction, status and mode filters, the branch code and FiredFrom. If an exception is
        /// handed to Helper.SendException and that returns normally, dt is returned as it stands,
        /// which is null when the component call itself threw.
        /// </summary>
        public DataTable getSlipReconciliationDetails(SlipReconciliationParam vSlipReconciliationParam)
        {
            DataSet ds = new DataSet();
            DataTable dt = null;
            string result = string.Empty;

            try
            {

                // OraConnection is set before SlipReconciliation is called, so the component runs
                // its work over this object's connection instead of opening its own.
                APC_SlipReconciliation objSlipRecon = new APC_SlipReconciliation();
                objSlipRecon.OraConnection = CurrentDatabase;
                // FromDate and ToDate pass through Convert.ToDateTime, so a value that cannot be
                // converted throws before the component runs and ends up in the catch block. The
                // stored password is decrypted here because the component is given the decrypted
                // value. The component reports problems through the result out string.
                dt = objSlipRecon.SlipReconciliation(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password),
                    user.DataString, user.FirmNumber, Convert.ToDateTime(vSlipReconciliationParam.FromDate),
                    Convert.ToDateTime(vSlipReconciliationParam.ToDate), vSlipReconciliationParam.nInstruction,
                    vSlipReconciliationParam.nStatus, vSlipReconciliationParam.nMode, vSlipReconciliationParam.BranchCode, user.FiredFrom,
                    out result);
                // A call that returns without throwing can still report failure in result, so the
                // text is checked here. Because this check sits inside the try, anything
                // SendException throws is caught below and passed on to Helper.SendException.
                if (Model.ExceptionFormating.HasError(result))
                    Model.ExceptionFormating.SendException(result);

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dt;

        }

        /// <summary>
        /// Returns the detail rows for one slip. cIT chooses the source table: OFF reads
        /// Tbl904offmarket, EI or ON read tbl906onmarket, IS reads tbl907intersettle, ID reads
        /// tbl925interdepository, and PP reads tbl801pooltopool. Every branch selects the same
        /// column names in the same order, so callers get one table shape whatever the instruction
        /// type. A cIT value outside these six leaves the builder empty.
        /// </summary>
        public DataTable getSlipReconciliationZoom(SlipReconciliationParam vSlipReconciliationParam)
        {
            DataSet ds = null;
            try
            {
                StringBuilder sbQuery = new StringBuilder();
                // Only the OFF branch reads real counterparty columns (Cotherdpid,
                // Cotherclientboid). The other branches emit a single space for Dpid and
                // Otherclientid, so the columns still exist.
                if (vSlipReconciliationParam.cIT == "OFF")
                {
                    // The company name comes from Dpnsdl.Fnchkvalue with 'Isin', the firm number
                    // and the ISIN code, trimmed on both sides. The firm number is written into
                    // the SQL text, while serial number and slip book tag are bound parameters.
                    sbQuery.AppendFormat(" SELECT Nserialno, Cisincode, Rtrim(Ltrim(Dpnsdl.Fnchkvalue('Isin', {0}, Cisincode))) AS Ccompanyname, ", user.FirmNumber);
                    sbQuery.Append("        Nquantity, Cotherdpid AS Dpid, Cotherclientboid AS Otherclientid, ");
                    // DECODE turns the status letter into a label: A is Not Verified, V is
                    // Verified But Not Exported, E is Exported, X is Rejected and R is
                    // Re-Verified. There is no default argument, so any other letter yields NULL
                    // in Cstatus.
                    sbQuery.Append("        Decode(Cstatusflag, ");
                    sbQuery.Append("                'A', ");
                    sbQuery.Append("                'Not Verified', ");
                    sbQuery.Append("                'V', ");
                    sbQuery.Append("                'Verified But Not Exported', ");
                    sbQuery.Append("                'E', ");
                    sbQuery.Append("                'Exported', ");
                    sbQuery.Append("                'X', ");
                    sbQuery.Append("                'Rejected', ");
                    sbQuery.Append("                'R', ");
                    sbQuery.Append("                'Re-Verified') AS Cstatus, Cldinstrefno, Cboinstructionref, Dinstdatetime, ");
                    sbQuery.Append("        Nentrymethod, Cmaker, Cchecker, Crechecker ");
                    // The join pairs each slip row with its Tblboinstref row on firm, transaction
                    // and subtransaction, and on file type matched against Ninstructiontype.
                    sbQuery.Append("   FROM Tbl904offmarket, Tblboinstref ");
                    sbQuery.Append("  WHERE Tbl904offmarket.Nfirmnumber = Tblboinstref.Nfirmnumber ");
                    sbQuery.Append("    AND Tbl904offmarket.Nfiletype = Tblboinstref.Ninstructiontype ");
                    sbQuery.Append("    AND Tbl904offmarket.Ntransaction = Tblboinstref.Ntransaction ");
                    sbQuery.Append("    AND Tbl904offmarket.Nsubtransaction = Tblboinstref.Nsubtrans ");
                    sbQuery.AppendFormat("    AND Tbl904offmarket.Nfirmnumber = {0} ", user.FirmNumber);
                    // :pSerialNo is bound once after the branches, because every branch appends
                    // this same placeholder.
                    sbQuery.Append("    AND Nserialno = :pSerialNo ");
                    // The date is sent as day/month/year text and read back by to_date with the
                    // matching mask. The format keeps only the day, month and year of
                    // dExecutionDate and drops any time of day.
                    sbQuery.AppendFormat("    AND Dexecutiondate = to_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}",vSlipReconciliationParam.dExecutionDate));
                    // Off-market rows are also narrowed by slip book tag. ID is the only other
                    // branch that does this, and the bind at the end must stay in step with these
                    // two branches.
                    sbQuery.Append("    AND Cslipbooktag = :pSlipBookTag ");
                }
                else if (vSlipReconciliationParam.cIT == "EI" || vSlipReconciliationParam.cIT == "ON")
                {
                    // On-market (EI or ON) rows are matched on firm, serial and execution date
                    // only, with no slip book tag filter.
                    sbQuery.AppendFormat(" SELECT Nserialno, Cisincode, Rtrim(Ltrim(Dpnsdl.Fnchkvalue('Isin', {0}, Cisincode))) AS Ccompanyname, ", user.FirmNumber);
                    sbQuery.Append("        Nquantity, ' ' AS Dpid, ' ' AS Otherclientid, ");
                    sbQuery.Append("        Decode(Cstatusflag, ");
                    sbQuery.Append("                'A', ");
                    sbQuery.Append("                'Not Verified', ");
                    sbQuery.Append("                'V', ");
                    sbQuery.Append("                'Verified But Not Exported', ");
                    sbQuery.Append("                'E', ");
                    sbQuery.Append("                'Exported', ");
                    sbQuery.Append("                'X', ");
                    sbQuery.Append("                'Rejected', ");
                    sbQuery.Append("                'R', ");
                    sbQuery.Append("                'Re-Verified') AS Cstatus, Cldinstrefno, Cboinstructionref, Dinstdatetime, ");
                    sbQuery.Append("        Nentrymethod, Cmaker, Cchecker, Crechecker ");
                    sbQuery.Append("   FROM tbl906onmarket, Tblboinstref ");
                    sbQuery.Append("  WHERE tbl906onmarket.Nfirmnumber = Tblboinstref.Nfirmnumber ");
                    sbQuery.Append("    AND tbl906onmarket.Nfiletype = Tblboinstref.Ninstructiontype ");
                    sbQuery.Append("    AND tbl906onmarket.Ntransaction = Tblboinstref.Ntransaction ");
                    sbQuery.Append("    AND tbl906onmarket.Nsubtransaction = Tblboinstref.Nsubtrans ");
                    sbQuery.AppendFormat("    AND tbl906onmarket.Nfirmnumber = {0} ", user.FirmNumber);
                    sbQuery.Append("    AND Nserialno = :pSerialNo ");
                    sbQuery.AppendFormat("    AND Dexecutiondate = to_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}",vSlipReconciliationParam.dExecutionDate));
                }
                else if (vSlipReconciliationParam.cIT == "IS")
                {
                    // IS reads tbl907intersettle with the same filters as the on-market branch,
                    // again with no slip book tag.
                    sbQuery.AppendFormat(" SELECT Nserialno, Cisincode, Rtrim(Ltrim(Dpnsdl.Fnchkvalue('Isin', {0}, Cisincode))) AS Ccompanyname, ", user.FirmNumber);
                    sbQuery.Append("        Nquantity, ' ' AS Dpid, ' ' AS Otherclientid, ");
                    sbQuery.Append("        Decode(Cstatusflag, ");
                    sbQuery.Append("                'A', ");
                    sbQuery.Append("                'Not Verified', ");
                    sbQuery.Append("                'V', ");
                    sbQuery.Append("                'Verified But Not Exported', ");
                    sbQuery.Append("                'E', ");
                    sbQuery.Append("                'Exported', ");
                    sbQuery.Append("                'X', ");
                    sbQuery.Append("                'Rejected', ");
                    sbQuery.Append("                'R', ");
                    sbQuery.Append("                'Re-Verified') AS Cstatus, Cldinstrefno, Cboinstructionref, Dinstdatetime, ");
                    sbQuery.Append("        Nentrymethod, Cmaker, Cchecker, Crechecker ");
                    sbQuery.Append("   FROM tbl907intersettle, Tblboinstref ");
                    sbQuery.Append("  WHERE tbl907intersettle.Nfirmnumber = Tblboinstref.Nfirmnumber ");
                    sbQuery.Append("    AND tbl907intersettle.Nfiletype = Tblboinstref.Ninstructiontype ");
                    sbQuery.Append("    AND tbl907intersettle.Ntransaction = Tblboinstref.Ntransaction ");
                    sbQuery.Append("    AND tbl907intersettle.Nsubtransaction = Tblboinstref.Nsubtrans ");
                    sbQuery.AppendFormat("    AND tbl907intersettle.Nfirmnumber = {0} ", user.FirmNumber);
                    sbQuery.Append("    AND Nserialno = :pSerialNo ");
                    sbQuery.AppendFormat("    AND Dexecutiondate = to_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}",vSlipReconciliationParam.dExecutionDate));
                }
                else if (vSlipReconciliationParam.cIT == "ID")
                {
                    // ID reads tbl925interdepository and, like OFF, also filters on :pSlipBookTag.
                    sbQuery.AppendFormat(" SELECT Nserialno, Cisincode, Rtrim(Ltrim(Dpnsdl.Fnchkvalue('Isin', {0}, Cisincode))) AS Ccompanyname, ", user.FirmNumber);
                    sbQuery.Append("        Nquantity, ' ' AS Dpid, ' ' AS Otherclientid, ");
                    sbQuery.Append("        Decode(Cstatusflag, ");
                    sbQuery.Append("                'A', ");
                    sbQuery.Append("                'Not Verified', ");
                    sbQuery.Append("                'V', ");
                    sbQuery.Append("                'Verified But Not Exported', ");
                    sbQuery.Append("                'E', ");
                    sbQuery.Append("                'Exported', ");
			        sbQuery.Append("                'X', ");
                    sbQuery.Append("                'Rejected', ");
                    sbQuery.Append("                'R', ");
                    sbQuery.Append("                'Re-Verified') AS Cstatus, Cldinstrefno, Cboinstructionref, Dinstdatetime, ");
                    sbQuery.Append("        Nentrymethod, Cmaker, Cchecker, Crechecker ");
                    sbQuery.Append("   FROM tbl925interdepository, Tblboinstref ");
                    sbQuery.Append("  WHERE tbl925interdepository.Nfirmnumber = Tblboinstref.Nfirmnumber ");
                    sbQuery.Append("    AND tbl925interdepository.Nfiletype = Tblboinstref.Ninstructiontype ");
                    sbQuery.Append("    AND tbl925interdepository.Ntransaction = Tblboinstref.Ntransaction ");
                    sbQuery.Append("    AND tbl925interdepository.Nsubtransaction = Tblboinstref.Nsubtrans ");
                    sbQuery.AppendFormat("    AND tbl925interdepository.Nfirmnumber = {0} ", user.FirmNumber);
                    sbQuery.Append("    AND Nserialno = :pSerialNo ");
                    sbQuery.AppendFormat("    AND Dexecutiondate = to_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}",vSlipReconciliationParam.dExecutionDate));
                    sbQuery.Append("    AND Cslipbooktag = :pSlipBookTag ");
                }
                else if (vSlipReconciliationParam.cIT == "PP")
                {
                    // PP reads tbl801pooltopool, filtered on firm, serial and execution date, with
                    // no slip book tag.
                    sbQuery.AppendFormat(" SELECT Nserialno, Cisincode, Rtrim(Ltrim(Dpnsdl.Fnchkvalue('Isin', {0}, Cisincode))) AS Ccompanyname, ", user.FirmNumber);
                    sbQuery.Append("        Nquantity, ' ' AS Dpid, ' ' AS Otherclientid, ");
                    sbQuery.Append("        Decode(Cstatusflag, ");
                    sbQuery.Append("                'A', ");
                    sbQuery.Append("                'Not Verified', ");
                    sbQuery.Append("                'V', ");
                    sbQuery.Append("                'Verified But Not Exported', ");
                    sbQuery.Append("                'E', ");
                    sbQuery.Append("                'Exported', ");
                    sbQuery.Append("                'X', ");
                    sbQuery.Append("                'Rejected', ");
                    sbQuery.Append("                'R', ");
                    sbQuery.Append("                'Re-Verified') AS Cstatus, Cldinstrefno, Cboinstructionref, Dinstdatetime, ");
                    sbQuery.Append("        Nentrymethod, Cmaker, Cchecker, Crechecker ");
                    sbQuery.Append("   FROM tbl801pooltopool, Tblboinstref ");
                    sbQuery.Append("  WHERE tbl801pooltopool.Nfirmnumber = Tblboinstref.Nfirmnumber ");
                    sbQuery.Append("    AND tbl801pooltopool.Nfiletype = Tblboinstref.Ninstructiontype ");
                    sbQuery.Append("    AND tbl801pooltopool.Ntransaction = Tblboinstref.Ntransaction ");
                    sbQuery.Append("    AND tbl801pooltopool.Nsubtransaction = Tblboinstref.Nsubtrans ");
                    sbQuery.AppendFormat("    AND tbl801pooltopool.Nfirmnumber = {0} ", user.FirmNumber);
                    sbQuery.Append("    AND Nserialno = :pSerialNo ");
                    sbQuery.AppendFormat("    AND Dexecutiondate = to_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}",vSlipReconciliationParam.dExecutionDate));
                }
                // Convert.ToString on the StringBuilder returns its accumulated text, which is
                // empty when cIT matched no branch.
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                // cSerialNo is converted to a string and bound as AnsiString, and Oracle compares
                // it against Nserialno.
                CurrentDatabase.AddInParameter(dbCommand, "pSerialNo", DbType.AnsiString, Convert.ToString(vSlipReconciliationParam.cSerialNo));
                // pSlipBookTag is added only for OFF and ID, the two branches whose SQL contains
                // :pSlipBookTag. Adding a branch with that placeholder means widening this
                // condition too.
                if (vSlipReconciliationParam.cIT == "OFF" || vSlipReconciliationParam.cIT == "ID")
                {
                    CurrentDatabase.AddInParameter(dbCommand, "pSlipBookTag", DbType.AnsiString, Convert.ToString(vSlipReconciliationParam.cSlipBookTag));
                }
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);

            }
            catch(Exception ex)
            {
                Helper.SendException(ex);
            }

            // Only the first table of the dataset is used, since the command contains a single
            // SELECT.
            return ds.Tables[0];
        }

        /// <summary>
        /// Runs dpnsdl.sp_slipreconciliation with the remark as IMUACT, the firm, the report file
        /// name and the user's DB file directory. The procedure's message comes back in ORESULT,
        /// which can hold up to 5000 characters. The command runs through Helper.BeginTran, and its
        /// delegate reads that output after the procedure executes.
        /// </summary>
        public string SetSlipReconciliation(SlipReconciliationParam vSlipReconciliationParam)
        {
            string result = string.Empty;

            try
            {
                DbCommand cmd = null;
                cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_slipreconciliation");
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.AnsiString, vSlipReconciliationParam.cRemark);
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "ICFILENAME", DbType.AnsiString, vSlipReconciliationParam.ReportFileName);
                CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY", DbType.AnsiString, user.DBFileDirectory);
                // The delegate assigns result and returns it, and the value BeginTran returns is
                // then assigned to result again, so result ends up holding what BeginTran hands
                // back.
                result = Helper.BeginTran(this.CurrentDatabase, cmd, delegate
                {
                    result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                    return result;
                });

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }

            // Leading and trailing spaces are trimmed from the procedure's message before it
            // reaches the caller.
            return result.Trim();
        }

    }

}
