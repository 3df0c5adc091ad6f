using System.Collections.Generic;

namespace Model.Masters.SetupAccounts.BoAccounts
{
    /// <summary>
    /// The clients the client master query runs on, and its conditions.
    /// </summary>
    public class modClientQueryparam
    {
        public string BranchCode { get; set; }

        public string FromFamilyCode { get; set; }

        public string ToFamilyCode { get; set; }

        public string GROUPCODE { get; set; }

        public string FromClientCode { get; set; }

        public string ToClientCode { get; set; }

        public List<modClientQueryCondition> CList { get; set; }
    }
}
