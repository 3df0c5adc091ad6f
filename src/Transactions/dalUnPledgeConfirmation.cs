/*
 * Reads unpledge-confirmation rows from Tblpledgedtl and saves a confirmation through a stored
 * procedure, always scoped to the logged-in user's firm. getUnPledgeConfirmation picks one of two
 * SELECT statements from the action text in the model, binds the order or instruction number, and
 * returns the first result table. SaveUnPledgeConfirmation maps the model's fields onto parameters
 * of dpnsdl.Sp_Pledgeclosureconfirmation, runs it through Helper.BeginTran and returns the trimmed
 * ORESULT text. Both methods read user.FirmNumber and CurrentDatabase, which are not declared
 * here, so the user passed to the constructor decides which firm's data is touched.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

#region

using System.Text;
using Model;
using DataAccessLayer;
using Model.Transactions;
using Model.User;

#endregion

namespace DataAccessLayer.Transactions
{
    /// <summary>
    /// This class implements methods related to Unpledge confirmation Instruction
    /// </summary>
    public class dalUnPledgeConfirmation : DALBase
    {
        /// <summary>
        /// Hands the user to DALBase; the firm number and database used by both methods below are
        /// reached through that base.
        /// </summary>
        public dalUnPledgeConfirmation(modUsers objUser) : base(objUser)
        {

        }
        /// <summary>
        /// Method to get unpledge confirmation data
        /// </summary>
        /// <param name="vmodPledgeConfirmation"></param>
        public DataTable getUnPledgeConfirmation(modPledgeConfirmation vmodPledgeConfirmation)
        {

            // If CACTION parses to neither INSERT nor UPDATE, nothing is appended and the command
            // below is built from an empty string.
            StringBuilder strGetPledgeConfirmation = new StringBuilder();
            DataSet ds = null;

            // Enum.Parse is case-sensitive here and throws if CACTION is null or is not a name in
            // Settings.Action; this method has no catch, so such errors reach the caller. The text
            // "INSERT" selects the first query and "UPDATE" the second.
            if ((Settings.Action)System.Enum.Parse(typeof(Settings.Action), vmodPledgeConfirmation.CACTION) == Settings.Action.INSERT)
            {
                // Lists rows still waiting for a response: file type 911, status 'E', no
                // accept/reject flag yet, keyed on Cinstructionreferenceno. Nserialno is a
                // constant 0 and Dexecutiondate is NULL so the columns line up with the UPDATE
                // query. The firm number is formatted into the text, while the order number is
                // bound as :PLEDGEORDERNO.
                strGetPledgeConfirmation.Append(string.Format(@"SELECT Cinstructionreferenceno, To_Char(Dtransactiondate, 'dd/mm/yyyy') AS Dtransactiondate,
                                             Cagreementno, Cpledgorboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cpledgorboid) AS Clname,
                                             Cpledgeedpid, Dpnsdl.Fnchkvalue('DPName', Nfirmnumber, Cpledgeedpid) AS Dpname,
                                             Cpledgeeclientid,
                                             Dpnsdl.Fnchkvalue('Pledge Name', Nfirmnumber, Cpledgeedpid || Cpledgeeclientid) AS Plgname,
                                             Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname, Nquantity,
                                             To_Char(Dpledgereleasedate, 'dd/mm/yyyy') AS Dpledgereleasedate, 0 AS Nserialno,
                                             NULL AS Dexecutiondate,
                                             Dpnsdl.Fnchkvalue('LockInName', Nfirmnumber, Nlockincode) AS Lockinname,
                                             To_Char(Dlockindate, 'dd/mm/yyyy') AS Dlockindate,
                                             To_Char(Ddateofpledge, 'dd/mm/yyyy') AS Ddateofpledge, Carflag AS Ar, Crejectionreason,
                                             Nlockincode, Ntransaction || '/' || Nsubtransaction AS Tran_Subtran
                                             FROM Tblpledgedtl
                                             WHERE Nfirmnumber = {0} AND Cinstructionreferenceno = :PLEDGEORDERNO AND Nfiletype = 911 AND Cstatusflag = 'E' AND
                                             Carflag IS NULL ", user.FirmNumber));

            }
            else if ((Settings.Action)System.Enum.Parse(typeof(Settings.Action), vmodPledgeConfirmation.CACTION) == Settings.Action.UPDATE)
            {

                // Lists rows already answered: file type 919, status 'A', flag 'A' or 'R', keyed
                // on Norderrefno. The rejection reason gets the trimmed Crejectioncode1 and a
                // slash in front, so a code of "R1 " with reason "Bad" gives "R1/Bad". A trailing
                // norderrefno column is also selected, so this result has one more column than the
                // INSERT query's.
                strGetPledgeConfirmation.Append(string.Format(@"SELECT Norderrefno AS Cinstructionreferenceno,
                                             To_Char(Dtransactiondate, 'dd/mm/yyyy') AS Dtransactiondate, Cagreementno, Cpledgorboid,
                                             Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cpledgorboid) AS Clname, Cpledgeedpid,
                                             Dpnsdl.Fnchkvalue('DPName', Nfirmnumber, Cpledgeedpid) AS Dpname, Cpledgeeclientid,
                                             Dpnsdl.Fnchkvalue('Pledge Name', Nfirmnumber, Cpledgeedpid || Cpledgeeclientid) AS Plgname,
                                             Cisincode, Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname, Nquantity,
                                             To_Char(Dpledgereleasedate, 'dd/mm/yyyy') AS Dpledgereleasedate, Nserialno AS Nserialno,
                                             Dtransactiondate AS Dexecutiondate,                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                  

                                             Dpnsdl.Fnchkvalue('LockInName', Nfirmnumber, Nlockincode) AS Lockinname,
                                             To_Char(Dlockindate, 'dd/mm/yyyy') AS Dlockindate,
                                             To_Char(Ddateofpledge, 'dd/mm/yyyy') AS Ddateofpledge, Carflag AS Ar,
                                             TRIM(Crejectioncode1) || '/' || Crejectionreason AS Crejectionreason, Nlockincode,
                                             Ntransaction || '/' || Nsubtransaction AS Tran_Subtran,norderrefno
                                             FROM Tblpledgedtl
                                             WHERE Nfirmnumber = {0} AND Norderrefno = :PLEDGEORDERNO AND Nfiletype = 919 AND Cstatusflag = 'A' AND
                                             (Carflag = 'A' OR Carflag = 'R') ", user.FirmNumber));


            }

            DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(strGetPledgeConfirmation.ToString());
            // The one bound value feeds :PLEDGEORDERNO in either query, matched against
            // Cinstructionreferenceno for INSERT and Norderrefno for UPDATE.
            CurrentDatabase.AddInParameter(dbCommand, "PLEDGEORDERNO", DbType.AnsiString, vmodPledgeConfirmation.CINSTNO_PLEDGEORDERNO);
            ds = CurrentDatabase.ExecuteDataSet(dbCommand);
            // Only the first table of the data set is returned.
            return ds.Tables[0];
        }
        /// <summary>
        /// Method to Save Unpledge confirmation funtion
        /// </summary>
        public string SaveUnPledgeConfirmation(modPledgeConfirmation vmodPledgeConfirmation)
        {

            // Starts empty so that a caught exception before the procedure returns still leaves a
            // string to trim.
            string result = string.Empty;

            try
            {

                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Pledgeclosureconfirmation");
                // ORESULT is the procedure's only output and carries up to 5000 characters of
                // result text back to the caller.
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);

                CurrentDatabase.AddInParameter(cmd, "ICUACT", DbType.AnsiString, vmodPledgeConfirmation.CACTION);
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
                // The same order number that is bound as text when reading is sent here as Int32,
                // so it must hold a value that converts to an integer.
                CurrentDatabase.AddInParameter(cmd, "INPLEDGEORDERNUMBER", DbType.Int32, vmodPledgeConfirmation.CINSTNO_PLEDGEORDERNO);
                // Each date goes as text in day/month/four-digit-year form with slashes; if the
                // property holds null, string.Format writes an empty string.
                CurrentDatabase.AddInParameter(cmd, "ICINSTRUCTIONDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodPledgeConfirmation.DINSTRUCTIONDATE));
                CurrentDatabase.AddInParameter(cmd, "ICPLEDGEDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodPledgeConfirmation.DPLEDGEDATE));
                CurrentDatabase.AddInParameter(cmd, "ICAGREEMENTNUMBER", DbType.AnsiString, vmodPledgeConfirmation.CAGREEMENTNUMBER);
                CurrentDatabase.AddInParameter(cmd, "ICCLIENTBOID", DbType.AnsiString, vmodPledgeConfirmation.CCLIENTBOID);
                // The pledgor DP parameter always gets a single space instead of a value from the
                // model.
                CurrentDatabase.AddInParameter(cmd, "ICPLEDGORDP", DbType.AnsiString, " ");
                CurrentDatabase.AddInParameter(cmd, "ICPLEDGORCLIENT", DbType.AnsiString, vmodPledgeConfirmation.CPLEDGORCLIENT);
                CurrentDatabase.AddInParameter(cmd, "ICISINCODE", DbType.AnsiString, vmodPledgeConfirmation.CISINCODE);
                CurrentDatabase.AddInParameter(cmd, "INQUANTITY", DbType.Int32, vmodPledgeConfirmation.NQUANTITY);
                CurrentDatabase.AddInParameter(cmd, "ICCLOSUREDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodPledgeConfirmation.DCLOSUREDATE));
                CurrentDatabase.AddInParameter(cmd, "INSLIPNO", DbType.Int64, vmodPledgeConfirmation.NSLIPNO);
                CurrentDatabase.AddInParameter(cmd, "ICEXECUTIONDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodPledgeConfirmation.DEXECUTIONDATE));

                CurrentDatabase.AddInParameter(cmd, "INLOCKINCODE", DbType.Int32, vmodPledgeConfirmation.NLOCKINCODE);
                CurrentDatabase.AddInParameter(cmd, "ICRELEASEDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodPledgeConfirmation.DRELEASEDATE));
                CurrentDatabase.AddInParameter(cmd, "ICAR", DbType.AnsiString, vmodPledgeConfirmation.CACCEPTED_REJECTED);
                CurrentDatabase.AddInParameter(cmd, "ICREJECTEDNOTES", DbType.AnsiString, vmodPledgeConfirmation.CREJECTEDNOTES);

                CurrentDatabase.AddInParameter(cmd, "ITRANSACTION", DbType.Int32, vmodPledgeConfirmation.NTRANSACTION);
                CurrentDatabase.AddInParameter(cmd, "ISUBTRANSACTION", DbType.Int32, vmodPledgeConfirmation.NSUBTRANSACTION);
                

                // Helper.BeginTran receives the command and a callback that reads ORESULT from it;
                // whatever BeginTran returns becomes result.
                result = Helper.BeginTran(CurrentDatabase, cmd, () =>
                {
                    result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));
                    return result;
                });
            }

            catch (Exception ex)
            {
                // The exception is reported and not rethrown, so the caller gets whatever result
                // held, usually an empty string.
                Helper.SendException(ex);
            }

            // Trims padding from the procedure's text before the caller sees it.
            return result.Trim();
        }


    }
}
