/*
 * Declares a data-access class derived from DALBase, with only a constructor.
 */
using Model.User;
using Model.Utility;
using System.Data.Common;
using Model;
using System.ServiceModel;

namespace DataAccessLayer.Utility
{
    public class dalSendSMS:DALBase
    {
        /// <summary>
        /// Hands the given user object straight to the DALBase constructor.
        /// </summary>
        public dalSendSMS(modUsers oUser)
            : base(oUser)
        {
        }
    }
}
