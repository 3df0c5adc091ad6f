using System;
namespace Model.Utility.Addon
{
    /// <summary>
    /// The bills to delete: a bill date, and a range of bill numbers or clients, or the criteria picked on the form.
    /// </summary>
    public class modBillDeletion
    {
        public DateTime BillDate { get; set; }

        public string FromBill { get; set; }

        public string ToBill { get; set; }

        public string FromBillClientCode { get; set; }

        public string ToBillClientCode { get; set; }

        public string BillCriteria { get; set; }

        public string ClientCodeCriteria { get; set; }

        public string UDSCriteria { get; set; }
    }
}
