/*
 * Reads and writes slip-book inward records for the logged-in user's firm. The query methods build
 * SQL text from user.FirmNumber and the caller's values, run it through CurrentDatabase and return
 * the first table of the result. Text values are placed inside SQL literals after EscapeSql
 * doubles their quotes. getSelectedSlipClient instead turns a comma-separated slip list into
 * numbered bind parameters through ParseSlipNos. InsertUpdateSlipbookInward passes one record to a
 * stored procedure and returns that procedure's output message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Model;
using System.Data;
using System.Data.Common;
using Model.User;
using Model.Masters.Slipbook;
namespace DataAccessLayer.Masters.Slipbook
{
    public class dalSlipbookInward : DALBase
    {
        public dalSlipbookInward(modUsers user)
            : base(user)
        {
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal, so ab'c
        /// becomes ab''c. Null stays null, and string.Format then renders it as empty text.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Splits a comma-separated list into single-quoted strings and unquoted invariant-culture
        /// numbers, returned in input order as string and decimal objects. Inside quotes, '' stands
        /// for one quote. For example, "'A1', 25 ,'x''y'" yields "A1", 25m and "x'y". Null or blank
        /// input gives an empty list. An unclosed quote, an unparsable number, or anything other
        /// than a comma after an item throws FormatException.
        /// </summary>
        private static List<object> ParseSlipNos(string slipNos)
        {
            List<object> values = new List<object>();
            string text = slipNos ?? string.Empty;
            int pos = 0;
            while (pos < text.Length)
            {
                while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++;
                // Trailing whitespace, including whitespace after a final comma, ends the loop
                // here without adding an item.
                if (pos >= text.Length) break;
                if (text[pos] == '\'')
                {
                    StringBuilder value = new StringBuilder();
                    pos++;
                    while (true)
                    {
                        // Reaching the end of the text while still inside quotes means the literal
                        // was never closed.
                        if (pos >= text.Length) throw new FormatException("Invalid slip number list.");
                        if (text[pos] == '\'')
                        {
                            // A doubled quote inside a literal is an escaped quote: one quote is
                            // appended and both characters are skipped.
                            if (pos + 1 < text.Length && text[pos + 1] == '\'') { value.Append('\''); pos += 2; continue; }
                            pos++;
                            break;
                        }
                        value.Append(text[pos++]);
                    }
                    values.Add(value.ToString());
                }
                else
                {
                    // An unquoted item runs to the next comma or to the end of the text.
                    // NumberStyles.Float accepts a sign, a decimal point and an exponent such as
                    // 1e3, but not thousands separators, so "1,000" splits into two items.
                    int end = text.IndexOf(',', pos);
                    if (end < 0) end = text.Length;
                    decimal number;
                    if (!decimal.TryParse(text.Substring(pos, end - pos).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                        throw new FormatException("Invalid slip number list.");
                    values.Add(number);
                    pos = end;
                }
                while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++;
                // Only a comma or the end of the text may follow an item. The comma is consumed so
                // the next pass starts at the next item.
                if (pos < text.Length)
                {
                    if (text[pos] != ',') throw new FormatException("Invalid slip number list.");
                    pos++;
                }
            }
            return values;
        }

        /// <summary>
        /// Returns the inward rows for one book type, start slip number and prefix within the firm.
        /// A null or blank prefix is compared as two spaces, which is what
        /// InsertUpdateSlipbookInward stores for a null or blank prefix.
        /// </summary>
        public DataTable getSelectedSilpDetails(string BookType, long? StartSlipNo, string vPerFix )
        {
            DataSet Detail = null;
            StringBuilder Sql = new StringBuilder();

            try
            {
                Sql.Append("Select ntransactionno,cslipbooktag,dinwarddate,nstartslipno,CSERIALNOPFX,CDISFORMAT,");
                Sql.Append("nendslipno,nstartbookno,nnoofslipsperbook,nendbookno,coperator From tblchqbookinward");
                Sql.Append(string.Format(" Where nfirmnumber= {0} and cslipbooktag='{1}' and  nstartslipno={2} and CSERIALNOPFX = '{3}'",
               user.FirmNumber, EscapeSql(BookType), StartSlipNo, string.IsNullOrWhiteSpace(vPerFix) ? "  " : EscapeSql(vPerFix)));
                DbCommand Cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(Sql));
                Detail = CurrentDatabase.ExecuteDataSet(Cmd);
            }
            catch (Exception GeneralException)
            {
                Helper.SendException(GeneralException);
            }
            return Detail.Tables[0];
        }
        /// <summary>
        /// Lists every inward row of the firm whose CDISFORMAT is 'Y', with no further filter.
        /// </summary>
        public DataTable getAllSlipBookRecords()
        {
            DataSet Detail = null;
            StringBuilder Sql = new StringBuilder();

            try
            {
                Sql.Append("Select ntransactionno,cslipbooktag,dinwarddate,nstartslipno,CSERIALNOPFX,CDISFORMAT,");
                Sql.Append("nendslipno,nstartbookno,nnoofslipsperbook,nendbookno,coperator From tblchqbookinward");
                Sql.Append(string.Format(" Where nfirmnumber= {0} And CDISFORMAT='Y'",                                                    
               user.FirmNumber));
                DbCommand Cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(Sql));
                Detail = CurrentDatabase.ExecuteDataSet(Cmd);
            }
            catch (Exception GeneralException)
            {
                Helper.SendException(GeneralException);
            }
            return Detail.Tables[0];
        }
   

        /// <summary>
        /// Counts the detail rows of one book type that lie wholly inside the slip range, and
        /// returns them as a single row. Total counts all of them. Altotal and Dtotal count those
        /// with Calloted 'Y' and 'D', because DECODE yields NULL otherwise and COUNT skips NULLs.
        /// For example, books flagged Y, N and D give Total 3, Altotal 1 and Dtotal 1.
        /// </summary>
        public DataTable getSlipBookTotal(string BookType, long? StartSlipNo, long? EndSlipNo)
        {
            DataSet Detail = null;
            StringBuilder Sql = new StringBuilder();

            try
            {
                Sql.Append("SELECT COUNT(*) AS Total, COUNT(Decode(Calloted, 'Y', 1, NULL)) AS Altotal,COUNT(Decode(Calloted, 'D', 1, NULL)) AS Dtotal ");
                Sql.Append("FROM Tblchqbookindet ");
                Sql.Append(string.Format(" WHERE Nfirmnumber ={0} AND Nstartslipno >= {1} AND Nendslipno <= {2} AND Cslipbooktag = '{3}'",
                user.FirmNumber, StartSlipNo, EndSlipNo, EscapeSql(BookType)));
                DbCommand Cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(Sql));
                Detail = CurrentDatabase.ExecuteDataSet(Cmd);
            }
            catch (Exception GeneralException)
            {
                Helper.SendException(GeneralException);
            }
            return Detail.Tables[0];
        }

        /// <summary>
        /// Lists the detail books of one type and prefix inside the slip range. Each row shows the
        /// start and end as the prefix plus the number zero-padded to ten digits, the slip count,
        /// an allotment label, and the issuing client's details when the book has been issued.
        /// </summary>
        public DataTable getSelectedSlipBookList(string BookType, long? StartSlipNo, long? EndSlipNo, string Cserialnopfx)
        {
            DataSet Detail = null;
            StringBuilder Sql = new StringBuilder();

            try
            {
                Sql.Append("Select t.Nbooknumber, t.Cserialnopfx || Lpad(t.Nstartslipno, 10, 0) As Nstartslipno, ");
                Sql.Append("t.Cserialnopfx || Lpad(t.Nendslipno, 10, 0) As Nendslipno, ");
                // The count is inclusive, so slips 101 to 150 give 50.
                Sql.Append("t.Nendslipno - t.Nstartslipno + 1 As Noofslips, ");
                // Codes other than Y, N and D have no DECODE default and come out as NULL.
                Sql.Append("Decode(t.Calloted, 'Y', 'Yes', 'N', 'No', 'D', 'Destroyed') As Alloted, c.Cclientboid, ");
                Sql.Append("c.Cclientname, c.Dissuedon, t.Cslipbooktag, c.Cstatus ");
                Sql.Append("From Tblchqbookindet t, Vwclchqbook c ");
                // The (+) markers make the client view the optional side of an outer join, so
                // books never issued still appear with empty client columns. Matching uses firm,
                // tag and the padded start text: prefix "AB" with start 123 gives "AB0000000123".
                Sql.Append("Where t.Nfirmnumber = c.Nfirmnumber(+) ");
                Sql.Append("And t.Cserialnopfx || Lpad(Nstartslipno, 10, 0) = c.Nstartchequeno(+) ");
                Sql.Append("And t.Cslipbooktag = c.Cslipbooktag(+) ");
                Sql.AppendFormat(" And t.Nfirmnumber = {0}", user.FirmNumber);
                Sql.AppendFormat(" And t.Nstartslipno >= {0}", StartSlipNo);
                Sql.AppendFormat(" And t.Nendslipno <= {0}", EndSlipNo);
                // Oracle reads '' as NULL, so a null or empty prefix becomes a space through Nvl.
                // Rpad then widens it to two characters, so "A" compares as "A ".
                Sql.AppendFormat(" And t.Cserialnopfx = Rpad(Nvl('{0}', ' '), 2, ' ')", EscapeSql(Cserialnopfx));
                Sql.AppendFormat(" And t.Cslipbooktag = '{0}'", EscapeSql(BookType));
                DbCommand Cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(Sql));
                Detail = CurrentDatabase.ExecuteDataSet(Cmd);
            }
            catch (Exception GeneralException)
            {
                Helper.SendException(GeneralException);
            }
            return Detail.Tables[0];
        }
        /// <summary>
        /// Applies the same firm, range and type filter as getSlipBookTotal, but returns one row
        /// per book with raw slip numbers, the inclusive count and the allotment label.
        /// </summary>
        public DataTable getSlipBookList(string BookType, long? StartSlipNo, long? EndSlipNo)
        {
            DataSet Detail = null;
            StringBuilder Sql = new StringBuilder();

            try
            {
                Sql.Append("Select NBOOKNUMBER,NSTARTSLIPNO,NENDSLIPNO,NENDSLIPNO-NSTARTSLIPNO+1 As NoofSlips,DeCode(CALLOTED ,'Y','Yes','N','No','D','Destroyed') As Alloted ");
                Sql.Append("From TBLCHQBOOKINDET ");
                Sql.Append(string.Format(" WHERE Nfirmnumber ={0} AND Nstartslipno >= {1} AND Nendslipno <= {2} AND Cslipbooktag = '{3}'",
                user.FirmNumber, StartSlipNo, EndSlipNo, EscapeSql(BookType)));
                DbCommand Cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(Sql));
                Detail = CurrentDatabase.ExecuteDataSet(Cmd);
            }
            catch (Exception GeneralException)
            {
                Helper.SendException(GeneralException);
            }
            return Detail.Tables[0];
        }


        /// <summary>
        /// Returns client rows from the issued-book view whose NSTARTCHEQUENO is in the given list.
        /// The list goes through ParseSlipNos, and each value is bound as :SlipNo0, :SlipNo1 and so
        /// on, so the caller's text is not embedded in the SQL. A malformed list raises
        /// FormatException inside the try block.
        /// </summary>
        public DataTable getSelectedSlipClient(string SlipNos)
        {
            DataSet Detail = null;
            DbCommand Cmd = null;
            StringBuilder Sql = new StringBuilder();
            try
            {
                Sql.Append("select CCLIENTBOID,CCLIENTNAME,NSTARTCHEQUENO,DISSUEDON,CSLIPBOOKTAG  ");
                Sql.Append("from vwclchqbook ");
                List<object> slipNoValues = ParseSlipNos(SlipNos);
                string[] slipNoNames = new string[slipNoValues.Count];
                // Builds one placeholder per parsed value. Their order and index must line up with
                // the parameters added below.
                for (int i = 0; i < slipNoValues.Count; i++) slipNoNames[i] = ":SlipNo" + i;
                Sql.Append(string.Format("where NSTARTCHEQUENO in ({0}) ", string.Join(",", slipNoNames)));
                // For branch logins, the condition text GetBranchQuery builds for this view is
                // appended after the IN list.
                if (user.IsBranchLogin) Sql.Append(GetBranchQuery("vwclchqbook"));
                Cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(Sql));
                for (int i = 0; i < slipNoValues.Count; i++)
                    CurrentDatabase.AddInParameter(Cmd, "SlipNo" + i, slipNoValues[i] is decimal ? DbType.Decimal : DbType.String, slipNoValues[i]);
                Detail = CurrentDatabase.ExecuteDataSet(Cmd);
            }
            catch (Exception GeneralException)
            {
                Helper.SendException(GeneralException);
            }
            finally
            {
                // The command is disposed whether the query succeeded or the exception path ran.
                if (Cmd != null) Cmd.Dispose();
            }
            return Detail.Tables[0];
        }

        /// <summary>
        /// Sends one inward record to the Sp_Chqbookinward procedure and returns its ORESULT text,
        /// up to 200 characters. The action code comes from SlipbookInward.action. The firm number
        /// and the operator come from the logged-in user, not from the record.
        /// </summary>
        public string InsertUpdateSlipbookInward(modSlipbookInward SlipbookInward)
        {
            string mResult = string.Empty;
            DbCommand mDbCommand = null;

            mDbCommand = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Chqbookinward");
            CurrentDatabase.AddOutParameter(mDbCommand, "ORESULT", DbType.AnsiString, 200);
            CurrentDatabase.AddInParameter(mDbCommand, "IMUACT", DbType.String, SlipbookInward.action);
            CurrentDatabase.AddInParameter(mDbCommand, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(mDbCommand, "ICSLIPBOOKTAG", DbType.String, SlipbookInward.CSLIPBOOKTAG);
            // The date is sent as day/month/four-digit-year text. A null value formats as empty
            // text.
            CurrentDatabase.AddInParameter(mDbCommand, "IDINWARDDATE", DbType.String, string.Format("{0:dd/MM/yyyy}", SlipbookInward.DINWARDDATE));
            CurrentDatabase.AddInParameter(mDbCommand, "INSTARTSLIPNO", DbType.Double, SlipbookInward.NSTARTSLIPNO);
            CurrentDatabase.AddInParameter(mDbCommand, "INENDSLIPNO", DbType.Double, SlipbookInward.NENDSLIPNO);
            CurrentDatabase.AddInParameter(mDbCommand, "INSTARTBOOKNO", DbType.Double, SlipbookInward.NSTARTBOOKNO);
            CurrentDatabase.AddInParameter(mDbCommand, "INNOOFSLIPSPERBOOK", DbType.Double, SlipbookInward.NNOOFSLIPSPERBOOK);
            CurrentDatabase.AddInParameter(mDbCommand, "INENDBOOKNO", DbType.Double, SlipbookInward.NENDBOOKNO);
            CurrentDatabase.AddInParameter(mDbCommand, "ICOPERATOR", DbType.String, user.LoginName);
            // A null transaction number is sent as 0.
            CurrentDatabase.AddInParameter(mDbCommand, "INTRANSACTIONNO", DbType.Double, SlipbookInward.NTRANSACTIONNO == null ? 0 : SlipbookInward.NTRANSACTIONNO);
            // The prefix is trimmed and right-padded to two characters, so "A" becomes "A " and
            // null becomes two spaces. PadRight never shortens a longer value.
            CurrentDatabase.AddInParameter(mDbCommand, "ICSTARTSLIPNOPFX", DbType.String, SlipbookInward.CSLIPPERFIX == null ? "  " : SlipbookInward.CSLIPPERFIX.Trim().PadRight(2));
            CurrentDatabase.AddInParameter(mDbCommand, "ICDISFORMAT", DbType.String, SlipbookInward.CDISFORMAT);
          
            // BeginTran receives the command and a callback. The callback reads ORESULT from the
            // command, and its return value becomes mResult.
            mResult = Helper.BeginTran(CurrentDatabase, mDbCommand, () =>
            {
                mResult = Convert.ToString(CurrentDatabase.GetParameterValue(mDbCommand, "ORESULT"));
                return mResult;
            });
            return mResult;
        }
    }
}
