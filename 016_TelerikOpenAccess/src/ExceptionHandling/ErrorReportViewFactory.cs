/*
 * Creates the error-report window and a view model bound to it. It gives the view model the
 * service provider, report and settings, and returns the window as IWindow through the view
 * model's View property.
 */
using System;

namespace Telerik.OpenAccess.ExceptionHandling
{
	#region class ErrorReportViewFactory

	public class ErrorReportViewFactory : IErrorReportViewFactory
	{
		public Telerik.OpenAccess.Common.UI.IWindow CreateWindow(IServiceProvider serviceProvider, ErrorReport report, ExceptionHandlingSettings settings)
		{
			ErrorReportView view = new ErrorReportView();
			// The view model receives the view in its constructor, and its properties are filled
			// only afterwards.
			ErrorReportViewModel viewModel = new ErrorReportViewModel(view);

			viewModel.ServiceProvider = serviceProvider;
			viewModel.Report = report;
			viewModel.Settings = settings;

			return viewModel.View;
		}
	}

	#endregion
}
