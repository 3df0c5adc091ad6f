/*
 * Lists and resets processing batches of pending instructions for the current user's firm. An
 * integer instruction type from 0 to 22 picks one of several Oracle tables and filter sets in a
 * switch. getBatchNo returns the distinct batch numbers still in status 'E' for a date,
 * getInstructionDetail returns the rows of one such batch, and SaveBatchReInitial passes the same
 * type, date and batch to a stored procedure. All three format the date as
 * day/month/four-digit-year text, which the SQL reads back with To_Date(..., 'DD/MM/YYYY'), and
 * all run their commands on CurrentDatabase. The query methods return the first table of the
 * result, and the save method returns the procedure's trimmed message.
 */
using System;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;

namespace DataAccessLayer.Utility
{
    /// <summary>
    /// Every method builds its command on CurrentDatabase and executes it there; the class keeps no
    /// state other than the user it was constructed with.
    /// </summary>
    public class dalReInitializeBatchNumber : DALBase
    {
        /// <summary>
        /// Kept from the constructor; its FirmNumber is the firm filter in the queries that read
        /// CurrUser, and the INFIRMNUMBER argument of the stored procedure.
        /// </summary>
        Model.User.modUsers CurrUser;

        /// <summary>
        /// Passes the user to the base constructor and also keeps it in CurrUser for the methods
        /// below.
        /// </summary>
        public dalReInitializeBatchNumber(Model.User.modUsers user)
            : base(user)
        {
            CurrUser = user;
        }

        /// <summary>
        /// Returns a single Nbatchno column listing the batches of the given instruction type that
        /// still have rows in status 'E' on ExeDate. DISTINCT removes repeated batch numbers within
        /// each query. A value outside 0 to 22 matches no case and leaves q as an empty string. An
        /// empty table means there is no pending batch of that type for the day.
        /// </summary>
        public DataTable getBatchNo(int vInstructionType, DateTime ExeDate)
        {
            DataTable returnDt = null;
            string q = string.Empty;
            // Formats the date as zero-padded day, month and four-digit year joined by '/'; for
            // example, day 7 of month 4 gives 07/04/ followed by the year. Every query parses this
            // text with the 'DD/MM/YYYY' mask, so the two patterns must change together.
            string vDate = string.Format("{0:dd/MM/yyyy}", ExeDate);

            switch (vInstructionType)
            {             

                // Reads on-market rows. A row counts as pending while its instruction reference is
                // NULL or a single space. ORDER BY 1 DESC sorts on the first selected column, so
                // the highest batch number comes first.
                case 0:               
                    q = string.Format(@"SELECT DISTINCT Nbatchno
                             FROM Tbl906onmarket
                             WHERE Nfirmnumber = {0} AND Dexecutiondate = To_Date('{1}', 'DD/MM/YYYY') AND
                             Cstatusflag = 'E' AND (Cinstructionreferenceno IS NULL OR Cinstructionreferenceno = ' ')
                             ORDER BY 1 DESC", CurrUser.FirmNumber, vDate);
                   
                    break;                  

                // Reads off-market rows whose trimmed slip-book tag is not 'L' or 'LN'. Case 5
                // reads the same table with the opposite tag test, so no row is counted by both
                // cases.
                case 1:                    
                    q = string.Format(@"SELECT DISTINCT Nbatchno
                             FROM Tbl904offmarket
                             WHERE Nfirmnumber = {0} AND Dexecutiondate = To_Date('{1}', 'DD/MM/YYYY') AND
                             Cstatusflag = 'E' AND TRIM(Cslipbooktag) NOT IN ('L', 'LN') AND
                             (Cinstructionreferenceno IS NULL OR Cinstructionreferenceno = ' ')
                             ORDER BY 1 DESC", CurrUser.FirmNumber, vDate);                    
                    break;

                // Uses the same filters and ordering as case 0, applied to Tbl907intersettle;
                // cases 3 and 4 repeat them on their own tables.
                case 2:                    
                    q = string.Format(@"SELECT DISTINCT Nbatchno
                             FROM Tbl907intersettle
                             WHERE Nfirmnumber = {0} AND Dexecutiondate = To_Date('{1}', 'DD/MM/YYYY') AND
                             Cstatusflag = 'E' AND (Cinstructionreferenceno IS NULL OR Cinstructionreferenceno = ' ')
                             ORDER BY 1 DESC", CurrUser.FirmNumber, vDate);                  
                    break;

                // Only the table name differs from case 0: Tbl925interdepository.
                case 3:                   
                    q = string.Format(@"SELECT DISTINCT Nbatchno
                             FROM Tbl925interdepository
                             WHERE Nfirmnumber = {0} AND Dexecutiondate = To_Date('{1}', 'DD/MM/YYYY') AND
                             Cstatusflag = 'E' AND (Cinstructionreferenceno IS NULL OR Cinstructionreferenceno = ' ')
                             ORDER BY 1 DESC", CurrUser.FirmNumber, vDate);                    
                    break;

                // Only the table name differs from case 0: Tbl801pooltopool.
                case 4:                    
                    q = string.Format(@"SELECT DISTINCT Nbatchno
                            FROM Tbl801pooltopool
                            WHERE Nfirmnumber = {0} AND Dexecutiondate = To_Date('{1}', 'DD/MM/YYYY') AND
                            Cstatusflag = 'E' AND (Cinstructionreferenceno IS NULL OR Cinstructionreferenceno = ' ')
                            ORDER BY 1 DESC", CurrUser.FirmNumber, vDate);                   
                    break;

                // Takes off-market rows whose trimmed tag is 'L' or 'LN', the complement of case
                // 1. A row with a NULL tag matches neither case, because both IN and NOT IN are
                // unknown for NULL.
                case 5:                  
                    q = string.Format(@"SELECT DISTINCT Nbatchno
                            FROM Tbl904offmarket
                            WHERE Nfirmnumber = {0} AND Dexecutiondate = To_Date('{1}', 'DD/MM/YYYY') AND
                            Cstatusflag = 'E' AND TRIM(Cslipbooktag) IN ('L', 'LN') AND
                            (Cinstructionreferenceno IS NULL OR Cinstructionreferenceno = ' ')
                            ORDER BY 1 DESC", CurrUser.FirmNumber, vDate);                  
                    break;

                // Reads physical share rows, dated by Dentrydate rather than an execution date. A
                // row is pending when Cdrnnumber is blank, a single space or '0'. With no ORDER
                // BY, the batch numbers come back in whatever order the database returns them.
                case 6:                   
                    q = string.Format(@"Select DISTINCT Nbatchno from Tblphyshare
                            Where Nfirmnumber = {0}
                            And Dentrydate = To_Date('{1}', 'DD/MM/YYYY')
                            And Cstatusflag = 'E'
                            And (Trim(Cdrnnumber) Is Null Or Cdrnnumber = ' ' Or Cdrnnumber = '0')", user.FirmNumber, vDate);
                    break;

                // Reads Tblremat rows with Nfiletype 902. A row stays pending while Nrrnnumber is
                // 0 or equals the numeric value of the trimmed Crrfnumber; for example, Crrfnumber
                // ' 45' with Nrrnnumber 45 still qualifies.
                case 7:                   
                    q = string.Format(@"Select DISTINCT Nbatchno from Tblremat
                            Where Nfirmnumber =  {0}
                            And Dentrydate = To_Date('{1}', 'DD/MM/YYYY')
                            And Nfiletype = 902
                            And Cstatusflag = 'E'
                            And (Nrrnnumber = 0 Or Nrrnnumber = To_Number(Trim(Crrfnumber)))", user.FirmNumber, vDate);
                    break;

                // Identical to case 7 except for Nfiletype 900; the file type is the only thing
                // that separates the two cases.
                case 8:                 
                    q = string.Format(@"Select DISTINCT Nbatchno from Tblremat
                            Where Nfirmnumber = {0}
                            And Dentrydate = To_Date('{1}', 'DD/MM/YYYY')
                            And Nfiletype = 900
                            And Cstatusflag = 'E'
                            And (Nrrnnumber = 0 Or Nrrnnumber = To_Number(Trim(Crrfnumber)))", user.FirmNumber, vDate);                   
                    break;

                // Cases 9 to 14 all read Tblpledgedtl by Dtransactiondate and differ only in
                // Nfiletype: 908, 916, 911, 919, 910 and 917, in that order. A row is pending when
                // its instruction reference is NULL, a single space or '0'.
                case 9:                 
                    q = string.Format(@"Select DISTINCT Nbatchno from Tblpledgedtl
                            Where Nfirmnumber = {0}
                            And Dtransactiondate = To_Date('{1}', 'DD/MM/YYYY')
                            And Nfiletype = 908
                            And Cstatusflag = 'E'
                            And (Cinstructionreferenceno Is Null Or Cinstructionreferenceno = ' ' or Cinstructionreferenceno='0')", user.FirmNumber, vDate);
                    break;

                // Trims the reference before the NULL test. Oracle treats a trimmed all-space
                // string as NULL, so references made of several spaces also count as pending here.
                case 10:
                    q = string.Format(@"Select DISTINCT Nbatchno from Tblpledgedtl
                            Where Nfirmnumber = {0}
                            And Dtransactiondate = To_Date('{1}', 'DD/MM/YYYY')
                            And Nfiletype = 916
                            And Cstatusflag = 'E'
                            And (trim(Cinstructionreferenceno) Is Null Or Cinstructionreferenceno = ' ' or Cinstructionreferenceno='0')", user.FirmNumber, vDate);                 
                    break;

                // Uses the same trimmed reference test as case 10, for Nfiletype 911.
                case 11:                  
                    q = string.Format(@"Select DISTINCT Nbatchno from Tblpledgedtl
                            Where Nfirmnumber = {0}
                            And Dtransactiondate = To_Date('{1}', 'DD/MM/YYYY')
                            And Nfiletype = 911
                            And Cstatusflag = 'E'
                            And (trim(Cinstructionreferenceno) Is Null Or Cinstructionreferenceno = ' ' or Cinstructionreferenceno='0')", user.FirmNumber, vDate);
                    break;

                // Uses the untrimmed reference test of case 9, for Nfiletype 919; cases 13 and 14
                // follow the same pattern.
                case 12:                    
                    q = string.Format(@"Select DISTINCT Nbatchno from Tblpledgedtl
                            Where Nfirmnumber = {0}
                            And Dtransactiondate = To_Date('{1}', 'DD/MM/YYYY')
                            And Nfiletype = 919
                            And Cstatusflag = 'E'
                            And (Cinstructionreferenceno Is Null Or Cinstructionreferenceno = ' ' or Cinstructionreferenceno='0')", user.FirmNumber, vDate);                                  
                    break;

                case 13:                  
                    q = string.Format(@"Select DISTINCT Nbatchno from Tblpledgedtl
                            Where Nfirmnumber = {0}
                            And Dtransactiondate = To_Date('{1}', 'DD/MM/YYYY')
                            And Nfiletype = 910
                            And Cstatusflag = 'E'
                            And (Cinstructionreferenceno Is Null Or Cinstructionreferenceno = ' ' or Cinstructionreferenceno='0')", user.FirmNumber, vDate);
                    break;

                case 14:                    
                    q = string.Format(@"Select DISTINCT Nbatchno from Tblpledgedtl
                            Where Nfirmnumber = {0}
                            And Dtransactiondate = To_Date('{1}', 'DD/MM/YYYY')
                            And Nfiletype = 917
                            And Cstatusflag = 'E'
                            And (Cinstructionreferenceno Is Null Or Cinstructionreferenceno = ' ' or Cinstructionreferenceno='0')", user.FirmNumber, vDate);                   
                    break;

                // Reads client master rows in status 'E' with client status '06' or '07'. The date
                // filter lives in the subquery, which picks the client ids in Tblcldetails whose
                // account opening date is ExeDate. Placeholder {0} supplies the firm number to
                // both the outer query and the subquery.
                case 15:                   
                    q = string.Format(@"Select DISTINCT Nbatchno from Tblclmast
                            Where Nfirmnumber = {0}
                            And Cstatusflag = 'E'
                            And Cclientstatus In ('06', '07')
                            And Cclientboid In (Select Cclientboid
                            From Tblcldetails
                            Where Nfirmnumber = {0}
                            And Daccountopeningdate = To_Date('{1}', 'DD/MM/YYYY'))", user.FirmNumber, vDate);                   
                    break;

                // Takes Tblnsdlclmast rows entered on ExeDate in status 'E', with no further
                // pending test.
                case 16:                    
                    q = string.Format(@"Select DISTINCT Nbatchno from Tblnsdlclmast
                            Where Nfirmnumber = {0}
                            And dEntryDate = To_Date('{1}', 'DD/MM/YYYY')
                            And Cstatusflag = 'E'", user.FirmNumber, vDate);                   
                    break;

                // Combines cheque batch numbers with UNION ALL: rows of Tblclientchq issued on
                // ExeDate, plus rows of tblclientchqstop. Both branches require a nonzero batch,
                // status 'E' and Ndisinstructionid 0. DISTINCT acts inside each branch only, so a
                // batch number present in both tables appears twice. The final ORDER BY sorts the
                // combined list.
                case 17:                    
                    q = string.Format(@"Select Distinct Nbatchno
                                            From Tblclientchq
                                            Where Nfirmnumber = {0}
                                            And Nbatchno != 0
                                            And Cstatus = 'E' and Ndisinstructionid=0
                                            And Dissuedon =To_Date('{1}', 'DD/MM/YYYY')
                                            union all
                                            select distinct nbatchno
                                            from tblclientchqstop
                                            Where Nfirmnumber = {0}
                                            And Nbatchno != 0
                                            And Cstatus = 'E' and Ndisinstructionid=0
                                            Order By 1 Desc", user.FirmNumber, vDate);                  
                    break;

                // Reads tbl940941actransmissionclosure rows with Nfiletype 941, a nonzero batch
                // and no instruction reference. Case 19 is the same apart from Nfiletype 940.
                case 18:                    
                    q = string.Format(@" select distinct nbatchno from tbl940941actransmissionclosure t
                                            where t.nfirmnumber={0}
                                            and t.dexecutiondate=To_Date('{1}', 'DD/MM/YYYY')
                                            and t.cstatusflag='E'
                                            and t.nbatchno!=0
                                            and t.nfiletype=941
                                            and (Cinstructionreferenceno IS NULL OR Cinstructionreferenceno = ' ')
                            ORDER BY 1 DESC ", user.FirmNumber, vDate);                    
                    break;

                case 19:                   
                    q = string.Format(@" select distinct nbatchno from tbl940941actransmissionclosure t
                                            where t.nfirmnumber={0}
                                            and t.dexecutiondate=To_Date('{1}', 'DD/MM/YYYY')
                                            and t.cstatusflag='E'
                                            and t.nbatchno!=0
                                            and t.nfiletype=940
                                            and (Cinstructionreferenceno IS NULL OR Cinstructionreferenceno = ' ')
                            ORDER BY 1 DESC ", user.FirmNumber, vDate);                   
                    break;

                // Reads tbl936937accountfreezeunfreeze rows with Nfiletype 936 and a nonzero
                // batch. Case 21 is the same apart from Nfiletype 937.
                case 20:                   
                    q = string.Format(@"select  distinct nbatchno from tbl936937accountfreezeunfreeze t
                                            where t.nfirmnumber={0}
                                            and t.dexecutiondate=To_Date('{1}', 'DD/MM/YYYY')
                                            and t.cstatusflag='E'
                                            and t.nbatchno!=0
                                            and t.nfiletype=936
                                            and (Cinstructionreferenceno IS NULL OR Cinstructionreferenceno = ' ')
                                            ORDER BY 1 DESC", user.FirmNumber, vDate);                   
                    break;

                case 21:                    
                    q = string.Format(@"select  distinct nbatchno from tbl936937accountfreezeunfreeze t
                                            where t.nfirmnumber={0}
                                            and t.dexecutiondate=To_Date('{1}', 'DD/MM/YYYY')
                                            and t.cstatusflag='E'
                                            and t.nbatchno!=0
                                            and t.nfiletype=937
                                            and (Cinstructionreferenceno IS NULL OR Cinstructionreferenceno = ' ')
                                            ORDER BY 1 DESC", user.FirmNumber, vDate);                   
                    break;

                // Matches tblspicepoaregister on trunc(dexportdate), so an export with any time of
                // day still falls on ExeDate. A row is pending when NINTERNETINSTRUCTIONID is NULL
                // or '0'. This query has no status flag test.
                case 22:                    
                    q = string.Format(@"select  distinct nbatchno from tblspicepoaregister 
                                            where nfirmnumber={0}
                                            and trunc(dexportdate)=To_Date('{1}', 'DD/MM/YYYY')
                                            and nbatchno!=0
                                            and (NINTERNETINSTRUCTIONID IS NULL OR NINTERNETINSTRUCTIONID = '0')
                                            ORDER BY 1 DESC", user.FirmNumber, vDate);
                    break;
            }

            // Sends the SQL as a plain text command. ExecuteDataSet returns a DataSet, and only
            // its first table is kept, which holds the single result set of the SELECT.
            DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(q);
            returnDt = CurrentDatabase.ExecuteDataSet(dbCmd).Tables[0];
            return returnDt;
        }

        /// <summary>
        /// Returns the rows of one batch for the same instruction type and date used by getBatchNo,
        /// narrowed by Batchno. The column set depends on the type: nine columns for cases 0 to 5,
        /// seven for 6 to 8, and six for 9 to 14; the later cases have their own layouts. A value
        /// outside 0 to 22 leaves q empty.
        /// </summary>
        public DataTable getInstructionDetail(int vInstructionType, DateTime ExeDate, int Batchno)
        {
            string q = string.Empty;
            string vDate = string.Format("{0:dd/MM/yyyy}", ExeDate);           
            DataTable returnDt = null;            

            switch (vInstructionType)
            {
                case 0:
                    // Builds the displayed serial from the prefix followed by the number
                    // left-padded with zeros to 10 digits; for example, prefix 'A' and 123 give
                    // 'A0000000123'. Fnchkvalue is called with 'Clmast' for the client name and
                    // 'Isin' for the security name. The ' ' literal fills the slot that cases 1
                    // and 5 use for Cotherdpid, which keeps the column positions aligned.
                    q = string.Format(@"SELECT cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Clname,
                    Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname, Cmarketcode,
                    Csettlementno, ' ', Nquantity
                    FROM Tbl906onmarket
                    WHERE Nfirmnumber = {0} AND Dexecutiondate = To_Date('{1}', 'DD/MM/YYYY') AND
                    Cstatusflag = 'E' AND Nbatchno = {2} AND
                    (Cinstructionreferenceno IS NULL OR Cinstructionreferenceno = ' ')", CurrUser.FirmNumber, vDate, Batchno);

                    // For a branch login, the text GetBranchQuery returns for this table is
                    // appended after the last condition, so it becomes part of the WHERE clause.
                    // Only cases 0 to 5 and 15 append it.
                    if (user.IsBranchLogin) q += GetBranchQuery("Tbl906onmarket");
                    break;

                case 1:
                    // Has the same layout as case 0, with Cotherdpid in the eighth column and the
                    // tag filter of case 1 in getBatchNo.
                    q = string.Format(@"SELECT cserialnopfx || Lpad(nserialno,10,'0') as Nserialno, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Clname,
                    Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname, Cmarketcode,
                    Csettlementno, Cotherdpid, Nquantity
                    FROM Tbl904offmarket
                    WHERE Nfirmnumber = {0} AND Dexecutiondate = To_Date('{1}', 'DD/MM/YYYY') AND
                    Cstatusflag = 'E' AND Nbatchno = {2} AND TRIM(Cslipbooktag) NOT IN ('L', 'LN') AND
                    (Cinstructionreferenceno IS NULL OR Cinstructionreferenceno = ' ')", CurrUser.FirmNumber, vDate, Batchno);

                    if (user.IsBranchLogin) q += GetBranchQuery("Tbl904offmarket");
                    break;
                  

                case 2:                  
                    // Selects the pool account number in place of a client id and uses ' '
                    // placeholders for the market, settlement and eighth columns to keep the
                    // nine-column layout. Here, and in cases 3 to 5, the serial number is returned
                    // without the prefix and padding.
                    q = string.Format(@"SELECT Nserialno, Cpoolaccountno, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cpoolaccountno) AS Clname,
                    Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname, ' ', ' ', ' ',
                    Nquantity
                    FROM Tbl907intersettle
                    WHERE Nfirmnumber = {0} AND Dexecutiondate = To_Date('{1}', 'DD/MM/YYYY') AND
                    Cstatusflag = 'E' AND Nbatchno = {2} AND
                    (Cinstructionreferenceno IS NULL OR Cinstructionreferenceno = ' ')", CurrUser.FirmNumber, vDate, Batchno);

                    if (user.IsBranchLogin) q += GetBranchQuery("Tbl907intersettle");
                    break;

                case 3:
                    q = string.Format(@"SELECT Nserialno, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Clname,
                    Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname, Cmarketcode,
                    Csettlementno, ' ', Nquantity
                    FROM Tbl925interdepository
                    WHERE Nfirmnumber = {0} AND Dexecutiondate = To_Date('{1}', 'DD/MM/YYYY') AND
                    Cstatusflag = 'E' AND Nbatchno = {2} AND
                    (Cinstructionreferenceno IS NULL OR Cinstructionreferenceno = ' ')", CurrUser.FirmNumber, vDate, Batchno);

                    if (user.IsBranchLogin) q += GetBranchQuery("Tbl925interdepository");
                    break;

                case 4:
                    q = string.Format(@"SELECT Nserialno, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Clname,
                    Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname, Cmarketcode,
                    Csettlementno, ' ', Nquantity
                    FROM Tbl801pooltopool
                    WHERE Nfirmnumber = {0} AND Dexecutiondate = To_Date('{1}', 'DD/MM/YYYY') AND
                    Cstatusflag = 'E' AND Nbatchno = {2} AND
                    (Cinstructionreferenceno IS NULL OR Cinstructionreferenceno = ' ')", CurrUser.FirmNumber, vDate, Batchno);

                    if (user.IsBranchLogin) q += GetBranchQuery("Tbl801pooltopool");
                    break;

                case 5:
                    // Reads off-market rows with tag 'L' or 'LN', the counterpart of case 1, and
                    // includes Cotherdpid.
                    q = string.Format(@"SELECT Nserialno, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Clname,
                   Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname, Cmarketcode,
                   Csettlementno, Cotherdpid, Nquantity
                   FROM Tbl904offmarket
                   WHERE Nfirmnumber = {0} AND Dexecutiondate = To_Date('{1}', 'DD/MM/YYYY') AND
                   Cstatusflag = 'E' AND Nbatchno = {2} AND TRIM(Cslipbooktag) IN ('L', 'LN') AND
                   (Cinstructionreferenceno IS NULL OR Cinstructionreferenceno = ' ')", CurrUser.FirmNumber, vDate, Batchno);

                    if (user.IsBranchLogin) q += GetBranchQuery("Tbl904offmarket");
                    break;

                case 6:
                    // Returns physical share rows of the batch in seven columns, starting with
                    // CDRFNUMBER and the certificate count. It uses the same pending test on
                    // Cdrnnumber as case 6 of getBatchNo.
                    q = string.Format(@"Select CDRFNUMBER, nnoofcertificates, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Clname,
                            Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname, Nquantity
                            from Tblphyshare
                            Where Nfirmnumber = {0}
                            And Dentrydate = To_Date('{1}', 'DD/MM/YYYY')
                            And Nbatchno = '{2}'
                            And Cstatusflag = 'E'
                            And (Trim(Cdrnnumber) Is Null Or Cdrnnumber = ' ' Or Cdrnnumber = '0')
                            ", CurrUser.FirmNumber, vDate, Batchno);

                    break;

                case 7:
                    // Uses the same seven-column layout for Tblremat with Nfiletype 902; case 8
                    // differs only in Nfiletype 900.
                    q = string.Format(@"Select Crrfnumber, nnoofcertificates, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Clname,
                            Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname, Nquantity
                            from Tblremat
                            Where Nfirmnumber = {0}
                            And Dentrydate = To_Date('{1}', 'DD/MM/YYYY')
                            And Nbatchno = '{2}'
                            And Nfiletype = 902
                            And Cstatusflag = 'E'
                            And (Nrrnnumber = 0 Or Nrrnnumber = To_Number(Trim(Crrfnumber)))", CurrUser.FirmNumber, vDate, Batchno);

                    break;

                case 8:
                    q = string.Format(@"Select CRRFNUMBER, nnoofcertificates, Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Clname,
                            Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname, Nquantity
                            from Tblremat
                            Where Nfirmnumber = {0}
                            And Dentrydate = To_Date('{1}', 'DD/MM/YYYY')
                            And Nbatchno = '{2}'
                            And Nfiletype = 900
                            And Cstatusflag = 'E'
                            And (Nrrnnumber = 0 Or Nrrnnumber = To_Number(Trim(Crrfnumber)))", CurrUser.FirmNumber, vDate, Batchno);

                    break;

                case 9:
                    // Pledge rows come back as six columns: the serial, the names looked up for
                    // CPLEDGORBOID and CPLEDGEECLIENTID, the ISIN, its name and the quantity.
                    // Cases 10 to 14 repeat this for Nfiletype 916, 911, 919, 910 and 917.
                    q = string.Format(@"Select Nserialno, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, CPLEDGORBOID) AS CPLEDGOName,
                            Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, CPLEDGEECLIENTID) AS CPLEDGEEName, Cisincode,
                            Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname, Nquantity
                            from Tblpledgedtl
                            Where Nfirmnumber = {0}
                            And Dtransactiondate = To_Date('{1}', 'DD/MM/YYYY')
                            And Nbatchno = '{2}'
                            And Nfiletype = 908
                            And Cstatusflag = 'E'
                            And (Cinstructionreferenceno Is Null Or Cinstructionreferenceno = ' ' or Cinstructionreferenceno='0')", CurrUser.FirmNumber, vDate, Batchno);

                    break;

                case 10:
                    q = string.Format(@"Select Nserialno,Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, CPLEDGORBOID) AS CPLEDGOName, 
                              Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, CPLEDGEECLIENTID) AS CPLEDGEEName, 
                              Cisincode,Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname,
                              Nquantity  from Tblpledgedtl Where Nfirmnumber = {0}   And Dtransactiondate = To_Date('{1}', 'DD/MM/YYYY')
                              And Nbatchno = '{2}'   And Nfiletype = 916   And Cstatusflag = 'E'
                              And (Cinstructionreferenceno Is Null Or Cinstructionreferenceno = ' ' or Cinstructionreferenceno='0')", CurrUser.FirmNumber, vDate, Batchno);

                    break;

                case 11:
                    q = string.Format(@"Select Nserialno,Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, CPLEDGORBOID) AS CPLEDGOName, 
                              Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, CPLEDGEECLIENTID) AS CPLEDGEEName, 
                              Cisincode,Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname,
                              Nquantity  from Tblpledgedtl Where Nfirmnumber = {0}   And Dtransactiondate = To_Date('{1}', 'DD/MM/YYYY')
                              And Nbatchno = '{2}'   And Nfiletype = 911   And Cstatusflag = 'E'
                              And (Cinstructionreferenceno Is Null Or Cinstructionreferenceno = ' ' or Cinstructionreferenceno='0')", CurrUser.FirmNumber, vDate, Batchno);

                    break;

                case 12:
                    q = string.Format(@"Select Nserialno,Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, CPLEDGORBOID) AS CPLEDGOName, 
                              Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, CPLEDGEECLIENTID) AS CPLEDGEEName, 
                              Cisincode,Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname,
                              Nquantity  from Tblpledgedtl Where Nfirmnumber = {0}   And Dtransactiondate = To_Date('{1}', 'DD/MM/YYYY')
                              And Nbatchno = '{2}'   And Nfiletype = 919   And Cstatusflag = 'E'
                              And (Cinstructionreferenceno Is Null Or Cinstructionreferenceno = ' ' or Cinstructionreferenceno='0')", CurrUser.FirmNumber, vDate, Batchno);

                    break;

                case 13:
                    q = string.Format(@"Select Nserialno,Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, CPLEDGORBOID) AS CPLEDGOName, 
                              Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, CPLEDGEECLIENTID) AS CPLEDGEEName, 
                              Cisincode,Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname,
                              Nquantity  from Tblpledgedtl Where Nfirmnumber = {0}   And Dtransactiondate = To_Date('{1}', 'DD/MM/YYYY')
                              And Nbatchno = '{2}'   And Nfiletype = 910   And Cstatusflag = 'E'
                              And (Cinstructionreferenceno Is Null Or Cinstructionreferenceno = ' ' or Cinstructionreferenceno='0')", CurrUser.FirmNumber, vDate, Batchno);

                    break;

                case 14:
                    q = string.Format(@"Select Nserialno,Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, CPLEDGORBOID) AS CPLEDGOName, 
                              Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, CPLEDGEECLIENTID) AS CPLEDGEEName, 
                              Cisincode,Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname,
                              Nquantity  from Tblpledgedtl Where Nfirmnumber = {0}   And Dtransactiondate = To_Date('{1}', 'DD/MM/YYYY')
                              And Nbatchno = '{2}'   And Nfiletype = 917   And Cstatusflag = 'E'
                              And (Cinstructionreferenceno Is Null Or Cinstructionreferenceno = ' ' or Cinstructionreferenceno='0')", CurrUser.FirmNumber, vDate, Batchno);

                    break;         

                case 15:
                    // Selects client master rows of the batch in status 'E' with client status
                    // '06' or '07'. ExeDate is not part of this query, so the firm and batch
                    // number alone pick the rows. It returns the internal reference, client id and
                    // client name.
                    q = string.Format(@"Select t.cdpinternalreferenceno,t.cclientboid,t.cclientname from Tblclmast t
                           Where Nfirmnumber = {0}    And Cstatusflag = 'E'   And Cclientstatus In ('06', '07') 
                            And Nbatchno = {1}", CurrUser.FirmNumber, Batchno);

                    if (user.IsBranchLogin) q += GetBranchQuery("Tblclmast");
                    break;

                case 16:
                    // Filters Tblnsdlclmast by firm, status and batch only, returning the client
                    // id and name.
                    q = string.Format(@"Select t.cclientboid,t.cclientname
                              from Tblnsdlclmast t Where Nfirmnumber = {0}   And Cstatusflag = 'E' 
                            And Nbatchno = {1}", CurrUser.FirmNumber, Batchno);

                    break;

                case 17:
                    // Returns cheque details from both tables. Decode maps the trimmed slip-book
                    // tag to a label, for example 'ST' to 'CM Pool to Pool', and passes any
                    // unlisted tag through unchanged. For Tblclientchq the last cheque number is
                    // start plus count minus one; for example, start 101 and 50 cheques give 150.
                    // The stop-table branch uses its stored nendchequeno and reports 0 as the book
                    // number. Order By 1 Desc sorts the union by client id, highest first.
                    q = string.Format(@"Select t.cclientboid,Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Clname,t.cslipbooktag,t.nbooknumber,
                                           Decode(Trim(t.Cslipbooktag),'L','Account Transfer','S','CM Delivery Out','ST','CM Pool to Pool',
                                           'SS','Inter Settlement','N','Inter Depository','T','CM Payout to Client','W','Pledge Instructions',
                                           'LN','Client Combined','D','Demat Instructions',t.Cslipbooktag) as Cslipbooktag,
                                            t.cserialnopfx,t.nstartchequeno,(t.nstartchequeno+t.ntotalcheques)-1 as nendchequeno 
                                            From Tblclientchq t Where Nfirmnumber = {0} And Nbatchno = {1}  And Cstatus = 'E'
                                            Union all
                                            Select t.cclientboid,Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Clname,t.cslipbooktag,0 as nbooknumber,
                                           Decode(Trim(t.Cslipbooktag),'L','Account Transfer','S','CM Delivery Out','ST','CM Pool to Pool',
                                           'SS','Inter Settlement','N','Inter Depository','T','CM Payout to Client','W','Pledge Instructions',
                                           'LN','Client Combined','D','Demat Instructions',t.Cslipbooktag) as Cslipbooktag,
                                            t.cserialnopfx,t.nstartchequeno,t.nendchequeno 
                                            From Tblclientchqstop t Where Nfirmnumber = {0} And Nbatchno = {1}  And Cstatus = 'E'
                                            Order By 1 Desc", user.FirmNumber, Batchno);
                    break;

                case 18:       
                case 19:            
                    // Cases 18 and 19 share this query, which has no Nfiletype filter, so only the
                    // firm, date, status, batch number and reference test choose the rows. The
                    // serial uses the same prefix plus 10-digit form as case 0.
                    q = string.Format(@"SELECT cserialnopfx || Lpad(nserialno, 10, '0') as Nserialno,
                                               Cclientboid,
                                               Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid) AS Clname,
                                               Cotherdpid,
                                               t.cotherclientboid,
                                               t.ctransferreason
                                               FROM tbl940941actransmissionclosure t
                                               WHERE Nfirmnumber = {0}
                                               AND Dexecutiondate = To_Date('{1}', 'DD/MM/YYYY')
                                               AND Cstatusflag = 'E'
                                               AND Nbatchno = {2}
                                               AND (Cinstructionreferenceno IS NULL OR Cinstructionreferenceno = ' ')", user.FirmNumber, vDate, Batchno);
                    break;

                case 20:      
                case 21:  
                    // Cases 20 and 21 share this query. The comma-separated FROM with equality
                    // conditions is an inner join, so a row is returned only when both its level
                    // and its reason code have entries in the lookup tables. The row's own reason
                    // text is returned as freezedesc, alongside the lookup table's
                    // creasondescription.
                    q = string.Format(@"  select t.cclientboid,
                                               Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, t.cclientboid) AS Cclientname,
                                               t.cisincode,
                                                Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, t.cisincode) AS Ccompanyname,
                                               t.nquantity,
                                               t.creasondescription as freezedesc,
                                               r.creasondescription,
                                               l.cleveldescription,
                                               t.cremarks,
                                               t.cfreezereferenceno
                                               from tbl936937accountfreezeunfreeze t,
                                               tblfreezeunfreezelevellookup   l,
                                               tblfreezeunfreezereasonlookup  r
                                               where t.nfirmnumber = {0}
                                               and t.nfreezeunfreezelevel = l.nfreezeunfreezelevel
                                               and t.nreasoncode = r.nreasoncode
                                               AND Dexecutiondate = To_Date('{1}', 'DD/MM/YYYY')
                                               AND t.Nbatchno = {2}
                                               AND t.Cstatusflag = 'E'
                                               AND (Cinstructionreferenceno IS NULL OR Cinstructionreferenceno = ' ')", user.FirmNumber, vDate, Batchno);
                    break;

                case 22:                    
                    // Returns the batch's tblspicepoaregister rows, with the export day matched by
                    // trunc as in getBatchNo: client id, name, Ccmbpid and Cpoaid.
                    q = string.Format(@" select t.cclientboid,
                                               Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, t.cclientboid) AS Cclientname,
                                               t.ccmbpid, t.cpoaid from tblspicepoaregister t
                                               where t.nfirmnumber = {0}
                                               and trunc(dexportdate) = To_Date('{1}', 'DD/MM/YYYY')
                                               and t.Nbatchno = {2}
                                               and (NINTERNETINSTRUCTIONID IS NULL OR NINTERNETINSTRUCTIONID = '0')", user.FirmNumber, vDate, Batchno);
                    break;
            }


            // Executes the command the same way as getBatchNo and keeps only the first result
            // table.
            DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(q);
            returnDt = CurrentDatabase.ExecuteDataSet(dbCmd).Tables[0];
            return returnDt;
        }

        /// <summary>
        /// Re-initialises one batch by calling dpnsdl.SP_REINITIALIZEBATCH with the firm,
        /// instruction type, date text and batch number, and returns the procedure's Oresult text,
        /// trimmed. An exception is passed to Helper.SendException instead of being thrown, and the
        /// method then returns Result as it stood, which is empty if nothing had been assigned.
        /// </summary>
        public string SaveBatchReInitial(int vInstructionType, DateTime ExeDate, int Batchno)
        {
            string Result = string.Empty;
            string vDate = string.Format("{0:dd/MM/yyyy}", ExeDate);
            try
            {
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_REINITIALIZEBATCH");
                // Declares Oresult as an ANSI string output parameter with room for up to 5000
                // characters; the delegate below reads it back.
                CurrentDatabase.AddOutParameter(cmd, "Oresult", System.Data.DbType.AnsiString, 5000);
                // IMUACT is always sent as the constant "I".
                CurrentDatabase.AddInParameter(cmd, "IMUACT", System.Data.DbType.AnsiString, "I");
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", System.Data.DbType.Int32, CurrUser.FirmNumber);
                // ICOPTION receives the same 0 to 22 code that the query methods switch on, so the
                // procedure and the queries share one numbering of instruction types.
                CurrentDatabase.AddInParameter(cmd, "ICOPTION", System.Data.DbType.Int32, vInstructionType);
                // Sends the date as text in the same dd/MM/yyyy form the queries use, not as a
                // date-typed parameter.
                CurrentDatabase.AddInParameter(cmd, "ICEXECDATE", System.Data.DbType.AnsiString, vDate);
                CurrentDatabase.AddInParameter(cmd, "INBATCHNO", System.Data.DbType.Int32, Batchno);
                // Helper.BeginTran receives the database, the command and a delegate that reads
                // Oresult and returns it; the value BeginTran returns is stored in Result.
                Result = Helper.BeginTran(CurrentDatabase, cmd, delegate
                {
                    // Convert.ToString returns an empty string for null or DBNull, so a missing
                    // output value becomes "" rather than causing an exception here.
                    Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                    return Result;
                });

            }
            catch (Exception ex)
            {
                // The exception is reported but not rethrown, so callers learn the outcome only
                // from the returned text.
                Helper.SendException(ex);
            }
            // Trim strips leading and trailing spaces from the returned message.
            return Result.Trim();
        }       
    }
}
