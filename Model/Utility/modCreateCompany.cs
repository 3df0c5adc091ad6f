/*
 * Holds one company to add or edit: its firm number, DP ID, name, address and contact fields,
 * registration numbers, the first financial year with its two dates, and the logo and licence as
 * raw bytes. Every member is a plain auto-property with no checks.
 */
using System;
namespace Model.Utility
{
    /// <summary>
    /// A company (depository participant) to add or edit, with its first financial year, logo and licence.
    /// </summary>
    public class modCreateCompany
    {
        public string Action { get; set; }

        public int CompanyFirmNumber { get; set; }

        public string DPID { get; set; }

        public string CompanyName { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string Address3 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Pincode { get; set; }

        public string Telephone { get; set; }

        public string Fax { get; set; }

        public string EmailAddress { get; set; }

        public string SEBINo { get; set; }

        public string FinancialYear { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public string PANNo { get; set; }

        public string STRegNo { get; set; }

        /// <summary>
        /// Nullable, unlike StartDate and EndDate, so this date can be left out; the two year dates
        /// read as DateTime.MinValue when they are never set.
        /// </summary>
        public DateTime? STRegDate { get; set; }

        public string CTOLLFREENO { get; set; }

        public string CWEBSITE { get; set; }

        public string CCIN { get; set; }

        /// <summary>
        /// Null unless the caller sets it; nothing here loads or checks the image.
        /// </summary>
        public byte[] LogoByte { get; set; }

        public byte[] LicenceByte { get; set; }
    }
}
