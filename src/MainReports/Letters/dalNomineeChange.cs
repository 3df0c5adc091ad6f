/*
 * Produces nominee-change letter data from audit nominee rows whose old nominee name or address
 * differs from the current nominee record. Each row is joined with the client's contact details
 * and limited to a modification date range and to active clients of the user's firm.
 * getNomineeChange builds the SQL text, collecting a bind value in a list as each optional filter
 * is appended, and runs it with binding by name. Client selection uses at most one of three forms,
 * in priority order: code range, name range, or a comma-separated UDS list that BindClientList
 * turns into numbered placeholders.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model;
using Model.MainReports.Letters;
using Model.User;
using ODP = Oracle.ManagedDataAccess.Client;


namespace DataAccessLayer.MainReports.Letters
{
    public sealed class dalNomineeChange : DALBase
    {
        public dalNomineeChange(modUsers oUser) : base(oUser) { }

        /// <summary>
        /// Returns the first table of the query result. Exceptions raised while building or running
        /// the query are passed to Helper.SendException.
        /// </summary>
        public DataTable getNomineeChange(NomineeChangeParam vNomineeChangeParam)
        {
            DataSet ds = null;
            StringBuilder sbQuery = new StringBuilder();
            var parameters = new List<ODP.OracleParameter>();

            try
            {
                // The two fnchkvalue calls add the computed columns CCLIENTNAME and cBranchName
                // for each client; the other columns are current contact data from tblcldetails.
                sbQuery.Append("Select tblauditclnominee.*, ");
                sbQuery.Append("       tblcldetails.cclientboid, ");
                sbQuery.Append("       dpnsdl.fnchkvalue('Clmast', ");
                sbQuery.Append("                         tblcldetails.nfirmnumber, ");
                sbQuery.Append("                         tblcldetails.cclientboid) CCLIENTNAME, ");
                sbQuery.Append("       dpnsdl.fnchkvalue('BranchName', ");
                sbQuery.Append("                         tblcldetails.nfirmnumber, ");
                sbQuery.Append("                         tblcldetails.cclientboid) cBranchName, ");
                sbQuery.Append("       tblcldetails.cclientaddress1, ");
                sbQuery.Append("       tblcldetails.cclientaddress2, ");
                sbQuery.Append("       tblcldetails.cclientaddress3, ");
                sbQuery.Append("       tblcldetails.cclientaddress4, ");
                sbQuery.Append("       tblcldetails.cclienttelephoneno, ");
                sbQuery.Append("       tblcldetails.cclientfaxno, ");
                sbQuery.Append("       tblcldetails.cclientpincode, ");
                sbQuery.Append("       tblcldetails.nfirmnumber, ");
                sbQuery.Append("       tblcldetails.cemailaddress ");
                sbQuery.Append("  From tblauditclnominee, tblcustnominee, tblcldetails ");
                // Dates are passed as dd/MM/yyyy text and parsed with to_date. The upper bound is
                // to_date(ToDate) + 1 with a strict <, so any time on ToDate is included while the
                // next day is not.
                sbQuery.Append(string.Format(" Where dmodifieddate >= to_date('{0}', 'DD/MM/YYYY') ", string.Format("{0:dd/MM/yyyy}", vNomineeChangeParam.FromDate)));
                sbQuery.Append(string.Format("   And dmodifieddate < to_date('{0}', 'DD/MM/YYYY') + 1 ", string.Format("{0:dd/MM/yyyy}", vNomineeChangeParam.ToDate)));
                sbQuery.Append("   And tblauditclnominee.nfirmnumber = tblcustnominee.nfirmnumber ");
                sbQuery.Append("   And tblauditclnominee.cclientboid = tblcustnominee.cclientboid ");
                sbQuery.Append("   And tblauditclnominee.cclientboid = tblcldetails.cclientboid ");
                sbQuery.Append("   And tblcustnominee.cclientboid = tblcldetails.cclientboid ");
                // A row is kept when any of the four trimmed address lines or the trimmed name
                // differs between old and current. A comparison where either side is null is not
                // true, so a value changing to or from null does not by itself select the row.
                sbQuery.Append("   And (Trim(tblauditclnominee.cnomineeaddress1Old) != ");
                sbQuery.Append("       trim(tblcustnominee.cnomineeaddress1) Or ");
                sbQuery.Append("       Trim(tblauditclnominee.cnomineeaddress2Old) != ");
                sbQuery.Append("       trim(tblcustnominee.cnomineeaddress2) Or ");
                sbQuery.Append("       trim(tblauditclnominee.cnomineeaddress3Old) != ");
                sbQuery.Append("       Trim(tblcustnominee.cnomineeaddress3) Or ");
                sbQuery.Append("       trim(tblauditclnominee.cnomineeaddress4Old) != ");
                sbQuery.Append("       Trim(tblcustnominee.cnomineeaddress4) Or ");
                sbQuery.Append("       Trim(tblauditclnominee.cnomineenameold) != ");
                sbQuery.Append("       Trim(tblcustnominee.cnomineename)) ");
                // The firm number is fixed separately on each of the three joined tables and again
                // in the subquery below.
                sbQuery.Append(string.Format("   And tblcldetails.nfirmnumber = {0} ", user.FirmNumber));
                sbQuery.Append(string.Format("   And tblauditclnominee.nfirmnumber = {0} ", user.FirmNumber));
                sbQuery.Append(string.Format("   And tblcustnominee.nfirmnumber = {0} ", user.FirmNumber));
                // All client filters that follow go inside this subquery on tblclmast. The ") "
                // appended before execution closes it, so any new filter must be appended before
                // that line.
                sbQuery.Append("   And tblcldetails.cclientboid In ");
                sbQuery.Append("       (Select cclientboid ");
                sbQuery.Append("          from tblclmast ");
                sbQuery.Append(string.Format("         Where nfirmnumber = {0} ", user.FirmNumber));
                sbQuery.Append("           And cclientstatus = '01'");
                if(!string.IsNullOrWhiteSpace(vNomineeChangeParam.BranchCode))
                {
                    sbQuery.Append(" And cbranchcode=:BranchCode ");
                    parameters.Add(new ODP.OracleParameter("BranchCode", vNomineeChangeParam.BranchCode));
                }
                // For branch logins, the restriction that the base class builds for tblclmast is
                // added inside the subquery.
                if (user.IsBranchLogin)
                    sbQuery.Append(base.GetBranchQuery("tblclmast"));
                // The family range applies only when both ends are given; a lone From or To family
                // code is ignored.
                if (!string.IsNullOrWhiteSpace(vNomineeChangeParam.FromFamilyCode) && !string.IsNullOrWhiteSpace(vNomineeChangeParam.ToFamilyCode))
                {
                    sbQuery.Append(" And cfamilycode >=:FromFamilyCode and cfamilycode <=:ToFamilyCode");
                    parameters.Add(new ODP.OracleParameter("FromFamilyCode", vNomineeChangeParam.FromFamilyCode));
                    parameters.Add(new ODP.OracleParameter("ToFamilyCode", vNomineeChangeParam.ToFamilyCode));
                }
                // A code range takes priority over a name range, which takes priority over the UDS
                // list. Example: From = To = "X" binds only :ToClientCode with an equality test;
                // different codes give an inclusive range.
                if ((!string.IsNullOrWhiteSpace(vNomineeChangeParam.FromClientCode) && !string.IsNullOrWhiteSpace(vNomineeChangeParam.ToClientCode)))
                {
                    if (vNomineeChangeParam.FromClientCode == vNomineeChangeParam.ToClientCode)
                    {
                        sbQuery.Append(" and Cclientboid =:ToClientCode");
                        parameters.Add(new ODP.OracleParameter("ToClientCode", vNomineeChangeParam.ToClientCode));
                    }
                    else if ((!string.IsNullOrWhiteSpace(vNomineeChangeParam.FromClientCode) && !string.IsNullOrWhiteSpace(vNomineeChangeParam.ToClientCode)))
                    {
                        sbQuery.Append(" and Cclientboid >=:FromClientCode and Cclientboid <=:ToClientCode");
                        parameters.Add(new ODP.OracleParameter("FromClientCode", vNomineeChangeParam.FromClientCode));
                        parameters.Add(new ODP.OracleParameter("ToClientCode", vNomineeChangeParam.ToClientCode));
                    }
                }
                else if ((!string.IsNullOrWhiteSpace(vNomineeChangeParam.FromName) && !string.IsNullOrWhiteSpace(vNomineeChangeParam.ToName)))
                {
                    sbQuery.Append(" and CCLIENTNAME >=:FromName and CCLIENTNAME <=:ToName");
                    parameters.Add(new ODP.OracleParameter("FromName", vNomineeChangeParam.FromName));
                    parameters.Add(new ODP.OracleParameter("ToName", vNomineeChangeParam.ToName));
                }
                else if (!string.IsNullOrWhiteSpace(vNomineeChangeParam.UDSClients))
                    sbQuery.Append(string.Format(" and Cclientboid in {0} ", BindClientList(vNomineeChangeParam.UDSClients, parameters)));
                sbQuery.Append(") ");

                var dbCommandWrapper = (ODP.OracleCommand)CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                // Binding by name lets the parameters be added in the order the filters were
                // appended.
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
        /// Strips spaces and single quotes from each comma-separated item and skips blanks. Each
        /// kept code is bound as UDSClient0, UDSClient1 and so on, and the method returns the
        /// parenthesised placeholder list, e.g. "A1,'B2'" gives "(:UDSClient0, :UDSClient1)". An
        /// all-blank list still yields "(:UDSClient0)" with an empty value, so the IN clause stays
        /// valid SQL.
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
