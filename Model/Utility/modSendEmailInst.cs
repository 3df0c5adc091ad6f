using System;
namespace Model.Utility
{
    /// <summary>
    /// The instructions (904 or 925) to e-mail the clients about: period, modes, batches and whether already sent.
    /// </summary>
    public class modSendEmailInst
    {
        public int NFILETYPE { get; set; }

        public DateTime DfrDATE { get; set; }

        public DateTime DToDATE { get; set; }

        public string CEMAILDELIVERED { get; set; }

        public string CINSTRUCTIONMODE { get; set; }

        public string batchNo { get; set; }
    }
}
