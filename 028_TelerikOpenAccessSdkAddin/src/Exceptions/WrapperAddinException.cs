/*
 * Extends AddinException by collecting OpenAccess exceptions raised during an addin operation.
 * WrapOAException stores each one, and for configuration errors it registers a matching suggestion
 * for the user. ErrorDescriptions and Message merge the addin's own descriptions with the stored
 * OpenAccess messages, listing the addin's first.
 */
using System;
using System.Collections;

using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.Sql;

using EnvDTE;

using Telerik.OpenAccess.Sdk.Design.Exceptions;
using Telerik.OpenAccess.Exceptions;

using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Visitor;

using ResXResourceReader =  System.Resources.ResXResourceReader;
using SecurityPermission =  System.Security.Permissions.SecurityPermission;
using Microsoft.VisualStudio.VSHelp;
using Microsoft.VisualStudio.Shell.Interop;

namespace Telerik.OpenAccess.Sdk.Addin.Exceptions
{
	/// <summary>
	/// Summary description for WrapperAddinException.
	/// </summary>
	internal class WrapperAddinException : AddinException
	{

		ArrayList wrappedExceptions;

		internal WrapperAddinException(VAProject activeProject, System.Exception inner) : base(activeProject,inner)
		{
			wrappedExceptions = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Exceptions are kept in the order they were wrapped, and duplicates are stored again.
		/// </summary>
		public void WrapOAException(OpenAccessException exception)
		{			
			wrappedExceptions.Add(exception);

			Telerik.OpenAccess.Exceptions.ConfigurationException confException = exception as Telerik.OpenAccess.Exceptions.ConfigurationException;
			if(confException!= null)
			{
				// Each listed configuration error type adds its own suggestion. Other error types,
				// and non-configuration exceptions, are stored with no suggestion.
				switch(confException.ErrorOccurred)
				{
					case Telerik.OpenAccess.Exceptions.ConfigurationException.ConfigErrorType.NO_DATASOURCE_NAME:
						AddSuggestedFix(OpenAccessEnableProjectAgain);
						break;
					case Telerik.OpenAccess.Exceptions.ConfigurationException.ConfigErrorType.CONNECTION_ID_NOT_SET:
						AddSuggestedFix(CheckConnectionIdProperty);
						break;
					case Telerik.OpenAccess.Exceptions.ConfigurationException.ConfigErrorType.PARSING_CONFIG_FILE:
						AddSuggestedFix(CheckConfigFile);
						break;
					case Telerik.OpenAccess.Exceptions.ConfigurationException.ConfigErrorType.CONFIG_FILE_NOT_FOUND:
						AddSuggestedFix(CheckConfigFileIfExists);
						break;
					case Telerik.OpenAccess.Exceptions.ConfigurationException.ConfigErrorType.FAILED_TO_WRITE_BACKEND_PROPS:
						AddSuggestedFix(CheckOutAppConfig);
						break;
				}

			}
		}

		public override IEnumerable ErrorDescriptions
		{
			get
			{
				// Appends the wrapped messages to the list returned by the base getter and returns
				// that same list.
				ArrayList desc = (ArrayList)base.ErrorDescriptions;
				
				foreach(OpenAccessException exception in wrappedExceptions)
				{
					desc.Add(exception.Message);					
				}
				
				return desc;
			}
		}
		
		public override string Message
		{
			get
			{
				string msg = "\n" + "The following problem(s) have occurred :\n\n";
				string errors = "";
				int count = 0;
				
				// get the problems reported by our Addin
				IEnumerable enumerable = base.ErrorDescriptions;
				foreach(string errorDescription in enumerable)
				{

                    // Numbering runs on across both loops. For example, two addin descriptions and
                    // one OpenAccess exception give items 1, 2 and 3. No separator is inserted
                    // between items.
                    errors = errors + (++count).ToString() + ". " + errorDescription;
				}
				
				// get the problems reported by OpenAccess
				foreach(OpenAccessException exception in this.wrappedExceptions)
				{
                    errors = errors + (++count).ToString() + ". " + exception.Message;
				}
				
				msg += errors;
			
				return msg;
				}
			}

		}
		
}
