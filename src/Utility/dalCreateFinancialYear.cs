/*
 * Lists and saves the financial years of the current user's firm. getFinancialList joins tblsetup
 * to tblcompany on firm number and returns each year, its start and end dates as dd/MM/yyyy text,
 * and the company name. InsertFinancialYear passes a year to stored procedure dpnsdl.Sp_Finyear
 * through Helper.BeginTran and returns the procedure's trimmed ORESULT reply.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.User;
using Model.Utility;
using System.ServiceModel;

namespace DataAccessLayer.Utility
{
    public class dalCreateFinancialYear:DALBase
    {
        public dalCreateFinancialYear(modUsers user):base(user)
        {
        }
        public DataTable getFinancialList()
        {
            DataSet dsResult=null;
            try
            {
                StringBuilder strSql = new StringBuilder();

                strSql.Append("SELECT S.NFIRMNUMBER,CFINANCIALYEAR,to_char(DSTARTDATE,'dd/MM/yyyy') as DSTARTDATE,to_char(DENDDATE,'dd/MM/yyyy') as DENDDATE,CM.CCOMPANYNAME  FROM tblsetup S,tblcompany CM ");
                // The inner join means a firm with no tblsetup rows, or no tblcompany row, yields
                // an empty table.
                strSql.Append(string.Format("where s.NFIRMNUMBER=CM.NFIRMNUMBER and S.NFIRMNUMBER={0} order by CFINANCIALYEAR", user.FirmNumber));
                DbCommand dbCmdSelect = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSql));

                dsResult = CurrentDatabase.ExecuteDataSet(dbCmdSelect);
            }
            catch(Exception objException)
            {
                Helper.SendException(objException);
            }
            return dsResult.Tables[0];
        }

        public string InsertFinancialYear(modCreateFinancialYear FinancialYear)
        {
            string Result = string.Empty;
            try
            {
                DbCommand dbCmdInsert = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Finyear");

                CurrentDatabase.AddOutParameter(dbCmdInsert, "ORESULT", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(dbCmdInsert, "IMUACT", DbType.AnsiString, FinancialYear.Action);
                // Unlike InsertCompany, the firm number here comes from the logged-in user rather
                // than the model.
                CurrentDatabase.AddInParameter(dbCmdInsert, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(dbCmdInsert, "ICFINANCIALYEAR ", DbType.AnsiString, FinancialYear.FinancialYear);
               
                // Start and end dates are sent as dd/MM/yyyy text.
                CurrentDatabase.AddInParameter(dbCmdInsert, "IDSTARTDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", FinancialYear.StartDate));
                CurrentDatabase.AddInParameter(dbCmdInsert, "IDENDDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", FinancialYear.EndDate));

                // The callback reads the ORESULT output and its return value becomes Result; if
                // anything throws, Result keeps its empty starting value and an empty string is
                // returned.
                Result = Helper.BeginTran(this.CurrentDatabase, dbCmdInsert, delegate()
                    {
                        Result = Convert.ToString(CurrentDatabase.GetParameterValue(dbCmdInsert, "ORESULT"));
                        return Result;

                    });
            }
            catch (Exception objException)
            {
                Helper.SendException(objException);
            }
            return Result.Trim();
        }
    }
}
