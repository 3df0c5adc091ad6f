namespace Model.Utility.AuditTrail
{
    /// <summary>
    /// A client of the audit trail's list, whose changes are shown.
    /// </summary>
    public class modDetailReport
    {
        /// <summary>
        /// A single client's BO ID, picked from the audit trail's list.
        /// </summary>
        public string CCLIENTBOID { get; set; }
    }
}
