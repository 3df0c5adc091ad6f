/*
 * Carries one demat request's identifiers, holders, ISIN, lock-in, dispatch and quantity details
 * as a flat set of settable properties.
 */
using System;

namespace Model.Transactions.Demat
{
    /// <summary>
    /// A demat request (DRF) as the form enters it.
    /// </summary>
    public class modDematEntry
    {
        public string CACTION { get; set; }

        public int nTransaction { get; set; }

        /// <summary>
        /// Nullable like every date here; check for null before reading Value.
        /// </summary>
        public DateTime? dDmtDate { get; set; }

        public string cDemtReqNo { get; set; }

        public string cDemtReqFormNo { get; set; }

        public int nSecuritiesType { get; set; }

        public string CCLIENTBOID { get; set; }

        public string cSndHolder { get; set; }

        public string cThrdHolder { get; set; }

        public string cIsinCode { get; set; }

        public string cLockInStatus { get; set; }

        public int nLockCode { get; set; }

        public string cLockReason { get; set; }

        /// <summary>
        /// Nothing in this class ties the release date to cLockInStatus or nLockCode; callers keep
        /// them consistent.
        /// </summary>
        public DateTime? dReleaseDate { get; set; }

        public string cCourierCode { get; set; }

        public string cInternalID { get; set; }

        public DateTime? dDispatchDate { get; set; }

        public string CFILENAME { get; set; }

        /// <summary>
        /// Decimal, so fractional quantities keep exact values, while nNosCertificate is a whole
        /// int count.
        /// </summary>
        public decimal nTotalQty { get; set; }

        public int nNosCertificate { get; set; }

        public int NENTRYMETHOD { get; set; }

        /// <summary>
        /// CIsMutualFund and CAllUnits are strings rather than bools; their accepted values are set
        /// by whoever fills them.
        /// </summary>
        public string CIsMutualFund { get; set; }

        public string CFolioNo { get; set; }

        public string CNoofSOA { get; set; }

        public string CAllUnits { get; set; }

        public DateTime? DDocumentReceivedDate { get; set; }
    }
}
