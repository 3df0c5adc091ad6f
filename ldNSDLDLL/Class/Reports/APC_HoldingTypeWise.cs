using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The holding by holding type (free, pledged, locked in...) as on a date, valued at a market date if given. Runs
    /// on OraConnection, the caller's session; a failure comes back in the message.
    /// </summary>
    public class APC_HoldingTypeWise
    {
        public Database OraConnection { get; set; }

        public DataTable HoldingTypeWise(string LoginName, string Password, string DataString, DateTime HoldingDate, DateTime? MarketDate,
                                         bool IsMarketDate, string ClientBOID, string BranchCode, string FromFamilyCode, string ToFamilyCode,
                                         string ISINCode, string HoldingTypes, int FirmNumber, string FiredFrom, out string ErrorMessage)
        {
            DbCommand dbCommand = OraCommand.Create(OraConnection, "dpnsdl.sp_holdingtypewise",
                "infirmnumber", FirmNumber, "idholdingdate", HoldingDate, "idmarketdate", MarketDate, "icismarketdate", IsMarketDate,
                "icclientboid", ClientBOID, "icbranchcode", BranchCode, "icfromfamilycode", FromFamilyCode,
                "ictofamilycode", ToFamilyCode, "icisincode", ISINCode, "icholdingtypes", HoldingTypes, "icfiredfrom", FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_holdingtypewise", out ErrorMessage);
        }
    }
}
