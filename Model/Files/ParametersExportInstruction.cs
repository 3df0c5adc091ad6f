using System;
using Model.Settings;

namespace Model.Files
{
    /// <summary>
    /// The criteria of the instructions listed for export.
    /// </summary>
    public class ParametersExportInstruction
    {
        public InstructionType instructionType { get; set; }

        /// <summary>
        /// The instruction's file type (Nfiletype), e.g. 904.
        /// </summary>
        public int InstructionID { get; set; }

        public DateTime? ExecutionDate { get; set; }

        public string Maker { get; set; }

        public string BankCode { get; set; }

        public string FromSerialNo { get; set; }

        public string ToSerialNo { get; set; }
    }
}
