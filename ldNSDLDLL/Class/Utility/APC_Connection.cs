using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Utility
{
    /// <summary>
    /// The session an APC_ class runs its procedures on, for the classes that take it from here.
    /// </summary>
    public class APC_Connection
    {
        public Database OraConnection { get; set; }
    }
}
