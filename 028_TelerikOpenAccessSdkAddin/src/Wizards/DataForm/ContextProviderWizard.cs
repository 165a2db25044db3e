/*
 * Generates the helper type that supplies the object context. Execute registers two pages. After
 * Finish, RunWork reads the second page and, if it asks for a new helper, generates the helper
 * file using the base class's container and web reference settings. It then builds the project
 * when addFinalBuild is set, and restores the wizard form's state.
 */
using System;
using System.Security;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Data.SqlClient;

using InsideVSNet;

using EnvDTE;
using EnvDTE80;
using VSLangProj;
using VSLangProj2;

using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using Telerik.OpenAccess.Sdk.Design.Wizards; 
using Telerik.OpenAccess.Common.Utilities;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.Design;
using Telerik.OpenAccess.Sdk.Addin.Core;

namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm
{
	/// <summary>
	/// This wizard generates the helper type that provides the object context.
	/// </summary>
	class ContextProviderWizard : AddWizard
	{
		public ContextProviderWizard() : base()
		{

		}	
		
		public override void Execute(DTE application)
		{
			Title = "Telerik Data Access IObjectContext Provider Wizard"; 

			Page1 p1 = new Page1(); 
			AddPage(p1);
 
			Page2 p2 = new Page2(); 
			AddPage(p2);
		}
		
		public override void RunWork()
		{
			// this is the helper type generation
			{
				
				Page2 page = null;
				try
				{
					// Index 1 is the second page added in Execute, so this cast relies on the
					// order in which the pages were added.
					page = (Page2) getPage( null, 1 );

					if (page.CreateNewHelper)
					{
						ProjectEnabler.GenerateHelperFile(
							theActiveProject, 
							page.HelperTypeName, 
							useContainer,
							webRefName);
					}
				}
				catch(Exception ex)
				{
				}
			}

			// Runs even when helper generation failed, because that exception was caught above.
			if ( addFinalBuild == true)
			{
				try
				{
					ProjectEnabler.BuildCurrentProject();
				}
				catch(Exception ex)
				{
				}
			}

			// Re-enables the form and releases the mouse capture once all the work has finished.
			Enabled = true;
			Capture = false;
		}
	}
	}
