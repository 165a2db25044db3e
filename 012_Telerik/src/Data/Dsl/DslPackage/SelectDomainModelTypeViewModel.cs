/*
 * Runs a wizard page where the user picks how a domain model is generated, choosing between a Code
 * option and a CodeFirstDatabase workflow option, next to an embedded backend settings view model.
 * Initialize reads the wizard title and the session's DomainModelTypeOption and rebuilds the
 * option list with that title. It then initializes the backend part and selects the option that
 * matches the session's workflow. Deactivate and Finish write the chosen workflow back into that
 * session object. Validity comes from the backend part when one exists.
 */
namespace Telerik.Data.Dsl.DslPackage
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using Telerik.OpenAccess.Common.UI;
    using Telerik.OpenAccess.Metadata;
    using Telerik.VS.Data.Design;

    public class SelectDomainModelTypeViewModel : PartViewModel<ISelectDomainModelTypeView>
    {
        /// <summary>
        /// Format string for Title; {0} is the wizard title, so an empty name before Initialize
        /// gives "Select  Model Type" with two spaces.
        /// </summary>
        public const string SelectDomainModelTypeTitle = "Select {0} Model Type";

        /// <summary>
        /// Set from WizardSettings.WizardTitle in Initialize. It fills Title and, lowercased, the
        /// option texts.
        /// </summary>
        private string modelTypeName = string.Empty;
        /// <summary>
        /// DomainModelTypeOption read from the session; this page reads and writes its
        /// ModelGenerationWorkflow.
        /// </summary>
        private DomainModelTypeOption domainModelType;
        private BackendModelViewModel backendModelViewModel;
        /// <summary>
        /// One of the entries in DomainModelTypeOptions, separate from domainModelType above.
        /// </summary>
        private DomainModelTypeOption selectedDomainModelTypeOption;
        private ObservableCollection<DomainModelTypeOption> domainModelTypeOptions;

        public SelectDomainModelTypeViewModel()
            : this(new SelectDomainModelTypeView())
        {
        }

        public SelectDomainModelTypeViewModel(ISelectDomainModelTypeView view)
            : base(view)
        {
            InitializeBackendViewModel();
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        public override string Title
        {
            get
            {
                return string.Format(SelectDomainModelTypeTitle, modelTypeName);
            }
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        public override string ShortName
        {
            get
            {
                return this.Title;
            }
        }

        public BackendModelViewModel BackendModelViewModel
        {
            get
            {
                return this.backendModelViewModel;
            }

            set
            {
                if (this.backendModelViewModel != value)
                {
                    this.backendModelViewModel = value;
                    OnPropertyChanged("BackendModelViewModel");
                }
            }
        }

        public DomainModelTypeOption SelectedDomainModelTypeOption
        {
            get
            {
                return this.selectedDomainModelTypeOption;
            }

            set
            {
                if (this.selectedDomainModelTypeOption != value)
                {
                    this.selectedDomainModelTypeOption = value;
                    this.OnPropertyChanged("SelectedDomainModelTypeOption");
                    // SelectedModelTypeInfo is derived from the selection, so its change is
                    // announced as well.
                    this.OnPropertyChanged("SelectedModelTypeInfo");
                }
            }
        }

        public ObservableCollection<DomainModelTypeOption> DomainModelTypeOptions
        {
            get
            {
                // Built on first read and cached. ResetState drops the cache so the next read
                // rebuilds it with the current modelTypeName.
                if (this.domainModelTypeOptions == null)
                {
                    this.domainModelTypeOptions = GetDomainModelTypeOptions();
                }

                return this.domainModelTypeOptions;
            }
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        public string SelectedModelTypeInfo
        {
            get
            {
                DomainModelTypeOption domainModelTypeOption = this.SelectedDomainModelTypeOption;
                return (domainModelTypeOption != null) ? domainModelTypeOption.OptionDetails : string.Empty;
            }
        }

        public override bool IsDataValid
        {
            get
            {
                // When a backend part exists, its validity is the page's validity and the base
                // value is ignored.
                if (this.BackendModelViewModel != null)
                {
                    return this.BackendModelViewModel.IsDataValid;
                }
                return base.IsDataValid;
            }

            set
            {
                base.IsDataValid = value;
            }
        }

        public override void Deactivate(IStoreDataContainer session)
        {
            if (this.BackendModelViewModel != null)
            {
                this.BackendModelViewModel.Deactivate(session);
            }
            // Writes the chosen workflow into the session's option on every Deactivate, not only
            // on Finish.
            if (this.SelectedDomainModelTypeOption != null && domainModelType != null)
            {
                domainModelType.ModelGenerationWorkflow = this.SelectedDomainModelTypeOption.ModelGenerationWorkflow;
            }
        }

        public override void Finish()
        {
            UpdateSettingsFromView();
        }

        /// <summary>
        /// Selects the option whose workflow matches the session's. If none matches, the previous
        /// selection stays. If the session held no DomainModelTypeOption, the selection is left as is.
        /// </summary>
        internal void UpdateViewFromSettings()
        {
            foreach (DomainModelTypeOption option in DomainModelTypeOptions)
            {
                if (domainModelType != null && option.ModelGenerationWorkflow == domainModelType.ModelGenerationWorkflow)
                {
                    SelectedDomainModelTypeOption = option;
                    break;
                }
            }
            if (this.BackendModelViewModel != null)
            {
                this.BackendModelViewModel.UpdateViewModelFromSettings();
            }
        }

        /// <summary>
        /// Same workflow write-back as Deactivate, after which the backend part copies its view
        /// state into its settings.
        /// </summary>
        internal void UpdateSettingsFromView()
        {
            if (this.SelectedDomainModelTypeOption != null && domainModelType != null)
            {
                domainModelType.ModelGenerationWorkflow = this.SelectedDomainModelTypeOption.ModelGenerationWorkflow;
            }

            if (this.BackendModelViewModel != null)
            {
                this.BackendModelViewModel.UpdateSettingsFromViewModel();
            }
        }

        /// <summary>
        /// Called from the constructor. Because it is internal virtual, an override can supply
        /// another backend model or leave it null, and every member here checks for null.
        /// </summary>
        internal virtual void InitializeBackendViewModel()
        {
            this.BackendModelViewModel = new BackendModelViewModel();
        }

        public override void Initialize(IStoreDataContainer session)
        {
            // A null session returns before ResetState, so the cached options and the current
            // selection are kept.
            if (session == null)
            {
                return;
            }

            ResetState();            
            WizardSettings wizardSettings = session.GetData<WizardSettings>("WizardSettings");
            if (wizardSettings == null)
            {
                ShowError("Wizard settings are null.");
                return;
            }

            // The name must be set before the notifications below and before
            // UpdateViewFromSettings reads DomainModelTypeOptions, so that the rebuilt list is
            // formatted with it.
            this.modelTypeName = wizardSettings.WizardTitle;
            this.OnPropertyChanged("Title");            
            this.OnPropertyChanged("DomainModelTypeOptions");
            // May be null when the session holds none; the workflow is then neither matched nor
            // written back.
            this.domainModelType = session.GetData<DomainModelTypeOption>("DomainModelTypeOption");
            if (this.BackendModelViewModel != null)
            {
                this.BackendModelViewModel.Initialize(session);
            }

            // Runs last, after the backend part is initialized, so the selection and the backend
            // view both reflect the settings just read.
            this.UpdateViewFromSettings();
        }

        /// <summary>
        /// Only the option cache is cleared; the selected option, domainModelType and modelTypeName
        /// keep their values until Initialize overwrites them.
        /// </summary>
        private void ResetState()
        {            
           this.domainModelTypeOptions = null;
        }

        private ObservableCollection<DomainModelTypeOption> GetDomainModelTypeOptions()
        {
            List<ModelGenerationWorkflow> generationWorkflows = new List<ModelGenerationWorkflow>();
            generationWorkflows.Add(ModelGenerationWorkflow.Code);
            generationWorkflows.Add(ModelGenerationWorkflow.CodeFirstDatabase);            
            IEnumerable<DomainModelTypeOption> optionsList = DomainModelTypeOptionFactory.CreateDomainModelTypeOptions(generationWorkflows);

            ObservableCollection<DomainModelTypeOption> domainModelTypeOptions = new ObservableCollection<DomainModelTypeOption>(optionsList);
            if (!string.IsNullOrEmpty(this.modelTypeName))
            {
                foreach (DomainModelTypeOption modelTypeOption in domainModelTypeOptions)
                {
                    // Each option's title and details are format strings whose placeholder gets
                    // the lowercased wizard title; for example, a title "Domain" is inserted as
                    // "domain". When the name is empty, the texts are left unformatted.
                    modelTypeOption.OptionTitle = string.Format(modelTypeOption.OptionTitle, this.modelTypeName.ToLower());
                    modelTypeOption.OptionDetails = string.Format(modelTypeOption.OptionDetails, this.modelTypeName.ToLower());
                }
            }

            return domainModelTypeOptions;
        }
        public override void Validate() 
        {
            // Copies the backend part's result into the base value. Without a backend part the
            // page is marked invalid, and the IsDataValid getter then returns that base value.
            if (this.BackendModelViewModel != null)
            {
                this.BackendModelViewModel.Validate();
                this.IsDataValid = this.BackendModelViewModel.IsDataValid;
            }
            else
            {
                this.IsDataValid = false;
            }
        }
    }
}
