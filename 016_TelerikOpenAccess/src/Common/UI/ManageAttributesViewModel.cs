/*
 * The single page of the attributes dialog, editing a working copy of the custom attributes of the
 * item stored in the session under "SelectedMembers". Initialize clones the item's attributes into
 * an observable list. AddCommand appends a clone of the attribute parsed from AttributeText by
 * CustomAttributeCreatorManager, and DeleteCommand removes an entry. Finish writes the working
 * list back to the item, while Cancel leaves the item untouched. Text, autocomplete state and
 * filtered count are stored on the manager, and its change notifications are raised again from
 * this view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Telerik.OpenAccess.Common.UI.ViewModels.CustomAttributesDialog;
using Telerik.OpenAccess.Metadata;
namespace Telerik.OpenAccess.Common.UI
{
    internal class ManageAttributesViewModel : PartViewModel<IView>, IFilteredViewModel
    {
        public const string MANAGEATTRIBUTES_TITLE = "Attributes Editor";
        private IStoreDataContainer session;
        private ObservableCollection<MetaCustomAttribute> customAttributes;
        private ICommand addCommand;
        private ICommand deleteComamnd;

        private IEnumerable<string> autoCompleteList;

        public ICustomAttributable CurrentAttributableItem { get; set; }

        public CustomAttributeCreatorManager AttributesCreatorManager { get; set; }

        public string AttributeText
        {
            get
            {
                return this.AttributesCreatorManager.AttributeText;
            }
            set
            {
                this.AttributesCreatorManager.AttributeText = value;
            }
        }

        public string AutoCompleteState
        {
            get
            {
                return this.AttributesCreatorManager.AutoCompleteState;
            }
            set
            {
                this.AttributesCreatorManager.AutoCompleteState = value;
            }
        }

        public int? FilteredCount
        {
            get
            {
                return AttributesCreatorManager.FilteredCount;
            }
            set
            {
                AttributesCreatorManager.FilteredCount = value;
            }
        }


        public IEnumerable<string> AutoCompleteList
        {
            get
            {
                // Each read replaces the cached list with the manager's class or property list,
                // depending on the item's kind. For any other item it returns whatever was last
                // assigned.
                if (this.CurrentAttributableItem is MetaPersistentType)
                {
                    autoCompleteList = AttributesCreatorManager.ClassAutoComplete;
                }
                else if (this.CurrentAttributableItem is MetaMember)
                {
                    autoCompleteList = AttributesCreatorManager.PropertyAutoComplete;
                }

                return autoCompleteList;
            }
            set
            {
                autoCompleteList = value;
                OnPropertyChanged("AutoCompleteList");
            }
        }

        public IList<MetaCustomAttribute> CustomAttributes
        {
            get
            {
                if (customAttributes == null)
                {
                    customAttributes = new ObservableCollection<MetaCustomAttribute>();
                }

                return customAttributes;
            }
            set
            {
                // Fills the existing collection instead of replacing it, so views bound to this
                // ObservableCollection see the change; a null value just empties it.
                this.CustomAttributes.Clear();
                if (value != null)
                {
                    foreach (var item in value)
                    {
                        customAttributes.Add(item);
                    }
                }
            }
        }


        public override string Title
        {
            get
            {
                return MANAGEATTRIBUTES_TITLE;
            }
        }


        public override string ShortName
        {
            get
            {
                return MANAGEATTRIBUTES_TITLE;
            }
        }

        public override bool IsDataValid
        {
            get
            {
                // Always valid, so ValidateDialog never stops on this page; attribute errors are
                // reported through ValidateProperty instead.
                return true;
            }
        }

        public ICommand AddCommand
        {
            get
            {
                if (this.addCommand == null)
                {
                    this.addCommand = new RelayCommand(this.OnAddCommand, this.CanAddAttribute);
                }

                return this.addCommand;
            }
            set
            {
                this.addCommand = value;
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                if (this.deleteComamnd == null)
                {
                    this.deleteComamnd = new RelayCommand(this.OnDeleteCommand, (x => true));
                }

                return this.deleteComamnd;
            }
            set
            {
                this.deleteComamnd = value;
            }
        }

        public ManageAttributesViewModel() :
            base(new ManageCustomAttributesView())
        {
            AttributesCreatorManager = new CustomAttributeCreatorManager();
            // Lets changes made inside the manager reach the view through
            // internalViewModel_PropertyChanged.
            AttributesCreatorManager.PropertyChanged += internalViewModel_PropertyChanged;
        }

        public override void Initialize(IStoreDataContainer session)
        {
            // Cleared before the session check so a reopened dialog starts with an empty input
            // box.
            this.AttributeText = string.Empty;

            if (session == null)
            {
                // Returns with CurrentAttributableItem and the list left unset.
                this.ShowError("The dialog session is not initialized.");
                return;
            }

            this.session = session;

            // The manager is initialized with the session before the item's type is checked.
            this.AttributesCreatorManager.Initialize(session);

            MetaItem metaItem = session.GetData<MetaItem>("SelectedMembers");
            if (!(metaItem is ICustomAttributable))
            {
                // Execution stops after the error, as the item has no attributes to edit.
                this.ShowError("This items does not support Attributes Editor");
                return;
            }

            CurrentAttributableItem = metaItem as ICustomAttributable;

            // Builds the working copy that the view edits.
            UpdateViewFromModel();
        }

        public override void Finish()
        {
            base.Finish();

            // Clearing and re-adding leaves the item's list equal to the working list in the same
            // order; the entries are the clones made on load or add.
            CurrentAttributableItem.CustomAttributes.Clear();
            foreach (var item in this.CustomAttributes)
            {
                CurrentAttributableItem.CustomAttributes.Add(item);
            }

            // The manager's cached information is released after Finish and after Cancel alike.
            this.InvalidateInformation();
        }

        public override void Cancel()
        {
            base.Cancel();
            this.InvalidateInformation();
        }

        private void InvalidateInformation()
        {
            if (this.AttributesCreatorManager != null)
            {
                this.AttributesCreatorManager.InvalidateInformation();
            }

            // GC.Collect(2) forces an immediate collection of generations 0 through 2.
            GC.Collect(2);
        }

        public override string ValidateProperty(string propertyName)
        {
            // Parses the text on every validation. An empty text falls through to the base result.
            if (propertyName.Equals("AttributeText") && !String.IsNullOrEmpty(this.AttributeText))
            {
                this.ParseAttribute();

                var result = CanAddCurrentAttributeInspiteOfDuplication();

                if (!result)
                {
                    // The duplicate check comes first, so its message takes precedence over the
                    // manager's own error message.
                    return "This attribute has already been added";
                }

                return this.AttributesCreatorManager.ErrorMessage;
            }

            return base.ValidateProperty(propertyName);
        }

        public void ParseAttribute()
        {
            AttributeParseOptions viewModelOptions = this.GetParseOptions();
            AttributesCreatorManager.ParseAttribute(viewModelOptions);
        }

        private AttributeParseOptions GetParseOptions()
        {
            // Attribute targets are checked against the item: the class flag is set for a
            // MetaPersistentType and the property flag for a MetaMember.
            AttributeParseOptions result = new AttributeParseOptions()
            {
                ValidateAttributeTarget = true,

                AppliedOverClass = CurrentAttributableItem as MetaPersistentType != null,
                AppliedOverProperty = CurrentAttributableItem as MetaMember != null
            };

            return result;
        }

        private void UpdateViewFromModel()
        {
            // Clones each attribute so edits do not touch the item until Finish copies them back.
            this.CustomAttributes =
            CurrentAttributableItem
            .CustomAttributes
            .Select(x => x.Clone() as MetaCustomAttribute)
            .ToList();
        }

        private void internalViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Both manager lists map to AutoCompleteList, since the view binds one list that is
            // chosen by the item's kind.
            if (e.PropertyName == "ClassAutoComplete" || e.PropertyName == "PropertyAutoComplete")
            {
                OnPropertyChanged("AutoCompleteList");
            }
            else
            {
                OnPropertyChanged(e.PropertyName);
            }
        }

        private void OnAddCommand(object parameter)
        {
            // Checks again because Execute can be called without a prior CanExecute.
            var contains = this.CanAddAttribute(null);
            if (contains)
            {
                // Stores a clone, so the list does not share the instance held by the manager.
                MetaCustomAttribute cloned = this.CloneMetaCustomAttribute(this.AttributesCreatorManager.CustomAttribute);
                this.CustomAttributes.Add(cloned);

                this.AttributeText = string.Empty;

                OnPropertyChanged(new PropertyChangedEventArgs("AttributeText"));
                // Validation runs again after clearing, so the error shown for the added text goes
                // away.
                ValidateProperty("AttributeText");
            }
        }

        private bool CanAddAttribute(object obj)
        {
            var result = CanAddCurrentAttributeInspiteOfDuplication();

            // Adding needs a valid parse, no duplicate conflict and non-empty text.
            var resultIn = AttributesCreatorManager.IsDataValid && result != false &&
                    !string.IsNullOrEmpty(this.AttributeText);

            return resultIn;
        }

        private bool CanAddCurrentAttributeInspiteOfDuplication()
        {
            // With nothing parsed there is no duplicate to report; the manager's own error message
            // covers an invalid parse.
            if (this.AttributesCreatorManager == null || !this.AttributesCreatorManager.IsDataValid
                || this.AttributesCreatorManager.CustomAttribute == null)
            {
                return true;
            }

            MetaCustomAttributeFullTypeNameComparer attributesTypesComparer = new MetaCustomAttributeFullTypeNameComparer();
            bool isAllowedMultiple = this.AttributesCreatorManager.DoesCurrentAttributeAllowMultiple();
            // Attributes count as the same when their full type names match.
            bool isPresent = this.CustomAttributes.Any(x => attributesTypesComparer.Equals(x, this.AttributesCreatorManager.CustomAttribute));
            // True when an attribute is parsed and not yet in the list. Trace: already present
            // with AllowMultiple false returns false; present with true returns true; absent
            // returns true.
            bool singleAndPresent = this.AttributesCreatorManager.CustomAttribute != null && !isPresent;

            if (!singleAndPresent)
            {
                return isAllowedMultiple;
            }

            return true;
        }

        private MetaCustomAttribute CloneMetaCustomAttribute(MetaCustomAttribute toBeAdded)
        {
            MetaCustomAttribute result = toBeAdded.Clone() as MetaCustomAttribute;

            return result;
        }

        private void OnDeleteCommand(object parameter)
        {
            var customAtribute = parameter as MetaCustomAttribute;
            this.CustomAttributes.Remove(customAtribute);
            // Validation runs again so a duplicate error clears once the conflicting entry is
            // deleted.
            ValidateProperty("AttributeText");

            OnPropertyChanged(new PropertyChangedEventArgs("AttributeText"));
        }

    }
}
