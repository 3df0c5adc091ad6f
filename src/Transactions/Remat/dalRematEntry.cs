/*
 * Loads active remat records from Tblremat for the user's firm and saves one record through the
 * dpnsdl.sp_remat stored procedure. getRematDetails maps the calling form to a file type code and
 * can narrow the rows to one RRN number. SetRematEntry copies each field of a modRematEntry into a
 * named parameter, formatting dates as dd/MM/yyyy strings, and returns the trimmed ORESULT text.
 * The two methods share only the inherited CurrentDatabase and user.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using Model;
using System.Data.Common;
namespace DataAccessLayer.Transactions.Remat
{
   public class dalRematEntry:DALBase
    {

       public dalRematEntry(Model.User.modUsers user):base(user)
        {
        }

       /// <summary>
       /// Returns rows with CSTATUSFLAG 'A' for the firm and chosen file type. A vRRNNumber of 0 or
       /// less returns every RRN; a positive value returns only that RRN.
       /// </summary>
       public DataTable  getRematDetails(Int64 vRRNNumber, Model.Settings.FormType vFormType )
       {
           StringBuilder strSql = new StringBuilder();


           DataSet ds = null;

           try 
           {
               // The entry, modification, delete and print forms query file type 902; every other
               // form type falls back to 900. For example, _mnuGen_REMATPRINT gives 902.
               int vFiletype=900;
               if (vFormType == Model.Settings.FormType._mnuGen_REMATENTRY ||  
                   vFormType ==  Model.Settings.FormType._mnuGen_REMATMODIF ||  
                   vFormType ==  Model.Settings.FormType._mnuGen_REMATDELETE ||  
                   vFormType ==  Model.Settings.FormType._mnuGen_REMATPRINT )  
                   vFiletype=902;
                   

               strSql.Append(" SELECT Ntransaction, Dentrydate, Nrrnnumber, Crrfnumber, Ntypeofsecurities, Cclientboid, ");
               strSql.Append(" Csecondholder, Cthirdholder, Cisincode, Nquantity, Crrnstatus, Ctypeoflot, Dlockinreleasedate, ");
               // Client and ISIN names are looked up per row by Dpnsdl.Fnchkvalue with the firm
               // number and returned as Clientname and Isinname.
               strSql.AppendFormat(" Nlockincode, Clockinremarks, Dpnsdl.Fnchkvalue('Clmast', {0}, Cclientboid) AS Clientname, Nfiletype, ",user.FirmNumber);
               strSql.AppendFormat(" Dpnsdl.Fnchkvalue('Isin', {0}, Cisincode) AS Isinname, Cmaker, Cstatusflag,Cmutualfundindicator, callunitsamountindicator, ccouriercode, cinternaldocumentid, ddispatchdate ", user.FirmNumber);
               strSql.Append(" FROM Tblremat ");
               strSql.Append(String.Format(" WHERE Nfirmnumber  = {0} And CSTATUSFLAG = 'A' ",user.FirmNumber));
               strSql.AppendFormat(" AND Nfiletype = {0} ",vFiletype);
               // The RRN number is written into the SQL as a quoted literal and compared with
               // Nrrnnumber.
               if (vRRNNumber > 0) 
                   strSql.Append(String.Format(" And Nrrnnumber = '{0}' ",vRRNNumber));
               DbCommand cmdSql = CurrentDatabase.GetSqlStringCommand(System.Convert.ToString(strSql));
               ds = CurrentDatabase.ExecuteDataSet(cmdSql);
           }
           catch(Exception ex)
           {
               // Errors are passed to Helper.SendException and are not rethrown.
               Helper.SendException(ex);
           }
           return ds.Tables[0];
       }

       /// <summary>
       /// Saves one remat record, with the model's CACTION sent as IMUACT. This method has no
       /// try/catch, unlike getRematDetails, so any exception from building parameters or from the
       /// call reaches the caller.
       /// </summary>
       public string SetRematEntry(Model.Transactions.Remat.modRematEntry vRematEntry)
        {
            string result = string.Empty;
            
            result = string.Empty;
               var cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_remat");

               // ORESULT returns the procedure's message, up to 5000 characters.
               CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);

               CurrentDatabase.AddInParameter(cmd, "IMUACT", DbType.AnsiString, vRematEntry.CACTION);
               CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);
               CurrentDatabase.AddInParameter(cmd, "intransaction", DbType.Int32, vRematEntry.NTRANSACTION);
               // Each date, including the entry, lock-in release, document received and dispatch
               // dates, is sent as a dd/MM/yyyy string rather than as a date type.
               CurrentDatabase.AddInParameter(cmd, "identrydate", DbType.AnsiString,String.Format("{0:dd/MM/yyyy}", vRematEntry.DENTRYDATE));
               CurrentDatabase.AddInParameter(cmd, "inrrnnumber", DbType.Int32, vRematEntry.NRRNNUMBER);
               CurrentDatabase.AddInParameter(cmd, "icrrfnumber", DbType.AnsiString, vRematEntry.CRRFNUMBER);
               CurrentDatabase.AddInParameter(cmd, "intypeofsecurities", DbType.Int32, vRematEntry.NTYPEOFSECURITIES);
               CurrentDatabase.AddInParameter(cmd, "icclientboid", DbType.AnsiString, vRematEntry.CCLIENTBOID);
               CurrentDatabase.AddInParameter(cmd, "icsecondholder", DbType.AnsiString, vRematEntry.CSECONDHOLDER);
               CurrentDatabase.AddInParameter(cmd, "icthirdholder", DbType.AnsiString, vRematEntry.CTHIRDHOLDER);
               CurrentDatabase.AddInParameter(cmd, "icisincode", DbType.AnsiString, vRematEntry.CISINCODE);
               // Quantity goes as a decimal. The other numeric fields go as Int32.
               CurrentDatabase.AddInParameter(cmd, "inquantity", DbType.Decimal, vRematEntry.NQUANTITY);
               CurrentDatabase.AddInParameter(cmd, "icrrnstatus", DbType.AnsiString, vRematEntry.CRRNSTATUS);
               CurrentDatabase.AddInParameter(cmd, "ictypeoflot", DbType.AnsiString, vRematEntry.CTYPEOFLOT);
               CurrentDatabase.AddInParameter(cmd, "idlockinreleasedate", DbType.AnsiString, String.Format("{0:dd/MM/yyyy}", vRematEntry.DLOCKINRELEASEDATE));
               CurrentDatabase.AddInParameter(cmd, "inlockincode", DbType.Int32, vRematEntry.NLOCKINCODE);
               CurrentDatabase.AddInParameter(cmd, "iclockinremarks", DbType.AnsiString, vRematEntry.CLOCKINREMARKS);
               CurrentDatabase.AddInParameter(cmd, "innoofcert", DbType.Int32, vRematEntry.NNOOFCERTIFICATE);
               CurrentDatabase.AddInParameter(cmd, "infiletype", DbType.Int32, vRematEntry.NFILETYPE);
               CurrentDatabase.AddInParameter(cmd, "icdocumentreceiveddate", DbType.AnsiString,
                   String.Format("{0:dd/MM/yyyy}", vRematEntry.DDocumentReceivedDate));
               // A CIsMutualFundISIN of 'Y' is sent as 'M'. Any other value, including null, is
               // sent as a single space.
               CurrentDatabase.AddInParameter(cmd, "icmutualfundindicator", DbType.AnsiString,vRematEntry.CIsMutualFundISIN == "Y" ? "M" : " ");
               CurrentDatabase.AddInParameter(cmd, "icallunitsamountindicator", DbType.AnsiString, vRematEntry.CAllUnitsAmountNone);
               CurrentDatabase.AddInParameter(cmd, "iccouriercode", DbType.AnsiString, vRematEntry.CCourierCode);
               CurrentDatabase.AddInParameter(cmd, "icinternaldocumentid", DbType.AnsiString, vRematEntry.CInternalID);
               CurrentDatabase.AddInParameter(cmd, "iddispatchdate", DbType.AnsiString, 
                   String.Format("{0:dd/MM/yyyy}", vRematEntry.DDispatchDate));
               // The callback reads ORESULT. Whatever Helper.BeginTran returns becomes the result.
               result = Helper.BeginTran(CurrentDatabase, cmd, () =>
                {
                    result = System.Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                    return result;
                });
            
           
            // Surrounding whitespace is trimmed from the procedure's message before it is
            // returned.
            return result.Trim();
        }
        
     
    }
}
