using System;
using System.Collections.Generic;
using System.Data;
using DataAccessLayer;
using Model;
using Model.Helper;
using Model.User;

namespace Example
{
    /// <summary>
    /// dotnet run --project example -- &lt;data source&gt; &lt;user&gt; &lt;password&gt; &lt;firm number&gt; &lt;PAN&gt;
    /// Lists the clients of the firm that hold the PAN, or prints the message the layer raises.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 5)
            {
                Console.Error.WriteLine("usage: example <data source> <user> <password> <firm number> <PAN>");
                return 2;
            }

            modUsers oUser = new modUsers
            {
                DataString = args[0],
                LoginName = args[1],
                Password = EncryptionUtility.Encrypt(args[2]),
                FirmNumber = int.Parse(args[3]),
                UserBranchList = new List<string>()
            };

            try
            {
                DataTable dtClients = new DalHelpers(oUser).FillClientPanCard(args[4], null);
                foreach (DataRow drClient in dtClients.Rows)
                    Console.WriteLine(string.Join(" | ", drClient.ItemArray));
                Console.WriteLine("{0} client(s)", dtClients.Rows.Count);
                return 0;
            }
            catch (CustomException ex)
            {
                Console.WriteLine("{0} ({1}): {2}", ex.Title, ex.ExceptionType, ex.Message);
                return 1;
            }
        }
    }
}
