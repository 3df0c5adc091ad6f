/*
 * Writes parcel handover and customer booking records by running stored procedures. Each method
 * builds a stored-procedure command, binds fields of a PropertiesLayer object as named parameters,
 * and runs it on the shared connection from getconnecting.getconnected.
 */
using System.Data;
using System.Data.SqlClient;
using MiddleLayer;

namespace DataAccessLayer
{
    public class Main
    {
        public void accountantparceldeliveryform(PropertiesLayer P)
        {
            // Disposing the command at the end of the using block leaves the shared connection
            // open for the next call.
            using (SqlCommand cmd = new SqlCommand())
            {
                //Specifing the command type
                cmd.CommandType = CommandType.StoredProcedure;
                //Specifing the name of the stored procedure
                cmd.CommandText = "sp_accountantparceldeliveryform";

                //Specifing the connection to execute stored procedure
                cmd.Connection = getconnecting.getconnected();

                // Parameters bind by name, so each name must match the procedure's; the rider
                // value is passed as the employee key.
                cmd.Parameters.AddWithValue("@FK_empID", P.Ridername);
                cmd.Parameters.AddWithValue("@parcelID", P.Parcel);
                cmd.Parameters.AddWithValue("@handoverdatetime", P.DeliveryDateTime);

                // The affected-row count is discarded, and any SQL error reaches the caller as an
                // exception.
                cmd.ExecuteNonQuery();
            }
        }
        public void customerbookingform(PropertiesLayer P)
        {
            using(SqlCommand cmd= new SqlCommand())
            {
                //Specifing the command type
                cmd.CommandType = CommandType.StoredProcedure;
                //Specifing the name of the stored procedure
                cmd.CommandText = "sp_Customerbookingform";
                
                //Specifing the connection to execute stored procedure
                cmd.Connection=getconnecting.getconnected();

                // AddWithValue infers each SQL type from the property's .NET type, so the
                // PropertiesLayer types decide how values are sent.
                cmd.Parameters.AddWithValue("@receivername", P.Receivername);
                cmd.Parameters.AddWithValue("@receiveraddress", P.Recieveraddress);
                cmd.Parameters.AddWithValue("@receivercnicno", P.RecieverCNIC);
                cmd.Parameters.AddWithValue("@receiverphone1", P.MobileA);
                cmd.Parameters.AddWithValue("@receiverphone2", P.MobileB);
                cmd.Parameters.AddWithValue("@receiverphone3", P.MobileC);
                cmd.Parameters.AddWithValue("@productprice", P.ProductPrice);
                cmd.Parameters.AddWithValue("@FK_CityID", P.City);
                cmd.Parameters.AddWithValue("@FK_contencelistID", P.Contencelist);
                cmd.Parameters.AddWithValue("@bookingdatetime", P.BookingDateTime);
                
                cmd.ExecuteNonQuery();
            }
        }
    }
}
