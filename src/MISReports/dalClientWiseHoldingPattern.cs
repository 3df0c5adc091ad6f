/*
 * Serves holding-pattern reports in three ways: a plain lookup of every row in tblholdingtype, and
 * two report calls that send the same modClientWiseHoldingPattern fields to
 * APC_ClientWiseHoldingPattern and APC_ScripWiseHoldingPattern. Both report calls give their APC
 * object the inherited CurrentDatabase, pass the user's credentials, firm and FiredFrom value, and
 * check the error text returned by reference. None of the three methods catches exceptions, so
 * failures reach the caller.
 */
using System;
using System.Text;
using System.Data;
using Model.MISReports;
using Model.User;
using ldNSDLDLL.Class.Reports.MIS;

namespace DataAccessLayer.MISReports
{
    public class dalClientWiseHoldingPattern : DALBase
    {
        public dalClientWiseHoldingPattern(modUsers user) : base(user) { }

        /// <summary>
        /// Does get holding type
        /// </summary>
        /// <returns></returns>
        public DataTable getHoldingType()
        {
            DataSet dsData = null;

            StringBuilder sbSqlString = new StringBuilder();
            // The query takes every column, so the returned table's shape follows tblholdingtype
            // itself; there is no filter by firm or branch.
            sbSqlString.Append(" select * from tblholdingtype ");

            System.Data.Common.DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSqlString));
            dsData = CurrentDatabase.ExecuteDataSet(objCommand);

            return dsData.Tables[0];
        }

        /// <summary>
        /// Gets ClientWiseHolding Pattern
        /// </summary>
        /// <param name="_Param"></param>
        /// <returns></returns>
        public DataTable getClientWiseHoldingPattern(modClientWiseHoldingPattern _Param)
        {
            string strErrMsg = string.Empty;

            APC_ClientWiseHoldingPattern oAPC_ClientWiseHoldingPattern = new APC_ClientWiseHoldingPattern();
            oAPC_ClientWiseHoldingPattern.OraConnection = CurrentDatabase;
            // Dates go through Convert.ToDateTime, and the quantity, market value and holding
            // percentage fields go through Convert.ToDecimal, where a null value yields 0 rather
            // than an exception. BranchCode, SortOrder and HoldingType pass through unchanged.
            DataTable dtData = oAPC_ClientWiseHoldingPattern.ClientWiseHoldingPattern(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password),
                                                                             user.DataString, user.FirmNumber, Convert.ToDateTime(_Param.FromDate), Convert.ToDateTime(_Param.ToDate),
                                                                             _Param.BranchCode, _Param.SortOrder, Convert.ToDecimal(_Param.NQUANTITY), Convert.ToDecimal(_Param.NMARKETVALUE), Convert.ToDecimal(_Param.NHOLDINGPERCENTAGE),
                                                                             _Param.HoldingType,user.FiredFrom, ref strErrMsg);

            // The table is returned even when an error message was forwarded.
            if (Model.ExceptionFormating.HasError(strErrMsg))
                Model.ExceptionFormating.SendException(strErrMsg);
            return dtData;
        }

        /// <summary>
        /// Gets ISINWise Holding Pattern
        /// </summary>
        /// <param name="_Param"></param>
        /// <returns></returns>
        public DataTable getISINWiseHoldingPattern(modClientWiseHoldingPattern _Param)
        {
            string strErrMsg = string.Empty;

            // Takes the same inputs in the same order as getClientWiseHoldingPattern and differs
            // only in the APC class and method it calls.
            APC_ScripWiseHoldingPattern oAPC_ScripWiseHoldingPattern = new APC_ScripWiseHoldingPattern();
            oAPC_ScripWiseHoldingPattern.OraConnection = CurrentDatabase;
            DataTable dtData = oAPC_ScripWiseHoldingPattern.ScripWiseHoldingPattern(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber,
                                                                           Convert.ToDateTime(_Param.FromDate), Convert.ToDateTime(_Param.ToDate), _Param.BranchCode, _Param.SortOrder, Convert.ToDecimal(_Param.NQUANTITY), Convert.ToDecimal(_Param.NMARKETVALUE), Convert.ToDecimal(_Param.NHOLDINGPERCENTAGE), _Param.HoldingType,
                                                                           user.FiredFrom, ref strErrMsg);

            if (Model.ExceptionFormating.HasError(strErrMsg))
                Model.ExceptionFormating.SendException(strErrMsg);
            return dtData;
        }

    }
}
