/*
 * Lists transactions of type -3 from the transaction history of the current user's firm within a
 * date range, each paired with the client's address details and given looked-up branch, client and
 * company names. getFailedInstruction builds the SQL text. AddValue and AddValues record each
 * user-supplied filter value in order and return its :pN placeholder. The collected values are
 * bound as p0, p1 and so on just before the query runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model.MainReports.Letters;
using System.Data.Common;
using System.Text;
using Model.User;

namespace DataAccessLayer.MainReports.Letters
{
    public sealed class dalFailedInstruction : DALBase
    {        
        public dalFailedInstruction(modUsers oUser)
            : base(oUser)
        {
        }

        /// <summary>
        /// Stores value and returns :p followed by its index, so the first value added gives :p0.
        /// The binding loop in getFailedInstruction uses the same index to name the parameter.
        /// </summary>
        private static string AddValue(List<string> oValues, string value)
        {
            oValues.Add(value);
            return ":p" + (oValues.Count - 1);
        }

        /// <summary>
        /// Splits a comma-separated list and trims each item, removing surrounding single quotes
        /// and turning doubled quotes into one. Each item gets its own placeholder, so "'X1', X2"
        /// on an empty list yields values X1 and X2 and returns :p0,:p1.
        /// </summary>
        private static string AddValues(List<string> oValues, string values)
        {
            List<string> oNames = new List<string>();
            foreach (string item in values.Split(','))
            {
                string value = item.Trim();
                if (value.Length >= 2 && value[0] == '\'' && value[value.Length - 1] == '\'')
                    value = value.Substring(1, value.Length - 2).Replace("''", "'");
                oNames.Add(AddValue(oValues, value));
            }
            return string.Join(",", oNames);
        }

        /// <summary>
        /// Exceptions raised while building or running the query are handed to
        /// Helper.SendException; the first table of the result set is returned.
        /// </summary>
        public DataTable getFailedInstruction(FailedInstructionParam vFailedInstructionParam)
        {
            DataSet oDataSet = null;
            StringBuilder oStrBuilder = new StringBuilder();
            List<string> oValues = new List<string>();
            try
            {
                oStrBuilder.Append("SELECT TBLTRNHISTORY.CCLIENTBOID, ");
                oStrBuilder.Append("       TBLTRNHISTORY.cbranchcode, ");
                // Branch name, client name and company name all come from fnchkvalue, called per
                // row with a lookup key, the firm number and a client id or ISIN.
                oStrBuilder.Append(string.Format("       dpnsdl.fnchkvalue('BranchName', {0}, tbltrnhistory.cclientboid) as cBranchName, ", user.FirmNumber));
                oStrBuilder.Append(string.Format("       dpnsdl.fnchkvalue('Clmast', {0}, tbltrnhistory.cclientboid) CCLIENTNAME, ", user.FirmNumber));                                
                oStrBuilder.Append("       TBLTRNHISTORY.CISINCODE, ");
                oStrBuilder.Append(string.Format("       dpnsdl.FNCHKVALUE('Isin', {0}, tbltrnhistory.cisincode) As cCompanyName, ", user.FirmNumber));
                
                oStrBuilder.Append("       tbltrnhistory.cnsdldescription, ");
                oStrBuilder.Append("       tbltrnhistory.cothersettleno, ");
                oStrBuilder.Append("       TBLTRNHISTORY.csettlementno, ");
                oStrBuilder.Append("       TBLTRNHISTORY.crejectioncode1, ");
                oStrBuilder.Append("       tbltrnhistory.dtransactiondate, ");
                oStrBuilder.Append("       tbltrnhistory.nquantity, ");
                oStrBuilder.Append("       tblcldetails.cclientaddress1, ");
                oStrBuilder.Append("       tblcldetails.cclientaddress2, ");
                oStrBuilder.Append("       tblcldetails.cclientaddress3, ");
                oStrBuilder.Append("       tblcldetails.cclientaddress4, ");
                oStrBuilder.Append("       tblcldetails.cclientpincode, ");
                oStrBuilder.Append("       tblcldetails.cclienttelephoneno, ");
                oStrBuilder.Append("       tblcldetails.cclientfaxno ");
                oStrBuilder.Append("  From TBLTRNHISTORY, tblcldetails ");
                // Rows are joined on both client id and firm number, so a history row only pairs
                // with details of the same client in the same firm.
                oStrBuilder.Append(" where tbltrnhistory.cclientboid = tblcldetails.cclientboid ");
                oStrBuilder.Append("   and tbltrnhistory.ntransactiontype = -3 ");
                oStrBuilder.Append(string.Format("   and tbltrnhistory.nfirmnumber = {0} ", user.FirmNumber));
                oStrBuilder.Append("   and tbltrnhistory.nfirmnumber = tblcldetails.nfirmnumber ");
                // Dates are formatted day/month/year to match the to_date mask, and both bounds
                // are inclusive.
                oStrBuilder.Append(string.Format("   and tbltrnhistory.dtransactiondate >= to_date('{0}', 'DD/MM/YYYY') ", string.Format("{0:dd/MM/yyyy}", vFailedInstructionParam.FromDate)));
                oStrBuilder.Append(string.Format("   and tbltrnhistory.dtransactiondate <= to_date('{0}', 'DD/MM/YYYY') ", string.Format("{0:dd/MM/yyyy}", vFailedInstructionParam.ToDate)));
                // The branch filter is added only for a non-blank code and tests the branch stored
                // on the history row.
                if (!string.IsNullOrWhiteSpace(vFailedInstructionParam.BranchCode))
                    oStrBuilder.Append(string.Format(" And tbltrnhistory.cbranchcode ={0} ", AddValue(oValues, vFailedInstructionParam.BranchCode)));

                // A client code range takes precedence when both ends are non-blank, and equal
                // ends become an equality test; otherwise the UDSClients list is used. A range
                // with one blank end is ignored.
                if (!string.IsNullOrWhiteSpace(vFailedInstructionParam.FromClientCode) && !string.IsNullOrWhiteSpace(vFailedInstructionParam.ToClientCode))
                {
                    if (vFailedInstructionParam.FromClientCode == vFailedInstructionParam.ToClientCode)
                        oStrBuilder.Append(string.Format(" and TBLTRNHISTORY.CCLIENTBOID ={0}", AddValue(oValues, vFailedInstructionParam.ToClientCode)));
                    else
                        oStrBuilder.Append(string.Format(" and TBLTRNHISTORY.CCLIENTBOID >={0} and TBLTRNHISTORY.CCLIENTBOID <={1}", AddValue(oValues, vFailedInstructionParam.FromClientCode), AddValue(oValues, vFailedInstructionParam.ToClientCode)));
                }
                else if (!string.IsNullOrWhiteSpace(vFailedInstructionParam.UDSClients))
                    oStrBuilder.Append(string.Format(" and TBLTRNHISTORY.CCLIENTBOID in ({0}) ", AddValues(oValues, vFailedInstructionParam.UDSClients)));
                
                // For branch-login users the condition from GetBranchQuery for TBLTRNHISTORY is
                // appended after all bound filters.
                if(user.IsBranchLogin )
                    oStrBuilder.Append(GetBranchQuery("TBLTRNHISTORY"));
               
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(oStrBuilder));
                // Binds the collected values in list order as p0, p1 and so on, each as
                // AnsiStringFixedLength, so they line up with the :pN placeholders.
                for (int n = 0; n < oValues.Count; n++)
                    CurrentDatabase.AddInParameter(cmd, "p" + n, DbType.AnsiStringFixedLength, oValues[n]);
                oDataSet = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return oDataSet.Tables[0];
        }

    }
}
