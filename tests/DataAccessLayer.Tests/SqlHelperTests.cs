/*
 * Tests SqlHelper's paging of a DataTable into a DataSet and its hand-built JSON text. Small
 * in-memory tables are used, so no database is needed.
 */
using System.Data;
using System.Linq;
using Xunit;

namespace DataAccessLayer.Tests
{
    public class SqlHelperTests
    {
        /// <summary>
        /// Builds a one-column table holding the ints 1 to vCount in order.
        /// </summary>
        private static DataTable Numbers(int vCount)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("N", typeof(int));
            for (int i = 1; i <= vCount; i++)
                dt.Rows.Add(i);
            return dt;
        }

        [Theory]
        [InlineData(1, new[] { 3, 4 })]
        [InlineData(2, new[] { 5 })]
        [InlineData(3, new[] { 1, 2, 3, 4, 5 })]
        public void FilterDataPageWise_GivesThePageAndTheCountOfAllRecords(int vPageIndex, int[] vExpected)
        {
            // Page indexes are zero-based, with two rows to a page. Index 1 gives rows 3 and 4,
            // and index 2 gives the lone row 5. Index 3 is past the end, so it falls back to all
            // five rows. In each case the second table holds the full count.
            DataSet ds = new SqlHelper().FilterDataPageWise(Numbers(5), vPageIndex, 2);

            Assert.Equal(vExpected, ds.Tables[0].AsEnumerable().Select(r => r.Field<int>("N")).ToArray());
            Assert.Equal(5, ds.Tables[1].Rows[0]["RecordCount"]);
        }

        [Fact]
        public void DataTableToJsonWithStringBuilder_SeparatesColumnsAndRowsButNotTheLast()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Id", typeof(int));
            dt.Columns.Add("Name", typeof(string));
            dt.Rows.Add(1, "Ann");
            dt.Rows.Add(2, "Bob");

            Assert.Equal("[{\"Id\":\"1\",\"Name\":\"Ann\"},{\"Id\":\"2\",\"Name\":\"Bob\"}]", new SqlHelper().DataTableToJsonWithStringBuilder(dt));
            // Every value is written as a quoted string, and an empty table yields an empty string
            // rather than [].
            Assert.Equal(string.Empty, new SqlHelper().DataTableToJsonWithStringBuilder(new DataTable()));

            dt.Rows.Add(3, "Say \"hi\"\\\n");
            Assert.EndsWith("{\"Id\":\"3\",\"Name\":\"Say \\\"hi\\\"\\\\\\n\"}]", new SqlHelper().DataTableToJsonWithStringBuilder(dt));
        }

        [Fact]
        public void FilterDataPageWise_PagePastTheEndOfATableInADataSet_GivesItsRows()
        {
            DataTable dt = Numbers(3);
            // The table now belongs to another DataSet, which ADO.NET will not let a second
            // DataSet take as is; the helper still returns its three rows.
            new DataSet().Tables.Add(dt);

            DataSet ds = new SqlHelper().FilterDataPageWise(dt, 5, 2);

            Assert.Equal(3, ds.Tables[0].Rows.Count);
            Assert.Equal(3, ds.Tables[1].Rows[0]["RecordCount"]);
        }
    }
}
