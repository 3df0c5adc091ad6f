/*
 * Builds stored-procedure parameter dictionaries for equipment data and hands each one to a
 * SqlHelper, which either runs the procedure and returns an int or maps result rows to entity
 * lists. EquipmentDL covers equipment groups, equipment masters, manufacturers, GRN and ERN
 * allocation, statutory policy details, meter allocation and equipment tracking. Each method makes
 * exactly one helper call. The two save methods that return a key register an output parameter and
 * read it back from the same dictionary after the call. IssueMaterialDL only creates its own
 * helper.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using HighriseEntityFramework;
using DataAccessLayer;

namespace DataAccessLayer
{
    /// <summary>
    /// Each instance creates one SqlHelper in its constructor, and every method on that instance
    /// goes through that helper object.
    /// </summary>
    public class EquipmentDL
    {
        SqlHelper objSqlHelper;
        /// <summary>
        /// Scratch holder for multi-result-set reads. Every method that touches it first assigns a
        /// fresh list, and only GetEquipmentDetails fills and returns it, so no value carries over
        /// from one call to the next.
        /// </summary>
        List<List<object>> lst;
        public EquipmentDL()
        {
            objSqlHelper = new SqlHelper();
        }
        /// <summary>
        /// Sends one group row to the insert/update procedure and returns the helper's int result.
        /// This code has no branch between insert and update: both use the one call, with Group_ID
        /// and Parent_Id passed as the object holds them.
        /// </summary>
        public int SaveEqiupmentGroup(Equipment_Group objFilter)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@Group_ID", objFilter.Group_ID);
            objParam.Add("@Group_Name", objFilter.Group_Name);
            // A null short name is sent as an empty string, so this parameter always carries a
            // string value. The other fields go through unchanged.
            objParam.Add("@Group_ShortName", (objFilter.Group_ShortName == null ? "" : objFilter.Group_ShortName));
            objParam.Add("@Parent_Id", objFilter.Parent_Id);
            objParam.Add("@GUID", objFilter.GUID);
            return objSqlHelper.ExecuteStoredProcedure("SP_Equip_Group_InsertUpdate ", ref objParam, null);
        }
        /// <summary>
        /// Filters groups by GUID, purchase-date range, the two category IDs, manufacturer, owner,
        /// name text and the Not_Inaug flag. Each returned row is mapped to one Equipment_Group.
        /// </summary>
        public List<Equipment_Group> GetAllEquipmentGroup(EquipmentGroupFilter objFilter)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@GUID", objFilter.GUID);
            objParam.Add("@Purchase_From_Date", objFilter.Purchase_From_Date);
            objParam.Add("@Purchase_To_Date", objFilter.Purchase_To_Date);
            objParam.Add("@Equip_Cat_ID1", (objFilter.Equip_Cat_ID1 == 0 ? 0 : objFilter.Equip_Cat_ID1));
            objParam.Add("@Equip_Cat_ID2", (objFilter.Equip_Cat_ID2 == 0 ? 0 : objFilter.Equip_Cat_ID2));
            objParam.Add("@Manufacturer_Id", (objFilter.Manufacturer_Id == 0 ? 0 : objFilter.Manufacturer_Id));
            // A null owner or name becomes an empty string. The dates and Not_Inaug are passed
            // exactly as the filter holds them, nulls included.
            objParam.Add("@Owner_ID", (objFilter.Owner_ID == null ? "" : objFilter.Owner_ID));
            objParam.Add("@Equip_Name", (objFilter.Equip_Name == null ? "" : objFilter.Equip_Name));
            objParam.Add("@Not_Inaug", objFilter.Not_Inaug);
            lst = new List<List<object>>();
            return objSqlHelper.GetSingleDataList<Equipment_Group>("SP_EquipmentGroup_Details", ref objParam, null);
        }
        public List<Equipment_AssetDetils> GetAllEquipmentDeails_Bygroup(EquipmentGroupFilter objFilter)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@GUID", objFilter.GUID);
            objParam.Add("@Purchase_From_Date", objFilter.Purchase_From_Date);
            objParam.Add("@Purchase_To_Date", objFilter.Purchase_To_Date);
            objParam.Add("@Equip_Cat_ID1", (objFilter.Equip_Cat_ID1 == 0 ? 0 : objFilter.Equip_Cat_ID1));
            objParam.Add("@Equip_Cat_ID2", (objFilter.Equip_Cat_ID2 == 0 ? 0 : objFilter.Equip_Cat_ID2));
            objParam.Add("@Manufacturer_Id", (objFilter.Manufacturer_Id == 0 ? 0 : objFilter.Manufacturer_Id));
            objParam.Add("@Owner_ID", (objFilter.Owner_ID == null ? "" : objFilter.Owner_ID));
            objParam.Add("@Equip_Name", (objFilter.Equip_Name == null ? "" : objFilter.Equip_Name));
            objParam.Add("@Not_Inaug", objFilter.Not_Inaug);
            objParam.Add("@Group_Id", objFilter.Group_ID);
            return objSqlHelper.GetSingleDataList<Equipment_AssetDetils>("SP_EquipmentAsset_Details", ref objParam, null);
        }
        /// <summary>
        /// Only Group_ID is read from the passed object; every other field on it is ignored.
        /// </summary>
        public int DeleteEquipmentGroup(Equipment_Group objFilter)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@Group_ID", objFilter.Group_ID);
            return objSqlHelper.ExecuteStoredProcedure("SP_Equip_Group_Delete", ref objParam, null);
        }
        /// <summary>
        /// Only Equip_Id is read from the passed object; the rest of the master record plays no
        /// part in the delete.
        /// </summary>
        public int DeleteEquipmentMaster(Equipment_Master objFilter)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@Equip_Id", objFilter.Equip_Id);
            return objSqlHelper.ExecuteStoredProcedure("SP_Equipment_MasterDelete", ref objParam, null);
        }
        /// <summary>
        /// Returns one ComapnyList per row that the procedure lists for the given GUID.
        /// </summary>
        public List<ComapnyList> GetComapnyList(int GUID)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@GUID", GUID);
            return objSqlHelper.GetSingleDataList<ComapnyList>("SP_Get_Company_List", ref objParam, null);
        }
        /// <summary>
        /// Keyed by Company_No rather than GUID. Returns one Asset_List per row.
        /// </summary>
        public List<Asset_List> GetAsset_List(int Company_No)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@Company_No", Company_No);
            return objSqlHelper.GetSingleDataList<Asset_List>("SP_Get_FA_Asset_List", ref objParam, null);
        }
        public string SaveEquipment_Master(Equipment_Master objFilter)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            // @Equip_Id goes in with the object's current ID and is also registered as the output
            // parameter below. The same dictionary key therefore carries the value both in and
            // out.
            objParam.Add("@Equip_Id", objFilter.Equip_Id);
            objParam.Add("@Equip_Name", objFilter.Equip_Name);
            objParam.Add("@Group_id", objFilter.Group_id);
            objParam.Add("@Manufacturer_Id", objFilter.Manufacturer_Id);
            objParam.Add("@Owner_ID", objFilter.Owner_ID);
            objParam.Add("@Registration_No", objFilter.Registration_No);
            // Optional text fields are sent as empty strings when null. The numeric, ID and date
            // fields are sent as they are.
            objParam.Add("@Model_No", (objFilter.Model_No == null ? "" : objFilter.Model_No));
            objParam.Add("@Serial_No", (objFilter.Serial_No == null ? "" : objFilter.Serial_No));
            objParam.Add("@Chassis_No", (objFilter.Chassis_No == null ? "" : objFilter.Chassis_No));
            objParam.Add("@Equip_Cat_ID1", objFilter.Equip_Cat_ID1);
            objParam.Add("@Equip_Cat_ID2", objFilter.Equip_Cat_ID2);
            objParam.Add("@Engine_No", (objFilter.Engine_No == null ? "" : objFilter.Engine_No));
            objParam.Add("@Engine_Capacity", (objFilter.Engine_Capacity == null ? "" : objFilter.Engine_Capacity));
            objParam.Add("@Manufacturing_Date", objFilter.Manufacturing_Date);
            objParam.Add("@Life_Of_Asset", objFilter.Life_Of_Asset);
            // Convert.ToDateTime turns a null into DateTime.MinValue and throws on text it cannot
            // parse. The same applies to Commissioning_Date below.
            objParam.Add("@Purchase_Date", Convert.ToDateTime(objFilter.Purchase_Date));
            objParam.Add("@Purchase_Value", objFilter.Purchase_Value);
            objParam.Add("@Purchase_Rate", objFilter.Purchase_Rate);
            objParam.Add("@Specification", (objFilter.Specification == null ? "" : objFilter.Specification));
            objParam.Add("@Remark", (objFilter.Remark == null ? "" : objFilter.Remark));
            objParam.Add("@FA_Asset_ID", objFilter.FA_Asset_ID);
            objParam.Add("@Commissioning_Date", Convert.ToDateTime(objFilter.Commissioning_Date));
            objParam.Add("@Operation_Unit_Id", objFilter.Operation_Unit_Id);
            objParam.Add("@Vehicle_No", (objFilter.Vehicle_No == null ? "" : objFilter.Vehicle_No));
            objParam.Add("@Lead_Time", objFilter.Lead_Time);
            objParam.Add("@Equipment_No", (objFilter.Equipment_No == null ? "" : objFilter.Equipment_No));
            objParam.Add("@Fuel_Capacity", objFilter.Fuel_Capacity);
            objParam.Add("@Standard_Average", objFilter.Standard_Average);
            objParam.Add("@Floatstick_Conversion_Factor", objFilter.Floatstick_Conversion_Factor);
            objParam.Add("@Operator_ID", objFilter.Operator_ID);

            // Output names and sizes are paired by index: @Equip_Id at position 0 gets the size
            // 2000 at position 0. Adding another output means appending to both lists in the same
            // order.
            List<string> lstOutParam = new List<string>();
            List<int> lstOutParamSize = new List<int>();
            lstOutParam.Add("@Equip_Id");
            lstOutParamSize.Add(2000);

            Int32 intId = 0;
            // The dictionary is passed by ref, and the following lines read @Equip_Id back from
            // it. That read-back depends on the helper writing output values into the dictionary.
            intId = objSqlHelper.ExecuteStoredProcedure("SP_Equipment_Master_InsertUpdate", ref objParam, lstOutParam, lstOutParamSize);
            string strSet = "";
            if (intId > 0)
            {
                // The status comes first, then '#', then the output ID after Convert.ToInt32 has
                // turned it into a number.
                strSet = intId + "#" + Convert.ToInt32(objParam["@Equip_Id"]);
            }
            return strSet;
        }
        /// <summary>
        /// Sends the ID, name, acting user name and GUID. No output parameter is registered, so the
        /// method returns only the helper's int result.
        /// </summary>
        public int SaveManufacturer(Master.Manufacturer_List objFilter)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@Manufacturer_Id", objFilter.Manufacturer_Id);
            objParam.Add("@Manufacturer_Name", objFilter.Manufacturer_Name);
            objParam.Add("@User_Name", objFilter.User_Name);
            objParam.Add("@GUID", objFilter.GUID);
            return objSqlHelper.ExecuteStoredProcedure("SP_Manufacturer_InsertUpdate", ref objParam, null);
        }
        /// <summary>
        /// Reads two result sets in one call. The outer list's first entry holds Equipment_Master
        /// rows and its second holds GrnAllocationData rows.
        /// </summary>
        public List<List<object>> GetEquipmentDetails(EquipmentAllocation objFilter)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@Equip_Id", objFilter.Equip_Id);
            objParam.Add("@Issue_Project_No", objFilter.Issue_Project_No);
            objParam.Add("@Issue_Store_No", objFilter.Issue_Store_No);
            lst = new List<List<object>>();
            List<object> lstEquipDetails = new List<object>();
            List<object> lstGrnAllocationDetails = new List<object>();
            // Each inner list is seeded with one empty instance. These seeds are the only type
            // information passed to GetMultipleDataList for each position, so their order must
            // follow the order of the procedure's result sets.
            lstEquipDetails.Add(new Equipment_Master());
            lstGrnAllocationDetails.Add(new GrnAllocationData());
            lst.Add(lstEquipDetails);
            lst.Add(lstGrnAllocationDetails);
            // The helper fills lst through the ref argument, and that same list, now held in the
            // field, is what the method returns.
            objSqlHelper.GetMultipleDataList(ref lst, "SP_Get_EquipmentDetails", ref objParam, null);
            return lst;
        }
        /// <summary>
        /// Filters by GUID, project, GRN number, supplier and TypeId, all passed unchanged.
        /// </summary>
        public List<GrnAllocationData> GetGrnAllocationData(GrnAllocationFilter objFilter)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@GUID", objFilter.GUID);
            objParam.Add("@Project_No", objFilter.Project_No);
            objParam.Add("@GRN_No", objFilter.GRN_No);
            objParam.Add("@Supplier_Id", objFilter.Supplier_Id);
            objParam.Add("@TypeId", objFilter.TypeId);
            return objSqlHelper.GetSingleDataList<GrnAllocationData>("SP_Get_Project_GRN_Supplier_List", ref objParam, null);
        }
        /// <summary>
        /// Converts the whole allocation list into one DataTable and passes it as a single
        /// parameter, so every row reaches the procedure in one call. The rows the procedure
        /// returns are mapped to ErnAllocation and handed back.
        /// </summary>
        public List<ErnAllocation> SaveErnAllocation(ERNAllocationList objFilter)
        {
            ListToDataTable objListToDataTable = new ListToDataTable();
            // Column names come from ErnAllocation's public properties, in the order reflection
            // returns them. An empty list still produces the columns, just with no rows.
            DataTable dtErnAllocationDetails = objListToDataTable.ToDataTable<ErnAllocation>(objFilter.lstErnAllocation);
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@Typ_Equip_ERN_Details", dtErnAllocationDetails);
            List<string> lstOutParam = new List<string>();
            List<int> lstOutParamSize = new List<int>();
            lstOutParam.Add("@Typ_Equip_ERN_Details");
            return objSqlHelper.GetSingleDataList<ErnAllocation>("SP_Equip_ERN_InsertUpdate", ref objParam, null);
        }
        public List<PolicyMaster> GetPolicyMasterData(int GUID)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@GUID", GUID);
            return objSqlHelper.GetSingleDataList<PolicyMaster>("SP_Get_StatuatoryMasterData", ref objParam, null);
        }
        /// <summary>
        /// Pages one equipment's statutory policy rows. PageIndex and PageSize pass straight
        /// through with no range check here.
        /// </summary>
        public List<PolicyDetails> GetEquipmentPolicyDetails(int EqupId, int PageIndex, int PageSize)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@Equip_Id", EqupId);
            objParam.Add("@PageIndex", PageIndex);
            objParam.Add("@PageSize", PageSize);
            return objSqlHelper.GetSingleDataList<PolicyDetails>("SP_Get_Equip_StatuatoryDetails", ref objParam, null);
        }
        public string SavePolicyDetails(PolicyDetails objFilter)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@Statuatory_Detail_Id", objFilter.Statuatory_Detail_Id);
            objParam.Add("@Equip_Id", objFilter.Equip_Id);
            objParam.Add("@Statuatory_Id", objFilter.Statuatory_Id);
            objParam.Add("@Policy_No", objFilter.Policy_No);
            // Both dates go through Convert.ToDateTime, so a null becomes DateTime.MinValue and
            // unparseable text throws.
            objParam.Add("@Start_Date", Convert.ToDateTime(objFilter.Start_Date));
            objParam.Add("@End_Date", Convert.ToDateTime(objFilter.End_Date));
            objParam.Add("@Amount", objFilter.Amount);
            objParam.Add("@Policy_Vendor_Name", objFilter.Policy_Vendor_Name);
            objParam.Add("@Remark", (objFilter.Remark == null ? "" : objFilter.Remark));

            List<string> lstOutParam = new List<string>();
            List<int> lstOutParamSize = new List<int>();
            lstOutParam.Add("@Statuatory_Detail_Id");
            lstOutParamSize.Add(2000);

            Int32 intId = 0;
            intId = objSqlHelper.ExecuteStoredProcedure("SP_Equip_Statuatory_Detail_InsertUpdate", ref objParam, lstOutParam, lstOutParamSize);
            string strSet = "";
            if (intId > 0)
            {
                strSet = intId + "#" + Convert.ToInt32(objParam["@Statuatory_Detail_Id"]);
            }
            return strSet;
        }
        /// <summary>
        /// Only the detail ID is sent.
        /// </summary>
        public int DeletePolicyDetails(PolicyDetails objFilter)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@Statuatory_Detail_Id", objFilter.Statuatory_Detail_Id);
            return objSqlHelper.ExecuteStoredProcedure("SP_Equip_Statuatory_Detail_Delete", ref objParam, null);
        }
        /// <summary>
        /// Returns one MeterMaster per row listed for the GUID.
        /// </summary>
        public List<MeterMaster> GetMeterMasterData(int GUID)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@GUID", GUID);
            return objSqlHelper.GetSingleDataList<MeterMaster>("SP_Get_MeterMasterData", ref objParam, null);
        }
        /// <summary>
        /// Pages one equipment's meter allocations. PageIndex and PageSize pass through unchecked,
        /// as in GetEquipmentPolicyDetails.
        /// </summary>
        public List<MeterAllocation> GetEquipmentMeterDetails(int EqupId, int PageIndex, int PageSize)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@Equip_Id", EqupId);
            objParam.Add("@PageIndex", PageIndex);
            objParam.Add("@PageSize", PageSize);
            return objSqlHelper.GetSingleDataList<MeterAllocation>("SP_Get_Equip_MeterAllocDetails", ref objParam, null);
        }
        public int SaveMeterDetails(MeterAllocation objFilter)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@Meter_Allocation_Id", objFilter.Meter_Allocation_Id);
            objParam.Add("@Meter_Name", objFilter.Meter_Name);
            objParam.Add("@Meter_Unit", objFilter.Meter_Unit);
            objParam.Add("@Meter_Description", (objFilter.Description == null ? "" : objFilter.Description));
            objParam.Add("@Equip_Id", objFilter.Equip_Id);
            objParam.Add("@Reading_Cycle", objFilter.Reading_Cycle);
            objParam.Add("@Opening_Reading", objFilter.Opening_Reading);
            objParam.Add("@User_Name", objFilter.User_Name);
            return objSqlHelper.ExecuteStoredProcedure("SP_Equip_Meter_Allocation_InsertUpdate ", ref objParam, null);
        }
        /// <summary>
        /// Sends the meter name, equipment ID and user name along with the allocation ID. The other
        /// delete methods in this class send only the key.
        /// </summary>
        public int DeleteMeterDetails(MeterAllocation objFilter)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@Meter_Allocation_Id", objFilter.Meter_Allocation_Id);
            objParam.Add("@Meter_Name", objFilter.Meter_Name);
            objParam.Add("@Equip_Id", objFilter.Equip_Id);
            objParam.Add("@User_Name", objFilter.User_Name);
            return objSqlHelper.ExecuteStoredProcedure("SP_Equip_Meter_Allocation_Delete", ref objParam, null);
        }
        /// <summary>
        /// Browses tracking rows one page at a time. Unlike the group filters, every value, strings
        /// included, is passed as the filter holds it, with no null-to-empty substitution.
        /// </summary>
        public List<EquipmentTrackingData> GetEquipTrackingData(EquipmentTrackingFilter objFilter)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@Project_No", objFilter.Project_No);
            objParam.Add("@Equip_Id", objFilter.Equip_Id);
            objParam.Add("@Store_No", objFilter.Store_No);
            objParam.Add("@Equip_Current_Status", objFilter.Equip_Current_Status);
            objParam.Add("@Owner_Id", objFilter.Owner_Id);
            objParam.Add("@Purchase_From_Date", objFilter.Purchase_From_Date);
            objParam.Add("@Purchase_To_Date", objFilter.Purchase_To_Date);
            objParam.Add("@Manufacture_Id", objFilter.Manufacture_Id);
            objParam.Add("@Equip_Cat_ID1", objFilter.Equip_Cat_ID1);
            objParam.Add("@Equip_Cat_ID2", objFilter.Equip_Cat_ID2);
            objParam.Add("@PageIndex", objFilter.PageIndex);
            objParam.Add("@PageSize", objFilter.PageSize);
            lst = new List<List<object>>();
            return objSqlHelper.GetSingleDataList<EquipmentTrackingData>("SP_Equip_Tracking_Browse", ref objParam, null);
        }

        /// <summary>
        /// Takes only the equipment ID and returns one ErnDataList per row the procedure yields.
        /// </summary>
        public List<ErnDataList> Get_EquipmentDet_ForERN_FromQRCode(int Equip_Id)
        {
            Dictionary<string, object> objParam = new Dictionary<string, object>();
            objParam.Add("@Equip_Id", Equip_Id);
            
            lst = new List<List<object>>();
            return objSqlHelper.GetSingleDataList<ErnDataList>("SP_Get_EquipmentDet_ForERN_FromQRCode", ref objParam, null);
        }

      
    }
    /// <summary>
    /// Creates its own SqlHelper in the constructor and defines no methods.
    /// </summary>
    public class IssueMaterialDL
    {
        SqlHelper objSqlHelper;
        public IssueMaterialDL()
        {
            objSqlHelper = new SqlHelper();
        }
    }
}
