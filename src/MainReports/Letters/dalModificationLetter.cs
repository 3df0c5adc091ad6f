/*
 * Builds and runs one Oracle PL/SQL block that opens eight ref cursors for a modification letter.
 * The first cursor holds current address data for active clients with entries in the date range;
 * the rest hold client-master changes and six kinds of audit rows changed in that range.
 * GetAuditClientInfo assembles the SQL text, appending each optional filter only when its input is
 * non-blank. It then binds the output cursors and the filter values by name, so one parameter
 * serves every cursor that mentions it. BindClientList turns a comma-separated client list into
 * numbered placeholders, and Columns reads the column comments of the seven audit tables in the
 * same order as cursors refc1 to refc7.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.MainReports.Letters;
using Model.User;
using ODP = Oracle.ManagedDataAccess.Client;


namespace DataAccessLayer.MainReports.Letters
{
    /// <summary>
    /// The user and CurrentDatabase used below come from DALBase, set up from the modUsers passed
    /// to the constructor.
    /// </summary>
    public class dalModificationLetter : DALBase
    {
        public dalModificationLetter(modUsers user) : base(user) { }


        /// <summary>
        /// The returned tables follow the cursor order refc0 to refc7. FromDate and ToDate are
        /// always applied and every other filter is optional. Only refc0 and refc1 honour the UDS
        /// list, branch and family filters; refc2 to refc7 narrow only by firm, date and
        /// client-code range.
        /// </summary>
        public DataSet GetAuditClientInfo(modModificationReport modmodificationreport)
        {
            DataSet oDs = new DataSet();
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append("BEGIN ");
            var udsParameters = new List<ODP.OracleParameter>();
            // The list is bound once and its placeholder text is reused in refc0 and refc1.
            // Because the command binds by name, each :UDSClientN in both cursors takes its value
            // from one parameter in udsParameters. The value is null when the list is blank, and
            // then no IN clause is written.
            string udsClientList = string.IsNullOrWhiteSpace(modmodificationreport.UDSClients) ? null : BindClientList(modmodificationreport.UDSClients, udsParameters);

            // Client Information

            sBuilder.AppendFormat(" OPEN :refc0 FOR Select c.Cclientboid, d.Cclientname, c.Cclientaddress1, c.Cclientaddress2, c.Cclientaddress3, c.Cclientaddress4, c.Cclientpincode, c.Cemailaddress From Tblclmast d, Tblcldetails c, Tblnsdlclmast n " +
                                    " Where d.Nfirmnumber = c.Nfirmnumber And d.Cclientboid = c.Cclientboid And d.Nfirmnumber = n.Nfirmnumber And d.Cclientboid = n.Cclientboid And d.Cclientstatus = '01' And d.Nfirmnumber = {0} ",user.FirmNumber);
            // Each placeholder appended here is matched by a parameter added under the same test
            // near the end of the method, so the two sets of checks must stay in step.
            if (!string.IsNullOrWhiteSpace(modmodificationreport.FromClientCode))
                sBuilder.Append(" And d.Cclientboid >= :FromClientCode ");
            if (!string.IsNullOrWhiteSpace(modmodificationreport.ToClientCode))
                sBuilder.Append(" And d.Cclientboid <= :ToClientCode ");
            if (!string.IsNullOrWhiteSpace(modmodificationreport.UDSClients))
                sBuilder.AppendFormat(" And d.Cclientboid In {0} ", udsClientList);
            if (!string.IsNullOrWhiteSpace(modmodificationreport.BranchCode))
                sBuilder.Append(" And d.Cbranchcode = :BranchCode ");
            if (!string.IsNullOrWhiteSpace(modmodificationreport.FromFamilyCode))
                sBuilder.Append(" And d.Cfamilycode >= :FromFamilyCode ");
            if (!string.IsNullOrWhiteSpace(modmodificationreport.ToFamilyCode))
                sBuilder.Append(" And d.Cfamilycode <= :ToFamilyCode ");
            // Dates are written as quoted ddMMMyyyy literals (day, month abbreviation from the
            // current culture, four-digit year) and left to Oracle to convert. Dentrydate is
            // compared as stored, without Trunc.
            sBuilder.AppendFormat(" And n.Dentrydate >= '{0:ddMMMyyyy}' ", modmodificationreport.FromDate);
            sBuilder.AppendFormat(" And n.Dentrydate <= '{0:ddMMMyyyy}' ", modmodificationreport.ToDate);
            sBuilder.AppendFormat(" ;");

            // Client Master

            sBuilder.AppendFormat(" OPEN :refc1 FOR Select t.Cclientboid, t.Cclientnameold, t.Cclientnamenew From Dpnsdl.TBLAUDITCLIENTMASTER t " +
                                  "Where t.Nfirmnumber = {0} And  Trunc(t.Dmodifieddate) >= '{1:ddMMMyyyy}' And Trunc(t.Dmodifieddate) <= '{2:ddMMMyyyy}'",user.FirmNumber,modmodificationreport.FromDate,modmodificationreport.ToDate);
            if (!string.IsNullOrWhiteSpace(modmodificationreport.FromClientCode))
                sBuilder.Append(" And t.Cclientboid >= :FromClientCode ");
            if (!string.IsNullOrWhiteSpace(modmodificationreport.ToClientCode))
                sBuilder.Append(" And t.Cclientboid <= :ToClientCode ");
            if (!string.IsNullOrWhiteSpace(modmodificationreport.UDSClients))
                sBuilder.AppendFormat(" And t.Cclientboid In {0} ", udsClientList);
            if (!string.IsNullOrWhiteSpace(modmodificationreport.BranchCode))
                sBuilder.Append(" And t.Cbranchcodenew = :BranchCode ");
            if (!string.IsNullOrWhiteSpace(modmodificationreport.FromFamilyCode))
                sBuilder.Append(" And t.Cfamilycodenew >= :FromFamilyCode ");
            if (!string.IsNullOrWhiteSpace(modmodificationreport.ToFamilyCode))
                sBuilder.Append(" And t.Cfamilycodenew <= :ToFamilyCode ");
            sBuilder.AppendFormat(" ;");

            // Client Details

            sBuilder.AppendFormat(" OPEN :refc2 FOR Select * From Dpnsdl.TBLAUDITCLIENTDETAILS a Where a.Nfirmnumber = {0} And Trunc(a.Dmodifieddate) >= '{1:ddMMMyyyy}' And Trunc(a.Dmodifieddate) <= '{2:ddMMMyyyy}'",user.FirmNumber,modmodificationreport.FromDate,modmodificationreport.ToDate);
            if (!string.IsNullOrWhiteSpace(modmodificationreport.FromClientCode))
                sBuilder.Append(" And a.Cclientboid >= :FromClientCode ");
            if (!string.IsNullOrWhiteSpace(modmodificationreport.ToClientCode))
                sBuilder.Append(" And a.Cclientboid <= :ToClientCode ");
            sBuilder.AppendFormat(" ;");

            // Client Bank Details

            sBuilder.AppendFormat(" OPEN :refc3 FOR Select * From Dpnsdl.TBLAUDITCLIENTBANKDETAIL b Where b.Nfirmnumber = {0} And Trunc(b.Dmodifieddate) >= '{1:ddMMMyyyy}' And Trunc(b.Dmodifieddate) <= '{2:ddMMMyyyy}'", user.FirmNumber, modmodificationreport.FromDate, modmodificationreport.ToDate);
            if (!string.IsNullOrWhiteSpace(modmodificationreport.FromClientCode))
                sBuilder.Append(" And b.Cclientboid >= :FromClientCode ");
            if (!string.IsNullOrWhiteSpace(modmodificationreport.ToClientCode))
                sBuilder.Append(" And b.Cclientboid <= :ToClientCode ");
            sBuilder.AppendFormat(" ;");

            // Client Correspondent Address

            sBuilder.AppendFormat(" OPEN :refc4 FOR Select * From Dpnsdl.TBLAUDITCLFORCORRADDRESS c Where c.Nfirmnumber = {0} And Trunc(c.Dmodifieddate) >= '{1:ddMMMyyyy}' And Trunc(c.Dmodifieddate) <= '{2:ddMMMyyyy}'", user.FirmNumber, modmodificationreport.FromDate, modmodificationreport.ToDate);
            if (!string.IsNullOrWhiteSpace(modmodificationreport.FromClientCode))
                sBuilder.Append(" And c.Cclientboid >= :FromClientCode ");
            if (!string.IsNullOrWhiteSpace(modmodificationreport.ToClientCode))
                sBuilder.Append(" And c.Cclientboid <= :ToClientCode ");
            sBuilder.AppendFormat(" ;");

            // Client Minor

            sBuilder.AppendFormat(" OPEN :refc5 FOR Select * From Dpnsdl.TBLAUDITCLIENTMINOR d Where d.Nfirmnumber = {0} And Trunc(d.Dmodifieddate) >= '{1:ddMMMyyyy}' And Trunc(d.Dmodifieddate) <= '{2:ddMMMyyyy}'", user.FirmNumber, modmodificationreport.FromDate, modmodificationreport.ToDate);
            if (!string.IsNullOrWhiteSpace(modmodificationreport.FromClientCode))
                sBuilder.Append(" And d.Cclientboid >= :FromClientCode ");
            if (!string.IsNullOrWhiteSpace(modmodificationreport.ToClientCode))
                sBuilder.Append(" And d.Cclientboid <= :ToClientCode ");
            sBuilder.AppendFormat(" ;");

            // Client Nominee

            sBuilder.AppendFormat(" OPEN :refc6 FOR Select * From Dpnsdl.TBLAUDITCLIENTNOMINEE e Where e.Nfirmnumber = {0} And Trunc(e.Dmodifieddate) >= '{1:ddMMMyyyy}' And Trunc(e.Dmodifieddate) <= '{2:ddMMMyyyy}'", user.FirmNumber, modmodificationreport.FromDate, modmodificationreport.ToDate);
            if (!string.IsNullOrWhiteSpace(modmodificationreport.FromClientCode))
                sBuilder.Append(" And e.Cclientboid >= :FromClientCode ");
            if (!string.IsNullOrWhiteSpace(modmodificationreport.ToClientCode))
                sBuilder.Append(" And e.Cclientboid <= :ToClientCode ");
            sBuilder.AppendFormat(" ;");

            // Client Second & Third Holder

            sBuilder.AppendFormat(" OPEN :refc7 FOR Select * From Dpnsdl.TBLAUDITCLSECONDTHIRDHOLDER f Where f.Nfirmnumber = {0} And Trunc(f.Dmodifieddate) >= '{1:ddMMMyyyy}' And Trunc(f.Dmodifieddate) <= '{2:ddMMMyyyy}'", user.FirmNumber, modmodificationreport.FromDate, modmodificationreport.ToDate);
            if (!string.IsNullOrWhiteSpace(modmodificationreport.FromClientCode))
                sBuilder.Append(" And f.Cclientboid >= :FromClientCode ");
            if (!string.IsNullOrWhiteSpace(modmodificationreport.ToClientCode))
                sBuilder.Append(" And f.Cclientboid <= :ToClientCode ");
            sBuilder.AppendFormat(" ;");

            // END closes the block, so all eight cursors come back from a single command
            // execution.
            sBuilder.Append("END; ");

            // ExecuteQuery

            var dbCommandWrapper = (ODP.OracleCommand)CurrentDatabase.GetSqlStringCommand(Convert.ToString(sBuilder));
            // Binding by name is required here. Parameters are added in a different order from
            // their appearance in the text, and names such as :FromClientCode occur in up to eight
            // cursors but are bound only once.
            dbCommandWrapper.BindByName = true;
            // The output cursors are added in order refc0 to refc7, which gives the order of the
            // result tables: index 0 is client information and 1 to 7 are the audit cursors in
            // turn.
            dbCommandWrapper.Parameters.Add("refc0", ODP.OracleDbType.RefCursor, ParameterDirection.Output);
            dbCommandWrapper.Parameters.Add("refc1", ODP.OracleDbType.RefCursor, ParameterDirection.Output);
            dbCommandWrapper.Parameters.Add("refc2", ODP.OracleDbType.RefCursor,ParameterDirection.Output);
            dbCommandWrapper.Parameters.Add("refc3", ODP.OracleDbType.RefCursor,ParameterDirection.Output);
            dbCommandWrapper.Parameters.Add("refc4", ODP.OracleDbType.RefCursor,ParameterDirection.Output);
            dbCommandWrapper.Parameters.Add("refc5", ODP.OracleDbType.RefCursor,ParameterDirection.Output);
            dbCommandWrapper.Parameters.Add("refc6", ODP.OracleDbType.RefCursor,ParameterDirection.Output);
            dbCommandWrapper.Parameters.Add("refc7", ODP.OracleDbType.RefCursor,ParameterDirection.Output);
            if (!string.IsNullOrWhiteSpace(modmodificationreport.FromClientCode))
                dbCommandWrapper.Parameters.Add("FromClientCode", modmodificationreport.FromClientCode);
            if (!string.IsNullOrWhiteSpace(modmodificationreport.ToClientCode))
                dbCommandWrapper.Parameters.Add("ToClientCode", modmodificationreport.ToClientCode);
            if (!string.IsNullOrWhiteSpace(modmodificationreport.BranchCode))
                dbCommandWrapper.Parameters.Add("BranchCode", modmodificationreport.BranchCode);
            if (!string.IsNullOrWhiteSpace(modmodificationreport.FromFamilyCode))
                dbCommandWrapper.Parameters.Add("FromFamilyCode", modmodificationreport.FromFamilyCode);
            if (!string.IsNullOrWhiteSpace(modmodificationreport.ToFamilyCode))
                dbCommandWrapper.Parameters.Add("ToFamilyCode", modmodificationreport.ToFamilyCode);
            // udsParameters is empty when no list was given, so nothing is added in that case.
            dbCommandWrapper.Parameters.AddRange(udsParameters.ToArray());
            oDs = CurrentDatabase.ExecuteDataSet(dbCommandWrapper); 

            return oDs;
        }

        /// <summary>
        /// Splits on commas, strips spaces and single quotes from each item and skips blanks. For
        /// each kept code it adds one OracleParameter named UDSClient0, UDSClient1 and so on,
        /// numbered by the count kept so far. Example: "'A1', ,B2" gives codes A1 and B2 and
        /// returns "(:UDSClient0, :UDSClient1)". The parameters go into the caller's collection,
        /// which must later be added to the command.
        /// </summary>
        private static string BindClientList(string clientList, ICollection<ODP.OracleParameter> parameters)
        {
            var names = new List<string>();
            foreach (string item in clientList.Split(','))
            {
                // Spaces outside the quotes are trimmed, then the quotes, then spaces inside, so "
                // ' A1 ' " becomes A1.
                string code = item.Trim().Trim('\'').Trim();
                if (code.Length == 0)
                    continue;
                string name = "UDSClient" + names.Count;
                names.Add(":" + name);
                parameters.Add(new ODP.OracleParameter(name, code));
            }
            // If every item was blank, a single empty-valued UDSClient0 is bound so the IN list is
            // never written as empty parentheses, which Oracle rejects as a syntax error.
            if (names.Count == 0)
            {
                names.Add(":UDSClient0");
                parameters.Add(new ODP.OracleParameter("UDSClient0", string.Empty));
            }
            return "(" + string.Join(", ", names) + ")";
        }


        /// <summary>
        /// Returns Comments and Column_Name for the seven audit tables, one cursor per table, in
        /// the same order as refc1 to refc7 in GetAuditClientInfo. Table i here therefore describes
        /// table i+1 there. Rows whose comment is a single space are left out.
        /// </summary>
        public DataSet Columns()
        {
            DataSet pd = null;
            StringBuilder sbQuery = new StringBuilder();
            sbQuery.Append("BEGIN ");

            sbQuery.AppendFormat(" OPEN :1 FOR Select Comments, Column_Name From All_Col_Comments Where Table_Name = 'TBLAUDITCLIENTMASTER' And Comments != ' ' ;");
            sbQuery.AppendFormat(" OPEN :2 FOR Select Comments, Column_Name From All_Col_Comments Where Table_Name = 'TBLAUDITCLIENTDETAILS' And Comments != ' ' ;");
            sbQuery.AppendFormat(" OPEN :3 FOR Select Comments, Column_Name From All_Col_Comments Where Table_Name = 'TBLAUDITCLIENTBANKDETAIL' And Comments != ' ' ;");
            sbQuery.AppendFormat(" OPEN :4 FOR Select Comments, Column_Name From All_Col_Comments Where Table_Name = 'TBLAUDITCLFORCORRADDRESS' And Comments != ' ' ;");
            sbQuery.AppendFormat(" OPEN :5 FOR Select Comments, Column_Name From All_Col_Comments Where Table_Name = 'TBLAUDITCLIENTMINOR' And Comments != ' ' ;");
            sbQuery.AppendFormat(" OPEN :6 FOR Select Comments, Column_Name From All_Col_Comments Where Table_Name = 'TBLAUDITCLIENTNOMINEE' And Comments != ' ' ;");
            sbQuery.AppendFormat(" OPEN :7 FOR Select Comments, Column_Name From All_Col_Comments Where Table_Name = 'TBLAUDITCLSECONDTHIRDHOLDER' And Comments != ' ' ;");
            sbQuery.Append("END; ");

            var dbCommandWrapper = (ODP.OracleCommand)CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbQuery));
            // BindByName is not set, so these bind by position: the first parameter added fills
            // :1, the second fills :2 and so on. Their names need not match the placeholders, but
            // their count and order must.
            dbCommandWrapper.Parameters.Add("refc1", ODP.OracleDbType.RefCursor, ParameterDirection.Output);
            dbCommandWrapper.Parameters.Add("refc2", ODP.OracleDbType.RefCursor, ParameterDirection.Output);
            dbCommandWrapper.Parameters.Add("refc3", ODP.OracleDbType.RefCursor, ParameterDirection.Output);
            dbCommandWrapper.Parameters.Add("refc4", ODP.OracleDbType.RefCursor, ParameterDirection.Output);
            dbCommandWrapper.Parameters.Add("refc5", ODP.OracleDbType.RefCursor, ParameterDirection.Output);
            dbCommandWrapper.Parameters.Add("refc6", ODP.OracleDbType.RefCursor, ParameterDirection.Output);
            dbCommandWrapper.Parameters.Add("refc7", ODP.OracleDbType.RefCursor, ParameterDirection.Output);
            pd = CurrentDatabase.ExecuteDataSet(dbCommandWrapper);
            return pd;
        }
    }
}
