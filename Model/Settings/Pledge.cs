/*
 * Two members, Pledge (zero, the default) and Verify (one).
 */
namespace Model.Settings
{
    public enum Pledge
    {
        Pledge,
        Verify
    }
}
