/*
 * Data access for client bulk import: one method runs an Oracle transaction and reports failures,
 * and a private helper turns bill-frequency labels into numeric codes.
 */
using System;
using System.Collections.Generic;
using Oracle.ManagedDataAccess.Client;
using Model.Files;


namespace DataAccessLayer.Files
{
    public partial class dalClientDataBulkImport : DALBase
    {
        public string ImportStateDetails(List<modBulkImportFlag> vlistmodBulkImportFlag, string vOption)
        {
            string vRetStr = string.Empty;
            dynamic oracon;
            dynamic oratran;
            oracon = DBConnection.OraConnection(DBConnection.getConnectionString(user), false);
            // The connection must be open before BeginTransaction is called on it.
            oracon.Open();
            oratran = oracon.BeginTransaction();
            try
            {
                dynamic oracmd;
                oracmd = oracon.CreateCommand();
                oracmd.Transaction = oratran;
                oratran.Commit();
            }
            catch (Exception ex)
            {
                // Rollback runs before the error goes to Helper.SendException; the method then
                // still returns vRetStr, so callers get the empty string rather than an exception.
                oratran.Rollback();
                Helper.SendException(ex);
            }
            finally
            {
                oracon.Close();
            }
            return vRetStr;
        }
        private int getbillFrequency(string vBillFrequency)
        {
            // Matching is exact and case-sensitive against the labels as written, so "Monthly" or
            // null falls to the default case and yields 0.
            switch (vBillFrequency)
            {
                case "DAILY":
                    return 1;
                case "WEEKLY":
                    return 2;
                case "FORTNIGHTLY":
                    return 3;
                case "MONTHLY":
                    return 4;
                case "QUATERLY":
                    return 5;
                case "HALFYERALY":
                    return 6;
                case "ANNUALLY":
                    return 7;
                default:
                    return 0;
            }
        }
    }
}
