/*
 * Wraps the work-order stored procedures in one class. Each method copies a filter or header
 * object into a dictionary of named parameters and passes it to SqlHelper with a procedure name.
 * The read methods return typed lists from GetSingleDataList. The write methods (SaveWo,
 * ApproveCancelWO, AllocateWO) call execute methods and return either the status value or a
 * '#'-joined string built from that status and values read back from the parameter dictionary.
 * List inputs, namely a work order's service-request lines and the allocation rows, are first
 * turned into DataTables by ListToDataTable and sent as single table parameters.
 */
using HighriseEntityFramework;
using HighriseEntityFramework.WorkOrder;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DataAccessLayer
{
    public class WorkOrderDL
    {
        /// <summary>
        /// Created once in the constructor and used by every method here except ApproveCancelWO,
        /// which makes its own local helper.
        /// </summary>
        SqlHelper objSqlHelper;
        
        public WorkOrderDL()
        {
            objSqlHelper = new SqlHelper();
        }
        /// <summary>
        /// this method is used to get the data as per filter
        /// </summary>
        /// <param name="objFilter"></param>
        /// <returns></returns>
        public List<EquipmentRequest> GetEquipmentRequestData(EquipmentRequestFilter objFilter)
        {
            // The dictionary keys must match the procedure's parameter names, and Add throws on a
            // repeated key, so each name appears only once. PageIndex and PageSize are passed
            // through unchanged; this method does no paging itself.
            Dictionary<string, object> lstParam = new Dictionary<string, object>();
            lstParam.Add("@GUID", objFilter.GUID);
            lstParam.Add("@Project_Id", objFilter.Project_Id);
            lstParam.Add("@Equip_Lib_No", objFilter.EquipLibNo);
            lstParam.Add("@Asset_ID", objFilter.EquipNo);
            lstParam.Add("@Maintenance_Type_Id", objFilter.MaintenanceTypeIds);
            lstParam.Add("@Equip_Cat_ID1", objFilter.CategoryMasterId1);
            lstParam.Add("@Equip_Cat_ID2", objFilter.CategoryMasterId2);
            lstParam.Add("@Is_Critical", objFilter.IsCritical);
            lstParam.Add("@Warranty_Status", objFilter.WarrantyAMCStatusId);
            lstParam.Add("@PageIndex", objFilter.PageIndex);
            lstParam.Add("@PageSize", objFilter.PageSize);

            return objSqlHelper.GetSingleDataList<EquipmentRequest>("SP_Get_Pending_SR_EquipList", ref lstParam, null);
        }

        /// <summary>
        /// Sends the same equipment filter fields as GetEquipmentRequestData, but to a different
        /// procedure and without PageIndex or PageSize.
        /// </summary>
        public List<EquipmentServiceRequest> GetEquipmentServiceRequestData(EquipmentRequestFilter objFilter)
        {
            Dictionary<string, object> lstParam = new Dictionary<string, object>();
            lstParam.Add("@GUID", objFilter.GUID);
            lstParam.Add("@Project_Id", objFilter.Project_Id);
            lstParam.Add("@Equip_Lib_No", objFilter.EquipLibNo);
            lstParam.Add("@Asset_ID", objFilter.EquipNo);
            lstParam.Add("@Maintenance_Type_Id", objFilter.MaintenanceTypeIds);
            lstParam.Add("@Equip_Cat_ID1", objFilter.CategoryMasterId1);
            lstParam.Add("@Equip_Cat_ID2", objFilter.CategoryMasterId2);
            lstParam.Add("@Is_Critical", objFilter.IsCritical);
            lstParam.Add("@Warranty_Status", objFilter.WarrantyAMCStatusId);

            return objSqlHelper.GetSingleDataList<EquipmentServiceRequest>("SP_Get_Pending_SR_List", ref lstParam, null);
        }

        /// <summary>
        /// this method is used to save work order data generated using service request
        /// </summary>
        /// <param name="objWorkOrderHeader"></param>
        /// <returns></returns>
        public string SaveWo(WorkOrderHeader objWorkOrderHeader)
        {
            ListToDataTable objListToDataTable = new ListToDataTable();

            // Each ServiceRequest in lstData becomes one row of this table, and the whole table
            // goes in the single @Typ_WO_SR_Details parameter, so header and lines reach the
            // procedure in one call.
            DataTable DtWoSrDetails = objListToDataTable.ToDataTable<ServiceRequest>(objWorkOrderHeader.lstData);
            int status = 0;
            Dictionary<string, object> lstParam = new Dictionary<string, object>();
            List<string> lstKeyFields = new List<string>();

            lstParam.Add("@WH_ID", objWorkOrderHeader.WH_ID);
            lstParam.Add("@WO_SR_No", objWorkOrderHeader.WO_SR_No);
            lstParam.Add("@WO_Title", objWorkOrderHeader.WO_Title);
            // Null or empty date strings are sent as DBNull. Any other string goes through
            // Convert.ToDateTime, which parses with the current culture and throws FormatException
            // on unreadable text before the procedure is called. The same pattern repeats for the
            // other three dates below.
            if (string.IsNullOrEmpty(objWorkOrderHeader.WO_Date))
            {
                lstParam.Add("@WO_Date", DBNull.Value);
            }
            else {
                lstParam.Add("@WO_Date", Convert.ToDateTime(objWorkOrderHeader.WO_Date));
            }
            if (string.IsNullOrEmpty(objWorkOrderHeader.Valid_Till))
            {
                lstParam.Add("@Valid_Till", DBNull.Value);
            }
            else {
                lstParam.Add("@Valid_Till", Convert.ToDateTime(objWorkOrderHeader.Valid_Till));
            }
            lstParam.Add("@Project_ID", objWorkOrderHeader.Project_ID);
            lstParam.Add("@Contractor_ID", objWorkOrderHeader.Contractor_ID);
            lstParam.Add("@State_ID ", objWorkOrderHeader.State_ID);
            if (string.IsNullOrEmpty(objWorkOrderHeader.Projected_Commencement_Date))
            {
                lstParam.Add("@Projected_Commencement_Date", DBNull.Value);
            }
            else {
                lstParam.Add("@Projected_Commencement_Date", Convert.ToDateTime(objWorkOrderHeader.Projected_Commencement_Date));
            }
            if (string.IsNullOrEmpty(objWorkOrderHeader.Projected_Completion_Date))
            {
                lstParam.Add("@Projected_Completion_Date", DBNull.Value);
            }
            else {
                lstParam.Add("@Projected_Completion_Date", Convert.ToDateTime(objWorkOrderHeader.Projected_Completion_Date));
            }
            lstParam.Add("@Remark", objWorkOrderHeader.Remark);
            lstParam.Add("@User_Name", objWorkOrderHeader.User_Name);
            lstParam.Add("@Typ_WO_SR_Details", DtWoSrDetails);
            // These two names are the entries read back from lstParam after the call to build the
            // result. The WH_ID and WO_SR_No in the returned string therefore come from the
            // dictionary, not from objWorkOrderHeader.
            lstKeyFields.Add("@WH_ID");
            lstKeyFields.Add("@WO_SR_No");

            status = objSqlHelper.ExecuteStoredProcedure("SP_WO_InsertUpdate", ref lstParam, lstKeyFields);

            string result = "";
            // A status of zero or less gives an empty string. Otherwise the three values are
            // joined with '#': for example, status 1, WH_ID 25 and WO_SR_No A7 give "1#25#A7".
            if (status > 0)
            {
                result = status + "#" + Convert.ToInt32(lstParam["@WH_ID"]) + "#" + lstParam["@WO_SR_No"];
            }

            return result;
        }

        public List<WorkOrderHeaderBrowse> GetWOBrowseData(WOBrowseFilter objFilter)
        {
            Dictionary<string, object> lstParam = new Dictionary<string, object>();
            lstParam.Add("@Project_ID", objFilter.Project_Ids);
            lstParam.Add("@Contractor_ID", objFilter.Contractor_ID);
            lstParam.Add("@WH_ID", objFilter.WH_ID);
            lstParam.Add("@Equipment_Id", objFilter.Asset_ID);
            lstParam.Add("@GUID", objFilter.GUID);
            // Missing bounds are sent as 1900-01-01 rather than DBNull, unlike SaveWo. With
            // neither date given, both @From_Date and @To_Date carry that same value.
            if (string.IsNullOrEmpty(objFilter.From_Date))
            {
                lstParam.Add("@From_Date", Convert.ToDateTime("1900/01/01"));
            }
            else {
                lstParam.Add("@From_Date", Convert.ToDateTime(objFilter.From_Date));
            }
            
            if (string.IsNullOrEmpty(objFilter.To_Date))
            {
                lstParam.Add("@To_Date", Convert.ToDateTime("1900/01/01"));
            }
            else {
                lstParam.Add("@To_Date", Convert.ToDateTime(objFilter.To_Date));
            }
            lstParam.Add("@Wo_Status_Id", objFilter.WOStatusIds);
            // A null user name is sent as an empty string, so @Created_By never carries null.
            lstParam.Add("@Created_By", (string.IsNullOrEmpty(objFilter.User_Name) ? "" : objFilter.User_Name));
            lstParam.Add("@PageIndex", objFilter.PageIndex);
            lstParam.Add("@PageSize", objFilter.PageSize);

            return objSqlHelper.GetSingleDataList<WorkOrderHeaderBrowse>("SP_WO_Browse", ref lstParam, null);
        }

        public List<WODetails> GetWODetailsData(WODetailsFilter objFilter)
        {
            Dictionary<string, object> lstParam = new Dictionary<string, object>();
            // WH_ID is the only parameter, so the result holds the detail rows of that single work
            // order.
            lstParam.Add("@WH_ID", objFilter.WH_ID);

            return objSqlHelper.GetSingleDataList<WODetails>("SP_WO_Details_Display", ref lstParam, null);
        }

        public List<EquipmentServiceRequest> GetEquipmentServiceRequestDataForWO(ServiceRequestFilter objFilter)
        {
            Dictionary<string, object> lstParam = new Dictionary<string, object>();
            // The same EquipmentServiceRequest shape as GetEquipmentServiceRequestData, but
            // narrowed to one work order and one asset through a different procedure.
            lstParam.Add("@WH_ID", objFilter.WH_ID);
            lstParam.Add("@Asset_ID", objFilter.Asset_ID);

            return objSqlHelper.GetSingleDataList<EquipmentServiceRequest>("SP_WO_Display_SR_Details", ref lstParam, null);
        }

        public string ApproveCancelWO(ApproveCancelWOFilter objFilter)
        {
            SqlHelper objSqlHelper = new SqlHelper();
            Dictionary<string, object> lstParam = new Dictionary<string, object>();

            List<string> lstKeyFields = new List<string>();
            List<int> lstSize = new List<int>();


            lstParam.Add("@Action_Id", objFilter.Action_Id);
            lstParam.Add("@User_Name", objFilter.User_Name);
            lstParam.Add("@WO_List", objFilter.WO_List);
            lstParam.Add("@GUID", objFilter.GUID);
            // @Approve_Id and @FileName start as 0 and an empty string. The values they hold after
            // the call are what the result string reports.
            lstParam.Add("@Approve_Id", 0);
            lstParam.Add("@FileName", "");

            // lstSize runs parallel to lstKeyFields: the size at each index belongs to the key
            // name at the same index, here 2000 for both. A new key field needs a matching size
            // entry added in the same order.
            lstKeyFields = new List<string>();
            lstKeyFields.Add("@Approve_Id");
            lstSize.Add(2000);
            lstKeyFields.Add("@FileName");
            lstSize.Add(2000);

            int status = 0;

            status = objSqlHelper.ExecuteStoredProcedurewithSize("SP_WO_Update_Status", lstParam, lstKeyFields, lstSize);

            string result = "";
            // Uses the same format as SaveWo. For example, status 2, Approve_Id 14 and FileName F1
            // give "2#14#F1". A status of zero or less returns an empty string.
            if (status > 0)
            {
                result = status + "#" + Convert.ToInt32(lstParam["@Approve_Id"]) + "#" + lstParam["@FileName"].ToString();
            }

            return result;
        }

        /// <summary>
        /// Returns the status from ExecuteStoredProcedure directly, with no '#' string. The
        /// allocation rows are built from lstData into one table parameter, in the same way as
        /// SaveWo's detail lines.
        /// </summary>
        public int AllocateWO(AllocateWOFilter objFilter)
        {
            ListToDataTable objListToDataTable = new ListToDataTable();

            DataTable DtAllocateWO = objListToDataTable.ToDataTable<AllocateWO>(objFilter.lstData);

            Dictionary<string, object> lstParam = new Dictionary<string, object>();
            lstParam.Add("@Typ_WO_Equip_Allocate", DtAllocateWO);
            lstParam.Add("@User_Name", objFilter.User_Name);

            return objSqlHelper.ExecuteStoredProcedure("SP_Equip_Allocate_To_Maintenance", ref lstParam, null);
        }
    }
}
