namespace Model.User
{
    /// <summary>
    /// A user's menu: the rights file saved for an operator, or a menu item set as a quick launch option.
    /// </summary>
    public class modMenu
    {
        public string Action { get; set; }

        public string Operator { get; set; }

        /// <summary>
        /// A file name only; the rights themselves do not travel in this object.
        /// </summary>
        public string FileName { get; set; }

        public string ID { get; set; }

        public string CQUICKLAUNCHID { get; set; }
    }
}
