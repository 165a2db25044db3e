/*
 * Hosts a settings dialog of six pages, registered in a fixed order: backend model, naming rules,
 * relational naming, advanced options, backend configuration and update schema settings.
 * SetDialogSettings must run before the dialog is used. It rejects any null input with an error
 * message, stores the inputs in the shared Session under string keys, and then builds the pages.
 * When the user finishes, the base Finish runs first. A DataAnnotations assembly reference is then
 * added to the project if the session flag "GenerateDataAnnotationAttributes" is true.
 */
using EnvDTE;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Common.UI.OpenAccessPages;
using Telerik.OpenAccess.Common.UI.Validators;
using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// The fixed title and the 970×740 dialog size are supplied through overrides; the Finish
    /// action is always allowed.
    /// </summary>
    public class ModelSettingsDialogViewModel : DialogViewModelBase<IContainerView>
    {
        #region Private fields

        private const string DataAnnotationsAssembly = "System.ComponentModel.DataAnnotations";

        #endregion //Private fields

        #region Constructors



        #endregion //Constructors

        #region Overrides

        public override string Title
        {
            get
            {
                return "Model Settings";
            }
        }

        public override int DialogWidth
        {
            get
            {
                return 970;
            }
        }

        public override int DialogHeight
        {
            get
            {
                return 740;
            }
        }

        public override bool CanExecuteFinishAction
        {
            get { return true; }
        }


        public ModelSettingsDialogViewModel() : this(new ModelSettingsDialogView()) { }

        public ModelSettingsDialogViewModel(IContainerView view)
            : base(view) { }

        /// <summary>
        /// The list order is the page order. The naming-rules page has its tab strip placed at the
        /// top, through the instance that the registration creates.
        /// </summary>
        public override IList<IViewModelRegistration> RegisterViews()
        {
            var viewModels = new List<IViewModelRegistration>();
            var backendModelViewModel = new ViewModelRegistration<BackendModelViewModel>();
            viewModels.Add(backendModelViewModel);
            var definedRules = new ViewModelRegistration<DefineNamingRulesViewModel>();
            viewModels.Add(definedRules);
            definedRules.ViewModelInstance.TabStripPlacement = Dock.Top;
            var relationalSettings = new ViewModelRegistration<RelationalNamingSettingsViewModel>();
            viewModels.Add(relationalSettings);
            var advancedOptions = new ViewModelRegistration<AdvancedOptionsViewModel>();
            viewModels.Add(advancedOptions);
            var backendConfiguration = new ViewModelRegistration<BackendConfigurationViewModel>();
            viewModels.Add(backendConfiguration);
            var updateSchemaSettings = new ViewModelRegistration<UpdateSchemaSettingsViewModel>();
            viewModels.Add(updateSchemaSettings);
            return viewModels;
        }

        /// <summary>
        /// Each argument is checked in turn. The first null one shows its own message and stops, so
        /// Session is left unchanged and pages are not initialized.
        /// </summary>
        public void SetDialogSettings(ModelSettings modelSettings,
                MetadataContainer metadataContainer,
                Project project,
                WizardSettings wizardSettings)
        {
            if (modelSettings == null)
            {
                ShowError("The model settings are not initialized.");
                return;
            }

            if (metadataContainer == null)
            {
                ShowError("Telerik Data Access metadata is not initialized.");
                return;
            }

            if (project == null)
            {
                ShowError("The project item is not initialized.");
                return;
            }

            if (wizardSettings == null)
            {
                ShowError("The wizard settings are not initialized.");
                return;
            }

            // The values are stored before InitializePages runs. "Project" is the key
            // AddDataAnnotationsAssemblyIfNeeded later reads.
            Session.SetData("ModelSettings", modelSettings);
            Session.SetData("MetadataContainer", metadataContainer);
            Session.SetData("Project", project);
            // The active document path is worked out from the project here, once, and stored with
            // the other inputs.
            var activeDocumentPath = Telerik.VS.Data.Design.UpdateDatabaseUtils.GetActiveDocumentFileName(project);
            Session.SetData("ActiveDocumentPath", activeDocumentPath);
            Session.SetData("WizardSettings", wizardSettings);
            InitializePages();
        }

        /// <summary>
        /// base.Finish runs first, so the reference is added after the base finish logic has
        /// completed; the flag is read after that step.
        /// </summary>
        public override void Finish()
        {
            base.Finish();
            AddDataAnnotationsAssemblyIfNeeded(Session);
        }

        /// <summary>
        /// Static and taking any IStoreDataContainer, so other dialogs sharing the same session
        /// keys can reuse it. Without a "Project" entry it does nothing.
        /// </summary>
        internal static void AddDataAnnotationsAssemblyIfNeeded(IStoreDataContainer session)
        {
            var project = session.GetData<Project>("Project");

            if (project != null)
            {
                // The reference is added only when the session holds true under
                // "GenerateDataAnnotationAttributes".
                var shouldAddAssembly = session.GetData<bool>("GenerateDataAnnotationAttributes");

                if (shouldAddAssembly)
                {
                    Utils.AddReference(project, DataAnnotationsAssembly);
                }
            }
        }
        #endregion
    }
}
