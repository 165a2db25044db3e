/*
 * Drives the "Update Database from Model" wizard. SetWizardSettings checks its inputs and seeds
 * the shared session with a new ModelSettings instance, the metadata, the project, the worker and
 * the service provider. It then builds the page sequence: setup and summary, preceded by a
 * connection setup page when the model's connection settings do not validate. The pages work on
 * the session's settings. Finish merges changed connection values and the schema update settings
 * back into the model's actual settings. IncludeDDLScriptInProject adds a produced script file to
 * the solution.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Windows;
using Telerik.Data.Dsl.Schema;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.CodeGeneration;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Adhoc;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.VS.Data.Design;
using Utils = Telerik.VS.Data.Design.Utils;

namespace Telerik.Data.Dsl.DslPackage
{
	public class UpdateDatabaseFromModelViewModel : WizardViewModelBase<IContainerView>
	{
		private IList<IViewModelRegistration> viewModelRegistrations;

		private ModelSettings actualSettings;

		public override string Title
		{
			get
			{
				return "Update Database from Model";
			}
		}

		public UpdateDatabaseFromModelViewModel() : base(new WizardView())
		{
		}

		public override IList<IViewModelRegistration> RegisterViews()
		{
			// The list is built once and cached, with the setup page before the summary page.
			if (this.viewModelRegistrations == null)
			{
				this.viewModelRegistrations = new List<IViewModelRegistration>();
				this.viewModelRegistrations.Add(new ViewModelRegistration<UpdateDatabaseSetupViewModel>());
				this.viewModelRegistrations.Add(new ViewModelRegistration<UpdateDatabaseSummaryViewModel>());
			}
			return this.viewModelRegistrations;
		}

		public void SetWizardSettings(EnvDTE.Project project, MetadataContainer metadataContainer, ModelSettings actualSettings, MetadataWorker worker)
		{
			// Each missing argument shows an error and returns before any session data or pages
			// are set up, which leaves the wizard without pages.
			if (actualSettings == null)
			{
				base.ShowError("The model settings are not initialized.");
				return;
			}
			if (metadataContainer == null)
			{
				base.ShowError("Telerik Data Access metadata is not initialized.");
				return;
			}
			if (project == null)
			{
				base.ShowError("The project item is not initialized.");
				return;
			}
			if (worker == null)
			{
				base.ShowError("The metadata worker instance is null");
				return;
			}
			List<IViewModelRegistration> viewModelRegistrations = new List<IViewModelRegistration>();
			// These keys start empty or false, so IncludeDDLScriptInProject does nothing until a
			// non-empty file name is stored under DDLScriptFileName.
			base.Session.SetData<string>("DDLScriptFileName", string.Empty);
			base.Session.SetData<string>("DeploymentProjectName", string.Empty);
			base.Session.SetData<bool>("OpenDDLScriptFile", false);
			this.actualSettings = actualSettings;
			if (this.actualSettings != null)
			{
				// The pages edit this new instance, filled by ApplyModelSettings. actualSettings
				// itself is changed only in Finish.
				ModelSettings modelSetting = new ModelSettings();
				modelSetting.ApplyModelSettings(actualSettings);
				base.Session.SetData<ModelSettings>("ModelSettings", modelSetting);
				IConnectionManager connectionManager = new ConnectionManager(ServiceLocator.ServiceProvider);
				// The connection page enters the list before RegisterViews' pages. A failed check
				// therefore gives the order connection setup, update setup, summary.
				if (!DomainModelHelper.ValidateConnectionSettings(modelSetting, project, connectionManager))
				{
					viewModelRegistrations.Add(new ViewModelRegistration<SetupDatabaseConnectionViewModel>());
				}
			}
			// Works on the caller's metadata container using the actual model's backend
			// configuration. This happens before the container is placed in the session for the
			// pages.
			OpenAccess.Common.UI.DefaultMappingHelper.RecalculateCascadeDelete(metadataContainer, this.actualSettings.BackendConfigurationSettings.BackendConfiguration, worker);
			base.Session.SetData<MetadataContainer>("MetadataContainer", metadataContainer);
			base.Session.SetData<EnvDTE.Project>("Project", project);
			base.Session.SetData<MetadataWorker>("MetadataWorker", worker);
			base.Session.SetData<IServiceProvider>("ServiceProvider", ServiceLocator.ServiceProvider);
			viewModelRegistrations.AddRange(this.RegisterViews());
			base.InitializeViewModelSequence(viewModelRegistrations);
			base.InitializePages();
		}

		public void IncludeDDLScriptInProject()
		{
			EnvDTE.Project project = base.Session.GetData<EnvDTE.Project>("Project");
			string scriptFileName = base.Session.GetData<string>("DDLScriptFileName");
			// Needs both a script file name and a project; without them nothing is added.
			if (!string.IsNullOrEmpty(scriptFileName) && project != null)
			{
				string deploymentProjectName = base.Session.GetData<string>("DeploymentProjectName");
				bool openScriptFile = base.Session.GetData<bool>("OpenDDLScriptFile");
				Telerik.OpenAccess.Common.UI.Utils.AddItemToProject(scriptFileName, project.DTE.Solution, deploymentProjectName, openScriptFile, false);
			}
		}

		public override void Cancel()
		{
			// Each page's Cancel runs first, then the dialog result is set to false and the view
			// is hidden.
			foreach (IPartViewModel partViewModel in base.PartViewModels)
			{
				partViewModel.Cancel();
			}
			base.DialogResult = false;
			base.View.Hide();
		}

		public override void Finish()
		{
			// base.Finish runs first. If DialogResult is false afterwards, nothing is written
			// back.
			base.Finish();
			if (!base.DialogResult)
			{
				return;
			}
			if (this.actualSettings == null)
			{
				return;
			}
			ModelSettings wizardSettings = base.Session.GetData<ModelSettings>("ModelSettings");
			if (wizardSettings != null)
			{
				bool connectionChanged = false;
				string appConfigConnectionString = wizardSettings.AppConfigConnectionString;
				string modelConnectionString = this.actualSettings.AppConfigConnectionString;
				// Each connection value is copied only when the wizard's value is non-empty and
				// differs from the model's. For example, an empty wizard connection string keeps
				// the model's existing one.
				if (!string.IsNullOrEmpty(appConfigConnectionString) && appConfigConnectionString != modelConnectionString)
				{
					this.actualSettings.AppConfigConnectionString = appConfigConnectionString;
					connectionChanged = true;
				}
				string providerName = wizardSettings.BackendConfigurationSettings.BackendConfiguration.ProviderName;
				string modelProviderName = this.actualSettings.BackendConfigurationSettings.BackendConfiguration.ProviderName;
				if (!string.IsNullOrEmpty(providerName) && providerName != modelProviderName)
				{
					this.actualSettings.BackendConfigurationSettings.BackendConfiguration.ProviderName = providerName;
					connectionChanged = true;
				}
				string appConfigConnectionPropertyName = wizardSettings.AppConfigConnectionPropertyName;
				string modelConnectionPropertyName = this.actualSettings.AppConfigConnectionPropertyName;
				if (!string.IsNullOrEmpty(appConfigConnectionPropertyName) && appConfigConnectionPropertyName != modelConnectionPropertyName)
				{
					this.actualSettings.AppConfigConnectionPropertyName = appConfigConnectionPropertyName;
					connectionChanged = true;
				}
				EnvDTE.Project project = base.Session.GetData<EnvDTE.Project>("Project");
				// The config is updated only when at least one of the three values changed and a
				// project is known. The save flag is copied only in that case too.
				if (connectionChanged && project != null)
				{
					this.actualSettings.SaveConnectionStringInAppConfig = wizardSettings.SaveConnectionStringInAppConfig;
					WizardUtils.UpdateConfig(this.actualSettings.BackendConfigurationSettings.BackendConfiguration.ProviderName, this.actualSettings.BackendConfigurationSettings.BackendConfiguration.Backend, this.actualSettings.AppConfigConnectionPropertyName, this.actualSettings.AppConfigConnectionString, this.actualSettings.SaveConnectionStringInAppConfig, project);
				}
				if (this.actualSettings != null)
				{
					// The schema update settings are replaced by a clone of the wizard's on every
					// completed run, whether or not the connection changed.
					this.actualSettings.SchemaUpdateSettings = ModelSettings.Clone<SchemaUpdateSettings>(wizardSettings.SchemaUpdateSettings);
				}
			}
		}
	}
}
