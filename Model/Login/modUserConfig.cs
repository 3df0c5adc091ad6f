namespace Model.Login
{
    /// <summary>
    /// A setting the user keeps across sessions, by key.
    /// </summary>
    public class modUserConfig
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
