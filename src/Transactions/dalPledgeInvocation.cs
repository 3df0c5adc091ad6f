/*
 * Reads pledge rows needed for an invocation and records an invocation through a stored procedure,
 * all scoped to the current user's firm. getInvocationOrderInfo returns an order's accepted file
 * type 916 rows along with any closed quantity found in accepted 919 rows. SavePledgeInvocation
 * calls Sp_Pledgeinvocation through Helper.BeginTran and returns its trimmed output.
 * getInvocationAccSlip lists the accepted 916 rows for a slip number. Each method takes the firm
 * from the user handed to DALBase.
 */
using System;
using Model.User;
using System.Data;
using System.Data.Common;
using Model.Transactions;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.Settings;

namespace DataAccessLayer.Transactions
{
    #region :. PledgeInvocation Data Access Layer .:

    public class dalPledgeInvocation : DALBase
    {
        #region Constructor Function

        public dalPledgeInvocation(modUsers objUsers) : base(objUsers)
        {

        }

        #endregion

        #region : Get Invocation Order Details when Pledge Order No is selected :  
        //this method gets the pledge details for the selected Pledge Order No
        public DataTable getInvocationOrderInfo(modUnPledgeClosure objUnPledgeClosure,string _PledgeOrderNo)
        {
            DataSet ds = null;
            string strsql = string.Empty;
            // The inline view Closed holds Nquantity from accepted file type 919 rows with the
            // same reference. Oracle's (+) makes this an outer join, so a 916 row with no such
            // match still appears with a null Closedqty. If several 919 rows match, each 916 row
            // is repeated once per match.
            strsql = string.Format(@"SELECT Cpledgordpid, Cpledgorboid, Cisincode,
                                             Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname, Nquantity, Cagreementno,
                                             Nlockincode, Dlockindate, Ddateofpledge, Ntransaction, Nsubtransaction, Closedqty
                                       FROM Tblpledgedtl,
                                             (SELECT Nquantity AS Closedqty, Cinstructionreferenceno
                                                 FROM Tblpledgedtl
                                                WHERE Nfirmnumber = {0} AND Cinstructionreferenceno = :PledgeOrderNo1 AND Nfiletype = 919 AND
                                                      Cstatusflag = 'E' AND Carflag = 'A') Closed
                                       WHERE Tblpledgedtl.Cinstructionreferenceno = Closed.Cinstructionreferenceno(+) AND Nfirmnumber = {1} AND
                                             Tblpledgedtl.Cinstructionreferenceno = :PledgeOrderNo2 AND Nfiletype = 916 AND Cstatusflag = 'E' AND
                                             Carflag = 'A'",user.FirmNumber,user.FirmNumber);
            DbCommand cmd = CurrentDatabase.GetSqlStringCommand(strsql);
            // The same order number is bound twice because the query refers to it in two places,
            // as :PledgeOrderNo1 and :PledgeOrderNo2.
            CurrentDatabase.AddInParameter(cmd, "PledgeOrderNo1", DbType.AnsiString, _PledgeOrderNo);
            CurrentDatabase.AddInParameter(cmd, "PledgeOrderNo2", DbType.AnsiString, _PledgeOrderNo);
            ds = CurrentDatabase.ExecuteDataSet(cmd);

            return ds.Tables[0];
        }

        #endregion

        #region :. Save Pledge Invocation Business Logic .:

        //this methods saves the records in the database
        public string SavePledgeInvocation(modUnPledgeClosure objClosure)
        {
            string result = string.Empty;
            //Execute the procedure on command

            DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Pledgeinvocation");
            //Adding out paramenter the database variable to the stored proceedure dbcommand
            CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);

            //In parameters
            CurrentDatabase.AddInParameter(cmd, "Icuact", DbType.AnsiString, objClosure.CACTION);
            // Firm and slip numbers are bound as Int32 here, unlike the Double used by the
            // confirmation save.
            CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "inslipno", DbType.Int32, objClosure.SlipNumber);
            // Dates are sent as dd/MMM/yyyy text, so the month is written as an abbreviated name
            // in the current culture; a null date becomes an empty string.
            CurrentDatabase.AddInParameter(cmd, "icexecutiondate", DbType.AnsiString, string.Format("{0:dd/MMM/yyyy}", objClosure.ExecutionDate));
            CurrentDatabase.AddInParameter(cmd, "icclosuredate", DbType.AnsiString, string.Format("{0:dd/MMM/yyyy}", objClosure.ClosureDate));
            CurrentDatabase.AddInParameter(cmd, "icclientboid", DbType.AnsiString, objClosure.CCLIENTBOID);
            CurrentDatabase.AddInParameter(cmd, "icfilename", DbType.AnsiString, objClosure.CFILENAME);
            // The user's DBFileDirectory is passed alongside the model's file name.
            CurrentDatabase.AddInParameter(cmd, "icdirectory", DbType.AnsiString, user.DBFileDirectory);

            // No try/catch surrounds this call, so any exception from building or running the
            // command reaches the caller.
            result = Helper.BeginTran(CurrentDatabase, cmd, () =>
            {
                result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                return result;
            });
            return result.Trim();
        }

        #endregion

        #region :. Get Invocation Account slip Details from database .:

        //this methods gets the invocation account slip in the database
        public DataTable getInvocationAccSlip(modUnPledgeClosure objClosure)
        {
            DataSet ds = null;
            string strsql = string.Empty;
            // Returns every column of accepted file type 916 rows with status 'E' for the slip
            // number; the slip and firm numbers are formatted straight into the SQL text.
            strsql = string.Format(@"Select * 
                                       From Tblpledgedtl 
                                       Where Nfirmnumber = {0} 
                                       AND Nserialno = {1}
                                       AND Nfiletype = 916
                                       AND Cstatusflag = 'E'
                                       AND Carflag = 'A' ", user.FirmNumber, objClosure.SlipNumber);
            DbCommand cmd = CurrentDatabase.GetSqlStringCommand(strsql);
            ds = CurrentDatabase.ExecuteDataSet(cmd);

            return ds.Tables[0];
        }

        #endregion
    }

    #endregion
}
