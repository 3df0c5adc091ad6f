/*
 * Values follow declaration order, from CreditNote at zero to _mnuGen_REMATPRINT at fifteen, so
 * inserting a member shifts later ones.
 */
namespace Model.Settings
{
    public enum FormType
    {
        CreditNote,
        DPRematContReject,
        DPRematContUnVerification,
        DPRematContVerification,
        DPRematReject,
        DPRematUnVerification,
        DPRematVerification,
        FRMDISINSTRUCTION,
        JournalVoucher,
        /// <summary>
        /// Underscore-prefixed names keep their exact spelling in ToString and Enum.Parse.
        /// </summary>
        _mnuGen_DMATREJECT,
        _mnuGen_DMATUNVERIFY,
        _mnuGen_DMATVERIFY,
        _mnuGen_REMATDELETE,
        _mnuGen_REMATENTRY,
        _mnuGen_REMATMODIF,
        _mnuGen_REMATPRINT
    }
}
