/*
 * Lists clients whose ledger shows a net debit over a date range, with address and profile
 * details, for the debit intimation letter. One SQL string joins the ledger to the client view,
 * limits it by firm, the user's financial year and the dates, adds optional branch, family and
 * client filters and a branch-login clause, then groups per client and keeps only groups whose
 * debits exceed credits, optionally within a minimum and maximum balance. Quotes in filter values
 * are doubled before they go into the text.
 */
#region using

using System;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;


using Model.User;
using Model.MainReports.Letters;

#endregion
namespace DataAccessLayer.MainReports.Letters
{
    /// <summary>
    /// Data access for the debit intimation letter; its one query method is getDebitIntimation.
    /// </summary>
    public sealed class dalDebitIntimation : DALBase
    {
        #region Constructor
        /// <summary>
        /// Passes the user to DALBase; the firm number, financial year and branch-login flag are
        /// read from it later.
        /// </summary>
        public dalDebitIntimation(modUsers oUser)
            : base(oUser)
        {
        }

        #endregion

        /// <summary>
        /// Returns the first table of the grouped query: one row per client, with Bal as total
        /// debit minus total credit over the selected ledger rows.
        /// </summary>
        public DataTable getDebitIntimation(DebitIntimationParam vDebitIntimationParam)
        {
            DataSet ds = null;
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            try
            {
                strBuilder.Append("SELECT Tblledger.Caccountcode, Vwclient.Cclientname, Vwclient.Cclientaddress1, Vwclient.Cclientaddress2, Vwclient.Cemailaddress,");
                strBuilder.Append("       Vwclient.Cclientaddress3, Vwclient.Cclientaddress4, Vwclient.Cclienttelephoneno, Vwclient.Cclientfaxno, ");
                // Bal is worked out per group; for example debits of 500 and 120 against a credit
                // of 200 give Bal 420.
                strBuilder.Append("       Vwclient.Cclientpincode, (SUM(Tblledger.Nledgerdebitamt) - SUM(Tblledger.Nledgercreditamt)) AS Bal, VWCLIENT.CBRANCHNAME, ");
                strBuilder.Append("       To_char(Daccountopeningdate, 'dd/MM/yyyy') As Daccountopeningdate,Vwclient.Ddateofbirth,Vwclient.Citpannumber ");
                strBuilder.Append("  FROM Tblledger, Vwclient ");
                strBuilder.Append(" WHERE Tblledger.Nfirmnumber = Vwclient.Nfirmnumber ");
                strBuilder.Append("       AND Tblledger.Caccountcode = Vwclient.Cclientboid ");
                strBuilder.AppendFormat("       AND Tblledger.Nfirmnumber = {0} ", this.user.FirmNumber);
                // The financial year comes from the logged-in user, so only ledger rows of that
                // year count towards Bal.
                strBuilder.AppendFormat("       AND Cfinancialyear = '{0}' ", this.user.FinancialYear);
                // Both date bounds are inclusive and are passed as dd/MM/yyyy text converted by
                // TO_DATE with a matching mask.
                strBuilder.AppendFormat("       AND Dledgerdate >= TO_DATE('{0}', 'DD/MM/YYYY') ", string.Format("{0:dd/MM/yyyy}", vDebitIntimationParam.FromDate));
                strBuilder.AppendFormat("       AND Dledgerdate <= TO_DATE('{0}', 'DD/MM/YYYY') ", string.Format("{0:dd/MM/yyyy}", vDebitIntimationParam.ToDate));

                if (!string.IsNullOrWhiteSpace(vDebitIntimationParam.BranchCode))//BRANCH WISE SELECTION
                    strBuilder.Append(string.Format(" and vwclient.CBRANCHCODE='{0}' ", vDebitIntimationParam.BranchCode.Replace("'", "''")));

                if (!string.IsNullOrWhiteSpace(vDebitIntimationParam.FromFamilyCode) && !string.IsNullOrWhiteSpace(vDebitIntimationParam.ToFamilyCode))//FAMILY WISE SELECTION
                    strBuilder.Append(string.Format(" and vwclient.CFAMILYCODE >='{0}' and vwclient.CFAMILYCODE <='{1}'", vDebitIntimationParam.FromFamilyCode.Replace("'", "''"), vDebitIntimationParam.ToFamilyCode.Replace("'", "''")));

                // Client codes take priority over the name range and the name range over the UDS
                // list; only one of these is used. Equal codes give an equality test, different
                // codes an inclusive range.
                if (!string.IsNullOrWhiteSpace(vDebitIntimationParam.FromClientCode) && !string.IsNullOrWhiteSpace(vDebitIntimationParam.ToClientCode))// BO ACCOUNT SELECTION
                {
                    if (vDebitIntimationParam.FromClientCode == vDebitIntimationParam.ToClientCode)
                        strBuilder.Append(string.Format(" and vwclient.Cclientboid ='{0}'", vDebitIntimationParam.ToClientCode.Replace("'", "''")));
                    else if (!string.IsNullOrWhiteSpace(vDebitIntimationParam.FromClientCode) && !string.IsNullOrWhiteSpace(vDebitIntimationParam.ToClientCode))
                        strBuilder.Append(string.Format(" and vwclient.Cclientboid >='{0}' and vwclient.Cclientboid <='{1}'", vDebitIntimationParam.FromClientCode.Replace("'", "''"), vDebitIntimationParam.ToClientCode.Replace("'", "''")));

                }
                else if (!string.IsNullOrWhiteSpace(vDebitIntimationParam.FromName) && !string.IsNullOrWhiteSpace(vDebitIntimationParam.ToName))//NAME  SELECTION
                    strBuilder.Append(string.Format(" and vwclient.CCLIENTNAME >='{0}' and vwclient.CCLIENTNAME <='{1}'", vDebitIntimationParam.FromName.Replace("'", "''"), vDebitIntimationParam.ToName.Replace("'", "''")));
                else if (!string.IsNullOrWhiteSpace(vDebitIntimationParam.UDSClients))
                    strBuilder.Append(string.Format(" and vwclient.Cclientboid in ({0}) ", QuoteList(vDebitIntimationParam.UDSClients)));//UDS  SELECTION

                // The branch-login clause must be appended before GROUP BY so it filters ledger
                // rows rather than groups.
                if (this.user.IsBranchLogin)
                    strBuilder.Append(GetBranchQuery("Vwclient"));


                // Every non-aggregated selected column has to appear here for the grouping to be
                // valid. Daccountopeningdate is grouped by its raw value even though it is
                // selected as formatted text.
                strBuilder.Append(" GROUP BY Caccountcode, Vwclient.Cclientname, Vwclient.Cclientaddress1, Vwclient.Cclientaddress2, Vwclient.Cemailaddress, Vwclient.Daccountopeningdate, Vwclient.Cclientaddress3, ");
                strBuilder.Append("          Vwclient.Cclientaddress4, Vwclient.Cclienttelephoneno, Vwclient.Cclientfaxno, Vwclient.Cclientpincode, VWCLIENT.CBRANCHNAME,Vwclient.Ddateofbirth,Vwclient.Citpannumber");
                // Only clients with a net debit stay; a client whose credits equal or exceed
                // debits, for example 300 against 300, is dropped.
                strBuilder.Append(" HAVING SUM(TBLLEDGER.NLEDGERDEBITAMT) - SUM(TBLLEDGER.NLEDGERCREDITAMT) > 0 ");

                // A minimum balance is added to HAVING only when it is set and above zero; null, 0
                // or a negative value leaves the lower end open. With a minimum of 100, a Bal of
                // 420 is kept and a Bal of 50 is dropped.
                if (!(vDebitIntimationParam.NMINBALANCE == null || vDebitIntimationParam.NMINBALANCE <= 0))
                    strBuilder.Append(string.Format(" And SUM(TBLLEDGER.NLEDGERDEBITAMT) - SUM(TBLLEDGER.NLEDGERCREDITAMT) >= {0} ", vDebitIntimationParam.NMINBALANCE));
                // The maximum works the same way, so both limits together give an inclusive band,
                // for example 100 to 1000.
                if (!(vDebitIntimationParam.NMAXBALANCE == null || vDebitIntimationParam.NMAXBALANCE <= 0))
                    strBuilder.Append(string.Format(" And SUM(TBLLEDGER.NLEDGERDEBITAMT) - SUM(TBLLEDGER.NLEDGERCREDITAMT) <= {0} ", vDebitIntimationParam.NMAXBALANCE));

                DbCommand dbcmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strBuilder));
                ds = CurrentDatabase.ExecuteDataSet(dbcmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // The query returns one result set, so the first table holds every client row.
            return ds.Tables[0];
        }


    }

}
