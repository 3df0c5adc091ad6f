/*
 * Turns a list of objects into a DataTable with one column per public instance property and one
 * row per item. SaveErnAllocation uses it to send a whole list to a procedure as a single
 * parameter.
 */
using System.Collections.Generic;
using System.Data;

namespace DataAccessLayer
{
    public class ListToDataTable
    {
        public DataTable ToDataTable<T>(List<T> items)
        {
            DataTable dataTable = new DataTable(typeof(T).Name);
            //Get all the properties
            System.Reflection.PropertyInfo[] Props = typeof(T).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            foreach (System.Reflection.PropertyInfo prop in Props)
            {
                // A column added by name alone has the default string type, so each property value
                // is stored as its text form. A null property takes the column's default.
                dataTable.Columns.Add(prop.Name);
            }
            foreach (T item in items)
            {
                // Values are read in the same Props order used for the columns, so each value
                // lines up with its column.
                var values = new object[Props.Length];
                for (int i = 0; i < Props.Length; i++)
                {
                    values[i] = Props[i].GetValue(item, null);
                }

                dataTable.Rows.Add(values);
            }
            return dataTable;
        }
    }
}
