namespace Model
{
    /// <summary>
    /// Codes the back office's procedures take.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// How an instruction came in: keyed in on a form (Normal) or imported.
        /// </summary>
        public enum EntryMethod
        {
            Normal = 1
        }
    }
}
