/*
 * Reads label settings and the client address rows used for labels, both limited to the user's
 * firm. getPrintLabelDetails quotes text filters through EscapeSql. It turns a comma-separated
 * list of client IDs into bind markers with ClientIdPlaceholders, then binds the collected values
 * as pClient parameters in list order. Helper.SendException receives the query errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model;
using Model.Utility.Addon;

namespace DataAccessLayer.Utility.Addon
{
    public class dalPrintLabels : DALBase
    {
        #region Public Contructor
        public dalPrintLabels(Model.User.modUsers user)
            : base(user)
        {

        }
        #endregion

        #region Get Label properties
        public DataTable getLabelFormat()
        {
            DataSet dRet = null;
            StringBuilder sb = new StringBuilder();
            try
            {
                // Returns every column of Tbladdlparam for the firm, so the database decides the
                // shape of the result.
                sb.AppendFormat("Select * From Tbladdlparam Where Nfirmnumber ={0}", user.FirmNumber);


                DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                dRet = CurrentDatabase.ExecuteDataSet(dbCmd);
            }
            catch (Exception ex) { Helper.SendException(ex); }
            return dRet.Tables[0];
        }
        #endregion

        #region Get Labels Details
        public DataTable getPrintLabelDetails(modPrintLabelParam modParam)
        {
            DataSet dRet = null;
            StringBuilder sb = new StringBuilder();
            List<string> clientIds = new List<string>();
            try
            {
                // Selects ID, name, four address lines, pin code and the view's ROWID from
                // vwclient.
                sb.Append("Select CCLIENTBOID,CCLIENTNAME,CCLIENTADDRESS1,CCLIENTADDRESS2,CCLIENTADDRESS3,CCLIENTADDRESS4,CCLIENTPINCODE,vwclient.ROWID ");
                sb.AppendFormat(" From vwclient Where Nfirmnumber = {0}", user.FirmNumber);
                if (!String.IsNullOrWhiteSpace(modParam.BranchCode)) sb.Append(String.Format(" and vwclient.CBRANCHCODE='{0}' ", EscapeSql(modParam.BranchCode)));

                // The family range is applied only when both ends are given; a single code adds no
                // filter here.
                if (!String.IsNullOrWhiteSpace(modParam.FromFamilyCode) && !String.IsNullOrWhiteSpace(modParam.ToFamilyCode))
                    sb.Append(String.Format(" and vwclient.CFAMILYCODE >='{0}' and vwclient.CFAMILYCODE <='{1}'", EscapeSql(modParam.FromFamilyCode), EscapeSql(modParam.ToFamilyCode)));

                // Only one client selector is used, in this order of priority: client code range,
                // then name range, then the UDSClients list. Equal From and To client codes become
                // a single equality test.
                if (!String.IsNullOrWhiteSpace(modParam.FromClientCode) && !String.IsNullOrWhiteSpace(modParam.ToClientCode))
                {
                    if (modParam.FromClientCode == modParam.ToClientCode)
                        sb.Append(String.Format(" and vwclient.Cclientboid ='{0}'", EscapeSql(modParam.ToClientCode)));
                    else if (!String.IsNullOrWhiteSpace(modParam.FromClientCode) && !String.IsNullOrWhiteSpace(modParam.ToClientCode))
                        sb.Append(String.Format(" and vwclient.Cclientboid >='{0}' and vwclient.Cclientboid <='{1}'", EscapeSql(modParam.FromClientCode), EscapeSql(modParam.ToClientCode)));
                }
                else if (!String.IsNullOrWhiteSpace(modParam.FromName) && !String.IsNullOrWhiteSpace(modParam.ToName))
                    sb.Append(String.Format(" and vwclient.CCLIENTNAME >='{0}' and vwclient.CCLIENTNAME <='{1}'", EscapeSql(modParam.FromName), EscapeSql(modParam.ToName)));
                else if (!String.IsNullOrWhiteSpace(modParam.UDSClients))
                    sb.Append(string.Format(" and vwclient.Cclientboid in ({0}) ", ClientIdPlaceholders(modParam.UDSClients, clientIds)));

                if (user.IsBranchLogin) sb.Append(GetBranchQuery("vwclient"));
                DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                for (int i = 0; i < clientIds.Count; i++)
                    CurrentDatabase.AddInParameter(dbCmd, "pClient" + i, DbType.AnsiString, clientIds[i]);
                dRet = CurrentDatabase.ExecuteDataSet(dbCmd);
            }
            catch (Exception ex) { Helper.SendException(ex); }
            return dRet.Tables[0];
        }
        #endregion

        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Splits on commas, cleans each piece as a quoted literal (trim, strip enclosing quotes,
        /// un-double inner quotes), appends it to values and joins the numbered markers with
        /// commas. Numbering follows values.Count, so each marker matches the list position that is
        /// later bound.
        /// </summary>
        private static string ClientIdPlaceholders(string clientIdList, List<string> values)
        {
            StringBuilder names = new StringBuilder();
            foreach (string item in clientIdList.Split(','))
            {
                string id = item.Trim();
                if (id.Length >= 2 && id.StartsWith("'") && id.EndsWith("'"))
                    id = id.Substring(1, id.Length - 2).Replace("''", "'");
                values.Add(id);
                if (names.Length > 0) names.Append(",");
                names.Append(":pClient" + (values.Count - 1));
            }
            return names.ToString();
        }
    }
}
