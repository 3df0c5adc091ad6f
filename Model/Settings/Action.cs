/*
 * Lists form actions; ADD is zero and the default value.
 */
namespace Model.Settings
{
    public enum Action
    {
        ADD,
        INSERT,
        MODIFY,
        SAVEPROFILE,
        UPDATE
    }
}
