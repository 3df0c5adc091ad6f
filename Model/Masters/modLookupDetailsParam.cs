/*
 * Carries the fields of many lookup tables in one flat object, with LOOKUPTYPE typed as
 * Model.Settings.Lookuptype. Nothing here ties a member to a table, so any combination can be set.
 * Unset strings stay null and unset ints 0.
 */
namespace Model.Masters
{
    /// <summary>
    /// A row of one of the lookup tables (LOOKUPTYPE names which) to insert, update or delete.
    /// </summary>
    public class modLookupDetailsParam
    {
        public Model.Settings.Lookuptype LOOKUPTYPE { get; set; }

        public string CFEESCODE { get; set; }

        /// <summary>
        /// Cmarketcode, Cmarkettypedesc and Cccid are mixed-case names, unlike the upper-case
        /// members around them. They are still ordinary separate members.
        /// </summary>
        public string Cmarketcode { get; set; }

        public string Cmarkettypedesc { get; set; }

        public string Cccid { get; set; }

        public string CDOCUMENTDESC { get; set; }

        public string CPODSTATUSDESC { get; set; }

        public string CSECURITYDESC { get; set; }

        /// <summary>
        /// CREASONDESC and CREASONDESCRIPTION are distinct members, as are NREASONCODE and
        /// NREASON_CODE below. Setting one member of a pair leaves the other unchanged.
        /// </summary>
        public string CREASONDESC { get; set; }

        public string CCUSTOMERSTATUS { get; set; }

        public string CCATEGORY { get; set; }

        public string CCATEGORYDESC { get; set; }

        public string CAIDESCRIPTION { get; set; }

        public string CINVESTORCLASSDESCRIPTION { get; set; }

        public string CDIVINTTYPEDESCRIPTION { get; set; }

        public string CDIVINTSUBTYPEDESCRIPTION { get; set; }

        public string CERRORDESCRIPTION { get; set; }

        public string CAADHAARTYPE { get; set; }

        public string CCODE { get; set; }

        public string CDESCRIPTION { get; set; }

        public string CREASONTYPE { get; set; }

        public string CREASONDESCRIPTION { get; set; }

        public string CMODEDESCRIPTION { get; set; }

        /// <summary>
        /// Every code is a non-nullable int, so an unset code reads 0 and cannot be told from a
        /// real code 0 by this class alone.
        /// </summary>
        public int NDOCUMENTCODE { get; set; }

        public int NPODSTATUS { get; set; }

        public int NSECURITYTYPE { get; set; }

        public int NSECURITYSUBTYPE { get; set; }

        public int NFILETYPE { get; set; }

        public int NREASONCODE { get; set; }

        public int NCUSTOMERSTATUSCODE { get; set; }

        public int NCUSTOMERSUBSTATUSCODE { get; set; }

        public int NAICODE { get; set; }

        public int NINVESTORCLASSCODE { get; set; }

        public int NDIVINTTYPECODE { get; set; }

        public int NDIVINTSUBTYPECODE { get; set; }

        public int NERRORCODE { get; set; }

        public int NREASON_CODE { get; set; }

        /// <summary>
        /// NMODECODE pairs by name with CMODEDESCRIPTION, but the class does not enforce that
        /// pairing.
        /// </summary>
        public int NMODECODE { get; set; }
    }
}
