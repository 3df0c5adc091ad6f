/*
 * Handles additional charges during bill data generation for the logged-in user's firm.
 * getAdditionalChargesDetails reads the unbilled charge rows for one transaction date. getCharges
 * lists the fee codes flagged as additional charges. saveAdditionalChargesDetails passes a date
 * and a file name to a stored procedure and returns the trimmed result text. The two readers build
 * their SQL by formatting the firm number and date into the text, while the saver sends every
 * value as a command parameter.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Linq;
using Model.User;

namespace DataAccessLayer.Transactions.BillDataGeneration
{
   public class dalAdditionalCharges : DALBase
    {
       public dalAdditionalCharges(Model.User.modUsers user) : base(user) { }

        /// <summary>
        /// Selects rows where Ctransactionbilled is 'N', Ntransactiontype is -6 and Cisincode
        /// equals the fixed literal. Each row's client name comes from Dpnsdl.Fnchkvalue with
        /// 'Clmast'. Each row also carries its Oracle Rowid and a constant Cdeleted column of 'N'.
        /// </summary>
        public DataTable getAdditionalChargesDetails(DateTime TransDate)
        {
            DataSet dt = null;
            StringBuilder sb = new StringBuilder();

            try
            {
                sb.Append(" Select Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) As Cclientname, Nfeescode,");                
                sb.Append("       Cnsdldescription, Nmanualrate, Rowid, 'N' As Cdeleted");                
                sb.Append("  From Tbltrnhistory");              
                sb.AppendFormat(" Where Nfirmnumber = {0}", user.FirmNumber);
                sb.Append("   And Ctransactionbilled = 'N'");               
                sb.Append("   And Ntransactiontype = -6");               
                // The date is written as a two-digit day, the month abbreviation from the current
                // culture and a four-digit year, with no separators. It is compared to
                // Dtransactiondate as a quoted string, so the comparison depends on the database
                // converting that text to a date.
                sb.AppendFormat("   And Dtransactiondate = '{0}'", TransDate.ToString("ddMMMyyyy"));
                sb.Append("   And Cisincode = 'XXXXXXXXXXXX'");                               
                sb.Append(" Order By Cclientboid");
                DbCommand objCommand1 = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                dt = this.CurrentDatabase.ExecuteDataSet(objCommand1);
            }
            catch (Exception ex)
            {
                // The exception is reported and not rethrown, so dt stays null when the query
                // fails.
                Helper.SendException(ex);
            }

            return dt.Tables[0];
        }

        /// <summary>
        /// Returns description and code for every fee with Nadditionalcharges = 1, ordered by fee
        /// code.
        /// </summary>
        public DataTable getCharges()
        {
            DataSet dt = null;
            StringBuilder sb = new StringBuilder();

            try
            {
                sb.Append("Select Tbldpclfees.Cfeesdescription, Tbldpclfees.Nfeescode");
                sb.Append("  From Tbldpclfees");
                sb.Append(" Where Nadditionalcharges = 1");
                sb.Append(" Order By Tbldpclfees.Nfeescode");
                DbCommand objCommand1 = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                dt = this.CurrentDatabase.ExecuteDataSet(objCommand1);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }

            return dt.Tables[0];
        }

        /// <summary>
        /// Only the date, file name and directory carry values. Client, fee code, description and
        /// amount go out empty or null, and IMUACT is fixed at "F".
        /// </summary>
        public string saveAdditionalChargesDetails(DateTime TransDate, string FileName)
        {
            string Result = string.Empty;
            try
            {
                DbCommand cmd1 = this.CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_additionalcharges");
                this.CurrentDatabase.AddOutParameter(cmd1, "ORESULT", System.Data.DbType.AnsiString, 5000);

                this.CurrentDatabase.AddInParameter(cmd1, "IMUACT", DbType.String, "F");
                this.CurrentDatabase.AddInParameter(cmd1, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
                this.CurrentDatabase.AddInParameter(cmd1, "ICCLIENTBOID", DbType.String, string.Empty);
                // The date is sent as dd/MM/yyyy text, which is a different layout from the
                // ddMMMyyyy used when reading charges.
                this.CurrentDatabase.AddInParameter(cmd1, "IDTRANDATE", DbType.String, TransDate.ToString("dd/MM/yyyy"));
                this.CurrentDatabase.AddInParameter(cmd1, "INFEESCODE", DbType.Double, null);
                this.CurrentDatabase.AddInParameter(cmd1, "ICDESCRIPTION", DbType.String, string.Empty);
                this.CurrentDatabase.AddInParameter(cmd1, "INAMOUNT", DbType.Double, null);
                this.CurrentDatabase.AddInParameter(cmd1, "ICFILENAME", DbType.String, FileName);
                this.CurrentDatabase.AddInParameter(cmd1, "ICFILEDIRECTORY", DbType.String, user.DBFileDirectory);
                                
                // Helper.BeginTran runs the command, and the delegate reads the output parameter.
                // The delegate's return value becomes Result.
                Result = Helper.BeginTran(this.CurrentDatabase, cmd1, delegate
                {
                    Result = Convert.ToString(this.CurrentDatabase.GetParameterValue(cmd1, "Oresult"));
                    return Result;
                });
            }
            catch (Exception Ex)
            {
                Helper.SendException(Ex);
            }

            return Result.Trim();
        }
    }
}
