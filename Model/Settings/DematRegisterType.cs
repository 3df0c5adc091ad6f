/*
 * Six demat register kinds, numbered zero (Confirmation) to five (Surrender).
 */
namespace Model.Settings
{
    public enum DematRegisterType
    {
        Confirmation,
        Disposal,
        Executed,
        Receipt,
        Rejected,
        Surrender
    }
}
