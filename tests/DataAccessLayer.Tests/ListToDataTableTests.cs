/*
 * Checks that ToDataTable turns a list into a table named after the item type, with one column per
 * property in declared order and one row per item.
 */
using System.Collections.Generic;
using System.Data;
using Xunit;

namespace DataAccessLayer.Tests
{
    public class ListToDataTableTests
    {
        public class Client
        {
            public string CCLIENTBOID { get; set; }
            public int NFIRMNUMBER { get; set; }
        }

        [Fact]
        public void ToDataTable_AColumnAPropertyAndARowAnItem()
        {
            List<Client> lstClients = new List<Client>
            {
                new Client { CCLIENTBOID = "IN300001", NFIRMNUMBER = 1 },
                new Client { CCLIENTBOID = "IN300002", NFIRMNUMBER = 2 }
            };

            DataTable dtClients = new ListToDataTable().ToDataTable(lstClients);

            Assert.Equal("Client", dtClients.TableName);
            Assert.Equal(new[] { "CCLIENTBOID", "NFIRMNUMBER" }, new[] { dtClients.Columns[0].ColumnName, dtClients.Columns[1].ColumnName });
            Assert.Equal(2, dtClients.Columns.Count);
            Assert.Equal(2, dtClients.Rows.Count);
            // Rows keep the list's order: the second client is row 1.
            Assert.Equal("IN300002", dtClients.Rows[1]["CCLIENTBOID"]);
            // The int property's value reads back as the string "2", so the column holds text
            // rather than the property's type.
            Assert.Equal("2", dtClients.Rows[1]["NFIRMNUMBER"]);
        }
    }
}
