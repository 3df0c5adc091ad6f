/*
 * One call on the dpnsdl password-mailer procedure through the Enterprise Library Database in
 * OraConnection, returning the procedure's ref cursor as a table. Six booleans that choose what a
 * password is built from, plus ResetPassword, become Y or N text flags. The date window and the
 * branch, family, group, named-client and client-code ranges pass through unchanged, and the
 * message from OraProcedure.ExecuteTable lands in ErrorMessage.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The clients whose internet passwords are mailed, each with the password made of what the flags
    /// name (client code, DP internal reference, PAN, lower or upper case letters, digits), new ones
    /// if ResetPassword. Runs on OraConnection.
    /// </summary>
    public class APC_ClientPasswordMailer
    {
        /// <summary>
        /// Must be set before ClientPasswordMailer runs, since the first step asks it for the
        /// command.
        /// </summary>
        public Database OraConnection { get; set; }

        /// <summary>
        /// Every bool parameter ends up as a one-letter flag and every string goes through as typed
        /// text, so an empty range string is sent as it stands rather than dropped.
        /// </summary>
        public DataTable ClientPasswordMailer(string LoginName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                              bool ClientCode, bool DPInternalRefNo, bool PANNo, bool LowerCaseAlpha, bool NumericChars,
                                              bool UpperCaseAlpha, string BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode,
                                              string UDSClients, string FromClientName, string ToClientName, string FromClientCode,
                                              string ToClientCode, bool ResetPassword, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_clientpasswordmailer");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            // Both ends of the window go as DbType.Date, so only the date part of FromDate and
            // ToDate is meant for the procedure.
            OraConnection.AddInParameter(dbCommand, "idfromdate", DbType.Date, FromDate);
            OraConnection.AddInParameter(dbCommand, "idtodate", DbType.Date, ToDate);
            // The six password-content flags follow one pattern: true becomes Y and false becomes
            // N. For example, ClientCode false with PANNo true sends N and Y.
            OraConnection.AddInParameter(dbCommand, "icclientcode", DbType.AnsiString, ClientCode ? "Y" : "N");
            OraConnection.AddInParameter(dbCommand, "icdpinternalrefno", DbType.AnsiString, DPInternalRefNo ? "Y" : "N");
            OraConnection.AddInParameter(dbCommand, "icpanno", DbType.AnsiString, PANNo ? "Y" : "N");
            OraConnection.AddInParameter(dbCommand, "iclowercasealpha", DbType.AnsiString, LowerCaseAlpha ? "Y" : "N");
            OraConnection.AddInParameter(dbCommand, "icnumericchars", DbType.AnsiString, NumericChars ? "Y" : "N");
            OraConnection.AddInParameter(dbCommand, "icuppercasealpha", DbType.AnsiString, UpperCaseAlpha ? "Y" : "N");
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icfromfamilycode", DbType.AnsiString, FromFamilyCode);
            OraConnection.AddInParameter(dbCommand, "ictofamilycode", DbType.AnsiString, ToFamilyCode);
            OraConnection.AddInParameter(dbCommand, "icgroupcode", DbType.AnsiString, GroupCode);
            // UDSClients goes as text beside the name and code ranges; the procedure decides how
            // it combines them.
            OraConnection.AddInParameter(dbCommand, "icudsclients", DbType.AnsiString, UDSClients);
            OraConnection.AddInParameter(dbCommand, "icfromclientname", DbType.AnsiString, FromClientName);
            OraConnection.AddInParameter(dbCommand, "ictoclientname", DbType.AnsiString, ToClientName);
            OraConnection.AddInParameter(dbCommand, "icfromclientcode", DbType.AnsiString, FromClientCode);
            OraConnection.AddInParameter(dbCommand, "ictoclientcode", DbType.AnsiString, ToClientCode);
            // With false, the procedure gets N here, which the summary above pairs with keeping
            // existing passwords.
            OraConnection.AddInParameter(dbCommand, "icresetpassword", DbType.AnsiString, ResetPassword ? "Y" : "N");
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            // cur_out_clientpasswordmailer names the ref cursor that ExecuteTable reads into the
            // returned table.
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_clientpasswordmailer", out ErrorMessage);
        }
    }
}
