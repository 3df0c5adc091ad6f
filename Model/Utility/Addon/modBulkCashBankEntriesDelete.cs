namespace Model.Utility.Addon
{
    /// <summary>
    /// The cash/bank entries to delete: the entry type and the range of voucher numbers.
    /// </summary>
    public class modBulkCashBankEntriesDelete
    {
        public string CENTRYTYPE { get; set; }

        public string NSTARTVOUCHERNO { get; set; }

        public string NENDVOUCHERNO { get; set; }
    }
}
