/*
 * Lists clients of the current user's firm whose accounts were opened within a date range, with
 * their status description, branch and family names and address. getDormantLetter builds the SQL
 * text in a StringBuilder. AddValue and AddValues place each user-supplied filter value in a
 * shared list and return its :pN placeholder. Once the text is complete, the list is bound in the
 * same order as parameters p0, p1 and so on. The firm number and dates are written into the text
 * directly, while branch, client and name filters are bound.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model.MainReports.Letters;
using Model.User;
using System.Data.Common;
using System.Text;

namespace DataAccessLayer.MainReports.Letters
{
    public sealed class dalDormantLetter : DALBase
    {
        
        public dalDormantLetter(modUsers oUser) : base(oUser)
        {
        }

        /// <summary>
        /// Appends value and returns a placeholder numbered by that value's index in the list. On
        /// an empty list "B1" gives :p0 and the next call gives :p1, and the binding loop in
        /// getDormantLetter relies on that index.
        /// </summary>
        private static string AddValue(List<string> oValues, string value)
        {
            oValues.Add(value);
            return ":p" + (oValues.Count - 1);
        }

        /// <summary>
        /// Turns a comma-separated list into comma-separated placeholders, one per item. Each item
        /// is trimmed and, if wrapped in single quotes, unwrapped with doubled quotes collapsed.
        /// With two values already held, "'A', 'O''B', C" adds A, O'B and C and returns
        /// :p2,:p3,:p4. No item is dropped, so an empty item between two commas is bound as an
        /// empty string.
        /// </summary>
        private static string AddValues(List<string> oValues, string values)
        {
            List<string> oNames = new List<string>();
            foreach (string item in values.Split(','))
            {
                string value = item.Trim();
                if (value.Length >= 2 && value[0] == '\'' && value[value.Length - 1] == '\'')
                    value = value.Substring(1, value.Length - 2).Replace("''", "'");
                oNames.Add(AddValue(oValues, value));
            }
            return string.Join(",", oNames);
        }

        public DataTable getDormantLetter(DormantLetterParam vDormantLetterParam)
        {
            

            DataSet oDataSet = null;
            try
            {
                List<string> oValues = new List<string>();
                StringBuilder oStrBuilder = new StringBuilder();
                oStrBuilder.Append("Select tblClmast.cClientboid, ");
                oStrBuilder.Append("       tblClmast.cClientname, ");
                oStrBuilder.Append("       tbldpstatus.cdpstatusdescription, ");
                // fnchkvalue is evaluated per row with a lookup key, the firm number and the
                // client id, giving the branch and family names as computed columns.
                oStrBuilder.Append(string.Format("       dpnsdl.fnchkvalue('BranchName', {0}, tblCldetails.cClientboid) as cBranchName, ", user.FirmNumber));
                oStrBuilder.Append(string.Format("       dpnsdl.fnchkvalue('FamilyName', {0}, tblCldetails.cClientboid) as cFamilyname, ", user.FirmNumber));
                oStrBuilder.Append("       '' as nvalue, ");
                oStrBuilder.Append("       tblCldetails.dAccountopeningdate as dOPENDATE, ");
                oStrBuilder.Append("       tblcldetails.cclientaddress1, ");
                oStrBuilder.Append("       tblcldetails.cclientaddress2, ");
                oStrBuilder.Append("       tblcldetails.cclientaddress3, ");
                oStrBuilder.Append("       tblcldetails.cclientaddress4, ");
                oStrBuilder.Append("       tblcldetails.cclientpincode, ");
                oStrBuilder.Append("       tblcldetails.cclienttelephoneno ");
                oStrBuilder.Append("  From tblClmast, tblCldetails, tbldpstatus ");
                oStrBuilder.Append(" Where tblCldetails.nFirmnumber = tblClmast.nFirmnumber ");
                oStrBuilder.Append("   And tblCldetails.cClientboid = tblClmast.cClientboid ");
                oStrBuilder.Append("   And tblClmast.cclientstatus = tbldpstatus.cdpstatus ");
                oStrBuilder.Append(string.Format("   and tblClmast.nFirmnumber = {0} ", user.FirmNumber));               
                // Both bounds are formatted day/month/year to match the DD/MM/YYYY mask of
                // to_date, and both are inclusive.
                oStrBuilder.Append(string.Format("   and tblCldetails.dAccountopeningdate >= to_date('{0}', 'DD/MM/YYYY') ",string.Format("{0:dd/MM/yyyy}",vDormantLetterParam.FromDate)));               
                oStrBuilder.Append(string.Format("   and tblCldetails.dAccountopeningdate <= to_date('{0}', 'DD/MM/YYYY') ",string.Format("{0:dd/MM/yyyy}",vDormantLetterParam.ToDate)));               

                if (!string.IsNullOrWhiteSpace(vDormantLetterParam.BranchCode))
                    oStrBuilder.Append(string.Format(" And TBLCLMAST.CBRANCHCODE ={0} ", AddValue(oValues, vDormantLetterParam.BranchCode)));

                // Only one client selection is applied, in this order: a client code range when
                // both ends are non-blank, otherwise a name range, otherwise the UDSClients list.
                // Equal range ends become a single equality test, and a range with one blank end
                // is ignored.
                if (!string.IsNullOrWhiteSpace(vDormantLetterParam.FromClientCode) && !string.IsNullOrWhiteSpace(vDormantLetterParam.ToClientCode))
                {
                    if (vDormantLetterParam.FromClientCode == vDormantLetterParam.ToClientCode)
                        oStrBuilder.Append(string.Format(" and TBLCLMAST.CCLIENTBOID ={0}", AddValue(oValues, vDormantLetterParam.ToClientCode)));
                    else if (!string.IsNullOrWhiteSpace(vDormantLetterParam.FromClientCode) && !string.IsNullOrWhiteSpace(vDormantLetterParam.ToClientCode))
                        oStrBuilder.Append(string.Format(" and TBLCLMAST.CCLIENTBOID >={0} and TBLCLMAST.CCLIENTBOID <={1}", AddValue(oValues, vDormantLetterParam.FromClientCode), AddValue(oValues, vDormantLetterParam.ToClientCode)));  
                }

                else if (!string.IsNullOrWhiteSpace(vDormantLetterParam.FromName) &&
                    !string.IsNullOrWhiteSpace(vDormantLetterParam.ToName))
                    oStrBuilder.Append(string.Format(" and TBLCLMAST.CCLIENTNAME >={0} and TBLCLMAST.CCLIENTNAME <={1}", AddValue(oValues, vDormantLetterParam.FromName), AddValue(oValues, vDormantLetterParam.ToName)));
                else if (!string.IsNullOrWhiteSpace(vDormantLetterParam.UDSClients))
                    oStrBuilder.Append(string.Format(" and TBLCLMAST.CCLIENTBOID in ({0}) ", AddValues(oValues, vDormantLetterParam.UDSClients)));

                // For branch-login users the condition returned by GetBranchQuery for tblClmast is
                // appended last, after every bound filter.
                if (user.IsBranchLogin)
                    oStrBuilder.Append(GetBranchQuery("tblClmast"));
                
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(oStrBuilder));
                // Binds each collected value under the name p plus its index, matching the :pN
                // placeholders in the text; every value is bound as AnsiStringFixedLength.
                for (int n = 0; n < oValues.Count; n++)
                    CurrentDatabase.AddInParameter(cmd, "p" + n, DbType.AnsiStringFixedLength, oValues[n]);
                oDataSet = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }

            return oDataSet.Tables[0];

        }

    }
}
