/*
 * Two states, Active then InActive; default(ActiveInactiveType) is Active.
 */
namespace Model.Settings
{
    public enum ActiveInactiveType
    {
        Active,
        InActive
    }
}
