/*
 * Backs stopping a client's slip books within the user's firm. ValidetClient checks a client code
 * in three ordered steps. getStopBooks and getCheckNumber list the client's stopped and issued
 * books. SaveStopCheque hands a file name to a stored procedure, and getDISReason returns the
 * block-reason lookup table. Client codes are quote-escaped by EscapeSql before going into SQL
 * text. Only getDISReason catches exceptions; the other methods let database errors reach the
 * caller.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Common;
using Model.User;
using Model.Masters.Slipbook;
namespace DataAccessLayer.Masters.Slipbook
{
    public sealed class dalStopCheckBook : DALBase
    {
        public dalStopCheckBook(modUsers objModUser)
            : base(objModUser)
        {
        }

        /// <summary>
        /// Doubles single quotes for use inside a SQL literal and leaves null as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns an empty string when the client passes every check, otherwise the message of the
        /// first failing check. The checks run in this order: the code exists as a client or as a
        /// POA id with signatory '00000000'; the client's status equals "01"; and the current
        /// financial year's ledger holds no positive debit balance. Branch logins restrict the
        /// client and ledger queries with the GetBranchQuery clause.
        /// </summary>
        public string ValidetClient(string _ClientCode)
        {
            DataSet Detail = null;
            string Message = string.Empty;
            string Sql = string.Empty;
            Sql = string.Format(@"SELECT Cclientname
                                       FROM Tblclmast
                                       WHERE Nfirmnumber = {0}
                                             AND Cclientboid = '{1}'
                                            {2}
                                      UNION
                                      SELECT Cpoaname
                                      FROM Tblpoa
                                      WHERE Nfirmnumber = {0}
                                            AND Cpoaid = '{1}'
                                            AND Csignatoryid = '00000000'",
           user.FirmNumber, EscapeSql(_ClientCode), user.IsBranchLogin ? GetBranchQuery("Tblclmast") : string.Empty);

            DbCommand Cmd = CurrentDatabase.GetSqlStringCommand(Sql);
            Detail = CurrentDatabase.ExecuteDataSet(Cmd);
            if (Detail.Tables[0].Rows.Count == 0) return Message = "Client does not exists.";
            else
            {
                Sql = string.Format(@"SELECT Cclientstatus, Tbldpstatus.Cdpstatusdescription
                                       FROM Tblclmast, Tbldpstatus
                                      WHERE Nfirmnumber = {0}
                                        AND Cclientboid = '{1}'
                                        AND Cclientstatus = Cdpstatus {2}",
            user.FirmNumber, EscapeSql(_ClientCode), user.IsBranchLogin ? GetBranchQuery("Tblclmast") : string.Empty);

                Cmd = CurrentDatabase.GetSqlStringCommand(Sql);
                Detail = CurrentDatabase.ExecuteDataSet(Cmd);
                DataTable dt = Detail.Tables[0];
                // When no status row comes back, as for a code found only as a POA id, the status
                // check is skipped.
                if (dt.Rows.Count > 0)
                {
                    if (Convert.ToString(dt.Rows[0]["Cclientstatus"]) != "01") return Message = string.Format("The Client Status is {0}", Convert.ToString(dt.Rows[0]["Cdpstatusdescription"]));
                }

                // Sums debit minus credit for the client's ledger entries in user.FinancialYear.
                Sql = string.Format(@"SELECT SUM(Nledgerdebitamt - Nledgercreditamt) as diff
                                        FROM Tblledger
                                       WHERE Nfirmnumber = {0}
                                         AND Caccountcode = '{1}'
                                         AND Cfinancialyear = '{2}' {3}",
           user.FirmNumber, EscapeSql(_ClientCode), user.FinancialYear,user.IsBranchLogin ? GetBranchQuery("Tblledger") : string.Empty);

                Cmd = CurrentDatabase.GetSqlStringCommand(Sql);
                Detail = CurrentDatabase.ExecuteDataSet(Cmd);
                dt = Detail.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // SUM returns one row even when there are no ledger rows, with a NULL diff, so
                    // the DBNull test lets such clients pass. Debits of 500 and credits of 200
                    // give a diff of 300 and fail. A negative diff passes.
                    if (dt.Rows[0]["diff"] != DBNull.Value && Convert.ToDecimal(dt.Rows[0]["diff"]) > 0) return Message = string.Format("Client has Debit Total : {0}", Convert.ToDecimal(dt.Rows[0]["diff"]));
                }
            }

            return Message;
        }

        /// <summary>
        /// Lists the client's stopped books. DECODE turns the trimmed tag into a label and leaves
        /// unknown tags unchanged. Start and end numbers appear both raw and as the prefix plus ten
        /// zero-padded digits. CStatus is always 'Stopped', while the table's own status is
        /// returned as SlipStatus.
        /// </summary>
        public DataTable getStopBooks(string _ClientID)
        {
            DataSet Detail = null;
            string Sql = string.Empty;
            Sql = string.Format(@"Select DECODE(trim(cslipbooktag),'L','Account Transfer','S','CM Delivery Out','ST','CM Pool to Pool',
                                       'SS','Inter Settlement','N','Inter Depository','T','CM Payout to Client','W',
                                       'Pledge Instructions','LN','Client Combined Inst','D','Demat Instructions',cslipbooktag) As cslipbook,
                                       nstartchequeno,nendchequeno,
                                       CSERIALNOPFX || Lpad(nstartchequeno, 10, 0) as cstartchequeno,
                                       CSERIALNOPFX || Lpad(nendchequeno, 10, 0) as cendchequeno,cserialnopfx, 
                                       dstopdate, cremarks, cslipbooktag, 'Stopped' as CStatus ,cclientboid,cstatus as SlipStatus, cdisformat
                                       From tblclientchqstop 
                                       Where nfirmnumber= {0}
                                       And cclientboid='{1}' ", user.FirmNumber, EscapeSql(_ClientID));
            DbCommand Cmd = CurrentDatabase.GetSqlStringCommand(Sql);
            Detail = CurrentDatabase.ExecuteDataSet(Cmd);
            return Detail.Tables[0];
        }

        /// <summary>
        /// Lists the books issued to the client. The end number is derived as start plus total
        /// minus one, so a start of 1001 with 50 slips ends at 1050.
        /// </summary>
        public DataTable getCheckNumber(string _ClientID)
        {
            DataSet Detail = null;
            string Sql = string.Empty;
            Sql = string.Format(@"SELECT Cclientboid, Cserialnopfx, Nstartchequeno, (Nstartchequeno + Ntotalcheques - 1) as NEndchequeno, Ntotalcheques, TRIM(Cslipbooktag) as Cslipbooktag, cdisformat
                                      FROM Tblclientchq
                                     WHERE Nfirmnumber = {0} AND Cclientboid = '{1}'", user.FirmNumber, EscapeSql(_ClientID));
            DbCommand Cmd = CurrentDatabase.GetSqlStringCommand(Sql);
            Detail = CurrentDatabase.ExecuteDataSet(Cmd);
            return Detail.Tables[0];
        }

        /// <summary>
        /// Calls SP_ClientChequestopDet with an empty action code, the firm, the client id, the
        /// file name and user.DBFileDirectory. It returns Oresult, up to 100 characters, as read in
        /// the BeginTran callback.
        /// </summary>
        public string SaveStopCheque(modStopCheckBook objStopCheque)
        {
            string result = string.Empty;
            DbCommand cmd = this.CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_ClientChequestopDet");
            CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 100);
            CurrentDatabase.AddInParameter(cmd, "Icuact", DbType.AnsiString, string.Empty);
            CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "icclientboid", DbType.AnsiString, objStopCheque.ClientID);
            CurrentDatabase.AddInParameter(cmd, "icfilename", DbType.AnsiString, objStopCheque.CFILENAME);
            CurrentDatabase.AddInParameter(cmd, "icdirectory", DbType.AnsiString, user.DBFileDirectory);

            result = Helper.BeginTran(CurrentDatabase, cmd, () =>
            {
                result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                return result;
            });
            return result;
        }

        /// <summary>
        /// Returns every row and column of the DIS block-reason lookup table, and routes errors to
        /// Helper.SendException.
        /// </summary>
        public DataTable getDISReason()
        {
            DataSet reason = null; 
            try
            {
                DbCommand Cmd = CurrentDatabase.GetSqlStringCommand("select * from tbldisblockreasoncodelookup");
                reason = CurrentDatabase.ExecuteDataSet(Cmd);
            }
            catch (Exception GeneralException)
            {
                Helper.SendException(GeneralException);
            }
            return reason.Tables[0];
        }
    }
}
