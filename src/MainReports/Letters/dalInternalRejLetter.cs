/*
 * Reads internal instruction rejections of the current user's firm executed within a date range,
 * with the rejection reason, ISIN name, holders and a mailing address from the client view.
 * getRejectionDetails builds the query text and passes each user-supplied filter value through
 * AddValue or AddValues. These helpers store the value in a list and return its :pN placeholder,
 * and the list is bound in order just before execution. Optional filters by branch, family code
 * range, client selection and rejection type narrow the rows.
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
    public class dalInternalRejLetter : DALBase
    {
        public dalInternalRejLetter(modUsers user) : base(user)
        {

        }

        /// <summary>
        /// Adds value to the list and returns :p plus its index, so three calls on an empty list
        /// give :p0, :p1 and :p2; parameter binding depends on that numbering.
        /// </summary>
        private static string AddValue(List<string> oValues, string value)
        {
            oValues.Add(value);
            return ":p" + (oValues.Count - 1);
        }

        /// <summary>
        /// Expands a comma-separated list into one placeholder per item, trimming each and
        /// unwrapping single-quoted items with doubled quotes collapsed; the placeholders are
        /// returned joined by commas.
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

        /// <summary>
        /// Exceptions from building or running the query go to Helper.SendException; the first
        /// result table is returned.
        /// </summary>
        public DataTable getRejectionDetails(modInternalParam vmodRejection)
        {
            DataSet oDataSet = null;
            StringBuilder oStrBuilder = new StringBuilder();
            List<string> oValues = new List<string>();
            try
            {
                oStrBuilder.Append("  Select i.Nserialno, i.Cclientboid, Trim(c.Cclientname) As Cclientname, i.Cisincode, ");
                oStrBuilder.Append("        Dpnsdl.Fnchkvalue('Isin', i.Nfirmnumber, i.Cisincode) As Cisinname, i.Nquantity, ");
                oStrBuilder.Append("        i.Dexecutiondate, i.Creasoncode, r.Crejectionreason, i.Cremarks,c.cbranchcode, c.Csecondholdername, c.Cthirdholdername, ");
                // For all five address fields, the trimmed first correspondence line decides
                // whether the client's own columns or the correspondence columns are used, so the
                // lines always come from one address. Nvl turns a remaining null into a single
                // space.
                oStrBuilder.Append("     Nvl(Trim(Decode(Trim(c.Cforcorraddress1), '', c.Cclientaddress1, c.Cforcorraddress1)), ' ') As Cclientaddress1, ");
                oStrBuilder.Append("    Nvl(Trim(Decode(Trim(c.Cforcorraddress1), '', c.Cclientaddress2, c.Cforcorraddress2)), ' ') As Cclientaddress2, ");
                oStrBuilder.Append("    Nvl(Trim(Decode(Trim(c.Cforcorraddress1), '', c.Cclientaddress3, c.Cforcorraddress3)), ' ') As Cclientaddress3, ");
                oStrBuilder.Append("    Nvl(Trim(Decode(Trim(c.Cforcorraddress1), '', c.Cclientaddress4, c.Cforcorraddress4)), ' ') As Cclientaddress4, ");
                oStrBuilder.Append("    Nvl(Trim(Decode(Trim(c.Cforcorraddress1), '', c.Cclientpincode, c.Cforcorrpincode)), ' ') As Cclientpincode,i.Ccompanyname, c.Cclientmobileno ");
                oStrBuilder.Append("   From Tblinstrejection i, Tblrejreason r, Vwclient c ");
                // The (+) marks are outer joins, so a rejection row is kept even without a
                // matching reason or client; those columns then come back null.
                oStrBuilder.Append("   Where i.Creasoncode = r.Crejectioncode(+) ");
                oStrBuilder.Append("     And i.Nfirmnumber = c.Nfirmnumber(+) ");
                oStrBuilder.Append("     And i.Cclientboid = c.Cclientboid(+) ");
                oStrBuilder.AppendFormat("  And i.Nfirmnumber = {0} ", user.FirmNumber);
                // FromDate and ToDate go through Convert.ToDateTime and are written day/month/year
                // for the To_Date mask; both bounds are inclusive.
                oStrBuilder.AppendFormat("   And i.Dexecutiondate >= To_Date('{0}', 'dd/mm/yyyy') ", Convert.ToDateTime(vmodRejection.FromDate).ToString("dd/MM/yyyy"));
                oStrBuilder.AppendFormat("     And i.Dexecutiondate <= To_Date('{0}', 'dd/mm/yyyy') ", Convert.ToDateTime(vmodRejection.ToDate).ToString("dd/MM/yyyy"));

                // Branch and family filters test columns of the outer-joined client view, so when
                // either is given, rows with no matching client are dropped because their c
                // columns are null.
                if (!string.IsNullOrWhiteSpace(vmodRejection.BranchCode))
                    oStrBuilder.AppendFormat("     And c.Cbranchcode = {0} ", AddValue(oValues, vmodRejection.BranchCode));

                // The family code range is applied together with, not instead of, the client
                // selection below.
                if (!string.IsNullOrWhiteSpace(vmodRejection.FromFamilyCode) && !string.IsNullOrWhiteSpace(vmodRejection.ToFamilyCode))
                    oStrBuilder.AppendFormat("     And c.Cfamilycode >= {0}  And c.Cfamilycode <= {1} ", AddValue(oValues, vmodRejection.FromFamilyCode), AddValue(oValues, vmodRejection.ToFamilyCode));

                // Client selection precedence: a code range when both ends are non-blank (equal
                // ends become an equality test), otherwise a name range on the rejection row,
                // otherwise the UDSClients list.
                if (!string.IsNullOrWhiteSpace(vmodRejection.FromClientCode) && !string.IsNullOrWhiteSpace(vmodRejection.ToClientCode))
                {
                    if (vmodRejection.FromClientCode == vmodRejection.ToClientCode)
                        oStrBuilder.Append(string.Format(" and i.cclientboid ={0}", AddValue(oValues, vmodRejection.ToClientCode)));
                    else if (!string.IsNullOrWhiteSpace(vmodRejection.FromClientCode) && !string.IsNullOrWhiteSpace(vmodRejection.ToClientCode))
                        oStrBuilder.Append(string.Format(" and i.cclientboid >={0} and i.cclientboid <={1}", AddValue(oValues, vmodRejection.FromClientCode), AddValue(oValues, vmodRejection.ToClientCode)));
                }
                else if (!string.IsNullOrWhiteSpace(vmodRejection.FromName) &&
                    !string.IsNullOrWhiteSpace(vmodRejection.ToName))
                    oStrBuilder.Append(string.Format(" and i.cclientname >={0} and i.cclientname <={1}", AddValue(oValues, vmodRejection.FromName), AddValue(oValues, vmodRejection.ToName)));
                else if (!string.IsNullOrWhiteSpace(vmodRejection.UDSClients))
                    oStrBuilder.Append(string.Format(" and i.cclientboid in ({0}) ", AddValues(oValues, vmodRejection.UDSClients)));

                // Passes the alias c, the name the client view has in this FROM clause.
                if (user.IsBranchLogin)
                    oStrBuilder.Append(GetBranchQuery("c"));

                // CREJECTIONTYPE is compared case-sensitively against fixed names, each mapping to
                // its set of Cslipbooktag codes. At most one matches, and any other value,
                // including null, adds no tag filter.
                if (vmodRejection.CREJECTIONTYPE == "Client")
                    oStrBuilder.Append("     And (i.Cslipbooktag = 'CC' Or i.Cslipbooktag = 'CM') ");

                if (vmodRejection.CREJECTIONTYPE == "Pledge")
                    oStrBuilder.Append("    And i.Cslipbooktag = 'W' ");

                if (vmodRejection.CREJECTIONTYPE == "Demat")
                    oStrBuilder.Append("     And i.Cslipbooktag = 'D' ");

                if (vmodRejection.CREJECTIONTYPE == "Instruction")
                    oStrBuilder.Append("    And i.Cslipbooktag In ('L', 'S', 'ST', 'SS', 'N', 'T', 'LN') ");

                if (vmodRejection.CREJECTIONTYPE == "Remat")
                    oStrBuilder.Append("    And i.Cslipbooktag = 'R' ");

                if (vmodRejection.CREJECTIONTYPE == "Repurchase")
                    oStrBuilder.Append("    And i.Cslipbooktag = 'RP' ");
                
                // Values are bound as p0, p1 and so on in the order they were added, each as
                // AnsiStringFixedLength, matching the :pN placeholders in the text.
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(oStrBuilder));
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
