/*
 * Produces the settlement-wise holding report. It passes the date range, closing-date flag, market
 * code, settlement range, client code and name ranges and UDS client list to a report class from
 * ldNSDLDLL running on CurrentDatabase, then checks the returned status message.
 */
using System;
using System.Data;
using System.Data.Common;
using Oracle.ManagedDataAccess.Client;
using DataAccessLayer;
using Model;
using Model.Helper;
using Model.User;
using Model.MainReports;
using Model.MainReports.HoldingStatment;


namespace DataAccessLayer.MainReports.HoldingStatment
{
    public class dalSettlementwiseHolding : DALBase
    {
        public dalSettlementwiseHolding(modUsers user) : base(user) { }

        public DataTable getSettlementwiseHolding(modSettlementwiseholdingParam modParam)
        {
            DataTable dtbl = null;
            string strResult = string.Empty;


            ldNSDLDLL.Class.Reports.APC_SettlementWiseHolding obj = new ldNSDLDLL.Class.Reports.APC_SettlementWiseHolding();
            obj.OraConnection = CurrentDatabase;

            // BISCLOSINGDATE is passed straight through as the flag rather than derived from the
            // dates, as other holding reports in this layer do. Null dates become
            // DateTime.MinValue.
            dtbl = obj.SettlementWiseHolding(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, Convert.ToDateTime(modParam.FromDate), Convert.ToDateTime(modParam.ToDate), modParam.BISCLOSINGDATE, modParam.CMARKETCODE, modParam.CFROMSETTLEMENT, modParam.CTOSETTLEMENT, modParam.FromClientCode, modParam.ToClientCode, modParam.UDSClients, modParam.FromName, modParam.ToName, user.FirmNumber, user.FiredFrom, out strResult);

            // With no try block here, anything thrown by the report call or by SendException goes
            // to the caller.
            if (ExceptionFormating.HasError(strResult)) ExceptionFormating.SendException(strResult);

            return dtbl;


        }



    }
}
