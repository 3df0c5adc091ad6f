/*
 * Starts a re-bill run and reads back re-bill details by handing each request to
 * APC_ReBillGeneration on the current database connection. Each call passes the user's login,
 * decrypted password, data string and firm number along with the parameter object's values.
 */
using System;
using ldNSDLDLL.Class.Transactions.Bill;
using Model.Helper;
using Model.Transactions.BillDataGeneration;
using Model.User;
using System.Data;


namespace DataAccessLayer.Transactions.BillDataGeneration
{
   public  class dalReBillGeneration : DALBase
   {
       public dalReBillGeneration(modUsers oUser) : base(oUser) { }

       #region ReBill Details
       
       /// <summary>
       /// Runs the re-bill from FromDate, converted with Convert.ToDateTime, using the given
       /// frequency, report file name and output paths. A message the routine writes back through
       /// ref goes to Model.ExceptionFormating.SendException when HasError flags it; otherwise the
       /// routine's table is returned.
       /// </summary>
       public DataTable SetReBillGenerationDetails(ReBillPreparationParam vReBillPreparationParam)
       {           
           DataTable dtReBillDetails = null;
           string message = string.Empty;
           
           APC_ReBillGeneration vReBillGeneration = new APC_ReBillGeneration();
           vReBillGeneration.OraConnection = CurrentDatabase;
           dtReBillDetails = vReBillGeneration.ReBillGeneration(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, Convert.ToDateTime(vReBillPreparationParam.FromDate), vReBillPreparationParam.nBillFrequency, user.FinancialYear, vReBillPreparationParam.bStOnNet, vReBillPreparationParam.ReportFileName, user.FiredFrom, vReBillPreparationParam.cServerOutputPath, vReBillPreparationParam.cLocalOutputPath, user.DBServerUserName, user.DBServerPassword, ref message);
           if (Model.ExceptionFormating.HasError(message))
               Model.ExceptionFormating.SendException(message);
           return dtReBillDetails;
       }
      #endregion

       #region GetReBill
       /// <summary>
       /// Reads existing re-bill details for FromDate through the same class and applies the same
       /// message check as SetReBillGenerationDetails.
       /// </summary>
       public DataTable GetReBillGenerationDetails(ReBillPreparationParam vReBillPreparationParam)
       {           
           DataTable dtrecord = null;
           string message = string.Empty;

           APC_ReBillGeneration vReBillGeneration = new APC_ReBillGeneration();
           vReBillGeneration.OraConnection = CurrentDatabase;
           dtrecord = vReBillGeneration.GetReBillGenerationDetails(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, Convert.ToDateTime(vReBillPreparationParam.FromDate), user.FiredFrom, ref message);
           if (Model.ExceptionFormating.HasError(message))
               Model.ExceptionFormating.SendException(message);
           return dtrecord;
       }
       #endregion  
     
   
   }
}
