/*
 * Returns pledge data as a DataTable from APC_PledgeInformation, which is pointed at
 * CurrentDatabase. The same PledgeInformation call serves two report kinds, selected by the
 * criteria's ReportNameType, and each kind places the client range values in a different group of
 * parameters. An error string from the call, and afterwards an empty result, are each passed to
 * ExceptionFormating.SendException.
 */
using System;
using System.Data;
using Model;
using Model.MainReports;
using ldNSDLDLL.Class.Reports;
using Model.Helper;
using Model.Settings;

namespace DataAccessLayer.MainReports.ClientWiseDetails
{
    public class dalPledgeInfo : DALBase
    {
        public dalPledgeInfo(Model.User.modUsers _CurrentUser): base(_CurrentUser)
        {
        }

        public DataTable getPledgeInformation(modPledgeInfoCriteria _modPledgeInfoCriteria)
        {
            DataTable dtResult=null;
            string cResult = string.Empty;
            APC_PledgeInformation _apcPledgeInformation = new APC_PledgeInformation();
            _apcPledgeInformation.OraConnection = this.CurrentDatabase;

            // For plain pledge information, the from/to client codes, the from/to names and
            // UDSClients fill the first group of range parameters, and the second group of five is
            // empty.
            if (_modPledgeInfoCriteria.ReportNameType == ReportName.PLEDGE_INFORMATION)
                dtResult = _apcPledgeInformation.PledgeInformation(this.user.LoginName, EncryptionUtility.Decrypt(this.user.Password),
                                                    this.user.DataString, Convert.ToDateTime(_modPledgeInfoCriteria.FromDate),
                                                    Convert.ToDateTime(_modPledgeInfoCriteria.ToDate), _modPledgeInfoCriteria.FromClientCode,
                                                    _modPledgeInfoCriteria.ToClientCode, _modPledgeInfoCriteria.FromClientName,
                                                    _modPledgeInfoCriteria.ToClientName, _modPledgeInfoCriteria.UDSClients, string.Empty,
                                                    string.Empty, string.Empty, string.Empty, string.Empty,
                                                    APC_PledgeInformation.PledgeReportType.PledgeInformation, this.user.FirmNumber, 
                                                    this.user.FiredFrom, out cResult);
            else if (_modPledgeInfoCriteria.ReportNameType == ReportName.PLEDGEE_WISE_INFORMATION)
                dtResult = _apcPledgeInformation.PledgeInformation(this.user.LoginName, EncryptionUtility.Decrypt(this.user.Password),
                                                    this.user.DataString, Convert.ToDateTime(_modPledgeInfoCriteria.FromDate),
                                                    Convert.ToDateTime(_modPledgeInfoCriteria.ToDate), string.Empty, string.Empty,
                                                    string.Empty, string.Empty, string.Empty, _modPledgeInfoCriteria.FromClientCode,
                                                    _modPledgeInfoCriteria.ToClientCode, _modPledgeInfoCriteria.UDSClients,
                                                    _modPledgeInfoCriteria.FromClientName, _modPledgeInfoCriteria.ToClientName,
                                                    APC_PledgeInformation.PledgeReportType.PledgeeWisePledgeInfo, this.user.FirmNumber,
                                                    this.user.FiredFrom, out cResult);

            if (ExceptionFormating.HasError(cResult)) ExceptionFormating.SendException(cResult);
            // An empty table is reported as "No Records Found." through SendException, after the
            // error-string check.
            if (dtResult.Rows.Count == 0) ExceptionFormating.SendException("No Records Found.");
            return dtResult;
        }

    }
}
