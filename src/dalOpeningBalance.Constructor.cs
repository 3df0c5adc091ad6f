/*
 * Its constructor only passes the user on to the base class.
 */
namespace DataAccessLayer
{
    public partial class dalOpeningBalance
    {
        public dalOpeningBalance(Model.User.modUsers oUser)
            : base(oUser)
        {
        }
    }
}
