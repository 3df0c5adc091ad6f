/*
 * Reads and writes inward slip-book instruction records for the logged-in user's firm. Two count
 * queries, against TBLSERIAL and tblinward, let a caller check whether a serial number, slip-book
 * tag and prefix combination already exists. Two listing queries return Tblinward rows with a
 * readable slip-book type, either for one slip or for a date range. SaveInwardInstruction passes a
 * model to the dpnsdl.SP_Inward procedure and returns its text result. Every query is scoped by
 * user.FirmNumber from DALBase, and the "RP" tag is stored and looked up as "R", so saved slips
 * can be found again by getSlipDetail.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Linq;

using Microsoft.Practices.EnterpriseLibrary.Data;

using Model.User;
using Model.Transactions;



namespace DataAccessLayer.Transactions
{
    public class dalInwardInstruction : DALBase
    {
        /// <summary>
        /// The user handed to DALBase supplies FirmNumber for every filter and LoginName for the
        /// save.
        /// </summary>
        public dalInwardInstruction (modUsers oUser) : base(oUser) { }

        /// <summary>
        /// Returns a one-row, one-column table holding the number of TBLSERIAL rows that match the
        /// firm, serial number, tag and prefix. A count above zero means the combination is
        /// present. Firm and serial are written into the SQL text, while the tag and prefix are
        /// bound parameters.
        /// </summary>
        public DataTable getSerialNo(long? SLIPNO, string SlipbookTag,string  Prefix)
        {
            DataSet oDataSet = null;
            try
            {
                string sqlCommand = "Select count(*) from TBLSERIAL WHERE " +"Nfirmnumber = "+ user.FirmNumber +"  AND Nserialno = " + SLIPNO  + 
                    " AND Cslipbooktag = :SlipbookTag" + 
                   " And Cserialnopfx = :Prefix";
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(sqlCommand);
                CurrentDatabase.AddInParameter(dbCommand, "SlipbookTag", DbType.AnsiStringFixedLength, SlipbookTag);
                // Normalises the prefix to the same two-character blank-padded form that
                // SaveInwardInstruction writes. Null or "   " becomes two spaces, " A" becomes "A
                // ", and "AB" is unchanged. PadRight only adds characters, so a longer prefix is
                // sent in full.
                CurrentDatabase.AddInParameter(dbCommand, "Prefix", DbType.AnsiStringFixedLength, (string.IsNullOrWhiteSpace(Prefix) ? "".PadRight(2): Prefix.Trim().PadRight(2)));
                oDataSet = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception Ex)
            {
                Helper.SendException(Ex);
            }
            return oDataSet.Tables[0];
        }


        /// <summary>
        /// Same shape as getSerialNo but counts tblinward rows, so a non-zero count means an inward
        /// entry already uses this serial, tag and prefix.
        /// </summary>
        public DataTable getFromInward(long? SLIPNO, string SlipbookTag, string Prefix)
        {
            DataSet oDataSet = null;
            try
            {
                string sqlCommand = "Select count(*) from tblinward where nfirmnumber= " + user.FirmNumber + " and nserialno=" + SLIPNO + " and cslipbooktag= :SlipbookTag And Cserialnopfx = :Prefix";
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(sqlCommand);
                CurrentDatabase.AddInParameter(dbCommand, "SlipbookTag", DbType.AnsiStringFixedLength, SlipbookTag);
                CurrentDatabase.AddInParameter(dbCommand, "Prefix", DbType.AnsiStringFixedLength, (string.IsNullOrWhiteSpace(Prefix) ? "".PadRight(2): Prefix.Trim().PadRight(2)));
                oDataSet = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception Ex)
            {                
                Helper.SendException(Ex);
            }
            return oDataSet.Tables[0];
        }

        /// <summary>
        /// Returns the Tblinward rows of one slip, ordered by Ntransaction, with the client name
        /// and a descriptive slip-book type added.
        /// </summary>
        public DataTable getSlipDetail(Int64? SLIPNO, String SlipBookTag, String vPerfix)
        {
            // The prefix goes through dalClientCombinedInstructions.getPerfix instead of the local
            // two-character padding used by the count queries.
            vPerfix = dalClientCombinedInstructions.getPerfix(vPerfix);
            StringBuilder loSqlStr = new StringBuilder();
            DataSet oDataSet = null;
            try
            {
                loSqlStr.Append("SELECT Ntransaction, ");
                loSqlStr.Append("  Tblinward.Nserialno,");
                loSqlStr.Append("  Cclientboid,");
                // The client name is not joined from a table; the database function
                // Dpnsdl.Fnchkvalue is called with 'Clmast', the firm and the BO id, and its
                // result is trimmed.
                loSqlStr.Append("  trim(Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid)) AS Cclientname,");
                loSqlStr.Append(" Ddateofissue,");
                loSqlStr.Append(" Nnoofinstructions,");
                loSqlStr.Append("  Nquantity,Tblinward.Cslipbooktag,ninstructiontype,");
                // Decode maps the trimmed tag to a label, for example 'ST' to 'CM Pool to Pool'
                // and 'LN' to 'Client Combined'. A tag not in the list falls through to the last
                // argument, so the raw tag is returned as slipbooktag. Trimming lets a padded tag
                // such as 'L ' still match 'L'.
                loSqlStr.Append("  Decode(Trim(Tblinward.Cslipbooktag),");
                loSqlStr.Append("'L',");
                loSqlStr.Append("'Account Transfer',");
                loSqlStr.Append("'S',");
                loSqlStr.Append("'CM Delivery Out',");         
                loSqlStr.Append("'ST',");
                loSqlStr.Append("'CM Pool to Pool',");
                loSqlStr.Append("'SS',");
                loSqlStr.Append("'Inter Settlement',");
                loSqlStr.Append("'N',");
                loSqlStr.Append("'Inter Depository',");
                loSqlStr.Append("'T',");
                loSqlStr.Append("'CM Payout to Client',");
                loSqlStr.Append("'W',");
                loSqlStr.Append("'Pledge Instructions', ");
                loSqlStr.Append("'LN',");
                loSqlStr.Append("'Client Combined',");
                loSqlStr.Append("'D',");
                loSqlStr.Append("'Demat Instructions',");
                loSqlStr.Append("  'R', ");
                loSqlStr.Append("  'Remat Inst', ");
                loSqlStr.Append("Tblinward.Cslipbooktag)");
                loSqlStr.Append(" as slipbooktag");
                loSqlStr.Append(" From Tblinward");
                // The serial number is quoted, so it is compared as a string literal; a null
                // SLIPNO produces ''.
                loSqlStr.AppendFormat(" WHERE Tblinward.Nfirmnumber = {0} and Tblinward.Nserialno = '{1}' and Cserialnopfx = :Prefix ", user.FirmNumber, SLIPNO);
                loSqlStr.Append(" and Cslipbooktag = :SlipBookTag");
                loSqlStr.Append(" ORDER BY Ntransaction");
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(loSqlStr));
                CurrentDatabase.AddInParameter(dbCommand, "Prefix", DbType.AnsiStringFixedLength, vPerfix);
                // "RP" is looked up as "R" because SaveInwardInstruction stores it that way.
                CurrentDatabase.AddInParameter(dbCommand, "SlipBookTag", DbType.AnsiStringFixedLength, SlipBookTag == "RP" ? "R" : SlipBookTag);
                oDataSet = CurrentDatabase.ExecuteDataSet(dbCommand);

            }
            catch (Exception Ex)
            {
                Helper.SendException(Ex);
            }

            return oDataSet.Tables[0];
        }

        /// <summary>
        /// Returns the same columns as getSlipDetail for every inward row of the firm whose issue
        /// date falls in the range, with no tag or prefix filter.
        /// </summary>
        public DataTable getSearchDetails(DateTime StartDate, DateTime EndDate)
        {
            StringBuilder loSqlStr = new StringBuilder();
            DataSet oDataSet = null;
            try
            {
                
                loSqlStr.Append("SELECT Ntransaction, ");
                loSqlStr.Append("  Tblinward.Nserialno,");
                loSqlStr.Append("  Cclientboid,");
                loSqlStr.Append("  trim(Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid)) AS Cclientname,");
                loSqlStr.Append(" Ddateofissue,");
                loSqlStr.Append(" Nnoofinstructions,");
                loSqlStr.Append("  Nquantity,Tblinward.Cslipbooktag,ninstructiontype,");
                loSqlStr.Append("  Decode(Trim(Tblinward.Cslipbooktag),");
                loSqlStr.Append("'L',");
                loSqlStr.Append("'Account Transfer',");
                loSqlStr.Append("'S',");
                loSqlStr.Append("'CM Delivery Out',");              
                loSqlStr.Append("'ST',");
                loSqlStr.Append("'CM Pool to Pool',");
                loSqlStr.Append("'SS',");
                loSqlStr.Append("'Inter Settlement',");
                loSqlStr.Append("'N',");
                loSqlStr.Append("'Inter Depository',");
                loSqlStr.Append("'T',");
                loSqlStr.Append("'CM Payout to Client',");
                loSqlStr.Append("'W',");
                loSqlStr.Append("'Pledge Instructions', ");
                loSqlStr.Append("'LN',");
                loSqlStr.Append("'Client Combined',");
                loSqlStr.Append("'D',");
                loSqlStr.Append("'Demat Instructions',");
                loSqlStr.Append("  'R', ");
                loSqlStr.Append("  'Remat Inst', ");
                loSqlStr.Append("Tblinward.Cslipbooktag)");
                loSqlStr.Append(" as slipbooktag");
                loSqlStr.Append(" From Tblinward");
                loSqlStr.AppendFormat(" WHERE Tblinward.Nfirmnumber = {0} ", user.FirmNumber);
                // Both dates are cut to day precision by the dd/MM/yyyy format and parsed back
                // with the matching DD/MM/YYYY mask. Both bounds are inclusive; the upper bound is
                // midnight at the start of EndDate.
                loSqlStr.AppendFormat("and Ddateofissue >= To_Date('{0}','DD/MM/YYYY') and Ddateofissue <= To_Date('{1}','DD/MM/YYYY') ", StartDate.ToString("dd/MM/yyyy") , EndDate.ToString("dd/MM/yyyy"));
                loSqlStr.Append(" ORDER BY Ntransaction");
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(loSqlStr));
                oDataSet = CurrentDatabase.ExecuteDataSet(dbCommand);

            }
            catch (Exception Ex)
            {
                Helper.SendException(Ex);
            }

            return oDataSet.Tables[0];
        }



        /// <summary>
        /// Sends the instruction to dpnsdl.SP_Inward, with the firm and operator taken from the
        /// current user. It returns the procedure's Oresult text, trimmed.
        /// </summary>
        public String SaveInwardInstruction(modInwardInstruction vmodInwardInstruction)
        {
            string result = string.Empty;

            try
            {
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_Inward");

                // Output parameter of up to 5000 characters through which the procedure reports
                // its outcome.
                CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "Imuact", DbType.AnsiString, Convert.ToString(vmodInwardInstruction.Action));
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "INTRANSACTION", DbType.Int32, vmodInwardInstruction.NTRANSACTION);
                CurrentDatabase.AddInParameter(cmd, "INSERIALNO", DbType.Int64, vmodInwardInstruction.NSERIALNO);
                // The issue date is sent as text with an abbreviated month name (dd/MMM/yyyy),
                // which .NET renders using the current culture.
                CurrentDatabase.AddInParameter(cmd, "IDDATEOFISSUE", DbType.AnsiString, string.Format("{0:dd/MMM/yyyy}", vmodInwardInstruction.DDATEOFISSUE));
                CurrentDatabase.AddInParameter(cmd, "INNOOFINSTRUCTIONS", DbType.Int32, vmodInwardInstruction.NNOOFINSTRUCTION);
                CurrentDatabase.AddInParameter(cmd, "INQUANTITY", DbType.Double, vmodInwardInstruction.NTOTALQTY);
                CurrentDatabase.AddInParameter(cmd, "ININSTRUCTIONTYPE ", DbType.Int32, vmodInwardInstruction.BookType.VALUEMEMBER);
                CurrentDatabase.AddInParameter(cmd, "ICLOGINOPERATOR ", DbType.AnsiString, user.LoginName);
                // Stores "RP" as "R", the same mapping getSlipDetail applies when reading.
                CurrentDatabase.AddInParameter(cmd, "ICSLIPBOOKTAG", DbType.AnsiString, vmodInwardInstruction.CBOOKTYPE == "RP" ? "R" : vmodInwardInstruction.CBOOKTYPE);
                CurrentDatabase.AddInParameter(cmd, "ICCLIENTBOID", DbType.AnsiString, vmodInwardInstruction.CCLIENTBOID);
                // Same two-character prefix padding as the count queries, so saved prefixes match
                // later lookups.
                CurrentDatabase.AddInParameter(cmd, "ICSERIALNOPFX", DbType.AnsiString, (string.IsNullOrWhiteSpace(vmodInwardInstruction.CSERIALNOPFX) ? "".PadRight(2):vmodInwardInstruction.CSERIALNOPFX.Trim().PadRight(2)));
                // Helper.BeginTran receives the command and a callback that reads Oresult; the
                // value it returns becomes result. If an exception is caught before result is
                // assigned, it stays empty and the method returns "".
                result = Helper.BeginTran(CurrentDatabase, cmd, () => { return result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult")); });
            }
            catch (Exception Ex)
            {
                Helper.SendException(Ex);
            }
            return result.Trim();
        }

    }

}
