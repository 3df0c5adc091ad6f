using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ldNSDLDLL.Class
{
    /// <summary>
    /// Builds the command of a dpnsdl procedure with its in-parameters, given as name and value pairs and
    /// typed after their values as the procedures take them: numbers and dates as such, an enum by its
    /// name, a bool as 'Y' or 'N', the rest as text.
    /// </summary>
    internal static class OraCommand
    {
        public static DbCommand Create(Database OraConnection, string vProcedureName, params object[] vNamesAndValues)
        {
            DbCommand dbCommand = OraConnection.GetStoredProcCommand(vProcedureName);
            for (int i = 0; i < vNamesAndValues.Length; i += 2)
            {
                string vName = (string)vNamesAndValues[i];
                object vValue = vNamesAndValues[i + 1];
                if (vValue is int)
                    OraConnection.AddInParameter(dbCommand, vName, DbType.Int32, vValue);
                else if (vValue is decimal)
                    OraConnection.AddInParameter(dbCommand, vName, DbType.Decimal, vValue);
                else if (vValue is DateTime)
                    OraConnection.AddInParameter(dbCommand, vName, DbType.Date, vValue);
                else if (vValue is bool)
                    OraConnection.AddInParameter(dbCommand, vName, DbType.AnsiString, OraTables.Flag((bool)vValue));
                else
                    OraConnection.AddInParameter(dbCommand, vName, DbType.AnsiString, vValue == null ? null : Convert.ToString(vValue));
            }
            return dbCommand;
        }
    }
}
