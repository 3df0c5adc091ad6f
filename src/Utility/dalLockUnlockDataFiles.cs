/*
 * Reads and updates the lock dates for the current firm and financial year. getLockUnlockDates
 * returns the tbllockdetails rows for that firm and year, each with its ROWID under the alias
 * InternalRowid. SaveLockUnlockData sends seven dates from a modLockUnlockDataFiles object to the
 * sp_lockunlock stored procedure. Both methods take the firm and year from the user given at
 * construction, so the rows read and the rows the procedure is asked to change share the same
 * scope.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using Model.User;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.Utility;
using Model.Helper;

namespace DataAccessLayer.Utility
{
    public class dalLockUnlockDataFiles : DALBase
    {
        public dalLockUnlockDataFiles(modUsers user)
            : base(user)
        {
        }

        public DataTable getLockUnlockDates()
        {
            DataSet ds = null;
            try
            {
                StringBuilder cmdTextBuilder = new StringBuilder();

                // The seven date columns selected here are the same seven dates SaveLockUnlockData
                // sends; ROWID is Oracle's row address and comes back as InternalRowid.
                cmdTextBuilder.Append("select DTRANDATE, DHOLDDATE,DCBRECDATE, DCBPAYDATE,DJVDATE,DBILLDATE,DINSTDATE, ROWID InternalRowid ");
                // The firm number is written into the text, while the financial year is bound as
                // :financialYear.
                cmdTextBuilder.Append(String.Format("From tbllockdetails Where nfirmnumber = {0}  And cfinancialyear = :financialYear", user.FirmNumber));

                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(cmdTextBuilder));
                CurrentDatabase.AddInParameter(dbCommand, "financialYear", DbType.String, user.FinancialYear);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        public string SaveLockUnlockData(modLockUnlockDataFiles vmodLockUnlock)
        {
            string result = string.Empty;
            try
            {
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_lockunlock");

                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);

                // The action code is fixed at T for every save from this method.
                CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.String, "T");
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "ICFINANCIALYEAR", DbType.String, user.FinancialYear);
                // These are plain DateTime values formatted with ToString, so each procedure
                // parameter gets day-first dd/MM/yyyy text rather than a date type.
                CurrentDatabase.AddInParameter(cmd, "IDTRANDATE", DbType.String, vmodLockUnlock.IDTRANDATE.ToString("dd/MM/yyyy"));
                CurrentDatabase.AddInParameter(cmd, "IDHOLDDATE", DbType.String, vmodLockUnlock.IDHOLDDATE.ToString("dd/MM/yyyy"));
                CurrentDatabase.AddInParameter(cmd, "IDBILLDATE", DbType.String, vmodLockUnlock.IDBILLDATE.ToString("dd/MM/yyyy"));
                CurrentDatabase.AddInParameter(cmd, "IDINSTDATE", DbType.String, vmodLockUnlock.IDINSTDATE.ToString("dd/MM/yyyy"));
                CurrentDatabase.AddInParameter(cmd, "IDCBRECDATE", DbType.String, vmodLockUnlock.IDCBRECDATE.ToString("dd/MM/yyyy"));
                CurrentDatabase.AddInParameter(cmd, "IDCBPAYDATE", DbType.String, vmodLockUnlock.IDCBPAYDATE.ToString("dd/MM/yyyy"));
                CurrentDatabase.AddInParameter(cmd, "IDJVDATE", DbType.String, vmodLockUnlock.IDJVDATE.ToString("dd/MM/yyyy"));

                // The reply in ORESULT, read by the callback, becomes the return value after
                // trimming; result starts as an empty string.
                result = Helper.BeginTran(CurrentDatabase, cmd,
                        delegate
                        {
                            result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));
                            return result;
                        });
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return result.Trim();
        }
    }
}
