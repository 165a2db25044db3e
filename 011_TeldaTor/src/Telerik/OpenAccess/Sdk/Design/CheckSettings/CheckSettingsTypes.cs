using System;

namespace Telerik.OpenAccess.Sdk.Design.CheckSettings
{
	/// <summary>
	/// Where check output goes: GuiMode (also GUI, the mode a new logger starts in) collects
	/// LogMessages for the check form's list; in the other modes the checks hand each message to
	/// the logger, which writes it into its box in RichTextBox mode.
	/// </summary>
	public enum LogMode
	{
		GuiMode,
		GUI = GuiMode,
		Simple,
		RichTextBox,
		Console
	}

	/// <summary>
	/// Which box a RichTextLogger writes to.
	/// </summary>
	public enum LogLevel
	{
		All,
		Info,
		Error
	}

	/// <summary>
	/// Severity of a LogMessage; the upper-case names are the same levels.
	/// </summary>
	public enum Severity
	{
		Information,
		Warning,
		Error,
		INFORMATION = Information,
		INFO = Information,
		WARNING = Warning,
		ERROR = Error
	}

	/// <summary>
	/// Outcome of a validator's last check.
	/// </summary>
	public enum CheckStatus
	{
		NoIssuesFound,
		FoundIssues,
		Valid,
		Invalid
	}

	public enum ExecutionMode
	{
		Interactive,
		Batch
	}

	/// <summary>
	/// One check as the logger sees it.
	/// </summary>
	public interface IValidator
	{
		String Name { get; }
	}

	/// <summary>
	/// Receives the progress and results of a settings check.
	/// </summary>
	public interface ILogger
	{
		LogMode LoggerMode { get; set; }
		void beginGroup(String name);
		void beginGroup(String name, String header);
		void endGroup(String name);
		void beginCheck(IValidator settingTask);
		void endCheck(IValidator settingTask);
		void logStep(String message);
		void logInfo(String message);
		void logWarning(String message);
		void logError(String message);
		void clearLog();
	}
}
