using System;

namespace Model.MISReports
{
    /// <summary>
    /// The criteria of the instructions imported.
    /// </summary>
    public class modImportedInstructionsDetails
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string InstructionType { get; set; }
    }
}
