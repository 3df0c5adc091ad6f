/*
 * Holds the password mailer's criteria as plain properties with no logic. These are a period,
 * client filters (branch, family range, group, picked clients, name and code ranges) and boolean
 * flags for what the password is built from, each false until set.
 */
using System;

namespace Model.Masters.SetupAccounts.BoAccounts
{
    /// <summary>
    /// The clients whose passwords are mailed, and what the password is made of.
    /// </summary>
    public class modClientPasswordMailerparam
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        /// <summary>
        /// CLCode, DPIntRefNo and CLPANNo are independent flags. The class neither requires one of
        /// them to be set nor stops several from being set together.
        /// </summary>
        public bool CLCode { get; set; }

        public bool DPIntRefNo { get; set; }

        public bool CLPANNo { get; set; }

        public bool LowerCaseAlpha { get; set; }

        public bool NumericChars { get; set; }

        public bool UpperCaseAlpha { get; set; }

        public string BranchCode { get; set; }

        public string FromFamilyCode { get; set; }

        public string ToFamilyCode { get; set; }

        public string GROUPCODE { get; set; }

        public string UDSClients { get; set; }

        public string FromName { get; set; }

        public string ToName { get; set; }

        public string FromClientCode { get; set; }

        public string ToClientCode { get; set; }

        /// <summary>
        /// ResetPass is another plain flag, false until the caller sets it.
        /// </summary>
        public bool ResetPass { get; set; }
    }
}
