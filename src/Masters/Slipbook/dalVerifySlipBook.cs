/*
 * Supports verifying issued slip books. getVerifyBooks lists the firm's books with status 'A' that
 * were issued within a date range. SaveVerifyBook passes a file name and the user's file directory
 * to a stored procedure and returns the procedure's message. getVerifyBooks lets database errors
 * propagate. SaveVerifyBook routes them to Helper.SendException and returns result, which starts
 * empty.
 */
using System;
using System.Data;
using System.Data.Common;
using Model;
using Model.Masters.Slipbook;
using Model.User;
namespace DataAccessLayer.Masters.Slipbook
{
    public class dalVerifySlipBook : DALBase
    {
        public dalVerifySlipBook(modUsers _objUser)
            : base(_objUser)
        {
             
        }
        /// <summary>
        /// Both date bounds are inclusive and are sent as dd/MM/yyyy text to To_date, so any time
        /// of day in vFromDate or vToDate is dropped and each bound means midnight. The client name
        /// comes from the Fnchkvalue database function. The end number is start plus total minus
        /// one, padded to ten digits after the prefix. Rows are sorted by client, then by book
        /// number.
        /// </summary>
        public DataTable getVerifyBooks(DateTime vFromDate, DateTime vToDate)
        {
            DataSet Detail = null;
            string Sql = string.Empty;

            Sql = string.Format(@"Select Cclientboid,
                                        Dpnsdl.Fnchkvalue('Clmast', {0}, Cclientboid) CCLIENTNAME,
                                        Decode(Rtrim(Cslipbooktag),
                                            'L',
                                            'Account Transfer',
                                            'S',
                                            'CM Delivery Out',
                                            'ST',
                                            'CM Pool to Pool',
                                            'SS',
                                            'Inter Settlement',
                                            'N',
                                            'Inter Depository',
                                            'T',
                                            'CM Payout to Client',
                                            'W',
                                            'Pledge Instructions',
                                            'LN',
                                            'Client Combined Inst',
                                            'D',
                                            'Demat Instructions',
                                        Cslipbooktag) As CSLIPBOOK,
                                        Nbooknumber,
                                        Cserialnopfx || Lpad(Nstartchequeno, 10, '0') As Cstartchequeno,
                                        Cserialnopfx || Lpad((Nstartchequeno + Ntotalcheques - 1), 10, '0') As Cendchequeno,
                                        Ntotalcheques,
                                        Dissuedon,
                                        Coperator
                                    From Tblclientchq
                                        Where Nfirmnumber = {0}
                                        And Cstatus = 'A' 
And Dissuedon >= To_date('{1}','dd/MM/yyyy') and Dissuedon <= To_date('{2}','dd/MM/yyyy')
                                        Order By Cclientboid, Nbooknumber ", user.FirmNumber, string.Format("{0:dd/MM/yyyy}", vFromDate), string.Format("{0:dd/MM/yyyy}", vToDate));

            DbCommand Cmd = CurrentDatabase.GetSqlStringCommand(Sql);
            Detail = CurrentDatabase.ExecuteDataSet(Cmd);
            return Detail.Tables[0];
        }

        /// <summary>
        /// The action code is sent empty. Oresult allows up to 5000 characters and is read inside
        /// the BeginTran callback.
        /// </summary>
        public string SaveVerifyBook(modVerifySlipBook objVerifyBook)
        {
            string result = string.Empty;
            try
            {
                DbCommand cmd = this.CurrentDatabase.GetStoredProcCommand("dpnsdl.SP_VERIFYSLIPBOOK");
                CurrentDatabase.AddOutParameter(cmd, "Oresult", DbType.AnsiString, 5000);
                CurrentDatabase.AddInParameter(cmd, "Icuact", DbType.AnsiString, string.Empty);
                CurrentDatabase.AddInParameter(cmd, "infirmnumber", DbType.Int32, user.FirmNumber);
                CurrentDatabase.AddInParameter(cmd, "icfilename", DbType.AnsiString, objVerifyBook.CFILENAME );
                CurrentDatabase.AddInParameter(cmd, "icdirectory", DbType.AnsiString, user.DBFileDirectory);

                result = Helper.BeginTran(CurrentDatabase, cmd, () =>
                {
                    result =Convert.ToString( CurrentDatabase.GetParameterValue(cmd, "Oresult"));
                    return result;
                });
            }
            catch (Exception GeneralException)
            {
                Helper.SendException(GeneralException);
            }
            return result;
        }
    }
}
