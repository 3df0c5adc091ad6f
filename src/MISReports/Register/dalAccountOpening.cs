/*
 * Builds one kind of charges register. getAccountOpening maps the requested report name onto the
 * matching charges-register type and gives the report object the current database connection. It
 * then calls the report with the user's login, decrypted password, data string and firm number,
 * plus the date, branch, family, group and client ranges from the parameter object. Error text
 * that the report writes back through its ref argument is raised through the exception formatter
 * before the table is returned.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;
using ldNSDLDLL.Class.Reports.MIS;
using Model.User;
using Model.Settings;

namespace DataAccessLayer.MISReports.Register
{
    public class dalAccountOpening : DALBase
    {
        public dalAccountOpening(modUsers oUser)
            : base(oUser)
        {
        }

        public DataTable getAccountOpening(Model.MISReports.Register.modAccountOpeningChargesParam vParam)
        {
            // Starts at the enum's default (zero) value, so a report name that matches none of the
            // seven cases below reaches the report with that value instead of failing here.
            APC_ChargesRegister.ChargesRegisterType RType = new APC_ChargesRegister.ChargesRegisterType();

            switch (vParam.ReportName)
            {
                case ReportName.Acc_Opening_Charges:
                    RType = APC_ChargesRegister.ChargesRegisterType.Opening_Charges;
                    break;
                case ReportName.Demat_Charges:
                    RType = APC_ChargesRegister.ChargesRegisterType.Demat_Charges;
                    break;
                case ReportName.Custodian_Charges:
                    RType = APC_ChargesRegister.ChargesRegisterType.Custodian_Charges;
                    break;
                case ReportName.Remat_Charges:
                    RType = APC_ChargesRegister.ChargesRegisterType.Remat_Charges;
                    break;
                case ReportName.Pledge_Setup_Charges:
                    RType = APC_ChargesRegister.ChargesRegisterType.Pledge_Setup_Charges;
                    break;
                case ReportName.Pledge_Cancellation_Charges:
                    RType = APC_ChargesRegister.ChargesRegisterType.Pledge_Cancellation_Charges;
                    break;
                case ReportName.STP_Charges:
                    RType = APC_ChargesRegister.ChargesRegisterType.STP_Charges;
                    break;
            }

            DataTable objDT = null;
            string strError = string.Empty;
            APC_ChargesRegister objRegister = new APC_ChargesRegister();
            // The report object runs against whatever connection it is given, so this is assigned
            // before ChargesRegister is called.
            objRegister.OraConnection = CurrentDatabase;

            // FromDate and ToDate go through Convert.ToDateTime, so they must hold values that
            // parse as dates. strError is filled by the report and checked on the next line.
            objDT = objRegister.ChargesRegister(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString,
                user.FirmNumber, Convert.ToDateTime(vParam.FromDate), Convert.ToDateTime(vParam.ToDate), RType,
                vParam.BranchCode, vParam.FromFamilyCode, vParam.ToFamilyCode, vParam.GROUPCODE, vParam.UDSClients,
                vParam.FromClientName, vParam.ToClientName, vParam.FromClientCode, vParam.ToClientCode, user.FiredFrom, ref strError);

            if (Model.ExceptionFormating.HasError(strError)) Model.ExceptionFormating.SendException(strError);

            return objDT;
        }

    }
}
