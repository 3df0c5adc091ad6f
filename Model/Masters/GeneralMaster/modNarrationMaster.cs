/*
 * Carries one narration's code and description, plus an action string in CACTION, as plain
 * properties.
 */
namespace Model.Masters.GeneralMaster
{
    /// <summary>
    /// A standard narration.
    /// </summary>
    public class modNarrationMaster
    {
        public string CACTION { get; set; }

        public string CNARRATIONCODE { get; set; }

        public string CNARRATIONDESC { get; set; }
    }
}
