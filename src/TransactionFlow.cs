/*
 * Provides a base for data access classes: an extension method adds a binary input parameter to a
 * command, and the base class opens a database for a given user and builds SQL text fragments.
 * Constructing DALBase decrypts the user's password in place, gets the database from DBConnection,
 * then encrypts the password again on that same object.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

using Model;
using Model.Helper;
using System.Xml.Serialization;
using System.Data;
using System.Data.SqlClient;

namespace DataAccessLayer
{
    internal static class DALDatabase
    {
        /// <summary>
        /// Creates the parameter from the command itself so it fits that command's provider, makes
        /// it a binary input parameter holding vValue, and appends it to the command.
        /// </summary>
        internal static void AddBLOB(this Database vDatabase, System.Data.Common.DbCommand DbCommand, string vParameterName, object vValue)
        {
            System.Data.Common.DbParameter oDbPara = DbCommand.CreateParameter();
            oDbPara.DbType = DbType.Binary;
            oDbPara.ParameterName = vParameterName;
            oDbPara.Direction = ParameterDirection.Input;
            oDbPara.Value = vValue;
            DbCommand.Parameters.Add(oDbPara);
        }
    }

    public class DALBase
    {
        #region Declarations

        public Database CurrentDatabase;

        private Model.User.modUsers gs;

        public Model.User.modUsers user
        {
            get { return gs; }
            set { gs = value; }
        }

        public delegate void BorrowReader(DbDataReader reader);

        #endregion Declarations

        #region Constructors

        public DALBase(Model.User.modUsers oUser)
        {
            user = oUser;
            // The password is decrypted only for the GetDatabase call; the next line encrypts it
            // again on the same user object.
            oUser.Password = Model.Helper.EncryptionUtility.Decrypt(user.Password);
            CurrentDatabase = DBConnection.GetDatabase(user);
            oUser.Password = Model.Helper.EncryptionUtility.Encrypt(oUser.Password);
        }

        #endregion Constructor

  

        #region General Methods

        public string GetBranchQuery(string vTableName)
        {
            string wWhere = string.Empty;
            // With a null or empty branch list the result is an empty string, so no branch filter
            // is added.
            if ((user.UserBranchList != null) && (user.UserBranchList.Count > 0))
            {
                if (user.UserBranchList.Count == 1)
                {
                    wWhere = string.Format(" and ({0}.Cbranchcode='{1}') ", vTableName, user.UserBranchList[0]);
                }
                else
                {
                    // Example: table T with branches A and B gives " and (T.Cbranchcode='A' or
                    // T.Cbranchcode='B' ) ".
                    wWhere = string.Format(" and ({0}.Cbranchcode='{1}' ", vTableName, user.UserBranchList[0]);

                    for (int i = 1; i < user.UserBranchList.Count; i++)
                    {
                        wWhere += string.Format("or {0}.Cbranchcode='{1}' ", vTableName, user.UserBranchList[i]);

                    }
                    wWhere += ") ";
                }
            }

            return wWhere;

        }

        /// <summary>
        /// The form's comma-separated list of codes, quoted or not, as the items of an SQL IN list: each quoted, its quotes doubled.
        /// </summary>
        protected static string QuoteList(string vList)
        {
            string[] parts = vList.Split(',');
            for (int i = 0; i < parts.Length; i++)
                parts[i] = "'" + parts[i].Trim().Trim('\'').Replace("'", "''") + "'";
            return string.Join(",", parts);
        }

        #endregion General Methods
    }
}
