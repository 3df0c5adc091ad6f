using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The cash/bank receipt vouchers of a period to print, by client code or name range, voucher number range or UDS list.
    /// Runs on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_CashBankReceipt
    {
        public Database OraConnection { get; set; }

        public DataTable CashBankReceipt(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                         string FromClientCode, string ToClientCode, string FromClientName, string ToClientName,
                                         string FromVoucherNo, string ToVoucherNo, string UDSClients, string FinancialYear, string FiredFrom,
                                         ref string ErrorMessage)
        {
            return VoucherProcedure.ExecuteTable(OraConnection, "sp_cashbankreceipt", FirmNumber, FromDate, ToDate, FromClientCode, ToClientCode,
                                                 FromClientName, ToClientName, FromVoucherNo, ToVoucherNo, UDSClients, FinancialYear, FiredFrom,
                                                 out ErrorMessage);
        }
    }
}
