/*
 * Supplies the lookups and the save for per-user branch security records. getAllUsers lists the
 * role grantees known to the Oracle database, and getBranchCode lists the firm's branches.
 * getBranchUserDetail returns the stored tblinternetuser rows for the current firm and financial
 * year, and getAssignedBranch returns one operator's sub-branch rows. SaveUserBranchSecurity
 * writes a record through a stored procedure, passing a value for every column getBranchUserDetail
 * reads plus a file name and directory, and returns the procedure's ORESULT text. The read methods
 * take the firm number from the logged-in user, while the save takes it from the model.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Data;
using Model;

namespace DataAccessLayer.Utility
{
    public class dalUserBranchSecurity : DALBase
    {
        public dalUserBranchSecurity(Model.User.modUsers oUser)
            : base(oUser)
        { }

        public DataTable getAllUsers()
        {
            DataSet ds = null;
            StringBuilder sb = new StringBuilder();
            try
            {
                // DBA_ROLE_PRIVS holds one row per role granted to a grantee, so DISTINCT turns a
                // grantee with several roles into one row. Trimming happens before DISTINCT, so
                // names differing only by surrounding spaces also merge. ORDER BY 1 sorts on that
                // single column.
                sb.Append("SELECT distinct trim((grantee)) as COPERATOR from  DBA_role_privs order by 1");
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        public DataTable getBranchUserDetail()
        {
            DataSet ds = null;
            StringBuilder sb = new StringBuilder();
            try
            {
                // The firm number is formatted into the text while the financial year is a bind
                // variable; only rows matching both come back.
                sb.Append(string.Format(@"SELECT NFIRMNUMBER,COPERATOR,CBRANCHCODE,
                                  CALLOWDPLOGIN,CIPCHECK,
                                  CIPADDRESS,CACCOUNTCODEPREFIX,CFILEEXTENSION,CCOMPUTERNAME,
                                  CDNSSERVERIPADDRESS,CMACADDRESS,CVPNLOGIN,CLOGINCREATEDBY,
                                  NPROCESSID,CFLOPPYDRIVENO,NPROCESSORSPEED,CNETWORKCARDDESCRIPTION,
                                  NLARGEDISKSPACE,NMEMORYSIZE,NOSTYPE,NOSVERSION,
                                  NOSBUILD,NSUBHO,NDRIVECAPACITY,NLOGICALDRIVECAPACITY,
                                  NCDROMPRESENT,CBIOSVERSION,CBIOSVENDOR,DBIOSDATE,
                                  CMOTHERBOARDMANUFACTURER,CMAINBOARDNAME,
                                  CMAINBOARDVERSION,CMAINBOARDSERIALNO,cshowsignature,
                                  CFINANCIALYEAR FROM tblinternetuser where CFINANCIALYEAR = :CFINANCIALYEAR and NFIRMNUMBER={0}", user.FirmNumber)
    );
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                // A null FinancialYear binds as NULL, and a comparison with NULL never matches in
                // SQL, so the query then returns no rows.
                CurrentDatabase.AddInParameter(cmd, "CFINANCIALYEAR", DbType.String, (object)user.FinancialYear ?? DBNull.Value);
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        public DataTable getBranchCode()
        {
            DataSet ds = null;
            StringBuilder sb = new StringBuilder();
            try
            {
                // Returns code and name pairs for the current firm only, sorted by branch code.
                sb.AppendFormat("select t.cbranchcode,t.cbranchname from TBLBRMAST t where t.nfirmnumber={0} order by cbranchcode",user.FirmNumber);
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        public DataTable getAssignedBranch(string vUserName)
        {
            DataSet ds = null;
            StringBuilder sb = new StringBuilder();
            try
            {
                // The two tables are joined on operator alone, and only the sub-branch side is
                // filtered by firm. So if the operator has several tblinternetuser rows, for
                // example for more than one financial year, each sub-branch row appears once per
                // such row.
                sb.Append(string.Format(
 @"select tbliesubbranch.nfirmnumber,tbliesubbranch.coperator,tbliesubbranch.cbranchcode,
                                    tbliesubbranch.callowdplogin,tblinternetuser.cshowsignature,tblinternetuser.nsubho
                                    from tbliesubbranch tbliesubbranch,tblinternetuser tblinternetuser
                                    where tbliesubbranch.coperator=tblinternetuser.coperator
                                    and tbliesubbranch.coperator=:COPERATOR
                                    and tbliesubbranch.nfirmnumber={0}", user.FirmNumber));
                DbCommand cmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sb));
                // A null user name binds as NULL, which matches no operator and gives an empty
                // table.
                CurrentDatabase.AddInParameter(cmd, "COPERATOR", DbType.String, (object)vUserName ?? DBNull.Value);
                ds = CurrentDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return ds.Tables[0];
        }

        public string SaveUserBranchSecurity(Model.Utility.modUserBranchSecurity vmodUserBranchSecurity)
        {
            string result = string.Empty;

            try
            {
                // Writes one record through the procedure with action U; the model's NFIRMNUMBER
                // is sent, not the logged-in user's firm.
                DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.Sp_internetuser");
                CurrentDatabase.AddOutParameter(cmd, "ORESULT", DbType.AnsiString, 5000);

                CurrentDatabase.AddInParameter(cmd, "ICUACT", System.Data.DbType.String, "U");
                // Every N-prefixed numeric field is bound as DbType.Double, whatever its type in
                // the model.
                CurrentDatabase.AddInParameter(cmd, "INFIRMNUMBER", System.Data.DbType.Double, vmodUserBranchSecurity.NFIRMNUMBER);
                CurrentDatabase.AddInParameter(cmd, "ICOPERATOR", System.Data.DbType.String, vmodUserBranchSecurity.COPERATOR);
                CurrentDatabase.AddInParameter(cmd, "ICBRANCHCODE", System.Data.DbType.String, vmodUserBranchSecurity.CBRANCHCODE);
                CurrentDatabase.AddInParameter(cmd, "ICALLOWDPLOGIN", System.Data.DbType.String, vmodUserBranchSecurity.CALLOWDPLOGIN);
                CurrentDatabase.AddInParameter(cmd, "ICIPCHECK", System.Data.DbType.String, vmodUserBranchSecurity.CIPCHECK);
                CurrentDatabase.AddInParameter(cmd, "ICACCOUNTCODEPREFIX", System.Data.DbType.String, vmodUserBranchSecurity.CACCOUNTCODEPREFIX);
                CurrentDatabase.AddInParameter(cmd, "ICFILEEXTENSION", System.Data.DbType.String, vmodUserBranchSecurity.CFILEEXTENSION);
                CurrentDatabase.AddInParameter(cmd, "ICCOMPUTERNAME", System.Data.DbType.String, vmodUserBranchSecurity.CCOMPUTERNAME);
                CurrentDatabase.AddInParameter(cmd, "ICDNSSERVERIPADDRESS", System.Data.DbType.String, vmodUserBranchSecurity.CDNSSERVERIPADDRESS);
                CurrentDatabase.AddInParameter(cmd, "ICMACADDRESS", System.Data.DbType.String, vmodUserBranchSecurity.CMACADDRESS);
                CurrentDatabase.AddInParameter(cmd, "ICVPNLOGIN", System.Data.DbType.String, vmodUserBranchSecurity.CVPNLOGIN);

                CurrentDatabase.AddInParameter(cmd, "ICFLOPPYDRIVENO", System.Data.DbType.String, vmodUserBranchSecurity.CFLOPPYDRIVENO);
                CurrentDatabase.AddInParameter(cmd, "INPROCESSORSPEED", System.Data.DbType.Double, vmodUserBranchSecurity.NPROCESSORSPEED);
                CurrentDatabase.AddInParameter(cmd, "ICNETWORKCARDDESCRIPTION", System.Data.DbType.String, vmodUserBranchSecurity.CNETWORKCARDDESCRIPTION);
                CurrentDatabase.AddInParameter(cmd, "INLARGEDISKSPACE", System.Data.DbType.Double, vmodUserBranchSecurity.NLARGEDISKSPACE);
                CurrentDatabase.AddInParameter(cmd, "INMEMORYSIZE", System.Data.DbType.Double, vmodUserBranchSecurity.NMEMORYSIZE);
                CurrentDatabase.AddInParameter(cmd, "INOSTYPE", System.Data.DbType.Double, vmodUserBranchSecurity.NOSTYPE);
                CurrentDatabase.AddInParameter(cmd, "INOSVERSION", System.Data.DbType.Double, vmodUserBranchSecurity.NOSVERSION);

                CurrentDatabase.AddInParameter(cmd, "INOSBUILD", System.Data.DbType.Double, vmodUserBranchSecurity.NOSBUILD);
                CurrentDatabase.AddInParameter(cmd, "INDRIVECAPACITY", System.Data.DbType.Double, vmodUserBranchSecurity.NDRIVECAPACITY);
                CurrentDatabase.AddInParameter(cmd, "INLOGICALDRIVECAPACITY", System.Data.DbType.Double, vmodUserBranchSecurity.NLOGICALDRIVECAPACITY);
                CurrentDatabase.AddInParameter(cmd, "INCDROMPRESENT", System.Data.DbType.Double, vmodUserBranchSecurity.NCDROMPRESENT);
                CurrentDatabase.AddInParameter(cmd, "ICBIOSVERSION", System.Data.DbType.String, vmodUserBranchSecurity.CBIOSVERSION);
                CurrentDatabase.AddInParameter(cmd, "ICBIOSVENDOR", System.Data.DbType.String, vmodUserBranchSecurity.CBIOSVENDOR);
                // The BIOS date is sent as dd/MM/yyyy text. If DBIOSDATE is a DateTime, the slash
                // follows the current culture's date separator, and a null value formats to an
                // empty string.
                CurrentDatabase.AddInParameter(cmd, "IDBIOSDATE", System.Data.DbType.String, string.Format("{0:dd/MM/yyyy}",vmodUserBranchSecurity.DBIOSDATE));
                // Here the names differ: the model's CMOTHERBOARDMANUFACTURER feeds the
                // procedure's ICMAINBOARDMANUFACTURER parameter.
                CurrentDatabase.AddInParameter(cmd, "ICMAINBOARDMANUFACTURER", System.Data.DbType.String, vmodUserBranchSecurity.CMOTHERBOARDMANUFACTURER);
                CurrentDatabase.AddInParameter(cmd, "ICMAINBOARDNAME", System.Data.DbType.String, vmodUserBranchSecurity.CMAINBOARDNAME);
                CurrentDatabase.AddInParameter(cmd, "ICMAINBOARDVERSION", System.Data.DbType.String, vmodUserBranchSecurity.CMAINBOARDVERSION);
                CurrentDatabase.AddInParameter(cmd, "ICMAINBOARDSERIALNO", System.Data.DbType.String, vmodUserBranchSecurity.CMAINBOARDSERIALNO);

                CurrentDatabase.AddInParameter(cmd, "INSUBHO", System.Data.DbType.Double, vmodUserBranchSecurity.NSUBHO);

                CurrentDatabase.AddInParameter(cmd, "ICLOGINCREATEDBY", System.Data.DbType.String, vmodUserBranchSecurity.CLOGINCREATEDBY);
                CurrentDatabase.AddInParameter(cmd, "INPROCESSID", System.Data.DbType.Double, vmodUserBranchSecurity.NPROCESSID);
                CurrentDatabase.AddInParameter(cmd, "ICIPADDRESS", System.Data.DbType.String, vmodUserBranchSecurity.CIPADDRESS);
                CurrentDatabase.AddInParameter(cmd, "ICFINANCIALYEAR", System.Data.DbType.String, vmodUserBranchSecurity.CFINANCIALYEAR);
                // The file name comes from the model, while the directory comes from the logged-in
                // user's DBFileDirectory.
                CurrentDatabase.AddInParameter(cmd, "ICFILENAME", System.Data.DbType.String, vmodUserBranchSecurity.cFileName);
                CurrentDatabase.AddInParameter(cmd, "ICFILEDIRECTORY", System.Data.DbType.String, user.DBFileDirectory);

                CurrentDatabase.AddInParameter(cmd, "icshowsignature", System.Data.DbType.String, vmodUserBranchSecurity.CSHOWSIGNATURE);

                // BeginTran gets the command and a callback reading ORESULT; its return value
                // becomes result.
                result = Helper.BeginTran(CurrentDatabase, cmd, () =>
                  {
                      result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "ORESULT"));

                      return result;
                  });
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            // The reply is trimmed before returning, and it stays empty when an exception was
            // caught and SendException returned.
            return result.Trim();
        }
    }
}
