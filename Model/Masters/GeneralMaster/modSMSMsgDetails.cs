namespace Model.Masters.GeneralMaster
{
    /// <summary>
    /// The text of an SMS of one output type.
    /// </summary>
    public class modSMSMsgDetails
    {
        public string CACTION { get; set; }

        public int NSMSOUTPUTTYPE { get; set; }

        public string CSMSMESSAGE { get; set; }
    }
}
