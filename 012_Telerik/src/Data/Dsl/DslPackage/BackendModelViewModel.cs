/*
 * View model for a wizard page where the user picks a data backend, a model name and a model
 * namespace. Initialize resets every property to defaults, then reads the ModelSettings,
 * MetadataContainer, Project and ServiceProvider entries from the session, derives the namespaces,
 * copies the stored settings into the properties and validates them. The same SelectedBackendIndex
 * is used to index both the backend enum array and the display-name collection, which are filled
 * once in the constructor. Deactivate writes the model name and backend string back to the
 * session, and Finish writes the backend, driver, provider, namespace and name into the shared
 * settings objects.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using EnvDTE;
using Microsoft.VisualStudio.TextTemplating.VSHost;
using Microsoft.VisualStudio.TextTemplating.VSHost.ModelingExtension;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Common.UI.Properties;
using Telerik.OpenAccess.Helpers;
using Telerik.OpenAccess.Metadata;
using Telerik.VS.Data.Design;

namespace Telerik.Data.Dsl.DslPackage
{
    public class BackendModelViewModel : PartViewModel<IBackendModelView>
    {
        #region private members

        /// <summary>
        /// Backend enum values, read by SelectedBackendIndex at the same positions as the display
        /// names in availableBackends.
        /// </summary>
        private Backend[] backendKinds;
        /// <summary>
        /// Taken from the session in Initialize and null before that; while either of these two
        /// fields is null, both Update methods do nothing.
        /// </summary>
        private ModelSettings modelSettings;
        private MetadataContainer metadataContainer;
        private int selectedBackendIndex;
        private ObservableCollection<string> availableBackends;
        
        private string modelName;
        private string currentProjectNamespace;
        private string customDefinedNamespace;
        private ModelNamespaceOption modelNamespaceOption;

        /// <summary>
        /// The two validity flags persist between ValidateProperty calls, so re-checking one
        /// property keeps the other's last result when IsDataValid is recomputed.
        /// </summary>
        private bool validModelName;
        private bool validModelNamespace;
        private string errorMessage;
        
        /// <summary>
        /// Language identifier handed to IsValidIdentifier and IsValidNamespace; Initialize sets a
        /// default and replaces it with the project's code-model language when there is one.
        /// </summary>
        private string language;

        private TooltipData tooltipData;
        private TooltipData backendDescription;
        private TooltipData modelNameDescription;
        private TooltipData useProjectNamespaceDescription;
        private TooltipData useCustomDefinedNamespaceDescription;
        private TooltipData customDefinedNamespaceDescription;
        #endregion

        #region constructors

        public BackendModelViewModel()
            : this(new BackendModelView())
        {
        }

        public BackendModelViewModel(IBackendModelView view)
            : base(view)
        {
            // Runs before any Initialize call, so the backend lists already exist when Initialize
            // sets the index to 0.
            this.InitializeBackendLists();
        }

        #endregion

        #region Properites
        public override string Title
        {
            get
            {
                return "Model Settings";
            }
        }

        public override string ShortName
        {
            get
            {
                return "Backend and Model";
            }
        }

        public override TooltipData TooltipData
        {
            get { return this.tooltipData; }
        }

        public int SelectedBackendIndex
        {
            get { return this.selectedBackendIndex; }
            set
            {
                // No range check here; the lookup methods return an empty string or the generic
                // driver when the index is outside the lists.
                if (this.selectedBackendIndex != value)
                {
                    this.selectedBackendIndex = value;
                    this.OnPropertyChanged("SelectedBackendIndex");
                    this.NewBackendSelected();
                }
            }
        }

        private void NewBackendSelected()
        {
            this.GetSelectedBackendKind();
        }

        public ObservableCollection<string> AvailableBackends
        {
            get { return this.availableBackends; }
            set
            {
                if (this.availableBackends != value)
                {
                    this.availableBackends = value;
                    this.OnPropertyChanged("AvailableBackends");
                }
            }
        }

        public string ModelName
        {
            get { return this.modelName; }
            set
            {
                if (this.modelName != value)
                {
                    this.modelName = value;
                    this.OnPropertyChanged("ModelName");
                }
            }
        }

        public string CurrentProjectNamespace
        {
            get { return this.currentProjectNamespace; }
            set
            {
                if (this.currentProjectNamespace != value)
                {
                    this.currentProjectNamespace = value;
                    this.OnPropertyChanged("CurrentProjectNamespace");
                }
            }
        }

        public string CustomDefinedNamespace
        {
            get
            {
                return this.customDefinedNamespace;
            }

            set
            {
                if (this.customDefinedNamespace != value)
                {
                    this.customDefinedNamespace = value;
                    this.OnPropertyChanged("CustomDefinedNamespace");
                }
            }
        }

        public ModelNamespaceOption ModelNamespaceOption
        {
            get
            {
                return this.modelNamespaceOption;
            }

            set
            {
                if (this.modelNamespaceOption != value)
                {
                    this.modelNamespaceOption = value;
                    this.OnPropertyChanged("ModelNamespaceOption");
                    // Also raised for CustomDefinedNamespace because whether that value is valid
                    // depends on the option, so bindings on the custom namespace are notified when
                    // the option changes.
                    this.OnPropertyChanged("CustomDefinedNamespace");
                }
            }
        }

        /// <summary>
        /// Holds the message from the last failing validator; each Validate method clears it first,
        /// and ValidateProperty returns it.
        /// </summary>
        internal string ErrorMessage
        {
            get { return this.errorMessage; }
            set { this.errorMessage = value; }
        }

        public string FreeEditionMessageText
        {
            get { return Telerik.OpenAccess.Common.UI.Properties.Resources.FreeEditionMessage; }
        }
        public TooltipData BackendDescription
        {
            get { return this.backendDescription; }
        }

        public TooltipData ModelNameDescription
        {
            get { return this.modelNameDescription; }
        }

        public TooltipData UseProjectNamespaceDescription
        {
            get { return this.useProjectNamespaceDescription; }
        }

        public TooltipData UseCustomDefinedNamespaceDescription
        {
            get { return this.useCustomDefinedNamespaceDescription; }
        }

        public TooltipData CustomDefinedNamespaceDescription
        {
            get { return this.customDefinedNamespaceDescription; }
        }
        #endregion

        #region public members

        /// <summary>
        /// A null session is ignored. Otherwise the model name is stored (empty if invalid), and a
        /// ModelSettings entry is created in the session if absent. Only the backend string is
        /// written here; the driver, provider and namespace are written only by Finish.
        /// </summary>
        public override void Deactivate(IStoreDataContainer session)
        {
            if (session == null)
            {
                return;
            }

            this.StoreModelNameInSession(session);

            ModelSettings ms = session.GetData<ModelSettings>("ModelSettings");
            if (ms == null)
            {
                ms = new ModelSettings();
                session.SetData("ModelSettings", ms);
            }

            // Becomes an empty string when the selected index lies outside the backend array.
            ms.BackendConfigurationSettings.BackendConfiguration.Backend = this.GetSelectedBackendKind();
        }

        public override void Finish()
        {
            this.UpdateSettingsFromViewModel();
        }

        /// <summary>
        /// Because ValidateModelNamespace clears ErrorMessage before it runs, after this call
        /// ErrorMessage reflects only the namespace check.
        /// </summary>
        public override void Validate()
        {
            this.validModelName = this.ValidateModelName();
            this.validModelNamespace = this.ValidateModelNamespace();
            this.IsDataValid = this.validModelName && this.validModelNamespace;
        }

        /// <summary>
        /// The property name is matched case-insensitively against resource names. Any other name
        /// re-runs no check, but IsDataValid is still recomputed from the stored flags, and an
        /// empty message is returned.
        /// </summary>
        public override string ValidateProperty(string propertyName)
        {
            this.errorMessage = string.Empty;

            if (string.Equals(propertyName, Resources.ModelNamePropertyName, StringComparison.InvariantCultureIgnoreCase))
            {
                this.validModelName = this.ValidateModelName();
            }
            else if (string.Equals(propertyName, Resources.CustomDefinedNamespacePropertyName, StringComparison.InvariantCultureIgnoreCase))
            {
                this.validModelNamespace = this.ValidateModelNamespace();
            }

            this.IsDataValid = this.validModelName && this.validModelNamespace;

            return this.errorMessage;
        }

        /// <summary>
        /// Defaults are set before the session is read, so a null session still leaves a usable
        /// page with index 0 and the default name and namespace.
        /// </summary>
        public override void Initialize(IStoreDataContainer session)
        {
            this.modelSettings = null;
            this.metadataContainer = null;
            this.language = "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}";
            this.CurrentProjectNamespace = string.Empty;
            this.ModelName = Telerik.OpenAccess.Common.UI.Properties.Resources.DefaultModelName;
            this.CustomDefinedNamespace = Telerik.OpenAccess.Common.UI.Properties.Resources.DefaultModelNamespace;
            this.ModelNamespaceOption = ModelNamespaceOption.UseProjectNamespace;
            this.SelectedBackendIndex = 0;

            if (session == null)
            {
                return;
            }

            this.modelSettings = session.GetData<ModelSettings>("ModelSettings");
            this.metadataContainer = session.GetData<MetadataContainer>("MetadataContainer");
            // A missing Project entry is tolerated: the language is kept only if a project and
            // code model exist, and the project is passed on to the namespace helpers.
            Project project = session.GetData<Project>("Project");
            IServiceProvider serviceProvider = session.GetData<IServiceProvider>("ServiceProvider");
            VisualStudioProjectSystem projectType = Telerik.OpenAccess.Common.UI.Utils.GetApplicationType(serviceProvider, project);
            if (project != null && project.CodeModel != null)
            {
                this.language = project.CodeModel.Language;
            }

            // Must be set before UpdateViewModelFromSettings, which compares the container's
            // namespace against it.
            this.CurrentProjectNamespace = ModelNamespaceUtils.GetDefaultNamespace(project);
            // Produces a fresh custom namespace first; UpdateViewModelFromSettings may then
            // overwrite it with the namespace already stored in the container.
            this.InitializeModelNamespace(project, projectType);
            this.UpdateViewModelFromSettings();
            // Runs last so the validity flags and IsDataValid match the values just loaded.
            this.Validate();
        }
        #endregion

        #region Internal Members
        /// <summary>
        /// Copies the stored settings into the bound properties. The backend string is parsed with
        /// Backend.OpenAccess passed as the fallback value, and GetIndexOfBackendKind maps a kind
        /// that is not in the list to index 0.
        /// </summary>
        internal void UpdateViewModelFromSettings()
        {
            ModelSettings modelSettings = this.modelSettings;
            MetadataContainer mc = this.metadataContainer;
            if (modelSettings == null || mc == null)
            {
                return;
            }

            string backendConfigBackend = modelSettings.BackendConfigurationSettings.BackendConfiguration.Backend;
            Backend backendKind = EnumerationHelper.GetEnumValue(backendConfigBackend, Backend.OpenAccess);
            this.SelectedBackendIndex = this.GetIndexOfBackendKind(backendKind);

            // For example, with project namespace "Shop", a container namespace of "Shop" or an
            // empty one selects the project option, while "Shop.Data" becomes the custom namespace
            // with the custom option.
            if (string.IsNullOrEmpty(mc.DefaultNamespace) || mc.DefaultNamespace.Equals(this.CurrentProjectNamespace))
            {
                this.ModelNamespaceOption = ModelNamespaceOption.UseProjectNamespace;
            }
            else
            {
                this.CustomDefinedNamespace = mc.DefaultNamespace;
                this.ModelNamespaceOption = ModelNamespaceOption.UseCustomDefinedNamespace;
            }

            // An empty stored name keeps the default model name set in Initialize.
            if (string.IsNullOrEmpty(mc.Name) == false)
            {
                this.ModelName = mc.Name;
            }
        }

        /// <summary>
        /// Called from Finish. It writes the backend kind, the driver looked up from the display
        /// name, and a provider name derived from the backend and the current provider. The
        /// namespace follows the selected option, and the name is copied last.
        /// </summary>
        internal void UpdateSettingsFromViewModel()
        {
            ModelSettings modelSettings = this.modelSettings;
            MetadataContainer mc = this.metadataContainer;
            if (modelSettings == null || mc == null)
            {
                return;
            }

            string backendKind = this.GetSelectedBackendKind();
            BackendConfiguration config = this.modelSettings.BackendConfigurationSettings.BackendConfiguration;
            config.Backend = backendKind;
            config.Driver = this.GetSelectedBackendDriver();
            // The existing ProviderName is passed along with the backend kind, so the helper sees
            // the current value as well as the newly selected backend.
            config.ProviderName = ConnectionManager.GetProviderNameForBackend(backendKind, config.ProviderName);
        
            if (this.ModelNamespaceOption == ModelNamespaceOption.UseProjectNamespace)
            {
                this.ChangeModelNamespace(this.CurrentProjectNamespace);
            }
            else
            {
                this.ChangeModelNamespace(this.CustomDefinedNamespace);
            }

            mc.Name = this.ModelName;
        }

        /// <summary>
        /// Without an initial catalog the resource default is used as is. With a catalog, the
        /// catalog name is prefixed to that default and made valid for the project type. Either
        /// result is then made unique within the project before it becomes CustomDefinedNamespace.
        /// </summary>
        internal void InitializeModelNamespace([SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This is handled by the Utils methods.")] Project project, VisualStudioProjectSystem projectType)
        {
            if (this.modelSettings == null)
            {
                return;
            }

            string freshModelNamespace;
            if (string.IsNullOrEmpty(this.modelSettings.InitialCatalog))
            {
                freshModelNamespace = Telerik.OpenAccess.Common.UI.Properties.Resources.DefaultModelNamespace;
            }
            else
            {
                string freshModelNamespaceInput = this.modelSettings.InitialCatalog + Telerik.OpenAccess.Common.UI.Properties.Resources.DefaultModelNamespace;
                freshModelNamespace = ModelNamespaceUtils.ConstructValidModelNamespace(freshModelNamespaceInput, Telerik.OpenAccess.Common.UI.Properties.Resources.DefaultModelNamespace, project, projectType);
            }

            Dictionary<string, int> unavailableNamespaces = null;
            this.CustomDefinedNamespace = ModelNamespaceUtils.ConstructUniqueNamespace(freshModelNamespace, unavailableNamespaces, project, projectType);
        }

        /// <summary>
        /// Writes only to the metadata container; the bound namespace properties are left
        /// unchanged.
        /// </summary>
        internal void ChangeModelNamespace(string newNamespace)
        {
            MetadataContainer mc = this.metadataContainer;
            if (mc == null)
            {
                return;
            }

            mc.DefaultNamespace = newNamespace;
        }

        /// <summary>
        /// Rejects an empty or null name first, then a name that is not an identifier in the
        /// current language, and sets the matching message in each case.
        /// </summary>
        internal bool ValidateModelName()
        {
            this.ErrorMessage = string.Empty;

            if (string.IsNullOrEmpty(this.ModelName))
            {
                this.ErrorMessage = Telerik.VS.Data.Design.Properties.Resources.EmptyModelName;
                return false;
            }

            if (!this.ModelName.IsValidIdentifier(language))
            {
                this.ErrorMessage = Telerik.OpenAccess.Common.UI.Properties.Resources.InvalidIdentifierMessage;
                return false;
            }

            return true;
        }

        internal bool ValidateModelNamespace()
        {
            this.ErrorMessage = string.Empty;

            // Only the custom option is checked; the project option always passes because its
            // value comes from the project.
            if (this.ModelNamespaceOption == ModelNamespaceOption.UseCustomDefinedNamespace)
            {
                // Null, empty, or not a valid namespace in the current language all produce the
                // same message.
                if (string.IsNullOrEmpty(this.CustomDefinedNamespace) || !this.CustomDefinedNamespace.IsValidNamespace(language))
                {
                    this.ErrorMessage = Telerik.VS.Data.Design.Properties.Resources.InvalidModelNamespace;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// An invalid name is stored as an empty string rather than left out, so the "ModelName"
        /// entry is always set. As a side effect, ErrorMessage is overwritten by the name check.
        /// </summary>
        internal void StoreModelNameInSession(IStoreDataContainer session)
        {
            bool ret = this.ValidateModelName();
            if (ret)
            {
                session.SetData<string>("ModelName", this.ModelName);
            }
            else
            {
                session.SetData<string>("ModelName", string.Empty);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Until this runs, TooltipData and the five description properties return null.
        /// </summary>
        internal override void InitializeTooltips()
        {
            this.tooltipData = new TooltipData("Backend and Model", "Specifies the model name and the model namespace of the domain model.");
            this.backendDescription = new TooltipData("Backend", "The current backend.");
            this.modelNameDescription = new TooltipData("Model Name", "Specifies the name of your model (the name of your context class).");
            this.useProjectNamespaceDescription = new TooltipData("Use Project Namespace", "Specifies the namespace of the entities using the default project's namespace.");
            this.useCustomDefinedNamespaceDescription = new TooltipData("Use Custom Defined", "Specifies the namespace of the entities using the custom defined.");
            this.customDefinedNamespaceDescription = new TooltipData("Custom Defined Namespace", "Specifies custom namespace namespace for the domain model entities");
        }

        /// <summary>
        /// The helper fills the display names and the enum values through out parameters; the names
        /// are wrapped in an ObservableCollection through the notifying setter.
        /// </summary>
        private void InitializeBackendLists()
        {
            string[] strs;
            BackendUtils.GetBackendLists(out strs, out this.backendKinds);
            this.AvailableBackends = new ObservableCollection<string>(strs);
        }

        /// <summary>
        /// Returns the enum name of the selected backend, or an empty string when the array is null
        /// or the index is negative or past its end.
        /// </summary>
        private string GetSelectedBackendKind()
        {
            if (this.backendKinds != null && this.SelectedBackendIndex < this.backendKinds.Length && this.SelectedBackendIndex >= 0)
            {
                return this.backendKinds[this.SelectedBackendIndex].ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Looks up the driver by the selected display name, falling back to "genericADO2" when the
        /// index is out of range or the lookup returns null.
        /// </summary>
        private string GetSelectedBackendDriver()
        {
            string driver = "genericADO2";
            if (this.availableBackends != null && this.SelectedBackendIndex < this.availableBackends.Count && this.SelectedBackendIndex >= 0)
            {
                string friendlyName = this.availableBackends[this.SelectedBackendIndex];
                driver = BackendDefs.GetDriver(friendlyName) ?? "genericADO2";
            }

            return driver;
        }
       
        /// <summary>
        /// Linear search that returns the first matching position; a null array or a kind that is
        /// not listed yields 0, so the first backend is selected.
        /// </summary>
        private int GetIndexOfBackendKind(Backend backend)
        {
            if (this.backendKinds != null)
            {
                for (int i = 0; i < this.backendKinds.Length; i++)
                {
                    if (this.backendKinds[i] == backend)
                    {
                        return i;
                    }
                }
            }

            return 0;
        }

        #endregion
    }
}
