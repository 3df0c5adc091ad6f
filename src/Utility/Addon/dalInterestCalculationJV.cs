/*
 * Supplies voucher series and general account lists, and posts an interest-calculation journal for
 * a date range. The two list methods pass CurrentDatabase to an APC helper along with the user's
 * login details and decrypted password. They report any error the helper writes into RVal through
 * ExceptionFormating. saveInterestCalculation maps the model onto the parameters of
 * dpnsdl.Sp_Intcalcjournal_New and returns the procedure's trimmed ORESULT.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Transactions;
using System.Data.SqlClient;

using Model;
using Model.MainReports;
using Model.Utility;
using Model.Utility.Addon;
using Model.User;

using Microsoft.Practices.EnterpriseLibrary.Data;

using ldNSDLDLL.Class.Utility;

using ldNSDLDLL.Class.Masters;

namespace DataAccessLayer.Utility.Addon
{
    public class dalInterestCalculationJV : DALBase
    {
        public dalInterestCalculationJV(Model.User.modUsers user)
            : base(user)
        {
        }

        /// <summary>
        /// Sets OraConnection before the call so the helper runs on this layer's database. RVal is
        /// passed by ref and checked afterwards with HasError.
        /// </summary>
        public DataTable voucherDetails()
        {
            string RVal = string.Empty;
            DataTable dtable;
            APC_VoucherSeries vVoucherSeries = new APC_VoucherSeries();
            vVoucherSeries.OraConnection = CurrentDatabase;
            dtable = vVoucherSeries.VoucherSeries(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, user.FiredFrom, user.FinancialYear, ref RVal);
            if (ExceptionFormating.HasError(RVal)) ExceptionFormating.SendException(RVal);
            return dtable;
        }

        /// <summary>
        /// Follows the same pattern as voucherDetails but without the financial year argument.
        /// </summary>
        public DataTable accountDetails()
        {
            string RVal = string.Empty;
            DataTable dtable;
            APC_GeneralAccounts objGeneralAccounts = new APC_GeneralAccounts();
            objGeneralAccounts.OraConnection = CurrentDatabase;
            dtable = objGeneralAccounts.GeneralAccounts(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, user.FiredFrom, ref RVal);
            if (ExceptionFormating.HasError(RVal)) ExceptionFormating.SendException(RVal);
            return dtable;
        }

        public string saveInterestCalculation(Model.Utility.Addon.modInterestCalculationJV vmodInterestCalculation)
        {
            string result = string.Empty;
            var cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Intcalcjournal_New");

            CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);

            // IUACT true sends "A" and forces ICBRANCHCODE (below) to an empty string. False sends
            // an empty action and passes BranchCode.
            CurrentDatabase.AddInParameter(cmd, "IUACT", DbType.String, (vmodInterestCalculation.IUACT) ? ("A") : (""));
            CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
            // FromDate and ToDate pass through Convert.ToDateTime, while IJVDATE is formatted
            // directly. All three reach the procedure as dd/MM/yyyy strings.
            CurrentDatabase.AddInParameter(cmd, "IDSTARTDATE", DbType.String, string.Format("{0:dd/MM/yyyy}", Convert.ToDateTime(vmodInterestCalculation.FromDate)));
            CurrentDatabase.AddInParameter(cmd, "IDENDDATE", DbType.String, string.Format("{0:dd/MM/yyyy}", Convert.ToDateTime(vmodInterestCalculation.ToDate)));
            CurrentDatabase.AddInParameter(cmd, "IJVDATE", DbType.String, (vmodInterestCalculation.IJVDATE.ToString("dd/MM/yyyy")));
            CurrentDatabase.AddInParameter(cmd, "IJVSERIES", DbType.String, (vmodInterestCalculation.IJVSERIES));
            CurrentDatabase.AddInParameter(cmd, "ICBRANCHCODE", DbType.String, (vmodInterestCalculation.IUACT) ? ("") : (vmodInterestCalculation.BranchCode));
            CurrentDatabase.AddInParameter(cmd, "ICNARRATION1", DbType.String, (vmodInterestCalculation.ICNARRATION1));
            // Null or empty narrations 2 to 4 are sent as "". Narration 1 is passed as it stands.
            CurrentDatabase.AddInParameter(cmd, "ICNARRATION2", DbType.String, (string.IsNullOrEmpty(vmodInterestCalculation.ICNARRATION2)) ? ("") : (vmodInterestCalculation.ICNARRATION2));
            CurrentDatabase.AddInParameter(cmd, "ICNARRATION3", DbType.String, (string.IsNullOrEmpty(vmodInterestCalculation.ICNARRATION3)) ? ("") : (vmodInterestCalculation.ICNARRATION3));
            CurrentDatabase.AddInParameter(cmd, "ICNARRATION4", DbType.String, (string.IsNullOrEmpty(vmodInterestCalculation.ICNARRATION4)) ? ("") : (vmodInterestCalculation.ICNARRATION4));
            // CACCOUNTCODE is sent as ICOFFSET and CCLIENTCODE as IACCOUNTCODE, so the model names
            // and parameter names do not line up one to one.
            CurrentDatabase.AddInParameter(cmd, "ICOFFSET", DbType.String, (vmodInterestCalculation.CACCOUNTCODE));
            CurrentDatabase.AddInParameter(cmd, "INMININDEBITBAL", DbType.String, (vmodInterestCalculation.INMININDEBITBAL));
            CurrentDatabase.AddInParameter(cmd, "ICFINYEAR", DbType.String, (user.FinancialYear));
            CurrentDatabase.AddInParameter(cmd, "ICIGNOREGST", DbType.String, (vmodInterestCalculation.ICIGNOREGST));
            CurrentDatabase.AddInParameter(cmd, "IACCOUNTCODE", DbType.String, (vmodInterestCalculation.CCLIENTCODE));


            // The callback reads ORESULT, and BeginTran's returned string is trimmed and returned.
            result = Helper.BeginTran(CurrentDatabase, cmd, () => 
            {
                result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));
                return result;
            });

            return result.Trim();
        }
    }
}
