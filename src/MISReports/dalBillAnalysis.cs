/*
 * Runs the bill analysis report and its zoom view through APC_BillAnalysis, using a new instance
 * with CurrentDatabase for each call. Both calls pass the user's login, decrypted password, data
 * string and firm number along with the criteria's from and to dates. Failures come back through a
 * ref message that ExceptionFormating checks. The zoom also passes an exceeding amount and a
 * not-exceeding amount, and CheckIfAlphabet guards the second one.
 */
using System;
using System.Text.RegularExpressions;
using ldNSDLDLL.Class.Reports.MIS;
using System.Data;
using Model.User;
using Model;

namespace DataAccessLayer.MISReports
{
    public class dalBillAnalysis : DALBase
    {
        #region ::CONSTRUCTOR::

        public dalBillAnalysis(modUsers _CurrentUser)
            : base(_CurrentUser)
        {
        }

        #endregion


        #region :Get Bill Analysis:

        #region :public DataTable getBillAnalysis(modBillAnalysisCriteria _modBillAnalysisCriteria):

        /// <summary>
        /// Only the date range comes from the criteria; everything else is taken from the logged-in
        /// user.
        /// </summary>
        public DataTable getBillAnalysis(Model.MISReports.modBillAnalysisCriteria _modBillAnalysisCriteria)
        {
            DataTable dtbBillAnalysis = null;
            string sMessage = string.Empty;
            var objBillAnalysis = new APC_BillAnalysis();
            
            objBillAnalysis.OraConnection = CurrentDatabase;

            dtbBillAnalysis = objBillAnalysis.BillAnalysis(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, Convert.ToDateTime(_modBillAnalysisCriteria.DFROMDATE), Convert.ToDateTime(_modBillAnalysisCriteria.DTODATE),user.FiredFrom, ref sMessage);

            // sMessage is passed to SendException only when HasError judges it an error; the table
            // is returned after that check.
            if (ExceptionFormating.HasError(sMessage))
                ExceptionFormating.SendException(sMessage);
            

            return dtbBillAnalysis;
        }

        #endregion

        #region :public DataTable getBillAnalysisZoom(modBillAnalysis _modBillAnalysis,modBillAnalysisCriteria _modBillAnalysisCriteria):

        /// <summary>
        /// Reuses the same date range as getBillAnalysis and adds the amount band from the selected
        /// bill analysis row.
        /// </summary>
        public DataTable getBillAnalysisZoom(Model.MISReports.modBillAnalysis _modBillAnalysis, Model.MISReports.modBillAnalysisCriteria _modBillAnalysisCriteria)
        {

            DataTable dtbBillAnalysis = null;
            string sMessage = string.Empty;
            var objBillAnalysis = new APC_BillAnalysis();
            
            objBillAnalysis.OraConnection = CurrentDatabase;

            // NOTEXCEEDING is converted only when it is all digits, and 0 is sent otherwise:
            // "5000" gives 5000, while "", "5,000" or "12.5" give 0. NEXCEEDING is converted
            // without this check.
            dtbBillAnalysis = objBillAnalysis.BillAnalysisZoom(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString, user.FirmNumber, Convert.ToDateTime(_modBillAnalysisCriteria.DFROMDATE), Convert.ToDateTime(_modBillAnalysisCriteria.DTODATE), Convert.ToDecimal(_modBillAnalysis.NEXCEEDING), CheckIfAlphabet(_modBillAnalysis.NOTEXCEEDING) == true ? Convert.ToDecimal(_modBillAnalysis.NOTEXCEEDING) : 0, user.FiredFrom, ref sMessage);

            if (ExceptionFormating.HasError(sMessage))
                ExceptionFormating.SendException(sMessage);

            return dtbBillAnalysis;
            
        }

        #endregion

        #region public bool CheckIfAlphabet(string _str)

        /// <summary>
        /// Used by getBillAnalysisZoom to decide whether NOTEXCEEDING can be converted. "12a" and
        /// "" give false, and a null string makes Regex.Match throw ArgumentNullException.
        /// </summary>
        public bool CheckIfAlphabet(string _str)
        {
            Regex rx = new Regex(@"^\d+$"); // true only if str is a sequence of digits
            Match m = rx.Match(_str);
            if (m.Success)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #endregion

    }
}
