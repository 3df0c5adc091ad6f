/*
 * Lists the transaction history lines behind one client's bill for one fee code. Tbltrnhistory is
 * joined to Tbldpclfees and filtered by the user's firm, client id, bill number, fee code and an
 * inclusive range from the bill's start date to its bill date. The rows are ordered by transaction
 * date. Database functions supply the ISIN name and market rate for each row, and the charge
 * column is chosen between the manual and applied rates.
 */
using System;
using Model;
using Model.Helper;
using Model.User;
using Model.Settings;
using System.Data.Common;
using System.Data;
using System.Text;
namespace DataAccessLayer
{
    public class dalClientWiseBillDetail : DALBase
    {
        public dalClientWiseBillDetail(Model.User.modUsers oUser)
            : base(oUser)
        {
        }

        public DataTable getClientWiseBillDetail(modClientWiseBillDetail vmodClientWiseBillDetail)
        {
            DataSet vDataSet = new DataSet();
            try
            {
                StringBuilder vsbSql = new StringBuilder();

          
                // DBILLDATE is the transaction date as dd/mm/yyyy text prefixed with Chr(160), a
                // non-breaking space, and it is returned alongside the raw date.
                vsbSql.Append("	SELECT Dtransactiondate, Chr(160) || To_Char(Dtransactiondate, 'dd/mm/yyyy') as DBILLDATE, Cisincode,	 ");
                vsbSql.Append(string.Format("   Rtrim(Dpnsdl.Fnchkvalue('Isin', {0}, Cisincode)) AS Isinname, Cfeesdescription, Cdrcr,	 ",user.FirmNumber));
                vsbSql.Append("	       Nquantity,	 ");
                // Fn_Billmarketrate gets the ISIN, the transaction date as DD/MM/YYYY text, the
                // firm and the user's financial year, and the call appears twice. When it returns
                // 999999.99, Nvalue is 0; otherwise Nvalue is the returned rate.
                vsbSql.Append("	       Decode(Dpnsdl.Fn_Billmarketrate(Cisincode,	 ");
                vsbSql.Append("	                                        To_Char(Dtransactiondate, 'DD/MM/YYYY'),	 ");
                vsbSql.Append("	                                        Nfirmnumber,	 ");
                vsbSql.Append(string.Format(" {0}),	 ",user.FinancialYear));
                vsbSql.Append("	               999999.99,	 ");
                vsbSql.Append("	               0,	 ");
                vsbSql.Append("	               Dpnsdl.Fn_Billmarketrate(Cisincode,	 ");
                vsbSql.Append("	                                        To_Char(Dtransactiondate, 'DD/MM/YYYY'),	 ");
                vsbSql.Append("	                                        Nfirmnumber,	 ");
                vsbSql.Append(string.Format("   {0})) AS Nvalue,	 ",user.FinancialYear));
                // Ncharges takes Nrateapplied when Nmanualrate is negative and Nmanualrate
                // otherwise, with nulls read as 0. For example, a manual rate of -1 with an
                // applied rate of 5 gives 5, and a manual rate of 3 gives 3. Nsdlcharge is an
                // empty string when Nnsdlrateapplicable is 0.
                vsbSql.Append("	       CASE	 ");
                vsbSql.Append("	           WHEN Nvl(Tbltrnhistory.Nmanualrate, 0) < 0 THEN	 ");
                vsbSql.Append("	            Decode(Nvl(Tbltrnhistory.Nrateapplied, 0), 0, 0, Nvl(Tbltrnhistory.Nrateapplied, 0))	 ");
                vsbSql.Append("	           ELSE	 ");
                vsbSql.Append("	            Decode(Nvl(Tbltrnhistory.Nmanualrate, 0), 0, 0, Nvl(Tbltrnhistory.Nmanualrate, 0))	 ");
                vsbSql.Append("	       END AS Ncharges, Decode(Nnsdlrateapplicable, 0, '', Nnsdlrateapplicable) AS Nsdlcharge	 ");
                vsbSql.Append("	  FROM Tbltrnhistory, Tbldpclfees	 ");
                vsbSql.Append("	 WHERE Tbltrnhistory.Nfeescode = Tbldpclfees.Nfeescode	 ");
                vsbSql.Append(string.Format("	  AND Tbltrnhistory.Nfirmnumber = {0}	 ",user.FirmNumber));	   
                // Quotes in the client id are doubled to keep it within its literal, while the
                // bill number and fee code are inserted as bare numbers.
                vsbSql.Append(string.Format("   AND Cclientboid = '{0}'	 ",Convert.ToString(vmodClientWiseBillDetail.CBOID).Replace("'", "''")));
                vsbSql.Append(string.Format(" AND Nbillnumber = {0} ", vmodClientWiseBillDetail.NBILLNO));
                // Both date bounds are inclusive and are written as dd-MMM-yyyy text literals.
                vsbSql.Append(string.Format("	       AND Dtransactiondate >= '{0:dd-MMM-yyyy}' ",vmodClientWiseBillDetail.DSTSRTBILLDATE));
                vsbSql.Append(string.Format("	       AND Dtransactiondate <= '{0:dd-MMM-yyyy}'	 ",vmodClientWiseBillDetail.DBILLDATE));
                vsbSql.Append(string.Format("	       AND Tbltrnhistory.Nfeescode = {0}	 ",vmodClientWiseBillDetail.NFEESCODE));
                // Fee codes 18 and 20 keep only rows whose transaction type is -9. Every other fee
                // code keeps rows with a transaction type of zero or above.
                if (vmodClientWiseBillDetail.NFEESCODE == 18 || vmodClientWiseBillDetail.NFEESCODE == 20)
                {
                    vsbSql.Append(" and tbltrnhistory.ntransactiontype  = -9 ");
                }
                else
                    vsbSql.Append("  AND Tbltrnhistory.Ntransactiontype >= 0 ");

                vsbSql.Append("  ORDER BY Dtransactiondate ");

                DbCommand Command = CurrentDatabase.GetSqlStringCommand(Convert.ToString(vsbSql));
                vDataSet = CurrentDatabase.ExecuteDataSet(Command);

            }
            catch (Exception e)
            {
                Helper.SendException(e);
            }

            return vDataSet.Tables[0];
        }


    }
}
