/*
 * Finds clients whose fee code date ranges overlap one another within the signed-in user's firm.
 * It joins the customer fee table to itself and returns each overlapping record with the client's
 * name, sorted by client and dates. Exceptions are forwarded to Helper.SendException.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;

namespace DataAccessLayer.MISReports.ClientStatus
{
    public class dalClientFeesCodeErrorDetails : DALBase
    {
        public dalClientFeesCodeErrorDetails(Model.User.modUsers oUser) : base(oUser) { }

        public DataTable getClientFeesCodeErrorDetails()
        {
            DataSet ds = null;
            try
            {   
                StringBuilder vQry = new StringBuilder();

                // The client name comes from Dpnsdl.Fnchkvalue, called with 'Clmast', the row's
                // firm and the BO id, and is then trimmed.
                vQry.Append(" Select E1.Cclientboid, E1.Cfeesmaincode, E1.Dfromdate, E1.Dtodate, Trim(Dpnsdl.Fnchkvalue('Clmast', E1.Nfirmnumber, E1.Cclientboid)) As Cclientname ");
                vQry.Append(" From Tblcustfee E1 ");
                vQry.Append(" Join Tblcustfee E2 ");
                vQry.Append(" On E1.Nfirmnumber = E2.Nfirmnumber ");
                vQry.Append(" And E1.Cclientboid = E2.Cclientboid ");
                // E1 is returned when its start or end date falls inside another range E2 of the
                // same client. Example: Jan–Mar and Mar–Jun both appear. With Jan–Dec and Mar–Jun,
                // only Mar–Jun appears, because neither end of Jan–Dec lies inside Mar–Jun.
                vQry.Append(" And ((E1.Dfromdate Between E2.Dfromdate And E2.Dtodate) Or ");
                vQry.Append(" (E1.Dtodate Between E2.Dfromdate And E2.Dtodate)) ");
                // This keeps a row from pairing with itself, and it also drops pairs with
                // identical date ranges. There is no Distinct, so a row appears once for each
                // other range it overlaps.
                vQry.Append(" And Not (E2.Dfromdate = E1.Dfromdate And E2.Dtodate = E1.Dtodate) ");
                vQry.AppendFormat(" And E1.Nfirmnumber = {0} ", user.FirmNumber);
                vQry.Append(" Order By E1.Cclientboid, E1.Dfromdate, E1.Dtodate ");

                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(vQry));

                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }
    }
}
