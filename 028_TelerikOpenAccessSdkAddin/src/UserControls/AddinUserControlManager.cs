/*
 * Decides which panel the tool window shows for the current selection. The parameterless entry
 * point finds the active project from the solution. The project and name overloads look up a named
 * code element. All paths end in the private overload, which checks that the project is enabled,
 * saves its config and compiles its metadata. It then picks a Class, Struct, Variable, Interface
 * or help-text panel from the element kind. The static actualProject and actualCodeElement
 * remember the last element shown, so repeated activations for the same selection return early.
 * The add-in and general exception handlers clear them, so the next call rebuilds the panel.
 */
using System;
using Telerik.OpenAccess.Sdk.Addin.Utility;
using Telerik.OpenAccess.Sdk.Addin.Model;
using static Telerik.OpenAccess.Sdk.Addin.VSAddin.OpenAccessAddin80;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.ToolWindow;
using Telerik.OpenAccess.Sdk.CodeModelWrapper;
using System.Windows.Forms;
using EnvDTE;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls
{
	/// <summary>
	/// This is a singleton class that keeps track of all windows and knows
	/// when windows should update their contents
	/// </summary>
	class AddinUserControlManager
	{
		/// <summary>
		/// The project and code element of the last panel built. They are compared by reference to
		/// skip rebuilding the same selection.
		/// </summary>
		public static VAProject actualProject = null;
		public static CodeElement actualCodeElement = null;

		public static void ActivateUserControl()
		{
			// Does no work while an existing window is hidden. Because IsVisible is true before
			// the window exists, work also runs before creation.
			if (ToolWindowManager.IsVisible() == false) {
				return;
			}
			VSMetadata metadata = new VSMetadata();
			try {
				VASolution solution = TheAddin.Solution;
				VAProject project = solution.GetActiveProject();
				//make sure the very first selected invocation works
				if (project == null)
				{
					// A missing active project becomes an AddinException, so the handler below
					// shows its message and suggested fix as help text.
					AddinException notSelected = new AddinException(null);
					notSelected.Add(AddinException.ErrorCode.ErrorProjectNotSelected, "");
					throw notSelected;
				}
				metadata.Project = project;
				ActivateUserControl(metadata);
			}
			catch (AddinException e)
			{
				actualProject = null;
				actualCodeElement = null;

				UserControlManager.ActivateUserControl(UserControlDefs.VisibleUserControl.HelpText, metadata, e.Message + e.SuggestedFix);
			}
			catch (Exception ex)
			{
				// Unexpected errors are traced and shown as help text naming the failing method
				// and the message, instead of escaping into the IDE.
				System.Diagnostics.Trace.WriteLine(">ActivateUserControl throws:" + ex);

				string msg =
					"An unexpected error has occurred.\nPlease contact Telerik AD support" +
					" with the following error information: \n\n" +
					"Target method: " + ex.TargetSite +
					"\nError: " + ex.Message;

				actualProject = null;
				actualCodeElement = null;

				UserControlManager.ActivateUserControl(UserControlDefs.VisibleUserControl.HelpText, metadata, msg);
			}
		}

		static void ActivateUserControl(VSMetadata metadata)
		{
			try
			{
				string defaultText = "Please select a Class or Field.";
				// A project that is not enabled only gets help text. Its config is not saved, and
				// the remembered selection is left unchanged.
				if (!metadata.Project.IsEnabled())
				{
					defaultText = "Project is not Telerik Data Access enabled.\r\nPlease choose an enabled " +
						          "project or enable this project\r\nby calling " +
								  "'Enable Project' from the Telerik.OpenAccess menu.";
					UserControlManager.ActivateUserControl(UserControlDefs.VisibleUserControl.HelpText, metadata, defaultText);
					return;
				}
				// For a class def we need to save the config file, as we can never know if a user adds
				// a field manually.
				metadata.Project.Config.Save();

				if (null != metadata.DteCodeElement) {
					// Same project and same element as the last panel means nothing is recompiled
					// or redrawn.
					if (metadata.Project == actualProject &&  metadata.CodeElement.DteCodeElement == actualCodeElement)
					{
						return;
					}
					actualProject = metadata.Project;
					actualCodeElement = metadata.DteCodeElement;

					// The previous cursor is saved so the finally block can restore it after the
					// wait cursor, even when compilation throws.
					System.Windows.Forms.Cursor cursor = UserControlManager.GetControl().Cursor;
					try {
						UserControlManager.GetControl().Cursor = Cursors.WaitCursor;
						metadata.MdProject = MdProjectHelper.GetMdProject(metadata.Project);
						// Enables caching in the CMW library
						CMWClass.enableCaching();
						MdProjectHelper.CompileProjectMetadata(metadata, true, false);
						ToolWindowManager.Activate();
					}
					catch (Telerik.OpenAccess.Exceptions.LicensingException)
					{
						metadata.CodeElement = null;
						// With no licence, the element is dropped and a licence message is shown.
						// The remembered selection was already updated, so selecting the same
						// element again returns early at the check above.
						UserControlManager.ActivateUserControl(UserControlDefs.VisibleUserControl.HelpText, metadata, "No License found. Please register a valid Telerik.OpenAccess license!");
						return;
					}
					catch (Exception ex)
					{
						//Letting this exception thow eventually causes an endless loop in VS 2012. So just log and continue.
						if (metadata.MdProject == null)
                            throw;
                        // Reached only when MdProject was obtained. The compile failure is traced,
                        // and panel selection below still runs. Without MdProject, the exception
                        // goes to the outer handler, which clears the remembered selection.
                        System.Diagnostics.Trace.WriteLine(">ActivateUserControl throws:" + ex);
					}
					finally
					{
						UserControlManager.GetControl().Cursor = cursor;
					}

					// Class and struct look up their metadata class by full name. A variable loads
					// its field metadata and whether its parent type is persistent. Any other
					// kind, or no element, falls back to the help text.
					if (metadata.CodeElement.DteCodeElement != null) {
						switch (metadata.CodeElement.Kind) {
							case vsCMElement.vsCMElementClass: 
								metadata.MdClass = MdClassHelper.GetMdClassByFullName(metadata.MdProject, metadata.CodeElement.FullName);
								UserControlManager.ActivateUserControl(UserControlDefs.VisibleUserControl.Class, metadata, "");
								break;
							case vsCMElement.vsCMElementStruct:
								metadata.MdClass = MdClassHelper.GetMdClassByFullName(metadata.MdProject, metadata.CodeElement.FullName);
								UserControlManager.ActivateUserControl(UserControlDefs.VisibleUserControl.Struct, metadata, "");
								break;
							case vsCMElement.vsCMElementVariable:
								metadata.MdField = metadata.GetMdField();
                                metadata.ParentPersistentClass = metadata.CheckParentTypeIsPersistent();
								UserControlManager.ActivateUserControl(UserControlDefs.VisibleUserControl.Variable, metadata, "");
								break;
							case vsCMElement.vsCMElementInterface:
								MdClassHelper.GetMdClassByFullName(metadata.MdProject, metadata.CodeElement.FullName);
								UserControlManager.ActivateUserControl(UserControlDefs.VisibleUserControl.Interface, metadata, "");
								break;
							default:
								UserControlManager.ActivateUserControl(UserControlDefs.VisibleUserControl.HelpText, metadata, defaultText);
								break;
						}
					} else {
						UserControlManager.ActivateUserControl(UserControlDefs.VisibleUserControl.HelpText, metadata, defaultText);
					}
				} else {
					UserControlManager.ActivateUserControl(UserControlDefs.VisibleUserControl.HelpText, metadata, defaultText);
				}
			}
			catch (AddinException e)
			{
				actualProject = null;
				actualCodeElement = null;

				UserControlManager.ActivateUserControl(UserControlDefs.VisibleUserControl.HelpText, metadata, e.Message + e.SuggestedFix);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(">ActivateUserControl throws:" + ex);

				string msg =
					"An unexpected error has occurred.\nPlease contact Telerik AD support" +
					" with the following error information: \n\n" +
					"Target method: " + ex.TargetSite +
					"\nError: " + ex.Message;

				actualProject = null;
				actualCodeElement = null;

				UserControlManager.ActivateUserControl(UserControlDefs.VisibleUserControl.HelpText, metadata, msg);
			}
		}

		public static void ActivateUserControl(VAProject project, string nodename)
		{
			// A null node name, or one the project cannot find, leaves DteCodeElement unset, so
			// the help text appears. This overload does not check whether the window is visible.
			VSMetadata metadata = new VSMetadata();
			metadata.Project = project;
			if (nodename != null) {
				
				VSCodeElement element = project.GetCodeElement(nodename);
				if (element != null) {
					metadata.DteCodeElement = element.DteCodeElement;
				}
			}
			ActivateUserControl(metadata);
		}


		/// <summary>
		/// These methods are called by OpenAccessAddin80 when go to definition also known as open in editor
		/// is called. It was joined with the singleton making it broadcast updates here instead
		/// of the ToolWindows Load event.
		/// </summary>
		/// <param name="projectname"></param>
		/// <param name="nodename"></param>
		public static void ActivateUserControl(string projectname, string nodename) {
			// Finds the project by name and then follows the same path as the project overload.
			VASolution solution = TheAddin.Solution;
			VAProject project = solution.GetProject(projectname);
			ActivateUserControl(project, nodename);
		}
	}
}
