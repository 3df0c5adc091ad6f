/*
 * Connects the screen to APC_ScanInstructions, fetching instructions for a date range and saving
 * edited rows back. Both methods give the component CurrentDatabase. Each passes the user's login,
 * decrypted password, data string, firm number and FiredFrom. GetInstrutionsDetails reports
 * failures through the ref message and ExceptionFormating. SetInstrutionsDetails turns a
 * successful Save into the marker "99~".
 */
using ldNSDLDLL.Class.Transactions;
using System;
using System.Data;

namespace DataAccessLayer.Transactions
{
    public sealed class dalInstructionsScan : DALBase
    {
        #region Constructor

        public dalInstructionsScan(Model.User.modUsers oUser)
            : base(oUser)
        {
        }

        #endregion

        #region Get Insruction Details

        public DataTable GetInstrutionsDetails(Model.Transactions.InstructionsScanParam vInstructionsScanParam)
        {

            string xMessage = string.Empty;

            ldNSDLDLL.Class.Transactions.Instructions.APC_ScanInstructions oScanInstructions = new ldNSDLDLL.Class.Transactions.Instructions.APC_ScanInstructions();
            oScanInstructions.OraConnection = (object)this.CurrentDatabase;
            // Both date strings are converted with Convert.ToDateTime. The two remaining string
            // filters are sent empty and the numeric one as 0.
            DataTable oDataTable = oScanInstructions.ScanInstructions(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, Convert.ToDateTime(vInstructionsScanParam.FromDate), Convert.ToDateTime(vInstructionsScanParam.ToDate), "", "", 0, user.FiredFrom, ref xMessage);

            if (Model.ExceptionFormating.HasError(xMessage)) Model.ExceptionFormating.SendException(xMessage);

            return oDataTable;
        }

        #endregion

        #region Save Instruction Details

        public string SetInstrutionsDetails(DataTable vDataTable)
        {

            string xMessage = string.Empty;
            try
            {
                string xStrOut = string.Empty;
                ldNSDLDLL.Class.Transactions.Instructions.APC_ScanInstructions oScanInstructions = new ldNSDLDLL.Class.Transactions.Instructions.APC_ScanInstructions();
                oScanInstructions.OraConnection = (object)this.CurrentDatabase;
                bool xValue = oScanInstructions.Save(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, vDataTable, user.FiredFrom, ref xStrOut);
                // A successful Save replaces whatever Save wrote into xStrOut with "99~". When
                // Save returns false, its own output text is returned unchanged.
                if (xValue) xStrOut = "99~";

                return xStrOut;
            }
            catch (Exception oAppEx)
            {
              
                Helper.SendException(oAppEx);
                // After an exception is handed to Helper.SendException, an empty string is
                // returned.
                return xMessage;
            }
        }

        #endregion
    }
}
