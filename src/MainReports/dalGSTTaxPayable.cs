/*
 * Builds and runs one SQL query that summarises posted obligated bills per client over a date
 * range into GST payable rows. Bill rows are joined to the client master, client detail and fee
 * tables, limited to the user's firm and, for branch logins, their branch. They are grouped per
 * client, GST number, service states and invoice number, so amounts are summed and tax percentages
 * take the maximum in each group. The invoice label and the sort order both use a four-character
 * code cut from the user's FinancialYear string.
 */
using System;
using System.Data.Common;
using System.Linq;
using System.Text;

using Model.MainReports;
using System.Data;
using Model.User;
using Model;
using Model.Helper;
using Model.Settings;
namespace DataAccessLayer.MainReports
{
    public class dalGSTTaxPayable : DALBase
    {
        public dalGSTTaxPayable(Model.User.modUsers User)
            : base(User)
        {

        }

        public DataTable getGSTTaxPayableDetails(modGSTTaxPayableParam vmodGSTTaxPayableParam)
        {

            DataSet vDataSet = new DataSet();
            StringBuilder vsbSql = new StringBuilder();
            try
            {

                vsbSql.Append("   Select t.Cclientboid, Trim(c.Cclientname) As Cclientname, c.cbranchcode, t.Cgstnumber, t.Cclbrservicestate, t.ccorperservicestate, d.citpannumber, ");
                vsbSql.Append(" Case ");
                vsbSql.Append("     When t.Ngstinvoicenumber = 0 Then ");
                vsbSql.Append("      ' ' ");
                vsbSql.Append("     Else ");
                // Invoice number 0 yields a single space. Otherwise the label joins the user's
                // GSTPREFIX, the first two characters of the GST number, the year code and the
                // invoice number. The year code joins two characters from index 2 and two from
                // index 7 of FinancialYear, so a string like xx12-xx34 gives 1234, and a string
                // shorter than nine characters makes Substring throw.
                vsbSql.AppendFormat(" '{1}' || Substr(t.Cgstnumber, 1, 2) || '{0}' || t.Ngstinvoicenumber End As Ngstinvoicenumber, ",(user.FinancialYear.Substring(2, 2) + user.FinancialYear.Substring(7, 2)),user.GSTPREFIX);
                vsbSql.Append(" d.cclientgstno, Min(t.Dtransactiondate) As Dstarttransactiondate, Round(Sum(t.Ntaxableamt), 2) As Ntaxableamt, ");
                vsbSql.Append(" Round(Sum(t.Nnontaxableamt), 2) As Nnontaxableamt, ");
                vsbSql.Append("  Max(t.Dtransactiondate) As Dendtransactiondate, ");
                // Bill value is Nnsdlcharges plus Ncourierchg per row, summed and then rounded to
                // two places.
                vsbSql.Append(" Round(Sum(t.Nnsdlcharges + t.Ncourierchg), 2) As Nbillvalue, ");
                vsbSql.Append(" Round(Sum(t.Ncgstvalue), 2) As Ncgstvalue, Round(Max(t.Ncgstpercent), 2) As Ncgstpercent, ");
                vsbSql.Append("  Round(Sum(t.Nsgstvalue), 2) As Nsgstvalue, Round(Max(t.Nsgstpercent), 2) As Nsgstpercent, ");
                vsbSql.Append("  Round(Sum(t.Nugstvalue), 2) As Nugstvalue, Round(Max(t.Nugstpercent), 2) As Nugstpercent, ");
                vsbSql.Append(" Round(Sum(t.Nigstvalue), 2) As Nigstvalue, Round(Max(t.Nigstpercent), 2) As Nigstpercent ");
                vsbSql.Append("  From Tblobligatedbill t, Tblclmast c, Tbldpclfees f ,tblcldetails d");
                vsbSql.Append(" Where t.Nfirmnumber = c.Nfirmnumber and t.Nfirmnumber=d.Nfirmnumber and t.Cclientboid = d.Cclientboid ");
                vsbSql.Append("  And t.Cclientboid = c.Cclientboid ");
                vsbSql.Append("  And t.Nfeecode = f.Nfeescode ");
                vsbSql.AppendFormat("  And t.Nfirmnumber = {0} ",user.FirmNumber);
                // Only bill rows with Cbillpostflag 'Y' are counted.
                vsbSql.Append("  And t.Cbillpostflag = 'Y' ");
                // Both bounds are inclusive and are sent as ddMMMyyyy text, so they are compared
                // with Dtransactiondate through the database's conversion of that text.
                vsbSql.AppendFormat(" And t.Dtransactiondate >= '{0}' ", Convert.ToDateTime(vmodGSTTaxPayableParam.FromDate).ToString("ddMMMyyyy"));
                vsbSql.AppendFormat("  And t.Dtransactiondate <= '{0}' ", Convert.ToDateTime(vmodGSTTaxPayableParam.ToDate).ToString("ddMMMyyyy"));
                // GetBranchQuery, given the client alias c, adds the branch restriction only for
                // branch logins.
                if (user.IsBranchLogin) vsbSql.Append(GetBranchQuery("c"));
                vsbSql.Append("  Group By t.Cclientboid, Trim(c.Cclientname), c.cbranchcode, t.Cgstnumber, t.Cclbrservicestate, t.ccorperservicestate, t.Ngstinvoicenumber,d.cclientgstno, d.citpannumber ");
                // Rows are ordered by Cclbrservicestate first. Next comes the leading non-digit
                // part of a label built from a fixed prefix, the GST number's first two
                // characters, the year code and the invoice number, with nulls first. Then comes
                // that label's first run of digits read as a number, and finally the client id.
                vsbSql.AppendFormat("  Order By t.Cclbrservicestate,Regexp_Substr('SELVOTEC' || Substr(t.Cgstnumber, 1, 2) || '{0}' || t.Ngstinvoicenumber, '^\\D*') Nulls First, To_Number(Regexp_Substr('SELVOTEC' || Substr(t.Cgstnumber, 1, 2) || '{0}' || t.Ngstinvoicenumber, '\\d+')),t.Cclientboid"
                , (user.FinancialYear.Substring(2, 2) + user.FinancialYear.Substring(7, 2)));

   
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
