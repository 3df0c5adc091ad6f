/*
 * Reads and writes slip-book allotment data for the current user's firm. It looks up a client's
 * freeze status, finds unallotted and allotted books, and counts existing instruction serials. It
 * saves an allotment through a stored procedure. Every lookup is built as SQL text, using the firm
 * number from the base-class user and passing text values through EscapeSqlText; branch logins get
 * an extra filter from GetBranchQuery. Most lookups return the first table of the result, but
 * getClientSlipDetails returns the whole DataSet. getClientSlipDetails and the four count methods
 * write the shared ds field, so each of those calls replaces the DataSet the previous one left
 * there.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.User;
using Model.Masters.Slipbook;

namespace DataAccessLayer.Masters.Slipbook
{
    public class dalAssignSlip : DALBase
    {
        /// <summary>
        /// Written by getClientSlipDetails, getPayInTotal, InterdepositoryTotal, PayOutTotal and
        /// InterSettlementTotal; the other lookups declare a local ds that hides this field.
        /// </summary>
        private DataSet ds = new DataSet();

        public dalAssignSlip(modUsers user) : base(user) { }

        /// <summary>
        /// Lets a value sit inside a single-quoted SQL literal by doubling each apostrophe, so
        /// O'Neil becomes O''Neil. Null becomes an empty string instead of throwing.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        public DataTable CheckfreezeAccount(string BOID)
        {
            DataSet ds = null;
            StringBuilder strQry = new StringBuilder();
            try
            {
                // Returns the online freeze flag and reason, the back-office freeze flag and
                // reason, and a status computed by dpnsdl.fnchkvalue, for this firm and BOID only.
                // A BOID with no back-office row gives an empty table.
                strQry.AppendFormat(
                                        @"	Select cfreezeaccount,cfreezereason,
                                        dpnsdl.fnchkvalue('ClStatus',nfirmnumber,cclientboid) as cStatus ,CBACKOFFICEFREEZE,CBACKOFFICEFREEZEREASON 
                                        from tblclbackoffdetails 
                                        Where Nfirmnumber={0}
                                        And Cclientboid='{1}'", user.FirmNumber, EscapeSqlText(BOID));
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQry));
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        public DataTable getBookDetails(long vBookno, string vSlipBookTag, string vDisFormat)
        {
            DataSet ds = null;
            StringBuilder strQry = new StringBuilder();
            try
            {
                // Lpad pads the slip number to ten digits behind the serial prefix, so 123 becomes
                // the prefix followed by 0000000123. noofslips counts both ends: start 101 and end
                // 150 give 50 slips. The book must match book number, tag and format exactly.
                strQry.AppendFormat(
                                        @"	Select 
                                        CSERIALNOPFX || Lpad(nstartslipno, 10, 0) as cstartslipno,
                                        CSERIALNOPFX || Lpad(nendslipno, 10, 0) As cendslipno,
                                        nstartslipno,
                                        nendslipno,Cdisformat,
                                        Nvl(Cdisformat,'N') as Cdisformat,
                                        nendslipno-nstartslipno+1 as noofslips,calloted ,Nbooknumber
                                        From Tblchqbookindet Where 
                                        Nfirmnumber={0} 
                                        And 
                                        Nbooknumber='{1}'
                                        And cslipbooktag='{2}' and Cdisformat = '{3}'", user.FirmNumber, vBookno, EscapeSqlText(vSlipBookTag), EscapeSqlText(vDisFormat));
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQry));
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// Lists every slip book issued to one account. When IsPOA is false the account comes from
        /// Tblclmast; otherwise it comes from TBLPOA by POA id. The name column is Cclientname in
        /// the first case and CPOANAME in the second, so callers must read the name by the right
        /// column.
        /// </summary>
        public DataSet getClientSlipDetails(string BOID, bool IsPOA)
        {
            ds = null;
            StringBuilder strQry = new StringBuilder();
            try
            {
                if (!IsPOA)
                {
                    // The end slip is start plus count minus one: start 1001 with 50 slips ends at
                    // 1050.
                    strQry.Append(@"	Select Tblclmast.Cclientboid,Tblclmast.Cclientname,Nstartchequeno,(Nstartchequeno+ntotalcheques)-1 as NENDSLIPNO,	");
                    strQry.Append(@"	CSERIALNOPFX || Lpad(Nstartchequeno, 10, 0) as cstartchequeno ,CSTATUS, ");
                    strQry.Append(@"	CSERIALNOPFX || Lpad((Nstartchequeno+ntotalcheques)-1, 10, 0) As cendchequeno , Nvl(Cdisformat,'N') as Cdisformat,");
                    // DECODE turns the trimmed tag into a readable instruction type; a tag not in
                    // the list is shown as the raw tag.
                    strQry.Append(@"	ntotalcheques,dissuedon,coperator,nbooknumber,cslipbooktag,DECODE(trim(cslipbooktag),'L','Account Transfer', 	");
                    strQry.Append(@"	'S','CM Delivery Out','ST','CM Pool to Pool','SS','Inter Settlement','N','Inter Depository', 	");
                    strQry.Append(@"	'T','CM Payout to Client','W','Pledge Instructions','LN','Client Combined Inst','D','Demat Instructions',cslipbooktag) as CSLIPBOOKCODE, NDESPATCHCODE   ,Ddespatchdate,CREFERENCE, tblclientchq.ccouriername  From tblclientchq, 	");
                    strQry.AppendFormat(@"	Tblclmast Where Tblclmast.Nfirmnumber={0}", user.FirmNumber);
                    strQry.AppendFormat(@"	and tblclmast.cclientboid='{0}'	", EscapeSqlText(BOID));
                    // The Oracle (+) outer join keeps the client row even when no book has been
                    // issued; the book columns then come back null.
                    strQry.Append(@"	And tblclientchq.nfirmnumber(+)=tblclmast.nfirmnumber 	");
                    strQry.Append(@"	And tblclientchq.cclientboid(+)=tblclmast.cclientboid 	");

                    // Branch filtering applies only to this client path; the POA query below has
                    // no branch restriction.
                    if (user.IsBranchLogin)
                        strQry.Append(GetBranchQuery("tblclmast"));
                }
                else
                {
                    strQry.Append(@"	Select TBLPOA.CPOAID as Cclientboid,TBLPOA.CPOANAME,Nstartchequeno, ");
                    strQry.Append(@"	(Nstartchequeno + ntotalcheques) - 1 as NENDSLIPNO, ");
                    strQry.Append(@"	CSERIALNOPFX || Lpad(Nstartchequeno, 10, 0) as cstartchequeno, ");
                    strQry.Append(@"	CSERIALNOPFX || Lpad((Nstartchequeno + ntotalcheques) - 1, 10, 0) As cendchequeno, ");
                    strQry.Append(@"	Nvl(Cdisformat, 'N') as Cdisformat,ntotalcheques,dissuedon, ");
                    strQry.Append(@"	coperator,nbooknumber,cslipbooktag, ");
                    strQry.Append(@"	DECODE(trim(cslipbooktag),'L','Account Transfer','S','CM Delivery Out', ");
                    strQry.Append(@"	'ST','CM Pool to Pool','SS','Inter Settlement','N','Inter Depository', ");
                    strQry.Append(@"	'T','CM Payout to Client','W','Pledge Instructions','LN', ");
                    strQry.Append(@"	'Client Combined Inst','D','Demat Instructions',cslipbooktag) as CSLIPBOOKCODE, tblclientchq.ccouriername,");
                    strQry.Append(@"	NDESPATCHCODE,Ddespatchdate,CREFERENCE,cstatus From tblclientchq, TBLPOA ");
                    // Here the BOID argument is matched against CPOAID, so for POA accounts it
                    // carries the POA id.
                    strQry.AppendFormat(@"	Where TBLPOA.Nfirmnumber = {0} and TBLPOA.CPOAID = '{1}' ", user.FirmNumber, EscapeSqlText(BOID));
                    strQry.Append(@"	And tblclientchq.nfirmnumber(+) = TBLPOA.nfirmnumber ");
                    strQry.Append(@"	And tblclientchq.cclientboid(+) = TBLPOA.CPOAID ");
                }

                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQry));
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds;
        }

        /// <summary>
        /// Allots a range of books to an account through dpnsdl.Sp_Clientchequebook. The caller
        /// chooses the action in ACTION, and the login name is recorded as operator.
        /// </summary>
        public string SaveAssignSlipBook(modAssignSlip vmodAssignSlip)
        {
            string Result = string.Empty;
            DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Clientchequebook");
            // Holds up to 100 characters of the procedure's reply text.
            CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 100);
            CurrentDatabase.AddInParameter(cmd, "Imuact", DbType.AnsiString, vmodAssignSlip.ACTION);
            CurrentDatabase.AddInParameter(cmd, "Infirmnumber", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "Icclientboid", DbType.AnsiString, vmodAssignSlip.CCLIENTBOID);
            CurrentDatabase.AddInParameter(cmd, "Instartchequeno", DbType.Int64, vmodAssignSlip.NSTARTSLIPNO);
            CurrentDatabase.AddInParameter(cmd, "Intotalcheques", DbType.Int32, vmodAssignSlip.NNOOFSLIPSPERBOOK);
            // Dates are sent as dd/MM/yyyy text, not as date parameters, so the procedure receives
            // this layout.
            CurrentDatabase.AddInParameter(cmd, "Idissuedon", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodAssignSlip.DINWARDDATE));
            CurrentDatabase.AddInParameter(cmd, "Icoperator", DbType.AnsiString, user.LoginName);
            CurrentDatabase.AddInParameter(cmd, "Instartno", DbType.Int64, vmodAssignSlip.NSTARTBOOKNO);
            CurrentDatabase.AddInParameter(cmd, "Inendno", DbType.Int64, vmodAssignSlip.NENDBOOKNO);
            CurrentDatabase.AddInParameter(cmd, "Icslipbooktag", DbType.AnsiString, vmodAssignSlip.CSLIPBOOKTAG);
            CurrentDatabase.AddInParameter(cmd, "Indespatchmode", DbType.Int32, vmodAssignSlip.CMODE);
            CurrentDatabase.AddInParameter(cmd, "Iddespatchdate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodAssignSlip.DDISPATCHDATE));

            CurrentDatabase.AddInParameter(cmd, "Icreference", DbType.AnsiString, vmodAssignSlip.CREFERENCE);
            CurrentDatabase.AddInParameter(cmd, "Icgiventopoa", DbType.AnsiString, vmodAssignSlip.IsPOA);
            // DSTENDDATE is passed as it stands, without the dd/MM/yyyy formatting used for the
            // two dates above.
            CurrentDatabase.AddInParameter(cmd, "Idstenddate", DbType.AnsiString, vmodAssignSlip.DSTENDDATE);

            CurrentDatabase.AddInParameter(cmd, "ICSERIALNOPFX", DbType.AnsiString, vmodAssignSlip.CSERIALNOPFX);
            CurrentDatabase.AddInParameter(cmd, "ICDISFORMAT", DbType.AnsiString, vmodAssignSlip.CDISFORMAT);
            CurrentDatabase.AddInParameter(cmd, "ICCOURIERNAME", DbType.AnsiString, vmodAssignSlip.Iccouriername);

            // The delegate reads the Oresult text set by the procedure. The method returns
            // whatever Helper.BeginTran hands back, and that value replaces the one the delegate
            // stored.
            Result = Helper.BeginTran(CurrentDatabase, cmd,
            delegate()
            {
                Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                return Result;
            });
            return Result;

        }
        /// <summary>
        /// Counts the account's instruction serials in Tbl906onmarket where nimpbatchno = 0. The
        /// result is a single row with column PayInTotal.
        /// </summary>
        public DataTable getPayInTotal(string BOID)
        {

            StringBuilder strQry = new StringBuilder();
            try
            {
                strQry.Append(@"	SELECT COUNT(DISTINCT Nserialno) as PayInTotal	");
                strQry.Append(@"	  FROM Tbl906onmarket	");
                // Counting distinct serials means several rows that share one serial count once.
                strQry.AppendFormat(@"	 WHERE Nfirmnumber = {0} AND Cclientboid = '{1}' And (nserialno != -1 or  nserialno != 9999999999)  And nimpbatchno = 0", user.FirmNumber, EscapeSqlText(BOID));
                if (user.IsBranchLogin)
                    strQry.Append(GetBranchQuery("Tbl906onmarket"));
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQry));
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// Same count as getPayInTotal, taken from Tbl925interdepository, with column
        /// InterdepositoryTotal.
        /// </summary>
        public DataTable InterdepositoryTotal(string BOID)
        {

            StringBuilder strQry = new StringBuilder();
            try
            {
                strQry.Append(@"	SELECT COUNT(DISTINCT Nserialno) as InterdepositoryTotal	");
                strQry.Append(@"	  From Tbl925interdepository	");
                strQry.AppendFormat(@"	 Where Nfirmnumber = {0} And Cclientboid = '{1}'  And (nserialno != -1 or  nserialno != 9999999999)  And nimpbatchno = 0", user.FirmNumber, EscapeSqlText(BOID));
                if (user.IsBranchLogin)
                    strQry.Append(GetBranchQuery("Tbl925interdepository"));
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQry));
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// Same count taken from Tbl904offmarket, with column PayOutTotal.
        /// </summary>
        public DataTable PayOutTotal(string BOID)
        {

            StringBuilder strQry = new StringBuilder();
            try
            {
                strQry.Append(@"	SELECT COUNT(DISTINCT Nserialno) as PayOutTotal	");
                strQry.Append(@"	  FROM Tbl904offmarket	");
                strQry.AppendFormat(@"	 WHERE Nfirmnumber = {0} AND Cclientboid = '{1}' And (nserialno != -1 or  nserialno != 9999999999)  And nimpbatchno = 0", user.FirmNumber, EscapeSqlText(BOID));
                if (user.IsBranchLogin)
                    strQry.Append(GetBranchQuery("Tbl904offmarket"));
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQry));
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }
        public DataTable InterSettlementTotal(string BOID)
        {

            StringBuilder strQry = new StringBuilder();
            try
            {
                strQry.Append(@"	SELECT COUNT(DISTINCT Nserialno) as InterSettlementTotal	");
                strQry.Append(@"	  FROM Tbl907intersettle	");
                // Unlike the other three counts, the BOID argument is matched against
                // Cpoolaccountno here, so the caller passes a pool account number.
                strQry.AppendFormat(@"	 WHERE Nfirmnumber = {0} AND Cpoolaccountno = '{1}'  And (nserialno != -1 or  nserialno != 9999999999)  And nimpbatchno = 0", user.FirmNumber, EscapeSqlText(BOID));
                if (user.IsBranchLogin)
                    strQry.Append(GetBranchQuery("Tbl907intersettle"));
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQry));
                ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }


        /// <summary>
        /// Lists unallotted books (Calloted = 'N') of one tag and format. Each book detail is
        /// joined to its inward entry by firm and transaction number to show the inward date. A
        /// null format on the inward row is treated as 'N', so passing 'N' also finds those rows.
        /// </summary>
        public DataTable getBooknoHelp(string SlipbookTag, string vDisFormat)
        {
            DataSet ds = null;

            try
            {
                StringBuilder vSB = new StringBuilder();

                vSB.Append(@"	    Select Tblchqbookindet.Nbooknumber, Tblchqbookinward.Dinwarddate, ");
                vSB.Append(@"	   Tblchqbookindet.Cserialnopfx || Lpad(Tblchqbookindet.Nstartslipno, 10, '0') As Nstartslipno, ");
                vSB.Append(@"	     Tblchqbookindet.Cserialnopfx || Lpad(Tblchqbookindet.Nendslipno, 10, '0') As Nendslipno ");
                vSB.Append(@"	 From Tblchqbookinward, Tblchqbookindet ");
                vSB.Append(@"	 Where Tblchqbookinward.Nfirmnumber = Tblchqbookindet.Nfirmnumber ");
                vSB.Append(@"	  And Tblchqbookinward.Ntransactionno = Tblchqbookindet.Ntransactionno ");
                vSB.AppendFormat(@"	  And Tblchqbookinward.Nfirmnumber = {0} ", user.FirmNumber);
                vSB.AppendFormat(@"	  And Tblchqbookinward.Cslipbooktag = '{0}' ", EscapeSqlText(SlipbookTag));
                vSB.AppendFormat(@"	  And Nvl(Tblchqbookinward.Cdisformat, 'N') = '{0}' ", EscapeSqlText(vDisFormat));
                vSB.Append(@"	  And Tblchqbookindet.Calloted = 'N' ");


                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(vSB));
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
