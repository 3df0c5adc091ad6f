/*
 * Holds one branch user's login-security record. It has the firm, operator and branch the record
 * belongs to, and the text settings and addresses stored with the login. It also has the
 * computer's processor, memory, disk, operating-system, BIOS and mainboard details, with a
 * financial year and a file name. Every member is a plain auto-property with no checks, so the
 * values pass on exactly as the caller sets them.
 */
using System;
namespace Model.Utility
{
    /// <summary>
    /// A branch user's login security: branch, allowed computer and its hardware signature.
    /// </summary>
    public class modUserBranchSecurity
    {
        public int NFIRMNUMBER { get; set; }

        public string COPERATOR { get; set; }

        public string CBRANCHCODE { get; set; }

        public string CALLOWDPLOGIN { get; set; }

        public string CIPCHECK { get; set; }

        public string CIPADDRESS { get; set; }

        public string CACCOUNTCODEPREFIX { get; set; }

        public string CFILEEXTENSION { get; set; }

        public string CCOMPUTERNAME { get; set; }

        public string CDNSSERVERIPADDRESS { get; set; }

        public string CMACADDRESS { get; set; }

        public string CVPNLOGIN { get; set; }

        public string CLOGINCREATEDBY { get; set; }

        /// <summary>
        /// The numeric hardware readings are held as double, even where a whole number would do, so
        /// any code that needs an integer must convert them.
        /// </summary>
        public double NPROCESSID { get; set; }

        public string CFLOPPYDRIVENO { get; set; }

        public double NPROCESSORSPEED { get; set; }

        public string CNETWORKCARDDESCRIPTION { get; set; }

        public double NLARGEDISKSPACE { get; set; }

        public double NMEMORYSIZE { get; set; }

        public double NOSTYPE { get; set; }

        public double NOSVERSION { get; set; }

        public double NOSBUILD { get; set; }

        public double NSUBHO { get; set; }

        public double NDRIVECAPACITY { get; set; }

        public double NLOGICALDRIVECAPACITY { get; set; }

        public double NCDROMPRESENT { get; set; }

        public string CBIOSVERSION { get; set; }

        public string CBIOSVENDOR { get; set; }

        /// <summary>
        /// The only date in the record, and nullable, so a computer without a known BIOS date can
        /// be left as null.
        /// </summary>
        public DateTime? DBIOSDATE { get; set; }

        public string CMOTHERBOARDMANUFACTURER { get; set; }

        public string CMAINBOARDNAME { get; set; }

        public string CMAINBOARDVERSION { get; set; }

        public string CMAINBOARDSERIALNO { get; set; }

        public string CSHOWSIGNATURE { get; set; }

        public string CFINANCIALYEAR { get; set; }

        public string cFileName { get; set; }
    }
}
