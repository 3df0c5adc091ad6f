namespace Model.MainReports.Letters
{
    /// <summary>
    /// Criteria of the demat letters: the requests' state (Demat_Pending, Demat_Accepted, Demat_Rejected or all) and whether to value them.
    /// </summary>
    public class DematCombineParam : ReportBase
    {
        public string cRequestType { get; set; }
        public bool CHKVALUATION { get; set; }
    }
}
