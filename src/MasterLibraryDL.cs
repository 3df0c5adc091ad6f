/*
 * Wraps stored procedures behind typed lookup methods for contractors, states, projects,
 * equipment, materials, stores, work orders, users, tax schemes and similar master lists. Every
 * method builds a fresh dictionary that maps procedure parameter names, written with their leading
 * @, to values, and passes it by reference to the one SqlHelper in objSqlHelper. All methods
 * except GetTaxCalculationsDetails call GetSingleDataList, which turns the procedure's result into
 * a list of the requested type. GetTaxCalculationsDetails instead calls ExecuteStoredProcedure
 * with named output parameters and reads their values back out of the same dictionary. The class
 * keeps no state beyond the helper, and no method relies on another having run first.
 */
using HighriseEntityFramework;
using HighriseEntityFramework.Master;
using System;
using System.Collections.Generic;

namespace DataAccessLayer
{
    public class MasterLibraryDL
    {
        /// <summary>
        /// One helper is created per MasterLibraryDL instance and shared by every method below;
        /// each call builds its own parameter dictionary, so no parameter values carry over from
        /// one call to the next.
        /// </summary>
        private SqlHelper objSqlHelper;
        public MasterLibraryDL() {
            objSqlHelper = new SqlHelper();
        }


        public List<ContractorList> GetContractorList(int ShowAll, int For_ERN, int For_Bill, int GUID,int ERN_Type_Id)
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            m_Parms.Add("@ShowAll", ShowAll);
            m_Parms.Add("@For_ERN", For_ERN);
            m_Parms.Add("@For_Bill", For_Bill);
            m_Parms.Add("@GUID", GUID);
            m_Parms.Add("@ERN_Type_Id", ERN_Type_Id);
            m_Parms.Add("@Searchtext", "");
           return objSqlHelper.GetSingleDataList<ContractorList>("SP_Get_Contractor_List", ref m_Parms);
        }

        /// <summary>
        /// Sends every filter property unchanged, including Searchtext. objFilter must not be null,
        /// because the first property read would throw a NullReferenceException before any database
        /// call is made.
        /// </summary>
        public List<ContractorList> GetContractorListSearch(ContractorListSearch objFilter)
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            m_Parms.Add("@ShowAll", objFilter.ShowAll);
            m_Parms.Add("@For_ERN", objFilter.For_ERN);
            m_Parms.Add("@For_Bill", objFilter.For_Bill);
            m_Parms.Add("@GUID", objFilter.GUID);
            m_Parms.Add("@ERN_Type_Id", objFilter.ERN_Type_Id);
            m_Parms.Add("@Searchtext", objFilter.Searchtext);
            return objSqlHelper.GetSingleDataList<ContractorList>("SP_Get_Contractor_List", ref m_Parms);
        }


        public List<StateList> GetStateList(int WH)
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            m_Parms.Add("@WH_ID", WH);
            return objSqlHelper.GetSingleDataList<StateList>("SP_Get_State_List", ref m_Parms);
        }


        public List<ProjectList> GetProjectList(string UserId, int GUID)
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            m_Parms.Add("@RoleId", "");
            m_Parms.Add("@GUID", GUID);
            m_Parms.Add("@UserId", UserId);
            return objSqlHelper.GetSingleDataList<ProjectList>("SP_Get_Engineering_Project_List", ref m_Parms);
        }

        /// <summary>
        /// The two arguments are added in the opposite order to the method signature. Because they
        /// are keyed by name in the dictionary, that order does not change which value goes to
        /// which name.
        /// </summary>
        public List<Equipment_Category> GetEquipment_Category(int GUID, int Cat_type)
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            m_Parms.Add("@Cat_type", Cat_type);
            m_Parms.Add("@GUID", GUID);
            return objSqlHelper.GetSingleDataList<Equipment_Category>("SP_Get_Equip_Category_List", ref m_Parms);
        }

        /// <summary>
        /// ExcludeBLnSusp is passed through as an int, unchanged, under the name of the same
        /// spelling.
        /// </summary>
        public List<Owner_List> GetOwner_List(int GUID, int ExcludeBLnSusp)
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            m_Parms.Add("@GUID", GUID);
            m_Parms.Add("@ExcludeBLnSusp", ExcludeBLnSusp);
            return objSqlHelper.GetSingleDataList<Owner_List>("SP_Get_Owner_List", ref m_Parms);
        }
        public List<Manufacturer_List> GetManufacturer_List(int GUID)
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            m_Parms.Add("@GUID", GUID);
            return objSqlHelper.GetSingleDataList<Manufacturer_List>("SP_Get_Manufacturer_List", ref m_Parms);
        }

        public List<StoreList> GetStoreList(int MaterialNo, int Project_Id)
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            m_Parms.Add("@ProjectNo", Project_Id);
            m_Parms.Add("@Material_No", MaterialNo);
            return objSqlHelper.GetSingleDataList<StoreList>("SP_Get_Engineering_StoreList", ref m_Parms);
        }

        public List<MaterialCategoryList> GetMaterialCategoryList(int GUID)
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            m_Parms.Add("@GUID", GUID);
            return objSqlHelper.GetSingleDataList<MaterialCategoryList>("SP_Get_Engineering_Mat_Cat_List", ref m_Parms);
        }

        public List<MaterialList> GetMaterialList(int LibNo, int McatId)
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            m_Parms.Add("@Lib_No", LibNo);
            m_Parms.Add("@Mcat1_Id", McatId);
            return objSqlHelper.GetSingleDataList<MaterialList>("SP_Get_Engineering_Material_List", ref m_Parms);
        }

        public List<EquipmentList> GetEquipmentList(int EquipLibNo, int Project_Id, int For_ERN,int ERN_Type_Id)
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            m_Parms.Add("@Equip_Lib_No", EquipLibNo);
            m_Parms.Add("@Project_No", Project_Id);
            m_Parms.Add("@For_ERN", For_ERN);
            m_Parms.Add("@ERN_Type_Id", ERN_Type_Id);
            m_Parms.Add("@Searchtext", "");
            return objSqlHelper.GetSingleDataList<EquipmentList>("SP_Get_Equipment_List", ref m_Parms);
        }

        /// <summary>
        /// Same procedure and parameter names as GetEquipmentList, with every value taken from
        /// objFilter, so objFilter must not be null.
        /// </summary>
        public List<EquipmentList> GetEquipmentListSearch(EquipmentListSearch objFilter)
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            m_Parms.Add("@Equip_Lib_No", objFilter.EquipLibNo);
            m_Parms.Add("@Project_No", objFilter.Project_Id);
            m_Parms.Add("@For_ERN", objFilter.For_ERN);
            m_Parms.Add("@ERN_Type_Id", objFilter.ERN_Type_Id);
            m_Parms.Add("@Searchtext", objFilter.Searchtext);
            return objSqlHelper.GetSingleDataList<EquipmentList>("SP_Get_Equipment_List", ref m_Parms);
        }

        /// <summary>
        /// The procedure name carries a database name and an empty schema part, so the call reaches
        /// that database whatever database the helper's connection starts in.
        /// </summary>
        public List<EquipmentLibraryList> GetEquipmentLibraryList(int Lib_No,int EquipType)
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            m_Parms.Add("@Lib_No", Lib_No);
            m_Parms.Add("@EquipType", EquipType);
            return objSqlHelper.GetSingleDataList<EquipmentLibraryList>("Highriseengineering..SP_Web_getEuipmentsFromLibrary", ref m_Parms);
        }

        /// <summary>
        /// Takes no arguments. An empty dictionary is still created because GetSingleDataList needs
        /// one passed by reference.
        /// </summary>
        public List<MaintenanceTypeList> GetMaintenanceTypeList()
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            return objSqlHelper.GetSingleDataList<MaintenanceTypeList>("SP_Get_Maintenance_Type_List", ref m_Parms);
        }

        public List<VehicleList> GetVehicleList(int MaterialCatId)
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            m_Parms.Add("@Mcat1_Id", MaterialCatId);
            return objSqlHelper.GetSingleDataList<VehicleList>("SP_Get_Engineering_Vehicle_List", ref m_Parms);
        }

        public List<WONoList> GetWONoList(string Project_Ids, int Contractor_Id, int Is_Approved,int For_ERN,int For_Bill)
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            m_Parms.Add("@Project_ID", Project_Ids);
            m_Parms.Add("@Contractor_ID", Contractor_Id);
            m_Parms.Add("@Is_Approved", Is_Approved);
            m_Parms.Add("@For_ERN", For_ERN);
            m_Parms.Add("@For_Bill", For_Bill);
            return objSqlHelper.GetSingleDataList<WONoList>("SP_Get_WO_List", ref m_Parms);
        }

        /// <summary>
        /// Takes no arguments; the empty dictionary only satisfies the helper's ref parameter.
        /// </summary>
        public List<UserList> GetUserList()
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            return objSqlHelper.GetSingleDataList<UserList>("SP_Get_User_List", ref m_Parms);
        }

        public List<ERNTypeList> GetERNTypeList(int Mode_type)
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            m_Parms.Add("@Mode_type", Mode_type);
            return objSqlHelper.GetSingleDataList<ERNTypeList>("SP_Get_Allocation_ERN_Type_List", ref m_Parms);
        }

        public List<TaxSchemeList> GetTaxSchemeList(int GUID)
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            m_Parms.Add("@GUID", GUID);
            return objSqlHelper.GetSingleDataList<TaxSchemeList>("SP_GetTaxSchemes", ref m_Parms);
        }

        /// <summary>
        /// Takes no arguments, like GetUserList, and returns whatever rows the procedure yields.
        /// </summary>
        public List<HSNSACList> GetHSNSACList()
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            return objSqlHelper.GetSingleDataList<HSNSACList>("SP_GetHSNSAC_Code", ref m_Parms);
        }
        public List<TaxSchemeDetails> GetTaxCalculationsDetails(int Tax_Scheme_Id,decimal Amount)
        {
            // Typed as decimal so the Tax, _Pro, _Rec and Basis starting values are decimals,
            // unlike the BasicAmt slots below, which are added as double zeros.
            decimal zerovalue = 0;
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            List<string> outputparmetername= new List<string>();
            m_Parms.Add("@Tax_Scheme_Id", Tax_Scheme_Id);
            // Only the first basic-amount slot carries the caller's amount; the other eight are
            // sent as zero.
            m_Parms.Add("@BasicAmt0", Amount);
            m_Parms.Add("@BasicAmt1", 0d);
            m_Parms.Add("@BasicAmt2", 0d);
            m_Parms.Add("@BasicAmt3", 0d);
            m_Parms.Add("@BasicAmt4", 0d);
            m_Parms.Add("@BasicAmt5", 0d);
            m_Parms.Add("@BasicAmt6", 0d);
            m_Parms.Add("@BasicAmt7", 0d);
            m_Parms.Add("@BasicAmt8", 0d);
            // Every output parameter must also be present in m_Parms before the call, since the
            // values are read back from this dictionary by the same names afterwards.
            m_Parms.Add("@Tax1", zerovalue);
            m_Parms.Add("@Tax2", zerovalue);
            m_Parms.Add("@Tax3", zerovalue);
            m_Parms.Add("@Tax4", zerovalue);
            m_Parms.Add("@Tax5", zerovalue);
            m_Parms.Add("@Tax6", zerovalue);
            m_Parms.Add("@Tax7", zerovalue);
            m_Parms.Add("@Tax8", zerovalue);
            m_Parms.Add("@Tax1_Pro", zerovalue);
            m_Parms.Add("@Tax2_Pro", zerovalue);
            m_Parms.Add("@Tax3_Pro", zerovalue);
            m_Parms.Add("@Tax4_Pro", zerovalue);
            m_Parms.Add("@Tax5_Pro", zerovalue);
            m_Parms.Add("@Tax6_Pro", zerovalue);
            m_Parms.Add("@Tax7_Pro", zerovalue);
            m_Parms.Add("@Tax8_Pro", zerovalue);
            m_Parms.Add("@Tax1_Rec", zerovalue);
            m_Parms.Add("@Tax2_Rec", zerovalue);
            m_Parms.Add("@Tax3_Rec", zerovalue);
            m_Parms.Add("@Tax4_Rec", zerovalue);
            m_Parms.Add("@Tax5_Rec", zerovalue);
            m_Parms.Add("@Tax6_Rec", zerovalue);
            m_Parms.Add("@Tax7_Rec", zerovalue);
            m_Parms.Add("@Tax8_Rec", zerovalue);
            m_Parms.Add("@TaxHead_1", "");
            m_Parms.Add("@TaxHead_2", "");
            m_Parms.Add("@TaxHead_3", "");
            m_Parms.Add("@TaxHead_4", "");
            m_Parms.Add("@TaxHead_5", "");
            m_Parms.Add("@TaxHead_6", "");
            m_Parms.Add("@TaxHead_7", "");
            m_Parms.Add("@TaxHead_8", "");
            m_Parms.Add("@Tax1Basis", zerovalue);
            m_Parms.Add("@Tax2Basis", zerovalue);
            m_Parms.Add("@Tax3Basis", zerovalue);
            m_Parms.Add("@Tax4Basis", zerovalue);
            m_Parms.Add("@Tax5Basis", zerovalue);
            m_Parms.Add("@Tax6Basis", zerovalue);
            m_Parms.Add("@Tax7Basis", zerovalue);
            m_Parms.Add("@Tax8Basis", zerovalue);
            // These 40 names tell ExecuteStoredProcedure which dictionary entries are outputs;
            // each one matches a key added above.
            outputparmetername.Add("@Tax1");
            outputparmetername.Add("@Tax2");
            outputparmetername.Add("@Tax3");
            outputparmetername.Add("@Tax4");
            outputparmetername.Add("@Tax5");
            outputparmetername.Add("@Tax6");
            outputparmetername.Add("@Tax7");
            outputparmetername.Add("@Tax8");
            outputparmetername.Add("@Tax1_Pro");
            outputparmetername.Add("@Tax2_Pro");
            outputparmetername.Add("@Tax3_Pro");
            outputparmetername.Add("@Tax4_Pro");
            outputparmetername.Add("@Tax5_Pro");
            outputparmetername.Add("@Tax6_Pro");
            outputparmetername.Add("@Tax7_Pro");
            outputparmetername.Add("@Tax8_Pro");
            outputparmetername.Add("@Tax1_Rec");
            outputparmetername.Add("@Tax2_Rec");
            outputparmetername.Add("@Tax3_Rec");
            outputparmetername.Add("@Tax4_Rec");
            outputparmetername.Add("@Tax5_Rec");
            outputparmetername.Add("@Tax6_Rec");
            outputparmetername.Add("@Tax7_Rec");
            outputparmetername.Add("@Tax8_Rec");
            outputparmetername.Add("@TaxHead_1");
            outputparmetername.Add("@TaxHead_2");
            outputparmetername.Add("@TaxHead_3");
            outputparmetername.Add("@TaxHead_4");
            outputparmetername.Add("@TaxHead_5");
            outputparmetername.Add("@TaxHead_6");
            outputparmetername.Add("@TaxHead_7");
            outputparmetername.Add("@TaxHead_8");
            outputparmetername.Add("@Tax1Basis");
            outputparmetername.Add("@Tax2Basis");
            outputparmetername.Add("@Tax3Basis");
            outputparmetername.Add("@Tax4Basis");
            outputparmetername.Add("@Tax5Basis");
            outputparmetername.Add("@Tax6Basis");
            outputparmetername.Add("@Tax7Basis");
            outputparmetername.Add("@Tax8Basis");
           // Listed in the same order as outputparmetername, the 24 entries of 5000 sit opposite
           // the Tax, _Pro and _Rec names and the 8 entries of 50 sit opposite the TaxHead names.
           List<int> paramsizes= new List<int>();
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(5000);
            paramsizes.Add(50);
            paramsizes.Add(50);
            paramsizes.Add(50);
            paramsizes.Add(50);
            paramsizes.Add(50);
            paramsizes.Add(50);
            paramsizes.Add(50);
            paramsizes.Add(50);
              // m_Parms is passed by ref so the helper can return output values through it. The
              // reads below depend on the procedure's results being present in the dictionary
              // under the same names once this call returns.
              objSqlHelper.ExecuteStoredProcedure("HighrisePurchase..SP_CalculateTaxProvRec", ref m_Parms, outputparmetername, paramsizes);

            List<TaxSchemeDetails> objProvRecTax = new List<TaxSchemeDetails>();
            TaxSchemeDetails objSchemaTax = new TaxSchemeDetails();
            // Convert.ToDecimal returns 0 for a null entry but throws InvalidCastException for
            // DBNull.Value, so a database null in any numeric output would fail here.
            objSchemaTax.Tax_1 = Convert.ToDecimal(m_Parms["@Tax1"]);
            objSchemaTax.Tax_2 = Convert.ToDecimal(m_Parms["@Tax2"]);
            objSchemaTax.Tax_3 = Convert.ToDecimal(m_Parms["@Tax3"]);
            objSchemaTax.Tax_4 = Convert.ToDecimal(m_Parms["@Tax4"]);
            objSchemaTax.Tax_5 = Convert.ToDecimal(m_Parms["@Tax5"]);
            objSchemaTax.Tax_6 = Convert.ToDecimal(m_Parms["@Tax6"]);
            objSchemaTax.Tax_7 = Convert.ToDecimal(m_Parms["@Tax7"]);
            objSchemaTax.Tax_8 = Convert.ToDecimal(m_Parms["@Tax8"]);
            objSchemaTax.Tax1_Pro = Convert.ToDecimal(m_Parms["@Tax1_Pro"]);
            objSchemaTax.Tax2_Pro = Convert.ToDecimal(m_Parms["@Tax2_Pro"]);
            objSchemaTax.Tax3_Pro = Convert.ToDecimal(m_Parms["@Tax3_Pro"]);
            objSchemaTax.Tax4_Pro = Convert.ToDecimal(m_Parms["@Tax4_Pro"]);
            objSchemaTax.Tax5_Pro = Convert.ToDecimal(m_Parms["@Tax5_Pro"]);
            objSchemaTax.Tax6_Pro = Convert.ToDecimal(m_Parms["@Tax6_Pro"]);
            objSchemaTax.Tax7_Pro = Convert.ToDecimal(m_Parms["@Tax7_Pro"]);
            objSchemaTax.Tax8_Pro = Convert.ToDecimal(m_Parms["@Tax8_Pro"]);
            objSchemaTax.Tax1_Rec = Convert.ToDecimal(m_Parms["@Tax1_Rec"]);
            objSchemaTax.Tax2_Rec = Convert.ToDecimal(m_Parms["@Tax2_Rec"]);
            objSchemaTax.Tax3_Rec = Convert.ToDecimal(m_Parms["@Tax3_Rec"]);
            objSchemaTax.Tax4_Rec = Convert.ToDecimal(m_Parms["@Tax4_Rec"]);
            objSchemaTax.Tax5_Rec = Convert.ToDecimal(m_Parms["@Tax5_Rec"]);
            objSchemaTax.Tax6_Rec = Convert.ToDecimal(m_Parms["@Tax6_Rec"]);
            objSchemaTax.Tax7_Rec = Convert.ToDecimal(m_Parms["@Tax7_Rec"]);
            objSchemaTax.Tax8_Rec = Convert.ToDecimal(m_Parms["@Tax8_Rec"]);
            // Convert.ToString turns both null and DBNull.Value into an empty string, so a missing
            // tax head comes back as "" rather than throwing.
            objSchemaTax.TaxHead_1 = Convert.ToString(m_Parms["@TaxHead_1"]);
            objSchemaTax.TaxHead_2 = Convert.ToString(m_Parms["@TaxHead_2"]);
            objSchemaTax.TaxHead_3 = Convert.ToString(m_Parms["@TaxHead_3"]);
            objSchemaTax.TaxHead_4 = Convert.ToString(m_Parms["@TaxHead_4"]);
            objSchemaTax.TaxHead_5 = Convert.ToString(m_Parms["@TaxHead_5"]);
            objSchemaTax.TaxHead_6 = Convert.ToString(m_Parms["@TaxHead_6"]);
            objSchemaTax.TaxHead_7 = Convert.ToString(m_Parms["@TaxHead_7"]);
            objSchemaTax.TaxHead_8 = Convert.ToString(m_Parms["@TaxHead_8"]);
            objSchemaTax.Tax1Basis = Convert.ToDecimal(m_Parms["@Tax1Basis"]);
            objSchemaTax.Tax2Basis = Convert.ToDecimal(m_Parms["@Tax2Basis"]);
            objSchemaTax.Tax3Basis = Convert.ToDecimal(m_Parms["@Tax3Basis"]);
            objSchemaTax.Tax4Basis = Convert.ToDecimal(m_Parms["@Tax4Basis"]);
            objSchemaTax.Tax5Basis = Convert.ToDecimal(m_Parms["@Tax5Basis"]);
            objSchemaTax.Tax6Basis = Convert.ToDecimal(m_Parms["@Tax6Basis"]);
            objSchemaTax.Tax7Basis = Convert.ToDecimal(m_Parms["@Tax7Basis"]);
            objSchemaTax.Tax8Basis = Convert.ToDecimal(m_Parms["@Tax8Basis"]);
            // Wrapped in a list even though only one object is built.
            objProvRecTax.Add(objSchemaTax);
            return objProvRecTax;
        }
        /// <summary>
        /// Takes no arguments and passes an empty dictionary.
        /// </summary>
        public List<ServiceRequestType> GetServiceRequestTypeList()
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            return objSqlHelper.GetSingleDataList<ServiceRequestType>("SP_Get_Service_Request_Type_List", ref m_Parms);
        }

        public List<StoreList> GetEquipMentStoreList(int Store_Type_Id, int Project_Id, int For_Allocation,int Equi_Id)
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            m_Parms.Add("@Store_Type_Id", Store_Type_Id);
            m_Parms.Add("@Project_Id", Project_Id);
            m_Parms.Add("@For_Allocate", For_Allocation);
            m_Parms.Add("@Equip_Id", Equi_Id);
            return objSqlHelper.GetSingleDataList<StoreList>("SP_Get_Equip_Store_List", ref m_Parms);
        }

        /// <summary>
        /// Parameters are added in a different order from the signature. The dictionary is keyed by
        /// name, so that order only matters if SqlHelper binds by position.
        /// </summary>
        public List<ChallanNoList> GetChallanNoList(int Project_Id, int Contractor_Id, int Equip_ID, int WH_ID, int Allocation_Type_Id)
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            m_Parms.Add("@Project_ID", Project_Id);
            m_Parms.Add("@Equip_ID", Equip_ID);
            m_Parms.Add("@Contractor_ID",Contractor_Id);
            m_Parms.Add("@WH_ID", WH_ID);
            m_Parms.Add("@Allocation_Type_Id",Allocation_Type_Id);
            return objSqlHelper.GetSingleDataList<ChallanNoList>("SP_Get_Challan_List", ref m_Parms);
        }

        public List<MBNoList> GetMBNoList(string Project_Ids, int Contractor_Id, int WH_ID)
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            m_Parms.Add("@Project_No", Project_Ids);
            m_Parms.Add("@Contractor_ID", Contractor_Id);
            m_Parms.Add("@WH_ID", WH_ID);
            return objSqlHelper.GetSingleDataList<MBNoList>("SP_Get_MB_BillNo_List", ref m_Parms);
        }

        /// <summary>
        /// GUID and For_ERN are passed through unchanged.
        /// </summary>
        public List<OperatorList> GetOperatorList(int GUID, int For_ERN)
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            m_Parms.Add("@GUID", GUID);
            m_Parms.Add("@For_ERN", For_ERN);
            return objSqlHelper.GetSingleDataList<OperatorList>("SP_Get_Equip_Operator_List", ref m_Parms);
        }

        public List<ProjectList> GetAllProjectList(string UserId, int GUID)
        {
            Dictionary<string, Object> m_Parms = new Dictionary<string, Object>();
            m_Parms.Add("@RoleId", "");
            m_Parms.Add("@GUID", GUID);
            m_Parms.Add("@UserId", UserId);
            m_Parms.Add("@Chk_UserRights", 0);
            return objSqlHelper.GetSingleDataList<ProjectList>("SP_Get_Engineering_Project_List", ref m_Parms);
        }
    }
}
