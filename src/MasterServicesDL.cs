/*
 * Turns master-data requests for manufacturers, equipment categories, statutory items, stores,
 * store types and operators into stored procedure calls through one SqlHelper created in the
 * constructor. Each browse method copies the GUID from a FilterData into a parameter dictionary,
 * and most also copy search text and paging values; it then returns the typed list the helper
 * reads back. Each save or delete method copies entity fields into a dictionary in the same way
 * and runs a non-query procedure. It then folds the outcome into a string of the form
 * count#Success or 0#message. The methods share only the helper instance and need no particular
 * call order.
 */
using System;
using System.Collections.Generic;
using HighriseEntityFramework.Master;


namespace DataAccessLayer
{
    public class MasterServicesDL
    {
        /// <summary>
        /// The single helper used by every method of this instance; it is assigned only in the
        /// constructor.
        /// </summary>
        private SqlHelper objSqlHelper;
          /// <summary>
          /// Each MasterServicesDL builds its own helper, so separate instances do not share one.
          /// </summary>
          public MasterServicesDL()
        {
            objSqlHelper = new SqlHelper();
        }

        #region Manufacture

          /// <summary>
          /// Runs SP_Manufacturer_Browse with a name filter, the GUID and paging values, and
          /// returns the list the helper builds. Nothing is caught here, so a null filter or a
          /// failing call surfaces to the caller as an exception.
          /// </summary>
          public List<ManufactureList> GetManufactureList(FilterData _objM)
          {
              Dictionary<string, object> _htIn = new Dictionary<string, object>(); 
              // The literal "N/A" is sent as an empty string; any other value, including null, is
              // sent unchanged because null does not equal "N/A".
              _htIn.Add("@Manufacturer_Name", _objM.SearchString=="N/A"?"":_objM.SearchString);
              _htIn.Add("@GUID", _objM.GUID);
              // PageIndex and PageSize go to the procedure as given; zero or negative values are
              // not checked here.
              _htIn.Add("@PageIndex", _objM.PageIndex);
              _htIn.Add("@PageSize", _objM.PageSize);
              // Keys must match the procedure's parameter names exactly, including the leading @.
              var _result = objSqlHelper.GetSingleDataList<ManufactureList>("SP_Manufacturer_Browse", ref _htIn);
              return _result;
          }

          /// <summary>
          /// Sends id, name, user name and GUID to SP_Manufacturer_InsertUpdate and reports the
          /// outcome as text. A helper result of 7 becomes "7#Success", and zero or a negative
          /// result leaves the initial empty string. An exception, including one from a null
          /// argument, becomes "0#" plus its message, so nothing is thrown to the caller.
          /// </summary>
          public string InsertUpdateManufacture(ManufactureList _objM)
          {
             string _strResult = "";
             try
             {
                 int _result = 0;
                 Dictionary<string, object> _htIn = new Dictionary<string, object>(); 
                 List<string> _arrOut = new List<string>();
                 List<int> _arrOutType = new List<int>();
                 _htIn.Add("@Manufacturer_Id", _objM.Manufacturer_Id);
                 _htIn.Add("@Manufacturer_Name", _objM.Manufacturer_Name);
                 _htIn.Add("@User_Name", _objM.User_Name);
                 _htIn.Add("@GUID", _objM.GUID);
                 _result = objSqlHelper.ExecuteStoredProcedure("SP_Manufacturer_InsertUpdate", ref _htIn, null, null);
                 // Only a positive result is treated as success; any other value falls through to
                 // the initial empty string.
                 if (_result > 0)
                 {
                     _strResult = _result + "#Success";
                 }
             }
             catch (Exception ex)
             {
                 // With the leading 0, the failure form and the success form both have a number
                 // before the '#'.
                 _strResult = "0#" + ex.Message.ToString();
             }
             return _strResult;
          }

          /// <summary>
          /// Deletes through SP_Manufacturer_Delete using IDs rather than Manufacturer_Id. It
          /// returns count#Success, the empty string or 0#message by the same rules as
          /// InsertUpdateManufacture.
          /// </summary>
          public string DeleteManufacture(ManufactureList _objM)
          {
             string _strResult = "";
             try
             {
                 int _result = 0;
                 Dictionary<string, object> _htIn = new Dictionary<string, object>(); 
                 List<string> _arrOut = new List<string>();
                 List<int> _arrOutType = new List<int>();
                 // IDs is sent as one value under @MF_id; how it is interpreted is up to the
                 // procedure.
                 _htIn.Add("@MF_id", _objM.IDs);
                 _htIn.Add("@User_Name", _objM.User_Name);
                 _htIn.Add("@GUID", _objM.GUID);
                 _result = objSqlHelper.ExecuteStoredProcedure("SP_Manufacturer_Delete", ref _htIn, null, null);
                 if (_result > 0)
                 {
                     _strResult = _result + "#Success";
                 }
             }
             catch (Exception ex)
             {
                 _strResult = "0#" + ex.Message.ToString();
             }
             return _strResult;
          }


        #endregion


        #region Equipment Category 
    


        /// <summary>
        /// Follows the GetManufactureList pattern against SP_Equip_Category_Browse and also sends
        /// Cat_Type from the filter. As there, exceptions are not caught.
        /// </summary>
        public List<EquipmentCategoryList> GetEquipmentCategoryList(FilterData _objM)
        {
            Dictionary<string, object> _htIn = new Dictionary<string, object>(); 
            _htIn.Add("@Cat_Type", _objM.Cat_Type);
            // "N/A" becomes an empty string here too; other search text passes through untouched.
            _htIn.Add("@Category_Name", _objM.SearchString == "N/A" ? "" : _objM.SearchString);
            _htIn.Add("@GUID", _objM.GUID);
            _htIn.Add("@PageIndex", _objM.PageIndex);
            _htIn.Add("@PageSize", _objM.PageSize);
            var _result = objSqlHelper.GetSingleDataList<EquipmentCategoryList>("SP_Equip_Category_Browse", ref _htIn);
            return _result;
        }

        /// <summary>
        /// Saves a category with its Cat_ID, name, Cat_Type, user name and GUID. The outcome string
        /// follows the count#Success / empty / 0#message rule.
        /// </summary>
        public string InsertUpdateEquipmentCategory(EquipmentCategoryList _objM)
        {
            string _strResult = "";
            try
            {
                int _result = 0;
                Dictionary<string, object> _htIn = new Dictionary<string, object>(); 
                List<string> _arrOut = new List<string>();
                List<int> _arrOutType = new List<int>();
                _htIn.Add("@Cat_ID", _objM.Cat_ID);
                _htIn.Add("@Category_Name", _objM.Category_Name);
                _htIn.Add("@Cat_Type", _objM.Cat_Type);
                _htIn.Add("@User_Name", _objM.User_Name);
                _htIn.Add("@GUID", _objM.GUID);
                _result = objSqlHelper.ExecuteStoredProcedure("SP_Equip_Category_InsertUpdate", ref _htIn, null, null);
                if (_result > 0)
                {
                    _strResult = _result + "#Success";
                }
            }
            catch (Exception ex)
            {
                _strResult = "0#" + ex.Message.ToString();
            }
            return _strResult;
        }

        public string DeleteEquipmentCategory(EquipmentCategoryList _objM)
        {
            string _strResult = "";
            try
            {
                int _result = 0;
                Dictionary<string, object> _htIn = new Dictionary<string, object>(); 
                List<string> _arrOut = new List<string>();
                List<int> _arrOutType = new List<int>();
                _htIn.Add("@Cat_ID", _objM.IDs);
                _htIn.Add("@User_Name", _objM.User_Name);
                _htIn.Add("@GUID", _objM.GUID);
                _result = objSqlHelper.ExecuteStoredProcedure("SP_Equip_Category_Delete", ref _htIn, null, null);
                if (_result > 0)
                {
                    _strResult = _result + "#Success";
                }
            }
            catch (Exception ex)
            {
                _strResult = "0#" + ex.Message.ToString();
            }
            return _strResult;
        }
        #endregion

    
        #region Equipment Statutory

     
        /// <summary>
        /// Browses statutory items by name with GUID and paging. The parameter and procedure names
        /// use the Statuatory spelling, and that spelling is what the procedure is called with.
        /// </summary>
        public List<EquipmentStatutoryList> GetEquipmentStatutoryList(FilterData _objM)
        {
            Dictionary<string, object> _htIn = new Dictionary<string, object>(); 
            _htIn.Add("@Statuatory_Name", _objM.SearchString == "N/A" ? "" : _objM.SearchString);
            _htIn.Add("@GUID", _objM.GUID);
            _htIn.Add("@PageIndex", _objM.PageIndex);
            _htIn.Add("@PageSize", _objM.PageSize);
            var _result = objSqlHelper.GetSingleDataList<EquipmentStatutoryList>("SP_Equip_Statuatory_Browse", ref _htIn);
            return _result;
        }

        /// <summary>
        /// Sends all nine statutory fields, including issuing authority, validity period,
        /// description and status, to SP_Equip_Statuatory_InsertUpdate. It reports count#Success,
        /// the empty string or 0#message.
        /// </summary>
        public string InsertUpdateEquipmentStatutory(EquipmentStatutoryList _objM)
        {
            string _strResult = "";
            try
            {
                int _result = 0;
                Dictionary<string, object> _htIn = new Dictionary<string, object>(); 
                List<string> _arrOut = new List<string>();
                List<int> _arrOutType = new List<int>();
                _htIn.Add("@Statuatory_Id", _objM.Statuatory_Id);
                _htIn.Add("@Statuatory_Name", _objM.Statuatory_Name);
                _htIn.Add("@Issuing_Authority", _objM.Issuing_Authority);
                // Validity_Period and Status_Id are passed as they are; no range or null check
                // happens before the call.
                _htIn.Add("@Validity_Period", _objM.Validity_Period);
                _htIn.Add("@Description", _objM.Description);
                _htIn.Add("@Status_Id", _objM.Status_Id);
                _htIn.Add("@User_Name", _objM.User_Name);
                _htIn.Add("@GUID", _objM.GUID);
                // The property Warranty_Status_ID is sent under @Warranty_Status, so the
                // dictionary key, not the property name, must match the procedure.
                _htIn.Add("@Warranty_Status", _objM.Warranty_Status_ID);
                _result = objSqlHelper.ExecuteStoredProcedure("SP_Equip_Statuatory_InsertUpdate", ref _htIn, null, null);
                if (_result > 0)
                {
                    _strResult = _result + "#Success";
                }
            }
            catch (Exception ex)
            {
                _strResult = "0#" + ex.Message.ToString();
            }
            return _strResult;
        }

        public string DeleteEquipmentStatutory(EquipmentStatutoryList _objM)
        {
            string _strResult = "";
            try
            {
                int _result = 0;
                Dictionary<string, object> _htIn = new Dictionary<string, object>(); 
                List<string> _arrOut = new List<string>();
                List<int> _arrOutType = new List<int>();
                _htIn.Add("@ST_Id", _objM.IDs);
                _htIn.Add("@User_Name", _objM.User_Name);
                _htIn.Add("@GUID", _objM.GUID);
                _result = objSqlHelper.ExecuteStoredProcedure("SP_Equip_Statuatory_Delete", ref _htIn, null, null);
                if (_result > 0)
                {
                    _strResult = _result + "#Success";
                }
            }
            catch (Exception ex)
            {
                _strResult = "0#" + ex.Message.ToString();
            }
            return _strResult;
        }
        #endregion

        #region Equipment Store

        /// <summary>
        /// Browses stores by name and also by the filter's Project_Id, with GUID and paging.
        /// Exceptions propagate to the caller.
        /// </summary>
        public List<EquipmentStoreList> GetEquipmentStoreList(FilterData _objM)
        {
            Dictionary<string, object> _htIn = new Dictionary<string, object>(); 
            _htIn.Add("@Store_Name", _objM.SearchString == "N/A" ? "" : _objM.SearchString);
            _htIn.Add("@Project_Id", _objM.Project_Id);
            _htIn.Add("@GUID", _objM.GUID);
            _htIn.Add("@PageIndex", _objM.PageIndex);
            _htIn.Add("@PageSize", _objM.PageSize);
            var _result = objSqlHelper.GetSingleDataList<EquipmentStoreList>("SP_Equip_Store_Browse", ref _htIn);
            return _result;
        }

        /// <summary>
        /// Saves a store with its type, project, name, storage capacity, remark, user name and
        /// GUID. Remark is sent as given, with no "N/A" conversion, unlike the operator fields.
        /// </summary>
        public string InsertUpdateEquipmentStore(EquipmentStoreList _objM)
        {
            string _strResult = "";
            try
            {
                int _result = 0;
                Dictionary<string, object> _htIn = new Dictionary<string, object>(); 
                List<string> _arrOut = new List<string>();
                List<int> _arrOutType = new List<int>();
                _htIn.Add("@Store_ID", _objM.Store_ID);
                _htIn.Add("@Store_Type_Id", _objM.Store_Type_Id);
                _htIn.Add("@Project_Id", _objM.Project_Id);
                _htIn.Add("@Store_Name", _objM.Store_Name);
                _htIn.Add("@Storage_Capacity", _objM.Storage_Capacity);
                _htIn.Add("@Remark", _objM.Remark);
                _htIn.Add("@User_Name", _objM.User_Name);
                _htIn.Add("@GUID", _objM.GUID);
                // Both null arguments are passed as they are to the helper.
                _result = objSqlHelper.ExecuteStoredProcedure("SP_Equip_Store_InsertUpdate", ref _htIn, null, null);
                if (_result > 0)
                {
                    _strResult = _result + "#Success";
                }
            }
            catch (Exception ex)
            {
                _strResult = "0#" + ex.Message.ToString();
            }
            return _strResult;
        }

        public string DeleteEquipmentStore(EquipmentStoreList _objM)
        {
            string _strResult = "";
            try
            {
                int _result = 0;
                Dictionary<string, object> _htIn = new Dictionary<string, object>(); 
                List<string> _arrOut = new List<string>();
                List<int> _arrOutType = new List<int>();
                _htIn.Add("@Store_ID", _objM.IDs);
                _htIn.Add("@User_Name", _objM.User_Name);
                _htIn.Add("@GUID", _objM.GUID);
                _result = objSqlHelper.ExecuteStoredProcedure("SP_Equip_Store_Delete", ref _htIn, null, null);
                if (_result > 0)
                {
                    _strResult = _result + "#Success";
                }
            }
            catch (Exception ex)
            {
                _strResult = "0#" + ex.Message.ToString();
            }
            return _strResult;
        }
        #endregion

        #region Store Type
        /// <summary>
        /// Sends only the GUID, so the filter's SearchString, PageIndex and PageSize are ignored.
        /// The procedure name also differs from the Browse naming used elsewhere.
        /// </summary>
        public List<StoreTypeList> GetStoreTypeList(FilterData _objM)
        {
            Dictionary<string, object> _htIn = new Dictionary<string, object>(); 
            _htIn.Add("@GUID", _objM.GUID);
          
            var _result = objSqlHelper.GetSingleDataList<StoreTypeList>("SP_Get_Equip_Store_Type_List", ref _htIn);
            return _result;
        }

        /// <summary>
        /// Saves a store type with id, name and GUID only; unlike most other saves, no user name is
        /// sent.
        /// </summary>
        public string InsertUpdateStoreType(StoreTypeList _objM)
        {
            string _strResult = "";
            try
            {
                int _result = 0;
                Dictionary<string, object> _htIn = new Dictionary<string, object>(); 
                  List<string> _arrOut = new List<string>();
                  List<int> _arrOutType = new List<int>();
                _htIn.Add("@Store_Type_Id", _objM.Store_Type_Id);
                _htIn.Add("@Store_Type_Name", _objM.Store_Type_Name);
                _htIn.Add("@GUID", _objM.GUID);
                _result = objSqlHelper.ExecuteStoredProcedure("SP_Equip_Store_Type_InsertUpdate", ref _htIn, null, null);
                if (_result > 0)
                {
                    _strResult = _result + "#Success";
                }
            }
            catch (Exception ex)
            {
                _strResult = "0#" + ex.Message.ToString();
            }
            return _strResult;
        }

        /// <summary>
        /// Deletes by the single Store_Type_Id rather than IDs and sends neither user name nor
        /// GUID, unlike the other deletes. The outcome string follows the same count#Success /
        /// 0#message rule.
        /// </summary>
        public string DeleteStoreType(StoreTypeList _objM)
        {
            string _strResult = "";
            try
            {
                int _result = 0;
                Dictionary<string, object> _htIn = new Dictionary<string, object>(); 
                List<string> _arrOut = new List<string>();
                List<int> _arrOutType = new List<int>();
                _htIn.Add("@Store_Type_Id", _objM.Store_Type_Id);
                _result = objSqlHelper.ExecuteStoredProcedure("SP_Equip_Store_Type_Delete", ref _htIn, null, null);
                if (_result > 0)
                {
                    _strResult = _result + "#Success";
                }
            }
            catch (Exception ex)
            {
                _strResult = "0#" + ex.Message.ToString();
            }
            return _strResult;
        }
        #endregion

         #region Equipment Operator

        /// <summary>
        /// Browses operators by name with GUID and paging, using the same "N/A" to empty conversion
        /// for the search text.
        /// </summary>
        public List<OperatorList> GetOperatorList(FilterData objFilter)
        {
            Dictionary<string, object> _htIn = new Dictionary<string, object>(); 
            _htIn.Add("@Operator_Name", objFilter.SearchString=="N/A"?"":objFilter.SearchString);
            _htIn.Add("@GUID", objFilter.GUID);
            _htIn.Add("@PageIndex", objFilter.PageIndex);
            _htIn.Add("@PageSize", objFilter.PageSize);
            var _result = objSqlHelper.GetSingleDataList<OperatorList>("SP_Equip_Operator_Browse", ref _htIn);
            return _result;
        }

        /// <summary>
        /// Saves an operator, although the argument is named objFilter. The result string is
        /// count#Success, the empty string or 0#message.
        /// </summary>
        public string InsertUpdateOperator(OperatorList objFilter)
        {
            string _strResult = "";
            try
            {
                int _result = 0;
                Dictionary<string, object> _htIn = new Dictionary<string, object>(); 
                List<string> _arrOut = new List<string>();
                List<int> _arrOutType = new List<int>();
                _htIn.Add("@Operator_ID", objFilter.Operator_ID);
                _htIn.Add("@Operator_Name", objFilter.Operator_Name);
                // Address, Contact_No and Remark each turn "N/A" into an empty string, while
                // Operator_Name is sent exactly as typed. A null in any of these fields passes
                // through as null.
                _htIn.Add("@Address", objFilter.Address=="N/A"?"":objFilter.Address);
                _htIn.Add("@Contact_No", objFilter.Contact_No=="N/A"?"":objFilter.Contact_No);
                _htIn.Add("@Remark", objFilter.Remark=="N/A"?"":objFilter.Remark);
                _htIn.Add("@GUID", objFilter.GUID);
                _result = objSqlHelper.ExecuteStoredProcedure("SP_Equip_Operator_InsertUpdate", ref _htIn, null, null);
                if (_result > 0)
                {
                    _strResult = _result + "#Success";
                }
            }
            catch (Exception ex)
            {
                _strResult = "0#" + ex.Message.ToString();
            }
            return _strResult;
        }

        /// <summary>
        /// Deletes one operator by Operator_ID and GUID without a user name. Errors are caught and
        /// returned as 0#message, as in every save and delete here.
        /// </summary>
        public string DeleteOperator(OperatorList objFilter)
        {
            string _strResult = "";
            try
            {
                int _result = 0;
                Dictionary<string, object> _htIn = new Dictionary<string, object>(); 
                  List<string> _arrOut = new List<string>();
                  List<int> _arrOutType = new List<int>();
                _htIn.Add("@Operator_ID", objFilter.Operator_ID);
                _htIn.Add("@GUID", objFilter.GUID);
                _result = objSqlHelper.ExecuteStoredProcedure("SP_Equip_Operator_Delete", ref _htIn, null, null);
                if (_result > 0)
                {
                    _strResult = _result + "#Success";
                }
            }
            catch (Exception ex)
            {
                _strResult = "0#" + ex.Message.ToString();
            }
            return _strResult;
        }
        #endregion

    }
}
