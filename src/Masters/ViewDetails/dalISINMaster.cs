/*
 * Reads ISIN details from the vwisin view, selecting the same thirteen columns in both methods and
 * ordering by company code. getIsinDetail can narrow the rows to one ISIN, while getIsin always
 * returns every row. Both methods route query errors to Helper.SendException.
 */
using System;
using System.Data;
using Model;
using Model.User;
using Model.Masters.ViewDetails;

namespace DataAccessLayer.Masters.ViewDetails
{
    public class dalISINMaster : DALBase
    {
        public dalISINMaster(modUsers oUser)
            : base(oUser)
        {
        }


        /// <summary>
        /// A null argument or a blank CISINCODE adds no filter, so the result equals getIsin.
        /// Otherwise quotes in the code are doubled and the code is matched exactly, so a code such
        /// as ab'c is sent as 'ab''c'.
        /// </summary>
        public DataTable getIsinDetail(modISINMaster vmodISINMaster = null)
        {
            DataSet dt = null;
            System.Text.StringBuilder query = new System.Text.StringBuilder();
            try
            {

                query.Append("  select cisincode,  ccompanycode,  cisinshortname,  crtacode, ");
                query.Append("  crtaname,  cbookingbasis,  ccompanyname,  nsecuritytype,  nsecuritysubtype, ");
                query.Append("  csecuritydescription,  csecuritystatus,  cdpstatusdescription,  nfacevalue ");
                query.Append("  from vwisin ");
                if (vmodISINMaster != null && !string.IsNullOrWhiteSpace(vmodISINMaster.CISINCODE)) query.Append(string.Format("  where CISINCODE = '{0}'", vmodISINMaster.CISINCODE.Replace("'", "''")));
                query.Append(" order by CCOMPANYCODE ");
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
        /// Runs the same column list and ordering as getIsinDetail, always without a WHERE clause.
        /// </summary>
        public DataTable getIsin()
        {
            DataSet dt = null;
            System.Text.StringBuilder query = new System.Text.StringBuilder();
            try
            {

                query.Append("  select cisincode,  ccompanycode,  cisinshortname,  crtacode, ");
                query.Append("  crtaname,  cbookingbasis,  ccompanyname,  nsecuritytype,  nsecuritysubtype, ");
                query.Append("  csecuritydescription,  csecuritystatus,  cdpstatusdescription,  nfacevalue ");
                query.Append("  from vwisin ");
              
                query.Append(" order by CCOMPANYCODE ");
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
