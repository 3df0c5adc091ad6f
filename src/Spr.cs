namespace DataAccessLayer
{
    /// <summary>
    /// Holds the schema-qualified stored procedure names that the data access layer calls. Every
    /// value is a const, so the compiler copies it into each assembly that reads it. After changing
    /// a value, rebuild every such assembly, or it keeps calling the old procedure. Each string
    /// must name a procedure under the dpnsdl schema in the target database. A renamed or missing
    /// procedure is not caught at compile time; it fails only when the command runs.
    /// </summary>
    public static class Spr
    {
        #region SP Names
        //this will be sp to export ddpi instructions
        public const string ExportInstruction = "dpnsdl.Sp_Exportinstructions";
        //this will be sp to export Dis instructions
        public const string ExportDIS = "dpnsdl.Sp_Dismasterupload";
        //this will be sp to export Holding details
        public const string ExportHolding = "dpnsdl.Sp_Exportholding";
        /// this variable containes sp name to extract data from miles tran tables for Co. Regn.
        public const string ExportMilesTran = "dpnsdl.Sp_Expmilestran";
        /// this variable containes sp name to extract data from miles hold tables for Co. Regn.
        public const string ExportMilesHolding = "dpnsdl.Sp_Expmileshold";
        /// <summary>
        /// sp name to extract instruction from ddpi
        /// </summary>
        public const string BulkExportInstruction = "dpnsdl.sp_bulkexport";
        public const string ExportODINHolding = "dpnsdl.Sp_Exportholdingtoodin";

        /// <summary>
        /// sp name to extract data for client modification
        /// </summary>
        public const string ExportClientModification = "dpnsdl.sp_exportclmodification";

        /// <summary>
        /// sp name to Import BSDA Valuation file data
        /// </summary>
        public const string ImportBSDAValuation = "dpnsdl.sp_importbsdavaluation";
        public const string SPLDDematComaprison = "dpnsdl.SP_LDDEMATVERIFY";

        //to retrive signature from Database
        public const string GetSignature = "dpnsdl.sp_getsignature";

        //this varaible will hold SP name to SetCorporateSignature
        public const string SetCorporateSignature = "dpnsdl.Sp_Impcorporatesignatory";

        public const string GetVerifyInstruction = "dpnsdl.SP_VERIFY";
        public const string POAMaster = "dpnsdl.SP_UPDATEPOA";
        public const string GetRejectInstruction = "dpnsdl.SP_REJECT";
        public const string ClientCombinedInstruction = "dpnsdl.SP_INSTCLIENTLN";
        public const string SPPOAInstruction = "dpnsdl.Sp_Instpoa";
        public const string SPIDPPOA = "dpnsdl.sp_instidpoa";

        //this will be Stored procedure mane for Inter Depository  Intructions
        public const string InterDepositoryInstruction = "dpnsdl.SP_INTERDEPOSITORY";
        //this will be Stored procedure mane for Client Instruction  
        public const string ClientInstruction = "dpnsdl.Sp_Instclient";
        public const string ClientAccountStatus = "dpnsdl.SP_CLIENTACCOUNT";
        public const string PayInInstruction = "dpnsdl.sp_instpayin";
        public const string PayOutInstruction = "dpnsdl.SP_INSTPAYOUT";
        public const string InterSettelment = "dpnsdl.Sp_Instintersettle";
        public const string CMPoolTransferInstruction = "dpnsdl.SP_INSTPOOLTOPOOLCM";
        public const string PoolToPoolInstruction = "dpnsdl.SP_INSTPOOLTOPOOL";
        public const string Courierdetails = "dpnsdl.Sp_Courierdetails";
        public const string RemissierSchemeDetail = "dpnsdl.Sp_Remissierscheme";
        public const string ClientCloseInstruction = "dpnsdl.SP_INSTCLIENTCLOSE";
        //This Sp is used for save user configuration
        public const string UserConfig = "dpnsdl.sp_userconfig";
        /// <summary>
        /// Pledge setup has separate verify and reverify procedures. Pledge invocation and closure
        /// are further down, each with its own confirmation procedure.
        /// </summary>
        public const string PledgeRequest = "dpnsdl.SP_PLEDGESETUP";
        public const string Pledgesetupverify = "dpnsdl.Sp_Pledgesetupverify";
        public const string PledgesetupReverify = "dpnsdl.sp_pledgesetupreverify";
        public const string PledgeConfirmation = "dpnsdl.Sp_Pledgeconfirmation";
        public const string PledgeReject = "dpnsdl.Sp_Pledgesetupreject";
        //this will be Stored procedure mane for Company Master Setup       
        public const string InsertCompany = "dpnsdl.SP_COMPANYMASTER";
        public const string InsertFinancialYear = "dpnsdl.Sp_Finyear";
        //this will be Stored procedure mane for Company Parameter 
        public const string UpdateCompanyParameter = "dpnsdl.SP_PARAMETER";
        //this will be Stored procedure mane for Saving Report Notes infor
        public const string UpdateReportNotes = "dpnsdl.SP_REPORTNOTES";
        /// <summary>
        /// This SP will insert or update the user in the system
        /// </summary>
        public const string InsertUpdateUser = "dpnsdl.Sp_Createuser";
        public const string InsertUpdateMenu = "dpnsdl.Sp_Menuandcreateuser";
        public const string ProfileSetup = "dpnsdl.Sp_Profile";
        //This SP will insert or update the user Branch Machine Identity
        public const string UserBranchSecurity = "dpnsdl.Sp_internetuser";
        public const string BranchFamilyChange = "dpnsdl.Sp_Brchangenew";
        public const string ReinitializeBatch = "dpnsdl.SP_REINITIALIZEBATCH";
        public const string ChangeOmitClient = "dpnsdl.Sp_Clientomit";
        public const string UnMarkFinTransferFlag = "dpnsdl.sp_fintransferupdate";
        public const string ImportDebitCreditNote = "dpnsdl.SP_CreditNoteIMPORT";
        // for deletion of imported instructions
        public const string DeleteImportedInstructions = "dpnsdl.sp_deleteimpinst";

        /// <summary>
        /// Each bulk cash-bank import format has its own procedure. The numbers in these constant
        /// names and in the procedure names do not line up, so go by the string value when tracing
        /// a format to its procedure.
        /// </summary>
        public const string BulkCashBankImportFormat1 = "dpnsdl.sp_bulkcashbankimport";
        public const string BulkCashBankImportFormat2 = "dpnsdl.Sp_Bulkcashbankimport_Format_1";

        //********************************************************************************
        /// <summary>
        /// This SP will export opening balance.
        /// </summary>
        //********************************************************************************
        public const string saveExportClosingBalance = "dpnsdl.Sp_Opbalimpexp";
        //******************************************************************************************
        /// <summary>
        /// This SP lockunlock the data files 
        /// </summary>
        //******************************************************************************************
        public const string saveLockUnlockDataFiles = "dpnsdl.sp_lockunlock";
        //******************************************************************************************
        /// <summary>
        /// This SP changefeesdescription
        /// </summary>
        //******************************************************************************************
        public const string saveFeesDescription = "dpnsdl.SP_CHANGEFEESDESCRIPTION";
        //******************************************************************************************
        /// <summary>
        /// This SP Interest Calculation
        /// </summary>
        //******************************************************************************************
        public const string InterestCalculation = "dpnsdl.Sp_Intcalcjournal_New";
        public const string POACrossVerification = "dpnsdl.sp_ldpoaupdate";
        public const string LDRestrictDetails = "dpnsdl.SP_LDRESTRICTUPDATE";

        /// <summary>
        /// Bulk and single-entry LD journal transfers go to two separate procedures. A change to
        /// the journal logic in one does not reach callers of the other.
        /// </summary>
        public const string FinancialTransferLD = "dpnsdl.sp_ldjv";
        public const string FinancialTransferLDSingle = "dpnsdl.SP_LDSingleJv";

        //******************************************************************************************
        /// <summary>
        /// This SP will save and return value , bulk cash bank, it will return voucher no for selected instruction.
        /// </summary>
        //******************************************************************************************

        public const string Sp_Cashbank = "dpnsdl.Sp_Cashbank";

        //******************************************************************************************
        /// <summary> 
        /// This SP will unverify the Client Account.
        /// </summary>
        //******************************************************************************************
        public const string ClientUnVerify = "dpnsdl.SP_BOUNVERIFY";
        //******************************************************************************************
        /// <summary> 
        /// This SP will verify the Client Account Creation.
        /// </summary>
        //******************************************************************************************
        public const string ClientVerify = "dpnsdl.SP_BOVERIFY";
        //******************************************************************************************
        /// <summary>
        /// This SP SlipBook Bulk Inward
        /// </summary>
        //******************************************************************************************
        public const string slipbookinward = "dpnsdl.Sp_Chqbookinward";
        //******************************************************************************************
        /// <summary>
        /// This SP Assign Slip Book
        /// </summary>
        //******************************************************************************************
        public const string AssignSlipBook = "dpnsdl.Sp_Clientchequebook";
        //******************************************************************************************
        /// <summary>
        /// This SP Revoke Slip Book
        /// </summary>
        //******************************************************************************************
        public const string RevokeSlipBook = "dpnsdl.SP_ClientChequestopDet";
        //******************************************************************************************
        /// <summary>
        /// This SP Verify Slip Book
        /// </summary>
        //******************************************************************************************	
        public const string VerifySlipBook = "dpnsdl.SP_VERIFYSLIPBOOK";
        //******************************************************************************************
        /// <summary> 
        /// This SP Destroy the slip from pending mode and set the necessary flags
        /// </summary>
        //******************************************************************************************	
        public const string DestroySlipBook = "dpnsdl.sp_destroyslip";
        //******************************************************************************************
        /// <summary> 
        /// This SP will save and return the voucher value.
        /// </summary>
        //******************************************************************************************
        public const string JournalVoucher = "dpnsdl.SP_JVOUCHER";
        public const string CreditDebitNotes = "dpnsdl.Sp_Creditnote";
        /// <summary>
        /// Bulk JV import and bulk JV delete are separate procedures. A change to what the import
        /// writes may need a matching change in the delete procedure.
        /// </summary>
        public const string BulkJVImport = "dpnsdl.sp_bulkjvimport";
        public const string BulkJVDelete = "dpnsdl.sp_bulkjvdelete";
        /// <summary>
        /// The bulk cash-bank imports above have no delete entry of their own; this is the only
        /// bulk cash-bank delete name in this class.
        /// </summary>
        public const string BulkCashBankDelete = "dpnsdl.sp_bulkcbdelete";


        //******************************************************************************************
        /// <summary> 
        /// This SP will query POA details of Client
        /// </summary>
        //******************************************************************************************
        public const string ClientPOADetails = "dpnsdl.Sp_Clientpoadetails";
        //******************************************************************************************
        /// <summary> 
        /// This SP will verify the POA details of Client.
        /// </summary>
        //******************************************************************************************	
        public const string POAVerify = "dpnsdl.SP_CLPOAVERIFY";
        /// <summary>
        /// The POA verify and unverify steps use separate procedures. Both should be kept in step
        /// with POAMaster and the POA instruction procedures when the POA tables change.
        /// </summary>
        public const string POAUnverify = "dpnsdl.SP_CLPOAUNVERIFY";
        //******************************************************************************************
        /// <summary> 
        /// This SP for Inward Instruction
        /// </summary>
        //******************************************************************************************
        public const string InwardInstruction = "dpnsdl.SP_Inward";
        //******************************************************************************************
        /// <summary> 
        /// This SP for Inward and Outward Instruction
        /// </summary>
        //******************************************************************************************
        public const string InwardOutward = "dpnsdl.SP_InwardOutward";
        public const string UnPledgeClosure = "dpnsdl.Sp_Pledgeclosure";
        /// <summary>
        /// Demat, remat, pledge, POA and slip book each get one procedure per step (entry, verify,
        /// unverify, reject and so on). Adding a step means adding both a constant here and a
        /// matching procedure in the database.
        /// </summary>
        public const string DematEntry = "dpnsdl.SP_Demat";
        public const string DematVerify = "dpnsdl.sp_dematverify";
        public const string DematUnverfiy = "dpnsdl.sp_dematunverify";
        public const string DematReject = "dpnsdl.sp_dematreject";
        public const string DematRejectReport = "dpnsdl.sp_rejectdemat";

        /// <summary>
        /// Remat has the same entry, verify, unverify and reject steps as demat above. Only demat
        /// has an extra reject-report procedure.
        /// </summary>
        public const string RematEntry = "dpnsdl.sp_remat";
        public const string RematVerify = "dpnsdl.sp_rematverify";
        public const string RematUnverfiy = "dpnsdl.sp_rematunverify";
        public const string RematReject = "dpnsdl.sp_rematreject";
        public const string PledgeInvocation = "dpnsdl.Sp_Pledgeinvocation";
        public const string UnPledgeConfirmation = "dpnsdl.Sp_Pledgeclosureconfirmation";
        public const string spInvocationConfirm = "dpnsdl.Sp_Pledgedetails";
        public const string InternalRejection = "dpnsdl.Sp_Instructionreject";
        public const string spChangeFeesCode = "dpnsdl.sp_changefeescode";
        public const string spSlipReconciliation = "dpnsdl.sp_slipreconciliation";
        public const string spClientModifyVerifyReject = "dpnsdl.sp_verifyclmodification";


        /// <summary>
        /// This SP will set autimail for report genration.
        /// </summary>
        //******************************************************************************************	
        public const string SetAutoMail = "dpnsdl.Sp_Autoemail";

        //For Charges Setup
        public const string SP_ChargesMaster = "dpnsdl.SP_CHARGES";
        /// <summary>
        /// The value, not the constant name, decides which procedure runs. Check the string before
        /// reusing this constant elsewhere.
        /// </summary>
        public const string DebitorsCrediotsAgeingClientWise = "dpnsdl.SP_FREEZEACCOUNT";
        public const string AccClosureInstructions = "dpnsdl.SP_INSTACCTRANSMISSIONCLOSURE";
        public const string LD_ClientAccountVerification = "dpnsdl.SP_LDCLIENTUPDATE";
        public const string ChangeExecutionDate = "dpnsdl.Sp_changeexecdate";
        //for Deleted Bill
        public const string BillDeletion = "dpnsdl.Sp_billdelete";
        public const string LDDematUpdate = "dpnsdl.Sp_lddematupdate";
        public const string LDDematDelete = "dpnsdl.Sp_lddematdelete";
        public const string sp_DocumentReceived = "dpnsdl.sp_clchecklist";
        /// <summary>
        /// This Stored procedure saves the last day closing balances in db
        /// </summary>
        public const string SP_SaveOpeningBal = "dpnsdl.Sp_Opbalance";
        /// <summary>
        /// this sp Import the last day closing balances data into db
        /// </summary>
        public const string SP_ImportOpeningBal = "dpnsdl.Sp_Impopeningbal";

        /// <summary>
        /// this stored proccedure will update the missing closingrates in the units table
        /// </summary>
        public const string SetMissingClosingRates = "dpnsdl.SP_CLOSINGRATES";

        /// <summary>
        /// This stored procedure will add the additional charges in the billtransaction table 
        /// </summary>
        public const string SPADDITIONALCHARGES = "dpnsdl.sp_additionalcharges";

        /// <summary>
        /// This stored procedure will add the manual amendments in the billtransaction table 
        /// </summary>
        public const string SPMANUALAMENDMENT = "dpnsdl.sp_manualbillamendments";

        /// <summary>
        /// this stored procedure adds the manual reco data in db
        /// </summary>
        public const string SP_ManualReco = "dpnsdl.Sp_Bankmanualreco";

        /// <summary>
        /// This stored procedure for creating Client Signature at the time of Client creation.
        /// </summary>
        public const string CreateClientSignature = "dpnsdl.SP_CREATECLSIGN";


        /// <summary>
        /// This stored procedure for updating Client Signature at the time of ScanDocument.
        /// </summary>
        public const string UpdateClientSignature = "dpnsdl.SP_SCANSIGNATURE";
        public const string SP_AUTORECO = "dpnsdl.sp_bankautoreco";
        public const string SP_UNUSEDDIS = "dpnsdl.sp_unuseddis";
        public const string SP_POATargetClientMapping = "dpnsdl.sp_imppoatargetclientmapping";

        /// <summary>
        /// The constant name and the procedure name differ. Look the procedure up by the string
        /// value.
        /// </summary>
        public const string SP_DailyHit = "dpnsdl.sp_optionhis";
        #endregion
    }
}
