namespace Model.Login
{
    /// <summary>
    /// The company (firm) the user picks at login.
    /// </summary>
    public class modCompany
    {
        public int NFirmNumber { get; set; }
    }
}
