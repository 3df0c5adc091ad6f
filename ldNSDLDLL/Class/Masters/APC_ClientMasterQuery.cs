/*
 * Two read-only calls on Oracle stored procedures in the dpnsdl schema, both made through the
 * Enterprise Library Database held in OraConnection. ClientMasterQuery fetches the fields a
 * condition may name. ClientMasterQueryResult sends back a table of chosen conditions with branch,
 * family, group and client ranges and gets the matching clients. Each method builds a command,
 * adds named in-parameters and hands it to OraProcedure.ExecuteTable with the procedure's ref
 * cursor name; that call's message lands in ErrorMessage.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Oracle.ManagedDataAccess.Client;

namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The client master query: the fields a condition can name, and the clients that meet the
    /// conditions (a table of CFIELDNAME, CSYMBOL, CDATAVALUE rows). Runs on OraConnection.
    /// </summary>
    public class APC_ClientMasterQuery
    {
        /// <summary>
        /// Must be assigned before either method is called, because both start by asking it for a
        /// command.
        /// </summary>
        public Database OraConnection { get; set; }

        /// <summary>
        /// IsDisableMask reaches the procedure as the text Y or N, because the parameter is a
        /// character flag and not a boolean.
        /// </summary>
        public DataTable ClientMasterQuery(string LoginName, string Password, string DataString, int FirmNumber, string FiredFrom, bool IsDisableMask, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_clientmasterquery");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            OraConnection.AddInParameter(dbCommand, "icdisablemask", DbType.AnsiString, IsDisableMask ? "Y" : "N");
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_clientmasterquery", out ErrorMessage);
        }

        /// <summary>
        /// The conditions go to the procedure as three PL/SQL tables, one per column, a row each.
        /// </summary>
        public DataTable ClientMasterQueryResult(string LoginName, string Password, string DataString, int FirmNumber, string BranchCode,
                                                 string FromFamilyCode, string ToFamilyCode, string GroupCode, string FromClientCode,
                                                 string ToClientCode, DataTable Conditions, string FiredFrom, ref string ErrorMessage)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand("dpnsdl.sp_clientmasterqueryresult");
            OraConnection.AddInParameter(dbCommand, "infirmnumber", DbType.Int32, FirmNumber);
            OraConnection.AddInParameter(dbCommand, "icbranchcode", DbType.AnsiString, BranchCode);
            OraConnection.AddInParameter(dbCommand, "icfromfamilycode", DbType.AnsiString, FromFamilyCode);
            OraConnection.AddInParameter(dbCommand, "ictofamilycode", DbType.AnsiString, ToFamilyCode);
            OraConnection.AddInParameter(dbCommand, "icgroupcode", DbType.AnsiString, GroupCode);
            OraConnection.AddInParameter(dbCommand, "icfromclientcode", DbType.AnsiString, FromClientCode);
            OraConnection.AddInParameter(dbCommand, "ictoclientcode", DbType.AnsiString, ToClientCode);
            // The three columns become three parallel arrays in the same row order, so element i
            // of each array describes condition i; two condition rows give three arrays of two
            // elements.
            foreach (string vColumn in new[] { "CFIELDNAME", "CSYMBOL", "CDATAVALUE" })
            {
                // The name drops the leading C, lowers the rest and prefixes ic: CFIELDNAME
                // becomes icfieldname, CSYMBOL icsymbol, CDATAVALUE icdatavalue.
                OracleParameter oParameter = new OracleParameter("ic" + vColumn.Substring(1).ToLower(), OracleDbType.Varchar2);
                oParameter.CollectionType = OracleCollectionType.PLSQLAssociativeArray;
                // Convert.ToString turns a DBNull cell into an empty string, so a blank cell is
                // sent as empty text rather than failing.
                oParameter.Value = Conditions.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[vColumn])).ToArray();
                // An associative array needs its element count in Size; it tracks
                // Conditions.Rows.Count, so a table with no rows sends empty arrays of size 0.
                oParameter.Size = Conditions.Rows.Count;
                dbCommand.Parameters.Add(oParameter);
            }
            OraConnection.AddInParameter(dbCommand, "icfiredfrom", DbType.AnsiString, FiredFrom);
            return OraProcedure.ExecuteTable(OraConnection, dbCommand, "cur_out_clientmasterqueryresult", out ErrorMessage);
        }
    }
}
