using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports.MIS
{
    /// <summary>
    /// The remat register: the kinds of remat request it lists, numbered as the remat ageing analysis numbers them.
    /// </summary>
    public class APC_RematRegister
    {
        public enum RematRequestType
        {
            All,
            Rejected,
            Pending,
            Confirmed
        }

        public Database OraConnection { get; set; }
    }
}
