using System.Collections.Generic;

namespace Model.User
{
    /// <summary>
    /// The logged-in user: the Oracle session it logs on with and the firm and branches it works in.
    /// </summary>
    public class modUsers
    {
        public string LoginName { get; set; }

        /// <summary>
        /// Held encrypted with Helper.EncryptionUtility; decrypted only to open a connection.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// The Oracle data source (TNS name or host:port/service).
        /// </summary>
        public string DataString { get; set; }

        public int FirmNumber { get; set; }

        /// <summary>
        /// The branch codes the user is limited to; none means every branch.
        /// </summary>
        public List<string> UserBranchList { get; set; }
    }
}
