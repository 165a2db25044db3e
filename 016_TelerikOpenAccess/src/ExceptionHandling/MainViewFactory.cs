/*
 * Creates the main error window and its view model. It passes the service provider, message,
 * report and settings to the view model, then returns the window as IWindow through the view
 * model.
 */
using System;

namespace Telerik.OpenAccess.ExceptionHandling
{
	#region class MainViewFactory

	public class MainViewFactory : IMainViewFactory
	{
        public Telerik.OpenAccess.Common.UI.IWindow CreateWindow(IServiceProvider serviceProvider, ErrorMessage message, ErrorReport report, ExceptionHandlingSettings settings)
		{
			MainView view = new MainView();
			MainViewModel viewModel = new MainViewModel(view);

			viewModel.ServiceProvider = serviceProvider;
			viewModel.Message = message;
			viewModel.Report = report;
			viewModel.Settings = settings;

			return viewModel.View;
		}
	}

	#endregion
}
