/*
 * Serves the promoters definition master for the user's firm. Listing and add/edit/delete go
 * through an APC_PromotersDefine helper bound to CurrentDatabase, which receives the user's
 * credentials and firm number. For changes, the helper also receives the client BOID, the user's
 * DB file directory and a file name, and returned error text is routed through ExceptionFormating.
 * Two plain queries feed lookups: active ISIN rows with their security type description, and the
 * distinct client BOIDs already in Tblpromoters for the firm.
 */
using System;
using System.Linq;

namespace DataAccessLayer.Masters.GeneralMaster
{
    public class dalPromotersDefination : DALBase
    {
        public dalPromotersDefination(Model.User.modUsers user)
            : base(user)
        {
        }

        /// <summary>
        /// To Fetch Data from Promoters Define Master
        /// </summary>
        /// <returns>System.Data.DataTable</returns>
        public System.Data.DataTable GetPromotersDefination()
        {
            System.Data.DataTable _objDtb = null;
            string _strError = string.Empty;
            // As in the other masters, the helper shares this DAL's connection through
            // OraConnection, and _strError is only filled through the ref argument.
            ldNSDLDLL.Class.Masters.APC_PromotersDefine oSelvotec = new ldNSDLDLL.Class.Masters.APC_PromotersDefine
                                                                    {OraConnection = CurrentDatabase};

            _objDtb = oSelvotec.PromotersDefine(user.LoginName,
                                            Model.Helper.EncryptionUtility.Decrypt(user.Password),
                                            user.DataString, user.FirmNumber, user.FiredFrom, ref _strError);
            if (Model.ExceptionFormating.HasError(_strError))
                Model.ExceptionFormating.SendException(_strError);
            return _objDtb;
        }

        /// <summary>
        /// To Add/Modify/Delete Data from Promoters Define Master
        /// </summary>
        public string ConfigPromoterDefine(Model.Masters.GeneralMaster.modPromotersDefination _PromoterDefine)
        {
            string _mResult = string.Empty;
            ldNSDLDLL.Class.Masters.APC_PromotersDefine oSelvotec = new ldNSDLDLL.Class.Masters.APC_PromotersDefine
                                                                    {OraConnection = CurrentDatabase};

            // Unlike most masters here, the change passes a directory and a file name next to the
            // BOID. The helper's return value overwrites the ref output in _mResult, and that
            // value is both checked and returned.
            _mResult = oSelvotec.AddEditDelete(
                        user.LoginName,
                        Model.Helper.EncryptionUtility.Decrypt(user.Password), 
                        user.DataString,
                        user.FirmNumber,
                        _PromoterDefine.CACTION,
                        _PromoterDefine.CCLIENTBOID,
                        user.DBFileDirectory,
                        _PromoterDefine.CFILENAME,
                        ref _mResult);


            if (Model.ExceptionFormating.HasError(_mResult))
                Model.ExceptionFormating.SendException(_mResult);


            return _mResult;
        }

        /// <summary>
        /// Lists ISIN codes with company name, short name and security description, restricted to
        /// Csecuritystatus '01' and sorted by company name.
        /// </summary>
        public System.Data.DataTable getISINIDDetails()
        {
            System.Data.DataSet _objDs = null;
            string _mQuery = string.Empty;
            try
            {
                // The join uses both main type and sub type, so each ISIN gets the description of
                // its exact type pair. An ISIN with no matching lookup row is left out, because
                // this is an inner join.
                _mQuery = "SELECT ISIN.CISINCODE, ISIN.CCOMPANYNAME, ISIN.CISINSHORTNAME, SECTYPE.CSECURITYDESCRIPTION\r\n                          FROM TBLISIN ISIN INNER JOIN TBLSECURITYTYPELOOKUP SECTYPE\r\n                          ON ISIN.NSECURITYTYPE = SECTYPE.NSECURITYMAINTYPE\r\n                          AND ISIN.NSECURITYSUBTYPE = SECTYPE.NSECURITYSUBTYPE\r\n                          WHERE Csecuritystatus = '01'\r\n                          ORDER BY Ccompanyname";

                System.Data.Common.DbCommand _objDbCmd = CurrentDatabase.GetSqlStringCommand(_mQuery);
                _objDs = CurrentDatabase.ExecuteDataSet(_objDbCmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return _objDs.Tables[0];
        }

        /// <summary>
        /// Returns each client BOID found in Tblpromoters for the user's firm, paired with a
        /// trimmed name from Dpnsdl.Fnchkvalue called with the 'Clmast' key.
        /// </summary>
        public System.Data.DataTable getPromotersClientDetails()
        {
            string _strQuery = string.Empty;
            System.Data.DataSet _objDs = null;
            try
            {

                // Distinct applies to the BOID and name pair, so a client with several promoter
                // rows appears once. The firm number is written into the SQL text, not bound.
                _strQuery = "Select Distinct Cclientboid,\r\n"
                    + "                        Trim(Dpnsdl.Fnchkvalue('Clmast', Nfirmnumber, Cclientboid)) As Cclientname\r\n"
                    + "                        From Tblpromoters\r\n"
                    + "                        Where Nfirmnumber = " + user.FirmNumber;

                System.Data.Common.DbCommand _objDbCmd = CurrentDatabase.GetSqlStringCommand(_strQuery);
                _objDs = CurrentDatabase.ExecuteDataSet(_objDbCmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return _objDs.Tables[0];
        }
    }
}
