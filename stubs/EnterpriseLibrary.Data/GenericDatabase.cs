// Stand-in for Enterprise Library Data's GenericDatabase (see Database.cs): a Database over any
// ADO.NET provider, given as its DbProviderFactory.
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public class GenericDatabase : Database
    {
        public GenericDatabase(string connectionString, DbProviderFactory dbProviderFactory)
            : base(connectionString, dbProviderFactory)
        {
        }
    }
}
