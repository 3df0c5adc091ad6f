/*
 * Reads billing data for one firm through the Enterprise Library Database that the base class
 * exposes as CurrentDatabase, using Oracle SQL functions such as To_Char, DECODE and NVL.
 * getClientWiseBill builds one long UNION ALL statement in a StringBuilder. Fourteen branches turn
 * tax columns of Tblbillsummary into one row each, one branch sums fee charges from Tbltrnhistory
 * joined to Tbldpclfees, and a last branch adds the round-off amount, so a bill comes back as a
 * vertical list of description and amount lines. getBillDate returns the bill dates and the span
 * of transaction dates stored for a bill number. Both methods read the firm number and
 * branch-login flag of the user passed to the constructor, write every value as literal text into
 * the SQL, and return the first table of the resulting DataSet.
 */
using System;
using System.Data.SqlClient;
using System.Linq;

using Microsoft.CSharp;

using System.Text;
using System.Data.Common;
using System.Data;
using Model;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace DataAccessLayer
{
    /// <summary>
    /// Data-access class for client bill statements; it keeps no fields of its own and reads the
    /// user and CurrentDatabase members it inherits from DALBase.
    /// </summary>
    public class dalClientWiseBill : DALBase
    {
        /// <summary>
        /// The user object goes straight to the base class; both query methods later read
        /// user.FirmNumber and user.IsBranchLogin from it, so its values decide which firm's and
        /// which branch's rows every query returns.
        /// </summary>
        public dalClientWiseBill(Model.User.modUsers oUser)
            : base(oUser)
        {

        }

        /// <summary>
        /// Returns the line items of one bill for one client. NBILLNO, CCLIENTBOID,
        /// Dstarttransactiondate and Dendtransactiondate from the model are written into every
        /// branch of a single UNION ALL query, which is sent to the database once. Each result row
        /// has eight columns: Billdate, Billno, Cfeesdescription, Nfeescode, Nbillvalue,
        /// Nsdlcharge, Dstarttransactiondate and Dendtransactiondate. One matching summary row
        /// yields fifteen lines from Tblbillsummary, plus one line per fee code charged in the
        /// transaction history. No ORDER BY is applied, so SQL does not fix the order of the rows.
        /// </summary>
        public DataTable getClientWiseBill(modClientWiseBill vmodClientWiseBill)
        {
            // Starts as an empty DataSet and is replaced by the one that ExecuteDataSet returns.
            DataSet rdsData = new DataSet();
            try
            {
                StringBuilder sbQuery = new StringBuilder();
                // The client id is the only text value placed inside quotes in the SQL. Doubling
                // each single quote keeps a value such as AB'C inside its literal as AB''C. The ??
                // fallback turns a null result into an empty string rather than letting Replace
                // throw.
                string sClientBoId = (Convert.ToString(vmodClientWiseBill.CCLIENTBOID) ?? string.Empty).Replace("'", "''");

                // First branch: the CGST amount as one line. Billdate is formatted in SQL with
                // To_Char, so it reaches the DataTable as text, not as a date. The aliases in this
                // first SELECT name the columns of the whole union, so every later branch has to
                // list the same eight columns in the same order, with compatible types.
                sbQuery.Append(string.Format("	SELECT To_Char(Tblbillsummary.Dbilldate, 'dd-Mon-yyyy') AS Billdate,	"));
                // NBILLNO is written as an unquoted number, so every row repeats the requested
                // bill number in Billno instead of reading it from the table.
                sbQuery.Append(string.Format(" {0} AS Billno,	", vmodClientWiseBill.NBILLNO));
                sbQuery.Append("	  'CGST'  AS Cfeesdescription,	");
                sbQuery.Append("	  0 AS Nfeescode,	");
                // DECODE turns a zero amount into an empty value and otherwise passes the amount
                // through: 0 gives a blank Nbillvalue, and 45.50 gives 45.50. The row itself is
                // still returned, so each tax label appears even when nothing was charged.
                sbQuery.Append("	  DECODE(Ncgstvalue, 0, '', Ncgstvalue) AS Nbillvalue,	");
                // Summary branches carry no separate charge, so Nsdlcharge is blank; the two
                // period dates are copied from the summary row.
                sbQuery.Append("	  ''                                      AS Nsdlcharge	,        Dstarttransactiondate, Dendtransactiondate");
                sbQuery.Append("	FROM Tblbillsummary	");
                // These five filters are repeated word for word in every Tblbillsummary branch:
                // the same firm, client and bill number, and a summary period inside the requested
                // range. Changing one branch's filter without the others would make the tax lines
                // of one bill disagree with each other.
                sbQuery.Append(string.Format("	WHERE Nfirmnumber = {0}", user.FirmNumber));
                sbQuery.Append(string.Format("	AND Cclientboid= '{0}'	", sClientBoId));
                sbQuery.Append(string.Format(" AND Nbillnumber = {0}", vmodClientWiseBill.NBILLNO));
                // The {0:dd-MMM-yyyy} format writes the date as a two-digit day, an abbreviated
                // month name and a four-digit year inside quotes, and the database converts that
                // text back to a date for the comparison. The start test is >= and the end test is
                // <=, so a summary period counts only when it lies entirely within the range.
                sbQuery.Append(string.Format("	AND Dstarttransactiondate              >= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dstarttransactiondate));
                sbQuery.Append(string.Format("	AND Tblbillsummary.Dendtransactiondate <= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dendtransactiondate));

                // For branch logins, GetBranchQuery adds an extra condition right after the date
                // filters. It is appended to each branch separately because UNION ALL branches do
                // not share a WHERE clause.
                if(user.IsBranchLogin)
                sbQuery.Append(GetBranchQuery("Tblbillsummary"));


                // UNION ALL keeps duplicate rows and skips the sort that a plain UNION would need,
                // so a summary row contributes one line per branch even when two lines look
                // identical.
                sbQuery.Append("	UNION ALL	");
                sbQuery.Append(string.Format("	SELECT To_Char(Tblbillsummary.Dbilldate, 'dd-Mon-yyyy') AS Billdate,	"));
                sbQuery.Append(string.Format(" {0} AS Billno,	", vmodClientWiseBill.NBILLNO));
                // The SGST, UGST and IGST branches copy the CGST branch exactly, changing only the
                // label and the summary column they read.
                sbQuery.Append("	  'SGST'  AS Cfeesdescription,	");
                sbQuery.Append("	  0 AS Nfeescode,	");
                sbQuery.Append("	  DECODE(Nsgstvalue, 0, '', Nsgstvalue) AS Nbillvalue,	");
                sbQuery.Append("	  ''                                      AS Nsdlcharge	,        Dstarttransactiondate, Dendtransactiondate");
                sbQuery.Append("	FROM Tblbillsummary	");
                sbQuery.Append(string.Format("	WHERE Nfirmnumber = {0}", user.FirmNumber));
                sbQuery.Append(string.Format("	AND Cclientboid= '{0}'	", sClientBoId));
                sbQuery.Append(string.Format(" AND Nbillnumber = {0}", vmodClientWiseBill.NBILLNO));
                sbQuery.Append(string.Format("	AND Dstarttransactiondate              >= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dstarttransactiondate));
                sbQuery.Append(string.Format("	AND Tblbillsummary.Dendtransactiondate <= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dendtransactiondate));

                if (user.IsBranchLogin)
                    sbQuery.Append(GetBranchQuery("Tblbillsummary"));

                sbQuery.Append("	UNION ALL	");
                sbQuery.Append(string.Format("	SELECT To_Char(Tblbillsummary.Dbilldate, 'dd-Mon-yyyy') AS Billdate,	"));
                sbQuery.Append(string.Format(" {0} AS Billno,	", vmodClientWiseBill.NBILLNO));
                sbQuery.Append("	  'UGST'  AS Cfeesdescription,	");
                sbQuery.Append("	  0 AS Nfeescode,	");
                sbQuery.Append("	  DECODE(Nugstvalue, 0, '', Nugstvalue) AS Nbillvalue,	");
                sbQuery.Append("	  ''                                      AS Nsdlcharge	,        Dstarttransactiondate, Dendtransactiondate");
                sbQuery.Append("	FROM Tblbillsummary	");
                sbQuery.Append(string.Format("	WHERE Nfirmnumber = {0}", user.FirmNumber));
                sbQuery.Append(string.Format("	AND Cclientboid= '{0}'	", sClientBoId));
                sbQuery.Append(string.Format(" AND Nbillnumber = {0}", vmodClientWiseBill.NBILLNO));
                sbQuery.Append(string.Format("	AND Dstarttransactiondate              >= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dstarttransactiondate));
                sbQuery.Append(string.Format("	AND Tblbillsummary.Dendtransactiondate <= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dendtransactiondate));

                if (user.IsBranchLogin)
                    sbQuery.Append(GetBranchQuery("Tblbillsummary"));


                sbQuery.Append("	UNION ALL	");
                sbQuery.Append(string.Format("	SELECT To_Char(Tblbillsummary.Dbilldate, 'dd-Mon-yyyy') AS Billdate,	"));
                sbQuery.Append(string.Format(" {0} AS Billno,	", vmodClientWiseBill.NBILLNO));
                sbQuery.Append("	  'IGST'  AS Cfeesdescription,	");
                sbQuery.Append("	  0 AS Nfeescode,	");
                sbQuery.Append("	  DECODE(Nigstvalue, 0, '', Nigstvalue) AS Nbillvalue,	");
                sbQuery.Append("	  ''                                      AS Nsdlcharge	,        Dstarttransactiondate, Dendtransactiondate");
                sbQuery.Append("	FROM Tblbillsummary	");
                sbQuery.Append(string.Format("	WHERE Nfirmnumber = {0}", user.FirmNumber));
                sbQuery.Append(string.Format("	AND Cclientboid= '{0}'	", sClientBoId));
                sbQuery.Append(string.Format(" AND Nbillnumber = {0}", vmodClientWiseBill.NBILLNO));
                sbQuery.Append(string.Format("	AND Dstarttransactiondate              >= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dstarttransactiondate));
                sbQuery.Append(string.Format("	AND Tblbillsummary.Dendtransactiondate <= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dendtransactiondate));

                if (user.IsBranchLogin)
                    sbQuery.Append(GetBranchQuery("Tblbillsummary"));


                sbQuery.Append("	UNION ALL	");
                sbQuery.Append(string.Format("	SELECT To_Char(Tblbillsummary.Dbilldate, 'dd-Mon-yyyy') AS Billdate,	"));
                sbQuery.Append(string.Format(" {0} AS Billno,	", vmodClientWiseBill.NBILLNO));
                // From here on the service tax and cess lines carry fixed fee codes from 900 to
                // 904, while the GST lines and the round-off line keep code 0.
                sbQuery.Append("	  'Service Tax'                           AS Cfeesdescription,	");
                sbQuery.Append("	  900                                     AS Nfeescode,	");
                sbQuery.Append("	  DECODE(Nservicetax, 0, '', Nservicetax) AS Nbillvalue,	");
                sbQuery.Append("	  ''                                      AS Nsdlcharge	,        Dstarttransactiondate, Dendtransactiondate");
                sbQuery.Append("	FROM Tblbillsummary	");
                sbQuery.Append(string.Format("	WHERE Nfirmnumber = {0}", user.FirmNumber));
                sbQuery.Append(string.Format("	AND Cclientboid= '{0}'	", sClientBoId));
                sbQuery.Append(string.Format(" AND Nbillnumber = {0}", vmodClientWiseBill.NBILLNO));
                sbQuery.Append(string.Format("	AND Dstarttransactiondate              >= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dstarttransactiondate));
                sbQuery.Append(string.Format("	AND Tblbillsummary.Dendtransactiondate <= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dendtransactiondate));

                if(user.IsBranchLogin)
                sbQuery.Append(GetBranchQuery("Tblbillsummary"));


                sbQuery.Append("	UNION ALL	");
                sbQuery.Append(string.Format("	SELECT To_Char(Tblbillsummary.Dbilldate, 'dd-Mon-yyyy') AS Billdate,	"));
                sbQuery.Append(string.Format(" {0} AS Billno,	", vmodClientWiseBill.NBILLNO));
                // The education and primary education lines read the ii and iii service tax
                // columns and carry codes 901 and 902.
                sbQuery.Append("	  'Education Service Tax'                     AS Cfeesdescription,	");
                sbQuery.Append("	  901                                         AS Nfeescode,	");
                sbQuery.Append("	  DECODE(Nservicetaxii, 0, '', Nservicetaxii) AS Nbillvalue,	");
                sbQuery.Append("	  ''                                          AS Nsdlcharge		,        Dstarttransactiondate, Dendtransactiondate");
                sbQuery.Append("	FROM Tblbillsummary	");
                sbQuery.Append(string.Format("	WHERE Nfirmnumber = {0}", user.FirmNumber));
                sbQuery.Append(string.Format("	AND Cclientboid= '{0}'	", sClientBoId));
                sbQuery.Append(string.Format(" AND Nbillnumber = {0}", vmodClientWiseBill.NBILLNO));
                sbQuery.Append(string.Format("	AND Dstarttransactiondate              >= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dstarttransactiondate));
                sbQuery.Append(string.Format("	AND Tblbillsummary.Dendtransactiondate <= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dendtransactiondate));

                if(user.IsBranchLogin)
                sbQuery.Append(GetBranchQuery("Tblbillsummary"));


                sbQuery.Append("	UNION ALL	");
                sbQuery.Append(string.Format("	SELECT To_Char(Tblbillsummary.Dbilldate, 'dd-Mon-yyyy') AS Billdate,	"));
                sbQuery.Append(string.Format(" {0} AS Billno,	", vmodClientWiseBill.NBILLNO));
                sbQuery.Append("	  'Primary Education Service Tax'               AS Cfeesdescription,	");
                sbQuery.Append("	  902                                           AS Nfeescode,	");
                sbQuery.Append("	  DECODE(Nservicetaxiii, 0, '', Nservicetaxiii) AS Nbillvalue,	");
                sbQuery.Append("	  ''                                            AS Nsdlcharge		,        Dstarttransactiondate, Dendtransactiondate");
                sbQuery.Append("	FROM Tblbillsummary	");
                sbQuery.Append(string.Format("	WHERE Nfirmnumber = {0}", user.FirmNumber));
                sbQuery.Append(string.Format("	AND Cclientboid= '{0}'	", sClientBoId));
                sbQuery.Append(string.Format(" AND Nbillnumber = {0}", vmodClientWiseBill.NBILLNO));
                sbQuery.Append(string.Format("	AND Dstarttransactiondate              >= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dstarttransactiondate));
                sbQuery.Append(string.Format("	AND Tblbillsummary.Dendtransactiondate <= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dendtransactiondate));

                if(user.IsBranchLogin)
                sbQuery.Append(GetBranchQuery("Tblbillsummary"));


                sbQuery.Append("	UNION ALL	");
                sbQuery.Append(string.Format("	SELECT To_Char(Tblbillsummary.Dbilldate, 'dd-Mon-yyyy') AS Billdate,	"));
                sbQuery.Append(string.Format(" {0} AS Billno,	", vmodClientWiseBill.NBILLNO));
                // The two cess lines read their own summary columns and carry codes 903 and 904.
                sbQuery.Append("	  'Swacha Bharat Cess'               AS Cfeesdescription,	");
                sbQuery.Append("	  903                                           AS Nfeescode,	");
                sbQuery.Append("	  DECODE(nswachabharatcess, 0, '', nswachabharatcess) AS Nbillvalue,	");
                sbQuery.Append("	  ''                                            AS Nsdlcharge		,        Dstarttransactiondate, Dendtransactiondate");
                sbQuery.Append("	FROM Tblbillsummary	");
                sbQuery.Append(string.Format("	WHERE Nfirmnumber = {0}", user.FirmNumber));
                sbQuery.Append(string.Format("	AND Cclientboid= '{0}'	", sClientBoId));
                sbQuery.Append(string.Format(" AND Nbillnumber = {0}", vmodClientWiseBill.NBILLNO));
                sbQuery.Append(string.Format("	AND Dstarttransactiondate              >= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dstarttransactiondate));
                sbQuery.Append(string.Format("	AND Tblbillsummary.Dendtransactiondate <= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dendtransactiondate));

                if (user.IsBranchLogin)
                    sbQuery.Append(GetBranchQuery("Tblbillsummary"));


                sbQuery.Append("	UNION ALL	");
                sbQuery.Append(string.Format("	SELECT To_Char(Tblbillsummary.Dbilldate, 'dd-Mon-yyyy') AS Billdate,	"));
                sbQuery.Append(string.Format(" {0} AS Billno,	", vmodClientWiseBill.NBILLNO));
                sbQuery.Append("	  'Krishi Kalyan Cess'               AS Cfeesdescription,	");
                sbQuery.Append("	  904                                           AS Nfeescode,	");
                sbQuery.Append("	  DECODE(nKrishiKalyanCess, 0, '', nKrishiKalyanCess) AS Nbillvalue,	");
                sbQuery.Append("	  ''                                            AS Nsdlcharge		,        Dstarttransactiondate, Dendtransactiondate");
                sbQuery.Append("	FROM Tblbillsummary	");
                sbQuery.Append(string.Format("	WHERE Nfirmnumber = {0}", user.FirmNumber));
                sbQuery.Append(string.Format("	AND Cclientboid= '{0}'	", sClientBoId));
                sbQuery.Append(string.Format(" AND Nbillnumber = {0}", vmodClientWiseBill.NBILLNO));
                sbQuery.Append(string.Format("	AND Dstarttransactiondate              >= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dstarttransactiondate));
                sbQuery.Append(string.Format("	AND Tblbillsummary.Dendtransactiondate <= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dendtransactiondate));

                if (user.IsBranchLogin)
                    sbQuery.Append(GetBranchQuery("Tblbillsummary"));


                sbQuery.Append("	UNION ALL	");
                sbQuery.Append(string.Format("	SELECT To_Char(Tblbillsummary.Dbilldate, 'dd-Mon-yyyy') AS Billdate,	"));
                sbQuery.Append(string.Format(" {0} AS Billno,	", vmodClientWiseBill.NBILLNO));
                // This second group of service tax and cess lines reads the Nnsdl-prefixed columns
                // of the same summary row and reuses the codes of the first group. Nfeescode alone
                // therefore does not tell the two groups apart; Cfeesdescription does.
                sbQuery.Append("	  'SELVOTEC Service Tax'                              AS Cfeesdescription,	");
                sbQuery.Append("	  900                                             AS Nfeescode,	");
                sbQuery.Append("	  DECODE(Nnsdlservicetax, 0, '', Nnsdlservicetax) AS Nbillvalue,	");
                sbQuery.Append("	  ''                                              AS Nsdlcharge		,        Dstarttransactiondate, Dendtransactiondate");
                sbQuery.Append("	FROM Tblbillsummary	");
                sbQuery.Append(string.Format("	WHERE Nfirmnumber = {0}", user.FirmNumber));
                sbQuery.Append(string.Format("	AND Cclientboid= '{0}'	", sClientBoId));
                sbQuery.Append(string.Format(" AND Nbillnumber = {0}", vmodClientWiseBill.NBILLNO));
                sbQuery.Append(string.Format("	AND Dstarttransactiondate              >= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dstarttransactiondate));
                sbQuery.Append(string.Format("	AND Tblbillsummary.Dendtransactiondate <= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dendtransactiondate));

                if(user.IsBranchLogin)
                sbQuery.Append(GetBranchQuery("Tblbillsummary"));


                sbQuery.Append("	UNION ALL	");
                sbQuery.Append(string.Format("	SELECT To_Char(Tblbillsummary.Dbilldate, 'dd-Mon-yyyy') AS Billdate,	"));
                sbQuery.Append(string.Format(" {0} AS Billno,	", vmodClientWiseBill.NBILLNO));
                sbQuery.Append("	  'SELVOTEC Education Service Tax'                        AS Cfeesdescription,	");
                sbQuery.Append("	  901                                                 AS Nfeescode,	");
                sbQuery.Append("	  DECODE(Nnsdlservicetaxii, 0, '', Nnsdlservicetaxii) AS Nbillvalue,	");
                sbQuery.Append("	  ''                                                  AS Nsdlcharge		,        Dstarttransactiondate, Dendtransactiondate");
                sbQuery.Append("	FROM Tblbillsummary	");
                sbQuery.Append(string.Format("	WHERE Nfirmnumber = {0}", user.FirmNumber));
                sbQuery.Append(string.Format("	AND Cclientboid= '{0}'	", sClientBoId));
                sbQuery.Append(string.Format(" AND Nbillnumber = {0}", vmodClientWiseBill.NBILLNO));
                sbQuery.Append(string.Format("	AND Dstarttransactiondate              >= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dstarttransactiondate));
                sbQuery.Append(string.Format("	AND Tblbillsummary.Dendtransactiondate <= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dendtransactiondate));

                if(user.IsBranchLogin)
                sbQuery.Append(GetBranchQuery("Tblbillsummary"));

                sbQuery.Append("	UNION ALL	");
                sbQuery.Append(string.Format("	SELECT To_Char(Tblbillsummary.Dbilldate, 'dd-Mon-yyyy') AS Billdate,	",vmodClientWiseBill.DBILLDATE));
                sbQuery.Append(string.Format(" {0} AS Billno,	", vmodClientWiseBill.NBILLNO));
                sbQuery.Append("	  'SELVOTEC Primary Education Service Tax'                       AS Cfeesdescription,	");
                sbQuery.Append("	  902                                                   AS Nfeescode,	");
                sbQuery.Append("	  DECODE(Nnsdlservicetaxiii, 0, '', Nnsdlservicetaxiii) AS Nbillvalue,	");
                sbQuery.Append("	  ''                                                    AS Nsdlcharge		,        Dstarttransactiondate, Dendtransactiondate");
                sbQuery.Append("	FROM Tblbillsummary	");
                sbQuery.Append(string.Format("	WHERE Nfirmnumber = {0}", user.FirmNumber));
                sbQuery.Append(string.Format("	AND Cclientboid= '{0}'	", sClientBoId));
                sbQuery.Append(string.Format(" AND Nbillnumber = {0}", vmodClientWiseBill.NBILLNO));
                sbQuery.Append(string.Format("	AND Dstarttransactiondate              >= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dstarttransactiondate));
                sbQuery.Append(string.Format("	AND Tblbillsummary.Dendtransactiondate <= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dendtransactiondate));

                if(user.IsBranchLogin)
                sbQuery.Append(GetBranchQuery("Tblbillsummary"));

                sbQuery.Append("	UNION ALL	");
                sbQuery.Append(string.Format("	SELECT To_Char(Tblbillsummary.Dbilldate, 'dd-Mon-yyyy') AS Billdate,	", vmodClientWiseBill.DBILLDATE));
                sbQuery.Append(string.Format(" {0} AS Billno,	", vmodClientWiseBill.NBILLNO));
                sbQuery.Append("	  'SELVOTEC Swacha Bharat Cess'                       AS Cfeesdescription,	");
                sbQuery.Append("	  903                                                   AS Nfeescode,	");
                sbQuery.Append("	  DECODE(nnsdlswachabharatcess, 0, '', nnsdlswachabharatcess) AS Nbillvalue,	");
                sbQuery.Append("	  ''                                                    AS Nsdlcharge		,        Dstarttransactiondate, Dendtransactiondate");
                sbQuery.Append("	FROM Tblbillsummary	");
                sbQuery.Append(string.Format("	WHERE Nfirmnumber = {0}", user.FirmNumber));
                sbQuery.Append(string.Format("	AND Cclientboid= '{0}'	", sClientBoId));
                sbQuery.Append(string.Format(" AND Nbillnumber = {0}", vmodClientWiseBill.NBILLNO));
                sbQuery.Append(string.Format("	AND Dstarttransactiondate              >= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dstarttransactiondate));
                sbQuery.Append(string.Format("	AND Tblbillsummary.Dendtransactiondate <= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dendtransactiondate));

                if(user.IsBranchLogin)
                sbQuery.Append(GetBranchQuery("Tblbillsummary"));

                sbQuery.Append("	UNION ALL	");
                sbQuery.Append(string.Format("	SELECT To_Char(Tblbillsummary.Dbilldate, 'dd-Mon-yyyy') AS Billdate,	", vmodClientWiseBill.DBILLDATE));
                sbQuery.Append(string.Format(" {0} AS Billno,	", vmodClientWiseBill.NBILLNO));
                sbQuery.Append("	  'SELVOTEC Krishi Kalyan Cess'                       AS Cfeesdescription,	");
                sbQuery.Append("	  903                                                   AS Nfeescode,	");
                sbQuery.Append("	  DECODE(nnsdlKrishiKalyanCess, 0, '', nnsdlKrishiKalyanCess) AS Nbillvalue,	");
                sbQuery.Append("	  ''                                                    AS Nsdlcharge		,        Dstarttransactiondate, Dendtransactiondate");
                sbQuery.Append("	FROM Tblbillsummary	");
                sbQuery.Append(string.Format("	WHERE Nfirmnumber = {0}", user.FirmNumber));
                sbQuery.Append(string.Format("	AND Cclientboid= '{0}'	", sClientBoId));
                sbQuery.Append(string.Format(" AND Nbillnumber = {0}", vmodClientWiseBill.NBILLNO));
                sbQuery.Append(string.Format("	AND Dstarttransactiondate              >= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dstarttransactiondate));
                sbQuery.Append(string.Format("	AND Tblbillsummary.Dendtransactiondate <= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dendtransactiondate));

                if (user.IsBranchLogin)
                    sbQuery.Append(GetBranchQuery("Tblbillsummary"));


                sbQuery.Append("	UNION ALL	");
                // Fee branch: one row per fee code charged to the client on this bill, summed over
                // transactions in the requested range. It has no summary row to take a bill date
                // or period from, so Billdate and the two period columns are null, which keeps the
                // column count equal to the other branches.
                sbQuery.Append(string.Format("	SELECT null AS Billdate,	"));
                sbQuery.Append(string.Format(" {0} AS Billno,	", vmodClientWiseBill.NBILLNO));
                sbQuery.Append("	  Tbldpclfees.Cfeesdescription,	");
                // Nfeescode comes from Tbltrnhistory and the description comes from the joined
                // Tbldpclfees row. Both are in the GROUP BY, so each code produces one row.
                sbQuery.Append("	  Tbltrnhistory.Nfeescode,	");
                sbQuery.Append("	  DECODE(SUM(	");
                sbQuery.Append("	  CASE	");
                // For each transaction, a negative manual rate means the applied rate is used;
                // otherwise the manual rate is used, with NULL read as 0. Examples: manual -1 and
                // applied 20 give 20; manual 15 and applied 20 give 15; manual NULL and applied 20
                // give 0.
                sbQuery.Append("	    WHEN NVL(Nmanualrate, 0) < 0	");
                sbQuery.Append("	    THEN NVL(Nrateapplied, 0)	");
                sbQuery.Append("	    ELSE NVL(Nmanualrate, 0)	");
                // The same CASE sum is written twice because DECODE needs the total once to test
                // it against 0 and once to return it. A total of 0 shows as blank.
                sbQuery.Append("	  END), 0, '', SUM(	");
                sbQuery.Append("	  CASE	");
                sbQuery.Append("	    WHEN NVL(Nmanualrate, 0) < 0	");
                sbQuery.Append("	    THEN NVL(Nrateapplied, 0)	");
                sbQuery.Append("	    ELSE NVL(Nmanualrate, 0)	");
                sbQuery.Append("	  END))                                                                             AS Nbillvalue,	");
                // Nsdlcharge sums Nnsdlrateapplicable with NULL read as 0 and shows blank when the
                // sum is 0. The null period columns keep this branch aligned with the eight-column
                // layout.
                sbQuery.Append("	  DECODE(SUM(NVL(Nnsdlrateapplicable, 0)), 0, '', SUM(NVL(Nnsdlrateapplicable, 0))) AS Nsdlcharge, null as  Dstarttransactiondate, null as  Dendtransactiondate");
                sbQuery.Append("	FROM Tbltrnhistory,	");
                sbQuery.Append("	  Tbldpclfees	");
                // This inner join drops transactions whose fee code has no matching row in
                // Tbldpclfees.
                sbQuery.Append("	WHERE Tbltrnhistory.Nfeescode       = Tbldpclfees.Nfeescode	");
                sbQuery.Append(string.Format(" AND Tbltrnhistory.Nbillnumber = {0}", vmodClientWiseBill.NBILLNO));
                sbQuery.Append(string.Format(" AND Tbltrnhistory.Nfirmnumber       = {0}	", user.FirmNumber));
                // Only transactions with some charge are summed: a positive applied rate, a
                // positive separate rate, or a manual rate of zero or more. A row with a NULL
                // manual rate and zero for both other rates fails all three tests and is left out.
                sbQuery.Append("	AND (Nrateapplied                   > 0	");
                sbQuery.Append("	OR Nnsdlrateapplicable              > 0	");
                sbQuery.Append("	OR Nmanualrate                     >= 0)	");
                sbQuery.Append(string.Format("	AND Tbltrnhistory.Cclientboid       = '{0}'	", sClientBoId));
                // Unlike the summary branches, this branch applies the date range to each
                // transaction's own Dtransactiondate, inclusive at both ends.
                sbQuery.Append(string.Format("	AND Tbltrnhistory.Dtransactiondate >= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dstarttransactiondate));
                sbQuery.Append(string.Format("	AND Tbltrnhistory.Dtransactiondate <= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dendtransactiondate));

                // The branch condition gets Tbltrnhistory as its table name, matching this
                // branch's FROM. It has to come before the GROUP BY, which is why it sits between
                // the WHERE filters and the grouping.
                if(user.IsBranchLogin)
                sbQuery.Append(GetBranchQuery("Tbltrnhistory"));
                // Grouping by Nbillnumber adds no split, since the WHERE already fixes a single
                // bill number; the description and code give one row per fee.
                sbQuery.Append("	GROUP BY Tbltrnhistory.Nbillnumber,	");
                sbQuery.Append("	  Tbldpclfees.Cfeesdescription,	");
                sbQuery.Append("	  Tbltrnhistory.Nfeescode	");
                sbQuery.Append("	UNION ALL	");
                // Last branch: the round-off amount of the summary row, blank when zero, with fee
                // code 0 like the GST lines.
                sbQuery.Append(string.Format("	SELECT To_Char(Tblbillsummary.Dbilldate, 'dd-Mon-yyyy') AS Billdate,	"));
                sbQuery.Append(string.Format(" {0} AS Billno,	", vmodClientWiseBill.NBILLNO));
                sbQuery.Append("	  'Rounded Off'                                   AS Cfeesdescription,	");
                sbQuery.Append("	  0                                               AS Nfeescode,	");
                sbQuery.Append("	  DECODE(Nroundoffamount, 0, '', Nroundoffamount) AS Nbillvalue,	");
                sbQuery.Append("	  ''                                              AS Nsdlcharge		,        Dstarttransactiondate, Dendtransactiondate");
                sbQuery.Append("	FROM Tblbillsummary	");
                sbQuery.Append(string.Format("	WHERE Nfirmnumber = {0}", user.FirmNumber));
                sbQuery.Append(string.Format("	AND Cclientboid= '{0}'	", sClientBoId));
                sbQuery.Append(string.Format(" AND Nbillnumber = {0}", vmodClientWiseBill.NBILLNO));
                sbQuery.Append(string.Format("	AND Dstarttransactiondate              >= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dstarttransactiondate));
                sbQuery.Append(string.Format("	AND Tblbillsummary.Dendtransactiondate <= '{0:dd-MMM-yyyy}'	", vmodClientWiseBill.Dendtransactiondate));
                if(user.IsBranchLogin)
                sbQuery.Append(GetBranchQuery("Tblbillsummary"));

                // The whole statement is sent as one plain text command with no parameters,
                // because every value is already written into the text. ExecuteDataSet returns a
                // DataSet whose first table holds the union result.
                DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                rdsData = CurrentDatabase.ExecuteDataSet(dbCmd);
            }
            catch (Exception ex)
            {
                // Any failure while building or running the query is passed to
                // Helper.SendException instead of being rethrown.
                Helper.SendException(ex);
            }
            // The command holds a single SELECT, so its result is the first table of the DataSet.
            return rdsData.Tables[0];
        }


        /// <summary>
        /// For the logged-in user's firm and one bill number, returns one row per distinct bill
        /// date, with the earliest period start and the latest period end among the summary rows on
        /// that date. Example: two summary rows with the same bill date covering consecutive
        /// periods collapse into one row, whose start is the first period's start and whose end is
        /// the second period's end. Passing that span as the range of getClientWiseBill satisfies
        /// its &gt;= and &lt;= period filters for those rows.
        /// </summary>
        public DataTable getBillDate(modClientWiseBill vmodClientWiseBill)
        {
            // Starts as null and is set only when ExecuteDataSet returns.
            DataSet rdsData = null;
            try
            {
                StringBuilder sbQuery = new StringBuilder();
                sbQuery.Append("Select t.dbilldate, min(t.dstarttransactiondate) as dstarttransactiondate, max(t.dendtransactiondate) as dendtransactiondate from tblbillsummary t ");
                // AppendFormat writes the firm and the bill number as bare numbers. No client,
                // date or branch condition is added, so the span covers the summary rows of every
                // client billed under that number.
                sbQuery.AppendFormat(" where t.nfirmnumber = {0} and t.nbillnumber = {1} group by t.dbilldate ", user.FirmNumber, vmodClientWiseBill.NBILLNO);

                // Same execution path as getClientWiseBill: one plain text command run once, with
                // the first table returned below.
                DbCommand dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                rdsData = CurrentDatabase.ExecuteDataSet(dbCmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return rdsData.Tables[0];
        }
    }
}
