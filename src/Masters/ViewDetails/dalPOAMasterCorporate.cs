/*
 * Reads and updates corporate POA records for the signed-in user's firm. Header queries return POA
 * rows joined to Tbldpstatus for a status description, either for every POA or for one POA id.
 * Further queries return a POA's target client mappings and its signatories with scanned
 * signatures. SavePOAMasterCorporate calls SP_UPDATEPOA to store the CLDVERIFY value. Lookups by
 * id bind the POA id as :pCPOAID.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using Model.Masters;
using Model.Settings;
using Model.Masters.ViewDetails;
namespace DataAccessLayer.Masters.ViewDetails
{
    public class dalPOAMasterCorporate:DALBase
    {
        public dalPOAMasterCorporate(Model.User.modUsers user):base(user) { }        
        /// <summary>
        /// Returns the detail columns of one POA matched by CPOAID, with its status text. Distinct
        /// collapses rows that repeat across all selected columns.
        /// </summary>
        public DataTable getAllPOADetail(modPOAMasterCorporate vmodPOAMasterCorporate)
        {
            StringBuilder vsbQry = new StringBuilder();
            DataSet ds = null;
            try
            {
                vsbQry.Append(" SELECT Distinct Cpoaid, TRIM(Cpoaname) AS Cpoaname, TRIM(Cpoashortname) AS Cpoashortname, ");
                vsbQry.Append(" Cdpstatusdescription, Dactivationdate, Dclosuredate, Cstatuschangereason, Nminnoofsign, ");
                vsbQry.Append(" Ntotalnoofsign, Cldverify,nnatureofpoa ");
                vsbQry.Append(" FROM Tblpoa, Tbldpstatus ");
                vsbQry.Append(" WHERE Nfirmnumber = " + user.FirmNumber + " /*AND Cpoaidtype = 'C'  AND Csignatoryid = '00000000'*/ and Tblpoa.Cpoastatus = Tbldpstatus.Cdpstatus and CPOAID=:pCPOAID");
                vsbQry.Append(" ORDER BY Cpoaname ");
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(vsbQry.ToString());
                CurrentDatabase.AddInParameter(cmd, "pCPOAID", DbType.AnsiStringFixedLength, vmodPOAMasterCorporate.CPOAID);
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception)
            {
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// Returns every target client mapping row for the POA id. Unlike the other queries it has
        /// no firm filter, so rows are matched by CPOAID alone.
        /// </summary>
        public DataTable getTargetClientMappingDetails(String CPOAID)
        {
            StringBuilder vsbQry = new StringBuilder();
            DataSet ds = null;
            try
            {
                vsbQry.Append("select t.cpoaid, t.cdpid, t.cclientid, t.ccmbpid, t.ccdslclientcode, t.cactiveinactive from tblpoatargetclientmapping t ");
                vsbQry.Append("where t.CPOAID = :pCPOAID");
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(vsbQry.ToString());
                CurrentDatabase.AddInParameter(cmd, "pCPOAID", DbType.AnsiStringFixedLength, CPOAID);
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception)
            {
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// Same header query as getAllPOADetail, but without the id filter and with fewer columns,
        /// giving each distinct POA of the firm ordered by name.
        /// </summary>
        public DataTable getPOA()
        {
            StringBuilder vsbQry = new StringBuilder();
            DataSet ds = null;
            try
            {
                vsbQry.Append(" SELECT Distinct Cpoaid, TRIM(Cpoaname) AS Cpoaname, TRIM(Cpoashortname) AS Cpoashortname, ");
                vsbQry.Append(" Cdpstatusdescription  ");
                vsbQry.Append(" FROM Tblpoa, Tbldpstatus ");
                vsbQry.Append(" WHERE Nfirmnumber = " + user.FirmNumber + "  /*AND Cpoaidtype = 'C'  AND Csignatoryid = '00000000'*/ and Tblpoa.Cpoastatus = Tbldpstatus.Cdpstatus ");
                vsbQry.Append(" ORDER BY Cpoaname ");
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(vsbQry.ToString());
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception)
            {
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// Returns the signatories of one POA. Each Tblpoasign row is paired with the Tblpoa row of
        /// the same POA, firm and signatory id, and rows whose signatory id is '00000000' are left
        /// out.
        /// </summary>
        public DataTable getSinatureDetail(modPOAMasterCorporate vmodPOAMasterCorporate)
        {
            StringBuilder vsbQry = new StringBuilder();
            DataSet ds = null;
            try
            {
                vsbQry.Append("  Select Tblpoasign.Cpoaid, Tblpoasign.Csignatoryid,  ");
                vsbQry.Append("  Case ");
                // The scanned image is returned only while the Tblpoa row has no closure date. A
                // closed row gets an empty blob and status 'Inactive'; an open row gets 'Active'.
                vsbQry.Append("    When Tblpoamaster.Dclosuredate Is Null Then ");
                vsbQry.Append("     Tblpoasign.Pscannedimage");
                vsbQry.Append("    Else");
                vsbQry.Append("     Empty_Blob()");
                vsbQry.Append("   End As Csign, Tblpoamaster.Cpoaname, Tblpoamaster.Cremarks,");
                vsbQry.Append("   Case");
                vsbQry.Append("      When Tblpoamaster.Dclosuredate Is Null Then");
                vsbQry.Append("     'Active'");
                vsbQry.Append("    Else");
                vsbQry.Append("    'Inactive'");
                vsbQry.Append("    End As Csignatorystatus, Tblpoamaster.Dactivationdate, Tblpoamaster.Dclosuredate");
                vsbQry.Append("  From Tblpoasign, Tblpoa Tblpoamaster");
                vsbQry.Append(" Where Tblpoasign.Cpoaid = Tblpoamaster.Cpoaid");
                vsbQry.Append("  And Tblpoasign.Nfirmnumber = Tblpoamaster.Nfirmnumber");
                vsbQry.Append("  And Tblpoasign.Csignatoryid = Tblpoamaster.Csignatoryid");
                vsbQry.Append("  And Tblpoasign.Csignatoryid != '00000000'");
                vsbQry.AppendFormat("  And Tblpoasign.Cpoaid = :pCPOAID and Tblpoasign.Nfirmnumber = {0}", user.FirmNumber);
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(vsbQry.ToString());
                CurrentDatabase.AddInParameter(cmd, "pCPOAID", DbType.AnsiStringFixedLength, vmodPOAMasterCorporate.CPOAID);
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception e)
            {
                Helper.SendException(e);
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// Runs SP_UPDATEPOA with action "U", sending only the firm, POA id and CLDVERIFY. It
        /// returns the procedure's Oresult text, which stays empty if the try block fails before it
        /// is assigned.
        /// </summary>
        public string SavePOAMasterCorporate(modPOAMasterCorporate vmodPOAMasterCorporate)
        {
            string result = string.Empty;
            try
            {
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_UPDATEPOA");
                CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 2000);
                CurrentDatabase.AddInParameter(cmd, "Imuact", DbType.AnsiString, "U");
                CurrentDatabase.AddInParameter(cmd, "Infirmnumber", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "ICPOAID", DbType.AnsiString, vmodPOAMasterCorporate.CPOAID);
                CurrentDatabase.AddInParameter(cmd, "ICLDVERIFY   ", DbType.AnsiString, vmodPOAMasterCorporate.CLDVERIFY);
                // Same BeginTran pattern as elsewhere: the lambda copies Oresult, and the value
                // BeginTran returns is what result finally holds.
                result = Helper.BeginTran(CurrentDatabase, cmd, () => result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult")));
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return result;
        }
    }
}
