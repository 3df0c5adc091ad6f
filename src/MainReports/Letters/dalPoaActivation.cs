/*
 * Lists clients of the user's firm whose POA record in tblclpoa was created within a date range,
 * with name, address, telephone and branch from vwclient, for the POA activation letter.
 * getPoaActivation builds the SQL text, adding each optional filter together with its bind value,
 * and runs it with binding by name. BindClientList turns a comma-separated client list into
 * numbered placeholders.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.MainReports.Letters;
using Model.User;
using ODP = Oracle.ManagedDataAccess.Client;


namespace DataAccessLayer.MainReports.Letters
{
    public sealed class dalPoaActivation : DALBase
    {
        public dalPoaActivation(modUsers oUser) : base(oUser) { }

        /// <summary>
        /// Returns the first table of the result; exceptions are passed to Helper.SendException.
        /// The join has no DISTINCT, so a client with several POA rows in the range appears once
        /// per row.
        /// </summary>
        public DataTable getPoaActivation(PoaActivationParam vPoaActivationParam)
        {
            DataSet ds = null;

            try
            {
                StringBuilder sbQuery = new StringBuilder();
                var parameters = new List<ODP.OracleParameter>();
                sbQuery.Append("SELECT VWCLIENT.NFIRMNUMBER, ");
                sbQuery.Append("       VWCLIENT.CCLIENTBOID, ");
                sbQuery.Append("       vwclient.CCLIENTNAME, ");
                sbQuery.Append("       VWCLIENT.CCLIENTADDRESS1, ");
                sbQuery.Append("       VWCLIENT.CCLIENTADDRESS2, ");
                sbQuery.Append("       VWCLIENT.CCLIENTADDRESS3, ");
                sbQuery.Append("       VWCLIENT.CCLIENTADDRESS4, ");
                sbQuery.Append("       VWCLIENT.CCLIENTPINCODE, ");
                sbQuery.Append("       VWCLIENT.CCLIENTTELEPHONENO, ");
                sbQuery.Append("       VWCLIENT.CBRANCHNAME ");
                sbQuery.Append("  From vwclient, tblclpoa ");
                sbQuery.Append(" Where vwclient.nfirmnumber = tblclpoa.nfirmnumber ");
                sbQuery.Append("   And vwclient.cclientboid = tblclpoa.cclientboid ");
                sbQuery.Append(string.Format("   AND VWCLIENT.NFIRMNUMBER = {0} ", user.FirmNumber));
                // Both bounds use TO_DATE with no + 1, so the upper bound is midnight at the start
                // of ToDate. A creation date carrying a later time on that day falls outside the
                // range.
                sbQuery.Append(string.Format("   AND TBLCLPOA.DCREATIONDATE >= TO_DATE('{0}', 'DD/MM/YYYY') ", string.Format("{0:dd/MM/yyyy}", vPoaActivationParam.FromDate)));
                sbQuery.Append(string.Format("   And tblclpoa.dcreationdate <= TO_DATE('{0}', 'DD/MM/YYYY') ", string.Format("{0:dd/MM/yyyy}", vPoaActivationParam.ToDate)));
                if (!string.IsNullOrWhiteSpace(vPoaActivationParam.BranchCode))
                {
                    sbQuery.Append(" and vwclient.CBRANCHCODE=:BranchCode ");
                    parameters.Add(new ODP.OracleParameter("BranchCode", vPoaActivationParam.BranchCode));
                }
                // The family range applies only when both ends are given.
                if (!string.IsNullOrWhiteSpace(vPoaActivationParam.FromFamilyCode) && !string.IsNullOrWhiteSpace(vPoaActivationParam.ToFamilyCode))
                {
                    sbQuery.Append(" and vwclient.CFAMILYCODE >=:FromFamilyCode and vwclient.CFAMILYCODE <=:ToFamilyCode");
                    parameters.Add(new ODP.OracleParameter("FromFamilyCode", vPoaActivationParam.FromFamilyCode));
                    parameters.Add(new ODP.OracleParameter("ToFamilyCode", vPoaActivationParam.ToFamilyCode));
                }
                // The priority is the same as in the nominee query: code range, then name range,
                // then UDS list. Equal From and To codes become an equality test on :ToClientCode
                // alone.
                if ((!string.IsNullOrWhiteSpace(vPoaActivationParam.FromClientCode) && !string.IsNullOrWhiteSpace(vPoaActivationParam.ToClientCode)))
                {
                    if (vPoaActivationParam.FromClientCode == vPoaActivationParam.ToClientCode)
                    {
                        sbQuery.Append(" and vwclient.Cclientboid =:ToClientCode");
                        parameters.Add(new ODP.OracleParameter("ToClientCode", vPoaActivationParam.ToClientCode));
                    }
                    else if ((!string.IsNullOrWhiteSpace(vPoaActivationParam.FromClientCode) && !string.IsNullOrWhiteSpace(vPoaActivationParam.ToClientCode)))
                    {
                        sbQuery.Append(" and vwclient.Cclientboid >=:FromClientCode and vwclient.Cclientboid <=:ToClientCode");
                        parameters.Add(new ODP.OracleParameter("FromClientCode", vPoaActivationParam.FromClientCode));
                        parameters.Add(new ODP.OracleParameter("ToClientCode", vPoaActivationParam.ToClientCode));
                    }
                }
                else if ((!string.IsNullOrWhiteSpace(vPoaActivationParam.FromName) && !string.IsNullOrWhiteSpace(vPoaActivationParam.ToName)))
                {
                    sbQuery.Append(" and vwclient.CCLIENTNAME >=:FromName and vwclient.CCLIENTNAME <=:ToName");
                    parameters.Add(new ODP.OracleParameter("FromName", vPoaActivationParam.FromName));
                    parameters.Add(new ODP.OracleParameter("ToName", vPoaActivationParam.ToName));
                }
                else if (!string.IsNullOrWhiteSpace(vPoaActivationParam.UDSClients))
                    sbQuery.Append(string.Format(" and vwclient.Cclientboid in {0} ", BindClientList(vPoaActivationParam.UDSClients, parameters)));
                // The branch-login restriction built by the base class for vwclient is appended
                // after all other filters, in the outer WHERE.
                if (user.IsBranchLogin)
                    sbQuery.Append(base.GetBranchQuery("vwclient"));

                var dbCommandWrapper = (ODP.OracleCommand)CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                // Binding by name keeps each value tied to its placeholder whatever subset of
                // filters was added.
                dbCommandWrapper.BindByName = true;
                dbCommandWrapper.Parameters.AddRange(parameters.ToArray());
                ds = CurrentDatabase.ExecuteDataSet(dbCommandWrapper);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }

            return ds.Tables[0];

        }

        /// <summary>
        /// Splits on commas, strips spaces and quotes and skips blanks. Each code is bound as
        /// UDSClientN, numbered from 0. For example, "A1, ,B2" returns "(:UDSClient0,
        /// :UDSClient1)", and an all-blank list returns "(:UDSClient0)" bound to an empty value.
        /// </summary>
        private static string BindClientList(string clientList, ICollection<ODP.OracleParameter> parameters)
        {
            var names = new List<string>();
            foreach (string item in clientList.Split(','))
            {
                string code = item.Trim().Trim('\'').Trim();
                if (code.Length == 0)
                    continue;
                string name = "UDSClient" + names.Count;
                names.Add(":" + name);
                parameters.Add(new ODP.OracleParameter(name, code));
            }
            if (names.Count == 0)
            {
                names.Add(":UDSClient0");
                parameters.Add(new ODP.OracleParameter("UDSClient0", string.Empty));
            }
            return "(" + string.Join(", ", names) + ")";
        }
    }


}
