/*
 * Reads and saves pool-to-pool instructions for a slip number. getSerialNoDetail finds the client
 * whose 'ST'-tagged slip book covers the slip, along with status and balance figures from database
 * functions. getPoolToPoolInstructionDetail loads any instruction already saved for that slip.
 * SavePoolToPoolInstruction sends the instruction to one stored procedure and returns its trimmed
 * text result. The firm number, login name and file directory all come from the user given to the
 * constructor.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using Model.Transactions;
using Model.User;
namespace DataAccessLayer.Transactions
{
    /// <summary>
    /// Data access for pool-to-pool instructions. The class is sealed, and all its state comes from
    /// the user passed to the base class.
    /// </summary>
    public sealed class dalPoolToPoolInstruction : DALBase
    {
        public dalPoolToPoolInstruction(modUsers oUser) : base(oUser) { }

        /// <summary>
        /// Finds the client whose 'ST' slip book range contains the slip number and returns status,
        /// balance and last-activity columns for that client. An empty table means no such book
        /// exists for the firm.
        /// </summary>
        public DataTable getSerialNoDetail(modPoolToPoolInstruction vModPoolToPoolInstruction)
        {
            DataSet DS = null;
            StringBuilder SQL = new StringBuilder();

            try
            {
                SQL.Append(" SELECT TBLCLIENTCHQ.CCLIENTBOID, ");
                // Each FNCHKVALUE call takes a key, the firm number and the BO id, and returns one
                // value per row. The keys used are 'Clmast', 'Dormant', 'ClStatus', 'LastTran' and
                // 'LastBill'.
                SQL.Append("   DPNSDL.FNCHKVALUE('Clmast',TBLCLIENTCHQ.NFIRMNUMBER,TBLCLIENTCHQ.CCLIENTBOID) AS CCLIENTNAME, ");
                SQL.Append("   NCUSTOMERSTATUSCODE, ");
                // The slip number is formatted into the FN_GETINSTDET calls as well as the WHERE
                // clause. Only the fifth and sixth arguments differ between the three calls.
                SQL.Append(string.Format("   DPNSDL.FN_GETINSTDET(TBLCLIENTCHQ.NFIRMNUMBER,TBLCLIENTCHQ.CCLIENTBOID,{0},'N',1,'','') CTOTALQUANTITY, ", vModPoolToPoolInstruction.SLIPNO));
                SQL.Append(string.Format("   DPNSDL.FN_GETINSTDET(TBLCLIENTCHQ.NFIRMNUMBER,TBLCLIENTCHQ.CCLIENTBOID,{0},'N',TBLCLIENTCHQ.NFIRMNUMBER,TO_CHAR(SYSDATE,'dd/mm/yyyy'),'') AS NFINANCIALBALANCE, ", vModPoolToPoolInstruction.SLIPNO));
                SQL.Append("   DPNSDL.FNCHKVALUE('Dormant',TBLCLIENTCHQ.NFIRMNUMBER,TBLCLIENTCHQ.CCLIENTBOID) AS CDORMANT, ");
                SQL.Append("   DPNSDL.FNCHKVALUE('ClStatus',TBLCLIENTCHQ.NFIRMNUMBER,TBLCLIENTCHQ.CCLIENTBOID) AS CCLSTATUS, ");
                SQL.Append("   DPNSDL.FNCHKVALUE('LastTran',TBLCLIENTCHQ.NFIRMNUMBER,TBLCLIENTCHQ.CCLIENTBOID) AS CLASTTRAN, ");
                SQL.Append("   DPNSDL.FNCHKVALUE('LastBill',TBLCLIENTCHQ.NFIRMNUMBER,TBLCLIENTCHQ.CCLIENTBOID) AS CLASTBILL, ");
                SQL.Append(string.Format("   DPNSDL.FN_GETINSTDET(TBLCLIENTCHQ.NFIRMNUMBER,TBLCLIENTCHQ.CCLIENTBOID,{0},'N',3,TO_CHAR(SYSDATE,'dd/mm/yyyy'),'') As CLastInstructionDate ", vModPoolToPoolInstruction.SLIPNO));
                // The join to TBLCLDETAILS on firm and BO id means a client without a details row
                // is left out.
                SQL.Append(" FROM TBLCLIENTCHQ, ");
                SQL.Append("   TBLCLDETAILS ");
                SQL.Append(string.Format(" WHERE TBLCLIENTCHQ.NFIRMNUMBER      ={0} ", this.user.FirmNumber));
                SQL.Append(" AND TBLCLIENTCHQ.NFIRMNUMBER        = TBLCLDETAILS.NFIRMNUMBER ");
                SQL.Append(" AND TBLCLIENTCHQ.CCLIENTBOID        = TBLCLDETAILS.CCLIENTBOID ");
                // The range check matches the POA version: a start of 500 and a total of 50 cover
                // slips 500 to 549.
                SQL.Append(string.Format(" AND NSTARTCHEQUENO                 <= {0}", vModPoolToPoolInstruction.SLIPNO));
                SQL.Append(string.Format(" AND NSTARTCHEQUENO+NTOTALCHEQUES-1 >= {0}", vModPoolToPoolInstruction.SLIPNO));
                // The book tag is fixed to 'ST', so this query takes no bind parameters.
                SQL.Append(" AND TBLCLIENTCHQ.CSLIPBOOKTAG       = 'ST' ");

                // Every value in this command is already literal text, so no parameters are added
                // before it runs.
                DbCommand oCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(SQL));
                DS = CurrentDatabase.ExecuteDataSet(oCommand);
            }
            catch (Exception ex)
            { Helper.SendException(ex); }
            return DS.Tables[0];
        }

        /// <summary>
        /// Loads the pool-to-pool instruction for the slip, with ISIN company name, market
        /// description and instruction-mode description. Rows are filtered by firm, slip number,
        /// branch and a non-blank CCCMID.
        /// </summary>
        public DataTable getPoolToPoolInstructionDetail(modPoolToPoolInstruction vModPoolToPoolInstruction)
        {
            DataSet DS = null;
            StringBuilder SQL = new StringBuilder();

            try
            {
                SQL.Append("SELECT nserialno, ");
                SQL.Append("  cclientboid, ");
                SQL.Append("  tbl801pooltopool.cmarketcode, ");
                SQL.Append("  csettlementno, ");
                SQL.Append("  ddateofissue, ");
                SQL.Append("  dexecutiondate, ");
                SQL.Append("  tbl801pooltopool.cisincode, ");
                SQL.Append("  ccompanyname, ");
                SQL.Append("  nquantity, ");
                SQL.Append("  NVL(cinstructionreferenceno,' ') AS cinstructionreferenceno, ");
                // A missing market type gives a single space, which is then padded to 35
                // characters, so the column never comes back null.
                SQL.Append("  rpad(NVL(A.cmarkettypedesc,' '),35,' ') AS cmarkettypedesc, ");
                SQL.Append("  NTRANSACTION, ");
                SQL.Append("  Cccmid, ");
                SQL.Append("  tbl801pooltopool.ninstructionmode, ");
                SQL.Append("  tblinstructionmode.cinstmodedescription, ");
                SQL.Append("  cstatusflag, ");
                SQL.Append("  Tbl801pooltopool.Cccid ");
                SQL.Append("FROM tbl801pooltopool, ");
                SQL.Append("  tblisin, ");
                SQL.Append("  tblmarkettype A, ");
                SQL.Append("  tblinstructionmode ");
                SQL.Append(string.Format(" WHERE tbl801pooltopool.nfirmnumber      ={0} ", this.user.FirmNumber));
                SQL.Append("AND tbl801pooltopool.cisincode        =tblisin.cisincode ");
                // The Oracle (+) markers make market type an outer join, so an instruction with no
                // matching market code and ccid is still returned.
                SQL.Append("AND Tbl801pooltopool.Cmarketcode      = a.Cmarketcode(+) ");
                SQL.Append("AND Tbl801pooltopool.Cccid            = a.Cccid(+) ");
                // The instruction mode is an inner join, so a row whose mode has no
                // TBLINSTRUCTIONMODE entry is dropped.
                SQL.Append("AND TBL801POOLTOPOOL.NINSTRUCTIONMODE = TBLINSTRUCTIONMODE.NINSTRUCTIONMODE ");
                SQL.Append(string.Format(" AND NSERIALNO = {0}", vModPoolToPoolInstruction.SLIPNO));
                if (this.user.IsBranchLogin)
                    SQL.Append(GetBranchQuery("TBL801POOLTOPOOL"));
                // Rows whose CCCMID is null, empty or only spaces are excluded, because NVL and
                // trim both reduce them to a single space.
                SQL.Append(" AND NVL(trim(CCCMID), ' ') != ' '");

                DbCommand oCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(SQL));
                DS = CurrentDatabase.ExecuteDataSet(oCommand);
            }
            catch (Exception ex)
            { Helper.SendException(ex); }
            return DS.Tables[0];
        }

        /// <summary>
        /// Saves a pool-to-pool instruction through dpnsdl.SP_INSTPOOLTOPOOL and returns its
        /// trimmed Oresult text.
        /// </summary>
        public String SavePoolToPoolInstruction(modPoolToPoolInstruction vModPoolToPoolInstruction)
        {
            string result = string.Empty;
            // Failures inside the try are passed to Helper.SendException. result starts as an
            // empty string, so a caught failure returns "".
            try
            {
                DbCommand cmd = this.CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_INSTPOOLTOPOOL");
                this.CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
                this.CurrentDatabase.AddInParameter(cmd, "Imuact", DbType.AnsiString, vModPoolToPoolInstruction.CACTION);
                this.CurrentDatabase.AddInParameter(cmd, "Infirmnumber", DbType.Int32, this.user.FirmNumber);
                // The slip number is sent as Int32 here, whereas the POA save sends it as Int64.
                this.CurrentDatabase.AddInParameter(cmd, "Inserialno", DbType.Int32, vModPoolToPoolInstruction.SLIPNO);
                this.CurrentDatabase.AddInParameter(cmd, "Icclientboid", DbType.AnsiString, vModPoolToPoolInstruction.CCLIENTBOID);
                // The {0:dd/MM/yyyy} format sends both dates as day/month/year text.
                this.CurrentDatabase.AddInParameter(cmd, "Idissuedate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vModPoolToPoolInstruction.ISSUEDATE));
                this.CurrentDatabase.AddInParameter(cmd, "Idexecutiondate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vModPoolToPoolInstruction.EXECUTIONDATE));
                this.CurrentDatabase.AddInParameter(cmd, "Icusername", DbType.AnsiString, this.user.LoginName);
                this.CurrentDatabase.AddInParameter(cmd, "Icfilename", DbType.AnsiString, vModPoolToPoolInstruction.CFILENAME);
                this.CurrentDatabase.AddInParameter(cmd, "Icfiledirectory", DbType.AnsiString, this.user.DBFileDirectory);
                this.CurrentDatabase.AddInParameter(cmd, "Itranno", DbType.Int32, vModPoolToPoolInstruction.NTRANCTIONNOEDIT);
                this.CurrentDatabase.AddInParameter(cmd, "Iinstructionmode", DbType.Int32, vModPoolToPoolInstruction.INSTRUCTIONMODEID);
                // The entry method is always sent as 0 and is not taken from the model.
                this.CurrentDatabase.AddInParameter(cmd, "Inentrymethod", DbType.Int32, 0);
                // BeginTran receives a callback that reads Oresult from the command, and
                // BeginTran's return value becomes result.
                result = Helper.BeginTran(CurrentDatabase, cmd, () =>
                {
                    result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                    return result;
                });
            }
            catch (Exception ex)
            { Helper.SendException(ex); }
            // Trimming removes the padding from the fixed-size output buffer before the text goes
            // back to the caller.
            return result.Trim();
        }
    }
}
