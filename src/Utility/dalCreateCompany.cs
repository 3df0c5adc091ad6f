/*
 * Lists companies from tblcompany and saves company data through a stored procedure. InsertCompany
 * sends the company fields with an action code to dpnsdl.SP_COMPANYMASTER through Helper.BeginTran
 * and reads back the procedure's ORESULT text. When that text starts with 99, it writes the logo
 * bytes and, through UpdateLic, the licence bytes in separate updates keyed by DPID. UpdateLic can
 * also be called on its own.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.User;
using Model.Utility;
using System.ServiceModel;
using CYLEDOR.DAL;
namespace DataAccessLayer.Utility
{
    public class dalCreateCompany:DALBase
    {
        public dalCreateCompany(modUsers user):base(user)
        {
        }

        /// <summary>
        /// Has no firm filter, so it returns every row of tblcompany; to_char turns DSTREGDATE into
        /// dd/MM/yyyy text, so callers get a string, not a date.
        /// </summary>
        public DataTable getCompanyList()
        {
            DataSet dsResult=null;
            try
            {
                StringBuilder strSql = new StringBuilder();

                strSql.Append("select NFIRMNUMBER,CDPID,CCOMPANYNAME,CADDRESS1,CADDRESS2,CADDRESS3,CSTATE,CCITY, ");
                strSql.Append("CPIN,CTELEPHONE,CFAX,CEMAIL,CSEBINUMBER,CPANNUMBER,CSTREGNUMBER,to_char(DSTREGDATE,'dd/MM/yyyy')as DSTREGDATE,PLOGO,CTOLLFREENO,CWEBSITE,CCIN,plicense  ");
                strSql.Append("from tblcompany ");

                DbCommand dbCmdSelect = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSql));

                dsResult = CurrentDatabase.ExecuteDataSet(dbCmdSelect);
            }
            catch(Exception objException)
            {
                Helper.SendException(objException);
            }
            return dsResult.Tables[0];
        }

        /// <summary>
        /// The firm number sent comes from the company model, not from the logged-in user.
        /// </summary>
        public string InsertCompany(modCreateCompany company)
        {
            string Result = string.Empty;
            DbCommand dbCmdInsert = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_COMPANYMASTER");

            // The 5000-character ORESULT output carries the procedure's reply, which becomes this
            // method's return value after trimming.
            CurrentDatabase.AddOutParameter(dbCmdInsert, "ORESULT", DbType.AnsiString, 5000);
            CurrentDatabase.AddInParameter(dbCmdInsert, "Imuact", DbType.AnsiString, company.Action);
            CurrentDatabase.AddInParameter(dbCmdInsert, "Infirmnumber", DbType.Int32, company.CompanyFirmNumber);
            CurrentDatabase.AddInParameter(dbCmdInsert, "ICDPID", DbType.AnsiString,company.DPID);
            CurrentDatabase.AddInParameter(dbCmdInsert, "ICCOMPANYNAME", DbType.AnsiString, company.CompanyName);
            CurrentDatabase.AddInParameter(dbCmdInsert, "ICADDRESS1", DbType.AnsiString, company.Address1);
            CurrentDatabase.AddInParameter(dbCmdInsert, "ICADDRESS2", DbType.AnsiString, company.Address2);
            CurrentDatabase.AddInParameter(dbCmdInsert, "ICADDRESS3", DbType.AnsiString, company.Address3);
            CurrentDatabase.AddInParameter(dbCmdInsert, "ICCITY", DbType.AnsiString, company.City);
            CurrentDatabase.AddInParameter(dbCmdInsert, "ICSTATE", DbType.AnsiString, company.State);
            CurrentDatabase.AddInParameter(dbCmdInsert, "ICPIN", DbType.AnsiString, company.Pincode);
            CurrentDatabase.AddInParameter(dbCmdInsert, "ICTELEPHONE", DbType.AnsiString, company.Telephone);
            CurrentDatabase.AddInParameter(dbCmdInsert, "ICFAX", DbType.AnsiString, company.Fax);
            CurrentDatabase.AddInParameter(dbCmdInsert, "ICEMAIL", DbType.AnsiString, company.EmailAddress);
            CurrentDatabase.AddInParameter(dbCmdInsert, "ICSEBINUMBER", DbType.AnsiString, company.SEBINo);

            CurrentDatabase.AddInParameter(dbCmdInsert, "ICFINANCIALYEAR", DbType.AnsiString, company.FinancialYear);
            // Dates go to the procedure as dd/MM/yyyy text (two-digit day, two-digit month,
            // four-digit year) rather than as date parameters.
            CurrentDatabase.AddInParameter(dbCmdInsert, "IDSTARTDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", company.StartDate));
            CurrentDatabase.AddInParameter(dbCmdInsert, "IDENDDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", company.EndDate));

            CurrentDatabase.AddInParameter(dbCmdInsert, "ICPANNUMBER", DbType.AnsiString, company.PANNo);
            CurrentDatabase.AddInParameter(dbCmdInsert, "ICSTREGNUMBER", DbType.AnsiString, company.STRegNo);
            // A missing STRegDate is sent as an empty string.
            CurrentDatabase.AddInParameter(dbCmdInsert, "IDSTREGDATE", DbType.AnsiString, (company.STRegDate.HasValue ? string.Format("{0:dd/MM/yyyy}", Convert.ToDateTime(company.STRegDate)) : string.Empty));

            // ICLOGOFILE is always empty; the logo bytes are written by the PLOGO update below
            // instead.
            CurrentDatabase.AddInParameter(dbCmdInsert, "ICLOGOFILE", DbType.AnsiString, string.Empty);

            CurrentDatabase.AddInParameter(dbCmdInsert, "ICTOLLFREENO", DbType.AnsiString, company.CTOLLFREENO);
            CurrentDatabase.AddInParameter(dbCmdInsert, "ICWEBSITE", DbType.AnsiString, company.CWEBSITE );
            CurrentDatabase.AddInParameter(dbCmdInsert, "ICCIN", DbType.AnsiString, company.CCIN);

            // The callback reads ORESULT from the command handed to Helper.BeginTran and logs it;
            // the string it returns is assigned to Result.
            Result = Helper.BeginTran(this.CurrentDatabase, dbCmdInsert, delegate()
            {
                Result = Convert.ToString(CurrentDatabase.GetParameterValue(dbCmdInsert, "ORESULT"));
                SELVOTECException.WriteContent("saved with Result : " + Result.Trim());
                return Result;

            });
            // Only a reply starting with 99 leads to the byte updates; any other reply is returned
            // at once with no logo or licence stored.
            if (Result.StartsWith("99"))
            {
                // A null LogoByte runs no update, so any PLOGO already stored stays as it is.
                if (company.LogoByte !=null)
                {
                    StringBuilder strSql = new StringBuilder();
                    // The update matches on CDPID rather than firm number, so every row with that
                    // DPID gets the logo.
                    strSql.Append(" update tblcompany set PLOGO = :1 where CDPID = :2");

                    dbCmdInsert = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSql));
                    CurrentDatabase.AddInParameter(dbCmdInsert, "1", System.Data.DbType.Binary, company.LogoByte);
                    CurrentDatabase.AddInParameter(dbCmdInsert, "2", System.Data.DbType.AnsiString, company.DPID);
                    CurrentDatabase.ExecuteNonQuery(dbCmdInsert);
                }
                if (company.LicenceByte != null)
                {
                    // The row count UpdateLic returns is not checked here.
                    UpdateLic(company.DPID, company.LicenceByte);
                }
            }
            return Result.Trim();
        }

        /// <summary>
        /// Writes the licence bytes into plicense for rows whose CDPID matches and returns the
        /// affected-row count, which is 0 when no row matches or when an exception was reported.
        /// </summary>
        public int UpdateLic(string vDPID, byte[] vLicencefile)
        {
            int result = 0;
            DbCommand dbCmdUpdate = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_COMPANYMASTER");
            StringBuilder strSql = new StringBuilder();
            try
            {
                strSql.Append("update tblcompany set plicense = :1 where CDPID = :2");

                dbCmdUpdate = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSql));
                CurrentDatabase.AddInParameter(dbCmdUpdate, "1", System.Data.DbType.Binary, vLicencefile);
                CurrentDatabase.AddInParameter(dbCmdUpdate, "2", System.Data.DbType.AnsiString, vDPID);
                result = CurrentDatabase.ExecuteNonQuery(dbCmdUpdate);
            }
            catch (Exception objException)
            {
                Helper.SendException(objException);
            }
            return result;
        }
    }
}
