/*
 * Finds values shared by more than one holder record in the user's firm and lists every holder
 * that carries such a value. Each method builds one Oracle query: a first common table expression
 * gathers every non-blank trimmed value from Tblcldetails and from the second- and third-holder
 * columns of Tblcuststholder, and a second keeps the values seen more than once. Three union
 * branches then join those values back to the first, second and third holder, tagged 1, 2 or 3 in
 * Cholder. The methods differ only in the compared column: mobile number, email address or
 * citpannumber.
 */
using Oracle.ManagedDataAccess.Client;
using System;
using System.Data;
using System.Text;
using Model.MISReports;
using Model;
using Model.User;

namespace DataAccessLayer.MISReports
{
    /// <summary>
    /// Relies on the inherited user for FirmNumber and on CurrentDatabase to run each query text;
    /// no state is kept between calls.
    /// </summary>
    public class dalClientDuplicationValues : DALBase
    {
        public dalClientDuplicationValues(modUsers oUser): base(oUser) { }

        /// <summary>
        /// Lists holders whose mobile number also appears on at least one other holder record in
        /// the firm, whether that record belongs to the same client or a different one. The result
        /// holds the number, client ids and names, status descriptions and grouping codes, sorted
        /// by number and then name.
        /// </summary>
        public DataTable getClientDuplicationValuesDetails(modClientDuplicationValues vmodClientDuplicationValues)
        {
            DataSet dsData = null;

            try
            {
                StringBuilder strSql = new StringBuilder();

                // t_Allmobileno is a flat list with one row per occurrence. It is built with Union
                // All rather than Union so repeated numbers keep every occurrence; collapsing them
                // here would hide the duplicates that the next step counts.
                strSql.Append("With t_Allmobileno As ");
                strSql.Append("(Select Trim(t.Cclientmobileno) As Cmobileno ");
                strSql.Append("From Tblcldetails t ");
                strSql.AppendFormat("Where t.Nfirmnumber = {0} ", user.FirmNumber);
                // In Oracle an empty string is treated as null, so a number that is blank or only
                // spaces trims to null and is excluded rather than being counted as a shared
                // value.
                strSql.Append("And Trim(t.Cclientmobileno) Is Not Null ");
                strSql.Append("Union All ");
                // The second- and third-holder mobile columns both live on Tblcuststholder, so
                // that table is read twice, once per column, each read limited to the same firm.
                strSql.Append("Select Trim(Cshmobileno) As Cmobileno ");
                strSql.Append("From Tblcuststholder ");
                strSql.AppendFormat("Where Nfirmnumber = {0} ", user.FirmNumber);
                strSql.Append("And Trim(Cshmobileno) Is Not Null ");
                strSql.Append("Union All ");
                strSql.Append("Select Trim(Cthmobileno) As Cmobileno ");
                strSql.Append("From Tblcuststholder ");
                strSql.AppendFormat("Where Nfirmnumber = {0} ", user.FirmNumber);
                strSql.Append("And Trim(Cthmobileno) Is Not Null), ");
                strSql.Append("t_Mobile As ");
                // t_Mobile keeps only numbers that occur more than once. If a number is stored as
                // client A's first-holder mobile and as client B's third-holder mobile, its count
                // is 2 and it survives; a number stored once has count 1 and is dropped. The same
                // number on two holders of one client also counts as 2.
                strSql.Append("(Select Cmobileno, Count(*) From t_Allmobileno Group By Cmobileno Having Count(*) > 1)");
                // First branch: the first holder, whose mobile and name come from Tblcldetails and
                // Tblclmast. Cholder is the constant 1 so the caller can tell which holder
                // matched.
                strSql.Append("Select m.Cmobileno, c.Cclientboid, Trim(c.Cclientname) As Cclientname, d.Citpannumber, ");
                strSql.Append("d.Daccountopeningdate, c.Cldclientcode, s.Cdpstatusdescription, c.Cbranchcode, c.Cfamilycode, ");
                strSql.Append("c.Cgroupcode, 1 As Cholder, Trim(u.Ccustomerstatus) As Ccustomerstatus, Trim(i.Ccustomerstatus) As Ccustomersubstatus ");
                // All joins are inner joins written in the where clause. A client without a
                // matching Tbldpstatus, Tblcuststatus or Tblcustsubstatus entry is therefore left
                // out of the report even if its number is duplicated.
                strSql.Append("From Tblclmast c, Tblcldetails d, t_Mobile m, Tbldpstatus s, Tblcuststatus u, Tblcustsubstatus i ");
                strSql.Append("Where c.Nfirmnumber = d.Nfirmnumber ");
                strSql.Append("And c.Cclientboid = d.Cclientboid ");
                strSql.Append("And Trim(d.Cclientmobileno) = Trim(m.Cmobileno) ");
                strSql.Append("And c.Cclientstatus = s.Cdpstatus ");
                strSql.Append(" And d.Ncustomerstatuscode = u.Ncustomerstatuscode ");
                // The sub-status row is found by both the status code and the sub-status code, and
                // its Ccustomerstatus column is returned under the alias Ccustomersubstatus.
                strSql.Append(" And d.Ncustomerstatuscode = i.Ncustomerstatuscode ");
                strSql.Append(" And d.Ncustomersubstatuscode = i.Ncustomersubstatuscode ");
                // Each branch repeats the firm filter, and the t_ sources apply it too, so both
                // counting and listing stay inside the user's firm. A number shared only with
                // another firm's client is not reported.
                strSql.AppendFormat("And c.Nfirmnumber = {0} ", user.FirmNumber);
                strSql.Append(" Union All ");
                // Second branch: matches on Tblcuststholder.Cshmobileno, takes the name from
                // Csecondholdername and tags the row 2. Citpannumber, Daccountopeningdate and the
                // status columns still come from the client's Tblcldetails row.
                strSql.Append(" Select m.Cmobileno, c.Cclientboid, Trim(h.Csecondholdername) As Cclientname, d.Citpannumber, ");
                strSql.Append(" d.Daccountopeningdate, c.Cldclientcode, s.Cdpstatusdescription, c.Cbranchcode, c.Cfamilycode, ");
                strSql.Append(" c.Cgroupcode, 2 As Cholder, Trim(u.Ccustomerstatus) As Ccustomerstatus, Trim(i.Ccustomerstatus) As Ccustomersubstatus ");
                strSql.Append(" From Tblclmast c, Tblcldetails d, t_Mobile m, Tbldpstatus s, Tblcuststholder h, Tblcuststatus u, Tblcustsubstatus i ");
                strSql.Append(" Where c.Nfirmnumber = d.Nfirmnumber ");
                strSql.Append(" And c.Cclientboid = d.Cclientboid ");
                strSql.Append(" And Trim(h.Cshmobileno) = Trim(m.Cmobileno) ");
                strSql.Append(" And c.Cclientstatus = s.Cdpstatus ");
                // The holder row is tied to the client by both firm number and Cclientboid.
                // Without these two conditions, every holder row with a matching number would pair
                // with every client.
                strSql.Append(" And c.Nfirmnumber = h.Nfirmnumber ");
                strSql.Append(" And c.Cclientboid = h.Cclientboid ");
                strSql.Append(" And d.Ncustomerstatuscode = u.Ncustomerstatuscode ");
                strSql.Append(" And d.Ncustomerstatuscode = i.Ncustomerstatuscode ");
                strSql.Append(" And d.Ncustomersubstatuscode = i.Ncustomersubstatuscode ");
                strSql.AppendFormat(" And c.Nfirmnumber = {0} ", user.FirmNumber);
                strSql.Append(" Union All ");
                // Third branch: the same as the second, but on Cthmobileno and Cthirdholdername,
                // tagged 3.
                strSql.Append(" Select m.Cmobileno, c.Cclientboid, Trim(h.Cthirdholdername) As Cclientname, d.Citpannumber, ");
                strSql.Append(" d.Daccountopeningdate, c.Cldclientcode, s.Cdpstatusdescription, c.Cbranchcode, c.Cfamilycode, ");
                strSql.Append(" c.Cgroupcode, 3 As Cholder, Trim(u.Ccustomerstatus) As Ccustomerstatus, Trim(i.Ccustomerstatus) As Ccustomersubstatus ");
                strSql.Append(" From Tblclmast c, Tblcldetails d, t_Mobile m, Tbldpstatus s, Tblcuststholder h, Tblcuststatus u, Tblcustsubstatus i ");
                strSql.Append(" Where c.Nfirmnumber = d.Nfirmnumber ");
                strSql.Append(" And c.Cclientboid = d.Cclientboid ");
                strSql.Append(" And Trim(h.Cthmobileno) = Trim(m.Cmobileno) ");
                strSql.Append(" And c.Cclientstatus = s.Cdpstatus ");
                strSql.Append(" And c.Nfirmnumber = h.Nfirmnumber ");
                strSql.Append(" And c.Cclientboid = h.Cclientboid ");
                strSql.Append(" And d.Ncustomerstatuscode = u.Ncustomerstatuscode ");
                strSql.Append(" And d.Ncustomerstatuscode = i.Ncustomerstatuscode ");
                strSql.Append(" And d.Ncustomersubstatuscode = i.Ncustomersubstatuscode ");
                strSql.AppendFormat(" And c.Nfirmnumber = {0} ", user.FirmNumber);
                // Ordering by positions 1 and 3 sorts by the duplicated mobile number and then by
                // holder name, so all holders that share a number sit together in the result.
                strSql.Append(" Order By 1, 3 ");

                // The finished text is run through CurrentDatabase, and the method returns the
                // first table of the resulting DataSet.
                System.Data.Common.DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSql));
                dsData = CurrentDatabase.ExecuteDataSet(objCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dsData.Tables[0];
        }

        /// <summary>
        /// Uses the same query shape as the mobile method, applied to email addresses:
        /// Cemailaddress on Tblcldetails for the first holder, and Cshemail and Cthemail on
        /// Tblcuststholder for the second and third holders.
        /// </summary>
        public DataTable getClientDuplicationEmailDetails(modClientDuplicationValues vmodClientDuplicationValues)
        {
            DataSet dsData = null;

            try
            {
                StringBuilder strSql = new StringBuilder();

                // t_Allemailaddress lists every non-blank trimmed address occurrence from the
                // three columns, keeping repeats through Union All.
                strSql.Append("With t_Allemailaddress As ");
                strSql.Append("(Select Trim(t.Cemailaddress) As Cemailaddress ");
                strSql.Append("From Tblcldetails t ");
                strSql.AppendFormat("Where t.Nfirmnumber = {0} ", user.FirmNumber);
                strSql.Append("And Trim(t.Cemailaddress) Is Not Null ");
                strSql.Append("Union All ");
                strSql.Append("Select Trim(Cshemail) As Cemailaddress ");
                strSql.Append("From Tblcuststholder ");
                strSql.AppendFormat("Where Nfirmnumber = {0} ", user.FirmNumber);
                strSql.Append("And Trim(Cshemail) Is Not Null ");
                strSql.Append("Union All ");
                strSql.Append("Select Trim(Cthemail) As Cemailaddress ");
                strSql.Append("From Tblcuststholder ");
                strSql.AppendFormat("Where Nfirmnumber = {0} ", user.FirmNumber);
                strSql.Append("And Trim(Cthemail) Is Not Null), ");
                strSql.Append("t_Email As ");
                // t_Email keeps addresses that occur at least twice. Matching is on the trimmed
                // text, so an address stored with surrounding spaces still groups with the same
                // address stored without them.
                strSql.Append("(Select Cemailaddress, Count(*) From t_Allemailaddress Group By Cemailaddress Having Count(*) > 1) ");
                strSql.Append("Select m.Cemailaddress, c.Cclientboid, Trim(c.Cclientname) As Cclientname, d.Citpannumber, ");
                strSql.Append("d.Daccountopeningdate, c.Cldclientcode, s.Cdpstatusdescription, c.Cbranchcode, c.Cfamilycode, ");
                strSql.Append("c.Cgroupcode, 1 As Cholder, Trim(u.Ccustomerstatus) As Ccustomerstatus, Trim(i.Ccustomerstatus) As Ccustomersubstatus ");
                strSql.Append("From Tblclmast c, Tblcldetails d, t_Email m, Tbldpstatus s, Tblcuststatus u, Tblcustsubstatus i ");
                strSql.Append("Where c.Nfirmnumber = d.Nfirmnumber ");
                strSql.Append("And c.Cclientboid = d.Cclientboid ");
                // Both sides are trimmed in the join because m holds trimmed values while the
                // stored column may not be trimmed; without Trim on d, an address saved with
                // trailing spaces would find no match.
                strSql.Append("And Trim(d.Cemailaddress) = Trim(m.Cemailaddress) ");
                strSql.Append("And c.Cclientstatus = s.Cdpstatus ");
                strSql.Append(" And d.Ncustomerstatuscode = u.Ncustomerstatuscode ");
                strSql.Append(" And d.Ncustomerstatuscode = i.Ncustomerstatuscode ");
                strSql.Append(" And d.Ncustomersubstatuscode = i.Ncustomersubstatuscode ");
                strSql.AppendFormat("And c.Nfirmnumber = {0} ", user.FirmNumber);
                strSql.Append(" Union All ");
                strSql.Append(" Select m.Cemailaddress, c.Cclientboid, Trim(h.Csecondholdername) As Cclientname, d.Citpannumber, ");
                strSql.Append(" d.Daccountopeningdate, c.Cldclientcode, s.Cdpstatusdescription, c.Cbranchcode, c.Cfamilycode, ");
                strSql.Append(" c.Cgroupcode, 2 As Cholder, Trim(u.Ccustomerstatus) As Ccustomerstatus, Trim(i.Ccustomerstatus) As Ccustomersubstatus ");
                strSql.Append(" From Tblclmast c, Tblcldetails d, t_Email m, Tbldpstatus s, Tblcuststholder h, Tblcuststatus u, Tblcustsubstatus i ");
                strSql.Append(" Where c.Nfirmnumber = d.Nfirmnumber ");
                strSql.Append(" And c.Cclientboid = d.Cclientboid ");
                // Second-holder branch: the address is matched on Cshemail and the name comes from
                // Csecondholdername, tagged 2.
                strSql.Append(" And Trim(h.Cshemail) = Trim(m.Cemailaddress) ");
                strSql.Append(" And c.Cclientstatus = s.Cdpstatus ");
                strSql.Append(" And c.Nfirmnumber = h.Nfirmnumber ");
                strSql.Append(" And c.Cclientboid = h.Cclientboid ");
                strSql.Append(" And d.Ncustomerstatuscode = u.Ncustomerstatuscode ");
                strSql.Append(" And d.Ncustomerstatuscode = i.Ncustomerstatuscode ");
                strSql.Append(" And d.Ncustomersubstatuscode = i.Ncustomersubstatuscode ");
                strSql.AppendFormat(" And c.Nfirmnumber = {0} ", user.FirmNumber);
                strSql.Append(" Union All ");
                strSql.Append(" Select m.Cemailaddress, c.Cclientboid, Trim(h.Cthirdholdername) As Cclientname, d.Citpannumber, ");
                strSql.Append(" d.Daccountopeningdate, c.Cldclientcode, s.Cdpstatusdescription, c.Cbranchcode, c.Cfamilycode, ");
                strSql.Append(" c.Cgroupcode, 3 As Cholder, Trim(u.Ccustomerstatus) As Ccustomerstatus, Trim(i.Ccustomerstatus) As Ccustomersubstatus ");
                strSql.Append(" From Tblclmast c, Tblcldetails d, t_Email m, Tbldpstatus s, Tblcuststholder h, Tblcuststatus u, Tblcustsubstatus i ");
                strSql.Append(" Where c.Nfirmnumber = d.Nfirmnumber ");
                strSql.Append(" And c.Cclientboid = d.Cclientboid ");
                // Third-holder branch: Cthemail with Cthirdholdername, tagged 3.
                strSql.Append(" And Trim(h.Cthemail) = Trim(m.Cemailaddress) ");
                strSql.Append(" And c.Cclientstatus = s.Cdpstatus ");
                strSql.Append(" And c.Nfirmnumber = h.Nfirmnumber ");
                strSql.Append(" And c.Cclientboid = h.Cclientboid ");
                strSql.Append(" And d.Ncustomerstatuscode = u.Ncustomerstatuscode ");
                strSql.Append(" And d.Ncustomerstatuscode = i.Ncustomerstatuscode ");
                strSql.Append(" And d.Ncustomersubstatuscode = i.Ncustomersubstatuscode ");
                strSql.AppendFormat("And c.Nfirmnumber = {0} ", user.FirmNumber);
                // Sorts by address, then by holder name.
                strSql.Append("Order By 1, 3 ");

                System.Data.Common.DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSql));
                dsData = CurrentDatabase.ExecuteDataSet(objCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dsData.Tables[0];
        }

        /// <summary>
        /// Lists holders whose citpannumber is shared with another holder record in the firm, using
        /// the same three-source count and three-branch join as the other two methods. Unlike them,
        /// it does not select d.Citpannumber separately, because the matched value is already the
        /// first column.
        /// </summary>
        public DataTable getClientDuplicationPanNoDetails(modClientDuplicationValues vmodClientDuplicationValues)
        {
            DataSet dsData = null;

            try
            {
                StringBuilder strSql = new StringBuilder();

                // The leading spaces in these fragments only lay out the query text and do not
                // change its meaning. t_Allitpannumber draws from Tblcldetails.citpannumber,
                // Cshitpannumber and Cthitpannumber.
                strSql.Append("        With t_Allitpannumber As ");
                strSql.Append("         (Select Trim(t.citpannumber) As citpannumber ");
                strSql.Append("            From Tblcldetails t ");
                strSql.AppendFormat("Where t.Nfirmnumber = {0} ", user.FirmNumber);
                strSql.Append("             And Trim(t.citpannumber) Is Not Null ");
                strSql.Append("          Union All ");
                strSql.Append("          Select Trim(Cshitpannumber) As citpannumber ");
                strSql.Append("            From Tblcuststholder ");
                strSql.AppendFormat("Where Nfirmnumber = {0} ", user.FirmNumber);
                strSql.Append("             And Trim(Cshitpannumber) Is Not Null ");
                strSql.Append("          Union All ");
                strSql.Append("          Select Trim(Cthitpannumber) As citpannumber ");
                strSql.Append("            From Tblcuststholder ");
                strSql.AppendFormat("Where Nfirmnumber = {0} ", user.FirmNumber);
                strSql.Append("             And Trim(Cthitpannumber) Is Not Null), ");
                strSql.Append("        t_Pan As ");
                // t_Pan keeps each value that occurs more than once across the three sources.
                strSql.Append("         (Select citpannumber, Count(*) ");
                strSql.Append("            From t_Allitpannumber ");
                strSql.Append("           Group By citpannumber ");
                strSql.Append("          Having Count(*) > 1) ");
                // The output has one column fewer than the mobile and email methods, but column 1
                // is still the matched value and column 3 is still Cclientname, which keeps Order
                // By 1, 3 sorting by value and then name.
                strSql.Append("        Select m.citpannumber, ");
                strSql.Append("               c.Cclientboid, ");
                strSql.Append("               Trim(c.Cclientname) As Cclientname, ");
                strSql.Append("               d.Daccountopeningdate, ");
                strSql.Append("               c.Cldclientcode, ");
                strSql.Append("               s.Cdpstatusdescription, ");
                strSql.Append("               c.Cbranchcode, ");
                strSql.Append("               c.Cfamilycode, ");
                strSql.Append("               c.Cgroupcode, ");
                strSql.Append("               1 As Cholder, ");
                strSql.Append("               Trim(u.Ccustomerstatus) As Ccustomerstatus, ");
                strSql.Append("               Trim(i.Ccustomerstatus) As Ccustomersubstatus ");
                strSql.Append("          From Tblclmast        c, ");
                strSql.Append("               Tblcldetails     d, ");
                strSql.Append("               t_Pan          m, ");
                strSql.Append("               Tbldpstatus      s, ");
                strSql.Append("               Tblcuststatus    u, ");
                strSql.Append("               Tblcustsubstatus i ");
                strSql.Append("         Where c.Nfirmnumber = d.Nfirmnumber ");
                strSql.Append("           And c.Cclientboid = d.Cclientboid ");
                strSql.Append("           And Trim(d.citpannumber) = Trim(m.citpannumber) ");
                strSql.Append("           And c.Cclientstatus = s.Cdpstatus ");
                strSql.Append("           And d.Ncustomerstatuscode = u.Ncustomerstatuscode ");
                strSql.Append("           And d.Ncustomerstatuscode = i.ncustomerstatuscode ");
                strSql.Append("           And d.Ncustomersubstatuscode = i.Ncustomersubstatuscode ");
                strSql.AppendFormat("And c.Nfirmnumber = {0} ", user.FirmNumber);
                strSql.Append("        Union All ");
                strSql.Append("        Select m.citpannumber, ");
                strSql.Append("               c.Cclientboid, ");
                strSql.Append("               Trim(h.Csecondholdername) As Cclientname, ");
                strSql.Append("               d.Daccountopeningdate, ");
                strSql.Append("               c.Cldclientcode, ");
                strSql.Append("               s.Cdpstatusdescription, ");
                strSql.Append("               c.Cbranchcode, ");
                strSql.Append("               c.Cfamilycode, ");
                strSql.Append("               c.Cgroupcode, ");
                strSql.Append("               2 As Cholder, ");
                strSql.Append("               Trim(u.Ccustomerstatus) As Ccustomerstatus,   ");
                strSql.Append("               Trim(i.Ccustomerstatus) As Ccustomersubstatus ");
                strSql.Append("          From Tblclmast        c, ");
                strSql.Append("               Tblcldetails     d, ");
                strSql.Append("               t_Pan          m,   ");
                strSql.Append("               Tbldpstatus      s, ");
                strSql.Append("               Tblcuststholder  h, ");
                strSql.Append("               Tblcuststatus    u, ");
                strSql.Append("               Tblcustsubstatus i  ");
                // The second- and third-holder where clauses end each fragment with a trailing
                // And. Every fragment must end that way up to the firm filter, which is the last
                // condition.
                strSql.Append("         Where c.Nfirmnumber = d.Nfirmnumber And c.Cclientboid = d.Cclientboid And ");
                strSql.Append("         Trim(h.Cshitpannumber) = Trim(m.citpannumber) And ");
                strSql.Append("         c.Cclientstatus = s.Cdpstatus And c.Nfirmnumber = h.Nfirmnumber And ");
                strSql.Append("         c.Cclientboid = h.Cclientboid And   ");
                strSql.Append("         d.Ncustomerstatuscode = u.Ncustomerstatuscode And  ");
                strSql.Append("         d.Ncustomerstatuscode = i.ncustomerstatuscode And  ");
                strSql.Append("         d.Ncustomersubstatuscode = i.Ncustomersubstatuscode And  ");
                strSql.AppendFormat(" c.Nfirmnumber = {0} ", user.FirmNumber);
                strSql.Append("        Union All ");
                strSql.Append("        Select m.citpannumber, ");
                strSql.Append("               c.Cclientboid,  ");
                strSql.Append("               Trim(h.Cthirdholdername) As Cclientname, ");
                strSql.Append("               d.Daccountopeningdate, ");
                strSql.Append("               c.Cldclientcode,       ");
                strSql.Append("               s.Cdpstatusdescription, ");
                strSql.Append("               c.Cbranchcode, ");
                strSql.Append("               c.Cfamilycode, ");
                strSql.Append("               c.Cgroupcode,  ");
                strSql.Append("               3 As Cholder,  ");
                strSql.Append("               Trim(u.Ccustomerstatus) As Ccustomerstatus,    ");
                strSql.Append("               Trim(i.Ccustomerstatus) As Ccustomersubstatus  ");
                strSql.Append("          From Tblclmast        c, ");
                strSql.Append("               Tblcldetails     d, ");
                strSql.Append("               t_Pan          m,   ");
                strSql.Append("               Tbldpstatus      s, ");
                strSql.Append("               Tblcuststholder  h, ");
                strSql.Append("               Tblcuststatus    u, ");
                strSql.Append("               Tblcustsubstatus i  ");
                strSql.Append("         Where c.Nfirmnumber = d.Nfirmnumber And c.Cclientboid = d.Cclientboid And ");
                strSql.Append("         Trim(h.Cthitpannumber) = Trim(m.citpannumber) And ");
                strSql.Append("         c.Cclientstatus = s.Cdpstatus And c.Nfirmnumber = h.Nfirmnumber And  ");
                strSql.Append("         c.Cclientboid = h.Cclientboid And   ");
                strSql.Append("         d.Ncustomerstatuscode = u.Ncustomerstatuscode And  ");
                strSql.Append("         d.Ncustomerstatuscode = i.ncustomerstatuscode And  ");
                strSql.Append("         d.Ncustomersubstatuscode = i.Ncustomersubstatuscode And  ");
                strSql.AppendFormat(" c.Nfirmnumber = {0} ", user.FirmNumber);
                // Sorts by the shared value and then by holder name.
                strSql.Append("         Order By 1, 3 ");

                System.Data.Common.DbCommand objCommand = CurrentDatabase.GetSqlStringCommand(Convert.ToString(strSql));
                dsData = CurrentDatabase.ExecuteDataSet(objCommand);
            }
            catch (Exception ex)
            {
                Helper.SendException(ex);
            }
            return dsData.Tables[0];
        }
    }
}
