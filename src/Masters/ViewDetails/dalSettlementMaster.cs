/*
 * Reads settlement schedules from TBLSETMAST. One method returns a single settlement with its
 * market type description, matched by CCCID, market code and settlement number. The other returns
 * the core columns of every settlement with no filter. Both forward exceptions to
 * Helper.SendException.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using Model.Masters;
using Model.Settings;
using Model.Masters.ViewDetails;

namespace DataAccessLayer.Masters.ViewDetails
{
    public class dalSettlementMaster : DALBase
    {
        public dalSettlementMaster(Model.User.modUsers oUser) : base(oUser) { }
        /// <summary>
        /// TBLMARKETTYPE is joined on both CCCID and market code, so a settlement whose pair has no
        /// market type row is not returned.
        /// </summary>
        public DataTable getSettlementDetail(modSettlementMaster vmodSettlementMaster)
        {
            DataSet ds = null;
            StringBuilder vSbQuery = new StringBuilder();
            try
            {
                vSbQuery.Append("select tblsetmast.CCCID,tblsetmast.CMARKETCODE,  m.CMARKETTYPEDESC AS CMARKETTYPEDESC,tblsetmast.CSETTLEMENTNO,DDEADLINEDATE ");
                vSbQuery.Append(" ,DDEADLINETIME,DPAYINDATE,DPAYOUTDATE,DSTARTTRADEDATE,DENDTRADEDATE ");
                vSbQuery.Append(" from TBLSETMAST,TBLMARKETTYPE m where m.cccid = tblsetmast.cccid and ");
                vSbQuery.Append(" tblsetmast.cmarketcode = m.cmarketcode and  TBLSETMAST.CCCID = :pCCCID and TBLSETMAST.CMARKETCODE = :pMarketCode and CSETTLEMENTNO=:pSettlementNo ");
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(vSbQuery.ToString());
                CurrentDatabase.AddInParameter(cmd, "pCCCID", DbType.AnsiStringFixedLength, vmodSettlementMaster.CCCID);
                // CMARKETCODE goes through Convert.ToDecimal before binding, so a value that
                // cannot be converted throws here and reaches the catch.
                CurrentDatabase.AddInParameter(cmd, "pMarketCode", DbType.Decimal, Convert.ToDecimal(vmodSettlementMaster.CMARKETCODE));
                CurrentDatabase.AddInParameter(cmd, "pSettlementNo", DbType.AnsiStringFixedLength, vmodSettlementMaster.CSETTLEMENTNO);
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns all rows of TBLSETMAST with no firm, market or date filter, and without the
        /// market type description.
        /// </summary>
        public DataTable getSettlement()
        {
            DataSet ds = null;
            StringBuilder vSbQuery = new StringBuilder();
            try
            {
                vSbQuery.Append("select CCCID,CMARKETCODE,CSETTLEMENTNO,DDEADLINEDATE, DDEADLINETIME,DSTARTTRADEDATE,DENDTRADEDATE ");
                vSbQuery.Append(" from TBLSETMAST");
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(vSbQuery.ToString());
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }
    }

}
