/*
 * Fetches the pledge rows for one order reference number, together with a quantity taken from a
 * second kind of row that refers to the same order, limited to the user's firm. A single query
 * outer-joins the order rows to an inline view of those second rows.
 */
using Model.Transactions;
using System.Data;
using Model;
using System.Data.Common;

namespace DataAccessLayer.Transactions
{
    public class dalInvocationRequest:DALBase
    {
        #region Constructor
        public dalInvocationRequest(Model.User.modUsers modUser)
            : base(modUser)
        {

        }
        #endregion

        #region GetSpecificPledgeOrder

        
        /// <summary>
        /// The outer rows need Nfiletype 916 and the view rows need 919, both with status 'E' and
        /// flag 'A'. To_Number converts the outer reference and matches it to the view's
        /// Norderrefno through an Oracle outer join, so Closedqty is null when no 919 row exists,
        /// and each matching 919 row adds its own result row. For example, order 5012 returns its
        /// 916 rows, each carrying the Nquantity of any 919 row with Norderrefno 5012. Firm and
        /// order number each fill two placeholders.
        /// </summary>
        public DataTable getInvocationPledgeOrderInfo(long _PledgeOrderNo)
        {
            DataSet objDs = null;
            string strSql = string.Empty;
            strSql = string.Format(@"SELECT Cpledgordpid, Cpledgorboid, Cisincode,
                                             Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname, Nquantity, Cagreementno,
                                             Nlockincode, Dlockindate, Ddateofpledge, Ntransaction, Nsubtransaction, Closedqty,Cinstructionreferenceno
                                       FROM Tblpledgedtl,
                                             (SELECT Nquantity AS Closedqty, Norderrefno
                                                 FROM Tblpledgedtl
                                                WHERE Nfirmnumber = {0}
                                                  AND Norderrefno = {1}
                                                  AND Nfiletype = 919
                                                  AND Cstatusflag = 'E'
                                                  AND Carflag = 'A') Closedq
                                       WHERE To_Number(Cinstructionreferenceno) = Closedq.Norderrefno(+)
                                         AND Nfirmnumber = {2}
                                         AND Cinstructionreferenceno = {3}
                                         AND Nfiletype = 916
                                         AND Cstatusflag = 'E'
                                         AND Carflag = 'A' ", user.FirmNumber, _PledgeOrderNo,user.FirmNumber,_PledgeOrderNo);

            DbCommand objCmd = base.CurrentDatabase.GetSqlStringCommand(strSql);
            objDs = base.CurrentDatabase.ExecuteDataSet(objCmd);
            return objDs.Tables[0];
        }
        #endregion
    }
}
