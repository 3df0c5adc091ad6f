/*
 * Reads and writes remissier fee schemes for the current user's firm. getRemissierSchemeDetail
 * lists scheme headers. getRemissierChargesDetail lists the per-fee charges of one scheme, and
 * falls back to the base fee list from Tbldpclfees, as getDefaultRemissierSchemeDetail does.
 * setRemissierSchemeDetail sends a whole scheme and an action code to the
 * dpnsdl.Sp_Remissierscheme stored procedure and returns the procedure's result text. Queries run
 * through CurrentDatabase, inherited from DALBase, and take the firm number and file directory
 * from the stored user.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using Model;
using Model.Masters;
using ldNSDLDLL.Class.Masters;

namespace DataAccessLayer.Masters
{
    public sealed class dalRemissierSchemeDetail : DALBase
    {
        /// <summary>
        /// Keeps the user through DALBase; its FirmNumber and DBFileDirectory scope the queries and
        /// the procedure call below.
        /// </summary>
        public dalRemissierSchemeDetail(Model.User.modUsers oUser) : base(oUser) { }

        /// <summary>
        /// Returns one row per scheme header of the user's firm, sorted by scheme code. Each row
        /// holds the fixed, minimum, maximum and percent amounts and the sharing-on-net and
        /// individual-breakup flags.
        /// </summary>
        public DataTable getRemissierSchemeDetail()
        {
            DataSet dsRemierSchemeDetail = null;

            try
            {
                StringBuilder strBuilder = new StringBuilder();

                strBuilder.Append(" SELECT Cremifeescode, Cremifeesdescription, Nfixedamount, Nminamount, Nmaxamount, Npercent,");
                strBuilder.Append(" Csharingonnet , Cindividualbreakup");
                strBuilder.Append(" From Tblremissierscheme");
                strBuilder.Append(" Where nFirmNumber = " + Convert.ToString(user.FirmNumber));
                strBuilder.Append(" Order by Cremifeescode ");

                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strBuilder));
                dsRemierSchemeDetail = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                // Failures are handed to Helper.SendException, and the first table of the data set
                // is returned afterwards.
                Helper.SendException(ex);
            }
            return dsRemierSchemeDetail.Tables[0];
        }

        /// <summary>
        /// Lists base fees from Tbldpclfees with codes below 900 and adds two constant 0 columns,
        /// giving four columns in all. This query has no firm filter.
        /// </summary>
        public DataTable getDefaultRemissierSchemeDetail()
        {
            DataSet dsRemierSchemeDetail = null;

            try
            {
                StringBuilder strBuilder = new StringBuilder();

                strBuilder.Append(" SELECT Nfeescode, Tbldpclfees.Cnewfeesdescription, 0, 0 FROM Tbldpclfees where nfeescode < 900 ORDER BY Nfeescode");

                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strBuilder));
                dsRemierSchemeDetail = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dsRemierSchemeDetail.Tables[0];
        }


        /// <summary>
        /// Returns the per-fee charges of scheme vFeesCode for the firm, joined to Tbldpclfees for
        /// the fee descriptions. The literal "Default" skips the scheme lookup. A scheme with no
        /// detail rows falls back to the base fee list with blank amounts.
        /// </summary>
        public DataTable getRemissierChargesDetail(string vFeesCode)
        {
            DataSet dsRemierSchemeDetail = null;

            try
            {
                DbCommand cmd;
                StringBuilder strBuilder = new StringBuilder();
                if (vFeesCode != "Default")
                {
                    strBuilder.Append(" Select Tblremissierschemedet.Nfeescode, Tbldpclfees.Cnewfeesdescription, Nfixedamount, Nminamount,");
                    strBuilder.Append(" Nmaxamount , Npercent");
                    strBuilder.Append(" From Tblremissierschemedet, Tbldpclfees");
                    strBuilder.Append(" WHERE Tblremissierschemedet.Nfirmnumber = " + Convert.ToString(user.FirmNumber));
                    // The :pFeesCode marker is filled by the pFeesCode parameter added below, so
                    // the scheme code is bound rather than written into the text.
                    strBuilder.Append(" AND Tblremissierschemedet.Cremifeescode = :pFeesCode ");
                    strBuilder.Append(" AND Tblremissierschemedet.Nfeescode = Tbldpclfees.Nfeescode");
                    strBuilder.Append(" ORDER BY Tblremissierschemedet.Nfeescode");

                    cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strBuilder));
                    CurrentDatabase.AddInParameter(cmd, "pFeesCode", DbType.AnsiString, vFeesCode);
                    dsRemierSchemeDetail = CurrentDatabase.ExecuteDataSet(cmd);
                }

                // Two routes reach the fallback: a scheme query that returned zero rows, or
                // "Default", where the first block never ran and the data set is still null.
                // Example: with "Default", the null test gives false and the name test gives true,
                // so the base list loads.
                if ((dsRemierSchemeDetail != null && dsRemierSchemeDetail.Tables[0].Rows.Count == 0) | vFeesCode == "Default")
                {
                    dsRemierSchemeDetail = null;
                    // The builder is reused, so it is cleared before the fallback text is added.
                    strBuilder.Clear();
                    // The blank amount columns are aliased to the scheme query's column names, so
                    // both tables expose the same six column names.
                    strBuilder.Append(" Select Nfeescode, Tbldpclfees.Cnewfeesdescription, ' ' As Nfixedamount, ' ' As Nminamount, ' ' As Nmaxamount, ' ' As Npercent");
                    strBuilder.Append(" From Tbldpclfees where nfeescode < 900 Order By Nfeescode");

                    cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strBuilder));
                    dsRemierSchemeDetail = CurrentDatabase.ExecuteDataSet(cmd);
                }

            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dsRemierSchemeDetail.Tables[0];
        }

        /// <summary>
        /// Sends one scheme to dpnsdl.Sp_Remissierscheme. Action tells the procedure what to do.
        /// FileName and the user's DBFileDirectory go along with the scheme fields and flags.
        /// </summary>
        public string setRemissierSchemeDetail(Model.Masters.modRemissierSchemeDetail vRemissierSchemeDetail)
        {
            string _ReturnValue = string.Empty;
            DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_Remissierscheme");
            // ORESULT is an output parameter of up to 5000 characters that carries the procedure's
            // message.
            CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);
            CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.AnsiString, vRemissierSchemeDetail.Action);
            CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "ICSCHEMECODE ", DbType.AnsiString, vRemissierSchemeDetail.RemifeesCode);
            CurrentDatabase.AddInParameter(cmd, "ICSCHEMENAME ", DbType.AnsiString, vRemissierSchemeDetail.RemifeesDescription);
            CurrentDatabase.AddInParameter(cmd, "INFIXEDAMOUNT ", DbType.Double, vRemissierSchemeDetail.FixedAmount);
            CurrentDatabase.AddInParameter(cmd, "INMINAMOUNT ", DbType.Double, vRemissierSchemeDetail.MinAmount);
            CurrentDatabase.AddInParameter(cmd, "INMAXAMOUNT ", DbType.Double, vRemissierSchemeDetail.MaxAmount);
            CurrentDatabase.AddInParameter(cmd, "INPERCENT ", DbType.Double, vRemissierSchemeDetail.Percent);
            CurrentDatabase.AddInParameter(cmd, "ICSHARINGONNET ", DbType.AnsiString, vRemissierSchemeDetail.SharingOnNet);
            CurrentDatabase.AddInParameter(cmd, "ICINDIVIDUAL ", DbType.AnsiString, vRemissierSchemeDetail.IndividualBreakup);
            CurrentDatabase.AddInParameter(cmd, "ICFILENAME ", DbType.AnsiString, vRemissierSchemeDetail.FileName);
            CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY ", DbType.AnsiString, user.DBFileDirectory);

            // The delegate given to Helper.BeginTran reads ORESULT from the command. The string
            // BeginTran hands back is stored here and trimmed before it is returned.
            _ReturnValue = Helper.BeginTran(CurrentDatabase, cmd, delegate() { _ReturnValue = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT")); return _ReturnValue; });


            return _ReturnValue.Trim();
        }
    }
}
