/*
 * Lists the pledge detail rows of one pledgee client and submits a named file through the
 * dpnsdl.Sp_Pledgedetails stored procedure, with both calls limited to the user's firm. The
 * listing reads Tblpledgedtl directly, and the submit returns the procedure's text output.
 */
using System;
using Model.Transactions;
using System.Data;
using Model;
using System.Data.Common;

namespace DataAccessLayer.Transactions
{
    public class dalInvocationConfirmation : DALBase
    {
    
        #region constructor...
        public dalInvocationConfirmation(Model.User.modUsers _objUser)
            : base(_objUser) 
        {
        
        }
        #endregion

        #region get all

       
        /// <summary>
        /// Returns only rows with Nfiletype 910 and Carflag 'A'. Fnchkvalue looks up the client and
        /// ISIN names for each row using that row's own firm number. A null client id becomes '',
        /// which Oracle treats as null, so it matches nothing.
        /// </summary>
        public DataTable getInvokConfirm(string _ClientID)
        {
            DataSet objDs = null;
            string strSql = string.Empty;
            strSql = string.Format(@"SELECT Cpledgorboid, Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cpledgorboid) AS Clientname,
                                           Cagreementno, Dtransactiondate, Ddateofpledge, Dpledgereleasedate, Cisincode,
                                           Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname, Nquantity, Nlockincode,
                                           Dlockindate, Cmaker, Cchecker, Ntransaction, Nsubtransaction, Nserialno, Cinstructiontype,
                                           Cpledgeedpid, Cstatusflag, Nbatchno, Cinstructionreferenceno, Nfiletype, Norderrefno, '',
                                           Crejectioncode1, Crejectioncode2, Crejectioncode3, Crejectioncode4
                                      FROM Tblpledgedtl
                                      WHERE Nfirmnumber = {0} AND Cpledgeeclientid = '{1}' AND Nfiletype = 910  AND Carflag = 'A' ", user.FirmNumber, Convert.ToString(_ClientID).Replace("'", "''"));

            DbCommand objCmd = base.CurrentDatabase.GetSqlStringCommand(strSql);
            objDs = base.CurrentDatabase.ExecuteDataSet(objCmd);
            return objDs.Tables[0];
        }
        #endregion



        #region save

        public string SaveInvokConfirm(modInvocationConfirmation objInvokConfirm)
        {
            string result = string.Empty;

            DbCommand objCom = base.CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Pledgedetails");
            // The procedure's reply comes back in Oresult, sized for up to 5000 characters. Icuact
            // is always sent empty, and the directory is taken from the user. result takes
            // Helper.BeginTran's return value, and the callback passed to it also reads Oresult
            // into result.
            base.CurrentDatabase.AddOutParameter(objCom, "Oresult", DbType.AnsiString, 5000);
            base.CurrentDatabase.AddInParameter(objCom, "Icuact", DbType.AnsiString, string.Empty);
            base.CurrentDatabase.AddInParameter(objCom, "infirmnumber", DbType.Int32, user.FirmNumber); 
            base.CurrentDatabase.AddInParameter(objCom, "icpledgeeclientid", DbType.AnsiString, objInvokConfirm.ClientID);
            base.CurrentDatabase.AddInParameter(objCom, "icfilename", DbType.AnsiString, objInvokConfirm.CFILENAME);
            base.CurrentDatabase.AddInParameter(objCom, "icdirectory", DbType.AnsiString, user.DBFileDirectory);
            result = Helper.BeginTran(base.CurrentDatabase, objCom, () => result = Convert.ToString(base.CurrentDatabase.GetParameterValue(objCom, "Oresult")));
            return result.Trim();
        }   
        #endregion

    }
}
