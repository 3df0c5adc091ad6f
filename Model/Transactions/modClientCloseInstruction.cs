using System;

namespace Model.Transactions
{
    /// <summary>
    /// A client close-out slip, with the files of its on market, off market and inter depository lines.
    /// </summary>
    public class modClientCloseInstruction
    {
        public long SLIPNO { get; set; }

        public string CCLIENTBOID { get; set; }

        public string CACTION { get; set; }

        public DateTime? ISSUEDATE { get; set; }

        public DateTime? EXECUTIONDATE { get; set; }

        public string CCLOSEONMARKETFILENAME { get; set; }

        public string CCLOSEOFFMARKETFILENAME { get; set; }

        public string CCLOSEINTERDEPOSITORYFILENAME { get; set; }

        public int NTRANCTIONNOEDIT { get; set; }

        public string INSTRUCTIONMODEID { get; set; }

        public string CDORMANT { get; set; }

        public string TRANSFERREASON { get; set; }

        public string CLDCONNECTION { get; set; }
    }
}
