/*
 * Reports errors from the addin to the Visual Studio output window and error list. LogException
 * writes one formatted line and ignores any failure while writing. HandleException lists every
 * description an AddinException carries. For any other exception it first shows a modal
 * ExceptionForm, then lists the type name and message. In both cases it writes the list to the
 * error list.
 */
using System;

using System.Collections;

using Telerik.OpenAccess.Sdk.Addin.UserOutput;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using Telerik.OpenAccess.Sdk.Design.Exceptions;

namespace Telerik.OpenAccess.Sdk.Addin.Exceptions
{
	/// <summary>
	/// Summary description for ExceptionHelper.
	/// </summary>
	internal class ExceptionHelper : System.Exception
	{
		public ExceptionHelper()
		{
		}


		
		internal static void LogException(Exception exception)
		{
			try
            {
				// The BuildOutput wrapper is created inside the try, so even a failure to reach
				// the DTE is ignored.
				BuildOutput outputWindow = new BuildOutput(OpenAccessAddin80.GetDTE());
				string logFormat = "Telerik Data Access encountered an error: {0}";
				outputWindow.WriteOutputWindow(String.Format(logFormat, exception));
			}
			catch
			{
			}
		}
		
		internal static void HandleException(Exception exception)
		{
			ArrayList errorList = new ArrayList();
			BuildOutput outputWindow = new BuildOutput(OpenAccessAddin80.GetDTE());
			
			AddinException addinException = exception as AddinException;

			if(addinException != null)
			{
				IEnumerable errorDescriptions = addinException.ErrorDescriptions;
		
				foreach(string errorDescription in errorDescriptions)
				{
					errorList.Add(errorDescription);
				}

			}
				//if it is a generic exception show the generic modal, and display only the outermost exception message in the output
			else			
			{
				ExceptionForm exceptionForm = new ExceptionForm(exception);
				exceptionForm.ShowDialog();
				
				// Only the outermost exception's type and message are listed; inner exceptions are
				// not.
				errorList.Add(exception.GetType().FullName + ":" + exception.Message);
			}

			outputWindow.WriteErrorList(errorList);

		}
	}
}
