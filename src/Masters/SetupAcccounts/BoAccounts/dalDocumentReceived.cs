/*
 * Reads and saves the documents recorded as received for a client account. getDocumentReceived
 * selects rows from tblcustcheck for the user's firm, narrowed by holder flag and BO id when those
 * are given, and returns the first result table. setDocumentReceived sends one modDocumentReceived
 * record to dpnsdl.sp_clchecklist and returns the procedure's text result. That record holds given
 * flags for PAN, passport, driving licence, voter id, MAPIN card and signature, plus the details
 * of each document. The two methods share only CurrentDatabase and the user.
 */
using Model.Masters.SetupAccounts.BoAccounts;
using Model.User;
using Oracle.ManagedDataAccess.Client;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using Model.Helper;
using System.Data;
using System;
using System.Text;


namespace DataAccessLayer.Masters.SetupAcccounts.BoAccounts
{
    public class dalDocumentReceived : DALBase
    {
        public dalDocumentReceived(modUsers user)
            : base(user)
        {
        }

        public DataTable getDocumentReceived(string vBoid, string vSelectedHolder)
        {
            DataSet ds = null;
            try
            {
               

                // The SQL is built in pieces. The firm number is formatted straight into the text,
                // while the holder flag and BO id go in as bind variables that are added only when
                // non-blank.
                StringBuilder sb = new StringBuilder();
                sb.Append("Select * from tblcustcheck ");
                sb.Append(string.Format(" Where nFirmNumber = {0} ", user.FirmNumber));

                // A blank or null holder flag adds no condition, so rows for every holder are
                // returned; a blank BO id likewise returns rows for every client of the firm.
                // Example: with vBoid set and vSelectedHolder empty, the text ends with
                // nFirmNumber = n and CCLIENTBOID = :CCLIENTBOID.
                if (!string.IsNullOrWhiteSpace(vSelectedHolder))
                    sb.Append(" and CHOLDERFLAG = :CHOLDERFLAG ");

                if (!string.IsNullOrWhiteSpace(vBoid))
                    sb.Append(" and CCLIENTBOID = :CCLIENTBOID ");

                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));

                // Parameters are added under the same conditions, and in the same order, as their
                // placeholders were appended. That way each placeholder gets exactly one value
                // whether the provider binds by name or by position.
                if (!string.IsNullOrWhiteSpace(vSelectedHolder))
                    CurrentDatabase.AddInParameter(cmd, "CHOLDERFLAG", DbType.AnsiString, vSelectedHolder);

                if (!string.IsNullOrWhiteSpace(vBoid))
                    CurrentDatabase.AddInParameter(cmd, "CCLIENTBOID", DbType.AnsiString, vBoid);

                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                // Any failure while building or running the query is handed to
                // Helper.SendException.
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        public string setDocumentReceived(modDocumentReceived vDocumentReceived)
        {
            string result = string.Empty;

            DbCommand mDbCommand;
            // The action value IMUACT is fixed to "U" for every call from this method.
            mDbCommand = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_clchecklist");
            // ORESULT receives the procedure's message, with room for up to 2000 characters.
            CurrentDatabase.AddOutParameter(mDbCommand, "ORESULT", DbType.AnsiString, 2000);
            CurrentDatabase.AddInParameter(mDbCommand, "IMUACT", DbType.AnsiString, "U");
           

            // Every in parameter is named after the matching property of vDocumentReceived and
            // copied from it unchanged as an ANSI string. No field is checked or converted here.
            CurrentDatabase.AddInParameter(mDbCommand, "CCLIENTBOID", DbType.AnsiString, vDocumentReceived.CCLIENTBOID);
            CurrentDatabase.AddInParameter(mDbCommand, "CDPINTERNALREFERENCENO", DbType.AnsiString, vDocumentReceived.CDPINTERNALREFERENCENO);
            
           

            // Six GIVEN values come first, one per document kind. The number and contact fields
            // for PAN, passport, driving licence, voter id and MAPIN card follow in that order.
            CurrentDatabase.AddInParameter(mDbCommand, "CPANNUMBERGIVEN", DbType.AnsiString, vDocumentReceived.CPANNUMBERGIVEN);
            CurrentDatabase.AddInParameter(mDbCommand, "CPASSPORTGIVEN", DbType.AnsiString, vDocumentReceived.CPASSPORTGIVEN);

            CurrentDatabase.AddInParameter(mDbCommand, "CDRIVINGLICENCEGIVEN", DbType.AnsiString, vDocumentReceived.CDRIVINGLICENCEGIVEN);
            CurrentDatabase.AddInParameter(mDbCommand, "CVOTERSIDGIVEN", DbType.AnsiString, vDocumentReceived.CVOTERSIDGIVEN);
            
            CurrentDatabase.AddInParameter(mDbCommand, "CMAPINCARDGIVEN", DbType.AnsiString, vDocumentReceived.CMAPINCARDGIVEN);
            
             CurrentDatabase.AddInParameter(mDbCommand, "CSIGNATUREGIVEN", DbType.AnsiString, vDocumentReceived.CSIGNATUREGIVEN); 
           
            CurrentDatabase.AddInParameter(mDbCommand, "CPANCARDNUMBER", DbType.AnsiString, vDocumentReceived.CPANCARDNUMBER);
            

            
            // The passport block carries eleven values: number, three address lines, city, state,
            // country, PIN code, telephone, fax and e-mail.
            CurrentDatabase.AddInParameter(mDbCommand, "CPASSPORTNUMBER", DbType.AnsiString, vDocumentReceived.CPASSPORTNUMBER);
            CurrentDatabase.AddInParameter(mDbCommand, "CPASSPORTADDRESS1", DbType.AnsiString, vDocumentReceived.CPASSPORTADDRESS1);
            CurrentDatabase.AddInParameter(mDbCommand, "CPASSPORTADDRESS2", DbType.AnsiString, vDocumentReceived.CPASSPORTADDRESS2);
            CurrentDatabase.AddInParameter(mDbCommand, "CPASSPORTADDRESS3", DbType.AnsiString, vDocumentReceived.CPASSPORTADDRESS3);
            CurrentDatabase.AddInParameter(mDbCommand, "CPASSPORTCITY", DbType.AnsiString, vDocumentReceived.CPASSPORTCITY);
            CurrentDatabase.AddInParameter(mDbCommand, "CPASSPORTSTATE", DbType.AnsiString, vDocumentReceived.CPASSPORTSTATE);
            CurrentDatabase.AddInParameter(mDbCommand, "CPASSPORTCOUNTRY", DbType.AnsiString, vDocumentReceived.CPASSPORTCOUNTRY);
            CurrentDatabase.AddInParameter(mDbCommand, "CPASSPINCODE", DbType.AnsiString, vDocumentReceived.CPASSPINCODE);
            CurrentDatabase.AddInParameter(mDbCommand, "CPASSPORTTELNUMBER", DbType.AnsiString, vDocumentReceived.CPASSPORTTELNUMBER);
            CurrentDatabase.AddInParameter(mDbCommand, "CPASSPORTFAXNUMBER", DbType.AnsiString, vDocumentReceived.CPASSPORTFAXNUMBER);
            
            CurrentDatabase.AddInParameter(mDbCommand, "CPASSPORTEMAIL", DbType.AnsiString, vDocumentReceived.CPASSPORTEMAIL);
            

            
            // The driving licence block carries the same eleven kinds of value as the passport
            // block.
            CurrentDatabase.AddInParameter(mDbCommand, "CDRIVINGLICENCENUMBER", DbType.AnsiString, vDocumentReceived.CDRIVINGLICENCENUMBER);
            CurrentDatabase.AddInParameter(mDbCommand, "CDRIVINGLICENCEADDRESS1", DbType.AnsiString, vDocumentReceived.CDRIVINGLICENCEADDRESS1);
            CurrentDatabase.AddInParameter(mDbCommand, "CDRIVINGLICENCEADDRESS2", DbType.AnsiString, vDocumentReceived.CDRIVINGLICENCEADDRESS2);
            CurrentDatabase.AddInParameter(mDbCommand, "CDRIVINGLICENCEADDRESS3", DbType.AnsiString, vDocumentReceived.CDRIVINGLICENCEADDRESS3);
            CurrentDatabase.AddInParameter(mDbCommand, "CDRIVINGLICENCECITY", DbType.AnsiString, vDocumentReceived.CDRIVINGLICENCECITY);
            CurrentDatabase.AddInParameter(mDbCommand, "CDRIVINGLICENCESTATE", DbType.AnsiString, vDocumentReceived.CDRIVINGLICENCESTATE);
            CurrentDatabase.AddInParameter(mDbCommand, "CDRIVINGLICENCECOUNTRY", DbType.AnsiString, vDocumentReceived.CDRIVINGLICENCECOUNTRY);
            CurrentDatabase.AddInParameter(mDbCommand, "CDRIVINGLICENCEPINCODE", DbType.AnsiString, vDocumentReceived.CDRIVINGLICENCEPINCODE);
            CurrentDatabase.AddInParameter(mDbCommand, "CDRIVINGLICENCETELNUMBER", DbType.AnsiString, vDocumentReceived.CDRIVINGLICENCETELNUMBER);
            CurrentDatabase.AddInParameter(mDbCommand, "CDRIVINGLICENCEFAXNUMBER", DbType.AnsiString, vDocumentReceived.CDRIVINGLICENCEFAXNUMBER);

            

            CurrentDatabase.AddInParameter(mDbCommand, "CDRIVINGLICENCEEMAIL", DbType.AnsiString, vDocumentReceived.CDRIVINGLICENCEEMAIL);

            


            
            // The voter id block is shorter, with eight values and no country, fax or e-mail.
            CurrentDatabase.AddInParameter(mDbCommand, "CVOTERIDCARDNUMBER", DbType.AnsiString, vDocumentReceived.CVOTERIDCARDNUMBER);
            CurrentDatabase.AddInParameter(mDbCommand, "CVOTERIDCARDADDRESS1", DbType.AnsiString, vDocumentReceived.CVOTERIDCARDADDRESS1);
            CurrentDatabase.AddInParameter(mDbCommand, "CVOTERIDCARDADDRESS2", DbType.AnsiString, vDocumentReceived.CVOTERIDCARDADDRESS2);
            CurrentDatabase.AddInParameter(mDbCommand, "CVOTERIDCARDADDRESS3", DbType.AnsiString, vDocumentReceived.CVOTERIDCARDADDRESS3);
            CurrentDatabase.AddInParameter(mDbCommand, "CVOTERIDCARDCITY", DbType.AnsiString, vDocumentReceived.CVOTERIDCARDCITY);
            CurrentDatabase.AddInParameter(mDbCommand, "CVOTERIDCARDSTATE", DbType.AnsiString, vDocumentReceived.CVOTERIDCARDSTATE);
            CurrentDatabase.AddInParameter(mDbCommand, "CVOTERIDCARDPINCODE", DbType.AnsiString, vDocumentReceived.CVOTERIDCARDPINCODE);
            CurrentDatabase.AddInParameter(mDbCommand, "CVOTERIDCARDTELNUMBER", DbType.AnsiString, vDocumentReceived.CVOTERIDCARDTELNUMBER);
           

           
            // The MAPIN card has only a number, and the signature flag has no detail fields at
            // all.
            CurrentDatabase.AddInParameter(mDbCommand, "CMAPINCARDNUMBER", DbType.AnsiString, vDocumentReceived.CMAPINCARDNUMBER);
            

            
            CurrentDatabase.AddInParameter(mDbCommand, "CREMARKS", DbType.AnsiString, vDocumentReceived.CREMARKS);
            

            
            CurrentDatabase.AddInParameter(mDbCommand, "CHOLDERFLAG", DbType.AnsiString, vDocumentReceived.CHOLDERFLAG);


            // The callback reads the output parameter as text, and whatever Helper.BeginTran
            // returns becomes this method's result.
            result = Helper.BeginTran(CurrentDatabase, mDbCommand, () =>
            {
                result = Convert.ToString(CurrentDatabase.GetParameterValue(mDbCommand, "Oresult"));
                return result;
            });

            return result;
        }
    }
}
