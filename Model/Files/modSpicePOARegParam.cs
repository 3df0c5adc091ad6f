using System;

namespace Model.Files
{
    /// <summary>
    /// The criteria of the Spice POA register export.
    /// </summary>
    public class modSpicePOARegParam
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public string CCMBPID { get; set; }
    }
}
