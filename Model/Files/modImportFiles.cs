using System;

namespace Model.Files
{
    /// <summary>
    /// A file the import screen loads: its kind, name and time, where the server reads and writes it,
    /// and the choices of the kind of import.
    /// </summary>
    public class modImportFiles
    {
        public modTypes.ImportTypes FileType { get; set; }

        public string icoption { get; set; }

        public string imuact { get; set; }

        public string icfilename { get; set; }

        public string icsrcfile { get; set; }

        public DateTime icfiletime { get; set; }

        public string DPID { get; set; }

        public string CCLIENTROLE { get; set; }

        public bool ChequeInward { get; set; }

        public int nFormat { get; set; }

        public bool IsSpeede { get; set; }

        public string iImportOptionType { get; set; }

        public string iImportFormat { get; set; }

        public string iPayOutType { get; set; }

        public string iImportBankSelection { get; set; }

        public string iImportBankFormat { get; set; }

        public string iImportBankID { get; set; }

        public string iImportAccNo { get; set; }

        public string iServerOutPutLocation { get; set; }

        public string iServerDownloadLocation { get; set; }
    }
}
