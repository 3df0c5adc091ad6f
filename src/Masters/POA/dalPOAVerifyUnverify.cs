/*
 * Lists POA records waiting for a verify or unverify step and applies that step for the user's
 * firm. The ApproveType passed in picks both the rows read and the procedure run. Verify reads
 * Tblclpoa rows with Cstatusflag 'A' and calls dpnsdl.SP_CLPOAVERIFY; any other type reads status
 * 'V' and calls dpnsdl.SP_CLPOAUNVERIFY. The save runs through Helper.BeginTran and returns the
 * ORESULT text.
 */
using Model.Settings;
using Model.User;
using System;
using System.Data;
using System.Data.Common;
using System.Text;


namespace DataAccessLayer.Masters.POA
{
    public class dalPOAVerifyUnverify : DALBase
    {
        public dalPOAVerifyUnverify(modUsers user)
            : base(user)
        {
        }


        /// <summary>
        /// To Get Details of Unprocessed/Unverified Clients
        /// </summary>
        /// <param name="type"></param>
        /// <returns>DataTable</returns>
        public DataTable getVerifyUnverifyRecords(ApproveType type)
        {
            DataSet _objDs = null;
            DbCommand _objDbCmd = null;
            StringBuilder _objQuery = new StringBuilder();
            try
            {
                // Client and holder names are resolved per row by Dpnsdl.Fnchkvalue, using the
                // keys 'Clmast', 'Second Holder' and 'Third Holder'.
                _objQuery.Append("SELECT Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Tblclpoa.Nfirmnumber, Cclientboid) AS Cclientname, ");
                _objQuery.Append("Dpnsdl.Fnchkvalue('Second Holder', Tblclpoa.Nfirmnumber, Cclientboid) AS Csecondholder, ");
                _objQuery.Append("Dpnsdl.Fnchkvalue('Third Holder', Tblclpoa.Nfirmnumber, Cclientboid) AS Cthirdholder, ");
                // Decode with no default yields null for any flag outside the listed codes. This
                // differs from the CASE in dalPOAMaster.getPOADetails, which maps every other
                // value to a fallback.
                _objQuery.Append("Decode(Cholderflag, 'F', '01-First Holder', 'S', '02-Second Holder', 'T', '03-Third Holder') AS Holderflag, ");
                _objQuery.Append("Decode(Cadddelflag, 'A', 'Addition', 'D', 'Deletion') AS Adddelflag, ");
                // The literal 'N' adds a constant column placed before Cmaker and Cchecker.
                _objQuery.Append("Decode(Cpoatype, 'I', 'Individual', 'C', 'Corporate') AS Poatype, Tblclpoa.Cpoaid, Cpoaname,'N', Cmaker,Cchecker ");
                _objQuery.Append("FROM Tblclpoa, Tblpoa ");
                _objQuery.Append("WHERE Tblclpoa.Nfirmnumber = Tblpoa.Nfirmnumber AND Tblclpoa.Cpoaid = Tblpoa.Cpoaid AND ");
                // For ApproveType.Verify and firm 12, this appends Tblclpoa.Nfirmnumber = 12 AND
                // Tblclpoa.Cstatusflag = 'A'. Every other type uses 'V'.
                _objQuery.Append(string.Format("Tblclpoa.Nfirmnumber = {0} AND Tblclpoa.Cstatusflag = '{1}' AND Csignatoryid = '00000000' ",user.FirmNumber,type==ApproveType.Verify?"A":"V"));
                _objDbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(_objQuery));
                _objDs = CurrentDatabase.ExecuteDataSet(_objDbCmd);
             }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            finally
            {
                // The command is disposed in finally whether or not the query threw; by then the
                // data set has already been filled.
                if (_objDbCmd != null) _objDbCmd.Dispose();
            }
            return _objDs.Tables[0];
        }


        /// <summary>
        /// To Varify Details of Unprocessed/Unverified Clients
        /// </summary>
        /// <param name="modPOAVerify"></param>
        /// <returns>string</returns>
        public string SavePOAVerifyUnverify(Model.Masters.POA.modPOAVerify modPOAVerify)
        {
            string mResult = string.Empty;
            DbCommand mDbCommand = null;
            // The same Verify test as in the list query picks the procedure, so rows listed for a
            // type go through the matching procedure when the same type is passed here.
            mDbCommand = modPOAVerify.type == ApproveType.Verify
                             ? CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_CLPOAVERIFY")
                             : CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_CLPOAUNVERIFY");
            // The output parameter is added first, as an AnsiString of size 200 named ORESULT,
            // which the delegate below reads back.
            CurrentDatabase.AddOutParameter(mDbCommand, "ORESULT", DbType.AnsiString, 200);

            CurrentDatabase.AddInParameter(mDbCommand, "IMUACT", DbType.String, modPOAVerify.ACTION);
            CurrentDatabase.AddInParameter(mDbCommand, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
            // Two of these names end in a space and must stay as written. Only action, firm and
            // file location are passed; there is no BOID or reference number.
            CurrentDatabase.AddInParameter(mDbCommand, "ICFILENAME ", DbType.String, modPOAVerify.FileName);
            CurrentDatabase.AddInParameter(mDbCommand, "ICFILEDIRECTORY ", DbType.String, user.DBFileDirectory);
            // As in SavePOAMaster, the delegate reads ORESULT into mResult, and BeginTran's return
            // value is what this method returns.
            mResult = Helper.BeginTran(CurrentDatabase, mDbCommand, delegate
                {
                    mResult = Convert.ToString(CurrentDatabase.GetParameterValue(mDbCommand, "ORESULT"));
                    return mResult;
                });
            return mResult;
        }
    }
}
