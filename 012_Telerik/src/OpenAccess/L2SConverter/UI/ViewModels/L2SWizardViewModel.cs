/*
 * Adapts the shared conversion wizard to LINQ to SQL projects. The overrides supply the steps that
 * ConversionWizardViewModel works with. They check that the project holds .dbml models and build
 * wizard settings. Those settings become conversion settings that name the selected model's views,
 * and the engine runs on them. The overrides also add the converted model's connection string to
 * the project config file and remove the source one. The log goes to a fixed XML file in the
 * project folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;

using L2SConvertEngine = Telerik.OpenAccess.L2SConverter.Engine;
using L2SConvertUI = Telerik.OpenAccess.L2SConverter.UI;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.ExceptionHandling;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.L2SConverter.UI;
using Telerik.OpenAccess.L2SConverter.Engine;
using Telerik.OpenAccess.Tools;

namespace Telerik.OpenAccess.L2SConverter.UI.ViewModels
{
    public class L2SWizardViewModel : ConversionWizardViewModel
    {
        /// <summary>
        /// Extension used to find LINQ to SQL model files among the project's items.
        /// </summary>
        private const string DbmlFileExtension = ".dbml";

        public const string L2SWizardTitle = "LINQ To SQL Conversion Wizard";
        public override string Title
        {
            get
            {
                return L2SWizardTitle;
            }
        }

        /// <summary>
        /// Registers three pages: start, settings and summary, in that order.
        /// </summary>
        public override IList<IViewModelRegistration> RegisterViews()
        {
            var views = new List<IViewModelRegistration>
            {
                new ViewModelRegistration<StartViewModel>(),
                new ViewModelRegistration<SettingsViewModel>(),
                new ViewModelRegistration<SummaryViewModel>()
            };

            return views;
        }

        protected override ILoggerService CreateLoggerService()
        {
            return new L2SLoggerService();
        }

        /// <summary>
        /// Shows an information message and returns false when the project has no .dbml file at
        /// all; any count of one or more passes.
        /// </summary>
        protected override bool CheckForValidDataModels()
        {
            IList<string> dbmlFiles = VisualStudioHelper.Instance.GetProjectFilesFullPathByExtension(DteProject, DbmlFileExtension);

            if (dbmlFiles.Count == 0)
            {
                ExceptionHandlingLayer.Instance.ShowMessage(
                    View as Window,
                    string.Format("Project '{0}' does not contain LINQ to SQL Models.", VisualStudioHelper.Instance.GetProjectName(DteProject)),
                    "Telerik Data Access",
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);

                return false;
            }

            return true;
        }

        protected override WizardSettings BuildWizardSettings()
        {
            L2SWizardSettingsBuilder wizardSettingsBuilder = new L2SWizardSettingsBuilder(this.DteProject, this.DteProjectItem);

            wizardSettingsBuilder.BuildWizardSettings(this.ShowBrowseForProjectFolderDialog);

            return wizardSettingsBuilder.WizardSettings;
        }

        protected override ConversionSettingsBase BuildConversionEngineSettings(WizardSettings wizardSettings)
        {
            // If the selected file is not an L2SUpdateItem, the view list stays empty. Otherwise
            // only tables flagged IsView contribute their names; for example, tables Orders and
            // OrderSummary, where only OrderSummary is a view, give a list with just OrderSummary.
            L2SUpdateItem selectedDbmlCompleteNode = wizardSettings.SelectedFileForConversion as L2SUpdateItem;
            List<string> viewNamesList = new List<string>();

            if (selectedDbmlCompleteNode != null)
            {
                viewNamesList = selectedDbmlCompleteNode.Tables.Where(t => t.IsView).Select(t => t.Name).ToList();
            }

            ConversionSettingsBuilder conversionSettingsBuilder = new ConversionSettingsBuilder();
            // Arguments are, in order: view names, target namespace, the project's output file
            // path, the source .dbml path and the project language.
            conversionSettingsBuilder.BuildConversionSettings(
                viewNamesList,
                wizardSettings.Namespace,
                VisualStudioHelper.Instance.GetProjectOutputFilePath(this.DteProject),
                wizardSettings.SelectedFileForConversion.FullPath,
                wizardSettings.ProjectLanguage);

            return conversionSettingsBuilder.ConversionSettings;
        }

        protected override ConversionResultBase Convert(ConversionSettingsBase conversionSettings)
        {
            // A new engine with its own SchemaParser is built on each call, and it reports through
            // the wizard's logger service.
            ConversionEngineManager converter = new ConversionEngineManager(this.LoggerService, new ConversionEngine(new SchemaParser()));
            return converter.Convert(conversionSettings);
        }

        /// <summary>
        /// Does nothing unless the settings are LINQ to SQL conversion settings with a metadata
        /// worker and a source connection string, and the project has a config file.
        /// </summary>
        protected override void AddConnectionString(ConversionSettingsBase conversionSettings, ConversionResultBase conversionResult)
        {
            var settings = conversionSettings as L2SConverter.Engine.ConversionSettings;

            if (settings == null) return;

            var metadataWorker = (conversionSettings != null ? settings.MetadataWorker : null);

            string configFilePath = VisualStudioHelper.Instance.GetProjectConfigFile(this.DteProject);

            if (metadataWorker != null && metadataWorker.Database.ConnectionString != null && !string.IsNullOrEmpty(configFilePath))
            {
                // The config file is checked out first so that it can be edited.
                VisualStudioHelper.Instance.CheckoutItem(this.DteProject, configFilePath);
                // The new entry takes its name from the converted model's
                // AppConfigConnectionPropertyName and its value from the LINQ to SQL connection
                // string and provider.
                UpdateConfigFileService.AddNewConnectionString(
                    metadataWorker.Database.ConnectionString.L2SConnectionString,
                    conversionResult.ModelSettings.AppConfigConnectionPropertyName,
                    metadataWorker.Database.ConnectionString.Provider);
            }
        }

        protected override void DeleteSourceConnectionString(ConversionSettingsBase conversionSettings)
        {
            var settings = conversionSettings as L2SConverter.Engine.ConversionSettings;

            if (settings == null) return;

            var metadataWorker = (conversionSettings != null ? settings.MetadataWorker : null);

            string configFilePath = VisualStudioHelper.Instance.GetProjectConfigFile(this.DteProject);

            if ((metadataWorker != null) && (metadataWorker.Database.ConnectionString != null) && (!string.IsNullOrEmpty(configFilePath)))
            {
                // The entry key joins the settings object and property names with a dot; for
                // example, Settings and NorthwindConnectionString give
                // Settings.NorthwindConnectionString.
                string statement = metadataWorker.Database.ConnectionString.SettingsObjectName + "." + metadataWorker.Database.ConnectionString.SettingsPropertyName;
                UpdateConfigFileService.DeleteConnectionString(statement);
            }
        }

        protected override string CreateLogFileName()
        {
            string projectDirectory = VisualStudioHelper.Instance.GetProjectDirectory(this.DteProject);
            // The name is fixed, so every conversion in the same project writes to the same log
            // path.
            string logFileName = System.IO.Path.Combine(projectDirectory, "L2SConversionLog.xml");
            return logFileName;
        }
    }
}
