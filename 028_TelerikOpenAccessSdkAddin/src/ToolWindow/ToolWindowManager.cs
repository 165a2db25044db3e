/*
 * Manages the single mapping tool window in Visual Studio through static state. Init must run
 * first: it supplies the automation object and add-in instance that window creation and debug
 * output both need. DisplayToolWindow creates the window on first use, or re-shows a hidden one,
 * and then asks the control manager to refresh the window's content. Deinit closes the window and
 * removes the class view hook. The hide, activate and close methods do nothing when no window
 * exists.
 */
using System;
using EnvDTE;
using EnvDTE80;
using System.Reflection;
using Telerik.OpenAccess.Sdk.CodeModelWrapper;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.Utility;
using Telerik.OpenAccess.Sdk.Addin.UserControls;
using static Telerik.OpenAccess.Sdk.Addin.VSAddin.OpenAccessAddin80;




namespace Telerik.OpenAccess.Sdk.Addin.ToolWindow
{
	internal class ToolWindowManager
	{
		const int minWidth = 1000;
		const int minHeight = 650;

		/// <summary>
		/// Returns true when no window has been created yet, so callers treat a window that does
		/// not exist yet as visible. Only an existing window that is hidden gives false.
		/// </summary>
		public static bool IsVisible() {
			if (windowToolWindow != null && windowToolWindow.Visible == false) {
				return false;
			}
			return true;
		}

		static EnvDTE._DTE applicationObject;
		static EnvDTE.AddIn addInInstance;
		static EnvDTE.Window windowToolWindow;

		static Telerik.OpenAccess.Sdk.Addin.Utility.ClassViewHooks classViewHook = null;

		static OutputWindowPane outputWindowPane = null;
		static int outputline = 1;
		/// <summary>
		/// Creates a dedicated Output window pane on the first call and prefixes each message with
		/// a running counter that starts at 1. No line break is added. Before Init the call does
		/// nothing.
		/// </summary>
		public static void WriteDebugOutput(string output)
		{
			if (applicationObject == null) {
				return;
			}
			if (outputWindowPane == null) {
				OutputWindow outputWindow1 = (OutputWindow)applicationObject.Windows.Item(Constants.vsext_wk_OutputWindow).Object;
				outputWindowPane = outputWindow1.OutputWindowPanes.Add("Telerik.OpenAccess Tool Window Debug");
            }
            outputWindowPane.OutputString(outputline++ + ": " + output);
		}

        public static void Init(EnvDTE._DTE _applicationObject, EnvDTE.AddIn _addInInstance)
		{
			applicationObject = _applicationObject;
			addInInstance = _addInInstance;
		}

		public static void DisplayToolWindow() {
			CreateToolWindow();

			AddinUserControlManager.ActivateUserControl();
		}

		private static void CreateToolWindow() {
			object toolWindowObj = null;
			// The window is created only once. Later calls only re-show it when it is hidden.
			if (windowToolWindow == null)
			{
				String assemblyPath =  typeof(ToolWindowManager).Assembly.Location;
				string guidStr = "{9516231A-7B33-46c6-A50B-D8AF1BA3300A}";
				// The full type name of the hosted control, which CreateToolWindow2 creates from
				// the assembly at assemblyPath.
				string className = typeof(ClassViewControl).Namespace + "." + typeof(ClassViewControl).Name;
				windowToolWindow = ((Windows2)((DTE2)applicationObject).Windows).CreateToolWindow2(addInInstance, assemblyPath, className,
					"Telerik Data Access Mapping", guidStr, ref toolWindowObj);
				windowToolWindow.Visible = true;
				try
				{
					// If either dimension is below its minimum, both are set to the minimum. For
					// example, 1200x500 becomes 1000x650, which also shrinks the width. A COM
					// failure while resizing is ignored, and the window keeps its size.
					if (windowToolWindow.Width < minWidth || windowToolWindow.Height < minHeight)
					{
						windowToolWindow.Width = minWidth;
						windowToolWindow.Height = minHeight;
					}
				}
				catch (System.Runtime.InteropServices.COMException)
				{
				}
			}
			else if (windowToolWindow.Visible == false)
			{
				windowToolWindow.Visible = true;
				// Re-showing a hidden window also resets the metadata project helper.
				MdProjectHelper.Reset();
			}
		}

		static public void Deinit()
		{
			if (windowToolWindow != null)
			{
				// The window is detached before it is closed. The field is cleared even when no
				// window existed, so the next DisplayToolWindow creates a new window.
				windowToolWindow.Detach();
				windowToolWindow.Close(vsSaveChanges.vsSaveChangesYes);
			}
			windowToolWindow = null;
			if (classViewHook != null)
			{
				classViewHook.Uninstall();
				classViewHook = null;
			}
		}

		public static void VisibleFalse()
		{
			if (windowToolWindow != null)
				windowToolWindow.Visible = false;
		}
		public static void Activate()
		{
			if (windowToolWindow != null)
				windowToolWindow.Activate();
		}
		public static void CloseToolWindow()
		{
			if (windowToolWindow != null)
				windowToolWindow.Close(vsSaveChanges.vsSaveChangesYes);
		}

	}
}
