namespace Model.Utility
{
    /// <summary>
    /// The subject and body of the e-mail sent for a kind of instruction.
    /// </summary>
    public class modSendEmailSub
    {
        public int NFILETYPE { get; set; }

        public string CSUBJECT { get; set; }

        public string CBODY { get; set; }
    }
}
