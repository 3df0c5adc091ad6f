/*
 * Serves the verification step for pledge requests: it lists saved pledge lines for review, lists
 * pending pledge dates, and passes verify, re-verify and reject actions to stored procedures.
 * getPledgeList first reads the latest market-rate date, then uses it to price each ISIN in its
 * grid query. Its pledge type chooses between lines awaiting verification (status A) and lines
 * flagged for re-verification (status V with Creverify Y). The action methods share one pattern:
 * build a stored-procedure command with a 5000-character oresult output, run it through
 * Helper.BeginTran and return that output trimmed. Every query and procedure call is scoped to the
 * firm number of the user given to the constructor.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Text;


namespace DataAccessLayer.Transactions
{
    using Model.Transactions;
    using Model.User;
    using Model.Settings;

    public sealed class dalPledgeVerify : DALBase
    { 
        //Constructor
        public dalPledgeVerify(modUsers oUser)
            : base(oUser)
        { }

        /// <summary>
        /// Gets Pledge List as on date basis.
        /// </summary>
        /// <param name="InstructionAction">The instruction action.</param>
        /// <param name="date">The date.</param>
        /// <param name="PledgeType">Type of the pledge.</param>
        /// <param name="currDPID">The curr DPID.</param>
        /// <returns></returns>
        public DataTable getPledgeList(string InstructionAction, DateTime? date, Pledge PledgeType, string currDPID)
        {
            DataSet DS = null;
            StringBuilder sbQuery = new StringBuilder();
            try
            {
                // The latest Dmarketrateason is read first because the grid query prices every
                // ISIN at that date.
                sbQuery.Append("Select Max(Dmarketrateason) As Dmarketrateason From MV_MarketDate ");
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                DS = CurrentDatabase.ExecuteDataSet(dbCommand);

                // An aggregate with no GROUP BY returns a single row, so row 0 holds the date.
                DateTime _MarkRateDate = DS.Tables[0].Rows[0].Field<DateTime>("Dmarketrateason");

                // The DataSet and the builder are reset so that the grid query starts from empty
                // text.
                DS = new DataSet();
                sbQuery.Clear();
                DateTime vDate = new DateTime();
                string vTag = string.Empty;
                //Data To Be Shown in Grid

                sbQuery.Append("SELECT Nserialno, Ddateofpledge, Cpledgorboid, Cpledgeedpid, Cpledgeeclientid, ");
                sbQuery.Append("Decode(Cinstructiontype, 'P', 'Pledge', 'Hypothecation') AS Cinstructiontype, ");
                sbQuery.Append("Clockindescription, Dpledgereleasedate, Dlockindate, Cisincode, Nquantity, 'N' AS Cverify, ");
                sbQuery.Append("Dpnsdl.Fnchkvalue('BranchCode', Nfirmnumber, Cpledgorboid) As Cbranchcode, Dpnsdl.Fnchkvalue('BranchName', Nfirmnumber, Cpledgorboid) As Cbranchname, ");
                sbQuery.Append("Dpnsdl.Fnchkvalue('FamilyCode', Nfirmnumber, Cpledgorboid) As Cfamilycode, Dpnsdl.Fnchkvalue('FamilyName', Nfirmnumber, Cpledgorboid) As Cfamilyname, ");
                sbQuery.Append("Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cpledgorboid) AS Clientname,ntransaction,nsubtransaction, ");
                sbQuery.Append("Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname, Cagreementno, Cmaker, Cchecker, ");
                sbQuery.Append("Norderrefno,Dpnsdl.Fn_Chkent(Nfirmnumber, 4, Cpledgeedpid) AS DPCMName, ");
                // currDPID decides whether the other client's name is shown. When the pledgee DP
                // equals it, the pledgee client id is looked up as a client of this firm;
                // otherwise an empty string is returned.
                sbQuery.Append(" decode(Cpledgeedpid,:currDPID,Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cpledgeeclientid),'') as Cotherclientname ");
                // The row id is returned as cRowid so that each line can be addressed
                // individually.
                sbQuery.Append(" ,Tblpledgedtl.Rowid as cRowid ,tblpledgedtl.nfiletype,creverify, ");
                // The market-rate date read above is written into the SQL text as dd/MM/yyyy for
                // Fn_Billmarketrate.
                sbQuery.AppendFormat("'W' as CSLIPBOOKTAG, dpnsdl.Fn_Billmarketrate(Cisincode,'{0:dd/MM/yyyy}',Nfirmnumber,'') as Nmarketrate ",_MarkRateDate);
                // nvl maps a missing lock-in code to 0. Lines without a lock-in code then join the
                // lock-in row with code 0 instead of dropping out of the join.
                sbQuery.Append(" FROM Tblpledgedtl, Tbllockincode WHERE nvl(Tblpledgedtl.Nlockincode,0) = Tbllockincode.Nlockincode AND ");
                sbQuery.AppendFormat(" Nfirmnumber={0} ", user.FirmNumber);
                // Verify lists lines already in status V that are flagged for re-verification. Any
                // other pledge type lists lines still in status A.
                if (PledgeType == Pledge.Verify)
                    sbQuery.Append(" AND Cstatusflag = 'V' And Creverify = 'Y' ");
                else
                    sbQuery.Append(" AND Cstatusflag = 'A' ");
                // The :fileType placeholder is bound from the InstructionAction argument.
                sbQuery.Append(" AND nfiletype= :fileType ");
                // Without a date, lines from every transaction date are returned. With one, the
                // date goes into the text as a dd/MM/yyyy literal.
                if (date.HasValue)
                {
                    vDate = date.Value;
                    sbQuery.Append(string.Format(" AND Dtransactiondate = to_date('{0}','dd/MM/yyyy') ", vDate.ToString("dd/MM/yyyy")));
                }


                // Lines are sorted by serial, then transaction, then sub-transaction, so each
                // slip's lines stay together.
                sbQuery.Append(" order by Nserialno,ntransaction,nsubtransaction ");

                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                // Null arguments are bound as DBNull rather than being left unset.
                CurrentDatabase.AddInParameter(cmd, "currDPID", DbType.AnsiString, (object)currDPID ?? DBNull.Value);
                CurrentDatabase.AddInParameter(cmd, "fileType", DbType.AnsiString, (object)InstructionAction ?? DBNull.Value);
                DS = CurrentDatabase.ExecuteDataSet(cmd);

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return DS.Tables[0];
        }

        /// <summary>
        /// Gets the pledge date.
        /// </summary>
        /// <returns></returns>
        public DataTable getPledgeDate()
        {
            DataSet DS = null;
            StringBuilder sbQuery = new StringBuilder();
            try
            {

                // Returns each distinct pair of pledge date and file type among status A lines,
                // earliest date first. Unlike getPledgeList, the lock-in join has no nvl here, so
                // lines without a lock-in code are not counted.
                sbQuery.Append("SELECT Ddateofpledge,Nfiletype ");
                sbQuery.Append("FROM Tblpledgedtl, Tbllockincode ");
                sbQuery.Append("WHERE Tblpledgedtl.Nlockincode = Tbllockincode.Nlockincode ");
                sbQuery.Append(string.Format(" AND Nfirmnumber= {0} AND Cstatusflag = 'A' group by Ddateofpledge,Nfiletype ", user.FirmNumber));
                sbQuery.Append(" order by Ddateofpledge ");

                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                DS = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return DS.Tables[0];
        }

        /// <summary>
        /// Gets the verify pledge result.
        /// </summary>
        /// <param name="Filename">The filename.</param>
        /// <param name="Tag">The tag.</param>
        /// <param name="PledgeType">Type of the pledge.</param>
        /// <returns></returns>
        public string GetVerifyPledgeResult(string Filename, string Tag, Pledge PledgeType)
        {
            DbCommand cmd = null;
            string Result = string.Empty;
            try
            {
                // Pledge.Pledge runs the verify procedure, and every other pledge type runs the
                // re-verify procedure.
                if (PledgeType == Pledge.Pledge)
                    cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Pledgesetupverify");
                else
                    cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_pledgesetupreverify");

                CurrentDatabase.AddOutParameter(cmd, "oresult", DbType.AnsiString, 5000);
                // Tag is passed through unchanged as the procedure's action code.
                CurrentDatabase.AddInParameter(cmd, "imuact", DbType.AnsiString, Tag);
                CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "icfilename", DbType.AnsiString, Filename);
                CurrentDatabase.AddInParameter(cmd, "icfiledirectory", DbType.AnsiString,user.DBFileDirectory);
              
                // The callback reads oresult back from the command, so the trimmed text returned
                // is the procedure's own reply.
                Result = Helper.BeginTran(CurrentDatabase, cmd, () => 
                {
                    Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "oresult"));
                    return Result;
                });
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return Result.Trim();
        }

        /// <summary>
        /// Gets the pledge reject list.
        /// </summary>
        /// <param name="vEntryDate">The v entry date.</param>
        /// <returns></returns>
        public DataTable getPledgeRejectList(DateTime vEntryDate)
        {
            DataSet DS = null;
            StringBuilder sbQuery = new StringBuilder();
            try
            {
                string vTag = string.Empty;
                // Each date is formatted as DD/MM/YYYY text prefixed with Chr(160), a non-breaking
                // space, so the column comes back as a string rather than a date. The tabs are
                // only whitespace in the SQL.
                sbQuery.Append("\t Select Nserialno, Chr(160) || To_Char(Ddateofpledge, 'DD/MM/YYYY') as Ddateofpledge, Cpledgorboid, Cpledgeedpid,\t");
                sbQuery.Append("\t       Cpledgeeclientid,Dtransactiondate,\t");
                sbQuery.Append("\t       Decode(Cinstructiontype, 'P', 'Pledge', 'Hypothecation') AS Cinstructiontype,\t");
                sbQuery.Append("\t       Clockindescription, Chr(160) || To_Char(Dpledgereleasedate, 'DD/MM/YYYY') as Dpledgereleasedate,\t");
                sbQuery.Append("\t       Chr(160) || To_Char(Dlockindate, 'DD/MM/YYYY') as Dlockindate, Cisincode, Nquantity, 'N' AS Cverify,\t");
                sbQuery.Append("\t       Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cpledgorboid) AS Clientname,\t");
                sbQuery.Append("\t       Dpnsdl.Fnchkvalue('Isin', Nfirmnumber, Cisincode) AS Isinname, Cagreementno, Cmaker, Cchecker\t");
                sbQuery.Append("\t  From Tblpledgedtl, Tbllockincode\t");
                sbQuery.Append(string.Format("\t Where Tblpledgedtl.Nlockincode = Tbllockincode.Nlockincode And Nfirmnumber = {0} And\t",user.FirmNumber));
                // The entry date is written into the text as a dd/MMM/yyyy literal and compared
                // with Dtransactiondate. Only lines still in status A are listed, in serial order.
                sbQuery.Append(string.Format("\t       Dtransactiondate = '{0:dd/MMM/yyyy}'  AND Cstatusflag = 'A'\t",vEntryDate));
                sbQuery.Append("\t ORDER BY Nserialno\t");

                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
                DS = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return DS.Tables[0];
        }

        public string SavePledgeReject(string vAction, string vFilename)
        {
            DbCommand cmd = null;
         
            string Result = string.Empty;

            // The command is created before the try block, together with its target procedure.
            cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Pledgesetupreject");
            try
            {
                CurrentDatabase.AddOutParameter(cmd, "oresult", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "Imuact", DbType.AnsiString, "I");
                CurrentDatabase.AddInParameter(cmd, "Infirmnumber", DbType.AnsiString, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "Icfilename", DbType.AnsiString, vFilename);
                CurrentDatabase.AddInParameter(cmd, "Icfiledirectory", DbType.AnsiString, user.DBFileDirectory);
             

                // As in GetVerifyPledgeResult, the callback reads oresult back from the command,
                // and the procedure's reply is returned trimmed.
                Result = Helper.BeginTran(CurrentDatabase, cmd, () =>
                {
                    Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "oresult"));
                    return Result;
                });
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return Result.Trim();
        }


    }//end of class
}//end of namespace
