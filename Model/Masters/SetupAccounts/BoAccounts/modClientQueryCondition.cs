namespace Model.Masters.SetupAccounts.BoAccounts
{
    /// <summary>
    /// A condition of the client master query: a field, how it compares (ccondition) and the value
    /// (cvalue) as the form holds them; CSYMBOL and CDATAVALUE are what the query reads.
    /// </summary>
    public class modClientQueryCondition
    {
        public string CFIELDNAME { get; set; }

        public string CSYMBOL { get; set; }

        public string CDATAVALUE { get; set; }

        public string ccondition { get; set; }

        public string cvalue { get; set; }

        /// <summary>
        /// A member's value by its name, as a grid reads it.
        /// </summary>
        public object this[string vName]
        {
            get { return GetType().GetProperty(vName).GetValue(this, null); }
        }
    }
}
