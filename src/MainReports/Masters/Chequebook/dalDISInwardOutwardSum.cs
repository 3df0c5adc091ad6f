/*
 * Builds and runs one SQL query, written with Oracle syntax such as Nvl, || and the (+) outer
 * join, that reports for each Cslipbooktag and day the inward, outward and destroyed counts
 * between DFROMDATE and DTODATE. It also reports a running balance that starts from an opening
 * figure built from all activity before DFROMDATE. The query reads user.FirmNumber and runs
 * through CurrentDatabase, neither of which is declared in this class. The method returns the
 * first table of the resulting DataSet.
 */
using System;
using System.Data;
using System.Text;

using Model.Settings;
using Model.Helper;
using Model.MainReports;
using Model.MainReports.Masters.Chequebook;
using Model.User;
using ldNSDLDLL.Class.Reports;

namespace DataAccessLayer.MainReports.Masters.Chequebook
{
    public class dalDISInwardOutwardSum : DALBase
    {
        /// <summary>
        /// The user object is handed to DALBase, and the query later reads it as user.
        /// </summary>
        public dalDISInwardOutwardSum(modUsers oUser)
            : base(oUser)
        {
        }

        /// <summary>
        /// Both dates are written into the SQL as quoted ddMMMyyyy text, so the database must read
        /// that text format as a date.
        /// </summary>
        public DataTable getDISInOutSumDetails(modDISInwardOutwardParam vmodDISInwardOutwardParam)
        {
            DataSet ds = null;
            StringBuilder SbSQL = new StringBuilder();
            try
            {
                // The opening total for each tag is computed as inward range sizes, minus cheques
                // issued, minus destroyed entries, all dated before DFROMDATE. For example, a
                // range 101–150 gives 50, and with 10 issued and 2 destroyed the opening is 38.
                SbSQL.Append(" With Tblopeningbook As ");
                SbSQL.Append("        (Select Cslipbooktag, Nvl(Sum(Chqbookinward - Clientchq), 0) As Opening ");
                // Each range counts both of its ends, so start 1 and end 25 gives 25. A null bound
                // is treated as 0.
                SbSQL.Append("        From (Select Cslipbooktag, Sum(Nvl(Nendbookno, 0) - Nvl(Nstartbookno, 0) + 1) As Chqbookinward, ");
                SbSQL.Append("        0 As Clientchq ");
                SbSQL.Append("        From Tblchqbookinward ");
                SbSQL.AppendFormat("               Where Nfirmnumber = {0} ", user.FirmNumber);
                SbSQL.AppendFormat("               And Dinwarddate < '{0:ddMMMyyyy}' ", vmodDISInwardOutwardParam.DFROMDATE);
                SbSQL.Append("               Group By Cslipbooktag ");
                SbSQL.Append("               Union All ");
                SbSQL.Append("               Select Cslipbooktag, 0 As Chqbookinward, Count(*) As Clientchq ");
                SbSQL.Append("               From Tblclientchq ");
                SbSQL.AppendFormat("               Where Nfirmnumber = {0} ", user.FirmNumber);
                SbSQL.AppendFormat("               And Dissuedon < '{0:ddMMMyyyy}' ", vmodDISInwardOutwardParam.DFROMDATE);
                SbSQL.Append("               Group By Cslipbooktag ");
                SbSQL.Append("               Union All ");
                // Destroyed detail rows (Calloted 'D') go into the Clientchq column so they are
                // subtracted like issued cheques. They are dated by their book's inward date.
                SbSQL.Append("               Select i.Cslipbooktag, 0 As Chqbookinward, Count(*) As Clientchq ");
                SbSQL.Append("               From Tblchqbookinward i, Tblchqbookindet d ");
                SbSQL.Append("               Where i.Nfirmnumber = d.Nfirmnumber ");
                SbSQL.Append("               And i.Ntransactionno = d.Ntransactionno ");
                SbSQL.AppendFormat("               And i.Nfirmnumber = {0} ", user.FirmNumber);
                SbSQL.Append("               And d.Calloted = 'D' ");
                SbSQL.AppendFormat("               And i.Dinwarddate < '{0:ddMMMyyyy}' ", vmodDISInwardOutwardParam.DFROMDATE);
                SbSQL.Append("               Group By i.Cslipbooktag) ");
                // This groups the three union branches into one opening row per tag.
                SbSQL.Append("               Group By Cslipbooktag) ");
                // Tags are trimmed before matching, so padded values still hit their label. Any
                // tag not listed shows as itself. Every label carries the opening figure.
                SbSQL.Append("               Select Case ");
                SbSQL.Append("               When Trim(a.Cslipbooktag) = 'L' Then ");
                SbSQL.Append("               'Account Transfer (Opening Balance : ' || Nvl(Tblopeningbook.Opening, 0) || ' )' ");
                SbSQL.Append("               When Trim(a.Cslipbooktag) = 'S' Then ");
                SbSQL.Append("               'CM Delivery Out (Opening Balance : ' || Nvl(Tblopeningbook.Opening, 0) || ' )' ");
                SbSQL.Append("               When Trim(a.Cslipbooktag) = 'ST' Then ");
                SbSQL.Append("               'CM Pool to Pool (Opening Balance : ' || Nvl(Tblopeningbook.Opening, 0) || ' )' ");
                SbSQL.Append("               When Trim(a.Cslipbooktag) = 'SS' Then ");
                SbSQL.Append("               'Inter Settlement (Opening Balance : ' || Nvl(Tblopeningbook.Opening, 0) || ' )' ");
               SbSQL.Append("   When Trim(a.Cslipbooktag) = 'N' Then ");
                SbSQL.Append("  'Inter Depository (Opening Balance : ' || Nvl(Tblopeningbook.Opening, 0) || ' )' ");
                SbSQL.Append("     When Trim(a.Cslipbooktag) = 'T' Then ");
                SbSQL.Append("    'CM Payout to Client (Opening Balance : ' || Nvl(Tblopeningbook.Opening, 0) || ' )' ");
                SbSQL.Append("    When Trim(a.Cslipbooktag) = 'W' Then ");
                SbSQL.Append("    'Pledge Instructions (Opening Balance : ' || Nvl(Tblopeningbook.Opening, 0) || ' )' ");
                SbSQL.Append("    When Trim(a.Cslipbooktag) = 'LN' Then ");
                SbSQL.Append("    'Client Combined Inst (Opening Balance : ' || Nvl(Tblopeningbook.Opening, 0) || ' )' ");
                SbSQL.Append("     Else ");
                SbSQL.Append("    Trim(a.Cslipbooktag) || ' (Opening Balance : ' || Nvl(Tblopeningbook.Opening, 0) || ' )' ");
                SbSQL.Append("    End As Cslipbooktag, Dinwarddate, Totalinward, Totaloutward, Totaldestroy, ");
                // The balance is the opening plus the running sum of inward minus outward minus
                // destroyed, ordered by date within each tag. For example, with an opening of 38,
                // a day with 50 in and 1 destroyed gives 87, and a later day with 5 out gives 82.
                SbSQL.Append("    Nvl(Tblopeningbook.Opening, 0) + Sum(Totalinward - Totaloutward - Totaldestroy) Over(Partition By a.Cslipbooktag Order By Dinwarddate) As Balance ");
                SbSQL.Append("     From (Select Cslipbooktag, Dinwarddate, Nvl(Sum(Totalinward), 0) As Totalinward, ");
                SbSQL.Append("     Nvl(Sum(Totaloutward), 0) As Totaloutward, Nvl(Sum(Totaldestroy), 0) As Totaldestroy ");
                SbSQL.Append("     From (Select i.Cslipbooktag, i.Dinwarddate, ");
                SbSQL.Append("     Sum(Nvl(i.Nendbookno, 0) - Nvl(i.Nstartbookno, 0) + 1) As Totalinward, ");
                SbSQL.Append("     0 As Totaloutward, ");
                SbSQL.Append("     Sum(d.Totaldestroy) As Totaldestroy ");
                // Details are reduced to one row per transaction before the join. Joining raw
                // detail rows would repeat each inward row once per detail and inflate
                // Totalinward.
                SbSQL.Append("     From Tblchqbookinward i, (Select Nfirmnumber, Ntransactionno, ");
                SbSQL.Append("     Sum(Case ");
                SbSQL.Append("      When Calloted = 'D' Then ");
                SbSQL.Append("     1 ");
                SbSQL.Append("     Else ");
                SbSQL.Append("     0 ");
                SbSQL.Append("     End) As Totaldestroy ");
                SbSQL.Append("     From Tblchqbookindet Group By Nfirmnumber, Ntransactionno) d ");
                SbSQL.Append("     Where i.Nfirmnumber = d.Nfirmnumber ");
                SbSQL.Append("     And i.Ntransactionno = d.Ntransactionno ");
                SbSQL.AppendFormat("      And i.Nfirmnumber = {0} ", user.FirmNumber);
                SbSQL.AppendFormat("     And i.Dinwarddate >= '{0:ddMMMyyyy}' ", vmodDISInwardOutwardParam.DFROMDATE);
                SbSQL.AppendFormat("     And i.Dinwarddate <= '{0:ddMMMyyyy}' ", vmodDISInwardOutwardParam.DTODATE);
                SbSQL.Append("     Group By i.Cslipbooktag, i.Dinwarddate ");
                SbSQL.Append("     Union All ");
                // The issue date is renamed Dinwarddate so issued rows line up with inward rows by
                // day in the union.
                SbSQL.Append("     Select Cslipbooktag, Dissuedon As Dinwarddate, 0 As Totalinward, ");
                SbSQL.Append("     Count(*) As Totaloutward, 0 As Totaldestroy ");
                SbSQL.Append("      From Tblclientchq ");
                SbSQL.AppendFormat("     Where Nfirmnumber = {0} ", user.FirmNumber);
                SbSQL.AppendFormat("     And Dissuedon >= '{0:ddMMMyyyy}' ", vmodDISInwardOutwardParam.DFROMDATE);
                SbSQL.AppendFormat("     And Dissuedon <= '{0:ddMMMyyyy}' ", vmodDISInwardOutwardParam.DTODATE);
                SbSQL.Append("     Group By Cslipbooktag, Dissuedon) ");
                // Grouping by tag and date merges inward and issued activity from the same day
                // into one row.
                SbSQL.Append("     Group By Cslipbooktag, Dinwarddate) a, Tblopeningbook ");
                // The outer join keeps tags that have activity in the range but no opening row;
                // Nvl then shows their opening as 0. A tag with an opening but no activity in the
                // range yields no row.
                SbSQL.Append("     Where a.Cslipbooktag = Tblopeningbook.Cslipbooktag(+) ");


                // The assembled text is sent as a plain SQL string command.
                ds = CurrentDatabase.ExecuteDataSet(CurrentDatabase.GetSqlStringCommand(Convert.ToString(SbSQL)));
            }
            catch (Exception ex)
            {
                // The exception is passed to Helper.SendException and is not rethrown.
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }
    }
}
