using System.Data;
using System.Data.Common;
using System.Reflection;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The modification of an account's details: the requests (all, or one by request number, BOID
    /// and status flag), the account's details to start a request from, and a request saved.
    /// Runs on OraConnection.
    /// </summary>
    public class APC_ClientModification
    {
        public Database OraConnection { get; set; }

        public DataTable ClientModification(string LoginName, string Password, string DataString, int FirmNumber, int RequestNo, string ClientBOID,
                                            string Flag, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_clientmodification");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "inrequestno", DbType.Int32, RequestNo);
            OraConnection.AddInParameter(dbCommand, "icclientboid", DbType.AnsiString, ClientBOID);
            OraConnection.AddInParameter(dbCommand, "icflag", DbType.AnsiString, Flag);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_clientmodification", out ErrorMessage);
        }

        public DataTable ClientModificationAddQuery(string LoginName, string Password, string DataString, int FirmNumber, int RequestNo, string ClientBOID,
                                                    string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_clientmodificationaddquery");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "inrequestno", DbType.Int32, RequestNo);
            OraConnection.AddInParameter(dbCommand, "icclientboid", DbType.AnsiString, ClientBOID);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_clientmodificationadd", out ErrorMessage);
        }

        /// <summary>
        /// Each member of SaveParametres goes in as an in-parameter in the order it is declared, named
        /// after it in the procedures' style: "ic" and the name in lower case (the members named
        /// ic.../id.../in... keep theirs), the transaction number as a number.
        /// </summary>
        public string AddEditDelete(string LoginName, string Password, string DataString, int FirmNumber, string Status,
                                    IClientModificationSaveParametres SaveParametres, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_clientmodificationsave");
            OraConnection.AddInParameter(dbCommand, "imuact", DbType.AnsiString, Status);
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            foreach (PropertyInfo oProperty in typeof(IClientModificationSaveParametres).GetProperties())
            {
                string vName = oProperty.Name.ToLower();
                if (oProperty.PropertyType == typeof(int))
                    OraConnection.AddInParameter(dbCommand, "in" + vName, DbType.Int32, oProperty.GetValue(SaveParametres, null));
                else
                    OraConnection.AddInParameter(dbCommand, vName.StartsWith("ic") || vName.StartsWith("id") || vName.StartsWith("in") ? vName : "ic" + vName,
                                                 DbType.AnsiString, oProperty.GetValue(SaveParametres, null));
            }
            return ErrorMessage = OraProcedure.ExecuteNonQuery(OraConnection, dbCommand);
        }
    }
}
