/*
 * Supplies the client lists for BO signature scanning in the user's firm.
 * getPendingSigntureClients lists clients whose Tblclmast row has Csignscanned 'N', with a Yes/No
 * POA flag taken from Tblcldetails. getReScanClientDetails looks up a single client by bound BOID
 * so it can be scanned again. Both append the GetBranchQuery condition for branch logins and
 * return the first table of the result set.
 */
using Model.User;
using System;
using System.Data;
using System.Data.Common;
using System.Text;

namespace DataAccessLayer.Masters.SetupAcccounts.BoAccounts
{
    public class dalBoSignatureScan : DALBase
    {
        public dalBoSignatureScan(modUsers user)
            : base(user)
        {
        }

        #region BO Signature Scan

        /// <summary>
        /// To Get BOID whose Signature not scanned
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable getPendingSigntureClients()
        {
            DataSet _objDs = null;

            try
            {
                StringBuilder _objQuery = new StringBuilder();
                _objQuery.Append(" Select Tblclmast.Cdpinternalreferenceno, Tblclmast.Cclientboid, Trim(Tblclmast.Cclientname) As Cclientname, ");
                // Decode maps Cpoaflag 'N' to 'No' and every other value, null included, to 'Yes'.
                // IsScanned is the constant 'Pending' because only unscanned clients are selected.
                _objQuery.Append(" Decode(Tblcldetails.Cpoaflag, 'N', 'No', 'Yes') As Cpoaflag, 'Pending' As IsScanned");
                _objQuery.Append(" From Tblclmast, Tblcldetails");
                _objQuery.Append(" Where Tblclmast.Nfirmnumber = Tblcldetails.Nfirmnumber");
                _objQuery.Append(" And Tblclmast.Cclientboid = Tblcldetails.Cclientboid");
                // The join matches firm, BOID and internal reference number, so each matching
                // Tblcldetails row gives one output row.
                _objQuery.Append(" And Tblclmast.Cdpinternalreferenceno = Tblcldetails.Cdpinternalreferenceno ");
                _objQuery.Append(" And Tblclmast.Csignscanned = 'N' And Tblclmast.Nfirmnumber = " + user.FirmNumber);
                // The branch condition goes after the firm filter and before Order By, which has
                // to stay the last clause.
                if (user.IsBranchLogin)
                    _objQuery.Append(GetBranchQuery("Tblclmast"));
                _objQuery.Append(" Order By Tblclmast.Cclientname, Tblclmast.Cclientboid");

                DbCommand mdbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(_objQuery));
                _objDs = CurrentDatabase.ExecuteDataSet(mdbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return _objDs.Tables[0];
        }



        /// <summary>
        /// To Get ReScan client Details
        /// </summary>
        /// <param name="vClientID"></param>
        /// <returns>DataTable</returns>
        public DataTable getReScanClientDetails(string vClientID)
        {
            DataSet _objDs = null;
            try
            {
                StringBuilder _objQuery = new StringBuilder();
                _objQuery.Append(" Select Tblclmast.Cdpinternalreferenceno, Tblclmast.Cclientboid, Trim(Tblclmast.Cclientname) As Cclientname");
                _objQuery.Append(" From Tblclmast ");
                // The firm number is formatted into the text, while the client id is bound as
                // :CLIENTID below.
                _objQuery.AppendFormat(" Where Tblclmast.Nfirmnumber = {0}",user.FirmNumber);
                _objQuery.Append(" And Tblclmast.Cclientboid = :CLIENTID");
                // A client outside the firm, or outside the branch for a branch login, returns an
                // empty table rather than an error.
                if (user.IsBranchLogin)
                    _objQuery.Append(GetBranchQuery("Tblclmast"));
                DbCommand mdbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(_objQuery));
                CurrentDatabase.AddInParameter(mdbCommand, "CLIENTID", DbType.String, vClientID);
                _objDs = CurrentDatabase.ExecuteDataSet(mdbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return _objDs.Tables[0];
        }

        #endregion

    }
}
