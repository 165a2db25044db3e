/*
 * Shows four naming-rule editors (class, backend field, property and navigation property) as tabs
 * of one wizard page and manages their lifecycle against a shared session store. Initialize resets
 * all state, takes the code language from the project, puts the model's four rule sets into the
 * session, and then selects and activates the first tab. Switching tabs deactivates the outgoing
 * child and activates the incoming one with the stored session. Finish deactivates the current tab
 * once more. Page validity and validation are delegated to every child, and the first invalid
 * child can be brought to the front.
 */
namespace Telerik.Data.Dsl.DslPackage
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using EnvDTE;
    using Telerik.OpenAccess.Common.UI;
    using Telerik.OpenAccess.Metadata;
    using Microsoft.VisualStudio.TextTemplating.VSHost;

    public class DefineNamingRulesViewModel : PartViewModel<IDefineNamingRulesView>
    {
        /// <summary>
        /// Taken from the session's ModelSettings. It is non-null only after Initialize reaches
        /// that point, and UpdateSettingsFromView acts only when it is set.
        /// </summary>
        private ModelNamingSettings modelNamingSettings;
        private TooltipData tooltipData;
        private Dock tabStripPlacement;
        /// <summary>
        /// Session from the last Initialize that had a non-null argument; the tab setter passes it
        /// to Deactivate and Activate. ResetState does not clear it.
        /// </summary>
        private IStoreDataContainer currentSession;
        private ObservableCollection<IPartViewModel> partViewModels;
        private IPartViewModel selectedViewModel;

        /// <summary>
        /// Builds its own DefineNamingRulesView; the other constructor accepts a different
        /// IDefineNamingRulesView.
        /// </summary>
        public DefineNamingRulesViewModel()
            : this(new DefineNamingRulesView())
        {
        }

        public DefineNamingRulesViewModel(IDefineNamingRulesView view)
            : base(view)
        {
            this.ClassNamingRulesViewModel = NamingRulesViewModelFactory.CreateNamingRulesViewModel(NamingRulesType.Class);
            this.FieldNamingRulesViewModel = NamingRulesViewModelFactory.CreateNamingRulesViewModel(NamingRulesType.BackendField);
            this.PropertyNamingRulesViewModel = NamingRulesViewModelFactory.CreateNamingRulesViewModel(NamingRulesType.Property);
            this.NavigationPropertyNamingRulesViewModel = NamingRulesViewModelFactory.CreateNamingRulesNavigationViewModel(NamingRulesType.NavigationProperty);
            // The order of insertion is the tab order, and it decides which child FirstOrDefault
            // picks as the first tab: the class rules.
            this.PartViewModels.Add(this.ClassNamingRulesViewModel);
            this.PartViewModels.Add(this.FieldNamingRulesViewModel);
            this.PartViewModels.Add(this.PropertyNamingRulesViewModel);
            this.PartViewModels.Add(this.NavigationPropertyNamingRulesViewModel);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        public override string SubTitle
        {
            get { return "Specify how class and member names are generated"; }
        }

        public override bool IsPageSkippable
        {
            get
            {
                return true;
            }
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        public override string Title
        {
            get { return "Define Naming Rules"; }
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        public override string ShortName
        {
            get { return "Model Names"; }
        }

        /// <summary>
        /// Null until InitializeTooltips has run.
        /// </summary>
        public override TooltipData TooltipData
        {
            get { return this.tooltipData; }
        }

        /// <summary>
        /// Created lazily on first use, which happens in the constructor, so it is not null
        /// afterwards.
        /// </summary>
        public ObservableCollection<IPartViewModel> PartViewModels
        {
            get
            {
                if (this.partViewModels == null)
                {
                    this.partViewModels = new ObservableCollection<IPartViewModel>();
                }

                return this.partViewModels;
            }
        }
        public IPartViewModel SelectedViewModel
        {
            get
            {
                return this.selectedViewModel;
            }

            set
            {
                // Assigning the child that is already selected does nothing, so that child is not
                // deactivated and reactivated.
                if (this.selectedViewModel != value)
                {
                    // The outgoing child is deactivated before the field changes, and the incoming
                    // one is activated only after the change notification. Setting null, as
                    // ResetState does, only deactivates.
                    if (this.selectedViewModel != null)
                    {
                        this.selectedViewModel.Deactivate(this.currentSession);
                    }

                    this.selectedViewModel = value;
                    this.OnPropertyChanged("SelectedViewModel");                    
                    if (this.selectedViewModel != null)
                    {
                        this.selectedViewModel.Activate(this.currentSession);
                    }                    
                }
            }
        }

        public Dock TabStripPlacement
        {
            get { return this.tabStripPlacement; }
            set
            {
                if (this.tabStripPlacement != value)
                {
                    this.tabStripPlacement = value;
                    this.OnPropertyChanged("TabStripPlacement");
                }
            }
        }

        public NamingRulesViewModel ClassNamingRulesViewModel
        {
            get;
            set;
        }

        public NamingRulesViewModel FieldNamingRulesViewModel
        {
            get;
            set;
        }

        public NamingRulesViewModel PropertyNamingRulesViewModel
        {
            get;
            set;
        }

        public NamingRulesNavigationViewModel NavigationPropertyNamingRulesViewModel
        {
            get;
            set;
        }

        /// <summary>
        /// The getter ignores the value kept by the base class. The page is valid only while every
        /// child reports valid, and an empty list counts as valid. The setter still stores into the
        /// base.
        /// </summary>
        public override bool IsDataValid
        {
            get
            {
                foreach (IPartViewModel viewModel in this.PartViewModels)
                {
                    if (!viewModel.IsDataValid)
                    {
                        return false;
                    }
                }

                return true;
            }

            set
            {
                base.IsDataValid = value;
            }
        }

        public override void Finish()
        {
            this.UpdateSettingsFromView();
        }

        /// <summary>
        /// Copies the four rule references from one settings object to another; if either argument
        /// is null, nothing is copied.
        /// </summary>
        private void CopyNamingRules(ModelNamingSettings fromNamingSettings, ModelNamingSettings toNamingSettings)
        {
            if (fromNamingSettings == null || toNamingSettings == null)
            {
                return;
            }

            toNamingSettings.ClassRules = fromNamingSettings.ClassRules;
            toNamingSettings.FieldRules = fromNamingSettings.FieldRules;
            toNamingSettings.PropertyRules = fromNamingSettings.PropertyRules;
            toNamingSettings.NavigationPropertyRules = fromNamingSettings.NavigationPropertyRules;
        }

        internal void UpdateSettingsFromView()
        {
            // A null value means Initialize never reached its ModelSettings, and then nothing is
            // deactivated.
            ModelNamingSettings namingSettings = this.modelNamingSettings;

            if (namingSettings != null)
            {
                // Finish ends by deactivating the current tab with the stored session, the same
                // call a tab switch makes.
                this.SelectedViewModel.Deactivate(currentSession);
            }
        }

        public override void Initialize(IStoreDataContainer session)
        {
            // Runs before the null check, so a null session still clears the selection and each
            // child's state; currentSession then keeps its previous value.
            this.ResetState();

            if (session == null)
            {
                return;
            }

            this.currentSession = session;  
         
            Project project = session.GetData<EnvDTE.Project>("Project");
            IServiceProvider serviceProvider = session.GetData<IServiceProvider>("ServiceProvider");
            Utils.GetApplicationType(serviceProvider, project);

            // Fallback used when the project or its code model is absent; otherwise the GUID comes
            // from the project's CodeModel.Language.
            string codeLanguageGuid = "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}"; //CSharp by default
            if (project != null && project.CodeModel != null)
            {
                codeLanguageGuid = project.CodeModel.Language;
            }

            // All four editors receive the same language GUID.
            this.ClassNamingRulesViewModel.Language = codeLanguageGuid;
            this.FieldNamingRulesViewModel.Language = codeLanguageGuid;
            this.PropertyNamingRulesViewModel.Language = codeLanguageGuid;
            this.NavigationPropertyNamingRulesViewModel.Language = codeLanguageGuid;

            ModelSettings modelSettings = session.GetData<ModelSettings>("ModelSettings");
            if (modelSettings == null)
            {
                // After this error the page has no selected tab and modelNamingSettings stays
                // null, so a later Finish does nothing.
                ShowError("Model settings are null.");
                return;
            }
            // The rule sets go into the session before the first tab is activated below.
            AddNamingRulesInSession(modelSettings, session);

            modelNamingSettings = modelSettings.NamingSettings;
            // The setter already activates the first child with currentSession, which equals
            // session here; the next line calls Activate on it again.
            this.SelectedViewModel = this.PartViewModels.FirstOrDefault();
            this.SelectedViewModel.Activate(session);
        }
        /// <summary>
        /// Re-entering the page keeps the current tab, or falls back to the first child if none is
        /// selected.
        /// </summary>
        public override void Activate(IStoreDataContainer session)
        {
            if (this.SelectedViewModel == null)
            {
                this.SelectedViewModel = this.PartViewModels.FirstOrDefault();
            }

            this.SelectedViewModel.Activate(session);
        }
        public override void Deactivate(IStoreDataContainer session)
        {
            this.SelectedViewModel.Deactivate(session);
        }

        /// <summary>
        /// Each key is the enum member name produced by ToString; for example,
        /// NamingRulesType.BackendField is stored under "BackendField".
        /// </summary>
        internal void AddNamingRulesInSession(ModelSettings modelSettings, IStoreDataContainer session)
        {
            session.SetData(NamingRulesType.Class.ToString(), modelSettings.NamingSettings.ClassRules);
            session.SetData(NamingRulesType.BackendField.ToString(), modelSettings.NamingSettings.FieldRules);
            session.SetData(NamingRulesType.Property.ToString(), modelSettings.NamingSettings.PropertyRules);
            session.SetData(NamingRulesType.NavigationProperty.ToString(), modelSettings.NamingSettings.NavigationPropertyRules);
        }

        /// <summary>
        /// Validates every child; the page's IsDataValid getter then reads their results.
        /// </summary>
        public override void Validate() 
        {
            foreach (IPartViewModel viewModel in this.PartViewModels)
            {
                viewModel.Validate();
            }
        }

        public override void FocusInvalidChildView()
        {
            // Picks the first invalid child in tab order. Assigning it through the setter switches
            // the tab with the usual deactivate and activate. When every child is valid, the
            // selection stays unchanged.
            IPartViewModel invalidViewModel = this.PartViewModels.FirstOrDefault(x => x.IsDataValid == false);
            if (invalidViewModel != null)
            {
                this.SelectedViewModel = invalidViewModel;
            }
        }

        internal override void InitializeTooltips()
        {
            this.tooltipData = new TooltipData("Model Names", "Enables you to specify various naming settings and rules to be applied on the generated domain model.");
        }

        internal void ResetState()
        {
            // Goes through the setter, so the current child is deactivated with the previous
            // session before the selection clears.
            this.SelectedViewModel = null;
            this.modelNamingSettings = null;
            // These properties have public setters, so any of them may be null here, and each is
            // checked before its state is reset.
            if (this.ClassNamingRulesViewModel != null)
            {
                this.ClassNamingRulesViewModel.ResetState();
            }
            if (this.FieldNamingRulesViewModel != null)
            {
                this.FieldNamingRulesViewModel.ResetState();
            }
            if (this.PropertyNamingRulesViewModel != null)
            {
                this.PropertyNamingRulesViewModel.ResetState();
            }
            if (this.NavigationPropertyNamingRulesViewModel != null)
            {
                this.NavigationPropertyNamingRulesViewModel.ResetState();
            }
        }
    }
}
