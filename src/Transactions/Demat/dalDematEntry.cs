/*
 * Reads and writes demat entries for the firm of the user given at construction. Three lookups
 * check a DRF number, fetch client holder details and fetch ISIN details. A fourth method loads
 * stored entries from vwphyshare, and SetDematEntry passes a whole entry to the dpnsdl.SP_Demat
 * procedure and returns its text result. Every query except the ISIN lookup filters on the user's
 * firm number. Optional filters are added to the SQL text and to the parameter list under the same
 * test, so the two must stay in step.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.User;
using System.Data;
using Model.Transactions.Demat;
using System.Data.Common;

namespace DataAccessLayer.Transactions.Demat
{
    public class dalDematEntry : DALBase
    {
        /// <summary>
        /// The user passed here is the one later methods read as user.FirmNumber and
        /// user.DBFileDirectory on each call.
        /// </summary>
        public dalDematEntry(modUsers user)
            : base(user)
        {
        }

        /// <summary>
        /// Returns the CSTATUSFLAG of each tblphyshare row in the user's firm that has the given
        /// DRF number, so an empty table means the firm has no row for that number. The DRF number
        /// is bound as a parameter, while the firm number is formatted into the text.
        /// </summary>
        public DataTable getCheckDRFNumber(string vDRFNumber)
        {
            StringBuilder sb = new StringBuilder();
            DataSet ds = null;

            try
            {
                sb.Append(string.Format(" select CSTATUSFLAG from tblphyshare where nfirmnumber={0} and cdrfnumber= :CDRFNUMBER ",
                    user.FirmNumber));

                DbCommand cmd = base.CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                base.CurrentDatabase.AddInParameter(cmd, "CDRFNUMBER", DbType.AnsiString, vDRFNumber);

                ds = base.CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                #region "Error Log"
                //ERROR TO BE LOGGED
                Helper.SendException(ex);
                #endregion
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Joins VWCLIENT to TBLDPSTATUS on the client status code, so each row carries the status
        /// description next to the second and third holder names. A blank or whitespace BOID adds
        /// no filter, and the table then holds every client of the firm that has a matching status
        /// row.
        /// </summary>
        public DataTable getClientHolderDetails(string vClientBoid)
        {
            StringBuilder sb = new StringBuilder();
            DataSet ds = null;

            try
            {
                sb.Append(" SELECT VWCLIENT.CCLIENTBOID, VWCLIENT.CSECONDHOLDERNAME, VWCLIENT.CTHIRDHOLDERNAME, VWCLIENT.CCLIENTSTATUS, ");
                sb.Append(" TBLDPSTATUS.CDPSTATUSDESCRIPTION ");
                sb.Append(" FROM VWCLIENT VWCLIENT, TBLDPSTATUS TBLDPSTATUS ");
                sb.Append(string.Format(" WHERE VWCLIENT.NFIRMNUMBER= {0}", user.FirmNumber));
                // The filter text and its parameter are added under the same test; changing one
                // without the other leaves :CCLIENTBOID unbound or a parameter with no
                // placeholder.
                if (!string.IsNullOrWhiteSpace(vClientBoid))
                    sb.Append("  AND VWCLIENT.CCLIENTBOID = :CCLIENTBOID ");
                sb.Append(" and TBLDPSTATUS.CDPSTATUS = VWCLIENT.CCLIENTSTATUS");

                DbCommand cmd = base.CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                if (!string.IsNullOrWhiteSpace(vClientBoid))
                    base.CurrentDatabase.AddInParameter(cmd, "CCLIENTBOID", DbType.AnsiString, vClientBoid);

                ds = base.CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                #region "Error Log"
                //ERROR TO BE LOGGED
                Helper.SendException(ex);
                #endregion
            }
            return ds.Tables[0];
        }


        /// <summary>
        /// Lists ISINs with their security type description and status description, ordered by
        /// company name; a blank code returns every ISIN. The security type join needs both the
        /// main type and the subtype to match.
        /// </summary>
        public DataTable getISINDetails(string vISINCode, int vSecurityType)
        {
            StringBuilder sb = new StringBuilder();
            DataSet ds = null;

            try
            {
                // nvl turns a missing tblpoordemat row into 'O' for cisbanned, so every ISIN row
                // has a value in that column.
                sb.Append(" SELECT tblisin.CISINCODE, TRIM(tblisin.CCOMPANYNAME) AS CCOMPANYNAME, tblsecuritytype.CSECURITYDESCRIPTION, tblisin.NFACEVALUE, tblisin.csecuritystatus, tbldpstatus.cdpstatusdescription, nvl(tblpoordemat.cisbanned,'O') as cisbanned ");
                sb.Append(" FROM tblisin tblisin, TBLSECURITYTYPE tblSECURITYTYPE, tbldpstatus, tblpoordemat ");
                sb.Append(" Where tblsecuritytype.nsecuritymaintype = tblisin.nsecuritytype ");
                sb.Append(" And tblsecuritytype.nsecuritysubtype = tblisin.nsecuritysubtype ");
                sb.Append(" And tblisin.csecuritystatus = tbldpstatus.cdpstatus ");
                // (+) is Oracle's outer-join mark, so ISINs with no tblpoordemat row are kept
                // rather than dropped.
                sb.Append(" And tblisin.cisincode = tblpoordemat.cisincode(+) ");
                if (!string.IsNullOrWhiteSpace(vISINCode))
                    sb.Append(" AND tblisin.CISINCODE = :CISINCODE ");
                sb.Append(" Order by CCOMPANYNAME ");

                DbCommand cmd = base.CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                if (!string.IsNullOrWhiteSpace(vISINCode))
                    base.CurrentDatabase.AddInParameter(cmd, "CISINCODE", DbType.AnsiString, vISINCode);

                ds = base.CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                #region "Error Log"
                //ERROR TO BE LOGGED
                Helper.SendException(ex);
                #endregion
            }
            return ds.Tables[0];
        }


        /// <summary>
        /// Loads entries from vwphyshare for the firm whose CSTATUSFLAG is 'A' or 'E'. Because of
        /// distinct, header columns such as client and ISIN repeat on each row that differs in
        /// NSUBTRANSACTION or the certificate columns.
        /// </summary>
        public DataTable getDematDetails(string vDRFNumber)
        {
            StringBuilder sb = new StringBuilder();
            DataSet ds = null;

            try
            {
                sb.Append(" Select distinct NTRANSACTION, CDRFNUMBER, CDRNNUMBER, ");
                sb.Append(" DENTRYDATE, CTYPEOFSECURITIES, CCLIENTBOID, CCLIENTNAME, ");
                sb.Append(" CSECONDHOLDERNAME, CTHIRDHOLDERNAME, CISINCODE, CCOMPANYNAME, ");
                sb.Append(" CLOCKINSTATUS, NLOCKINCODE, CLOCKINREMARKS, DLOCKINEXPIRYDATE, ");
                sb.Append(" CCOURIERCODE, CCOURIERNAME, CINTERNALDOCUMENTID, DDISPATCHDATE, ");
                sb.Append(" NSUBTRANSACTION, NQUANTITY, CCERTIFICATENUMBER, CFOLIONUMBER, ");
                sb.Append(" NSTARTDISTINCTIVENO, NENDDISTINCTIVENO, CSTATUSFLAG, CMAKER,Cnumberofsoa,Callunitsindicator,Ddocumentreceiveddate, ");
                sb.Append(" CCHECKER, NTOTALQUANTITY, NNOOFCERTIFICATES, NENTRYMETHOD,Cmutualfundindicator,Cmffolionumber ");
                sb.Append(" from vwphyshare ");
                sb.Append(string.Format(" where nfirmnumber = {0} ",
                    user.FirmNumber));
                sb.Append(string.Format(" and CSTATUSFLAG in ( 'A' ,'E') "));
                // IsNullOrEmpty here, unlike the whitespace test in the other lookups, means a DRF
                // number made only of spaces still adds the filter and is bound as given.
                if (!string.IsNullOrEmpty(vDRFNumber))
                    sb.Append(" and CDRFNUMBER = :CDRFNUMBER ");

                DbCommand cmd = base.CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                if (!string.IsNullOrEmpty(vDRFNumber))
                    base.CurrentDatabase.AddInParameter(cmd, "CDRFNUMBER", DbType.AnsiString, vDRFNumber);

                ds = base.CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                #region "Error Log"
                //ERROR TO BE LOGGED
                Helper.SendException(ex);
                #endregion
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// Sends one entry to dpnsdl.SP_Demat, with the action in IMUACT, and returns the
        /// procedure's ORESULT text trimmed. This method has no catch, so a database failure
        /// reaches the caller instead of being logged.
        /// </summary>
        public string SetDematEntry(modDematEntry vDematEntry)
        {
            string result = string.Empty;
            DbCommand cmd = this.CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_Demat");
            CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
            CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.AnsiString, vDematEntry.CACTION);
            CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "INTRANSACTION", DbType.Int32, vDematEntry.nTransaction);
            // Dates are sent as text in day, month, four-digit-year order, so the procedure must
            // read them in that order. The lock-in expiry, dispatch and document received dates
            // use the same format.
            CurrentDatabase.AddInParameter(cmd, "IDENTRYDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vDematEntry.dDmtDate));
            CurrentDatabase.AddInParameter(cmd, "ICDRNNUMBER", DbType.AnsiString, vDematEntry.cDemtReqNo);
            CurrentDatabase.AddInParameter(cmd, "ICDRFNUMBER", DbType.AnsiString, vDematEntry.cDemtReqFormNo);
            CurrentDatabase.AddInParameter(cmd, "INTYPEOFSECURITIES", DbType.Int32, vDematEntry.nSecuritiesType);
            CurrentDatabase.AddInParameter(cmd, "ICCLIENTBOID", DbType.AnsiString, vDematEntry.CCLIENTBOID);
            CurrentDatabase.AddInParameter(cmd, "ICSECONDHOLDERNAME", DbType.AnsiString, vDematEntry.cSndHolder);
            CurrentDatabase.AddInParameter(cmd, "ICTHIRDHOLDERNAME", DbType.AnsiString, vDematEntry.cThrdHolder);
            CurrentDatabase.AddInParameter(cmd, "ICISINCODE", DbType.AnsiString, vDematEntry.cIsinCode);
            CurrentDatabase.AddInParameter(cmd, "ICLOCKINSTATUS", DbType.AnsiString, vDematEntry.cLockInStatus);
            CurrentDatabase.AddInParameter(cmd, "INLOCKINCODE", DbType.Int32, vDematEntry.nLockCode);
            CurrentDatabase.AddInParameter(cmd, "ICLOCKINREMARKS", DbType.AnsiString, vDematEntry.cLockReason);
            CurrentDatabase.AddInParameter(cmd, "IDLOCKINEXPIRYDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vDematEntry.dReleaseDate));
            CurrentDatabase.AddInParameter(cmd, "ICCOURIERCODE", DbType.AnsiString, vDematEntry.cCourierCode);
            CurrentDatabase.AddInParameter(cmd, "ICINTERNALDOCUMENTID", DbType.AnsiString, vDematEntry.cInternalID);
            CurrentDatabase.AddInParameter(cmd, "IDDISPATCHDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vDematEntry.dDispatchDate));
            CurrentDatabase.AddInParameter(cmd, "ICDETAILFILE", DbType.AnsiString, vDematEntry.CFILENAME);
            // The directory comes from the user, while ICDETAILFILE takes its file name from the
            // entry.
            CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY", DbType.AnsiString, user.DBFileDirectory);
            CurrentDatabase.AddInParameter(cmd, "INTOTALQUANTITY", DbType.Decimal, vDematEntry.nTotalQty);
            CurrentDatabase.AddInParameter(cmd, "INNOOFCERTIFICATES", DbType.Int32, vDematEntry.nNosCertificate);
            CurrentDatabase.AddInParameter(cmd, "INENTRYMETHOD", DbType.Int32, vDematEntry.NENTRYMETHOD);
            // The model's 'Y' becomes 'M', and any other value, null included, becomes a single
            // space.
            CurrentDatabase.AddInParameter(cmd, "icmutualfundindicator", DbType.AnsiString, vDematEntry.CIsMutualFund == "Y" ? "M" : " ");
            CurrentDatabase.AddInParameter(cmd, "icfolionumber", DbType.AnsiString, vDematEntry.CFolioNo);
            CurrentDatabase.AddInParameter(cmd, "icnumberofsoa", DbType.AnsiString, vDematEntry.CNoofSOA);
            // Uses the same pattern: 'Y' becomes 'A', and anything else becomes a single space.
            CurrentDatabase.AddInParameter(cmd, "icallunitsindicator", DbType.AnsiString, vDematEntry.CAllUnits == "Y" ? "A" : " ");
            CurrentDatabase.AddInParameter(cmd, "IDOCRECVDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vDematEntry.DDocumentReceivedDate));

            // Helper.BeginTran receives the command and a callback that reads the output
            // parameter, and whatever BeginTran returns is taken as result.
            result = Helper.BeginTran(CurrentDatabase, cmd, () =>
                {
                    result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult")); ;
                    return result;
                });

            return result.Trim();
        }
    }
}
