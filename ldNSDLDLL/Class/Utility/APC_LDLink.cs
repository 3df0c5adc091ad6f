using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Utility
{
    /// <summary>
    /// The link to the LD back office that the firm's accounts are kept in: the LD database is named by LDConnectString,
    /// the firm there by LDFirmNumber. The procedures run on OraConnection, the session of SELVOTECUserName; a failure
    /// comes back in the message.
    /// </summary>
    public class APC_LDLink
    {
        public Database OraConnection { get; set; }

        public string LDConnectString { get; set; }

        public string LDFirmNumber { get; set; }

        public int SELVOTECFirmNumber { get; set; }

        public string SELVOTECDataString { get; set; }

        public string SELVOTECUserName { get; set; }

        public string SELVOTECPassword { get; set; }

        public string FiredFrom { get; set; }

        /// <summary>
        /// The firms kept in the LD database.
        /// </summary>
        public DataTable LDFirmnumbersList(ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_ldfirmnumberslist");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, SELVOTECFirmNumber);
            OraConnection.AddInParameter(dbCommand, "icldconnectstring", DbType.AnsiString, LDConnectString);
            OraConnection.AddInParameter(dbCommand, "icldfirmnumber", DbType.AnsiString, LDFirmNumber);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_ldfirmnumberslist", out ErrorMessage);
        }
    }
}
