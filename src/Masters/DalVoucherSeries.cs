/*
 * Lists and saves voucher series for the logged-in user's firm and financial year through the
 * APC_VoucherSeries library class. Both methods use a new library object on the base class's
 * CurrentDatabase connection and pass the decrypted password with the other login values. Each
 * checks the ref message with ExceptionFormating before returning.
 */
using ldNSDLDLL.Class.Masters;
using Model;
using Model.Masters;
using Model.User;
using System.Data;

namespace DataAccessLayer.Masters
{
    public sealed class dalVoucherSeries : DALBase
    {
        public dalVoucherSeries(modUsers oUser) : base(oUser) { }

        /// <summary>
        /// Load List of Voucher Series
        /// </summary>
        public DataTable VoucherSeries()
        {

            string sMessBoxString = string.Empty;
            APC_VoucherSeries dllVoucherSeries = new APC_VoucherSeries();
            dllVoucherSeries.OraConnection = CurrentDatabase;
            // The list call carries FinancialYear as well as FiredFrom. The save call repeats
            // FinancialYear, so both work against the same year value on the user object.
            DataTable dt = dllVoucherSeries.VoucherSeries(user.LoginName
                , Model.Helper.EncryptionUtility.Decrypt(user.Password)
                , user.DataString
                , user.FirmNumber
                , user.FiredFrom
                , user.FinancialYear
                , ref sMessBoxString);
            if (ExceptionFormating.HasError(sMessBoxString))
                ExceptionFormating.SendException(sMessBoxString);
            return dt;
        }

        /// <summary>
        /// Add/Edit/Delete Voucher Series
        /// </summary>
        public string ConfigVoucherSeries(modVoucherSeries modVoucherSeries)
        {
            string sMessBoxString = string.Empty;
            APC_VoucherSeries dllVoucherSeries = new APC_VoucherSeries();
            dllVoucherSeries.OraConnection = CurrentDatabase;
            string objResult = dllVoucherSeries.AddEditDelete(user.LoginName
                , Model.Helper.EncryptionUtility.Decrypt(user.Password)
                , user.DataString
                , user.FirmNumber
                , user.FinancialYear
                , modVoucherSeries.action
                , modVoucherSeries.CSERIESCODE
                                      , modVoucherSeries.CSERIESDESCRIPTION
                                      , modVoucherSeries.CBRANCHCODE
                                      , modVoucherSeries.CSERIESTAG
                                      , modVoucherSeries.CSERIESTYPE
                                      , (string.IsNullOrWhiteSpace(modVoucherSeries.CSERIESMONTH)) ? " " : modVoucherSeries.CSERIESMONTH
                                      , string.Format("{0:dd/MM/yyyy}", modVoucherSeries.DSERIESDATE)
                                      , modVoucherSeries.NLASTSERIESNO
                                      , modVoucherSeries.NCORRELATE
                                      , modVoucherSeries.CBANKCODE
                                 , ref sMessBoxString
                                 );
            if (ExceptionFormating.HasError(sMessBoxString))
                ExceptionFormating.SendException(sMessBoxString);
            return objResult;
        }

    }
}
