/*
 * Supports the charges master audit trail in three steps. getFessMainDetails lists fee main codes,
 * getFessRefreshDetails lists the audit entries for one code within a date range, and
 * getFeesRowDetails turns one entry into Description/NewValue/OldValue rows. getFessRefreshDetails
 * formats the modified date as text, and getFeesRowDetails parses that text back with the same
 * mask, so the two masks must match.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model;


namespace DataAccessLayer.Utility.Audit_Trails
{
    public class dalChargesMasterAuditReport : DALBase
    {
        public dalChargesMasterAuditReport(Model.User.modUsers oUser) : base(oUser) { }

        //Get list of fee codes
        public DataTable getFessMainDetails()
        {
            DataSet dRet = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                //Distinct avoids duplicate fees codes in the list.
                sb.AppendFormat("Select Distinct t.Cfeesmaincode, t.cfeesmaindescription From tblclfees t Where t.Nfirmnumber = {0} ", user.FirmNumber);
                DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                dRet = CurrentDatabase.ExecuteDataSet(dbCmd);
            }
            catch (Exception ex) { Helper.SendException(ex); }
            return dRet.Tables[0];
        }

        //Show Refreshed data
        public DataTable getFessRefreshDetails(Model.Utility.AuditTrail.modChargesMasterAuditReport vChargesMaster, DateTime fromDate, DateTime toDate)
        {
            DataSet dRet = null;
            try
            {
                StringBuilder sb = new StringBuilder();

                // Dmodifieddate is returned as 'dd/mm/yyyy hh24:mi:ss' text, the form
                // getFeesRowDetails expects as ModDate.
                sb.Append(" Select f.Nfeescode, f.cnewfeesdescription, To_Char(t.Dmodifieddate, 'dd/mm/yyyy hh24:mi:ss') As Dmodifieddate , t.Coperatornew, t.Coperatorold ");
                sb.Append(" From Tblauditfees t, Tbldpclfees f ");
                sb.Append(" Where t.Nfeescodeold = f.Nfeescode ");
                sb.AppendFormat(" And t.Nfirmnumber = {0} ", user.FirmNumber);
                sb.AppendFormat(" And t.Cfeesmaincodeold = '{0}' ", EscapeSql(vChargesMaster.CFEESMAINCODE));
                // The .NET ddMMMyyyy pattern writes a month abbreviation from the current culture;
                // comparing against Trunc of the modification date makes both ends inclusive whole
                // days.
                sb.AppendFormat(" And Trunc(t.Dmodifieddate) >= '{0:ddMMMyyyy}' ", fromDate);
                sb.AppendFormat(" And Trunc(t.Dmodifieddate) <= '{0:ddMMMyyyy}' ", toDate);

                DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                dRet = CurrentDatabase.ExecuteDataSet(dbCmd);
            }
            catch (Exception ex) { Helper.SendException(ex); }
            return dRet.Tables[0];
        }

        //get Old and New value.
        public DataTable getFeesRowDetails(string feesMainCode, int FeesCode, string ModDate)
        {
            string Col = Columns("TBLAUDITFEESDETAIL");

            // CFEESMAINCODEOLD is dropped from the select list and used only in the WHERE clause.
            Col = Col.Replace("CFEESMAINCODEOLD,", "");
            DataSet dRet = null;
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(" Select {0} ", Col);
            sb.Append("   From DPNSDL.TBLAUDITFEESDETAIL ");
            sb.AppendFormat("  Where Cfeesmaincodeold = '{0}' ", EscapeSql(feesMainCode));
            sb.AppendFormat(" And Nfeescodeold = {0} ", FeesCode);
            sb.AppendFormat("    And Dmodifieddate = To_Date('{0}', 'dd/mm/yyyy HH24:MI:SS') ", EscapeSql(ModDate));
            sb.AppendFormat("    And Nfirmnumber = {0} ", user.FirmNumber);

            // There is no try/catch here, so database errors reach the caller.
            DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
            dRet = CurrentDatabase.ExecuteDataSet(dbCmd);

            DataTable dt = new System.Data.DataTable("New");
            dt.Columns.Add("Description");
            dt.Columns.Add("NewValue");
            dt.Columns.Add("OldValue");
            // Columns are read in pairs: column i is a NEW column whose caption is its comment
            // alias, column i+1 is its OLD partner, and the extra i++ skips that partner. Only the
            // first row is read, so at least one row must match. For example X_NEW As "Rate",
            // X_OLD gives the row Rate, new value, old value.
            for (int i = 0; i < dRet.Tables[0].Columns.Count; i++)
            {
                dt.Rows.Add(dRet.Tables[0].Columns[i].Caption, dRet.Tables[0].Rows[0].Field<object>(i), dRet.Tables[0].Rows[0].Field<object>(i + 1));
                i++;
            }
            return dt;
        }
        /// <summary>
        /// Reads the column comments of TBLAUDITFEESDETAIL in column-name order. Names containing
        /// NEW get their comment, cut to 30 characters, as a quoted alias; names containing OLD are
        /// listed bare; all others are left out.
        /// </summary>
        private string Columns(string TableName)
        {
            DataSet dRet = null;
            string sRet = string.Empty;
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(" Select Comments, Column_Name ");
            sb.AppendFormat("   From All_Col_Comments ");
            sb.AppendFormat("  Where Table_Name = 'TBLAUDITFEESDETAIL' ");
            sb.AppendFormat("    And Comments != ' ' ");
            sb.AppendFormat("  Order By Column_Name ");

            DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
            dRet = CurrentDatabase.ExecuteDataSet(dbCmd);

            if (dRet.Tables.Count > 0)
            {
                foreach (DataRow dr in dRet.Tables[0].Rows)
                {
                    // LastIndexOf(...) >= 0 acts as a contains test, and NEW is checked first, so
                    // a name holding both words counts as NEW.
                    if (dr.Field<string>("Column_Name").ToString().ToUpper().LastIndexOf("NEW") >= 0)
                        sRet += String.Format("{0} As \"{1}\",", dr.Field<string>("Column_Name"), dr.Field<string>("Comments").Length <= 30 ? dr.Field<string>("Comments") : dr.Field<string>("Comments").Substring(0, 30));
                    else if (dr.Field<string>("Column_Name").ToString().ToUpper().LastIndexOf("OLD") >= 0)
                        sRet += String.Format("{0},", dr.Field<string>("Column_Name"));
                }
            }
            // Removes the trailing comma; an empty list stays empty.
            if (sRet.Length > 0) sRet = sRet.Substring(0, sRet.Length - 1);
            return sRet;
        }

        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
