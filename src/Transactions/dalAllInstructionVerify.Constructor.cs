using Model.User;

namespace DataAccessLayer.Transactions
{
    /// <summary>
    /// The constructor every dal has, which the rest of dalAllInstructionVerify does not carry.
    /// </summary>
    public partial class dalAllInstructionVerify
    {
        #region Constructor

        public dalAllInstructionVerify(modUsers oUser)
            : base(oUser)
        {
        }

        #endregion
    }
}
