/*
 * Provides the billing frequency report. One query counts the firm's clients per billing frequency
 * with its description. A second lists the clients on one chosen frequency value. Both filter on
 * the signed-in user's firm. Only the detail list applies the branch-login fragment, so its rows
 * can number fewer than the matching count.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;

namespace DataAccessLayer.MISReports.ClientStatus
{
    public class dalClientBillingFrequencyDetails : DALBase
    {
        public dalClientBillingFrequencyDetails(Model.User.modUsers oUser) : base(oUser) { }

        /// <summary>
        /// Inner join with Tblbillingfrequency, so clients whose frequency has no matching row are
        /// left out of every count. Order By 1 sorts by frequency number. Example: three clients on
        /// frequency 2 give one row with nCount 3.
        /// </summary>
        public DataTable getClientBillingFrequencyDetails()
        {
            DataSet ds = null;
            try
            {
                StringBuilder vQry = new StringBuilder();

                vQry.Append(" Select c.Nbillfrequency, b.Cbillingdescription, Count(*) as nCount ");
                vQry.Append(" From Tblcldetails c, Tblbillingfrequency b ");
                vQry.Append(" Where c.Nbillfrequency = b.Nbillingfrequency ");
                vQry.AppendFormat(" And c.Nfirmnumber = {0}", user.FirmNumber);
                vQry.Append(" Group By c.Nbillfrequency, b.Cbillingdescription ");
                vQry.Append(" Order By 1 ");
                   
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(vQry));
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }

            return ds.Tables[0];
        }

        /// <summary>
        /// Returns BO id, trimmed name, branch, family code and Cldclientcode for clients whose
        /// Tblcldetails.Nbillfrequency equals the given value. Unlike the count query it has no
        /// try/catch, so database errors reach the caller.
        /// </summary>
        public DataTable getBillingFrequencyClientDetails(Model.MISReports.ClientStatus.modClientBillingFrequency BillingFrequency)
        {
            String vQuery = string.Empty;
            DataSet vDs = null;
            StringBuilder vSBQry = new StringBuilder();
            vSBQry.Append(" Select Tblclmast.Cclientboid As Cclientboid, Trim(Tblclmast.Cclientname) As Cclientname,");
            vSBQry.Append(" Tblclmast.Cbranchcode As Cbranchcode, Tblclmast.Cfamilycode As Cfamilycode,");
            vSBQry.Append(" Tblclmast.Cldclientcode As Cldclientcode");
            vSBQry.Append(" From Tblclmast, Tblcldetails");
            vSBQry.Append(" Where Tblclmast.Nfirmnumber = Tblcldetails.Nfirmnumber");
            vSBQry.Append(" And Tblclmast.Cclientboid = Tblcldetails.Cclientboid");
            vSBQry.AppendFormat(" And Tblcldetails.Nbillfrequency ={0}", BillingFrequency.NBILLFREQUENCY);
            vSBQry.AppendFormat(" And Tblclmast.Nfirmnumber = {0}", user.FirmNumber);
            // Branch logins get GetBranchQuery's fragment on the Tblclmast alias, a filter the
            // count query does not apply.
            if (user.IsBranchLogin)
                vSBQry.Append(GetBranchQuery("Tblclmast"));

            DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(vSBQry));
            vDs = CurrentDatabase.ExecuteDataSet(cmd);
            return vDs.Tables[0];
        }
    }
}
