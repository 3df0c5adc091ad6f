/*
 * Lists the clients of the logged-in user's firm whose dspeedeactdate falls in the requested
 * range, with a mailing address and phone chosen between correspondence and client details.
 * getActivateSpeed builds the SQL in a StringBuilder and embeds single values as quoted literals
 * after EscapeSql. It turns the UDS client list into :pN placeholders through BuildInList and
 * binds them as pN before running on CurrentDatabase, then returns the first table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Model.MainReports.Letters;
using Model.MainReports;
using System.Data.Common;

namespace DataAccessLayer.MainReports.Letters
{
    public sealed class dalActivateSpeed : DALBase
    {
        public dalActivateSpeed( Model.User.modUsers oUser) : base(oUser) { }

        /// <summary>
        /// Doubles single quotes, as in ab'c to ab''c, for values placed inside quoted literals;
        /// null stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Appends each trimmed, unquoted item to values and returns matching :pN names numbered by
        /// position in that list.
        /// </summary>
        private static string BuildInList(List<string> values, string list)
        {
            List<string> names = new List<string>();
            foreach (string item in (list ?? string.Empty).Split(','))
            {
                values.Add(item.Trim().Trim('\'').Trim());
                names.Add(":p" + (values.Count - 1));
            }
            return string.Join(", ", names);
        }

        public DataTable getActivateSpeed(ActivateSpeedParam vActivateSpeedParam)
        {
            DataSet _DataSet = null;
            StringBuilder vQuery = new StringBuilder();
            List<string> vInValues = new List<string>();

            try
            {
                vQuery.Append("select nfirmnumber, ");
                vQuery.Append("       cclientboid, ");
                vQuery.Append("       cclientname, ");
                vQuery.Append("       cbranchname, ");
                vQuery.Append("       Decode(TRIM(Cforcorraddress1), '', Cclientaddress1, Cforcorraddress1) AS Cclientaddress1, ");
                vQuery.Append("       Decode(TRIM(Cforcorraddress1), '', Cclientaddress2, Cforcorraddress2) AS Cclientaddress2, ");
                vQuery.Append("       Decode(TRIM(Cforcorraddress1), '', Cclientaddress3, Cforcorraddress3) AS Cclientaddress3, ");
                vQuery.Append("       Decode(TRIM(Cforcorraddress1), '', Cclientaddress4, Cforcorraddress4) AS Cclientaddress4, ");
                vQuery.Append("       Decode(TRIM(Cforcorraddress1), '', Cclientpincode, Cforcorrpincode) AS Cclientpincode, ");
                // The phone number follows the same line-1 test as the address.
                vQuery.Append("       Decode(TRIM(Cforcorraddress1), ");
                vQuery.Append("              '', ");
                vQuery.Append("              Cclienttelephoneno, ");
                vQuery.Append("              Cforcorrphoneno) AS Cclienttelephoneno, ");
                //Display the FAX NO of the client not from the correspondence address 
                vQuery.Append("       cclientfaxno, ");
                vQuery.Append("       CSPEEDEPASSUSER, ");
                vQuery.Append("       CSPEEDESCUSER, ");
                vQuery.Append("       DSPEEDEACTDATE, ");
                vQuery.Append("       CEMAILADDRESS, ");
                // Also returns each row's ROWID from vwclient.
                vQuery.Append("       vwclient.ROWID ");
                vQuery.Append("  from vwclient ");
                vQuery.Append(string.Format(" where nfirmnumber = {0} ", user.FirmNumber));
                // Clients with status 06 are left out.
                vQuery.Append("  and vwclient.Cclientstatus != '06' ");

                // A blank branch code means no branch filter.
                if (!string.IsNullOrWhiteSpace(vActivateSpeedParam.BranchCode))
                    vQuery.Append(string.Format(" and vwclient.CBRANCHCODE='{0}' ", EscapeSql(vActivateSpeedParam.BranchCode)));

                if (!string.IsNullOrWhiteSpace(vActivateSpeedParam.FromFamilyCode) && !string.IsNullOrWhiteSpace(vActivateSpeedParam.ToFamilyCode))
                    vQuery.Append(string.Format(" and vwclient.CFAMILYCODE >='{0}' and vwclient.CFAMILYCODE <='{1}'", EscapeSql(vActivateSpeedParam.FromFamilyCode), EscapeSql(vActivateSpeedParam.ToFamilyCode)));

                // A client code range takes precedence over a name range, which takes precedence
                // over the UDS list; equal codes select one client.
                if (!string.IsNullOrWhiteSpace(vActivateSpeedParam.FromClientCode) && !string.IsNullOrWhiteSpace(vActivateSpeedParam.ToClientCode))
                {
                    if (vActivateSpeedParam.FromClientCode == vActivateSpeedParam.ToClientCode)//Request is for a single client
                        vQuery.Append(string.Format(" and vwclient.Cclientboid ='{0}'", EscapeSql(vActivateSpeedParam.ToClientCode)));
                    else if (!string.IsNullOrWhiteSpace(vActivateSpeedParam.FromClientCode) && !string.IsNullOrWhiteSpace(vActivateSpeedParam.ToClientCode))
                        vQuery.Append(string.Format(" and vwclient.Cclientboid >='{0}' and vwclient.Cclientboid <='{1}'", EscapeSql(vActivateSpeedParam.FromClientCode), EscapeSql(vActivateSpeedParam.ToClientCode)));
                }
                else if (!string.IsNullOrWhiteSpace(vActivateSpeedParam.FromName) && !string.IsNullOrWhiteSpace(vActivateSpeedParam.ToName))
                    vQuery.Append(string.Format(" and vwclient.CCLIENTNAME >='{0}' and vwclient.CCLIENTNAME <='{1}'", EscapeSql(vActivateSpeedParam.FromName), EscapeSql(vActivateSpeedParam.ToName)));
                else if (!string.IsNullOrWhiteSpace(vActivateSpeedParam.UDSClients))
                    vQuery.Append(string.Format(" and vwclient.Cclientboid in ({0}) ", BuildInList(vInValues, vActivateSpeedParam.UDSClients)));

                // Unlike the other letters, the activation date range always applies, whatever
                // client selector is set; dates are written dd/MM/yyyy to match the to_date mask.
                vQuery.Append(string.Format("   and vwclient.dspeedeactdate >= to_date('{0}', 'DD/MM/YYYY') ", string.Format("{0:dd/MM/yyyy}", vActivateSpeedParam.FromDate)));
                vQuery.Append(string.Format("   and vwclient.dspeedeactdate <= to_date('{0}', 'DD/MM/YYYY') ", string.Format("{0:dd/MM/yyyy}", vActivateSpeedParam.ToDate)));
                // The subquery limits cclientboid to IDs that vwclient holds for the same firm.
                vQuery.Append("   and cclientboid in ");
                vQuery.Append(string.Format("       (Select cclientboid from vwclient Where nfirmnumber = {0} )", user.FirmNumber));

                // Branch logins get the GetBranchQuery text for vwclient appended last.
                if (user.IsBranchLogin)
                    vQuery.Append(GetBranchQuery("vwclient"));
                
                DbCommand _DbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(vQuery));
                // Binds each UDS value as p plus its index, matching the placeholders BuildInList
                // wrote.
                for (int i = 0; i < vInValues.Count; i++)
                    CurrentDatabase.AddInParameter(_DbCommand, "p" + i, DbType.String, vInValues[i]);
                _DataSet = CurrentDatabase.ExecuteDataSet(_DbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return _DataSet.Tables[0];
        }
    }
}
