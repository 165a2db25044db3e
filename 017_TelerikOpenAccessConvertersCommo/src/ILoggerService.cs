/*
 * Contract for a conversion log held as an UpgradeLog: it can be opened from or saved to a file,
 * cleared, and filled with events, properties, manual actions and error lines, while SourceType
 * tags which kind of source an event came from.
 */
namespace Telerik.OpenAccess.Converters.Common
{
    public interface ILoggerService
    {
        UpgradeLog UpgradeLog { get; }

        void OpenLog(string fileName);
        void SaveLog(string fileName);

        void ClearLog();

        void LogEvent(EventType eventType, SourceType sourceType, string sourceItem, string message);
        void LogProperty(string name, string value);
        void LogManualAction(string manualAction);
        void LogError(string[] lines);
    }

    public enum SourceType
    {
        None,
        Project,
        ConversionFile,
        Code,
        Updater
    }
}
