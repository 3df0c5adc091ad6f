/*
 * Three kinds, Error, Validation and Warning, numbered zero to two.
 */
namespace Model.Settings
{
    public enum ExceptionType
    {
        Error,
        Validation,
        Warning
    }
}
