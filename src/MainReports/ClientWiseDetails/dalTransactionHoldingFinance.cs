/*
 * Serves the client-wise holding, transaction and finance report. getDPStatus reads the whole DP
 * status table for selection lists, and getClientwiseHTFDetails passes the user's credentials and
 * every filter in modTransactionHoldingFinanceParam to APC_ClientWiseCombined_HTF, which is
 * pointed at CurrentDatabase. Its error string is checked through ExceptionFormating before the
 * DataSet is returned.
 */
using System;
using System.Linq;
using System.Data;
using Model;
using Model.MainReports;
using ldNSDLDLL.Class.Reports;
using Model.Helper;
using Model.Settings;
using Model.Transactions;
using Oracle.ManagedDataAccess.Client;
using System.Data.Common;

namespace DataAccessLayer.MainReports.ClientWiseDetails
{
    public class dalTransactionHoldingFinance:DALBase
    {
        public dalTransactionHoldingFinance(Model.User.modUsers _CurrentUser)
            : base(_CurrentUser)
        {
        }

        /// <summary>
        /// Returns every column of TBLDPSTATUS sorted ascending by cdpstatus, with no firm filter.
        /// It has no try/catch, so database errors reach the caller directly.
        /// </summary>
        public DataTable getDPStatus()
        {
            DataSet oDataSet = null;
            string vDPStatus = string.Empty;
            vDPStatus = string.Format("select * from TBLDPSTATUS order by cdpstatus asc ");


            DbCommand dbComm = this.CurrentDatabase.GetSqlStringCommand(vDPStatus);
            oDataSet = this.CurrentDatabase.ExecuteDataSet(dbComm);
            return oDataSet.Tables[0];
        }

        public DataSet getClientwiseHTFDetails(modTransactionHoldingFinanceParam vmodParam)
        {
            DataSet oDataSet = null;
            string cResult = string.Empty;
            APC_ClientWiseCombined_HTF _ClientWiseCombined_HTF=new APC_ClientWiseCombined_HTF();
            _ClientWiseCombined_HTF.OraConnection = CurrentDatabase;
            // The holding, transaction and finance flags choose which parts the combined report
            // covers. The transaction-date range is passed separately from the general
            // FromDate/ToDate range.
            oDataSet=_ClientWiseCombined_HTF.ClientWiseCombined_HTF(this.user.LoginName, Model.Helper.EncryptionUtility.Decrypt(this.user.Password), 
                                                        this.user.DataString,
                                                        this.user.FirmNumber,
                                                        vmodParam.BISHOLDING,
                                                        vmodParam.BISTRANSACTION ? vmodParam.BISTRANSACTION : vmodParam.BISNSDL,
                                                        vmodParam.BISFINANCE,
                                                        vmodParam.BISNSDL,
                                                        Convert.ToDateTime(vmodParam.DTRANSFROMDATE),
                                                        Convert.ToDateTime(vmodParam.DTRANSTODATE),
                                                        Convert.ToDateTime(vmodParam.FromDate),
                                                        Convert.ToDateTime(vmodParam.ToDate),
                                                        Convert.ToInt32(vmodParam.FinancialDrCr),
                                                        vmodParam.CFINANCIALCONDITION,
                                                        vmodParam.CFINANCIALVALUE,
                                                        this.user.FinancialYear,
                                                        vmodParam.BranchCode,
                                                        vmodParam.FromFamilyCode,
                                                        vmodParam.ToFamilyCode,
                                                        vmodParam.GROUPCODE,
                                                        vmodParam.UDSClients,
                                                        vmodParam.FromName,
                                                        vmodParam.ToName,
                                                        vmodParam.FromClientCode,
                                                        vmodParam.ToClientCode,
                                                        vmodParam.BUNBILLEDCLIENT,
                                                        vmodParam.BISBOUNCE,
                                                        Convert.ToDateTime(vmodParam.DBOUNCEFROM),
                                                        Convert.ToDateTime(vmodParam.DBOUNCETO),
                                                        Convert.ToString(vmodParam.ReportType), this.user.FiredFrom, out cResult);

            if (ExceptionFormating.HasError(cResult)) ExceptionFormating.SendException(cResult);
            return oDataSet;
        }
    }
}
