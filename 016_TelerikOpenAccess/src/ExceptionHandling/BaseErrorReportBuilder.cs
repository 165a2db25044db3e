using System;

namespace Telerik.OpenAccess.ExceptionHandling
{
	#region class BaseErrorReportBuilder

	public class BaseErrorReportBuilder : IErrorReportBuilder
	{
		#region Implementation of IErrorReportBuilder

		/// <summary>
		/// Captures application, environment and process details at call time, plus a description
		/// of the exception object.
		/// </summary>
		public virtual ErrorReport GetErrorReport(Exception ex)
		{
			ErrorReport r = new ErrorReport();

			r.ApplicationInformation = ApplicationInfoUtility.GetCurrentApplicationInformation();
			r.EnvironmentInformation = EnviromentInfoUtility.GetCurrentEnvironmentInformation();
			r.CurrentProcessInformation = CurrentProcessInfoUtility.GetCurrentProcessInformation();
			
			r.ExceptionInformation = ObjectInfoUtility.GetObjectInformation(ex);

			return r;
		}

		#endregion
	}

	#endregion
}
