using System.Windows;

namespace Telerik.OpenAccess.ExceptionHandling
{
    /// <summary>
    /// Asks for the file to save to; null when the user cancels.
    /// </summary>
    public interface ISaveFileDialogService
    {
        string Show(Window parent, string defaultExtension, string filter);
    }
}
