/*
 * Reads and writes pledge request data for the firm of the user passed to the constructor, using
 * Enterprise Library database commands. Each lookup method builds one SQL statement filtered by
 * that firm number and returns the first table of the result. The slip-number checks bind the slip
 * from modPledgeRequest as a named parameter. savePledgeRequest sends the whole request to a
 * stored procedure through Helper.BeginTran and returns the procedure's text reply, trimmed. A
 * static section appends exception details to a dated text file in an Error folder under the
 * application's base directory, creating the folder and the file when they are absent.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.IO;

namespace DataAccessLayer.Transactions
{
    using Model.Transactions;
    using Model.User;

    /// <summary>
    /// pledge Request process class.
    /// </summary>
    public sealed class dalPledgeRequest : DALBase
    {
        //Constructor
        public dalPledgeRequest(modUsers oUser)
            : base(oUser)
        { }

        /// <summary>
        /// Get Series Number
        /// </summary>
        /// <param name="vmodPledgeRequest"></param>
        /// <returns></returns>
        public DataTable getSerialNo(modPledgeRequest vmodPledgeRequest)
        {
            DataSet DS = null;
            string sqlCommand = string.Empty;
            try
            {
                // COUNT(*) with no GROUP BY returns exactly one row with one column. The caller
                // therefore gets the number of 'W' serial records for this firm that match the
                // slip: for example 0 when the slip is not recorded and 1 when it is.
                sqlCommand = "SELECT COUNT(*) FROM dpnsdl.TBLSERIALNO WHERE Nfirmnumber = " + user.FirmNumber + " " +
                             " AND Nserialno = :slipNo AND Cslipbooktag = 'W'";

                DbCommand myCommand = CurrentDatabase.GetSqlStringCommand(sqlCommand);
                // The :slipNo placeholder is bound here as a 64-bit integer, so the slip number is
                // passed as a parameter value and is not part of the SQL text.
                CurrentDatabase.AddInParameter(myCommand, "slipNo", DbType.Int64, vmodPledgeRequest.NSLIPNO);
                DS = CurrentDatabase.ExecuteDataSet(myCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return DS.Tables[0];
        }

        /// <summary>
        /// Get Serial Is Stop
        /// </summary>
        /// <param name="vmodPledgeRequest"></param>
        /// <returns></returns>
        public DataTable getSerialIsStop(modPledgeRequest vmodPledgeRequest)
        {
            DataSet DS = null;
            string sqlCommand = string.Empty;
            try
            {
                // Returns the remarks of each stop range for this firm whose start and end numbers
                // enclose the slip, inclusive at both ends. For example, a range 1000 to 1099
                // matches slips 1000, 1050 and 1099. An empty table means no stop range covers the
                // slip. TRIM lets tags stored with padding still equal 'W'.
                sqlCommand = "SELECT Cremarks FROM dpnsdl.TBLCLIENTCHQSTOPDETAILS WHERE Nfirmnumber = " + user.FirmNumber +
                             " AND :slipNo BETWEEN Nstartchequeno AND Nendchequeno" +
                             " AND TRIM(Cslipbooktag) = 'W'";

                DbCommand myCommand = CurrentDatabase.GetSqlStringCommand(sqlCommand);
                CurrentDatabase.AddInParameter(myCommand, "slipNo", DbType.Int64, vmodPledgeRequest.NSLIPNO);
                DS = CurrentDatabase.ExecuteDataSet(myCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return DS.Tables[0];
        }

        /// <summary>
        /// Used to get Serial details
        /// </summary>
        /// <param name="vmodPledgeRequest">modPledgeRequest</param>
        /// <returns>DataTable</returns>
        public DataTable getSerialDetail(modPledgeRequest vmodPledgeRequest)
        {
            string sqlCommand = string.Empty;
            DataSet DS = null;
            try
            {
                if (vmodPledgeRequest.CACTION == "I")
                {
                    // Joins the slip-book table to client details on firm and BO id. A book covers
                    // Nstartchequeno through Nstartchequeno + Ntotalcheques - 1: with start 1000
                    // and 50 slips that is 1000 to 1049, so slip 1049 matches and 1050 does not.
                    // Client name, dormancy and status are each looked up per client through
                    // Fnchkvalue.
                    sqlCommand = @"SELECT Tblclientchq.Cclientboid,
                      Dpnsdl.Fnchkvalue('Clmast', Tblclientchq.Nfirmnumber, Tblclientchq.Cclientboid) AS Cclientname,
                      Ncustomerstatuscode,
                      Dpnsdl.Fnchkvalue('Dormant', Tblclientchq.Nfirmnumber, Tblclientchq.Cclientboid)  AS Dormant,
                      Dpnsdl.Fnchkvalue('ClStatus', Tblclientchq.Nfirmnumber, Tblclientchq.Cclientboid) AS ClientStatus
                    FROM Tblclientchq,
                      Tblcldetails
                    WHERE Tblclientchq.Nfirmnumber          = " + user.FirmNumber + @" 
                    AND Tblclientchq.Nfirmnumber            = Tblcldetails.Nfirmnumber
                    AND Tblclientchq.Cclientboid            = Tblcldetails.Cclientboid
                    AND Nstartchequeno                     <= :slipFrom
                    AND Nstartchequeno + Ntotalcheques - 1 >= :slipTo
                    AND Tblclientchq.Cslipbooktag           = 'W'";
                }


                if (vmodPledgeRequest.CACTION == "U")
                {
                    // Only lines with status A or E are returned, ordered by transaction and then
                    // sub-transaction so each slip's lines come back in entry order. Decode maps
                    // instruction type P to 0 and every other value to 1.
                    sqlCommand = @"SELECT Ntransaction, Nsubtransaction, Nserialno, Dtransactiondate,
                               Decode(Cinstructiontype, 'P', 0, 1) AS Instructiontype, Cpledgorboid,
                               TRIM(Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cpledgorboid)) AS cPledgorname, Cpledgeedpid,
                               Cpledgeeclientid, Ddateofpledge, Dpledgereleasedate, Cagreementno, Nlockincode, Dlockindate,
                               Cstatusflag,Cisincode, TRIM(Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode)) AS CIsinname,Nquantity
                          FROM Tblpledgedtl
                         WHERE Nfirmnumber = " + user.FirmNumber +
                                 @"
                            AND cstatusflag  in ( 'A' ,'E') AND Nserialno = :slipNo
                         ORDER BY Ntransaction, Nsubtransaction";
                }

                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(sqlCommand);
                if (vmodPledgeRequest.CACTION == "I")
                {
                    // Both ends of the range get the same slip number, so the range test reduces
                    // to the single slip lying inside one book.
                    CurrentDatabase.AddInParameter(cmd, "slipFrom", DbType.Int64, vmodPledgeRequest.NSLIPNO);
                    CurrentDatabase.AddInParameter(cmd, "slipTo", DbType.Int64, vmodPledgeRequest.NSLIPNO);
                }
                else if (vmodPledgeRequest.CACTION == "U")
                {
                    CurrentDatabase.AddInParameter(cmd, "slipNo", DbType.Int64, vmodPledgeRequest.NSLIPNO);
                }
                DS = CurrentDatabase.ExecuteDataSet(cmd);


            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return DS.Tables[0];
        }

        /// <summary>
        /// Gets the open pledge requests of a file type.
        /// </summary>
        /// <param name="vFileType">The file type.</param>
        /// <returns>DataTable</returns>
        public DataTable getAllPledgeRequest(int vFileType)
        {
            string sqlCommand = string.Empty;
            DataSet DS = null;
            try
            {
                // distinct collapses the per-ISIN lines of one request into one row for each
                // combination of pledgor, transaction date, serial, pledgee DP, pledgee client,
                // agreement and status. Only requests in status A or E of the given file type are
                // included. The embedded line break is only whitespace in the SQL.
                sqlCommand = @"SELECT distinct CPLEDGORBOID, DTRANSACTIONDATE, NSERIALNO,Cpledgeedpid,Cpledgeeclientid,Cagreementno,cstatusflag
                          FROM tblpledgedtl
                         WHERE cstatusflag  in ( 'A' ,'E')
                         And nfiletype = " + vFileType + "\r\n                         And Nfirmnumber = " + user.FirmNumber;

                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(sqlCommand);
                DS = CurrentDatabase.ExecuteDataSet(cmd);


            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return DS.Tables[0];
        }

        /// <summary>
        /// Gets the pledgee DP ids and names.
        /// </summary>
        /// <param name="vmodPledgeRequest">modPledgeRequest</param>
        /// <returns>DataTable</returns>
        public DataTable getPledgeeDPName(modPledgeRequest vmodPledgeRequest)
        {
            string sqlCommand = string.Empty;
            DataSet DS = null;
            string DPName = string.Empty;
            try
            {
                // Lists every pledgee DP id and name from tblbpmast, with no firm filter.
                sqlCommand = "Select cbpid,cbpname From tblbpmast ";

                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(sqlCommand);
                DS = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return DS.Tables[0];
        }

        /// <summary>
        /// Gets all client boids.
        /// </summary>
        /// <returns></returns>
        public DataTable getAllBoid()
        {
            string sqlCommand = string.Empty;
            DataSet DS = null;
            try
            {
                // Joins each client to its DP status row so that the status comes back as a
                // description rather than a code.
                sqlCommand = "SELECT CCLIENTBOID,cclientname, cdpstatusdescription FROM tblclmast, tbldpstatus " +
                             "WHERE tblclmast.cclientstatus = tbldpstatus.cdpstatus And nFirmnumber = " + user.FirmNumber;


                // For branch logins, the clause returned by GetBranchQuery for Tblclmast is
                // appended after the firm filter.
                if (user.IsBranchLogin)
                    sqlCommand += GetBranchQuery("Tblclmast");

                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(sqlCommand);
                DS = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return DS.Tables[0];
        }

        /// <summary>
        /// Saves the pledge request.
        /// </summary>
        /// <param name="vmodPledgeRequest">The vmod pledge request.</param>
        /// <returns></returns>
        public string savePledgeRequest(modPledgeRequest vmodPledgeRequest)
        {
            string Result = string.Empty;
            string steps = string.Empty;
            try
            {

                // All request fields, together with the firm number and the user's file directory,
                // go to a single stored procedure.
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_PLEDGESETUP");

                // Oresult carries the procedure's reply text, sized for up to 5000 characters.
                // This reply, after trimming, is the method's return value.
                CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
                // The action code from the request is passed through unchanged as Imuact.
                CurrentDatabase.AddInParameter(cmd, "Imuact", DbType.AnsiString, vmodPledgeRequest.CACTION);
                CurrentDatabase.AddInParameter(cmd, "Infirmnumber", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "Intransaction", DbType.Int32, vmodPledgeRequest.NTRANSACTION);
                CurrentDatabase.AddInParameter(cmd, "Inserialno", DbType.Int64, vmodPledgeRequest.NSLIPNO);
                CurrentDatabase.AddInParameter(cmd, "Icinstructiontype", DbType.AnsiString, vmodPledgeRequest.CINSTRUCTIONTYPE);
                CurrentDatabase.AddInParameter(cmd, "Icpledgorboid", DbType.AnsiString, vmodPledgeRequest.CCLIENTBOID);
                CurrentDatabase.AddInParameter(cmd, "Icpledgeedpid", DbType.AnsiString, vmodPledgeRequest.CPLEDGEEDPID);
                CurrentDatabase.AddInParameter(cmd, "Icpledgeeclientid", DbType.AnsiString, vmodPledgeRequest.CPLEDGEECLIENTID);
                CurrentDatabase.AddInParameter(cmd, "Icagreementno", DbType.AnsiString, vmodPledgeRequest.CAGREEMENTNO);
                // Dates are sent as dd/MM/yyyy strings, day first, rather than as date parameters.
                CurrentDatabase.AddInParameter(cmd, "Idtransactiondate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodPledgeRequest.DTRANSACTIONDATE));
                CurrentDatabase.AddInParameter(cmd, "Iddateofpledge", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodPledgeRequest.DDATEOFPLEDGE));
                CurrentDatabase.AddInParameter(cmd, "Idpledgereleasedate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodPledgeRequest.DPLEDGERELEASEDATE));
                CurrentDatabase.AddInParameter(cmd, "Inlockincode", DbType.Int32, vmodPledgeRequest.NLOCKINCODE);
                // A missing lock-in date is sent as a single space instead of a formatted date, so
                // the Idlockindate parameter is present in both cases.
                if (vmodPledgeRequest.DLOCKINDATE.HasValue)
                    CurrentDatabase.AddInParameter(cmd, "Idlockindate", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", vmodPledgeRequest.DLOCKINDATE));
                else
                    CurrentDatabase.AddInParameter(cmd, "Idlockindate", DbType.AnsiString, " ");
                CurrentDatabase.AddInParameter(cmd, "Icfilename", DbType.AnsiString, vmodPledgeRequest.CFILENAME);
                // The file directory comes from the logged-in user, not from the request.
                CurrentDatabase.AddInParameter(cmd, "Icfiledirectory", DbType.AnsiString, user.DBFileDirectory);

                steps = "dalstep1";
                // The callback reads Oresult back from the command, so the value it returns is
                // whatever the procedure wrote. Whatever BeginTran returns is then kept as the
                // result.
                Result = Helper.BeginTran(CurrentDatabase, cmd, () =>
                    {
                        Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                        steps = "dalstep2";
                        return Result;
                    });
                steps = "dalstep3";

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // Trim strips surrounding whitespace from the procedure's reply before it reaches the
            // caller.
            return Result.Trim();
        }
        #region Error Logging
        /// <summary>
        /// Shared by every call of WriteErrorLog. Each call assigns a new writer to it and closes
        /// that writer after writing.
        /// </summary>
        static StreamWriter sw = null;

        /// <summary>
        /// Appends one block to the day's log file, in this order: exception source, the caller's
        /// text under a second Source label, the declaring type and name of the failing method, the
        /// current date and time, the message, the stack trace, and a separator line. Returns true
        /// once the block is flushed and closed, and false if any step throws, such as an exception
        /// that has no Source or TargetSite.
        /// </summary>
        public static bool WriteErrorLog(Exception objException, string str)
        {
            string path;
            bool bFlag = false;
            string sWriteString = string.Empty;
            try
            {
                path = getLogFilePath();
                // The second argument, true, opens the file for append, so earlier entries from
                // the same day are kept.
                sw = new StreamWriter(path, true);

                sw.WriteLine(string.Format("Source        : {0}", objException.Source.Trim()));
                sw.WriteLine(string.Format("Source        : {0}", str));
                sw.WriteLine(string.Format("Source Name   : {0}", objException.TargetSite.DeclaringType.FullName.Trim()));
                sw.WriteLine(string.Format("Method        : {0}", objException.TargetSite.Name));
                sw.WriteLine(string.Format("Date          : {0}", System.DateTime.Now.ToShortDateString()));
                sw.WriteLine(string.Format("Time          : {0}", System.DateTime.Now.ToLongTimeString()));
                sw.WriteLine(string.Format("Error         : {0}", objException.Message));
                sw.WriteLine(string.Format("Stack Trace   : {0}", objException.StackTrace.Trim()));
                sw.WriteLine("^^-------------------------------------------------------------------^^");
                sw.Flush();
                sw.Close();

                bFlag = true;
            }
            catch (Exception)
            {
                bFlag = false;
            }

            return bFlag;
        }
        private static string getLogFilePath()
        {
            string Path = string.Empty;
            // Logs live in an Error folder under the application's base directory. The folder is
            // created when absent, and then both branches resolve the file name the same way.
            string DeptAPP = AppDomain.CurrentDomain.BaseDirectory + "Error\\";

            if (Directory.Exists(DeptAPP))
            {
                return getLogFileName(DeptAPP);
            }
            else
            {
                Directory.CreateDirectory(DeptAPP);
                return getLogFileName(DeptAPP);
            }
        }

        #region PathName
        private static string getLogFileName(string DirectoryPath)
        {
            try
            {
                // The file is named after the current day as dd-MMM-yyyy (day, abbreviated month
                // name, four-digit year), so every call on the same day writes to the same file.
                string strDate = string.Format("{0}{1:dd-MMM-yyyy}.txt", DirectoryPath, DateTime.Now);
                // An empty file is created and closed straight away when none exists yet. The
                // caller then only has to open it for append.
                if (!File.Exists(strDate))
                {
                    FileStream fs = new FileStream(strDate, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                    fs.Close();
                }
                return strDate;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #endregion
    }//end of class
}//end of namespace
