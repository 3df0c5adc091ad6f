/*
 * Fetches the overdue register for delivery instructions. The criteria object supplies the
 * instruction type, date range, client code and name ranges, UDS clients and branch code. These
 * are passed, along with the user's login, decrypted password, data string and firm number, to a
 * report object that runs on the current database connection. An error string written back by the
 * report is raised through the exception formatter.
 */
using System;
using ldNSDLDLL.Class.Reports.MIS;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.Helper;
using Model.User;

namespace DataAccessLayer.MISReports
{
    public class dalOverDue : DALBase
    {
        public dalOverDue(Model.User.modUsers _CurrentUser)
            : base(_CurrentUser)
        {

        }

        #region OverDueReport (FOR DELIVERY Instructions) rbtnOVDDeliveryInst

        public DataTable getOverDue(Model.MISReports.modOverDueCriteria _modOverDueCriteria)
        {
            DataTable objDTB = null;
            string strError = string.Empty;
            APC_OverDueRegister _objOverDueDelReport = new APC_OverDueRegister();
            _objOverDueDelReport.OraConnection = CurrentDatabase;
            // The instruction type goes in before the dates, following the report's argument
            // order. FromDate and ToDate are converted with Convert.ToDateTime and must parse as
            // dates.
            objDTB = _objOverDueDelReport.OverDueRegister(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString,
                                                         user.FirmNumber, _modOverDueCriteria.InstructionType,
                                                          Convert.ToDateTime(_modOverDueCriteria.FromDate), Convert.ToDateTime(_modOverDueCriteria.ToDate),
                                                          _modOverDueCriteria.FromClientCode, _modOverDueCriteria.ToClientCode,
                                                          _modOverDueCriteria.FromClientName, _modOverDueCriteria.ToClientName,
                                                          _modOverDueCriteria.UDSClients, _modOverDueCriteria.BranchCode,user.FiredFrom, ref strError);
           
            if (Model.ExceptionFormating.HasError(strError)) Model.ExceptionFormating.SendException(strError);
            return objDTB;
        }

        #endregion
    }
}
