/*
 * Lists cheque books issued to clients and to POA holders within a date range for the user's firm,
 * with an option to keep only holders who have more than one book of the same slip type. One
 * Oracle statement is built. A WITH block named tblcl gathers filtered client rows from TBLCLMAST
 * plus all rows from tblpoa. The main select joins issued books and dispatch modes to tblcl, and
 * an outer Select * wraps everything so the windowed count can be filtered. The client filters
 * from ChequeIssueInfoParam are applied twice: inside tblcl and again in the main select.
 */
using Model;
using Model.MainReports.Masters.Chequebook;
using Model.User;
using System;
using System.Data;
using System.Text;

namespace DataAccessLayer.MainReports.Masters.Chequebook
{
    public sealed class dalChequeIssueInfo : DALBase
    {
        public dalChequeIssueInfo(modUsers oUser)
            : base(oUser)
        { }

        public DataTable getChequeIssueInfoDetails(ChequeIssueInfoParam vChequeIssueInfoParam)
        {
            DataSet dstMain = null;
            StringBuilder sbQuery = new StringBuilder();

            try
            {
                // The outer Select * From ( ... ) lets Ncount, a window function value, be tested
                // in the Where clause added after the closing bracket.
                sbQuery.Append("Select * From (");
                sbQuery.Append("   With tblcl as  ");
                sbQuery.Append("(Select CCLIENTBOID as cboid, Cclientname, CBRANCHCODE, CFAMILYCODE");
                sbQuery.Append("   From TBLCLMAST");
                // The filters appended here restrict only the client half of tblcl. The tblpoa
                // half added after union all gets only the firm filter.
                sbQuery.AppendFormat("  where nfirmnumber = {0} ", user.FirmNumber);

                if (!string.IsNullOrWhiteSpace(vChequeIssueInfoParam.BranchCode))
                    sbQuery.Append(string.Format(" and CBRANCHCODE='{0}' ", vChequeIssueInfoParam.BranchCode.Replace("'", "''")));

                if (!string.IsNullOrWhiteSpace(vChequeIssueInfoParam.FromFamilyCode) && !string.IsNullOrWhiteSpace(vChequeIssueInfoParam.ToFamilyCode))
                    sbQuery.Append(string.Format(" and CFAMILYCODE >='{0}' and CFAMILYCODE <='{1}'", vChequeIssueInfoParam.FromFamilyCode.Replace("'", "''"), vChequeIssueInfoParam.ToFamilyCode.Replace("'", "''")));

                // A BOID pair takes precedence: equal codes give an equality test and differing
                // codes give an inclusive range. Without a BOID pair, a name pair gives a name
                // range; failing that, UDSClients gives an IN list through QuoteList. At most one
                // of the three is applied.
                if (!string.IsNullOrWhiteSpace(vChequeIssueInfoParam.FromClientCode) && !string.IsNullOrWhiteSpace(vChequeIssueInfoParam.ToClientCode))
                {
                    if (vChequeIssueInfoParam.FromClientCode == vChequeIssueInfoParam.ToClientCode)
                        sbQuery.Append(string.Format(" and cclientboid ='{0}'", vChequeIssueInfoParam.ToClientCode.Replace("'", "''")));
                    else if (!string.IsNullOrWhiteSpace(vChequeIssueInfoParam.FromClientCode) && !string.IsNullOrWhiteSpace(vChequeIssueInfoParam.ToClientCode))
                        sbQuery.Append(string.Format(" and cclientboid >='{0}' and cclientboid <='{1}'", vChequeIssueInfoParam.FromClientCode.Replace("'", "''"), vChequeIssueInfoParam.ToClientCode.Replace("'", "''")));
                }
                else if (!string.IsNullOrWhiteSpace(vChequeIssueInfoParam.FromName) && !string.IsNullOrWhiteSpace(vChequeIssueInfoParam.ToName))
                    sbQuery.Append(string.Format(" and cclientname >='{0}' and cclientname <='{1}'", vChequeIssueInfoParam.FromName.Replace("'", "''"), vChequeIssueInfoParam.ToName.Replace("'", "''")));
                else if (!string.IsNullOrWhiteSpace(vChequeIssueInfoParam.UDSClients))
                    sbQuery.Append(string.Format(" and cclientboid in ({0}) ", QuoteList(vChequeIssueInfoParam.UDSClients)));

                sbQuery.Append("union all");
                // POA rows carry a single space as branch and family code. A non-blank BranchCode
                // filter in the main select therefore drops them.
                sbQuery.Append("  select cpoaid as cboid, cpoaname, ' ' As CBRANCHCODE, ' ' As CFAMILYCODE");
                sbQuery.Append("   from tblpoa");
                sbQuery.AppendFormat("   Where nFirmnumber = {0})", user.FirmNumber);

                sbQuery.Append(" Select nbooknumber,");
                sbQuery.Append("    To_Char(DISSUEDON, 'dd/MM/yyyy') as DISSUEDON,");
                sbQuery.Append("    cclientboid,");
                sbQuery.Append("    Trim(Cclientname) As cclientname,");
                sbQuery.Append("    CBRANCHCODE As cBranchCode,");
                sbQuery.Append("    NSTARTCHEQUENO,");
                // NEndCHEQUENO is the last cheque number of the book. For example, start 501 with
                // 25 cheques gives 501 + 25 - 1 = 525.
                sbQuery.Append("    (NSTARTCHEQUENO + NTOTALCHEQUES) - 1 As NEndCHEQUENO,");
                sbQuery.Append("   NTOTALCHEQUES,");
                // No default is given to this DECODE, so a tag outside the listed ones becomes
                // null. The raw tag is still returned in CSLIPBOOKTAGCODE.
                sbQuery.Append("   decode(trim(cslipbooktag),");
                sbQuery.Append("          'L',");
                sbQuery.Append("        'Account Transfer',");
                sbQuery.Append("        'S',");
                sbQuery.Append("       'CM Delivery Out',");
                sbQuery.Append("       'ST',");
                sbQuery.Append("       'CM Pool to Pool',");
                sbQuery.Append("        'SS',");
                sbQuery.Append("       'Inter Settlement',");
                sbQuery.Append("       'N',");
                sbQuery.Append("     'Inter Depository',");
                sbQuery.Append("     'T',");
                sbQuery.Append("     'CM Pay Out to Client',");
                sbQuery.Append("     'LN',");
                sbQuery.Append("     'Client Combined',");
                sbQuery.Append("      'W',");
                sbQuery.Append("     'Pledge Instructions') As cslipbooktag, cslipbooktag As CSLIPBOOKTAGCODE,");
                sbQuery.Append("   CDISFormat,");
                sbQuery.Append("   cserialnopfx,tblclientchq.Coperator,tblclientchq.Cchecker,");
                // cstatus codes A, V and E become words, and any other code becomes null.
                sbQuery.Append(" decode(cstatus,'A','Entered','V','Verified','E','Exported') as cstatus,ndisinstructionid, CCOURIERNAME,DDESPATCHDATE, CREFERENCE, CDESPATCHDESC, ");
                // Ncount counts result rows per client and trimmed slip tag. For example, a client
                // with two L books and one W book gets 2, 2 and 1.
                sbQuery.Append("   Count(*) Over(Partition By Cclientboid, Trim(Cslipbooktag)) As Ncount");
                // tblcl and tbldispatchmode are inner joins. Books whose holder is not in tblcl,
                // or whose ndespatchcode has no dispatch mode, are left out.
                sbQuery.Append("  From tblclientchq, tblcl, tbldispatchmode ");
                sbQuery.Append("  Where CCLIENTBOID = cboid ");
                sbQuery.Append("  and tbldispatchmode.ndispatchcode=tblclientchq.ndespatchcode ");
                sbQuery.AppendFormat("  and nfirmnumber = {0} ", user.FirmNumber);
                // The dates are parsed as midnight values, so issues timed after midnight on
                // ToDate are not included.
                sbQuery.AppendFormat("    And DISSUEDON >= to_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", vChequeIssueInfoParam.FromDate));
                sbQuery.AppendFormat("    And DISSUEDON <= to_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", vChequeIssueInfoParam.ToDate));

                // Branch, family and client filters repeat those inside tblcl, now against the
                // joined columns. Because tblcl's client half is already filtered, the repeat
                // mainly narrows the unfiltered POA rows.
                if (!string.IsNullOrWhiteSpace(vChequeIssueInfoParam.BranchCode))
                    sbQuery.Append(string.Format(" and CBRANCHCODE='{0}' ", vChequeIssueInfoParam.BranchCode.Replace("'", "''")));

                if (!string.IsNullOrWhiteSpace(vChequeIssueInfoParam.FromFamilyCode) && !string.IsNullOrWhiteSpace(vChequeIssueInfoParam.ToFamilyCode))
                    sbQuery.Append(string.Format(" and CFAMILYCODE >='{0}' and CFAMILYCODE <='{1}'", vChequeIssueInfoParam.FromFamilyCode.Replace("'", "''"), vChequeIssueInfoParam.ToFamilyCode.Replace("'", "''")));

                if (!string.IsNullOrWhiteSpace(vChequeIssueInfoParam.FromClientCode) && !string.IsNullOrWhiteSpace(vChequeIssueInfoParam.ToClientCode))
                {
                    if (vChequeIssueInfoParam.FromClientCode == vChequeIssueInfoParam.ToClientCode)
                        sbQuery.Append(string.Format(" and cclientboid ='{0}'", vChequeIssueInfoParam.ToClientCode.Replace("'", "''")));
                    else if (!string.IsNullOrWhiteSpace(vChequeIssueInfoParam.FromClientCode) && !string.IsNullOrWhiteSpace(vChequeIssueInfoParam.ToClientCode))
                        sbQuery.Append(string.Format(" and cclientboid >='{0}' and cclientboid <='{1}'", vChequeIssueInfoParam.FromClientCode.Replace("'", "''"), vChequeIssueInfoParam.ToClientCode.Replace("'", "''")));
                }
                else if (!string.IsNullOrWhiteSpace(vChequeIssueInfoParam.FromName) && !string.IsNullOrWhiteSpace(vChequeIssueInfoParam.ToName))
                    sbQuery.Append(string.Format(" and cclientname >='{0}' and cclientname <='{1}'", vChequeIssueInfoParam.FromName.Replace("'", "''"), vChequeIssueInfoParam.ToName.Replace("'", "''")));
                else if (!string.IsNullOrWhiteSpace(vChequeIssueInfoParam.UDSClients))
                    sbQuery.Append(string.Format(" and cclientboid in ({0}) ", QuoteList(vChequeIssueInfoParam.UDSClients)));

                sbQuery.Append(" Order By cclientname ASC");

                sbQuery.Append(" )");

                // With IsMultipleDIS set, only rows whose Ncount is above 1 remain. A holder with
                // a single book of a tag is dropped, while both rows of a pair stay.
                if (vChequeIssueInfoParam.IsMultipleDIS)
                    sbQuery.Append(" Where Ncount > 1");

                var sqlCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                dstMain = CurrentDatabase.ExecuteDataSet(sqlCmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dstMain.Tables[0];
        }
    }
}
