/*
 * Fetches a PAN-wise holding statement or transaction statement as a DataSet. It picks one of two
 * report classes from ldNSDLDLL, points it at CurrentDatabase, and passes it the user's login
 * name, decrypted password, data string, firm number and FiredFrom value together with the
 * criteria's dates, PAN details and report type. Any error text that comes back goes to
 * ExceptionFormating.SendException.
 */
using System;
using System.Data;
using Model;
using Model.MainReports.ClientWiseDetails;
using ldNSDLDLL.Class.Reports;
using Model.Helper;
using Model.Settings;

namespace DataAccessLayer.MainReports.ClientWiseDetails
{
    public class dalPANwiseholdingTransStatement : DALBase
    {
        public dalPANwiseholdingTransStatement(Model.User.modUsers _CurrentUser)
            : base(_CurrentUser)
        {
        }


        public DataSet getPANwiseDetails(modPANwiseHoldingCriteria modPANwise)
        {
            DataSet dsData = new DataSet();
            string cResult = string.Empty;
            // If ReportName matches neither statement, no report runs, cResult stays empty and the
            // empty DataSet created above is returned.
            if (modPANwise.ReportName == ReportName.PANWiseHoldingStatement)
            {
                APC_PANWiseHoldingStatement oHoldingStatement = new APC_PANWiseHoldingStatement();
                oHoldingStatement.OraConnection = this.CurrentDatabase;
                // The report type is passed as text through Convert.ToString. The stored password
                // is decrypted before every call.
                dsData = oHoldingStatement.PANWiseHoldingStatement(this.user.LoginName, EncryptionUtility.Decrypt(this.user.Password),
                                                                 this.user.DataString, Convert.ToDateTime(modPANwise.FromDate), Convert.ToDateTime(modPANwise.ToDate),
                                                                 modPANwise.PANDetails, this.user.FirmNumber, this.user.FiredFrom, Convert.ToString(modPANwise.ReportType), out cResult);
            }
            else if (modPANwise.ReportName == ReportName.PANWiseTransactionStatement)
            {
                APC_PANWiseTransactionStatement oTransactionStatement = new APC_PANWiseTransactionStatement();
                oTransactionStatement.OraConnection = this.CurrentDatabase;
                dsData = oTransactionStatement.PANWiseTransactionStatement(this.user.LoginName, EncryptionUtility.Decrypt(this.user.Password),
                                                                 this.user.DataString, Convert.ToDateTime(modPANwise.FromDate), Convert.ToDateTime(modPANwise.ToDate),
                                                                 modPANwise.PANDetails, this.user.FirmNumber, this.user.FiredFrom, Convert.ToString(modPANwise.ReportType), out cResult);
            }
            // The out error string from either report is checked once here, after whichever branch
            // ran.
            if (ExceptionFormating.HasError(cResult)) ExceptionFormating.SendException(cResult);
            return dsData;
        }
    }
}
