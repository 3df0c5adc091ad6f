/*
 * Builds and runs Oracle-style SQL for a client account opening and closing report: a per-branch
 * summary of counts and a per-client listing for one branch. Each method assembles its SQL text in
 * a StringBuilder. The firm number and the date range come from the current user and the parameter
 * object. When the user is a branch login, a restriction from GetBranchQuery is appended. The
 * command runs through CurrentDatabase, the first table of the result is returned, and any
 * exception is handed to Helper.SendException.
 */
using System;
using System.Linq;
using System.Text;
using Model.User;
using System.Data;
using Model.MISReports;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace DataAccessLayer.MISReports
{
  /// <summary>
  /// Data access for the open/close report; the user passed in supplies the FirmNumber and
  /// IsBranchLogin values that both queries read.
  /// </summary>
  public  sealed  class dalClientOpenClose : DALBase
    {
      /// <summary>
      /// Hands the user to DALBase, which exposes it to the methods as user and also provides
      /// CurrentDatabase and GetBranchQuery.
      /// </summary>
      public dalClientOpenClose(modUsers oUser)
            : base(oUser)
        { }

      /// <summary>
      /// Returns one row per branch with Beginning, Opened, Closed and Total client counts. An
      /// inner UNION of three grouped counts is tagged with Ord 0, 1 or 2, and the outer query
      /// spreads those tags into columns.
      /// </summary>
      public DataTable getClientOpenClose(ClientOpenCloseParam vClientOpenClose)
        {
            DataSet dsClientOpenClose = null;
            try
            {
                StringBuilder sbSQL = new StringBuilder();

                // Each SUM(CASE) picks the count for one Ord into its own column: Beginning is Ord
                // 2, Opened is Ord 0 and Closed is Ord 1. Total is Beginning plus Opened minus
                // Closed, so a branch with 40, 5 and 3 gives 42.
                sbSQL.Append(" SELECT Tblbrmast.Cbranchcode,");
                sbSQL.Append("  Tblbrmast.Cbranchname,");
                sbSQL.Append("  SUM(");
                sbSQL.Append("  CASE");
                sbSQL.Append("    WHEN a.Ord = 2");
                sbSQL.Append("    THEN a.c");
                sbSQL.Append("    ELSE 0");
                sbSQL.Append("  END) AS Beginning,");
                sbSQL.Append("  SUM(");
                sbSQL.Append("  CASE");
                sbSQL.Append("    WHEN a.Ord = 0");
                sbSQL.Append("    THEN a.c");
                sbSQL.Append("    ELSE 0");
                sbSQL.Append("  END) AS Opened,");
                sbSQL.Append("  SUM(");
                sbSQL.Append("  CASE");
                sbSQL.Append("    WHEN a.Ord = 1");
                sbSQL.Append("    THEN a.c");
                sbSQL.Append("    ELSE 0");
                sbSQL.Append("  END) AS Closed,");
                sbSQL.Append("  SUM(");
                sbSQL.Append("  CASE");
                sbSQL.Append("    WHEN a.Ord = 2");
                sbSQL.Append("    OR a.Ord   = 0");
                sbSQL.Append("    THEN a.c");
                sbSQL.Append("    ELSE 0");
                sbSQL.Append("  END) - SUM(");
                sbSQL.Append("  CASE");
                sbSQL.Append("    WHEN a.Ord = 1");
                sbSQL.Append("    THEN a.c");
                sbSQL.Append("    ELSE 0");
                sbSQL.Append("  END) AS Total");
                // The comma join with the derived table a is an inner join on branch code, so a
                // branch with no rows in any of the three subqueries does not appear at all.
                sbSQL.Append(" FROM Tblbrmast,");
                // Ord 0 counts clients whose opening date is between FromDate and ToDate, both
                // inclusive, and whose status is 01, 04, 05 or 10.
                sbSQL.Append("  (SELECT Tblclmast.Cbranchcode,");
                sbSQL.Append("    COUNT(*) AS c,");
                sbSQL.Append("    0        AS Ord");
                sbSQL.Append("  FROM Tblcldetails Tblcldetails,");
                sbSQL.Append("    Tblclmast Tblclmast");
                sbSQL.Append("  WHERE Tblcldetails.Nfirmnumber        = " + user.FirmNumber + "");
                sbSQL.Append("  AND Tblcldetails.Nfirmnumber          = Tblclmast.Nfirmnumber");
                sbSQL.Append("  AND Tblcldetails.Cclientboid          = Tblclmast.Cclientboid");
                // Dates are written as dd/MM/yyyy so that To_Date's 'dd/mm/yyyy' mask reads them
                // back; the two formats must change together.
                sbSQL.Append("  AND Tblcldetails.Daccountopeningdate >= To_Date('" + string.Format("{0:dd/MM/yyyy}", vClientOpenClose.FromDate) + "', 'dd/mm/yyyy')");
                sbSQL.Append("  AND Tblcldetails.Daccountopeningdate <= To_Date('" + string.Format("{0:dd/MM/yyyy}", vClientOpenClose.ToDate) + "', 'dd/mm/yyyy')");
                sbSQL.Append("  AND Tblclmast.Cclientstatus          IN ('01','04','05','10')");
                // The branch restriction goes inside each subquery, after its WHERE conditions and
                // before its GROUP BY, because SQL needs that clause order.
                if (user.IsBranchLogin)
                    sbSQL.Append(GetBranchQuery("Tblclmast"));
                
                sbSQL.Append("  GROUP BY Tblclmast.Cbranchcode");
                // Duplicate rows cannot be lost to UNION here: each subquery carries a different
                // Ord, and grouping gives one row per branch within each subquery.
                sbSQL.Append("  UNION");
                // Ord 1 counts clients whose closure date is in the range; unlike Ord 0 and Ord 2,
                // it has no client status filter.
                sbSQL.Append("  SELECT Tblclmast.Cbranchcode,");
                sbSQL.Append("    COUNT(*) AS c,");
                sbSQL.Append("    1        AS Ord");
                sbSQL.Append("  FROM Tblcldetails Tblcldetails,");
                sbSQL.Append("    Tblclmast Tblclmast");
                sbSQL.Append("  WHERE Tblcldetails.Nfirmnumber        = " + user.FirmNumber + "");
                sbSQL.Append("  AND Tblcldetails.Nfirmnumber          = Tblclmast.Nfirmnumber");
                sbSQL.Append("  AND Tblcldetails.Cclientboid          = Tblclmast.Cclientboid");
                sbSQL.Append("  AND Tblcldetails.Daccountclosuredate >= To_Date('" + string.Format("{0:dd/MM/yyyy}", vClientOpenClose.FromDate) + "', 'dd/mm/yyyy')");
                sbSQL.Append("  AND Tblcldetails.Daccountclosuredate <= To_Date('" + string.Format("{0:dd/MM/yyyy}", vClientOpenClose.ToDate) + "', 'dd/mm/yyyy')");

                if (user.IsBranchLogin)
                    sbSQL.Append(GetBranchQuery("Tblclmast"));
                
                sbSQL.Append("  GROUP BY Tblclmast.Cbranchcode");
                sbSQL.Append("  UNION");
                // Ord 2 counts clients open at the start of the period: opened before FromDate and
                // either never closed or closed on or after FromDate. A client closed exactly on
                // FromDate is counted in both Beginning and Closed.
                sbSQL.Append("  SELECT Tblclmast.Cbranchcode,");
                sbSQL.Append("    COUNT(*) AS c,");
                sbSQL.Append("    2        AS Ord");
                sbSQL.Append("  FROM Tblcldetails Tblcldetails,");
                sbSQL.Append("    Tblclmast Tblclmast");
                sbSQL.Append("  WHERE Tblcldetails.Nfirmnumber         = " + user.FirmNumber + "");
                sbSQL.Append("  AND Tblcldetails.Nfirmnumber           = Tblclmast.Nfirmnumber");
                sbSQL.Append("  AND Tblcldetails.Cclientboid           = Tblclmast.Cclientboid");
                sbSQL.Append("  AND Tblcldetails.Daccountopeningdate   < To_Date('" + string.Format("{0:dd/MM/yyyy}", vClientOpenClose.FromDate) + "', 'dd/mm/yyyy')");
                sbSQL.Append("  AND (Tblcldetails.Daccountclosuredate IS NULL");
                sbSQL.Append("  OR Tblcldetails.Daccountclosuredate   >= To_Date('" + string.Format("{0:dd/MM/yyyy}", vClientOpenClose.FromDate) + "', 'dd/mm/yyyy'))");
                
                if (user.IsBranchLogin)
                    sbSQL.Append(GetBranchQuery("Tblclmast"));
                
                sbSQL.Append("  GROUP BY Tblclmast.Cbranchcode");
                sbSQL.Append("  ) a");
                // Joins the branch master to the counts and limits it to the user's firm; a branch
                // login also filters the branch table itself.
                sbSQL.Append(" WHERE Tblbrmast.Cbranchcode = a.Cbranchcode");
                sbSQL.Append(" AND Tblbrmast.Nfirmnumber   = " + user.FirmNumber + "");

                if (user.IsBranchLogin)
                    sbSQL.Append(GetBranchQuery("Tblbrmast"));

                sbSQL.Append(" GROUP BY Tblbrmast.Cbranchcode,");
                sbSQL.Append("  Tblbrmast.Cbranchname");
                // Sorts by the first select column, the branch code.
                sbSQL.Append(" ORDER BY 1");

                // The command is plain text with no bound parameters; every value is already part
                // of the string.
                var dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSQL));

                dsClientOpenClose = CurrentDatabase.ExecuteDataSet(dbCmd);
            }
            catch (Exception Ex)
            {
                Helper.SendException(Ex);
            }
            return dsClientOpenClose.Tables[0];
        }


      /// <summary>
      /// Lists the clients of vClientOpenClose.BranchCode whose account opened or closed within the
      /// date range, with their fee code.
      /// </summary>
      public DataTable getClientOpenCloseZoom(ClientOpenCloseParam vClientOpenClose)
        {
            DataSet dsClientOpenCloseZoom = null;
            try
            {
                StringBuilder sbSQL = new StringBuilder();

                // Names are trimmed, and each date is shown as DD/MM/YYYY left-padded to 11
                // characters; a missing closure date stays null.
                sbSQL.Append(" SELECT tblclmast.cclientboid,");
                sbSQL.Append("  trim(tblclmast.cclientname) as cclientname,");
                sbSQL.Append("  Lpad(TO_CHAR(tblcldetails.daccountopeningdate,'DD/MM/YYYY'),11,' ') as daccountopeningdate,");
                sbSQL.Append("  Lpad(TO_CHAR(tblcldetails.daccountclosuredate,'DD/MM/YYYY'),11,' ') as daccountclosuredate,");
                sbSQL.Append("  tblcustfee.cfeesmaincode");
                sbSQL.Append(" FROM tblcldetails,");
                sbSQL.Append("  tblClmast,");
                // tblcustfee is joined on firm and client, so a client with several fee rows
                // appears once per row, ordered by the fee's dfromdate.
                sbSQL.Append("  tblcustfee");
                sbSQL.Append(" WHERE tblcldetails.nFirmnumber          = tblClmast.nFirmnumber");
                sbSQL.Append(" AND tblCldetails.cclientboid            =tblclmast.cclientboid");
                sbSQL.Append(" AND tblclmast.nfirmnumber               = tblcustfee.nfirmnumber");
                sbSQL.Append(" AND tblclmast.cclientboid               = tblcustfee.cclientboid");
                sbSQL.Append(" AND tblClmast.nfirmnumber               = " + user.FirmNumber + "");
                // The branch code is bound as a parameter rather than concatenated; its value is
                // supplied just before execution.
                sbSQL.Append(" AND tblClmast.Cbranchcode               = :BranchCode");
                sbSQL.Append(" AND tblclmast.cclientstatus            IN ('01','04','05','10')");
                // The outer parentheses group the opening-range and closure-range tests, so the OR
                // cannot escape the firm, branch and status conditions.
                sbSQL.Append(" AND ((tblcldetails.dAccountopeningdate >= to_date('" + string.Format("{0:dd/MM/yyyy}", vClientOpenClose.FromDate) + "','dd/MM/yyyy')");
                sbSQL.Append(" AND tblcldetails.dAccountopeningdate   <= to_date('" + string.Format("{0:dd/MM/yyyy}", vClientOpenClose.ToDate) + "','dd/MM/yyyy'))");
                sbSQL.Append(" OR (tblcldetails.daccountclosuredate   >= to_date('" + string.Format("{0:dd/MM/yyyy}", vClientOpenClose.FromDate) + "','dd/MM/yyyy')");
                sbSQL.Append(" AND tblcldetails.daccountclosuredate   <= to_date('" + string.Format("{0:dd/MM/yyyy}", vClientOpenClose.ToDate) + "','dd/MM/yyyy')))");
                // Appended after the closing parenthesis, the branch-login restriction applies to
                // every row rather than to one side of the OR.
                if (user.IsBranchLogin)
                    sbSQL.Append(GetBranchQuery("Tblclmast"));
                
                sbSQL.Append(" ORDER BY tblclmast.cclientname,");
                sbSQL.Append("  tblclmast.cclientboid,");
                sbSQL.Append("  tblcldetails.daccountopeningdate,");
                sbSQL.Append("  tblcldetails.daccountclosuredate,");
                 sbSQL.Append("  tblcustfee.dfromdate ");

                var dbCmd = CurrentDatabase.GetSqlStringCommand(Convert.ToString(sbSQL));
                // Binds BranchCode to the :BranchCode placeholder; the name must match the one in
                // the SQL text.
                CurrentDatabase.AddInParameter(dbCmd, "BranchCode", DbType.String, vClientOpenClose.BranchCode);

                dsClientOpenCloseZoom = CurrentDatabase.ExecuteDataSet(dbCmd);
            }
            catch (Exception Ex)
            {
                Helper.SendException(Ex);
            }
            // Returns the first table of the result set, which is the only table this single query
            // produces.
            return dsClientOpenCloseZoom.Tables[0];
        }
    }
}
