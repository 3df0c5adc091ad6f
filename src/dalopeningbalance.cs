/*
 * Runs one of three stored procedures that return a balance and a set of status fields for a given
 * DP id, beneficiary account, ISIN and execution date-time. Each public method builds a
 * stored-procedure command on the inherited CurrentDatabase and binds the inputs. It declares the
 * same ten output parameters, executes the command, and then passes it to ReadOutputs, which
 * copies every output into the caller's ref arguments. The returned string and sOutResult are both
 * read from ORESULT, so they carry the same text. ReadOutputs must run only after execution,
 * because output values exist only once the procedure has run.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Sql;
using System.Data.Common;
using System.Data.SqlClient;
using ldNSDLDLL;

namespace DataAccessLayer
{
    public partial class dalOpeningBalance : DALBase
    {

        #region ---------------------------- Public Functions ------------------------------

        /// <summary>
        /// Getting Opening balance
        /// </summary>
        /// <param name="iSelvotecCase">Trans status code</param>
        /// <param name="sInDpId">Your Dp Id</param>
        /// <param name="sInDmatDateTime">In Execution Date</param>
        /// <param name="iInSelvotecTransNo">Trans Number</param>
        public string GetOpeningBalanceProcedure(int iSelvotecCase, string sInDpId, string sInToBenAccNo, int iInSelvotecTransNo, ref int iBalance,
                                                 string sInIsin, string sInDmatDateTime, ref string sOutDmatDateTimeSPpending, ref string sOutDmatDateTimeSPdispatched,
                                                 ref string sOutDmatDateTimeSPdelivered, ref string sOutDmatDateTimeCP, ref string sOutDmatDate, ref string sOutResult,
                                                 ref string sOutReasonCode, ref string sOutReasonDesc, ref string ssrlSlNo)
        {
            // Result is assigned only inside the try block, and the catch rethrows, so the return
            // below is reached only after a successful execute and read.
            string Result;
            try
            {
                // The names passed to AddInParameter and AddOutParameter must match the
                // procedure's parameter names, because values are bound and later read back by
                // name.
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("GETOPENINGBALANCE");

                // This is the only method of the three that sends a case number; the other two
                // take no such argument and differ from each other only in the procedure they
                // call.
                CurrentDatabase.AddInParameter(cmd, "INXNSDLCASE", DbType.Int32, iSelvotecCase);
                CurrentDatabase.AddInParameter(cmd, "INXDPID", DbType.String, sInDpId);
                CurrentDatabase.AddInParameter(cmd, "INXTOBENACCNO", DbType.String, sInToBenAccNo);
                CurrentDatabase.AddInParameter(cmd, "INXNSDLTRANSNO", DbType.Int32, iInSelvotecTransNo);
                CurrentDatabase.AddInParameter(cmd, "INXISIN", DbType.String, sInIsin);
                // The execution date-time goes to the procedure as text rather than
                // DbType.DateTime, so whatever format the caller supplies is passed through
                // unchanged.
                CurrentDatabase.AddInParameter(cmd, "INXDMATDATETIME", DbType.String, sInDmatDateTime);

                // The size argument caps how many characters a string output can return: 30 for
                // each date-time, 12 for the result, 10 and 100 for the reason code and
                // description, and 2000 for ORETURNSRLNODT. The Int32 balance needs no size, hence
                // 0.
                CurrentDatabase.AddOutParameter(cmd, "ONBALANCE", DbType.Int32, 0);
                CurrentDatabase.AddOutParameter(cmd, "ODMATDTSPPEND", DbType.String, 30);
                CurrentDatabase.AddOutParameter(cmd, "ODMATDTSPDISP", DbType.String, 30);
                CurrentDatabase.AddOutParameter(cmd, "ODMATDTSPDELIV", DbType.String, 30);
                CurrentDatabase.AddOutParameter(cmd, "ODMATDTCP", DbType.String, 30);
                CurrentDatabase.AddOutParameter(cmd, "ODMATDate", DbType.String, 30);
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.String, 12);
                CurrentDatabase.AddOutParameter(cmd, "OREASONCODE", DbType.String, 10);
                CurrentDatabase.AddOutParameter(cmd, "OREASONDESC", DbType.String, 100);
                CurrentDatabase.AddOutParameter(cmd, "ORETURNSRLNODT", DbType.String, 2000);

                // ExecuteNonQuery is used because only output parameters are read back; any rows
                // the procedure might select are discarded.
                CurrentDatabase.ExecuteNonQuery(cmd);


                // Convert.ToString turns a database null into an empty string, so a procedure that
                // leaves ORESULT unset returns "" rather than null.
                Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));
                ReadOutputs(cmd, ref iBalance, ref sOutDmatDateTimeSPpending, ref sOutDmatDateTimeSPdispatched, ref sOutDmatDateTimeSPdelivered,
                            ref sOutDmatDateTimeCP, ref sOutDmatDate, ref sOutResult, ref sOutReasonCode, ref sOutReasonDesc, ref ssrlSlNo);

            }
            catch (Exception ex)
            {
                // If the failure occurs before ReadOutputs runs, the caller's ref arguments keep
                // the values they had on entry.
                throw (ex);
            }
            return Result;
        }

        /// <summary>
        /// Getting Opening balance
        /// </summary>
        /// <param name="sInDpId">Your Dp Id</param>
        /// <param name="sInDmatDateTime">In Execution Date</param>
        /// <param name="iInSelvotecTransNo">Trans Number</param>
        public string GetOpeningBalanceProcedureWithCase7(string sInDpId, string sInToBenAccNo, int iInSelvotecTransNo, ref int iBalance,
                                                 string sInIsin, string sInDmatDateTime, ref string sOutDmatDateTimeSPpending, ref string sOutDmatDateTimeSPdispatched,
                                                 ref string sOutDmatDateTimeSPdelivered, ref string sOutDmatDateTimeCP, ref string sOutDmatDate, ref string sOutResult,
                                                 ref string sOutReasonCode, ref string sOutReasonDesc, ref string ssrlSlNo)
        {
            // Follows the same flow as GetOpeningBalanceProcedure, except that no case number is
            // bound.
            string Result;
            try
            {
                // The input parameters are the same as those of GETOPENINGBALANCE without
                // INXNSDLCASE, and the ten output parameters are identical, so ReadOutputs can be
                // shared.
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("GETOPENINGBALANCE4CASE7FLEX");

                CurrentDatabase.AddInParameter(cmd, "INXDPID", DbType.String, sInDpId);
                CurrentDatabase.AddInParameter(cmd, "INXTOBENACCNO", DbType.String, sInToBenAccNo);
                CurrentDatabase.AddInParameter(cmd, "INXNSDLTRANSNO", DbType.Int32, iInSelvotecTransNo);
                CurrentDatabase.AddInParameter(cmd, "INXISIN", DbType.String, sInIsin);
                CurrentDatabase.AddInParameter(cmd, "INXDMATDATETIME", DbType.String, sInDmatDateTime);

                CurrentDatabase.AddOutParameter(cmd, "ONBALANCE", DbType.Int32, 0);
                CurrentDatabase.AddOutParameter(cmd, "ODMATDTSPPEND", DbType.String, 30);
                CurrentDatabase.AddOutParameter(cmd, "ODMATDTSPDISP", DbType.String, 30);
                CurrentDatabase.AddOutParameter(cmd, "ODMATDTSPDELIV", DbType.String, 30);
                CurrentDatabase.AddOutParameter(cmd, "ODMATDTCP", DbType.String, 30);
                CurrentDatabase.AddOutParameter(cmd, "ODMATDate", DbType.String, 30);
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.String, 12);
                CurrentDatabase.AddOutParameter(cmd, "OREASONCODE", DbType.String, 10);
                CurrentDatabase.AddOutParameter(cmd, "OREASONDESC", DbType.String, 100);
                CurrentDatabase.AddOutParameter(cmd, "ORETURNSRLNODT", DbType.String, 2000);

                // Outputs can be read only after this call has completed.
                CurrentDatabase.ExecuteNonQuery(cmd);


                Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));
                ReadOutputs(cmd, ref iBalance, ref sOutDmatDateTimeSPpending, ref sOutDmatDateTimeSPdispatched, ref sOutDmatDateTimeSPdelivered,
                            ref sOutDmatDateTimeCP, ref sOutDmatDate, ref sOutResult, ref sOutReasonCode, ref sOutReasonDesc, ref ssrlSlNo);

            }
            catch (Exception ex)
            {
                throw (ex);
            }
            // This holds the ORESULT text, which also lands in sOutResult.
            return Result;
        }

        /// <summary>
        /// This method has the same signature and parameter binding as
        /// GetOpeningBalanceProcedureWithCase7 and differs only in calling GETOBALCASE7, so callers
        /// choose between the two by the procedure they need.
        /// </summary>
        public string GetOpeningBalanceCase7Flex(string sInDpId, string sInToBenAccNo, int iInSelvotecTransNo, ref int iBalance,
                                                 string sInIsin, string sInDmatDateTime, ref string sOutDmatDateTimeSPpending, ref string sOutDmatDateTimeSPdispatched,
                                                 ref string sOutDmatDateTimeSPdelivered, ref string sOutDmatDateTimeCP, ref string sOutDmatDate, ref string sOutResult,
                                                 ref string sOutReasonCode, ref string sOutReasonDesc, ref string ssrlSlNo)
        {
            string Result;
            try
            {
                // The input and output names below must stay in step with the other two methods,
                // because ReadOutputs reads the outputs by these names.
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("GETOBALCASE7");

                CurrentDatabase.AddInParameter(cmd, "INXDPID", DbType.String, sInDpId);
                CurrentDatabase.AddInParameter(cmd, "INXTOBENACCNO", DbType.String, sInToBenAccNo);
                CurrentDatabase.AddInParameter(cmd, "INXNSDLTRANSNO", DbType.Int32, iInSelvotecTransNo);
                CurrentDatabase.AddInParameter(cmd, "INXISIN", DbType.String, sInIsin);
                CurrentDatabase.AddInParameter(cmd, "INXDMATDATETIME", DbType.String, sInDmatDateTime);

                CurrentDatabase.AddOutParameter(cmd, "ONBALANCE", DbType.Int32, 0);
                CurrentDatabase.AddOutParameter(cmd, "ODMATDTSPPEND", DbType.String, 30);
                CurrentDatabase.AddOutParameter(cmd, "ODMATDTSPDISP", DbType.String, 30);
                CurrentDatabase.AddOutParameter(cmd, "ODMATDTSPDELIV", DbType.String, 30);
                CurrentDatabase.AddOutParameter(cmd, "ODMATDTCP", DbType.String, 30);
                CurrentDatabase.AddOutParameter(cmd, "ODMATDate", DbType.String, 30);
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.String, 12);
                CurrentDatabase.AddOutParameter(cmd, "OREASONCODE", DbType.String, 10);
                CurrentDatabase.AddOutParameter(cmd, "OREASONDESC", DbType.String, 100);
                CurrentDatabase.AddOutParameter(cmd, "ORETURNSRLNODT", DbType.String, 2000);

                CurrentDatabase.ExecuteNonQuery(cmd);

                // The result is read before ReadOutputs runs, but both reads take the same value
                // from the executed command.
                Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));
                ReadOutputs(cmd, ref iBalance, ref sOutDmatDateTimeSPpending, ref sOutDmatDateTimeSPdispatched, ref sOutDmatDateTimeSPdelivered,
                            ref sOutDmatDateTimeCP, ref sOutDmatDate, ref sOutResult, ref sOutReasonCode, ref sOutReasonDesc, ref ssrlSlNo);

            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return Result;
        }

        #endregion

        /// <summary>
        /// Copies the opening balance procedures' out-parameters into the caller's ref arguments.
        /// </summary>
        private void ReadOutputs(DbCommand cmd, ref int iBalance, ref string sOutDmatDateTimeSPpending, ref string sOutDmatDateTimeSPdispatched,
                                 ref string sOutDmatDateTimeSPdelivered, ref string sOutDmatDateTimeCP, ref string sOutDmatDate, ref string sOutResult,
                                 ref string sOutReasonCode, ref string sOutReasonDesc, ref string ssrlSlNo)
        {
            // When ONBALANCE comes back as a database null, Convert.ToString yields "", TryParse
            // fails and iBalance is set to 0. A null balance therefore looks the same as a zero
            // balance; for example, "250" gives 250 and "" gives 0. The caller's previous iBalance
            // is overwritten in either case.
            int.TryParse(Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ONBALANCE")), out iBalance);
            // Each string output is copied as returned, with no trimming or date parsing; a
            // database null becomes an empty string, never null.
            sOutDmatDateTimeSPpending = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ODMATDTSPPEND"));
            sOutDmatDateTimeSPdispatched = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ODMATDTSPDISP"));
            sOutDmatDateTimeSPdelivered = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ODMATDTSPDELIV"));
            sOutDmatDateTimeCP = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ODMATDTCP"));
            sOutDmatDate = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ODMATDate"));
            // This repeats the read that produced the public method's return value, so sOutResult
            // and the returned string match.
            sOutResult = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));
            sOutReasonCode = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "OREASONCODE"));
            sOutReasonDesc = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "OREASONDESC"));
            // ssrlSlNo receives ORETURNSRLNODT, which can hold up to 2000 characters as sized when
            // the parameter was declared.
            ssrlSlNo = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORETURNSRLNODT"));
        }

    }


}
