/*
 * Chooses the programming language for generated code from the two projects picked in the wizard.
 * Both projects are required. The result defaults to C# and takes a project's language only when
 * that project reports a known language.
 */
using System;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.Common.UI.ExceptionHandling;

namespace Telerik.OpenAccess.DSW
{
	public static class CodeBehindProjectLanguageResolver
	{
		public static Language GetLanguage(IProject selectedCodeBehindProject, IProject selectedWebOutputProject)
		{
			if (selectedCodeBehindProject == null)
			{
				throw new System.ArgumentNullException("selectedCodeBehindProject", ExceptionMessages.ArgumentNull);
			}

			if (selectedWebOutputProject == null)
			{
				throw new ArgumentNullException("selectedWebOutputProject", ExceptionMessages.ArgumentNull);
			}

			// C# is returned whenever the consulted project reports Language.Unknown.
			Language language = Language.CSharp;
			// The code-behind project's own language is used only when its Name is null or empty;
			// a named code-behind project makes the web output project decide. For example, a
			// code-behind named "Services" with a Visual Basic web project yields VisualBasic.
			if (string.IsNullOrEmpty(selectedCodeBehindProject.Name))
			{
				if (selectedCodeBehindProject.Language != Language.Unknown)
				{
					language = selectedCodeBehindProject.Language;
				}
			}
			else
			{
				if (selectedWebOutputProject.Language != Language.Unknown)
				{
					language = selectedWebOutputProject.Language;
				}
			}

			return language;
		}
	}
}
