namespace Model.Utility
{
    /// <summary>
    /// A database user to create or change, with the file of its menu rights.
    /// </summary>
    public class modCreateUser
    {
        public string Action { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string Profile { get; set; }

        public string AccountStatus { get; set; }

        public string IsPasswordExpired { get; set; }

        public bool AdminRole { get; set; }

        public string FileName { get; set; }

        public bool IsChangePassword { get; set; }
    }
}
