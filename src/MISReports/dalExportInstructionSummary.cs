/*
 * Reads exported batch records for the user's firm from tblexportedbatchdetails between two dates.
 * It builds an Oracle SQL string in a StringBuilder and runs it through
 * CurrentDatabase.ExecuteDataSet. Rows come back sorted by batch number, with columns aliased in
 * mixed case.
 */
using System;
using System.Data.Common;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Security.Cryptography;
using System.Text;
using System.Net.Mail;
using Model;
using Model.MISReports;
using Model.Settings;
using Model.Helper;
using Model.User;

namespace DataAccessLayer.MISReports
{
    /// <summary>
    /// This class used to generate Export Instruction Summary details.
    /// </summary>
    public class dalExportInstructionSummary : DALBase
    {
        public dalExportInstructionSummary(Model.User.modUsers _CurrentUser)
            : base(_CurrentUser)
        {
        }

        /// <summary>
        /// This method is used to execute Export Instruction Summary details. 
        /// </summary>
        /// <param name="vFromDate"></param>
        /// <param name="vToDate"></param>
        /// <returns></returns>
        public DataTable getExportInstructionSummary(DateTime vFromDate, DateTime vToDate)
        {
            DataSet dsExportSummary = new DataSet();
            StringBuilder sbselect = new StringBuilder();
            try
            {
                sbselect.Append(" Select NBATCHNO As Nbatchno, ");
                sbselect.Append(" CINSTTYPENAME As Cinsttypename, NNOOFRECORDS as Nnoofrecords, CUSERNAME as Cusername, DIMPEXPDATE as Dimpexpdate, CSTATUS As Cstatus ");
                sbselect.Append(" From tblexportedbatchdetails e ");
                // The firm number is written straight into the SQL text, so only the current
                // user's firm is read.
                sbselect.AppendFormat(" Where e.Nfirmnumber = {0} ", user.FirmNumber);
                // Both dates are formatted as dd/MM/yyyy and read back by to_date with the same
                // mask, so any time of day in vFromDate and vToDate is dropped.
                sbselect.AppendFormat(" And e.DIMPEXPDATE >= to_date('{0}','dd/MM/yyyy') ", vFromDate.ToString("dd/MM/yyyy"));
                sbselect.AppendFormat(" And e.DIMPEXPDATE <= to_date('{0}','dd/MM/yyyy') ", vToDate.ToString("dd/MM/yyyy"));
                // Order By 1 sorts on the first selected column, NBATCHNO.
                sbselect.Append(" Order By 1 ");
                DbCommand cmdselect = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbselect));

                dsExportSummary = CurrentDatabase.ExecuteDataSet(cmdselect);
            }
            catch (Exception ex)
            {
                // Exceptions from building or running the query go to Helper.SendException.
                Helper.SendException(ex);
            }
            // Only the first table of the data set is returned to the caller.
            return dsExportSummary.Tables[0];
        }


    }
}
