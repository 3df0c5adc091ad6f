using System;

namespace Model.Transactions
{
    /// <summary>
    /// The criteria of the verify, unverify, re-verify and reject screens: the kind of instruction,
    /// the filters on the pending instructions and the file the chosen ones are written to.
    /// </summary>
    public class modVerifyInstruction
    {
        public Settings.InstructionType InstructionType { get; set; }

        public string CBRANCHCODE { get; set; }

        public string CCURRDPID { get; set; }

        public string Cmaker { get; set; }

        public DateTime? dexecutiondate { get; set; }

        public string nFromSerialNo { get; set; }

        public string nToSerialNo { get; set; }

        public bool IsAllVerify { get; set; }

        public bool IsReVerify { get; set; }

        public string cFileName { get; set; }
    }
}
