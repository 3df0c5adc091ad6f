namespace Model.MainReports.Letters
{
    /// <summary>
    /// Criteria of the debit intimation letters: the debit balance range.
    /// </summary>
    public class DebitIntimationParam : ReportBase
    {
        public decimal? NMINBALANCE { get; set; }
        public decimal? NMAXBALANCE { get; set; }
    }
}
