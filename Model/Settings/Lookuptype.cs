/*
 * Values follow declaration order, so cmarkettype is zero and the default, and
 * TBLMODEOFPAYMREASONCODE, the last of twenty-four, is twenty-three.
 */
namespace Model.Settings
{
    /// <summary>
    /// The lookup tables that the lookup details form shows and edits.
    /// </summary>
    public enum Lookuptype
    {
        /// <summary>
        /// Names mix lower, upper and camel case; ToString returns each exactly as written, and a
        /// case-sensitive Enum.Parse needs that spelling.
        /// </summary>
        cmarkettype,
        tbldocument,
        Tblpodstatuslookup,
        dpnsdltblsecuritytypelookup,
        dpnsdltbltransferreasoncodelookup,
        dpnsdltbldisblockreasoncodelookup,
        CUSTOMERSTATUS,
        CUSTOMERSUBSTATUS,
        ALLAMCEXCLUDE,
        CATEGORYLOOKUP,
        ANNUALINCOMELOOKUP,
        FREEZEUNFREEZELEVEL,
        FREEZEUNFREEZEREASON,
        divintinvestorclasslookup,
        Tbldivinttypelookup,
        divintsubtypelookup,
        Tblerrorlookup,
        TBLAADHAARNONUPDATIONREASON,
        TBLCHANGEOFKARTAREASON,
        TBLCLIENTNAMECHANGEREASONCODE,
        TBLCLMODIFICATIONREASONCODE,
        TBLDISBLOCKREASONCODELOOKUP,
        TBLDISMODIFICATIONREASONCODE,
        TBLMODEOFPAYMREASONCODE
    }
}
