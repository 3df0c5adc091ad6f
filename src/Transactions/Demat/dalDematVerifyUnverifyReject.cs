/*
 * Reads and updates demat requests for the signed-in user's firm, using the inherited
 * CurrentDatabase and user. getDematApprovalDetails builds one SQL query over the physical-share
 * view joined to the ISIN, DP status and lock-in tables. It narrows the rows by an optional entry
 * date and status flag and returns the first table. SetDematApproval picks one of three stored
 * procedures by form type, passes firm, file and dispatch details, and returns the trimmed text of
 * the ORESULT output parameter.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using Model;
using System.Data.Common;
namespace DataAccessLayer.Transactions.Demat
{
    /// <summary>
    /// The user given at construction supplies the firm number and file directory used by every
    /// query and procedure call here.
    /// </summary>
    public class dalDematVerifyUnverifyReject:DALBase
    {
        public dalDematVerifyUnverifyReject(Model.User.modUsers user):base(user)
        {
        }

        /// <summary>
        /// Returns one row per request for the user's firm, sorted by Ntransaction. A non-blank
        /// vDpStatus must equal Cstatusflag. vEntryDate limits rows to that entry date, except on
        /// the unverify form, which sees every date.
        /// </summary>
        public DataTable getDematApprovalDetails(String vDpStatus,DateTime? vEntryDate,Model.Settings.FormType vReport)
        {
            StringBuilder strSql = new StringBuilder();
            DataSet dsGenerated = null;
          

            try
            {
                  
                // cRefno joins the trimmed DRF number and transaction number with a slash, so DRF
                // 'AB12 ' with transaction 17 gives 'AB12/17'.
                strSql.Append(" SELECT Dentrydate, Cdrfnumber, TRIM(Cdrfnumber) || '/' || TRIM(To_Char(Ntransaction)) AS cRefno, ");
                strSql.Append(" Cclientboid, Vwphyshare.Cisincode, Nquantity, Ddispatchdate, Nstartdistinctiveno, ");
                // Branch and family code and name each come from a separate Dpnsdl.Fnchkvalue call
                // per row, keyed by firm number and client BO ID.
                strSql.Append(" Dpnsdl.Fnchkvalue('BranchCode', Nfirmnumber, Cclientboid) As Cbranchcode, Dpnsdl.Fnchkvalue('BranchName', Nfirmnumber, Cclientboid) As Cbranchname,");
                strSql.Append(" Dpnsdl.Fnchkvalue('FamilyCode', Nfirmnumber, Cclientboid) As Cfamilycode, Dpnsdl.Fnchkvalue('FamilyName', Nfirmnumber, Cclientboid) As Cfamilyname,");
                strSql.Append(" Nenddistinctiveno, Cfolionumber, Cclientname, Vwphyshare.Ccompanyname, Cmaker, cChecker, ");
                strSql.Append(" Ntransaction, Nsubtransaction, Csecondholdername, Cthirdholdername, Ccertificatenumber, ");
                strSql.Append(" Nnoofcertificates,Tblisin.Nfacevalue, Tbldpstatus.Cdpstatusdescription,Vwphyshare.Dlockinexpirydate,");
                strSql.Append(" Vwphyshare.CFOLIONUMBER,Vwphyshare.Cnumberofsoa,Vwphyshare.Callunitsindicator,Vwphyshare.Ddocumentreceiveddate,");
                strSql.Append("Vwphyshare.Cmutualfundindicator,Vwphyshare.Cmffolionumber,tbllockincode.clockindescription  ");
                
                // Each row also carries the view's Rowid as cRowid, a constant slip book tag 'D'
                // and a market rate of 0.
                strSql.Append(" ,Vwphyshare.Rowid as cRowid,'D' as CSLIPBOOKTAG, 0 As Nmarketrate  ");

                strSql.Append(" FROM Vwphyshare, Tblisin, Tbldpstatus,tbllockincode ");
                strSql.Append(String.Format(" where nfirmnumber = {0} ",user.FirmNumber));
                strSql.Append(" AND Vwphyshare.Cisincode = Tblisin.Cisincode ");
                // nvl turns a null lock-in code into 0, so shares without a lock-in code join to
                // the lock-in entry coded 0.
                strSql.Append(" and tbllockincode.nlockincode=nvl(vwphyshare.Nlockincode,0) ");
                strSql.Append(" AND Tblisin.Csecuritystatus = Tbldpstatus.Cdpstatus ");
                // The date is written into the SQL as a literal in dd-MMM-yyyy form: two-digit
                // day, three-letter month, four-digit year.
                if (vReport != Model.Settings.FormType._mnuGen_DMATUNVERIFY && vEntryDate != null ) 
                   strSql.AppendFormat("   And Dentrydate = '{0:dd-MMM-yyyy}' ", vEntryDate); 
                // The status clause and its bind parameter are added under the same test, so the
                // :vDpStatus placeholder always has a value bound to it.
                if (!string.IsNullOrWhiteSpace(vDpStatus))
                    strSql.Append(" AND Cstatusflag = :vDpStatus ");
                strSql.Append("  ORDER BY Ntransaction ");
              
                
                DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(System.Convert.ToString(strSql));
                if (!string.IsNullOrWhiteSpace(vDpStatus))
                    CurrentDatabase.AddInParameter(dbCmd, "vDpStatus", DbType.AnsiString, vDpStatus);
                dsGenerated = CurrentDatabase.ExecuteDataSet(dbCmd);
              
            }
            catch(Exception ex)
            {
                // Errors are passed to Helper.SendException and are not rethrown.
                Helper.SendException(ex);
            }
                return dsGenerated.Tables[0];
        }

        /// <summary>
        /// Runs the verify, unverify or reject procedure for the given file name in the user's file
        /// directory, and returns the procedure's result message.
        /// </summary>
        public string SetDematApproval(DateTime vDispatchDate,string vFileName,Model.Settings.FormType vReport)
        {

             string result = string.Empty;
           
             try
             {
                 DbCommand cmd = null;


                 // Each of the three demat form types maps to its own dpnsdl procedure.
                 if (vReport == Model.Settings.FormType._mnuGen_DMATVERIFY)
                     cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_dematverify");
                 else if (vReport == Model.Settings.FormType._mnuGen_DMATUNVERIFY)
                     cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_dematunverify");
                 else if (vReport == Model.Settings.FormType._mnuGen_DMATREJECT)
                     cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_dematreject");

                 // ORESULT returns a message of up to 5000 characters. IMUACT is always 'U' for
                 // all three procedures.
                 CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
                 CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.AnsiString, "U");
                 CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
                 CurrentDatabase.AddInParameter(cmd, "ICFILENAME", DbType.AnsiString, vFileName);
                 CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY", DbType.AnsiString, user.DBFileDirectory);
                 // Unverify receives no dispatch date. Verify and reject receive it as a
                 // dd/MM/yyyy string, not as a date type.
                 if (vReport != Model.Settings.FormType._mnuGen_DMATUNVERIFY)
                     CurrentDatabase.AddInParameter(cmd, "ICDISPATCHDATE", DbType.AnsiString,string.Format("{0:dd/MM/yyyy}",vDispatchDate));

                 // The callback reads ORESULT. Whatever Helper.BeginTran returns becomes the
                 // result.
                 result = Helper.BeginTran(CurrentDatabase, cmd, () =>
                 {
                     result = System.Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                     return result;
                 });

             }
             catch (Exception ex)
             {
                 // After an exception, the method returns whatever result held, which is empty if
                 // nothing was assigned.
                 Helper.SendException(ex);
             }
            return result.Trim();
        }


       
        
    }
}
