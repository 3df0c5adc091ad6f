namespace Model.Masters.GeneralMaster
{
    /// <summary>
    /// A client group to add, edit or delete.
    /// </summary>
    public class modGroupMaster
    {
        public string CACTION { get; set; }

        public string CGROUPCODE { get; set; }

        public string CGROUPNAME { get; set; }

        public string CREMARKS { get; set; }
    }
}
