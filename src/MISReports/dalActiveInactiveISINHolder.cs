/*
 * Fetches the active or inactive ISIN holder report by handing the work to
 * APC_ActiveInActiveISINHolder and returning its DataTable. The request's ActiveInactiveType is
 * mapped to that component's ActiveInActive flag, and the component is given CurrentDatabase and
 * the user's financial year. It is then called with the login details, firm, as-on date and the
 * branch, family, group, name and client-code ranges. Errors come back as a message string and are
 * raised through ExceptionFormating.
 */
using System.Data;
using ldNSDLDLL.Class.Reports.MIS;
using Model.User;
using Model;

namespace DataAccessLayer.MISReports
{
    public class dalActiveInactiveISINHolder : DALBase
    {
        #region ::CONSTRUCTOR::

        public dalActiveInactiveISINHolder(modUsers oUser)
            : base(oUser)
        {
        }

        #endregion

        #region :METHOD:

        /// <summary>
        /// The filter values from the request are passed through unchanged, and the table the
        /// component returns is handed back as is.
        /// </summary>
        public DataTable getActiveInActiveISINHolderDetails(Model.MISReports.modActiceInactiveISINHolder vmodActiceInactiveISINHolder)
        {
            ldNSDLDLL.Class.Reports.MIS.APC_ActiveInActiveISINHolder.ActiveInActive oActiveInActiveISINHolder;
            ldNSDLDLL.Class.Reports.MIS.APC_ActiveInActiveISINHolder objActiveInActiveISINHolder;

            // Active is the default, so any type other than InActive, including values outside the
            // two named cases, produces the active report.
            oActiveInActiveISINHolder = ldNSDLDLL.Class.Reports.MIS.APC_ActiveInActiveISINHolder.ActiveInActive.Active;

            switch (vmodActiceInactiveISINHolder.ActiveInactiveType)
            {

                case Model.Settings.ActiveInactiveType.Active:
                    break;
                case Model.Settings.ActiveInactiveType.InActive:
                    oActiveInActiveISINHolder = ldNSDLDLL.Class.Reports.MIS.APC_ActiveInActiveISINHolder.ActiveInActive.InActive;
                    break;
                default:
                    break;
            }

            // A new instance is made on every call, and its connection and financial year are
            // assigned before ActiveInActiveISINHolder is called.
            objActiveInActiveISINHolder = new APC_ActiveInActiveISINHolder();
            objActiveInActiveISINHolder.OraConnection = CurrentDatabase;
            objActiveInActiveISINHolder.FinancialYear = user.FinancialYear;

            string sMessage = string.Empty;
            DataTable dtTemp = new DataTable();
            // The stored password is decrypted with EncryptionUtility just for this call, and
            // sMessage is filled through ref.
            dtTemp = objActiveInActiveISINHolder.ActiveInActiveISINHolder(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString,
                                                                                   user.FirmNumber, vmodActiceInactiveISINHolder.AsOnDate, oActiveInActiveISINHolder,
                                                                                   vmodActiceInactiveISINHolder.BranchCode, vmodActiceInactiveISINHolder.FromFamilyCode, vmodActiceInactiveISINHolder.ToFamilyCode,
                                                                                   vmodActiceInactiveISINHolder.GROUPCODE, vmodActiceInactiveISINHolder.UDSClients,
                                                                                   vmodActiceInactiveISINHolder.FromName, vmodActiceInactiveISINHolder.ToName, vmodActiceInactiveISINHolder.FromClientCode,
                                                                                   vmodActiceInactiveISINHolder.ToClientCode, user.FiredFrom, ref sMessage);

            // HasError decides whether sMessage reports a failure; only then is the message passed
            // to SendException.
            if (ExceptionFormating.HasError(sMessage))
                ExceptionFormating.SendException(sMessage);

            return dtTemp;
        }
        #endregion
    }
}
