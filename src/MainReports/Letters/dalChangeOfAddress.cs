/*
 * Lists clients whose postal address or pincode changed in a date range, reading the client detail
 * audit table joined to tblclmast, for the change of address letter. One SQL string is built in a
 * fixed order: columns, join and firm, status and date bounds, optional branch, family and client
 * filters, the changed-address test, and the branch-login clause. Quotes in filter values are
 * doubled before they go into the text. Firm and branch-login data come from the constructor's
 * user.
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
    /// Data access for the change of address letter; all work happens in getChangeOfAddressDetails.
    /// </summary>
    public sealed class dalChangeOfAddress : DALBase
    {
        #region Constructor

        /// <summary>
        /// The user is stored by DALBase and read back as this.user for the firm number and the
        /// branch-login flag.
        /// </summary>
        public dalChangeOfAddress(modUsers oUser)
            : base(oUser)
        {
        }
        #endregion

        /// <summary>
        /// Returns the first table of the result, with old and new address lines and pincode for
        /// each distinct audit row.
        /// </summary>
        public DataTable getChangeOfAddressDetails(ChangeOfAddressParam vChangeOfAddressParam)
        {
            DataSet ds = null;
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            try
            {
                strBuilder.Append(" Select distinct TBLAUDITCLDETAIL.cclientboid, ");
                strBuilder.Append("                 tblauditcldetail.cclienttelephonenonew, ");
                // The name comes straight from tblclmast, so it is the client's current name and
                // not a value from the audit row.
                strBuilder.Append("                 tblclmast.cclientname as cclientnamenew, ");
                strBuilder.Append("                 TBLAUDITCLDETAIL.cclientaddress1old, ");
                strBuilder.Append("                 TBLAUDITCLDETAIL.cclientaddress2old, ");
                strBuilder.Append("                 TBLAUDITCLDETAIL.cclientaddress3old, ");
                strBuilder.Append("                 TBLAUDITCLDETAIL.cclientaddress4old, ");
                strBuilder.Append("                 TBLAUDITCLDETAIL.cclientpincodeold, ");
                strBuilder.Append("                 TBLAUDITCLDETAIL.cclientaddress1new, ");
                strBuilder.Append("                 TBLAUDITCLDETAIL.cclientaddress2new, ");
                strBuilder.Append("                 TBLAUDITCLDETAIL.cclientaddress3new, ");
                strBuilder.Append("                 TBLAUDITCLDETAIL.cclientaddress4new, ");
                strBuilder.Append("                 TBLAUDITCLDETAIL.cclientpincodeNew, ");
                strBuilder.Append("                 TBLAUDITCLDETAIL.Cemailaddressnew, ");
                strBuilder.Append("                 tblclmast.nfirmnumber, ");
                strBuilder.Append("                 tblclmast.cbranchcode ");
                strBuilder.Append("   From TBLAUDITCLDETAIL, tblclmast ");
                // The join uses only the BO id, while the firm filter below is placed on the audit
                // table alone.
                strBuilder.Append("  Where TBLAUDITCLDETAIL.cclientboid = tblclmast.cclientboid ");
                strBuilder.AppendFormat("    and TBLAUDITCLDETAIL.nfirmnumber = {0} ", this.user.FirmNumber);
                strBuilder.Append("    and tblclmast.cclientstatus = '01' ");
                // The lower bound is midnight at the start of FromDate, so rows stamped at any
                // time that day qualify.
                strBuilder.AppendFormat("    And TBLAUDITCLDETAIL.dmodifieddate >= to_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", vChangeOfAddressParam.FromDate));
                // Adding 1 to an Oracle date moves it one day ahead, so "before ToDate + 1" keeps
                // every time on ToDate itself; for a ToDate of the 10th, a row stamped on the 10th
                // at 18:30 is included and one at midnight on the 11th is not.
                strBuilder.AppendFormat("    And TBLAUDITCLDETAIL.dmodifieddate < to_date('{0}','dd/MM/yyyy') + 1 ", string.Format("{0:dd/MM/yyyy}", vChangeOfAddressParam.ToDate));


                // Branch and family filters are independent and can be combined with each other
                // and with the client selection below.
                if (!string.IsNullOrWhiteSpace(vChangeOfAddressParam.BranchCode))//BRANCH WISE SELECTION
                    strBuilder.Append(string.Format(" and tblclmast.CBRANCHCODE='{0}' ", vChangeOfAddressParam.BranchCode.Replace("'", "''")));


                if (!string.IsNullOrWhiteSpace(vChangeOfAddressParam.FromFamilyCode) && !string.IsNullOrWhiteSpace(vChangeOfAddressParam.ToFamilyCode))//FAMILY WISE SELECTION
                    strBuilder.Append(string.Format(" and tblclmast.CFAMILYCODE >='{0}' and tblclmast.CFAMILYCODE <='{1}'", vChangeOfAddressParam.FromFamilyCode.Replace("'", "''"), vChangeOfAddressParam.ToFamilyCode.Replace("'", "''")));


                // Client codes take priority over the name range, which takes priority over the
                // UDS list; only one of the three is applied. Equal codes give an equality test,
                // different codes an inclusive range.
                if (!string.IsNullOrWhiteSpace(vChangeOfAddressParam.FromClientCode) && !string.IsNullOrWhiteSpace(vChangeOfAddressParam.ToClientCode))// BO ACCOUNT SELECTION
                {
                    if (vChangeOfAddressParam.FromClientCode == vChangeOfAddressParam.ToClientCode)
                        strBuilder.Append(string.Format(" and TBLAUDITCLDETAIL.Cclientboid ='{0}'", vChangeOfAddressParam.ToClientCode.Replace("'", "''")));
                    else if (!string.IsNullOrWhiteSpace(vChangeOfAddressParam.FromClientCode) && !string.IsNullOrWhiteSpace(vChangeOfAddressParam.ToClientCode))
                        strBuilder.Append(string.Format(" and TBLAUDITCLDETAIL.Cclientboid >='{0}' and TBLAUDITCLDETAIL.Cclientboid <='{1}'", vChangeOfAddressParam.FromClientCode.Replace("'", "''"), vChangeOfAddressParam.ToClientCode.Replace("'", "''")));

                }
                else if (!string.IsNullOrWhiteSpace(vChangeOfAddressParam.FromName) && !string.IsNullOrWhiteSpace(vChangeOfAddressParam.ToName))//NAME  SELECTION
                    strBuilder.Append(string.Format(" and tblclmast.CCLIENTNAME >='{0}' and tblclmast.CCLIENTNAME <='{1}'", vChangeOfAddressParam.FromName.Replace("'", "''"), vChangeOfAddressParam.ToName.Replace("'", "''")));
                else if (!string.IsNullOrWhiteSpace(vChangeOfAddressParam.UDSClients))
                    strBuilder.Append(string.Format(" and TBLAUDITCLDETAIL.Cclientboid in ({0}) ", QuoteList(vChangeOfAddressParam.UDSClients)));//UDS  SELECTION

                // A row qualifies only if one of the four address lines or the pincode differs
                // between old and new values, compared as stored without trimming. All conditions
                // are joined by AND, so appending this after the optional filters does not change
                // the result.
                strBuilder.Append("    and ((TBLAUDITCLDETAIL.cclientaddress1old <> ");
                strBuilder.Append("        TBLAUDITCLDETAIL.cclientaddress1new) or ");
                strBuilder.Append("        (TBLAUDITCLDETAIL.cclientaddress2old <> ");
                strBuilder.Append("        TBLAUDITCLDETAIL.cclientaddress2new) or ");
                strBuilder.Append("        (TBLAUDITCLDETAIL.cclientaddress3old <> ");
                strBuilder.Append("        TBLAUDITCLDETAIL.cclientaddress3new) or ");
                strBuilder.Append("        (TBLAUDITCLDETAIL.cclientaddress4old <> ");
                strBuilder.Append("        TBLAUDITCLDETAIL.cclientaddress4new) or ");
                strBuilder.Append("        (TBLAUDITCLDETAIL.cclientpincodeold <> ");
                strBuilder.Append("        TBLAUDITCLDETAIL.cclientpincodeNew)) ");

                // For a branch login the clause from GetBranchQuery for tblclmast is appended
                // last.
                if (this.user.IsBranchLogin)
                    strBuilder.Append(GetBranchQuery("tblclmast"));




                // Runs the built text as a plain SQL command through DALBase's CurrentDatabase.
                DbCommand dbcmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strBuilder));
                ds = CurrentDatabase.ExecuteDataSet(dbcmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // The single query yields one result set, read from the first table.
            return ds.Tables[0];
        }



    }
}
