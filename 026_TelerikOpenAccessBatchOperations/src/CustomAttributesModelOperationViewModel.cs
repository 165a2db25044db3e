/*
 * Backs a batch-operation panel that either adds a custom attribute, typed as text and parsed by a
 * CustomAttributeCreatorManager, or removes an existing one, chosen from a list or all at once.
 * The user's choices reach the ICustomAttributeModelOperation in ModelOperation through
 * UpdateResolutionActionSettings, which the IDataErrorInfo indexer calls during validation.
 * Initialize must be given a session before the remove list can be filled, and NotifyClosing marks
 * the panel closed so the next Initialize resets it. Subclasses supply the parse options and the
 * list of removable attributes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Common.UI.ViewModels.CustomAttributesDialog;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Common.UI.Views.CustomAttributes;
using System.Collections.ObjectModel;
namespace Telerik.OpenAccess.BatchOperationsDialog
{
    class CustomAttributesModelOperationViewModel : ViewModelBase<CustomAttributeModelOperationView>, IResolutionActionViewModel, IResolutionActionUI, IDataErrorInfo, IFilteredViewModel
    {
        #region Overrides

        /// <summary>
        /// Entering remove mode rebuilds the removal list first. Leaving it re-raises AttributeText
        /// so the bound text box refreshes. The base notification is raised after both.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            if (propertyName == "RemoveActionButtonIsChecked" && this.RemoveActionButtonIsChecked)
            {
                this.SetAttributesToBeDeleted();
            }
            if (propertyName == "RemoveActionButtonIsChecked" && !this.RemoveActionButtonIsChecked)
            {
                this.OnPropertyChanged("AttributeText");
            }
            base.OnPropertyChanged(propertyName);
        }

        #endregion
        #region Properties

        /// <summary>
        /// The text, autocomplete, count and validity members forward to this manager, so it must
        /// be non-null before they are read. Only InvalidateInformation checks it for null.
        /// </summary>
        public CustomAttributeCreatorManager AttributesCreatorManager { get; set; }
        /// <summary>
        /// Assigned by Initialize. Subclasses read the metadata container from it under the
        /// "MetadataContainer" key.
        /// </summary>
        protected Metadata.IStoreDataContainer Session { get; set; }
        public string AttributeText
        {
            get { return this.AttributesCreatorManager.AttributeText; }
            set { this.AttributesCreatorManager.AttributeText = value; }
        }

        private bool addActionButtonIsChecked;
        public bool AddActionButtonIsChecked
        {
            get { return this.addActionButtonIsChecked; }
            set
            {
                this.addActionButtonIsChecked = value;
                this.OnPropertyChanged("AddActionButtonIsChecked");
            }
        }

        private bool removeActionButtonIsChecked;
        public bool RemoveActionButtonIsChecked
        {
            get { return this.removeActionButtonIsChecked; }
            set
            {
                this.removeActionButtonIsChecked = value;
                this.OnPropertyChanged("RemoveActionButtonIsChecked");
            }
        }

        /// <summary>
        /// Add mode depends only on the add button's state. If both buttons are unchecked, the
        /// panel reads as remove mode until EnsureCorrectResumeState corrects it.
        /// </summary>
        public bool IsInAddMode { get { return this.AddActionButtonIsChecked; } }

        /// <summary>
        /// Always empty; errors are reported per column through the indexer and ErrorMessage
        /// instead.
        /// </summary>
        public string Error
        {
            get { return string.Empty; }
        }

        public string AutoCompleteState
        {
            get { return this.AttributesCreatorManager.AutoCompleteState; }
            set { this.AttributesCreatorManager.AutoCompleteState = value; }
        }

        public int? FilteredCount
        {
            get { return this.AttributesCreatorManager.FilteredCount; }
            set { this.AttributesCreatorManager.FilteredCount = value; }
        }

        /// <summary>
        /// In add mode, validity comes from the parsed attribute text. In remove mode, either a
        /// selected attribute or the remove-all flag is enough.
        /// </summary>
        public bool IsDataValid
        {
            get
            {
                if (this.IsInAddMode)
                {
                    return this.AttributesCreatorManager.IsDataValid;
                }
                else
                {
                    return this.SelectedToBeDeleted != null || this.RemoveAll;
                }
            }
        }

        public string ErrorMessage
        {
            get
            {
                if (this.IsInAddMode)
                {
                    return this.AttributesCreatorManager.ErrorMessage;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public bool IsSelectionComboEnabled { get { return !this.RemoveAll; } }

        public MetaCustomAttribute SelectedToBeDeleted { get; set; }
        /// <summary>
        /// One observable instance is kept for the view to bind to. The setter copies items into it
        /// instead of replacing it, and a null value simply empties it.
        /// </summary>
        private ObservableCollection<MetaCustomAttribute> attributesToBeDeleted = new ObservableCollection<MetaCustomAttribute>();
        public IList<MetaCustomAttribute> AttributesToBeDeleted
        {
            get { return attributesToBeDeleted; }
            set
            {
                attributesToBeDeleted.Clear();
                if (value != null)
                {
                    foreach (MetaCustomAttribute attr in value)
                    {
                        attributesToBeDeleted.Add(attr);
                    }
                }

                this.OnPropertyChanged("AttributesToBeDeleted");
            }
        }

        private IEnumerable<string> autoCompleteList;
        public IEnumerable<string> AutoCompleteList
        {
            // The list is recomputed from the subclass options on every read. A value given to the
            // setter is therefore replaced on the next read, unless the options name neither
            // target, in which case the last stored list is returned.
            get
            {
                AttributeParseOptions options = this.GetAttributeOptions();
                if (options.AppliedOverClass)
                {
                    this.autoCompleteList = this.AttributesCreatorManager.ClassAutoComplete;
                }
                else if (options.AppliedOverProperty)
                {
                    this.autoCompleteList = this.AttributesCreatorManager.PropertyAutoComplete;
                }
                return this.autoCompleteList;
            }
            set
            {
                this.autoCompleteList = value;
                this.OnPropertyChanged("AutoCompleteList");
            }
        }

        /// <summary>
        /// Starts true so that the first Initialize performs a full reset.
        /// </summary>
        private bool wasClosed = true;

        private bool removeAll;
        public bool RemoveAll
        {
            get { return this.removeAll; }
            set
            {
                // Only a real change propagates. It notifies the combo's enabled state and pushes
                // the flag to ModelOperation, so ModelOperation must already be assigned whenever
                // the value actually changes.
                if (value != this.removeAll)
                {
                    this.removeAll = value;
                    this.OnPropertyChanged("RemoveAll");
                    this.OnPropertyChanged("IsSelectionComboEnabled");
                    this.OnPropertyChanged("SelectedToBeDeleted");
                    this.ModelOperation.RemoveAll = this.RemoveAll;
                }
            }
        }

        internal ICustomAttributeModelOperation ModelOperation { get; set; }

        #region IResolutionActionViewModel Members

        IView IResolutionActionViewModel.View
        {
            get { return this.View; }
        }

        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// Data-binding validation calls this for each bound column, and the column name is
        /// ignored. Every call first pushes the current choices into ModelOperation, which keeps
        /// the operation in step with the form.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                this.UpdateResolutionActionSettings();
                return this.ErrorMessage;
            }
        }

        #endregion

        #endregion
        #region Constructors

        /// <summary>
        /// Subscribing before RestartState means resetting AttributeText is relayed to the view
        /// through InternalViewModel_PropertyChanged.
        /// </summary>
        public CustomAttributesModelOperationViewModel(CustomAttributeCreatorManager internalViewModel)
            : base(new CustomAttributeModelOperationView())
        {
            this.AttributesCreatorManager = internalViewModel;
            this.AttributesCreatorManager.PropertyChanged += this.InternalViewModel_PropertyChanged;
            this.RestartState();
        }

        public CustomAttributesModelOperationViewModel()
            : this(new CustomAttributeCreatorManager())
        {
        }

        #endregion
        #region Methods

        /// <summary>
        /// On first use or after a close, the manager is reinitialized, the mode is reset to add
        /// and the remove list is rebuilt. Otherwise the user's input is kept and only the text is
        /// re-announced to the view.
        /// </summary>
        public void Initialize(Metadata.IStoreDataContainer session)
        {
            this.Session = session;
            if (this.wasClosed)
            {
                this.wasClosed = false;
                this.AttributesCreatorManager.Initialize(session);
                this.RestartState();
                this.SetAttributesToBeDeleted();
            }
            else
            {
                this.OnPropertyChanged("AttributeText");
            }
            this.EnsureCorrectResumeState();
        }

        /// <summary>
        /// After an operation runs in remove mode, the list is rebuilt from the session so that it
        /// reflects the updated metadata.
        /// </summary>
        public void PostExecutionAction()
        {
            if (!this.IsInAddMode)
            {
                this.SetAttributesToBeDeleted();
            }
        }

        /// <summary>
        /// In add mode, the current text is parsed with the subclass options, and the resulting
        /// attribute and its AllowMultiple flag are copied to the operation. In remove mode, only
        /// the selected attribute's name and namespace are copied, or nulls when nothing is
        /// selected. Nothing is copied until ModelOperation is assigned.
        /// </summary>
        public void UpdateResolutionActionSettings()
        {
            if (this.ModelOperation != null)
            {
                if (this.IsInAddMode)
                {
                    AttributeParseOptions options = this.GetAttributeOptions();
                    this.AttributesCreatorManager.ParseAttribute(options);
                    this.ModelOperation.AllowMultiple = this.AttributesCreatorManager.DoesCurrentAttributeAllowMultiple();
                    this.ModelOperation.CustomAttribute = this.AttributesCreatorManager.CustomAttribute;
                    this.ModelOperation.IsInAddMode = true;
                }
                else
                {
                    this.ModelOperation.ToBeDeletedName = this.SelectedToBeDeleted != null ? this.SelectedToBeDeleted.Name : null;
                    this.ModelOperation.ToBeDeletedNamespace = this.SelectedToBeDeleted != null ? this.SelectedToBeDeleted.Namespace : null;
                    this.ModelOperation.IsInAddMode = false;
                }
            }
        }

        /// <summary>
        /// Marks the panel closed so the next Initialize starts fresh, then releases the manager's
        /// cached data.
        /// </summary>
        public void NotifyClosing()
        {
            this.wasClosed = true;
            this.InvalidateInformation();
        }

        public void InvalidateInformation()
        {
            if (this.AttributesCreatorManager != null)
            {
                this.AttributesCreatorManager.InvalidateInformation();
            }
            // Generation 2 is the oldest generation, so this collects all generations.
            System.GC.Collect(2);
        }

        /// <summary>
        /// The base version leaves the list unchanged; subclasses fill it from the session
        /// metadata.
        /// </summary>
        protected virtual void SetAttributesToBeDeleted()
        {
        }

        private void InternalViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to either autocomplete source are reported as the single AutoCompleteList
            // property. Every other change is re-raised under its own name, so bindings on
            // forwarded properties such as AttributeText update.
            if (e.PropertyName == "ClassAutoComplete" || e.PropertyName == "PropertyAutoComplete")
            {
                this.OnPropertyChanged("AutoCompleteList");
            }
            else
            {
                this.OnPropertyChanged(e.PropertyName);
            }
        }

        /// <summary>
        /// Setting RemoveActionButtonIsChecked to false re-raises AttributeText through
        /// OnPropertyChanged. RemoveAll stays unchanged when it is already false, so ModelOperation
        /// is not touched in that case.
        /// </summary>
        private void RestartState()
        {
            this.AddActionButtonIsChecked = true;
            this.RemoveActionButtonIsChecked = false;
            this.RemoveAll = false;
            this.AttributeText = string.Empty;
        }

        /// <summary>
        /// If neither mode is checked, add mode is chosen so the panel never resumes with no mode
        /// selected.
        /// </summary>
        private void EnsureCorrectResumeState()
        {
            if (!this.AddActionButtonIsChecked && !this.RemoveActionButtonIsChecked)
            {
                this.AddActionButtonIsChecked = true;
                this.OnPropertyChanged("AttributeText");
            }
        }

        /// <summary>
        /// The base options skip target validation; subclasses turn it on and choose either class
        /// or property as the target.
        /// </summary>
        protected virtual AttributeParseOptions GetAttributeOptions()
        {
            return new AttributeParseOptions()
            {
                ValidateAttributeTarget = false
            };
        }

        #endregion
    }
}
