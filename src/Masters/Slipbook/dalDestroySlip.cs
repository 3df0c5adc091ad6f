/*
 * Supports destroying slip books. It lists books still unallotted and books already marked
 * destroyed for a slip-book tag, and records a destruction through the dpnsdl.sp_destroyslip
 * procedure. The two lookups join each book detail to the inward entry whose book-number range
 * contains it. None of these methods catches exceptions, so database errors reach the caller.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Model.Masters.Slipbook;
using Model.User;

namespace DataAccessLayer.Masters.Slipbook
{
    public sealed class dalDestroySlip : DALBase
    {

        #region constructors
        public dalDestroySlip(modUsers _CurrentUser)
            : base(_CurrentUser)
        {

        }
        #endregion

        /// <summary>
        /// Doubles apostrophes so the tag fits inside a quoted SQL literal; null becomes an empty
        /// string.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns books of the tag still marked Calloted = 'N', with inward date, slips per book
        /// and padded first and last slip numbers. A book joins an inward entry when its number
        /// falls between Nstartbookno and Nendbookno; for example, book 12 matches a range of 10 to
        /// 20. If several inward entries of the tag cover one book, that book is listed once per
        /// entry.
        /// </summary>
        public DataTable getIssuedBooks(modDestroySlips objDestroyslip)
        {
            DataSet ds = null;
            string vSB = string.Empty;


            vSB =
            string.Format(
            @"SELECT Tblchqbookinward.Dinwarddate, Tblchqbookindet.Nbooknumber, Tblchqbookindet.Nstartslipno,
                                             Tblchqbookindet.Nendslipno, Tblchqbookinward.Nnoofslipsperbook,
                                             Tblchqbookindet.CSERIALNOPFX || Lpad(Tblchqbookindet.Nstartslipno, 10, 0) as Cstartslipno,
                                             Tblchqbookindet.CSERIALNOPFX || Lpad(Tblchqbookindet.Nendslipno, 10, 0) as Cendslipno 
                                        FROM Tblchqbookinward Tblchqbookinward, Tblchqbookindet Tblchqbookindet
                                       WHERE Tblchqbookinward.Nfirmnumber = {0}
                                         AND Tblchqbookinward.Nfirmnumber = Tblchqbookindet.Nfirmnumber
                                         AND Tblchqbookindet.Cslipbooktag = '{1}'
                                         AND Tblchqbookindet.Cslipbooktag = Tblchqbookinward.Cslipbooktag
                                         AND Tblchqbookindet.Calloted = 'N'
                                         AND Tblchqbookindet.Nbooknumber BETWEEN Tblchqbookinward.Nstartbookno AND
                                             Tblchqbookinward.Nendbookno ",

              user.FirmNumber, EscapeSqlText(objDestroyslip.CSLIPBOOKTAG));

            DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(vSB);
            ds = CurrentDatabase.ExecuteDataSet(dbCommand);

            return ds.Tables[0];

        }

        /// <summary>
        /// Returns books of the tag marked Calloted = 'D', with Cdestroyedby and Dmodifieddate,
        /// ordered by book number. The same range join applies.
        /// </summary>
        public DataTable getDestroyBooks(modDestroySlips objDestroyslip)
        {
            DataSet ds = null;
            string vSB = string.Empty;


            vSB =
            string.Format(
            @"SELECT Tblchqbookindet.Nbooknumber, Tblchqbookindet.Nstartslipno, Tblchqbookindet.Nendslipno,
                                             Tblchqbookindet.Cdestroyedby, Tblchqbookindet.Dmodifieddate,
                                             Tblchqbookindet.CSERIALNOPFX || Lpad(Tblchqbookindet.Nstartslipno, 10, 0) as cstartslipno,
                                             Tblchqbookindet.CSERIALNOPFX || Lpad(Tblchqbookindet.Nendslipno, 10, 0) as cendslipno 
                                        FROM Tblchqbookindet, Tblchqbookinward
                                       WHERE Tblchqbookindet.Nfirmnumber = {0}
                                         AND Tblchqbookinward.Nfirmnumber = Tblchqbookindet.Nfirmnumber
                                         AND Tblchqbookindet.Cslipbooktag = '{1}'
                                         AND Tblchqbookindet.Nbooknumber BETWEEN Tblchqbookinward.Nstartbookno AND
                                             Tblchqbookinward.Nendbookno
                                         AND Tblchqbookinward.Cslipbooktag = Tblchqbookindet.Cslipbooktag
                                         AND Tblchqbookindet.Calloted = 'D'
                                       ORDER BY Tblchqbookindet.Nbooknumber ",

              user.FirmNumber, EscapeSqlText(objDestroyslip.CSLIPBOOKTAG));

            DbCommand dbCommand = CurrentDatabase.GetSqlStringCommand(vSB);
            ds = CurrentDatabase.ExecuteDataSet(dbCommand);

            return ds.Tables[0];

        }

        /// <summary>
        /// Calls dpnsdl.sp_destroyslip with an empty action, the tag, a file name from the model
        /// and the user's DBFileDirectory. No book numbers are sent from here.
        /// </summary>
        public string SaveDestroySlip(modDestroySlips objDestroySlip)
        {
            string result = string.Empty;
            DbCommand cmd = CurrentDatabase.GetStoredProcCommand("dpnsdl.sp_destroyslip");
            // The reply text can be up to 5000 characters.
            CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
            CurrentDatabase.AddInParameter(cmd, "imuact", DbType.AnsiString, string.Empty);
            CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);
            CurrentDatabase.AddInParameter(cmd, "icslipbooktag", DbType.AnsiString, objDestroySlip.CSLIPBOOKTAG);
            CurrentDatabase.AddInParameter(cmd, "icfilename", DbType.AnsiString, objDestroySlip.CFILENAME);
            CurrentDatabase.AddInParameter(cmd, "icdirectory", DbType.AnsiString, user.DBFileDirectory);

            // The delegate copies Oresult; the value returned is whatever Helper.BeginTran gives
            // back.
            result =
            Helper.BeginTran(CurrentDatabase, cmd,
            delegate()
            {
                result = Convert.ToString(CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                return result;

            });
            return result;

        }

       
    }
}
