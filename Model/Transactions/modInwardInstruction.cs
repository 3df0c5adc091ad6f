/*
 * Describes one slip book inward: serial and prefix, book type, client, issue date, instruction
 * count and total quantity.
 */
using System;

namespace Model.Transactions
{
    /// <summary>
    /// The inward of a slip book's instructions.
    /// </summary>
    public class modInwardInstruction
    {
        /// <summary>
        /// A char code; unset it is the null character.
        /// </summary>
        public char Action { get; set; }

        public int NTRANSACTION { get; set; }

        public long? NSERIALNO { get; set; }

        public string CSERIALNOPFX { get; set; }

        public SlipBookType BookType { get; set; }

        public string CBOOKTYPE { get; set; }

        public string CCLIENTBOID { get; set; }

        public DateTime? DDATEOFISSUE { get; set; }

        public int NNOOFINSTRUCTION { get; set; }

        /// <summary>
        /// Total quantity is a double, while NNOOFINSTRUCTION is an int count.
        /// </summary>
        public double NTOTALQTY { get; set; }
    }
}
