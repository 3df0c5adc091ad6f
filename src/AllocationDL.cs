/*
 * Maps equipment allocation filters and records into named parameter dictionaries and runs them
 * through a shared SqlHelper as stored procedure calls. The browse call and the two ERN lookups
 * return typed lists built from the procedure results. The save call sends its values and marks
 * two keys to be read back after the call, then packs the results into a '#'-separated status
 * string. Each method builds a fresh dictionary, so calls share only the helper created in the
 * constructor.
 */
using System;
using System.Collections.Generic;

using System.Data.SqlClient;

using HighriseEntityFramework;


namespace DataAccessLayer
{
    public class AllocationDL
    {

        /// <summary>
        /// Created once per AllocationDL instance and reused by every method in the class.
        /// </summary>
        SqlHelper objSqlHelper;
        public AllocationDL()
        {
            objSqlHelper = new SqlHelper();
        }

        /// <summary>
        /// Sends every filter field, including the page index and size, to the browse procedure and
        /// returns the helper's typed list. No value is checked or defaulted here, so each one
        /// reaches the procedure exactly as the caller set it.
        /// </summary>
        public List<EquipmentAllocationBrowseData> GetEquipAllocationBrowseData(EquipmentAllocationFilter objFilter)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            parameters.Add("@Project_No", objFilter.Project_No);
            parameters.Add("@Equip_Lib_No", objFilter.Equip_Lib_No);
            parameters.Add("@Equip_Id", objFilter.Equip_Id);
            parameters.Add("@Allocation_Type_Ids", objFilter.Allocation_Type_Ids);
            parameters.Add("@Store_No", objFilter.Store_No);
            parameters.Add("@From_Date", objFilter.From_Date);
            parameters.Add("@To_Date", objFilter.To_Date);
            parameters.Add("@Challan_No", objFilter.Challan_No);
          
            parameters.Add("@PageIndex", objFilter.PageIndex);
            parameters.Add("@PageSize", objFilter.PageSize);
            return objSqlHelper.GetSingleDataList<EquipmentAllocationBrowseData>("SP_Equip_Allocation_Browse", ref parameters);
        }

        public string SaveEquipmentAllocation(EquipmentAllocation objFilter)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            parameters.Add("@Allocation_ERN_Id", objFilter.Allocation_ERN_Id);
            parameters.Add("@Allocation_ERN_Date", Convert.ToDateTime(objFilter.Allocation_ERN_Date));
          
            parameters.Add("@Equip_Id", objFilter.Equip_Id);
            
            parameters.Add("@Issue_Project_No", objFilter.Issue_Project_No);
            parameters.Add("@Issue_Store_No", objFilter.Issue_Store_No);
            parameters.Add("@Issue_Equip_Lib_No", objFilter.Issue_Equip_Lib_No);
            parameters.Add("@Contractor_ID", objFilter.Contractor_ID);

            parameters.Add("@Receive_Project_No", objFilter.Receive_Project_No);
            parameters.Add("@Receive_Store_No", objFilter.Receive_Store_No);
            parameters.Add("@Receive_Equip_Lib_No", objFilter.Receive_Equip_Lib_No);

            // A null or empty challan number is sent as 0, not as null. Any other text must parse
            // as an integer, so a value like "A12" makes Convert.ToInt32 throw a FormatException
            // before the procedure runs.
            if (string.IsNullOrEmpty(objFilter.Challan_No))
            {
                parameters.Add("@Challan_No", 0);
            }
            else
            {
                parameters.Add("@Challan_No", Convert.ToInt32(objFilter.Challan_No));
            }

            // A missing challan date is sent as DBNull so the database receives null. Non-empty
            // text must parse as a date, or Convert.ToDateTime throws.
            if (string.IsNullOrEmpty(objFilter.Challan_Date))
            {
                parameters.Add("@Challan_Date", DBNull.Value);
            }
            else
            {
                parameters.Add("@Challan_Date", Convert.ToDateTime(objFilter.Challan_Date));
            }

            

            parameters.Add("@Remark", (objFilter.Remark == null ? "" : objFilter.Remark));
            parameters.Add("@User_Name", objFilter.User_Name);

            parameters.Add("@Qty", objFilter.QTY);
            // These names are the keys read back after the call, so each must already have been
            // added as a parameter above.
            List<String> keys = new List<string>();
            keys.Add("@Allocation_ERN_Id");
            keys.Add("@Challan_No");
            int intRowAffected = 0;
            intRowAffected = objSqlHelper.ExecuteStoredProcedure("SP_Equip_Allocate_To_EquipStore", ref parameters, keys);
            string strRetValStatus = "";
            // A status string is built only when the helper reports at least one affected row;
            // otherwise the method returns an empty string. For example, 1 row, id 57 and challan
            // 12 give "1#57#12".
            if (intRowAffected > 0)
            {
                strRetValStatus = intRowAffected + "#" + Convert.ToInt32(parameters["@Allocation_ERN_Id"]) + "#" + parameters["@Challan_No"];
            }
            return strRetValStatus;
        }

        public List<WoERNDetails> GetWODetails_ForERNData(ERNDetailsFilter objFilter)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // The filter's Project_No and Equip_Id are sent under the procedure's @Project_ID and
            // @Equip_ID names.
            parameters.Add("@Project_ID", objFilter.Project_No);
            parameters.Add("@Equip_ID", objFilter.Equip_Id);

            parameters.Add("@Allocation_Type_Id", objFilter.Allocation_Type_Id);
            parameters.Add("@Contractor_ID", objFilter.Contractor_ID);
            parameters.Add("@WH_Id", objFilter.WH_ID);
            parameters.Add("@Ref_Allocation_Id", objFilter.Ref_Allocation_Id);

       
            return objSqlHelper.GetSingleDataList<WoERNDetails>("SP_Get_WO_Details_For_ERN", ref parameters);



        }
        public List<allocationERNDetails> GetAllocateStoreDetails_ForERNData(ERNDetails_ReturnfromEquipStoreFilter objFilter)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@Project_ID", objFilter.Project_No);
            parameters.Add("@Equip_ID", objFilter.Equip_Id);


            parameters.Add("@Contractor_ID", objFilter.Contractor_ID);
            parameters.Add("@Allocation_ERN_Id", objFilter.Allocation_ERN_Id);
            // Only the exact text "N/A" is replaced with an empty string. Any other value, null
            // included, is passed on unchanged, so "15" stays "15".
            string Challan_No = "";
            if (objFilter.Challan_No == "N/A")
            {
                Challan_No = "";
            }
            else
            {
                Challan_No = objFilter.Challan_No;
            }
            parameters.Add("@Challan_No", Challan_No);

            return objSqlHelper.GetSingleDataList<allocationERNDetails>("SP_Get_Allocation_Details_For_ERN", ref parameters);

        }

    }
}
