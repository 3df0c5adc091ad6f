using System;
namespace Model.Utility.AuditTrail
{
    /// <summary>
    /// The kind of client detail (the option picked on the form) and the period its changes are listed for.
    /// </summary>
    public class modDetailReportparam
    {
        /// <summary>
        /// The option's text, not an enum; it must match the form's options.
        /// </summary>
        public string cboOption { get; set; }

        public DateTime FromDate { get; set; }

        public DateTime ToDate { get; set; }
    }
}
