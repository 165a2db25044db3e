using System;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	/// <summary>
	/// Where the workbench reports errors, warnings, information and status while it works on a
	/// project; the host decides where the messages go.
	/// </summary>
	public interface Logger
	{
		void error(string message);
		void error(Exception t);
		void error(string message, Exception t);
		void warn(string message);
		void warn(Exception t);
		void info(string message);
		void status(string message);
	}
}
