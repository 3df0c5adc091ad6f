/*
 * Runs a client query finder search through APC_ClientQueryFinder and returns its table. The
 * category, negation and active-clients values from the criteria are passed along with the user's
 * decrypted login, data string, firm number and origin. An error text returned by reference is
 * passed to SendException when HasError finds one.
 */
using Model;
using Model.Masters.SetupAccounts.BoAccounts;
using Model.User;
using ldNSDLDLL.Class.Masters;
using Model.Helper;
using System.Data;

namespace DataAccessLayer.Masters.SetupAcccounts.BoAccounts
{
    public class dalQueryFinder : DALBase
    {
        public dalQueryFinder(modUsers user)
            : base(user)
        { }
        public DataTable GetClientQueryFinder(modQueryFinderCriteria _modQueryFinderCriteria)
        {
            DataTable _results = null;
            string vErrMsg = string.Empty;
            APC_ClientQueryFinder _objClientQueryFinder = new APC_ClientQueryFinder();
            _objClientQueryFinder.OraConnection = CurrentDatabase;
            _results = _objClientQueryFinder.ClientQueryFinder(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString, _modQueryFinderCriteria.NCATEGORY, _modQueryFinderCriteria.BNEGATION, _modQueryFinderCriteria.BACTIVECLIENTS, user.FirmNumber, user.FiredFrom, ref vErrMsg);
            if (ExceptionFormating.HasError(vErrMsg))
                ExceptionFormating.SendException(vErrMsg);
            return _results;
        }
    }
}
