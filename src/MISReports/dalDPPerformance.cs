/*
 * Fetches DP performance data for the current user's firm through the library class
 * APC_DPPerformance, in two forms. The first is a summary over a date range filtered by branch,
 * client code, client name and UDS clients. The second is a zoomed view over the same range
 * filtered by instruction type. Both methods point the library object at the inherited
 * CurrentDatabase and pass the user's login, decrypted password, data string, firm number and
 * FiredFrom. Each then checks the returned table for rows and the out message for an error, in
 * that order, and forwards either problem to ExceptionFormating.SendException.
 */
using System;
using System.Data.Common;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Security.Cryptography;
using System.Net.Mail;

using Model;
using Model.Settings;
using Model.Helper;
using Model.User;
using Model.MISReports;

namespace DataAccessLayer.MISReports
{
    /// <summary>
    /// This class used to generate DP performance data.
    /// </summary>
    public class dalDPPerformance : DALBase
    {
        /// <summary>
        /// Hands the user to DALBase, which supplies the user and CurrentDatabase members both
        /// report methods read.
        /// </summary>
        public dalDPPerformance(Model.User.modUsers _CurrentUser)
            : base(_CurrentUser)
        {
        }

        /// <summary>
        ///  This method is used to execute DP performance.
        /// </summary>
        /// <param name="_modDPPerformanceCriteria"></param>
        /// <returns></returns>
        public DataTable getDPPerformance(modDPPerformanceCriteria _modDPPerformanceCriteria)
        {
            DataTable dtableDpPerformance = new DataTable();
            string Result = string.Empty;

            ldNSDLDLL.Class.Reports.MIS.APC_DPPerformance objDpPerformance = new ldNSDLDLL.Class.Reports.MIS.APC_DPPerformance();
            // The connection is assigned before the report call so the library runs against the
            // current user's database.
            objDpPerformance.OraConnection = CurrentDatabase;

            // FromDate and ToDate go through Convert.ToDateTime, so text that is not a date throws
            // FormatException before the library is reached, and a null value becomes
            // DateTime.MinValue.
            dtableDpPerformance = objDpPerformance.DPPerformance(user.LoginName,
                                                                 EncryptionUtility.Decrypt(user.Password),
                                                                 user.DataString,
                                                                 user.FirmNumber,
                                                                 Convert.ToDateTime(_modDPPerformanceCriteria.FromDate),
                                                                 Convert.ToDateTime(_modDPPerformanceCriteria.ToDate),
                                                                 _modDPPerformanceCriteria.BranchCode,
                                                                 _modDPPerformanceCriteria.FromClientCode,
                                                                 _modDPPerformanceCriteria.ToClientCode,
                                                                 _modDPPerformanceCriteria.FromClientName,
                                                                 _modDPPerformanceCriteria.ToClientName,
                                                                 _modDPPerformanceCriteria.UDSClients,
                                                                 user.FiredFrom,
                                                                 out Result);

            // Only a non-null table with zero rows is reported as Records Not Found; a null table
            // skips this check. The empty check runs before the library's message is examined.
            if (dtableDpPerformance != null && dtableDpPerformance.Rows.Count == 0)
                ExceptionFormating.SendException("Records Not Found");
            if (ExceptionFormating.HasError(Result))
                ExceptionFormating.SendException(Result);


            return dtableDpPerformance;
        }

        public DataTable getDPPerformanceZoom(modDPPerformanceCriteria _modDPPerformanceCriteria)
        {
            DataTable dtableDpPerformance = new DataTable();
            string Result = string.Empty;
            ldNSDLDLL.Class.Reports.MIS.APC_DPPerformance objDpPerformance = new ldNSDLDLL.Class.Reports.MIS.APC_DPPerformance();
            objDpPerformance.OraConnection = CurrentDatabase;

            // The zoom call drops the branch and client filters and sends the instruction type
            // that DalHelpers.getDPPerformanceZoomType derives from CINSTTYPE.
            dtableDpPerformance = objDpPerformance.DPPerformanceZoom(user.LoginName,
                                                                     EncryptionUtility.Decrypt(user.Password),
                                                                     user.DataString,
                                                                     user.FirmNumber,
                                                                     Convert.ToDateTime(_modDPPerformanceCriteria.FromDate),
                                                                     Convert.ToDateTime(_modDPPerformanceCriteria.ToDate),
                                                                     DalHelpers.getDPPerformanceZoomType(_modDPPerformanceCriteria.CINSTTYPE),
                                                                     user.FiredFrom,
                                                                     out Result);

            if (dtableDpPerformance != null && dtableDpPerformance.Rows.Count == 0)
                ExceptionFormating.SendException("Records Not Found");
            if (ExceptionFormating.HasError(Result))
                ExceptionFormating.SendException(Result);


            return dtableDpPerformance;
        }



    }
}
