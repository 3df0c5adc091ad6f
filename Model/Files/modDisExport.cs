using System;

namespace Model.Files
{
    /// <summary>
    /// The criteria of the export of delivery instruction slips (DIS), their scanned images and the
    /// holding to ODIN.
    /// </summary>
    public class modDisExport
    {
        public string cDisType { get; set; }

        public string cSlipPreFix { get; set; }

        public int? nFromBookNo { get; set; }

        public int? nToBookNo { get; set; }

        public int? nFromSlipNo { get; set; }

        public int? nToSlipNo { get; set; }

        public DateTime dFromDate { get; set; }

        public DateTime dToDate { get; set; }

        public string CEXPORTTYPE { get; set; }

        public string LocalOutputPath { get; set; }

        public bool IsPOA { get; set; }
    }
}
