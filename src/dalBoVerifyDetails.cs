/*
 * Supports verifying client accounts. It lists clients with status flag 'A' for the user's firm,
 * optionally narrowed by how they were entered. It loads one client's full details by internal
 * reference number under display-ready column headings, and it runs the verify stored procedure
 * against a named file. Both queries are SQL text built in a StringBuilder with the firm number
 * formatted in and the base class's branch condition appended for branch logins. The detail query
 * binds the reference number as a parameter.
 */
using System;
using Model.Helper;
using System.Data;
using ldNSDLDLL.Class.Masters;
using System.Text;
using System.Data.Common;

namespace DataAccessLayer
{
    public sealed class dalBoVerifyDetails : DALBase    
    {
        public dalBoVerifyDetails(Model.User.modUsers oUser)
            : base(oUser)
        {
        }
        /// <summary>
        /// CboSelection picks the entry-method filter. "Main Software" keeps rows whose
        /// nentrymethod is not 2, and "ASP Software" keeps only nentrymethod 2. Any other text,
        /// including null, adds no filter, so all 'A' rows are listed.
        /// </summary>
        public DataTable GetBoVerify(string CboSelection)
        {

			DataSet dtlstClient = null;
            StringBuilder stbQuery = new StringBuilder();
            try
            {
                // Has the same column shape as the un-verify listing but without CCHECKER, and it
                // reads from tblclmast instead of dpnsdl.TBLCLIENTMASTER.
                stbQuery.Append(" Select CDPINTERNALREFERENCENO , cclientboid,CCLIENTNAME, 'N', ' ', CMAKER");
                stbQuery.Append(" From tblclmast");
                stbQuery.Append(string.Format(" Where nFirmNumber = {0}", user.FirmNumber));
                // Only status 'A' rows are offered here, while the un-verify listing uses status
                // 'V'.
                stbQuery.Append(" And CSTATUSFLAG = 'A'");

                switch (CboSelection)
                {
                    // Case labels are compared exactly, so any difference in casing or spacing
                    // falls through to no filter.
                    case "Main Software":
                        stbQuery.Append(" And tblclmast.nentrymethod!=2");
                        break;
                    case "ASP Software":
                        stbQuery.Append(" and tblclmast.nentrymethod=2");
                        break;
                }

                // The branch condition is built for the table name "Tblclmast" and appended last,
                // so it follows the entry-method filter.
                if (user.IsBranchLogin)
                    stbQuery.Append(GetBranchQuery("Tblclmast"));

                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(stbQuery));
                dtlstClient = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }

			return dtlstClient.Tables[0];
        }
		/// <summary>
		/// Returns one client's details from Vwclient as a table whose column aliases are screen
		/// labels. Several aliases repeat, such as "Pincode" for the client, bank and guardian
		/// addresses and "Mobile No" for each holder, so a label alone does not identify a column.
		/// </summary>
		public DataTable GetClientOtherDetails(string InternalRefNo)
        {
			DataSet dtlstClient = null;
            StringBuilder stbQuery = new StringBuilder();
            try
            {
                stbQuery.Append(" SELECT Cclientboid as \"Client BO ID\", Cdpinternalreferenceno as \"Internal Ref No\", Cldclientcode as \"LD Client Code\", Cclientname as \"Client Name\", Cclientshortname as \"Short Name\",");
                stbQuery.Append(" Cbranchcode as \"Branch Code\", Cbranchname as \"Branch Name\", Cfamilycode as \"Family Code\", Cfamilyname as \"Family Name\", Cfatherhusbandname as \"Father/Husband\", Cclientaddress1 as \"Client Address 1\",");
                stbQuery.Append(" Cclientaddress2 as \"Client Address 2\", Cclientaddress3 as \"Client Address 3\", Cclientaddress4 as \"Client City\", Cclientpincode as \"Pincode\", Cclienttelephoneno as \"Phone No\",");
                stbQuery.Append(" Cclientfaxno as \"Fax No\", Cclientmobileno as \"Mobile No\", Cdpstatusdescription as \"Client Status\", Ccustomeroccupationtype as \"Occupation\",");
                stbQuery.Append(" Ccustomercategory as \"Category\", Ccustomerstatus as \"Status\", Customersubstatus as \"Sub Status\", Daccountopeningdate as \"Opening Date\",");
                // Each Decode shows 'N' as 'No' and any other value, including null, as 'Yes'.
                stbQuery.Append(" Daccountclosuredate as \"Closure Date\", Decode(Csmsflag, 'N', 'No', 'Yes') AS \"SMS Flag\", Cmapin as \"Mapin ID\",");
                stbQuery.Append(" Decode(Cpoaflag, 'N', 'No', 'Yes') AS \"POA Flag\" , Citpannumber as \"IT PAN No\", Cbankaccountnumber as \"Bank Acct No\",");
                stbQuery.Append(" Cbankaccounttypedesc as \"Bank Acct Type\", Cbankname as \"Bank Name\", Cbankaddress1 as \"Bank Address 1\", Cbankaddress2 as \"Bank Address 2\", Cbankaddress3 as \"Bank Address 3\", Cbankaddress4 as \"Bank City\",");
                stbQuery.Append(" Cbankpincode as \"Pincode\", Cbankmicrcode as \"MICR Code\", Ccorrespondingbpid as \"Cor BP ID\",");
                stbQuery.Append(" Decode(Cnomineegaurdian, 'N', 'No', 'Yes') AS \"Nominee Gaurdian\" ,");
                stbQuery.Append(" Decode(Cstandinginstruction, 'N', 'No', 'Yes') AS \"Instruction\" , Cemailaddress as \"E-Mail ID\",");
                stbQuery.Append(" Clientdob as \"Date of Birth\", Crbireferenceno as \"RBI Ref No\", Drbiapprovaldate as \"RBI Approval Dt\", Csebirocregistrationno as \"SEBI Reg No\", Ctaxdeductionstatus as \"Tax Deduction\",");
                stbQuery.Append(" Cbenstatuschangereason as \"Ben Change Reason\", Cguardianname as \"Guardian Name\", Cguardianaddress1 as \"Guardian Address 1\", Cguardianaddress2 as \"Guardian Address 2\",");
                stbQuery.Append(" Cguardianaddress3 as \"Guardian Address 3\", Cguardianaddress4 as \"Guardian City\", Cguardianpincode as \"Pincode\", Csecondholdername as \"Second Holder\",");
                stbQuery.Append(" Cshfatherhusbandname as \"Father/husband\", Cshemail as \"E-Mail\", Cshmobileno as \"Mobile No\",");
                stbQuery.Append(" Decode(Cshsmsflag, 'N', 'No', 'Yes') AS \"SMS Flag\" , Cshmapin as \"Mapin ID\", Cshitpannumber as \"IT/PAN No\",");
                stbQuery.Append(" Cthirdholdername as \"Third Holder\", Cthfatherhusbandname  as \"Father/Husband\", Cthemail as \"E-Mail\", Cthmobileno as \"Mobile No\",");
                stbQuery.Append(" Decode(Cthsmsflag, 'N', 'No', 'Yes') AS \"SMS Flag\", Cthmapin as \"Mapin ID\", Cthitpannumber as \"IT/Pan No\", Cnomineename as \"Nominee Name\",");
                stbQuery.Append(" Cnomineeaddress1 as \"Nominee Address 1\", Cnomineeaddress2 as \"Nominee Address 2\", Cnomineeaddress3 as \"Nominee Address 3\", Cnomineeaddress4 as \"Nominee City\", Cnomineepincode as \"pincode\",");
                stbQuery.Append(" Cforcorraddress1 as \"For/Corr Address 1\", Cforcorraddress2 as \"For/Corr Address 2\", Cforcorraddress3 as \"For/Corr Address 3\", Cforcorraddress4 as \"For/Corr City\", Cforcorrpincode as \"Pincode\",");
                stbQuery.Append(" Cforcorrphoneno as \"Phone No\", Cforcorrfaxno as \"Fax No\", Decode(Cforcorrflag, 'N', 'No', 'Yes') AS \"For/Corr Flag\",");
                stbQuery.Append(" Decode(Cnomineeguardian, 'N', 'No', 'Yes') AS \"Nominee Guardian\" ");
                stbQuery.Append(" FROM Vwclient");
                // The firm number is formatted into the text, while the reference number goes
                // through the :InternalRefNo bind parameter added once the command is built.
                stbQuery.AppendFormat(" WHERE Nfirmnumber = {0}", user.FirmNumber);
                stbQuery.Append(" AND Cdpinternalreferenceno = :InternalRefNo");

                // The branch condition is appended after the reference-number filter and is built
                // for the view name Vwclient.
                if (user.IsBranchLogin)
                    stbQuery.Append(GetBranchQuery("Vwclient"));

                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(stbQuery));
                // This parameter name must match :InternalRefNo in the SQL text; the value is sent
                // as DbType.AnsiString.
                CurrentDatabase.AddInParameter(cmd, "InternalRefNo", DbType.AnsiString, InternalRefNo);
                dtlstClient = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }

			return dtlstClient.Tables[0];
        }

        /// <summary>
        /// Calls dpnsdl.SP_BOVERIFY with the same parameter set as the un-verify procedure: an
        /// empty imuact, the firm number, the file name and the user's DBFileDirectory.
        /// </summary>
        public string GetVerifyResult(string fileName)
        {
            string Result = string.Empty;
            DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_BOVERIFY");
            CurrentDatabase.AddOutParameter(cmd, "oresult", DbType.AnsiString, 100);
            CurrentDatabase.AddInParameter(cmd, "imuact", DbType.AnsiString, "");
            CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "icfilename", DbType.AnsiString, fileName);
            CurrentDatabase.AddInParameter(cmd, "icfiledirectory", DbType.AnsiString, user.DBFileDirectory);
           
            // The callback given to BeginTran reads the oresult output parameter, and the value
            // BeginTran returns is what the method hands back.
            Result = Helper.BeginTran(CurrentDatabase, cmd, () =>
                {
                    Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "oresult"));
                    return Result;
                });
            return Result;
        }

    }
}
