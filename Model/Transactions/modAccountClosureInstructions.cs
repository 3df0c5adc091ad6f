/*
 * Gathers holder flags, the two slip number parts, dates, the other DP and client, a transfer
 * reason and closure flags for one instruction.
 */
using System;

namespace Model.Transactions
{
    /// <summary>
    /// An account transmission or closure instruction (file types 940/941) as the form enters it.
    /// </summary>
    public class modAccountClosureInstructions
    {
        /// <summary>
        /// Three independent bools; nothing in this class requires at least one to be true.
        /// </summary>
        public bool FirstHolder { get; set; }

        public bool SecondHolder { get; set; }

        public bool ThirdHolder { get; set; }

        public string IMUACT { get; set; }

        /// <summary>
        /// The slip number is split in two: Slipno1 is a string and Slipno2 a long.
        /// </summary>
        public string Slipno1 { get; set; }

        public long Slipno2 { get; set; }

        public DateTime? IssueDate { get; set; }

        public DateTime? ExecDate { get; set; }

        public string CCLIENTBOID { get; set; }

        public string TransferReason { get; set; }

        public string OtherDPID { get; set; }

        public string OtherClientID { get; set; }

        public bool InitialClosure { get; set; }

        public bool IsLoosSlip { get; set; }

        /// <summary>
        /// Fully qualified enum type; if never set it holds that enum's zero member.
        /// </summary>
        public Model.Settings.InstructionType InstructionType { get; set; }

        public int TransactionNO { get; set; }

        public DateTime? DDocumentReceivedDate { get; set; }

        public string CLDCONNECTION { get; set; }
    }
}
