using System;
namespace Model.Utility
{
    /// <summary>
    /// The dates up to which each kind of entry is locked.
    /// </summary>
    public class modLockUnlockDataFiles
    {
        public DateTime IDTRANDATE { get; set; }

        public DateTime IDHOLDDATE { get; set; }

        public DateTime IDBILLDATE { get; set; }

        public DateTime IDINSTDATE { get; set; }

        public DateTime IDCBRECDATE { get; set; }

        public DateTime IDCBPAYDATE { get; set; }

        public DateTime IDJVDATE { get; set; }
    }
}
