/*
 * Reads and writes report notes for one firm, the firm number of the user given to the
 * constructor. getReportsNotes runs a parameterised select on TBLNOTES and returns the first
 * result table. UpdateReportNotes turns a list of notes into a NotesStruct and passes its eighteen
 * fields, with action "U" and the firm number, to the stored procedure dpnsdl.SP_REPORTNOTES. It
 * returns the trimmed text of the procedure's ORESULT output. Both methods catch exceptions and
 * pass them to Helper.SendException instead of rethrowing.
 */
using Model;
using Model.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace DataAccessLayer.Utility
{
    public class dalReportNotes : DALBase
    {
        /// <summary>
        /// The user is handed to DALBase, and its FirmNumber is later used by both methods to scope
        /// every read and write to that firm.
        /// </summary>
        public dalReportNotes(Model.User.modUsers user)
            : base(user)
        { }
        public DataTable getReportsNotes()
        {
            DataSet dsTemp = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(" Select NFIRMNUMBER,NCODE,CNOTES1,CNOTES2,CNOTES3,CNOTES4,CNOTES5,CNOTES6 From TBLNOTES ");
                // The :NFIRMNUMBER placeholder is bound by name to the parameter added below, so
                // the firm number is never concatenated into the SQL text.
                sb.Append(" Where Nfirmnumber =:NFIRMNUMBER");
                DbCommand dcmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                CurrentDatabase.AddInParameter(dcmd, "NFIRMNUMBER", DbType.Int32, user.FirmNumber);
                dsTemp = CurrentDatabase.ExecuteDataSet(dcmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // Only the first table is used, because the command holds a single select.
            return dsTemp.Tables[0];
        }
        public string UpdateReportNotes(List<Model.Utility.modReportNotes> container)
        {
            string Result = string.Empty;
            try
            {
                NotesStruct notes = new NotesStruct(container);
                // A failure here, or in building NotesStruct above, lands in the catch, so the
                // method then returns an empty string instead of throwing.
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_REPORTNOTES");
                // ORESULT is the only output and is sized for up to 5000 characters of procedure
                // message.
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
                // The fixed action code "U" is sent on every call, so this method only ever
                // requests an update.
                CurrentDatabase.AddInParameter(cmd, "Imuact", DbType.AnsiString, "U");
                CurrentDatabase.AddInParameter(cmd, "Infirmnumber", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "ICHNOTE1", DbType.AnsiString, notes.ICHNOTE1);
                CurrentDatabase.AddInParameter(cmd, "ICHNOTE2", DbType.AnsiString, notes.ICHNOTE2);
                CurrentDatabase.AddInParameter(cmd, "ICHNOTE3", DbType.AnsiString, notes.ICHNOTE3);
                CurrentDatabase.AddInParameter(cmd, "ICHNOTE4", DbType.AnsiString, notes.ICHNOTE4);
                CurrentDatabase.AddInParameter(cmd, "ICHNOTE5", DbType.AnsiString, notes.ICHNOTE5);
                CurrentDatabase.AddInParameter(cmd, "ICTNOTE1", DbType.AnsiString, notes.ICTNOTE1);
                CurrentDatabase.AddInParameter(cmd, "ICTNOTE2", DbType.AnsiString, notes.ICTNOTE2);
                CurrentDatabase.AddInParameter(cmd, "ICTNOTE3", DbType.AnsiString, notes.ICTNOTE3);
                CurrentDatabase.AddInParameter(cmd, "ICTNOTE4", DbType.AnsiString, notes.ICTNOTE4);
                CurrentDatabase.AddInParameter(cmd, "ICTNOTE5", DbType.AnsiString, notes.ICTNOTE5);
                CurrentDatabase.AddInParameter(cmd, "ICBNOTE1", DbType.AnsiString, notes.ICBNOTE1);
                CurrentDatabase.AddInParameter(cmd, "ICBNOTE2", DbType.AnsiString, notes.ICBNOTE2);
                CurrentDatabase.AddInParameter(cmd, "ICBNOTE3", DbType.AnsiString, notes.ICBNOTE3);
                CurrentDatabase.AddInParameter(cmd, "ICBNOTE4", DbType.AnsiString, notes.ICBNOTE4);
                CurrentDatabase.AddInParameter(cmd, "ICBNOTE5", DbType.AnsiString, notes.ICBNOTE5);
                CurrentDatabase.AddInParameter(cmd, "ICHNOTE6", DbType.AnsiString, notes.ICHNOTE6);
                CurrentDatabase.AddInParameter(cmd, "ICTNOTE6", DbType.AnsiString, notes.ICTNOTE6);
                CurrentDatabase.AddInParameter(cmd, "ICBNOTE6", DbType.AnsiString, notes.ICBNOTE6);
                // The lambda reads ORESULT from cmd and stores it in Result as well as returning
                // it, and whatever BeginTran returns then overwrites Result.
                Result = Helper.BeginTran(
                    CurrentDatabase,
                    cmd,
                    () => { Result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT")); return Result; });
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // Trim removes padding from the output value, and the result is an empty string when
            // the call failed before Result was set.
            return Result.Trim();
        }
        /// <summary>
        /// Holds the eighteen notes as named fields in three groups of six (ICH, ICT, ICB),
        /// matching the stored procedure's input parameters by name.
        /// </summary>
        public class NotesStruct {
            public string ICHNOTE1;
            public string ICHNOTE2;
            public string ICHNOTE3;
            public string ICHNOTE4;
            public string ICHNOTE5;
            public string ICHNOTE6;
            public string ICTNOTE1;
            public string ICTNOTE2;
            public string ICTNOTE3;
            public string ICTNOTE4;
            public string ICTNOTE5;
            public string ICTNOTE6;
            public string ICBNOTE1;
            public string ICBNOTE2;
            public string ICBNOTE3;
            public string ICBNOTE4;
            public string ICBNOTE5;
            public string ICBNOTE6;
            /// <summary>
            /// The list is read by position and must hold at least 18 items, or ElementAt throws
            /// ArgumentOutOfRangeException. For example, index 0 fills ICHNOTE1, index 6 fills
            /// ICTNOTE1 and index 17 fills ICBNOTE6. Items beyond index 17 are ignored.
            /// </summary>
            public NotesStruct(List<modReportNotes> reportNotes) {
                this.ICHNOTE1 = reportNotes.ElementAt(0).Note;
                this.ICHNOTE2 = reportNotes.ElementAt(1).Note;
                this.ICHNOTE3 = reportNotes.ElementAt(2).Note;
                this.ICHNOTE4 = reportNotes.ElementAt(3).Note;
                this.ICHNOTE5 = reportNotes.ElementAt(4).Note;
                this.ICHNOTE6 = reportNotes.ElementAt(5).Note;
                this.ICTNOTE1 = reportNotes.ElementAt(6).Note;
                this.ICTNOTE2 = reportNotes.ElementAt(7).Note;
                this.ICTNOTE3 = reportNotes.ElementAt(8).Note;
                this.ICTNOTE4 = reportNotes.ElementAt(9).Note;
                this.ICTNOTE5 = reportNotes.ElementAt(10).Note;
                this.ICTNOTE6 = reportNotes.ElementAt(11).Note;
                this.ICBNOTE1 = reportNotes.ElementAt(12).Note;
                this.ICBNOTE2 = reportNotes.ElementAt(13).Note;
                this.ICBNOTE3 = reportNotes.ElementAt(14).Note;
                this.ICBNOTE4 = reportNotes.ElementAt(15).Note;
                this.ICBNOTE5 = reportNotes.ElementAt(16).Note;
                this.ICBNOTE6 = reportNotes.ElementAt(17).Note;
            }
        }
    }
}
