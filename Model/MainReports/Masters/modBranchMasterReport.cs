namespace Model.MainReports.Masters
{
    /// <summary>
    /// The criteria of the branch, family, client and courier master reports.
    /// </summary>
    public class modBranchMasterReport
    {
        public string BranchCode { get; set; }

        public string FromFamilyCode { get; set; }

        public string ToFamilyCode { get; set; }

        public string GROUPCODE { get; set; }

        public string UDSClients { get; set; }

        public string FromName { get; set; }

        public string ToName { get; set; }

        public string FromClientCode { get; set; }

        public string ToClientCode { get; set; }
    }
}
