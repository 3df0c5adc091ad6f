using System;

namespace Model.Transactions
{
    /// <summary>
    /// A CM pool to pool transfer slip as the form enters it.
    /// </summary>
    public class modCMPoolTransferInstruction
    {
        public long SLIPNO { get; set; }

        public string CSERIALNOPFX { get; set; }

        public string CACTION { get; set; }

        public string CCLIENTBOID { get; set; }

        public DateTime? ISSUEDATE { get; set; }

        public DateTime? EXECUTIONDATE { get; set; }

        public string CFILENAME { get; set; }

        public int NTRANCTIONNOEDIT { get; set; }

        public int INSTRUCTIONMODEID { get; set; }
    }
}
