/*
 * Builds and runs the SQL behind the account closure letters: a status list for a drop-down, the
 * distinct closure dates of the user's firm, and two client selections that share one filter
 * scheme. Each query method appends fragments to a StringBuilder and limits rows to
 * user.FirmNumber. Single values go in as quoted literals after EscapeSql, and comma lists become
 * bind placeholders through BuildInList. Those values are then bound as p0, p1 and so on, in the
 * same order, before the command runs on CurrentDatabase. Each method returns the first table of
 * the resulting DataSet, and for branch logins the text from GetBranchQuery is appended last.
 */
using Model.MainReports.Letters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Mail;
using System.Text;
using Model;
using System.Data.Common;

namespace DataAccessLayer.MainReports.Letters
{
    /// <summary>
    /// Declares no fields of its own; every query reads the firm number and branch-login flag of
    /// the user handed to the constructor and runs on CurrentDatabase.
    /// </summary>
    public sealed class dalAccountClosure : DALBase
    {
        /// <summary>
        /// The queries below read FirmNumber and IsBranchLogin from this user object.
        /// </summary>
        public dalAccountClosure( Model.User.modUsers oUser) : base(oUser) { }

        /// <summary>
        /// Doubles each single quote so a value placed between the quotes of a SQL literal cannot
        /// end it early; for example ab'c becomes ab''c. A null value stays null, and string.Format
        /// then writes nothing between the quotes.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Turns a comma-separated list into bind placeholders and appends the bare values to the
        /// caller's list, so each placeholder number equals its value's index there. For example,
        /// with an empty list and input 'A', 'B' the list becomes A and B and the result is :p0,
        /// :p1.
        /// </summary>
        private static string BuildInList(List<string> values, string list)
        {
            List<string> names = new List<string>();
            // A null or empty list still splits into one empty item, so it yields a single
            // placeholder.
            foreach (string item in (list ?? string.Empty).Split(','))
            {
                // Strips spaces, then surrounding single quotes, then spaces again, so both A and
                // ' A ' reduce to A; these values are bound as parameters, so no quote doubling is
                // done here.
                values.Add(item.Trim().Trim('\'').Trim());
                // Numbering from the shared list's count rather than from zero lets a second call
                // continue the sequence, so two lists in one query never reuse a placeholder name.
                names.Add(":p" + (values.Count - 1));
            }
            return string.Join(", ", names);
        }

        /// <summary>
        /// Get DP Status for Drop Down
        /// </summary>
        /// <returns></returns>
        public DataTable getDPStatus()
        {
            DataSet _DataSet = null;
            try
            {
                StringBuilder _StringBuilder = new StringBuilder();
                // Returns every column of the status table for the drop-down.
                _StringBuilder.Append(" select * from tbldpstatus");
                // Leaves out the three status codes listed here; changing this list changes which
                // choices the drop-down offers.
                _StringBuilder.Append(" where cdpstatus not in('01','06','07')");
                DbCommand _DbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(_StringBuilder));
                _DataSet = CurrentDatabase.ExecuteDataSet(_DbCommand);
            }
            catch (Exception ex)
            {
                // The catch block passes the exception to Helper.SendException and does not
                // rethrow it itself.
                Helper.SendException(ex);
            }
            // Callers receive the first table of the DataSet.
            return _DataSet.Tables[0];
        }

        /// <summary>
        /// Get Account Closure Date List
        /// </summary>
        /// <returns></returns>
        public DataTable getAccountClosureDetails()
        {
            DataSet _DataSet = null;
            try
            {
                StringBuilder sbQuery = new StringBuilder();

                // DISTINCT gives one row per closure date even when many clients closed on the
                // same day.
                sbQuery.Append(" SELECT DISTINCT(daccountclosuredate) AS AccountDate");
                sbQuery.Append(" FROM tblcldetails");
                sbQuery.Append(" WHERE daccountclosuredate IS NOT NULL");
                // The firm number is appended as a bare number, so only dates from the logged-in
                // user's firm are listed.
                sbQuery.Append(" AND nfirmnumber  = " + user.FirmNumber);
                // Newest dates come first.
                sbQuery.Append(" ORDER BY daccountclosuredate desc");

                DbCommand _DbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                _DataSet = CurrentDatabase.ExecuteDataSet(_DbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return _DataSet.Tables[0];
        }

        /// <summary>
        /// Get Client Details For A/C Closure Report
        /// </summary>
        /// <param name="vAccountClosureParam"></param>
        /// <returns></returns>
        public DataTable getClientDetails(AccountClosureParam vAccountClosureParam)
        {
            DataSet _DataSet = null;
            StringBuilder vQuery = new StringBuilder();
            // Collects the values for the :pN placeholders that BuildInList writes into the text;
            // they are bound only after the whole query is built.
            List<string> vInValues = new List<string>();
            try
            {
                vQuery.Append("select vwclient.*, vwclient.cclientboid as Boid, vwclient.cclientname as CLIENTNAME, vwclient.cbranchcode as BRANCHCODE, ");

                // Joins the four trimmed address lines and the untrimmed pincode into one ADDRESS
                // column, with one space between each part.
                vQuery.Append("trim(cclientaddress1) || ' ' || trim(cclientaddress2) || ' ' || trim(cclientaddress3) || ' ' || trim(cclientaddress4) || ' ' || cclientpincode as ADDRESS ");

                // Every row must belong to the user's firm and carry client status 07, whatever
                // other filters are set.
                vQuery.Append(string.Format("from vwclient vwclient where vwclient.Nfirmnumber={0} And vwclient.cClientStatus = '07'", user.FirmNumber));//ADD the condition that status must be 07

                // A blank branch code means no branch filter.
                if (!string.IsNullOrWhiteSpace(vAccountClosureParam.BranchCode))
                    vQuery.Append(string.Format(" and vwclient.CBRANCHCODE='{0}' ", EscapeSql(vAccountClosureParam.BranchCode)));

                // The family code range is inclusive at both ends and applies only when both ends
                // are filled.
                if (!string.IsNullOrWhiteSpace(vAccountClosureParam.FromFamilyCode) && !string.IsNullOrWhiteSpace(vAccountClosureParam.ToFamilyCode))
                    vQuery.Append(string.Format(" and vwclient.CFAMILYCODE >='{0}' and vwclient.CFAMILYCODE <='{1}'", EscapeSql(vAccountClosureParam.FromFamilyCode), EscapeSql(vAccountClosureParam.ToFamilyCode)));



                // Only one client selector is applied, checked in this order: client code range,
                // then name range, then the UDS client list. When all five of those fields are
                // blank, the account opening date range is used instead. Both dates are written as
                // dd/MM/yyyy and read back by to_date with the same mask.
                if (!string.IsNullOrWhiteSpace(vAccountClosureParam.FromClientCode) && !string.IsNullOrWhiteSpace(vAccountClosureParam.ToClientCode))
                {
                    // Equal From and To codes become a single equality test instead of a range.
                    if (vAccountClosureParam.FromClientCode == vAccountClosureParam.ToClientCode)//Request is for a single client
                        vQuery.Append(string.Format(" and vwclient.Cclientboid ='{0}'", EscapeSql(vAccountClosureParam.ToClientCode)));
                    else if (!string.IsNullOrWhiteSpace(vAccountClosureParam.FromClientCode) && !string.IsNullOrWhiteSpace(vAccountClosureParam.ToClientCode))
                        vQuery.Append(string.Format(" and vwclient.Cclientboid >='{0}' and vwclient.Cclientboid <='{1}'", EscapeSql(vAccountClosureParam.FromClientCode), EscapeSql(vAccountClosureParam.ToClientCode)));
                }
                else if (!string.IsNullOrWhiteSpace(vAccountClosureParam.FromName) && !string.IsNullOrWhiteSpace(vAccountClosureParam.ToName))
                    vQuery.Append(string.Format(" and vwclient.CCLIENTNAME >='{0}' and vwclient.CCLIENTNAME <='{1}'", EscapeSql(vAccountClosureParam.FromName), EscapeSql(vAccountClosureParam.ToName)));
                else if (!string.IsNullOrWhiteSpace(vAccountClosureParam.UDSClients))
                    vQuery.Append(string.Format(" and vwclient.Cclientboid in ({0}) ", BuildInList(vInValues, vAccountClosureParam.UDSClients)));

                //Change the query if nothing is passed
                if ( string.IsNullOrWhiteSpace(vAccountClosureParam.FromClientCode) && string.IsNullOrWhiteSpace(vAccountClosureParam.ToClientCode) &&
                    string.IsNullOrWhiteSpace(vAccountClosureParam.FromName) && string.IsNullOrWhiteSpace(vAccountClosureParam.ToName) && string.IsNullOrWhiteSpace(vAccountClosureParam.UDSClients))
                    vQuery.Append(string.Format(" and vwclient.DACCOUNTOPENINGDATE >= to_date('{0}','dd/MM/yyyy') and vwclient.DACCOUNTOPENINGDATE <= to_date('{1}','dd/MM/yyyy')", string.Format("{0:dd/MM/yyyy}", vAccountClosureParam.FromDate), string.Format("{0:dd/MM/yyyy}", vAccountClosureParam.ToDate)));

                // For branch logins, the text from GetBranchQuery for the vwclient alias is
                // appended after all other conditions.
                if (user.IsBranchLogin)
                    vQuery.Append(GetBranchQuery("vwclient"));

                // The command is created from the finished text, and the collected values are
                // bound only after that.
                DbCommand _DbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(vQuery));
                // Binds value i as parameter p plus i, matching the :p placeholder BuildInList
                // wrote at the same index; vInValues must keep its order once the text is built.
                for (int i = 0; i < vInValues.Count; i++)
                    CurrentDatabase.AddInParameter(_DbCommand, "p" + i, DbType.String, vInValues[i]);
                _DataSet = CurrentDatabase.ExecuteDataSet(_DbCommand);
            }
            catch (Exception ex)
            {
                // The exception goes to Helper.SendException; this method does not rethrow it.
                Helper.SendException(ex);
            }
            return _DataSet.Tables[0];
        }

        /// <summary>
        /// Get Account Closure Details
        /// </summary>
        /// <param name="vAccountClosureParam"></param>
        /// <returns></returns>
        public DataTable getAccountClosureDetails(AccountClosureParam vAccountClosureParam)
        {
            DataSet _DataSet = null;
            try
            {
                StringBuilder vQuery = new StringBuilder();
                // Shared by both BuildInList calls below. The status list claims p0 onward first,
                // and any UDS client list continues the numbering after it.
                List<string> vInValues = new List<string>();

                // Besides the raw columns, the client ID, name and branch code appear again under
                // the fixed aliases Boid, CLIENTNAME and BRANCHCODE.
                vQuery.Append("select vwclient.cclientboid, vwclient.cclientboid as Boid, vwclient.cclientname as CLIENTNAME, vwclient.cbranchcode as BRANCHCODE, ");
                vQuery.Append("       vwclient.cclientname, Cforcorrflag,");
                vQuery.Append("  Cclientaddress1, ");
                vQuery.Append("  Cclientaddress2, ");
                vQuery.Append("  Cclientaddress3, ");
                vQuery.Append("  Cclientaddress4, ");
                vQuery.Append("  Cclientpincode, ");

                vQuery.Append(" Cclienttelephoneno, ");
                vQuery.Append("       ctaxdeductionstatus,  citpannumber,  ");
                vQuery.Append("       cforcorrphoneno, cemailaddress, vwclient.CDPINTERNALREFERENCENO,  ");
                // daccountclosuredate is also the column that the date-range fallback below
                // filters on.
                vQuery.Append("       cclientfaxno, vwclient.CSECONDHOLDERNAME, daccountclosuredate, vwclient.cthirdholdername, ");
                vQuery.Append("       cdpstatusdescription, vwclient.ccustomerstatus, cclientmobileno, ");
                vQuery.Append("       DACCOUNTOPENINGDATE, nFirmNumber, CUSTOMERSUBSTATUS, ccustomercategory, cforcorraddress1, ");
                vQuery.Append("       cforcorraddress2, cforcorraddress3, cforcorraddress4, cforcorrpincode, cforcorrfaxno, ");
                vQuery.Append("       cbankaccounttypedesc, CBANKACCOUNTNUMBER, cbankmicrcode, cbankname, cbankaddress1, ");
                vQuery.Append("       cbankaddress2, cbankaddress3, cbankaddress4, cbankpincode, csebirocregistrationno, ");
                vQuery.Append("       crbireferenceno, drbiapprovaldate, cnomineename, cnomineeaddress1, cnomineeaddress2, ");
                vQuery.Append("       cnomineeaddress3, cnomineeaddress4, cnomineepincode, cbranchcode,CLDCLIENTCODE,CCLIENTSTATUS,NCUSTOMERSTATUSCODE,CFORCORRFLAG, ");
                vQuery.Append(" CCUSTOMEROCCUPATIONTYPE,CAADHAARCARD,CSHAADHAARCARD,CTHAADHAARCARD,NAUTHORISEDSIGN,NSHAUTHORISEDSIGN,NTHAUTHORISEDSIGN, ");

                vQuery.Append(" NCUSTOMERSUBSTATUSCODE,NCUSTOMERCATEGORYCODE,");  
                vQuery.Append("       CBRANCHNAME,");                         
                vQuery.Append("       CSMSFLAG,");                             
                vQuery.Append("       CPOAFLAG,");                              
                vQuery.Append("       CMINOR,");                                
                vQuery.Append("       CLIENTDOB,");                             
                vQuery.Append("       NCUSTOMEROCCUPATION,");                   
                vQuery.Append("       CFAMILYNAME,");                           
                vQuery.Append("       CCORRESPONDINGBPID,");                      
                vQuery.Append("       CMAPIN,");                               
                vQuery.Append("       NBANKACCOUNTTYPE,");                      
                vQuery.Append("       CSHFATHERHUSBANDNAME,");                  
                vQuery.Append("       CCLIENTSHORTNAME,");                     
                vQuery.Append("       CFATHERHUSBANDNAME,");                     
                vQuery.Append("       CSTANDINGINSTRUCTION,");                   
                vQuery.Append("       CFAMILYCODE,");                            
                vQuery.Append("       CBENSTATUSCHANGEREASON,");                
                vQuery.Append("       CSHITPANNUMBER,");                        
                vQuery.Append("       CSHMAPIN,");                             
                vQuery.Append("       CSHMOBILENO,"); 
                vQuery.Append("       CSHSMSFLAG,");                           
                vQuery.Append("       CSHEMAIL,");                             
                vQuery.Append("       CTHFATHERHUSBANDNAME,");              
                vQuery.Append("       CTHITPANNUMBER,");                       
                vQuery.Append("       CTHMAPIN,");                             
                vQuery.Append("       CTHMOBILENO,");                          
                vQuery.Append("       CTHSMSFLAG,");                           
                vQuery.Append("       CTHEMAIL,");                             
                vQuery.Append("       CGUARDIANNAME,");                         
                vQuery.Append("       CGUARDIANADDRESS1,");                    
                vQuery.Append("       CGUARDIANADDRESS2,");                     
                vQuery.Append("       CGUARDIANADDRESS3,");                    
                vQuery.Append("       CGUARDIANADDRESS4,");                    
                vQuery.Append("       CGUARDIANPINCODE,");                    
                vQuery.Append("       DGUARDIANDOB,");                        
                vQuery.Append("       CMAKER,");                             
                vQuery.Append("       DNOMINEEMINORDOB,");                    
                vQuery.Append("       CSTATUSFLAG,");                        
                vQuery.Append("       CSPEEDEPASSUSER,");                     
                vQuery.Append("       CSPEEDESCUSER,");                        
                vQuery.Append("       DSPEEDEACTDATE,");                       
                vQuery.Append("       NBILLFREQUENCY,");  
                vQuery.Append("       COMITBILL,");                            
                vQuery.Append("       COMITTRANSACTIONSTATEMENT,");            
                vQuery.Append("       COMITBOHOLDINGSTATEMENT,");              
                vQuery.Append("       CBILLINGDESCRIPTION,");                   
                vQuery.Append("       CFINANCETRANSFER,");                      
                vQuery.Append("       NRATEOFINTEREST,");                       
                vQuery.Append("       NADVANCEAMOUNT,");                       
                vQuery.Append("       CFREEZEACCOUNT,");                       
                vQuery.Append("       CFREEZEREASON,");                     
                vQuery.Append("       NENTRYMETHOD,");                          
                vQuery.Append("       CNONOMINEE,");                            
                vQuery.Append("       CGROUPCODE,");                            
                vQuery.Append("       CIFSCCODE,");                            
                vQuery.Append("       CNOMINEEMINOR,");                       
                vQuery.Append("       CRGESS,");                              
                vQuery.Append("       CBSDA,");                                
                // The last column has no trailing comma because the next fragment starts the FROM
                // clause; any column added after it needs a comma here.
                vQuery.Append("       CCOMMODITYFLAG");  


                vQuery.Append("  From VwClient ");
                // Restricts rows to the user's firm.
                vQuery.Append(string.Format("Where nfirmnumber={0} ", user.FirmNumber));
                // Unlike getClientDetails, the accepted client statuses come from CDPCLIENTSTATUS
                // as a comma list. For example, 'X','Y' becomes in (:p0, :p1), bound to X and Y.
                vQuery.AppendFormat("   and VwClient.cclientstatus In ({0})", BuildInList(vInValues, vAccountClosureParam.CDPCLIENTSTATUS));

                // A blank branch code means no branch filter.
                if (!string.IsNullOrWhiteSpace(vAccountClosureParam.BranchCode))
                    vQuery.Append(string.Format("   And cbranchcode = '{0}' ", EscapeSql(vAccountClosureParam.BranchCode)));

                // The family range is inclusive and needs both ends.
                if (!string.IsNullOrWhiteSpace(vAccountClosureParam.FromFamilyCode) && !string.IsNullOrWhiteSpace(vAccountClosureParam.ToFamilyCode))
                    vQuery.Append(string.Format(" and CFAMILYCODE >='{0}' and CFAMILYCODE <='{1}'", EscapeSql(vAccountClosureParam.FromFamilyCode), EscapeSql(vAccountClosureParam.ToFamilyCode)));

                // Same selector order as getClientDetails. When the client codes, names and UDS
                // list are all blank, the fallback range filters on the closure date rather than
                // the opening date.
                if (!string.IsNullOrWhiteSpace(vAccountClosureParam.FromClientCode) && !string.IsNullOrWhiteSpace(vAccountClosureParam.ToClientCode))
                {
                    // Equal codes select one client by equality.
                    if (vAccountClosureParam.FromClientCode == vAccountClosureParam.ToClientCode)//Request is for a single client
                        vQuery.Append(string.Format(" and vwclient.cclientboid ='{0}'", EscapeSql(vAccountClosureParam.ToClientCode)));
                    else if (!string.IsNullOrWhiteSpace(vAccountClosureParam.FromClientCode) && !string.IsNullOrWhiteSpace(vAccountClosureParam.ToClientCode))
                        vQuery.Append(string.Format(" and vwclient.cclientboid >='{0}' and vwclient.cclientboid <='{1}'", EscapeSql(vAccountClosureParam.FromClientCode), EscapeSql(vAccountClosureParam.ToClientCode)));
                }
                else if (!string.IsNullOrWhiteSpace(vAccountClosureParam.FromName) && !string.IsNullOrWhiteSpace(vAccountClosureParam.ToName))
                    vQuery.Append(string.Format(" and vwclient.cclientname >='{0}' and vwclient.cclientname <='{1}'", EscapeSql(vAccountClosureParam.FromName), EscapeSql(vAccountClosureParam.ToName)));
                else if (!string.IsNullOrWhiteSpace(vAccountClosureParam.UDSClients))
                    vQuery.Append(string.Format(" and vwclient.Cclientboid in ({0}) ", BuildInList(vInValues, vAccountClosureParam.UDSClients)));

                //Change the query if nothing is passed
                if (string.IsNullOrWhiteSpace(vAccountClosureParam.FromClientCode) && string.IsNullOrWhiteSpace(vAccountClosureParam.ToClientCode)
                    && string.IsNullOrWhiteSpace(vAccountClosureParam.FromName) && string.IsNullOrWhiteSpace(vAccountClosureParam.ToName)
                    && string.IsNullOrWhiteSpace(vAccountClosureParam.UDSClients))
                    vQuery.Append(string.Format(" and daccountclosuredate >=to_date('{0}','dd/MM/yyyy') and daccountclosuredate <=to_date('{1}','dd/MM/yyyy')", string.Format("{0:dd/MM/yyyy}", vAccountClosureParam.FromDate), string.Format("{0:dd/MM/yyyy}", vAccountClosureParam.ToDate)));

                // Branch logins get the GetBranchQuery text for vwclient appended last.
                if (user.IsBranchLogin)
                    vQuery.Append(GetBranchQuery("vwclient"));

                DbCommand _DbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(vQuery));
                // Binds the status values and then any UDS values as p0, p1 and onward, in the
                // order BuildInList numbered them.
                for (int i = 0; i < vInValues.Count; i++)
                    CurrentDatabase.AddInParameter(_DbCommand, "p" + i, DbType.String, vInValues[i]);
                _DataSet = CurrentDatabase.ExecuteDataSet(_DbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // Callers receive the first table of the DataSet.
            return _DataSet.Tables[0];
        }
    }
}
