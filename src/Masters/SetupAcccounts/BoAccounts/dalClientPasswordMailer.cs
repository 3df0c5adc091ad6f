/*
 * Fetches the client list for a password mailer from the APC_ClientPasswordMailer component over
 * the current database connection. The caller's filter object is passed through field by field,
 * together with the logged-in user's login, firm, data string and origin. Before that call, a
 * name, client-code or UDSClients filter replaces any date range the caller set. An error text
 * returned by reference is handed to ExceptionFormating. Otherwise the component's DataTable is
 * returned as is.
 */
using Model;
using Model.Masters.SetupAccounts.BoAccounts;
using Model.User;
using ldNSDLDLL.Class.Masters;
using CYLEDOR;
using Model.Helper;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System;

namespace DataAccessLayer.Masters.SetupAcccounts.BoAccounts
{
    public class dalClientPasswordMailer : DALBase
    {
        public dalClientPasswordMailer(modUsers oUser)
            : base(oUser)
        {

        }
        public DataTable getClPassMailerDetails(modClientPasswordMailerparam vmodClientPasswordMailerparam)
        {
            System.Data.DataTable mDataTable = new System.Data.DataTable();
            string vErrorMsg = string.Empty;

            // If any one of these five text filters holds a non-blank value, the date bounds in
            // the caller's own object are overwritten. FromDate becomes DateTime.MinValue and
            // ToDate becomes the current company's end date, so the range covers everything up to
            // that end. For example, with only FromName filled in, whatever dates the user picked
            // are ignored. With all five blank, the caller's dates are kept.
            if ((!string.IsNullOrWhiteSpace(vmodClientPasswordMailerparam.UDSClients) || !string.IsNullOrWhiteSpace(vmodClientPasswordMailerparam.FromName)
                || !string.IsNullOrWhiteSpace(vmodClientPasswordMailerparam.ToName) || !string.IsNullOrWhiteSpace(vmodClientPasswordMailerparam.FromClientCode)
                || !string.IsNullOrWhiteSpace(vmodClientPasswordMailerparam.ToClientCode)))
            {
                vmodClientPasswordMailerparam.FromDate = default(DateTime);
                vmodClientPasswordMailerparam.ToDate = Company._Current.EndDate;
            }

            APC_ClientPasswordMailer mAPC_ClientPasswordMailer = new APC_ClientPasswordMailer();
            mAPC_ClientPasswordMailer.OraConnection = CurrentDatabase;
            // The stored password is decrypted here before it reaches the component. The date
            // bounds are passed through Convert.ToDateTime.
            mDataTable = mAPC_ClientPasswordMailer.ClientPasswordMailer(
                                                 user.LoginName
                                                , EncryptionUtility.Decrypt(user.Password)
                                                , user.DataString
                                                , user.FirmNumber
                                                , Convert.ToDateTime(vmodClientPasswordMailerparam.FromDate)
                                                , Convert.ToDateTime(vmodClientPasswordMailerparam.ToDate)
                                                , vmodClientPasswordMailerparam.CLCode
                                                , vmodClientPasswordMailerparam.DPIntRefNo
                                                , vmodClientPasswordMailerparam.CLPANNo
                                                , vmodClientPasswordMailerparam.LowerCaseAlpha
                                                , vmodClientPasswordMailerparam.NumericChars
                                                , vmodClientPasswordMailerparam.UpperCaseAlpha
                                                , vmodClientPasswordMailerparam.BranchCode
                                                , vmodClientPasswordMailerparam.FromFamilyCode
                                                , vmodClientPasswordMailerparam.ToFamilyCode
                                                , vmodClientPasswordMailerparam.GROUPCODE
                                                , vmodClientPasswordMailerparam.UDSClients

                                                , vmodClientPasswordMailerparam.FromName
                                                , vmodClientPasswordMailerparam.ToName
                                                , vmodClientPasswordMailerparam.FromClientCode
                                                , vmodClientPasswordMailerparam.ToClientCode
                                                , vmodClientPasswordMailerparam.ResetPass
                                                , user.FiredFrom
                                                    , ref vErrorMsg);

            // The component reports failure through vErrorMsg rather than by throwing. When
            // HasError finds an error in that text, it is passed to SendException.
            if (ExceptionFormating.HasError(vErrorMsg))
                ExceptionFormating.SendException(vErrorMsg);

            return mDataTable;
        }
    }
}
