/*
 * Serves two DIS jobs for the logged-in firm. getDisIssuanceDetails builds an Oracle query that
 * joins vwclient to tblclientchq and lists each client's slip books issued in a date window, with
 * a correspondence-or-client address, the book type as text, and the first and last slip numbers.
 * Optional filters narrow it by branch, family range and one of client code, name, UDS list or
 * operator, followed by the branch-login restriction and ordering. getUnusedDIS instead hands its
 * values as bound parameters to the stored procedure dpnsdl.sp_unuseddis, which writes a file
 * under the user's DB file directory. Text values in the query are escaped with EscapeSql.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using Model.User;
using Model.MainReports;
using Model;
using Model.MainReports.Letters;

namespace DataAccessLayer.MainReports.Letters
{
	/// <summary>
	/// Holds no fields; firm number, branch login and file directory are read through the user
	/// supplied to DALBase.
	/// </summary>
	public sealed class dalDisIssuance : DALBase
	{
		#region Constructors
		public dalDisIssuance(modUsers oUser) : base(oUser)
		{
		}
		#endregion

		#region Selection
		/// <summary>
        /// Get DIS Issuance Details
        /// </summary>
        /// <param name="vDisIssuanceParam">DisIssuanceParam</param>
        /// <returns>DataTable</returns>
        public DataTable getDisIssuanceDetails(DisIssuanceParam vDisIssuanceParam)
        {
            System.Data.DataSet dsResult = null;
            StringBuilder sbSqlQuery = new StringBuilder();
            try
            {    
                // DISTINCT drops identical rows that the view join may return more than once.
                sbSqlQuery.Append(" select distinct vwclient.nfirmnumber, ");
                sbSqlQuery.Append("                 vwclient.cclientboid, ");
                sbSqlQuery.Append("                 vwclient.cclientname, ");
                sbSqlQuery.Append("                 Decode(TRIM(Cforcorraddress1),'',Cclientaddress1, ");
                sbSqlQuery.Append("                        Cforcorraddress1) AS Cclientaddress1, ");
                sbSqlQuery.Append("                 Decode(TRIM(Cforcorraddress1),'',Cclientaddress2, ");
                sbSqlQuery.Append("                        Cforcorraddress2) AS Cclientaddress2, ");
                sbSqlQuery.Append("                 Decode(TRIM(Cforcorraddress1),'',Cclientaddress3, ");
                sbSqlQuery.Append("                        Cforcorraddress3) AS Cclientaddress3, ");
                sbSqlQuery.Append("                 Decode(TRIM(Cforcorraddress1),'',Cclientaddress4, ");
                sbSqlQuery.Append("                        Cforcorraddress4) AS Cclientaddress4, ");
                sbSqlQuery.Append("                 Decode(TRIM(Cforcorraddress1),'',cclientpincode, ");
                sbSqlQuery.Append("                        CFORCORRPINCODE) AS cclientpincode, ");
                sbSqlQuery.Append("                 Decode(TRIM(Cforcorraddress1),'',cclienttelephoneno, ");
                sbSqlQuery.Append("                        CFORCORRPHONENO) AS cclienttelephoneno, ");
                sbSqlQuery.Append("                 vwclient.cclientfaxno, ");
                sbSqlQuery.Append("                 vwclient.cemailaddress, ");
                sbSqlQuery.Append("                 vwclient.cbranchcode, ");
                sbSqlQuery.Append("                 vwclient.cbranchname, ");
                sbSqlQuery.Append("                 vwclient.csecondholdername, ");
                // Maps each slip-book tag to a readable book type; a tag not in the list is shown
                // as the raw tag.
                sbSqlQuery.Append("                 vwclient.cthirdholdername,vwclient.Cclientmobileno,tblclientchq.nstartchequeno, DECODE(TRIM(tblclientchq.cslipbooktag), ");
                sbSqlQuery.Append("               'L', ");
                sbSqlQuery.Append("               'Account Transfer', ");
                sbSqlQuery.Append("               'S', ");
                sbSqlQuery.Append("               'CM Delivery Out', ");
                sbSqlQuery.Append("               'ST', ");
                sbSqlQuery.Append("               'CM Pool to Pool', ");
                sbSqlQuery.Append("               'SS', ");
                sbSqlQuery.Append("               'Inter Settlement', ");
                sbSqlQuery.Append("               'N', ");
                sbSqlQuery.Append("               'Inter Depository', ");
                sbSqlQuery.Append("               'T', ");
                sbSqlQuery.Append("               'CM Payout to Client', ");
                sbSqlQuery.Append("               'W', ");
                sbSqlQuery.Append("               'Pledge Instructions', ");
                sbSqlQuery.Append("               'LN', ");
                sbSqlQuery.Append("               'Client Combined Inst', ");
                sbSqlQuery.Append("               tblclientchq.cslipbooktag) BOOKTYPE, ");
                // Last slip number is start plus count minus one, e.g. start 1001 with 25 slips
                // gives 1025.
                sbSqlQuery.Append(" tblclientchq.nstartchequeno+tblclientchq.ntotalcheques-1 as nendchequeno,tblclientchq.ntotalcheques ");
                sbSqlQuery.Append("   from vwclient, tblclientchq ");
                // The firm number is taken from the logged-in user, not from the parameter.
                sbSqlQuery.Append(string.Format("  where tblclientchq.nfirmnumber = {0} ", user.FirmNumber));
                // The parentheses keep both date bounds as one condition; both ends are inclusive.
                sbSqlQuery.Append(string.Format("    and (tblclientchq.dissuedon >= to_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", vDisIssuanceParam.FromDate)));
                sbSqlQuery.Append(string.Format("    and  tblclientchq.dissuedon <= to_date('{0}','dd/MM/yyyy')) ", string.Format("{0:dd/MM/yyyy}", vDisIssuanceParam.ToDate)));
                sbSqlQuery.Append("    and vwclient.nfirmnumber = tblclientchq.nfirmnumber ");
                sbSqlQuery.Append("    and vwclient.cclientboid = tblclientchq.cclientboid ");
                if (!string.IsNullOrWhiteSpace(vDisIssuanceParam.BranchCode)) sbSqlQuery.Append(string.Format(" and vwclient.CBRANCHCODE='{0}' ", EscapeSql(vDisIssuanceParam.BranchCode)));
                // The family-code range is independent of the client filters below and combines
                // with them.
                if (!string.IsNullOrWhiteSpace(vDisIssuanceParam.FromFamilyCode) && !string.IsNullOrWhiteSpace(vDisIssuanceParam.ToFamilyCode)) sbSqlQuery.Append(string.Format(" and vwclient.CFAMILYCODE >='{0}' and vwclient.CFAMILYCODE <='{1}'", EscapeSql(vDisIssuanceParam.FromFamilyCode), EscapeSql(vDisIssuanceParam.ToFamilyCode)));
                // Only one client filter applies, in this order: client code (exact when bounds
                // are equal, else a range), then name range, then UDS list, then operator; e.g. an
                // operator given together with a name range is ignored.
                if (!string.IsNullOrWhiteSpace(vDisIssuanceParam.FromClientCode) && !string.IsNullOrWhiteSpace(vDisIssuanceParam.ToClientCode))
                {
                    if (vDisIssuanceParam.FromClientCode == vDisIssuanceParam.ToClientCode)
                        sbSqlQuery.Append(string.Format(" and vwclient.Cclientboid ='{0}'", EscapeSql(vDisIssuanceParam.ToClientCode)));
                    else if (!string.IsNullOrWhiteSpace(vDisIssuanceParam.FromClientCode) && !string.IsNullOrWhiteSpace(vDisIssuanceParam.ToClientCode))
                        sbSqlQuery.Append(string.Format(" and vwclient.Cclientboid >='{0}' and vwclient.Cclientboid <='{1}'", EscapeSql(vDisIssuanceParam.FromClientCode), EscapeSql(vDisIssuanceParam.ToClientCode)));
                }
                else if (!string.IsNullOrWhiteSpace(vDisIssuanceParam.FromName) && !string.IsNullOrWhiteSpace(vDisIssuanceParam.ToName))
                    sbSqlQuery.Append(string.Format(" and vwclient.CCLIENTNAME >='{0}' and vwclient.CCLIENTNAME <='{1}'", EscapeSql(vDisIssuanceParam.FromName), EscapeSql(vDisIssuanceParam.ToName)));
                else if (!string.IsNullOrWhiteSpace(vDisIssuanceParam.UDSClients))
                    sbSqlQuery.Append(string.Format(" and vwclient.Cclientboid in ({0}) ", QuoteList(vDisIssuanceParam.UDSClients)));
                else if (!string.IsNullOrWhiteSpace(vDisIssuanceParam.COPERATOR))
                    sbSqlQuery.Append(string.Format("and tblclientchq.coperator='{0}'", EscapeSql(vDisIssuanceParam.COPERATOR)));

                // Appended before ORDER BY so the branch restriction on vwclient stays in the
                // WHERE part.
                if (user.IsBranchLogin)
                    sbSqlQuery.Append(GetBranchQuery("vwclient"));
                // Sorts by select-list position: 12 is cbranchcode and 2 is cclientboid, so adding
                // or moving a column before these changes the sort.
                sbSqlQuery.Append("  order by 12, 2 ");
                System.Data.Common.DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSqlQuery));
                dsResult = (System.Data.DataSet)CurrentDatabase.ExecuteDataSet(objCommand);
            }
            catch (Exception oExp)
            {
                // Passed to Helper.SendException; nothing is rethrown.
                Helper.SendException(oExp);
            }
            return dsResult.Tables[0];

        }
        
        /// <summary>
        /// Generates the unused DIS file through the database procedure
        /// </summary>
        public void getUnusedDIS(string FromClient, string Toclient, string FromDate, string ToDate, string FileName, string DISFormat, string vInstructionType)
        {
            // Holds the row count from ExecuteNonQuery.
            int iResult;
            try
            {
                // All values go in as bound parameters instead of SQL text, so no quote escaping
                // is applied; dates and the other filters are passed as the caller's strings,
                // unchanged.
                System.Data.Common.DbCommand oDbCommand = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_unuseddis");
                CurrentDatabase.AddInParameter(oDbCommand, "infirmnumber", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(oDbCommand, "icfilename", DbType.String, FileName);
                // The output directory comes from the logged-in user, not from the caller;
                // FileName is only the name within it.
                CurrentDatabase.AddInParameter(oDbCommand, "icdirectory", DbType.String, user.DBFileDirectory);
                CurrentDatabase.AddInParameter(oDbCommand, "icfromclient", DbType.String, FromClient);
                CurrentDatabase.AddInParameter(oDbCommand, "ictoclient", DbType.String, Toclient);
                CurrentDatabase.AddInParameter(oDbCommand, "icissuedonfrom", DbType.String, FromDate);
                CurrentDatabase.AddInParameter(oDbCommand, "icissuedonto", DbType.String, ToDate);
                CurrentDatabase.AddInParameter(oDbCommand, "icinsttype", DbType.String, vInstructionType);
                CurrentDatabase.AddInParameter(oDbCommand, "icformat", DbType.String, DISFormat);
                iResult = CurrentDatabase.ExecuteNonQuery(oDbCommand);
            }
            catch (Exception oExp)
            {
                // Reported through Helper.SendException and not rethrown; the method returns no
                // status.
                Helper.SendException(oExp);
            }
        }
		#endregion

        /// <summary>
        /// Doubles single quotes for values placed inside literals, e.g. D'Souza becomes D''Souza;
        /// null stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
	}
}
