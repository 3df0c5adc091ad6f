/*
 * Looks up RTA records together with their ISIN security descriptions. getAllRTADetail joins
 * Tblrta to Tblisin, Tblsecuritytype and Tbldpstatus and filters on a prefix of one search field.
 * getRTA returns the distinct RTA codes and names. Neither method catches exceptions, so database
 * errors reach the caller.
 */
using System.Text;
using System.Data;
using System.Data.Common;
using Model.Masters;
using Model.Settings;
using Model.Masters.ViewDetails;

namespace DataAccessLayer.Masters.ViewDetails
{
    public class dalRTAMaster:DALBase
    {        
        public dalRTAMaster(Model.User.modUsers user):base(user) { }
        /// <summary>
        /// Only the first non-blank field among CRTACODE, CRTANAME, CISINCODE and CISINNAME is
        /// used, in that order. If all are blank, every joined row is returned. Example: code "AB"
        /// with name "X" searches codes starting with "AB" and ignores the name.
        /// </summary>
        public DataTable getAllRTADetail(modRTAMaster mmodRTAMaster)
        {
            DataSet ds = null;
            StringBuilder vSbQuery = new StringBuilder();
            string vSearch = null;
            vSbQuery.Append("SELECT r.CRTACODE, r.CISINCODE, trim(r.CRTANAME) as CRTANAME, ");
            // Trims company name, short name and security description and joins them with spaces,
            // adding one of the two fixed texts for Ccompanyunderlwb '01' or '02'. The result is
            // cut to its first 140 characters, and commas are then replaced with spaces.
            vSbQuery.Append("Replace(Substr(Trim(Ccompanyname) || ' ' || Trim(Cisinshortname) || ' ' || Trim(Csecuritydescription) || ' ' || Decode(Ccompanyunderlwb, '01', 'Under Liquidation/winding-up', '02', 'Reference to BIFR and winding up petition filed', ' '), 1, 140), ',', ' ') As CISINNAME, ");
            vSbQuery.Append(" r.CCONTACTPERSON,  r.CDESIGNATION,  r.CADDRESS1,  r.CADDRESS2, ");
            vSbQuery.Append(" r.CADDRESS3,  r.CCITY,  r.CPINCODE,  r.CSTATE,  r.CTELNO,  r.CFAXNO,  r.CEMAILID, Nfacevalue, Tbldpstatus.Cdpstatusdescription ");
            vSbQuery.Append(" FROM TBLRTA r , Tblisin i, Tblsecuritytype, Tbldpstatus");
            vSbQuery.Append(" Where i.Nsecuritytype = Tblsecuritytype.Nsecuritymaintype ");
            vSbQuery.Append(" And i.Nsecuritysubtype = Tblsecuritytype.Nsecuritysubtype ");
            vSbQuery.Append(" And r.cisincode = i.cisincode ");
            vSbQuery.Append(" And i.Csecuritystatus = Tbldpstatus.Cdpstatus ");

            if (!string.IsNullOrWhiteSpace(mmodRTAMaster.CRTACODE))
            {
                // The search value is bound and SQL appends '%', making this a starts-with match.
                // Any % or _ inside the value still act as LIKE wildcards.
                vSbQuery.Append("And r.CRTACODE like :pSearch || '%' ");
                vSearch = mmodRTAMaster.CRTACODE;
            }
            else if (!string.IsNullOrWhiteSpace(mmodRTAMaster.CRTANAME))
            {
                vSbQuery.Append("And CRTANAME like :pSearch || '%' ");
                vSearch = mmodRTAMaster.CRTANAME;
            }
            else if (!string.IsNullOrWhiteSpace(mmodRTAMaster.CISINCODE))
            {
                vSbQuery.Append("And r.CISINCODE like :pSearch || '%' ");
                vSearch = mmodRTAMaster.CISINCODE;
            }
            else if (!string.IsNullOrWhiteSpace(mmodRTAMaster.CISINNAME))
            {
                // The ISIN name search matches only Ccompanyname, not the full CISINNAME text
                // built above.
                vSbQuery.Append("And Ccompanyname like :pSearch || '%' ");
                vSearch = mmodRTAMaster.CISINNAME;
            }
            DbCommand objComand1 = CurrentDatabase.GetSqlStringCommand(vSbQuery.ToString());
            // vSearch is non-null exactly when a filter was appended, so :pSearch is bound only
            // when the SQL refers to it.
            if (vSearch != null)
                CurrentDatabase.AddInParameter(objComand1, "pSearch", DbType.AnsiString, vSearch);
            ds = CurrentDatabase.ExecuteDataSet(objComand1);
            return ds.Tables[0];
        }
        public DataTable getRTA()
        {
            DataSet ds = null;
            StringBuilder vSbQuery = new StringBuilder();

            // Distinct applies to the code and trimmed name pair, so a code stored with two
            // different names appears twice.
            vSbQuery.Append(" Select distinct r.CRTACODE, trim(r.CRTANAME) as CRTANAME FROM TBLRTA r ");
           
            DbCommand objComand1 = CurrentDatabase.GetSqlStringCommand(vSbQuery.ToString());
            ds = CurrentDatabase.ExecuteDataSet(objComand1);
            return ds.Tables[0];
        }
    }
}
