/*
 * Saves scanned client signature data through two stored procedures. Each procedure runs in a
 * transaction through BeginTran, with a callback that reads the ORESULT output. The scan control
 * supplies the action, BOID and reference number, and the user supplies the firm number;
 * SaveClientSignature also passes a fixed folder name, the user's file directory and the file
 * name. The prefix of ORESULT decides whether the work commits, and the result is returned trimmed
 * in either case.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using Model;

namespace DataAccessLayer.StaticData
{
    public class dalSaveScannedDocuments : DALBase
    {

        public dalSaveScannedDocuments(Model.User.modUsers oUser)
            : base(oUser)
        {

        }
        public string SetClientSignature(Model.Helper.modScanControl vScanControl)
        {

            string Result = string.Empty;
            try
            {
                var cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_CREATECLSIGN");
                // The size of 5000 limits how much text the procedure can write back into this
                // output parameter.
                CurrentDatabase.AddOutParameter(cmd, "oresult", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "imuact", DbType.AnsiString, vScanControl.cAction);
                CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "icclientboid", DbType.AnsiString, vScanControl.cBOID);
                CurrentDatabase.AddInParameter(cmd, "icdpintrefno", DbType.AnsiString, vScanControl.cDPRefNo);
                // The callback reads the output after the procedure runs. BeginTran then commits
                // or rolls back depending on its prefix and returns it unchanged, so trimming
                // happens only here.
                Result = CurrentDatabase.BeginTran(cmd, () => { Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT")); return Result; });
                return Result.Trim();

            }
            catch (Exception ex)
            {
                // SendException throws on every path. Any failure, including Oracle errors that
                // BeginTran wraps in a FaultException, therefore reaches the caller as a
                // CustomException rather than as a returned value.
                ex.SendException();
            }
            return Result;
        }
        public string SaveClientSignature(Model.Helper.modScanControl vScanControl)
        {

            string Result = string.Empty;
            try
            {
                var cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_SCANSIGNATURE");
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.AnsiString, vScanControl.cAction);
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "ICCLIENTBOID", DbType.AnsiString, vScanControl.cBOID);
                CurrentDatabase.AddInParameter(cmd, "ICDPINTREFNO", DbType.AnsiString, vScanControl.cDPRefNo);
                // The folder name is fixed, and the directory comes from the user rather than from
                // the scan control.
                CurrentDatabase.AddInParameter(cmd, "ICSIGNFOLDER", DbType.AnsiString, "SIGN");
                CurrentDatabase.AddInParameter(cmd, "ICTHEDIRECTORY", DbType.AnsiString, user.DBFileDirectory);
                CurrentDatabase.AddInParameter(cmd, "ICFILENAME", DbType.AnsiString, vScanControl.cFileName);

                //Started Transaction with call back function which will be executed in between 
                Result = CurrentDatabase.BeginTran(cmd, () => { Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT")); return Result; });
                return Result.Trim();

            }
            catch (Exception ex)
            {
                // As in SetClientSignature, this always throws, so a failed save is never returned
                // as an empty string.
                ex.SendException();
            }
            return Result;
        }
    }
}
