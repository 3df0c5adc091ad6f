using System;
namespace Model.Utility.Addon
{
    /// <summary>
    /// The interest journal to post: the period, the voucher's date, series and narrations, the offset account and the clients it covers.
    /// </summary>
    public class modInterestCalculationJV
    {
        public bool IUACT { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public DateTime IJVDATE { get; set; }

        public string IJVSERIES { get; set; }

        public string BranchCode { get; set; }

        public string ICNARRATION1 { get; set; }

        public string ICNARRATION2 { get; set; }

        public string ICNARRATION3 { get; set; }

        public string ICNARRATION4 { get; set; }

        public string CACCOUNTCODE { get; set; }

        public string INMININDEBITBAL { get; set; }

        public string ICIGNOREGST { get; set; }

        public string CCLIENTCODE { get; set; }
    }
}
