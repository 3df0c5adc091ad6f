/*
 * Returns the ISIN code and banned flag of every row in tblpoordemat, unfiltered, and routes query
 * errors to Helper.SendException.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using Model.User;
namespace DataAccessLayer.Masters.ViewDetail
{
    public sealed class dalBannedPoorDetails : DALBase
    {
        public dalBannedPoorDetails(modUsers oUser)
            : base(oUser)
        {
        }

        public DataTable getBAnnedPoorDetails()
        {
            DataSet Detail = null;
            try
            {
                DbCommand Cmd = null;
                StringBuilder Sql = new StringBuilder();
                // Only these two columns are selected, so callers see nothing else from the table.
                Sql.Append("select tblpoordemat.cisincode, tblpoordemat.cisbanned from tblpoordemat ");
                Cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(Sql));
                Detail = CurrentDatabase.ExecuteDataSet(Cmd);
            }
            catch (Exception GeneralException)
            {
                Helper.SendException(GeneralException);
            }
            return Detail.Tables[0];
        }
    }
}
