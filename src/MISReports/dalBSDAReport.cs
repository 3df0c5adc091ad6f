/*
 * Builds one Oracle query for a single valuation date, joining tblbsdaclientvaluation to its
 * tblclmast row on firm number and cclientboid, and returns the first table of the result.
 * Optional branch, group and family-code filters from BSDAReportParam are written into the SQL
 * text. The user's firm number is always added, and the inherited branch clause is added for
 * branch logins.
 */
using System;
using System.Data;
using Model.MISReports;
using Oracle.ManagedDataAccess.Client;
using Model.User;
using ldNSDLDLL.Class.Reports.MIS;

namespace DataAccessLayer.MISReports
{
    public class dalBSDAReport : DALBase
    {
        public dalBSDAReport(Model.User.modUsers oUser)
            : base(oUser)
        {
        }

        /// <summary>
        /// Gets BSDA Report
        /// </summary>
        /// <param name="vBSDAReportParam"></param>
        /// <returns></returns>
        public DataTable BSDAReportCode(BSDAReportParam vBSDAReportParam)
        {
            DataSet dsData = null;
            
            try
            {
                System.Text.StringBuilder sbSqlString = new System.Text.StringBuilder();
                sbSqlString.Append("select tblbsdaclientvaluation.cclientboid,tblbsdaclientvaluation.dvaluationdate,tblclmast.cfamilycode, ");
                sbSqlString.Append("tblclmast.cclientname,tblclmast.cbranchcode,tblclmast.cgroupcode,tblbsdaclientvaluation.nvaluation, ");
                sbSqlString.Append(" tblbsdaclientvaluation.NNdebtsecuritiesvaluation, tblbsdaclientvaluation.NNnondebtsecuritiesvaluation, tblbsdaclientvaluation.NCbsdaflag ");
                sbSqlString.Append("from tblbsdaclientvaluation, tblclmast");
                sbSqlString.Append(" where tblbsdaclientvaluation.nfirmnumber=tblclmast.nfirmnumber");
                sbSqlString.Append(" and tblbsdaclientvaluation.cclientboid=tblclmast.cclientboid");
                // The date is formatted with the same dd/MM/yyyy pattern that to_Date is given, so
                // day and month keep their places; the fifth day of the third month becomes 05/03
                // followed by the four-digit year. Only rows valued on exactly that date match.
                sbSqlString.AppendFormat(" and tblbsdaclientvaluation.dvaluationdate=to_Date('{0}','dd/MM/yyyy')", Convert.ToDateTime(vBSDAReportParam.FromDate).ToString("dd/MM/yyyy"));

                if (string.IsNullOrWhiteSpace(vBSDAReportParam.BranchCode) == false)
                    sbSqlString.AppendFormat(" and tblclmast.cbranchcode='{0}' ", vBSDAReportParam.BranchCode.Replace("'", "''"));

                if (string.IsNullOrWhiteSpace(vBSDAReportParam.GROUPCODE) == false)
                    sbSqlString.AppendFormat(" and tblclmast.cgroupcode='{0}' ", vBSDAReportParam.GROUPCODE.Replace("'", "''"));

                // The family-code range is added only when both bounds are non-blank, and both
                // ends are inclusive text comparisons. If just one bound is given, no family
                // filter is added at all.
                if (string.IsNullOrWhiteSpace(vBSDAReportParam.FromFamilyCode) == false && string.IsNullOrWhiteSpace(vBSDAReportParam.ToFamilyCode) == false)
                    sbSqlString.AppendFormat(" and tblclmast.cfamilycode>='{0}' and tblclmast.cfamilycode<='{1}' ", vBSDAReportParam.FromFamilyCode.Replace("'", "''"), vBSDAReportParam.ToFamilyCode.Replace("'", "''"));

                sbSqlString.AppendFormat(" and tblbsdaclientvaluation.nfirmnumber={0}", user.FirmNumber);

                if (user.IsBranchLogin)
                    sbSqlString.Append(GetBranchQuery("Tblclmast"));

                System.Data.Common.DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSqlString));
                dsData = CurrentDatabase.ExecuteDataSet(objCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dsData.Tables[0];
        }      
    }
}
