using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The business partners (DPs, clearing members, ...) of the depository. Runs on OraConnection.
    /// </summary>
    public class APC_BusinessPartnerMaster
    {
        public Database OraConnection { get; set; }

        public DataTable BusinessPartnerMaster(string LoginName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string ErrorMessage)
        {
            return MasterProcedure.List(OraConnection, "dpnsdl.sp_businesspartnermaster", FirmNumber, FiredFrom, "cur_out_businesspartnermaster", out ErrorMessage);
        }
    }
}
