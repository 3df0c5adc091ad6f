/*
 * Reads and writes the tblparameter settings of the current user's firm. Both methods take the
 * firm number from the user passed to the constructor and handed to DALBase, so each query touches
 * only that firm's rows. getCompanyParameter returns the stored columns as a DataTable.
 * UpdateCompanyParameter writes them back from a modCompanyParameter, partly as values formatted
 * into the statement text and partly as named parameters. Exceptions in either method are passed
 * to Helper.SendException rather than thrown to the caller.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using Model.User;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace DataAccessLayer.Utility
{
    /// <summary>
    /// Data access for the firm-level settings row set; it holds no state of its own beyond what
    /// DALBase keeps.
    /// </summary>
    public class dalCompanyParameter:DALBase
    {
        /// <summary>
        /// The user given here is passed to DALBase, and its FirmNumber scopes both the select and
        /// the update below.
        /// </summary>
        public dalCompanyParameter(modUsers user):base(user)
        {
        }

        /// <summary>
        /// Builds one SELECT over a fixed column list, limits it to the user's firm, runs it with
        /// ExecuteDataSet and returns the first table. Callers reading columns by name depend on
        /// this list, so a renamed or removed column must be changed here and in the update
        /// together.
        /// </summary>
        public DataTable getCompanyParameter()
        {
            DataSet dsResult=null;
            try
            {
                StringBuilder strSql = new StringBuilder();

                // Each fragment ends with a comma, a space or both, because StringBuilder joins
                // fragments with no separator; without the trailing space on the last column
                // fragment, its final column name would run into "from".
                strSql.Append("select NFIRMNUMBER,CLDCONNECTIONSTRING,N801REVERIFICATIONAMOUNT,N904REVERIFICATIONAMOUNT,N906REVERIFICATIONAMOUNT, ");
                strSql.Append("N907REVERIFICATIONAMOUNT,N925REVERIFICATIONAMOUNT,NINTERNETTRNID,NINTERNETINSTID,CSTONNET,CBILLLDBAL,NDORMANTDAYS, ");
                strSql.Append("CPRINTBRFAM,NADVANCEAMOUNT,NTOPMARGIN,CCHGUNIPLEDGE,CDETAILEDSEARCH,CSHOWZEROOPENING,NROUNDOFF,CUSEDIGITALIMPORT, ");
                strSql.Append("CDIGICERTIFICATE,CSHOWCLOSING,CSHOWRUNDATE,NDOSTOPMARGIN,CHOLIDAYCHECK,CINCLUDESPAN,CEXCLUDEAMC,CCHECKSLIPISSUE, ");
                strSql.Append("CLDJVINDIVIDUAL,CUSEINSTEXTENTION,CYEARLYFIXEDPRORATA,CFINPOSTINGONBILLDATE,CALLOWMULTILOGIN,NAMCPOSTINGDATE, ");
                strSql.Append("CCHECKFREEZE,CALLOWCLIENTDEMATEDIT,CLDFIRMNUMBER,CCHECKPLEDGESLIP,CCHECKHOLDNEWAC,CFTPPATH,CFTPUSERID,CFTPPWD,NDIGITALPASSWORD,NDEFAULTBILLINGFREQUENCY, ");
                strSql.Append(" CUSINGCCMSOFTWARE,N908REVERIFICATIONAMOUNT,CYEARLYPRORATACURRENTMONTH,CCHARGEAMCFORCLOSEDCLIENT,CUPDATELDBENEFICIARYSTOCK,CUPDATELDPOASTOCK,CAUTOGENERATESLIPBOOKNO, ");
                strSql.Append(" CISVERIFYSLIPBOOK,CPLEDGESETUPCHGONCONFIRMATION,cisprintvouchers,ciscommongstinvoicenumber,nserviceaccountingcode,Cserviceaccountingdescription, Cinvoicenumberprefix, Cisautoseries, CEXCLUDEPENDINGAMCPOSTING, CINCLUDEZEROBILLINVOICENO, CIGNOREBSDACHECK ");
                strSql.Append("from tblparameter ");
                // The firm number is formatted straight into the text, e.g. FirmNumber 3 gives
                // "where NFIRMNUMBER=3".
                strSql.Append(string.Format("where NFIRMNUMBER={0}", user.FirmNumber));

                DbCommand dbCmdSelect = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSql));

                // The single SELECT fills the first table of the returned DataSet, which is the
                // one handed back.
                dsResult = CurrentDatabase.ExecuteDataSet(dbCmdSelect);
            }
            catch(Exception objException)
            {
                Helper.SendException(objException);
            }
            return dsResult.Tables[0];
        }

        /// <summary>
        /// To Update Company Parameter
        /// </summary>
        /// <param name="vmodCompanyParameter"></param>
        /// <returns></returns>
        public string UpdateCompanyParameter(modCompanyParameter vmodCompanyParameter)
        {
            try
            {
                // Builds one UPDATE in two styles: every column starting with N has its model
                // value formatted directly into the text by AppendFormat, while every column
                // starting with C gets a :NAME placeholder that AddInParameter fills below. For
                // example NDORMANTDAYS 90 becomes "Ndormantdays = 90", while Cstonnet stays
                // ":CSTONNET" until bound.
                StringBuilder strSql = new StringBuilder();
                DbCommand dbCmdInsert = null;

                strSql.Append("      Update Tblparameter ");
                // Each AppendFormat call numbers its format items from {0} on its own, so {0} and
                // {1} here refer only to the two arguments of this call; the line below starts
                // again at {0}.
                strSql.AppendFormat("   Set Cldconnectionstring = :CLDCONNECTIONSTRING, N801reverificationamount = {0}, N904reverificationamount = {1}, ", vmodCompanyParameter.N801REVERIFICATIONAMOUNT, vmodCompanyParameter.N904REVERIFICATIONAMOUNT);
                strSql.AppendFormat("      N906reverificationamount = {0}, N907reverificationamount = {1}, ", vmodCompanyParameter.N906REVERIFICATIONAMOUNT, vmodCompanyParameter.N907REVERIFICATIONAMOUNT);
                // Three values in one call, filling {0}, {1} and {2} in order: N925,
                // NINTERNETTRNID, NINTERNETINSTID.
                strSql.AppendFormat("      N925reverificationamount = {0}, Ninternettrnid = {1}, Ninternetinstid = {2}, Cstonnet = :CSTONNET, ", vmodCompanyParameter.N925REVERIFICATIONAMOUNT, vmodCompanyParameter.NINTERNETTRNID, vmodCompanyParameter.NINTERNETINSTID);
                strSql.AppendFormat("      Cbillldbal = :CBILLLDBAL, Ndormantdays = {0}, Cprintbrfam = :CPRINTBRFAM, Nadvanceamount = {1}, ", vmodCompanyParameter.NDORMANTDAYS, vmodCompanyParameter.NADVANCEAMOUNT);
                // AppendFormat only treats braces as format items, so the :NAME placeholders in
                // the same fragment pass through unchanged and are bound later.
                strSql.AppendFormat("     Ntopmargin = {0}, Cchgunipledge = :CCHGUNIPLEDGE, Cdetailedsearch = :CDETAILEDSEARCH, ", vmodCompanyParameter.NTOPMARGIN);
                strSql.AppendFormat("     Cshowzeroopening = :CSHOWZEROOPENING, Nroundoff = {0}, Cusedigitalimport = :CUSEDIGITALIMPORT, ", vmodCompanyParameter.NROUNDOFF);
                strSql.AppendFormat("     Cdigicertificate = :CDIGICERTIFICATE, Cshowclosing = :CSHOWCLOSING, Cshowrundate = :CSHOWRUNDATE, Ndostopmargin = {0}, ", vmodCompanyParameter.NDOSTOPMARGIN);
                // Fragments with no numeric value use plain Append; adding a {0} item here would
                // need the call switched to AppendFormat.
                strSql.Append("     Cholidaycheck = :CHOLIDAYCHECK, Cincludespan = :CINCLUDESPAN, Cexcludeamc = :CEXCLUDEAMC, Ccheckslipissue = :CCHECKSLIPISSUE, ");
                strSql.Append("    Cldjvindividual = :CLDJVINDIVIDUAL, Cuseinstextention = :CUSEINSTEXTENTION, Cyearlyfixedprorata = :CYEARLYFIXEDPRORATA, ");
                strSql.AppendFormat("    Cfinpostingonbilldate = :CFINPOSTINGONBILLDATE, Callowmultilogin = :CALLOWMULTILOGIN, Namcpostingdate = {0}, ", vmodCompanyParameter.NAMCPOSTINGDATE);
                strSql.Append("    Ccheckfreeze = :CCHECKFREEZE, Callowclientdematedit = :CALLOWCLIENTDEMATEDIT, Cldfirmnumber = :CLDFIRMNUMBER, ");
                strSql.AppendFormat("     Ccheckpledgeslip = :CCHECKPLEDGESLIP, Ccheckholdnewac = :CCHECKHOLDNEWAC, Ndefaultbillingfrequency = {0}, ", vmodCompanyParameter.NDEFAULTBILLINGFREQUENCY);
                strSql.AppendFormat("     Ndigitalpassword = {0}, Cftppath = :CFTPPATH, Cftpuserid = :CFTPUSERID, Cftppwd = :CFTPPWD, ", vmodCompanyParameter.NDIGITALPASSWORD);
                strSql.AppendFormat("     Cusingccmsoftware = :CUSINGCCMSOFTWARE, N908reverificationamount = {0}, ", vmodCompanyParameter.N908REVERIFICATIONAMOUNT);
                strSql.Append("     Cyearlyproratacurrentmonth = :CYEARLYPRORATACURRENTMONTH, Cchargeamcforclosedclient = :CCHARGEAMCFORCLOSEDCLIENT, ");
                strSql.Append("     Cupdateldbeneficiarystock = :CUPDATELDBENEFICIARYSTOCK, Cupdateldpoastock = :CUPDATELDPOASTOCK, ");
                strSql.Append("     Cautogenerateslipbookno = :CAUTOGENERATESLIPBOOKNO, ");
                strSql.Append("  CISVERIFYSLIPBOOK = :CISVERIFYSLIPBOOK, CPLEDGESETUPCHGONCONFIRMATION=:CPLEDGESETUPCHGONCONFIRMATION, ");
                strSql.Append("  cisprintvouchers=:CISPRINTVOUCHERS ,ciscommongstinvoicenumber=:CISCOMMONGSTINVOICENUMBER,  ");
                // This fragment ends with a comma because the assignments continue on the next
                // line.
                strSql.AppendFormat(" nserviceaccountingcode={0}  ,Cserviceaccountingdescription=:CSERVICEACCOUNTINGDESCRIPTION,Cinvoicenumberprefix=:CINVOICENUMBERPREFIX ,Cisautoseries=:CISAUTOSERIES,", vmodCompanyParameter.NSERVICEACCOUNTINGCODE);
                // The last assignment has no trailing comma, so a column added after it needs a
                // comma placed before it; the Where fragment below starts with spaces so the two
                // texts don't run together.
                strSql.Append(" CEXCLUDEPENDINGAMCPOSTING=:CEXCLUDEPENDINGAMCPOSTING, CINCLUDEZEROBILLINVOICENO=:CINCLUDEZEROBILLINVOICENO, CIGNOREBSDACHECK=:CIGNOREBSDACHECK");

                // Only rows of the current user's firm are changed, e.g. FirmNumber 3 gives "Where
                // Nfirmnumber = 3".
                strSql.AppendFormat("  Where Nfirmnumber = {0} ", user.FirmNumber);

                // Convert.ToString on the StringBuilder yields the complete statement text built
                // above.
                dbCmdInsert = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSql));
                // Parameters are added in the same order their placeholders appear in the
                // statement, so the list matches whether the provider binds by name or by
                // position; keep that order when adding a column. Every text column is bound as
                // DbType.AnsiString.
                CurrentDatabase.AddInParameter(dbCmdInsert, "CLDCONNECTIONSTRING", DbType.AnsiString, vmodCompanyParameter.CLDCONNECTIONSTRING);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CSTONNET", DbType.AnsiString, vmodCompanyParameter.CSTONNET);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CBILLLDBAL", DbType.AnsiString, vmodCompanyParameter.CBILLLDBAL);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CPRINTBRFAM", DbType.AnsiString, vmodCompanyParameter.CPRINTBRFAM);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CCHGUNIPLEDGE", DbType.AnsiString, vmodCompanyParameter.CCHGUNIPLEDGE);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CDETAILEDSEARCH", DbType.AnsiString, vmodCompanyParameter.CDETAILEDSEARCH);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CSHOWZEROOPENING", DbType.AnsiString, vmodCompanyParameter.CSHOWZEROOPENING);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CUSEDIGITALIMPORT", DbType.AnsiString, vmodCompanyParameter.CUSEDIGITALIMPORT);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CDIGICERTIFICATE", DbType.AnsiString, vmodCompanyParameter.CDIGICERTIFICATE);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CSHOWCLOSING", DbType.AnsiString, vmodCompanyParameter.CSHOWCLOSING);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CSHOWRUNDATE", DbType.AnsiString, vmodCompanyParameter.CSHOWRUNDATE);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CHOLIDAYCHECK", DbType.AnsiString, vmodCompanyParameter.CHOLIDAYCHECK);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CINCLUDESPAN", DbType.AnsiString, vmodCompanyParameter.CINCLUDESPAN);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CEXCLUDEAMC", DbType.AnsiString, vmodCompanyParameter.CEXCLUDEAMC);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CCHECKSLIPISSUE", DbType.AnsiString, vmodCompanyParameter.CCHECKSLIPISSUE);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CLDJVINDIVIDUAL", DbType.AnsiString, vmodCompanyParameter.CLDJVINDIVIDUAL);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CUSEINSTEXTENTION", DbType.AnsiString, vmodCompanyParameter.CUSEINSTEXTENTION);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CYEARLYFIXEDPRORATA", DbType.AnsiString, vmodCompanyParameter.CYEARLYFIXEDPRORATA);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CFINPOSTINGONBILLDATE", DbType.AnsiString, vmodCompanyParameter.CFINPOSTINGONBILLDATE);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CALLOWMULTILOGIN", DbType.AnsiString, vmodCompanyParameter.CALLOWMULTILOGIN);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CCHECKFREEZE", DbType.AnsiString, vmodCompanyParameter.CCHECKFREEZE);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CALLOWCLIENTDEMATEDIT", DbType.AnsiString, vmodCompanyParameter.CALLOWCLIENTDEMATEDIT);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CLDFIRMNUMBER", DbType.AnsiString, vmodCompanyParameter.CLDFIRMNUMBER);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CCHECKPLEDGESLIP", DbType.AnsiString, vmodCompanyParameter.CCHECKPLEDGESLIP);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CCHECKHOLDNEWAC", DbType.AnsiString, vmodCompanyParameter.CCHECKHOLDNEWAC);
                // A null, empty or whitespace-only FTP path, user id or password is sent as a
                // single space; every other text parameter passes the model value as it is.
                CurrentDatabase.AddInParameter(dbCmdInsert, "CFTPPATH", DbType.AnsiString, (string.IsNullOrWhiteSpace(vmodCompanyParameter.CFTPPATH) ? " " : vmodCompanyParameter.CFTPPATH));
                CurrentDatabase.AddInParameter(dbCmdInsert, "CFTPUSERID", DbType.AnsiString, (string.IsNullOrWhiteSpace(vmodCompanyParameter.CFTPUSERID) ? " " : vmodCompanyParameter.CFTPUSERID));
                CurrentDatabase.AddInParameter(dbCmdInsert, "CFTPPWD", DbType.AnsiString, (string.IsNullOrWhiteSpace(vmodCompanyParameter.CFTPPWD) ? " " : vmodCompanyParameter.CFTPPWD));
                CurrentDatabase.AddInParameter(dbCmdInsert, "CUSINGCCMSOFTWARE", DbType.AnsiString, vmodCompanyParameter.CUSINGCCMSOFTWARE);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CYEARLYPRORATACURRENTMONTH", DbType.AnsiString, vmodCompanyParameter.CYEARLYPRORATACURRENTMONTH);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CCHARGEAMCFORCLOSEDCLIENT", DbType.AnsiString, vmodCompanyParameter.CCHARGEAMCFORCLOSEDCLIENT);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CUPDATELDBENEFICIARYSTOCK", DbType.AnsiString, vmodCompanyParameter.CUPDATELDBENEFICIARYSTOCK);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CUPDATELDPOASTOCK", DbType.AnsiString, vmodCompanyParameter.CUPDATELDPOASTOCK);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CAUTOGENERATESLIPBOOKNO", DbType.AnsiString, vmodCompanyParameter.CAUTOGENERATESLIPBOOKNO);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CISVERIFYSLIPBOOK", DbType.AnsiString, vmodCompanyParameter.CISVERIFYSLIPBOOK);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CPLEDGESETUPCHGONCONFIRMATION", DbType.AnsiString, vmodCompanyParameter.CPLEDGESETUPCHGONCONFIRMATION);
                // The parameter name must match the placeholder CISPRINTVOUCHERS, while its value
                // comes from the model property CISPRINTVOUCHER.
                CurrentDatabase.AddInParameter(dbCmdInsert, "CISPRINTVOUCHERS", DbType.AnsiString, vmodCompanyParameter.CISPRINTVOUCHER);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CISCOMMONGSTINVOICENUMBER", DbType.AnsiString, vmodCompanyParameter.CISCOMMONGSTINVOICENUMBER);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CSERVICEACCOUNTINGDESCRIPTION", DbType.AnsiString, vmodCompanyParameter.CSERVICEACCOUNTINGDESCRIPTION);
                // Likewise the placeholder CINVOICENUMBERPREFIX is filled from the model property
                // CINVOICENOPREFIX.
                CurrentDatabase.AddInParameter(dbCmdInsert, "CINVOICENUMBERPREFIX", DbType.AnsiString, vmodCompanyParameter.CINVOICENOPREFIX);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CISAUTOSERIES", DbType.AnsiString, vmodCompanyParameter.CISAUTOSERIES);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CEXCLUDEPENDINGAMCPOSTING", DbType.AnsiString, vmodCompanyParameter.CEXCLUDEPENDINGAMCPOSTING);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CINCLUDEZEROBILLINVOICENO", DbType.AnsiString, vmodCompanyParameter.CINCLUDEZEROBILLINVOICENO);
                CurrentDatabase.AddInParameter(dbCmdInsert, "CIGNOREBSDACHECK", DbType.AnsiString, vmodCompanyParameter.CIGNOREBSDACHECK);
                // The affected-row count from ExecuteNonQuery is discarded.
                CurrentDatabase.ExecuteNonQuery(dbCmdInsert);
            }
            catch (Exception objException)
            {
                Helper.SendException(objException);
            }
            return "Records updated successfully";
        }
        

    }
}
