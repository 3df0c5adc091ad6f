/*
 * Gives dalClientDataBulkImport a constructor that hands its user to the base class.
 */
using Model.User;

namespace DataAccessLayer.Files
{
    public partial class dalClientDataBulkImport
    {
        public dalClientDataBulkImport(modUsers user) : base(user) { }
    }
}
