/*
 * Appends plain-text error entries and free-text comment entries to a daily log file in an Error
 * folder under the application base directory. WriteErrorLog and WriteContent each clear one
 * static buffer, fill it with labelled lines and a closing separator, and append it to the path
 * from getLogFilePath. getLogFilePath creates the folder when needed and gets the file name from
 * getLogFileName, which uses the host's first IPv4 address and the current date. Both writers
 * return false instead of throwing when anything fails.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.IO;

namespace CYLEDOR.DAL
{
    public class SELVOTECException
    {
        #region Private Variables & Objects

        /// <summary>
        /// Both writers share this buffer, and each call clears it before building its entry, so no
        /// text from an earlier entry is written again.
        /// </summary>
        static StringBuilder _ErrorContent = new StringBuilder();

        #endregion


        #region Public Static Methods

        /// <summary>
        /// Any exception is caught and turned into a false return. That includes a null Source,
        /// TargetSite or StackTrace, which the Trim and property calls would fail on, as well as
        /// path or write errors.
        /// </summary>
        public static bool WriteErrorLog(Exception objException, string UserName)
        {
            string _FilePath;
            bool _Result = false;
            string _IPAddress = string.Empty;
            try
            {
                _FilePath = getLogFilePath();
                _ErrorContent.Clear();
                _ErrorContent.AppendLine(string.Format("Source        : {0}", objException.Source.Trim()));
                _ErrorContent.AppendLine(string.Format("Source Name   : {0}", objException.TargetSite.DeclaringType.FullName.Trim()));
                _ErrorContent.AppendLine(string.Format("Method        : {0}", objException.TargetSite.Name));
                _ErrorContent.AppendLine(string.Format("Date          : {0}", System.DateTime.Now.ToShortDateString()));
                _ErrorContent.AppendLine(string.Format("Time          : {0}", System.DateTime.Now.ToLongTimeString()));
                _ErrorContent.AppendLine(string.Format("Username      : {0}", UserName));
                _ErrorContent.AppendLine(string.Format("Error         : {0}", objException.Message));
                _ErrorContent.AppendLine(string.Format("Stack Trace   : {0}", objException.StackTrace.Trim()));
                _ErrorContent.AppendLine("^^-------------------------------------------------------------------^^");
                // AppendAllText creates the file if it is missing and adds the entry at the end,
                // so the day's earlier entries are kept.
                File.AppendAllText(_FilePath, _ErrorContent.ToString());
                _Result = true;
            }
            catch (Exception ex)
            {
                _Result = false;
            }
            return _Result;
        }

        /// <summary>
        /// Uses the same date, time and separator layout as error entries, so both kinds can be
        /// mixed in one daily file.
        /// </summary>
        public static bool WriteContent(string Comment)
        {
            string _FilePath;
            bool _Result = false;
            string _IPAddress = string.Empty;
            try
            {
                _FilePath = getLogFilePath();
                _ErrorContent.Clear();
                _ErrorContent.AppendLine(string.Format("Date          : {0}", System.DateTime.Now.ToShortDateString()));
                _ErrorContent.AppendLine(string.Format("Time          : {0}", System.DateTime.Now.ToLongTimeString()));
                _ErrorContent.AppendLine(string.Format("Commment       : {0}", Comment));
                _ErrorContent.AppendLine("^^-------------------------------------------------------------------^^");
                File.AppendAllText(_FilePath, _ErrorContent.ToString());
                _Result = true;
            }
            catch (Exception ex)
            {
                _Result = false;
            }
            return _Result;
        }

        public static bool SendMail(Exception objException, string UserName)
        {
            return true;
        }

        /// <summary>
        /// Only the directory is created here. The file itself is created by getLogFileName.
        /// </summary>
        public static string getLogFilePath()
        {

            string _DirectoryPath = AppDomain.CurrentDomain.BaseDirectory + @"Error\";
            if (Directory.Exists(_DirectoryPath))
            {
                return getLogFileName(_DirectoryPath);
            }
            else
            {
                Directory.CreateDirectory(_DirectoryPath);
                return getLogFileName(_DirectoryPath);
            }

        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// The path has the form directory + IP + "-" + dd-MMM-yyyy + ".txt". If the host has no
        /// IPv4 address, ip is null, Convert.ToString returns an empty string, and the name starts
        /// with "-". Exceptions such as a failed DNS lookup go back to the caller, where the
        /// writers' catch blocks turn them into false.
        /// </summary>
        private static string getLogFileName(string DirectoryPath)
        {

            try
            {
                // Get IP Adress
                var host = Dns.GetHostEntry(Dns.GetHostName());
                // FirstOrDefault takes the first IPv4 entry only and gives null when there is
                // none.
                var ip = host.AddressList.FirstOrDefault(x => x.AddressFamily == AddressFamily.InterNetwork);

                string _Path = string.Format("{0}{1}-{2:dd-MMM-yyyy}.txt", DirectoryPath, Convert.ToString(ip), DateTime.Now);
                if (!File.Exists(_Path))
                {
                    // Creates an empty file and closes the stream at once, so no handle stays open
                    // when AppendAllText later writes to the file.
                    FileStream _fs = new FileStream(_Path, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                    _fs.Close();
                }
                return _Path;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
