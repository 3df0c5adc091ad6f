/*
 * Writes one inward/outward register entry to the Oracle table Tblinwardoutwarddetails, choosing
 * insert, update or delete from the model's ACTION string. SaveInwardOutwardRegister opens its own
 * connection and transaction, builds the SQL text piece by piece while binding each placeholder
 * through AddParameter, runs the statement once and commits, or rolls back and reports the
 * exception. DateOnly strips the time from the two date fields before they are bound, and
 * AddParameter turns null values into database NULL. Updates and deletes find the row by the
 * user's firm number together with its Oracle ROWID.
 */
using System;
using Model.Transactions;
using System.Data.SqlClient;
using Oracle.ManagedDataAccess.Client;

namespace DataAccessLayer.Transactions
{
    public partial class dalInwardOutwardRegister : DALBase
    {
        /// <summary>
        /// ACTION is compared case-sensitively against exactly "Add", "Edit" and "Delete"; any
        /// other value builds no SQL, so nothing is executed or committed, and the method returns
        /// the bare "99".
        /// </summary>
        public string SaveInwardOutwardRegister(modInwardOutwardRegister vmodInwardOutwardRegister)
        {
            int inskount = 0;
            // The connection and transaction are created per call and released in the finally
            // block, so no database state survives between calls.
            var cn = DBConnection.OraConnection(DBConnection.getConnectionString(user));
            cn.Open();
            // Declared dynamic, so Commit, Rollback and Dispose are resolved at run time against
            // the provider's transaction object.
            dynamic trans = cn.BeginTransaction();
            try
            {
                dynamic myCmd = cn.CreateCommand();
                myCmd.Transaction = trans;
                // With name binding, each :pName placeholder is matched to the parameter of the
                // same name rather than by position, so the order of the AddParameter calls does
                // not have to follow the placeholder order.
                myCmd.BindByName = true;
                if (vmodInwardOutwardRegister.ACTION == "Add")
                {
                    // The column list here and the placeholder list below must stay in step: both
                    // hold 25 entries, and the nth column receives the nth placeholder, so a new
                    // column has to be added at the same position in both.
                    myCmd.CommandText = @"Insert Into Tblinwardoutwarddetails";
                    myCmd.CommandText += @"(Nfirmnumber, Diodate, Cinwardoutward, Cioreceivedfrom, Ciodpid, Cioname, Cioparticulars,";
                    myCmd.CommandText += @"Ciodescription, Ciodrfdrnnumber, Nioquantity, Nionoofcertificate, Ciosignature, Cioactiontaken,";
                    myCmd.CommandText += @" Cioreasonforpending, Cioremarks, Cioremarks1, Ciodestination, Ciocity, Ciopincode, Ciothrough,";
                    myCmd.CommandText += @" Ciowaybillnumber, Diortodate, Ciortoreason, Cioresenddetails,Ciotradingcode)";
                    // Concatenation yields "...Ciotradingcode)Values(:pFirmNumber, ..." with no
                    // spaces, which Oracle still parses as a valid insert.
                    myCmd.CommandText += "Values";
                    var strValues = @"(:pFirmNumber, :pDate, :pInwardOutward, :pReceivedFrom, :pDpId, :pName, :pParticulars,";
                    AddParameter(myCmd, "pFirmNumber", user.FirmNumber);
                    AddParameter(myCmd, "pDate", DateOnly(vmodInwardOutwardRegister.DDATE));
                    // Only the first character of the selection is stored; an empty or null value
                    // throws here, inside the try, and leads to rollback.
                    AddParameter(myCmd, "pInwardOutward", vmodInwardOutwardRegister.CINOUTCBO.Substring(0, 1));
                    AddParameter(myCmd, "pReceivedFrom", vmodInwardOutwardRegister.CRECEIVEDFROM);
                    AddParameter(myCmd, "pDpId", vmodInwardOutwardRegister.CDPID);
                    AddParameter(myCmd, "pName", vmodInwardOutwardRegister.CNAME);
                    AddParameter(myCmd, "pParticulars", vmodInwardOutwardRegister.CPARTICULAR);
                    // Each fragment is appended only after its parameters are bound, so every
                    // placeholder in the text has a matching parameter by the time the command
                    // runs.
                    myCmd.CommandText += strValues;
                    strValues = @":pDescription, :pDrfDrnNumber, :pQuantity, :pNoOfCertificate, :pSignature, :pActionTaken,";
                    AddParameter(myCmd, "pDescription", vmodInwardOutwardRegister.CDESCRIPTION);
                    AddParameter(myCmd, "pDrfDrnNumber", vmodInwardOutwardRegister.CDRFDRNNUMBER);
                    AddParameter(myCmd, "pQuantity", vmodInwardOutwardRegister.NQUANTITY);
                    AddParameter(myCmd, "pNoOfCertificate", vmodInwardOutwardRegister.NNOOFCERTIFICATE);
                    AddParameter(myCmd, "pSignature", vmodInwardOutwardRegister.CSIGNATURE);
                    AddParameter(myCmd, "pActionTaken", vmodInwardOutwardRegister.CACTIONTAKEN);
                    myCmd.CommandText += strValues;
                    strValues = @":pReasonForPending, :pRemarks, :pRemarks1, :pDestination, :pCity, :pPincode, :pThrough,";
                    AddParameter(myCmd, "pReasonForPending", vmodInwardOutwardRegister.CREASONFORPENDING);
                    AddParameter(myCmd, "pRemarks", vmodInwardOutwardRegister.CREMARKS);
                    AddParameter(myCmd, "pRemarks1", vmodInwardOutwardRegister.CREMARKS1);
                    AddParameter(myCmd, "pDestination", vmodInwardOutwardRegister.CDESTINATION);
                    AddParameter(myCmd, "pCity", vmodInwardOutwardRegister.CCITY);
                    AddParameter(myCmd, "pPincode", vmodInwardOutwardRegister.CPINCODE);
                    AddParameter(myCmd, "pThrough", vmodInwardOutwardRegister.CTHROUGH);
                    myCmd.CommandText += strValues;
                    strValues = @":pWaybillNo, :pRtoDate, :pRtoReason, :pResendDetails,:pTradingCode)";
                    AddParameter(myCmd, "pWaybillNo", vmodInwardOutwardRegister.CWAYBILLNO);
                    AddParameter(myCmd, "pRtoDate", DateOnly(vmodInwardOutwardRegister.DRTODATE));
                    AddParameter(myCmd, "pRtoReason", vmodInwardOutwardRegister.CRTOREASON);
                    AddParameter(myCmd, "pResendDetails", vmodInwardOutwardRegister.CRESENDDETAILS);
                    AddParameter(myCmd, "pTradingCode", vmodInwardOutwardRegister.CTRADINGCODE);
                    myCmd.CommandText += strValues;
                }
                // The update leaves Nfirmnumber and Cinwardoutward untouched, so the
                // inward/outward flag and the firm of a row are fixed once inserted.
                if (vmodInwardOutwardRegister.ACTION == "Edit")
                {
                    myCmd.CommandText = "Update Tblinwardoutwarddetails";
                    var strValues = @" Set Diodate = :pDate, Cioreceivedfrom = :pReceivedFrom, Ciodpid = :pDpId,";
                    AddParameter(myCmd, "pDate", DateOnly(vmodInwardOutwardRegister.DDATE));
                    AddParameter(myCmd, "pReceivedFrom", vmodInwardOutwardRegister.CRECEIVEDFROM);
                    AddParameter(myCmd, "pDpId", vmodInwardOutwardRegister.CDPID);
                    myCmd.CommandText += strValues;
                    strValues = @" Cioname = :pName, Cioparticulars = :pParticulars, Ciodescription = :pDescription,";
                    AddParameter(myCmd, "pName", vmodInwardOutwardRegister.CNAME);
                    AddParameter(myCmd, "pParticulars", vmodInwardOutwardRegister.CPARTICULAR);
                    AddParameter(myCmd, "pDescription", vmodInwardOutwardRegister.CDESCRIPTION);
                    myCmd.CommandText += strValues;
                    strValues = @" Ciodrfdrnnumber =:pDrfDrnNumber, Nioquantity = :pQuantity,";
                    AddParameter(myCmd, "pDrfDrnNumber", vmodInwardOutwardRegister.CDRFDRNNUMBER);
                    AddParameter(myCmd, "pQuantity", vmodInwardOutwardRegister.NQUANTITY);
                    myCmd.CommandText += strValues;
                    strValues = @" Nionoofcertificate = :pNoOfCertificate, Ciosignature = :pSignature,";
                    AddParameter(myCmd, "pNoOfCertificate", vmodInwardOutwardRegister.NNOOFCERTIFICATE);
                    AddParameter(myCmd, "pSignature", vmodInwardOutwardRegister.CSIGNATURE);
                    myCmd.CommandText += strValues;
                    strValues = @" Cioactiontaken = :pActionTaken, Cioreasonforpending = :pReasonForPending,";
                    AddParameter(myCmd, "pActionTaken", vmodInwardOutwardRegister.CACTIONTAKEN);
                    AddParameter(myCmd, "pReasonForPending", vmodInwardOutwardRegister.CREASONFORPENDING);
                    myCmd.CommandText += strValues;
                    strValues = @" Cioremarks = :pRemarks, Cioremarks1 = :pRemarks1, Ciodestination = :pDestination,";
                    AddParameter(myCmd, "pRemarks", vmodInwardOutwardRegister.CREMARKS);
                    AddParameter(myCmd, "pRemarks1", vmodInwardOutwardRegister.CREMARKS1);
                    AddParameter(myCmd, "pDestination", vmodInwardOutwardRegister.CDESTINATION);
                    myCmd.CommandText += strValues;
                    strValues = @" Ciocity = :pCity, Ciopincode = :pPincode, Ciothrough = :pThrough,";
                    AddParameter(myCmd, "pCity", vmodInwardOutwardRegister.CCITY);
                    AddParameter(myCmd, "pPincode", vmodInwardOutwardRegister.CPINCODE);
                    AddParameter(myCmd, "pThrough", vmodInwardOutwardRegister.CTHROUGH);
                    myCmd.CommandText += strValues;
                    strValues = @" Ciowaybillnumber = :pWaybillNo, Diortodate = :pRtoDate,";
                    AddParameter(myCmd, "pWaybillNo", vmodInwardOutwardRegister.CWAYBILLNO);
                    AddParameter(myCmd, "pRtoDate", DateOnly(vmodInwardOutwardRegister.DRTODATE));
                    myCmd.CommandText += strValues;
                    // Cloginuser is set from Oracle's USER pseudo-column, the database account of
                    // the session, not from a bound value; the trailing comma relies on the
                    // Dentrydatetime assignment that is appended next.
                    strValues = @" Ciotradingcode=:pTradingCode,Ciortoreason = :pRtoReason, Cioresenddetails = :pResendDetails, Cloginuser = User,";
                    AddParameter(myCmd, "pTradingCode", vmodInwardOutwardRegister.CTRADINGCODE);
                    AddParameter(myCmd, "pRtoReason", vmodInwardOutwardRegister.CRTOREASON);
                    AddParameter(myCmd, "pResendDetails", vmodInwardOutwardRegister.CRESENDDETAILS);
                    myCmd.CommandText += strValues;
                    // Sysdate is evaluated by the database server, so the entry time follows the
                    // server clock, not the client's.
                    myCmd.CommandText += " Dentrydatetime = Sysdate";
                    // Filtering by firm number as well as ROWID means a ROWID that belongs to
                    // another firm's row matches nothing and updates zero rows.
                    strValues = @" Where Nfirmnumber = :pFirmNumber";
                    AddParameter(myCmd, "pFirmNumber", user.FirmNumber);
                    myCmd.CommandText += strValues;
                    strValues = @" And Rowid = :pRowid";
                    AddParameter(myCmd, "pRowid", vmodInwardOutwardRegister.ROWID);
                    myCmd.CommandText += strValues;
                }
                // The delete uses the same firm number and ROWID filter as the update, so at most
                // the one addressed row is removed.
                if (vmodInwardOutwardRegister.ACTION == "Delete")
                {
                    myCmd.CommandText = "Delete From Tblinwardoutwarddetails";
                    var strValues = @" Where Nfirmnumber = :pFirmNumber";
                    AddParameter(myCmd, "pFirmNumber", user.FirmNumber);
                    myCmd.CommandText += strValues;
                    strValues = @" And Rowid = :pRowid";
                    AddParameter(myCmd, "pRowid", vmodInwardOutwardRegister.ROWID);
                    myCmd.CommandText += strValues;
                }
                // CommandText is still empty when ACTION matched none of the three cases; skipping
                // execution then leaves the transaction uncommitted, and disposing it in the
                // finally block discards it.
                if (!string.IsNullOrWhiteSpace(myCmd.CommandText))
                {
                    inskount = myCmd.ExecuteNonQuery();
                    // The commit follows the single statement, so the insert, update or delete is
                    // made permanent only if it ran without throwing.
                    trans.Commit();
                }
            }
            catch (Exception ex)
            {
                // Rollback undoes the statement if it failed partway; the exception is handed to
                // Helper.SendException and not rethrown, so control continues to the finally block
                // and the return below.
                trans.Rollback();
                Helper.SendException(ex);
            }
            finally
            {
                // Runs on success, failure and the no-action path alike, so the transaction and
                // connection are always released.
                trans.Dispose();
                cn.Close();
                cn.Dispose();
            }

            // The reply is "99" followed by a message chosen only from ACTION, for example "Edit"
            // gives "99Updated Successfully".
            if (vmodInwardOutwardRegister.ACTION == "Add")
                return "99Inserted Successfully";
            else if (vmodInwardOutwardRegister.ACTION == "Edit")
                return "99Updated Successfully";
            else if (vmodInwardOutwardRegister.ACTION == "Delete")
                return "99Deleted Successfully";
            else
                return "99";
        }

        /// <summary>
        /// ADO.NET providers send SQL NULL only for DBNull.Value, so a null model field is replaced
        /// before the OracleParameter is created.
        /// </summary>
        private static void AddParameter(dynamic command, string name, object value)
        {
            command.Parameters.Add(new OracleParameter(name, value ?? DBNull.Value));
        }

        /// <summary>
        /// A null date becomes DBNull.Value; anything else goes through Convert.ToDateTime and is
        /// cut to midnight, so a value at 14:30 is stored as 00:00 of the same day, and an
        /// unparsable string throws a FormatException.
        /// </summary>
        private static object DateOnly(object value)
        {
            return value == null ? (object)DBNull.Value : Convert.ToDateTime(value).Date;
        }
    }
}
