/*
 * Reads and saves pledge confirmation rows for the current user's firm.
 * getPledgeConfirmationDetail builds one of two Oracle-style SELECT statements over Tblpledgedtl,
 * chosen by the action text in the model. It binds the reference number as a named parameter and
 * returns the first result table. SavePledgeConfirmationDetail passes the model's fields to the
 * Sp_Pledgeconfirmation stored procedure through Helper.BeginTran and returns the procedure's
 * output text, trimmed. Both methods rely on the user handed to the base class and on its
 * CurrentDatabase.
 */
using System;
using Model.User;
using System.Data;
using System.Data.Common;
using Model.Transactions;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Text;
using Model.Settings;
using Action = Model.Settings.Action;

namespace DataAccessLayer.Transactions
{
    #region :. PledgeConfirmation Data Access Layer .:

    public class dalPledgeConfirmation : DALBase
    {
        #region Constructor Function

        /// <summary>
        /// Hands the user to DALBase; its FirmNumber scopes every query and procedure call in this
        /// class.
        /// </summary>
        public dalPledgeConfirmation(modUsers user) : base(user)
        {

        }

        #endregion

        #region : Get Pledge Confirmation Detail Data Table :

        /// <summary>
        /// Returns rows matching the model's CINSTNO_PLEDGEORDERNO for the user's firm. CACTION
        /// must be the name of an Action member, since Enum.Parse throws on any other text, and it
        /// is parsed separately for each branch. ADD finds rows with no accept/reject flag yet, and
        /// MODIFY finds rows already flagged. A non-null instruction date narrows either query to
        /// that one day.
        /// </summary>
        public DataTable getPledgeConfirmationDetail(modPledgeConfirmation vmodPledgeConfirmation)
        {
            //Define Queries 
            StringBuilder strSQL = new StringBuilder();           
            DataSet ds = null;

            // If Action is New then..
            if ((Action)Enum.Parse(typeof(Action), vmodPledgeConfirmation.CACTION) == Action.ADD)
            {
                try
                {
                    // Column aliases match the model's property names, for example
                    // Cinstructionreferenceno is returned as CINSTNO_PLEDGEORDERNO. Display names
                    // come from Dpnsdl.Fnchkvalue, which is given a category, the firm and a key.
                    strSQL.Append("  SELECT Cinstructionreferenceno AS CINSTNO_PLEDGEORDERNO,Ntransaction,Nsubtransaction,	  ");
                    strSQL.Append("  To_Char(Dtransactiondate, 'dd/mm/yyyy') AS DInstructiondate, Cagreementno AS CAgreementnumber,	  ");
                    strSQL.Append("  Cpledgorboid AS CPledgorclient,	  ");
                    strSQL.Append("  Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cpledgeeclientid) AS CClientname,	  ");
                    strSQL.Append("  Cpledgordpid AS CPledgordp,	  ");
                    strSQL.Append("  Dpnsdl.Fnchkvalue('DPName', Nfirmnumber, Cpledgordpid) AS CPledgordpname,	  ");
                    strSQL.Append("  Cpledgeeclientid AS CClientboid,	  ");
                    // The pledgor client name is looked up with the pledgee DP id concatenated to
                    // the pledgor BO id as its key.
                    strSQL.Append("  Dpnsdl.Fnchkvalue('Pledge Name', Nfirmnumber, Cpledgeedpid || Cpledgorboid) AS CPledgorclientname,	  ");
                    strSQL.Append("  Cisincode AS CIsincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS CIsinname,	  ");
                    // Here NSlipno is returned as 0 and DExecutiondate as NULL, whereas the MODIFY
                    // query reads them from Nserialno and Dtransactiondate.
                    strSQL.Append("  Nquantity AS NQuantity, To_Char(Dpledgereleasedate, 'dd/mm/yyyy') AS DClosuredate, 0 AS NSlipno,	  ");
                    strSQL.Append("  NULL AS DExecutiondate,	  ");
                    strSQL.Append("  Dpnsdl.Fnchkvalue('LockInName', Nfirmnumber, Nlockincode) AS CLockinreason,	  ");
                    strSQL.Append("  To_Char(Dlockindate, 'dd/mm/yyyy') AS DReleasedate,	  ");
                    strSQL.Append("  To_Char(Ddateofpledge, 'dd/mm/yyyy') AS DPledgedate, Carflag AS CAccepted_Rejected,	  ");
                    strSQL.Append("  Crejectionreason AS CRejectednotes, Nlockincode AS NLockincode,	  ");
                    // Joins the two transaction numbers with a slash, so transaction 12 and
                    // sub-transaction 3 give '12/3'.
                    strSQL.Append("  Ntransaction || '/' || Nsubtransaction AS NTran_Subtran	  ");
                    strSQL.Append("  FROM Tblpledgedtl	  ");
                    // The firm number is written into the SQL text, while the reference number
                    // stays a placeholder that is bound after the query is built.
                    strSQL.Append(string.Format("   WHERE  Nfirmnumber = {0}",user.FirmNumber));
                    strSQL.Append("  AND Cinstructionreferenceno = :CINSTNO_PLEDGEORDERNO  ");
                    // ADD keeps only file type 908 rows with status 'E' and a null Carflag, the
                    // column returned as CAccepted_Rejected.
                    strSQL.Append("  AND Nfiletype = 908 ");
                    strSQL.Append("  AND Cstatusflag = 'E' ");
                    strSQL.Append("  AND Carflag IS NULL ");
                    // A null DINSTRUCTIONDATE skips this filter. Otherwise the value is converted
                    // to a DateTime and cut to its date. It is then written with two-digit day and
                    // month (.NET MM is months, matching Oracle's mm) and compared through
                    // To_Date.
                    if (vmodPledgeConfirmation.DINSTRUCTIONDATE != null)
                    {
                        strSQL.Append(string.Format(" and Dtransactiondate = To_Date('{0}', 'dd/mm/yyyy')  ", Convert.ToDateTime(vmodPledgeConfirmation.DINSTRUCTIONDATE).Date.ToString("dd/MM/yyyy")));
                    }
                }
                catch (Exception ExceptionHandle)
                {
                    // Call Error Handling method to exceptions thrown
                    Helper.SendException(ExceptionHandle);
                }
            }
            // If Action is Modify then...
            if ((Action)Enum.Parse(typeof(Action), vmodPledgeConfirmation.CACTION) == Action.MODIFY)
            {
                try
                {
                    // MODIFY matches on the order reference number Norderrefno instead of the
                    // instruction reference, and reads the slip number and execution date from the
                    // stored row.
                    strSQL.Append("   SELECT Norderrefno AS CINSTNO_PLEDGEORDERNO,Ntransaction,Nsubtransaction,	  ");
                    strSQL.Append("   To_Char(Dtransactiondate, 'dd/mm/yyyy') AS DInstructiondate, Cagreementno AS CAgreementnumber,	  ");
                    strSQL.Append("   Cpledgorboid AS CPledgorclient,	  ");
                    strSQL.Append("   Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cpledgeeclientid) AS CClientname,	  ");
                    strSQL.Append("   Cpledgordpid AS CPledgordp,	  ");
                    strSQL.Append("   Dpnsdl.Fnchkvalue('DPName', Nfirmnumber, Cpledgordpid) AS CPledgordpname,	  ");
                    strSQL.Append("   Cpledgeeclientid AS CClientboid,	  ");
                    strSQL.Append("   Dpnsdl.Fnchkvalue('Pledge Name', Nfirmnumber, Cpledgeedpid || Cpledgorboid) AS CPledgorclientname,	  ");
                    strSQL.Append("   Cisincode AS CIsincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS CIsinname,	  ");
                    strSQL.Append("   Nquantity AS NQuantity, To_Char(Dpledgereleasedate, 'dd/mm/yyyy') AS DClosuredate,	  ");
                    strSQL.Append("   Nserialno AS NSlipno, Dtransactiondate AS DExecutiondate,	  ");
                    strSQL.Append("   Dpnsdl.Fnchkvalue('LockInName', Nfirmnumber, Nlockincode) AS CLockinreason,  ");
                    strSQL.Append("   To_Char(Dlockindate, 'dd/mm/yyyy') AS DReleasedate,	  ");
                    strSQL.Append("   To_Char(Ddateofpledge, 'dd/mm/yyyy') AS DPledgedate, Carflag AS CAccepted_Rejected,	  ");
                    // Rejected notes join the trimmed rejection code and the reason, so code 'R1 '
                    // and reason 'Bad ISIN' give 'R1/Bad ISIN'.
                    strSQL.Append("   TRIM(Crejectioncode1) || '/' || Crejectionreason AS CRejectednotes, Nlockincode AS NLockincode,	  ");
                    strSQL.Append("   Ntransaction || '/' || Nsubtransaction AS NTran_Subtran  ");
                    strSQL.Append("  	  FROM Tblpledgedtl	  ");
                    strSQL.Append(string.Format(" WHERE  Nfirmnumber = {0}",user.FirmNumber));
                    strSQL.Append("   AND Norderrefno = :CINSTNO_PLEDGEORDERNO ");
                    // MODIFY keeps only file type 916 rows with status 'A' whose Carflag is
                    // already 'A' or 'R'.
                    strSQL.Append("   AND Nfiletype = 916  ");
                    strSQL.Append("   AND Cstatusflag = 'A' ");
                    strSQL.Append("   AND (Carflag = 'A' OR Carflag = 'R')  ");
                    // Same optional date filter as in the ADD branch.
                    if (vmodPledgeConfirmation.DINSTRUCTIONDATE != null)
                    {
                        strSQL.Append(string.Format(" and Dtransactiondate = To_Date('{0}', 'dd/mm/yyyy')  ", Convert.ToDateTime(vmodPledgeConfirmation.DINSTRUCTIONDATE).Date.ToString("dd/MM/yyyy")));
                    }
                }
                catch (Exception ExceptionHandle)
                {
                    // Call Error Handling method to exceptions thrown
                    Helper.SendException(ExceptionHandle);
                }
            }
            //Get Sql command from Sql statements
            DbCommand cmd = CurrentDatabase.GetSqlStringCommand(strSQL.ToString());
            // Each query names its reference column differently but uses the same placeholder, so
            // this single binding serves whichever branch was built.
            CurrentDatabase.AddInParameter(cmd, "CINSTNO_PLEDGEORDERNO", DbType.AnsiString, vmodPledgeConfirmation.CINSTNO_PLEDGEORDERNO);
            //Execute Sql statements and map them on data set
            ds = CurrentDatabase.ExecuteDataSet(cmd);
            // Each branch builds a single SELECT, so the first table holds the whole result.
            return ds.Tables[0];
        }

        #endregion

        #region : Save PledgeConfirmation Detail :

        /// <summary>
        /// Sends one confirmation to Sp_Pledgeconfirmation and returns its ORESULT text without
        /// surrounding whitespace. The action text is passed through unchanged as ICUACT. If any
        /// step throws, the exception goes to Helper.SendException and the method still returns the
        /// current value of result, trimmed.
        /// </summary>
        public string SavePledgeConfirmationDetail(modPledgeConfirmation vmodPledgeConfirmation)
        {
            string result = string.Empty;
            try
            {
                //Procedure to use for Save and Update Pledge Confirmation
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Pledgeconfirmation");

                //Map Out parameters and it's data types ref PledgeConfirmation SP.....
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);

                //Map In parameters and it's data types ref PledgeConfirmation SP.....
                CurrentDatabase.AddInParameter(cmd, "ICUACT", DbType.AnsiString, vmodPledgeConfirmation.CACTION);
                // Numeric identifiers are bound as Double and dates as dd/MM/yyyy strings;
                // string.Format turns a null date into an empty string.
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Double, user.FirmNumber);
                // CINSTNO_PLEDGEORDERNO is bound as text in the read query but as a Double here.
                CurrentDatabase.AddInParameter(cmd, "INPLEDGEORDERNUMBER", DbType.Double, vmodPledgeConfirmation.CINSTNO_PLEDGEORDERNO);
                CurrentDatabase.AddInParameter(cmd, "ICINSTRUCTIONDATE", DbType.AnsiString,string.Format("{0:dd/MM/yyyy}",vmodPledgeConfirmation.DINSTRUCTIONDATE));
                CurrentDatabase.AddInParameter(cmd, "ICPLEDGEDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodPledgeConfirmation.DPLEDGEDATE));
                CurrentDatabase.AddInParameter(cmd, "ICAGREEMENTNUMBER", DbType.AnsiString, vmodPledgeConfirmation.CAGREEMENTNUMBER);
                CurrentDatabase.AddInParameter(cmd, "ICCLIENTBOID", DbType.AnsiString, vmodPledgeConfirmation.CCLIENTBOID);
                // The pledgor DP id is always sent as a single space rather than taken from the
                // model.
                CurrentDatabase.AddInParameter(cmd, "ICPLEDGORDP", DbType.AnsiString, " ");
                CurrentDatabase.AddInParameter(cmd, "ICPLEDGORCLIENT", DbType.AnsiString, vmodPledgeConfirmation.CPLEDGORCLIENT);
                CurrentDatabase.AddInParameter(cmd, "ICISINCODE", DbType.AnsiString, vmodPledgeConfirmation.CISINCODE);
                CurrentDatabase.AddInParameter(cmd, "INQUANTITY", DbType.Double, vmodPledgeConfirmation.NQUANTITY);
                CurrentDatabase.AddInParameter(cmd, "ICCLOSUREDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodPledgeConfirmation.DCLOSUREDATE));
                CurrentDatabase.AddInParameter(cmd, "INSLIPNO", DbType.Int64, vmodPledgeConfirmation.NSLIPNO);
                CurrentDatabase.AddInParameter(cmd, "ICEXECUTIONDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodPledgeConfirmation.DEXECUTIONDATE));
                CurrentDatabase.AddInParameter(cmd, "INLOCKINCODE", DbType.Double, vmodPledgeConfirmation.NLOCKINCODE);
                CurrentDatabase.AddInParameter(cmd, "ICRELEASEDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodPledgeConfirmation.DRELEASEDATE));
                // Carries CACCEPTED_REJECTED, the value the read query returns from Carflag.
                CurrentDatabase.AddInParameter(cmd, "ICAR", DbType.AnsiString, vmodPledgeConfirmation.CACCEPTED_REJECTED);
                CurrentDatabase.AddInParameter(cmd, "ICREJECTEDNOTES", DbType.AnsiString, vmodPledgeConfirmation.CREJECTEDNOTES);
                // These are the two numbers the read query shows joined as NTran_Subtran.
                CurrentDatabase.AddInParameter(cmd, "ITRANSACTION", DbType.Double, vmodPledgeConfirmation.NTRANSACTION);
                CurrentDatabase.AddInParameter(cmd, "ISUBTRANSACTION", DbType.Double, vmodPledgeConfirmation.NSUBTRANSACTION);
                //Start the first transaction and execute the command proc ref..PledgeConfirmation
                result = Helper.BeginTran(CurrentDatabase, cmd, ()=>
                {
                    // This callback is handed to Helper.BeginTran with the command and reads the
                    // ORESULT output parameter, declared with size 5000; its return value is what
                    // BeginTran's result is expected to carry.
                    result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));
                    return result;
                });
            }
            catch (Exception ExceptionHandle)
            {
                // Call Exception Handling method to exceptions thrown
                Helper.SendException(ExceptionHandle);
            }
            // Returns the procedure message with leading and trailing whitespace removed.
            return result.Trim();
        }

        #endregion
    }

    #endregion
}
