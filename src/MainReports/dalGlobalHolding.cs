/*
 * Fetches the global holding report as a DataTable. The user's credentials, firm, financial year
 * and origin, together with the caller's holding date and closing-rate date, are passed to
 * APC_GlobalHolding on the shared connection.
 */
using System;
using System.Data.Common;
using System.Data;
using ldNSDLDLL.Class.Reports;

using Model;
using Model.MainReports;
using Model.User;
namespace DataAccessLayer.MainReports
{
     public class dalGlobalHolding: DALBase
    {
      public   dalGlobalHolding(Model.User.modUsers oUser)
               : base(oUser)
      {

      }

      public DataTable getGlobalHolding(modGlobalHolding modGlobalHolding)
      {


          DataTable vDataset = new DataTable();
          string strErrMsg = string.Empty;
          APC_GlobalHolding vGlobalhol = new APC_GlobalHolding();
          vGlobalhol.OraConnection = CurrentDatabase;
          // The error text filled in by reference is checked with HasError and forwarded to
          // SendException.
          vDataset = vGlobalhol.GlobalHolding(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, Convert.ToDateTime(modGlobalHolding.HoldingDate), Convert.ToDateTime(modGlobalHolding.ClosingRateDate), user.FinancialYear,user.FiredFrom, ref strErrMsg);
          if (Model.ExceptionFormating.HasError(strErrMsg)) Model.ExceptionFormating.SendException(strErrMsg);

           return vDataset;
        }
      
    }
}
