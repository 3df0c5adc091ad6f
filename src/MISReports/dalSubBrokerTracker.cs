/*
 * Supports a three-level drill-down of sub-broker tracking. getSubBrokerTracker returns the
 * summary for branch, family name, family code and UDS client ranges. getSubBrokerTrackerZoom
 * takes one client ID from that summary and reuses the same criteria dates.
 * getSubBrokerTrackerInnerZoom goes further, to one counter ID and debit/credit side. Each level
 * creates its own report object on the current database connection, passes the user's credentials
 * and firm, and raises any returned error text through the exception formatter.
 */
using System;
using ldNSDLDLL.Class.Reports.MIS;
using Model.User;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.Helper;


namespace DataAccessLayer.MISReports
{
    public class dalSubBrokerTracker : DALBase
    {
        public dalSubBrokerTracker(Model.User.modUsers _CurrentUser)
            : base(_CurrentUser)
        {

        }

        public DataTable getSubBrokerTracker(Model.MISReports.modSubBrokerTrackerCriteria _modSubBrokerTrackerCriteria)
        {
            DataTable objDTB = null;
            string strError = string.Empty;

            APC_SubBrokerTracker _objOverSubBrokerTrackerReport = new APC_SubBrokerTracker();
            _objOverSubBrokerTrackerReport.OraConnection = CurrentDatabase;
            objDTB = _objOverSubBrokerTrackerReport.SubBrokerTracker(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString,
                user.FirmNumber, Convert.ToDateTime(_modSubBrokerTrackerCriteria.FromDate),Convert.ToDateTime(_modSubBrokerTrackerCriteria.ToDate),
                _modSubBrokerTrackerCriteria.BranchCode, _modSubBrokerTrackerCriteria.FromFamilyName, _modSubBrokerTrackerCriteria.ToFamilyName,
                _modSubBrokerTrackerCriteria.FromFamilyCode, _modSubBrokerTrackerCriteria.ToFamilyCode, _modSubBrokerTrackerCriteria.UDSClients, user.FiredFrom, ref strError);

            if (Model.ExceptionFormating.HasError(strError)) Model.ExceptionFormating.SendException(strError);
            return objDTB;
        }

        /// <summary>
        /// Only the date range is read from the criteria object. The branch and family filters of
        /// the summary are not passed at this level.
        /// </summary>
        public DataTable getSubBrokerTrackerZoom(string _ClientID,Model.MISReports.modSubBrokerTrackerCriteria _modSubBrokerTrackerCriteria)
        {
             string strError = string.Empty;

             APC_SubBrokerTracker _objOverSubBrokerTrackerReport = new APC_SubBrokerTracker();
             _objOverSubBrokerTrackerReport.OraConnection = CurrentDatabase;
             DataTable objDTB = _objOverSubBrokerTrackerReport.SubBrokerTrackerZoom(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString,
                 user.FirmNumber, Convert.ToDateTime(_modSubBrokerTrackerCriteria.FromDate),Convert.ToDateTime(_modSubBrokerTrackerCriteria.ToDate),
                _ClientID, user.FiredFrom, ref strError);

            if (Model.ExceptionFormating.HasError(strError)) Model.ExceptionFormating.SendException(strError);
            return objDTB;
        }

        /// <summary>
        /// _CounterID must be at least 16 characters long, or Substring throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public DataTable getSubBrokerTrackerInnerZoom(string _ClientID, DateTime _FromDate, DateTime _ToDate, string _CounterID, string _DrCr)
        {
            string strError = string.Empty;

            APC_SubBrokerTracker _objOverSubBrokerTrackerReport = new APC_SubBrokerTracker();
            _objOverSubBrokerTrackerReport.OraConnection = CurrentDatabase;
            // The counter ID is split into its first eight and next eight characters. For example,
            // "AAAAAAAABBBBBBBB" is sent as "AAAAAAAA" and "BBBBBBBB". The dates are already
            // DateTime values, so Convert.ToDateTime returns them unchanged.
            DataTable objDTB = _objOverSubBrokerTrackerReport.SubBrokerTrackerCounterIdZoom(user.LoginName, EncryptionUtility.Decrypt(user.Password), user.DataString,
                user.FirmNumber, Convert.ToDateTime(_FromDate), Convert.ToDateTime(_ToDate),
                _ClientID, _CounterID.Substring(0, 8), _CounterID.Substring(8, 8), _DrCr, user.FiredFrom, ref strError);

            if (Model.ExceptionFormating.HasError(strError)) Model.ExceptionFormating.SendException(strError);
            return objDTB;
        }
    
    }
}
