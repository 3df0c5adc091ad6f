/*
 * Reads and writes the data behind a register export for the current user's firm. getCMBPID and
 * getSpicePOADetails fill the choices: counterparties linked to the user's DP id, then client/POA
 * pairs created in a date range that have no active register row for the chosen counterparty.
 * getBatchNo reserves the next batch number, UpdateSpicePOAReg inserts the chosen rows under that
 * batch and logs the export, and SpicePOARegResponse writes response values back onto those same
 * rows by batch and line number. Firm number, DP id and login come from the user held by the base
 * class, and each method reports exceptions through Helper.SendException instead of rethrowing
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Model;
using System.Data.Common;
using Oracle.ManagedDataAccess.Client;
using Model.Files;
using Model.User;

namespace DataAccessLayer.Files
{
    public class dalSpicePOAReg : DALBase
    {
        /// <summary>
        /// The user passed here is the source of the FirmNumber, DPID, LoginName and LoginTime
        /// values that every method below reads.
        /// </summary>
        public dalSpicePOAReg(modUsers user) : base(user) { }

        /// <summary>
        /// Joins master and detail rows on Cbpid, keeps categories '08' and '04', drops status
        /// '05', and keeps only detail rows whose associated DP id equals the user's DPID. A master
        /// linked by several matching detail rows is returned once per such row.
        /// </summary>
        public DataTable getCMBPID()
        {
            DataSet vds = new DataSet();
            StringBuilder vsb = new StringBuilder();
            string vsSQL = string.Empty;
            try
            {
                vsb.Append("  Select t.Cbpid, Trim(t.Cbpname) As Cbpname ");
                vsb.Append("   From Tblbpmast t, tblbpdetail b ");
                vsb.Append("  Where t.Cbpid = b.Cbpid ");
                vsb.Append("    And t.Cbpcategory In ('08', '04') ");
                vsb.Append("    And t.Cbpstatus != '05' ");
                vsb.Append("    And b.Cassociateddpid = :DPID ");
                // Sorts by the second select column, the trimmed name.
                vsb.Append(" Order By 2 ");
                vsSQL = Convert.ToString(vsb);
                DbCommand vdbcmd = CurrentDatabase.GetSqlStringCommand(vsSQL);
                // The DP id is bound as the :DPID parameter rather than written into the SQL text.
                CurrentDatabase.AddInParameter(vdbcmd, "DPID", DbType.String, user.DPID);
                vds = CurrentDatabase.ExecuteDataSet(vdbcmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return vds.Tables[0];
        }

        /// <summary>
        /// Returns one row per client/POA link that matches the status, flag and firm filters, was
        /// created within the parameter's date range, and is not already actively registered for
        /// the parameter's CCMBPID.
        /// </summary>
        public DataTable getSpicePOADetails(modSpicePOARegParam vmodSpicePOARegParam)
        {
            DataSet vds = new DataSet();
            StringBuilder vsb = new StringBuilder();
            string vsSQL = string.Empty;
            try
            {
                // Names are trimmed in SQL so the grid shows them without padding.
                vsb.Append("   Select t.Cclientboid, Trim(c.Cclientname) As Cclientname, t.Cpoaid, Trim(o.Cpoaname) As Cpoaname ");
                vsb.Append("  From Tblclpoa t, Tblclmast c, Tblpoa o ");
                vsb.Append("  Where t.Nfirmnumber = c.Nfirmnumber ");
                vsb.Append("   And t.Cclientboid = c.Cclientboid ");
                vsb.Append("   And t.Nfirmnumber = o.Nfirmnumber ");
                vsb.Append("   And t.Cpoaid = o.Cpoaid ");
                vsb.Append("   And o.Csignatoryid = '00000000' ");
                vsb.Append("   And t.Cstatusflag = 'E' ");
                vsb.Append("    And t.Cadddelflag = 'A' and t.cholderflag='F'");
                vsb.AppendFormat("    And t.Nfirmnumber = {0} ", user.FirmNumber);
                // Both bounds go into the SQL as quoted text in day, month-abbreviation, year
                // form, and Oracle converts that text for the comparison. The month abbreviation
                // follows the current culture. Trunc drops the time of day, so every link created
                // on the ToDate day is included.
                vsb.AppendFormat("   And Trunc(t.Dcreationdate) >= '{0}' ", Convert.ToDateTime(vmodSpicePOARegParam.FromDate).ToString("ddMMMyyyy"));
                vsb.AppendFormat("   And Trunc(t.Dcreationdate) <= '{0}' ", Convert.ToDateTime(vmodSpicePOARegParam.ToDate).ToString("ddMMMyyyy"));
                // This subquery removes pairs that already have an active ('A') register row for
                // the same counterparty. Rows inserted by UpdateSpicePOAReg therefore drop out of
                // later searches for that counterparty, but a pair registered only under a
                // different counterparty still appears.
                vsb.Append("   And Not Exists (Select 'X' ");
                vsb.Append("          From Tblspicepoaregister p ");
                vsb.Append("         Where p.Nfirmnumber = t.Nfirmnumber ");
                vsb.Append("          And p.Cclientboid = t.Cclientboid ");
                vsb.Append("          And p.Cpoaid = t.Cpoaid ");
                vsb.Append("          And p.Cstatus = 'A' ");
                vsb.AppendFormat("          And p.Nfirmnumber = {0} ", user.FirmNumber);
                vsb.Append("         And p.Ccmbpid = :CCMBPID) ");
                vsSQL = Convert.ToString(vsb);
                DbCommand vdbcmd = CurrentDatabase.GetSqlStringCommand(vsSQL);
                // The counterparty id is bound by name to :CCMBPID. The firm number and dates are
                // formatted into the text instead.
                CurrentDatabase.AddInParameter(vdbcmd, "CCMBPID", DbType.String, vmodSpicePOARegParam.CCMBPID);
                vds = CurrentDatabase.ExecuteDataSet(vdbcmd);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return vds.Tables[0];
        }

        /// <summary>
        /// Adds one to the firm's counter row for file type '000' and returns the new value as a
        /// string. The commit inside the PL/SQL block keeps the number reserved even if a later
        /// export step fails. On an exception the error is reported and an empty string is
        /// returned.
        /// </summary>
        public string getBatchNo()
        {
            string vsBatchNo = string.Empty;
            // The connection is opened here, outside the try, and is released in the finally
            // block.
            dynamic vcon = DBConnection.OraConnection(DBConnection.getConnectionString(user), false);
            vcon.Open();
            OracleCommand vcmd = vcon.CreateCommand();
            int vncount ;
            try
            {
                vcmd.CommandText = "  Declare";
                vcmd.CommandText += "  Lnbatchno Number; ";
                vcmd.CommandText += " Begin ";
                vcmd.CommandText += "    Update Tblbatch t ";
                vcmd.CommandText += "      Set t.Nbatchno = t.Nbatchno + 1 ";
                vcmd.CommandText += "    Where t.Nfirmnumber = " + user.FirmNumber;
                vcmd.CommandText += "       And t.Cfiletype = '000' ";
                // RETURNING hands back the incremented value, so the update and the read form a
                // single statement.
                vcmd.CommandText += "    Returning Nbatchno Into Lnbatchno; ";
                vcmd.CommandText += " :i_nbatchno := Lnbatchno; ";
                vcmd.CommandText += "    Commit; ";
                vcmd.CommandText += "    Dbms_Output.Put_Line(Lnbatchno); ";
                vcmd.CommandText += " End; ";
                vcmd.CommandType = CommandType.Text;
                // With BindByName the placeholder is matched by its name instead of its position.
                vcmd.BindByName = true;
                vcmd.Parameters.Add(":i_nbatchno", Enum.Parse(DBConnection.OraDbType(), "Double"), ParameterDirection.Output);
                vncount = vcmd.ExecuteNonQuery();
                // Index 0 is the only parameter, the output bind that the block filled with the
                // new batch number.
                vsBatchNo = Convert.ToString(vcmd.Parameters[0].Value);
                vcmd.Parameters.Clear();
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            finally
            {
                vcmd.Dispose();
                vcon.Dispose();
            }
            return vsBatchNo;
        }

        /// <summary>
        /// Inserts one register row per list element and then writes the export logs, all in one
        /// transaction. Both log inserts take the batch number from the first element only, so the
        /// list is expected to be non-empty with one shared batch number. The return value is
        /// always an empty string.
        /// </summary>
        public string UpdateSpicePOAReg(List<modSpicePOAReg> vExportList)
        {
            string vsRetVal = string.Empty;
            dynamic vcon = DBConnection.OraConnection(DBConnection.getConnectionString(user), false);
            vcon.Open();
            OracleCommand vcmd = vcon.CreateCommand();
            // Both commands below share this transaction, so the register rows and the log rows
            // are committed or rolled back together.
            dynamic vtr = vcon.BeginTransaction();
            vcmd.Transaction = vtr;
            try
            {
                vcmd.CommandText = "insert into tblspicepoaregister(nfirmnumber,ccmbpid,cclientboid,cpoaid,";
                vcmd.CommandText += "cstatus,nbatchno,nlinenumber,dexportdate,cuser) ";

                vcmd.CommandText += "values(" + user.FirmNumber + ",:i_ccmbpid,:i_cclientboid,:i_cpoaid,'A',";

                vcmd.CommandText += ":i_nbatchno,:i_nlinenumber,sysdate,:i_cuser)";

                vcmd.CommandType = CommandType.Text;
                vcmd.BindByName = true;

                // Array binding runs the insert once per element in a single call. Element i of
                // every parameter array below forms row i, so each array must have exactly Count
                // items.
                vcmd.ArrayBindCount = vExportList.Count();

                vcmd.Parameters.Add(":i_ccmbpid", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), (from x in vExportList
                                                                                                     select x.CCMBPID).ToArray(), ParameterDirection.Input);

                vcmd.Parameters.Add(":i_cclientboid", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), (from x in vExportList
                                                                                                         select x.CBOID).ToArray(), ParameterDirection.Input);

                vcmd.Parameters.Add(":i_cpoaid", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), (from x in vExportList
                                                                                                    select x.CPOAID).ToArray(), ParameterDirection.Input);

                vcmd.Parameters.Add(":i_nbatchno", Enum.Parse(DBConnection.OraDbType(), "Long"), (from x in vExportList
                                                                                                  select x.NBATCHNO).ToArray(), ParameterDirection.Input);

                vcmd.Parameters.Add(":i_nlinenumber", Enum.Parse(DBConnection.OraDbType(), "Long"), (from x in vExportList
                                                                                                     select x.NLINENUMBER).ToArray(), ParameterDirection.Input);

                // The login name is repeated once per element so this array's length matches
                // ArrayBindCount.
                vcmd.Parameters.Add(":i_cuser", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), (from x in vExportList
                                                                                                   select user.LoginName).ToArray(), ParameterDirection.Input);

                int vncount = vcmd.ExecuteNonQuery();
                // The array parameters are cleared before the log block runs, because that block
                // uses no binds.
                vcmd.Parameters.Clear();

                vcmd.CommandText = string.Empty;
                vcmd.CommandText += " Begin ";
                vcmd.CommandText += "     Insert Into Tblexportedbatchdetails ";
                vcmd.CommandText += "         (Nfirmnumber, Nbatchno, Cinsttype, Cinsttypename, Nnoofrecords, Cusername, Dimpexpdate, ";
                vcmd.CommandText += "          Cimpexptime, Cstatus) ";
                vcmd.CommandText += "     Values ";
                // The record count is the list size. Cusername is Oracle's session User, not the
                // application login name.
                vcmd.CommandText += string.Format("         ({0}, {1}, '033', 'Spice POA Register', {2}, User, Trunc(Sysdate), ", user.FirmNumber, vExportList[0].NBATCHNO, vExportList.Count());
                vcmd.CommandText += "          To_Char(Sysdate, 'hh24:mi:ss'), 'Exported'); ";

                vcmd.CommandText += "     Insert Into Tblimpexp ";
                vcmd.CommandText += "         (Nfirmnumber, Cfiletype, Cfilename, Dfiledate, Cusername, Dimpexpdate, Timpexpstarttime, ";
                vcmd.CommandText += "          Timpexpendtime, Nnoofrecords, Nsuccessrecords, Nfailurerecords, Cimpexpstatus, ";
                vcmd.CommandText += "          Csuccessfailurestatus, Cfailurereason, Dstartdate, Denddate, Cfoldername, Tfiletime) ";
                vcmd.CommandText += "     Values ";
                // The file name is built from the batch number padded to ten digits and the login
                // time. For example, batch 42 gives "Tr0000000042_", then the eight-digit day,
                // month and year of LoginTime, then ".txt".
                vcmd.CommandText += string.Format("         ({0}, '033', '{1}', To_Date(To_Char(Sysdate, 'dd/mm/yyyy'), 'dd/mm/yyyy'), ", user.FirmNumber, string.Format("Tr{0}_{1:ddMMyyyy}.txt", vExportList[0].NBATCHNO.ToString().PadLeft(10, '0'), user.LoginTime));
                vcmd.CommandText += "          User, To_Date(To_Char(Sysdate, 'dd/mm/yyyy'), 'dd/mm/yyyy'), To_Char(Sysdate, 'hh24:mi:ss'), ";
                // The same count fills both the total and success columns, and the failure count
                // is set to 0.
                vcmd.CommandText += string.Format("          To_Char(Sysdate, 'hh24:mi:ss'), {0}, {0}, 0, 'E', 'S', ", vExportList.Count());
                vcmd.CommandText += "          'All Records Successfully Exported', To_Date(To_Char(Sysdate, 'dd/mm/yyyy'), 'dd/mm/yyyy'), ";
                vcmd.CommandText += "          To_Date(To_Char(Sysdate, 'dd/mm/yyyy'), 'dd/mm/yyyy'), ' ', ";
                vcmd.CommandText += "          To_Char(Sysdate, 'hh24:mi:ss')); ";
                vcmd.CommandText += " End; ";
                vncount = vcmd.ExecuteNonQuery();

                // Commits only after the array insert and both log inserts have succeeded.
                vtr.Commit();
            }
            catch (Exception ex)
            {
                // Undoes the register rows and the log rows together before the error is reported.
                vtr.Rollback();
                Helper.SendException(ex);
            }
            finally
            {
                vtr.Dispose();
                vcmd.Dispose();
                vcon.Dispose();
            }
            return vsRetVal;
        }

        /// <summary>
        /// For each element, updates the matching active register row with that element's response
        /// values, sets nspicepoareg to 1 on the client's back-office row, and sets the batch's
        /// '033' export log to 'Success'. The return value is always an empty string.
        /// </summary>
        public string SpicePOARegResponse(List<modSpicePOAReg> vExportList)
        {
            string vsRetVal = string.Empty;
            dynamic vcon = DBConnection.OraConnection(DBConnection.getConnectionString(user), false);
            vcon.Open();
            OracleCommand vcmd = vcon.CreateCommand();
            dynamic vtr = vcon.BeginTransaction();
            vcmd.Transaction = vtr;

            try
            {

                vcmd.CommandText = "  Declare";
                // Holds the client id returned by the register update so the back-office row can
                // be found. If no register row matches, the variable stays null and the
                // back-office update changes nothing.
                vcmd.CommandText += "  LcBoId Char(8); ";
                vcmd.CommandText += " Begin ";
                vcmd.CommandText += "update tblspicepoaregister t set ";
                vcmd.CommandText += " t.ninternetinstructionid=:i_ninternetinstructionid,";
                vcmd.CommandText += " t.norderstatus=:i_norderstatus ";
                // A register row is identified by counterparty, batch, line number and firm, which
                // are the values UpdateSpicePOAReg wrote, and it must still have status 'A'.
                vcmd.CommandText += " where t.ccmbpid=:i_ccmbpid and t.cstatus='A' ";
                vcmd.CommandText += " and t.nlinenumber=:i_nlinenumber";
                vcmd.CommandText += " and t.nbatchno=:i_nbatchno ";
                vcmd.CommandText += " and t.nfirmnumber=" + user.FirmNumber;
                vcmd.CommandText += "    Returning cclientboid Into LcBoId; ";
                vcmd.CommandText += " Update tblclbackoffdetails Set nspicepoareg = 1 ";
                vcmd.CommandText += " where cclientboid =  LcBoId ";
                vcmd.CommandText += " and nfirmnumber=" + user.FirmNumber + ";";
                vcmd.CommandText += " Update Tblexportedbatchdetails ";
                vcmd.CommandText += "    Set Cstatus = 'Success' ";
                vcmd.CommandText += "  Where Nfirmnumber = " + user.FirmNumber + " ";
                vcmd.CommandText += "    And Nbatchno = :i_nbatchno ";
                vcmd.CommandText += "    And Cinsttype In ('033'); ";
                // Because the block commits itself and runs once per array element, each element's
                // changes are committed as it runs, before vtr.Commit below.
                vcmd.CommandText += "    Commit; ";
                vcmd.CommandText += " End; ";
                vcmd.CommandType = CommandType.Text;
                vcmd.BindByName = true;

                // Array binding makes the whole anonymous block run once per element, with the
                // i-th value of each array bound on run i.
                vcmd.ArrayBindCount = vExportList.Count();

                vcmd.Parameters.Add(":i_ccmbpid", Enum.Parse(DBConnection.OraDbType(), "Varchar2"), (from x in vExportList
                                                                                                     select x.CCMBPID).ToArray(), ParameterDirection.Input);

                // NINTERNALINSTID fills the instruction id column and NORDERNO fills the order
                // status column.
                vcmd.Parameters.Add(":i_ninternetinstructionid", Enum.Parse(DBConnection.OraDbType(), "Long"), (from x in vExportList
                                                                                                                select x.NINTERNALINSTID).ToArray(), ParameterDirection.Input);

                vcmd.Parameters.Add(":i_norderstatus", Enum.Parse(DBConnection.OraDbType(), "Long"), (from x in vExportList
                                                                                                      select x.NORDERNO).ToArray(), ParameterDirection.Input);

                vcmd.Parameters.Add(":i_nlinenumber", Enum.Parse(DBConnection.OraDbType(), "Long"), (from x in vExportList
                                                                                                     select x.NLINENUMBER).ToArray(), ParameterDirection.Input);

                // :i_nbatchno is used twice in the block, in the register match and in the export
                // log update, and both uses take the same element's value.
                vcmd.Parameters.Add(":i_nbatchno", Enum.Parse(DBConnection.OraDbType(), "Long"), (from x in vExportList
                                                                                                  select x.NBATCHNO).ToArray(), ParameterDirection.Input);

                int vncount = vcmd.ExecuteNonQuery();
                vcmd.Parameters.Clear();
                vtr.Commit();
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            finally
            {
                vtr.Dispose();
                vcmd.Dispose();
                vcon.Dispose();
            }
            return vsRetVal;
        }
    }
}
