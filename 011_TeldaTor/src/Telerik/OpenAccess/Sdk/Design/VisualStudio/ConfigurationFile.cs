/*
 * Keeps a project and, in Init, reads its configuration file path and stops early when that path
 * is empty.
 */
using System;

namespace Telerik.OpenAccess.Sdk.Design.VisualStudio
{
	class ConfigurationFile
	{
		private Project project;

		public ConfigurationFile(Project project)
		{
			this.project = project;
		}

		internal void Init()
		{
			string filepath = project.GetConfigFile();
			if (filepath.Equals(""))
				return;

		}
	}
}
