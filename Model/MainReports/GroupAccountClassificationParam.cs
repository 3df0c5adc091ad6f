using System;

namespace Model.MainReports
{
    /// <summary>
    /// The criteria of the group account classification: the account group and the period.
    /// </summary>
    public class GroupAccountClassificationParam
    {
        public string GROUPCODE { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }
    }
}
