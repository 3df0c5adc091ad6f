namespace Model.MainReports.Letters
{
    /// <summary>
    /// Criteria of the internal rejection letters: the kind of rejection (Client, Pledge, Demat, Instruction, Remat, Repurchase).
    /// </summary>
    public class modInternalParam : ReportBase
    {
        public string CREJECTIONTYPE { get; set; }
    }
}
