/*
 * Fetches instruction-status report data through APC_InstructionsStatus and lists the database
 * accounts offered as makers. getInstructionStatus turns the requested InstructionType into an
 * order-number type and the numeric NINSTRUCTIONSTATUS into a status type. It also joins each slip
 * prefix to its slip number. It then calls InstructionsStatus on CurrentDatabase with the user's
 * decrypted password and these filters. Error text returned through the ref message is passed to
 * ExceptionFormating when HasError flags it. getMakerDetails queries Oracle's Dba_Users view
 * directly with a fixed SQL string.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using Model.Settings;

using ldNSDLDLL.Class.Reports;
namespace DataAccessLayer.Transactions
{
    public class dalInstructionStatus : DALBase
    {
        public dalInstructionStatus(Model.User.modUsers oUser)
            : base(oUser)
        {
        }

        #region "Get Instrutions Status"
        /// <summary>
        /// Translates the UI filters into the argument types of
        /// APC_InstructionsStatus.InstructionsStatus and returns the table that call produces.
        /// </summary>
        public DataTable getInstructionStatus(Model.Transactions.modInstructionStatus vmodInstructionStatus, InstructionType vInstructionType)
        {
            // These defaults stay in force when a switch below has no matching case. An
            // InstructionType not listed keeps CONF_OFF, and a status number outside 0 to 5 keeps
            // BOTH.
            APC_InstructionsStatus.InstructionTypeOrderNoType xintTypeOrderNoType = APC_InstructionsStatus.InstructionTypeOrderNoType.CONF_OFF;
            APC_InstructionsStatus.InstructionsStatusType xInstructionsStatusType = APC_InstructionsStatus.InstructionsStatusType.BOTH;

            // Several instruction types share one order-number type. CONFOFFMKTDELIVERY and
            // BALTRANSFERDEBIT both give CONF_OFF, CONFOFFMKTRECEIPT and BALTRANSFERCREDIT give
            // CONF_ON, and PLEDGEREQUEST and PLEDGECREATION give PLEDGE_CONF.
            switch (vInstructionType)
            {
                case InstructionType.DEMATREQUEST:
                    xintTypeOrderNoType = APC_InstructionsStatus.InstructionTypeOrderNoType.BOTH;
                    break;
                case InstructionType.OFFMKTDELIVERY:
                    xintTypeOrderNoType = APC_InstructionsStatus.InstructionTypeOrderNoType.OFFMKTDELIVERY;
                    break;
                case InstructionType.OFFMKTRECEIPT:
                    xintTypeOrderNoType = APC_InstructionsStatus.InstructionTypeOrderNoType.OFFMKTRECEIPT;
                    break;
                case InstructionType.ONMKTDELIVERY:
                    xintTypeOrderNoType = APC_InstructionsStatus.InstructionTypeOrderNoType.ONMKTDELIVERY;
                    break;
                case InstructionType.CONFOFFMKTDELIVERY:
                case InstructionType.BALTRANSFERDEBIT:
                    xintTypeOrderNoType = APC_InstructionsStatus.InstructionTypeOrderNoType.CONF_OFF;
                    break;
                case InstructionType.CONFOFFMKTRECEIPT:
                case InstructionType.BALTRANSFERCREDIT:
                    xintTypeOrderNoType = APC_InstructionsStatus.InstructionTypeOrderNoType.CONF_ON;
                    break;
                case InstructionType.INVOCATION:
                    xintTypeOrderNoType = APC_InstructionsStatus.InstructionTypeOrderNoType.PLEDGE;
                    break;
                case InstructionType.PLEDGEREQUEST:
                case InstructionType.PLEDGECREATION:
                    xintTypeOrderNoType = APC_InstructionsStatus.InstructionTypeOrderNoType.PLEDGE_CONF;
                    break;
                case InstructionType.REPLEDGEREQUEST:
                    xintTypeOrderNoType = APC_InstructionsStatus.InstructionTypeOrderNoType.REPLEDGE_CONF;
                    break;
                case InstructionType.PLEDGEINVOCSETTLEMENT:
                    xintTypeOrderNoType = APC_InstructionsStatus.InstructionTypeOrderNoType.PLEDGE_SETLMT;
                    break;
                case InstructionType.REPLEDGEINVOCSETTLEMENT:
                    xintTypeOrderNoType = APC_InstructionsStatus.InstructionTypeOrderNoType.REPLEDGE_SETLMT;
                    break;
            }

            // The status number maps by position: 0 gives ALL, 1 NOTEXECUTED, 2 EXECUTED, 3
            // EXPIRED, 4 COMISSION_INVOCATION and 5 COMISSION_SETTLEMENT.
            switch (vmodInstructionStatus.NINSTRUCTIONSTATUS)
            {
                case 0:
                    xInstructionsStatusType = APC_InstructionsStatus.InstructionsStatusType.ALL;
                    break;
                case 1:
                    xInstructionsStatusType = APC_InstructionsStatus.InstructionsStatusType.NOTEXECUTED;
                    break;
                case 2:
                    xInstructionsStatusType = APC_InstructionsStatus.InstructionsStatusType.EXECUTED;
                    break;
                case 3:
                    xInstructionsStatusType = APC_InstructionsStatus.InstructionsStatusType.EXPIRED;
                    break;
                case 4:
                    xInstructionsStatusType = APC_InstructionsStatus.InstructionsStatusType.COMISSION_INVOCATION;
                    break;
                case 5:
                    xInstructionsStatusType = APC_InstructionsStatus.InstructionsStatusType.COMISSION_SETTLEMENT;
                    break;

            }
            string xCFROMSLIPPX;
            string xCTOSLIPPX;

            // A blank prefix is replaced by two spaces before the slip number is appended. A null
            // prefix with slip "123" gives "  123", and prefix "AB" gives "AB123".
            xCFROMSLIPPX = !string.IsNullOrWhiteSpace(vmodInstructionStatus.FROMSLIPPX) ? vmodInstructionStatus.FROMSLIPPX : "  ";
            xCTOSLIPPX = !string.IsNullOrWhiteSpace(vmodInstructionStatus.TOSLIPPX) ? vmodInstructionStatus.TOSLIPPX : "  ";
            string xCFROMSLIP;
            string xCTOSLIP;
            xCFROMSLIP = xCFROMSLIPPX + vmodInstructionStatus.FROMSLIP;
            xCTOSLIP = xCTOSLIPPX + vmodInstructionStatus.TOSLIP;
            string xMessage = string.Empty;

            // The component is given CurrentDatabase, cast to object, as its connection before the
            // query call.
            APC_InstructionsStatus oInstructionStatus = new APC_InstructionsStatus();
            oInstructionStatus.OraConnection = (object)this.CurrentDatabase;
            // For the SLIP report the type flag is "R" and the status filter is forced to BOTH,
            // ignoring NINSTRUCTIONSTATUS; any other report sends "T" and the mapped status. A
            // slip value that is still only whitespace, such as "  " from a blank prefix and a
            // null number, is sent as an empty string.
            DataTable dtInstructionsStatus = oInstructionStatus.InstructionsStatus(user.LoginName, Model.Helper.EncryptionUtility.Decrypt(user.Password), user.DataString,
                                                         user.FirmNumber, vmodInstructionStatus.DFROMEXECUTIONDATE, vmodInstructionStatus.DTOEXECUTIONDATE, xintTypeOrderNoType,
                                                        vmodInstructionStatus.ReportName == ReportName.SLIP ? "R" : "T",
                                                        vmodInstructionStatus.ReportName == ReportName.SLIP ? APC_InstructionsStatus.InstructionsStatusType.BOTH : xInstructionsStatusType,
                                                        vmodInstructionStatus.CBRANCHCODE, vmodInstructionStatus.CREGIONCODE,
                                                        !string.IsNullOrWhiteSpace(xCFROMSLIP) ? xCFROMSLIP : string.Empty,
                                                        !string.IsNullOrWhiteSpace(xCTOSLIP) ? xCTOSLIP : string.Empty,
                                                        !string.IsNullOrWhiteSpace(vmodInstructionStatus.SETTLENO) ? vmodInstructionStatus.SETTLENO : string.Empty,
                                                        vmodInstructionStatus.FromClientCode, vmodInstructionStatus.ToClientCode,
                                                        vmodInstructionStatus.CMAKER, user.FiredFrom, ref xMessage);

            // The error text is checked only after the call returns, and dtInstructionsStatus is
            // returned on the next line.
            if (Model.ExceptionFormating.HasError(xMessage)) Model.ExceptionFormating.SendException(xMessage);

            return dtInstructionsStatus;
        }
        #endregion


    
        /// <summary>
        /// Returns the user names of accounts whose default tablespace is 'USR', excluding SYSTEM,
        /// sorted by name, as the first table of the result.
        /// </summary>
        public DataTable getMakerDetails()
        {
            DataSet Ds = null;
            StringBuilder SBQuery = new StringBuilder();
            try
            {
                SBQuery.Append("Select Username ");
                SBQuery.Append(" From Dba_Users ");
                SBQuery.Append(" Where Default_Tablespace = 'USR' ");
                SBQuery.Append("   And Username != 'SYSTEM' ");
                SBQuery.Append(" Order By Username ");

                DbCommand oDBCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(SBQuery));
                Ds = CurrentDatabase.ExecuteDataSet(oDBCommand);
            }
            catch (Exception oAppEx)
            {
                Helper.SendException(oAppEx);
            }
            return Ds.Tables[0];
        }
    }
}
