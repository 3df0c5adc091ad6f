/*
 * Moves demat entries between an external LD database and the current database for a date range,
 * in two ways for each operation. The get methods give an APC_LDLink object the connection
 * details, the firm numbers and the user's decrypted credentials; the link does the work and
 * returns a DataTable. The Set methods instead run a stored procedure that also receives a file
 * directory and an output file name, and they return its ORESULT text. Update and delete share
 * this shape. Delete adds an option string, and its procedure variant also a numeric index, both
 * derived from LDDeleteOptionType.
 */
using System;
using System.Data.Common;
using System.Data;
using Model;

namespace DataAccessLayer.Utility.Ld_Demat
{
    public class dalLdDematUpdate : DALBase
    {
        public dalLdDematUpdate(Model.User.modUsers oUser) : base(oUser)
        { }

        /// <summary>
        /// Fills the link from the parameter's LD connection string and LD firm number plus the
        /// logged-in user's details, then runs the update for the date range and returns the link's
        /// table.
        /// </summary>
        public DataTable getLdDematUpdate(Model.Utility.Ld_Demat.LdDematUpdateparam vLdDematUpdateparam)
        {
            // Receives message text from LDDematEntriesUpdate through the ref argument; it starts
            // empty so only text set by that call is checked below.
            string strMessage = string.Empty;
            ldNSDLDLL.Class.Utility.APC_LDLink ldLink = new ldNSDLDLL.Class.Utility.APC_LDLink();
            ldLink.FiredFrom = user.FiredFrom;
            ldLink.LDConnectString = vLdDematUpdateparam.LDConnectionString;
            ldLink.LDFirmNumber = vLdDematUpdateparam.LDFirmNumber;
            ldLink.SELVOTECDataString = user.DataString;
            ldLink.SELVOTECFirmNumber = user.FirmNumber;
            // The link is handed the plain password, so the stored one is decrypted first; the
            // link also gets this object's CurrentDatabase through OraConnection.
            ldLink.SELVOTECPassword = Model.Helper.EncryptionUtility.Decrypt(user.Password);
            ldLink.SELVOTECUserName = user.LoginName;
            ldLink.OraConnection = this.CurrentDatabase;

            // Both bounds are read through the ReportBase view of the parameter;
            // Convert.ToDateTime turns a null value into DateTime.MinValue instead of failing.
            DataTable dt = ldLink.LDDematEntriesUpdate(Convert.ToDateTime(((Model.MainReports.ReportBase)vLdDematUpdateparam).FromDate), Convert.ToDateTime(((Model.MainReports.ReportBase)vLdDematUpdateparam).ToDate), ref strMessage);
            // When HasError flags the message, it is handed to SendException, and the table is
            // returned only if that call comes back.
            if (Model.ExceptionFormating.HasError(strMessage)) Model.ExceptionFormating.SendException(strMessage);

            return dt;
        }

        public string SetLDDematProcedure(Model.Utility.Ld_Demat.LdDematUpdateparam vLdDematUpdateparam)
        {
            string result = string.Empty;

            try
            {
                // Procedure path for the same range: the dates travel as dd/MM/yyyy text rather
                // than as DateTime values.
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_lddematupdate");
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);

                CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.AnsiString, "U");
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int16, user.FirmNumber);
                // If FromDate is a DateTime, the slash is replaced by the current culture's date
                // separator; if it is a string, the format is ignored and the text passes
                // unchanged.
                CurrentDatabase.AddInParameter(cmd, "IDFROMDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", ((Model.MainReports.ReportBase)vLdDematUpdateparam).FromDate));
                CurrentDatabase.AddInParameter(cmd, "IDTODATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", ((Model.MainReports.ReportBase)vLdDematUpdateparam).ToDate));
                CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY", DbType.AnsiString, user.DBFileDirectory);
                CurrentDatabase.AddInParameter(cmd, "ICOUTFILE", DbType.AnsiString, vLdDematUpdateparam.CFileName);
                // BeginTran receives the command and a callback that reads ORESULT; the value
                // BeginTran returns overwrites result.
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
            // If an exception was caught and SendException returned, result is still the empty
            // string, which Trim leaves empty.
            return result.Trim();
        }

        public DataTable getLdDematDelete(Model.Utility.Ld_Demat.LdDematUpdateparam vLdDematUpdateparam)
        {
            string Delete = string.Empty;
            // Case-sensitive mapping of the four accepted option strings to two values: OFF and
            // cOff give OFF, INT and cInt give INT, and any other value leaves Delete empty.
            if (vLdDematUpdateparam.LDDeleteOptionType == "OFF")
                Delete = vLdDematUpdateparam.LDDeleteOptionType;
            else if (vLdDematUpdateparam.LDDeleteOptionType == "INT")
                Delete = vLdDematUpdateparam.LDDeleteOptionType;
            else if (vLdDematUpdateparam.LDDeleteOptionType == "cOff")
                Delete = "OFF";
            else if (vLdDematUpdateparam.LDDeleteOptionType == "cInt")
                Delete = "INT";

            string strMessage = string.Empty;
            ldNSDLDLL.Class.Utility.APC_LDLink ldLink = new ldNSDLDLL.Class.Utility.APC_LDLink();
            ldLink.FiredFrom = user.FiredFrom;
            ldLink.LDConnectString = vLdDematUpdateparam.LDConnectionString;
            ldLink.LDFirmNumber = vLdDematUpdateparam.LDFirmNumber;
            ldLink.SELVOTECDataString = user.DataString;
            ldLink.SELVOTECFirmNumber = user.FirmNumber;
            ldLink.SELVOTECPassword = Model.Helper.EncryptionUtility.Decrypt(user.Password);
            ldLink.SELVOTECUserName = user.LoginName;
            ldLink.OraConnection = this.CurrentDatabase;

            // The mapped option is passed as the third argument; an unmatched option type passes
            // the empty string.
            DataTable dt = ldLink.LDDematEntriesDelete(Convert.ToDateTime(((Model.MainReports.ReportBase)vLdDematUpdateparam).FromDate), Convert.ToDateTime(((Model.MainReports.ReportBase)vLdDematUpdateparam).ToDate), Delete, ref strMessage);
            if (Model.ExceptionFormating.HasError(strMessage)) Model.ExceptionFormating.SendException(strMessage);
            return dt;
        }
        public string SetLDDematDeleteProcedure(Model.Utility.Ld_Demat.LdDematUpdateparam vLdDematUpdateparam)
        {

            string result = string.Empty;

            string Delete = string.Empty;
            // The index keeps the c-prefixed choices apart after mapping: cInt sends option INT
            // with index 3, while plain INT sends INT with index 1. An unmatched type sends an
            // empty option with index 0, the same index as OFF.
            int Index = 0;
            if (vLdDematUpdateparam.LDDeleteOptionType == "OFF")
            {
                Delete = vLdDematUpdateparam.LDDeleteOptionType;
                Index = 0;
            }
            else if (vLdDematUpdateparam.LDDeleteOptionType == "INT")
            {
                Delete = vLdDematUpdateparam.LDDeleteOptionType;
                Index = 1;
            }
            else if (vLdDematUpdateparam.LDDeleteOptionType == "cOff")
            {
                Delete = "OFF";
                Index = 2;
            }
            else if (vLdDematUpdateparam.LDDeleteOptionType == "cInt")
            {
                Delete = "INT";
                Index = 3;
            }
            try
            {
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_lddematdelete");
                // A 200-character output buffer holds the procedure's reply text.
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 200);

                CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.AnsiString, "D");
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int16, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "IDFROMDATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", ((Model.MainReports.ReportBase)vLdDematUpdateparam).FromDate));
                CurrentDatabase.AddInParameter(cmd, "IDTODATE", DbType.AnsiString, string.Format("{0:dd/MM/yyyy}", ((Model.MainReports.ReportBase)vLdDematUpdateparam).ToDate));
                CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY", DbType.AnsiString, user.DBFileDirectory);
                CurrentDatabase.AddInParameter(cmd, "ICOPTION", DbType.AnsiString, Delete);
                CurrentDatabase.AddInParameter(cmd, "ICINDEX", DbType.AnsiString, Index);
                CurrentDatabase.AddInParameter(cmd, "ICOUTFILE", DbType.AnsiString, vLdDematUpdateparam.CFileName);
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
            // Unlike SetLDDematProcedure, the reply is returned without trimming.
            return result;
        }

    }
}
