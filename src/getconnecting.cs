/*
 * Keeps one static SqlConnection and replaces it with a newly opened one from the "connected"
 * configuration string whenever it is missing or not open.
 */
using System.Data.SqlClient;
using System.Configuration;

namespace DataAccessLayer
{
	class getconnecting
	{
		static SqlConnection conn;

		public static SqlConnection getconnected()
		{
			if (conn == null || conn.State != System.Data.ConnectionState.Open)
			{
				conn = new SqlConnection();
                conn.ConnectionString = ConfigurationManager.ConnectionStrings["connected"].ToString();
                conn.Open();
			}
			return conn;
		}
	}
}
