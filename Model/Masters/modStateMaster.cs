namespace Model.Masters
{
    /// <summary>
    /// A state of the GST state master, to add or edit.
    /// </summary>
    public class modStateMaster
    {
        public string ACTION { get; set; }

        public int NSTATECODE { get; set; }

        public string CSTATENAME { get; set; }

        public string CGSTSTATECODE { get; set; }

        public decimal NCGSTPERCENT { get; set; }

        public decimal NSGSTPERCENT { get; set; }

        public decimal NIGSTPERCENT { get; set; }

        public decimal NUGSTPERCENT { get; set; }

        public int NUNIONTERRITORY { get; set; }

        public string CGSTNUMBER { get; set; }

        public bool? Csetasdefault { get; set; }
    }
}
