/*
 * Fetches the pledge transaction statement as a DataSet from APC_PledgeTransactionStatement, which
 * is pointed at CurrentDatabase. The user's credentials, data string, firm number and financial
 * year are combined with the date range and the client filters from modPledgeTransactionParam
 * (entire-client flag, branch, family, group, UDS clients, name and code ranges). A non-error
 * result is returned unchanged.
 */
using System;
using System.Data;
using Model;
using Model.MainReports;
using ldNSDLDLL.Class.Reports;
using Model.Helper;
using Model.Settings;
using Model.MainReports.ClientWiseDetails;

namespace DataAccessLayer.MainReports.ClientWiseDetails
{
    public class dalPledgeTransactionStatement : DALBase
    {
        public dalPledgeTransactionStatement(Model.User.modUsers user) :
            base(user)
        {

        }

        public DataSet getPledgeTransactionDetails(CYLEDOR.MainReports.ClientWiseDetails.modPledgeTransactionParam vmodParam)
        {
            DataSet dtResult = null;
             string cResult = string.Empty;
             APC_PledgeTransactionStatement _PledgeTransactionStatement = new APC_PledgeTransactionStatement();
             _PledgeTransactionStatement.OraConnection = CurrentDatabase;

             // The arguments are positional. The firm number comes before the dates, the financial
             // year follows them, and the name range precedes the code range. A literal false is
             // always passed for the parameter before FiredFrom.
             dtResult = _PledgeTransactionStatement.PledgeTransactionStatement(this.user.LoginName, 
                                                                               EncryptionUtility.Decrypt(this.user.Password),
                                                    this.user.DataString,
                                                    this.user.FirmNumber,
                                                    Convert.ToDateTime(vmodParam.FromDate),
                                                    Convert.ToDateTime(vmodParam.ToDate),
                                                    this.user.FinancialYear,
                                                    vmodParam.EntireClient,
                                                    vmodParam.BranchCode,
                                                    vmodParam.FromFamilyCode,
                                                    vmodParam.ToFamilyCode,
                                                    vmodParam.GROUPCODE,
                                                    vmodParam.UDSClients,
                                                    vmodParam.FromName,
                                                    vmodParam.ToName,
                                                    vmodParam.FromClientCode,
                                                    vmodParam.ToClientCode,
                                                    false,
                                                    this.user.FiredFrom,
                                                    out cResult);

             // Any error text set by the report call goes to ExceptionFormating.SendException
             // before the DataSet is returned.
             if (ExceptionFormating.HasError(cResult)) ExceptionFormating.SendException(cResult);
             return dtResult;
        }
    }
}
