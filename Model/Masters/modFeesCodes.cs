namespace Model.Masters
{
    /// <summary>
    /// A fee code whose BSDA slabs are saved.
    /// </summary>
    public class modFeesCodes
    {
        public string CFEESMAINCODE { get; set; }
    }
}
