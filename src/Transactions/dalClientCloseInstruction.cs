/*
 * Looks up client-close data for one client BOID and saves a client-close instruction, using
 * Oracle SQL through the Enterprise Library database object inherited from DALBase. Each of the
 * four read methods works the same way: it builds one SELECT with the user's firm number written
 * into the text and the BOID bound as :CCLIENTBOID. For branch logins it appends GetBranchQuery's
 * filter, runs the query into a DataSet and returns the first table. getOnMarket and getOffMarket
 * read the same off-market table and split its rows by market code '00'.
 * SaveClientCloseInstruction sends the model's fields, the firm number and the user's file
 * directory to a stored procedure and returns its trimmed output message.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model;
using Model.Transactions;
using Model.User;

namespace DataAccessLayer.Transactions
{
    /// <summary>
    /// This is the data access layer for all the instructions - slip.
    /// This data access layer is responsible for 
    /// 1. Getting the boid details on enter of boid
    /// 2. Getting the on market and off market details for those marked as close out.
    /// </summary>
    public sealed class dalClientCloseInstruction : DALBase
    {

        #region Constructor

        /// <summary>
        /// Passes the user model to DALBase; the user's FirmNumber, IsBranchLogin and
        /// DBFileDirectory, used as user below, shape every query and the save call.
        /// </summary>
        public dalClientCloseInstruction(modUsers oUser)
            : base(oUser)
        { 
        }

        #endregion
        /// <summary>
        /// This function is used to get the Boid Details. This is to verify whether the
        /// client BOID is valid for this instruction.
        /// CONNECTION PARAMETERS...............
        /// SERVER CONNECTION
        /// PROCEDURE
        /// INPUT PARAMETERS
        /// </summary>
        /// <param name="strID">Client BOID</param>
        /// <returns>Boid Details</returns>
        public DataTable getBOIDDetail(modClientCloseInstruction vClientCloseInstruction)
        {
            DataSet objDs = null;
            System.Text.StringBuilder sSQLCmd = new System.Text.StringBuilder();
           
            
            try
            {
                // Besides BOID and name, each status column comes from Dpnsdl.Fnchkvalue, called
                // with a label, the firm number and the row's own Cclientboid.
                sSQLCmd.Append("SELECT Cclientboid,Cclientname,");
                sSQLCmd.AppendFormat("Dpnsdl.Fnchkvalue('StatusCode', {0}, Cclientboid) as CStatusCode,", user.FirmNumber);
                // These are constant columns, so callers reading noofinstandtotqty and ndpfinance
                // get '0~0' and 0 from this query.
                sSQLCmd.Append("'0~0' AS noofinstandtotqty,0 AS ndpfinance,");
                sSQLCmd.AppendFormat("Dpnsdl.Fnchkvalue('Dormant', {0}, Cclientboid) AS CDormant,", user.FirmNumber);
                sSQLCmd.AppendFormat("Dpnsdl.Fnchkvalue('ClStatus', {0}, Cclientboid) AS CStatus,", user.FirmNumber);
                sSQLCmd.AppendFormat("Dpnsdl.Fnchkvalue('LastTran', {0}, Cclientboid) AS CLastTran,", user.FirmNumber);
                sSQLCmd.AppendFormat("Dpnsdl.Fnchkvalue('LastBill', {0}, Cclientboid) AS CLastBill,", user.FirmNumber);
                // A non-blank CLDCONNECTION selects Fn_Getldfinance with the firm number (used
                // twice through {0}), the client's 'LD Code' lookup, today's date as dd/mm/yyyy
                // and 1; a null, empty or whitespace value gives a literal 0. Both branches name
                // the column nldfinance and close the select list, since the line above ends with
                // a comma.
                if (!string.IsNullOrWhiteSpace(vClientCloseInstruction.CLDCONNECTION))
                    sSQLCmd.AppendFormat("  Dpnsdl.Fn_Getldfinance({0}, Dpnsdl.Fnchkvalue('LD Code', {0}, Cclientboid),TO_CHAR(SYSDATE, 'dd/mm/yyyy'), 1) as nldfinance", user.FirmNumber);
                else
                    sSQLCmd.Append("  0 as nldfinance ");
                // The firm number is concatenated into the text, while the BOID stays a bind
                // variable filled in by AddInParameter below.
                sSQLCmd.Append("  FROM Tblclmast " +
                               " WHERE Nfirmnumber = " + user.FirmNumber +
                               " AND Cclientboid   = :CCLIENTBOID");
                // The branch filter is appended after the last WHERE condition, so it narrows the
                // rows already matched by firm and BOID.
                if (user.IsBranchLogin)
                    sSQLCmd.Append(GetBranchQuery("Tblclmast"));

                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(System.Convert.ToString(sSQLCmd));
                // The parameter name is the placeholder without its colon; DbType.AnsiString sends
                // the BOID as a non-Unicode string.
                CurrentDatabase.AddInParameter(cmd, "CCLIENTBOID", DbType.AnsiString, vClientCloseInstruction.CCLIENTBOID);
                objDs = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // The single SELECT yields one result set, which becomes table 0 of the DataSet.
            return objDs.Tables[0];
        }

        /// <summary>
        /// To get the On Market Details for the given client Boid
        /// CONNECTION PARAMETERS...............
        /// SERVER CONNECTION
        /// SELECT
        /// INPUT PARAMETERS
        /// Firm Number
        /// Client Boid
        /// </summary>
        /// <param name="strBoid">Client Boid</param>
        /// <returns> DataTable </returns>
        public DataTable getOnMarket(modClientCloseInstruction vmodClientCloseInstruction)
        {
            DataSet objDs = null;
            System.Text.StringBuilder sSQLCmd = new System.Text.StringBuilder();
           
            try
            {

                // Fragments begin and end with tab characters that separate the appended pieces.
                // Rpad pads the market type description to 35 characters. The market column joins
                // Cccid, '#', market code, '-' and description; for example Cccid X, code 01 and
                // description N give "X#01-N".
                sSQLCmd.Append("	SELECT Nserialno, Cclientboid, Tbl904offmarket.Cmarketcode,Tbl904offmarket.NINSTRUCTIONMODE,	");
                sSQLCmd.Append("	       Rpad(Tblmarkettype.Cmarkettypedesc, 35, ' ') AS Cmarkettypedesc, Csettlementno, Ddateofissue,To_Char(Dinstdatetime, 'dd/mm/yyyy hh24:mi:ss') as EntryDate,	");
                sSQLCmd.Append("	       Dexecutiondate, Tbl904offmarket.Cisincode, Ccompanyname, Nquantity, Ntransaction, Cotherdpid,	");
                sSQLCmd.Append("	       Cbpname, Tbl904offmarket.Cccid,Tbl904offmarket.Cccid || '#' || Tbl904offmarket.Cmarketcode || '-' || Cmarkettypedesc  as market  ");
                // The tables are joined through the WHERE conditions that follow, not with JOIN
                // syntax.
                sSQLCmd.Append("	  FROM Tbl904offmarket, Tblisin, Tblmarkettype, Tblbpmast	");
                sSQLCmd.Append("	  WHERE Tbl904offmarket.Nfirmnumber = " + user.FirmNumber + "	");
                // On-market rows are those with a market code other than '00' and status 'A',
                // matched to a market type on both code and Cccid, with a counterparty whose
                // Tblbpmast role is '01' and with serial number -1.
                sSQLCmd.Append(@"    AND Tbl904offmarket.Cisincode = Tblisin.Cisincode AND
                                   Tbl904offmarket.Cmarketcode = Tblmarkettype.Cmarketcode AND  Tbl904offmarket.Cccid = Tblmarkettype.Cccid and
                                   Tbl904offmarket.Cotherdpid = Tblbpmast.Cbpid AND Tbl904offmarket.Cstatusflag = 'A' AND
                                   Tblbpmast.Cbprole = '01' AND Tbl904offmarket.Cmarketcode != '00' and nserialno = -1 AND 
                                   CCLIENTBOID   = :CCLIENTBOID");



                // The branch filter is applied to Tbl904offmarket, the table that holds the
                // instructions.
                if (user.IsBranchLogin)
                    sSQLCmd.Append(GetBranchQuery("Tbl904offmarket"));

                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(System.Convert.ToString(sSQLCmd));
                CurrentDatabase.AddInParameter(cmd, "CCLIENTBOID", DbType.AnsiString, vmodClientCloseInstruction.CCLIENTBOID);
                objDs = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return objDs.Tables[0];
        }

        /// <summary>
        /// To get the Off Market Details for the given client Boid
        /// CONNECTION PARAMETERS...............
        /// SERVER CONNECTION
        /// SELECT
        /// INPUT PARAMETERS
        /// Firm Number
        /// Client Boid
        /// </summary>
        /// <param name="strBoid">Client Boid</param>
        /// <returns> DataTable </returns>
        public DataTable getOffMarket(modClientCloseInstruction vmodClientCloseInstruction)
        {
            DataSet objDs = null;
            System.Text.StringBuilder sSQLCmd = new System.Text.StringBuilder();
         
            try
            {
                // This query reads the same Tbl904offmarket rows as getOnMarket but omits the
                // market type join and adds Cotherclientboid.
                sSQLCmd.Append("	SELECT Nserialno, Cclientboid, Ddateofissue,Tbl904offmarket.NINSTRUCTIONMODE,Dexecutiondate, Tbl904offmarket.Cisincode, Ccompanyname,	");
                sSQLCmd.Append("	       Nquantity, Ntransaction, Cotherdpid, Cbpname, Cotherclientboid,To_Char(Dinstdatetime, 'dd/mm/yyyy hh24:mi:ss') as EntryDate	");
                sSQLCmd.Append("	  FROM Tbl904offmarket, Tblisin, Tblbpmast	");
                // No space follows the firm number here; the tab that opens the next fragment
                // keeps the SQL tokens apart.
                sSQLCmd.Append("	WHERE Tbl904offmarket.Nfirmnumber =" + user.FirmNumber);
                sSQLCmd.Append("	       AND Tbl904offmarket.Cisincode = Tblisin.Cisincode ");
                sSQLCmd.Append("	       AND Tbl904offmarket.Cotherdpid = Tblbpmast.Cbpid	AND Tblbpmast.Cbprole = '01'");
                sSQLCmd.Append("	       AND Tbl904offmarket.Cstatusflag = 'A'	and nserialno=-1");
                // Market code '00' is the opposite of getOnMarket's != '00' filter, so the two
                // methods split the client's active serial -1 rows between them.
                sSQLCmd.Append("	       AND Tbl904offmarket.Cmarketcode = '00' ");
                sSQLCmd.Append("	       AND CCLIENTBOID   =:CCLIENTBOID");

                if (user.IsBranchLogin)
                    sSQLCmd.Append(GetBranchQuery("Tbl904offmarket"));

                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(System.Convert.ToString(sSQLCmd));
                CurrentDatabase.AddInParameter(cmd, "CCLIENTBOID", DbType.AnsiString, vmodClientCloseInstruction.CCLIENTBOID);
                objDs = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return objDs.Tables[0];
        }

        /// <summary>
        /// Reads the client's active interdepository instructions with serial -1 from
        /// Tbl925interdepository, joined to ISIN, market type (alias a, matched on Cccid and code)
        /// and the instruction mode description.
        /// </summary>
        public DataTable getInterDepository(modClientCloseInstruction vmodClientCloseInstruction)
        {
            
            DataSet objDs = null;
            
            try
            {
                StringBuilder sSQLCmd = new StringBuilder();
                sSQLCmd.Append("	SELECT Nserialno, Cclientboid, Tbl925interdepository.Cmarketcode, Csettlementno, Ddateofissue,	");
                sSQLCmd.Append("	       Dexecutiondate, Tbl925interdepository.Cisincode, Ccompanyname, Nquantity,	");
                // Nvl turns a null reference number into a single space. The padded description
                // column has no alias; the unpadded a.cmarkettypedesc is selected again further on
                // under its own name.
                sSQLCmd.Append("	       Nvl(Cinstructionreferenceno, ' ') as Cinstructionreferenceno, Rpad(Nvl(a.Cmarkettypedesc, ' '), 35, ' '), Ntransaction,	");
                sSQLCmd.Append("	       Ctargetclientid, Tbl925interdepository.Ninstructionmode,	");
                sSQLCmd.Append("	       Tblinstructionmode.Cinstmodedescription, Cstatusflag,	");
                sSQLCmd.Append("	       To_Char(Dinstdatetime, 'dd/mm/yyyy hh24:mi:ss') as EntryDate , Cothersettlement,	");
                sSQLCmd.Append("	       Tbl925interdepository.Cccid,a.cmarkettypedesc, ");
                // This builds the same Cccid#code-description market label as getOnMarket, here
                // from the interdepository table.
                sSQLCmd.Append("	       tbl925interdepository.cccid || '#' || tbl925interdepository.cmarketcode || '-' || a.cmarkettypedesc as market	");
                sSQLCmd.Append("	  FROM Tbl925interdepository, Tblisin, Tblmarkettype a, Tblinstructionmode	");
                sSQLCmd.Append("	 WHERE Tbl925interdepository.Nfirmnumber = " + user.FirmNumber + "	");
                sSQLCmd.Append("	       AND Tbl925interdepository.Cisincode = Tblisin.Cisincode AND	 Tbl925interdepository.Cccid = a.Cccid and ");
                sSQLCmd.Append("	       Tbl925interdepository.Cmarketcode = a.Cmarketcode and nserialno = -1  AND Tbl925interdepository.Cstatusflag = 'A' ");
                sSQLCmd.Append("	       AND  CCLIENTBOID = :CCLIENTBOID 	AND Tbl925interdepository.Ninstructionmode = Tblinstructionmode.Ninstructionmode");

                // The branch filter is applied to Tbl925interdepository.
                if (user.IsBranchLogin)
                    sSQLCmd.Append(GetBranchQuery("Tbl925interdepository"));

                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(System.Convert.ToString(sSQLCmd));
                CurrentDatabase.AddInParameter(cmd, "CCLIENTBOID", DbType.AnsiString, vmodClientCloseInstruction.CCLIENTBOID);
                objDs = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return objDs.Tables[0];
        }
        /// <summary>
        /// To Save the Instruction 
        /// CONNECTION PARAMETERS...............
        /// SERVER CONNECTION
        /// PROCEDURE
        /// INPUT PARAMETERS
        /// </summary>
        /// <param name="vmodClientCloseInstruction">Model.Transactions.modClientCloseInstruction</param>
        /// <returns>Message Form SP</returns>
        public string SaveClientCloseInstruction(modClientCloseInstruction vmodClientCloseInstruction)
        {
            // result starts empty, so the closing Trim still has a string when an exception is
            // caught before any assignment.
            string result = string.Empty;

            try
            {
                // The procedure name is schema-qualified, and every parameter below is added by
                // name to match it.
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_INSTCLIENTCLOSE");
                // The output parameter is sized at 5000, which bounds the message the procedure
                // can return.
                CurrentDatabase.AddOutParameter(cmd, "oresult", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "Imuact",DbType.AnsiString, vmodClientCloseInstruction.CACTION);
                CurrentDatabase.AddInParameter(cmd, "Infirmnumber", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "Inserialno", DbType.Int32, vmodClientCloseInstruction.SLIPNO);
                CurrentDatabase.AddInParameter(cmd, "Icclientboid", DbType.AnsiString, vmodClientCloseInstruction.CCLIENTBOID);
                // Dates go to the procedure as text; in .NET format strings MM is the month and mm
                // would be minutes, so this gives two-digit day and month and a four-digit year.
                CurrentDatabase.AddInParameter(cmd, "Idissuedate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodClientCloseInstruction.ISSUEDATE));
                CurrentDatabase.AddInParameter(cmd, "Idexecutiondate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodClientCloseInstruction.EXECUTIONDATE));
                CurrentDatabase.AddInParameter(cmd, "Iconfilename", DbType.AnsiString, vmodClientCloseInstruction.CCLOSEONMARKETFILENAME);
                // The directory comes from the user model, not the instruction, and goes with the
                // three close file names passed below.
                CurrentDatabase.AddInParameter(cmd, "Icfiledirectory", DbType.AnsiString, user.DBFileDirectory);
                CurrentDatabase.AddInParameter(cmd, "Itranno", DbType.Int32, vmodClientCloseInstruction.NTRANCTIONNOEDIT);
                CurrentDatabase.AddInParameter(cmd, "Iinstructionmode", DbType.AnsiString, vmodClientCloseInstruction.INSTRUCTIONMODEID);
                CurrentDatabase.AddInParameter(cmd, "Icofffilename", DbType.AnsiString, vmodClientCloseInstruction.CCLOSEOFFMARKETFILENAME);
                CurrentDatabase.AddInParameter(cmd, "Icidfilename", DbType.AnsiString, vmodClientCloseInstruction.CCLOSEINTERDEPOSITORYFILENAME);
                // Entry method is always Utilities.EntryMethod.Normal from this method, sent as an
                // Int32.
                CurrentDatabase.AddInParameter(cmd, "Inentrymethod", DbType.Int32, Utilities.EntryMethod.Normal);
                CurrentDatabase.AddInParameter(cmd, "Icdormant", DbType.AnsiString, vmodClientCloseInstruction.CDORMANT);
                CurrentDatabase.AddInParameter(cmd, "itransferreasoncode", DbType.AnsiString, vmodClientCloseInstruction.TRANSFERREASON);
                // Helper.BeginTran receives the database, the command and a callback. The callback
                // reads the Oresult output value and stores it in result as well as returning it;
                // Convert.ToString makes a null value an empty string.
                result = Helper.BeginTran(CurrentDatabase, cmd, () =>
                {
                    result = System.Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                    return result;
                });
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // Trim strips leading and trailing whitespace from the procedure's message before it
            // goes back to the caller.
            return result.Trim();
        }
    }
}
