/*
 * Data access for a register of documents received or given per client. It lists the document
 * types, lists document entries for the user's firm, and saves an entry through
 * dpnsdl.SP_InwardOutward, returning the procedure's text result. The listing joins Tblinoutdoc to
 * its document type, dispatch mode and client master row. It can be narrowed to one transaction
 * and, for branch logins, by the base class's branch filter. The two read methods have no
 * exception handling, so database errors reach the caller, while the save passes them to
 * Helper.SendException.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Linq;

using Microsoft.Practices.EnterpriseLibrary.Data;

using Model.User;
using Model.Transactions;

namespace DataAccessLayer.Transactions
{
    public class dalInwardOutward : DALBase
    {
        public dalInwardOutward(modUsers oUser) : base(oUser) { }
        #region  function to fill document code
        /// <summary>
        /// Returns every code and description pair in TBLDOCUMENT; unlike the other queries, it is
        /// not filtered by firm.
        /// </summary>
        public DataTable getDocumentCode()
        {
            string sqlCommand = "select ndocumentcode , cdocumentdesc from TBLDOCUMENT";
            System.Data.Common.DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(sqlCommand);
            System.Data.DataSet oDataSet = CurrentDatabase.ExecuteDataSet(dbCommand);
            return oDataSet.Tables[0];
        }
        #endregion  function to fill document code
        #region  function to get the inward documents
        /// <summary>
        /// Function to get the inward documents
        /// </summary>
        public DataTable getInwardDoucumentDetails(modInwardOutward vmodInwardOutward, bool IsAll)
        {
            StringBuilder loSqlStr = new StringBuilder();

            loSqlStr.Append("	Select 	");
            loSqlStr.Append("	Cdocumentdesc  ,	");
            loSqlStr.Append("	Ddocumentdate  , Ntransaction	");

            // With IsAll false, only description, document date and transaction are selected for
            // all of the firm's entries. With IsAll true, the full detail is selected and
            // restricted to vmodInwardOutward.NTRANSACTION.
            if (IsAll)
            {
                loSqlStr.Append("	,Drecgivdate  , tblinoutdoc.Ndocumentcode as Ndocumentcode,	");
                loSqlStr.Append("	Tblinoutdoc.Cclientboid  ,	 trim( Tblclmast.Cclientname) as Cclientname,");
                loSqlStr.Append("	Crecgivby  ,	");
                loSqlStr.Append("	tblinoutdoc.Ndispatchcode as Ndispatchcode ,	");
                loSqlStr.Append("	Cdespatchdesc  ,	");
                loSqlStr.Append("	Creference  ,	");
                loSqlStr.Append("	Cinoutflag As CINOUTFLAG	");
            }

            // These are comma joins, so an entry is returned only when its document code, dispatch
            // code and client (in the same firm) all have matching rows.
            loSqlStr.Append("	From Tblinoutdoc, Tbldocument, Tbldispatchmode,Tblclmast	");
            loSqlStr.AppendFormat("  Where tblinoutdoc.nFirmNumber = {0}  ", user.FirmNumber);
            loSqlStr.Append("	And tblinoutdoc.ndocumentcode = tbldocument.ndocumentcode  And " +
                                "Tblclmast.Cclientboid = Tblinoutdoc.Cclientboid " +
                                "And  Tblinoutdoc.Nfirmnumber = Tblclmast.Nfirmnumber	");

            if (IsAll)
            {
                // The preceding fragment ends in a tab, which separates this condition from it;
                // the next fragment starts with a tab as well.
                loSqlStr.AppendFormat("and Ntransaction = {0}", vmodInwardOutward.NTRANSACTION);
            }
            loSqlStr.Append("	And Tblinoutdoc.Ndispatchcode = Tbldispatchmode.Ndispatchcode	");
            // GetBranchQuery comes from DALBase and is given Tblclmast, so the branch restriction
            // applies through the joined client master row.
            if (user.IsBranchLogin) loSqlStr.Append(GetBranchQuery("Tblclmast"));
            loSqlStr.Append("	Order By Ntransaction ");
            System.Data.Common.DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(loSqlStr.ToString());
            System.Data.DataSet oDataSet = CurrentDatabase.ExecuteDataSet(dbCommand);
            return oDataSet.Tables[0];
        }
        #endregion  function to get the inward documents
        #region function to save the inward documents

        /// <summary>
        /// Function to save the inward or outward documents
        /// </summary>
        public string SaveInwardOutward(modInwardOutward vmodInwardOutward)
        {
            string result = string.Empty;

            try
            {
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_InwardOutward");

                CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "CUACT", DbType.AnsiString, vmodInwardOutward.CUACT);
                CurrentDatabase.AddInParameter(cmd, "NFIRMNUMBER", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "CCLIENTBOID", DbType.AnsiString, vmodInwardOutward.CCLIENTBOID);
                CurrentDatabase.AddInParameter(cmd, "NDOCUMENTCODE", DbType.Int64, vmodInwardOutward.NDOCUMENTCODE);
                // Dates are sent as dd/MM/yyyy text with numeric months, unlike the dd/MMM/yyyy
                // form that SaveInwardInstruction uses.
                CurrentDatabase.AddInParameter(cmd, "DDOCUMENTDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodInwardOutward.DDOCUMENTDATE));
                CurrentDatabase.AddInParameter(cmd, "DRECGIVDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodInwardOutward.DRECGIVDATE));
                CurrentDatabase.AddInParameter(cmd, "NDISPATCHCODE", DbType.Int32, vmodInwardOutward.NDISPATCHCODE);
                CurrentDatabase.AddInParameter(cmd, "CREFERENCE", DbType.AnsiString, vmodInwardOutward.CREFERENCE);
                CurrentDatabase.AddInParameter(cmd, "CINOUTFLAG", DbType.AnsiString, vmodInwardOutward.CINOUTFLAG);
                CurrentDatabase.AddInParameter(cmd, "COPERATOR", DbType.AnsiString, user.LoginName);
                CurrentDatabase.AddInParameter(cmd, "CRECGIVBY", DbType.AnsiString, vmodInwardOutward.CRECGIVBY);
                CurrentDatabase.AddInParameter(cmd, "NTRANSACTION", DbType.Int32, vmodInwardOutward.NTRANSACTION);
                // As in SaveInwardInstruction, the callback reads Oresult and Helper.BeginTran's
                // return value becomes the result. After a caught exception, an empty string is
                // returned.
                result = Helper.BeginTran(CurrentDatabase, cmd, () => { return result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult")); });
            }
            catch (Exception Ex)
            {
                Helper.SendException(Ex);
            }
            return result.Trim();
        }
        #endregion function to save the inward documents
    }

}
