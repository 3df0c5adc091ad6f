/*
 * Reads the ISIN master table tblcdslisinmaster sorted by ISIN code. Both methods return every
 * column; getCDSLIsinDetail can narrow the rows to one code. Query errors are routed to
 * Helper.SendException in both methods.
 */
using System;
using System.Data;
using Model;
using Model.User;
using Model.Files;

namespace DataAccessLayer.Masters.ViewDetail
{
    public class dalCDSLISINMasterDetails : DALBase
    {
        public dalCDSLISINMasterDetails(modUsers oUser)
            : base(oUser)
        {
        }
        public DataTable getAllCDSLIsinDetails()
        {
            DataSet dt = null;
            System.Text.StringBuilder query = new System.Text.StringBuilder();
            try
            {
                query.Append(" select * from tblcdslisinmaster");
                query.Append(" order by cisincode ");
                System.Data.Common.DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(query.ToString());
                dt = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception GeneralException)
            {
                Helper.SendException(GeneralException);
            }

            return dt.Tables[0];
        }


        /// <summary>
        /// When the argument is null or its CISINCODE is blank, no WHERE clause is added and the
        /// result matches getAllCDSLIsinDetails. Otherwise the code is quote-doubled and matched
        /// exactly, giving zero or more rows.
        /// </summary>
        public DataTable getCDSLIsinDetail(modCDSLISINMaster vmodCDSLISINMaster = null)
        {
            DataSet dt = null;
            System.Text.StringBuilder query = new System.Text.StringBuilder();
            try
            {
                query.Append(" select * from tblcdslisinmaster a");
                if (vmodCDSLISINMaster != null && !string.IsNullOrWhiteSpace(vmodCDSLISINMaster.CISINCODE)) query.Append(string.Format("  where a.cisincode = '{0}'", vmodCDSLISINMaster.CISINCODE.Replace("'", "''")));
                query.Append(" order by a.cisincode");
                
                System.Data.Common.DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(query.ToString());
                dt = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception GeneralException)
            {
                Helper.SendException(GeneralException);
            }

            return dt.Tables[0];
        }
    }
}
