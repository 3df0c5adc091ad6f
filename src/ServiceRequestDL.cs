/*
 * Wraps the stored procedures for service requests, their masters, maintenance types, frequencies
 * and work orders. Each method maps its arguments to named SQL parameters and calls a SqlHelper.
 * Lookup and browse methods return the typed list from GetSingleDataList, and the delete and
 * master-save methods return the helper's count as is. The request-save and approve methods read
 * output parameters back from the dictionary and build a '#'-separated string from them. None of
 * these methods catch exceptions, so database and date-parsing errors reach the caller.
 */
using System;
using System.Collections.Generic;
using HighriseEntityFramework;
using HighriseEntityFramework.ServiceRequest;

namespace DataAccessLayer
{
    public class ServiceRequestDl
    {
        /// <summary>
        /// Shared by every method except ApproveServiceRequest, which creates its own local helper.
        /// </summary>
        SqlHelper objSqlHelper;
        public ServiceRequestDl()
        {
            objSqlHelper = new SqlHelper();
        }

        public List<Maintenance_Type_List> GetMaintenanceTypeList()
        {
            // The helper takes the dictionary by ref even when the procedure needs no parameters,
            // so an empty one is passed.
            Dictionary<string, object> param = new Dictionary<string, object>();
            return objSqlHelper.GetSingleDataList<Maintenance_Type_List>("SP_Get_Maintenance_Type_List", ref param);
        }
        public List<Frequency> GetFrequencyList()
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            return objSqlHelper.GetSingleDataList<Frequency>("SP_Get_Frequency_List", ref param);
        }
        public List<ServiceReqMaster> GetServiceRequestMasterList(int guid, int Equip_Id)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("@GUID", guid);
            param.Add("@Equip_Id", Equip_Id);


            return objSqlHelper.GetSingleDataList<ServiceReqMaster>("SP_Get_Service_Request_Master_List", ref param);
        }
        public List<WOList> GetWOList(int ContractorId, int IsApprove)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("@Contractor_ID", ContractorId);
            param.Add("@Is_Approved", IsApprove);
            return objSqlHelper.GetSingleDataList<WOList>("SP_Get_WO_List", ref param);
        }

        public List<HighriseEntityFramework.ServiceRequest.ServiceRequest> ServiceRequestUsersList()
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            return objSqlHelper.GetSingleDataList<HighriseEntityFramework.ServiceRequest.ServiceRequest>("SP_Get_ServiceRequestUsers", ref param);
        }

        public List<ServiceRequestMasterBrowse> GetServiceRequestMasterBrowseData(ServiceRequestMasterFilter obj)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            // Only GUID and paging values are sent for the master browse; no other filter fields
            // exist here.
            param.Add("@GUID", obj.GUID);
            param.Add("@PageIndex", obj.PageIndex);
            param.Add("@PageSize", obj.PageSize);

            return objSqlHelper.GetSingleDataList<ServiceRequestMasterBrowse>("SP_Service_Request_Master_Browse", ref param);
        }

        public List<ServiceRequestBrowse> GetServiceRequestBrowseData(ServiceRequestFilter obj)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("@GUID", obj.GUID);
            param.Add("@Maintenance_Type_Id", obj.Maintenance_Type_Id);
            param.Add("@Asset_Id", obj.Asset_Id);

            // Null or empty From_Date and To_Date are each replaced with the date in the literal;
            // other strings go through Convert.ToDateTime, which throws FormatException on
            // unreadable text, uncaught here.
            if (string.IsNullOrEmpty(obj.From_Date))
                param.Add("@From_Date", Convert.ToDateTime("1900/01/01"));
            else
                param.Add("@From_Date", Convert.ToDateTime(obj.From_Date));

            if (string.IsNullOrEmpty(obj.To_Date))
                param.Add("@To_Date", Convert.ToDateTime("1900/01/01"));
            else
                param.Add("@To_Date", Convert.ToDateTime(obj.To_Date));


            param.Add("@Contractor_ID", obj.Contractor_ID);
            param.Add("@WH_Id", obj.WH_Id);
            param.Add("@Equip_Cat_ID1", obj.Equip_Cat_ID1);
            param.Add("@Equip_Cat_ID2", obj.Equip_Cat_ID2);

            param.Add("@Is_Critical", obj.Is_Critical);
            param.Add("@Warranty_Status", obj.Warranty_Status);
            param.Add("@SR_Status", obj.SR_Status);
            param.Add("@Created_By", obj.Created_By);

            param.Add("@PageIndex", obj.PageIndex);
            param.Add("@PageSize", obj.PageSize);

            return objSqlHelper.GetSingleDataList<ServiceRequestBrowse>("SP_Service_Request_Browse", ref param);
        }

        public string ApproveServiceRequest(ServiceRequestApproveFilter objFilter)
        {
            // This local helper hides the objSqlHelper field, so this method's call goes through a
            // fresh instance.
            SqlHelper objSqlHelper = new SqlHelper();
            Dictionary<string, object> _objDic = new Dictionary<string, object>();
            List<string> outParam = new List<string>();
            List<int> outSize = new List<int>();

            _objDic.Add("@SR_List", objFilter.SR_List);
            _objDic.Add("@User_Name", objFilter.User_Name);
            _objDic.Add("@GUID", objFilter.GUID);
            // The two output parameters are seeded with 0 and an empty string before the call.
            _objDic.Add("@Approve_Id", 0);
            _objDic.Add("@FileName", "");

            // outParam and outSize are parallel lists: each name pairs with the size at the same
            // index, here 2000 for both @Approve_Id and @FileName.
            outParam = new List<string>();
            outParam.Add("@Approve_Id");
            outSize.Add(2000);
            outParam.Add("@FileName");
            outSize.Add(2000);

            int n = 0;

            // The dictionary is passed without ref, and the output values are read from the same
            // dictionary object afterwards.
            n = objSqlHelper.ExecuteStoredProcedurewithSize("SP_SR_Approve", _objDic, outParam, outSize);


            string message = "";
            if (n > 0)
            {
                // For example, a count of 2, approval id 14 and file name a.pdf give '2#14#a.pdf';
                // a count of zero or less leaves the message empty.
                message = n + "#" + Convert.ToInt32(_objDic["@Approve_Id"]) + "#" + _objDic["@FileName"].ToString();
            }

            return message;
        }

        public int DeleteServiceRequestMaster(ServiceRequestApproveFilter objFilter)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            // The value sent as @SRM_Id comes from the filter's SR_List field, the same field
            // ApproveServiceRequest sends as @SR_List.
            param.Add("@SRM_Id", objFilter.SR_List);
            param.Add("@User_Name", objFilter.User_Name);

            // Returns the helper's count unchanged, with no success or failure text.
            int n = objSqlHelper.ExecuteStoredProcedure("SP_Service_Request_Master_Delete", ref param);
            return n;
        }

        public int DeleteServiceRequest(ServiceRequestDeleteFilter objFilter)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("@SR_Id", objFilter.SR_Id);
            param.Add("@User_Name", objFilter.UserName);

            int n = objSqlHelper.ExecuteStoredProcedure("SP_Service_Request_Delete", ref param);
            return n;
        }

        public string SaveServiceRequest(ServiceRequestHeader objFilter)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();

            param.Add("@SR_Id", objFilter.SR_Id);
            param.Add("@Asset_ID", objFilter.Asset_ID);
            param.Add("@SRM_Id", objFilter.SRM_Id);
            param.Add("@SR_Name", objFilter.SR_Name);
            param.Add("@SR_Description", objFilter.SR_Description);
            param.Add("@Maintenance_Type_Id", objFilter.Maintenance_Type_Id);
            param.Add("@Frequency_Id", objFilter.Frequency_Id);

            // A null or empty Due_Date becomes the date in the literal; otherwise
            // Convert.ToDateTime parses it and may throw FormatException.
            if (string.IsNullOrEmpty(objFilter.Due_Date))
                param.Add("@Due_Date", Convert.ToDateTime("1900/01/01"));
            else
                param.Add("@Due_Date", Convert.ToDateTime(objFilter.Due_Date));

            param.Add("@SR_Type_Id", objFilter.SR_Type_Id);
            param.Add("@Execution_Duration", objFilter.Execution_Duration);
            param.Add("@Execution_Duration_Unit", objFilter.Execution_Duration_Unit);
            param.Add("@Estimated_Cost", objFilter.Estimated_Cost);
            param.Add("@Is_Critical", objFilter.Is_Critical);
            param.Add("@Reported_By", objFilter.Reported_By);
            param.Add("@User_Name", objFilter.User_Name);

            List<string> outParam = new List<string>();
            List<int> outSize = new List<int>();

            // @SR_Id is sent as an input and also registered as an output of size 2000; the id in
            // the success text is read back from param after the call.
            outParam.Add("@SR_Id");
            outSize.Add(2000);

            int n = 0;

            n = objSqlHelper.ExecuteStoredProcedure("SP_Service_Request_InsertUpdate", ref param, outParam, outSize);

            string message = "";
            if (n > 0)
            {
                // For example, a count of 1 and an id of 42 give '1#42'; a count of zero or less
                // returns an empty string.
                message = n + "#" + Convert.ToInt32(param["@SR_Id"]);
            }

            return message;
        }

        public int SaveServiceRequestMaster(ServiceRequestMasterHeader objFilter)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            // SRM_Id is sent as an input only, together with the master fields, the GUID and
            // Equip_Cat_ID1.
            param.Add("@SRM_Id", objFilter.SRM_Id);
            param.Add("@SRM_Name", objFilter.SRM_Name);
            param.Add("@SRM_Description", objFilter.SRM_Description);
            param.Add("@Maintenance_Type_Id", objFilter.Maintenance_Type_Id);
            param.Add("@SRM_Type_Id", objFilter.SRM_Type_Id);
            param.Add("@Estimated_Cost", objFilter.Estimated_Cost);
            param.Add("@Frequency_Id", objFilter.Frequency_Id);
            param.Add("@Execution_Duration", objFilter.Execution_Duration);
            param.Add("@Execution_Duration_Unit", objFilter.Execution_Duration_Unit);
            param.Add("@User_Name", objFilter.User_Name);
            param.Add("@GUID", objFilter.GUID);
            param.Add("@Equip_Cat_ID1", objFilter.Equip_Cat_ID1);

            // Returns the raw count; no output parameter is requested, so the id of a new master
            // is not passed back.
            int status = objSqlHelper.ExecuteStoredProcedure("SP_Service_Request_Master_InsertUpdate", ref param);

            return status;
        }

        public List<ServiceReqMasterDetails> GetSRMDetails(int SRMId, int GUID)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("@SRM_Id", SRMId);
            param.Add("@GUID", GUID);

            return objSqlHelper.GetSingleDataList<ServiceReqMasterDetails>("SP_Service_Request_Master_Detals", ref param);

        }
    }
}
