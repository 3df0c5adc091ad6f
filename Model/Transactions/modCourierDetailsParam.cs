namespace Model.Transactions
{
    /// <summary>
    /// The search and the save of a courier lot.
    /// </summary>
    public class modCourierDetailsParam
    {
        public string cSearchKey { get; set; }

        public string cSearchValue { get; set; }

        public int nLotNo { get; set; }

        public string cAction { get; set; }

        public string cCourierCode { get; set; }

        public string cFileName { get; set; }

        public string Cdocumenttype { get; set; }
    }
}
