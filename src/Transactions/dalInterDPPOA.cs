/*
 * Looks up and saves inter-depository instruction slips, limited to records flagged with
 * Cgiventopoa or cpoa set to 'Y'. getSerialnoDetail finds the slip book whose number range
 * contains a slip number. getSerailDetailEdit reloads the instruction lines already saved under
 * that slip for editing. ConfigInterDPPOA passes the instruction to the dpnsdl.sp_instidpoa
 * procedure and returns its message. Both queries are scoped by the firm number of the user handed
 * to the constructor, and both normalise the two-character serial prefix the same way before
 * binding it.
 */
using System;
using System.Data;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using Model.User;
using Model.Transactions;


namespace DataAccessLayer.Transactions
{
    /// <summary>
    /// Data access over the user given to DALBase; the methods read that user's FirmNumber,
    /// IsBranchLogin and DBFileDirectory when building SQL and procedure calls.
    /// </summary>
    public class dalInterDPPOA : DALBase
    {
        #region Constructor

        public dalInterDPPOA(modUsers user)
            : base(user)
        { }
        #endregion

        #region Logic Method


        /// <summary>
        /// Get Slip No Detail
        /// </summary>
        /// <param name="mmodInterDepositoryInstructions"></param>
        /// <returns></returns>
        /// 
        public DataTable getSerialnoDetail(modInterDepositoryInstructions mmodInterDepositoryInstructions)
        {
            // Returns the slip books of this firm whose cheque range contains SLIPNO and whose
            // prefix matches. Only books given out with Cgiventopoa = 'Y' and tagged 'N' or 'LN'
            // are returned, with the client name supplied by Fnchkvalue('POANAME', ...).
            DataSet ds = null;
        
            try
            {
                StringBuilder strQuery = new StringBuilder();
               
                strQuery.Append(" Select Tblclientchq.Cclientboid, ");
                strQuery.Append(" Dpnsdl.Fnchkvalue('POANAME', Nfirmnumber, Tblclientchq.Cclientboid) As Cclientname, ");
                strQuery.Append(" Tblclientchq.Cslipbooktag,Tblclientchq.Dissuedon,Tblclientchq.cserialnopfx");
                strQuery.Append(" From Tblclientchq ");
                // The firm number and slip number are formatted into the SQL text, while the
                // prefix is bound as the :pfx parameter.
                strQuery.AppendFormat(" Where Tblclientchq.Nfirmnumber = {0}", user.FirmNumber);

                // On the server an all-blank prefix trims to null, Nvl turns it into one space,
                // and Rpad widens or cuts it to two characters. So blank input matches a stored
                // prefix of two spaces, and 'A' matches 'A '.
                strQuery.Append(" And Cserialnopfx = Rpad(Nvl(trim(:pfx), ' '), 2, ' ')");

                // Together with the next condition this keeps books whose range covers the slip. A
                // book starting at 1001 with 50 cheques covers 1001 to 1001 + 50 - 1 = 1050, so
                // slip 1050 matches and 1051 does not.
                strQuery.AppendFormat(" And Nstartchequeno <= {0} ", mmodInterDepositoryInstructions.SLIPNO);
                strQuery.AppendFormat(" And Nstartchequeno + Ntotalcheques - 1 >= {0} ", mmodInterDepositoryInstructions.SLIPNO);
                strQuery.Append("   And Tblclientchq.Cgiventopoa = 'Y' and Tblclientchq.Cslipbooktag in('N','LN')");
               DbCommand oCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQuery));
                // The client side normalises the prefix too: null or whitespace becomes two
                // spaces, and anything else is trimmed and padded to two, so ' B' is sent as 'B '.
                // PadRight never shortens, so a longer prefix is sent whole and is then cut by
                // Rpad in the SQL.
                CurrentDatabase.AddInParameter(oCommand, "pfx", DbType.AnsiString, string.IsNullOrWhiteSpace(mmodInterDepositoryInstructions.CSERIALNOPFX)? "".PadRight(2): mmodInterDepositoryInstructions.CSERIALNOPFX.Trim().PadRight(2));

                ds = CurrentDatabase.ExecuteDataSet(oCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // Only the first table of the DataSet is returned; an empty table means no flagged
            // slip book covers the number.
            return ds.Tables[0];
        }//end getSerialnoDetail
        /// <summary>
        /// Get target Client Information during inter depository edit
        /// </summary>
        /// <param name="modInterDepositoryInstructions"></param>
        /// <returns></returns>
        public DataTable getSerailDetailEdit(modInterDepositoryInstructions modInterDepositoryInstructions)
        {
            // Loads the saved lines of one slip: Tbl925interdepository rows for this firm, slip
            // number and prefix with cpoa = 'Y'. These are joined to the ISIN, market-type and
            // instruction-mode tables and ordered by Nsubtransaction.
            DataSet ds = null;
            try
            {
                StringBuilder strQuery = new StringBuilder();
               
                // Every fragment begins or ends with a tab or space, so the appended pieces stay
                // separate tokens once joined into one statement.
                strQuery.Append("	SELECT Nserialno, Cclientboid, Ctransferreason, Ntransferreasoncode, Tbl925interdepository.Cmarketcode, Csettlementno, Ddateofissue,");
                strQuery.Append("	Dpnsdl.Fnchkvalue('Clmast', Tbl925interdepository.Nfirmnumber, Tbl925interdepository.Cclientboid) AS Cclientname,");
                strQuery.Append("	       Dexecutiondate, Tbl925interdepository.Cisincode, Ccompanyname, Nquantity,	");
                strQuery.Append("	       Nvl(Cinstructionreferenceno, ' ') as Cinstructionreferenceno, Rpad(Nvl(a.Cmarkettypedesc, ' '), 35, ' ') as Cmarkettypedesc, Ntransaction,");
                strQuery.Append("	       Ctargetclientid, Tbl925interdepository.Ninstructionmode,	");
                strQuery.Append("	       Tblinstructionmode.Cinstmodedescription, Cstatusflag,	");
                strQuery.Append("	       Dinstdatetime as EntryDate, Cothersettlement,	");
                strQuery.Append("	       Tbl925interdepository.Cccid,a.cmarkettypedesc,ctargetclientid,	");
                strQuery.Append("	       Tbl925interdepository.Nconsideration,	");
                // finalMarketCode is the trimmed market description, '#', market code, '-', CCID,
                // e.g. 'DESC#01-12'; getsettlement splits this shape back into market code and
                // CCID.
                strQuery.Append("        trim(a.cmarkettypedesc) || '#' || tbl925interdepository.cmarketcode || '-' || tbl925interdepository.cccid as finalMarketCode");
                strQuery.Append("	  FROM Tbl925interdepository, Tblisin, Tblmarkettype a, Tblinstructionmode" + "\t");
                strQuery.Append("	 WHERE Tbl925interdepository.Nfirmnumber = " + user.FirmNumber);
                strQuery.Append("	       AND Tbl925interdepository.Cisincode = Tblisin.Cisincode	");
                // The (+) marks Tblmarkettype as the optional side of the join, so a line with no
                // matching market code and CCID still appears. Its Cmarkettypedesc then becomes 35
                // spaces through Nvl and Rpad, and finalMarketCode starts with '#'.
                strQuery.Append("	       AND a.Cmarketcode(+) = Tbl925interdepository.Cmarketcode	");
                strQuery.Append("	       AND a.Cccid(+) = Tbl925interdepository.Cccid	");
                strQuery.Append("	       AND Tbl925interdepository.Ninstructionmode = Tblinstructionmode.Ninstructionmode	");

                // Here the prefix is compared with Cserialnopfx directly, without server-side
                // Rpad, so the bound value must already be two characters long.
                strQuery.AppendFormat("  AND Nserialno = {0} and Cserialnopfx = :pfx and cpoa='Y'", modInterDepositoryInstructions.SLIPNO);

                // The branch restriction from GetBranchQuery has to be appended before ORDER BY so
                // that it stays inside the WHERE clause.
                if (user.IsBranchLogin) strQuery.Append(GetBranchQuery("Tbl925interdepository"));
                strQuery.Append("	 ORDER BY Nsubtransaction	");
                // Prepare a native DBCommand using a standard SQL statement
                DbCommand oCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQuery));
                CurrentDatabase.AddInParameter(oCommand, "pfx", DbType.AnsiStringFixedLength, string.IsNullOrWhiteSpace(modInterDepositoryInstructions.CSERIALNOPFX)? "".PadRight(2): modInterDepositoryInstructions.CSERIALNOPFX.Trim().PadRight(2));

                // Execute the command and store the results in a DataSet
                ds = CurrentDatabase.ExecuteDataSet(oCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }//end getSerailDetailEdit
        #region Inter Depository Instructions
        public string ConfigInterDPPOA(modInterDepositoryInstructions mmodInterDepositoryInstructions)
        {
            string Result = string.Empty;
            DbCommand cmd = null;
           
                // Builds the call to dpnsdl.sp_instidpoa. CACTION is the action code, and the
                // procedure's message comes back through the ORESULT output parameter, sized for
                // up to 5000 characters.
                cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_instidpoa");
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.String, mmodInterDepositoryInstructions.CACTION);
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
                 // The prefix is passed exactly as received, not trimmed or padded as in the two
                 // queries above.
                 CurrentDatabase.AddInParameter(cmd, "ICSERIALNOPFX", DbType.String, mmodInterDepositoryInstructions.CSERIALNOPFX);
                CurrentDatabase.AddInParameter(cmd, "INSERIALNO", DbType.Int64, mmodInterDepositoryInstructions.SLIPNO);
                // The slip book tag is fixed to 'N' and the entry method below to 1 on every call.
                CurrentDatabase.AddInParameter(cmd, " ICSLIPBOOKTAG", DbType.String, "N");
                CurrentDatabase.AddInParameter(cmd, "ICPOAID", DbType.String, mmodInterDepositoryInstructions.CCLIENTBOID);
                // Issue and execution dates are sent as dd/MM/yyyy text rather than as date
                // parameters.
                CurrentDatabase.AddInParameter(cmd, "IDISSUEDATE", DbType.String, mmodInterDepositoryInstructions.ISSUEDATE.ToString("dd/MM/yyyy"));
                CurrentDatabase.AddInParameter(cmd, "IDEXECUTIONDATE", DbType.String, mmodInterDepositoryInstructions.EXECUTIONDATE.ToString("dd/MM/yyyy"));
                CurrentDatabase.AddInParameter(cmd, "ICFILENAME", DbType.String, mmodInterDepositoryInstructions.CFILENAME); 
                CurrentDatabase.AddInParameter(cmd, "icfiledirectory", DbType.String, user.DBFileDirectory);
                CurrentDatabase.AddInParameter(cmd, "ITRANNO", DbType.Int32, mmodInterDepositoryInstructions.NTRANCTIONNOEDIT);
                CurrentDatabase.AddInParameter(cmd, "IINSTRUCTIONMODE", DbType.String, mmodInterDepositoryInstructions.INSTRUCTIONMODEID);
                CurrentDatabase.AddInParameter(cmd, "INENTRYMETHOD", DbType.Int32, 1);
                CurrentDatabase.AddInParameter(cmd, "ictransferreasoncode", DbType.String, Convert.ToString(mmodInterDepositoryInstructions.NTRANSFERREASONCODE));
                CurrentDatabase.AddInParameter(cmd, "ictransferreason", DbType.String, mmodInterDepositoryInstructions.CTRANSFERREASON);
                CurrentDatabase.AddInParameter(cmd, "inconsideration", DbType.Double, mmodInterDepositoryInstructions.CONSIDARATIONAMOUNT);
                CurrentDatabase.AddInParameter(cmd, "iccdslclientcode", DbType.String, mmodInterDepositoryInstructions.CCDSLCLIENTID);
                // BeginTran receives the database, the command and a callback that reads the
                // ORESULT value; whatever BeginTran returns becomes Result.
                Result = Helper.BeginTran(CurrentDatabase, cmd, () =>
                    {
                        Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                        return Result;
                    });
                // A message that ExceptionFormating.HasError flags is handed to
                // ExceptionFormating.SendException before the method goes on.
                if (Model.ExceptionFormating.HasError(Result)) Model.ExceptionFormating.SendException(Result);
            // The message is returned with surrounding whitespace removed, which strips padding
            // from the 5000-character output buffer.
            return Result.Trim();
        }//end ConfigInterDPPOA
        #endregion

        #endregion Logic Method
    }
}
