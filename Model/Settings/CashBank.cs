/*
 * Three choices, Both, Cash and None; Both is the default.
 */
namespace Model.Settings
{
    public enum CashBank
    {
        Both,
        Cash,
        None
    }
}
