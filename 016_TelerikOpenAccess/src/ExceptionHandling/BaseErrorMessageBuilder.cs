/*
 * Turns an exception into an ErrorMessage for display. The static constructor registers a
 * description definition for OutOfMemoryException once, before the first use of the class.
 * GetErrorMessage looks up a definition by the exception's runtime type and falls back to a
 * generic text around the raw message. It then walks into the inner exception through
 * ErrorMessageBuilderRegister, so each level of the chain can use its own builder.
 */
using System;
using Telerik.OpenAccess.Common.UI.ExceptionHandling;
using Telerik.OpenAccess.Common.UI.ExceptionHandling.UI;

namespace Telerik.OpenAccess.ExceptionHandling
{
	#region class BaseErrorMessageBuilder

	public class BaseErrorMessageBuilder : IErrorMessageBuilder
	{
		static BaseErrorMessageBuilder()
		{
			RegisterDefinitions();
		}

		#region Implementation of IErrorMessageBuilder

		public ErrorMessage GetErrorMessage(Exception ex)
		{
			// The lookup is by exact type, so a subclass of a registered exception type gets no
			// definition and takes the fallback branch.
			BaseExceptionDescriptionDefinition definition = BaseExceptionDescriptionDefinitionRegister.GetDefinition(ex.GetType());
			ErrorMessage msg = new ErrorMessage();

			if(definition == null)
			{
				msg.ExceptionDescription = string.Format(ExceptionMessages.NoExceptionDescriptionFound,
					ex.Message);
			}
			else
			{
				msg.ExceptionDescription = BaseExceptionDescriptionDefinitionUtility.BuildDescription(ex, definition);		
			}
			
			// The recursion ends at the first exception with no inner exception, so the result is
			// a linked chain of messages as deep as the exception chain.
			if(ex.InnerException != null)
			{
				IErrorMessageBuilder innerMessageBuilder = ErrorMessageBuilderRegister.GetBuilder(ex.InnerException.GetType());
				msg.InnerErrorMessage = innerMessageBuilder.GetErrorMessage(ex.InnerException);
			}
			return msg;
		}

		#endregion

		#region Definitions

		/// <summary>
		/// A second registration for the same type is refused by the register, and this call
		/// ignores the returned false.
		/// </summary>
		private static void RegisterDefinitions()
		{
			BaseExceptionDescriptionDefinition definition = new BaseExceptionDescriptionDefinition { FormatString = ExceptionMessages.System_OutOfMemoryException };
			BaseExceptionDescriptionDefinitionRegister.RegisterDefinition(typeof(OutOfMemoryException), definition);
		}

		#endregion
	}

	#endregion
}
