using System;

namespace Model.MainReports.Masters.Chequebook
{
    /// <summary>
    /// Criteria of the slip book inventory: the date zoomed into, of inward books or of books issued.
    /// </summary>
    public class InventoryMaintenanceParam : ReportBase
    {
        public bool IsInwardType { get; set; }
        public DateTime? dInwardDate { get; set; }
    }
}
