/*
 * Supplies the bill-deletion screen with lookups on tblbillsummary and runs the
 * dpnsdl.Sp_billdelete procedure. The selected bill date is the shared key: every query filters on
 * dbilldate, which is formatted into the SQL text as ddMMMyyyy. SetBillProcedure sends the date to
 * the procedure as dd/MM/yyyy instead. getBillNo and getClientBOID check that a single bill number
 * or client code exists on that date. SetBillProcedure then passes the date, the criteria and the
 * range values to the procedure. None of these methods catches exceptions, so database and
 * conversion errors reach the caller.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using CYLEDOR.DAL;
using Model.Utility.Addon;

namespace DataAccessLayer.Utility.Addon
{
    public class dalBillDeletion : DALBase
    {
        public dalBillDeletion(Model.User.modUsers oUser)
            : base(oUser)           
        {
        }

        /// <summary>
        /// Lists distinct bill dates with the newest first, so the first row is the latest billing
        /// run.
        /// </summary>
        public DataTable getBillDate()
        {
            System.Data.DataSet ds = null;
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("select distinct dbilldate from tblbillsummary order by 1 desc");

            DbCommand objDBCommand = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
            ds = this.CurrentDatabase.ExecuteDataSet(objDBCommand);

            return ds.Tables[0];
        }

        /// <summary>
        /// Returns a single row holding the earliest start date and the latest end date among bills
        /// on that date. If no bill has that date, the row holds two nulls.
        /// </summary>
        public DataTable getTransDate(modBillDeletion vmodBillDeletion)
        {
            System.Data.DataSet ds = null;
            StringBuilder strSQL = new StringBuilder();

            strSQL.Append(" select min(dstarttransactiondate), max(dendtransactiondate) ");
            strSQL.Append(" from tblbillsummary ");
            // The ddMMMyyyy pattern writes the day, the abbreviated month name of the current
            // culture and the four-digit year with no separators. The database must accept this
            // text as a date literal.
            strSQL.Append(string.Format(" where dbilldate = '{0:ddMMMyyyy}' ", vmodBillDeletion.BillDate));

            DbCommand objDBCommand = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
            ds = this.CurrentDatabase.ExecuteDataSet(objDBCommand);

            return ds.Tables[0];
        }

        /// <summary>
        /// Validates one bill number on the bill date. With only FromBill filled, FromBill is
        /// checked. With both filled, only ToBill is checked, which lets the screen validate
        /// whichever field was just entered. A blank FromBill runs no query and returns an empty
        /// table.
        /// </summary>
        public DataTable getBillNo(modBillDeletion vmodBillDeletion)
        {
            System.Data.DataSet ds = null;
            StringBuilder strSQL = new StringBuilder();
            DbCommand objDBCommand; 
            if ( !string.IsNullOrWhiteSpace(vmodBillDeletion.FromBill) && string.IsNullOrWhiteSpace(vmodBillDeletion.ToBill))
            {
                strSQL.Append(" select nbillnumber ");
                strSQL.Append(" from tblbillsummary ");
                strSQL.Append(string.Format(" where dbilldate = '{0:ddMMMyyyy}' ", vmodBillDeletion.BillDate));
                strSQL.Append(" and nbillnumber = :billno");
                objDBCommand = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
                // The bill number is bound as AnsiString, so the database converts it when it
                // compares the value with nbillnumber.
                this.CurrentDatabase.AddInParameter(objDBCommand, "billno", System.Data.DbType.AnsiString, vmodBillDeletion.FromBill);
                ds = this.CurrentDatabase.ExecuteDataSet(objDBCommand);
            }
            else if (!string.IsNullOrWhiteSpace(vmodBillDeletion.FromBill) && !string.IsNullOrWhiteSpace(vmodBillDeletion.ToBill))
            {
                strSQL.Append(" select nbillnumber ");
                strSQL.Append(" from tblbillsummary ");
                strSQL.Append(string.Format(" where dbilldate = '{0:ddMMMyyyy}' ", vmodBillDeletion.BillDate));
                strSQL.Append(" and nbillnumber = :billno");
                objDBCommand = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
                this.CurrentDatabase.AddInParameter(objDBCommand, "billno", System.Data.DbType.AnsiString, vmodBillDeletion.ToBill);
                ds = this.CurrentDatabase.ExecuteDataSet(objDBCommand);
            }
            
            // ds stays null when neither branch ran, so an empty table is returned instead.
            return ds == null ? new DataTable() : ds.Tables[0];
        }

        /// <summary>
        /// Follows the same pattern as getBillNo for client codes. FromBillClientCode alone is
        /// checked on its own, and when both are given ToBillClientCode is checked. Each matching
        /// bill row on the date comes back with its client BOID and bill date.
        /// </summary>
        public DataTable getClientBOID(modBillDeletion vmodBillDeletion)
        {
            System.Data.DataSet ds = null;
            StringBuilder strSQL = new StringBuilder();
            DbCommand objDBCommand;
            if (!string.IsNullOrWhiteSpace(vmodBillDeletion.FromBillClientCode) && string.IsNullOrWhiteSpace(vmodBillDeletion.ToBillClientCode))
            {
                strSQL.Append(" select cclientboid, dbilldate ");
                strSQL.Append(" from tblbillsummary ");
                strSQL.Append(string.Format(" where dbilldate = '{0:ddMMMyyyy}' ", vmodBillDeletion.BillDate));
                strSQL.Append(" and cclientboid = :clientboid ");
                
                objDBCommand = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
                this.CurrentDatabase.AddInParameter(objDBCommand, "clientboid", System.Data.DbType.AnsiString, vmodBillDeletion.FromBillClientCode);
                ds = this.CurrentDatabase.ExecuteDataSet(objDBCommand);
            }
            else if (!string.IsNullOrWhiteSpace(vmodBillDeletion.FromBillClientCode) && !string.IsNullOrWhiteSpace(vmodBillDeletion.ToBillClientCode))
            {
                strSQL.Append(" select cclientboid, dbilldate ");
                strSQL.Append(" from tblbillsummary ");
                strSQL.Append(string.Format(" where dbilldate = '{0:ddMMMyyyy}' ", vmodBillDeletion.BillDate));
                strSQL.Append(" and cclientboid = :clientboid ");

                objDBCommand = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
                this.CurrentDatabase.AddInParameter(objDBCommand, "clientboid", System.Data.DbType.AnsiString, vmodBillDeletion.ToBillClientCode);
                ds = this.CurrentDatabase.ExecuteDataSet(objDBCommand);
            }

            return ds == null ? new DataTable() : ds.Tables[0];
        }

        /// <summary>
        /// Lists the BOID and name from tblclmast of every client billed on the date, ordered by
        /// BOID. The IN subquery removes duplicates when a client has more than one bill.
        /// </summary>
        public DataTable getClientDetails(modBillDeletion vmodBillDeletion)
        {
            System.Data.DataSet ds = null;
            StringBuilder strSQL = new StringBuilder();

            strSQL.Append("select cclientboid, cclientname");
            strSQL.Append(" from tblclmast ");
            strSQL.Append(" where cclientboid in");
            strSQL.Append(" (select cclientboid");
            strSQL.Append(" from tblbillsummary ");
            strSQL.Append(string.Format(" where dbilldate = '{0:ddMMMyyyy}') ", vmodBillDeletion.BillDate));
            strSQL.Append(" order by 1");

            DbCommand objDBCommand = this.CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
            ds = this.CurrentDatabase.ExecuteDataSet(objDBCommand);

            return ds.Tables[0];
        }

        /// <summary>
        /// Runs the deletion as a single procedure call and returns its trimmed ORESULT message.
        /// </summary>
        public string SetBillProcedure(modBillDeletion vmodBillDeletion)
        {
            string result = string.Empty;
            string pCheck = string.Empty;

            // ICALLBILL is Y only when all four range fields are blank, which means every bill on
            // the date is deleted. If any one field is filled, the flag is N.
            if (string.IsNullOrWhiteSpace(vmodBillDeletion.FromBill) && string.IsNullOrWhiteSpace(vmodBillDeletion.ToBill) 
                && string.IsNullOrWhiteSpace(vmodBillDeletion.FromBillClientCode) && string.IsNullOrWhiteSpace(vmodBillDeletion.ToBillClientCode))           
                pCheck = "Y";
            else
                pCheck = "N";

            result = string.Empty;
            DbCommand cmd = this.CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_billdelete");
            this.CurrentDatabase.AddOutParameter(cmd, "ORESULT", System.Data.DbType.AnsiString, 5000);
            this.CurrentDatabase.AddInParameter(cmd, "IMUACT", System.Data.DbType.AnsiString, "");
            // The firm number is bound as Int16, unlike the Int32 used in the remat calls.
            this.CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", System.Data.DbType.Int16, user.FirmNumber);
            this.CurrentDatabase.AddInParameter(cmd, "IDBILLDATE", System.Data.DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodBillDeletion.BillDate));
            this.CurrentDatabase.AddInParameter(cmd, "ICBILLCRETERIA", System.Data.DbType.AnsiString, vmodBillDeletion.BillCriteria);
            this.CurrentDatabase.AddInParameter(cmd, "ICCLIENTCRITERIA", System.Data.DbType.AnsiString, vmodBillDeletion.ClientCodeCriteria);
            this.CurrentDatabase.AddInParameter(cmd, "ICUDSCRITERIA", System.Data.DbType.AnsiString, vmodBillDeletion.UDSCriteria);
            // Blank bill numbers are sent as 0. Non-numeric text makes Convert.ToInt32 throw
            // FormatException before the procedure runs. For example, FromBill "120" with a blank
            // ToBill sends 120 and 0.
            this.CurrentDatabase.AddInParameter(cmd, "INFROMBILLNO", System.Data.DbType.Int32, string.IsNullOrWhiteSpace(vmodBillDeletion.FromBill) ? 0 : Convert.ToInt32(vmodBillDeletion.FromBill));
            this.CurrentDatabase.AddInParameter(cmd, "INTOBILLNO", System.Data.DbType.Int32, string.IsNullOrWhiteSpace(vmodBillDeletion.ToBill) ? 0 : Convert.ToInt32(vmodBillDeletion.ToBill));
            this.CurrentDatabase.AddInParameter(cmd, "ICFROMCLIENT", System.Data.DbType.AnsiString, vmodBillDeletion.FromBillClientCode);
            this.CurrentDatabase.AddInParameter(cmd, "ICTOCLIENT", System.Data.DbType.AnsiString, vmodBillDeletion.ToBillClientCode);
            // The UDS file name, the file directory and IMUACT are always sent as empty strings.
            this.CurrentDatabase.AddInParameter(cmd, "ICUDSFILENAME", System.Data.DbType.AnsiString, "");
            this.CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY", System.Data.DbType.AnsiString, "");
            this.CurrentDatabase.AddInParameter(cmd, "ICALLBILL", System.Data.DbType.AnsiString, pCheck);
            // Helper.BeginTran runs cmd. The delegate reads ORESULT, and that value becomes the
            // result.
            result = Helper.BeginTran(this.CurrentDatabase, cmd, delegate { result = Convert.ToString(this.CurrentDatabase.GetParameterValue(cmd, "Oresult")); return result; });
            return result.Trim();
        }
    }
}
