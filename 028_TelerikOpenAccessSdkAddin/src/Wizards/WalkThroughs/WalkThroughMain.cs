/*
 * Opens and feeds a Visual Studio tool window for guided walkthroughs. WalkThroughMain keeps one
 * lazily created instance and the tool window in static fields; ShowWindow creates the window on
 * first use, shows it, enforces a minimum size and hands the addin to the hosted control, while
 * DeInit detaches and closes it. WalkThroughModel reads an XML content file once, grouping
 * walkthrough names by dialog filter and mapping each name to its HTML text; set Filter and call
 * GetPickList before GetContent.
 */
using System;
using System.Collections.Generic;
using EnvDTE80;
using EnvDTE;
using Microsoft.VisualStudio.CommandBars;
using System.Runtime.InteropServices;
using System.Xml;
using Telerik.OpenAccess.Sdk.Addin.Extender;
using System.CodeDom.Compiler;
using Telerik.OpenAccess.Sdk.Addin.Wizards.ReverseMapping;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using System.Reflection;
using Window = EnvDTE.Window;

namespace Telerik.OpenAccess.Sdk.Addin.Wizards.WalkThroughs
{
	internal class WalkThroughMain
	{
		/// <summary>
		/// Created on the first ShowWindow call and reused, so the addin passed to later calls is
		/// ignored.
		/// </summary>
		private static WalkThroughMain main = null;
		private const int minWidth = 262;
		private const int minHeight = 470;
		private static DTE2 applicationObject;
		private static OpenAccessAddin80 addInInstance;
		private static Window windowToolWindow;
		
		public static void ShowWindow(OpenAccessAddin80 addin)
		{
			if (main == null)
				main = new WalkThroughMain(addin);
			main.Show();			          
		}

		public static void DeInit()
		{
			if (windowToolWindow != null)
			{
				windowToolWindow.Detach();
				windowToolWindow.Close(vsSaveChanges.vsSaveChangesPrompt);
			}
		}
        
        /// <summary>
        /// Writes the static fields, so another instance would replace the addin and DTE that Show
        /// uses.
        /// </summary>
        public WalkThroughMain(OpenAccessAddin80 addin)
        {
			addInInstance = addin;
			applicationObject = addin.ApplicationObject;
        }

        private void Show()
        {
			if (windowToolWindow == null)
			{
				object objTemp = null;
				string assemblylocation = typeof(WalkThroughMain).Assembly.Location;
				windowToolWindow = ((Windows2)applicationObject.Windows).CreateToolWindow2(
					addInInstance.AddInInstance,
					assemblylocation,
					typeof(MegaWizardUserControl).Namespace + "." + typeof(MegaWizardUserControl).Name,
					"Telerik Data Access",
					"{3E82130B-CE5D-4e61-A858-E6963A07FE07}",
					ref objTemp);
			} 

			windowToolWindow.Visible = true;

			try
			{
				// Grows the window to the 262 by 470 minimum when either side is smaller; a COM
				// error while sizing is ignored so the window still opens.
				if (windowToolWindow.Width < minWidth || windowToolWindow.Height < minHeight)
				{
					windowToolWindow.Width = minWidth;
					windowToolWindow.Height = minHeight;
				}
			} 
			catch (System.Runtime.InteropServices.COMException)
			{}

			// The hosted control receives the addin on every Show, not only at creation.
			MegaWizardUserControl window = (MegaWizardUserControl)windowToolWindow.Object;
			window.AddinInstance = addInInstance;
        }        
    }

	internal class WalkThroughModel
	{
		private string contentFileName;
		private DialogSpec filter;
		Dictionary<DialogSpec, List<string>> picLists;
		Dictionary<string, string> content;

		public WalkThroughModel(string fileName)
		{
			this.contentFileName = fileName;
		}

		public DialogSpec Filter
		{
			set
			{
				this.filter = value;
			}
		}

		public List<string> GetPickList()
		{
			TryLoadFile();
			List<string> lst = new List<string>();
			// TryGetValue overwrites lst, so a filter with no entries yields null, not an empty
			// list; an unset Filter acts as MainWindow, the enum default.
			picLists.TryGetValue(filter, out lst);
			return lst;
		}
		
		public string GetContent(string piclistEntry)
		{
			string retVal = "";
			// Needs GetPickList to have run first, since only it fills content; an unknown entry
			// yields null.
			content.TryGetValue(piclistEntry, out retVal);
			return retVal;
		}

		public void StartWizard(string link)
		{
			switch (link)
			{
				case "EnableProject": break;
				case "ReverseMapping": break;
                default: throw new Exception("Cannot start wizard: " + link);			
			}			
		}

		private void TryLoadFile()
		{
			if (picLists != null)
				return;
			
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(contentFileName);
			// The maps are set before parsing, so if an entry throws, later calls keep the partial
			// data and never reload.
			picLists = new Dictionary<DialogSpec, List<string>>();
			content = new Dictionary<string, string>();
			
			XmlNode root = doc["WalkThroughs"];
			foreach (XmlNode child in root.ChildNodes)
			{
				if (child.Name == "WalkThrough")
				{
					// Each WalkThrough needs name, displayname and filter attributes, and its
					// first child's text is the HTML; two MainWindow entries A then B give the
					// pick list A, B, and a repeated name throws in Add.
					string name = child.Attributes["name"].Value;
					string displayname = child.Attributes["displayname"].Value;
					string filter = child.Attributes["filter"].Value;
					DialogSpec spec = ConvertFilter(filter);

					XmlNode childNode = child.ChildNodes[0];
					string html = childNode.InnerText;

					List<string> lst = null;
					if (!picLists.TryGetValue(spec, out lst))
						picLists.Add(spec, lst = new List<string>());

					lst.Add(name);
					content.Add(name, html);
				}
			}
				
		}

		private DialogSpec ConvertFilter(string filter)
		{		
			switch (filter)
			{
				case "MainWindow": return DialogSpec.MainWindow;
				case "ReverseWindow": return DialogSpec.Reverse;
				case "EnableProjectWindow": return DialogSpec.Reverse;
				default: throw new Exception("Walkthrough XML content: Filter not defined: " + filter);				
			}
		}
		
		public enum DialogSpec
		{
			MainWindow,
			EnableProject,
			Reverse
		}
	}
}
