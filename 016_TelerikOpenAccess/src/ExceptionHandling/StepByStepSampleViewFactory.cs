/*
 * Creates the step-by-step sample window and its view model, gives the view model the service
 * provider, and returns the window through the view model.
 */
using System;

namespace Telerik.OpenAccess.ExceptionHandling
{
    #region class StepByStepSampleViewFactory

    public class StepByStepSampleViewFactory : IStepByStepSampleViewFactory
	{
		public Telerik.OpenAccess.Common.UI.IWindow CreateWindow(IServiceProvider serviceProvider)
		{
			StepByStepSampleView view = new StepByStepSampleView();
			StepByStepSampleViewModel viewModel = new StepByStepSampleViewModel(view);

			viewModel.ServiceProvider = serviceProvider;

			return viewModel.View;
		}
	}

	#endregion
}
