/*
 * Serves the category-wise holding report. One method lists the categories a user can choose from,
 * using a direct SQL query. The other passes the chosen categories and the report filters to a
 * report class from ldNSDLDLL, which runs on this layer's own database connection. That class
 * returns the rows along with a status message, and the message is checked for an error before the
 * table is returned.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using Oracle.ManagedDataAccess.Client;
using DataAccessLayer;
using Model;
using Model.Helper;
using Model.User;
using Model.MainReports;
using ldNSDLDLL.Class.Reports;
using Model.MainReports.HoldingStatment;

namespace DataAccessLayer.MainReports.HoldingStatment
{
    public class dalCategoryWiseHolding : DALBase
    {
        public dalCategoryWiseHolding(Model.User.modUsers oUser) : base(oUser) { }

        public DataTable getCategory()
        {
            DataSet dsData = null;
            StringBuilder sbSQL = new StringBuilder();
            // The fixed row with code 0 is joined to the status table rows. ORDER BY in a UNION
            // ALL sorts the whole combined result by the first branch's CustCode alias, so this
            // row sorts ahead of any positive status code.
            sbSQL.Append(" Select 0 As CustCode , 'Promotor', 'N'");
            sbSQL.Append("   From Dual");
            sbSQL.Append(" Union All");
            sbSQL.Append(" Select ncustomerstatuscode, ccustomerstatus, 'N' From tblcuststatus order by CustCode");

            DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSQL));
            dsData = CurrentDatabase.ExecuteDataSet(dbCommand);

            // Only the first table of the data set is returned, which holds the single result set
            // of the union.
            return dsData.Tables[0];
        }

        public DataTable getCategoryWiseHolding(modCategoryWiseHoldingparam vmodCategoryWiseHoldingparam)
        {
            // A new report object is created on each call. The next line casts it to
            // APC_Connection to set OraConnection, so the report queries run against this class's
            // CurrentDatabase.
            ldNSDLDLL.Class.Reports.APC_CategoryWiseHolding obj = new ldNSDLDLL.Class.Reports.APC_CategoryWiseHolding();
            ((ldNSDLDLL.Class.Utility.APC_Connection)obj).OraConnection = CurrentDatabase;
            string strResult = string.Empty;
            DataTable dtbl = new DataTable();
            // Convert.ToDateTime turns a null date into DateTime.MinValue. The user's password is
            // decrypted before it is passed on, and strResult receives the report's status
            // message.
            dtbl = obj.CategoryWiseHolding(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, Convert.ToDateTime(vmodCategoryWiseHoldingparam.FromDate), Convert.ToDateTime(vmodCategoryWiseHoldingparam.ToDate), vmodCategoryWiseHoldingparam.CheckValue, vmodCategoryWiseHoldingparam.FromClientCode,vmodCategoryWiseHoldingparam.ToClientCode, vmodCategoryWiseHoldingparam.UDSClients, vmodCategoryWiseHoldingparam.FromName, vmodCategoryWiseHoldingparam.ToName, vmodCategoryWiseHoldingparam.FromRtaIsinDrnCode, vmodCategoryWiseHoldingparam.ToRtaIsinDrnCode, vmodCategoryWiseHoldingparam.Categories,user.FirmNumber,user.FiredFrom, out strResult);
            // The table is returned unchanged unless HasError recognises the message as an error,
            // in which case the message goes to SendException first.
            if (ExceptionFormating.HasError(strResult))
                ExceptionFormating.SendException(strResult);
            return dtbl;            
        }

    }
}
