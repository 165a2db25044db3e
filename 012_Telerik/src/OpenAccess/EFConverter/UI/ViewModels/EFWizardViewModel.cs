using System.Collections.Generic;
using System.IO;
using System.Windows;

using EnvDTE;
using Telerik.Data.Dsl.DslPackage;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.EFConverter.Engine;
using Telerik.OpenAccess.ExceptionHandling;
using Telerik.OpenAccess.Tools;
using Window = System.Windows.Window;

namespace Telerik.OpenAccess.EFConverter.UI.ViewModels {
	/// <summary>
	/// Represents the EF wizard.
	/// </summary>
    public class EFWizardViewModel : ConversionWizardViewModel {
        /// <summary>
        /// Represents the file extension of an EDMX file.
        /// </summary>
        const string EdmxFileExtension = ".edmx";

        public const string EFWizardTitle = "Entity Framework Conversion Wizard";

        public override string Title {
            get { return EFWizardTitle; }
        }

		/// <summary>
		/// Registers the views.
		/// </summary>
        public override IList<IViewModelRegistration> RegisterViews() {
			var registrations = new List<IViewModelRegistration>() {
				new ViewModelRegistration<StartViewModel>(),
				new ViewModelRegistration<SettingsViewModel>(),
				new ViewModelRegistration<SummaryViewModel>(),
			};
			
			return registrations;
        }

        /// <summary>
        /// Creates the logger service.
        /// </summary>
        /// <returns>A new LoggerService instance.</returns>
        protected override ILoggerService CreateLoggerService() {
            return new EFLoggerService();
        }

        /// <summary>
        /// Check if data models are valid and return a boolean value.
        /// </summary>
        protected override bool CheckForValidDataModels()
        {
            // The project must contain at least one .edmx file, or the wizard stops with a
            // message.
            if (VisualStudioHelper.Instance.GetProjectFilesFullPathByExtension(DteProject, EdmxFileExtension).Count == 0)
            {
                ExceptionHandlingLayer.Instance.ShowMessage(View as Window,
                    string.Format("Project '{0}' does not contain Entity Framework Models.", VisualStudioHelper.Instance.GetProjectName(DteProject)),
                    "Telerik Data Access",
                    MessageBoxButton.OK,
                    MessageBoxImage.Asterisk);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the wizard settings.
        /// </summary>
        /// <returns></returns>
        protected override WizardSettings BuildWizardSettings() {
            var settingsBuilder = new EFWizardSettingsBuilder(DteProject, DteProjectItem);

            // The folder dialog is passed as a callback, so it opens only when the settings pages
            // ask for it.
            settingsBuilder.BuildWizardSettings(ShowBrowseForProjectFolderDialog);

            return settingsBuilder.WizardSettings;
        }

		/// <summary>
		/// Prepares a set of settings for the EF conversion engine.
		/// </summary>
        protected override ConversionSettingsBase BuildConversionEngineSettings(WizardSettings wizardSettings) {
			// prepare the settings
			ConversionSettingsBuilder conversionSettingsBuilder = new ConversionSettingsBuilder();
            // SelectedFileForConversion must be set by now; a null selection throws here and is
            // handled by the catch in Finish.
            conversionSettingsBuilder.BuildConversionSettings(wizardSettings.Namespace, VisualStudioHelper.Instance.GetProjectOutputFilePath(DteProject),
                VisualStudioHelper.Instance.GetProjectFullName(DteProject), wizardSettings.SelectedFileForConversion.FullPath, 
                VisualStudioHelper.Instance.GetProjectConfigFile(DteProject), wizardSettings.ProjectLanguage);
            
            return conversionSettingsBuilder.ConversionSettings;
        }

        /// <summary>
        /// Performs the conversion.
        /// </summary>
        /// <param name="conversionSettings"></param>
        /// <returns></returns>
        protected override ConversionResultBase Convert(ConversionSettingsBase conversionSettings) {
            // prepare the conversion engine
            var conversionEngineManager = new ConversionEngineManager(LoggerService, new ConversionEngine());

            // perform the conversion
            return conversionEngineManager.Convert(conversionSettings);
        }

        /// <summary>
        /// Adds the connection string in the config file.
        /// </summary>
        /// <param name="conversionSettings">The OAConversionSettings.</param>
        /// <param name="conversionResult">The converion result.</param> 
        protected override void AddConnectionString(ConversionSettingsBase conversionSettings, ConversionResultBase conversionResult) {
            var convSettings = conversionSettings as ConversionSettings;            

            // no connection string specified, return
            if (convSettings == null || string.IsNullOrEmpty(convSettings.ConnectionString))
                return;

            string configFile = VisualStudioHelper.Instance.GetProjectConfigFile(DteProject);
            if (!string.IsNullOrEmpty(configFile))
            {
                    // The config file is checked out before it is written, so source control
                    // accepts the change.
                    VisualStudioHelper.Instance.CheckoutItem(DteProject, configFile);
                    UpdateConfigFileService.AddNewConnectionString(convSettings.ConnectionString,
                                   conversionResult.ModelSettings.AppConfigConnectionPropertyName,
                                   convSettings.Provider);

            }
        }

        /// <summary>
        /// Deletes the connection string from the config file.
        /// </summary>
        /// <param name="conversionSettings"></param>
        protected override void DeleteSourceConnectionString(ConversionSettingsBase conversionSettings) {            
            var convSettings = conversionSettings as ConversionSettings;

            if (convSettings == null) {
                return;
            }
            string configFile = VisualStudioHelper.Instance.GetProjectConfigFile(DteProject);

            if (!string.IsNullOrEmpty(configFile))
            {
                    // Unlike AddConnectionString, this does not check out the config file first.
                    UpdateConfigFileService.DeleteConnectionString(convSettings.OriginalConnectionStringName);
            }            
        }

        protected override string CreateLogFileName() {
            // The log is always written to the project directory under a fixed name, so each run
            // overwrites the last log.
            return Path.Combine(VisualStudioHelper.Instance.GetProjectDirectory(DteProject), "EFConversionLog.xml");
        }
	}	
}
