/*
 * Serves the client account status screen in two ways. The first method runs the SP_CLIENTACCOUNT
 * stored procedure for a requested action, firm and file location and returns its text result. The
 * second looks up clients by PAN for a chosen holder position. Both read the firm number from the
 * user passed to the constructor, and both forward caught exceptions to Helper.SendException.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;

namespace DataAccessLayer.MISReports.ClientStatus
{
    public sealed class dalClientAccountStatus : DALBase
    {
        public dalClientAccountStatus(Model.User.modUsers oUser) : base(oUser) { }

        public string getClientAccountStatusFiles(Model.MISReports.ClientStatus.modClientAccountStatus vClientAccountStatus)
        {
            // Starts as an empty string so the Trim at the end still has a value when the try
            // block fails before a result is assigned.
            string _ReturnValue = string.Empty;

            try
            {
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_CLIENTACCOUNT");
                // ORESULT is the output parameter, sized to 5000 characters, that carries the
                // procedure's result text back.
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
                // The action value is passed through unchanged; the procedure decides what each
                // action does with the firm's file directory and file name.
                CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.AnsiString, vClientAccountStatus.Action);
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY ", DbType.AnsiString, user.DBFileDirectory);
                CurrentDatabase.AddInParameter(cmd, "ICFILENAME ", DbType.AnsiString, vClientAccountStatus.cFileName);

                // The lambda copies ORESULT into _ReturnValue after BeginTran has run the command.
                // The assignment then keeps whatever BeginTran itself returns, which replaces that
                // copy.
                _ReturnValue = Helper.BeginTran(CurrentDatabase, cmd, () => _ReturnValue = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT")));
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }

            return _ReturnValue.Trim();
        }

        /// <summary>
        /// Picks one of three queries by the exact holder label and compares the trimmed stored PAN
        /// with the bound PAN. Each query returns CBOID, CCLIENTNAME and CPANNO, so callers read
        /// the same columns whichever holder was chosen.
        /// </summary>
        public DataTable getClientAccountStatusZoom(Model.MISReports.ClientStatus.modClientAccountStatus vClientAccountStatus)
        {
            DataSet ds = null;
            try
            {
                StringBuilder vQry = new StringBuilder();

                // First-holder rows come from client details joined to the client master on firm
                // and BO id. This is the only branch that applies the branch-login fragment.
                if (vClientAccountStatus.cHolder == "First Holder")
                {
                    vQry.Append(" Select tblCldetails.cClientboid As CBOID,tblClmast.cClientname As CCLIENTNAME,tblCldetails.cItpannumber As CPANNO ");
                    vQry.Append("From tblCldetails tblCldetails,tblClmast tblClmast Where tblCldetails.nFirmnumber = tblClmast.nFirmnumber ");
                    vQry.Append("and tblCldetails.cClientboid = tblClmast.cClientboid and tblCldetails.nFirmnumber= " + user.FirmNumber);
                    vQry.Append(" and trim(tblCldetails.Citpannumber) = :pPANNo");
                    // For branch logins, the fragment from GetBranchQuery is appended against the
                    // Tblclmast alias used in this query.
                    if (user.IsBranchLogin)
                        vQry.Append(GetBranchQuery("Tblclmast"));
                }
                else if (vClientAccountStatus.cHolder == "Second Holder")
                {
                    // Second and third holders come from tblcuststholder alone, each using that
                    // holder's own name and PAN columns.
                    vQry.Append("select tblcuststholder.cclientboid As CBOID,tblcuststholder.CSECONDHOLDERNAME As CCLIENTNAME,tblcuststholder.cshitpannumber As CPANNO ");
                    vQry.Append(string.Format("From tblcuststholder Where nfirmnumber = {0} and trim(cshitpannumber)=:pPANNo", user.FirmNumber));
                }
                else if (vClientAccountStatus.cHolder == "Third Holder")
                {
                    vQry.Append("select tblcuststholder.cclientboid As CBOID,tblcuststholder.CTHIRDHOLDERNAME As CCLIENTNAME,tblcuststholder.cthitpannumber As CPANNO ");
                    vQry.Append(string.Format("From tblcuststholder Where nfirmnumber = {0} and trim(cthitpannumber)=:pPANNo", user.FirmNumber));
                }
                // For any other holder label vQry stays empty, so the command is built with empty
                // text and the PAN parameter below is skipped.
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(vQry));
                if (vQry.Length > 0)
                    CurrentDatabase.AddInParameter(cmd, "pPANNo", DbType.AnsiString, vClientAccountStatus.cPANNo.Trim());
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }
    }
}
