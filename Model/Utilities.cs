namespace Model
{
    /// <summary>
    /// Codes the back office's procedures take.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// How an instruction came in; Normal is keyed in on a form.
        /// </summary>
        public enum EntryMethod
        {
            Normal = 1
        }
    }
}
