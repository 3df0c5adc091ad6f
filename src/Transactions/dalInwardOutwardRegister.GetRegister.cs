/*
 * Selects one firm's inward/outward register rows for a single date and returns them as a table,
 * using the user passed to the constructor.
 */
using System.Data;
using Model.User;
using Model.Transactions;

namespace DataAccessLayer.Transactions
{
    public partial class dalInwardOutwardRegister : DALBase
    {
        public dalInwardOutwardRegister(modUsers oUser)
            : base(oUser)
        {

        }

        /// <summary>
        /// Of the model, only DDATE filters rows; the firm comes from the constructor's user.
        /// </summary>
        public DataTable getInwardOutwardRegister(modInwardOutwardRegister vmodInwardOutwardRegister, bool IsAll)
        {
                 System.Text.StringBuilder sql = new System.Text.StringBuilder();
                sql.Append("Select Diodate, Cinwardoutward, Cioreceivedfrom, Ciodpid, Ciotradingcode, Cioname, Cioparticulars, Ciodescription,");
            sql.Append("Ciodrfdrnnumber, Nioquantity, Nionoofcertificate, Ciosignature, Cioactiontaken,");
            sql.Append("Cioreasonforpending, Cioremarks, Cioremarks1, Ciodestination, Ciocity, Ciopincode, Ciothrough,");
            sql.Append("Ciowaybillnumber, Diortodate, Ciortoreason, Cioresenddetails, Rowid As Crowid" );
            sql.Append(" From Tblinwardoutwarddetails");
            sql.AppendFormat(" Where Nfirmnumber ={0} ", user.FirmNumber);
            // The date is written as a quoted literal: two-digit day, abbreviated month name,
            // four-digit year.
            sql.AppendFormat(" And Diodate = '{0:ddMMMyyyy}'", vmodInwardOutwardRegister.DDATE);

            var command = CurrentDatabase.GetSqlStringCommand(sql.ToString());
            var dsMaster = CurrentDatabase.ExecuteDataSet(command);



            // The query has a single select, so its rows are the data set's first table.
            return dsMaster.Tables[0];
        }
    }
}
