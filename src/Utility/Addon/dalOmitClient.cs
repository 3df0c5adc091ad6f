/*
 * Builds firm-scoped client queries on TBLCLMAST and TBLCLBACKOFFDETAILS, and runs a stored
 * procedure that applies omit settings from a file. getOmitClient joins the two tables to return
 * each client's omit flags. getClientName reads only the master table and can narrow the result to
 * one client ID. Both build SQL in a StringBuilder and quote text filters through EscapeSql;
 * getClientName also binds the client ID through ClientIdPlaceholder, and Helper.SendException
 * receives the errors from both queries.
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
    public class dalOmitClient : DALBase
    {
        #region Public Constructor
        public dalOmitClient(Model.User.modUsers user)
            : base(user)
        {

        }
        #endregion

        #region Get Clients Omit
        /// <summary>
        /// Returns client ID, trimmed name and the COMITBILL, COMITBOHOLDINGSTATEMENT and
        /// COMITTRANSACTIONSTATEMENT flags for the user's firm; the group, branch and family
        /// filters are added only when their parameter is not blank.
        /// </summary>
        public DataTable getOmitClient(OmitClientParam _OmitClientParam)
        {
            DataSet dRet = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT tblclbackoffdetails.CCLIENTBOID, TRIM(tblclmast.CCLIENTNAME) AS CCLIENTNAME,");
                sb.Append(" tblclbackoffdetails.COMITBILL, tblclbackoffdetails.COMITBOHOLDINGSTATEMENT, tblclbackoffdetails.COMITTRANSACTIONSTATEMENT");
                sb.Append(" FROM TBLCLBACKOFFDETAILS tblclbackoffdetails, TBLCLMAST tblclmast");
                // This clause is always present, so every optional filter below can start with
                // AND.
                sb.Append(" WHERE tblclmast.NFIRMNUMBER = " + user.FirmNumber);
                if (!String.IsNullOrWhiteSpace(_OmitClientParam.GROUPCODE)) sb.Append(" AND tblclmast.CGROUPCODE = '" + EscapeSql(_OmitClientParam.GROUPCODE) + "'");
                if (!String.IsNullOrWhiteSpace(_OmitClientParam.BranchCode)) sb.Append(" AND tblclmast.CBRANCHCODE = '" + EscapeSql(_OmitClientParam.BranchCode) + "'");
                // If both family codes are given and equal, one equality test is added; if both
                // differ, an inclusive range; if only one is given, equality on that one; if
                // neither, nothing. For example From "F10" and To "F20" gives CFAMILYCODE >= 'F10'
                // AND CFAMILYCODE <= 'F20', compared as strings.
                if (!(String.IsNullOrWhiteSpace(_OmitClientParam.FromFamilyCode) && String.IsNullOrWhiteSpace(_OmitClientParam.ToFamilyCode)))
                {
                    if (!String.IsNullOrWhiteSpace(_OmitClientParam.FromFamilyCode) && !String.IsNullOrWhiteSpace(_OmitClientParam.ToFamilyCode))
                    {
                        if (_OmitClientParam.FromFamilyCode == _OmitClientParam.ToFamilyCode)
                            sb.Append(" AND tblclmast.CFAMILYCODE = '" + EscapeSql(_OmitClientParam.FromFamilyCode) + "'");
                        else
                        {
                            sb.Append(" AND tblclmast.CFAMILYCODE >= '" + EscapeSql(_OmitClientParam.FromFamilyCode) + "'");
                            sb.Append(" AND tblclmast.CFAMILYCODE <= '" + EscapeSql(_OmitClientParam.ToFamilyCode) + "'");
                        }
                    }
                    else
                    {
                        if (!String.IsNullOrWhiteSpace(_OmitClientParam.FromFamilyCode))
                            sb.Append(" AND tblclmast.CFAMILYCODE = '" + EscapeSql(_OmitClientParam.FromFamilyCode) + "'");
                        else if (!String.IsNullOrWhiteSpace(_OmitClientParam.ToFamilyCode))
                            sb.Append(" AND tblclmast.CFAMILYCODE = '" + EscapeSql(_OmitClientParam.ToFamilyCode) + "'");
                    }
                }
                // The join matches on both client ID and firm number, so a back-office row from
                // another firm with the same client ID is not paired.
                sb.Append(" AND tblclmast.CCLIENTBOID = tblclbackoffdetails.CCLIENTBOID");
                sb.Append(" And tblclmast.NFIRMNUMBER = tblclbackoffdetails.NFIRMNUMBER");
                DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                dRet = CurrentDatabase.ExecuteDataSet(dbCmd);
            }
            catch (Exception ex) { Helper.SendException(ex); }
            return dRet.Tables[0];
        }
        #endregion

        #region Set Clients Omit
        /// <summary>
        /// Runs dpnsdl.Sp_Clientomit with action "U", the firm, the file name and the user's
        /// DBFileDirectory; ORESULT is declared as an output of up to 5000 characters.
        /// </summary>
        public string setOmitClient(OmitClientParam _OmitClientParam)
        {
            string sResult = String.Empty;
            var cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Clientomit");
            CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
            CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.AnsiString, "U");
            CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "ICFILENAME", DbType.AnsiString, _OmitClientParam.FileName);
            CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY", DbType.AnsiString, user.DBFileDirectory);
            // The callback reads ORESULT as a string; whatever Helper.BeginTran returns overwrites
            // sResult and is returned trimmed.
            sResult = Helper.BeginTran(CurrentDatabase, cmd, () => { return sResult = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT")); });
            return sResult.Trim();
        }
        #endregion

        #region get Client
        /// <summary>
        /// Lists the trimmed ID and name from TBLCLMAST for the firm; FilterString narrows it to
        /// one client, and a branch login adds the clause from GetBranchQuery.
        /// </summary>
        public DataTable getClientName(OmitClientParam _OmitClientParam)
        {
            DataSet dRet = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                List<string> clientIds = new List<string>();
                sb.Append("SELECT Trim(tblclmast.CCLIENTBOID) As CCLIENTBOID, TRIM(tblclmast.CCLIENTNAME) AS CCLIENTNAME");
                sb.Append(" FROM TBLCLMAST tblclmast");
                sb.Append(" WHERE tblclmast.NFIRMNUMBER = " + user.FirmNumber);
                // FilterString is not inlined: ClientIdPlaceholder stores the cleaned value in
                // clientIds and returns ":pClient0" as the bind marker.
                if (!String.IsNullOrWhiteSpace(_OmitClientParam.FilterString)) sb.Append(String.Format(" and (tblclmast.CCLIENTBOID = {0}) ", ClientIdPlaceholder(_OmitClientParam.FilterString, clientIds)));
                if (!String.IsNullOrWhiteSpace(_OmitClientParam.GROUPCODE)) sb.Append(" AND tblclmast.CGROUPCODE = '" + EscapeSql(_OmitClientParam.GROUPCODE) + "'");
                if (!String.IsNullOrWhiteSpace(_OmitClientParam.BranchCode)) sb.Append(" AND tblclmast.CBRANCHCODE = '" + EscapeSql(_OmitClientParam.BranchCode) + "'");
                if (user.IsBranchLogin) sb.Append(GetBranchQuery("Tblclmast"));
                if (!(String.IsNullOrWhiteSpace(_OmitClientParam.FromFamilyCode) && String.IsNullOrWhiteSpace(_OmitClientParam.ToFamilyCode)))
                {
                    if (!String.IsNullOrWhiteSpace(_OmitClientParam.FromFamilyCode) && !String.IsNullOrWhiteSpace(_OmitClientParam.ToFamilyCode))
                    {
                        if (_OmitClientParam.FromFamilyCode == _OmitClientParam.ToFamilyCode)
                            sb.Append(" AND tblclmast.CFAMILYCODE = '" + EscapeSql(_OmitClientParam.FromFamilyCode) + "'");
                        else
                        {
                            sb.Append(" AND tblclmast.CFAMILYCODE >= '" + EscapeSql(_OmitClientParam.FromFamilyCode) + "'");
                            sb.Append(" AND tblclmast.CFAMILYCODE <= '" + EscapeSql(_OmitClientParam.ToFamilyCode) + "'");
                        }
                    }
                    else
                    {
                        if (!String.IsNullOrWhiteSpace(_OmitClientParam.FromFamilyCode))
                            sb.Append(" AND tblclmast.CFAMILYCODE = '" + EscapeSql(_OmitClientParam.FromFamilyCode) + "'");
                        else if (!String.IsNullOrWhiteSpace(_OmitClientParam.ToFamilyCode))
                            sb.Append(" AND tblclmast.CFAMILYCODE = '" + EscapeSql(_OmitClientParam.ToFamilyCode) + "'");
                    }
                }
                DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                // The names "pClient" plus the index match the ":pClientN" markers in order; they
                // can be added only after the command exists, so the list is filled while the SQL
                // is built.
                for (int i = 0; i < clientIds.Count; i++)
                    CurrentDatabase.AddInParameter(dbCmd, "pClient" + i, DbType.AnsiString, clientIds[i]);
                dRet = CurrentDatabase.ExecuteDataSet(dbCmd);
            }
            catch (Exception ex) { Helper.SendException(ex); }
            return dRet.Tables[0];
        }
        #endregion

        /// <summary>
        /// Doubles single quotes for use inside a quoted literal, e.g. O'Neil becomes O''Neil; null
        /// is returned as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Trims the input, strips one pair of enclosing quotes and turns doubled quotes back into
        /// single ones, then stores the value and returns a marker numbered by its position. For
        /// example "'12''3'" is stored as 12'3 and, as the first value, yields ":pClient0".
        /// </summary>
        private static string ClientIdPlaceholder(string clientId, List<string> values)
        {
            string id = clientId.Trim();
            // The Length >= 2 test keeps a lone "'" from counting as both the opening and the
            // closing quote.
            if (id.Length >= 2 && id.StartsWith("'") && id.EndsWith("'"))
                id = id.Substring(1, id.Length - 2).Replace("''", "'");
            values.Add(id);
            return ":pClient" + (values.Count - 1);
        }
    }
}
