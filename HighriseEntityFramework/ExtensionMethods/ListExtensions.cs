using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace HighriseEntityFramework.ExtensionMethods
{
    /// <summary>
    /// A page of records read into a list keeps the count of all the records it is a page of
    /// (SqlHelper reads it from the procedure's second result).
    /// </summary>
    public static class ListExtensions
    {
        private static readonly ConditionalWeakTable<object, StrongBox<int>> TotalRecordCounts = new ConditionalWeakTable<object, StrongBox<int>>();

        public static void setTotalRecordCount<T>(this List<T> list, int totalRecordCount)
        {
            TotalRecordCounts.AddOrUpdate(list, new StrongBox<int>(totalRecordCount));
        }
    }
}
