/*
 * Lists destroyed cheque-book slip ranges for the user's firm. It joins inward headers to their
 * detail rows and keeps details marked 'D' whose modified date falls in the requested range. The
 * whole query is built as one formatted string and run without a try/catch, so database errors
 * reach the caller.
 */
using Model;
using Model.MainReports.Masters.Chequebook;
using Model.User;
using System;
using System.Data;

namespace DataAccessLayer.MainReports.Masters.Chequebook
{
    public class dalDestroySlipDetails : DALBase
    {
        public dalDestroySlipDetails(modUsers oUser)
            : base(oUser)
        {
        }

        public DataTable getDestroySlipDetails(DestroySlipDetailsParam vDestroySlipDetailsParam)
        {

            DataSet dstMain = null;
            string strSQL = string.Empty;

            // The join matches transaction number, tag and firm, so each detail row pairs only
            // with its own header. trunc removes the time from DModifiedDate, so both end days
            // count in full. The dates are written as dd-MMM-yyyy text and left to Oracle to
            // convert.
            strSQL = String.Format ("Select Tblchqbookinward.Dinwarddate, Tblchqbookindet.Nbooknumber, Tblchqbookindet.Nstartslipno,\r\n" +
                                          "Tblchqbookindet.Nendslipno, Tblchqbookindet.Cslipbooktag,Tblchqbookindet.cserialnopfx,Tblchqbookindet.cdisformat \r\n" +
                                          "From Tblchqbookinward, Tblchqbookindet\r\n" +
                                          "Where Tblchqbookinward.Ntransactionno = Tblchqbookindet.Ntransactionno\r\n" +
                                          "And Tblchqbookinward.Cslipbooktag = Tblchqbookindet.Cslipbooktag\r\n" +
                                          "And Tblchqbookinward.Nfirmnumber = Tblchqbookindet.Nfirmnumber\r\n" +
                                          "And Tblchqbookindet.Calloted = 'D'\r\n" +
                                          "And Tblchqbookinward.Nfirmnumber = {0}\r\n" +
                                          "And trunc(Tblchqbookindet.DModifiedDate) >= '{1:dd-MMM-yyyy}'\r\n" +
                                          "And trunc(Tblchqbookindet.DModifiedDate) <= '{2:dd-MMM-yyyy}'", user.FirmNumber, vDestroySlipDetailsParam.FromDate, vDestroySlipDetailsParam.ToDate);

            var sqlCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSQL));
            dstMain = CurrentDatabase.ExecuteDataSet(sqlCmd);

            return dstMain.Tables[0];
        }
    }

}
