/*
 * Icon choices for a dialog; the default zero value is Asterisk.
 */
namespace Telerik.OpenAccess.Extensibility.Contracts
{
    public enum DialogIcon
    {
        Asterisk,
        Error,
        Exclamation,
        Hand,
        Information,
        None,
        Question,
        Stop,
        Warning
    }
}
