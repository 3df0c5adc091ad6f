/*
 * Lists the current firm's cheque-book detail rows whose cAlloted flag is 'N'. Each row has a
 * readable book type, book number, slip range, slip count, serial prefix and format. The only
 * input is the form type, which decides whether tag 'D' gets a label.
 */
using System;
using System.Data;
using System.Text;

using Model.Settings;
using Model.Helper;
using Model.MainReports;
using Model.MainReports.Masters.Chequebook;
using Model.User;
using ldNSDLDLL.Class.Reports;

namespace DataAccessLayer.MainReports.Masters.Chequebook
{
    public sealed class dalInventoryControl : DALBase
    {
        public dalInventoryControl(modUsers oUser)
            : base(oUser)
        {
        }

        /// <summary>
        /// DECODE's last argument is the raw CSLIPBOOKTAG, so any unmapped tag shows as stored.
        /// Only FRMDISINSTRUCTION adds the 'D' pair; for every other form type a 'D' row shows
        /// plain 'D'.
        /// </summary>
        public DataTable getInventoryControlDetails(FormType vFormType)
        {
            DataSet ds = null;
            StringBuilder SbSQL = new StringBuilder();
            try
            {
                SbSQL.Append(" Select DECODE(TRIM(CSLIPBOOKTAG), ");
                SbSQL.Append("                'L', ");
                SbSQL.Append("                'Account Transfer', ");
                SbSQL.Append("                'S', ");
                SbSQL.Append("                'CM Delivery Out', ");
                SbSQL.Append("                'ST', ");
                SbSQL.Append("                'CM Pool to Pool', ");
                SbSQL.Append("                'SS', ");
                SbSQL.Append("                'Inter Settlement', ");
                SbSQL.Append("                'N', ");
                SbSQL.Append("                'Inter Depository', ");
                SbSQL.Append("                'T', ");
                SbSQL.Append("                'CM Payout to Client', ");
                SbSQL.Append("                'W', ");
                SbSQL.Append("                'Pledge Instructions', ");
                SbSQL.Append("                'LN', ");
                SbSQL.Append("                'Client Combined Inst', ");
                if (vFormType == FormType.FRMDISINSTRUCTION)
                {
                    SbSQL.Append("                'D', ");
                    SbSQL.Append("                'Demat Instructions', ");
                    SbSQL.Append("                CSLIPBOOKTAG) BOOKTYPE, ");
                }
                else
                {
                    SbSQL.Append("                CSLIPBOOKTAG) BOOKTYPE, ");
                }
                SbSQL.Append("         nBooknumber, ");
                SbSQL.Append("         nStartSlipno, ");
                SbSQL.Append("         nEndslipno, ");
                // The slip count is inclusive of both ends, so slips 1 to 25 give 25.
                SbSQL.Append("         ((nEndslipno - nStartSlipno) + 1) As NoofSlips,cserialnopfx,cdisformat ");
                SbSQL.Append("    From tblChqbookindet ");
                SbSQL.AppendFormat("   Where nFirmnumber = {0} ", user.FirmNumber);
                SbSQL.Append("     And cAlloted = 'N' ");
                ds = CurrentDatabase.ExecuteDataSet(CurrentDatabase.GetSqlStringCommand(Convert.ToString(SbSQL)));
            }
            catch (Exception ex)
            {
                // Exceptions from building or running the query go to Helper.SendException.
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }
    }
}
