using System;

namespace MiddleLayer
{
    /// <summary>
    /// What the parcel booking and delivery forms carry to the data layer (Main, Alternative).
    /// </summary>
    public class PropertiesLayer
    {
        #region Delivery

        /// <summary>
        /// The employee (rider) the parcel is handed over to.
        /// </summary>
        public int Ridername { get; set; }

        public int Parcel { get; set; }

        public DateTime DeliveryDateTime { get; set; }

        #endregion

        #region Booking

        public string Receivername { get; set; }

        public string Recieveraddress { get; set; }

        public string RecieverCNIC { get; set; }

        public string MobileA { get; set; }

        public string MobileB { get; set; }

        public string MobileC { get; set; }

        public decimal ProductPrice { get; set; }

        /// <summary>
        /// The city's id.
        /// </summary>
        public int City { get; set; }

        /// <summary>
        /// The id of the parcel's contents list.
        /// </summary>
        public int Contencelist { get; set; }

        public DateTime BookingDateTime { get; set; }

        #endregion
    }
}
