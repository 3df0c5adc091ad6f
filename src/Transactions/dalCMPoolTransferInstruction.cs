/*
 * Reads and saves CM pool-to-pool transfer instructions for the current user's firm. Three methods
 * build Oracle SQL text and return the first table of the result. One returns the business-partner
 * list, one returns the client slip book covering a given slip number with figures from database
 * functions, and one returns a stored instruction joined with ISIN, market type and instruction
 * mode data. Saving goes through the stored procedure dpnsdl.SP_INSTPOOLTOPOOLCM, and its text
 * output becomes the return value. Slip lookups and saves turn CSERIALNOPFX into a prefix with
 * dalClientCombinedInstructions.getPerfix, so a slip is identified by prefix plus number.
 */
using System;
using Model.Transactions;
using Model.User;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Text;
using System.Linq;

namespace DataAccessLayer.Transactions
{
  /// <summary>
  /// Methods read the firm number, login name, file directory and branch flag from the user passed
  /// to the constructor through DALBase.
  /// </summary>
  public sealed class dalCMPoolTransferInstruction : DALBase
    {
        public dalCMPoolTransferInstruction(modUsers oUser)
            : base(oUser)
        { }

        #region - METHODS -

        /// <summary>
        /// Returns every row of TBLBPMAST as id and name, sorted by name, with no firm or partner
        /// filter in the SQL.
        /// </summary>
        public DataTable getCMPoolInstDetailBPId(string vBpID, string vString)
        {
            DataSet ds = null;
            string strCMPoolInstSQL = string.Empty;
            try
            {
                strCMPoolInstSQL = "SELECT Cbpid, Cbpname FROM TBLBPMAST";
                strCMPoolInstSQL += " ORDER BY Cbpname";   
                DbCommand dBCommand = CurrentDatabase.GetSqlStringCommand(strCMPoolInstSQL);
                ds = CurrentDatabase.ExecuteDataSet(dBCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }


        /// <summary>
        /// Finds the slip book tagged 'ST' that the slip number falls in, with the client's name,
        /// status values and instruction figures. A book matches when SLIPNO lies in its inclusive
        /// range: a book starting at 1001 with 50 slips covers 1001 to 1050, so slip 1050 matches
        /// and 1051 does not.
        /// </summary>
        public DataTable getSerialNoDetail(modCMPoolTransferInstruction vModCMPoolTransferInstruction)
        {
            // The prefix is computed once and used by the three FN_GETINSTDET calls and the final
            // filter, so all of them refer to the same serial.
            string serialpfx = dalClientCombinedInstructions.getPerfix(vModCMPoolTransferInstruction.CSERIALNOPFX);
            DataSet ds = null;            
            StringBuilder sbCMPoolInstNoSql = new StringBuilder();

            try
            {
                sbCMPoolInstNoSql.Append(" SELECT TBLCLIENTCHQ.CCLIENTBOID,TBLCLIENTCHQ.cstatus, ");
                sbCMPoolInstNoSql.Append("   DPNSDL.FNCHKVALUE('Clmast',TBLCLIENTCHQ.NFIRMNUMBER,TBLCLIENTCHQ.CCLIENTBOID) AS CCLIENTNAME, ");
                sbCMPoolInstNoSql.Append("   NCUSTOMERSTATUSCODE, ");
                // FN_GETINSTDET is called three times with the same firm, client, slip number and
                // prefix; only its fifth and sixth arguments differ, giving the columns
                // CTOTALQUANTITY, NFINANCIALBALANCE and CLastInstructionDate.
                sbCMPoolInstNoSql.Append(string.Format("   DPNSDL.FN_GETINSTDET(TBLCLIENTCHQ.NFIRMNUMBER,TBLCLIENTCHQ.CCLIENTBOID,{0},'N',1,'','{1}') CTOTALQUANTITY, ", vModCMPoolTransferInstruction.SLIPNO,serialpfx));
                sbCMPoolInstNoSql.Append(string.Format("   DPNSDL.FN_GETINSTDET(TBLCLIENTCHQ.NFIRMNUMBER,TBLCLIENTCHQ.CCLIENTBOID,{0},'N',TBLCLIENTCHQ.NFIRMNUMBER,TO_CHAR(SYSDATE,'dd/mm/yyyy'),'{1}') AS NFINANCIALBALANCE, ", vModCMPoolTransferInstruction.SLIPNO, serialpfx));
                // FNCHKVALUE is evaluated per row with a tag ('Clmast', 'Dormant', 'ClStatus',
                // 'LastTran', 'LastBill') plus the row's firm and client.
                sbCMPoolInstNoSql.Append("   DPNSDL.FNCHKVALUE('Dormant',TBLCLIENTCHQ.NFIRMNUMBER,TBLCLIENTCHQ.CCLIENTBOID) AS CDORMANT, ");
                sbCMPoolInstNoSql.Append("   DPNSDL.FNCHKVALUE('ClStatus',TBLCLIENTCHQ.NFIRMNUMBER,TBLCLIENTCHQ.CCLIENTBOID) AS CCLSTATUS, ");
                sbCMPoolInstNoSql.Append("   DPNSDL.FNCHKVALUE('LastTran',TBLCLIENTCHQ.NFIRMNUMBER,TBLCLIENTCHQ.CCLIENTBOID) AS CLASTTRAN, ");
                sbCMPoolInstNoSql.Append("   DPNSDL.FNCHKVALUE('LastBill',TBLCLIENTCHQ.NFIRMNUMBER,TBLCLIENTCHQ.CCLIENTBOID) AS CLASTBILL, ");
                sbCMPoolInstNoSql.Append(string.Format("   DPNSDL.FN_GETINSTDET(TBLCLIENTCHQ.NFIRMNUMBER,TBLCLIENTCHQ.CCLIENTBOID,{0},'N',3,TO_CHAR(SYSDATE,'dd/mm/yyyy'),'{1}') As CLastInstructionDate ", vModCMPoolTransferInstruction.SLIPNO, serialpfx));
                sbCMPoolInstNoSql.Append(" FROM TBLCLIENTCHQ, ");
                sbCMPoolInstNoSql.Append("   TBLCLDETAILS ");
                sbCMPoolInstNoSql.Append(string.Format(" WHERE TBLCLIENTCHQ.NFIRMNUMBER      ={0} ", user.FirmNumber));
                // TBLCLDETAILS is an inner join on firm and client, so a book whose client has no
                // detail row is not returned.
                sbCMPoolInstNoSql.Append(" AND TBLCLIENTCHQ.NFIRMNUMBER        = TBLCLDETAILS.NFIRMNUMBER ");
                sbCMPoolInstNoSql.Append(" AND TBLCLIENTCHQ.CCLIENTBOID        = TBLCLDETAILS.CCLIENTBOID ");
                sbCMPoolInstNoSql.Append(string.Format(" AND NSTARTCHEQUENO                 <= {0}", vModCMPoolTransferInstruction.SLIPNO));
                sbCMPoolInstNoSql.Append(string.Format(" AND NSTARTCHEQUENO+NTOTALCHEQUES-1 >= {0}", vModCMPoolTransferInstruction.SLIPNO));
                // Without the prefix condition, books with overlapping number ranges under other
                // prefixes would also be returned.
                sbCMPoolInstNoSql.AppendFormat(" AND TBLCLIENTCHQ.CSLIPBOOKTAG       = 'ST' and CSERIALNOPFX = '{0}' ", serialpfx);


                DbCommand dBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbCMPoolInstNoSql));
                ds = CurrentDatabase.ExecuteDataSet(dBCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Loads the pool-to-pool instruction stored under this slip number and prefix for the
        /// firm. It adds the ISIN company name, descriptions for both market sides and the
        /// instruction mode description.
        /// </summary>
        public DataTable getCMPoolInstDetail(modCMPoolTransferInstruction vModCMPoolTransferInstruction)
        {
            DataSet ds = null;
            StringBuilder sbCMPoolInstSql = new StringBuilder();
            try
            {
                sbCMPoolInstSql.Append("SELECT nserialno, ");
                sbCMPoolInstSql.Append("  cclientboid, ");
                sbCMPoolInstSql.Append("  tbl801pooltopool.cmarketcode, ");
                sbCMPoolInstSql.Append("  csettlementno, ");
                sbCMPoolInstSql.Append("  ddateofissue, ");
                sbCMPoolInstSql.Append("  dexecutiondate, ");
                sbCMPoolInstSql.Append("  tbl801pooltopool.cisincode, ");
                sbCMPoolInstSql.Append("  ccompanyname, ");
                sbCMPoolInstSql.Append("  nquantity, ");
                sbCMPoolInstSql.Append("  NVL(cinstructionreferenceno,' ') AS cinstructionreferenceno, ");
                // NVL supplies a single space before rpad pads to 35 characters, so a missing
                // market type yields 35 spaces rather than null.
                sbCMPoolInstSql.Append("  rpad(NVL(A.cmarkettypedesc,' '),35,' ') AS cmarkettypedesc, ");
                sbCMPoolInstSql.Append("  NTRANSACTION, ");
                sbCMPoolInstSql.Append("  Cccmid, ");
                sbCMPoolInstSql.Append("  tbl801pooltopool.ninstructionmode, ");
                sbCMPoolInstSql.Append("  tblinstructionmode.cinstmodedescription, ");
                sbCMPoolInstSql.Append("  cstatusflag, ");
                // Builds a display code from description, market code and CC id: description X,
                // market M1 and CC id 7 give 'X#M1-7'. OtherMarketCode does the same for the other
                // side through alias B.
                sbCMPoolInstSql.Append("  Trim(A.Cmarkettypedesc)  || '#' || Tbl801pooltopool.Cmarketcode || '-' || Tbl801pooltopool.Cccid As Marketcode, ");
                sbCMPoolInstSql.Append("  trim(B.cmarkettypedesc)  || '#' || tbl801pooltopool.cothermarketcode || '-' || tbl801pooltopool.cothercmbpid as OtherMarketCode, ");
                sbCMPoolInstSql.Append("  tbl801pooltopool.cothercmbpid, ");
                sbCMPoolInstSql.Append("  tbl801pooltopool.cothermarketcode, ");
                sbCMPoolInstSql.Append("  tbl801pooltopool.cothersettlementno, ");
                sbCMPoolInstSql.Append("  rpad(NVL(b.cmarkettypedesc,' '),35,' ') AS cmarkettypedescto, ");
                sbCMPoolInstSql.Append("  Tbl801pooltopool.Cccid, ");
                sbCMPoolInstSql.Append("  Tbl801pooltopool.Cotherccid ");
                sbCMPoolInstSql.Append("FROM tbl801pooltopool, ");
                sbCMPoolInstSql.Append("  tblisin, ");
                // tblmarkettype is joined twice: A describes the instruction's own market code and
                // CC id, and B describes the other market code and CC id.
                sbCMPoolInstSql.Append("  tblmarkettype A, ");
                sbCMPoolInstSql.Append("  tblmarkettype B, ");
                sbCMPoolInstSql.Append("  tblinstructionmode ");
                sbCMPoolInstSql.Append(string.Format(" WHERE tbl801pooltopool.nfirmnumber      ={0} ", user.FirmNumber));
                sbCMPoolInstSql.Append("AND tbl801pooltopool.cisincode        =tblisin.cisincode ");
                // The (+) marks make both market type joins outer joins, so an instruction keeps
                // its row when no market type matches. The ISIN and instruction mode joins are
                // inner and drop rows without a match.
                sbCMPoolInstSql.Append("AND Tbl801pooltopool.Cmarketcode      = a.Cmarketcode(+) ");
                sbCMPoolInstSql.Append("AND Tbl801pooltopool.Cccid            = a.Cccid(+) ");
                sbCMPoolInstSql.Append("AND Tbl801pooltopool.Cothermarketcode = b.Cmarketcode(+) ");
                sbCMPoolInstSql.Append("AND Tbl801pooltopool.Cotherccid       = b.Cccid(+) ");
                sbCMPoolInstSql.Append("AND TBL801POOLTOPOOL.NINSTRUCTIONMODE = TBLINSTRUCTIONMODE.NINSTRUCTIONMODE ");
                sbCMPoolInstSql.AppendFormat(" AND NSERIALNO = {0} and CSERIALNOPFX = '{1}' ", vModCMPoolTransferInstruction.SLIPNO,dalClientCombinedInstructions.getPerfix(vModCMPoolTransferInstruction.CSERIALNOPFX));
                // Keeps only rows whose CCMID is null or blank; Oracle turns the trim of an
                // all-space value into null, and NVL maps it to a single space.
                sbCMPoolInstSql.Append(" AND NVL(trim(CCCMID), ' ') = ' '");
                // Branch logins get an extra condition from GetBranchQuery on tbl801pooltopool,
                // while other users see all of the firm's matching rows.
                if (user.IsBranchLogin) sbCMPoolInstSql.Append(GetBranchQuery("tbl801pooltopool"));
                DbCommand dBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbCMPoolInstSql));
                ds = CurrentDatabase.ExecuteDataSet(dBCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Sends the instruction to dpnsdl.SP_INSTPOOLTOPOOLCM, with CACTION choosing the
        /// operation, and returns the procedure's Oresult text trimmed.
        /// </summary>
        public string SaveCMPoolTransferInstruction(modCMPoolTransferInstruction vModCMPoolTransferInstruction)
        {
            string result = string.Empty;
            try
            {
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_INSTPOOLTOPOOLCM");
                // Oresult is declared as an output text of up to 5000 characters and is read back
                // after the call.
                CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "Imuact", DbType.AnsiString, vModCMPoolTransferInstruction.CACTION);
                CurrentDatabase.AddInParameter(cmd, "Infirmnumber", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "Inserialno", DbType.Int32, vModCMPoolTransferInstruction.SLIPNO);
                CurrentDatabase.AddInParameter(cmd, "Icclientboid", DbType.AnsiString, vModCMPoolTransferInstruction.CCLIENTBOID);
                // Both dates go to the procedure as strings formatted with the pattern dd/MM/yyyy
                // (day first), not as date values.
                CurrentDatabase.AddInParameter(cmd, "Idissuedate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vModCMPoolTransferInstruction.ISSUEDATE));
                CurrentDatabase.AddInParameter(cmd, "Idexecutiondate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vModCMPoolTransferInstruction.EXECUTIONDATE));
                CurrentDatabase.AddInParameter(cmd, "Icusername", DbType.AnsiString, user.LoginName);
                CurrentDatabase.AddInParameter(cmd, "Icfilename", DbType.AnsiString, vModCMPoolTransferInstruction.CFILENAME);
                CurrentDatabase.AddInParameter(cmd, "Icfiledirectory", DbType.AnsiString, user.DBFileDirectory);
                CurrentDatabase.AddInParameter(cmd, "Itranno", DbType.Int32, vModCMPoolTransferInstruction.NTRANCTIONNOEDIT);
                CurrentDatabase.AddInParameter(cmd, "Iinstructionmode", DbType.Int32, vModCMPoolTransferInstruction.INSTRUCTIONMODEID);
                // Entry method is always 0 for saves made through this method.
                CurrentDatabase.AddInParameter(cmd, "Inentrymethod", DbType.Int32, 0);
                CurrentDatabase.AddInParameter(cmd, "ICSERIALNOPFX", DbType.AnsiString, dalClientCombinedInstructions.getPerfix(vModCMPoolTransferInstruction.CSERIALNOPFX));
                // Helper.BeginTran receives the command and a callback that reads Oresult, and its
                // return value becomes result.
                result = Helper.BeginTran(CurrentDatabase, cmd, () =>
                {
                    result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                    return result;
                });



            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // result starts empty, so an exception thrown before any assignment returns an empty
            // string.
            return result.Trim();
        }

        #endregion
    }
}
