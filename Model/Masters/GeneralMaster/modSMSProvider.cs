namespace Model.Masters.GeneralMaster
{
    /// <summary>
    /// An SMS provider: its link and the captions of its query parameters.
    /// </summary>
    public class modSMSProvider
    {
        public string COPTION { get; set; }

        public int NSMSPROVIDER { get; set; }

        public string CSMSPROVIDERLINK { get; set; }

        public string CSMSUSERIDCAPTION { get; set; }

        public string CSMSUSERID { get; set; }

        public string CSMSUSERPWDCAPTION { get; set; }

        public string CSMSUSERPWD { get; set; }

        public string CPHONENOCAPTION { get; set; }

        public string CTEXTCAPTION { get; set; }

        public string CMESSAGESENDER { get; set; }

        public string CFEEDID { get; set; }
    }
}
