/*
 * Reads and updates remat requests in tblremat for the verify, unverify and reject screens. Each
 * public method first turns the caller's FormType into a file-type code: the three DPRemat verify,
 * unverify and reject forms select the remat code, and every other form keeps the demat code.
 * getRematDates lists entry dates for a status. getRematApprovalDetails returns the request rows
 * for the grid. SetRematApproval passes the same firm number and file type to one of three stored
 * procedures and returns that procedure's ORESULT text.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using CYLEDOR.DAL;
using Model.Settings;

namespace DataAccessLayer.Transactions.Remat
{
    public class dalRematVerifyUnverifyReject : DALBase
    {
        /// <summary>
        /// File-type codes compared with tblremat.nfiletype, and also passed to the stored
        /// procedures as INFILETYPE.
        /// </summary>
        private const int _DEMAT_REQUEST_CLIENTFILE = 900;
        private const int _REMAT_REQUEST_CLIENTFILE = 902;

        public dalRematVerifyUnverifyReject(Model.User.modUsers user) : base(user) { }

        public DataTable getRematDates(string vRematStatus, FormType vReport)
        {
            StringBuilder strSQL = new StringBuilder();
            System.Data.DataSet ds = null;
            try
            {
                // Demat is the default. The DPRematCont forms are not in the switch, so they keep
                // the demat code.
                int DocType = _DEMAT_REQUEST_CLIENTFILE;
                switch (vReport)
                {
                    case FormType.DPRematVerification:
                    case FormType.DPRematUnVerification:
                    case FormType.DPRematReject:
                        DocType = _REMAT_REQUEST_CLIENTFILE;
                        break;
                }
                               
                // The status is bound as :statusflag. DocType is written into the SQL text, but it
                // can only be one of the two constants.
                strSQL.Append(string.Format("  select distinct dentrydate as dentrydate from tblremat"));
                strSQL.Append(string.Format("  where cstatusflag = :statusflag and nfiletype = {0} ", DocType));
                // Sorts the distinct dates in ascending order, so the earliest entry date is the
                // first row.
                strSQL.Append(string.Format("  order by 1 "));
                DbCommand objDBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
                CurrentDatabase.AddInParameter(objDBCommand, "statusflag", DbType.AnsiString, vRematStatus);
                ds = CurrentDatabase.ExecuteDataSet(objDBCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        public DataTable getRematApprovalDetails(string vDpStatus, DateTime? vEntryDate, FormType vReport)
        {
            StringBuilder strSQL = new StringBuilder();
            System.Data.DataSet ds = null;
            try
            {
                int DocType = _DEMAT_REQUEST_CLIENTFILE;
                switch (vReport)
                {
                    case FormType.DPRematVerification:
                    case FormType.DPRematUnVerification:
                    case FormType.DPRematReject:
                        DocType = _REMAT_REQUEST_CLIENTFILE;
                        break;
                }

                // Codes are turned into text in SQL. NTYPEOFSECURITIES 1 to 5 becomes a label and
                // any other value becomes null. CTYPEOFLOT 'M' becomes Market Lot, and every other
                // value, including null, becomes Jumbo.
                strSQL.Append("   Select DENTRYDATE, CRRFNUMBER, NRRNNUMBER, CCLIENTBOID,CISINCODE,  NQUANTITY,");
                strSQL.Append("       DeCode(NTYPEOFSECURITIES,1, 'Equity', 2, 'Debentures', 3,'Bonds',");
                strSQL.Append("            4,'Units', 5,'Others') As CTYPEOFSECURITIES,");
                strSQL.Append("   DeCode(CTYPEOFLOT, 'M', 'Market Lot', 'Jumbo') As CTYPEOFLOT, 'N',");
                // Client, branch, family and company names come from dpnsdl.fnchkvalue, which is
                // called once per row for each field.
                strSQL.Append("      dpnsdl.fnchkvalue('Clmast', Nfirmnumber, CCLIENTBOID) CCLIENTNAME,");
                strSQL.Append(" Dpnsdl.Fnchkvalue('BranchCode', Nfirmnumber, Cclientboid) As Cbranchcode, Dpnsdl.Fnchkvalue('BranchName', Nfirmnumber, Cclientboid) As Cbranchname,");
                strSQL.Append(" Dpnsdl.Fnchkvalue('FamilyCode', Nfirmnumber, Cclientboid) As Cfamilycode, Dpnsdl.Fnchkvalue('FamilyName', Nfirmnumber, Cclientboid) As Cfamilyname,");
                strSQL.Append("    dpnsdl.fnchkvalue('Isin', Nfirmnumber, CISINCODE) ccompanyname,");
                strSQL.Append("      CMAKER,CCHECKER, NTRANSACTION,");
                strSQL.Append("    Chr(160) || To_Char(DENTRYDATE, 'DD/MM/YYYY'),");
                strSQL.Append("      csecondholder, cthirdholder,tbllockincode.clockindescription ");
                strSQL.Append(" ,tblRemat.Rowid as cRowid ,tblRemat.nfiletype,tblremat.dlockinreleasedate as Dlockinexpirydate,tblremat.nnoofcertificates, ");
                // The slip-book tag is a constant column: R for remat requests and RP for demat
                // requests.
                strSQL.AppendFormat("'{0}' as CSLIPBOOKTAG, 0 As Nmarketrate", (DocType == _REMAT_REQUEST_CLIENTFILE) ? "R" : "RP");
                strSQL.Append("    From tblRemat,tbllockincode ");
                strSQL.AppendFormat("   Where Nfirmnumber = {0} ", user.FirmNumber);
                // nvl maps a null lock-in code to 0, so rows without a lock-in code still join to
                // the tbllockincode row numbered 0 and are not dropped by the join.
                strSQL.Append(" and tbllockincode.nlockincode=nvl(tblRemat.Nlockincode,0) ");
                
                // The unverification screen never filters by date, so it lists every pending row
                // whatever the date. Other screens compare the entry date as dd/MM/yyyy text,
                // which matches the whole calendar day.
                if (vReport != FormType.DPRematUnVerification && vEntryDate.HasValue)
                    strSQL.AppendFormat("   and To_Char(DENTRYDATE,'DD/MM/YYYY')='{0:dd/MM/yyyy}' ", vEntryDate);
                // The placeholder is added only when a status is given. The parameter below is
                // added under the same test, so the SQL text and the parameter list always agree.
                if (!string.IsNullOrWhiteSpace(vDpStatus))
                    strSQL.Append(" AND CSTATUSFLAG = :statusflag ");
                
                strSQL.AppendFormat("     And Nfiletype = {0} ", DocType);

                DbCommand objDBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
                if (!string.IsNullOrWhiteSpace(vDpStatus))
                    CurrentDatabase.AddInParameter(objDBCommand, "statusflag", DbType.AnsiString, vDpStatus);
                ds = CurrentDatabase.ExecuteDataSet(objDBCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        public string SetRematApproval(string vFileName, FormType vReport)
        {
            string result = string.Empty;
            
            try
            {
                DbCommand cmd = null;
                int DocType = _DEMAT_REQUEST_CLIENTFILE;
                switch (vReport)
                {
                    case FormType.DPRematVerification:
                    case FormType.DPRematUnVerification:
                    case FormType.DPRematReject:
                        DocType = _REMAT_REQUEST_CLIENTFILE;
                        break;
                }

                // The Cont form types choose a procedure here even though the switch above left
                // them with the demat file type.
                if (vReport == FormType.DPRematVerification || vReport == FormType.DPRematContVerification)
                    cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_rematverify");
                else if (vReport == FormType.DPRematUnVerification || vReport == FormType.DPRematContUnVerification)
                    cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_rematunverify");
                else if (vReport == FormType.DPRematReject || vReport == FormType.DPRematContReject)
                    cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_rematreject");

                // ORESULT is the procedure's message and can hold up to 5000 characters. IMUACT is
                // always passed as U.
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.AnsiString, "U");
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "ICFILENAME", DbType.AnsiString, vFileName);
                CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY", DbType.AnsiString, user.DBFileDirectory);
                CurrentDatabase.AddInParameter(cmd, "INFILETYPE", DbType.Int32, DocType);

                // Helper.BeginTran runs cmd. The delegate reads ORESULT and returns it, and that
                // text becomes result.
                result = Helper.BeginTran(CurrentDatabase, cmd,
                                          delegate
                                          {
                                              result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                                              return result;
                                          });
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // Trims the trailing padding that a fixed-size output parameter can carry.
            return result.Trim();
        }
    }
}
