/*
 * Builds and runs one SQL query over the bank audit table to list clients whose bank details
 * changed in a date range, for the bank address change letter. The query is assembled in a
 * StringBuilder in a fixed order: selected columns, joins, date and firm bounds, a changed-field
 * test, then optional branch, family and client filters, and last the branch-login clause. Filter
 * values are placed into the SQL text with single quotes doubled. The firm number and branch-login
 * flag come from the user passed to the constructor, not from the parameter object.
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
    /// Data access for the bank address change letter; its only query method is
    /// getBankAddressChange.
    /// </summary>
    public sealed class dalBankAddressChange : DALBase
    {
        #region Constructor

        /// <summary>
        /// The user is handed to DALBase and read back later as this.user for the firm number and
        /// the branch-login flag.
        /// </summary>
        public dalBankAddressChange(modUsers oUser)
            : base(oUser)
        {
        }
        #endregion

        /// <summary>
        /// Returns the first table of the result, one row per distinct combination of the selected
        /// columns, with old and new bank values side by side next to the client's current address
        /// from tblcldetails.
        /// </summary>
        public DataTable getBankAddressChange(BankAddressChangeParam vBankAddressChangeParam)
        {
            DataSet ds = null;
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            try
            {
                // Each bank field is selected as an old/new pair so the letter can print the
                // previous and current values together.
                strBuilder.Append("Select Distinct tblauditclbank.cclientboid, ");
                strBuilder.Append("                  TRIM(Dpnsdl.Fnchkvalue('Clmast', ");
                strBuilder.Append("                                         Tblauditclbank.Nfirmnumber, ");
                strBuilder.Append("                                         Tblauditclbank.Cclientboid)) As cclientnamenew, ");
                strBuilder.Append("                  tblauditclbank.cbankaccountnumberold, ");
                strBuilder.Append("                  tblauditclbank.cbankaccountnumbernew, ");
                strBuilder.Append("                  tblbankaccounttypeold.cbankaccounttypedesc As cbankaccounttypedescOld, ");
                strBuilder.Append("                  tblbankaccounttypenew.cbankaccounttypedesc As cbankaccounttypedescNew, ");
                strBuilder.Append("                  tblauditclbank.cbanknameold, ");
                strBuilder.Append("                  tblauditclbank.cbanknamenew, ");
                strBuilder.Append("                  tblauditclbank.cbankaddress1old, ");
                strBuilder.Append("                  tblauditclbank.cbankaddress1new, ");
                strBuilder.Append("                  tblauditclbank.cbankaddress2old, ");
                strBuilder.Append("                  tblauditclbank.cbankaddress2new, ");
                strBuilder.Append("                  tblauditclbank.cbankaddress3old, ");
                strBuilder.Append("                  tblauditclbank.cbankaddress3new, ");
                strBuilder.Append("                  tblauditclbank.cbankaddress4old, ");
                strBuilder.Append("                  tblauditclbank.cbankaddress4new, ");
                strBuilder.Append("                  tblauditclbank.cbankpincodeold, ");
                strBuilder.Append("                  tblauditclbank.cbankpincodeNew, ");
                strBuilder.Append("                  tblauditclbank.cbankmicrcodeold, ");
                strBuilder.Append("                  tblauditclbank.cbankmicrcodenew, ");
                strBuilder.Append("                  tblcldetails.cclientaddress1, ");
                strBuilder.Append("                  tblcldetails.cclientaddress2, ");
                strBuilder.Append("                  tblcldetails.cclientaddress3, ");
                strBuilder.Append("                  tblcldetails.cclientaddress4, ");
                strBuilder.Append("                  tblcldetails.cclientpincode, ");
                strBuilder.Append("                  tblcldetails.cclienttelephoneno, ");
                strBuilder.Append("                  tblcldetails.cclientfaxno, ");
                strBuilder.Append("                  tblcldetails.cemailaddress, ");
                strBuilder.Append("                  tblclmast.nfirmnumber, ");
                // The branch name column comes from dpnsdl.fnchkvalue, called with the key
                // 'BranchName', the firm number and the BO id, in the same way as the client name
                // column above.
                strBuilder.Append("                  dpnsdl.fnchkvalue('BranchName', ");
                strBuilder.Append("                         tblclmast.nfirmnumber, ");
                strBuilder.Append("                         tblclmast.cclientboid) cBranchName ");
                // These are inner joins written as a comma list. tblbankaccounttype appears twice
                // under two aliases so the old and the new account type codes each get their own
                // description, and a row is returned only when both codes find a matching type
                // row.
                strBuilder.Append("    From tblauditclbank, ");
                strBuilder.Append("         tblcldetails, ");
                strBuilder.Append("         tblbankaccounttype tblbankaccounttypeold, ");
                strBuilder.Append("         tblbankaccounttype tblbankaccounttypenew, ");
                strBuilder.Append("         tblclmast          tblclmast ");
                strBuilder.Append("   Where tblauditclbank.Nfirmnumber = tblcldetails.Nfirmnumber ");
                strBuilder.Append("     And tblauditclbank.cclientboid = tblcldetails.cclientboid ");
                strBuilder.Append("     And tblclmast.nfirmnumber = tblcldetails.nfirmnumber ");
                strBuilder.Append("     And tblclmast.cclientboid = tblcldetails.cclientboid ");
                // Only clients whose status in tblclmast is '01' are included.
                strBuilder.Append("     And tblclmast.cclientstatus = '01' ");
                strBuilder.Append("     And tblbankaccounttypeold.nbankaccounttype = ");
                strBuilder.Append("         tblauditclbank.nbankaccounttypeold ");
                strBuilder.Append("     And tblbankaccounttypenew.nbankaccounttype = ");
                strBuilder.Append("         tblauditclbank.nbankaccounttypenew ");

                // Both bounds compare the truncated modified date, which drops its time part, so
                // audit rows from any time on ToDate are still inside the range. The dates are
                // written in dd-MMM-yyyy text form.
                strBuilder.AppendFormat("     And Trunc(tblauditclbank.dmodifieddate) >= '{0:dd-MMM-yyyy}' ", vBankAddressChangeParam.FromDate);
                strBuilder.AppendFormat("     And Trunc(tblauditclbank.dmodifieddate) <= '{0:dd-MMM-yyyy}' ", vBankAddressChangeParam.ToDate);
                // The firm is taken from the logged-in user, so one call never mixes firms.
                strBuilder.AppendFormat("     And tblauditclbank.nfirmnumber = {0} ", this.user.FirmNumber);
                // A row is kept if at least one of the nine old/new pairs differs once both sides
                // are trimmed. For example, an old address line 'MG Road ' and a new 'MG Road'
                // compare equal after Trim, so a change that only adds or removes spaces does not
                // produce a letter.
                strBuilder.Append("     And ((Trim(Tblauditclbank.Cbankaddress1old) <> ");
                strBuilder.Append("         Trim(Tblauditclbank.Cbankaddress1new)) OR ");
                strBuilder.Append("         (Trim(Tblauditclbank.Cbankaddress2old) <> ");
                strBuilder.Append("         Trim(Tblauditclbank.Cbankaddress2new)) OR ");
                strBuilder.Append("         (Trim(Tblauditclbank.Cbankaddress3old) <> ");
                strBuilder.Append("         Trim(Tblauditclbank.Cbankaddress3new)) OR ");
                strBuilder.Append("         (Trim(Tblauditclbank.Cbankaddress4old) <> ");
                strBuilder.Append("         Trim(Tblauditclbank.Cbankaddress4new)) OR ");
                strBuilder.Append("         (Trim(Tblauditclbank.Cbankpincodeold) <> ");
                strBuilder.Append("         Trim(Tblauditclbank.Cbankpincodenew)) OR ");
                strBuilder.Append("         (Trim(Tblauditclbank.Cbankaccountnumberold) <> ");
                strBuilder.Append("         Trim(Tblauditclbank.Cbankaccountnumbernew)) OR ");
                strBuilder.Append("         (Trim(Tblauditclbank.Nbankaccounttypeold) <> ");
                strBuilder.Append("         Trim(Tblauditclbank.Nbankaccounttypenew)) OR ");
                strBuilder.Append("         (Trim(Tblauditclbank.Cbanknameold) <> ");
                strBuilder.Append("         Trim(Tblauditclbank.Cbanknamenew)) OR ");
                strBuilder.Append("         (Trim(Tblauditclbank.Cbankmicrcodeold) <> ");
                strBuilder.Append("         Trim(Tblauditclbank.Cbankmicrcodenew))) ");

                // The branch filter is independent of the filters below and can be combined with
                // any of them.
                if (!string.IsNullOrWhiteSpace(vBankAddressChangeParam.BranchCode))//BRANCH WISE SELECTION

                    strBuilder.Append(string.Format(" And tblclmast.cbranchcode='{0}' ", vBankAddressChangeParam.BranchCode.Replace("'", "''")));




                // The family range is applied only when both ends are given, and both bounds are
                // inclusive.
                if (!string.IsNullOrWhiteSpace(vBankAddressChangeParam.FromFamilyCode) && !string.IsNullOrWhiteSpace(vBankAddressChangeParam.ToFamilyCode))//FAMILY WISE SELECTION
                    strBuilder.Append(string.Format(" And tblclmast.cfamilycode >='{0}' and tblclmast.cfamilycode <='{1}'", vBankAddressChangeParam.FromFamilyCode.Replace("'", "''"), vBankAddressChangeParam.ToFamilyCode.Replace("'", "''")));

                // Client code, name range and the UDS list exclude each other, tested in that
                // order: if both client codes are given, name and UDS values are ignored even when
                // filled in.
                if (!string.IsNullOrWhiteSpace(vBankAddressChangeParam.FromClientCode) && !string.IsNullOrWhiteSpace(vBankAddressChangeParam.ToClientCode))// BO ACCOUNT SELECTION
                {
                    // Equal codes turn into one equality test; different codes give an inclusive
                    // range, for example codes A and C also match B.
                    if (vBankAddressChangeParam.FromClientCode == vBankAddressChangeParam.ToClientCode)
                        strBuilder.Append(string.Format(" and tblclmast.cclientboid ='{0}'", vBankAddressChangeParam.ToClientCode.Replace("'", "''")));
                    else if (!string.IsNullOrWhiteSpace(vBankAddressChangeParam.FromClientCode) && !string.IsNullOrWhiteSpace(vBankAddressChangeParam.ToClientCode))
                        strBuilder.Append(string.Format(" and tblclmast.cclientboid >='{0}' and tblclmast.cclientboid <='{1}'", vBankAddressChangeParam.FromClientCode.Replace("'", "''"), vBankAddressChangeParam.ToClientCode.Replace("'", "''")));

                }


                else if (!string.IsNullOrWhiteSpace(vBankAddressChangeParam.FromName) && !string.IsNullOrWhiteSpace(vBankAddressChangeParam.ToName))//NAME  SELECTION
                    strBuilder.Append(string.Format(" and tblclmast.cclientname >='{0}' and tblclmast.cclientname <='{1}'", vBankAddressChangeParam.FromName.Replace("'", "''"), vBankAddressChangeParam.ToName.Replace("'", "''")));
                else if (!string.IsNullOrWhiteSpace(vBankAddressChangeParam.UDSClients))
                    strBuilder.Append(string.Format(" and tblclmast.cclientboid in ({0}) ", QuoteList(vBankAddressChangeParam.UDSClients)));//UDS  SELECTION


                // For a branch login, whatever GetBranchQuery returns for tblclmast is appended as
                // the last piece of the WHERE clause.
                if (this.user.IsBranchLogin)
                    strBuilder.Append(GetBranchQuery("tblclmast"));



                // The finished text runs as a plain SQL string command on the DALBase database,
                // with no bound parameters.
                DbCommand dbcmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strBuilder));
                ds = CurrentDatabase.ExecuteDataSet(dbcmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // The query produces one result set, so the first table holds every row.
            return ds.Tables[0];
        }



    }
}
