using System;
namespace Model.Utility.Addon
{
    /// <summary>
    /// The instructions whose execution date changes: their file type (906, 904, 925 or 907), their current date and the new one.
    /// </summary>
    public class ChangeExecutionDateparam
    {
        /// <summary>
        /// Expected to be 906, 904, 925 or 907; other values are not rejected here.
        /// </summary>
        public int Type { get; set; }

        public DateTime SelectDate { get; set; }

        public DateTime UpdateDate { get; set; }
    }
}
