namespace Model
{
    /// <summary>
    /// A saved layout of a grid: the user's named layouts of a screen's grid (CKEY), the layout itself in BVALUE.
    /// </summary>
    public class GridControlLayoutSC
    {
        public int NLAYOUTID { get; set; }

        public string CKEY { get; set; }

        public string CLAYOUTNAME { get; set; }

        public string CLAYOUTDESCRIPTION { get; set; }

        public byte[] BVALUE { get; set; }
    }
}
