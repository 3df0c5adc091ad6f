namespace Model.Utility
{
    /// <summary>
    /// A database user to create or change with its menu rights file, and whether it sees client details unmasked.
    /// </summary>
    public class modMultiCastMenu : modCreateUser
    {
        public bool IsDisableMask { get; set; }
    }
}
