/*
 * Lists verified instructions (status 'V') that can be unverified, and asks a stored procedure to
 * unverify them. GetUnVerifyInstruction picks a table, file type and column set from the
 * instruction type, limits rows to the user's firm and, for branch logins, to the branch via
 * GetBranchQuery, then adds optional filters on branch code, execution date, maker and serial
 * range before ordering by transaction and subtransaction. GetUnVerifyInstructionResult calls
 * dpnsdl.SP_VERIFY with action "UN", an option number picked from the instruction type, and the
 * user, file name and file directory, returning the trimmed output text. Both methods report
 * exceptions through Helper.SendException and return a fallback value instead of throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

#region

using System.Collections.Generic;
using System.Text;
using Model;
using DataAccessLayer;
using Model.Transactions;
using Model.User;

#endregion

namespace DataAccessLayer
{
    /// <summary>
    /// Provides all the database related actions for unverify transactions
    /// </summary>
    public sealed class dalUnVerifyInstruction : DALBase
    {
        
        /// <summary>
        /// Passes the user to DALBase; user.FirmNumber, IsBranchLogin, LoginName and
        /// DBFileDirectory used below come through that base.
        /// </summary>
        public dalUnVerifyInstruction(modUsers oUser)
            : base(oUser)
        {
        }

        /// <summary>
        /// Method To Get the Instruction Based On Verify Type.
        /// </summary>
        ///<param name="modVerifyInstruction"></param>      
        public DataTable GetUnVerifyInstruction(modVerifyInstruction modVerifyInstruction)
        {            
            DataSet ds = null;
            StringBuilder strQuery = new StringBuilder();
            
            try
            {

                // Each case builds a SELECT whose WHERE clause is left open, with no ORDER BY, so
                // the filters after the switch can be added with " and". A type with no case adds
                // no SELECT, and only the filter and ORDER BY text is built.
                switch (modVerifyInstruction.InstructionType)
                {

                    // Delivery and InstructionReport share one query on tbl906onmarket with file
                    // type 906; it is the only query here that also returns creverify.
                    case Settings.InstructionType.Delivery:
                    case Settings.InstructionType.InstructionReport:
                        // The displayed serial is the prefix followed by the number left-padded
                        // with zeros to ten digits, so prefix "A" and number 42 give
                        // "A0000000042".
                        strQuery.Append("	Select cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, ");
                        strQuery.Append("	cclientboid AS Cclientboid, ");
                        strQuery.Append("	dpnsdl.fnchkvalue('Clmast', nfirmnumber, cclientboid) AS Cclientname, ");
                        strQuery.Append("	dexecutiondate AS Dexecutiondate, ");
                        strQuery.Append("	cisincode AS Cisincode, ");
                        strQuery.Append("	dpnsdl.fnchkvalue('Isin', nfirmnumber, cisincode) As Ccompanyname, ");
                        strQuery.Append("	nquantity AS Nquantity, ");
                        strQuery.Append("	cmarkettypedesc AS Cmarkettypedesc, ");
                        strQuery.Append("	csettlementno AS Csettlementno, ");
                        // A blank verify column is returned for the caller to fill, next to an
                        // unnamed constant 'N' column.
                        strQuery.Append("	' ' As verify, creverify AS creverify, ");
                        strQuery.Append("	'N', ");
                        strQuery.Append("	cChecker AS cchecker, ");
                        strQuery.Append("	ntransaction AS Ntransaction, ");
                        strQuery.Append("	nsubtransaction AS Nsubtransaction, ");
                        strQuery.Append("	ccbmpid AS ccbmpid, ");
                        strQuery.Append("	cmaker AS Cmaker");
                        strQuery.Append("	From tbl906onmarket, tblmarkettype ");
                        // The firm number is concatenated into the SQL text rather than bound as a
                        // parameter.
                        strQuery.Append(" Where tbl906onmarket.nfirmnumber =" + user.FirmNumber);
                        strQuery.Append("	And tbl906onmarket.nfiletype = 906 ");
                        strQuery.Append("	And tbl906onmarket.cstatusflag = 'V' ");
                        strQuery.Append("	And tbl906onmarket.cmarketcode = tblmarkettype.cmarketcode ");
                        strQuery.Append("	And tbl906onmarket.cccid = tblmarkettype.cccid ");
                        // Branch users get an extra condition from GetBranchQuery; the table name
                        // is passed so that condition can refer to this table's columns.
                        if (user.IsBranchLogin)
                            strQuery.Append(this.GetBranchQuery("tbl906onmarket"));

                        break;
                    // Same columns and join as the Delivery query without creverify, but selecting
                    // file type 912.
                    case Settings.InstructionType.BorrowingReport:
                        strQuery.Append("	Select cserialnopfx || Lpad(nserialno,10,'0') as Nserialno , ");
                        strQuery.Append("	cclientboid AS Cclientboid, ");
                        strQuery.Append("	dpnsdl.fnchkvalue('Clmast', nfirmnumber, cclientboid) As Cclientname, ");
                        strQuery.Append("	dexecutiondate AS Dexecutiondate, ");
                        strQuery.Append("	cisincode AS Cisincode, ");
                        strQuery.Append("	dpnsdl.fnchkvalue('Isin', nfirmnumber, cisincode) As Ccompanyname, ");
                        strQuery.Append("	nquantity AS Nquantity, ");
                        strQuery.Append("	cmarkettypedesc AS Cmarkettypedesc, ");
                        strQuery.Append("	csettlementno AS Csettlementno, ");
                        strQuery.Append("	' ' As verify, ");
                        strQuery.Append("	'N', ");
                        strQuery.Append("	cChecker AS cchecker, ");
                        strQuery.Append("	ntransaction AS Ntransaction, ");
                        strQuery.Append("	nsubtransaction AS Nsubtransaction, ");
                        strQuery.Append("	ccbmpid AS ccbmpid, ");
                        strQuery.Append("	cmaker AS Cmaker");
                        strQuery.Append("	From tbl906onmarket, tblmarkettype ");
                        strQuery.Append(" Where tbl906onmarket.nfirmnumber =" + user.FirmNumber);
                        strQuery.Append("	And tbl906onmarket.nfiletype = 912 ");
                        strQuery.Append("	And tbl906onmarket.cstatusflag = 'V' ");
                        strQuery.Append("	And tbl906onmarket.cmarketcode = tblmarkettype.cmarketcode ");
                        strQuery.Append("	And tbl906onmarket.cccid = tblmarkettype.cccid ");
                        if (user.IsBranchLogin)
                            strQuery.Append(this.GetBranchQuery("tbl906onmarket"));
                        break;
                    // CM and direct CM transmissions read tbl904offmarket (file type 904), adding
                    // the other DP and client, the slip-book tag and a transfer reason.
                    case Settings.InstructionType.CMTransmission:
                    case Settings.InstructionType.DirectCMTransmission:

                        strQuery.Append("	  Select cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, ");
                        strQuery.Append("	  cclientboid AS Cclientboid, ");
                        strQuery.Append("	   dpnsdl.fnchkvalue('Clmast', nfirmnumber, cclientboid) As cclientname, ");
                        strQuery.Append("	   dexecutiondate AS Dexecutiondate, ");
                        strQuery.Append("	   cisincode AS Cisincode, ");
                        strQuery.Append("	   dpnsdl.fnchkvalue('Isin', nfirmnumber, cisincode) As Ccompanyname, ");
                        strQuery.Append("	   nquantity AS Nquantity, ");
                        strQuery.Append("	   CMARKETTYPEDESC AS Cmarkettypedesc, ");
                        strQuery.Append("	  CSETTLEMENTNO AS Csettlementno, ");
                        strQuery.Append("	   COTHERDPID AS cotherdpid, ");
                        strQuery.Append("	   ' ' As verify, ");
                        strQuery.Append("	    cChecker AS cchecker,");
                        strQuery.Append("	   ntransaction AS Ntransaction, ");
                        strQuery.Append("	    nsubtransaction AS Nsubtransaction,");
                        strQuery.Append("	    COTHERCLIENTBOID AS cotherclientboid,");
                        strQuery.Append("	    cmaker AS Cmaker,");
                        strQuery.Append("	    cslipbooktag AS cslipbooktag ,");
                        // Reason code 99 shows the free-text Ctransferreason; any other code shows
                        // the lookup's description, so code 99 with text "Gift" gives "Gift".
                        strQuery.Append("	    Decode(Ntransferreasoncode,99, Ctransferreason, Creasondescription) As Ctransferreason ");
                        strQuery.Append("	 From tbl904offmarket, TBLMARKETTYPE, Tbltransferreasoncodelookup");
                        strQuery.Append("	 Where tbl904offmarket.CMARKETCODE = TBLMARKETTYPE.CMARKETCODE");
                        strQuery.Append("	   And tbl904offmarket.cccid = tblmarkettype.cccid");
                        strQuery.Append("	   And tbl904offmarket.nfirmnumber = " + user.FirmNumber);
                        strQuery.Append("	  And tbl904offmarket.nfiletype = 904");
					// The reason lookup is matched on both file type and reason code, and as an
					// inner join it drops rows with no matching lookup entry.
					strQuery.Append(@"	AND Tbl904offmarket.Nfiletype = Tbltransferreasoncodelookup.Nfiletype
	AND Tbl904offmarket.ntransferreasoncode = Tbltransferreasoncodelookup.Nreasoncode");
                        strQuery.Append("	   And tbl904offmarket.cstatusflag = 'V'");

                        if (user.IsBranchLogin)
                            strQuery.Append(this.GetBranchQuery("tbl904offmarket"));

                        break;

                    // Inter-settlement rows join tblmarkettype twice: fm through cfrommarketcode
                    // and cccid, tm through ctomarketcode and cotherccid, giving both market
                    // descriptions. The client name here comes from the pool account, and the
                    // column order differs from the other queries.
                    case Settings.InstructionType.InterSettlement:
                        strQuery.Append("	    Select dexecutiondate AS Dexecutiondate, ");
                        strQuery.Append("	    cisincode AS Cisincode, ");
                        strQuery.Append("	     dpnsdl.fnchkvalue('Isin', nfirmnumber, cisincode) AS Ccompanyname, ");
                        strQuery.Append("	     cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, ");
                        strQuery.Append("	      fm.cmarkettypedesc AS Cfrommarketcode, ");
                        strQuery.Append("	     cfromsettlementno AS Cfromsettlementno, ");
                        strQuery.Append("	      tm.cmarkettypedesc AS ctomarketcode, ");
                        strQuery.Append("	    ctosettlementno AS Ctosettlementno, ");
                        strQuery.Append("	     nquantity AS Nquantity, ");
                        strQuery.Append("	      cinstructionreferenceno AS Cinstructionreferenceno, ");
                        strQuery.Append("	     ' ' As verify, ");
                        strQuery.Append("	     cChecker AS cchecker, ");
                        strQuery.Append("	     ntransaction as Ntransaction , ");
                        strQuery.Append("	     nsubtransaction as Nsubtransaction, ");
                        strQuery.Append("	     CPOOLACCOUNTNO as Cpoolaccountno, ");
                        strQuery.Append("	     dpnsdl.fnchkvalue('Clmast', nfirmnumber, CPOOLACCOUNTNO) As cclientname, ");
                        strQuery.Append("	     cmaker ");
                        strQuery.Append("	  From tbl907intersettle, tblmarkettype fm, tblmarkettype tm ");
                        strQuery.Append("	 Where tbl907intersettle.cfrommarketcode = fm.cmarketcode ");
                        strQuery.Append("	  And tbl907intersettle.cccid = fm.cccid ");
                        strQuery.Append("	   And tbl907intersettle.ctomarketcode = tm.cmarketcode ");
                        strQuery.Append("	   And tbl907intersettle.cotherccid = tm.cccid ");
                        strQuery.Append("	  And cstatusflag = 'V' ");
                        strQuery.Append("	  And tbl907intersettle.nfirmnumber = " + user.FirmNumber);

                        if (user.IsBranchLogin)
                            strQuery.Append(this.GetBranchQuery("tbl907intersettle"));

                        break;
                    // Inter-depository rows (file type 925) use Oracle (+) outer joins to
                    // tblmarkettype, so rows without a matching market still appear with a null
                    // description; the reason lookup stays an inner join.
                    case Settings.InstructionType.InterDepository:
                        try
                        {
                            strQuery.Append("	   Select cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, ");
                            strQuery.Append("	   cclientboid AS Cclientboid, ");
                            strQuery.Append("	    dpnsdl.fnchkvalue('Clmast', nfirmnumber, cclientboid) As Cclientname, ");
                            strQuery.Append("	      dexecutiondate AS Dexecutiondate, ");
                            strQuery.Append("	      cisincode AS Cisincode, ");
                            strQuery.Append("	     dpnsdl.fnchkvalue('Isin', nfirmnumber, cisincode) As Ccompanyname, ");
                            strQuery.Append("	     nquantity AS Nquantity, ");
                            strQuery.Append("	    cmarkettypedesc AS Cmarkettypedesc, ");
                            strQuery.Append("	    csettlementno AS Csettlementno, ");
                            strQuery.Append("	    ctargetclientid AS Ctargetclientid, ");
                            strQuery.Append("	     ' ' As verify, ");
                            strQuery.Append("	    cChecker AS cchecker, ");
                            strQuery.Append("	    ntransaction AS Ntransaction, ");
                            strQuery.Append("	   nsubtransaction AS Nsubtransaction, ");
                            strQuery.Append("	    ' ', ");
                            strQuery.Append("	      cmaker AS cmaker, ");
                            strQuery.Append("	   Decode(Ntransferreasoncode,99, Ctransferreason, Creasondescription) As Ctransferreason ");
                            strQuery.Append("	  From tbl925interdepository, tblmarkettype ,Tbltransferreasoncodelookup ");
                            strQuery.Append("	 WHERE Tbl925interdepository.Nfirmnumber = " + user.FirmNumber);
                            strQuery.Append("	  And tbl925interdepository.nfiletype = 925 ");
                            strQuery.Append("	   And tbl925interdepository.cstatusflag = 'V' ");
                            strQuery.Append("	   And tbl925interdepository.cmarketcode = tblmarkettype.cmarketcode(+) ");
                            strQuery.Append("	   And tbl925interdepository.cccid = tblmarkettype.cccid(+) ");
                            strQuery.Append(@"	AND tbl925interdepository.Nfiletype = Tbltransferreasoncodelookup.Nfiletype
	AND tbl925interdepository.ntransferreasoncode = Tbltransferreasoncodelookup.Nreasoncode");
                            if (user.IsBranchLogin)
                                strQuery.Append(this.GetBranchQuery("tbl925interdepository"));
                        }
                        catch (Exception ex)
                        {
                            throw;
                        }
                        break;
                    // Pool-to-pool covers three file types, 801, 934 and 935, on the same table
                    // with outer joins to tblmarkettype.
                    case Settings.InstructionType.PooltoPool:
                        strQuery.Append("	         Select cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, ");
                        strQuery.Append("	    cclientboid AS Cclientboid, ");
                        strQuery.Append("	    dpnsdl.fnchkvalue('Clmast', nfirmnumber, cclientboid) As Cclientname, ");
                        strQuery.Append("	    dexecutiondate AS Dexecutiondate, ");
                        strQuery.Append("	    cisincode AS Cisincode, ");
                        strQuery.Append("	dpnsdl.fnchkvalue('Isin', nfirmnumber, cisincode) As Ccompanyname, ");
                        strQuery.Append("	nquantity AS Nquantity, ");
                        strQuery.Append("	cmarkettypedesc AS Cmarkettypedesc , ");
                        strQuery.Append("	csettlementno AS Csettlementno, ");
                        // CCMID comes from Cccmid for file type 801 and from cothercmbpid for 934
                        // and 935.
                        strQuery.Append("	Decode(nfiletype, 801, Cccmid, cothercmbpid) AS CCMID , ");
                        strQuery.Append("	' ' As verify, ");
                        strQuery.Append("	cChecker AS cchecker, ");
                        strQuery.Append("	ntransaction AS Ntransaction, ");
                        strQuery.Append("	nsubtransaction AS Nsubtransaction, ");
                        strQuery.Append("	' ', ");
                        strQuery.Append("	cmaker AS cmaker, ");
                        strQuery.Append("	cothermarketcode AS cothermarketcode, ");
                        strQuery.Append("	cothersettlementno AS cothersettlementno ");
                        strQuery.Append("	From tbl801pooltopool, tblmarkettype ");
                        strQuery.Append("	 WHERE Tbl801pooltopool.Nfirmnumber = " + user.FirmNumber);
                        strQuery.Append("	And (nfiletype = 801 Or nfiletype = 934 Or nfiletype = 935) ");
                        strQuery.Append("	And tbl801pooltopool.cstatusflag = 'V' ");
                        strQuery.Append("	And tbl801pooltopool.cmarketcode = tblmarkettype.cmarketcode(+) ");
                        strQuery.Append("	And tbl801pooltopool.cccid = tblmarkettype.cccid(+) ");
                        if (user.IsBranchLogin)
                            strQuery.Append(this.GetBranchQuery("tbl801pooltopool"));
                        break;
                    // Both off-market conversion types share one verbatim query on
                    // TBL940941ACTRANSMISSIONCLOSURE with an inner join to the reason lookup.
                    case Settings.InstructionType.OffMarketConversion:
                    case Settings.InstructionType.DirectOffMarketConversion:
                        // Caccountclosureflag 'Y' shows as "Initiate Closure"; any other value,
                        // null included, shows as "Do not Initiate Closure".
                        strQuery.Append(@" Select CSERIALNOPFX || Lpad(NSERIALNO, 10, '0') As NSERIALNO, CCLIENTBOID,
        Trim(DPNSDL.Fnchkvalue('Clmast', NFIRMNUMBER, CCLIENTBOID)) As CCLIENTNAME, DEXECUTIONDATE,
        COTHERDPID, COTHERCLIENTBOID, TBLTRANSFERREASONCODELOOKUP.CREASONDESCRIPTION,
        CDEMISEINDICATORFLAG,
        Decode(NTRANSFERREASONCODE,99, CTRANSFERREASON, CREASONDESCRIPTION) As CTRANSFERREASON, 
        Decode(caccountclosureflag, 'Y', 'Initiate Closure', 'Do not Initiate Closure') As CACCOUNTCLOSUREFLAG,
        ' ' As Verify, CMAKER, NTRANSACTION, NSUBTRANSACTION, CCHECKER
   From TBL940941ACTRANSMISSIONCLOSURE, TBLTRANSFERREASONCODELOOKUP
  Where TBL940941ACTRANSMISSIONCLOSURE.NTRANSFERREASONCODE = TBLTRANSFERREASONCODELOOKUP.NREASONCODE
    And TBL940941ACTRANSMISSIONCLOSURE.NFILETYPE = TBLTRANSFERREASONCODELOOKUP.NFILETYPE
    And TBL940941ACTRANSMISSIONCLOSURE.NFIRMNUMBER = " + user.FirmNumber + @"
    And TBL940941ACTRANSMISSIONCLOSURE.NFILETYPE = " + (modVerifyInstruction.InstructionType == Settings.InstructionType.OffMarketConversion ? 941 : 940) + @"
    And TBL940941ACTRANSMISSIONCLOSURE.CSTATUSFLAG = 'V'
	");
                        if (user.IsBranchLogin)
                            strQuery.Append(this.GetBranchQuery("TBL940941ACTRANSMISSIONCLOSURE"));
                        break;
                }
                // Collects a name and value for each placeholder added below, so every :NAME in
                // the text gets a matching bound parameter later.
                var filterParameters = new List<KeyValuePair<string, string>>();
                if(modVerifyInstruction != null)
                {              
                // Branch code is bound as :CBRANCHCODE; blank or whitespace skips the filter.
                if(!String.IsNullOrWhiteSpace(modVerifyInstruction.CBRANCHCODE))
                {
                    strQuery.Append(" and cbranchcode= :CBRANCHCODE");
                    filterParameters.Add(new KeyValuePair<string, string>("CBRANCHCODE", modVerifyInstruction.CBRANCHCODE));
                }

                // With a date, only rows on that exact day are kept, by converting the formatted
                // text back with to_date; without one, rows dated from the start of today onward
                // are kept.
                if (modVerifyInstruction.dexecutiondate != null)
                    strQuery.Append(String.Format(" and dexecutiondate=to_date('{0:dd/MM/yyyy}','dd/MM/yyyy')", modVerifyInstruction.dexecutiondate));
                else
                    strQuery.Append(String.Format(" and dexecutiondate>= trunc(sysdate)"));

                // Maker is bound as :CMAKER; blank or whitespace skips the filter.
                if (!String.IsNullOrWhiteSpace(modVerifyInstruction.Cmaker))
                {
                    strQuery.Append(" and cmaker= :CMAKER");
                    filterParameters.Add(new KeyValuePair<string, string>("CMAKER", modVerifyInstruction.Cmaker));
                }

                // Serial bounds go as text and are compared with the raw nserialno column, not the
                // prefixed, padded value shown in the result; each bound is optional, so one can
                // be used alone.
                if (!String.IsNullOrWhiteSpace(modVerifyInstruction.nFromSerialNo))
                {
                    strQuery.Append(" and nserialno>= :FROMSERIALNO ");
                    filterParameters.Add(new KeyValuePair<string, string>("FROMSERIALNO", modVerifyInstruction.nFromSerialNo));
                }

                if (!String.IsNullOrWhiteSpace(modVerifyInstruction.nToSerialNo))
                {
                    strQuery.Append(" and nserialno<= :TOSERIALNO");
                    filterParameters.Add(new KeyValuePair<string, string>("TOSERIALNO", modVerifyInstruction.nToSerialNo));
                }
               }
                // Appended last so it follows every WHERE condition, including the branch and
                // filter conditions.
                strQuery.Append(" ORDER BY Ntransaction, Nsubtransaction");

                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQuery));
                // Binds each collected filter as AnsiString under the same name used in its
                // placeholder.
                foreach (var filterParameter in filterParameters)
                    CurrentDatabase.AddInParameter(dbCommand, filterParameter.Key, DbType.AnsiString, filterParameter.Value);
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);

                // Returns the first table of the data set; if the data set is null, control falls
                // through to return null.
                if (ds != null)
                    return ds.Tables[0];
            }
            catch (Exception ex)
            {
               
                // The exception is reported and not rethrown, so the caller receives null and must
                // handle it.
                Helper.SendException(ex);
                
            }
            return null;
        }

        /// <summary>
        /// Method To Get the UnVerify Result.
        /// </summary>
        ///<param name="Instruction"></param>      
        /// <returns>Result After UnVerify(String)</returns>       
        public String GetUnVerifyInstructionResult(modVerifyInstruction Instruction)
        {

            // Stays empty if an exception occurs before the procedure's result is read.
            var Result = String.Empty;
            try
            {
                // SP_VERIFY is called with action "UN" and the firm number, followed by an option
                // number chosen from the instruction type.
                var cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_VERIFY");
                CurrentDatabase.AddOutParameter(cmd, "oresult", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "imuact", DbType.AnsiString, "UN");
                CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);
                // InstructionReport and BorrowingReport send option 0, CM transmissions 1,
                // InterSettlement 3, InterDepository 4 and PooltoPool 5. Any other type, such as
                // Delivery or the off-market conversions, adds no inoption parameter.
                switch (Instruction.InstructionType)
                {
                    case (Settings.InstructionType.InstructionReport):
                    case (Settings.InstructionType.BorrowingReport):
                        CurrentDatabase.AddInParameter(cmd, "inoption", DbType.Int32, 0);
                        break;

                    case (Settings.InstructionType.CMTransmission):
                    case (Settings.InstructionType.DirectCMTransmission):
                        CurrentDatabase.AddInParameter(cmd, "inoption", DbType.Int32, 1);
                        break;
                    case Settings.InstructionType.InterSettlement:
                        CurrentDatabase.AddInParameter(cmd, "inoption", DbType.Int32, 3);
                        break;
                    case Settings.InstructionType.InterDepository:
                        CurrentDatabase.AddInParameter(cmd, "inoption", DbType.Int32, 4);
                        break;
                    case Settings.InstructionType.PooltoPool:
                        CurrentDatabase.AddInParameter(cmd, "inoption", DbType.Int32, 5);
                        break;
                }
                           // Sends the login name, the file name from the model and the user's
                           // database file directory.
                           CurrentDatabase.AddInParameter(cmd, "icusername", DbType.AnsiString, user.LoginName);

                CurrentDatabase.AddInParameter(cmd, "icfilename", DbType.AnsiString, Instruction.cFileName);
                               CurrentDatabase.AddInParameter(cmd, "icfiledirectory", DbType.AnsiString, user.DBFileDirectory);

                // Helper.BeginTran receives the command and a callback that reads oresult; its
                // return value becomes Result.
                Result = Helper.BeginTran(CurrentDatabase, cmd, () =>
                    {
                        Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "oresult"));
                        return Result;
                    });
            }
            catch (Exception ex)
            {
                // Reported and swallowed; the method then returns the trimmed value Result held,
                // usually empty.
                Helper.SendException(ex);

            }
            return Result.Trim();
        }
        
    }
}
