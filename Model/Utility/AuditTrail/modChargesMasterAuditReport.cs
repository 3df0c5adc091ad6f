namespace Model.Utility.AuditTrail
{
    /// <summary>
    /// The charge scheme whose changes are listed.
    /// </summary>
    public class modChargesMasterAuditReport
    {
        /// <summary>
        /// A single code, not a range, picks the charge scheme.
        /// </summary>
        public string CFEESMAINCODE { get; set; }
    }
}
