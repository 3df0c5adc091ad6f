/*
 * Lists remat requests joined with registrar (TBLRTA) address details, ISIN and security type,
 * client name and optional second and third holder names. One Oracle query is built from
 * RematRequestRTAParam and the logged-in user: firm number, optional branch, ISIN range or ISIN
 * list, request number range and entry-date range, plus a branch restriction for branch logins.
 * The first table of the resulting DataSet is returned, ordered by ISIN and then client BOID.
 */
using ldNSDLDLL.Class.Reports.MIS;
using Model;
using Model.MainReports.Letters;
using Model.User;
using System;
using System.Data;
using System.Text;

namespace DataAccessLayer.MainReports.Letters
{
    public sealed class dalRematRequestRTA : DALBase
    {
        public dalRematRequestRTA(modUsers oUser)
            : base(oUser)
        {
        }

        public DataTable getRematRequestRTA(RematRequestRTAParam vRematRequestRTAParam)
        {
            DataSet dstMain = null;

            try
            {
                StringBuilder sbQuery = new StringBuilder();

                // Query
                sbQuery.Append("Select Distinct TBLRTA.CRTACODE, ");
                sbQuery.Append("                TBLRTA.CCONTACTPERSON, ");
                sbQuery.Append("                TBLRTA.CRTANAME, ");
                sbQuery.Append("                TBLRTA.CADDRESS1, ");
                sbQuery.Append("                TBLRTA.CADDRESS2, ");
                sbQuery.Append("                TBLRTA.CADDRESS3, ");
                sbQuery.Append("                TBLRTA.CPINCODE, ");
                sbQuery.Append("                TBLRTA.CCITY, ");
                sbQuery.Append("                TBLRTA.CSTATE, ");
                sbQuery.Append("                TBLREMAT.CISINCODE, ");
                sbQuery.Append("                TBLREMAT.CINTERNALDOCUMENTID, ");
                // CCOMPANYNAME joins the company name, the security description and a phrase for
                // Ccompanyunderlwb ('01' and '02' map to fixed texts, anything else to a space).
                // It keeps the first 140 characters and turns commas into spaces.
                sbQuery.Append("                Replace(SUBSTR(Trim(CCOMPANYNAME) || ' ' || ");
                sbQuery.Append("                               Trim(CSECURITYDESCRIPTION) || ' ' || Decode(Ccompanyunderlwb, '01', 'Under Liquidation/winding-up', '02', 'Reference to BIFR and winding up petition filed', ' '), ");
                sbQuery.Append("                               1, ");
                sbQuery.Append("                               140), ");
                sbQuery.Append("                        ',', ");
                sbQuery.Append("                        ' ') As CCOMPANYNAME, ");
                sbQuery.Append("                TBLREMAT.nrrnnumber as cdrfnumber, ");
                sbQuery.Append("                tblremat.nquantity, ");
                sbQuery.Append("                0 As NNOOFCERTIFICATES, ");
                sbQuery.Append("                TBLREMAT.CCLIENTBOID, ");
                sbQuery.Append("                TBLCLMAST.CCLIENTNAME, ");
                sbQuery.Append("                TBLREMAT.crrfnumber as drfnumber1, ");
                sbQuery.Append("                tblcuststholder.csecondholdername, ");
                sbQuery.Append("                tblcuststholder.cthirdholdername ");

                sbQuery.Append("  From tblremat, ");
                sbQuery.Append("       TBLRTA, ");
                sbQuery.Append("       TBLISIN, ");
                sbQuery.Append("       TBLCLMAST, ");
                sbQuery.Append("       TBLSECURITYTYPE, ");
                sbQuery.Append("       tblcuststholder ");

                // Every later condition is appended after this firm filter with a leading And.
                // User text is embedded with single quotes doubled, so A'B becomes 'A''B'.
                sbQuery.Append(String.Format(" Where TBLREMAT.NFIRMNUMBER = {0} ", user.FirmNumber));

                if (!string.IsNullOrWhiteSpace(vRematRequestRTAParam.BranchCode))
                    sbQuery.Append(String.Format(" And TBLCLMAST.CBRANCHCODE ='{0}' ", vRematRequestRTAParam.BranchCode.Replace("'", "''")));

                // When both ISIN bounds are given, equal bounds give an equality test and
                // different bounds give an inclusive string range. UDSRTA is used only when a
                // bound is missing, so a full range always takes precedence over the list.
                if (!string.IsNullOrWhiteSpace(vRematRequestRTAParam.FromRtaIsinDrnCode) && !string.IsNullOrWhiteSpace(vRematRequestRTAParam.ToRtaIsinDrnCode))
                {
                    if (vRematRequestRTAParam.FromRtaIsinDrnCode == vRematRequestRTAParam.ToRtaIsinDrnCode)
                        sbQuery.Append(String.Format(" And TBLREMAT.CISINCODE ='{0}'", vRematRequestRTAParam.ToRtaIsinDrnCode.Replace("'", "''")));
                    else if (!string.IsNullOrWhiteSpace(vRematRequestRTAParam.FromRtaIsinDrnCode) && !string.IsNullOrWhiteSpace(vRematRequestRTAParam.ToRtaIsinDrnCode))
                        sbQuery.Append(String.Format(" And TBLREMAT.CISINCODE >='{0}' and TBLREMAT.CISINCODE <='{1}'", vRematRequestRTAParam.FromRtaIsinDrnCode.Replace("'", "''"), vRematRequestRTAParam.ToRtaIsinDrnCode.Replace("'", "''")));
                }
                else if (!string.IsNullOrWhiteSpace(vRematRequestRTAParam.UDSRTA))
                    sbQuery.Append(String.Format(" and TBLREMAT.CISINCODE in ({0}) ", QuoteList(vRematRequestRTAParam.UDSRTA)));

                // The request number range applies only when both bounds are filled in. Both
                // values are compared as quoted literals against nrrnnumber.
                if (!string.IsNullOrWhiteSpace(vRematRequestRTAParam.CFROMDRFNUMBER) && !string.IsNullOrWhiteSpace(vRematRequestRTAParam.CTODRFNUMBER))
                {
                    sbQuery.Append(String.Format(" and tblremat.nrrnnumber >= ('{0}') ", vRematRequestRTAParam.CFROMDRFNUMBER.Replace("'", "''")));
                    sbQuery.Append(String.Format(" and tblremat.nrrnnumber <= ('{0}') ", vRematRequestRTAParam.CTODRFNUMBER.Replace("'", "''")));
                }

                // These join conditions tie each remat row to its ISIN, its registrar, its
                // security type and its client. A remat row with no match in any of these tables
                // is dropped.
                sbQuery.Append("   And TBLREMAT.CISINCODE = TBLISIN.CISINCODE ");
                sbQuery.Append("   And TBLISIN.CRTACODE = TBLRTA.CRTACODE ");
                sbQuery.Append("   And TBLISIN.CISINCODE = TBLRTA.CISINCODE ");
                sbQuery.Append("   And TBLISIN.NSECURITYTYPE = TBLSECURITYTYPE.NSECURITYMAINTYPE ");
                sbQuery.Append("   And TBLISIN.NSECURITYSUBTYPE = TBLSECURITYTYPE.NSECURITYSUBTYPE ");
                sbQuery.Append("   And TBLREMAT.NFIRMNUMBER = TBLCLMAST.NFIRMNUMBER ");
                sbQuery.Append("   And TBLREMAT.CCLIENTBOID = TBLCLMAST.CCLIENTBOID ");
                // The (+) marks make tblcuststholder an Oracle outer join. Clients without holder
                // rows are kept, with the second and third holder names null.
                sbQuery.Append("   And tblremat.cclientboid = tblcuststholder.cclientboid(+) ");
                sbQuery.Append("   And tblremat.NFIRMNUMBER = tblcuststholder.nfirmnumber(+) ");
                // Both dates are formatted as dd/MM/yyyy and parsed back with TO_DATE, which gives
                // midnight values. A DENTRYDATE holding a time later than midnight on ToDate
                // therefore falls outside the range.
                sbQuery.Append(String.Format("   And TBLREMAT.DENTRYDATE >= TO_DATE('{0}', 'DD/MM/YYYY') ", string.Format("{0:dd/MM/yyyy}", vRematRequestRTAParam.FromDate)));
                sbQuery.Append(String.Format("   And TBLREMAT.DENTRYDATE <= TO_DATE('{0}', 'DD/MM/YYYY') ", string.Format("{0:dd/MM/yyyy}", vRematRequestRTAParam.ToDate)));

                // For branch logins, the GetBranchQuery clause for TBLCLMAST is appended after all
                // other conditions and before Order By.
                if (user.IsBranchLogin)
                    sbQuery.Append(GetBranchQuery("TBLCLMAST"));

                sbQuery.Append(" Order By TBLREMAT.CISINCODE, TBLREMAT.CCLIENTBOID ");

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
