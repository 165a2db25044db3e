/*
 * Generates the first-version WCF Data Service for a selected model. The constructor registers the
 * assemblies that the data-access and code-behind projects must reference. The service step then
 * writes the .svc markup, its code-behind and the base class's output in that order. The code-file
 * step adds a keys file to the data-access layer project and a data manager to the code-behind
 * project.
 */
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.DSW
{
	public class Astoria1ServiceGenerationEngine : AstoriaServiceGenerationEngine
	{
		/// <summary>
		/// Only the code-behind project gets the server assembly; the data-access layer project
		/// receives just the client assembly alongside the keys file generated into it.
		/// </summary>
		public Astoria1ServiceGenerationEngine()
		{
			this.DataAccessLayerGacReferences.Add("System.Data.Services.Client.dll");
			this.CodeBehindGacReferences.Add("System.Data.Services.dll");
			this.CodeBehindGacReferences.Add("System.Data.Services.Client.dll");
		}

		#region Service Generation Code

		protected override bool GenerateServiceCore(ServiceGenerationSettings settings)
		{
			// A null file means the markup template produced nothing, and no code-behind can be
			// attached to a missing .svc file, so generation stops here.
			IProjectFile serviceFile = this.GenerateMarkupFile(settings, "Astoria1DataService.svc.tt", settings.ServiceName);
			if (serviceFile == null)
			{
				return false;
			}

			if (!this.GenerateServiceCodeBehindFile(serviceFile, settings, "Astoria1DataService.tt", settings.ServiceName))
			{
				return false;
			}

			// The base step runs only after both generated files exist.
			return base.GenerateServiceCore(settings);
		}

		protected override bool GenerateCodeFiles(ServiceGenerationSettings settings)
		{
			// The && short-circuits, so when the keys file fails the data manager is never
			// generated and false is returned.
			return this.GenerateCodeFile(settings, "Astoria1DataServiceKeys.tt", settings.DataAccessLayerProject, "DataServiceKeys") &&
						 this.GenerateCodeFile(settings, "Astoria1DataManager.tt", settings.CodeBehindProject, "DataManager");
		} 
		#endregion
	}
}
