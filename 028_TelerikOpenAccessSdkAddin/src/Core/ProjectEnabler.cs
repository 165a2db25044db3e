/*
 * Drives the project-enabling wizard in Visual Studio. RunWork takes the active project and a
 * Parameters object, copies provider-class, config-file and optional web service templates from
 * the install's templates folder into the project, fills the %Name% placeholders in each copied
 * document, adds assembly references and stores the wizard settings as project extender
 * properties. InitializeFromConfigFile reads an existing config file into Parameters, and
 * UpdateConfigFile rewrites one. Both walk the XML with the GetXml* helpers, which find a child
 * element by name and an optional attribute value and can create it. Status text accumulates in
 * the instance field msg, while static members reach the IDE through GetDTE and the shared static
 * _applicationObject.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

using EnvDTE;
using EnvDTE80;

using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using VsWebSite;
using VSLangProj;

using Telerik.OpenAccess.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using Telerik.OpenAccess.Sdk.Addin.Xml;
using Telerik.OpenAccess.Sdk.Addin.UserOutput;
using Telerik.OpenAccess.Sdk.Design;
using Telerik.OpenAccess.Sdk.Design.CheckSettings.References;
using Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject;

namespace Telerik.OpenAccess.Sdk.Addin.Core
{
	/// <summary>
	/// Main functionality of the Enable Project Wizard.
	/// It gets the information of the wizard dialog - especially a Parameters object well initialized
	/// e.g. by reading an existing config file - and processes the commands for adding code files, config file,
	/// references and changing project properties.
	/// A connection between Projects and Objectscope(Container)Providers is established in two ways or-ed.
	/// First, the name of a ConnectionId is applied to the project as project extender properties.
	/// Second, Objectscope(Container)Providers are generated that fix the class name of the OCP to the class
	/// name part of the ConnectionId.
	/// Therefore, if the user changes the connection properties with the Data Access Designer, they will
	/// be changed in the object scope. There is also a conversion tool, that converts old generated code
	/// to the ConnectionId technique.
	/// </summary>
	internal class ProjectEnabler
	{
		private const string nsuri = null;
		/// <summary>
		/// Add-in singleton captured at construction. RunWork asks its Solution for the active
		/// project, so the add-in must exist before RunWork is called.
		/// </summary>
		private Telerik.OpenAccess.Sdk.Addin.VSAddin.OpenAccessAddin80 theAddin;
		/// <summary>
		/// Static variable containing the IDE handle.
		/// </summary>
		public static EnvDTE._DTE _applicationObject = null;
		/// <summary>
		/// Running status log. The AddReference overloads, SetProjectProperties and GenerateFiles
		/// append to it, and each entry ends with a newline.
		/// </summary>
		private string msg;
		/// <summary>
		/// Bare file name of the main runtime assembly. The three-argument AddReference resolves it
		/// against the install directory.
		/// </summary>
		private string runtimeDLL = "Telerik.OpenAccess.dll";

		/// <summary>
		/// Stores the IDE handle in the static field shared by every instance and by the static
		/// helpers, then grabs the add-in singleton.
		/// </summary>
		public ProjectEnabler(EnvDTE._DTE theApplicationObject)
		{
			// A null argument keeps any handle stored earlier instead of wiping it, so GetDTE can
			// still fall back to asking the add-in.
			if (theApplicationObject != null)
				_applicationObject = theApplicationObject;
			theAddin = VSAddin.OpenAccessAddin80.TheAddin;
		}

		/// <summary>
		/// main method of the operations done by the EnableProject wizard.
		/// </summary>
		/// <param name="parameters">parameters generated and possibly modified by the WizardDialog.</param>
		public void RunWork(Parameters parameters)
		{
			// The project that is active at call time is the one enabled, so parameters is
			// expected to describe that project.
			VAProject project = theAddin.Solution.GetActiveProject();
			try
			{
				// The item extension, such as .cs or .vb, picks the language variant of every
				// template copied below and the %Language% value filled into it.
				string file_ext = project.GetProjectItemExtension();

				// Files come first. If the user cancels an overwrite prompt, the exception thrown
				// there stops the run before any reference or project property has been changed.
				GenerateFiles(project, parameters, file_ext);
				AddReference(project);
				SetProjectProperties(project, parameters);
			}
			catch(OpenAccessException ex)
			{
				// Only OpenAccessException is wrapped with the project context. Every other
				// exception, including the cancel exception from AddToProject, reaches the caller
				// unchanged.
				WrapperAddinException wae = new WrapperAddinException(project, ex);
				wae.WrapOAException(ex);
				throw wae;
			}
		}

		/// <summary>
		/// Always adds the runtime assembly, with copy-local decided by whether the project is a
		/// web project. When the project's TargetFramework value reaches the threshold, it also
		/// adds the extensions assembly with copy-local forced on.
		/// </summary>
		private void AddReference(VAProject aProject)
		{
			string msgText = "";
			string a = runtimeDLL;
            AddReference(aProject, a);

            if ((int)aProject.TargetFramework >= 0x30005) // .NET Framework 3.5 or later
            {
                a = "Telerik.OpenAccess.35.Extensions.dll";
                // The extensions assembly is copied locally regardless of project type.
                AddReference(aProject, true, a);
            }

			msg = msg + msgText + "\n";
		}

		/// <summary>
		/// Builds &lt;install&gt;\bin\&lt;name&gt; and falls back to &lt;install&gt;\&lt;name&gt;
		/// when that file is missing. The fallback path is handed on without checking that it
		/// exists, and aProject.AddReference decides the outcome.
		/// </summary>
		private void AddReference(VAProject aProject, bool copyLocal, string referenceName)
		{
			string msgText = "";
			string tmpDir = OpenAccessAddin80.GetInstallDir();
			string a = tmpDir + "\\bin\\" + referenceName;
			try
			{
				FileInfo assemblyFile = new FileInfo(a);
				if (assemblyFile.Exists == false)
				{ // check the alternative location for the Runtime
					a = tmpDir + "\\" + referenceName;
					assemblyFile = new FileInfo(a);
				}
				// A false return is turned into an exception so that the catch below handles it
				// together with anything AddReference throws itself.
				bool referenceAdded = aProject.AddReference(a, copyLocal, true);
				if (referenceAdded)
				{
					msgText = a + " added to References";
					msg += msgText;
				}
				else
				{
					msgText = referenceName + " not found";
					msg += msgText;
					throw new Exception(msgText);
				}
				// Only a successful add reaches the status bar, because the not-found branch has
				// already thrown.
				GetDTE().StatusBar.Text = msgText;
			}
			catch (Exception)
			{
				// Every exception lands here, including the not-found one raised above. For a
				// missing assembly, msg therefore holds "<name> not found" directly followed by
				// this text and a newline.
				msgText = a + " is already in References: ";
			}
			msg = msg + msgText + "\n";
		}

		/// <summary>
		/// Web projects get copy-local references and other projects do not.
		/// </summary>
		private void AddReference(VAProject aProject, string referenceName)
		{
			AddReference(aProject, aProject.IsWebProject(), referenceName);
		}

		/// <summary>
		/// Persists the wizard choices as project extender properties. GenerateHelperFile and
		/// InitializeFromConfigFile later read ConfigFile and ConnectionId back from there.
		/// </summary>
		private void SetProjectProperties(VAProject aProject, Parameters p)
		{
			// ConfigFile and ConnectionId are written only when the run adds a config file, so a
			// link made by an earlier run stays when this run skips the config step.
			if (p.AddConfigFile)
			{
				aProject.SetProjectExtenderProperty("ConfigFile", p.ConfigName);
				aProject.SetProjectExtenderProperty("ConnectionId", p.ConnectionName);
			}
			// Values are stored as their ToString text, and a later run overwrites them each time.
			aProject.SetProjectExtenderProperty("Enhancing", p.UseEnhancer.ToString());
			aProject.SetProjectExtenderProperty("UpdateDatabase", p.UpdateDB.ToString());
			aProject.SetProjectExtenderProperty("EnhancementOutputLevel", p.EnhancementOutputLevel.ToString());
			int nWindows = GetDTE().Windows.Count;
			String msgText = p.Basename + "Project properties changed";
			msg = msg + msgText + "\n";
		}

		/// <summary>
		/// Builds a default provider class name from two flags and a counter. For example, (true,
		/// true, 2) gives ObjectContainerProviderProxy2 and (false, true, 1) gives
		/// ObjectScopeProvider1, because the Proxy suffix applies only to container names.
		/// </summary>
		private static string GenClassname(bool useContainer, bool isProxy, int nr)
		{
			string proxy = isProxy ? "Proxy" : "";
			string s = useContainer ? "ObjectContainerProvider" + proxy + nr : "ObjectScopeProvider" + nr;
			return s;
		}

		/// <summary>
		/// Opens the newly added item in an editor window, replaces each %Name% token with project,
		/// add-in or parameter values through TextDocument.ReplacePattern, and closes the window
		/// saving changes. Returns 0 on success and -1 when project, item or parms is null. Every
		/// caller treats anything other than 0 as a failed generation.
		/// </summary>
		private static int ReplaceProjectItemTemplate(VAProject project, ProjectItem projectItem, Parameters parms, string classname, string file_ext)
		{
			if (project == null || projectItem == null || parms == null)
				return -1;
			string defaultNS = project.GetDefaultNamespace();

			EnvDTE.TextRanges replacementRanges = null;
			string dir_name = "";
			// Case-sensitive search that starts at the top of the document, includes hidden text
			// and keeps modified documents open, so every occurrence in the file is replaced and
			// not just those after the caret.
			int opts = (int)(vsFindOptions.vsFindOptionsMatchCase | vsFindOptions.vsFindOptionsMatchInHiddenText
				| vsFindOptions.vsFindOptionsKeepModifiedDocumentsOpen | vsFindOptions.vsFindOptionsFromStart);

			string fullPath = project.GetProjectDir();

			// The item must be open in a primary view before its Document property can supply the
			// TextDocument automation object.
			Window win = projectItem.Open(EnvDTE.Constants.vsViewKindPrimary);
			TextDocument tdoc = (TextDocument)projectItem.Document.Object("TextDocument");

			// Reading Selection only probes whether the document object is usable. On a COM error
			// the item is opened again and the document fetched a second time, with no further
			// retry.
			try
			{
				TextSelection selection = tdoc.Selection;
			}
			catch (System.Runtime.InteropServices.COMException)
			{
				win = projectItem.Open(EnvDTE.Constants.vsViewKindPrimary);
				tdoc = (TextDocument)projectItem.Document.Object("TextDocument");
			}

			// With default namespace MyApp and logical server LOCAL this yields MyApp.LOCAL for
			// %WebserviceNamespace%.
			string webservice_namespace = defaultNS + "." + parms.LogicalServerName;
			bool delimitWithDoubleBackslashes = false;
			string lang = "";
			// The language label follows the extension. Any other extension, or a null one, leaves
			// the label empty, so %Language% is simply removed from the template.
			if (file_ext != null)
			{
				if (file_ext.Equals(".cs"))
					lang = "c#";
				else if (file_ext.Equals(".vb"))
					lang = "vb";
				else if (file_ext.Equals(".jsl"))
				{
					// Only the J# variant doubles backslashes in the project directory, so C:\Proj
					// becomes C:\\Proj in the text put in place of %ProjectDir%.
					delimitWithDoubleBackslashes = true;
					lang = "VJ#";
				}
			}
			tdoc.ReplacePattern("%ProjectName%", project.Name, opts, ref replacementRanges);

			if(delimitWithDoubleBackslashes == true)
			{
				dir_name = fullPath.Replace("\\", "\\\\");
			}
			else
			{
				dir_name = fullPath;
			}

			tdoc.ReplacePattern("%ProjectDir%", dir_name, opts, ref replacementRanges);
			string databasepath = parms.DatabasePath;
			string dictpath = dir_name;
			// newly generated code uses ConnectionParams for DatabaseFile and DictionaryFile.
			databasepath = "";
			dictpath = "";
			string physname = databasepath + parms.PhysicalBasename;
			string dictname = dictpath + parms.Dictname;
			
			tdoc.ReplacePattern("%DatabasePath%", physname, opts, ref replacementRanges);
			tdoc.ReplacePattern("%DictionaryPath%", dictname, opts, ref replacementRanges);

			// A null class name, as passed by _GenerateConfigFile, becomes empty so that
			// %ClassName% is removed from config templates.
			if(classname == null)
				classname = "";

			OpenAccessAddin80 thisAddin = OpenAccessAddin80.TheAddin;

			string companyname = thisAddin.GetCompanyName();
			tdoc.ReplacePattern("%CompanyName%", companyname, opts, ref replacementRanges);

			string productname = thisAddin.GetProductName();
			tdoc.ReplacePattern("%ProductName%", productname, opts, ref replacementRanges);
			
			string productnamespace = thisAddin.GetProductNamespace();
			tdoc.ReplacePattern("%ProductNamespace%", productnamespace, opts, ref replacementRanges);

			tdoc.ReplacePattern("%DefaultNamespace%", defaultNS, opts, ref replacementRanges);
			tdoc.ReplacePattern("%ServerName%", parms.LogicalServerName, opts, ref replacementRanges);
			tdoc.ReplacePattern("%WebserviceNamespace%", webservice_namespace, opts, ref replacementRanges);
			tdoc.ReplacePattern("%ProxyClassName%", parms.ProxyClassName, opts, ref replacementRanges);
			tdoc.ReplacePattern("%ConnectionName%", parms.ConnectionName, opts, ref replacementRanges);
			tdoc.ReplacePattern("%Username%", parms.User, opts, ref replacementRanges);
			tdoc.ReplacePattern("%Password%", parms.Password, opts, ref replacementRanges);

			string parameterList = "";
			string templateParameterList = "";
			string isolationLevelValue = "";
			string isolationLevel = "";
			// %PhysServerName% receives the physical ServerName, while %ServerName% above received
			// the logical server name.
			parameterList = parms.ServerName;
			// The concurrency placeholders always get the OPTIMISTIC and NO_LOST_UPDATES members
			// of TransactionMode in the product namespace, and %GetObjectScopeParameters% is
			// always emptied.
			isolationLevelValue = thisAddin.GetProductNamespace() + ".TransactionMode.OPTIMISTIC";
			isolationLevel = thisAddin.GetProductNamespace() + ".TransactionMode.NO_LOST_UPDATES";

			tdoc.ReplacePattern("%PhysServerName%", parameterList, opts, ref replacementRanges);
			tdoc.ReplacePattern("%GetObjectScopeConcurrencyKind%", isolationLevelValue, opts, ref replacementRanges);
			tdoc.ReplacePattern("%GetObjectScopeConcurrencyLevel%", isolationLevel, opts, ref replacementRanges);
			tdoc.ReplacePattern("%GetObjectScopeParameters%", templateParameterList, opts, ref replacementRanges);
			tdoc.ReplacePattern("%BaseName%", parms.Basename, opts, ref replacementRanges);
			tdoc.ReplacePattern("%ClassName%", classname, opts, ref replacementRanges);
			tdoc.ReplacePattern("%DictName%", parms.Dictname, opts, ref replacementRanges);
			tdoc.ReplacePattern("%Language%", lang, opts, ref replacementRanges);
			tdoc.ReplacePattern("%FileExtension%", file_ext, opts, ref replacementRanges);
			// %RootNodeName% gets the same element name that GetXmlElementByAttrKey and
			// GetXmlTextElement treat as the config root.
			tdoc.ReplacePattern("%RootNodeName%", "openaccess", opts, ref replacementRanges);

			// Closing with save writes the replaced text to the file on disk and releases the
			// editor window this method opened.
			win.Close(vsSaveChanges.vsSaveChangesYes);
			return 0;
		}

		/// <summary>
		/// Prefers &lt;install&gt;\sdk\IDEIntegrations\templates\ and otherwise uses the
		/// IDEIntegrations\templates folder one level above the install directory, without checking
		/// that this fallback exists. Both results end in a backslash, so callers append template
		/// file names directly.
		/// </summary>
		public static string GetTemplatesDir()
		{
			string templatesDir = "";
			string installDir = OpenAccessAddin80.GetInstallDir();
			templatesDir = installDir + "\\sdk\\IDEIntegrations\\templates\\"; // vs2005,2008 version of tdk
			DirectoryInfo templateDirInfo = new DirectoryInfo(templatesDir);
			if (templateDirInfo.Exists == false)
			{
				templatesDir = installDir + "\\..\\IDEIntegrations\\templates\\"; // vs2003 delivery
			}
			return templatesDir;
		}

		/// <summary>
		/// Generates one provider class for an already enabled project, then builds the active
		/// project and returns its LastBuildInfo. Any exception is caught: the overwrite-prompt
		/// cancel goes quietly to the status bar, anything else opens an error dialog, and -1 is
		/// returned.
		/// </summary>
		internal static int GenerateHelperFile(VAProject project, string classname, bool useContainer, string webRefName)
		{
			int nr = -1;
			string outmsg = "";
			try
			{
				string file_ext = project.GetProjectItemExtension();
				string projectName = project.Name;
				Parameters containerParms = new Parameters(projectName);
				containerParms.UseContainer = useContainer;
				// A web reference name switches generation to the proxy template and also becomes
				// the logical server name filled into it.
				if (webRefName != null)
				{
					containerParms.UsesWebservices = true;
					containerParms.LogicalServerName = webRefName;
				}

				// it is used to generate code - so we read the config file anyway
				containerParms.ConnectionName = project.GetProjectExtenderProperty("ConnectionId");
				containerParms.ConfigName = project.GetProjectExtenderProperty("ConfigFile");
				// An empty logical server name defaults to LOCAL before the template is filled.
				if(containerParms.LogicalServerName.Equals(""))
					containerParms.LogicalServerName = "LOCAL";

				// nr is -1 here, so _GenerateHelperFile looks for a free numbered class name
				// unless the caller passed classname.
				_GenerateHelperFile(project, containerParms, nr, classname, file_ext, outmsg);
				int lastBuildInfo = 0;

				lastBuildInfo = BuildCurrentProject();  // Note: this command has only an effect, if the solution consists of a single project
				return lastBuildInfo;
			}
			catch (Exception ex)
			{
				// Matches the "cancelled" message thrown by AddToProject when the user presses
				// Cancel, so a deliberate cancel is not reported as an unexpected error.
				if (ex.Message.IndexOf("cancelled") >= 0)
				{
					GetDTE().StatusBar.Text = ex.Message;
				}
				else
				{
					MyMessageBox.UnexpectedError(ex.ToString(), ex);
				}
			}
			return -1;
		}

		/// <summary>
		/// Copies a single provider template into the project and fills it. Web projects put the
		/// file in App_Code. The template is chosen by UsesWebservices first, then UseContainer,
		/// and otherwise the scope provider is used.
		/// </summary>
		static private void _GenerateHelperFile(VAProject project, Parameters parms, int nr, 
			string classname, string file_ext, string outmsg)
		{
			if (project == null || parms == null)
				return;

			string templatesDir = GetTemplatesDir();

			// A negative nr starts the name search at 1, and any other value is used as the suffix
			// directly.
			int counter = nr < 0 ? 1 : nr;
			bool useContainer = parms.UseContainer;
			bool useProxy = parms.UsesWebservices;
			ProjectItem webrefProjectItem = null;
			// add a 'App_Code' folder in Webprojects
			try
			{
				// App_Code is created when missing. Any exception here, including one from
				// IsWebProject, is treated as a non-web project and leaves the parent null, so the
				// file goes to the project root.
				if (project.IsWebProject())
				{
					webrefProjectItem = project.GetProjectItemByName(null, "App_Code");
					if (webrefProjectItem == null)
					{
						string kind = EnvDTE.Constants.vsProjectItemKindPhysicalFolder;
						webrefProjectItem = project.DteProject.ProjectItems.AddFolder("App_Code", kind);
					}
				}
			}
			catch (Exception) // not a Webproject
			{ }

			string included_classname = null;
			if(classname != null)
			{
				included_classname = classname;
			}
			else
			{
				while(true)
				{
					included_classname = GenClassname(useContainer, useProxy, counter);
					if(project.GetProjectItemByName(webrefProjectItem, included_classname + file_ext) == null
						|| nr != -1 || counter >= 100)
						break;
					counter++;
				}
			}
			string source;
			string dest = included_classname + file_ext;
			try
			{
				string targetName = dest;
				string templateName = "";
				if (parms.UsesWebservices)
					templateName = "templateObjectContainerProviderProxy";
				else if (parms.UseContainer)
					templateName = "templateObjectContainerProvider";
				else
					templateName = "templateObjectScopeProvider";
				source = templatesDir + templateName + file_ext;
				ProjectItem addedProjectItem = null;
				// Passing true means an existing file with this name triggers the Replace prompt
				// instead of being reused silently.
				addedProjectItem = AddToProject(project, webrefProjectItem, source, dest, true);
				// A null item (the user answered No, or deletion failed) and a failed placeholder
				// replacement are both recorded as failed.
				if (addedProjectItem != null && ReplaceProjectItemTemplate(project, addedProjectItem, parms, included_classname, file_ext) == 0)
					targetName += " generated";
				else
					targetName += " failed";
				outmsg += targetName + "\n";
			}
			catch(COMException e)
			{
				// A COM error that wraps an inner exception is rethrown as that inner exception,
				// so callers see the underlying cause instead of the COM wrapper.
				Exception exception = e;
				if (exception.InnerException != null)
				{
					exception = exception.InnerException;
					outmsg += exception.ToString() + "\n";
					throw exception;
				}
				else
				{
					outmsg += exception.ToString() + "\n";
					throw;
				}
			}
			catch(Exception ex)
			{
				outmsg += ex.ToString() + "\n";
				throw;
			}
		}

		/// <summary>
		/// Wizard variant that can generate up to three providers, in a fixed order. It creates a
		/// proxy container when GenerateProxy is set, a container when UseContainer is set and a
		/// scope provider when GenerateOCP is set. All share the number nr (at least 1), giving
		/// fixed names such as ObjectContainerProvider1 with no search for a free name.
		/// </summary>
		static private void _GenerateHelperFiles(VAProject project, Parameters parms, int nr, 
			string file_ext, string outmsg)
		{
			if (project == null || parms == null)
				return;

			string templatesDir = GetTemplatesDir();

			if(nr < 0)
				nr = 1;

			bool useContainer = parms.UseContainer;
			bool useProxy = parms.UsesWebservices;
			bool genOCP = parms.GenerateOCP;

			ProjectItem webrefProjectItem = null;
			// add a 'App_Code' folder in Webprojects
			try
			{
				if (project.IsWebProject())
				{
					webrefProjectItem = project.GetProjectItemByName(null, "App_Code");
					if (webrefProjectItem == null)
					{
						string kind = EnvDTE.Constants.vsProjectItemKindPhysicalFolder;
						webrefProjectItem = project.DteProject.ProjectItems.AddFolder("App_Code", kind);
					}
				}
			}
			catch (Exception) // not a Webproject
			{ }

			try
			{
				string outmsg1 = "";
				string templateName = "";
				string included_classname = "";
				string templatesPath = templatesDir;
				if (parms.GenerateProxy)
				{
					included_classname = GenClassname(true, true, nr);
					templateName = "templateObjectContainerProviderProxy";
					templatesPath += templateName + file_ext;
					string realServerName = parms.LogicalServerName;
					// A logical server name with a backslash after its first character, such as
					// host\instance, is replaced by localhost only while the proxy template is
					// filled. It is then restored, so later templates and the config file see the
					// original name.
					if (parms.LogicalServerName.IndexOf("\\") > 0)
					{
						parms.LogicalServerName = "localhost";
					}
					outmsg1 = addHelperToProject(project, webrefProjectItem, 
						parms, templatesPath, included_classname, file_ext);
					parms.LogicalServerName = realServerName;
					outmsg += outmsg1 + "\n";
				}
				if (parms.UseContainer)
				{
					templatesPath = templatesDir;
					included_classname = GenClassname(true, false, nr);
					templateName = "templateObjectContainerProvider";
					templatesPath += templateName + file_ext;
					outmsg1 = addHelperToProject(project, webrefProjectItem, 
						parms, templatesPath, included_classname, file_ext);
					outmsg += outmsg1 + "\n";
				}
				if (parms.GenerateOCP)
				{
					templatesPath = templatesDir;
					included_classname = GenClassname(false, false, nr);
					templateName = "templateObjectScopeProvider";
					templatesPath += templateName + file_ext;
					outmsg1 = addHelperToProject(project, webrefProjectItem, 
						parms, templatesPath, included_classname, file_ext);
					outmsg += outmsg1 + "\n";
				}
			}
			catch(COMException e)
			{
				Exception exception = e;
				if (exception.InnerException != null)
				{
					exception = exception.InnerException;
					outmsg += exception.ToString() + "\n";
					throw exception;
				}
				else
				{
					outmsg += exception.ToString() + "\n";
					throw;
				}
			}
			catch(Exception ex)
			{
				outmsg += ex.ToString() + "\n";
				throw;
			}
		}

		/// <summary>
		/// Adds the template as _classname plus extension under the parent, processes the OABPE
		/// markers, then fills the placeholders. Returns only " generated" or " failed" with a
		/// newline, without the file name.
		/// </summary>
		private static string addHelperToProject(VAProject project, ProjectItem parentProjectItem, Parameters parms, 
			string templatePath, string _classname, string file_ext)
		{
			string outmsg = "";
			string dest = _classname + file_ext;

			ProjectItem addedProjectItem = AddToProject(project, parentProjectItem, templatePath, dest, true);

			if (parms.GenerateOCP == true && addedProjectItem != null)
			{
				// GenerateOCP is tested on the shared parms, so the marker handling applies to
				// every template added in that run and not only to the scope provider.
				UncommentMethod(project, addedProjectItem, "OABPE ", "System.Web");
			}

			if (addedProjectItem != null && ReplaceProjectItemTemplate(project, addedProjectItem, parms, _classname, file_ext) == 0)
				outmsg += " generated\n";
			else
				outmsg += " failed\n";

			return outmsg;
		}

		/// <summary>
		/// Edits the item's first file directly on disk. When the project references assemblyName,
		/// the comment prefix together with the marker is removed, turning the marked lines into
		/// live code. Otherwise only the marker is removed, and the lines stay commented out.
		/// </summary>
		private static void UncommentMethod(VAProject project, ProjectItem addedProjectItem, string wordToReplace, string assemblyName)
		{
			StreamReader reader = new StreamReader(addedProjectItem.get_FileNames(0));
			string codeLanguage = project.GetLanguageOfProject();
			// Any project language other than C# is treated as Visual Basic. For C# and marker
			// "OABPE ", a line "<comment>OABPE Foo();" becomes "Foo();" when System.Web is
			// referenced and "<comment>Foo();" when it is not.
			string wordToSearch = codeLanguage == VAProject.CSharpLanguage ? VAProject.CodeComment + wordToReplace : VAProject.VBComment + wordToReplace;

			if (reader != null)
			{
				string fileContent = reader.ReadToEnd();

				if (project.GetProjectReferences(false).Contains(assemblyName))
					fileContent = fileContent.Replace(wordToSearch, string.Empty);
				else
					fileContent = fileContent.Replace(wordToReplace, string.Empty);

				// The reader is closed before a writer is opened on the same path, so the file is
				// no longer held open for reading when it is overwritten.
				reader.Close();

				StreamWriter writer = new StreamWriter(addedProjectItem.get_FileNames(0));

				if (writer != null)
				{
					writer.Write(fileContent);
					writer.Close();
				}
			}
		}

		/// <summary>
		/// Ensures the project has its config file, then merges the wizard settings into it. An
		/// existing file, found by the given path or relative to the project folder, is added to
		/// the project if it is not already an item. A missing plain file name, or App.Config, is
		/// created from the App or Web template. Any other missing path raises PathNotAccessible.
		/// </summary>
		private static void _GenerateConfigFile(VAProject project, Parameters parms, 
			string file_ext, string outmsg)
		{
			if (project == null || parms == null)
				return;

			string templatesDir = GetTemplatesDir();
			string configName = parms.ConfigName;
			string targetName = configName;
			string infoname = configName;
			ProjectItem addedProjectItem = null;

			try
			{
				bool isWebProject = project.IsWebProject();
				string templateName = "templateApp.config";
				if(isWebProject)
					templateName = "templateWeb.config";
				// A name starting with a dot, for example .\app.config, is made absolute by
				// prefixing the project's full path.
				if(configName.StartsWith(".", StringComparison.Ordinal))
					configName = project.GetFullPath(null) + configName;
				string source = templatesDir + templateName;

				ProjectItem cfgProjItem = null;
				if(File.Exists(configName))
				{
					cfgProjItem = project.GetProjectItemByName(null, configName);
					if(cfgProjItem == null)
						project.DteProject.ProjectItems.AddFromFile(configName);
				}
				else if(File.Exists(project.GetFullPath(null) + configName))
				{
					cfgProjItem = project.GetProjectItemByName(null, configName);
					configName = project.GetFullPath(null) + configName;
					if(cfgProjItem == null)
						project.DteProject.ProjectItems.AddFromFile(configName);
				}
				else
				{
					// && binds tighter than ||, so a new file is created when the name equals
					// App.Config ignoring case, or when it contains neither a slash nor a
					// backslash.
					if(String.Compare(configName, "App.Config", true) == 0
						|| configName.IndexOf("\\") < 0 && configName.IndexOf("/") < 0)
					{
						addedProjectItem = AddToProject(project, null, source, configName, false);
					}
					else
					{
						throw new ConfigurationException(
							"The configuration file is not accessible from the path specified in the project properties.\n", 
							ConfigurationException.ConfigErrorType.PathNotAccessible);
					}
				}
				// Class libraries and web application projects (but not web sites) embed the
				// config as a resource, and all other projects set its build action to None. An
				// error while setting BuildAction is ignored and leaves the build action as it
				// was.
				if ((project.IsClassLibrary() || isWebProject) && !project.IsWebSite())
				{
					if (addedProjectItem != null)
					{
						try
						{
							addedProjectItem.Properties.Item("BuildAction").Value =
								prjBuildAction.prjBuildActionEmbeddedResource;
						}
						catch (Exception)
						{
						}
					}
					else
					{
						// The item is looked up by the name configured in parms, not by the
						// path-expanded configName built above.
						ProjectItem projItemConfig = project.GetProjectItemByName(null, parms.ConfigName);
						if (projItemConfig != null)
						{
							try
							{
								projItemConfig.Properties.Item("BuildAction").Value =
									prjBuildAction.prjBuildActionEmbeddedResource;
							}
							catch (Exception)
							{
							}
						}
					}
				}
				else
				{
					ProjectItem projItemConfig = project.GetProjectItemByName(null, parms.ConfigName);
					if (projItemConfig != null)
					{
						try
						{
							projItemConfig.Properties.Item("BuildAction").Value =
								prjBuildAction.prjBuildActionNone;
						}
						catch (Exception)
						{
						}
					}
				}
			}
			catch (Exception ex)
			{
				outmsg += ex.ToString() + "\n";
				throw;
			}
			finally
			{
				// Resolves the path later handed to UpdateConfigFile: configName when that file
				// exists as given, otherwise the project directory followed by configName. It also
				// runs when the try block throws, but the exception is still rethrown.
				if(File.Exists(configName))
				{
					targetName = configName;
				}
				else
				{
					targetName = project.GetProjectDir();
					targetName += configName;
				}
			}

			// " generated" means a template was just added and filled. Every other case, including
			// an already existing file, is reported as " updated".
			if (addedProjectItem != null &&
				ReplaceProjectItemTemplate(project, addedProjectItem, parms, null, file_ext) == 0)
				infoname += " generated";
			else
				infoname += " updated";

			// UpdateConfigFile runs in both cases, so an existing config file also receives the
			// wizard's connection and backend settings.
			UpdateConfigFile(project, parms, targetName);
			outmsg += infoname + "\n";
		}

		/// <summary>
		/// Adds the web service in up to two passes: first the .asmx markup, then its code file in
		/// the project's language. The loop ends once fileExt becomes null, either after the second
		/// pass or when the first pass fails.
		/// </summary>
		static private void _GenerateWebService(VAProject project, Parameters parms, 
			string file_ext, string outmsg)
		{
			if (project == null || parms == null || parms.IsWebservice == false)
				return;
			
			string templatesDir = GetTemplatesDir();
			ProjectItem projItem = null;
			ProjectItem parent = null;
			string wsExt = ".asmx";
			string fileExt = "";
			// Trace for a C# project: the first pass adds ObjectContainerService.asmx from the
			// .asmx template and sets fileExt to .cs. The second pass adds
			// ObjectContainerService.asmx.cs, or ObjectContainerService.cs for a web site where
			// wsExt was emptied, and then sets fileExt to null.
			for(fileExt = ""; fileExt != null;)
			{
				string ps_name = "ObjectContainerService"; // physical dir in project directory
				string targetName = ps_name + wsExt + fileExt;
				try
				{
					string source = templatesDir + @"templateObjectContainerService.asmx" + fileExt;
					ProjectItem addedProjectItem = null;
					// The extension switch happens after targetName and source were built, so it
					// affects only the second pass.
					if(fileExt.Length == 0)
					{
						fileExt = file_ext;
						if (project.IsWebSite())
						{
							wsExt = "";
						}
					}
					else
						fileExt = null;

					addedProjectItem = AddToProject(project, parent, source, targetName, true);
					if (addedProjectItem != null && ReplaceProjectItemTemplate(project, addedProjectItem, parms, ps_name, file_ext) == 0)
					{
						targetName += " generated";
						// Web sites put the code file in App_Code, and only when the project is a
						// web service project. Other projects nest it under the .asmx item just
						// added.
						if (project.IsWebSite() && project.IsWebServiceProject())
						{
							parent = project.GetProjectItemByName(null, "App_Code");
						}
						if (! project.IsWebSite())
						{
							parent = addedProjectItem;
						}
					}
					else
					{
						// A failed pass sets fileExt to null, so a missing markup item means no
						// code file is attempted.
						fileExt = null;
						targetName += " not generated";
					}
					outmsg += targetName + "\n";
				}
				catch(COMException e)
				{
					Exception exception = e;
					if (exception.InnerException != null)
					{
						exception = exception.InnerException;
						outmsg += exception.ToString() + "\n";
						throw exception;
					}
					else
					{
						outmsg += exception.ToString() + "\n";
						throw;
					}
				}
				catch(Exception ex)
				{
					outmsg += ex.ToString() + "\n";
					throw;
				}
			}
		}

		/// <summary>
		/// Gets the child XmlElement with the specified name from parentNode. Use create = true
		/// if you want a nonexisting XmlElement to be created.
		/// </summary>
		/// <param name="parentNode">the parent node, it can't be null</param>
		/// <param name="elementName">the name of the child element</param>
		/// <param name="create">whether the element should be created if it doesn't exist</param>
		/// <param name="prepend">create the element at first position if it doesn't existing</param>
		/// <returns> the XmlElement, null if the elementName doesn't exist and create is false</returns>
		public static XmlNode GetXmlElement(XmlNode parentNode, string elementName, bool create, bool prepend)
		{
			// Passes a null id, so GetXmlElementByAttrKey returns the first child with this name
			// without looking at any attribute, or creates one when it is missing.
			XmlNode node = GetXmlElementById(parentNode, elementName, null, create, prepend);
			return node;
		}

		/// <summary>
		/// A missing attribute yields null rather than an empty string, and callers test for that.
		/// </summary>
		private static string GetXmlAttribute(XmlElement element, string attrName)
		{
			XmlAttribute attr;
			if((attr = element.Attributes[attrName]) != null)
				return attr.Value;
			else
				return null;
		}

		/// <summary>
		/// Gets the child XmlElements with the specified name and the specified unique id
		/// that should be assigned to its id attribute. Use create = true
		/// if you want a nonexisting XmlElement to be created.
		/// </summary>
		/// <param name="parentNode"></param>
		/// <param name="elementName"></param>
		/// <param name="idAttrValue"></param>
		/// <param name="create"></param>
		/// <param name="prepend">create the element at first position if it doesn't existing</param>
		/// <returns></returns>
		public static XmlNode GetXmlElementById(XmlNode parentNode, string elementName, string idAttrValue, bool create, bool prepend)
		{
			// The id attribute keys connections, backend configurations, databases, servers and
			// schemata throughout the config file.
			string attrKey = "id";
			XmlNode node = GetXmlElementByAttrKey(parentNode, elementName, attrKey, idAttrValue, create, prepend);
			return node;
		}

		/// <summary>
		/// Gets the child XmlElements with the specified name and the specified value
		/// that should be assigned to the specified attribute name. Use create = true
		/// if you want a nonexisting XmlElement to be created.
		/// </summary>
		/// <param name="parentNode"></param>
		/// <param name="elementName"></param>
		/// <param name="attrKey"></param>
		/// <param name="attrValue"></param>
		/// <param name="create"></param>
		/// <param name="prepend">create the element at first position if it doesn't existing</param>
		/// <returns>the requested node in the parentNode's context, or null if nonexisting and create == false</returns>
		public static XmlNode GetXmlElementByAttrKey(XmlNode parentNode, string elementName, string attrKey, string attrValue, bool create, bool prepend)
		{
			// Use XmlElement's child Nodes/NextSibling 
			// because the child elements with wanted id are known to be direct childs of parent
			XmlNode element = null;
			if(parentNode != null)
			{
				// The XmlNode indexer returns the first child element whose qualified name equals
				// elementName, or null.
				element = parentNode[elementName];
				// With attrValue null the loop is skipped and that first element is returned.
				// Otherwise the loop walks the following siblings until it finds an element whose
				// attrKey attribute equals attrValue.
				while(element != null && attrValue != null)
				{
					// Only named elements come through the indexer, but NextSibling may return a
					// comment or whitespace node, which is skipped.
					XmlElement child = element as XmlElement;
					XmlAttribute attr = null;
					if(child != null && (attr = child.Attributes[attrKey]) != null)
					{
						if(attrValue == null || attr.Value == attrValue)
						{
							break;
						}
					}
					element = element.NextSibling;
				}
				if(element == null)
				{
					if(create)
					{
						string rootNodeName = "openaccess";
						// A new element named openaccess gets the product's namespace URI. Any
						// other element inherits the parent's namespace URI, so it matches its
						// siblings.
						string nsuri = (elementName == rootNodeName ? "http://www.vendor.example/OpenAccess" : parentNode.NamespaceURI);
						XmlElement newElem = parentNode.OwnerDocument.CreateElement(elementName, nsuri);
						if (attrValue != null)
							newElem.SetAttribute(attrKey, attrValue);
						// prepend places a new element first under its parent, which
						// UpdateConfigFile uses for configSections and references.
						if(prepend)
							parentNode.PrependChild(newElem);
						else
							parentNode.AppendChild(newElem);
						element = newElem;
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Removes all nodes from the parentNode with the specified name.
		/// </summary>
		/// <param name="parentNode">parent node</param>
		/// <param name="elementLocalName">the name of the child element to be removed</param>
		/// <returns>always false</returns>
		private static bool RemoveXmlNode(XmlNode parentNode, string elementLocalName)
		{
			// Matches on LocalName, so prefixed elements are removed as well. Matches are
			// collected first because removing children while enumerating ChildNodes would disturb
			// the enumeration.
			bool found = false;
			ArrayList childrenToRemove = new ArrayList();
			foreach (XmlNode child in parentNode.ChildNodes)
			{
				XmlElement childElem = child as XmlElement;
				if (childElem != null && (childElem.LocalName == elementLocalName))
				{
					childrenToRemove.Add(childElem);
				}
			}
			foreach (XmlElement elemToRemove in childrenToRemove)
			{
				parentNode.RemoveChild(elemToRemove);
			}
			return found;
		}

		/// <summary>
		/// Gets the child XmlElement with the specified name and the specified text data
		/// as inner text. Use create = true if you want a nonexisting XmlElement to be
		/// created. A nonexisting XmlElement is also created if update is true.
		/// </summary>
		/// <param name="parentNode"></param>
		/// <param name="elementName"></param>
		/// <param name="elementData"></param>
		/// <param name="create"></param>
		/// <param name="update"></param>
		/// <returns></returns>
		public static XmlNode GetXmlTextElement(XmlNode parentNode, string elementName, string elementData, bool create, bool update)
		{
			XmlNode element = null;
			if(parentNode != null)
			{
				// Only the first child with this name is considered, and no attribute is checked.
				element = parentNode[elementName];
				// A newly created element gets elementData as its only text and is appended last.
				// update plays no part on this path.
				if(element == null && create != false)
				{
					element = parentNode.OwnerDocument.CreateElement(elementName,
						(elementName == "openaccess" ? "http://www.vendor.example/OpenAccess" : parentNode.NamespaceURI));
					element.AppendChild(parentNode.OwnerDocument.CreateTextNode(elementData));
					parentNode.AppendChild(element);
				}
				else if(update)
				{
					// With create false and update true, a missing element is an error. When the
					// element exists and update is false, it is returned unchanged even if create
					// is true, which is how an existing mappingname keeps its value.
					if(element == null)
						throw new ArgumentOutOfRangeException("elementName", elementName, "Unable to find element with given name.");
					// The first child's text is replaced in place. When the first child is not a
					// text node, a new text node is appended after the existing children.
					XmlText textChild = element.FirstChild as XmlText;
					if(textChild != null)
						textChild.Data = elementData;
					else
						element.AppendChild(parentNode.OwnerDocument.CreateTextNode(elementData));
				}
			}
			return element;
		}

		/// <summary>
		/// Fills parms from an existing config file without changing that file. create and update
		/// stay false, so every lookup only reads. A load failure returns at once, and later errors
		/// are swallowed, so parms keeps whatever was set before the failure.
		/// </summary>
		static internal void InitializeFromConfigFile(VAProject project, Parameters parms, string configFileName)
		{
			string extConfigFile;
			string extConnectionID;
			
			// Without an explicit file name, the ConfigFile extender property, taken relative to
			// the project directory, is used, and it is copied into parms together with
			// ConnectionId. An empty property leaves configFileName null.
			if(configFileName == null)
			{
				extConfigFile = project.GetProjectExtenderProperty("ConfigFile");
				if(extConfigFile.Length > 0)
				{ // in case of a web project first look if a specified config file exists
					parms.ConfigName = extConfigFile;
					extConnectionID = project.GetProjectExtenderProperty("ConnectionId");
					if (extConnectionID.Length > 0)
						parms.ConnectionName = extConnectionID;
					configFileName = project.GetProjectDir() + extConfigFile;
				}
			}
			// find the desired configFile and modify it
			XmlDocument xdoc = new XmlDocument();
			try
			{ // do always create this object, even if config file doesn't exist.To add a config file afterwards is made easyer.
				XmlTextReader reader = new XmlTextReader(configFileName);
				// A null XmlResolver stops the reader from resolving external DTDs or entities
				// while loading.
				reader.XmlResolver = null;
				xdoc.Load(reader);
				reader.Close();
			}
			catch(Exception)
			{
				return;
			}
			try
			{
				bool create = false;
				bool update = false;
				XmlNode config = null;
				bool wasEntryWizard = false;
				string configElementName = "configuration";
				config = GetXmlElement(xdoc, configElementName, create, false);
				XmlNode oanode = null;
				if (config != null)
					oanode = GetXmlElement(config, "openaccess", create, false);
				if(oanode != null)
				{		//settings for connection
					XmlNode cons = null;
					XmlElement con = null;
					string conName = null;
					cons = GetXmlElement(oanode, "connections", create, false);
					if (cons != null)
					{
						string extname = project.GetProjectExtenderProperty("ConnectionId");
						// The connection whose id equals the project's ConnectionId is preferred.
						// Otherwise the first child of connections is used, and its id becomes
						// both the current and the initial connection name.
						if(extname != null)
							con = (XmlElement)GetXmlElementById(cons, "connection", extname, create, false);
						if(con != null)
						{
							parms.ConnectionName = extname;
							parms.InitialConnectionName = extname;
						}
						else
						{
							// no connection with ConnectionId of Project Extender paroperty, so search of any name
							con = (XmlElement)cons.FirstChild;
							if (con != null)
							{
								conName = GetXmlAttribute(con, "id");
								if (conName != null)
								{
									parms.ConnectionName = conName;
									parms.InitialConnectionName = conName;
								}
							}
						}
					}
					// Because update is false, GetXmlTextElement only looks elements up here. Each
					// value found overwrites the wizard default, and a missing element leaves the
					// default in place.
					if(con != null)
					{
						XmlNode child = null;
						child = GetXmlTextElement(con, "databasename", parms.Basename, create, update);
						if(child != null && child.FirstChild != null)
							parms.Basename = ((XmlText)child.FirstChild).Data;

						child = GetXmlTextElement(con, "servername", parms.LogicalServerName, create, update);
						if(child != null && child.FirstChild != null)
						{
							parms.SetServerName2NewDefault("");	
							parms.LogicalServerName = ((XmlText)child.FirstChild).Data;
						}

						child = GetXmlTextElement(con, "user", parms.User, create, update);
						if(child != null && child.FirstChild != null)
							parms.User = ((XmlText)child.FirstChild).Data;

						child = GetXmlTextElement(con, "password", parms.Password, create, update);
						if(child != null && child.FirstChild != null)
							parms.Password = ((XmlText)child.FirstChild).Data;

						child = GetXmlTextElement(con, "integratedSecurity", null, create, update);
						if(child != null && child.FirstChild != null)
							parms.IntegratedSecurity = ((XmlText)child.FirstChild).Data.ToLower() == "true";

						// A connectionString element switches parms to connection-string mode even
						// when it is empty. Its text, when present, becomes the app-config,
						// initial and design-time connection string alike.
						child = GetXmlTextElement(con, "connectionString", null, create, update);
						if (child != null)
						{
							if (child.FirstChild != null) // store the whole connection string
							{
								parms.AppConfigConnectionString = ((XmlText)child.FirstChild).Data;
								parms.InitialConnectionString = parms.AppConfigConnectionString;
								parms.DesignTimeConnectionString = parms.InitialConnectionString;
							}
							parms.UseConnectionString = true;
						}
						else
							parms.UseConnectionString = false;

						child = GetXmlTextElement(con, "backendconfigurationname", null, create, update);
						if(child != null && child.FirstChild != null)
							parms.BackendConfiguration = ((XmlText)child.FirstChild).Data;

						child = GetXmlTextElement(con, "connectionParams", null, create, update);
						if(child != null && child.FirstChild != null)
							parms.ConnectionParams = ((XmlText)child.FirstChild).Data;
					}
				}
				if(oanode != null)
				{ // backend configurations
					XmlNode bcsnode = null;
					//choose first minus what connection tells us
					bcsnode = GetXmlElement(oanode, "backendconfigurations", create, false);
					if(bcsnode != null)
					{
						// The backend configuration is looked up by the name just read from the
						// connection. When BackendConfiguration is null, the first
						// backendconfiguration element is taken.
						XmlElement bcnode = null;
						//find the right configuration via connection
						bcnode = (XmlElement)GetXmlElementById(bcsnode, 
							"backendconfiguration", parms.BackendConfiguration, create, true);

						string backend = string.Empty;
						if (bcnode != null)
						{
							backend = GetXmlAttribute(bcnode, "backend");
							// Steps BackendIndex through every known backend kind until one equals
							// the backend attribute. A match whose display string is Microsoft SQL
							// Server is skipped when the driver attribute is ntds. If nothing
							// matches, kIndex ends at the array length and the original index is
							// restored.
							if (parms.BackendKinds.Length > 0)
							{
								int bkindIndex = parms.BackendIndex;
								int kIndex = 0;
								for (kIndex = 0; kIndex < parms.BackendKinds.Length; kIndex++)
								{
									parms.BackendIndex = kIndex;
									if (parms.BackendKind == backend)
									{
										string curDriver = GetXmlAttribute(bcnode, "driver");
										if (parms.BackendString == "Microsoft SQL Server" &&
											curDriver == "ntds")
											continue;
										break;
									}
								}
								if (kIndex == parms.BackendKinds.Length)
									parms.BackendIndex = bkindIndex;
							}
						}
						// Only the t7 backend carries database, server and schema entries, which
						// are read back below.
						if (bcnode != null && backend == "t7")
						{ //match Entry Wizard settings for T7 DB, if present
							string projectDir = project.GetProjectDir();
							string databasepath = parms.DatabasePath;
							string databasename = null;
							string dictname = null;

							XmlNode child = null;
							XmlNode databasenode = GetXmlElement(bcnode, "databases", create, false);
							if(databasenode != null)
							{
								XmlNode database = GetXmlElementById(databasenode, 
									"database", parms.Basename, create, true);
								child = GetXmlTextElement(database, "name", databasename, create, update);
								if(child != null && child.FirstChild != null)
								{
									databasename = ((XmlText)child.FirstChild).Data;
									// FileInfo splits the stored name into a directory and a file,
									// so C:\Data\base1 gives DatabasePath C:\Data and
									// PhysicalBasename base1. A bare name is resolved against the
									// process's current directory.
									FileInfo dbfInfo = new FileInfo(databasename);
									parms.DatabasePath = dbfInfo.DirectoryName;
									parms.PhysicalBasename = dbfInfo.Name;
								}
							}
							XmlNode servernode = GetXmlElement(bcnode, "servers", create, false);
							if(servernode != null)
							{
								wasEntryWizard = true;
								
								XmlNode server = GetXmlElementById(servernode, 
									"server", parms.LogicalServerName, create, true);
								child = GetXmlTextElement(server, "name", parms.ServerName, create, update);
								if(child != null && child.FirstChild != null)
								{
									parms.ServerName = ((XmlText)child.FirstChild).Data;
									if (parms.BackendStrings.Length > 0 && parms.ServerName != "LOCAL")
									{ // check native l,r
										int backIndex = parms.BackendIndex;
										int index = 0;
										for (index = 0; index < parms.BackendStrings.Length; index++)
										{
											parms.BackendIndex = index;
										}
										if (index == parms.BackendKinds.Length)
											parms.BackendIndex = backIndex;
									}
								}
							}
							XmlNode dbschemanode = GetXmlElement(bcnode, "schemata", create, false);
							if(dbschemanode != null)
							{
								// A null id selects the first schema element, and its id attribute
								// becomes Dictname.
								XmlNode dbschema = GetXmlElementById(dbschemanode, 
									"schema", null, create, true);
								if(dbschema != null)
								{
									parms.Dictname = GetXmlAttribute((XmlElement)dbschema, "id");
									child = GetXmlTextElement(dbschema, "name", dictname, create, update);
									if(child != null && child.FirstChild != null)
									{
										dictname = ((XmlText)child.FirstChild).Data;
										FileInfo dbfInfo = new FileInfo(dictname);
										parms.DictPath = dbfInfo.DirectoryName;
										parms.PhysicalDictname = dbfInfo.Name;
									}
								}
							}
						}
					}
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Updates only the references for available OpenAccess assemblies in an existing file.
		/// </summary>
		/// <param name="project">must be a valid VAproject</param>
		/// <param name="configFileName">must not be null</param>
		static internal void UpdateConfigReferences(VAProject project, string configFileName)
		{
			// With null parms, UpdateConfigFile touches only configSections and the references
			// list. It skips the web, connection, backend and mapping sections.
			UpdateConfigFile(project, null, configFileName);
		}

		/// <summary>
		/// Loads the config, creates or updates every element it needs (create and update are both
		/// true here) and saves the file indented. Failures in loading, editing and saving are each
		/// wrapped in a ConfigurationException naming the file, and a denied write is reported as
		/// NoAuthorization.
		/// </summary>
		static private void UpdateConfigFile(VAProject project, Parameters parms, string configFileName)
		{
			// find the desired configFile and modify it
			XmlDocument xdoc = new XmlDocument();
			try
			{ // do always create this object, even if config file doesn't exist.To add a config file afterwards is made easyer.
				XmlTextReader reader = new XmlTextReader(configFileName);
				reader.XmlResolver = null;
				xdoc.Load(reader);
				reader.Close();
			}
			catch(Exception ex)
			{
				throw new ConfigurationException("Config file: " + configFileName + " cannot be loaded. Cause: " + ex.ToString());
			}
			try
			{
				bool create = true;
				bool update = true;
				XmlNode config = null;

				XmlElement connection = null;
				string configElementName = "configuration";
				config = GetXmlElement(xdoc, configElementName, create, false);

				// configSections
				string ss = "configSections";
				XmlNode cfgnode = null;
				// configSections is prepended because the .NET configuration system requires it to
				// be the first child of configuration.
				cfgnode = GetXmlElement(config, ss, create, true);
				if (cfgnode != null)
				{
					string se = "section";
					XmlElement secnode = null;
					// Finds or creates the section element named openaccess and sets its type to
					// the config section handler, with requirePermission set to false.
					secnode = (XmlElement)GetXmlElementByAttrKey(cfgnode, se, 
						"name", "openaccess", 
						create, false);
					string sv = "Telerik.OpenAccess.Config.ConfigSectionHandler, Telerik.OpenAccess.Config, Version=1.0.0.0, Culture=neutral, PublicKeyToken=7ce17eeaf1d59342";
					if (secnode != null)
					{
						secnode.SetAttribute("type", sv);
						secnode.SetAttribute("requirePermission", "false");
					}
				}

				// web config: append an compiler assembly parameter clause
				if (parms != null && parms.IsWebProject == true)
				{
					// write the assembly clause, if not already available
					bool createNoup = false;
					XmlNode sysNode = null;
					// Web projects get an add element for the runtime assembly under
					// compilation/assemblies. This happens only when system.web already exists,
					// because that one lookup uses create false.
					sysNode = GetXmlElement(config, "system.web", createNoup, false);
					if (sysNode != null)
					{
						XmlNode compNode = null;
						compNode = GetXmlElement(sysNode, "compilation", create, false);
						if (compNode != null)
						{
							XmlNode assNode = null;
							assNode = GetXmlElement(compNode, "assemblies", create, false);
							if (assNode != null)
							{
								string assemblyValue = "Telerik.OpenAccess, Version=2014.3.1209.1, Culture=neutral, PublicKeyToken=7ce17eeaf1d59342";
								XmlElement assemblyElement = null;
								assemblyElement = (XmlElement)XmlHelper.GetXmlElementByAttrKey(assNode, 
									"add", 
									"assembly", 
									"Telerik.OpenAccess", 
									create, create, false);
								// The assembly attribute is always rewritten with the full
								// assembly name, replacing any older value.
								assemblyElement.SetAttribute("assembly", assemblyValue);
							}
						}
					}
				}

				XmlNode ns = null;
				if (config != null)
				{
					ns = GetXmlElement(config, "openaccess", create, false);
				}

				//settings for references
				if (ns != null)
				{
					XmlNode refsNode = null;
					// references is prepended, so a newly created list appears first inside
					// openaccess.
					refsNode = GetXmlElement(ns, "references", create, true);
					if(refsNode != null)
					{ // remove all references with attribute 'configrequired' == 'true' 
						ArrayList addedRefsNames = new ArrayList();
						for (XmlNode c1 = refsNode.FirstChild; c1 != null; c1 = c1.NextSibling)
						{
							XmlElement e = c1 as XmlElement;
							if (e != null)
							{
								XmlAttribute conf = null;
								if ((conf = e.Attributes["configrequired"]) != null)
								{
									if (conf.Value.ToLower() == "true")
									{
										XmlAttribute attr = null;
										if ((attr = e.Attributes["assemblyname"]) != null)
											addedRefsNames.Add(attr.Value);
									}
								}
							}
						}
						// RemoveAll clears the children and attributes of references, so the list
						// is rebuilt solely from the project's current references.
						refsNode.RemoveAll();

						// Each reference gets a reference element keyed by assemblyname.
						// configrequired is written only when it is true, with the text True.
						ArrayList configReferencesData = project.GetProjectReferencesData(true);
						foreach (ReferenceData refData in configReferencesData)
						{
							XmlElement reference = null;
							reference = (XmlElement)GetXmlElementByAttrKey(
								refsNode, "reference", 
								"assemblyname", refData.AssemblyName, create, false);
							if (refData.ConfigRequired)
								reference.SetAttribute("configrequired", refData.ConfigRequired.ToString());
						}
					}
				}

				//settings for connection
				if(parms != null && ns != null)
				{
					XmlNode cons = null;					
					cons = GetXmlElement(ns, "connections", create, false);
					// Web sites get no connection entry at all.
					if(! parms.IsWebsite)
					{
						if (cons != null)
						{
							// A connection with this id that does not exist yet is created as the
							// first child of connections.
							connection = (XmlElement)GetXmlElementById(cons, 
								"connection", parms.ConnectionName, create, true);
						}
						if(connection != null)
						{
							// Connection-string mode writes connectionString and strips the
							// discrete fields. Otherwise the discrete fields are written and
							// connectionString is removed, so only one form stays in the file.
							if (parms.UseConnectionString == true && !String.IsNullOrEmpty(parms.AppConfigConnectionString))
							{
								GetXmlTextElement(connection, "connectionString", 
									parms.AppConfigConnectionString, create, update);
								RemoveXmlNode(connection, "databasename");
								RemoveXmlNode(connection, "servername");
								RemoveXmlNode(connection, "integratedSecurity");
								RemoveXmlNode(connection, "user");
								RemoveXmlNode(connection, "password");
							}
							else
							{
								GetXmlTextElement(connection, "databasename", 
									parms.Basename, create, update);
								GetXmlTextElement(connection, "servername", 
									parms.LogicalServerName, create, update);
								GetXmlTextElement(connection, "integratedSecurity", 
									parms.IntegratedSecurity.ToString(), create, update);
								// Integrated security drops user and password. Otherwise user is
								// written only when it is non-empty, and password only when it too
								// is non-empty, so an existing password element survives an empty
								// new password.
								if(parms.IntegratedSecurity)
								{
									RemoveXmlNode(connection, "user");
									RemoveXmlNode(connection, "password");
								}
								else if(parms.User != "") // UserName necessary only for MSSQL
								{
									GetXmlTextElement(connection, "user", 
										parms.User, create, update);
									if(parms.Password != "") // Password optional. Not good, but for convenience
									{
										GetXmlTextElement(connection, "password", 
											parms.Password, create, update);
									}
								}
								RemoveXmlNode(connection, "connectionString");
							}
							GetXmlTextElement(connection, "backendconfigurationname", 
								parms.BackendConfiguration, create, update);
							// connectionParams mirrors parms exactly: it is written when the value
							// is non-empty and removed otherwise.
							if (! String.IsNullOrEmpty(parms.ConnectionParams))
							{
								GetXmlTextElement(connection, "connectionParams", 
									parms.ConnectionParams, create, update);
							}
							else
							{
								RemoveXmlNode(connection, "connectionParams");
							}
						}
					}
				}

				//settings for backend configurations
				if(parms != null && ns != null && ! parms.IsWebsite)
				{
					XmlNode bcsnode = null;
					string bc = null;
					bcsnode = GetXmlElement(ns, "backendconfigurations", create, false);
					if(bcsnode != null)
					{ // select first backend configuration
						XmlElement bcnode = null;
						// Picks the backendconfiguration whose backend equals BackendKind and
						// whose id equals BackendConfiguration. Failing that, it takes the first
						// one with a matching backend.
						foreach (XmlElement bcChild in bcsnode)
						{ // iterate over all children
							string be = bcChild.Attributes["backend"].Value;
							string id = bcChild.Attributes["id"].Value;
							if (!string.IsNullOrEmpty(be) && be == parms.BackendKind)
							{
								if (!string.IsNullOrEmpty(id) && id == parms.BackendConfiguration)
								{
									bcnode = bcChild;
									break;
								}
								else if (bcnode == null)
								{
									bcnode = bcChild;
								}
							}
						}
						// When no configuration has the wanted backend, one with id
						// <BackendKind>Configuration is found or created at the front; for
						// example, kind mssql gives mssqlConfiguration.
						if (bcnode == null)
						{
							string _id = parms.BackendKind + "Configuration";
							bcnode = (XmlElement)GetXmlElementById(bcsnode, 
								"backendconfiguration", _id, create, true);
						}
						if (bcnode != null)
						{
							bcnode.SetAttribute("backend", parms.BackendKind);

							// GetAttribute returns an empty string for a missing attribute, so
							// curDriver is never null. The driver attribute is therefore always
							// removed, then added again only when parms.Driver is non-empty.
							string curDriver = bcnode.GetAttribute("driver");
							if (parms.Driver != null || curDriver != null)
							{
								bcnode.RemoveAttribute("driver");
								if (parms.Driver != null && parms.Driver != "")
									bcnode.SetAttribute("driver", parms.Driver);
							}

							XmlNode child = null;
							bc = parms.BackendKind + "Mapping";
							// mappingname is created as <BackendKind>Mapping when missing. Because
							// update is false here, an existing value is kept and read back into
							// bc instead.
							child = GetXmlTextElement(bcnode, "mappingname", bc, create, false);
							if(child != null && child.FirstChild != null)
							{
								bc = ((XmlText)child.FirstChild).Data;
							}
							// Points the connection at the chosen configuration's id.
							// GetXmlTextElement does nothing when connection is null, for example
							// when connections was missing.
							GetXmlTextElement(connection, "backendconfigurationname", 
								bcnode.Attributes["id"].Value, create, update);
						}

						// As in the template placeholders, the database and schema names are
						// written without a directory because both path parts are blanked.
						if (bcnode != null && parms.BackendKind.CompareTo("t7") == 0)
						{ // actually the only backend that is modified by the Wizard
							string projectDir = project.GetProjectDir();
							string databasepath = parms.DatabasePath;
							string dictpath = projectDir;
							// we don't use databasepath of entry wizard anymore
							// instead use Connection Params 'DatabaseFile' and 'DictionaryFile'
							databasepath = "";
							dictpath = "";

							string physname = databasepath + parms.PhysicalBasename;
							string dictname = dictpath + parms.Dictname;
							XmlNode databasenode = GetXmlElement(bcnode, "databases", create, false);
							if(databasenode != null)
							{
								XmlNode database = GetXmlElementById(databasenode, 
									"database", parms.Basename, create, true);
								GetXmlTextElement(database, "name", physname, create, update);
							}
							XmlNode servernode = GetXmlElement(bcnode, "servers", create, false);
							if(servernode != null)
							{
								XmlNode server = GetXmlElementById(servernode, 
									"server", parms.LogicalServerName, create, true);
								GetXmlTextElement(server, "name", parms.ServerName, create, update);
							}
							XmlNode dbschemanode = GetXmlElement(bcnode, "schemata", create, false);
							if(dbschemanode != null)
							{
								XmlNode dbschema = GetXmlElementById(dbschemanode, 
									"schema", parms.Dictname, create, true);
								GetXmlTextElement(dbschema, "name", dictname, create, update);
							}
						}
					}
					// The mapping name chosen above becomes the current attribute of mappings, and
					// a mapping element with that id is created if none exists.
					if(parms != null && ns != null && bc != null)
					{ // add mapping
						XmlElement mappingsNode = null;
						mappingsNode = (XmlElement)GetXmlElement(ns, "mappings", create, false);
						if(mappingsNode != null)
						{
							mappingsNode.SetAttribute("current", bc);
							GetXmlElementByAttrKey(mappingsNode, "mapping", 
								"id", bc, create, false);
						}
					}
				}
			}
			catch(Exception ex)
			{
				throw new ConfigurationException("Config file: " + configFileName + " cannot be changed. Cause: " + ex.ToString());
			}
			try
			{
				// Overwrites the config file in place with indented formatting.
				XmlTextWriter writer = new XmlTextWriter(configFileName, null);
				writer.Formatting = Formatting.Indented;
				xdoc.Save(writer);
				writer.Close();
			}
			catch(UnauthorizedAccessException ex)
			{
				// Lack of write permission gets its own error type, so callers can tell it apart
				// from other save failures.
				throw new ConfigurationException(
					"You are not authorized to access the project's config file.\n", 
					ex, ConfigurationException.ConfigErrorType.NoAuthorization);
			}
			catch(Exception ex)
			{
				throw new ConfigurationException("Config file: " + configFileName + " cannot be saved. Cause: " + ex.ToString());
			}
		}

		/// <summary>
		/// Runs the generation steps in a fixed order. Provider classes come first. The config file
		/// follows when AddConfigFile is set, and the web service when both IsWebservice and
		/// GenerateWebservice are set. Any exception is logged to msg and rethrown to RunWork.
		/// </summary>
		private void GenerateFiles(VAProject project, Parameters parms, string file_ext)
		{
			if(project == null || parms == null)
				return;
			string templatesDir = GetTemplatesDir();

			try
			{
				GetDTE().StatusBar.Text = "load templates from " + templatesDir;

				// The wizard always passes 1, so its generated class names end in 1.
				_GenerateHelperFiles(project, parms, 1, file_ext, msg);
				if(parms.AddConfigFile == true)
					_GenerateConfigFile(project, parms, file_ext, msg);
				if(parms.IsWebservice == true && parms.GenerateWebservice == true)
					_GenerateWebService(project, parms, file_ext, msg);
			}
			catch(Exception ex)
			{
				msg += ex.ToString() + "\n";
				throw;
			}
		}

		/// <summary>
		/// Adds source as dest under parent and returns the new item, or null when the user
		/// declines to replace. An existing item is returned as is when removeExistingFromProject
		/// is false. Otherwise an existing item, or a file already on disk at the target path,
		/// leads to a Yes/No/Cancel prompt.
		/// </summary>
		internal static ProjectItem AddToProject(VAProject project, ProjectItem parent, string source, string dest, bool removeExistingFromProject)
		{
			ProjectItem addProjectItem = project.GetProjectItemByName(parent, dest);
			if (addProjectItem != null && removeExistingFromProject == false)
				return addProjectItem;
			
			string projName = null;
			try
			{
				// If the full path cannot be computed, projName stays null, which counts as no
				// file on disk.
				projName = project.GetFullPath(parent) + dest;
			}
			catch{}
			// The empty branch is the usual case: nothing is in the way, so the template is added
			// directly.
			if(addProjectItem == null && (projName == null || File.Exists(projName) == false))
			{
			}
			else
			{ // un/silently delete the existing file and continue
				string dlgMessage = dest + " already exists " + 
					(addProjectItem == null ? "on file system" : "in project") + ". Replace?";
				DialogResult res = MessageBox.Show(dlgMessage, "File Exists", MessageBoxButtons.YesNoCancel);
				switch(res) 
				{
					case System.Windows.Forms.DialogResult.Cancel:
						// Cancel is signalled by an exception with the message "cancelled", which
						// GenerateHelperFile recognises by its text.
						throw new Exception("cancelled");
					case System.Windows.Forms.DialogResult.No:
						return null;
					case System.Windows.Forms.DialogResult.Yes:
						try { 
							// Yes deletes the project item, or the stray file when it exists only
							// on disk, before the template is added again under the same name.
							if(addProjectItem != null)
								addProjectItem.Delete();
							else
								File.Delete(projName);
						}
						catch(Exception ex)
						{ // currently an open or used file can't be removed
							MessageBox.Show(ex.Message, "Delete failed. Please remove the file " +
								dest + " by hand and restart the operation.", MessageBoxButtons.OK);
							// A failed deletion returns null, so callers report the file as failed
							// instead of adding a second copy.
							return null;
						}
						break;
				}
			}
			return project.AddProjectItemFromTemplate(parent, source, dest);
		}

		/// <summary>
		/// Builds the whole solution and returns LastBuildInfo, the count of projects that failed,
		/// so 0 means success.
		/// </summary>
		public static int BuildSolution()
		{
			SolutionBuild build = ((_Solution)GetDTE().Solution).SolutionBuild;
			// Passing true makes the call wait until the build has finished, so LastBuildInfo
			// below reflects this build.
			build.Build(true);
			GetDTE().StatusBar.Text = "Solution build " + (build.LastBuildInfo == 0 ? "succeeds" : "fails");
			return build.LastBuildInfo;
		}

		/// <summary>
		/// Builds only the add-in's active project, in the active solution configuration, and waits
		/// for completion. It then reports on the status bar whether LastBuildInfo is 0 and returns
		/// that value.
		/// </summary>
		public static int BuildCurrentProject()
		{
			VASolution solution = VSAddin.OpenAccessAddin80.TheAddin.Solution;
			VAProject project = solution.GetActiveProject();
			SolutionBuild build = ((_Solution)solution.DteSolution).SolutionBuild;
			SolutionConfiguration sconfig = build.ActiveConfiguration;
			// The project is identified by its UniqueName within the solution, which is the form
			// BuildProject expects.
			build.BuildProject(sconfig.Name, project.DteProject.UniqueName, true);
			GetDTE().StatusBar.Text = "building the configuration '" + sconfig.Name + "' of project '" +
				project.Name + "' " + (build.LastBuildInfo == 0 ? "succeeds" : "fails");
			return build.LastBuildInfo;
		}

		/// <summary>
		/// Builds the summary shown before the wizard runs. It is worded as a re-enable when the
		/// project is already enabled, and the optional file steps are included only when their
		/// flags are set.
		/// </summary>
		internal string GetInfo(VAProject project, Parameters p, string file_ext)
		{
			string nl = Environment.NewLine;
			bool existing = project.IsEnabled();
			bool useContainer = p.UseContainer;
			bool useProxy = p.UsesWebservices;
			string s = "This Wizard will " + (existing ? "re-" : "") + "enable this project to use Telerik Data Access" + nl + 
				"It will take the following steps:" + nl + nl;

			// Step numbers are assigned as steps are added, so skipped optional steps shift the
			// rest. With no provider, service or config step, references become step 1 and
			// properties step 2.
			int nextstep = 1;

			if(p.GenerateOCP == true)
				s += " " + nextstep++ + ". Add " + (existing ? "or update " : "") + "a source file '" +
					 GenClassname(useContainer, useProxy, 1) + file_ext +
					"'" + nl + "    to the project." + nl +
					"    This optional class helps to simplify the user code." + nl;

			if(p.IsWebservice == true && p.GenerateWebservice == true)
			{
				string ps_name = "ObjectContainerService"; // physical dir in project directory
				string targetName = ps_name + ".asmx";
				s += " " + nextstep++ + ". Add " + (existing ? "or update " : "") + "a service '" +
					targetName + @"'" + nl + "    to the project." + nl + 
					"    This service implements some predefined Webmethods." + nl;
			}

			if(p.GenerateConfigfile == true)
				s += " " + nextstep++ + ". Add or update a config file '" + p.ConfigName + "' to the project." + nl +
				"    It contains information to establish a connection to a" + nl +
				"    database" + nl;

			s += " " + nextstep++ + ". Add the assemblies needed by Telerik Data Access to the project" + nl + 
				"    References" + (existing ? " if neccessary" : "") + "." + nl;

			s += " " + nextstep++ + ". Set " + (existing ? "or update " : "") + "the project properties used by Telerik Data Access." +
				nl + "    They are needed by the enhancer and other tools." + nl + nl;

			return s;
		}

		/// <summary>
		/// Returns the shared IDE handle. When no constructor call supplied one, the handle is
		/// fetched from the add-in on first use and cached for later calls.
		/// </summary>
		public static EnvDTE._DTE GetDTE()
		{
			if (_applicationObject == null)
				_applicationObject = OpenAccessAddin80.GetDTE();
			return _applicationObject;
		}
	}
}
