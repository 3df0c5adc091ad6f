/*
 * Wraps stored-procedure calls for material stock, material issue and equipment logbook data, all
 * through one SqlHelper created per instance. Read methods copy their arguments or FilterData
 * fields into a dictionary keyed by SQL parameter name and return the typed list from
 * GetSingleDataList. Write methods send single values or whole row lists converted by
 * ListToDataTable, then turn the helper's returned count into a '#'-separated string. A positive
 * count gives the count plus an id or marker, zero or less gives an empty string, and an exception
 * gives '0#' plus its message. The export methods read several result sets, either into the lst
 * field or as a DataSet.
 */
using System;
using System.Collections.Generic;
using HighriseEntityFramework;
using System.Data;

namespace DataAccessLayer
{
    public class OperationDL
    {
        /// <summary>
        /// Created once in the constructor and used by every method, so one OperationDL instance
        /// sends all its calls through the same helper.
        /// </summary>
        SqlHelper objSqlHelper;
        /// <summary>
        /// Holds the result sets of the most recent GetLogBookExportData call; each call replaces
        /// it with a new list before filling it.
        /// </summary>
        List<List<object>> lst;
        public OperationDL()
        {
            objSqlHelper = new SqlHelper();
        }


        public List<MaterialStockdetails> GetMaterialStockdetails(int StoreNo, int MaterialNo)
        {
            // Keys are the SQL parameter names including the @ prefix; Dictionary.Add throws on a
            // duplicate key, so each name can appear only once per call.
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("@Store_No", StoreNo);
            param.Add("@Material_no", MaterialNo);


            // The list comes straight from the helper; this method adds no filtering or null check
            // of its own.
            return objSqlHelper.GetSingleDataList<MaterialStockdetails>("SP_Get_Material_Stock_details", ref param);

        }

        public List<MaterialCategoryFromMaterial> GetMaterialCateDetails(int LibNo, int MaterialNo)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("@Lib_No", LibNo);
            param.Add("@Mat_Id", MaterialNo);

            // The material number is sent as @Mat_Id here but as @Material_no in
            // GetMaterialStockdetails; each name has to match its own procedure.
            return objSqlHelper.GetSingleDataList<MaterialCategoryFromMaterial>("SP_Get_MaterialCategoryFromMaterial", ref param);

        }

        #region MATERIAL ISSUE
        /// <summary>
        /// method to Issue Material
        /// </summary>
        public string InsetUpdateIssueMaterial(EquipmentMaterialIssueLst objMaterialIssue)
        {
            // Stays empty when the procedure reports a count of zero or less, so callers get three
            // shapes: 'n#101' on success, '' on no effect, and '0#message' on an exception.
            string strMessage = string.Empty;
            try
            {
                ListToDataTable objConvert = new ListToDataTable();
                // Every item of lstData becomes one DataTable row, and the whole table is passed
                // as the single @Typ_Equip_Material_Issue value so the procedure receives all
                // issue lines in one call.
                DataTable dataIssueId = objConvert.ToDataTable(objMaterialIssue.lstData);

                int n = 0;
                Dictionary<string, object> param = new Dictionary<string, object>();
                List<string> outParam = new List<string>();
                List<int> outSize = new List<int>();

                param.Add("@Typ_Equip_Material_Issue", dataIssueId);
                n = objSqlHelper.ExecuteStoredProcedure("SP_Material_Issue_InsertUpdate", ref param);
                if (n > 0)
                {
                    // Success text is the count followed by the fixed code 101, e.g. a count of 3
                    // gives '3#101'.
                    strMessage = n + "#101";
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from the DataTable conversion, is returned rather
                // than thrown; a leading 0 marks it, followed by '#' and the exception text.
                strMessage = "0" + "#" + ex.Message.ToString();
            }
            return strMessage;
        }
        public List<EquipmentMaterialIssueBrowse> GetMaterialIssueBrowse(FilterData _objM)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            // All eleven FilterData fields are sent as they are, with no null or range checks;
            // PageIndex and PageSize are handed to the procedure for its paging.
            param.Add("@Project_No", _objM.Project_No);
            param.Add("@Mat_Cat_Id", _objM.Mat_Cat_Id);
            param.Add("@Mat_No", _objM.Mat_No);
            param.Add("@Equip_Id", _objM.Equip_Id);
            param.Add("@Cont_Id", _objM.Cont_Id);
            param.Add("@Issue_Store_No", _objM.Issue_Store_No);
            param.Add("@From_Date", _objM.From_Date);
            param.Add("@To_Date", _objM.To_Date);
            param.Add("@Challan_No", _objM.Challan_No);
            param.Add("@PageIndex", _objM.PageIndex);
            param.Add("@PageSize", _objM.PageSize);

            return objSqlHelper.GetSingleDataList<EquipmentMaterialIssueBrowse>("SP_Material_Issue_Browse", ref param);
        }

        /// <summary>
        /// Method to Delete Issue Material
        /// </summary>
        public string DeleteIssueMaterial(EquipmentMaterialIssue _objM)
        {
            string strMessage = string.Empty;
            try
            {
                int n = 0;
                Dictionary<string, object> param = new Dictionary<string, object>();
                List<string> outParam = new List<string>();
                List<int> outSize = new List<int>();

                // Only the issue number and user name are sent; other fields of _objM are ignored.
                param.Add("@Issue_No", _objM.Issue_No);
                param.Add("@User_Name", _objM.User_Name);

                n = objSqlHelper.ExecuteStoredProcedure("SP_Material_Issue_Delete", ref param);
                if (n > 0)
                {
                    // Success text is the count and the word Success, e.g. '1#Success'.
                    strMessage = n + "#" + "Success";
                }
            }
            catch (Exception ex)
            {
                strMessage = "0" + "#" + ex.Message.ToString();
            }
            return strMessage;

        }
        #endregion

                #region Logbook
        public List<LogbookEquipmentList> GetLogbookEquipmentList(FilterData _objM)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("@Project_No", _objM.Project_No);
            param.Add("@Search_text", _objM.SearchString);

            return objSqlHelper.GetSingleDataList<LogbookEquipmentList>("SP_Get_Logbook_Equipment_List", ref param);
        }

        public List<EquipmentDetails> GetEquipmentDetails(FilterData _objM)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("@Equip_Id", _objM.Equip_Id);

            return objSqlHelper.GetSingleDataList<EquipmentDetails>("SP_Get_EquipmentDetails", ref param);
        }

        public List<LogBookDetails> GetLogbookEquipmentDetails(FilterData _objM)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("@Project_No", _objM.Project_No);
            param.Add("@Equip_Lib_No", _objM.Equip_Lib_No);
            param.Add("@Equip_Id", _objM.Equip_Id);
            // Log_Date is forwarded without conversion, unlike LogBookExcel, which parses a string
            // into a DateTime first.
            param.Add("@Log_Date", _objM.Log_Date);

            return objSqlHelper.GetSingleDataList<LogBookDetails>("SP_Get_Logbook_Equip_Details", ref param);
        }
        public string InsertUpdateLogbook(LogBookList _objM)
        {
            string strMessage = string.Empty;
            try
            {
                int n = 0;
                Dictionary<string, object> param = new Dictionary<string, object>();
                List<string> outParam = new List<string>();
                List<int> outSize = new List<int>();

                param.Add("@Log_Id", _objM.Log_Id);
                param.Add("@Log_Date", _objM.Log_Date);
                param.Add("@Project_ID", _objM.Project_ID);
                param.Add("@Equip_Id", _objM.Equip_Id);
                param.Add("@From_Time", _objM.From_Time);
                param.Add("@To_Time", _objM.To_Time);
                // The literal remark NA is sent as an empty string; any other value, including
                // null, goes through unchanged.
                if (_objM.Remark == "NA")
                {
                    param.Add("@Remark", "");
                }
                else
                {
                    param.Add("@Remark", _objM.Remark);
                }
                param.Add("@User_Name", _objM.User_Name);
                param.Add("@GUID", _objM.GUID);
                param.Add("@Operator_Id", _objM.Operator_Id);

                // @Log_Id is sent as an input and also named as an output, and after the call its
                // value is read back from param for the success text.
                outParam.Add("@Log_Id");

                n = objSqlHelper.ExecuteStoredProcedure("SP_LogBook_InsertUpdate", ref param, outParam);
                if (n > 0)
                {
                    // For example, a count of 1 and a returned id of 57 give '1#57#Success'.
                    // Convert.ToInt32 gives 0 for a null value.
                    strMessage = n + "#" + Convert.ToInt32(param["@Log_Id"]) + "#" + "Success";
                }
            }
            catch (Exception ex)
            {
                strMessage = "0" + "#" + ex.Message.ToString();
            }
            return strMessage;
        }

        public string DeleteLogbook(LogBookList _objM)
        {
            // Returns 'n#Success' on a positive count, '' otherwise, and '0#message' on an
            // exception, the same shapes as the other writes.
            string strMessage = string.Empty;
            try
            {
                int n = 0;
                Dictionary<string, object> param = new Dictionary<string, object>();
                List<string> outParam = new List<string>();
                List<int> outSize = new List<int>();

                // Deletion is keyed by Log_Id together with user name and GUID; other LogBookList
                // fields are not sent.
                param.Add("@Log_Id", _objM.Log_Id);
                param.Add("@User_Name", _objM.User_Name);
                param.Add("@GUID", _objM.GUID);

                n = objSqlHelper.ExecuteStoredProcedure("SP_LogBook_Delete", ref param);
                if (n > 0)
                {
                    strMessage = n + "#" + "Success";
                }
            }
            catch (Exception ex)
            {
                strMessage = "0" + "#" + ex.Message.ToString();
            }
            return strMessage;
        }

        public List<LogBookMeterReading> GetLogbookEquipmentMeterDetails(FilterData _objM)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            // The meter and task lookups send the same header, equipment, date, GUID, user and
            // project values; the task lookup adds @TaskStatus.
            param.Add("@Header_Log_Id", _objM.Header_Log_Id);
            param.Add("@Equip_Id", _objM.Equip_Id);
            param.Add("@Log_Date", _objM.Log_Date);
            param.Add("@GUID", _objM.GUID);
            param.Add("@User_Name", _objM.User_Name);
            param.Add("@Project_id", _objM.Project_No);

            return objSqlHelper.GetSingleDataList<LogBookMeterReading>("SP_Get_Logbook_Equip_Meter_Details", ref param);
        }

        public List<LogBookWorkDone> GetLogbookEquipmentTaskDetails(FilterData _objM)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("@Header_Log_Id", _objM.Header_Log_Id);
            param.Add("@Equip_Id", _objM.Equip_Id);
            param.Add("@GUID", _objM.GUID);
            param.Add("@Log_Date", _objM.Log_Date);
            param.Add("@User_Name", _objM.User_Name);
            param.Add("@Project_id", _objM.Project_No);
            param.Add("@TaskStatus", _objM.TaskStatus);

            return objSqlHelper.GetSingleDataList<LogBookWorkDone>("SP_Get_Logbook_Equip_Task_Details", ref param);
        }

        public string InsertUpdateLogbookMeterReading(LogBookMeterReadingLst _objM)
        {
            string strMessage = string.Empty;
            try
            {
                ListToDataTable objConvert = new ListToDataTable();
                // All readings go to the procedure as one table, while the log id sent separately
                // comes only from row 0.
                DataTable dataIssueId = objConvert.ToDataTable(_objM.lstData);

                int n = 0;
                Dictionary<string, object> param = new Dictionary<string, object>();
                List<string> outParam = new List<string>();
                List<int> outSize = new List<int>();

                // An empty lstData makes lstData[0] throw ArgumentOutOfRangeException, which the
                // catch below turns into a '0#' message.
                param.Add("@Log_Id", _objM.lstData[0].Log_Id);
                param.Add("@Typ_LogBook_MeterReading", dataIssueId);

                // outParam is passed empty here; the id in the success text is whatever
                // param['@Log_Id'] holds after the call.
                n = objSqlHelper.ExecuteStoredProcedure("SP_LogBook_MeterReading_InsertUpdate", ref param, outParam);
                if (n > 0)
                {
                    strMessage = n + "#" + Convert.ToInt32(param["@Log_Id"]) + "#" + "Success";
                }
            }
            catch (Exception ex)
            {
                strMessage = "0" + "#" + ex.Message.ToString();
            }
            return strMessage;
        }

        public string InsertUpdateLogbookWorkDone(LogBookWorkDoneLst _objM)
        {
            string strMessage = string.Empty;
            try
            {
                ListToDataTable objConvert = new ListToDataTable();
                DataTable dataIssueId = objConvert.ToDataTable(_objM.lstData);

                int n = 0;
                Dictionary<string, object> param = new Dictionary<string, object>();
                List<string> outParam = new List<string>();
                List<int> outSize = new List<int>();

                // Same shape as the meter-reading save: row 0 supplies the log id, so an empty
                // list ends in the '0#' error text.
                param.Add("@Log_Id", _objM.lstData[0].Log_Id);
                param.Add("@Typ_LogBook_WorkDone", dataIssueId);

                n = objSqlHelper.ExecuteStoredProcedure("SP_LogBook_WorkDone_InsertUpdate", ref param, outParam);
                if (n > 0)
                {
                    strMessage = n + "#" + Convert.ToInt32(param["@Log_Id"]) + "#" + "Success";
                }
            }
            catch (Exception ex)
            {
                strMessage = "0" + "#" + ex.Message.ToString();
            }
            return strMessage;
        }

        public List<LogBookDetails> GetLogBookBrowseDetails(FilterData _objM)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("@GUID", _objM.GUID);
            param.Add("@Project_Id", _objM.Project_No);
            param.Add("@Equip_ID", _objM.Equip_Id);
            param.Add("@From_Date", _objM.From_Date);
            param.Add("@To_Date", _objM.To_Date);
            param.Add("@PageIndex", _objM.PageIndex);
            param.Add("@PageSize", _objM.PageSize);

            return objSqlHelper.GetSingleDataList<LogBookDetails>("SP_LogBook_Browse", ref param);
        }

        public List<List<object>> GetLogBookExportData(FilterData _objM)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("@Project_No", _objM.Project_No);
            param.Add("@Equip_Lib_No", _objM.Equip_Lib_No);
            param.Add("@Equip_Id", _objM.Equip_Id);
            param.Add("@Log_Date", _objM.Log_Date);

            // The three inner lists are added in the order header, meter readings, work done, and
            // each starts with one new, empty object of its type before being handed to
            // GetMultipleDataList.
            lst = new List<List<object>>();
            List<object> headerLst = new List<object>();
            List<object> MeterReadingLst = new List<object>();
            List<object> WorkDoneLst = new List<object>();
            
            headerLst.Add(new LogBookHeader());
            MeterReadingLst.Add(new MeterReading());
            WorkDoneLst.Add(new WorkDetails());
            
            lst.Add(headerLst);
            lst.Add(MeterReadingLst);
            lst.Add(WorkDoneLst);

            // lst is passed by ref, so the helper may fill or replace it, and the method returns
            // whatever lst holds afterwards.
            objSqlHelper.GetMultipleDataList(ref lst, "SP_Logbook_ExportToExcel", ref param);
            return lst;
        }

        public List<Equipment_Location> GetCurrentProjectByEquipmentId(int Equip_Id)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("@Equip_Id", Equip_Id);

            return objSqlHelper.GetSingleDataList<Equipment_Location>("sp_GetEquipment_Location", ref param);
        }

        public DataSet LogBookExcel(int Project_ID, int Equip_Id, string Log_Date, int GUID, string User_Name)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("@Project_ID", Project_ID);
            param.Add("@Equip_Id", Equip_Id);
            // A null or empty Log_Date is sent as the date in the literal; any other string is
            // parsed by Convert.ToDateTime, which throws FormatException for text it cannot read,
            // and nothing here catches it.
            if (string.IsNullOrEmpty(Log_Date))
                param.Add("@Log_Date", Convert.ToDateTime("1900/01/01"));
            else
                param.Add("@Log_Date", Convert.ToDateTime(Log_Date));

            param.Add("@GUID", GUID);
            param.Add("@User_Name", User_Name);
            
            // This call to the same export procedure also sends GUID and user name, passes param
            // without ref, and returns the raw DataSet instead of typed lists.
            return objSqlHelper.GetMultipleResultSets("SP_Logbook_ExportToExcel", param);
        }

        public List<MeterDetailsList> GetEquipAllocatedMeterList(int Project_No, int Equip_Id, int GUID)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("@Project_No", Project_No);
            param.Add("@Equip_Id", Equip_Id);
            param.Add("@GUID", GUID);

            return objSqlHelper.GetSingleDataList<MeterDetailsList>("SP_APK_Get_Equip_Allocated_MeterList", ref param);
        }

        public List<MeterDetails> GetMeterDetails(int Meter_Allocation_Id, int GUID)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("@Meter_Allocation_Id", Meter_Allocation_Id);
            param.Add("@GUID", GUID);

            return objSqlHelper.GetSingleDataList<MeterDetails>("SP_APK_Get_LogBook_Meterdetails", ref param);
        }

        public List<TaskDetails> GetLogBookTaskList(int Project_No, int Equip_Id, int GUID, int Task_Status,
            string Task_Name, int PageIndex, int PageSize)
        {
            // Task name, status and paging values are forwarded unchecked; the procedure does the
            // filtering and paging.
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("@Project_No", Project_No);
            param.Add("@Equip_Id", Equip_Id);
            param.Add("@GUID", GUID);
            param.Add("@Task_Status", Task_Status);
            param.Add("@Task_Name", Task_Name);
            param.Add("@PageIndex", PageIndex);
            param.Add("@PageSize", PageSize);

            return objSqlHelper.GetSingleDataList<TaskDetails>("SP_APK_Get_LogBook_TaskList", ref param);
        }

        public List<TaskDetails> GetTaskDetails(int Equip_Id, int Task_Id)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("@Equip_Id", Equip_Id);
            param.Add("@Task_Id", Task_Id);

            // Calls the same procedure as GetLogBookTaskList, but sends only @Equip_Id and
            // @Task_Id; no project, GUID, status or paging values go with it.
            return objSqlHelper.GetSingleDataList<TaskDetails>("SP_APK_Get_LogBook_TaskList", ref param);
        }
        #endregion

    }
}
