/*
 * Reads pledge records from Tblpledgedtl for the unpledge and closure screens, and saves a closure
 * through a stored procedure. Every query is limited to the user's firm and to one Nfiletype code
 * (916, 918, 919, 910 or 911), which selects the kind of pledge row. Each lookup builds SQL text,
 * runs it through CurrentDatabase and returns the first table of the result. SaveUnpledgeClosure
 * sends the action, slip, dates, closure type, client and file details to dpnsdl.Sp_Pledgeclosure
 * inside a helper-managed transaction and returns its trimmed message.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using Model.Transactions;
using Model.User;
using Oracle.ManagedDataAccess.Client;
using Model.Helper;



namespace DataAccessLayer.Transactions
{
    public sealed class dalUnPledgeClosure : DALBase
    {
        public dalUnPledgeClosure(modUsers objmodUsers)
            : base (objmodUsers)
        {

        }

        /// <summary>
        /// Selects the 916 row for the client and order, then outer-joins it with (+) to quantities
        /// from the 919 row (Closedqty) and the 918 row (Invqty) of the same order. Where no such
        /// row exists, that column is NULL. If several 919 or 918 rows share the order number, the
        /// 916 row repeats once per match.
        /// </summary>
        public DataTable getPledgeOrderInfo(modUnPledgeClosure objUnPledgeClosure, string _PledgeOrderNo)
        {
            DataSet ds = null;
            string sbQuery = string.Empty;
            sbQuery = string.Format(@"SELECT Cinstructionreferenceno, cpledgeedpid, Cpledgorboid, Cisincode,Cpledgordpid,
                        Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname, Nquantity, Cagreementno,
                        Nlockincode, Dlockindate, Ddateofpledge, Ntransaction, Nsubtransaction, Closedqty, Invqty
                        FROM Tblpledgedtl,
                             (SELECT Nquantity AS Closedqty, Norderrefno
                                FROM Tblpledgedtl
                                WHERE Nfirmnumber = {0} AND Cpledgeeclientid = :pClientBoId1 AND Norderrefno = :pOrderNo1 AND
                                Nfiletype = 919 AND Cstatusflag = 'E' AND Carflag = 'A') Closedq,
                            (SELECT Nquantity AS Invqty, Norderrefno
                                FROM Tblpledgedtl
                                WHERE Nfirmnumber = {0} AND Cpledgeeclientid = :pClientBoId2 AND Norderrefno = :pOrderNo2 AND
                                Nfiletype = 918 AND Cstatusflag = 'E' AND Carflag = 'A') Invq
                        WHERE To_Number(Cinstructionreferenceno) = Closedq.Norderrefno(+) AND
                              To_Number(Cinstructionreferenceno) = Invq.Norderrefno(+) AND Nfirmnumber = {0} AND
                              Cpledgeeclientid = :pClientBoId3 AND Cinstructionreferenceno = :pOrderNo3 AND Nfiletype = 916 AND
                              Cstatusflag = 'E' AND Carflag = 'A'", user.FirmNumber);

            // Each of the three SELECT blocks has its own placeholder names (suffixes 1 to 3), so
            // the same client and order values are bound three times.
            DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(sbQuery);
            CurrentDatabase.AddInParameter(dbCommand, "pClientBoId1", DbType.AnsiString, objUnPledgeClosure.CCLIENTBOID);
            CurrentDatabase.AddInParameter(dbCommand, "pOrderNo1", DbType.AnsiString, _PledgeOrderNo);
            CurrentDatabase.AddInParameter(dbCommand, "pClientBoId2", DbType.AnsiString, objUnPledgeClosure.CCLIENTBOID);
            CurrentDatabase.AddInParameter(dbCommand, "pOrderNo2", DbType.AnsiString, _PledgeOrderNo);
            CurrentDatabase.AddInParameter(dbCommand, "pClientBoId3", DbType.AnsiString, objUnPledgeClosure.CCLIENTBOID);
            CurrentDatabase.AddInParameter(dbCommand, "pOrderNo3", DbType.AnsiString, _PledgeOrderNo);
            ds = CurrentDatabase.ExecuteDataSet(dbCommand);

            return ds.Tables[0];
        }

        /// <summary>
        /// Looks up a slip by serial in 911 rows with status 'A' instead of by order. Closedqty and
        /// Invqty are fixed at 0 and Norderrefno is added, so this table has one more column than
        /// the other overload.
        /// </summary>
        public DataTable getPledgeOrderInfo(long vNserialno)
        {
            DataSet ds = null;

            StringBuilder sbQuery = new StringBuilder();

            sbQuery.Append(" SELECT Cinstructionreferenceno, ");
            sbQuery.Append(" cpledgeedpid, ");
            sbQuery.Append(" Cpledgorboid, ");
            sbQuery.Append(" Cisincode, ");
            sbQuery.Append(" Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname, ");
            sbQuery.Append("  Nquantity, ");
            sbQuery.Append(" Cagreementno, ");
            sbQuery.Append(" Nlockincode, ");
            sbQuery.Append("  Dlockindate, ");
            sbQuery.Append("  Ddateofpledge, ");
            sbQuery.Append("  Ntransaction, ");
            sbQuery.Append("  Nsubtransaction, ");
            sbQuery.Append("  0 as Closedqty, ");
            sbQuery.Append("  0 as Invqty,Norderrefno ");
            sbQuery.Append("  FROM Tblpledgedtl ");

            // The serial is a long written straight into the SQL text, so no bind parameter is
            // needed here.
            sbQuery.AppendFormat("  WHERE nserialno = {0} ", vNserialno);
            sbQuery.AppendFormat("   AND Nfirmnumber = {0} ", user.FirmNumber);
            sbQuery.Append("  AND Nfiletype = 911 ");
            sbQuery.Append("   AND Cstatusflag = 'A' ");

            DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
            ds = CurrentDatabase.ExecuteDataSet(dbCommand);

            return ds.Tables[0];


        }

        /// <summary>
        /// Returns every Tblpledgedtl column for an active 'P' slip. ISCLOSER picks the file type:
        /// true reads 911 rows and false reads 910 rows. For example, ISCLOSER false with slip 1234
        /// filters Nfiletype = 910 AND Nserialno = 1234.
        /// </summary>
        public DataTable getPledgeDetailAccSlip(modUnPledgeClosure objClosure)
        {
            DataSet ds = null;
            string sbQuery = string.Empty;
            sbQuery = string.Format(@"Select * 
                                       From Tblpledgedtl 
                                       Where Nfirmnumber = {0} 
                                       AND Nserialno = {1}
                                       AND Cstatusflag = 'A' 
                                       AND Nfiletype = {2} 
                                       AND Cinstructiontype = 'P' ", user.FirmNumber, objClosure.SlipNumber, (objClosure.ISCLOSER == true) ? 911 : 910);

            DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(sbQuery);
            ds = CurrentDatabase.ExecuteDataSet(dbCommand);

            return ds.Tables[0];
        }

        /// <summary>
        /// Unlike the slip reconciliation methods, this one has no try/catch, so any exception from
        /// building the parameters or from the transaction goes straight to the caller.
        /// </summary>
        public string SaveUnpledgeClosure(modUnPledgeClosure objClosure)
        {
            string result = string.Empty;
            result = string.Empty;

            DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Pledgeclosure");
            CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
            CurrentDatabase.AddInParameter(cmd, "Icuact", DbType.AnsiString, objClosure.CACTION);
            CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "inslipno", DbType.Int32, objClosure.SlipNumber);
            // Both dates are sent to the procedure as day/month/year strings, not as date
            // parameters.
            CurrentDatabase.AddInParameter(cmd, "icexecutiondate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", objClosure.ExecutionDate));
            // Only the first character of ClosureType is sent, so "Full" becomes "F". An empty
            // string throws ArgumentOutOfRangeException from Substring.
            CurrentDatabase.AddInParameter(cmd, "icclosuretype", DbType.AnsiString, objClosure.ClosureType.Substring(0, 1));
            CurrentDatabase.AddInParameter(cmd, "icclosuredate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", objClosure.ClosureDate));
            CurrentDatabase.AddInParameter(cmd, "icclientboid", DbType.AnsiString, objClosure.CCLIENTBOID);
            CurrentDatabase.AddInParameter(cmd, "icfilename", DbType.AnsiString, objClosure.CFILENAME);
            CurrentDatabase.AddInParameter(cmd, "icdirectory", DbType.AnsiString, user.DBFileDirectory);

            result = Helper.BeginTran(this.CurrentDatabase, cmd, delegate
            {
                result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                return result;
            });

            return result.Trim();
        }

        /// <summary>
        /// Returns at most one row, because DISTINCT collapses every active 911 'P' row of the slip
        /// into a single serial. An empty table means no such rows exist.
        /// </summary>
        public DataTable getSlipNumber(Int64 _SlipNumber)
        {
            DataSet ds = null;
            string sbQuery = string.Empty;
            sbQuery = string.Format(@"Select DISTINCT NSERIALNO
                        From Tblpledgedtl 
                        Where Nfirmnumber = {0} AND Cstatusflag = 'A' AND Nfiletype = 911 AND Cinstructiontype = 'P' AND NSERIALNO = {1} ", user.FirmNumber, _SlipNumber);

            DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(sbQuery);
            ds = CurrentDatabase.ExecuteDataSet(dbCommand);

            return ds.Tables[0];
        }

        /// <summary>
        /// Lists the ISINs and quantities on a slip's active 911 'P' rows. Crefrence is built as
        /// serial/subtransaction, so serial 1234 with subtransaction 2 gives '1234/2'.
        /// </summary>
        public DataTable getInterdepoPledge(long? slipno)
        {
            string sbQuery = string.Empty;
            DataSet ds = null;
            try
            {
                // ORDER BY 4 sorts on Crefrence, which is text, so '1234/10' comes before
                // '1234/2'.
                sbQuery = string.Format(@"SELECT Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Cisinname, Nquantity,
                          To_Char(Nserialno) || '/' || To_Char(Nsubtransaction) AS Crefrence
                          FROM Tblpledgedtl
                          Where Nfirmnumber = {0} AND Cstatusflag = 'A' AND Nfiletype = 911 AND Cinstructiontype = 'P' AND NSERIALNO = {1}
                          order by 4 ", user.FirmNumber, slipno);

                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(sbQuery);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }

            return ds.Tables[0];
        }

    }


}
