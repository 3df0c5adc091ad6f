/*
 * Reads and maintains internal rejections of instruction slips in an Oracle database, and every
 * query is limited to the logged-in user's firm number. The lookup methods find the slip book
 * whose range holds a slip number, count serial usage, and fetch rejection rows either by slip or
 * by an execution-date range, joining client, ISIN and reason names. SaveIntenalRejection inserts,
 * deletes or updates a rejection according to the model's Action, and writes a history row after
 * an insert. Each statement is built as text, and quoted values pass through Sql or SqlList so
 * that embedded single quotes are doubled.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using Model.Transactions;
using System.Data.Common;
using Model;

namespace DataAccessLayer.Transactions
{
    public class dalInternalRejection : DALBase
    {
        public dalInternalRejection(Model.User.modUsers oUser)
            : base(oUser)
        {
        }

        /// <summary>
        /// Prepares a value for use inside a single-quoted SQL literal by doubling each single
        /// quote, so it's becomes it''s. Convert.ToString turns null into an empty string. Callers
        /// add the surrounding quotes themselves.
        /// </summary>
        private static string Sql(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Turns a comma-separated list into the body of a quoted IN list. Each item is trimmed and
        /// loses one pair of enclosing quotes, with its inner doubled quotes undone; it is then
        /// escaped and requoted, so " 'L', S " becomes 'L','S'. The split happens at every comma,
        /// so an item cannot contain a comma. Split is called directly on the argument, so the
        /// caller filters out null first.
        /// </summary>
        private static string SqlList(string values)
        {
            return string.Join(",", values.Split(',').Select(v =>
            {
                string item = v.Trim();
                // Only items at least two characters long that both start and end with a quote are
                // unwrapped; a lone quote stays as data and comes out as ''''.
                if (item.Length >= 2 && item.StartsWith("'") && item.EndsWith("'"))
                    item = item.Substring(1, item.Length - 2).Replace("''", "'");
                return "'" + Sql(item) + "'";
            }));
        }

        /// <summary>
        /// Returns the client BO id, serial prefix and client name of the slip book whose range
        /// covers the slip number. The range is inclusive at both ends: a start of 1001 with
        /// Ntotalcheques 50 covers 1001 through 1050, so 1050 matches and 1051 does not. The stored
        /// tag is trimmed before the comparison, but the argument is compared as given.
        /// </summary>
        public DataTable getSlipDetail(long? vSlipno, string vSlipbookTag)
        {
            DataSet objDs = null;
            StringBuilder sb = new StringBuilder();
            sb.Append(" Select Tblclientchq.Cclientboid,tblclientchq.cserialnopfx, ");
            sb.AppendFormat( "trim(dpnsdl.fnchkvalue('Clmast', {0}, tblclientchq.cclientboid)) as cclientname",user.FirmNumber);
            sb.Append(" From tblclientchq ");
            sb.AppendFormat(" Where Tblclientchq.Nfirmnumber = {0} ", user.FirmNumber);
            sb.AppendFormat("And Nstartchequeno <= {0} ", vSlipno);
            sb.AppendFormat("And Nstartchequeno + Ntotalcheques - 1 >= {0} ", vSlipno);
            sb.AppendFormat("And trim(tblclientchq.cSlipBookTag) = '{0}' ", Sql(vSlipbookTag));
            DbCommand objCom = base.CurrentDatabase.GetSqlStringCommand(sb.ToString());
            objDs = base.CurrentDatabase.ExecuteDataSet(objCom);
            return objDs.Tables[0];
        }
        /// <summary>
        /// Returns a one-row, one-column table that holds how many Tblserial rows match the firm,
        /// serial number and tag; a value above zero means the serial is recorded. Errors are
        /// passed to Helper.SendException.
        /// </summary>
        public DataTable chkSerialNo(long? vSlipno, string vSlipbookTag)
        {
            DataSet objDs = null;
            try
            {
                string strSql = string.Format("SELECT COUNT(*) FROM Tblserial where Nfirmnumber = {0} and Nserialno= {1} and Cslipbooktag = '{2}'", user.FirmNumber,vSlipno,Sql(vSlipbookTag));
                DbCommand objCmd = base.CurrentDatabase.GetSqlStringCommand(strSql);
                 objDs = base.CurrentDatabase.ExecuteDataSet(objCmd);
               
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return objDs.Tables[0];
        }
         /// <summary>
         /// Returns the rejection rows for one slip number and tag, with client name, ISIN short
         /// name, reason text and an instruction-type label. The (+) markers are Oracle outer
         /// joins, so a rejection still appears when it has no matching client, ISIN or reason row;
         /// the looked-up columns are then null.
         /// </summary>
         public DataTable getRejectionDetail(long? SLIPNO, string SlipbookTag)
         {
             DataSet objDs = null;
             try
             {
                 StringBuilder sb = new StringBuilder();
                 sb.Append("Select Nserialno,NINSTRUCTIONTYPE,Cslipbooktag,T.Ccompanyname,T.Cclientboid As Cclientboid, T.RowId,");
                 sb.Append("  Cl.Cclientname As Cclientname,T.Cisincode as Cisincode, Isin.Cisinshortname As Cisinshortname, ");
                 // DECODE maps the trimmed tag to a label, for example 'ST' to 'CM Pool to Pool';
                 // a tag that is not listed is returned unchanged. The same list is repeated in
                 // getSearchDetails, so a new book type has to be added in both places.
                 sb.Append("   DECODE(TRIM(Cslipbooktag),  ");
                 sb.Append("  'L',  ");
                 sb.Append(" 'Account Transfer',  ");
                 sb.Append("  'S',  ");
                 sb.Append("  'CM Delivery Out',  ");
                 sb.Append("  'ST',  ");
                 sb.Append("  'CM Pool to Pool',  ");
                 sb.Append(" 'SS',  ");
                 sb.Append("  'Inter Settlement', ");
                 sb.Append(" 'N', ");
                 sb.Append(" 'Inter Depository', ");
                 sb.Append(" 'T',  ");
                 sb.Append("  'CM Payout to Client', ");
                 sb.Append("  'W', ");
                 sb.Append("  'Pledge Instructions', ");
                 sb.Append(" 'LN', ");
                 sb.Append("  'Client Combined Inst', ");
                 sb.Append("  'D', ");
                 sb.Append("  'Demat Inst', ");
                 sb.Append("  'R', ");
                 sb.Append("  'Remat Inst', ");
                 sb.Append("  'RP', ");
                 sb.Append("  'Repurchase Inst', ");
                 sb.Append("  Cslipbooktag) CInstructionType,COPERATOR, ");
                 sb.Append("rej.CREJECTIONREASON as CREJECTIONREASON,NQUANTITY ,CREASONCODE,DEXECUTIONDATE ,Cremarks ,t.cserialnopfx ");
                 sb.Append(" From Tblinstrejection T, Tblclmast Cl, Tblisin Isin, TBLREJREASON rej Where T.Cclientboid = Cl.Cclientboid(+) ");
                 sb.Append("      And T.Nfirmnumber = Cl.Nfirmnumber(+) ");
                 sb.Append("       And T.Cisincode = Isin.Cisincode(+) ");
                 sb.Append("           And T.Creasoncode = rej.Crejectioncode(+) ");
                 // The serial is written as a quoted literal that Oracle converts for the
                 // comparison. A null SLIPNO formats as '', which Oracle treats as null, so no
                 // rows match.
                 sb.AppendFormat("             And T.Cslipbooktag = '{0}' and T.nserialno='{1}' ", Sql(SlipbookTag), SLIPNO);
                 sb.AppendFormat(" and T.Nfirmnumber = {0}", user.FirmNumber);
                 // For branch logins, the condition built by GetBranchQuery for the client alias
                 // Cl is appended to the end of the WHERE clause.
                 if (user.IsBranchLogin)
                     sb.Append(this.GetBranchQuery("Cl"));

                 DbCommand objCmd = base.CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                 objDs = base.CurrentDatabase.ExecuteDataSet(objCmd);
             }
             catch (Exception ex)
             {
                 Helper.SendException(ex);
             }
             return objDs.Tables[0];
         }



        
         /// <summary>
         /// Lists rejections whose execution date falls between two dates, both bounds included,
         /// optionally limited to some tags, with the same joins and labels as getRejectionDetail.
         /// Only the date part of each argument is sent, so any time of day is dropped and both
         /// bounds fall at midnight of their day.
         /// </summary>
         public DataTable getSearchDetails(DateTime StartDate, DateTime EndDate, string vSlipBookTag)
         {
             DataSet objDs = null;
             try
             {
                 StringBuilder sb = new StringBuilder();
                 sb.Append("Select Nserialno,NINSTRUCTIONTYPE,Cslipbooktag,T.Cclientboid As Cclientboid, T.RowId, ");
                 sb.Append("  Cl.Cclientname As Cclientname,T.Cisincode as Cisincode, Isin.Cisinshortname As Cisinshortname, ");
                 sb.Append("rej.CREJECTIONREASON as CREJECTIONREASON,NQUANTITY ,CREASONCODE,DEXECUTIONDATE ,Cremarks ,t.cserialnopfx,t.coperator,t.ccompanyname, ");
                 sb.Append("   DECODE(TRIM(Cslipbooktag),  ");
                 sb.Append("  'L',  ");
                 sb.Append(" 'Account Transfer',  ");
                 sb.Append("  'S',  ");
                 sb.Append("  'CM Delivery Out',  ");
                 sb.Append("  'ST',  ");
                 sb.Append("  'CM Pool to Pool',  ");
                 sb.Append(" 'SS',  ");
                 sb.Append("  'Inter Settlement', ");
                 sb.Append(" 'N', ");
                 sb.Append(" 'Inter Depository', ");
                 sb.Append(" 'T',  ");
                 sb.Append("  'CM Payout to Client', ");
                 sb.Append("  'W', ");
                 sb.Append("  'Pledge Instructions', ");
                 sb.Append(" 'LN', ");
                 sb.Append("  'Client Combined Inst', ");
                 sb.Append("  'D', ");
                 sb.Append("  'Demat Inst', ");
                 sb.Append("  'R', ");
                 sb.Append("  'Remat Inst', ");
                 sb.Append("  'RP', ");
                 sb.Append("  'Repurchase Inst', ");
                 sb.Append("  Cslipbooktag) CInstructionType,COPERATOR  ");
                 sb.Append(" From Tblinstrejection T, Tblclmast Cl, Tblisin Isin, TBLREJREASON rej Where T.Cclientboid = Cl.Cclientboid(+) ");
                 sb.Append("      And T.Nfirmnumber = Cl.Nfirmnumber(+) ");
                 sb.Append("       And T.Cisincode = Isin.Cisincode(+) ");
                 sb.Append("           And T.Creasoncode = rej.Crejectioncode(+) ");
                
                 // The .NET format dd/MM/yyyy matches the DD/MM/YYYY mask given to To_Date, so day
                 // and month are not swapped; changing one of them means changing the other.
                 sb.AppendFormat("  and t.dexecutiondate >= To_Date('{0}','DD/MM/YYYY') and t.dexecutiondate <= To_Date('{1}','DD/MM/YYYY')" ,
                 StartDate.ToString("dd/MM/yyyy"), EndDate.ToString("dd/MM/yyyy"));
                 sb.AppendFormat(" and T.Nfirmnumber = {0}", user.FirmNumber);
                 // A blank argument removes the tag filter. Otherwise the argument can hold
                 // several comma-separated tags, quoted or not.
                 if (!string.IsNullOrWhiteSpace(vSlipBookTag))
                     sb.AppendFormat(" and T.Cslipbooktag in ({0})", SqlList(vSlipBookTag));
                 if (user.IsBranchLogin)
                     sb.Append(this.GetBranchQuery("Cl"));

                 DbCommand objCmd = base.CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                 objDs = base.CurrentDatabase.ExecuteDataSet(objCmd);
             }
             catch (Exception ex)
             {
                 Helper.SendException(ex);
             }
             return objDs.Tables[0];
         }



        public string SaveIntenalRejection(modInternalRejection vmodInternalRejection)
        {
            string result = string.Empty;
            
            try
            {
                // Before the insert, one count checks for an existing rejection with the same
                // firm, serial, prefix, tag and instruction type, and a second count checks
                // whether the slip is already recorded in Tblserial.
                if (vmodInternalRejection.Action.ToString() == "I")
                {
                    DataSet ds = null;
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat(" Select Count(*) From Tblinstrejection Where Nfirmnumber = {0}", user.FirmNumber);
                    // A null serial is sent as 0. Rpad pads the prefix to two characters with
                    // spaces, which matches the form in which the insert below stores
                    // Cserialnopfx.
                    sb.AppendFormat("  And Nserialno = {0} ", vmodInternalRejection.NSERIALNO ?? 0);
                    sb.AppendFormat("  And Cserialnopfx = Rpad('{0}', 2, ' ') ", Sql(vmodInternalRejection.CPREFIX));
                    sb.AppendFormat(" And Cslipbooktag = '{0}' ", Sql(vmodInternalRejection.BookType.StringValueMember));
                    sb.AppendFormat(" And Ninstructiontype = {0} ", vmodInternalRejection.BookType.VALUEMEMBER);

                    DbCommand objcmd = base.CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                    ds = base.CurrentDatabase.ExecuteDataSet(objcmd);

                    if (Convert.ToInt32(ds.Tables[0].Rows[0][0]) > 0)
                        ExceptionFormating.SendMessage("Rejection for this slip no is already exist");

                    sb = new StringBuilder();
                    sb.AppendFormat(" Select Count(*) From Tblserial Where Nfirmnumber = {0} ", user.FirmNumber);
                    sb.AppendFormat("  And Nserialno = {0} ", vmodInternalRejection.NSERIALNO ?? 0);
                    sb.AppendFormat("  And Cserialnopfx = Rpad('{0}', 2, ' ') ", Sql(vmodInternalRejection.CPREFIX));
                    sb.AppendFormat("   And Cslipbooktag = '{0}' ", Sql(vmodInternalRejection.BookType.StringValueMember));
                    // In Tblserial the book type's VALUEMEMBER is compared with Nfiletype, while
                    // the rejection table keeps it in Ninstructiontype.
                    sb.AppendFormat("  And Nfiletype = {0} ", vmodInternalRejection.BookType.VALUEMEMBER);
                    objcmd = base.CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                    ds = base.CurrentDatabase.ExecuteDataSet(objcmd);
                    if (Convert.ToInt32(ds.Tables[0].Rows[0][0]) > 0)
                        ExceptionFormating.SendMessage("This slip is already used. cannot reject");

                    sb = new StringBuilder();
                    sb.Append(" Insert Into Tblinstrejection ");
                    sb.Append("    (Nfirmnumber, Nserialno, Ninstructiontype, Cclientboid, Cisincode, Nquantity, Creasoncode, ");
                    sb.Append("     Dexecutiondate, Coperator, Dinstdatetime, Cslipbooktag, Cremarks, Cserialnopfx, Ccompanyname) ");
                    // A blank prefix is stored as two spaces and a blank company name as one
                    // space. The reason code is converted to an integer but written inside quotes.
                    // The execution date is formatted to fit the To_Date mask, and Dinstdatetime
                    // takes the database clock.
                    sb.AppendFormat("Values ({0}, {1}, {2}, '{3}','{4}', {5},'{6}', To_Date('{7}','DD/MM/YYYY'), '{8}',sysdate, '{9}', '{10}', Rpad('{11}', 2, ' '), '{12}') ",
                                        user.FirmNumber,                              /*0*/
                                        vmodInternalRejection.NSERIALNO ?? 0,           /*1*/
                                        vmodInternalRejection.BookType.VALUEMEMBER,     /*2*/
                                        Sql(vmodInternalRejection.CCLIENTBOID),                 /*3*/
                                        Sql(vmodInternalRejection.CISINCODE),                   /*4*/
                                        vmodInternalRejection.NQUANTITY ?? 0,           /*5*/
                                        Convert.ToInt32(vmodInternalRejection.CREASONCODE),/*6*/
                                        string.Format("{0:dd/MM/yyyy}", vmodInternalRejection.DEXECUTIONDATE),          /*7*/
                                        Sql(user.LoginName),                                 /*8*/
                                        Sql(vmodInternalRejection.BookType.StringValueMember),  /*9*/
                                        Sql(vmodInternalRejection.CREMARKS),                    /*10*/
                                        string.IsNullOrWhiteSpace(vmodInternalRejection.CPREFIX) ? "  " : Sql(vmodInternalRejection.CPREFIX), /*11*/
                                        string.IsNullOrWhiteSpace(vmodInternalRejection.COTHERCOMPANYNAME) ? " " : Sql(vmodInternalRejection.COTHERCOMPANYNAME)
                                       /*12*/
                                        );

                    objcmd = base.CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                    int intResult = base.CurrentDatabase.ExecuteNonQuery(objcmd);

                    // The history row is written only when the rejection insert affected a row;
                    // the row count of the history insert is not checked before the success
                    // message is set.
                    if (intResult > 0)
                    {

                        sb.Clear();
                        sb.AppendFormat(" Insert Into Tbltrnhistory ");
                        sb.AppendFormat("     (Nfirmnumber, Cclientboid, Cbranchcode, Dtransactiondate, Nnsdldpmtransactionno, ");
                        sb.AppendFormat("      Nnsdldmtransactionno, Cisincode, Nbookingnarrationcode, Nbookingtype, Cnsdldescription, Cdrcr, ");
                        sb.AppendFormat("      Nquantity, Ccounterdp, Ccounterbenid, Cothersettleno, Cccmid, Ccmbpid, Ntransactiontype, ");
                        sb.AppendFormat("      Cblocklock, Cblocklockcode, Dlockinreleasedate, Nfeescode, Nrateapplied, Nnsdlrateapplicable, ");
                        sb.AppendFormat("      Nbillnumber, Ctransactionbilled, Nmanualrate, Nserialno, Cmarketcode, Csettlementno, ");
                        sb.AppendFormat("      Crejectioncode1, Crejectioncode2, Crejectioncode3, Crejectioncode4) ");
                        sb.AppendFormat(" Values ");
                        // The firm number fills {0} twice, once for the column and once for the
                        // Fnchkvalue branch-code lookup of this client; the transaction date is
                        // today truncated to midnight.
                        sb.AppendFormat("     ({0}, '{1}', Trim(Dpnsdl.Fnchkvalue('BranchCode', {0}, '{1}')), Trunc(Sysdate), ", user.FirmNumber, Sql(vmodInternalRejection.CCLIENTBOID));
                        // The transaction number joins a fixed prefix to the current month, year,
                        // hour and second, and is then made negative.
                        sb.AppendFormat("      To_Number(To_Char(63) || To_Char(Sysdate, 'MMYYHH24SS')) * -1, 0, 'XXXXXXXXXXXX', 0, 0, ");
                        // The description joins instruction type, prefix, serial and ISIN with no
                        // separators, so type L, prefix AB, serial 123 and ISIN X give LAB123X.
                        sb.AppendFormat("      '{0}{1}{2}{3}', 'D', 1, ' ', ' ', ' ', ' ', ' ', -12, 'F', 00, Null, 63, 0, 0, 0, 'N', -1, ", Sql(vmodInternalRejection.CINSTRUCTIONTYPE), Sql(vmodInternalRejection.CPREFIX), vmodInternalRejection.NSERIALNO ?? 0, Sql(vmodInternalRejection.CISINCODE));
                        sb.AppendFormat("      0, '00', ' ', ' ', ' ', ' ', ' ') ", string.Empty);

                        objcmd = base.CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                        intResult = base.CurrentDatabase.ExecuteNonQuery(objcmd);

                        result = "99Record Saved Successfully.";
                    }
                }
                else
                {
                    string strSql = string.Empty;

                    // D and R both remove the row; the returned message says Deleted only for D.
                    if (vmodInternalRejection.Action.ToString() == "D" || vmodInternalRejection.Action.ToString() == "R")//Delete and Revert
                    {
                        strSql += "Delete From Tblinstrejection ";
                        strSql += string.Format("Where Nfirmnumber = {0} ", user.FirmNumber);

                        // NSERIALNO is nullable, and null is not greater than zero, so the serial
                        // condition is left out for null, zero or negative values; the ROWID
                        // condition still identifies a single row.
                        if (vmodInternalRejection.NSERIALNO > 0)
                            strSql += string.Format("And Nserialno = {0} ", vmodInternalRejection.NSERIALNO);

                        // In Oracle an empty string is null, so Nvl turns a blank prefix into one
                        // space and Rpad widens it to the two spaces the insert stores.
                        strSql += string.Format("And Cserialnopfx = Rpad(Nvl('{0}',' '), 2, ' ') ", Sql(vmodInternalRejection.CPREFIX));
                        strSql += string.Format("And Cslipbooktag = '{0}' ", Sql(vmodInternalRejection.CSLIPBOOKTAG));
                        strSql += string.Format("And Ninstructiontype = {0} ", vmodInternalRejection.BookType.VALUEMEMBER);
                        // The detail and search queries return this value as T.RowId.
                        strSql += string.Format("And Rowid = '{0}' ", Sql(vmodInternalRejection.CROWID));
                    }
                    else
                    {
                        strSql = "Update Tblinstrejection ";
                        strSql += string.Format("Set Cisincode = '{0}', ", Sql(vmodInternalRejection.CISINCODE));
                        strSql += string.Format("Ccompanyname ='{0}', ",string.IsNullOrWhiteSpace( vmodInternalRejection.COTHERCOMPANYNAME) ? " " :
                            Sql(vmodInternalRejection.COTHERCOMPANYNAME));
                        strSql += string.Format("Nquantity = {0}, ", vmodInternalRejection.NQUANTITY);
                        strSql += string.Format("Creasoncode = {0}, ", Convert.ToInt32(vmodInternalRejection.CREASONCODE));
                        // The date is sent as quoted dd-MMM-yyyy text and converted by Oracle
                        // under the session date format; a null date gives '', which Oracle stores
                        // as null.
                        strSql += string.Format("Dexecutiondate = '{0}', ", (vmodInternalRejection.DEXECUTIONDATE == null) ? null : Convert.ToDateTime(vmodInternalRejection.DEXECUTIONDATE).
                            ToString("dd-MMM-yyyy"));
                        strSql += string.Format("Dinstdatetime = {0}, ", "sysdate");
                        strSql += string.Format("Cremarks = '{0}' ", Sql(vmodInternalRejection.CREMARKS));
                        strSql += string.Format("Where Nfirmnumber = {0} ", user.FirmNumber);

                        // Unlike the delete, the update also matches rows whose Nserialno is null.
                        if (vmodInternalRejection.NSERIALNO > 0)
                            strSql += string.Format("And (Nserialno = {0} or Nserialno is null)", vmodInternalRejection.NSERIALNO);

                        strSql += string.Format("And Cserialnopfx = Rpad(Nvl('{0}',' '), 2, ' ') ", Sql(vmodInternalRejection.CPREFIX));
                        strSql += string.Format("And Cslipbooktag = '{0}' ", Sql(vmodInternalRejection.CSLIPBOOKTAG));
                        strSql += string.Format("And Ninstructiontype = '{0}' ", vmodInternalRejection.BookType.VALUEMEMBER);
                        strSql += string.Format("And Rowid = '{0}' ", Sql(vmodInternalRejection.CROWID));
                    }

                    DbCommand objCmd = base.CurrentDatabase.GetSqlStringCommand(strSql);
                    int intResult = base.CurrentDatabase.ExecuteNonQuery(objCmd);

                    // When nothing matched, for example because the ROWID is stale, result stays
                    // empty.
                    if (intResult > 0)
                        result = "99Record " + (vmodInternalRejection.Action.ToString() == "D" ? "Deleted" : "Saved") + " Successfully.";
                }
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }

            return result.Trim();
        }


    }

}
