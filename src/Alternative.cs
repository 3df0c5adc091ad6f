using MiddleLayer;
using System.Data;
using System.Data.SqlClient;

namespace DataAccessLayer
{
    class Alternative
    {
        /// <summary>
        /// Sends only the rider and parcel; unlike Main, no handover time is passed to the
        /// procedure.
        /// </summary>
        public void accountantparceldeliveryform(PropertiesLayer P)
        {
            // Only the command is disposed; the shared connection stays open.
            using(SqlCommand cmd=new SqlCommand())
            {
                //Specifing the command type
                cmd.CommandType = CommandType.StoredProcedure;
                //Specifing the name of the stored procedure
                cmd.CommandText = "sp_accountantparceldeliveryform";

                //Specifing the connection to execute stored procedure
                cmd.Connection = getconnecting.getconnected();

                cmd.Parameters.AddWithValue("@FK_empID", P.Ridername);
                cmd.Parameters.AddWithValue("@parcelID", P.Parcel);
                

                cmd.ExecuteNonQuery();
            }
        }
    }
}
