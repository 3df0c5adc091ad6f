using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Model.Files;
using Model.Transactions.BillDataGeneration;
using Model.User;
using Model.Files.TemplateEngine;
using Model.ErrorModel;
using Model.Files.ChillerFiles;
using Model.Administration;

namespace DataAccessLayer.Files
{
    public partial class dalBulkAdditionalCharges : DALBase
    {
        public dalBulkAdditionalCharges(modUsers user) : base(user) { }
    }
}
