/*
 * Config check that compares the project's references with those recorded in its configuration. It
 * holds an XML node and an untyped list for that data, which this class only stores.
 */
using System.Collections;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using VSLangProj;
using System.Windows.Forms;
using System.Xml;
using Telerik.OpenAccess.Sdk.Design.CheckSettings;
using Telerik.OpenAccess.Sdk.Design.VisualStudio;

namespace Telerik.OpenAccess.Sdk.Design.CheckSettings
{
	public class ProjectReferenceValidator : ProjectValidator
	{
		/// <summary>
		/// Both fields stay null until they are assigned through their properties.
		/// </summary>
		private XmlNode projectReferencesNode;
		private ArrayList projectReferencesData;

		public ProjectReferenceValidator(ILogger logger, CheckDel checkdel, FixDel fixdel, IProject project) : base("Project Config Reference", logger, checkdel, fixdel, project, true)
		{
			Description = "This validator checks whether the project references and the config references are in sync.";
		}

        public ProjectReferenceValidator()
            :base("Project Config Reference")
		{

		}

		public System.Xml.XmlNode ProjectReferencesNode
		{
			get { return projectReferencesNode;}
			set { projectReferencesNode = value;}
		}
		public System.Collections.ArrayList ProjectReferencesData
		{
			get { return projectReferencesData;}
			set { projectReferencesData = value;}
		}
	}
}
