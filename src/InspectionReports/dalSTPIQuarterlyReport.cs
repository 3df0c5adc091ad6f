/*
 * Builds the quarterly report for one quarter of the financial year or for all four, running one
 * Oracle query per quarter on its own task. Each task works out its quarter's first and last dates
 * from the FinancialYear of CYLEDOR.User._Current. It then runs a single-row query of bill
 * charges, client count, extra charges, debit count and traded value, and adds the resulting table
 * to a shared DataSet under a lock. The method waits for every task before returning that DataSet.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;

using System.Data.SqlClient;
using ldNSDLDLL;
using Model.User;
using System.Threading.Tasks;

namespace DataAccessLayer.InspectionReports
{
    public class dalSTPIQuarterlyReport:DALBase
    {
        public dalSTPIQuarterlyReport(modUsers oUser):base(oUser)
        {}
        public DataSet getQuarterlyReport(Model.InspectionReports.modSTPIQuarterlyReport mmod)
        {
            // tasks is sized by the request: four entries for "All", one otherwise. quarterCount
            // holds the index of the first quarter to run, with 0 meaning April to June.
            Task[] tasks=null;
            int quarterCount=-1;
            if (mmod.CQUARTER == "All")
                tasks = new Task[4];
            else
            {
                tasks = new Task[1];
                if (mmod.CQUARTER == "April To June")
                    quarterCount = 0;
                else if (mmod.CQUARTER == "July To September")
                    quarterCount = 1;

                else if (mmod.CQUARTER == "October To December")
                    quarterCount = 2;
                else if (mmod.CQUARTER == "January To March")
                    quarterCount = 3;

            }
           
            // Both "All" and an unrecognised quarter name leave quarterCount at -1. Resetting it
            // to 0 makes "All" run indexes 0 to 3 and makes an unknown name fall back to April to
            // June.
            if (quarterCount == -1)
                quarterCount = 0;
            DataSet tmp = new DataSet();

            for (int i = 0; i < tasks.Length; i++)
            {
                   
                // The quarter index goes in as the task state instead of being captured.
                // quarterCount is incremented right after StartNew, so a captured variable could
                // be read after it has changed.
                tasks[i] = Task.Factory.StartNew((o) =>
                    {
                        DataSet ds = null;
                    
                        System.Text.StringBuilder sbQry = new System.Text.StringBuilder();

                        // Quarters 0 to 2 take the year from the first four characters of
                        // FinancialYear, and quarter 3 from characters 5 to 8. The string must
                        // therefore hold two four-digit years separated by one character. Each
                        // date is built as day, three-letter month and year, such as 01Apr
                        // followed by the first year.
                        string strFirstDate = (int)o == 0 ? string.Format("01Apr{0}", CYLEDOR.User._Current.FinancialYear.Substring(0, 4)) :
                        ((int)o == 1 ? string.Format("01Jul{0}", CYLEDOR.User._Current.FinancialYear.Substring(0, 4)) :
                            ((int)o == 2 ? string.Format("01Oct{0}", CYLEDOR.User._Current.FinancialYear.Substring(0, 4)) :
                                string.Format("01Jan{0}", CYLEDOR.User._Current.FinancialYear.Substring(5, 4))));

                        string strLastDate = (int)o == 0 ? string.Format("30Jun{0}", CYLEDOR.User._Current.FinancialYear.Substring(0, 4)) :
                        ((int)o == 1 ? string.Format("30Sep{0}", CYLEDOR.User._Current.FinancialYear.Substring(0, 4)) :
                            ((int)o == 2 ? string.Format("31Dec{0}", CYLEDOR.User._Current.FinancialYear.Substring(0, 4)) :
                                string.Format("31Mar{0}", CYLEDOR.User._Current.FinancialYear.Substring(5, 4))));
                        try
                        {
                            sbQry.Append(" With Tbldp As ");
                            // Tbldp is a one-row anchor holding the DPID. Every other subquery
                            // carries the same DPID so it can be outer-joined to this anchor
                            // below.
                            sbQry.AppendFormat("  (Select '{0}' As Cdpid From Dual), ", user.DPID);
                            sbQry.Append(" Tblbill As ");
                            sbQry.AppendFormat("  (Select '{0}' As Cdpid, Sum(t.Namcchg) As Namc ", user.DPID);
                            sbQry.Append("     From Tblbillsummary t ");
                            sbQry.AppendFormat("    Where t.Nfirmnumber = {0} ", user.FirmNumber);
                            sbQry.AppendFormat("      And t.Dbilldate >= '{0}' ", strFirstDate);
                            sbQry.AppendFormat("      And t.Dbilldate <= '{0}' ", strLastDate);
                            sbQry.Append("      And t.Namcchg != 0), ");
                            // Tblclient counts clients open at quarter end. A client counts if it
                            // was opened on or before the last date or has no opening date, and is
                            // either outside the listed statuses or closed after the last date.
                            // Customer status code 6 is excluded.
                            sbQry.Append(" Tblclient As ");
                            sbQry.AppendFormat("  (Select '{0}' As Cdpid, Count(*) As Ncount ", user.DPID);
                            sbQry.Append("     From Tblclmast c, Tblcldetails d ");
                            sbQry.Append("    Where c.Nfirmnumber = d.Nfirmnumber ");
                            sbQry.Append("      And c.Cclientboid = d.Cclientboid ");
                            sbQry.AppendFormat("      And c.Nfirmnumber = {0} ", user.FirmNumber);
                            sbQry.Append("      And d.Ncustomerstatuscode != 6 ");
                            sbQry.Append("      And (c.Cclientstatus Not In ('04', '05', '10', '06', '07', '11') Or ");
                            sbQry.AppendFormat("          d.Daccountclosuredate > '{0}') ", strLastDate);
                            sbQry.AppendFormat("      And (d.Daccountopeningdate <= '{0}' Or d.Daccountopeningdate Is Null)), ", strLastDate);
                            sbQry.Append(" Tblcharges As ");
                            sbQry.AppendFormat("  (Select '{0}' As Cdpid, ", user.DPID);
                            // Only rows with a positive Nrateapplied contribute, each adding
                            // Nrateapplied minus Nnsdlrateapplicable. All other rows add 0.
                            sbQry.Append("          Sum(Case ");
                            sbQry.Append("                  When t.Nrateapplied > 0 Then ");
                            sbQry.Append("                   t.Nrateapplied - t.Nnsdlrateapplicable ");
                            sbQry.Append("                  Else ");
                            sbQry.Append("                   0 ");
                            sbQry.Append("              End) As Ncharges ");
                            sbQry.Append("     From Tbltrnhistory t ");
                            sbQry.AppendFormat("    Where t.Nfirmnumber = {0} ", user.FirmNumber);
                            sbQry.AppendFormat("      And t.Dtransactiondate >= '{0}' ", strFirstDate);
                            sbQry.AppendFormat("      And t.Dtransactiondate <= '{0}' ", strLastDate);
                            sbQry.Append("      And t.Nfeescode In (10, 12, 9, 11, 39, 40, 46, 59)), ");
                            // Tbldebit and Tblvalue use identical filters, so the debit count and
                            // the traded value cover the same rows.
                            sbQry.Append(" Tbldebit As ");
                            sbQry.AppendFormat("  (Select '{0}' As Cdpid, Count(*) As Ndebitcount ", user.DPID);
                            sbQry.Append("     From Tblimportcoddetails t ");
                            sbQry.AppendFormat("    Where t.Nfirmnumber = {0} ", user.FirmNumber);
                            sbQry.AppendFormat("      And t.Dtransactiondate >= '{0}' ", strFirstDate);
                            sbQry.AppendFormat("      And t.Dtransactiondate <= '{0}' ", strLastDate);
                            sbQry.Append("      And t.Norderstatus In (51) ");
                            sbQry.Append("      And t.Ntransactiontype In (904, 925) ");
                            sbQry.Append("      And t.Cclientboid Not In (Select Cclientboid ");
                            sbQry.Append("                                  From Tblcldetails c ");
                            sbQry.AppendFormat("                                 Where c.Nfirmnumber = {0} ", user.FirmNumber);
                            sbQry.Append("                                   And c.Ncustomerstatuscode = 6)), ");
                            sbQry.Append(" Tblvalue As ");
                            sbQry.AppendFormat("  (Select '{0}' As Cdpid, ", user.DPID);
                            // The value sums quantity times the rate that Dpnsdl.Fn_Billmarketrate
                            // returns for the ISIN on its execution date. The total is divided by
                            // 10000000 and rounded to two decimals.
                            sbQry.Append("          Round((Sum(t.Nquantity * ");
                            sbQry.Append("                      Dpnsdl.Fn_Billmarketrate(t.Cisincode, To_Char(t.Dexecutiondate,'dd/mm/yyyy'), t.Nfirmnumber, '')) / ");
                            sbQry.Append("                 10000000), 2) As Nvalue ");
                            sbQry.Append("     From Tblimportcoddetails t ");
                            sbQry.AppendFormat("    Where t.Nfirmnumber = {0} ", user.FirmNumber);
                            sbQry.AppendFormat("      And t.Dtransactiondate >= '{0}' ", strFirstDate);
                            sbQry.AppendFormat("      And t.Dtransactiondate <= '{0}' ", strLastDate);
                            sbQry.Append("      And t.Norderstatus In (51) ");
                            sbQry.Append("      And t.Ntransactiontype In (904, 925) ");
                            sbQry.Append("      And t.Cclientboid Not In (Select Cclientboid ");
                            sbQry.Append("                                  From Tblcldetails c ");
                            sbQry.AppendFormat("                                 Where c.Nfirmnumber = {0} ", user.FirmNumber);
                            sbQry.Append("                                   And c.Ncustomerstatuscode = 6)) ");
                            // Substring(2, 7) drops the two-digit day, so the Cquarter label reads
                            // like AprYYYY to JunYYYY.
                            sbQry.AppendFormat(" Select Tbldp.Cdpid, '{0} to {1}' As Cquarter, Tblbill.Namc, Tblclient.Ncount, ",strFirstDate.Substring(2, 7), strLastDate.Substring(2, 7));
                            sbQry.Append("        Tblcharges.Ncharges, Tbldebit.Ndebitcount, Tblvalue.Nvalue ");
                            sbQry.Append("   From Tbldp, Tblbill, Tblclient, Tblcharges, Tbldebit, Tblvalue ");
                            // The (+) outer joins keep the single Tbldp row even when another
                            // subquery matches nothing, so each quarter yields one row. Sums over
                            // no rows come back null.
                            sbQry.Append("  Where Tbldp.Cdpid = Tblbill.Cdpid(+) ");
                            sbQry.Append("    And Tbldp.Cdpid = Tblclient.Cdpid(+) ");
                            sbQry.Append("    And Tbldp.Cdpid = Tblcharges.Cdpid(+) ");
                            sbQry.Append("    And Tbldp.Cdpid = Tbldebit.Cdpid(+) ");
                            sbQry.Append("    And Tbldp.Cdpid = Tblvalue.Cdpid(+) ");
                            System.Data.Common.DbCommand cmdRC = CurrentDatabase.GetSqlStringCommand(System.Convert.ToString(sbQry));
                            ds = CurrentDatabase.ExecuteDataSet(cmdRC);

                            // Naming each table by quarter index (tt0 to tt3) keeps names unique
                            // within tmp, because a DataSet rejects duplicate table names. Tables
                            // are added in completion order, so readers should find them by name.
                            ds.Tables[0].TableName = string.Concat("tt", o.ToString());
                            lock (tmp)
                            {
                                // Copy is needed because the table still belongs to ds, and a
                                // DataTable can sit in only one DataSet. The lock serialises
                                // concurrent Adds to the shared DataSet.
                                tmp.Tables.Add( ds.Tables[0].Copy());
                            }


                        }
                        catch (Exception z)
                        {
                            // A failing quarter adds no table to tmp, while the other quarters
                            // still run.
                            Helper.SendException(z);
                        }
                    }, quarterCount);
                quarterCount++;
            }
          

            // Blocks until every quarter's task has finished, so tmp is complete before it is
            // returned.
            System.Threading.Tasks.Task.WaitAll(tasks);
       
            return tmp;
        }
    }
}
