/*
 * Searches, reports on and saves courier document records for the current user's firm.
 * getCourierDetails turns a search key or POD code into a lot number, then loads every document of
 * that lot. It reports a code and message through an out parameter. getCourierDetailsReport builds
 * a filtered, date-bounded report, using QuoteList and NumberList to turn comma-separated filters
 * into SQL IN lists. Two lookups return document types and POD statuses, and setCourierDetails
 * saves through dpnsdl.Sp_Courierdetails.
 */
using System;
using Model.Transactions;
using Model.User;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace DataAccessLayer.Transactions
{
    public sealed class dalCourierDetails : DALBase
    {
        public dalCourierDetails(modUsers oUser)
            : base(oUser)
        { }

        /// <summary>
        /// Resolves the lot to load. For 'SearchKey' or 'POD' it looks up distinct lots matching
        /// cSearchValue, for 'LotNo' it takes nLotNo directly, and any other key leaves lot 0.
        /// </summary>
        public DataTable getCourierDetails(modCourierDetailsParam vmodCourierDetailsParam, out string vMessage)
        {
            DataSet ds = null;
            string strCourierSearchSql = string.Empty;
            Int32 lnLotNo = 0;

            // Messages are a code, a tilde and optional text; '99~' is the default.
            vMessage = "99~";

            StringBuilder sbCourierSearchSql = new StringBuilder();
            try
            {
                sbCourierSearchSql.Append(string.Format("select distinct nlotno as nLotNo from tblcourierdocument where nfirmnumber = {0} ", user.FirmNumber));
                // The searched column is cSearchKey for 'SearchKey' and CPODCode for any other
                // key, with the value bound as :cSearchValue.
                sbCourierSearchSql.Append(string.Format(" AND {0} = :cSearchValue", (vmodCourierDetailsParam.cSearchKey == "SearchKey" ? "cSearchKey" : "CPODCode")));
                DbCommand dBCommand1;
                if (vmodCourierDetailsParam.cSearchKey == "SearchKey" | vmodCourierDetailsParam.cSearchKey == "POD")
                {
                    dBCommand1 = CurrentDatabase.GetSqlStringCommand(sbCourierSearchSql.ToString());
                    CurrentDatabase.AddInParameter(dBCommand1, "cSearchValue", DbType.AnsiString, vmodCourierDetailsParam.cSearchValue);
                    ds = CurrentDatabase.ExecuteDataSet(dBCommand1);

                    if (ds != null && ds.Tables.Count > 0)
                    {
                        // More than one lot stops here with code 01 and returns the lot list so
                        // the caller can pick one; every other path leaves vMessage at '99~'.
                        if (ds.Tables[0].Rows.Count > 1)
                        {
                            vMessage = "01~Multiple Lot No. Found. Kindly Choose one of them.";
                            return ds.Tables[0];
                        }
                        else if (ds.Tables[0].Rows.Count > 0)
                        {
                            // A single lot is read from the first column; no match leaves lnLotNo
                            // at 0, and the document query still runs with that value.
                            lnLotNo = Convert.ToInt32(ds.Tables[0].Rows[0][0]);
                        }
                    }
                }
                else if (vmodCourierDetailsParam.cSearchKey == "LotNo")
                {
                    lnLotNo = vmodCourierDetailsParam.nLotNo;
                }

                // The same builder is reused for the document query, so its earlier text must be
                // cleared first.
                sbCourierSearchSql.Clear();
                sbCourierSearchSql.Append(string.Format("select * from tblcourierdocument a where a.nfirmnumber = {0} ", user.FirmNumber));
                sbCourierSearchSql.Append(string.Format(" and nlotno = {0} ", lnLotNo));

                DbCommand dBCommand = CurrentDatabase.GetSqlStringCommand(sbCourierSearchSql.ToString());
                ds = CurrentDatabase.ExecuteDataSet(dBCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Joins documents with POD status and document descriptions through inner joins, so
        /// documents lacking either match are left out. Each filter is added only when its value is
        /// not blank, while the entry date range is always applied and inclusive. vMessage is
        /// always '99~'.
        /// </summary>
        public DataTable getCourierDetailsReport(modCourierReportDetails vmodCourierDetails, out string vMessage)
        {
            DataSet ds = null;
            vMessage = "99~";

            StringBuilder sbCourierSearchSql = new StringBuilder();
            try
            {
                sbCourierSearchSql.AppendFormat(" select a.*, p.cpodstatusdesc, d.cdocumentdesc ");
                sbCourierSearchSql.AppendFormat("  from tblcourierdocument a, tblpodstatuslookup p, tbldocument d ");
                sbCourierSearchSql.AppendFormat("  Where a.npodstatus = p.npodstatus ");
                sbCourierSearchSql.AppendFormat("    and a.ndocumentcode = d.ndocumentcode ");
                sbCourierSearchSql.AppendFormat(" And a.nfirmnumber = {0} ", user.FirmNumber);

                // Text filters put QuoteList output inside outer quotes; numeric filters go
                // through NumberList and stay unquoted.
                if (!string.IsNullOrWhiteSpace(vmodCourierDetails.cType))
                    sbCourierSearchSql.AppendFormat(" and a.ctype In ('{0}') ", QuoteList(vmodCourierDetails.cType));

                if (!string.IsNullOrWhiteSpace(vmodCourierDetails.Cdocumenttype))
                    sbCourierSearchSql.AppendFormat(" and a.cdocumenttype In ('{0}') ", QuoteList(vmodCourierDetails.Cdocumenttype));

                if (!string.IsNullOrWhiteSpace(vmodCourierDetails.cDocType))
                    sbCourierSearchSql.AppendFormat(" and a.ndocumentcode In ({0}) ", NumberList(vmodCourierDetails.cDocType));

                if (!string.IsNullOrWhiteSpace(vmodCourierDetails.cStatus))
                    sbCourierSearchSql.AppendFormat(" and a.npodstatus In ({0}) ", NumberList(vmodCourierDetails.cStatus));

                // Both bounds are written as ddMMMyyyy literals with no time part.
                sbCourierSearchSql.AppendFormat(" and a.dentrydate >= '{0:ddMMMyyyy}' ", vmodCourierDetails.dtFrDate);
                sbCourierSearchSql.AppendFormat(" and a.dentrydate <= '{0:ddMMMyyyy}' ", vmodCourierDetails.dtToDate);


                DbCommand dBCommand = CurrentDatabase.GetSqlStringCommand(sbCourierSearchSql.ToString());
                ds = CurrentDatabase.ExecuteDataSet(dBCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];

        }

        /// <summary>
        /// Expects values already joined by quote-comma-quote, as in A','B. Each part has its
        /// single quotes doubled, so A','O'B becomes A','O''B, and the caller's outer quotes
        /// complete the list.
        /// </summary>
        private static string QuoteList(string value)
        {
            string[] parts = value.Split(new[] { "','" }, StringSplitOptions.None);
            for (int i = 0; i < parts.Length; i++)
                parts[i] = parts[i].Replace("'", "''");
            return string.Join("','", parts);
        }

        /// <summary>
        /// Splits on commas, trims each part and reparses it as a long, so '1, 02,3' becomes
        /// '1,2,3'. An empty or non-numeric part throws FormatException, which the report's catch
        /// block passes to Helper.SendException.
        /// </summary>
        private static string NumberList(string value)
        {
            string[] parts = value.Split(',');
            for (int i = 0; i < parts.Length; i++)
                parts[i] = long.Parse(parts[i].Trim(), System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
            return string.Join(",", parts);
        }

        /// <summary>
        /// Returns all document codes and descriptions, sorted by code.
        /// </summary>
        public DataTable getCourierDocument(modCourierDetailsParam vmodCourierDetailsParam)
        {
            DataSet ds = null;
            string strCMPOOLSERIALSql = string.Empty;
            try
            {
                strCMPOOLSERIALSql = "select ndocumentcode, cdocumentdesc from tbldocument";
                strCMPOOLSERIALSql += " ORDER BY ndocumentcode";
                DbCommand dBCommand = CurrentDatabase.GetSqlStringCommand(strCMPOOLSERIALSql);
                ds = CurrentDatabase.ExecuteDataSet(dBCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns all POD status codes and descriptions, sorted by status code.
        /// </summary>
        public DataTable getPODStatus()
        {
            DataSet ds = null;
            string strPODStatus = string.Empty;
            try
            {
                strPODStatus = "select npodstatus, cpodstatusdesc from tblpodstatuslookup";
                strPODStatus += " ORDER BY npodstatus";
                DbCommand dBCommand = CurrentDatabase.GetSqlStringCommand(strPODStatus);
                ds = CurrentDatabase.ExecuteDataSet(dBCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Saves courier details through dpnsdl.Sp_Courierdetails, with cAction choosing the
        /// operation, and returns the trimmed Oresult text.
        /// </summary>
        public string setCourierDetails(modCourierDetailsParam vmodCourierDetailsParam)
        {
            string result = string.Empty;

            try
            {
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Courierdetails");

                CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "imuact", DbType.AnsiString, vmodCourierDetailsParam.cAction);
                CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "iccouriercode", DbType.AnsiString, vmodCourierDetailsParam.cCourierCode);
                CurrentDatabase.AddInParameter(cmd, "inlotno", DbType.Int32, vmodCourierDetailsParam.nLotNo);
                CurrentDatabase.AddInParameter(cmd, "Icfilename", DbType.AnsiString, vmodCourierDetailsParam.cFileName);
                CurrentDatabase.AddInParameter(cmd, "Icfiledirectory", DbType.AnsiString, user.DBFileDirectory);
                // Only the first character of Cdocumenttype is sent; an empty or null value throws
                // here, and the method then returns an empty string.
                CurrentDatabase.AddInParameter(cmd, "icdocumenttype", DbType.AnsiString, vmodCourierDetailsParam.Cdocumenttype.Substring(0, 1));


                // BeginTran gets the command and a callback that reads Oresult, and its return
                // value becomes result.
                result = Helper.BeginTran(CurrentDatabase, cmd, () =>
                    {
                        result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                        return result;
                    });
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return result.Trim();
        }
    }
}
