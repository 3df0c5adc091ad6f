/*
 * Two data-access methods on the dalImport partial class. getImportDISScanImage passes an imported
 * file's name and server download location, with the current user's credentials and firm details,
 * to an import object bound to the current database. It returns the DataTable that object produces
 * and exposes the import's status text through an out parameter. getTestRecords builds one SQL
 * statement that spreads each holding row's free balance into a column chosen by its holding type,
 * then totals those columns per branch, client and ISIN. It prices the total against a market
 * closing rate and returns the first table of the result. The methods share only CurrentDatabase
 * and the user field, and neither needs the other to run first.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Data.Common;
using Model;

using Model.Helper;
using ldNSDLDLL.Class.Utility;
using Model.Files;
using ldNSDLDLL.Class.Imports;

namespace DataAccessLayer
{
    public sealed partial class dalImport : DALBase
    {        
        /// <summary>
        /// Runs the scanned-image import for one file and returns the DataTable it yields; vResult
        /// receives the status text without its first two characters.
        /// </summary>
        public DataTable getImportDISScanImage(modImportFiles oImportFile, out string vResult)
        {
            DataTable dtsave = null;
            // Starts empty and is filled through the ref argument of the import call, so it holds
            // the import's full status string afterwards.
            string result = string.Empty;
            // A fresh import object is created per call, so no connection or state carries over
            // between imports.
            APC_ImportDISScanedImageResponse import = new APC_ImportDISScanedImageResponse();
            import.OraConnection = this.CurrentDatabase;
            // The stored password is decrypted just before the call so the import receives it in
            // plain form. File name and download location come from oImportFile, and the login
            // name, data string, firm number and FiredFrom come from the user field.
            dtsave = import.ImportDISScanedImageResponse(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString, oImportFile.icfilename, oImportFile.iServerDownloadLocation, user.FirmNumber, user.FiredFrom, ref result);
            // Result must hold at least two characters here, or Substring throws
            // ArgumentOutOfRangeException. For example, a status of "XYmessage" yields "message"
            // in vResult.
            vResult = result.Substring(2);
            // The error check reads the untrimmed result, including the two leading characters
            // that vResult drops, so both views of the status come from the same string.
            if (Model.ExceptionFormating.HasError(result) == true)
                Model.ExceptionFormating.SendException(result);

            // The table is returned after the error check whatever that check decided.
            return dtsave;
        }

        /// <summary>
        /// Returns one row per branch, client BO id and ISIN, with the free balance split into 37
        /// holding-type columns plus a total, the closing rate and the market value.
        /// </summary>
        public DataTable getTestRecords()
        {
            // Filled by ExecuteDataSet inside the try block; the query's rows end up in its first
            // table.
            DataSet dtTestRecord = null;
            StringBuilder sbSQl = new StringBuilder();
            try
            {
                // Outer select: every Sum below adds one pivoted column across all inner rows that
                // share the group key.
                sbSQl.Append(" Select tblBoholding.cBranchcode,");
                sbSQl.Append("       tblBoholding.cClientboid,");
                sbSQl.Append("       tblBoholding.cIsincode,");
                // Each Sum over a pivoted column adds only balances whose holding type matched
                // that column, because the inner query wrote 0 for every other type.
                sbSQl.Append("       Sum(tblBoholding.nHolding) as Holding,");
                sbSQl.Append("       Sum(tblBoholding.nHolding1) as Physical_to_Demat_Shares,");
                sbSQl.Append("       Sum(tblBoholding.nHolding2) as Remat,");
                sbSQl.Append("       Sum(tblBoholding.nHolding3) as Pledge,");
                sbSQl.Append("       Sum(tblBoholding.nHolding4) as Employee_Quota,");
                sbSQl.Append("       Sum(tblBoholding.nHolding5) as Director_Relative_Quota,");
                sbSQl.Append("       Sum(tblBoholding.nHolding6) as Preferential_Quota,");
                sbSQl.Append("       Sum(tblBoholding.nHolding7) as Promoters_Quota,");
                sbSQl.Append("       Sum(tblBoholding.nHolding8) as Underwriters_Quota,");
                sbSQl.Append("       Sum(tblBoholding.nHolding9) as A_Capital_Gains,");
                sbSQl.Append("       Sum(tblBoholding.nHolding10) as B_Capital_Gains,");
                sbSQl.Append("       Sum(tblBoholding.nHolding11) as Tax_Savings_Scheme,");
                sbSQl.Append("       Sum(tblBoholding.nHolding12) as Pre_IPO_Shares,");
                sbSQl.Append("       Sum(tblBoholding.nHolding13) as C_Capital_Gains,");
                sbSQl.Append("       Sum(tblBoholding.nHolding14) as PostalCertificateMaturityDate,");
                sbSQl.Append("       Sum(tblBoholding.nHolding15) as Pledge_Employee_Quota,");
                sbSQl.Append("       Sum(tblBoholding.nHolding16) as Pledge_Director_Relative_Quota,");
                sbSQl.Append("       Sum(tblBoholding.nHolding17) as Pledge_Preferential_Quota,");
                sbSQl.Append("       Sum(tblBoholding.nHolding18) as Pledge_Promoters_Quota,");
                sbSQl.Append("       Sum(tblBoholding.nHolding19) as Pledge_Underwriters_Quota,");
                sbSQl.Append("       Sum(tblBoholding.nHolding20) as Pledge_54EA_Capital_Gains,");
                sbSQl.Append("       Sum(tblBoholding.nHolding21) as Pledge_54EB_Capital_Gains,");
                sbSQl.Append("       Sum(tblBoholding.nHolding22) as Pledge_Tax_Savings_Scheme,");
                sbSQl.Append("       Sum(tblBoholding.nHolding23) as Pledge_Pre_IPO_Shares,");
                sbSQl.Append("       Sum(tblBoholding.nHolding24) as Pledge_54EC_Capital_Gains,");
                sbSQl.Append("       Sum(tblBoholding.nHolding25) as Pledge_PostCertMaturityDate,");
                sbSQl.Append("       Sum(tblBoholding.nHolding26) as Inter_Transfer_Delivery,");
                sbSQl.Append("       Sum(tblBoholding.nHolding27) as Blocked_by_SELVOTECFuture_Use,");
                sbSQl.Append("       Sum(tblBoholding.nHolding28) as Pool_to_Pool_Transfer,");
                sbSQl.Append("       Sum(tblBoholding.nHolding29) as SELVOTEC_Transfer_Initial,");
                sbSQl.Append("       Sum(tblBoholding.nHolding30) as SLB_Transfer_Initial,");
                sbSQl.Append("       Sum(tblBoholding.nHolding31) as Delivery_Out_Initial,");
                sbSQl.Append("       Sum(tblBoholding.nHolding32) as Inter_Settlement_Initial,");
                sbSQl.Append("       Sum(tblBoholding.nHolding33) as Inter_Depository_Transfer,");
                sbSQl.Append("       Sum(tblBoholding.nHolding34) as CM_Pool_to_CM_Pool_Transfer,");
                sbSQl.Append("       Sum(tblBoholding.nHolding35) as Deffered_Delivery_Order,");
                sbSQl.Append("       Sum(tblBoholding.nHolding36) as Account_Freezing,");
                // Total_Holding adds all 37 pivoted columns, nHolding through nHolding36. Each
                // inner row puts its free balance into at most one of them, so the total equals
                // the summed free balance of rows with types 0 to 36.
                sbSQl.Append("       Sum(tblBoholding.nHolding + tblBoholding.nHolding1 +");
                sbSQl.Append("           tblBoholding.nHolding2 + tblBoholding.nHolding3 +");
                sbSQl.Append("           tblBoholding.nHolding4 + tblBoholding.nHolding5 +");
                sbSQl.Append("           tblBoholding.nHolding6 + tblBoholding.nHolding7 +");
                sbSQl.Append("           tblBoholding.nHolding8 + tblBoholding.nHolding9 +");
                sbSQl.Append("           tblBoholding.nHolding10 + tblBoholding.nHolding11 +");
                sbSQl.Append("           tblBoholding.nHolding12 + tblBoholding.nHolding13 +");
                sbSQl.Append("           tblBoholding.nHolding14 + tblBoholding.nHolding15 +");
                sbSQl.Append("           tblBoholding.nHolding16 + tblBoholding.nHolding17 +");
                sbSQl.Append("           tblBoholding.nHolding18 + tblBoholding.nHolding19 +");
                sbSQl.Append("           tblBoholding.nHolding20 + tblBoholding.nHolding21 +");
                sbSQl.Append("           tblBoholding.nHolding22 + tblBoholding.nHolding23 +");
                sbSQl.Append("           tblBoholding.nHolding24 + tblBoholding.nHolding25 +");
                sbSQl.Append("           tblBoholding.nHolding26 + tblBoholding.nHolding27 +");
                sbSQl.Append("           tblBoholding.nHolding28 + tblBoholding.nHolding29 +");
                sbSQl.Append("           tblBoholding.nHolding30 + tblBoholding.nHolding31 +");
                sbSQl.Append("           tblBoholding.nHolding32 + tblBoholding.nHolding33 +");
                sbSQl.Append("           tblBoholding.nHolding34 + tblBoholding.nHolding35 +");
                sbSQl.Append("           tblBoholding.nHolding36) as Total_Holding,");
                // A holding with no matching market row gets a null rate, which nvl turns into 0,
                // so Market_Rate is never null.
                sbSQl.Append("       nvl(tblMarket.nClosingrate,0) as Market_Rate,");
                // Market_Value repeats the Total_Holding sum and multiplies it by the same nvl
                // rate. Example: type 0 balance 100 and type 3 balance 50 give Holding 100, Pledge
                // 50 and Total_Holding 150; at rate 20 this yields Market_Value 3000, and with no
                // price row it yields 0.
                sbSQl.Append("       Sum(tblBoholding.nHolding + tblBoholding.nHolding1 +");
                sbSQl.Append("           tblBoholding.nHolding2 + tblBoholding.nHolding3 +");
                sbSQl.Append("           tblBoholding.nHolding4 + tblBoholding.nHolding5 +");
                sbSQl.Append("           tblBoholding.nHolding6 + tblBoholding.nHolding7 +");
                sbSQl.Append("           tblBoholding.nHolding8 + tblBoholding.nHolding9 +");
                sbSQl.Append("           tblBoholding.nHolding10 + tblBoholding.nHolding11 +");
                sbSQl.Append("           tblBoholding.nHolding12 + tblBoholding.nHolding13 +");
                sbSQl.Append("           tblBoholding.nHolding14 + tblBoholding.nHolding15 +");
                sbSQl.Append("           tblBoholding.nHolding16 + tblBoholding.nHolding17 +");
                sbSQl.Append("           tblBoholding.nHolding18 + tblBoholding.nHolding19 +");
                sbSQl.Append("           tblBoholding.nHolding20 + tblBoholding.nHolding21 +");
                sbSQl.Append("           tblBoholding.nHolding22 + tblBoholding.nHolding23 +");
                sbSQl.Append("           tblBoholding.nHolding24 + tblBoholding.nHolding25 +");
                sbSQl.Append("           tblBoholding.nHolding26 + tblBoholding.nHolding27 +");
                sbSQl.Append("           tblBoholding.nHolding28 + tblBoholding.nHolding29 +");
                sbSQl.Append("           tblBoholding.nHolding30 + tblBoholding.nHolding31 +");
                sbSQl.Append("           tblBoholding.nHolding32 + tblBoholding.nHolding33 +");
                sbSQl.Append("           tblBoholding.nHolding34 + tblBoholding.nHolding35 +");
                sbSQl.Append("           tblBoholding.nHolding36) * nvl(tblMarket.nClosingrate,0) as Market_Value");
                // Inner query: one output row per tblBoholding row, with the balance pivoted into
                // typed columns so the outer query can total each type separately.
                sbSQl.Append("  From (Select tblBoholding.cBranchcode,");
                sbSQl.Append("               tblBoholding.cClientboid,");
                // DECODE returns nFreebalance when nHoldingtype equals the listed value and 0
                // otherwise. A row of type 3 with balance 50 gives nHolding3 = 50 and 0 in every
                // other column. A type outside 0 to 36 gives 0 everywhere but still forms a group.
                sbSQl.Append("               tblBoholding.cIsincode,DECODE(tblBoholding.nHoldingtype,0,tblBoholding.nFreebalance,0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding, DECODE(tblBoholding.nHoldingtype, 1, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding1, DECODE(tblBoholding.nHoldingtype, 2, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding2, DECODE(tblBoholding.nHoldingtype, 3, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding3, DECODE(tblBoholding.nHoldingtype, 4, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding4, DECODE(tblBoholding.nHoldingtype, 5, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding5, DECODE(tblBoholding.nHoldingtype, 6, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding6, DECODE(tblBoholding.nHoldingtype, 7, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding7, DECODE(tblBoholding.nHoldingtype, 8, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding8, DECODE(tblBoholding.nHoldingtype, 9, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding9, DECODE(tblBoholding.nHoldingtype, 10, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding10, DECODE(tblBoholding.nHoldingtype, 11, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding11, DECODE(tblBoholding.nHoldingtype, 12, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding12, DECODE(tblBoholding.nHoldingtype, 13, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding13, DECODE(tblBoholding.nHoldingtype, 14, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding14, DECODE(tblBoholding.nHoldingtype, 15, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding15, DECODE(tblBoholding.nHoldingtype, 16, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding16, DECODE(tblBoholding.nHoldingtype, 17, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding17, DECODE(tblBoholding.nHoldingtype, 18, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding18, DECODE(tblBoholding.nHoldingtype, 19, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding19, DECODE(tblBoholding.nHoldingtype, 20, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding20, DECODE(tblBoholding.nHoldingtype, 21, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding21, DECODE(tblBoholding.nHoldingtype, 22, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding22, DECODE(tblBoholding.nHoldingtype, 23, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding23, DECODE(tblBoholding.nHoldingtype, 24, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding24, DECODE(tblBoholding.nHoldingtype, 25, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding25, DECODE(tblBoholding.nHoldingtype, 26, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding26, DECODE(tblBoholding.nHoldingtype, 27, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding27, DECODE(tblBoholding.nHoldingtype, 28, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding28, DECODE(tblBoholding.nHoldingtype, 29, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding29, DECODE(tblBoholding.nHoldingtype, 30, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding30, DECODE(tblBoholding.nHoldingtype, 31, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding31, DECODE(tblBoholding.nHoldingtype, 32, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding32, DECODE(tblBoholding.nHoldingtype, 33, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding33, DECODE(tblBoholding.nHoldingtype, 34, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding34, DECODE(tblBoholding.nHoldingtype, 35, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding35, DECODE(tblBoholding.nHoldingtype, 36, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding36, DECODE(tblBoholding.nHoldingtype, 36, tblBoholding.nFreebalance, 0)");
                sbSQl.Append(" AS");
                sbSQl.Append("  nHolding37");
                sbSQl.Append("  FROM tblBoholding tblBoholding ");
                // The inner rows are limited to a single holding date, so balances from different
                // dates are never added together.
                sbSQl.Append("  WHERE tblBoholding.dHoldingdate = '02-apr-2012') tblBoholding, tblMarket tblMarket ");
                // The (+) marker makes this an Oracle left outer join, which keeps holdings whose
                // ISIN has no tblMarket row.
                sbSQl.Append("  WHERE tblBoholding.cIsincode = tblMarket.cIsincode(+) ");
                // Putting (+) on the date condition makes it part of the join rather than a
                // filter. Without it, unpriced holdings would be dropped, because their null
                // dLastupdate would fail the comparison.
                sbSQl.Append("  AND tblMarket.dLastupdate(+) = '13-jun-2012' ");
                // The NVL rate must appear in GROUP BY because Market_Rate and the Market_Value
                // multiplier are not aggregated. If one ISIN had two market rows for the date,
                // each rate would form its own group.
                sbSQl.Append("  group by tblBoholding.cBranchcode, tblBoholding.cClientboid, tblBoholding.cIsincode, NVL(tblMarket.nClosingrate,0) ");
             

                // Convert.ToString calls the builder's ToString, producing the whole statement as
                // one string.
                DbCommand cmdSQL = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSQl));
                // Executes the statement on the current database; the result set arrives as the
                // first table of the DataSet.
                dtTestRecord = this.CurrentDatabase.ExecuteDataSet(cmdSQL);
            }
            catch (Exception ex)
            {
                // Both building and executing the query sit inside the try, so any failure in
                // either step is passed to Helper.SendException.
                Helper.SendException(ex);
            }
            // Only the first table is returned, since the statement produces a single result set.
            return dtTestRecord.Tables[0];
        }
    }
}
