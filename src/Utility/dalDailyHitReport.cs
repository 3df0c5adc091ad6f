/*
 * Reads and records the per-firm history of menu hits kept in table tbloptionhis. Every query is
 * scoped to the firm number of the user object handed to the base class, and runs through
 * CurrentDatabase; the query methods return the first table of the result. The list methods span
 * from a given date to the user's login date. The report methods share one filter scheme: optional
 * equality on menu name and operator, bound as named parameters, plus one calendar day taken from
 * FromDate. InsertDailyHits writes a single hit through a stored procedure inside
 * Helper.BeginTran.
 */
using System;
using System.Linq;
using System.Text;

using Model.Utility;
using Model.User;


using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace DataAccessLayer.Utility
{
    public class dalDailyHitReport : DALBase
    {

        /// <summary>
        /// Hands the user to DALBase, which supplies the user and CurrentDatabase members used by
        /// every method below.
        /// </summary>
        public dalDailyHitReport(Model.User.modUsers user) : base(user)
        {
        }
        /// <summary>
        /// Returns the distinct menu names hit from TransDate through the login date, both whole
        /// days included.
        /// </summary>
        public DataTable getMenu(DateTime TransDate)
        {


            DataSet ds = null;
            try
            {
                StringBuilder sqlCommand = new StringBuilder();
                // Both sides are fixed-width yyyymmdd digit strings, so string comparison orders
                // them like dates and ignores the time of day. Oracle's mm and .NET's MM both mean
                // month here.
                sqlCommand.Append(string.Format(" Select Distinct cmenuname From tbloptionhis where nfirmnumber={0} and to_char(ddatetime, 'yyyymmdd')>='{1:yyyyMMdd}' and to_char(ddatetime, 'yyyymmdd')<='{2:yyyyMMdd}'", user.FirmNumber, TransDate, Convert.ToDateTime(user.LoginTime)));
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlCommand));
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);

            }
            catch (Exception ex)
            {
                // After the exception is passed to Helper.SendException, control falls through to
                // the return below.
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Same date range and firm filter as getMenu, but lists distinct operator names.
        /// </summary>
        public DataTable getOperator(DateTime TransDate)
        {
            DataSet ds = null;
            try
            {
                StringBuilder sqlCommand = new StringBuilder();
                sqlCommand.Append(string.Format(" select distinct coperator from tbloptionhis where nfirmnumber={0} and to_char(ddatetime, 'yyyymmdd')>='{1:yyyyMMdd}'  and to_char(ddatetime, 'yyyymmdd')<='{2:yyyyMMdd}'", user.FirmNumber, TransDate, Convert.ToDateTime(user.LoginTime)));
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlCommand));
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }





        /// <summary>
        /// Counts one day's hits under the shared filters and hands the count back as text through
        /// Total, which starts empty.
        /// </summary>
        public void getcount(modDailyHitReportParam vmodDailyHit, out string Total)
        {
            DataSet ds = null;
            Total = string.Empty;
            try
            {
                StringBuilder sqlCommand = new StringBuilder();
                // count(*) with no group by yields exactly one row, which the code below reads.
                sqlCommand.Append(string.Format("select count(*) as NTOTALCOUNT from tbloptionhis where nfirmnumber={0} ",user.FirmNumber));
                // MenuChecked set means every menu, so the menu condition is added only when it is
                // clear; MenuOperator works the same way for operators.
                if(!vmodDailyHit.MenuChecked)
                sqlCommand.Append(" and cmenuname=:menuName ");
                if (!vmodDailyHit.MenuOperator)
                    sqlCommand.Append(" and coperator=:operatorName ");
                // The day is matched by rendering both the column and FromDate as dd/mm/yyyy text,
                // so any time within that day qualifies.
                sqlCommand.Append(string.Format("   and to_char(ddatetime, 'dd/mm/yyyy') = '{0:dd/MM/yyyy}'", Convert.ToDateTime(vmodDailyHit.FromDate)));
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlCommand));
                // Parameters are bound under exactly the same conditions as their placeholders
                // were appended, keeping the placeholders and bound values in step.
                if (!vmodDailyHit.MenuChecked)
                    CurrentDatabase.AddInParameter(dbCommand, "menuName", DbType.AnsiString, vmodDailyHit.CMENUNAME);
                if (!vmodDailyHit.MenuOperator)
                    CurrentDatabase.AddInParameter(dbCommand, "operatorName", DbType.AnsiString, vmodDailyHit.COPERATOR);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
                if (ds.Tables[0].Rows.Count > 0 || ds.Tables[0] != null)
                {

                    // A count of 0 becomes an empty string, and any other count its digits, e.g.
                    // 37 becomes "37".
                    Total = Convert.ToInt32(ds.Tables[0].Rows[0][0]) == 0 ? string.Empty : Convert.ToString(ds.Tables[0].Rows[0][0]);

                }
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }

        }

        /// <summary>
        /// Lists each hit of the chosen day as one row, using the same menu, operator and date
        /// filters as getcount.
        /// </summary>
        public DataTable getDailyhits(modDailyHitReportParam vmodDailyHit)
        {
            DataSet ds = null;
            try
            {
                StringBuilder sqlCommand = new StringBuilder();

                sqlCommand.Append(" select cmenuname as CMENUNAME,");
                // naccessedfrom 0 is shown as H.O.; any other value, including the 1 written for
                // branch logins, shows as Branch.
                sqlCommand.Append(" decode(naccessedfrom, 0, 'H.O.', 'Branch') as CFIREDFROM,");
                sqlCommand.Append(" coperator as COPERATOR,");
                // chr(160) is prepended to the formatted time text; Oracle's hh is the 12-hour
                // hour.
                sqlCommand.Append(" chr(160) || to_char(ddatetime, 'dd/mm/yyyy hh:mi:ss') as CTIMEACCESSED,");
                // Derives a second label from the same flag: value 0 gives the main-software text,
                // anything else the ASP text.
                sqlCommand.Append(" decode(naccessedfrom,");
                sqlCommand.Append("  0,");
                sqlCommand.Append("   'cyleDor Main Software',");
                sqlCommand.Append("  'cyleDor ASP Software') as CACCESSEDFROM,");
                sqlCommand.Append("  CLOGINCOMPUTER");
                sqlCommand.Append("  from tbloptionhis");
                // The firm number is placed into the text, while menu and operator values are
                // bound as parameters.
                sqlCommand.Append(string.Format("  where nfirmnumber = {0}",user.FirmNumber));
                if (!vmodDailyHit.MenuChecked)
                    sqlCommand.Append(" and cmenuname=:menuName ");
                if (!vmodDailyHit.MenuOperator)
                    sqlCommand.Append(" and coperator=:operatorName ");
                sqlCommand.Append(string.Format("   and to_char(ddatetime, 'dd/mm/yyyy') = '{0:dd/MM/yyyy}'",Convert.ToDateTime(vmodDailyHit.FromDate)));
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlCommand));
                if (!vmodDailyHit.MenuChecked)
                    CurrentDatabase.AddInParameter(dbCommand, "menuName", DbType.AnsiString, vmodDailyHit.CMENUNAME);
                if (!vmodDailyHit.MenuOperator)
                    CurrentDatabase.AddInParameter(dbCommand, "operatorName", DbType.AnsiString, vmodDailyHit.COPERATOR);



                ds = CurrentDatabase.ExecuteDataSet(dbCommand);

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }


        /// <summary>
        /// Counts the chosen day's hits per menu name, returning one row per menu with COPTION and
        /// TIMES.
        /// </summary>
        public DataTable getOptionAccessed(modDailyHitReportParam vmodDailyHit)
        {

            DataSet ds = null;
            try
            {
                StringBuilder sqlCommand = new StringBuilder();

                sqlCommand.Append(" select cmenuname as COPTION, count(*) as TIMES ");
                sqlCommand.Append(" from tbloptionhis ");
                sqlCommand.Append(string.Format("  where nfirmnumber = {0}", user.FirmNumber));
                if (!vmodDailyHit.MenuChecked)
                    sqlCommand.Append(" and cmenuname=:menuName ");
                if (!vmodDailyHit.MenuOperator)
                    sqlCommand.Append(" and coperator=:operatorName ");
                sqlCommand.Append(string.Format("   and to_char(ddatetime, 'dd/mm/yyyy') = '{0:dd/MM/yyyy}'",Convert.ToDateTime(vmodDailyHit.FromDate)));
                // The group by must follow the whole where clause, so it is appended after the
                // date condition.
                sqlCommand.Append(" group by cmenuname");

                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlCommand));
                // Binding mirrors the conditional placeholders above.
                if (!vmodDailyHit.MenuChecked)
                    CurrentDatabase.AddInParameter(dbCommand, "menuName", DbType.AnsiString, vmodDailyHit.CMENUNAME);
                if (!vmodDailyHit.MenuOperator)
                    CurrentDatabase.AddInParameter(dbCommand, "operatorName", DbType.AnsiString, vmodDailyHit.COPERATOR);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];

        }


        /// <summary>
        /// Counts the chosen day's hits per operator, returning one row per operator with OPERATOR
        /// and HITS.
        /// </summary>
        public DataTable getOpratorHits(modDailyHitReportParam vmodDailyHit)
        {

            DataSet ds = null;
            try
            {
                StringBuilder sqlCommand = new StringBuilder();
                
                sqlCommand.Append(" select COPERATOR as OPERATOR, count(*) as HITS ");
                sqlCommand.Append(" from tbloptionhis ");
                sqlCommand.Append(string.Format("  where nfirmnumber = {0}", user.FirmNumber));
                if (!vmodDailyHit.MenuChecked)
                    sqlCommand.Append(" and cmenuname=:menuName ");
                if (!vmodDailyHit.MenuOperator)
                    sqlCommand.Append(" and coperator=:operatorName ");
                sqlCommand.Append( string.Format("   and to_char(ddatetime, 'dd/mm/yyyy') = '{0:dd/MM/yyyy}'",Convert.ToDateTime(vmodDailyHit.FromDate)));            
                // Grouping by coperator yields one row per operator who has at least one matching
                // hit.
                sqlCommand.Append("  group by coperator");
               

                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlCommand));
                if (!vmodDailyHit.MenuChecked)
                    CurrentDatabase.AddInParameter(dbCommand, "menuName", DbType.AnsiString, vmodDailyHit.CMENUNAME);
                if (!vmodDailyHit.MenuOperator)
                    CurrentDatabase.AddInParameter(dbCommand, "operatorName", DbType.AnsiString, vmodDailyHit.COPERATOR);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];

        }

        /// <summary>
        /// Buckets the chosen day's hits by hour of day on the 24-hour clock.
        /// </summary>
        public DataTable getTotalHits(modDailyHitReportParam vmodDailyHit)
        {

            DataSet ds = null;
            try
            {
                StringBuilder sqlCommand = new StringBuilder();
                
                // hh24 gives two-digit hours 00 to 23; e.g. hits at 09:15 and 09:50 give one row
                // with CHOURS 09 and TOTALCOUNT 2. Hours without hits produce no row.
                sqlCommand.Append(" select to_char(ddatetime, 'hh24') as CHOURS, count(*) as TOTALCOUNT");
                sqlCommand.Append(" from tbloptionhis");
                sqlCommand.Append(string.Format("  where nfirmnumber = {0}", user.FirmNumber));
                if (!vmodDailyHit.MenuChecked)
                    sqlCommand.Append(" and cmenuname=:menuName ");
                if (!vmodDailyHit.MenuOperator)
                    sqlCommand.Append(" and coperator=:operatorName ");
                // The date condition and the group by are joined into one format string, so the
                // group by lands after the day filter.
                sqlCommand.Append(string.Format("   and to_char(ddatetime, 'dd/mm/yyyy') = '{0:dd/MM/yyyy}'"+"  group by to_char(ddatetime, 'hh24')",Convert.ToDateTime(vmodDailyHit.FromDate)));




                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sqlCommand));
                if (!vmodDailyHit.MenuChecked)
                    CurrentDatabase.AddInParameter(dbCommand, "menuName", DbType.AnsiString, vmodDailyHit.CMENUNAME);
                if (!vmodDailyHit.MenuOperator)
                    CurrentDatabase.AddInParameter(dbCommand, "operatorName", DbType.AnsiString, vmodDailyHit.COPERATOR);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];

        }
        /// <summary>
        /// Records one hit for the current user and firm. vcLoginName is stored as the login
        /// computer, while the operator always comes from user.LoginName.
        /// </summary>
        public void InsertDailyHits(string vcLevelName, string vcMenuName, string vcLoginName)
        {

            DbCommand cmd = null;

            string Result = string.Empty;
            try
            {
                // sp_optionhis is called with action flag I; its oresult output comes back as
                // text.
                cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_optionhis");

                // The output parameter is sized at 5000 characters for the text the procedure
                // returns.
                CurrentDatabase.AddOutParameter(cmd, "oresult", DbType.String, 5000);

                CurrentDatabase.AddInParameter(cmd, "imuact", DbType.String, "I");
                CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.String, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "icoperator", DbType.String, user.LoginName);
                CurrentDatabase.AddInParameter(cmd, "iclevelname", DbType.String, vcLevelName);
                CurrentDatabase.AddInParameter(cmd, "icmenuname", DbType.String, vcMenuName);
                // The ASP unique id is always sent as 0 from this method.
                CurrentDatabase.AddInParameter(cmd, "inaspuniqueid", DbType.Int32, 0);
                // Sends 1 for a branch login and 0 otherwise; getDailyhits turns these values into
                // Branch and H.O.
                CurrentDatabase.AddInParameter(cmd, "inaccessedfrom", DbType.String, user.IsBranchLogin ? 1 : 0);
                CurrentDatabase.AddInParameter(cmd, "iclogincomputer", DbType.String, vcLoginName);
                // The lambda given to Helper.BeginTran reads oresult from the command; the text it
                // yields stays local and is not returned to the caller.
                Result = Helper.BeginTran(CurrentDatabase, cmd, () =>
                {
                    Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "oresult"));
                    return Result;
                });

            }
            catch (Exception)
            {
            }
        }

       


    }
}
