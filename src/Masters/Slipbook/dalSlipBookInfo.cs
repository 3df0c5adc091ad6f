/*
 * Builds Oracle SQL text for slip-book lookups by string formatting, runs it through the inherited
 * CurrentDatabase, and returns the first table of the result. getSlipBookDetails lists book ranges
 * with their allotment and dispatch data. getStoppedSlipBookDetails unions stopped ranges read
 * from two tables. getBookTypeDetails picks one of eight private builders by the CSLIPBOOK label
 * and runs the query that builder returns. Each query is limited to the user's firm number and
 * narrows by book when NBOOKNO is positive, otherwise by slip when NSLIPNO is positive; text
 * values go through EscapeSql before being quoted, while numbers are formatted in directly.
 */
using Model.Masters.Slipbook;
using Model.User;
using System;
using System.Data;
using System.Data.Common;

namespace DataAccessLayer.Masters.Slipbook
{
    /// <summary>
    /// Data access layer to manage slip book detils like for pickslips, cheques etc
    /// </summary>
    public class dalSlipBookInfo : DALBase
    {
        /// <summary>
        /// Hands the current user to DALBase; the queries below read the firm number and
        /// branch-login flag through the inherited user member.
        /// </summary>
        public dalSlipBookInfo(modUsers _CurrUser) : base(_CurrUser)
        {
        }

        /// <summary>
        /// Escapes single quotes so a text value can be placed inside an SQL string literal
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubling each single quote keeps the value inside one SQL literal, so O'Neil becomes
            // O''Neil, and a null value comes back as null. Only quotes are handled, so it suits
            // text placed between quotes; this class formats numbers into the SQL directly
            // instead.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// To get Pickslip book range details
        /// </summary>
        /// <param name="_objSlipBookInfo">modSlipBookInfo</param>
        /// <returns>DataTable</returns>
        public DataTable getSlipBookDetails(modSlipBookInfo _objSlipBookInfo)
        {
            DataSet dsPickSlipBook = null;
            string strSql = string.Empty;

            // Joins each book-range row of Tblchqbookindet to its inward header, and outer-joins
            // (the Oracle (+) marks) the client allotment and dispatch mode, so books with no
            // allotment still appear with empty client columns. Decode takes the issue date and
            // operator from the allotment when Calloted is 'Y', otherwise from the inward entry.
            // Noofslip counts both ends: start 101 and end 150 give 50. Cstartslipno and
            // Cendslipno join the prefix to the number left-padded with zeros to ten digits, so
            // prefix AB and slip 123 give AB0000000123.
            strSql = string.Format(@"SELECT Tblchqbookindet.Nbooknumber AS NBookno,
                                              Decode(Calloted, 'Y', Dissuedon, Dinwarddate) AS DIssuedate,
                                              Tblchqbookindet.Nstartslipno AS NStartslip, Tblchqbookindet.Nendslipno AS NEndslip,
                                              (Tblchqbookindet.Nendslipno - Tblchqbookindet.Nstartslipno) + 1 AS Noofslip,
                                              Decode(Calloted, 'Y', Tblclientchq.Coperator, Tblchqbookinward.Coperator) AS CUsrid,
                                              Cclientboid, Dpnsdl.Fnchkvalue('Clmast', Tblclientchq.Nfirmnumber, Cclientboid) AS Clientname,
                                              Ddespatchdate, Cdespatchdesc, Creference,
                                              Tblchqbookindet.CSERIALNOPFX || Lpad(Tblchqbookindet.Nstartslipno, 10, 0) as Cstartslipno,
                                              Tblchqbookindet.CSERIALNOPFX || Lpad(Tblchqbookindet.Nendslipno, 10, 0) as Cendslipno ,
                                              Tblchqbookindet.CSERIALNOPFX 
                                         FROM Tblchqbookindet, Tblclientchq, Tblchqbookinward, Tbldispatchmode
                                        WHERE Tblchqbookindet.Nfirmnumber = Tblchqbookinward.Nfirmnumber
                                          AND Tblchqbookindet.Ntransactionno = Tblchqbookinward.Ntransactionno
                                          AND Tblchqbookindet.Nfirmnumber = Tblclientchq.Nfirmnumber(+)
                                          AND Tblchqbookindet.Nbooknumber = Tblclientchq.Nbooknumber(+)
                                          AND Tblchqbookindet.Cslipbooktag = Tblclientchq.Cslipbooktag(+)
                                          AND Tblclientchq.Ndespatchcode = Tbldispatchmode.Ndispatchcode(+)
                                          AND Tblchqbookindet.Cslipbooktag = '{0}'
                                          AND Tblchqbookindet.Nfirmnumber = {1}", EscapeSql(_objSlipBookInfo.CSLIPBOOKTAG),
                                          user.FirmNumber);


            // Book number takes precedence: when NBOOKNO is positive only that book is kept and
            // NSLIPNO is ignored. A null or non-positive value falls through to the slip test, and
            // with neither set, every book with this tag in the firm is returned.
            if (_objSlipBookInfo.NBOOKNO != null && _objSlipBookInfo.NBOOKNO > 0)
                strSql += string.Format(" AND Tblchqbookindet.Nbooknumber = {0}", _objSlipBookInfo.NBOOKNO);

            else if (_objSlipBookInfo.NSLIPNO != null && _objSlipBookInfo.NSLIPNO > 0)
               {
                // A slip number selects the book whose inclusive range holds it, e.g. slip 1025
                // matches a book running from 1001 to 1050.
                strSql += string.Format(" AND {0} BETWEEN Tblchqbookindet.Nstartslipno AND Tblchqbookindet.Nendslipno ", _objSlipBookInfo.NSLIPNO);
                // These conditions narrow the outer join to the allotment, so client data is
                // attached only when its tag matches and its cheque range starts and ends exactly
                // where the book does.
                strSql += string.Format("  And tblchqbookindet.cslipbooktag = tblclientchq.cslipbooktag(+)");
                strSql += string.Format("  and tblchqbookindet.nstartslipno = tblclientchq.nstartchequeno(+)");
                // The end slip must equal the first cheque plus the cheque count minus one: a
                // start of 1001 with 50 cheques gives 1050. Every allotment column carries (+), so
                // a book without an allotment still matches with nulls.
                strSql += string.Format("   and tblchqbookindet.nendslipno =");
                strSql += string.Format("  ((tblclientchq.nstartchequeno(+) + tblclientchq.ntotalcheques(+)) - 1) ");
                // Rpad pads or cuts the prefix to two characters, so A is compared as 'A ' with a
                // trailing blank. A null or whitespace-only prefix is sent as two spaces. This
                // prefix condition is only added on the slip-number path.
                strSql += string.Format(" And Tblchqbookindet.CSERIALNOPFX=Rpad(Nvl('{0}', ' '), 2, ' ')",
                                        string.IsNullOrWhiteSpace(_objSlipBookInfo.CSERIALNOPFX) ? "  " : EscapeSql(_objSlipBookInfo.CSERIALNOPFX));
            }


            // The finished text runs as a plain SQL command on the inherited CurrentDatabase; no
            // parameters are bound, so every value must already be inside the string.
            DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(strSql);
            dsPickSlipBook = CurrentDatabase.ExecuteDataSet(dbCommand);

            // Only the first table of the DataSet is returned; when nothing matches, it is an
            // empty table that still carries the query's columns.
            return dsPickSlipBook.Tables[0];
        }


        /// <summary>
        /// To get stopped cheque details of cheque book
        /// </summary>
        /// <param name="_objSlipBookInfo">modSlipBookInfo</param>
        /// <returns>DataTable</returns>
        public DataTable getStoppedSlipBookDetails(modSlipBookInfo _objSlipBookInfo)
        {
            DataSet dsChequeStopDetails = null;
            string strSql = string.Empty;

            // The first half lists book ranges whose Calloted flag is 'D', marked 'Y' in CYes_No,
            // with the inward date, the inward operator and a blank remark. Its aliases name the
            // columns of the whole UNION ALL result, because Oracle takes column names from the
            // first branch. Callers therefore read NStartslipno, NEndslipno, Ddate, CYes_No,
            // CUsrid and CRemarks for rows from both halves. Unlike getSlipBookDetails, this join
            // also matches on Cslipbooktag.
            strSql = string.Format(@"SELECT Tblchqbookindet.Nstartslipno AS NStartslipno, Tblchqbookindet.Nendslipno AS NEndslipno,
                                              Tblchqbookinward.Dinwarddate AS Ddate, 'Y' AS CYes_No, Tblchqbookinward.Coperator AS CUsrid,
                                              ' ' AS CRemarks, 
                                              Tblchqbookindet.CSERIALNOPFX || Lpad(Tblchqbookindet.Nstartslipno, 10, 0) as Cstartslipno,
                                              Tblchqbookindet.CSERIALNOPFX || Lpad(Tblchqbookindet.Nendslipno, 10, 0) as Cendslipno 
                                         FROM Tblchqbookindet, Tblchqbookinward
                                        WHERE Tblchqbookindet.Nfirmnumber = Tblchqbookinward.Nfirmnumber
                                          AND Tblchqbookindet.Ntransactionno = Tblchqbookinward.Ntransactionno
                                          AND Tblchqbookindet.Cslipbooktag = Tblchqbookinward.Cslipbooktag
                                          AND Tblchqbookindet.Calloted = 'D'
                                          AND Tblchqbookindet.Cslipbooktag = '{0}'
                                          AND Tblchqbookindet.Nfirmnumber = {1}", EscapeSql(_objSlipBookInfo.CSLIPBOOKTAG),
                                          user.FirmNumber);


            // Every branch must close the first SELECT with UNION ALL, because the second SELECT
            // is always appended next. Book number wins over slip number; with neither set, the
            // first half keeps all 'D' ranges for the tag.
            if (_objSlipBookInfo.NBOOKNO != null && _objSlipBookInfo.NBOOKNO > 0)
                strSql += string.Format(" AND Tblchqbookindet.Nbooknumber = {0} UNION ALL ", _objSlipBookInfo.NBOOKNO);
            else if (_objSlipBookInfo.NSLIPNO != null && _objSlipBookInfo.NSLIPNO > 0)
                strSql += string.Format(" AND {0} BETWEEN Tblchqbookindet.Nstartslipno AND Tblchqbookindet.Nendslipno UNION ALL ", _objSlipBookInfo.NSLIPNO);
            else
                strSql += " UNION ALL ";

            // The second half lists ranges from Tblclientchqstop, marked 'N', with stop date,
            // operator and remarks; the first SELECT's aliases replace its own. UNION ALL needs
            // both halves to have the same column count and compatible types in the same order, so
            // a column added to one half must be added to the other.
            strSql += string.Format(@"SELECT Nstartchequeno AS Startslipno, Nendchequeno AS Endslipno, Dstopdate AS Ddate, 'N' AS CYes_No,
                                        Coperator AS Usrid, Cremarks AS Remarks, 
                                        Tblclientchqstop.CSERIALNOPFX || Lpad(Tblclientchqstop.Nstartchequeno, 10, 0) as Cstartslipno,
                                        Tblclientchqstop.CSERIALNOPFX || Lpad(Tblclientchqstop.Nendchequeno, 10, 0) as Cendslipno 
                                        FROM Tblclientchqstop
                                        WHERE Nfirmnumber = {0}  AND Cslipbooktag = '{1}'", user.FirmNumber, EscapeSql(_objSlipBookInfo.CSLIPBOOKTAG));


            // With a book number, the stop rows are filtered by NSTARTSLIP and NENDSLIP rather
            // than NBOOKNO, keeping stops that lie wholly inside the book. For a book from 1001 to
            // 1050, a stop from 1010 to 1012 is kept and one from 1045 to 1060 is not. The caller
            // must fill both bounds.
            if (_objSlipBookInfo.NBOOKNO != null && _objSlipBookInfo.NBOOKNO > 0)
                strSql += string.Format(" AND Nstartchequeno >= {0} AND Nendchequeno <= {1} ", _objSlipBookInfo.NSTARTSLIP, _objSlipBookInfo.NENDSLIP);
            else if (_objSlipBookInfo.NSLIPNO != null && _objSlipBookInfo.NSLIPNO > 0)
                strSql += string.Format(" AND {0} BETWEEN Nstartchequeno AND Nendchequeno ", _objSlipBookInfo.NSLIPNO);

            // Because it is appended last, this prefix condition applies only to the
            // Tblclientchqstop half. Trim, then Nvl, then Rpad turn the prefix into two
            // characters, e.g. ' A' becomes 'A '.
            strSql += string.Format(" And Tblclientchqstop.CSERIALNOPFX = Rpad(Nvl(trim('{0}'), ' '), 2, ' ')", EscapeSql(_objSlipBookInfo.CSERIALNOPFX)); 
            DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(strSql);
            dsChequeStopDetails = CurrentDatabase.ExecuteDataSet(dbCommand);

            // No ORDER BY is applied and UNION ALL keeps duplicates, so a range present in both
            // halves appears twice.
            return dsChequeStopDetails.Tables[0];
        }


        /// <summary>
        /// To get the instruction slip details of all the transactions 
        /// </summary>
        /// <param name="objSlipBookInfo">modSlipBookInfo</param>
        /// <returns>DataTable</returns>
        public DataTable getBookTypeDetails(modSlipBookInfo objSlipBookInfo)
        {
            DataSet dsGetBookTypeDetails = null;
            string strSql = string.Empty;

            // The label in CSLIPBOOK must match one of these texts exactly, since a C# string
            // switch uses ordinal, case-sensitive equality. Each case only builds the SQL; the
            // shared execution follows the switch.
            switch (objSlipBookInfo.CSLIPBOOK)
            {
                case "Account Transfer":
                    strSql = GetAccountTransfer(objSlipBookInfo);
                    break;
                case "CM Delivery Out":
                    strSql = GetCMDeliveryOut(objSlipBookInfo);
                    break;
                case "CM Pool to Pool":
                    strSql = GetPoolToPool(objSlipBookInfo);
                    break;
                case "Inter Settlement":
                    strSql = GetInterSettlement(objSlipBookInfo);
                    break;
                // Inter Depository is the one case whose builder filters by the caller's
                // CSLIPBOOKTAG; Account Transfer and Client Combined use fixed tags, and the rest
                // use no tag.
                case "Inter Depository":
                    strSql = GetInterDepository(objSlipBookInfo);
                    break;
                case "CM Pay Out to Client":
                    strSql = GetCMPayOut(objSlipBookInfo);
                    break;
                // Pledge Instructions is the one builder that reads its table without the
                // Tblboinstref join.
                case "Pledge Instructions":
                    strSql = GetPledgeInstruction(objSlipBookInfo);
                    break;
                case "Client Combined Instruction":
                    strSql = GetClientCombined(objSlipBookInfo);
                    break;
            }

            // Whichever builder ran, its SQL is executed the same way and the first result table
            // is returned.
            DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(strSql);
            dsGetBookTypeDetails = CurrentDatabase.ExecuteDataSet(dbCommand);

            return dsGetBookTypeDetails.Tables[0];
        }
        /// <summary>
        /// To get deatils of slip book for client combined instructions
        /// </summary>
        /// <param name="_objModSlipBook">modSlipBookInfo</param>
        /// <returns>string querry</returns>
        private string GetClientCombined(modSlipBookInfo _objModSlipBook)
        {
            string strSql = string.Empty;

            // Joins each Tbl904offmarket row to its Tblboinstref entry on firm, transaction,
            // subtransaction, and file type against instruction type, and to the reason lookup on
            // file type and reason code. These are inner joins, so a row shows only when both
            // matches exist. CInterno joins serial, transaction and subtransaction with slashes:
            // 5012, 77 and 1 give 5012/77/1. When the reason code is 99, the row's own
            // Ctransferreason text replaces the lookup description. Only rows tagged 'LN' are
            // read.
            strSql = string.Format(@"SELECT Nserialno, Ddateofissue, Dexecutiondate, Cisincode,
                                             Dpnsdl.Fnchkvalue('Isin', Tbl904offmarket.Nfirmnumber, Cisincode) AS CIsinname, Nquantity,
                                             Cmarketcode, Csettlementno, Cotherdpid, Cotherclientboid,
                                             To_Char(Nserialno) || '/' || To_Char(Tblboinstref.Ntransaction) || '/' || To_Char(Nsubtrans) AS CInterno,
                                             Cboinstructionref, Cmaker, Cchecker, Crechecker, Dinstdatetime,
                                             Dpnsdl.Fnchkvalue('Tran Status', Tbl904offmarket.Nfiletype, Ctranstatus) AS Cstatus, Tbl904offmarket.Nconsideration,
                                             Case When Tbl904offmarket.Ntransferreasoncode = 99 Then Tbl904offmarket.Ctransferreason Else Tbltransferreasoncodelookup.Creasondescription End As Ctransferreason
                                        FROM Tbl904offmarket, Tblboinstref, Tbltransferreasoncodelookup
                                       WHERE Tbl904offmarket.Nfirmnumber = Tblboinstref.Nfirmnumber
                                         AND Tbl904offmarket.Ntransaction = Tblboinstref.Ntransaction
                                         AND Tbl904offmarket.Nsubtransaction = Tblboinstref.Nsubtrans
                                         AND Tbl904offmarket.Nfiletype = Tblboinstref.Ninstructiontype
                                         AND Tbl904offmarket.Nfiletype = Tbltransferreasoncodelookup.Nfiletype
                                         AND Tbl904offmarket.Ntransferreasoncode = Tbltransferreasoncodelookup.Nreasoncode
                                         AND Tbl904offmarket.Nfirmnumber = {0}  AND Tbl904offmarket.Cslipbooktag = 'LN' ", user.FirmNumber);

            // For a branch login, the fragment GetBranchQuery returns for Tbl904offmarket is
            // appended; it has to come before the ORDER BY added below.
            if (user.IsBranchLogin)
                strSql += GetBranchQuery("Tbl904offmarket");

            // NBOOKNO only chooses the path: rows are kept by serial between NSTARTSLIP and
            // NENDSLIP inclusive, so the caller must set both bounds. NSLIPNO selects one serial,
            // and with neither set, all serials remain.
            if (_objModSlipBook.NBOOKNO != null && _objModSlipBook.NBOOKNO > 0)
                strSql += string.Format(" AND Tbl904offmarket.Nserialno >= {0} AND Tbl904offmarket.Nserialno <= {1} ", _objModSlipBook.NSTARTSLIP, _objModSlipBook.NENDSLIP);
            else if (_objModSlipBook.NSLIPNO != null && _objModSlipBook.NSLIPNO > 0)
                strSql += string.Format(" AND Tbl904offmarket.Nserialno = {0} ", _objModSlipBook.NSLIPNO);
            
            // The prefix is trimmed, defaulted with Nvl and padded to two characters before
            // comparison, so 'A' and ' A' both compare as 'A '.
            strSql += string.Format(" AND Tbl904offmarket.CSERIALNOPFX = Rpad(Nvl(trim('{0}'), ' '), 2, ' ') ", EscapeSql(_objModSlipBook.CSERIALNOPFX));
            // Sorting by transaction, then subtransaction and serial, keeps the rows of one
            // transaction together; this clause must stay last in the text.
            strSql += " ORDER BY Tbl904offmarket.Ntransaction, Nsubtransaction, Nserialno, Ddateofissue, Dexecutiondate,Cisincode";
            return strSql;
        }

        /// <summary>
        /// To get deatils of slip book for pledge instructions
        /// </summary>
        /// <param name="_objModSlipBook">modSlipBookInfo</param>
        /// <returns>string querry</returns>
        private string GetPledgeInstruction(modSlipBookInfo _objModSlipBook)
        {
            string strSql = string.Empty;

            // Reads Tblpledgedtl alone, without the Tblboinstref join, branch fragment, prefix
            // condition or sort that the other builders add. The pledge instruction reference is
            // exposed as Cboinstructionref and a blank Crechecker is supplied, giving it column
            // names shared with the other slip types.
            strSql = string.Format(@"SELECT Nserialno, Dtransactiondate, Ddateofpledge, Cisincode,
                                             Dpnsdl.Fnchkvalue('Isin', Tblpledgedtl.Nfirmnumber, Cisincode) AS CIsinname, Nquantity,
                                             Dpledgereleasedate, Cagreementno, Cpledgeedpid, Cpledgeeclientid,Cinstructionreferenceno as  Cboinstructionref, Cmaker,
                                             Cchecker, ' ' AS Crechecker, Dinstdatetime,
                                             Dpnsdl.Fnchkvalue('Tran Status', Tblpledgedtl.Nfiletype, Ctranstatus) AS Cstatus
                                        FROM Tblpledgedtl 
                                       WHERE Tblpledgedtl.Nfirmnumber = {0} ",user.FirmNumber);


            // The book and slip filters work as in the other builders, with the range taken from
            // NSTARTSLIP and NENDSLIP.
            if (_objModSlipBook.NBOOKNO != null && _objModSlipBook.NBOOKNO > 0)
                strSql += string.Format(" AND Tblpledgedtl.Nserialno >= {0} AND Tblpledgedtl.Nserialno <= {1} ", _objModSlipBook.NSTARTSLIP, _objModSlipBook.NENDSLIP);
            else if (_objModSlipBook.NSLIPNO != null && _objModSlipBook.NSLIPNO > 0)
                strSql += string.Format(" AND Tblpledgedtl.Nserialno = {0} ", _objModSlipBook.NSLIPNO);

            // Returned without ORDER BY, so the database decides the row order.
            return strSql;
        }

        /// <summary>
        /// To get deatils of slip book for pay out client
        /// </summary>
        /// <param name="_objModSlipBook">modSlipBookInfo</param>
        /// <returns>string querry</returns>
        private string GetCMPayOut(modSlipBookInfo _objModSlipBook)
        {
            string strSql = string.Empty;

            // Same select list and joins as the client-combined query, but with no Cslipbooktag
            // condition, so rows of every tag in Tbl904offmarket for the firm are candidates.
            strSql = string.Format(@"SELECT Nserialno, Ddateofissue, Dexecutiondate, Cisincode,
                                            Dpnsdl.Fnchkvalue('Isin', Tbl904offmarket.Nfirmnumber, Cisincode) AS CIsinname, Nquantity,
                                            Cmarketcode, Csettlementno, Cotherdpid, Cotherclientboid,
                                            To_Char(Nserialno) || '/' || To_Char(Tblboinstref.Ntransaction) || '/' || To_Char(Nsubtrans) AS CInterno,
                                            Cboinstructionref, Cmaker, Cchecker, Crechecker, Dinstdatetime,
                                            Dpnsdl.Fnchkvalue('Tran Status', Tbl904offmarket.Nfiletype, Ctranstatus) AS Cstatus, Tbl904offmarket.Nconsideration,
                                            Case When Tbl904offmarket.Ntransferreasoncode = 99 Then Tbl904offmarket.Ctransferreason Else Tbltransferreasoncodelookup.Creasondescription End As Ctransferreason
                                       FROM Tbl904offmarket, Tblboinstref, Tbltransferreasoncodelookup
                                      WHERE Tbl904offmarket.Nfirmnumber = Tblboinstref.Nfirmnumber
                                        AND Tbl904offmarket.Ntransaction = Tblboinstref.Ntransaction
                                        AND Tbl904offmarket.Nsubtransaction = Tblboinstref.Nsubtrans
                                        AND Tbl904offmarket.Nfiletype = Tblboinstref.Ninstructiontype
                                        AND Tbl904offmarket.Nfiletype = Tbltransferreasoncodelookup.Nfiletype
                                        AND Tbl904offmarket.Ntransferreasoncode = Tbltransferreasoncodelookup.Nreasoncode
                                        AND Tbl904offmarket.Nfirmnumber =  {0} ", user.FirmNumber);

            // The branch fragment is added before the serial filters and the sort.
            if (user.IsBranchLogin)
                strSql += GetBranchQuery("Tbl904offmarket");

            // Inclusive serial range, e.g. NSTARTSLIP 101 and NENDSLIP 150 keep serials 101
            // through 150.
            if (_objModSlipBook.NBOOKNO != null && _objModSlipBook.NBOOKNO > 0)
                strSql += string.Format(" AND Tbl904offmarket.Nserialno >= {0} AND Tbl904offmarket.Nserialno <= {1} ", _objModSlipBook.NSTARTSLIP, _objModSlipBook.NENDSLIP);
            else if (_objModSlipBook.NSLIPNO != null && _objModSlipBook.NSLIPNO > 0)
                strSql += string.Format(" AND Tbl904offmarket.Nserialno = {0} ", _objModSlipBook.NSLIPNO);
            
            // Same two-character prefix comparison as the other Tbl904offmarket builders.
            strSql += string.Format(" AND Tbl904offmarket.CSERIALNOPFX = Rpad(Nvl(trim('{0}'), ' '), 2, ' ') ", EscapeSql(_objModSlipBook.CSERIALNOPFX));
            // Ordered by transaction, subtransaction and serial, appended last.
            strSql += "  ORDER BY Tbl904offmarket.Ntransaction, Nsubtransaction, Nserialno, Ddateofissue, Dexecutiondate,Cisincode ";
            return strSql;
        }

        /// <summary>
        /// To get deatils of slip book for account transfer
        /// </summary>
        /// <param name="_objModSlipBook">modSlipBookInfo</param>
        /// <returns>string querry</returns>
        private string GetAccountTransfer(modSlipBookInfo _objModSlipBook)
        {
            string strSql = string.Empty;

            // Matches the pay-out query except that only rows tagged 'L' are read. 'L' and 'LN'
            // are distinct values, so no row appears in both the account-transfer and
            // client-combined results.
            strSql = string.Format(@"SELECT Nserialno, Ddateofissue, Dexecutiondate, Cisincode,
                                Dpnsdl.Fnchkvalue('Isin', Tbl904offmarket.Nfirmnumber, Cisincode) AS CIsinname, Nquantity,
                                Cmarketcode, Csettlementno, Cotherdpid, Cotherclientboid,
                                To_Char(Nserialno) || '/' || To_Char(Tblboinstref.Ntransaction) || '/' || To_Char(Nsubtrans) AS CInterno,
                                Cboinstructionref, Cmaker, Cchecker, Crechecker, Dinstdatetime,
                                Dpnsdl.Fnchkvalue('Tran Status', Tbl904offmarket.Nfiletype, Ctranstatus) AS Cstatus, Tbl904offmarket.Nconsideration,
                                Case When Tbl904offmarket.Ntransferreasoncode = 99 Then Tbl904offmarket.Ctransferreason Else Tbltransferreasoncodelookup.Creasondescription End As Ctransferreason
                           FROM Tbl904offmarket, Tblboinstref, Tbltransferreasoncodelookup
                          WHERE Tbl904offmarket.Nfirmnumber = Tblboinstref.Nfirmnumber
                            AND Tbl904offmarket.Ntransaction = Tblboinstref.Ntransaction
                            AND Tbl904offmarket.Nsubtransaction = Tblboinstref.Nsubtrans
                            AND Tbl904offmarket.Nfiletype = Tblboinstref.Ninstructiontype
                            AND Tbl904offmarket.Nfiletype = Tbltransferreasoncodelookup.Nfiletype
                            AND Tbl904offmarket.Ntransferreasoncode = Tbltransferreasoncodelookup.Nreasoncode
                            AND Tbl904offmarket.Nfirmnumber = {0} AND Tbl904offmarket.Cslipbooktag = 'L'", user.FirmNumber);

            // Branch fragment for Tbl904offmarket, placed ahead of the serial and prefix
            // conditions.
            if (user.IsBranchLogin)
                strSql += GetBranchQuery("Tbl904offmarket");

            // Book path uses the NSTARTSLIP to NENDSLIP range; slip path uses the single NSLIPNO
            // serial.
            if (_objModSlipBook.NBOOKNO != null && _objModSlipBook.NBOOKNO > 0)
                strSql += string.Format("  AND Tbl904offmarket.Nserialno >= {0} AND Tbl904offmarket.Nserialno <= {1} ", _objModSlipBook.NSTARTSLIP, _objModSlipBook.NENDSLIP);
            else if (_objModSlipBook.NSLIPNO != null && _objModSlipBook.NSLIPNO > 0)
                strSql += string.Format(" AND Tbl904offmarket.Nserialno = {0} ", _objModSlipBook.NSLIPNO);


            // Prefix trimmed, defaulted and padded to two characters before it is compared.
            strSql += string.Format(" AND Tbl904offmarket.CSERIALNOPFX = Rpad(Nvl(trim('{0}'), ' '), 2, ' ') ", EscapeSql(_objModSlipBook.CSERIALNOPFX));
            // The sort clause must remain the final text appended.
            strSql += " ORDER BY Tbl904offmarket.Ntransaction, Nsubtransaction, Nserialno, Ddateofissue, Dexecutiondate,Cisincode ";

            return strSql;
        }

        /// <summary>
        /// To get deatils of slip book for inter depository
        /// </summary>
        /// <param name="_objModSlipBook">modSlipBookInfo</param>
        /// <returns>string querry</returns>
        private string GetInterDepository(modSlipBookInfo _objModSlipBook)
        {
            string strSql = string.Empty;

            // Reads Tbl925interdepository with the same Tblboinstref and reason-lookup inner
            // joins, showing Ctargetclientid in place of the other DP and client ids. It filters
            // by the CSLIPBOOKTAG supplied, with its quotes escaped.
            strSql = string.Format(@"SELECT Nserialno, Ddateofissue, Dexecutiondate, Cisincode,
                                              Dpnsdl.Fnchkvalue('Isin', Tbl925interdepository.Nfirmnumber, Cisincode) AS CIsinname,
                                              Nquantity, Cmarketcode, Csettlementno, Ctargetclientid,
                                              To_Char(Nserialno) || '/' || To_Char(Tblboinstref.Ntransaction) || '/' || To_Char(Nsubtrans) AS CInterno,
                                              Cboinstructionref, Cmaker, Cchecker, Crechecker, Dinstdatetime
                                              ,Dpnsdl.Fnchkvalue('Tran Status', Tbl925interdepository.Nfiletype, Ctranstatus) AS Cstatus, Tbl925interdepository.Nconsideration,
                                              Case When Tbl925interdepository.Ntransferreasoncode = 99 Then Tbl925interdepository.Ctransferreason Else Tbltransferreasoncodelookup.Creasondescription End As Ctransferreason
                                         FROM Tbl925interdepository, Tblboinstref, Tbltransferreasoncodelookup
                                        WHERE Tbl925interdepository.Nfirmnumber = Tblboinstref.Nfirmnumber
                                          AND Tbl925interdepository.Ntransaction = Tblboinstref.Ntransaction
                                          AND Tbl925interdepository.Nsubtransaction = Tblboinstref.Nsubtrans
                                          AND Tbl925interdepository.Nfiletype = Tblboinstref.Ninstructiontype
                                          AND Tbl925interdepository.Nfiletype = Tbltransferreasoncodelookup.Nfiletype
                                          AND Tbl925interdepository.Ntransferreasoncode = Tbltransferreasoncodelookup.Nreasoncode
                                          AND Tbl925interdepository.Nfirmnumber = {0} AND Tbl925interdepository.Cslipbooktag = '{1}'", user.FirmNumber, EscapeSql(_objModSlipBook.CSLIPBOOKTAG));

            // Branch fragment for Tbl925interdepository, added before the serial filters.
            if (user.IsBranchLogin)
                strSql += GetBranchQuery("Tbl925interdepository");

            // Inclusive NSTARTSLIP to NENDSLIP range on the book path, or one serial on the slip
            // path.
            if (_objModSlipBook.NBOOKNO != null && _objModSlipBook.NBOOKNO > 0)
                strSql += string.Format(" AND Tbl925interdepository.Nserialno >= {0} AND Tbl925interdepository.Nserialno <= {1} ", _objModSlipBook.NSTARTSLIP, _objModSlipBook.NENDSLIP);
            else if (_objModSlipBook.NSLIPNO != null && _objModSlipBook.NSLIPNO > 0)
                strSql += string.Format(" AND Tbl925interdepository.Nserialno = {0} ", _objModSlipBook.NSLIPNO);

            // Two-character prefix comparison as in the other builders.
            strSql += string.Format(" AND Tbl925interdepository.CSERIALNOPFX = Rpad(Nvl(trim('{0}'), ' '), 2, ' ') ", EscapeSql(_objModSlipBook.CSERIALNOPFX));
            // The sort keeps rows of one transaction together and must stay at the end.
            strSql += " ORDER BY Tbl925interdepository.Ntransaction, Nsubtransaction, Nserialno, Ddateofissue, Dexecutiondate, Cisincode ";
            return strSql;
        }


        /// <summary>
        /// To get deatils of slip book for pool to pool
        /// </summary>
        /// <param name="_objModSlipBook">modSlipBookInfo</param>
        /// <returns>string querry</returns>
        private string GetPoolToPool(modSlipBookInfo _objModSlipBook)
        {
            string strSql = string.Empty;

            // Decode shows Cccmid as Cmbpid when Nfiletype is 801, and Cothercmbpid for any other
            // file type. There is no reason lookup, so no transfer reason or consideration
            // columns, and no tag condition.
            strSql = string.Format(@"SELECT Nserialno, Ddateofissue, Dexecutiondate, Cisincode,
                                             Dpnsdl.Fnchkvalue('Isin', Tbl801pooltopool.Nfirmnumber, Cisincode) AS CIsinname, Nquantity,
                                             Cmarketcode, Csettlementno, Decode(Nfiletype, 801, Cccmid, Cothercmbpid) AS Cmbpid,
                                             Cothermarketcode, Cothersettlementno,
                                             To_Char(Nserialno) || '/' || To_Char(Tblboinstref.Ntransaction) || '/' || To_Char(Nsubtrans) AS CInterno,
                                             Cboinstructionref, Cmaker, Cchecker, Crechecker, Dinstdatetime,
                                             Dpnsdl.Fnchkvalue('Tran Status', Tbl801pooltopool.Nfiletype, Ctranstatus) AS Cstatus
                                        FROM Tbl801pooltopool, Tblboinstref
                                       WHERE Tbl801pooltopool.Nfirmnumber = Tblboinstref.Nfirmnumber
                                         AND Tbl801pooltopool.Ntransaction = Tblboinstref.Ntransaction
                                         AND Tbl801pooltopool.Nsubtransaction = Tblboinstref.Nsubtrans
                                         AND Tbl801pooltopool.Nfiletype = Tblboinstref.Ninstructiontype
                                         AND Tbl801pooltopool.Nfirmnumber = {0} ", user.FirmNumber);

            // Branch fragment for Tbl801pooltopool, added before the serial filters.
            if (user.IsBranchLogin)
                strSql += GetBranchQuery("Tbl801pooltopool");

            // Inclusive serial range from NSTARTSLIP to NENDSLIP, or the single NSLIPNO.
            if (_objModSlipBook.NBOOKNO != null && _objModSlipBook.NBOOKNO > 0)
                strSql += string.Format(" AND Tbl801pooltopool.Nserialno >= {0} AND Tbl801pooltopool.Nserialno <= {1} ", _objModSlipBook.NSTARTSLIP, _objModSlipBook.NENDSLIP);
            else if (_objModSlipBook.NSLIPNO != null && _objModSlipBook.NSLIPNO > 0)
                strSql += string.Format(" AND Tbl801pooltopool.Nserialno = {0} ", _objModSlipBook.NSLIPNO);

            // Prefix trimmed and padded to two characters before comparison.
            strSql += string.Format(" AND Tbl801pooltopool.CSERIALNOPFX = Rpad(Nvl(trim('{0}'), ' '), 2, ' ') ", EscapeSql(_objModSlipBook.CSERIALNOPFX));
            // Sort clause appended last.
            strSql += "  ORDER BY Tbl801pooltopool.Ntransaction, Nsubtransaction, Nserialno, Ddateofissue, Dexecutiondate, Cisincode ";
            return strSql;
        }

        /// <summary>
        /// To get deatils of slip book for inter settlement
        /// </summary>
        /// <param name="_objModSlipBook">modSlipBookInfo</param>
        /// <returns>string querry</returns>
        private string GetInterSettlement(modSlipBookInfo _objModSlipBook)
        {
            string strSql = string.Empty;

            // Shows the from and to market codes and settlement numbers of Tbl907intersettle. Like
            // pool-to-pool, it joins only Tblboinstref and has no tag condition.
            strSql = string.Format(@"SELECT Nserialno, Ddateofissue, Dexecutiondate, Cisincode,
                                             Dpnsdl.Fnchkvalue('Isin', Tbl907intersettle.Nfirmnumber, Cisincode) AS CIsinname, Nquantity,
                                             Cfrommarketcode, Cfromsettlementno, Ctomarketcode, Ctosettlementno,
                                             To_Char(Nserialno) || '/' || To_Char(Tblboinstref.Ntransaction) || '/' || To_Char(Nsubtrans) AS CInterno,
                                             Cboinstructionref, Cmaker, Cchecker, Crechecker, Dinstdatetime,
                                             Dpnsdl.Fnchkvalue('Tran Status', Tbl907intersettle.Nfiletype, Ctranstatus) AS Cstatus
                                        FROM Tbl907intersettle, Tblboinstref
                                       WHERE Tbl907intersettle.Nfirmnumber = Tblboinstref.Nfirmnumber
                                         AND Tbl907intersettle.Ntransaction = Tblboinstref.Ntransaction
                                         AND Tbl907intersettle.Nsubtransaction = Tblboinstref.Nsubtrans
                                         AND Tbl907intersettle.Nfiletype = Tblboinstref.Ninstructiontype
                                         AND Tbl907intersettle.Nfirmnumber = {0} ", user.FirmNumber);

            // Branch fragment for Tbl907intersettle, added before the serial filters.
            if (user.IsBranchLogin)
                strSql += GetBranchQuery("Tbl907intersettle");

            // Inclusive serial range from NSTARTSLIP to NENDSLIP, or the single NSLIPNO.
            if (_objModSlipBook.NBOOKNO != null && _objModSlipBook.NBOOKNO > 0)
                strSql += string.Format(" AND Tbl907intersettle.Nserialno >= {0} AND Tbl907intersettle.Nserialno <= {1} ", _objModSlipBook.NSTARTSLIP, _objModSlipBook.NENDSLIP);
            else if (_objModSlipBook.NSLIPNO != null && _objModSlipBook.NSLIPNO > 0)
                strSql += string.Format(" AND Tbl907intersettle.Nserialno = {0} ", _objModSlipBook.NSLIPNO);

            // Same two-character prefix comparison.
            strSql += string.Format(" AND Tbl907intersettle.CSERIALNOPFX = Rpad(Nvl(trim('{0}'), ' '), 2, ' ') ", EscapeSql(_objModSlipBook.CSERIALNOPFX));
            // Sort clause appended last.
            strSql += " ORDER BY Tbl907intersettle.Ntransaction, Nsubtransaction, Nserialno, Ddateofissue, Dexecutiondate,Cisincode ";
            return strSql;
        }

        /// <summary>
        /// To get deatils of slip book for CM Delivery Out
        /// </summary>
        /// <param name="_objModSlipBook">modSlipBookInfo</param>
        /// <returns>string querry</returns>
        private string GetCMDeliveryOut(modSlipBookInfo _objModSlipBook)
        {
            string strSql = string.Empty;

            // Reads Tbl906onmarket with Ccbmpid and the usual market and settlement columns,
            // joined only to Tblboinstref and without a tag condition.
            strSql = string.Format(@"SELECT Nserialno, Ddateofissue, Dexecutiondate, Cisincode,
                                             Dpnsdl.Fnchkvalue('Isin', Tbl906onmarket.Nfirmnumber, Cisincode) AS CIsinname, Nquantity,
                                             Cmarketcode, Csettlementno, Ccbmpid,
                                             To_Char(Nserialno) || '/' || To_Char(Tblboinstref.Ntransaction) || '/' || To_Char(Nsubtrans) AS CInterno,
                                             Cboinstructionref, Cmaker, Cchecker, Crechecker, Dinstdatetime,
                                             Dpnsdl.Fnchkvalue('Tran Status', Tbl906onmarket.Nfiletype, Ctranstatus) AS Cstatus
                                        FROM Tbl906onmarket, Tblboinstref
                                       WHERE Tbl906onmarket.Nfirmnumber = Tblboinstref.Nfirmnumber
                                         AND Tbl906onmarket.Ntransaction = Tblboinstref.Ntransaction
                                         AND Tbl906onmarket.Nsubtransaction = Tblboinstref.Nsubtrans
                                         AND Tbl906onmarket.Nfiletype = Tblboinstref.Ninstructiontype
                                         AND Tbl906onmarket.Nfirmnumber = {0} ", user.FirmNumber);

            // Branch fragment for Tbl906onmarket, added before the serial filters.
            if (user.IsBranchLogin)
                strSql += GetBranchQuery("Tbl906onmarket");

            // Inclusive serial range from NSTARTSLIP to NENDSLIP, or the single NSLIPNO.
            if (_objModSlipBook.NBOOKNO != null && _objModSlipBook.NBOOKNO > 0)
                strSql += string.Format(" AND Tbl906onmarket.Nserialno >= {0} AND Tbl906onmarket.Nserialno <= {1} ", _objModSlipBook.NSTARTSLIP, _objModSlipBook.NENDSLIP);
            else if (_objModSlipBook.NSLIPNO != null && _objModSlipBook.NSLIPNO > 0)
                strSql += string.Format(" AND Tbl906onmarket.Nserialno = {0} ", _objModSlipBook.NSLIPNO);

            // Prefix trimmed, defaulted and padded to two characters before comparison.
            strSql += string.Format(" AND Tbl906onmarket.CSERIALNOPFX = Rpad(Nvl(trim('{0}'), ' '), 2, ' ') ", EscapeSql(_objModSlipBook.CSERIALNOPFX));
            // Sort clause appended last, after every condition.
            strSql += "  ORDER BY Tbl906onmarket.Ntransaction, Nsubtransaction, Nserialno, Ddateofissue, Dexecutiondate, Cisincode ";
            // Returns only the SQL text; getBookTypeDetails runs it.
            return strSql;
        }
    }

}
