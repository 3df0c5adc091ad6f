namespace CYLEDOR
{
    /// <summary>
    /// The session's current user. The program that loads this library sets _Current at log-in;
    /// the data layer only reads it.
    /// </summary>
    public class User
    {
        public static User _Current { get; set; }

        /// <summary>
        /// The financial year the user works in, as "yyyy-yyyy".
        /// </summary>
        public string FinancialYear { get; set; }
    }
}
