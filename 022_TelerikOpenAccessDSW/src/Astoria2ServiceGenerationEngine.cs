/*
 * Generates the second-version WCF Data Service and is marked obsolete in favour of the
 * third-version engine. Before running, it checks that two machine-level environment variables
 * selecting version 2.0 of the data service code generator are set, and it writes them itself when
 * they are missing. Settings are rejected unless the code-behind project targets framework 4 or
 * later. Generation writes only the .svc markup and its code-behind before deferring to the base
 * class, since this engine adds no separate code files.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.DSW
{
	[Obsolete("Use Astoria3ServiceGenerationEngine instead!")]
	public class Astoria2ServiceGenerationEngine : AstoriaServiceGenerationEngine
	{
		public Astoria2ServiceGenerationEngine()
		{
			this.CodeBehindGacReferences.Add("Telerik.OpenAccess.DataServices.dll");
			this.CodeBehindGacReferences.Add("System.Data.Services.dll");
			this.CodeBehindGacReferences.Add("System.Data.Services.Client.dll");
		}

		/// <summary>
		/// When the protocol cannot be configured, the single error is returned at once and the
		/// base prerequisite checks are skipped.
		/// </summary>
		public override IEnumerable<string> CheckPrerequisites(IWorkflowStateService stateService)
		{
			if (!this.TryConfigureODataProtocolToUseVersion2())
			{
				return new List<string>() { ErrorMessages.ODataProtocolNotConfiguredToUseVersion2 };
			}

			return base.CheckPrerequisites(stateService);
		}

		#region Astoria2ServiceGenerationEngine specific

		/// <summary>
		/// Returns true without writing anything when both "dscodegen_usedsc" and
		/// "dscodegen_version" already hold any non-empty value in the current process.
		/// </summary>
		protected bool TryConfigureODataProtocolToUseVersion2()
		{ 
			bool v2ProtocolOverriden = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("dscodegen_usedsc"));
			bool v2ProtocolVersion = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("dscodegen_version"));
			if (v2ProtocolOverriden && v2ProtocolVersion)
			{
				return true;
			}

			// Writing at machine scope can throw, for example when the process lacks rights to
			// change machine-wide variables; the catch turns any such exception into false.
			try
			{
				Environment.SetEnvironmentVariable("dscodegen_usedsc", "1", EnvironmentVariableTarget.Machine);
				Environment.SetEnvironmentVariable("dscodegen_version", "2.0", EnvironmentVariableTarget.Machine);
				return true;
			}
			catch
			{
				return false;
			}
		}

		#endregion

		protected override void CheckSettings(ServiceGenerationSettings settings)
		{
			// The framework check runs before the base checks, so an older project fails with the
			// version-specific message even if other settings are also wrong.
			if (settings.CodeBehindProject.TargetFrameworkVersion < FrameworkVersion.Version4)
			{
				throw new InvalidOperationException(string.Format(ErrorMessages.InvalidFrameworkVersionForVersionFormat, "2"));
			}

			base.CheckSettings(settings);
		}

		#region Service Generation Code

		/// <summary>
		/// Returning true keeps the generation pipeline going while producing no extra code files
		/// for this protocol version.
		/// </summary>
		protected override bool GenerateCodeFiles(ServiceGenerationSettings settings)
		{
			return true;
		}

		protected override bool GenerateServiceCore(ServiceGenerationSettings settings)
		{
			IProjectFile serviceFile = this.GenerateMarkupFile(settings, "Astoria2DataService.svc.tt", settings.ServiceName);
			if (serviceFile == null)
			{
				return false;
			}

			if (!this.GenerateServiceCodeBehindFile(serviceFile, settings, "Astoria2DataService.tt", settings.ServiceName))
			{
				return false;
			}

			return base.GenerateServiceCore(settings);
		} 
		#endregion
	}
}
