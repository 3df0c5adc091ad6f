using System;

namespace Model.MISReports
{
    /// <summary>
    /// The criteria of the SELVOTEC online and offline instructions.
    /// </summary>
    public class modSELVOTECImplementationParam
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string OnLineOffLine { get; set; }
        public string CSTATUS { get; set; }
        public string INSTRUCTIONTYPE { get; set; }
    }
}
