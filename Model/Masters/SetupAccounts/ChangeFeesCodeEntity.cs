using System;

namespace Model.Masters.SetupAccounts
{
    /// <summary>
    /// The clients (by branch, family or code) whose fee code changes from a date.
    /// </summary>
    public class ChangeFeesCodeEntity
    {
        public string CACTION { get; set; }

        public string CENTIREBRANCH { get; set; }

        public string CBRANCHCODE { get; set; }

        public string CENTIREFAMILY { get; set; }

        public string CFFAMILY { get; set; }

        public string CTFAMILY { get; set; }

        public string CENTIRECLIENT { get; set; }

        public string CFCLIENT { get; set; }

        public string CTCLIENT { get; set; }

        public DateTime CSTARTDATE { get; set; }

        public string COLDCHRAGECODE { get; set; }

        public string CNEWCHRAGECODE { get; set; }

        public string CFILENAME { get; set; }
    }
}
