/*
 * Partial data-access class; this part only passes the user on to the DALBase constructor.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Model.Files;
using Model.User;

namespace DataAccessLayer.Files
{
    public partial class dalBulkAdditionalCharges : DALBase
    {
        public dalBulkAdditionalCharges(modUsers user) : base(user) { }
    }
}
