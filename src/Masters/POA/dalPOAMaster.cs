/*
 * Reads and saves POA links for client BOIDs in the user's firm. getPOADetails joins Tblclpoa to
 * Tblpoa for one BOID and turns flag columns into display text. getClientDetails reads the
 * client's master row with second and third holder names, narrowed by the branch condition for
 * branch logins. SavePOAMaster calls the stored procedure dpnsdl.Sp_Clientpoadetails with an
 * action, the firm, the BOID, a reference number and a file location, and returns the procedure's
 * ORESULT text read inside Helper.BeginTran.
 */
using Model.User;
using System;
using System.Data;
using System.Data.Common;
using System.Text;

namespace DataAccessLayer.Masters.POA
{
    public class dalPOAMaster : DALBase
    {
        public dalPOAMaster(modUsers user)
            : base(user)
        {
        }


        /// <summary>
        /// To Get POA Details of BOID
        /// </summary>
        /// <param name="BOID"></param>
        /// <returns>DataTable</returns>
        public DataTable getPOADetails(string BOID)
        {
            DataSet _objDs = null;
            StringBuilder _objQuery = new StringBuilder();
            try
            {
                // Each fragment starts and ends with a tab, so appended pieces never run into each
                // other; keep that padding when editing the query.
                _objQuery.Append("	SELECT Pm.Cpoaid, Pd.Cpoaname,	");
                // Any holder flag other than 'F' or 'S', null included, shows as '03-Third
                // Holder'. The 01-/02-/03- prefixes make the text sort in holder order.
                _objQuery.Append("	       CASE Pm.Cholderflag	");
                _objQuery.Append("	            WHEN 'F' THEN	");
                _objQuery.Append("	             '01-First Holder'	");
                _objQuery.Append("	            WHEN 'S' THEN	");
                _objQuery.Append("	             '02-Second Holder'	");
                _objQuery.Append("	            ELSE	");
                _objQuery.Append("	             '03-Third Holder'	");
                _objQuery.Append("	        END AS Cholderflag,	");
                // Likewise, any Cadddelflag other than 'A' shows as 'Deletion'.
                _objQuery.Append("	       CASE Pm.Cadddelflag	");
                _objQuery.Append("	            WHEN 'A' THEN	");
                _objQuery.Append("	             'Addition'	");
                _objQuery.Append("	            ELSE	");
                _objQuery.Append("	             'Deletion'	");
                _objQuery.Append("	        END AS Cadddelflag,	");
                // Any Cpoatype other than 'I', null included, shows as 'Corporate'.
                _objQuery.Append("	       CASE Pm.Cpoatype	");
                _objQuery.Append("	            WHEN 'I' THEN	");
                _objQuery.Append("	             'Individual'	");
                _objQuery.Append("	            ELSE	");
                _objQuery.Append("	             'Corporate'	");
                _objQuery.Append("	        END AS Cpoatype, Pm.Dcreationdate, Pm.Ddeactivationdate	");
                _objQuery.Append("	  FROM Tblclpoa Pm, Tblpoa Pd	");
                // The BOID is bound as :BOID, while the firm number is formatted into the text.
                // For firm 12 this reads Pm.Cclientboid = :BOID AND Pm.Nfirmnumber = 12.
                _objQuery.Append(string.Format("\t WHERE Pm.Cclientboid = :BOID AND Pm.Nfirmnumber = {0}\t", user.FirmNumber));
                _objQuery.Append("	       AND Pm.Cpoaid = Pd.Cpoaid	");
                // Matching on both POA id and firm keeps a POA id from joining a same-numbered POA
                // of another firm. Only Tblpoa rows with Csignatoryid '00000000' take part.
                _objQuery.Append("	       AND Pm.Nfirmnumber = Pd.Nfirmnumber	AND Pd.Csignatoryid ='00000000'");
                DbCommand _dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(_objQuery));
                CurrentDatabase.AddInParameter(_dbCmd, "BOID", DbType.String, BOID);
                _objDs = CurrentDatabase.ExecuteDataSet(_dbCmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return _objDs.Tables[0];
        }

        /// <summary>
        /// To Get Client Details of BOID
        /// </summary>
        /// <param name="BOID"></param>
        /// <returns>DataTable</returns>
        public DataTable getClientDetails(string BOID)
        {
            DataSet _objDs = null;
            StringBuilder _objQuery = new StringBuilder();
            try
            {
                // Client master and holder rows are inner-joined on BOID and firm, so a BOID with
                // no Tblcuststholder row returns no row at all.
                _objQuery.Append("	select cm.cclientboid,cm.cdpinternalreferenceno,cm.cclientname,ch.csecondholdername,ch.cthirdholdername 	");
                _objQuery.Append("	from tblclmast cm,tblcuststholder ch	");
                _objQuery.Append("	where ch.cclientboid=cm.cclientboid 	");
                _objQuery.Append("	and cm.nfirmnumber=ch.nfirmnumber	");
                _objQuery.Append(string.Format("\t and cm.Cclientboid = :BOID AND cm.Nfirmnumber = {0} ", user.FirmNumber));
                // For branch logins, the text that GetBranchQuery returns for Tblclmast is
                // appended after the firm filter and before the command is built.
                if (user.IsBranchLogin)
                    _objQuery.Append(GetBranchQuery("Tblclmast"));
                DbCommand _mDbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(_objQuery));
                // The bound BOID fills the :BOID placeholder from the formatted fragment above.
                CurrentDatabase.AddInParameter(_mDbCmd, "BOID", DbType.String, BOID);
                _objDs = CurrentDatabase.ExecuteDataSet(_mDbCmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return _objDs.Tables[0];
        }

        /// <summary>
        /// To Add/Modify/Delete POA Details
        /// </summary>
        /// <param name="modPOAMaster"></param>
        /// <returns>string</returns>
        public string SavePOAMaster(Model.Masters.POA.modPOAMaster modPOAMaster)
        {
            string mResult = string.Empty;
            DbCommand mDbCommand = null;
            // The command targets the stored procedure directly. ORESULT is added as an AnsiString
            // output of size 200 and carries the procedure's result text.
            mDbCommand = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Clientpoadetails");
            CurrentDatabase.AddOutParameter(mDbCommand, "ORESULT", DbType.AnsiString, 200);

            CurrentDatabase.AddInParameter(mDbCommand, "IMUACT", DbType.String, modPOAMaster.ACTION);
            CurrentDatabase.AddInParameter(mDbCommand, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
            // Keep these parameter names exactly as written, including the trailing space in four
            // of them, when adding or matching parameters.
            CurrentDatabase.AddInParameter(mDbCommand, "ICCLIENTBOID ", DbType.String, modPOAMaster.CBOID);
            CurrentDatabase.AddInParameter(mDbCommand, "ICDPINTERCLIENTBOID ", DbType.String, modPOAMaster.CClientRefNo);
            CurrentDatabase.AddInParameter(mDbCommand, "ICFILEDIRECTORY ", DbType.String, user.DBFileDirectory);
            CurrentDatabase.AddInParameter(mDbCommand, "ICFILENAME ", DbType.String, modPOAMaster.FileName);

            // BeginTran receives the database, the command and a delegate. The delegate reads
            // ORESULT into mResult, and BeginTran's return value is then assigned to mResult and
            // returned.
            mResult = Helper.BeginTran(CurrentDatabase, mDbCommand, delegate
                {
                    mResult = Convert.ToString(CurrentDatabase.GetParameterValue(mDbCommand, "ORESULT"));
                    return mResult;
                });
            return mResult;
        }
    }
}
