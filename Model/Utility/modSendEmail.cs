using System;
namespace Model.Utility
{
    /// <summary>
    /// An instruction whose e-mail was sent to the client.
    /// </summary>
    public class modSendEmail
    {
        public string CCLIENTBOID { get; set; }

        public string CSERIALNO { get; set; }

        public DateTime DEXECUTIONDATE { get; set; }

        public DateTime DSENDDATE { get; set; }
    }
}
