/*
 * Builds and runs an Oracle query that lists inward instruction slips for the user's firm within a
 * date range. It can be limited to the user's branch, and it always filters by the chosen
 * slip-book tags and instruction types. Each raw slip-book tag is turned into a readable
 * instruction type. The tag and type lists are bound as numbered parameters: BuildParameterList
 * writes the placeholders into the SQL text, and the loops after the command is created add values
 * whose names match those placeholders index for index.
 */
using System;
using System.Linq;
using System.Text;
using ldNSDLDLL.Class.Reports.MIS;
using Model.User;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.Helper;
using System.Data.Common;
using System.Globalization;

namespace DataAccessLayer.MISReports.Register
{
    public class dalInwardInstructionDetails : DALBase
    {
        public dalInwardInstructionDetails(modUsers user)
            : base(user)
        {

        }
        #region INWARD Instruction Report

        /// <summary>
        /// Returns the first table of the result set, ordered by transaction number. Exceptions are
        /// handed to Helper.SendException.
        /// </summary>
        public DataTable getInwardReportDetails(Model.Transactions.modInwardInstructionParam vmodInwardInstructionParam)
        {
            DataSet objDS = new DataSet();
            StringBuilder strQuery = new StringBuilder();

            try
            {
                // The serial number is the prefix followed by the number left-padded with zeros to
                // ten digits.
                strQuery.Append("Select Tblinward.Cserialnopfx || Lpad(Tblinward.Nserialno, 10, '0') As Cserialno, ");
                strQuery.Append(" Tblinward.Cclientboid, ");
                strQuery.Append("  Trim(Dpnsdl.Fnchkvalue('Clmast', Tblinward.Nfirmnumber, Tblinward.Cclientboid)) As Cclientname, ");
                strQuery.Append("  Tblinward.Ddateofissue, Tblinward.Nnoofinstructions, Tblinward.Nquantity, ");
                strQuery.Append("  Case ");
                strQuery.Append("    When (Trim(Tblinward.Cslipbooktag)) = 'L' Then ");
                strQuery.Append("    'Account Transfer' ");
                strQuery.Append("   When (Trim(Tblinward.Cslipbooktag)) = 'S' Then ");
                strQuery.Append("    'CM Delivery Out' ");
                strQuery.Append("   When (Trim(Tblinward.Cslipbooktag)) = 'ST' Then ");
                strQuery.Append("    'CM Pool to Pool' ");
                strQuery.Append("  When (Trim(Tblinward.Cslipbooktag)) = 'SS' Then ");
                strQuery.Append("  'Inter Settlement' ");
                strQuery.Append("  When (Trim(Tblinward.Cslipbooktag)) = 'N' Then ");
                strQuery.Append("   'Inter Depository' ");
                strQuery.Append("  When (Trim(Tblinward.Cslipbooktag)) = 'T' Then ");
                strQuery.Append("   'CM Payout to Client' ");
                strQuery.Append("  When (Trim(Tblinward.Cslipbooktag)) = 'W' Then ");
                strQuery.Append("   'Pledge Instructions' ");
                strQuery.Append("  When (Trim(Tblinward.Cslipbooktag)) = 'LN' Then ");
                strQuery.Append("  'Client Combined' ");
                strQuery.Append("  When (Trim(Tblinward.Cslipbooktag)) = 'D' Then ");
                strQuery.Append("    'Demat Instructions' ");
                // Tag 'R' is split by instruction type: 900 and 902 get their own labels. An 'R'
                // slip with any other type, like any unlisted tag, falls to the Else branch and
                // shows the raw tag.
                strQuery.Append("  When (Trim(Tblinward.Cslipbooktag)) = 'R' and Tblinward.ninstructiontype=900 Then ");
                strQuery.Append("    'Repurchase Instructions' ");
                strQuery.Append("  When (Trim(Tblinward.Cslipbooktag)) = 'R' and Tblinward.ninstructiontype=902 Then ");
                strQuery.Append("    'Remat Instructions' ");
                strQuery.Append("   Else ");
                strQuery.Append("    Tblinward.Cslipbooktag ");
                strQuery.Append("   End As Cinstructionstype ");
                strQuery.Append("  From Tblinward,tblclmast t ");
                strQuery.AppendFormat(" Where   Tblinward.Cclientboid=t.cclientboid and tblinward.nfirmnumber=t.nfirmnumber and Tblinward.Nfirmnumber = {0} ", user.FirmNumber);
                // The branch filter is added only for branch logins and is aimed at the client
                // master alias "t".
                if (user.IsBranchLogin)
                    strQuery.Append(GetBranchQuery("t"));
                // Dates are written as literals in the ddMMMyyyy pattern (two-digit day,
                // abbreviated month name from the current culture, four-digit year, no
                // separators), so Oracle has to convert them to dates.
                strQuery.AppendFormat("  And Tblinward.Ddateofissue >= '{0}' ", Convert.ToDateTime(vmodInwardInstructionParam.FromDate).ToString("ddMMMyyyy"));
                strQuery.AppendFormat("  And Tblinward.Ddateofissue <= '{0}' ", Convert.ToDateTime(vmodInwardInstructionParam.ToDate).ToString("ddMMMyyyy"));
                // CSLIPBOOKTAG is split on the three-character separator "','". For example,
                // "L','S" yields "L" and "S". Empty pieces are kept, so an empty or null value
                // still yields one empty tag and one placeholder.
                string[] slipBookTags = (Convert.ToString(vmodInwardInstructionParam.CSLIPBOOKTAG) ?? string.Empty).Split(new string[] { "','" }, StringSplitOptions.None);
                // File types are comma-separated numbers. Empty pieces are dropped, and each piece
                // is trimmed and parsed as a decimal with the invariant culture when it is bound
                // below.
                string[] fileTypes = (Convert.ToString(vmodInwardInstructionParam.CFILETYPES) ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                strQuery.AppendFormat("  And Trim(Tblinward.Cslipbooktag) In ({0})", BuildParameterList("SLIPTAG", slipBookTags.Length));
                strQuery.AppendFormat(" And Tblinward.ninstructiontype In ({0})", BuildParameterList("FILETYPE", fileTypes.Length));

                strQuery.Append("  Order By Tblinward.Ntransaction ");
                DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQuery));
                // Parameter names must be the prefix plus the same index used by
                // BuildParameterList, or the placeholders in the SQL text stay unbound.
                for (int i = 0; i < slipBookTags.Length; i++)
                    CurrentDatabase.AddInParameter(objCommand, "SLIPTAG" + i, DbType.String, slipBookTags[i]);
                for (int i = 0; i < fileTypes.Length; i++)
                    CurrentDatabase.AddInParameter(objCommand, "FILETYPE" + i, DbType.Decimal, Convert.ToDecimal(fileTypes[i].Trim(), CultureInfo.InvariantCulture));
                objDS = CurrentDatabase.ExecuteDataSet(objCommand);
            }
            catch (Exception exp)
            {
                Helper.SendException(exp);
            }

            return objDS.Tables[0];

        }

        /// <summary>
        /// Returns a comma-separated list of Oracle bind placeholders. For example, prefix
        /// "SLIPTAG" with count 3 gives ":SLIPTAG0,:SLIPTAG1,:SLIPTAG2", and a count of zero gives
        /// an empty string.
        /// </summary>
        private static string BuildParameterList(string prefix, int count)
        {
            StringBuilder names = new StringBuilder();
            for (int i = 0; i < count; i++)
            {
                if (i > 0)
                    names.Append(",");
                names.Append(":").Append(prefix).Append(i);
            }
            return names.ToString();
        }

        #endregion
    }
}
