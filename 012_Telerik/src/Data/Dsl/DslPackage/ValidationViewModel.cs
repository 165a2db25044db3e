/*
 * Hosts the validation results model as a dialog page and applies the chosen fixes when the dialog
 * finishes. RegisterViews must run before Initialize or Finish, because both read the child
 * registration it creates. Initialize passes the domain model's bridge and the display mode down
 * to the child. Finish runs the child's apply step inside a modeling-store transaction, with the
 * bridge's event handlers detached for that time, and closes only if the apply step succeeded. A
 * second class in the same file is a package registration attribute that writes and removes a
 * template "Name" value under a fixed key path.
 */
namespace Telerik.Data.Dsl.DslPackage
{
	using System;
	using System.Collections.Generic;
    using Telerik.OpenAccess.Extensibility.Metadata;
    using Telerik.OpenAccess.Common.UI;
    using System.Windows;
    using System.Windows.Input;
    using Telerik.OpenAccess.Metadata;

	public class ValidationViewModel : DialogViewModelBase<IContainerView>
	{
        /// <summary>
        /// Set by RegisterViews; its ViewModelInstance is the child results model that this dialog
        /// drives.
        /// </summary>
        private ViewModelRegistration<ValidationResultsViewModel> childViewModelRegistration;
        private DomainModel domainModel;
		private string finishButtonText;
		private bool displayResolutionActions = false;

        public ValidationViewModel()
			: base(new ValidationView())
		{
		}

		public DomainModel DomainModel
		{
			get { return domainModel;  }
		}

        /// <summary>
        /// Registers the single results page, which also sets up the field that Initialize and
        /// Finish depend on.
        /// </summary>
        public override IList<IViewModelRegistration> RegisterViews()
        {
            IList<IViewModelRegistration> result = new List<IViewModelRegistration>();

            this.childViewModelRegistration = new ViewModelRegistration<ValidationResultsViewModel>();
            result.Add(this.childViewModelRegistration);

            return result;
        }

		public void Initialize(IEnumerable<IValidationDetail> validationDetails, DomainModel domainModel, bool displayResolutionActions)
		{
			this.Initialize(validationDetails, null, domainModel, displayResolutionActions);
		}

		/// <summary>
		/// Sets the finish button text to "Fix Selected" or "Continue", then passes the details to
		/// the child with the model's bridge, or null when there is no domain model.
		/// </summary>
		public void Initialize(IEnumerable<IValidationDetail> validationDetails, IValidationDetail selectedDetail, DomainModel domainModel, bool displayResolutionActions)
		{
			this.domainModel = domainModel;
			this.displayResolutionActions = displayResolutionActions;

			this.SetFinishButtonText(displayResolutionActions ? "Fix Selected" : "Continue");

			ValidationResultsViewModel viewModel = this.childViewModelRegistration.ViewModelInstance;
			if (viewModel != null)
			{
				DslBridge dslBridge = null;

				if (this.domainModel != null)
				{
					dslBridge = this.domainModel.Bridge;				
				}

				viewModel.Initialize(validationDetails, selectedDetail, dslBridge, displayResolutionActions);
			}
		}

		public override void Finish()
		{
			ValidationResultsViewModel viewModel = this.childViewModelRegistration.ViewModelInstance;
			bool shouldFinish = true;

			// Fixes are applied only when the child, the domain model and its bridge all exist;
			// otherwise the dialog finishes directly.
			if (viewModel != null && this.DomainModel != null && this.DomainModel.Bridge != null)
			{
				// Bridge event handlers are detached while the actions change the store and
				// attached again afterwards.
				this.DomainModel.Bridge.RemoveEventHandlers();
				// The transaction is committed even when the apply step returns false; in that
				// case no action has executed.
				using (Microsoft.VisualStudio.Modeling.Transaction t = this.DomainModel.Store.TransactionManager.BeginTransaction())
				{
					shouldFinish = viewModel.ApplySelectedResolutionActions();
					t.Commit();
				}
				this.DomainModel.Bridge.AddEventHandlers();
			}

			// A false result keeps the dialog open so the highlighted invalid action can be
			// corrected.
			if (shouldFinish)
			{
				base.Finish();
			}
		}
		
		private void SetFinishButtonText(string text)
		{
			this.finishButtonText = text;
			this.OnPropertyChanged("FinishButtonText");
		}

		/// <summary>
		/// Gets the View title.
		/// </summary>
		public override string Title
		{
			get { return "Validation"; }
		}

		public override string FinishButtonText
		{
			get { return finishButtonText; }
		}

		/// <summary>
		/// When actions are not displayed, finishing is always allowed; otherwise the base rule
		/// decides.
		/// </summary>
		public override bool CanExecuteFinishAction
		{
			get
			{
				if (!displayResolutionActions)
				{
					return true;
				}
				return base.CanExecuteFinishAction;
			}
		}
	}

    /// <summary>
    /// Can be applied several times to one class, and each use registers one template.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class VsTemplateRegistrationAttribute : Microsoft.VisualStudio.Shell.RegistrationAttribute
    {
        private string templateName;
        private string templateType;
        private string templateLanguage;
        private string templateMainKey = "TelerikOpenAccessORM\\ProjectTemplates";

        /// <summary>
        /// Each argument must be non-empty; an empty string also raises ArgumentNullException.
        /// </summary>
        public VsTemplateRegistrationAttribute(string templateName, string templateLanguage, string templateType)
        {
            if (string.IsNullOrEmpty(templateName))
            {
                throw new ArgumentNullException("templateName");
            }

            if (string.IsNullOrEmpty(templateLanguage))
            {
                throw new ArgumentNullException("templateLanguage");
            }
            
            if (string.IsNullOrEmpty(templateType))
            {
                throw new ArgumentNullException("templateType");
            }

            this.templateName = templateName;
            this.templateLanguage = templateLanguage;
            this.templateType = templateType;
        }

        /// <summary>
        /// Creates the main key, then a subkey for the type and one for the language, and stores
        /// the template name under the name "Name".
        /// </summary>
        public override void Register(RegistrationContext context)
        {
            if (null == context)
                throw new ArgumentNullException("context");

            using (Key projectTemplatesKey = context.CreateKey(this.templateMainKey))
            {
                using (Key templateTypeKey = projectTemplatesKey.CreateSubkey(this.templateType))
                {
                    using (Key languageKey = templateTypeKey.CreateSubkey(this.templateLanguage))
                    {
                        languageKey.SetValue("Name", this.templateName);
                    }
                }
            }
        }

        /// <summary>
        /// Removes only the "Name" value at main key, type and language joined into one path; the
        /// keys themselves are left, and a null context is ignored.
        /// </summary>
        public override void Unregister(RegistrationContext context)
        {
			if (context != null)
			{
                string templateFullPath = System.IO.Path.Combine(this.templateMainKey, this.templateType);
                templateFullPath = System.IO.Path.Combine(templateFullPath, this.templateLanguage);

				context.RemoveValue(templateFullPath, "Name");
			}
        }
    }
}
