/*
 * Returns lookup rows for one of three kinds chosen by vSearchFor: RTA codes with names, ISIN
 * codes with their RTA code and a built description, or DRN numbers from tblphyshare. Each kind
 * can be narrowed to one exact code, and DRN can also be narrowed to an entry date range. Any
 * other vSearchFor leaves the query text empty. Exceptions are not caught here.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using Model.Masters;
using Model.Settings;
using Model.Masters.ViewDetails;

namespace DataAccessLayer.Masters.ViewDetails
{
    public class dalRTAMasterUDS : DALBase
    {
        public dalRTAMasterUDS(Model.User.modUsers user) : base(user) { }

        /// <summary>
        /// vCODE is applied as an exact match only when non-blank. frDate and ToDate are used only
        /// by the DRN branch, and both bounds are inclusive.
        /// </summary>
        public DataTable getRTAMaster(string vCODE, string vSearchFor, DateTime? frDate, DateTime? ToDate)
        {
            DataSet ds = null;
            StringBuilder vSbQuery = new StringBuilder();
            if (vSearchFor == "RTA")
            {
                // MAX over the trimmed names gives one row per RTA code even when TBLRTA holds
                // several rows for that code.
                vSbQuery.Append(" SELECT CRTACODE AS CRTACODE, MAX(TRIM(CRTANAME)) AS CRTANAME FROM TBLRTA  ");
                if (!string.IsNullOrWhiteSpace(vCODE))
                    vSbQuery.Append(" Where CRTACODE = :pCode");
                vSbQuery.Append(" GROUP BY CRTACODE ");
            }
            else if (vSearchFor == "ISIN")
            {
                vSbQuery.Append(" SELECT tblisinmaster.CISINCODE AS CISINCODE, ");
                vSbQuery.Append("   tblisinmaster.CRTACODE       AS CRTACODE, ");
                vSbQuery.Append("   TRIM(tblisinmaster.CCOMPANYNAME) ");
                vSbQuery.Append("   || ' ' ");
                vSbQuery.Append("   || TRIM(tblisinmaster.CISINSHORTNAME) ");
                vSbQuery.Append("   || ' ' ");
                // The ISIN description is returned under the alias CRTANAME, the same column name
                // the RTA branch uses.
                vSbQuery.Append("   || trim(tblsecuritytype.CSECURITYDESCRIPTION) || ' ' || Decode(Ccompanyunderlwb, '01', 'Under Liquidation/winding-up', '02', 'Reference to BIFR and winding up petition filed', ' ') AS CRTANAME ");
                vSbQuery.Append(" FROM TBLISIN tblisinmaster ");
                vSbQuery.Append(" ,TBLSECURITYTYPE tblsecuritytype ");
                // Only ISIN rows whose CSECURITYSTATUS is '01' are listed.
                vSbQuery.Append(" WHERE tblisinmaster.CSECURITYSTATUS = '01' ");
                vSbQuery.Append(" AND tblisinmaster.NSECURITYSUBTYPE  = tblsecuritytype.NSECURITYSUBTYPE ");
                vSbQuery.Append(" AND TBLISINMASTER.NSECURITYTYPE = TBLSECURITYTYPE.NSECURITYMAINTYPE ");
                if (!string.IsNullOrWhiteSpace(vCODE))
                    vSbQuery.Append("And tblisinmaster.CISINCODE = :pCode");
                vSbQuery.Append(" ORDER BY tblisinmaster.CISINCODE ");
            }
            else if (vSearchFor == "DRN")
            {
                vSbQuery.Append("SELECT CDRNNUMBER AS CDRNCODE from tblphyshare ");
                // Rows whose DRN number is a single space or '0' are excluded, and the firm comes
                // from the signed-in user.
                vSbQuery.Append(string.Format(" Where CDRNNUMBER!=' ' and  CDRNNUMBER!='0' And NFIRMNUMBER = {0} ", user.FirmNumber));
                if (!string.IsNullOrWhiteSpace(vCODE)) vSbQuery.Append("And CDRNNUMBER = :pCode ");
                // Dates are written into the SQL text in the ddMMMyyyy pattern: a two-digit day,
                // the current culture's month abbreviation and a four-digit year with no
                // separators. The database then converts that string for the comparison.
                if(frDate.HasValue)vSbQuery.Append(string.Format("and tblphyshare.dentrydate >= '{0:ddMMMyyyy}'", frDate));
                if (ToDate.HasValue) vSbQuery.Append(string.Format("and tblphyshare.dentrydate <= '{0:ddMMMyyyy}'", ToDate));
            }
            DbCommand cmd = CurrentDatabase.GetSqlStringCommand(vSbQuery.ToString());
            // :pCode is bound only when vCODE is non-blank and vSearchFor matched one of the three
            // kinds, which is exactly when a branch appended :pCode.
            if (vSbQuery.Length > 0 && !string.IsNullOrWhiteSpace(vCODE))
                CurrentDatabase.AddInParameter(cmd, "pCode", DbType.AnsiStringFixedLength, vCODE);
            ds = CurrentDatabase.ExecuteDataSet(cmd);
            return ds.Tables[0];
        }
    }
}
