/*
 * Runs SQL Server stored procedures and text queries, and turns their results into typed object
 * lists, DataSets or a JSON string. Each instance builds its connection from the static connection
 * string. Every public method that uses the instance connection opens it if it is closed and
 * closes it in a finally block, so it stays open only for one call. The transaction overload
 * instead leaves the caller's connection open. Input values come from a name-to-value dictionary,
 * and the names listed as output parameters get their returned values written back into that same
 * dictionary after execution. Reader rows are mapped to objects by matching column names to public
 * property names through reflection.
 */
using System.Data;
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Reflection;
using System.Linq;
using System.Data.Common;
using System.Data.Sql;
using HighriseEntityFramework.ExtensionMethods;

namespace DataAccessLayer
{
    public class SqlHelper
    {

        /// <summary>
        /// Shared by every instance and read only in the constructor, so it must be set before an
        /// instance is created; an instance created while it is null keeps a null connection.
        /// </summary>
        public static string strConnectionString;
        /// <summary>
        /// One connection per instance, reused by each method below; each method opens it on demand
        /// and closes it again before returning.
        /// </summary>
        SqlConnection conn;

        public SqlHelper()
        {
            if (strConnectionString != null)
            {
                conn = new SqlConnection(strConnectionString);
            }
        }

        /// <summary>
        /// Method to get single list of records
        /// </summary>
        /// <typeparam name="T">generic type of object list to be returned</typeparam>
        /// <param name="strSPName">SP Name</param>
        /// <param name="params">parameters to set</param>
        /// <param name="outParams">OUT params to be Fetched</param>
        /// <returns></returns>
        public List<T> GetSingleDataList<T>(string strSPName, ref Dictionary<string, object> @params, List<string> outParams = null)
        {

            try
            {
                // Opening only when Closed lets the method run on a connection that is already
                // open without calling Open twice.
                if (conn.State == System.Data.ConnectionState.Closed)
                {
                    conn.Open();
                }

                SqlCommand sqlCommand = conn.CreateCommand();
                // CommandTimeout is measured in seconds.
                sqlCommand.CommandTimeout = 300000;
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = strSPName;

                SqlDataReader sqlDataReader;

                // Output directions are set only on parameters that were added from the
                // dictionary, so every name in outParams must also be a key of params; otherwise
                // the read-back loop below finds no such parameter.
                if (@params != null)
                {
                    foreach (string param in @params.Keys)
                    {
                        sqlCommand.Parameters.AddWithValue(param, @params[param]);
                    }

                    if (outParams != null)
                    {
                        foreach (SqlParameter sp in sqlCommand.Parameters)
                        {
                            // InputOutput sends the dictionary's current value in and lets the
                            // procedure overwrite it.
                            if (outParams.Contains(sp.ParameterName))
                                sp.Direction = ParameterDirection.InputOutput;
                        }
                    }
                }
                sqlDataReader = sqlCommand.ExecuteReader();

                // The reader is consumed before the output values are read, because SQL Server
                // output parameter values become available only after the data reader is closed.
                List<T> lstRecords = ReaderToList<T>(sqlDataReader);
                sqlDataReader.Close();

                if (outParams != null)
                {
                    foreach (String param in outParams)
                    {
                        // Writes each returned value back into the caller's dictionary under the
                        // same key, replacing the value that was sent.
                        @params[param] = sqlCommand.Parameters[param].Value;
                    }
                }

                return lstRecords;
            }

            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Method to get multiple list of records
        /// </summary>
        /// <param name="objList">list of objects to be fetched. Each object is of type list</param>
        /// <param name="strSPName">SP name</param>
        /// <param name="params">Params to be set</param>
        /// <param name="outParams">Out Params to be fetch</param>
        public void GetMultipleDataList(ref List<List<object>> objList, string strSPName, ref Dictionary<string, object> @params, List<string> outParams = null)
        {
            try
            {
                if (conn.State == System.Data.ConnectionState.Closed)
                {
                    conn.Open();
                }

                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.CommandTimeout = 300000;
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = strSPName;

                SqlDataReader sqlDataReader;

                //add parameters
                if (@params != null)
                {
                    // Parameter names are the dictionary keys as given, so they must match the
                    // procedure's parameter names, including any leading @.
                    foreach (string param in @params.Keys)
                    {
                        sqlCommand.Parameters.AddWithValue(param, @params[param]);
                    }

                    if (outParams != null)
                    {
                        foreach (SqlParameter sp in sqlCommand.Parameters)
                        {
                            if (outParams.Contains(sp.ParameterName))
                                sp.Direction = ParameterDirection.InputOutput;
                        }
                    }
                }
                sqlDataReader = sqlCommand.ExecuteReader();

                //read multiple resultsets
                foreach (List<object> lstObj in objList)
                {
                    // The return value is not used; ReaderToMultipleList fills lstObj in place,
                    // which is how the rows reach the caller through objList.
                    ReaderToMultipleList(sqlDataReader, lstObj);
                    sqlDataReader.NextResult();
                }
                sqlDataReader.Close();

                // Runs only after the reader is closed, so the output parameter values have been
                // populated.
                if (outParams != null)
                {
                    foreach (String param in outParams)
                    {
                        @params[param] = sqlCommand.Parameters[param].Value;
                    }
                }
            }

            finally
            {
                conn.Close();
            }
         }

        /// <summary>
        /// Generic method to read single list of records from IDataReader
        /// </summary>
        /// <typeparam name="T">class to be set in list</typeparam>
        /// <param name="dr">IDataReader</param>
        /// <returns>list of objects of type T</returns>
        private List<T> ReaderToList<T>(IDataReader dr)
        {
            // Maps every row of the current result set to a new T. Each public property whose name
            // matches a column and whose value is not DBNull is set from that column, and any
            // other property keeps the value given by T's parameterless constructor.
            T obj;
            obj = default(T);

            //empty list of object created
            List<T> objList = new List<T>();


            while (dr.Read())
            {
                //A new instance created each iteration
                obj = Activator.CreateInstance<T>();
              
                // A property with no matching column makes the name indexer throw
                // IndexOutOfRangeException, which is caught so that property is skipped. A value
                // that cannot be assigned to the property's type still throws out of the method.
                foreach (PropertyInfo prop in obj.GetType().GetProperties())
                {
                    try
                    {
                        if (!object.Equals(dr[prop.Name], DBNull.Value))
                        {
                            prop.SetValue(obj, dr[prop.Name], null);
                        }
                    }
                    catch (IndexOutOfRangeException)
                    {
                        //continue execution if column is not found
                    }
                }
                objList.Add(obj);
            }

            // A second result set, if present, is treated as a total count: the first column of
            // its first row is stored on the list, for example a row holding 120 gives a count of
            // 120. An empty second set stores 0, and when there is no second set no count is set.
            if (dr.NextResult())
            {
                if (dr.Read())
                {
                    objList.setTotalRecordCount(Convert.ToInt32(dr[0]));
                }
                else
                {
                    objList.setTotalRecordCount(0);
                }
            }

            return objList;
        }


        /// <summary>
        /// Generic method to read multiple list of records from IDataReader
        /// </summary>
        /// <param name="dr">IDataReader</param>
        /// <param name="lstObj">list whose first item gives the type of the objects to be read</param>
        /// <returns>list of objects read</returns>
        private List<object> ReaderToMultipleList(IDataReader dr, List<object> lstObj)
        {
            // The first element of lstObj is a sample instance that only supplies the runtime type
            // to create, so every inner list must hold at least one element on entry.
            object type;
            type = lstObj[0];

            Type objType = type.GetType();
            // The sample is removed before rows are added, so on return the list holds only the
            // mapped rows, or nothing if the result set was empty.
            lstObj.RemoveAt(0);

            while (dr.Read())
            {
                //A new instance created each iteration
                var obj = Activator.CreateInstance(objType);

                // Uses the same column-to-property matching as ReaderToList: missing columns are
                // skipped and DBNull values leave the property at its default.
                foreach (PropertyInfo prop in obj.GetType().GetProperties())
                {
                    try
                    {
                        if (!object.Equals(dr[prop.Name], DBNull.Value))
                        {
                            prop.SetValue(obj, dr[prop.Name], null);
                        }
                    }
                    catch (IndexOutOfRangeException)
                    {
                        //continue execution if column is not found
                    }
                }
                lstObj.Add(obj);
            }

            // Unlike ReaderToList, this does not advance to another result set; the caller moves
            // the reader forward.
            return lstObj;
        }

        /// <summary>
        /// This method is used to fetch multiple result set from sp
        /// </summary>
        /// <param name="strSqlSPName">Contains SP name</param>
        /// <param name="params">Contains parameters to be added for SP</param>
        /// <returns>
        /// It will return the DataSet containing multiple list of records        
        /// </returns>
        public DataSet GetMultipleResultSets(string strSqlSPName, Dictionary<string, object> @params)
        {
            SqlCommand sqlCommand = new SqlCommand();
            // Returns a DataSet with one DataTable per result set, or null when the procedure
            // returned no result sets. Output parameters are not supported here.
            DataSet dsRecords = null;

            try
            {
                if (conn.State == System.Data.ConnectionState.Closed)
                {
                    conn.Open();
                }

                sqlCommand = conn.CreateCommand();
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = strSqlSPName;
                sqlCommand.CommandTimeout = 300000;

                if (@params != null)
                {
                    foreach (string param in @params.Keys)
                        sqlCommand.Parameters.AddWithValue(param, @params[param]);
                }

                dsRecords = new DataSet();
                SqlDataAdapter adapter = new SqlDataAdapter(sqlCommand);

                // Fill reads every result set into its own table, named Table, Table1 and so on.
                adapter.Fill(dsRecords);

                if (dsRecords != null && dsRecords.Tables.Count > 0)
                {
                    return dsRecords;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                throw (e);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Runs a procedure for its side effects. Every listed output parameter is forced to Output
        /// direction as decimal(19,4), so the value placed in the dictionary for it is not sent to
        /// the procedure.
        /// </summary>
        public int ExecuteStoredProcedureDecimal(string strSPName, ref Dictionary<string, object> @params, List<string> outParams)
        {
            try
            {
                if (conn.State == System.Data.ConnectionState.Closed)
                {
                    conn.Open();
                }

                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = strSPName;
                sqlCommand.CommandTimeout = 300000;

                if (@params != null)
                {
                    foreach (string param in @params.Keys)
                        sqlCommand.Parameters.AddWithValue(param, @params[param]);

                    if (outParams != null)
                    {
                        foreach (SqlParameter sp in sqlCommand.Parameters)
                        {
                            if (outParams.Contains(sp.ParameterName))
                            {
                                // Output rather than InputOutput, so only the procedure's value
                                // comes back; the dictionary entry only has to exist so the
                                // parameter is created.
                                sp.Direction = ParameterDirection.Output;
                                sp.DbType = System.Data.DbType.Decimal;
                                sp.Precision = 19;
                                sp.Scale = 4;
                            }
                        }
                    }
                }

                // ExecuteNonQuery returns the number of rows affected, which is -1 when the
                // procedure runs with SET NOCOUNT ON.
                int rows = sqlCommand.ExecuteNonQuery();

                if (outParams != null)
                {
                    foreach (String param in outParams)
                    {
                        @params[param] = sqlCommand.Parameters[param].Value;
                    }
                }

                return rows;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// This method is used to insert update and delete records
        /// </summary>
        /// <param name="strSPName">SP Name</param>
        /// <param name="params">Parameters</param>
        /// <param name="outParams">Out Paramters</param>
        /// <returns>No. of rows Affected</returns>
        public int ExecuteStoredProcedure(string strSPName, ref Dictionary<string, object> @params, List<string> outParams = null)
        {
            // Same flow as GetSingleDataList without reading rows: outputs are InputOutput, and
            // the affected-row count from ExecuteNonQuery is returned.
            try
            {
                if (conn.State == System.Data.ConnectionState.Closed)
                {
                    conn.Open();
                }

                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = strSPName;
                sqlCommand.CommandTimeout = 300000;

                if (@params != null)
                {
                    foreach (string param in @params.Keys)
                        sqlCommand.Parameters.AddWithValue(param, @params[param]);

                    if (outParams != null)
                    {
                        foreach (SqlParameter sp in sqlCommand.Parameters)
                        {
                            if (outParams.Contains(sp.ParameterName))
                                sp.Direction = ParameterDirection.InputOutput;
                        }
                    }
                }

                sqlCommand.CommandTimeout = 300000;
                int rows = sqlCommand.ExecuteNonQuery();

                if (outParams != null)
                {
                    foreach (String param in outParams)
                    {
                        @params[param] = sqlCommand.Parameters[param].Value;
                    }
                }

                return rows;
            }


            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Runs inside a transaction owned by the caller. The connection is opened if needed but
        /// never closed here, so committing or rolling back the transaction and closing the
        /// connection are left to the caller. The transaction must belong to objSqlConnection.
        /// </summary>
        public int ExecuteStoredProcedure(SqlConnection objSqlConnection, SqlTransaction objSqlTransaction, string strSPName, ref Dictionary<string, object> @params, List<string> outParams)
        {
            if (objSqlConnection.State == System.Data.ConnectionState.Closed)
            {
                objSqlConnection.Open();
            }

            SqlCommand sqlCommand = objSqlConnection.CreateCommand();
            // Assigning the transaction is required; a command on a connection with an active
            // transaction cannot execute without it.
            sqlCommand.Transaction = objSqlTransaction;
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.CommandText = strSPName;
            sqlCommand.CommandTimeout = 300000;

            if (@params != null)
            {
                foreach (string param in @params.Keys)
                    sqlCommand.Parameters.AddWithValue(param, @params[param]);

                if (outParams != null)
                {
                    foreach (SqlParameter sp in sqlCommand.Parameters)
                    {
                        if (outParams.Contains(sp.ParameterName))
                            sp.Direction = ParameterDirection.InputOutput;
                    }
                }
            }

            sqlCommand.CommandTimeout = 300000;
            int rows = sqlCommand.ExecuteNonQuery();

            if (outParams != null)
            {
                foreach (String param in outParams)
                {
                    @params[param] = sqlCommand.Parameters[param].Value;
                }
            }

            return rows;
        }

        public int ExecuteStoredProcedure(string strSPName, ref Dictionary<string, object> @params, List<string> outParams, List<int> outParamsSize)
        {
            try
            {
                if (conn.State == System.Data.ConnectionState.Closed)
                {
                    conn.Open();
                }

                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = strSPName;
                sqlCommand.CommandTimeout = 300000;

                if (@params != null)
                {
                    foreach (string param in @params.Keys)
                        sqlCommand.Parameters.AddWithValue(param, @params[param]);

                    if (outParams != null)
                    {
                        foreach (SqlParameter sp in sqlCommand.Parameters)
                        {
                            if (outParams.Contains(sp.ParameterName))
                            {
                                sp.Direction = ParameterDirection.InputOutput;
                                // DbType here was inferred by AddWithValue from the dictionary
                                // value, so a string value yields DbType.String and a decimal
                                // value yields DbType.Decimal. Parameters of other types keep
                                // their inferred settings.
                                if (sp.DbType == System.Data.DbType.String)
                                {
                                    int idx;
                                    idx = outParams.IndexOf(sp.ParameterName);
                                    // A string output needs an explicit size, because without it
                                    // the size inferred from the input value limits how long the
                                    // returned string can be.
                                    sp.Size = outParamsSize[idx];
                                }
                                else if (sp.DbType == System.Data.DbType.Decimal)
                                {
                                    sp.Precision = 19;
                                    sp.Scale = 4;
                                }
                            }
                        }
                    }
                }
                int rows = sqlCommand.ExecuteNonQuery();

                if (outParams != null)
                {
                    foreach (String param in outParams)
                    {
                        @params[param] = sqlCommand.Parameters[param].Value;
                    }
                }

                return rows;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Splits an in-memory table into one page using a zero-based page index. For example, 25
        /// rows with page size 10 and index 2 skips 20 rows and takes 5. The result holds the page
        /// rows as table 0 and a one-row RecordCount table with the full row count, here 25, as
        /// table 1.
        /// </summary>
        public DataSet FilterDataPageWise(DataTable dt, int intCurrentPageIndex, int intPageSize)
        {
            DataTable tblConstructionProjects = new DataTable();
            DataSet ds = new DataSet();

            int currentpage = intCurrentPageIndex;
            DataRow[] pageRows = (from row in dt.AsEnumerable().Skip(currentpage * intPageSize).Take(intPageSize).ToArray()
                                  select row).ToArray();
            // CopyToDataTable throws on an empty sequence, so an empty page is handled separately
            // below.
            if (pageRows.Length > 0)
            {
                ds.Tables.Add(pageRows.CopyToDataTable());
                tblConstructionProjects.Columns.Add("RecordCount", typeof(int));
                tblConstructionProjects.Rows.Add(dt.Rows.Count);
                ds.Tables.Add(tblConstructionProjects);
                // AcceptChanges marks every row as Unchanged, so the returned tables carry no
                // pending row states.
                ds.AcceptChanges();
            }
            else
            {
                DataTable tblEmptyValue = new DataTable();
                // When the page is empty, for example index 3 of 25 rows at size 10 or a page size
                // of 0, the whole source table is copied instead of an empty page. The count table
                // still holds the full row count.
                tblEmptyValue = dt.Copy();
                ds.Tables.Add(tblEmptyValue);
                tblConstructionProjects.Columns.Add("RecordCount", typeof(int));
                tblConstructionProjects.Rows.Add(dt.Rows.Count);
                ds.Tables.Add(tblConstructionProjects);
                ds.AcceptChanges();
            }

            return ds;
        }

        public string GetSingleTableResultSet(string strSPName, ref Dictionary<string, object> @params, List<string> outParams = null)
        {
            try
            {
                if (conn.State == System.Data.ConnectionState.Closed)
                {
                    conn.Open();
                }

                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = strSPName;
                // This method uses a 120-second timeout rather than the longer timeout used by the
                // other methods.
                sqlCommand.CommandTimeout = 120;

                DataTable dtRecords;

                if (@params != null)
                {
                    foreach (string param in @params.Keys)
                    {
                        sqlCommand.Parameters.AddWithValue(param, @params[param]);
                    }

                    if (outParams != null)
                    {
                        foreach (SqlParameter sp in sqlCommand.Parameters)
                        {
                            if (outParams.Contains(sp.ParameterName))
                                sp.Direction = ParameterDirection.InputOutput;
                        }
                    }
                }

                dtRecords = new DataTable();
                SqlDataAdapter adapter = new SqlDataAdapter(sqlCommand);
                // Fill reads only the first result set into dtRecords and closes its reader before
                // returning, so the output values read next are available.
                adapter.Fill(dtRecords);

                if (outParams != null)
                {
                    foreach (String param in outParams)
                    {
                        @params[param] = sqlCommand.Parameters[param].Value;
                    }
                }

                // The rows are returned as a JSON array string, not as a DataTable.
                return DataTableToJsonWithStringBuilder(dtRecords);

            }

            finally
            {
                conn.Close();
            }

        }

        /// <summary>
        /// Serializes every row as a JSON object keyed by column name, and every value as a JSON
        /// string from its ToString output. A number 5 becomes "5" and DBNull becomes an empty
        /// string. For example, one row with Id 5 and Name A"b gives [{"Id":"5","Name":"A\"b"}]. A
        /// table with no rows returns an empty string rather than [].
        /// </summary>
        public string DataTableToJsonWithStringBuilder(System.Data.DataTable table)
        {
            var JSONString = new StringBuilder();
            if (table.Rows.Count > 0)
            {
                JSONString.Append("[");
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    JSONString.Append("{");
                    for (int j = 0; j < table.Columns.Count; j++)
                    {
                        // Every column but the last is followed by a comma, so no trailing comma
                        // is left before the closing brace.
                        if (j < table.Columns.Count - 1)
                        {
                            JSONString.Append("\"" + EscapeJsonString(table.Columns[j].ColumnName.ToString()) + "\":" + "\"" + EscapeJsonString(table.Rows[i][j].ToString()) + "\",");

                        }
                        else if (j == table.Columns.Count - 1)
                        {
                            JSONString.Append("\"" + EscapeJsonString(table.Columns[j].ColumnName.ToString()) + "\":" + "\"" + EscapeJsonString(table.Rows[i][j].ToString()) + "\"");
                        }
                    }
                    // Likewise, rows are separated by commas, with none after the last row.
                    if (i == table.Rows.Count - 1)
                    {
                        JSONString.Append("}");
                    }
                    else
                    {
                        JSONString.Append("},");
                    }
                }
                JSONString.Append("]");
            }
            return JSONString.ToString();
        }

        private static string EscapeJsonString(string s)
        {
            var sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ')
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// This method is used to fetch multiple result set from a text query
        /// </summary>
        /// <param name="strQuery">Contains the query text</param>
        /// <param name="params">Contains parameters to be added for the query</param>
        /// <returns>
        /// It will return the DataSet containing multiple list of records        
        /// </returns>
        public DataSet GetMultipleResultSetsWithText(string strQuery, Dictionary<string, object> @params)
        {
            // Same as GetMultipleResultSets, except that the command text is SQL and the
            // dictionary keys must match the parameter names used in that text.
            SqlCommand sqlCommand = new SqlCommand();
            DataSet dsRecords = null;

            try
            {
                if (conn.State == System.Data.ConnectionState.Closed)
                {
                    conn.Open();
                }

                sqlCommand = conn.CreateCommand();
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.CommandText = strQuery;
                sqlCommand.CommandTimeout = 300000;

                if (@params != null)
                {
                    foreach (string param in @params.Keys)
                        sqlCommand.Parameters.AddWithValue(param, @params[param]);
                }

                dsRecords = new DataSet();
                SqlDataAdapter adapter = new SqlDataAdapter(sqlCommand);

                adapter.Fill(dsRecords);

                if (dsRecords != null && dsRecords.Tables.Count > 0)
                {
                    return dsRecords;
                }
                else
                {
                    // Returns null rather than an empty DataSet when the query produced no result
                    // sets.
                    return null;
                }
            }
            catch (Exception e)
            {
                throw (e);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Same as the ExecuteStoredProcedure overload that takes sizes, but params is not passed
        /// by ref. Output values still reach the caller, because they are written into the same
        /// dictionary object the caller passed.
        /// </summary>
        public int ExecuteStoredProcedurewithSize(string strSPName, Dictionary<string, object> @params, List<string> outParams, List<int> outParamsSize)
        {
            try
            {
                if (conn.State == System.Data.ConnectionState.Closed)
                {
                    conn.Open();
                }

                SqlCommand sqlCommand = conn.CreateCommand();
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = strSPName;
                sqlCommand.CommandTimeout = 300000;

                if (@params != null)
                {
                    foreach (string param in @params.Keys)
                        sqlCommand.Parameters.AddWithValue(param, @params[param]);

                    if (outParams != null)
                    {
                        foreach (SqlParameter sp in sqlCommand.Parameters)
                        {
                            if (outParams.Contains(sp.ParameterName))
                            {
                                sp.Direction = ParameterDirection.InputOutput;
                                if (sp.DbType == System.Data.DbType.String)
                                {
                                    int idx;
                                    idx = outParams.IndexOf(sp.ParameterName);
                                    // outParamsSize must have an entry at the same index as each
                                    // string output name, or this indexer throws.
                                    sp.Size = outParamsSize[idx];
                                }
                                else if (sp.DbType == System.Data.DbType.Decimal)
                                {
                                    sp.Precision = 19;
                                    sp.Scale = 4;
                                }
                            }
                        }
                    }
                }
                int rows = sqlCommand.ExecuteNonQuery();

                if (outParams != null)
                {
                    foreach (String param in outParams)
                    {
                        // The dictionary is changed in place, so the caller's instance sees the
                        // returned values.
                        @params[param] = sqlCommand.Parameters[param].Value;
                    }
                }

                return rows;
            }
            finally
            {
                conn.Close();
            }
        }
    }


}
