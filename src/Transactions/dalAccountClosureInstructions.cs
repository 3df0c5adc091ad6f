/*
 * Backs account closure and transmission instructions, where ACCOUNT_CLOSURE is stored as file
 * type 940 and any other instruction type as 941. getTransferReasonDetails loads the reason codes
 * for both types. SetProcedure saves an instruction through a stored procedure and returns its
 * text result, and EditAccDetails reloads a saved instruction by client BO id, slip prefix and
 * slip number. getFinance builds a one-row summary of the client's DP finance, LD finance and
 * holding value; the holdings are valued as of the latest holding date and the newest market date
 * on or before it.
 */
using Model.Transactions;
using System;
using System.Text;
using System.Data;
using Model.User;
using System.Data.Common;
using Model.Settings;
using ldNSDLDLL.Class.Reports;


namespace DataAccessLayer.Transactions
{
    public class dalAccountClosureInstructions : DALBase
    {
        public dalAccountClosureInstructions(modUsers oUser) : base(oUser) { }

        /// <summary>
        /// Doubles single quotes so slip prefixes and BO ids stay one SQL string literal; null
        /// stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region TransferReason
        /// <summary>
        /// Returns every column of the transfer reason rows whose nfiletype is 940 or 941.
        /// string.Format has no arguments here, so the text passes through unchanged.
        /// </summary>
        public DataTable getTransferReasonDetails()
        {
            DataSet dsdetails = null;
            string strQuery = string.Empty;
            strQuery = string.Format("select * from tbltransferreasoncodelookup\r\nwhere nfiletype = 940 or nfiletype=941");
       
            DbCommand dbComd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQuery));
            dsdetails = CurrentDatabase.ExecuteDataSet(dbComd);
            
            return dsdetails.Tables[0];
        }
       #endregion TransferReason

        #region Set
        /// <summary>
        /// Sends one instruction to dpnsdl.SP_INSTACCTRANSMISSIONCLOSURE, with IMUACT taken from
        /// the model as the action, and returns the trimmed result text. Dates are sent as
        /// dd/MM/yyyy strings, missing other-DP and other-client ids as a single space, and flags
        /// as Y or N.
        /// </summary>
        public string SetProcedure(modAccountClosureInstructions vmodAccountClosureInstructions)
        {
            // One character per holder, in the order first, second, third: with only the first and
            // third holders marked, the indicator is YNY.
            string DemiseIndicator = (vmodAccountClosureInstructions.FirstHolder ? "Y" : "N") + (vmodAccountClosureInstructions.SecondHolder ? "Y" : "N") + (vmodAccountClosureInstructions.ThirdHolder ? "Y" : "N");
            string Result = string.Empty;            
            try
            {
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_INSTACCTRANSMISSIONCLOSURE");
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.AnsiString, vmodAccountClosureInstructions.IMUACT);
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int16, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "ICSERIALNOPFX", DbType.String, vmodAccountClosureInstructions.Slipno1);
                CurrentDatabase.AddInParameter(cmd, "INSERIALNO", DbType.Int64, vmodAccountClosureInstructions.Slipno2);
                CurrentDatabase.AddInParameter(cmd, "IDISSUEDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodAccountClosureInstructions.IssueDate));
                CurrentDatabase.AddInParameter(cmd, "IDEXECUTIONDATE",DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodAccountClosureInstructions.ExecDate));
                CurrentDatabase.AddInParameter(cmd, "ICCLIENTBOID",DbType.AnsiString, vmodAccountClosureInstructions.CCLIENTBOID);
                CurrentDatabase.AddInParameter(cmd, "ITRANSFERREASONCODE",DbType.AnsiString, vmodAccountClosureInstructions.TransferReason);
                CurrentDatabase.AddInParameter(cmd, "ICOTHERDPID",DbType.AnsiString, vmodAccountClosureInstructions.OtherDPID == null ? " " : vmodAccountClosureInstructions.OtherDPID);
                CurrentDatabase.AddInParameter(cmd, "ICOTHERCLIENTID", DbType.AnsiString, vmodAccountClosureInstructions.OtherClientID == null ? " " : vmodAccountClosureInstructions.OtherClientID);
                CurrentDatabase.AddInParameter(cmd, "ICINITIATECLOSURE",DbType.AnsiString, vmodAccountClosureInstructions.InitialClosure ? "Y" : "N");
                CurrentDatabase.AddInParameter(cmd, "ICISLOOSESLIP",DbType.AnsiString, vmodAccountClosureInstructions.IsLoosSlip ? "Y" : "N");
                CurrentDatabase.AddInParameter(cmd, "ICDEMISEINDICATOR", DbType.AnsiString, DemiseIndicator);
                // Sends 940 for ACCOUNT_CLOSURE and 941 for any other InstructionType, the same
                // nfiletype values the lookup and edit queries filter on.
                CurrentDatabase.AddInParameter(cmd, "ININSTRUCTIONTYPE", DbType.Int16, vmodAccountClosureInstructions.InstructionType == InstructionType.ACCOUNT_CLOSURE ? 940 : 941);
                CurrentDatabase.AddInParameter(cmd, "ITRANNO", DbType.Int32, vmodAccountClosureInstructions.TransactionNO);
                // The entry method is always sent as 0.
                CurrentDatabase.AddInParameter(cmd, "INENTRYMETHOD", DbType.Int16, 0);
                CurrentDatabase.AddInParameter(cmd, "icdocumentreceiveddate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodAccountClosureInstructions.DDocumentReceivedDate));

                // The lambda reads the output parameter into Result after Helper.BeginTran runs
                // the command; BeginTran's return value then replaces Result.
                Result = Helper.BeginTran(CurrentDatabase, cmd, () => { Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult")); return Result; });
            }
            catch (Exception vEx)
            {
                Helper.SendException(vEx);
            }
            return Result.Trim();
        }
        #endregion Set

        #region Edit
        /// <summary>
        /// Reloads the sub-transactions of one saved instruction for this firm, matched on client
        /// BO id, slip number, slip prefix and file type, and ordered by Nsubtransaction. Each row
        /// also carries DP finance from Fn_Getinstdet for the same slip. It carries LD finance from
        /// Fn_Getldfinance when CLDCONNECTION is non-blank, or a literal 0 otherwise.
        /// </summary>
        public DataTable EditAccDetails(modAccountClosureInstructions vmodAccountClosureInstructions)
        {
            DataSet dsdetails = null;
            StringBuilder vQuery = new StringBuilder();


            vQuery.Append("Select nserialno,cclientboid,ddateofissue,dexecutiondate, ");
            vQuery.Append("Cotherdpid,Cotherclientboid,NTRANSFERREASONCODE,CTRANSFERREASON, ");
            vQuery.Append("CDEMISEINDICATORFLAG,CACCOUNTCLOSUREFLAG,CISLOOSESLIP,NTRANSACTION,Nreasoncode, ");
            // The reason description is right-padded to 90 characters, then followed by a pipe and
            // the reason code, all in one text column.
            vQuery.Append("cstatusflag,Rpad(Creasondescription, 90, '  ') || '|' || Nreasoncode As creasondescription, ");
            vQuery.AppendFormat("Dpnsdl.Fn_Getinstdet(Tbl940941actransmissionclosure.Nfirmnumber,Tbl940941actransmissionclosure.cclientboid,{0},'N', 2 ,To_Char(SYSDATE, 'dd/mm/yyyy'), '{1}') as dpfinance,", vmodAccountClosureInstructions.Slipno2, EscapeSql(vmodAccountClosureInstructions.Slipno1));
            if (!string.IsNullOrWhiteSpace(vmodAccountClosureInstructions.CLDCONNECTION))
				vQuery.Append("Dpnsdl.Fn_Getldfinance(Tbl940941actransmissionclosure.Nfirmnumber,Dpnsdl.Fnchkvalue('LD Code',Tbl940941actransmissionclosure.Nfirmnumber,Tbl940941actransmissionclosure.cclientboid),To_Char(SYSDATE, 'dd/mm/yyyy'),1) as ldfinance ");
            else
                vQuery.Append("0 as ldfinance ");

             // The (+) marks make this an Oracle outer join, so instructions whose reason code has
             // no lookup row are still returned, with empty reason columns.
             vQuery.Append(" From Tbl940941actransmissionclosure, tbltransferreasoncodelookup ");
            vQuery.Append(" Where Tbl940941actransmissionclosure.NTRANSFERREASONCODE = ");
            vQuery.Append(" tbltransferreasoncodelookup.nreasoncode(+) ");
            vQuery.Append(" And Tbl940941actransmissionclosure.nfiletype = ");
            vQuery.Append(" tbltransferreasoncodelookup.nfiletype(+) ");

            vQuery.Append(string.Format(" And nfirmnumber = {0} ", user.FirmNumber));
            vQuery.Append(string.Format(" And cclientboid = '{0}' ", EscapeSql(vmodAccountClosureInstructions.CCLIENTBOID)));
            vQuery.Append(string.Format(" And nserialno = {0} ", vmodAccountClosureInstructions.Slipno2));
            // The stored prefix is two characters wide, so the input is trimmed, replaced by a
            // space when empty, and padded back to two characters. For example, 'A' is compared as
            // 'A ' and a blank prefix as two spaces.
            vQuery.Append(string.Format(" And cserialnopfx = Rpad(Nvl(trim('{0}'), ' '), 2, ' ') ", EscapeSql(vmodAccountClosureInstructions.Slipno1)));
            vQuery.Append(string.Format(" And Tbl940941actransmissionclosure.nfiletype = {0} ", vmodAccountClosureInstructions.InstructionType == InstructionType.ACCOUNT_CLOSURE ? 940 : 941));
            vQuery.Append(" Order By Nsubtransaction");

            DbCommand dbComd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(vQuery));
            dsdetails = CurrentDatabase.ExecuteDataSet(dbComd);
            
            return dsdetails.Tables[0];

            
        }

        #endregion Edit


        #region Finance
        /// <summary>
        /// Returns a one-row table of dpfinance, ldfinance and holdingvalue for one client. It
        /// first fixes the two valuation dates, then asks APC_ClientWiseHolding for the client's
        /// holdings, and finally reads the two finance amounts from Dual. Whichever step adds the
        /// row first, the last step fills in or adds the remaining values.
        /// </summary>
        public DataTable getFinance(modAccountClosureInstructions vmodAccountClosureInstructions)
        {
            DataSet dsdetails = null;

            DateTime boHodingDate = DateTime.Today, boMarketRateason = DateTime.Today;

            StringBuilder strQuery = new StringBuilder();
            DataTable dt = new DataTable();
            dt.Columns.Add("dpfinance", typeof(double));
            dt.Columns.Add("ldfinance", typeof(double));
            dt.Columns.Add("holdingvalue", typeof(double));


            // Takes the latest holding date recorded for the firm, or the database server's
            // current date when tbldates has none for it.
            strQuery.AppendFormat(" Select Nvl(Max(dholdingdate),Trunc(SysDate)) As dholdingdate From tbldates ");
            strQuery.AppendFormat(" Where nFirmNumber = {0}", user.FirmNumber);
            DbCommand dbComd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQuery));
            dsdetails = CurrentDatabase.ExecuteDataSet(dbComd);
            boHodingDate = Convert.ToDateTime(dsdetails.Tables[0].Rows[0]["dholdingdate"]);
            dsdetails = new DataSet();



            strQuery.Clear();
            // Market rates come from the newest market date not after the holding date, again
            // falling back to the server's date; the holding date is written as a dd-MMM-yyyy
            // literal.
            strQuery.AppendFormat(" Select Nvl(Max(Dmarketrateason),Trunc(SysDate)) As Dmarketrateason From Mv_Marketdate ");
            strQuery.AppendFormat(" Where Dmarketrateason <= '{0:dd-MMM-yyyy}' ", boHodingDate);
            dbComd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQuery));
            dsdetails = CurrentDatabase.ExecuteDataSet(dbComd);
            boMarketRateason = Convert.ToDateTime(dsdetails.Tables[0].Rows[0]["Dmarketrateason"]);
            dsdetails = new DataSet();


            APC_ClientWiseHolding HData = new APC_ClientWiseHolding();
            HData.OraConnection = CurrentDatabase;

            // The client BO id is passed as both the from client and the to client, so the holding
            // report covers that one client.
            dsdetails = HData.ClientWiseHolding(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, boHodingDate, boMarketRateason, true, false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, vmodAccountClosureInstructions.CCLIENTBOID, vmodAccountClosureInstructions.CCLIENTBOID, user.FirmNumber, 0, user.FinancialYear, user.FiredFrom, true, false, "Screen", true, false, DateTime.Today, DateTime.Today);
            // The holding is summed only when the routine's message starts with 99 and a
            // clientholding table came back.
            if (HData.ClientWiseHolding_ErrorMessage.Substring(0, 2) == "99")
                if (dsdetails != null && dsdetails.Tables.Contains("clientholding"))
                {
                    // Sum(Value) over no rows gives DBNull, which is treated as 0. Otherwise the
                    // total is rounded to two places, so rows worth 120.456 and 30 give 150.46;
                    // both finance columns are stored as 0 for now.
                    object oHolding = dsdetails.Tables["clientholding"].Compute("Sum(Value)", string.Empty);
                    double dHolding = oHolding == DBNull.Value ? 0 : Convert.ToDouble(oHolding);
                    dt.Rows.Add(0, 0, Math.Round(dHolding, 2));
                }


            dsdetails = new DataSet();
            strQuery.Clear();

            strQuery.Append("Select ");
            // DP finance uses the same Fn_Getinstdet call as EditAccDetails, but with the firm
            // number and BO id written in as literals. LD finance is computed only when
            // CLDCONNECTION is non-blank.
            strQuery.AppendFormat("Dpnsdl.Fn_Getinstdet({0},'{1}',{2},'N', 2 ,To_Char(SYSDATE, 'dd/mm/yyyy'), '{3}') as dpfinance,", user.FirmNumber, EscapeSql(vmodAccountClosureInstructions.CCLIENTBOID), vmodAccountClosureInstructions.Slipno2, EscapeSql(vmodAccountClosureInstructions.Slipno1));
            if (!string.IsNullOrWhiteSpace(vmodAccountClosureInstructions.CLDCONNECTION))
                strQuery.AppendFormat("Dpnsdl.Fn_Getldfinance({0},Dpnsdl.Fnchkvalue('LD Code',{0},'{1}'),To_Char(SYSDATE, 'dd/mm/yyyy'),1) as ldfinance ", user.FirmNumber, EscapeSql(vmodAccountClosureInstructions.CCLIENTBOID));
            else
                strQuery.Append("0 as ldfinance ");
            strQuery.Append(" From Dual ");
           
           
            
            dbComd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strQuery));
            dsdetails = CurrentDatabase.ExecuteDataSet(dbComd);
            // If the holding step already added the row, its two finance columns are overwritten;
            // otherwise a new row is added with a holding value of 0.
            if (dsdetails != null)
                if (dsdetails.Tables.Count > 0)
                    if (dt.Rows.Count > 0)
                    {
                        dt.Rows[0]["dpfinance"] = Convert.ToDouble(dsdetails.Tables[0].Rows[0]["dpfinance"]);
                        dt.Rows[0]["ldfinance"] = Convert.ToDouble(dsdetails.Tables[0].Rows[0]["ldfinance"]);
                    }
                    else
                        dt.Rows.Add(Convert.ToDouble(dsdetails.Tables[0].Rows[0]["dpfinance"]), Convert.ToDouble(dsdetails.Tables[0].Rows[0]["ldfinance"]), 0);

            
            return dt;
        }
        #endregion Finance

    }
}
