/*
 * Reads and saves family master records for the user's firm through APC_FamilyMaster, creating a
 * new instance per call bound to CurrentDatabase. FamilyMaster passes the paging and condition
 * arguments straight through. ConfigFamilyMaster forwards the fields of a modFamilyMaster together
 * with its action and returns the result string.
 */
using ldNSDLDLL.Class.Masters;
using Model;
using Model.Helper;
using Model.Masters;
using Model.User;
using System.Data;
using System.Data.Common;

namespace DataAccessLayer
{
    public sealed class dalFamilyMaster : DALBase
    {
        public dalFamilyMaster(modUsers oUser) : base(oUser) { }

        public DataTable FamilyMaster(int CurrentRowNo, string ConditionField, string ConditionString, string CondotionValue)
        {
            DataTable FamilyMaster = null;
            APC_FamilyMaster objAPC_FamilyMaster = new APC_FamilyMaster();
            objAPC_FamilyMaster.OraConnection = CurrentDatabase;

            // CurrentRowNo and the three condition arguments are forwarded as given, followed by
            // FiredFrom and five fixed empty strings.
            FamilyMaster = objAPC_FamilyMaster.FamilyMaster(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, CurrentRowNo, ConditionField, ConditionString, CondotionValue, user.FiredFrom, "", "", "", "", "");
            // The error is read from the FamilyMaster_ErrorMessage property of this same instance,
            // so the check has to come after the call and use this object.
            if (ExceptionFormating.HasError(objAPC_FamilyMaster.FamilyMaster_ErrorMessage)) { ExceptionFormating.SendException(objAPC_FamilyMaster.FamilyMaster_ErrorMessage); }

            return FamilyMaster;
        }

        public string ConfigFamilyMaster(modFamilyMaster modFamilyMaster)
        {
            APC_FamilyMaster objAPC_FamilyMaster = new APC_FamilyMaster();
            objAPC_FamilyMaster.OraConnection = CurrentDatabase;

            // The action follows the firm number, and the activate and deactivate dates are passed
            // as the model holds them, with no formatting; no error check follows this call.
            var ReturnValue = objAPC_FamilyMaster.AddEditDelete(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, modFamilyMaster.action, modFamilyMaster.CFAMILYCODE,
                modFamilyMaster.CFAMILYNAME, modFamilyMaster.CBRANCHCODE, modFamilyMaster.CADDRESS1, modFamilyMaster.CADDRESS2, modFamilyMaster.CADDRESS3,
                modFamilyMaster.CCOUNTRY, modFamilyMaster.CSTATE, modFamilyMaster.CCITY, modFamilyMaster.CPIN, modFamilyMaster.CCONTACTPERSON, modFamilyMaster.CDESIGNATION,
                modFamilyMaster.DACTIVATEDATE, modFamilyMaster.DDEACTIVATEDATE);

            return ReturnValue;
        }
    }
}
