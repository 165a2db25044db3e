/*
 * Provides the shared base for the data form wizards, which learns about the active Visual Studio
 * project before any wizard page is shown. The static constructor loads the header bitmap once
 * from a manifest resource in the wizard library assembly, and every instance passes that bitmap
 * to the base wizard form. The instance constructor asks the add-in for the active project and
 * records whether it is enabled, whether it is a web or web service project, and which web service
 * hosts it uses. Subclasses add their pages and implement RunWork, which reads these fields to
 * decide how helper code is generated.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Reflection;
using System.Xml.Schema;
using System.Drawing;
using System.Resources;
using System.Resources.Tools;
using System.Collections;

using EnvDTE;
using EnvDTE80;

using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;

using InsideVSNet;

using Telerik.OpenAccess.Tools;
using Telerik.OpenAccess.RuntimeAdapter.ObjectScope;

using Telerik.OpenAccess.Sdk.Design.Wizards;
using Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject.Expert;

using Telerik.OpenAccess.Sdk.Addin.Design;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;

namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm
{
	/// <summary>
	/// Base class for the data form and context provider wizards.
	/// </summary>
	public abstract partial class AddWizard : InsideVSNet.WizardLibrary.WizardLibrary{ 
		/// <summary>
		/// DTE automation object taken from the add-in when the wizard is constructed.
		/// </summary>
		internal EnvDTE._DTE				theApplicationObject;
		internal bool						usesWebservices = false;
		internal bool						IsWebProject = false;
		internal bool						IsWebservice = false;
		/// <summary>
		/// Set when the project is itself a web service or has web service hosts, and passed on to
		/// helper file generation in RunWork.
		/// </summary>
		internal bool						useContainer = false;
		/// <summary>
		/// Name of the first web service host from GetWebServiceHosts(null); it stays null when
		/// there are no hosts.
		/// </summary>
		internal string						webRefName = null;
		internal string[]					webMethods = null;
		/// <summary>
		/// When true, RunWork builds the current project after generation; it starts as false.
		/// </summary>
		internal bool						addFinalBuild = false;
		internal bool						isOpenAccessEnabled = false;
		
		internal VAProject					theActiveProject = null;
		
		/// <summary>
		/// The top image in the wizard form.
		/// </summary>
		private static Bitmap topImage = null;

		public abstract void RunWork();

		/// <summary>
		/// classes initializer.
		/// </summary>
		static AddWizard()
		{  
			// Exceptions are caught so that a failed image load cannot escape the static
			// constructor as a TypeInitializationException; topImage then stays null.
			try
			{ 
				Stream st = System.Reflection.Assembly.GetAssembly(typeof(InsideVSNet.WizardLibrary.IWizardPage)).GetManifestResourceStream("Telerik.OpenAccess.Sdk.Design.Wizards.Images.dataform addcontent datasource wizards header.bmp");
				
				if(null != st)
				{
					topImage = new Bitmap(st);
				}
			}
			catch(Exception ex)
			{
			}
		}

		/// <summary>
		/// constructor.
		/// </summary>
		public AddWizard() : base(topImage)  
	    {
			theApplicationObject = OpenAccessAddin80.GetDTE();
			VASolution solution = OpenAccessAddin80.TheAddin.Solution;
			theActiveProject = solution.GetActiveProject();

			// With no active project, every flag keeps its default of false or null.
			if (theActiveProject != null)
			{
				isOpenAccessEnabled = theActiveProject.IsEnabled();

				IsWebProject = theActiveProject.IsWebProject();

				IsWebservice = theActiveProject.IsWebServiceProject();

				if(!IsWebservice)
				{
					// This form of the call returns the host list, and only its first entry is
					// used as the web reference name.
					ArrayList hosts = theActiveProject.GetWebServiceHosts(null);
					if (hosts != null)
					{
						if (hosts.Count > 0)
						{
							webRefName	 = (string) hosts[0];					
							usesWebservices = true;
							useContainer = true;
						}
					}
					
					//	Get web service host names
					string [] customServices = null ;
					// This form of the call is given an empty list to fill, and that list is read
					// after the call returns.
					ArrayList arrcustomServices = new ArrayList();
					theActiveProject.GetWebServiceHosts( arrcustomServices );
					
					//	Convert array list to string []
					if( null != arrcustomServices && arrcustomServices.Count > 0 )
					{
						int index = 0 ; 
						customServices = new string [arrcustomServices.Count];		
						foreach( string item in arrcustomServices )
						{
							customServices[index++] = item;
						}
						
						webMethods		= customServices ;	
						usesWebservices = true;
						useContainer	= true;
					}
				}
				else // we are in the web service project currently
				{
					// A web service project needs a container but has no hosts of its own, so the
					// host lookup is skipped.
					useContainer = true;
				}
			}
		} 
	} // class Wizard
} // namespace
