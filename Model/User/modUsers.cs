using System;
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

        /// <summary>
        /// Whether the user logs in for a branch: the queries are then limited to UserBranchList.
        /// </summary>
        public bool IsBranchLogin { get; set; }

        /// <summary>
        /// The form or menu the call is fired from; the procedures log it.
        /// </summary>
        public string FiredFrom { get; set; }

        /// <summary>
        /// The financial year the user works in, as "yyyy-yyyy".
        /// </summary>
        public string FinancialYear { get; set; }

        /// <summary>
        /// The database server's directory that the procedures read and write files in.
        /// </summary>
        public string DBFileDirectory { get; set; }

        /// <summary>
        /// The database server's own login, for the procedures that move files on it.
        /// </summary>
        public string DBServerUserName { get; set; }

        public string DBServerPassword { get; set; }

        public string DPID { get; set; }

        public DateTime LoginTime { get; set; }

        /// <summary>
        /// Whether the user sees the client's details unmasked.
        /// </summary>
        public bool IsDisableMask { get; set; }

        /// <summary>
        /// The prefix of the firm's GST invoice numbers.
        /// </summary>
        public string GSTPREFIX { get; set; }
    }
}
