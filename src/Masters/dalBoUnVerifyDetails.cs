/*
 * Lists client master records that carry status flag 'V' for the user's firm, and runs the stored
 * procedure that un-verifies the clients named in a file. The listing builds SQL text with the
 * firm number formatted in and, for branch logins, adds a branch condition from the base class.
 * The procedure call passes the firm number, the file name and the user's database file directory,
 * and reads back a result string through Helper.BeginTran.
 */
using System;
using System.Data;
using System.Data.Common;
using ldNSDLDLL.Class.Masters;
using Model.Helper;
using Model.User;
using System.Text;
using Model.Masters;

namespace DataAccessLayer.Masters
{
    public sealed class dalBoUnVerifyDetails : DALBase
    {
        /// <summary>
        /// Function to Instantiate Message Logger
        /// </summary>
        /// <param name="oUser">user information</param>
        public dalBoUnVerifyDetails(Model.User.modUsers oUser)
            : base(oUser)
        {
        }
        /// <summary>
        /// Function to Get Records From Bocate & Pending Verify
        /// </summary>
        /// <returns>return Dataview of the Records</returns>
        public DataTable GetBoUnVerify()
        {
            DataSet dtlstClient = null;
            StringBuilder stbQuery = new StringBuilder();
            try
            {
                // The literal columns 'N' and ' ' give every row two constant values next to the
                // reference number, BO ID, name, maker and checker.
                stbQuery.Append(string.Format(" Select CDPINTERNALREFERENCENO , cclientboid,CCLIENTNAME, 'N', ' ', CMAKER,CCHECKER"));
                stbQuery.Append(string.Format(" From dpnsdl.TBLCLIENTMASTER"));
                stbQuery.Append(string.Format(" Where nFirmNumber = {0}", user.FirmNumber));
                stbQuery.Append(string.Format(" And CSTATUSFLAG = 'V'"));
                // Branch logins get an extra condition from GetBranchQuery for
                // dpnsdl.TBLCLIENTMASTER, appended after the status filter.
                if (user.IsBranchLogin)
                    stbQuery.Append(GetBranchQuery("dpnsdl.TBLCLIENTMASTER"));

                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(stbQuery));
                dtlstClient = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dtlstClient.Tables[0];
        }
        /// <summary>
        /// fileName is passed to the procedure together with the user's DBFileDirectory, and imuact
        /// is always sent as an empty string.
        /// </summary>
        public string GetUnVerifyResult(string fileName)
        {
            string Result = string.Empty;
            DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_BOUNVERIFY");
            // oresult is declared as an output parameter of size 100, which carries the
            // procedure's result text back.
            CurrentDatabase.AddOutParameter(cmd, "oresult", DbType.AnsiString, 100);
            CurrentDatabase.AddInParameter(cmd, "imuact", DbType.AnsiString, "");
            CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "icfilename", DbType.AnsiString, fileName);
            CurrentDatabase.AddInParameter(cmd, "icfiledirectory", DbType.AnsiString, user.DBFileDirectory);

            // The callback reads oresult from the command; the value BeginTran returns becomes the
            // method's result.
            Result = Helper.BeginTran(CurrentDatabase, cmd, () =>
            {
                Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "oresult"));
                return Result;
            });
            return Result;
        }


    }
}
