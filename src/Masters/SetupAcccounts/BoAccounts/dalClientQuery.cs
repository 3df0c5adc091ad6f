/*
 * Reads client master query data through APC_ClientMasterQuery. getFieldName passes only the
 * user's details and the mask setting and returns the component's table. getFilteredData first
 * flattens the user's list of conditions into a DataTable with the reflection helper ToDataTable.
 * It then sends that table with branch, family, group and client-code ranges and returns the
 * matching rows. Both methods pass the decrypted login, firm number and origin, and both hand an
 * error text returned by reference to ExceptionFormating.
 */
using Model;
using Model.Masters.SetupAccounts.BoAccounts;
using Model.User;
using ldNSDLDLL.Class.Masters;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Reflection;
using Model.Helper;
using System;


namespace DataAccessLayer.Masters.SetupAcccounts.BoAccounts
{
    public class dalClientQuery : DALBase
    {

        public dalClientQuery(modUsers oUser)
            : base(oUser)
        {

        }
        public DataTable getFieldName()
        {
            System.Data.DataTable mDataTable = new System.Data.DataTable();
            string vErrorMsg = "";

            APC_ClientMasterQuery mAPC_ClientMasterQuery = new APC_ClientMasterQuery();
            mAPC_ClientMasterQuery.OraConnection = CurrentDatabase;
            // IsDisableMask is passed through unchanged. It is the one user setting sent here that
            // getFilteredData does not send.
            mDataTable = mAPC_ClientMasterQuery.ClientMasterQuery(
                                                 user.LoginName
                                                , EncryptionUtility.Decrypt(user.Password)
                                                , user.DataString
                                                , user.FirmNumber
                                                , user.FiredFrom
                                                , user.IsDisableMask
                                                    , ref vErrorMsg);

            if (ExceptionFormating.HasError(vErrorMsg))
                ExceptionFormating.SendException(vErrorMsg);

            return mDataTable;
        }

        /// <summary>
        /// Builds one column per public instance property of TSource and one row per item, then
        /// drops the Item column. TSource must have a public property named Item, or Columns.Remove
        /// throws ArgumentException. Item must also be the last property GetProperties returns,
        /// because each row copies only the first Props.Length - 1 values. Example: properties A,
        /// B, Item give columns A and B, with each row holding that item's A and B.
        /// </summary>
        private static DataTable ToDataTable<TSource>(IList<TSource> data)
        {
            DataTable dataTable = new DataTable(typeof(TSource).Name);

            // Get all the properties
            PropertyInfo[] Props = typeof(TSource).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo prop in Props)
            {
                //Defining type of data column gives proper data table 
                var type = (prop.PropertyType.IsGenericType && prop.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>) ? Nullable.GetUnderlyingType(prop.PropertyType) : prop.PropertyType);
                //Setting column names as Property names
                dataTable.Columns.Add(prop.Name, type);
            }
            dataTable.Columns.Remove("Item");
            object[] values;
            foreach (TSource item in data)
            {
                values = new object[Props.Length - 1];
                for (int i = 0; i < Props.Length - 1; i++)
                {
                    //inserting property values to datatable rows
                    values[i] = Props[i].GetValue(item, null);
                }
                dataTable.Rows.Add(values);
            }
            return dataTable;
        }

        public DataTable getFilteredData(modClientQueryparam vmodClientQueryparam)
        {
            DataTable mDataTable = new DataTable();
            string vErrorMsg = "";
            // CList is flattened into a table whose columns are the condition item's own property
            // names.
            DataTable dt = ToDataTable(vmodClientQueryparam.CList);
            // Setting Expression turns CSYMBOL and CDATAVALUE into computed, read-only columns
            // that copy ccondition and cvalue in every row. As a result, the table sent on carries
            // each condition and value under both names. All four columns must exist on the CList
            // item type.
            dt.Columns["CSYMBOL"].Expression = "[ccondition]";
            dt.Columns["CDATAVALUE"].Expression = "[cvalue]";


            APC_ClientMasterQuery mAPC_ClientMasterQuery = new APC_ClientMasterQuery();
            mAPC_ClientMasterQuery.OraConnection = CurrentDatabase;
            mDataTable = mAPC_ClientMasterQuery.ClientMasterQueryResult(
                                                 user.LoginName
                                                , EncryptionUtility.Decrypt(user.Password)
                                                , user.DataString
                                                , user.FirmNumber

                                                , vmodClientQueryparam.BranchCode
                                                , vmodClientQueryparam.FromFamilyCode
                                                , vmodClientQueryparam.ToFamilyCode
                                                , vmodClientQueryparam.GROUPCODE
                                                , vmodClientQueryparam.FromClientCode
                                                , vmodClientQueryparam.ToClientCode
                                                , dt
                                                    , user.FiredFrom
                                                        , ref vErrorMsg);

            // As in getFieldName, an error text is handed to ExceptionFormating before the table
            // is returned.
            if (ExceptionFormating.HasError(vErrorMsg))
                ExceptionFormating.SendException(vErrorMsg);

            return mDataTable;
        }
    }
}
