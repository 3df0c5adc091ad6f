namespace Model.Transactions
{
    /// <summary>
    /// A slip book type as a form's list offers it: the instruction type and the book tag.
    /// </summary>
    public class SlipBookType
    {
        public int VALUEMEMBER { get; set; }

        public string StringValueMember { get; set; }
    }
}
