/*
 * Builds an ErrorReport by taking snapshots of the running application, its environment and the
 * current process, together with an object-information dump of the given exception.
 */
using System;

namespace Telerik.OpenAccess.ExceptionHandling
{
	#region class BaseErrorReportBuilder

	public class BaseErrorReportBuilder : IErrorReportBuilder
	{
		#region Implementation of IErrorReportBuilder

		/// <summary>
		/// Virtual, so a derived builder can add to or replace the collected sections.
		/// </summary>
		public virtual ErrorReport GetErrorReport(Exception ex)
		{
			ErrorReport report = new ErrorReport();

			report.ApplicationInformation = ApplicationInfoUtility.GetCurrentApplicationInformation();
			report.EnvironmentInformation = EnviromentInfoUtility.GetCurrentEnvironmentInformation();
			report.CurrentProcessInformation = CurrentProcessInfoUtility.GetCurrentProcessInformation();
			
			report.ExceptionInformation = ObjectInfoUtility.GetObjectInformation(ex);

			return report;
		}

		#endregion
	}

	#endregion
}
