/*
 * Reads and saves the automatic report mail settings of one client. getSetAutoMail returns the
 * Tblemail rows for a client BOID: report code and name, send flag, day number, start date and
 * next due date. SaveSetAutoMail passes an action, the firm, the client BOID, a file name and the
 * user's file directory to dpnsdl.Sp_Autoemail, then returns its trimmed result text.
 */
using System;
using System.Data;
using System.Data.Common;
using Model;
using Model.Masters;

namespace DataAccessLayer.Masters
{
    public class dalSetAutoMail : DALBase
    {
        public dalSetAutoMail(Model.User.modUsers oUsers)
            : base(oUsers)
        { }

        public DataTable getSetAutoMail(string vBoid)
        {
            // The BOID is bound through :pBoid, and no firm filter is applied, so rows are matched
            // by client alone.
            string sQuery = @"Select 
                                Cclientboid,
                                NREPORTCODE,
                                Creportname,
                                Csendmail,
                                NDAYNUM,
                                DSTARTDATE,
                                DNEXTDUE From Tblemail
                                where Cclientboid = :pBoid";

            DbCommand Cmd = CurrentDatabase.GetSqlStringCommand(sQuery);
            CurrentDatabase.AddInParameter(Cmd, "pBoid", DbType.AnsiString, vBoid);
            DataSet dsSetAutoMail = CurrentDatabase.ExecuteDataSet(Cmd);
            return dsSetAutoMail.Tables[0];
        }

        public string SaveSetAutoMail(modSetAutoMail vmodSetAutoMail)
        {
            string result = string.Empty;
            DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Autoemail");
            // Oresult is an output parameter of up to 5000 characters that the procedure fills
            // with its message.
            CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
            CurrentDatabase.AddInParameter(cmd, "Imuact", DbType.AnsiString, vmodSetAutoMail.Action);
            CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "ICCLIENTBOID", DbType.AnsiString, vmodSetAutoMail.CCLIENTBOID);
            CurrentDatabase.AddInParameter(cmd, "ICFILENAME", DbType.AnsiString, vmodSetAutoMail.FileName);
            CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY", DbType.AnsiString, user.DBFileDirectory);

            // The delegate handed to Helper.BeginTran reads the Oresult output. The text that
            // comes back is trimmed before it reaches the caller.
            result = Helper.BeginTran(CurrentDatabase, cmd, delegate() { result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult")); return result; });
            return result.Trim();
        }
    }
}
