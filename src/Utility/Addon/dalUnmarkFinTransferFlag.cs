/*
 * Lists the firm's clients whose cClientstatus is '01', with their finance-transfer flag, and runs
 * dpnsdl.sp_fintransferupdate to apply changes from an imported file. The request's ReportName
 * decides whether flagged or unflagged clients are listed, and the result is sorted by client
 * name.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model;
using Model.Utility.Addon;

namespace DataAccessLayer.Utility.Addon
{

    public class dalUnmarkFinTransferFlag : DALBase
    {
        #region Public Constructor
        public dalUnmarkFinTransferFlag(Model.User.modUsers user)
            : base(user)
        {

        }
        #endregion

        #region Get Unmark Financial Transfer Flag
        public DataTable getUnmarkFinTransferFlag(UnmarkFinTransferFlagParam vUnmarkFinTransferFlagParam)
        {
            DataSet dRet = null;
            try
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("Select tblClmast.cClientboid, ");
                sb.Append("         tblClmast.cClientname, ");
                sb.Append("         tblClmast.cLdclientcode, ");
                // dpnsdl.Fnchkvalue is called for each row with a lookup name, the firm number and
                // the client ID; the results are aliased BranchName and FamilyName.
                sb.Append(string.Format("         dpnsdl.Fnchkvalue('BranchName', {0}, tblClmast.cClientboid) as BranchName, ", user.FirmNumber));
                sb.Append(string.Format("         dpnsdl.Fnchkvalue('FamilyName', {0}, tblClmast.cClientboid) as FamilyName, ", user.FirmNumber));
                // decode maps 'Y' to 1 and any other value, null included, to 0, which gives a
                // numeric Transfer column.
                sb.Append("         decode(tblclbackoffdetails.cfinancetransfer, 'Y', 1, 0) As Transfer ");
                sb.Append("    From tblClmast, tblclbackoffdetails ");
                sb.Append("   Where tblclmast.nfirmnumber = tblclbackoffdetails.nfirmnumber ");
                sb.Append("     And tblclmast.cclientboid = tblclbackoffdetails.cclientboid ");
                sb.Append(string.Format("     And tblClmast.nFirmnumber = {0} ", user.FirmNumber));
                sb.Append("     And tblClmast.cClientstatus = '01' ");
                if (!String.IsNullOrWhiteSpace(vUnmarkFinTransferFlagParam.BranchCode))
                    sb.Append(string.Format("     And tblclmast.cbranchcode = '{0}' ", EscapeSql(vUnmarkFinTransferFlagParam.BranchCode)));
                // UnmarkFinancialTransferFlags keeps rows flagged 'Y' and
                // UnmarkFinancialTransferFlag keeps rows flagged 'N'; any other ReportName adds no
                // flag filter.
                switch (vUnmarkFinTransferFlagParam.ReportName)
                {
                    case Model.Settings.ReportName.UnmarkFinancialTransferFlags:
                        sb.Append("     And tblclbackoffdetails.cfinancetransfer = 'Y' ");
                        break;
                    case Model.Settings.ReportName.UnmarkFinancialTransferFlag:
                        sb.Append("     And tblclbackoffdetails.cfinancetransfer = 'N' ");
                        break;
                }
                // The branch clause is appended before ORDER BY so it stays part of the WHERE
                // condition.
                if (user.IsBranchLogin) sb.Append(GetBranchQuery("Tblclmast"));
                // Order by 2 sorts on the second select column, cClientname.
                sb.Append("   Order by 2 ");
                DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                dRet = CurrentDatabase.ExecuteDataSet(dbCmd);
            }
            catch (Exception ex) { Helper.SendException(ex); }
            return dRet.Tables[0];
        }
        #endregion

        #region Insert Unmark Financial Transfer Flag
        /// <summary>
        /// Calls the procedure with action "I", the firm, the user's DBFileDirectory and the import
        /// file name. The ORESULT value read in the callback is what Helper.BeginTran returns, and
        /// this method returns it trimmed.
        /// </summary>
        public string setUnmarkFinTransferFlag(UnmarkFinTransferFlagParam vUnmarkFinTransferFlagParam)
        {
            string sResult = string.Empty;
            var cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_fintransferupdate");
            CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
            CurrentDatabase.AddInParameter(cmd, "IUACT", DbType.AnsiString, "I");
            CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY", DbType.AnsiString, user.DBFileDirectory);
            CurrentDatabase.AddInParameter(cmd, "ICIMPORTFILENAME", DbType.AnsiString, vUnmarkFinTransferFlagParam.FileName);

            sResult = Helper.BeginTran(CurrentDatabase, cmd, () => { return sResult = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT")); });
            return sResult.Trim();
        }
        #endregion

        /// <summary>
        /// Doubles single quotes so the branch code fits inside its quoted literal.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
