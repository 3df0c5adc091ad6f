/*
 * Reads account-opening data for the letters reports, always scoped to the logged-in user's firm
 * number. getAccountDateList lists the distinct account-opening dates. getSlipBookNo builds one
 * SQL string over the client master, client details and client cheque tables. It narrows rows by
 * the filters in an AccountOpeningParam: values typed inline are quoted through EscapeSql, while a
 * comma list of clients is bound as numbered parameters through BuildInList. ClientMaster passes
 * the same filter object to APC_ClientMaster.ClientDetails over the current database connection,
 * and it clears the date range first whenever a name or client-code range is complete.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Model.MainReports.Letters;
using System.Data.Common;
using ldNSDLDLL.Class.Masters;


namespace DataAccessLayer.MainReports.Letters
{
    public sealed class dalAccountOpening : DALBase
    {
        public dalAccountOpening( Model.User.modUsers oUser) : base(oUser) { }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, so O'Neil
        /// becomes O''Neil; a null value comes back as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Each comma-separated entry is trimmed, stripped of surrounding single quotes, appended
        /// to values and named after its index there. For example, "'A', 'B'" with an empty values
        /// list adds A and B and returns ":p0, :p1". A null or empty list still yields one
        /// empty-string entry.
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

        /// <summary>
        /// Get Account Opening Date List
        /// </summary>
        /// <returns></returns>
        public DataTable getAccountDateList()
        {
            DataSet _DataSet = null;
            try
            {
                StringBuilder sbQuery = new StringBuilder();

                // DISTINCT gives one row per opening date however many clients share it, and the
                // newest date comes first.
                sbQuery.Append(" SELECT DISTINCT(daccountopeningdate) AS AccountDate");
                sbQuery.Append(" FROM tblcldetails");
                sbQuery.Append(" WHERE daccountopeningdate IS NOT NULL");
                sbQuery.Append(" AND nfirmnumber  = " + user.FirmNumber);
                sbQuery.Append(" ORDER BY daccountopeningdate desc");


                DbCommand _DbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                _DataSet = CurrentDatabase.ExecuteDataSet(_DbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return _DataSet.Tables[0];
        }

        /// <summary>
        /// Get Slip Book No.
        /// </summary>
        /// <param name="vAccountOpeningParam"></param>
        /// <returns></returns>
        public DataTable getSlipBookNo(AccountOpeningParam vAccountOpeningParam)
        {
            DataSet _DataSet = null;
            try
            {
                StringBuilder sbQuery = new StringBuilder();
                List<string> vInValues = new List<string>();
                sbQuery.Append(" select tblclmast.nfirmnumber as nfirmnumber, ");
                // The end cheque number is derived as start plus count minus one; for example,
                // start 101 with 50 cheques gives 150.
                sbQuery.Append(" tblclmast.cclientboid as cclientboid, nbooknumber, nstartchequeno, (NSTARTCHEQUENO + NTOTALCHEQUES -1) As NENDCHEQUENO, ntotalcheques ");

                sbQuery.Append(" From tblclientchq, tblclmast, Tblcldetails");
                sbQuery.Append(" Where tblclmast.nFirmNumber = " + user.FirmNumber);

                if (!string.IsNullOrWhiteSpace(vAccountOpeningParam.BranchCode))
                    sbQuery.Append(string.Format(" and tblclmast.CBRANCHCODE='{0}' ", EscapeSql(vAccountOpeningParam.BranchCode)));

                // A family range is applied only when both bounds are given; a one-sided range
                // adds no condition. The same holds for the client-code and name ranges below.
                if (!string.IsNullOrWhiteSpace(vAccountOpeningParam.FromFamilyCode) && !string.IsNullOrWhiteSpace(vAccountOpeningParam.ToFamilyCode))
                    sbQuery.Append(string.Format(" and tblclmast.CFAMILYCODE >='{0}' and tblclmast.CFAMILYCODE <='{1}'", EscapeSql(vAccountOpeningParam.FromFamilyCode), EscapeSql(vAccountOpeningParam.ToFamilyCode)));

                if (!string.IsNullOrWhiteSpace(vAccountOpeningParam.FromClientCode) && !string.IsNullOrWhiteSpace(vAccountOpeningParam.ToClientCode))
                {
                    // Equal bounds become an equality test instead of a range.
                    if (vAccountOpeningParam.FromClientCode == vAccountOpeningParam.ToClientCode)//Request is for a single client
                        sbQuery.Append(string.Format(" and tblclmast.cclientboid ='{0}'", EscapeSql(vAccountOpeningParam.ToClientCode)));
                    else if (!string.IsNullOrWhiteSpace(vAccountOpeningParam.FromClientCode) && !string.IsNullOrWhiteSpace(vAccountOpeningParam.ToClientCode))
                        sbQuery.Append(string.Format(" and tblclmast.cclientboid >='{0}' and tblclmast.cclientboid <='{1}'", EscapeSql(vAccountOpeningParam.FromClientCode), EscapeSql(vAccountOpeningParam.ToClientCode)));
                }
                else if (!string.IsNullOrWhiteSpace(vAccountOpeningParam.FromName) && !string.IsNullOrWhiteSpace(vAccountOpeningParam.ToName))
                    sbQuery.Append(string.Format(" and tblclmast.CCLIENTNAME >='{0}' and tblclmast.CCLIENTNAME <='{1}'", EscapeSql(vAccountOpeningParam.FromName), EscapeSql(vAccountOpeningParam.ToName)));
                else if (!string.IsNullOrWhiteSpace(vAccountOpeningParam.UDSClients))
                    sbQuery.Append(string.Format(" and tblclmast.cclientboid in ({0}) ", BuildInList(vInValues, vAccountOpeningParam.UDSClients)));

                // These conditions join master to details on firm and client id.
                sbQuery.Append(" and Tblclmast.Nfirmnumber = Tblcldetails.Nfirmnumber");
                sbQuery.Append(" and Tblclmast.Cclientboid = Tblcldetails.Cclientboid");

                //Change the query if nothing is passed
                if (string.IsNullOrWhiteSpace(vAccountOpeningParam.FromClientCode) && string.IsNullOrWhiteSpace(vAccountOpeningParam.ToClientCode))
                {
                    sbQuery.Append(string.Format(" and Tblcldetails.DACCOUNTOPENINGDATE >=to_date('{0}','dd/MM/yyyy') and Tblcldetails.DACCOUNTOPENINGDATE <=to_date('{1}','dd/MM/yyyy')", string.Format("{0:dd/MM/yyyy}", vAccountOpeningParam.FromDate), string.Format("{0:dd/MM/yyyy}", vAccountOpeningParam.ToDate)));
                }

                sbQuery.Append(" and tblclmast.nfirmnumber=tblclientchq.nfirmnumber and tblclmast.cclientboid=tblclientchq.cclientboid ");
                // Keeps only each client's lowest-numbered cheque book within the firm, so a
                // client's other books are left out.
                sbQuery.Append(" and nbooknumber=(select min(nbooknumber) from tblclientchq where tblclientchq.cclientboid=tblclmast.cclientboid and ");
                sbQuery.Append(" tblclientchq.nfirmnumber=tblclmast.nfirmnumber ) ");

                // Branch logins get the extra restriction built by GetBranchQuery against
                // tblclmast.
                if (user.IsBranchLogin == true)
                    sbQuery.Append(GetBranchQuery("tblclmast"));
                
                DbCommand _DbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                // Names p0, p1 and so on line up with the :p0, :p1 placeholders, because
                // BuildInList numbered them by their position in vInValues.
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

        public DataSet ClientMaster(Model.MainReports.Letters.AccountOpeningParam vAccountOpeningParam, bool OnlyClientMaster)
        {
            string errmsg = string.Empty;
            DataSet ds = null;
            APC_ClientMaster _clmst = new APC_ClientMaster();
            // The dates are set to null on the caller's own parameter object, so the change stays
            // visible after the call. This means a complete name or code range is never also
            // filtered by date.
            if ((!string.IsNullOrWhiteSpace(vAccountOpeningParam.FromName) && !string.IsNullOrWhiteSpace(vAccountOpeningParam.ToName))
                || (!string.IsNullOrWhiteSpace(vAccountOpeningParam.FromClientCode) && !string.IsNullOrWhiteSpace(vAccountOpeningParam.ToClientCode)))
            {
                vAccountOpeningParam.FromDate = null;
                vAccountOpeningParam.ToDate = null;
            }
            _clmst.OraConnection = CurrentDatabase;
            // The stored password is decrypted before it is passed on. Null or empty string
            // filters are sent as empty strings, while the dates go through unchanged and may be
            // null. Any failure message comes back through errmsg by reference.
            ds = _clmst.ClientDetails(user.LoginName, Model.Helper.EncryptionUtility.Decrypt( user.Password), user.DataString, user.FirmNumber, 0
                , "", "", "", false, user.FiredFrom
                , ref errmsg
                , string.IsNullOrEmpty(vAccountOpeningParam.BranchCode) ? "" :vAccountOpeningParam.BranchCode
                , string.IsNullOrEmpty(vAccountOpeningParam.FromFamilyCode) ? "" : vAccountOpeningParam.FromFamilyCode
                , string.IsNullOrEmpty(vAccountOpeningParam.ToFamilyCode) ? "" : vAccountOpeningParam.ToFamilyCode
                , string.IsNullOrEmpty(vAccountOpeningParam.GROUPCODE) ? "" : vAccountOpeningParam.GROUPCODE
                , string.IsNullOrEmpty(vAccountOpeningParam.UDSClients) ? "" : vAccountOpeningParam.UDSClients
                , string.IsNullOrEmpty(vAccountOpeningParam.FromName) ? "" : vAccountOpeningParam.FromName
                , string.IsNullOrEmpty(vAccountOpeningParam.ToName) ? "" : vAccountOpeningParam.ToName
                , string.IsNullOrEmpty(vAccountOpeningParam.FromClientCode) ? "" : vAccountOpeningParam.FromClientCode
                , string.IsNullOrEmpty(vAccountOpeningParam.ToClientCode) ? "" : vAccountOpeningParam.ToClientCode
                ,OnlyClientMaster
                , vAccountOpeningParam.FromDate
                , vAccountOpeningParam.ToDate);
            // Errors are reported from the returned message text, not from an exception, and ds is
            // returned either way.
            if (Model.ExceptionFormating.HasError(errmsg))
                Model.ExceptionFormating.SendException(errmsg);


            return ds;
        }

    }
}
