/*
 * Gives three views of transaction charges. getTransactionBreakup gets the summary from a report
 * object on the current database connection. getTransactionBreakupZoom builds Oracle SQL that
 * totals volume, DP charges and NSDL charges per client and bill for one fee code.
 * getClientWiseBillSummary lists the individual transactions behind one client's bill for a given
 * fee code. The two SQL methods outer-join market history on ISIN and date, so transactions with
 * no closing rate still appear, valued at zero. Both add the branch filter only for branch logins.
 * Exceptions are sent to Helper.SendException.
 */
using System;
using System.Linq;
using System.Text;
using ldNSDLDLL.Class.Reports.MIS;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.Helper;
using System.Data.Common;
using System.Text.RegularExpressions;
using Model.User;

namespace DataAccessLayer.MISReports
{
    public class dalTransactionBreakup : DALBase
    {
        public dalTransactionBreakup(modUsers user)
            : base(user)
        {

        }


        /// <summary>
        /// Description :    To Get Transcaton Breakup
        /// </summary>

        public DataTable getTransactionBreakup(Model.MISReports.TransactionBreakupParam vTransactionBreakupParam)
        {
            DataTable objDT = null;
            string strError = string.Empty;

            try
            {
                APC_TransactionBreakup oRPT = new APC_TransactionBreakup();
                oRPT.OraConnection = CurrentDatabase;

                // FromDate and ToDate must parse through Convert.ToDateTime. Error text from the
                // report is raised right after the call, inside the same try block.
                objDT = oRPT.TransactionBreakup(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString,
                    user.FirmNumber, Convert.ToDateTime(vTransactionBreakupParam.FromDate), Convert.ToDateTime(vTransactionBreakupParam.ToDate),
                    vTransactionBreakupParam.FromClientCode, vTransactionBreakupParam.ToClientCode, vTransactionBreakupParam.FromName, vTransactionBreakupParam.ToName,
                    vTransactionBreakupParam.UDSClients, user.FiredFrom, ref strError);
                if (Model.ExceptionFormating.HasError(strError))
                    Model.ExceptionFormating.SendException(strError);

            }
            catch (Exception exp)
            {
                Helper.SendException(exp);
            }
            return objDT;
        }
        /// <summary>
        /// Returns one row per client and bill for the fee code in the chosen period, with summed
        /// volume and charges.
        /// </summary>
        public DataTable getTransactionBreakupZoom(Model.MISReports.TransactionBreakupParam vTransactionBreakupParam, double NFEESCODE)
        {
           
            DataSet objDS = null;
            try
            {

                StringBuilder strQuery = new StringBuilder();

                strQuery.Append("Select Tbltrnhistory.Cclientboid,Tbltrnhistory.nbillnumber, ");
                // Fee code 34 also selects the NSDL description. The matching GROUP BY addition
                // below must stay in step with this, because Oracle requires every selected
                // non-aggregated column to be grouped.
                if (NFEESCODE == 34)
                    strQuery.Append("Tbltrnhistory.Cnsdldescription, ");
                strQuery.Append("Trim(Dpnsdl.Fnchkvalue('Clmast', Tbltrnhistory.Nfirmnumber, Tbltrnhistory.Cclientboid)) As Cname, ");
                // Volume is closing rate times quantity. A missing market rate counts as 0, so
                // such a transaction adds nothing to volume but still adds to the charge totals.
                strQuery.Append("Sum(Nvl(Tblmarkethistory.Nclosingrate, 0) * Tbltrnhistory.Nquantity) As Nvolume, ");
                // A negative manual rate means the applied rate is used, while zero or a positive
                // manual rate overrides it. For example, manual -1 with applied 5 contributes 5,
                // and manual 3 with applied 5 contributes 3.
                strQuery.Append("Sum(Case ");
                strQuery.Append("When Nvl(Tbltrnhistory.Nmanualrate, 0) < 0 Then ");
                strQuery.Append("Nvl(Tbltrnhistory.Nrateapplied, 0) ");
                strQuery.Append("Else ");
                strQuery.Append("Nvl(Tbltrnhistory.Nmanualrate, 0) ");
                strQuery.Append("End) As Ndpcharges, Sum(Nvl(Tbltrnhistory.Nnsdlrateapplicable, 0)) As Nnsdlcahrges ");
                strQuery.Append("From Tbltrnhistory, Tblmarkethistory ");
                // The (+) marks make these Oracle outer joins on market history, so transactions
                // without a market rate for their ISIN and date are kept.
                strQuery.Append("Where Tbltrnhistory.Cisincode = Tblmarkethistory.Cisincode(+) ");
                strQuery.Append("And Tbltrnhistory.Dtransactiondate = Tblmarkethistory.Dmarketrateason(+) ");
                strQuery.AppendFormat("And Tbltrnhistory.Nfirmnumber = {0} ", user.FirmNumber);
                // Dates are sent as dd-MMM-yyyy text literals, leaving Oracle to convert them to
                // dates implicitly.
                strQuery.AppendFormat("And Tbltrnhistory.Dtransactiondate >= '{0}' ", Convert.ToDateTime(vTransactionBreakupParam.FromDate).ToString("dd-MMM-yyyy"));
                strQuery.AppendFormat("And Tbltrnhistory.Dtransactiondate <= '{0}' ", Convert.ToDateTime(vTransactionBreakupParam.ToDate).ToString("dd-MMM-yyyy"));
                strQuery.AppendFormat("And Tbltrnhistory.Nfeescode = {0} ", NFEESCODE);
                if (user.IsBranchLogin)
                    strQuery.Append(GetBranchQuery("Tbltrnhistory"));
                // Grouping includes the firm number even though it is not selected. Each output
                // row is still one client and bill within the firm.
                strQuery.Append(" Group By Tbltrnhistory.Nfirmnumber, Tbltrnhistory.Cclientboid, Tbltrnhistory.nbillnumber ");
                if (NFEESCODE == 34)
                    strQuery.Append(",Tbltrnhistory.Cnsdldescription ");
                DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQuery));
                objDS = CurrentDatabase.ExecuteDataSet(objCommand);
            }
            catch (Exception exp)
            {
                Helper.SendException(exp);
            }
            return objDS.Tables[0];

        }

        /// <summary>
        /// Lists the transactions of one client's bill for one fee code within the date range,
        /// ordered by transaction date, with fee description, debit/credit, quantity, closing rate
        /// and charges.
        /// </summary>
        public DataTable getClientWiseBillSummary(Model.MISReports.modTransactionBreakup vmodTransactionBreakup)
        {
            DataSet objDS = null;
            try
            {

                StringBuilder strQuery = new StringBuilder();

                strQuery.Append("Select Dtransactiondate, Tbltrnhistory.Cisincode, ");
                strQuery.Append("Trim(Dpnsdl.Fnchkvalue('Isin', Tbltrnhistory.Nfirmnumber, Tbltrnhistory.Cisincode)) As Isinname, ");
                strQuery.Append("Cfeesdescription, Cdrcr, Nquantity, Nvl(Tblmarkethistory.Nclosingrate, 0) As Nvalue, ");
                strQuery.Append("Case ");
                strQuery.Append("When Nvl(Tbltrnhistory.Nmanualrate, 0) < 0 Then ");
                // Each Decode maps 0 to 0 and otherwise returns the same value, so the branch
                // yields the applied rate when the manual rate is negative and the manual rate
                // otherwise, with nulls as 0.
                strQuery.Append("Decode(Nvl(Tbltrnhistory.Nrateapplied, 0), 0, 0, Nvl(Tbltrnhistory.Nrateapplied, 0)) ");
                strQuery.Append("Else ");
                strQuery.Append("Decode(Nvl(Tbltrnhistory.Nmanualrate, 0), 0, 0, Nvl(Tbltrnhistory.Nmanualrate, 0)) ");
                // An NSDL charge of zero is shown as an empty value instead of 0.
                strQuery.Append("End As Ncharges, Decode(Nnsdlrateapplicable, 0, '', Nnsdlrateapplicable) As Nsdlcharge ");
                strQuery.Append("From Tbltrnhistory, Tblmarkethistory, Tbldpclfees ");
                strQuery.Append("Where Tbltrnhistory.Cisincode = Tblmarkethistory.Cisincode(+) ");
                strQuery.Append("And Tbltrnhistory.Dtransactiondate = Tblmarkethistory.Dmarketrateason(+) ");
                strQuery.Append("And Tbltrnhistory.Nfeescode = Tbldpclfees.Nfeescode ");
                strQuery.AppendFormat("And Tbltrnhistory.Nfirmnumber = {0} ", user.FirmNumber);
                // The client BO ID is the only value bound as a parameter, named CBOID, and is
                // added to the command after it is created.
                strQuery.Append("And Cclientboid = :CBOID ");
                strQuery.AppendFormat("And Nbillnumber = {0} ", vmodTransactionBreakup.NBILLNUMBER);
                strQuery.AppendFormat("And Dtransactiondate >= '{0}' ", Convert.ToDateTime(vmodTransactionBreakup.FromDate).ToString("dd-MMM-yyyy"));
                strQuery.AppendFormat("And Dtransactiondate <= '{0}' ", Convert.ToDateTime(vmodTransactionBreakup.ToDate).ToString("dd-MMM-yyyy"));
                strQuery.AppendFormat("And Tbltrnhistory.Nfeescode = {0} ", vmodTransactionBreakup.NFEESCODE);
                // The lowest allowed transaction type depends on the fee code: 18 allows types
                // from -9, 20 from -10, and every other code from 0 upward.
                strQuery.AppendFormat("And Tbltrnhistory.Ntransactiontype >={0} ", vmodTransactionBreakup.NFEESCODE == 18 ? -9 : (vmodTransactionBreakup.NFEESCODE == 20 ? -10 : 0));
                if (user.IsBranchLogin)
                    strQuery.Append(GetBranchQuery("Tbltrnhistory"));
                strQuery.Append("Order By Dtransactiondate ");
                DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQuery));
                CurrentDatabase.AddInParameter(objCommand, "CBOID", DbType.String, vmodTransactionBreakup.CBOID);
                objDS = CurrentDatabase.ExecuteDataSet(objCommand);
            }
            catch (Exception exp)
            {
                Helper.SendException(exp);
            }
            return objDS.Tables[0];

        }

    }
}
