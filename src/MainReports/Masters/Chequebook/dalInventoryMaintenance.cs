/*
 * Serves two reads for a cheque-book inventory maintenance screen. One hands the user's login,
 * decrypted password, data string, firm number, a date range and FiredFrom to an
 * APC_ChequeBookInventoryMaintenance component that runs on the base class's CurrentDatabase. It
 * then raises any message the component reports through ExceptionFormating. The zoom read builds
 * its own SQL for the rows behind a single date: inward book detail rows when IsInwardType is set,
 * otherwise cheques issued to clients on that date.
 */
using System;
using System.Data;
using System.Text;

using Model.Helper;
using Model.Settings;
using Model.MainReports.Masters.Chequebook;

using Model.User;
using ldNSDLDLL.Class.Reports;
using Model.MainReports;

namespace DataAccessLayer.MainReports.Masters.Chequebook
{
    public sealed class dalInventoryMaintenance : DALBase
    {
        public dalInventoryMaintenance(modUsers oUser)
            : base(oUser)
        {
        }

        /// <summary>
        /// The component fills pMessage by reference. ExceptionFormating.HasError decides whether
        /// that text counts as an error, and the component's table is returned as produced.
        /// </summary>
        public DataTable getInventoryMaintenance(InventoryMaintenanceParam vInventoryMaintenanceParam)
        {
            string pMessage = string.Empty;
            DataTable dtblInventoryMaintenance = null;


            // OraConnection is set before the call so that the component runs on this DAL's
            // CurrentDatabase.
            APC_ChequeBookInventoryMaintenance oAPC_ChequeBookInventoryMaintenance = new APC_ChequeBookInventoryMaintenance();
            oAPC_ChequeBookInventoryMaintenance.OraConnection = CurrentDatabase;
            // Convert.ToDateTime turns a null FromDate or ToDate into DateTime.MinValue, not an
            // exception.
            dtblInventoryMaintenance = oAPC_ChequeBookInventoryMaintenance.ChequeBookInventoryMaintenance(user.LoginName,
                                                                                     Model.Helper.EncryptionUtility.Decrypt(user.Password),
                                                                                     user.DataString,
                                                                                     user.FirmNumber,
                                                                                     Convert.ToDateTime(vInventoryMaintenanceParam.FromDate),
                                                                                     Convert.ToDateTime(vInventoryMaintenanceParam.ToDate),
                                                                                     user.FiredFrom,
                                                                                     ref pMessage);

            if (Model.ExceptionFormating.HasError(pMessage))
                Model.ExceptionFormating.SendException(pMessage);

            return dtblInventoryMaintenance;
        }

        /// <summary>
        /// Both branches match one exact date from dInwardDate: the inward date of the book header,
        /// or the client issue date.
        /// </summary>
        public DataTable getInventoryMaintenanceZoom(InventoryMaintenanceParam vInventoryMaintenanceParam)
        {
            DataSet ds = null;
            StringBuilder SbSQL = new StringBuilder();
            try
            {
                if (vInventoryMaintenanceParam.IsInwardType)
                {
                    SbSQL.Append(" Select tblchqbookindet.nbooknumber, ");
                    SbSQL.Append("        tblchqbookindet.nstartslipno As nStartChequeno, ");
                    SbSQL.Append("        tblchqbookindet.nendslipno As nEndCheqno, ");
                    // Only 'N' maps to 'No'; any other flag value, including 'D', is shown as
                    // 'Yes'.
                    SbSQL.Append("        Decode(tblchqbookindet.calloted, 'N', 'No', 'Yes') AS CALLOTED, ");
                    // Tags not listed in the DECODE fall through unchanged as the stored
                    // cslipbooktag.
                    SbSQL.Append("        DECODE(Trim(tblchqbookindet.CSLIPBOOKTAG), ");
                    SbSQL.Append("               'L', ");
                    SbSQL.Append("               'Account Transfer', ");
                    SbSQL.Append("               'S', ");
                    SbSQL.Append("               'CM Delivery Out', ");
                    SbSQL.Append("               'SS', ");
                    SbSQL.Append("               'CM Pool to Pool', ");
                    SbSQL.Append("               'ST', ");
                    SbSQL.Append("               'Inter Settlement', ");
                    SbSQL.Append("               'N', ");
                    SbSQL.Append("               'Inter Depository', ");
                    SbSQL.Append("               'T', ");
                    SbSQL.Append("               'CM Pay Out to Client', ");
                    SbSQL.Append("               'LN', ");
                    SbSQL.Append("               'Client Combined Inst', ");
                    SbSQL.Append("               'W', ");
                    SbSQL.Append("               'Pledge Instructions', ");
                    SbSQL.Append("               'D', ");
                    SbSQL.Append("               'Demat Instructions', ");
                    SbSQL.Append("               tblchqbookindet.cslipbooktag) As cslipbooktag,tblchqbookindet.cserialnopfx,tblchqbookindet.cdisformat ");
                    SbSQL.Append("   From tblchqbookindet, TBLCHQBOOKinward ");
                    SbSQL.Append("  Where tblchqbookindet.nFirmNumber = TBLCHQBOOKinward.nFirmNumber ");
                    SbSQL.Append("    And tblchqbookindet.ntransactionno = TBLCHQBOOKinward.Ntransactionno ");
                    SbSQL.AppendFormat("    And tblchqbookindet.nFirmNumber = {0} ", user.FirmNumber);
                    // The date is formatted as day/month/year text and read back with to_date
                    // using the same mask, so the comparison does not depend on the session's date
                    // format.
                    SbSQL.AppendFormat("    And TBLCHQBOOKinward.Dinwarddate = to_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", vInventoryMaintenanceParam.dInwardDate));
                }
                else
                {
                    SbSQL.Append(" Select cClientboid, ");
                    // The database function Fnchkvalue is called per row with 'Clmast', the firm
                    // number and the client id, and its result is exposed as cClientname.
                    SbSQL.AppendFormat("        dpnsdl.Fnchkvalue('Clmast', {0}, cClientboid) As cClientname, ", user.FirmNumber);
                    SbSQL.Append("        nBooknumber, ");
                    SbSQL.Append("        nStartChequeno, ");
                    // The end cheque is derived from the start and the count: starting at 1001
                    // with 25 cheques gives 1025.
                    SbSQL.Append("        ((nStartChequeno + nTotalCheques) - 1) As nEndCheqno, ");
                    SbSQL.Append("        nTotalCheques, ");
                    SbSQL.Append("        DECODE(Trim(CSLIPBOOKTAG), ");
                    SbSQL.Append("               'L', ");
                    SbSQL.Append("               'Account Transfer', ");
                    SbSQL.Append("               'S', ");
                    SbSQL.Append("               'CM Delivery Out', ");
                    SbSQL.Append("               'SS', ");
                    SbSQL.Append("               'CM Pool to Pool', ");
                    SbSQL.Append("               'ST', ");
                    SbSQL.Append("               'Inter Settlement', ");
                    SbSQL.Append("               'N', ");
                    SbSQL.Append("               'Inter Depository', ");
                    SbSQL.Append("               'T', ");
                    SbSQL.Append("               'CM Pay Out to Client', ");
                    SbSQL.Append("               'LN', ");
                    SbSQL.Append("               'Client Combined Inst', ");
                    SbSQL.Append("               'W', ");
                    SbSQL.Append("               'Pledge Instructions', ");
                    SbSQL.Append("               'D', ");
                    SbSQL.Append("               'Demat Instructions', ");
                    SbSQL.Append("               cslipbooktag) As cslipbooktag,cserialnopfx,cdisformat  ");
                    SbSQL.Append("   From tblClientchq ");
                    SbSQL.AppendFormat("  Where nFirmnumber = {0} ", user.FirmNumber);
                    SbSQL.AppendFormat("    And dIssuedon = to_date('{0}','dd/MM/yyyy') ", string.Format("{0:dd/MM/yyyy}", vInventoryMaintenanceParam.dInwardDate));
                }
                ds = CurrentDatabase.ExecuteDataSet(CurrentDatabase.GetSqlStringCommand(Convert.ToString(SbSQL)));
            }
            catch (Exception ex)
            {
                // Exceptions from either branch are passed to Helper.SendException.
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }
    }
}
