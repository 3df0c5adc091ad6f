using System;
namespace Model.Utility
{
    /// <summary>
    /// A financial year to add or edit, as "yyyy-yyyy" with its first and last days.
    /// </summary>
    public class modCreateFinancialYear
    {
        public string Action { get; set; }

        public string FinancialYear { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }
    }
}
