/*
 * Reads, inserts, updates and deletes rows of many small code-and-description lookup tables,
 * choosing the SQL for each operation from the Lookuptype value passed in. getDetails builds fixed
 * select text. DeleteDetails, UpdateDetails and InsertLookupDetails pair SQL containing :p0, :p1
 * ... placeholders with an object array, and AddParameters binds that array before the command
 * runs on CurrentDatabase. getDocumentCode and getPODStatusID compute the next code after the
 * current highest in two of those tables. Each public method catches its exceptions, passes them
 * to Helper.SendException and then goes on to its return statement rather than rethrowing.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.Masters;
using Model.Settings;
using Model.User;
using System;
using System.Data;
using System.Data.Common;

namespace DataAccessLayer.Masters
{
    /// <summary>
    /// Holds no state of its own: the database comes from CurrentDatabase and the firm filter from
    /// user, and both are reached through DALBase.
    /// </summary>
    public class dalLookupDetails : DALBase
    {
        /// <summary>
        /// The user is handed to DALBase. The only use of it shown here is user.FirmNumber, which
        /// limits the ALLAMCEXCLUDE rows in getDetails, DeleteDetails and InsertLookupDetails to
        /// one firm.
        /// </summary>
        public dalLookupDetails(modUsers user) : base(user)
        {

        }

        /// <summary>
        /// To get the details from the database.
        /// </summary>
        /// <param name="vLookuptype"></param>
        /// <returns></returns>
        public DataTable getDetails(Lookuptype vLookuptype)
        {
            // Stays null when the lookup type has no case below or when building or running the
            // query throws.
            DataSet dsResult = null;
            try
            {
                // An empty string means "no query", and the IsNullOrWhiteSpace check below then
                // skips the database call.
                string sqlQuery = string.Empty;
                // Each case yields one select, and lookup types with no case here run nothing.
                // Where the text names columns, the DataTable has exactly those columns in that
                // order; where it uses select *, the columns follow the table definition.
                switch (vLookuptype)
                {
                    case Lookuptype.cmarkettype:
                        sqlQuery = "select cmarketcode,cmarkettypedesc,cccid from  tblmarkettype ";
                        break;
                    case Lookuptype.tbldocument:
                        sqlQuery = "select ndocumentcode,cdocumentdesc from tbldocument order by ndocumentcode desc";
                        break;
                    case Lookuptype.Tblpodstatuslookup:
                        sqlQuery = "select NPODSTATUS,CPODSTATUSDESC from Tblpodstatuslookup order by NPODSTATUS";
                        break;
                    case Lookuptype.dpnsdltblsecuritytypelookup:
                        // Returned columns are main type, sub type and description. Rows are
                        // ordered by main type only, so sub types within one main type come back
                        // in no set order.
                        sqlQuery = "select nsecuritymaintype, nsecuritysubtype, csecuritydescription from dpnsdl.tblsecuritytypelookup order by nsecuritymaintype";
                        break;
                    case Lookuptype.dpnsdltbltransferreasoncodelookup:
                        // Sorted by file type and then by reason code within each file type, which
                        // matches the two-part key UpdateDetails uses for this lookup.
                        sqlQuery = "select nfiletype, nreasoncode, creasondescription from dpnsdl.tbltransferreasoncodelookup t order by t.nfiletype,t.nreasoncode ";
                        break;
                    case Lookuptype.dpnsdltbldisblockreasoncodelookup:
                        sqlQuery = "select nreasoncode, creasondescription from dpnsdl.tbldisblockreasoncodelookup order by nreasoncode";
                        break;
                    case Lookuptype.CUSTOMERSTATUS:
                        sqlQuery = "select ncustomerstatuscode, ccustomerstatus from tblcuststatus order by ncustomerstatuscode";
                        break;
                    case Lookuptype.CUSTOMERSUBSTATUS:
                        sqlQuery = "select ncustomerstatuscode, ncustomersubstatuscode, ccustomerstatus from dpnsdl.tblcustomersubstatuslookup order by ncustomerstatuscode,ncustomersubstatuscode";
                        break;
                    case Lookuptype.ALLAMCEXCLUDE:
                        // The current user's FirmNumber is written into the statement text, so
                        // only that firm's rows come back. This case reads from the dpnsdl schema.
                        sqlQuery = "select * from dpnsdl.tblamcexclude t where t.nfirmnumber=" + user.FirmNumber;
                        break;
                    case Lookuptype.CATEGORYLOOKUP:
                        sqlQuery = "select * from tblcategorylookup";
                        break;
                    case Lookuptype.ANNUALINCOMELOOKUP:
                        sqlQuery = "select * from tblannualincomelookup";
                        break;
                    case Lookuptype.FREEZEUNFREEZELEVEL:
                        sqlQuery = "select * from tblfreezeunfreezelevellookup";
                        break;
                    case Lookuptype.FREEZEUNFREEZEREASON:
                        sqlQuery = "select * from tblfreezeunfreezereasonlookup";
                        break;
                    case Lookuptype.divintinvestorclasslookup:
                        sqlQuery = "select NINVESTORCLASSCODE,CINVESTORCLASSDESCRIPTION from Tbldivintinvestorclasslookup";
                        break;
                    case Lookuptype.Tbldivinttypelookup:
                        sqlQuery = "select NDIVINTTYPECODE,CDIVINTTYPEDESCRIPTION from Tbldivinttypelookup";
                        break;
                    case Lookuptype.divintsubtypelookup:
                        sqlQuery = "select NDIVINTSUBTYPECODE,CDIVINTSUBTYPEDESCRIPTION from Tbldivintsubtypelookup";
                        break;
                    case Lookuptype.Tblerrorlookup:
                        // Only rows with file type 901 are read. UpdateDetails and
                        // InsertLookupDetails hard-code the same 901, so rows added through this
                        // class show up here.
                        sqlQuery = "Select * From Tblerror Where Nfiletype = 901";
                        break;
                    case Lookuptype.TBLAADHAARNONUPDATIONREASON:
                        sqlQuery = "select * from TBLAADHAARNONUPDATIONREASON";
                        break;
                    case Lookuptype.TBLCHANGEOFKARTAREASON:
                        sqlQuery = "select * from TBLCHANGEOFKARTAREASON";
                        break;
                    case Lookuptype.TBLCLIENTNAMECHANGEREASONCODE:
                        sqlQuery = "select * from TBLCLIENTNAMECHANGEREASONCODE";
                        break;
                    case Lookuptype.TBLCLMODIFICATIONREASONCODE:
                        sqlQuery = "select * from TBLCLMODIFICATIONREASONCODE";
                        break;
                    // This case reads TBLDISBLOCKREASONCODELOOKUP without a schema prefix, while
                    // dpnsdltbldisblockreasoncodelookup reads dpnsdl.tbldisblockreasoncodelookup.
                    // getDetails, UpdateDetails and InsertLookupDetails each handle the two lookup
                    // types separately.
                    case Lookuptype.TBLDISBLOCKREASONCODELOOKUP:
                        sqlQuery = "select * from TBLDISBLOCKREASONCODELOOKUP";
                        break;
                    case Lookuptype.TBLDISMODIFICATIONREASONCODE:
                        sqlQuery = "select * from TBLDISMODIFICATIONREASONCODE";
                        break;
                    case Lookuptype.TBLMODEOFPAYMREASONCODE:
                        // The TBLMODEOFPAYMREASONCODE lookup type maps to tblmodeofpayment, whose
                        // key and description are nmodecode and cmodedescription in the update and
                        // insert statements.
                        sqlQuery = "select * from tblmodeofpayment";
                        break;
                }
                // Skips the database call for lookup types that matched no case, so no command is
                // built from empty text.
                if (!string.IsNullOrWhiteSpace(sqlQuery))
                {
                    // The statement text runs as it is, because getDetails binds no parameters.
                    DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(sqlQuery);
                    dsResult = CurrentDatabase.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so control falls through to the return below with
                // dsResult in whatever state it had reached.
                Helper.SendException(ex);
            }
            // Only the first table of the DataSet is returned, because each query above is a
            // single select.
            return dsResult.Tables[0];
        }
        /// <summary>
        /// To Delete the details from the Database.
        /// </summary>
        /// <param name="vmodLookupParam"></param>
        /// <returns></returns>
        public string DeleteDetails(modLookupDetailsParam vmodLookupParam)
        {
            // Stays empty when no case matches, or when the delete throws before the row count is
            // stored. An empty string therefore means nothing was counted, which differs from a
            // count such as "0".
            string Result = string.Empty;
            string sqlQuery = string.Empty;
            // Starts as an empty array, so AddParameters always gets an array to loop over, even
            // before a case replaces it.
            object[] sqlParams = new object[0];
            try
            {
                DbCommand dbCommand;
                // Only ALLAMCEXCLUDE has a delete. Any other lookup type leaves sqlQuery empty,
                // and the method returns an empty string without touching the database.
                switch (vmodLookupParam.LOOKUPTYPE)
                {
                    case Lookuptype.ALLAMCEXCLUDE:
                        // Deletes by firm and fees code: p0 takes user.FirmNumber and p1 takes
                        // CFEESCODE, so only rows of the user's own firm can match.
                        sqlQuery = "delete from tblamcexclude t where t.nfirmnumber=:p0 and t.cfeesmaincode=:p1";
                        sqlParams = new object[] { user.FirmNumber, vmodLookupParam.CFEESCODE };
                        break;
                }
                if (!string.IsNullOrWhiteSpace(sqlQuery))
                {
                    dbCommand = CurrentDatabase.GetSqlStringCommand(sqlQuery);
                    AddParameters(dbCommand, sqlParams);
                    // ExecuteNonQuery returns the number of affected rows, converted to text. For
                    // example, deleting one exclusion row gives "1", and a fees code with no
                    // matching row gives "0".
                    Result = Convert.ToString(CurrentDatabase.ExecuteNonQuery(dbCommand));
                }
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return Result;
        }
        /// <summary>
        /// To Update the details in the Database.
        /// </summary>
        /// <param name="vmodLookupParam"></param>
        /// <returns></returns>
        public string UpdateDetails(modLookupDetailsParam vmodLookupParam)
        {
            string Result = string.Empty;
            string sqlQuery = string.Empty;
            object[] sqlParams = new object[0];
            try
            {
                // Each array must follow the placeholder numbers in the SQL text, not the table's
                // column order. For cmarkettype the description is p0, Cccid is p1 and Cmarketcode
                // is p2. ALLAMCEXCLUDE has no case here, so updating it returns an empty string.
                switch (vmodLookupParam.LOOKUPTYPE)
                {
                    case Lookuptype.cmarkettype:
                        // Only the description changes. Cccid and Cmarketcode together select the
                        // row, so a pair that is not found updates nothing and the method returns
                        // "0".
                        sqlQuery = "update tblmarkettype set cmarkettypedesc=:p0 where cccid=:p1 and cmarketcode=:p2";
                        sqlParams = new object[] { vmodLookupParam.Cmarkettypedesc, vmodLookupParam.Cccid, vmodLookupParam.Cmarketcode };
                        break;
                    case Lookuptype.tbldocument:
                        sqlQuery = "update tbldocument set cdocumentdesc=:p0 where ndocumentcode=:p1";
                        sqlParams = new object[] { vmodLookupParam.CDOCUMENTDESC, vmodLookupParam.NDOCUMENTCODE };
                        break;
                    case Lookuptype.Tblpodstatuslookup:
                        sqlQuery = "update Tblpodstatuslookup set CPODSTATUSDESC=:p0 where NPODSTATUS=:p1";
                        sqlParams = new object[] { vmodLookupParam.CPODSTATUSDESC, vmodLookupParam.NPODSTATUS };
                        break;
                    case Lookuptype.dpnsdltblsecuritytypelookup:
                        // Here the sub type is the value written, and the description together
                        // with the main type locates the row, so this statement never changes a
                        // description.
                        sqlQuery = "update dpnsdl.tblsecuritytypelookup set nsecuritysubtype=:p0 where csecuritydescription=:p1 and nsecuritymaintype=:p2";
                        sqlParams = new object[] { vmodLookupParam.NSECURITYSUBTYPE, vmodLookupParam.CSECURITYDESC, vmodLookupParam.NSECURITYTYPE };
                        break;
                    case Lookuptype.dpnsdltbltransferreasoncodelookup:
                        sqlQuery = " update dpnsdl.tbltransferreasoncodelookup set creasondescription=:p0 where nfiletype=:p1 and nreasoncode=:p2";
                        sqlParams = new object[] { vmodLookupParam.CREASONDESC, vmodLookupParam.NFILETYPE, vmodLookupParam.NREASONCODE };
                        break;
                    case Lookuptype.dpnsdltbldisblockreasoncodelookup:
                        sqlQuery = " update dpnsdl.tbldisblockreasoncodelookup set creasondescription =:p0 where nreasoncode=:p1 ";
                        sqlParams = new object[] { vmodLookupParam.CREASONDESC, vmodLookupParam.NREASONCODE };
                        break;
                    case Lookuptype.CUSTOMERSTATUS:
                        sqlQuery = " update tblcuststatus set ccustomerstatus =:p0 where ncustomerstatuscode=:p1 ";
                        sqlParams = new object[] { vmodLookupParam.CCUSTOMERSTATUS, vmodLookupParam.NCUSTOMERSTATUSCODE };
                        break;
                    case Lookuptype.CUSTOMERSUBSTATUS:
                        // Sub status rows are matched on both codes, and only the status text
                        // column ccustomerstatus is changed.
                        sqlQuery = "update dpnsdl.tblcustomersubstatuslookup set ccustomerstatus =:p0 where ncustomersubstatuscode=:p1 and ncustomerstatuscode=:p2 ";
                        sqlParams = new object[] { vmodLookupParam.CCUSTOMERSTATUS, vmodLookupParam.NCUSTOMERSUBSTATUSCODE, vmodLookupParam.NCUSTOMERSTATUSCODE };
                        break;
                    case Lookuptype.CATEGORYLOOKUP:
                        sqlQuery = "update tblcategorylookup set ccategorydesc=:p0 where ccategory=:p1";
                        sqlParams = new object[] { vmodLookupParam.CCATEGORYDESC, vmodLookupParam.CCATEGORY };
                        break;
                    case Lookuptype.ANNUALINCOMELOOKUP:
                        sqlQuery = "update tblannualincomelookup set caidescription=:p0 where naicode=:p1";
                        sqlParams = new object[] { vmodLookupParam.CAIDESCRIPTION, vmodLookupParam.NAICODE };
                        break;
                    case Lookuptype.FREEZEUNFREEZELEVEL:
                        // The level lookup reuses the reason fields: NREASONCODE carries the level
                        // number and CREASONDESC its description. These are the same properties
                        // the FREEZEUNFREEZEREASON case uses, and InsertLookupDetails maps them
                        // the same way.
                        sqlQuery = "update tblfreezeunfreezelevellookup t set t.cleveldescription=:p0 where t.nfreezeunfreezelevel=:p1";
                        sqlParams = new object[] { vmodLookupParam.CREASONDESC, vmodLookupParam.NREASONCODE };
                        break;
                    case Lookuptype.FREEZEUNFREEZEREASON:
                        sqlQuery = "update tblfreezeunfreezereasonlookup t set t.creasondescription=:p0 where t.nreasoncode=:p1";
                        sqlParams = new object[] { vmodLookupParam.CREASONDESC, vmodLookupParam.NREASONCODE };
                        break;
                    case Lookuptype.divintinvestorclasslookup:
                        sqlQuery = "update Tbldivintinvestorclasslookup t set t.cinvestorclassdescription = :p0 where t.ninvestorclasscode = :p1";
                        sqlParams = new object[] { vmodLookupParam.CINVESTORCLASSDESCRIPTION, vmodLookupParam.NINVESTORCLASSCODE };
                        break;
                    case Lookuptype.Tbldivinttypelookup:
                        sqlQuery = "update Tbldivinttypelookup t set t.cdivinttypedescription = :p0 where t.ndivinttypecode = :p1";
                        sqlParams = new object[] { vmodLookupParam.CDIVINTTYPEDESCRIPTION, vmodLookupParam.NDIVINTTYPECODE };
                        break;
                    case Lookuptype.divintsubtypelookup:
                        sqlQuery = "update Tbldivintsubtypelookup t set t.cdivintsubtypedescription = :p0 where t.ndivintsubtypecode = :p1";
                        sqlParams = new object[] { vmodLookupParam.CDIVINTSUBTYPEDESCRIPTION, vmodLookupParam.NDIVINTSUBTYPECODE };
                        break;
                    case Lookuptype.Tblerrorlookup:
                        // The file type is fixed at 901 in the where clause, so only error codes
                        // of that file type are changed. These are the same rows getDetails shows.
                        sqlQuery = "update tblerror c set c.cerrordescription=:p0 where c.nfiletype=901 and c.nerrorcode=:p1";
                        sqlParams = new object[] { vmodLookupParam.CERRORDESCRIPTION, vmodLookupParam.NERRORCODE };
                        break;
                    case Lookuptype.TBLAADHAARNONUPDATIONREASON:
                        // These rows are matched on type and code, bound here as p1 (CAADHAARTYPE)
                        // and p2 (CCODE). The insert binds the same two values as p0 and p1, ahead
                        // of the description.
                        sqlQuery = "update TBLAADHAARNONUPDATIONREASON t set t.cdescription=:p0 where t.caadhaartype=:p1 and t.ccode=:p2";
                        sqlParams = new object[] { vmodLookupParam.CDESCRIPTION, vmodLookupParam.CAADHAARTYPE, vmodLookupParam.CCODE };
                        break;
                    case Lookuptype.TBLCHANGEOFKARTAREASON:
                        sqlQuery = "update TBLCHANGEOFKARTAREASON t set t.creasondescription=:p0 where t.nreasoncode=:p1";
                        // The reason-code tables from here on use the NREASON_CODE and
                        // CREASONDESCRIPTION properties, not the NREASONCODE and CREASONDESC pair
                        // used by the dpnsdl lookups above.
                        sqlParams = new object[] { vmodLookupParam.CREASONDESCRIPTION, vmodLookupParam.NREASON_CODE };
                        break;
                    case Lookuptype.TBLCLIENTNAMECHANGEREASONCODE:
                        sqlQuery = "update TBLCLIENTNAMECHANGEREASONCODE t set t.creasondescription=:p0 where t.nreasoncode=:p1";
                        sqlParams = new object[] { vmodLookupParam.CREASONDESCRIPTION, vmodLookupParam.NREASON_CODE };
                        break;
                    case Lookuptype.TBLCLMODIFICATIONREASONCODE:
                        // Both the reason type and the reason code must be set for the row to be
                        // found, since the where clause tests the two together.
                        sqlQuery = "update TBLCLMODIFICATIONREASONCODE t set t.creasondescription=:p0 where t.creasontype=:p1 and t.nreasoncode=:p2";
                        sqlParams = new object[] { vmodLookupParam.CREASONDESCRIPTION, vmodLookupParam.CREASONTYPE, vmodLookupParam.NREASON_CODE };
                        break;
                    case Lookuptype.TBLDISBLOCKREASONCODELOOKUP:
                        sqlQuery = "update TBLDISBLOCKREASONCODELOOKUP t set t.creasondescription=:p0 where t.nreasoncode=:p1";
                        sqlParams = new object[] { vmodLookupParam.CREASONDESCRIPTION, vmodLookupParam.NREASON_CODE };
                        break;
                    case Lookuptype.TBLDISMODIFICATIONREASONCODE:
                        sqlQuery = "update TBLDISMODIFICATIONREASONCODE t set t.creasondescription=:p0 where t.nreasoncode=:p1";
                        sqlParams = new object[] { vmodLookupParam.CREASONDESCRIPTION, vmodLookupParam.NREASON_CODE };
                        break;
                    case Lookuptype.TBLMODEOFPAYMREASONCODE:
                        sqlQuery = "update tblmodeofpayment t set t.cmodedescription= :p0 where t.nmodecode=:p1";
                        sqlParams = new object[] { vmodLookupParam.CMODEDESCRIPTION, vmodLookupParam.NMODECODE };
                        break;
                }
                if (!string.IsNullOrWhiteSpace(sqlQuery))
                {
                    DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(sqlQuery);
                    AddParameters(dbCommand, sqlParams);
                    // The string holds the updated row count, for example "1" when the key matched
                    // one row and "0" when it matched none.
                    Result = Convert.ToString(CurrentDatabase.ExecuteNonQuery(dbCommand));
                }
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // Empty when the lookup type had no case, or when the update threw before the count
            // was stored.
            return Result;
        }

        /// <summary>
        /// Adds one row to the table chosen by LOOKUPTYPE and returns the affected row count as
        /// text, "1" for a successful single-row insert. An empty string comes back when the type
        /// has no insert case, as with CATEGORYLOOKUP and ANNUALINCOMELOOKUP, or when the insert
        /// throws.
        /// </summary>
        public string InsertLookupDetails(modLookupDetailsParam vmodLookupParam)
        {
            string Result = string.Empty;
            string sqlQuery = string.Empty;
            object[] sqlParams = new object[0];
            try
            {
                // As in UpdateDetails, each array lists values in placeholder order, and here that
                // order is the insert's column list. Swapping two entries writes each value into
                // the other's column.
                switch (vmodLookupParam.LOOKUPTYPE)
                {
                    case Lookuptype.cmarkettype:
                        // Column order differs from the update for the same table: here it is
                        // code, description, Cccid, while the update binds description, Cccid,
                        // code.
                        sqlQuery = "insert into tblmarkettype(cmarketcode,cmarkettypedesc,cccid) values(:p0,:p1,:p2)";
                        sqlParams = new object[] { vmodLookupParam.Cmarketcode, vmodLookupParam.Cmarkettypedesc, vmodLookupParam.Cccid };
                        break;
                    case Lookuptype.tbldocument:
                        sqlQuery = "insert into tbldocument(ndocumentcode,cdocumentdesc) VALUES(:p0,:p1)";
                        sqlParams = new object[] { vmodLookupParam.NDOCUMENTCODE, vmodLookupParam.CDOCUMENTDESC };
                        break;
                    case Lookuptype.Tblpodstatuslookup:
                        sqlQuery = "insert into Tblpodstatuslookup(NPODSTATUS,CPODSTATUSDESC) VALUES(:p0,:p1)";
                        sqlParams = new object[] { vmodLookupParam.NPODSTATUS, vmodLookupParam.CPODSTATUSDESC };
                        break;
                    case Lookuptype.dpnsdltblsecuritytypelookup:
                        sqlQuery = "insert into dpnsdl.tblsecuritytypelookup(nsecuritymaintype, nsecuritysubtype, csecuritydescription) values(:p0,:p1,:p2)";
                        sqlParams = new object[] { vmodLookupParam.NSECURITYTYPE, vmodLookupParam.NSECURITYSUBTYPE, vmodLookupParam.CSECURITYDESC };
                        break;
                    case Lookuptype.dpnsdltbltransferreasoncodelookup:
                        sqlQuery = "insert into dpnsdl.tbltransferreasoncodelookup(nfiletype, nreasoncode, creasondescription) values(:p0,:p1,:p2)";
                        sqlParams = new object[] { vmodLookupParam.NFILETYPE, vmodLookupParam.NREASONCODE, vmodLookupParam.CREASONDESC };
                        break;
                    case Lookuptype.dpnsdltbldisblockreasoncodelookup:
                        sqlQuery = "insert into dpnsdl.tbldisblockreasoncodelookup(nreasoncode, creasondescription) values(:p0,:p1)";
                        sqlParams = new object[] { vmodLookupParam.NREASONCODE, vmodLookupParam.CREASONDESC };
                        break;
                    case Lookuptype.CUSTOMERSTATUS:
                        sqlQuery = "insert into tblcuststatus(ncustomerstatuscode, ccustomerstatus) values(:p0,:p1)";
                        sqlParams = new object[] { vmodLookupParam.NCUSTOMERSTATUSCODE, vmodLookupParam.CCUSTOMERSTATUS };
                        break;
                    case Lookuptype.CUSTOMERSUBSTATUS:
                        sqlQuery = "insert into dpnsdl.tblcustomersubstatuslookup(ncustomerstatuscode, ncustomersubstatuscode, ccustomerstatus) values(:p0,:p1,:p2)";
                        sqlParams = new object[] { vmodLookupParam.NCUSTOMERSTATUSCODE, vmodLookupParam.NCUSTOMERSUBSTATUSCODE, vmodLookupParam.CCUSTOMERSTATUS };
                        break;
                    case Lookuptype.ALLAMCEXCLUDE:
                        // The firm number comes from user, not from the parameter object, so rows
                        // are added only for the caller's own firm. CFEESCODE is the only value
                        // taken from the request.
                        sqlQuery = "Insert into dpnsdl.tblamcexclude(nfirmnumber,cfeesmaincode) values(:p0,:p1)";
                        sqlParams = new object[] { user.FirmNumber, vmodLookupParam.CFEESCODE };
                        break;
                    case Lookuptype.FREEZEUNFREEZELEVEL:
                        sqlQuery = "insert into tblfreezeunfreezelevellookup(nfreezeunfreezelevel, cleveldescription) values(:p0,:p1)";
                        sqlParams = new object[] { vmodLookupParam.NREASONCODE, vmodLookupParam.CREASONDESC };
                        break;
                    case Lookuptype.FREEZEUNFREEZEREASON:
                        sqlQuery = "insert into tblfreezeunfreezereasonlookup(nreasoncode, creasondescription) values(:p0,:p1)";
                        sqlParams = new object[] { vmodLookupParam.NREASONCODE, vmodLookupParam.CREASONDESC };
                        break;
                    case Lookuptype.Tbldivinttypelookup:
                        sqlQuery = "insert into Tbldivinttypelookup(Ndivinttypecode,Cdivinttypedescription) values(:p0,:p1)";
                        sqlParams = new object[] { vmodLookupParam.NDIVINTTYPECODE, vmodLookupParam.CDIVINTTYPEDESCRIPTION };
                        break;
                    case Lookuptype.divintsubtypelookup:
                        sqlQuery = "insert into Tbldivintsubtypelookup(Ndivintsubtypecode,Cdivintsubtypedescription) values(:p0,:p1)";
                        sqlParams = new object[] { vmodLookupParam.NDIVINTSUBTYPECODE, vmodLookupParam.CDIVINTSUBTYPEDESCRIPTION };
                        break;
                    case Lookuptype.divintinvestorclasslookup:
                        sqlQuery = "insert into Tbldivintinvestorclasslookup(Ninvestorclasscode,Cinvestorclassdescription) values(:p0,:p1)";
                        sqlParams = new object[] { vmodLookupParam.NINVESTORCLASSCODE, vmodLookupParam.CINVESTORCLASSDESCRIPTION };
                        break;
                    case Lookuptype.Tblerrorlookup:
                        // 901 is written as a literal, so the caller supplies only the code and
                        // description, and the new row falls in the set that getDetails reads.
                        sqlQuery = "insert into tblerror(nfiletype,nerrorcode,cerrordescription) values(901,:p0,:p1)";
                        sqlParams = new object[] { vmodLookupParam.NERRORCODE, vmodLookupParam.CERRORDESCRIPTION };
                        break;
                    case Lookuptype.TBLAADHAARNONUPDATIONREASON:
                        sqlQuery = "insert into TBLAADHAARNONUPDATIONREASON(caadhaartype,ccode,cdescription)values(:p0,:p1,:p2)";
                        sqlParams = new object[] { vmodLookupParam.CAADHAARTYPE, vmodLookupParam.CCODE, vmodLookupParam.CDESCRIPTION };
                        break;
                    case Lookuptype.TBLCHANGEOFKARTAREASON:
                        sqlQuery = "insert into TBLCHANGEOFKARTAREASON(nreasoncode,creasondescription)values(:p0,:p1)";
                        sqlParams = new object[] { vmodLookupParam.NREASON_CODE, vmodLookupParam.CREASONDESCRIPTION };
                        break;
                    case Lookuptype.TBLCLIENTNAMECHANGEREASONCODE:
                        sqlQuery = "insert into TBLCLIENTNAMECHANGEREASONCODE(nreasoncode,creasondescription)values(:p0,:p1)";
                        sqlParams = new object[] { vmodLookupParam.NREASON_CODE, vmodLookupParam.CREASONDESCRIPTION };
                        break;
                    case Lookuptype.TBLCLMODIFICATIONREASONCODE:
                        sqlQuery = "insert into TBLCLMODIFICATIONREASONCODE(creasontype,nreasoncode,creasondescription)values(:p0,:p1,:p2)";
                        sqlParams = new object[] { vmodLookupParam.CREASONTYPE, vmodLookupParam.NREASON_CODE, vmodLookupParam.CREASONDESCRIPTION };
                        break;
                    case Lookuptype.TBLDISBLOCKREASONCODELOOKUP:
                        sqlQuery = "insert into TBLDISBLOCKREASONCODELOOKUP(nreasoncode,creasondescription)values(:p0,:p1)";
                        sqlParams = new object[] { vmodLookupParam.NREASON_CODE, vmodLookupParam.CREASONDESCRIPTION };
                        break;
                    case Lookuptype.TBLDISMODIFICATIONREASONCODE:
                        sqlQuery = "insert into TBLDISMODIFICATIONREASONCODE(nreasoncode,creasondescription)values(:p0,:p1)";
                        sqlParams = new object[] { vmodLookupParam.NREASON_CODE, vmodLookupParam.CREASONDESCRIPTION };
                        break;
                    case Lookuptype.TBLMODEOFPAYMREASONCODE:
                        sqlQuery = "insert into tblmodeofpayment(nmodecode,cmodedescription)values(:p0,:p1)";
                        sqlParams = new object[] { vmodLookupParam.NMODECODE, vmodLookupParam.CMODEDESCRIPTION };
                        break;
                }
                if (!string.IsNullOrWhiteSpace(sqlQuery))
                {
                    DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(sqlQuery);
                    AddParameters(dbCommand, sqlParams);
                    // Converts the affected-row count to text; a single-row values insert yields
                    // "1".
                    Result = Convert.ToString(CurrentDatabase.ExecuteNonQuery(dbCommand));
                }
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return Result;
        }
        /// <summary>
        ///DataSet for document code. 
        /// </summary>
        /// <returns></returns>
        public DataTable getDocumentCode()
        {
            DataSet dsResult = null;
            try
            {
                // Takes the highest document code other than 99 and adds one; nvl turns the null
                // max of an empty set into 0. With codes 1, 2, 5 and 99 the result is 6, and with
                // only 99 or no rows it is 1.
                string sqlQuery = "select nvl(max(t.ndocumentcode),0)+1 from tbldocument t where t.ndocumentcode!= 99";
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(sqlQuery);
                dsResult = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // The returned table has one row with one computed column, so callers read the value
            // by position.
            return dsResult.Tables[0];
        }
        /// <summary>
        /// DataSet for POD Status.
        /// </summary>
        /// <returns></returns>
        public DataTable getPODStatusID()
        {
            DataSet dsResult = null;
            try
            {
                // Same rule without an exclusion: statuses 1, 2 and 3 give 4, and an empty table
                // gives 1.
                string sqlQuery = "select nvl(max(t.npodstatus),0)+1 from Tblpodstatuslookup t";
                DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(sqlQuery);
                dsResult = CurrentDatabase.ExecuteDataSet(dbCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dsResult.Tables[0];
        }

        /// <summary>
        /// Binds the values, in order, to the placeholders :p0, :p1, ... of the command.
        /// </summary>
        private void AddParameters(DbCommand dbCommand, object[] values)
        {
            // An empty array adds no parameters, which is what a method passes when no case
            // assigned values.
            for (int index = 0; index < values.Length; index++)
            {
                DbParameter parameter = dbCommand.CreateParameter();
                // The name has no colon, because ":" in the SQL text only marks the placeholder.
                // The index matches the number after it, so values[0] becomes p0 for :p0.
                parameter.ParameterName = "p" + index;
                // A null entry becomes DBNull.Value, so a null property reaches the database as
                // SQL NULL. For example, { "X", null } binds p0 to "X" and p1 to NULL.
                parameter.Value = values[index] ?? DBNull.Value;
                dbCommand.Parameters.Add(parameter);
            }
        }
    }
}
