/*
 * Reads and writes maintenance bills through stored procedures, with each method packing its
 * filter or header fields into a name-to-value dictionary and handing it to a SqlHelper. The read
 * methods cover pending equipment and service requests for billing, paged bill browsing, and the
 * drill-down from a bill to its service requests and items. SaveMaintenanceBill sends the header
 * and its detail rows in one call. SaveMaintenanceBill and ApproveBill read output values back
 * from the parameter dictionary after the call and return them as '#'-joined strings, or an empty
 * string when the helper's result is not positive.
 */
using System;
using System.Collections.Generic;
using HighriseEntityFramework.Bill;
using System.Data;

namespace DataAccessLayer
{
    public class MaintenanceBillDL
    {
        /// <summary>
        /// Created once in the constructor and used by every method except ApproveBill, which
        /// builds its own helper.
        /// </summary>
        private SqlHelper objSqlHelper;

        public MaintenanceBillDL()
        {
            objSqlHelper = new SqlHelper();
        }

        public List<EquipmentRequest> GetMaintenanceBillData(EquipmentRequestFilter objFilter)
        {
            Dictionary<string, object> parameterValues = new Dictionary<string, object>();
            parameterValues.Add("@GUID", objFilter.GUID);
            parameterValues.Add("@Project_Id", objFilter.Project_Id);
            parameterValues.Add("@Contractor_ID", objFilter.Contractor_ID);
            parameterValues.Add("@WH_ID", objFilter.WH_ID);
            parameterValues.Add("@PageIndex", objFilter.PageIndex);
            parameterValues.Add("@PageSize", objFilter.PageSize);
            return objSqlHelper.GetSingleDataList<EquipmentRequest>("SP_Get_Pending_EquipList_ForBill", ref parameterValues);
        }

        public List<EquipmentServiceRequest> GetMaintenanceBillDetailsData(EquipmentRequestFilter objFilter)
        {
            Dictionary<string, object> parameterValues = new Dictionary<string, object>();
            parameterValues.Add("@GUID", objFilter.GUID);
            parameterValues.Add("@Project_Id", objFilter.Project_Id);
            parameterValues.Add("@Contractor_ID", objFilter.Contractor_ID);
            parameterValues.Add("@WH_ID", objFilter.WH_ID);
            // The filter's Asset_ID is sent under the name @Equip_ID, which limits the service
            // requests to one piece of equipment.
            parameterValues.Add("@Equip_ID", objFilter.Asset_ID);
            return objSqlHelper.GetSingleDataList<EquipmentServiceRequest>("SP_Get_Pending_SR_List_ForBill", ref parameterValues);
        }

        public string SaveMaintenanceBill(MBHeader objMBHeader)
        {
            ListToDataTable listConvert = new ListToDataTable();

            // The detail rows become a DataTable passed as @Typ_Bill_SR_Details, so the header and
            // all its rows go to the database in a single procedure call.
            DataTable dt = listConvert.ToDataTable(objMBHeader.lstData);

            int result = 0;

            Dictionary<string, object> parameterValues = new Dictionary<string, object>();
            List<string> outParamName = new List<string>();

            parameterValues.Add("@Bill_Id", objMBHeader.Bill_Id);
            parameterValues.Add("@Project_No", objMBHeader.Project_No);
            parameterValues.Add("@Contractor_ID", objMBHeader.Contractor_ID);
            parameterValues.Add("@WH_ID", objMBHeader.WH_ID);
            parameterValues.Add("@Bill_No", objMBHeader.Bill_No);
            // A null or empty date is sent as DBNull, which the database sees as NULL. Any other
            // text goes through Convert.ToDateTime, which uses the current culture and throws
            // FormatException on text it cannot parse.
            if (string.IsNullOrEmpty(objMBHeader.Bill_Date))
            {
                parameterValues.Add("@Bill_Date", DBNull.Value);
            }
            else
            {
                parameterValues.Add("@Bill_Date", Convert.ToDateTime(objMBHeader.Bill_Date));
            }
            if (string.IsNullOrEmpty(objMBHeader.Due_Date))
            {
                parameterValues.Add("@Due_Date", DBNull.Value);
            }
            else
            {
                parameterValues.Add("@Due_Date", Convert.ToDateTime(objMBHeader.Due_Date));
            }
            parameterValues.Add("@Is_Capital_Exp", objMBHeader.Is_Capital_Exp);
            parameterValues.Add("@Billing_Project_No", objMBHeader.Billing_Project_No);
            parameterValues.Add("@Billing_State_Id ", objMBHeader.Billing_State_Id);
            // A null Remark is sent as an empty string rather than NULL.
            parameterValues.Add("@Remark", String.IsNullOrEmpty(objMBHeader.Remark) ? "" : objMBHeader.Remark);
            parameterValues.Add("@User_Name", objMBHeader.User_Name);
            parameterValues.Add("@Typ_Bill_SR_Details", dt);
            

            // @Bill_Id is both an input and a declared output. After the call its value is read
            // back from the same dictionary, which is passed by ref.
            outParamName.Add("@Bill_Id");

            result = objSqlHelper.ExecuteStoredProcedure("SP_MB_InsertUpdate", ref parameterValues, outParamName);
            string ret = "";
            // For example, a result of 1 and a returned @Bill_Id of 57 give "1#57". A result of 0
            // or less gives "".
            if (result > 0)
                ret = result + "#" + Convert.ToInt32(parameterValues["@Bill_Id"]);

            return ret;
        }

        public List<MBHeaderBrowse> GetMaintenanceBillDataForBrowse(MBBrowseFilter objFilter)
        {
            Dictionary<string, object> parameterValues = new Dictionary<string, object>();
            // The filter's Project_Ids value is bound to @Project_No.
            parameterValues.Add("@Project_No", objFilter.Project_Ids);
            parameterValues.Add("@Contractor_ID", objFilter.Contractor_ID);
            parameterValues.Add("@WH_ID", objFilter.WH_ID);
            parameterValues.Add("@Bill_ID", objFilter.Bill_Id);
            parameterValues.Add("@GUID", objFilter.GUID);
            // Unlike the save path, an empty From_Date or To_Date is replaced with 1 January 1900
            // instead of NULL.
            if (string.IsNullOrEmpty(objFilter.From_Date))
            {
                parameterValues.Add("@From_Date", Convert.ToDateTime("1900/01/01"));
            }
            else
            {
                parameterValues.Add("@From_Date", Convert.ToDateTime(objFilter.From_Date));
            }
            if (string.IsNullOrEmpty(objFilter.To_Date))
            {
                parameterValues.Add("@To_Date", Convert.ToDateTime("1900/01/01"));
            }
            else
            {
                parameterValues.Add("@To_Date", Convert.ToDateTime(objFilter.To_Date));
            }
            parameterValues.Add("@Bill_Status_Id", objFilter.Status_Id);

            parameterValues.Add("@PageIndex", objFilter.PageIndex);
            parameterValues.Add("@PageSize", objFilter.PageSize);
            return objSqlHelper.GetSingleDataList<MBHeaderBrowse>("SP_MB_Browse", ref parameterValues);
        }

        /// <summary>
        /// Unlike the bill browse, this call sends no paging parameters and returns every matching
        /// row.
        /// </summary>
        public List<MBServiceRequestDetail> GetMaintenanceBillDetailsDataForBrowse(MBBrowseDetailsFilter objFilter)
        {
            Dictionary<string, object> parameterValues = new Dictionary<string, object>();
            parameterValues.Add("@Project_No", objFilter.Project_Id);
            parameterValues.Add("@Contractor_ID", objFilter.Contractor_ID);
            parameterValues.Add("@WH_ID", objFilter.WH_ID);
            parameterValues.Add("@Bill_ID", objFilter.Bill_Id);
           
            return objSqlHelper.GetSingleDataList<MBServiceRequestDetail>("SP_MB_Browse_BillItems", ref parameterValues);
        }

        public List<EquipmentServiceRequestItem> GetMaintenanceBillItemData(MBBrowseDetailsItemFilter objFilter)
        {
            Dictionary<string, object> parameterValues = new Dictionary<string, object>();
            parameterValues.Add("@Project_No", objFilter.Project_Id);
            parameterValues.Add("@Contractor_ID", objFilter.Contractor_ID);
            parameterValues.Add("@WH_ID", objFilter.WH_ID);
            parameterValues.Add("@Bill_ID", objFilter.Bill_Id);
            parameterValues.Add("@SR_ID", objFilter.SR_Id);
            parameterValues.Add("@Equip_ID", objFilter.Equip_Id);
            return objSqlHelper.GetSingleDataList<EquipmentServiceRequestItem>("SP_MB_Browse_SRItems", ref parameterValues);
        }

        public string ApproveBill(ApproveDeleteBillFilter objFilter)
        {
            SqlHelper objSqlHelper = new SqlHelper();
            Dictionary<string, object> parameterValues = new Dictionary<string, object>();
            List<string> outParamName = new List<string>();
            List<Int32> Sizes = new List<int>();


            parameterValues.Add("@User_Name", objFilter.User_Name);
            parameterValues.Add("@HostName", objFilter.Host_Name);
            parameterValues.Add("@Bill_ID_List", objFilter.Bill_List);
            parameterValues.Add("@GUID", objFilter.GUID);
            // The four output parameters get starting values here so that they already exist in
            // the dictionary when the helper runs.
            parameterValues.Add("@Approve_Id", 0);           
            parameterValues.Add("@FileName", "");
            parameterValues.Add("@ErrorMessage", "");
            parameterValues.Add("@IsError", 0);


            // Output names and Sizes are matched by position, so each name added needs a size
            // added in the same order. Here each one gets 2000.
            outParamName = new List<string>();
            outParamName.Add("@Approve_Id");            
            Sizes.Add(2000);
            outParamName.Add("@FileName");
            Sizes.Add(2000);
            outParamName.Add("@ErrorMessage");
            Sizes.Add(2000);
            outParamName.Add("@IsError");
            Sizes.Add(2000);


            int result = 0;

            result = objSqlHelper.ExecuteStoredProcedurewithSize("SP_MB_Approve", parameterValues, outParamName, Sizes);
            string ret = "";
            // For example, a result of 1, @Approve_Id 12 and @FileName "b.pdf" give "1#12#b.pdf".
            // The returned string carries only the count, the approval id and the file name.
            if (result > 0)
                ret = result + "#" + Convert.ToInt32(parameterValues["@Approve_Id"]) + "#" + parameterValues["@FileName"].ToString();

            return ret;
        }

        public int DeleteBill(ApproveDeleteBillFilter objFilter)
        {
            Dictionary<string, object> parameterValues = new Dictionary<string, object>();
            parameterValues.Add("@User_Name", objFilter.User_Name);
            parameterValues.Add("@HostName", objFilter.Host_Name);
            parameterValues.Add("@Bill_ID_List", objFilter.Bill_List);
            int result = 0;

            // No output names are passed, and the helper's result is returned unchanged.
            result = objSqlHelper.ExecuteStoredProcedure("SP_MB_Delete", ref parameterValues, null);
            return result;
        }


    }
}
