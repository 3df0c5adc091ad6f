/*
 * Lists instruction status rows for a firm through one stored procedure, with each filter sent as
 * its own input parameter. Two nested enums fix the instruction kind and the status, and their
 * member names become the strings the procedure receives. OraConnection is typed as object and is
 * cast to Database on every call, so it must hold a Database before InstructionsStatus runs.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Reports
{
    /// <summary>
    /// The status of the instructions executed in a period: of a kind of instruction, by slip ("R") or by
    /// transaction ("T"), in a state, limited by branch, region, slip, settlement, client and maker ranges.
    /// Runs on OraConnection (the caller's Database, handed in as an object); a failure comes back in the
    /// message.
    /// </summary>
    public class APC_InstructionsStatus
    {
        /// <summary>
        /// Each member is sent by its name, so PLEDGE_CONF goes out as "PLEDGE_CONF". Renaming a
        /// member changes what the procedure is asked for.
        /// </summary>
        public enum InstructionTypeOrderNoType
        {
            BOTH,
            CONF_OFF,
            CONF_ON,
            OFFMKTDELIVERY,
            OFFMKTRECEIPT,
            ONMKTDELIVERY,
            PLEDGE,
            PLEDGE_CONF,
            PLEDGE_SETLMT,
            REPLEDGE_CONF,
            REPLEDGE_SETLMT
        }

        /// <summary>
        /// Sent by name like the instruction kind, so ALL goes out as "ALL".
        /// </summary>
        public enum InstructionsStatusType
        {
            ALL,
            BOTH,
            COMISSION_INVOCATION,
            COMISSION_SETTLEMENT,
            EXECUTED,
            EXPIRED,
            NOTEXECUTED
        }

        /// <summary>
        /// Holds the Database the report runs on. Any other type stored here makes the cast in
        /// InstructionsStatus throw.
        /// </summary>
        public object OraConnection { get; set; }

        public DataTable InstructionsStatus(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromExecutionDate,
                                            DateTime ToExecutionDate, InstructionTypeOrderNoType InstructionType, string SlipOrTransaction,
                                            InstructionsStatusType StatusType, string BranchCode, string RegionCode, string FromSlipNo, string ToSlipNo,
                                            string SettlementNo, string FromClientCode, string ToClientCode, string Maker, string FiredFrom,
                                            ref string ErrorMessage)
        {
            // A null OraConnection passes this cast as null and then fails on the next line.
            Database vDatabase = (Database)OraConnection;
            DbCommand dbCommand = vDatabase.GetStoredProcCommand("dpnsdl.sp_instructionsstatus");
            vDatabase.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            vDatabase.AddInParameter(dbCommand, "idfromexecutiondate", DbType.Date, FromExecutionDate);
            vDatabase.AddInParameter(dbCommand, "idtoexecutiondate", DbType.Date, ToExecutionDate);
            // ToString gives the member name, not its number, so the parameter receives text such
            // as "OFFMKTRECEIPT".
            vDatabase.AddInParameter(dbCommand, "icinstructiontype", DbType.AnsiString, InstructionType.ToString());
            // Passed through unchanged, because nothing here checks for "R" or "T".
            vDatabase.AddInParameter(dbCommand, "icsliportransaction", DbType.AnsiString, SlipOrTransaction);
            vDatabase.AddInParameter(dbCommand, "icstatustype", DbType.AnsiString, StatusType.ToString());
            vDatabase.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            vDatabase.AddInParameter(dbCommand, "icregioncode", DbType.AnsiString, RegionCode);
            vDatabase.AddInParameter(dbCommand, "icfromslipno", DbType.AnsiString, FromSlipNo);
            vDatabase.AddInParameter(dbCommand, "ictoslipno", DbType.AnsiString, ToSlipNo);
            vDatabase.AddInParameter(dbCommand, "icsettlementno", DbType.AnsiString, SettlementNo);
            vDatabase.AddInParameter(dbCommand, "icfromclientcode", DbType.AnsiString, FromClientCode);
            vDatabase.AddInParameter(dbCommand, "ictoclientcode", DbType.AnsiString, ToClientCode);
            vDatabase.AddInParameter(dbCommand, "icmaker", DbType.AnsiString, Maker);
            vDatabase.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            // The ref ErrorMessage is handed on as out, so whatever the caller put in it is always
            // overwritten.
            return OraProcedure.ExecuteTable(vDatabase, dbCommand, "cur_out_instructionsstatus", out ErrorMessage);
        }
    }
}
