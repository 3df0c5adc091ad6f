using System;
namespace Model.Utility
{
    /// <summary>
    /// The new financial year the closing balances open in, its opening date and the balance adjustment account.
    /// </summary>
    public class modExportClientDetails
    {
        public string NEWFINANCIALYEAR { get; set; }

        public DateTime OPENINGDATE { get; set; }

        public string CAccountCode { get; set; }
    }
}
