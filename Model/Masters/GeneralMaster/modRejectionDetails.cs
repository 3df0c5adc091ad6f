/*
 * Carries one rejection reason's code and text, plus an action string in CACTION, as plain
 * properties.
 */
namespace Model.Masters.GeneralMaster
{
    /// <summary>
    /// A rejection reason.
    /// </summary>
    public class modRejectionDetails
    {
        public string CACTION { get; set; }

        public string CREJECTIONCODE { get; set; }

        public string CREJECTIONREASON { get; set; }
    }
}
