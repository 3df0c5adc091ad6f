using System;

namespace Model.MainReports.Masters.Chequebook
{
    /// <summary>
    /// Criteria of the DIS inward/outward summary: its period.
    /// </summary>
    public class modDISInwardOutwardParam
    {
        public DateTime DFROMDATE { get; set; }
        public DateTime DTODATE { get; set; }
    }
}
