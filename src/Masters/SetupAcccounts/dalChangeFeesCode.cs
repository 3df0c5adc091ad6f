/*
 * Supports changing fee charge codes for a firm's accounts. getChargeCodes lists each fee main
 * code in use for the firm, together with the day after its latest from-date. SaveChangeFeesCode
 * sends a change request to dpnsdl.sp_changefeescode and returns the procedure's text result. That
 * request holds an old and a new charge code, a start date, branch, family and client scope
 * values, and a file name.
 */
using System;
using Model.Masters.SetupAccounts;
using Model.User;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.Helper;
using System.Data;
using System.Data.Common;

namespace DataAccessLayer.Masters.SetupAcccounts
{
    public class dalChangeFeesCode : DALBase
    {
        public dalChangeFeesCode(modUsers user)
            : base(user)
        {

        }

        #region Get ChargeCodes

        public DataTable getChargeCodes()
        {
            DataSet ds = null;

            string vSQLStatement = String.Empty;

            // Rows of TBLCUSTFEE are grouped by CFEESMAINCODE, so each code appears once.
            // MAX(DFROMDATE) + 1 is the latest from-date for that code plus one day, in Oracle
            // date arithmetic. Example: a code whose latest row starts on the 10th of a month
            // returns the 11th. The firm number is formatted into the text rather than bound.
            vSQLStatement = String.Format(@" SELECT DISTINCT CFEE.CFEESMAINCODE,MAX(CFEE.DFROMDATE) + 1 AS DFROMDATE 
                                        FROM TBLCUSTFEE CFEE WHERE CFEE.NFIRMNUMBER = {0} 
                                        group by CFEE.CFEESMAINCODE 
                                        ORDER BY CFEE.CFEESMAINCODE ASC ", user.FirmNumber);


            DbCommand cmd = CurrentDatabase.GetSqlStringCommand(vSQLStatement);
            // Rows come back in ascending code order, and only the first table of the data set is
            // returned.
            ds = CurrentDatabase.ExecuteDataSet(cmd);
            return ds.Tables[0];

        }

        #endregion Get ChargeCodes

        #region Save Change Fees Code

        public string SaveChangeFeesCode(ChangeFeesCodeEntity _modChangeFeesCode)
        {
            string result = string.Empty;

            DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_changefeescode");
            CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
            // Icuact carries the caller's CACTION unchanged. The ENTIRE flags and from/to pairs
            // for branch, family and client that follow are likewise passed as given, with no
            // check here.
            CurrentDatabase.AddInParameter(cmd, "Icuact", DbType.AnsiString,_modChangeFeesCode.CACTION);
            CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);

            CurrentDatabase.AddInParameter(cmd, "icentirebranch", DbType.AnsiString,_modChangeFeesCode.CENTIREBRANCH);
            CurrentDatabase.AddInParameter(cmd, "icbranchcode", DbType.AnsiString,_modChangeFeesCode.CBRANCHCODE);
            CurrentDatabase.AddInParameter(cmd, "icentirefamily", DbType.AnsiString,_modChangeFeesCode.CENTIREFAMILY);
            CurrentDatabase.AddInParameter(cmd, "icffamily", DbType.AnsiString,_modChangeFeesCode.CFFAMILY);
            CurrentDatabase.AddInParameter(cmd, "icttamily", DbType.AnsiString,_modChangeFeesCode.CTFAMILY);
            CurrentDatabase.AddInParameter(cmd, "icentireclient", DbType.AnsiString,_modChangeFeesCode.CENTIRECLIENT);
            CurrentDatabase.AddInParameter(cmd, "icfclient", DbType.AnsiString,_modChangeFeesCode.CFCLIENT);
            CurrentDatabase.AddInParameter(cmd, "ictclient", DbType.AnsiString,_modChangeFeesCode.CTCLIENT);
            // The start date is sent as text in day/month/year form, so the 5th of March becomes
            // 05/03 followed by the four-digit year. The procedure receives a string, not a date
            // value.
            CurrentDatabase.AddInParameter(cmd, "icstartdate", DbType.AnsiString, _modChangeFeesCode.CSTARTDATE.ToString("dd/MM/yyyy"));
            CurrentDatabase.AddInParameter(cmd, "icoldchragecode", DbType.AnsiString,_modChangeFeesCode.COLDCHRAGECODE);
            CurrentDatabase.AddInParameter(cmd, "icnewchragecode", DbType.AnsiString,_modChangeFeesCode.CNEWCHRAGECODE);
            CurrentDatabase.AddInParameter(cmd, "icfilename", DbType.AnsiString,_modChangeFeesCode.CFILENAME);
            // The server directory comes from the logged-in user, while the file name comes from
            // the entity.
            CurrentDatabase.AddInParameter(cmd, "icdirectory", DbType.AnsiString, user.DBFileDirectory);
             

            // The callback reads Oresult as text, and whatever Helper.BeginTran returns becomes
            // this method's result.
            result = Helper.BeginTran(CurrentDatabase, cmd, () =>
            {
                result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                return result;
            });

            return result;

        }

        #endregion Save Change Fees Code
    }
}
