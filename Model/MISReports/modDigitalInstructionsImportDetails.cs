using System;

namespace Model.MISReports
{
    /// <summary>
    /// The criteria of the digital instructions imported.
    /// </summary>
    public class modDigitalInstructionsImportDetails
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string InstructionType { get; set; }
    }
}
