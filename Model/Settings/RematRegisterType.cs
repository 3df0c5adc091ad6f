/*
 * Confirmed, Pending or Rejected, numbered zero to two; Confirmed is default.
 */
namespace Model.Settings
{
    public enum RematRegisterType
    {
        Confirmed,
        Pending,
        Rejected
    }
}
