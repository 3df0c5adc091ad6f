/*
 * Produces the inward/outward register. The report object receives the current database connection
 * and is called with the user's credentials, the firm, a date range, a document code, a dispatch
 * code and a flag. Any error text it returns is raised through the exception formatter.
 */
using System;
using ldNSDLDLL.Class.Reports.MIS;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.Helper;
using Model.User;

namespace DataAccessLayer.MISReports.Register
{
    public class dalInwardOutwardreg : DALBase
    {
        public dalInwardOutwardreg(modUsers oUser)
            : base(oUser)
        {

        }
        #region Inward Received Register
        public DataTable getInwardOutwardreg(Model.MISReports.Register.InwardOutwardregParam vInwardOutwardregParam)
        {
            APC_InwardOutwardRegister Objdalclintinward = new APC_InwardOutwardRegister();
            Objdalclintinward.OraConnection = CurrentDatabase;
            DataTable objDataTable = new DataTable();
            string strError = "";
            // Document and dispatch codes pass through Convert.ToInt32: a null value becomes 0,
            // and text that is not a whole number throws a FormatException.
            objDataTable = Objdalclintinward.InwardOutwardRegister(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString,
                user.FirmNumber, Convert.ToDateTime(vInwardOutwardregParam.FromDate), Convert.ToDateTime(vInwardOutwardregParam.ToDate),
                Convert.ToInt32(vInwardOutwardregParam.Documentcode), Convert.ToInt32(vInwardOutwardregParam.Dispatchcode), vInwardOutwardregParam.Flag, user.FiredFrom, ref strError);
            if (Model.ExceptionFormating.HasError(strError)) Model.ExceptionFormating.SendException(strError);
            return objDataTable;
        }

        #endregion

    }
}
