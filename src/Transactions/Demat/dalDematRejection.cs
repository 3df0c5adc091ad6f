/*
 * Supplies the data behind the demat rejection screens for the user's firm. Two report methods
 * return rejected demat requests for a date range. One builds a large Oracle query over
 * transaction history directly; the other hands the range to the APC_DematAgeingAnalysis report
 * class along with the user's login and decrypted password. SetDematRejection passes a file name
 * and an action to dpnsdl.sp_rejectdemat. getDematSaveDetails reads back the Tblrejdemat rows with
 * status 'A', with error text and client contact details added.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.Transactions.Demat;
using Model.User;
using System.Data.Common;
using ldNSDLDLL.Class.Reports.MIS;
using Model.Helper;



namespace DataAccessLayer.Transactions.Demat
{
    public class dalDematRejection : DALBase
    {
        public dalDematRejection(modUsers user) : base(user) { }

        /// <summary>
        /// Builds the rejection report as one SQL statement. The t_Demat step maps DRN numbers to
        /// DRF numbers and certificate counts. The t_Dematqty step sums accepted and rejected
        /// quantities per client, ISIN, DPM transaction and narration code. The final select groups
        /// the request rows and keeps only those with a rejected quantity. Dates are formatted into
        /// the text, not bound as parameters.
        /// </summary>
        public DataTable getDematRejectionDetailsOld(modDematRejectionReport vDematDetails)
        {
            StringBuilder sb = new StringBuilder();
            DataSet ds = null;

            try
            {
                sb.Append(" WITH t_Demat AS ");
                // Nvl(TRIM(...), 0) turns a blank DRN number into 0 before To_Number, so blank
                // values become 0 instead of null.
                sb.Append("  (SELECT Cdrfnumber, Nnoofcertificates, To_Number(Nvl(TRIM(Cdrnnumber), 0)) AS Ndrnnumber ");
                sb.Append("     FROM Tblphyshare ");
                sb.AppendFormat("    WHERE Nfirmnumber = {0} ", user.FirmNumber);
                // Only entries made on or after the report's from date are used, with no upper
                // bound on entry date.
                sb.AppendFormat("      AND Dentrydate >= TO_DATE('{0}', 'DD/MM/YYYY')), ",
                    string.Format("{0:dd/MM/yyyy}", vDematDetails.DFROMDATE));
                sb.Append(" t_Dematqty AS ");
                sb.Append("  (SELECT Cclientboid AS Dcclientboid, Cisincode AS Dcisincode, ");
                sb.Append("          Nnsdldpmtransactionno AS Dnnsdldpmtransactionno, ");
                // Each group holds a single narration code, so each CASE yields either the summed
                // quantity or NULL for the whole group. Codes in the first list fill Confirmqty,
                // and codes in the second list fill Rejectedqty, Crejectioncode and Cerrordesc.
                sb.Append("          CASE ");
                sb.Append("              WHEN (Nbookingnarrationcode = 12 OR Nbookingnarrationcode = 10103 OR ");
                sb.Append("                   Nbookingnarrationcode = 10104 OR Nbookingnarrationcode = 10106) THEN ");
                sb.Append("               SUM(Nquantity) ");
                sb.Append("              ELSE ");
                sb.Append("               NULL ");
                sb.Append("          END AS Confirmqty, ");
                sb.Append("          CASE ");
                sb.Append("              WHEN (Nbookingnarrationcode = 13 OR Nbookingnarrationcode = 14 OR ");
                sb.Append("                   Nbookingnarrationcode = 10107 OR Nbookingnarrationcode = 10108 OR ");
                sb.Append("                   Nbookingnarrationcode = 11321 OR Nbookingnarrationcode = 11322) THEN ");
                sb.Append("               SUM(Nquantity) ");
                sb.Append("              ELSE ");
                sb.Append("               NULL ");
                sb.Append("          END AS Rejectedqty, ");
                sb.Append("          CASE ");
                sb.Append("              WHEN (Nbookingnarrationcode = 13 OR Nbookingnarrationcode = 14 OR ");
                sb.Append("                   Nbookingnarrationcode = 10107 OR Nbookingnarrationcode = 10108 OR ");
                sb.Append("                   Nbookingnarrationcode = 11321 OR Nbookingnarrationcode = 11322) THEN ");
                sb.Append("               MAX(Crejectioncode1) ");
                sb.Append("              ELSE ");
                sb.Append("               NULL ");
                sb.Append("          END AS Crejectioncode, ");
                sb.Append("          CASE ");
                sb.Append("              WHEN (Nbookingnarrationcode = 13 OR Nbookingnarrationcode = 14 OR ");
                sb.Append("                   Nbookingnarrationcode = 10107 OR Nbookingnarrationcode = 10108 OR ");
                sb.Append("                   Nbookingnarrationcode = 11321 OR Nbookingnarrationcode = 11322) THEN ");
                sb.Append("               MAX(TRIM(Cerrordescription)) ");
                sb.Append("              ELSE ");
                sb.Append("               NULL ");
                sb.Append("          END AS Cerrordesc ");
                sb.Append("     FROM Tbltrnhistory, Tblerror ");
                // Crejectioncode1 is converted to a number to compare with Nerrorcode, and (+)
                // keeps history rows that have no matching error row.
                sb.Append("    WHERE To_Number(Tbltrnhistory.Crejectioncode1) = Nerrorcode(+) ");
                sb.AppendFormat("      AND Nfirmnumber =  {0} ", user.FirmNumber);
                sb.Append("      AND (Nbookingnarrationcode = 12 OR Nbookingnarrationcode = 10103 OR ");
                sb.Append("           Nbookingnarrationcode = 10104 OR Nbookingnarrationcode = 10106 OR ");
                sb.Append("           Nbookingnarrationcode = 13 OR Nbookingnarrationcode = 14 OR Nbookingnarrationcode = 10107 OR ");
                sb.Append("           Nbookingnarrationcode = 10108 OR Nbookingnarrationcode = 11321 OR ");
                sb.Append("           Nbookingnarrationcode = 11322) ");
                sb.AppendFormat("      AND Dtransactiondate >= TO_DATE('{0}', 'DD/MM/YYYY') ",
                   string.Format("{0:dd/MM/yyyy}",vDematDetails.DFROMDATE));
                // History counted here runs from the from date up to today, not up to the report's
                // to date.
                sb.Append("      AND Dtransactiondate <= Trunc(SYSDATE) ");
                sb.Append("      AND Ntransactiontype = 1 ");
                sb.Append("    GROUP BY Cclientboid, Cisincode, Nnsdldpmtransactionno, Nbookingnarrationcode) ");
                // Cdrfnumber and Totcert come from t_Demat through an outer join, so a DRN with no
                // matching entry still appears, with these columns null.
                sb.Append(" SELECT Tbltrnhistory.Nnsdldpmtransactionno AS Drnno, MAX(t_Demat.Cdrfnumber) AS Cdrfnumber, ");
                sb.Append("        Tbltrnhistory.Cclientboid AS Boid, ");
                sb.Append("        Dpnsdl.Fnchkvalue('Clmast', Tbltrnhistory.Nfirmnumber, Tbltrnhistory.Cclientboid) AS Cclientname, ");
                sb.Append("        Tbltrnhistory.Cisincode AS Isincode, ");
                sb.Append("        Dpnsdl.Fnchkvalue('Isin', Tbltrnhistory.Nfirmnumber, Tbltrnhistory.Cisincode) AS Isinname, ");
                sb.Append("        To_Char(Dtransactiondate, 'dd/mm/yyyy') AS Setupdate, ");
                sb.Append("        MAX(t_Demat.Nnoofcertificates) AS Totcert, ");
                sb.Append("        SUM(CASE ");
                sb.Append("                WHEN (Nbookingnarrationcode = 11 OR Nbookingnarrationcode = 10101 OR ");
                sb.Append("                     Nbookingnarrationcode = 10102 OR Nbookingnarrationcode = 10105) THEN ");
                sb.Append("                 Nquantity ");
                sb.Append("                ELSE ");
                sb.Append("                 0 ");
                sb.Append("            END) AS Requestedquantity, SUM(t_Dematqty.Confirmqty) AS Acceptedquantity, ");
                sb.Append("        SUM(t_Dematqty.Rejectedqty) AS Rejectedquantity, ");
                sb.Append("        MAX(t_Dematqty.Crejectioncode) AS Rejectioncode, ");
                sb.Append("        MAX(t_Dematqty.Cerrordesc) AS Rejectionreason, MAX(Tblrejdemat.Cremarks) AS Cremarks, ");
                sb.Append("        ' ' AS Cstatus ");
                sb.Append("   FROM Tbltrnhistory, t_Demat, t_Dematqty, Tblrejdemat ");
                // Every join to t_Demat, t_Dematqty and Tblrejdemat is an outer join, so request
                // rows are kept whether or not entries, outcomes or saved remarks exist for them.
                sb.Append("  WHERE Tbltrnhistory.Nnsdldpmtransactionno = t_Demat.Ndrnnumber(+) ");
                sb.Append("    AND Tbltrnhistory.Cclientboid = t_Dematqty.Dcclientboid(+) ");
                sb.Append("    AND Tbltrnhistory.Cisincode = t_Dematqty.Dcisincode(+) ");
                sb.Append("    AND Tbltrnhistory.Nnsdldpmtransactionno = t_Dematqty.Dnnsdldpmtransactionno(+) ");
                sb.Append("    AND Tbltrnhistory.Nfirmnumber = Tblrejdemat.Nfirmnumber(+) ");
                sb.Append("    AND Tbltrnhistory.Nnsdldpmtransactionno = Tblrejdemat.Ndrnnumber(+) ");
                sb.Append("    AND Tbltrnhistory.Cclientboid = Tblrejdemat.Cclientboid(+) ");
                sb.Append("    AND Tbltrnhistory.Cisincode = Tblrejdemat.Cisincode(+) ");
                sb.AppendFormat("    AND Tbltrnhistory.Nfirmnumber = {0} ", user.FirmNumber);
                sb.AppendFormat("    AND Dtransactiondate >= TO_DATE('{0}', 'DD/MM/YYYY') ",
                    string.Format("{0:dd/MM/yyyy}", vDematDetails.DFROMDATE));
                sb.AppendFormat("    AND Dtransactiondate <= TO_DATE('{0}', 'DD/MM/YYYY') ",
                    string.Format("{0:dd/MM/yyyy}", vDematDetails.DTODATE));
                sb.Append("    AND Ntransactiontype = 1 ");
                // Only request rows with these four codes are grouped; outcome codes reach the
                // result only through t_Dematqty.
                sb.Append("    AND Nbookingnarrationcode IN (11, 10101, 10102, 10105) ");
                sb.Append("  GROUP BY Tbltrnhistory.Nnsdldpmtransactionno, Tbltrnhistory.Cclientboid, Tbltrnhistory.Cisincode, ");
                sb.Append("           Tbltrnhistory.Dtransactiondate, Tbltrnhistory.Nfirmnumber ");
                // Keeps groups that have some rejected quantity. For example, a request of 100
                // with only an accepted outcome has every Rejectedqty NULL, so SUM gives NULL,
                // NULL > 0 is not true and the row is dropped. A request with a rejected outcome
                // of 40 sums to 40 and is kept.
                sb.Append(" HAVING SUM (t_Dematqty.Rejectedqty) > 0 ");

                DbCommand cmd = base.CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));

                ds = base.CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                #region "Error Log"
                //ERROR TO BE LOGGED
                Helper.SendException(ex);
                #endregion
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Gets the rejection report from APC_DematAgeingAnalysis instead of from SQL here. The
        /// report object is given this class's database as OraConnection, then the user's login,
        /// decrypted password, DataString, firm, the date range and the RejectedDemat request type.
        /// </summary>
        public DataTable getDematRejectionDetails(modDematRejectionReport vDematDetails)
        {
            StringBuilder sb = new StringBuilder();
            string error = string.Empty;
            DataTable dt = new DataTable();

            APC_DematAgeingAnalysis oDematAgeing = new APC_DematAgeingAnalysis();
            oDematAgeing.OraConnection = base.CurrentDatabase;

            // Errors come back through error by reference rather than as exceptions. When HasError
            // reports one, it is forwarded to SendException, and dt is returned either way.
            dt = oDematAgeing.DematAgeingAnalysis(user.LoginName,
                EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber,
                Convert.ToDateTime(vDematDetails.DFROMDATE), Convert.ToDateTime(vDematDetails.DTODATE),
                APC_DematAgeingAnalysis.DematRequestType.RejectedDemat,
                0, null, null, null, null, null, null, null, null,
                user.FiredFrom, ref error);

            if (Model.ExceptionFormating.HasError(error))
                Model.ExceptionFormating.SendException(error);

            return dt;
        }

        /// <summary>
        /// Runs dpnsdl.sp_rejectdemat with the action, firm, file name and the user's file
        /// directory, and returns its trimmed ORESULT text. If an exception is thrown before result
        /// is assigned, it goes to Helper.SendException and the method returns an empty string.
        /// </summary>
        public string SetDematRejection(string vFileName,string vAction)
        {
            string result = string.Empty;
            try
            {
                DbCommand cmd = null;          
                cmd = base.CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_rejectdemat");
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.AnsiString,vAction);
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "ICFILENAME", DbType.AnsiString, vFileName);
                CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY", DbType.AnsiString, user.DBFileDirectory);

                // Helper.BeginTran receives the command and a callback that reads the output
                // parameter, and its return value becomes result.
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

            return result.Trim();
        }

        /// <summary>
        /// Lists the firm's saved rejections with status 'A', adding the error description, the
        /// branch code and the client's address and phone numbers. All three tables are
        /// inner-joined, so a rejection is left out when its code has no Tblerror row of file type
        /// 901 or its client has no Tblcldetails row.
        /// </summary>
        public DataTable getDematSaveDetails()
        {
            StringBuilder sb = new StringBuilder();
            DataSet ds = null;

            try
            {
                sb.Append("   Select Tblrejdemat.Nfirmnumber, Tblrejdemat.Ndrnnumber, Tblrejdemat.Cdrfnumber, ");
                sb.Append("   Tblrejdemat.Cclientboid,");
                sb.Append("   Dpnsdl.Fnchkvalue('Clmast', Tblrejdemat.Nfirmnumber, Tblrejdemat.Cclientboid) As Cclientname,");
                sb.Append("   Tblrejdemat.Cisincode,");
                sb.Append("   Dpnsdl.Fnchkvalue('Isin', Tblrejdemat.Nfirmnumber, Tblrejdemat.Cisincode) As Cisinname,");
                sb.Append("  Tblrejdemat.Dsetupdate, Tblrejdemat.Nrequestedqty, Tblrejdemat.Nrejectedqty,");
                sb.Append("   Tblrejdemat.Crejectioncode, Tblerror.Cerrordescription As Crejectionreason,");
                sb.Append("   Tblrejdemat.Cremarks,");
                sb.Append("  Dpnsdl.Fnchkvalue('BranchCode', Tblrejdemat.Nfirmnumber, Tblrejdemat.Cclientboid) As Cbranchcode,");
                sb.Append("   Tblcldetails.Cclientaddress1, Tblcldetails.Cclientaddress2, Tblcldetails.Cclientaddress3,");
                sb.Append("   Tblcldetails.Cclientaddress4, Tblcldetails.Cclientpincode, Tblcldetails.Cclienttelephoneno,");
                // Trunc drops the time of day, so dentrydate carries only the date.
                sb.Append("   Tblcldetails.Cclientfaxno, tblcldetails.cclientmobileno,Tblrejdemat.Cstatus, Trunc(Tblrejdemat.dentrydate) As dentrydate");
                sb.Append("  From Tblrejdemat, Tblerror, Tblcldetails");
                // Crejectioncode is text and is converted to a number to compare with Nerrorcode.
                sb.Append(" Where To_Number(Tblrejdemat.Crejectioncode) = Tblerror.Nerrorcode");
                sb.Append("  And Tblrejdemat.Nfirmnumber = Tblcldetails.Nfirmnumber");
                sb.Append("  And Tblrejdemat.Cclientboid = Tblcldetails.Cclientboid");
                sb.Append("  And Tblrejdemat.Cstatus = 'A'");
                sb.Append("  And Tblerror.Nfiletype = 901");
                sb.AppendFormat("  And Tblrejdemat.Nfirmnumber = {0}",user.FirmNumber);

                DbCommand cmd = base.CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));

                ds = base.CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                #region "Error Log"
                //ERROR TO BE LOGGED
                Helper.SendException(ex);
                #endregion
            }
            return ds.Tables[0];
        }
    }
}
