using Model;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using Model.Transactions;

namespace DataAccessLayer.Transactions
{
    public partial class dalAllInstructionVerify : DALBase
    {

        #region Private Methods

        #endregion
    }
}
