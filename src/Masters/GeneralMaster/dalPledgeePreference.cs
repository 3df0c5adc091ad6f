/*
 * Reads and maintains pledgee preference records for the current user's firm. The two master
 * methods build an APC_PledgeePreference helper bound to CurrentDatabase. They pass it the user's
 * login name, decrypted password, data string and firm number, and route any returned error text
 * through ExceptionFormating. getDPIDNAME does not use the helper: it queries TBLBPMAST directly
 * and turns a comma-separated list of ids into one bind parameter per id.
 */
using System;
using System.Linq;

namespace DataAccessLayer.Masters.GeneralMaster
{
    public class dalPledgeePreference : DALBase
    {
        public dalPledgeePreference(Model.User.modUsers user)
            : base(user)
        {
        }

        /// <summary>
        /// To Opreare On Pledgee Preference Master Table
        /// </summary>
        /// <returns>System.Data.DataTable</returns>
        public System.Data.DataTable PledgeePreferenceMaster()
        {
            System.Data.DataTable _objDtb = null;
            string _strError = string.Empty;
            // The helper must run on this DAL's connection, so OraConnection is set in the
            // initializer before the helper is used.
            ldNSDLDLL.Class.Masters.APC_PledgeePreference oSelvotec = new ldNSDLDLL.Class.Masters.APC_PledgeePreference
                                                                      {OraConnection = CurrentDatabase};

            // The stored password is decrypted only at the moment of the call; _strError starts
            // empty and can change only through the ref argument checked next.
            _objDtb = oSelvotec.PledgeePreference(user.LoginName,
                                              Model.Helper.EncryptionUtility.Decrypt(user.Password),
                                              user.DataString, user.FirmNumber, user.FiredFrom, ref _strError);
            if (Model.ExceptionFormating.HasError(_strError))
                Model.ExceptionFormating.SendException(_strError);
            return _objDtb;
        }
        /// <summary>
        /// To Add/Modify/Delete data from Pledgee Preference Master
        /// </summary>
        public string ConfigPledgeePreference(Model.Masters.GeneralMaster.modPledgeePreference _PledgeePreference)
        {
            string _mResult = string.Empty;
            ldNSDLDLL.Class.Masters.APC_PledgeePreference oSelvotec = new ldNSDLDLL.Class.Masters.APC_PledgeePreference
                                                                      {OraConnection = CurrentDatabase};

            // _mResult is both the ref argument and the assignment target. The return value is
            // assigned after the call completes, so it replaces whatever was written through the
            // reference, and that returned string is what HasError checks.
            _mResult = oSelvotec.AddEditDelete(
                        user.LoginName,
                        Model.Helper.EncryptionUtility.Decrypt(user.Password), 
                        user.DataString,
                        user.FirmNumber,
                        _PledgeePreference.CACTION,
                        _PledgeePreference.CPLEDGEEDPID,
                        _PledgeePreference.CPLEDGEEBOID,
                        _PledgeePreference.CPLEDGEEBONAME,
                        _PledgeePreference.NPREFERENCE,
                        ref _mResult);


            if (Model.ExceptionFormating.HasError(_mResult))
                Model.ExceptionFormating.SendException(_mResult);


            return _mResult;
        }

        /// <summary>
        /// To Get DP-ID & Name From Firm-Details
        /// </summary>
        /// <param name="str"></param>
        /// <returns>System.Data.DataTable</returns>        
        public System.Data.DataTable getDPIDNAME(string str)
        {
            System.Data.DataSet _objDs = null;
            try
            {
                System.Collections.Generic.List<string> _ids = new System.Collections.Generic.List<string>();
                // An input of "'A1', 'B''2',C3" yields A1, B'2 and C3. Each part is trimmed, one
                // surrounding pair of single quotes is removed and doubled quotes inside are
                // collapsed. Null input is treated as an empty string.
                foreach (string _part in (str ?? string.Empty).Split(','))
                {
                    string _id = _part.Trim();
                    if (_id.Length >= 2 && _id[0] == '\'' && _id[_id.Length - 1] == '\'')
                        _id = _id.Substring(1, _id.Length - 2).Replace("''", "'");
                    // Parts that end up empty are dropped, such as the middle of "a,,b" or a bare
                    // '' pair, which has length 2 and becomes empty once its quotes are stripped.
                    if (_id.Length > 0)
                        _ids.Add(_id);
                }
                // With no ids left, a single null value is bound so the IN list is never empty and
                // the SQL stays valid. Comparing Cbpid with null matches no row, so the table
                // comes back empty.
                if (_ids.Count == 0)
                    _ids.Add(null);

                // For three ids the clause reads Cbpid in(:DPID0, :DPID1, :DPID2). Only
                // placeholder names go into the text; the values are bound below.
                string _mQuery = " SELECT Cbpid, Cbpname "
                          + " FROM TBLBPMAST"
                          + " WHERE  Cbpid in(" + string.Join(", ", _ids.Select((v, i) => ":DPID" + i)) + ")";

                System.Data.Common.DbCommand _objDbCmd = CurrentDatabase.GetSqlStringCommand(_mQuery);
                // Parameter i is named DPIDi to match placeholder :DPIDi, so the list order and
                // the placeholder order stay aligned.
                for (int i = 0; i < _ids.Count; i++)
                    CurrentDatabase.AddInParameter(_objDbCmd, "DPID" + i, System.Data.DbType.String, _ids[i]);
                _objDs = CurrentDatabase.ExecuteDataSet(_objDbCmd);
            }
            catch (Exception ex)
            {
                // Any exception from parsing the list, building the command or running the query
                // is passed to Helper.SendException.
                Helper.SendException(ex);
            }
            return _objDs.Tables[0];
        }

    }
}
