/*
 * Holds the editable state of one naming-rules tab and converts it to and from NamingRules
 * objects. That state is the prefixes and suffixes to add or remove and a pluralization mode.
 * Every setter that affects naming goes through OnNamingStrategyPropertyChanged, which builds a
 * NamingRules with GetNamingRules, runs DefaultNamingStrategy on ExampleTextBefore, makes the
 * result a valid identifier for Language, and stores it in ExampleTextAfter before raising the
 * change. Activate loads the rules kept in the session under RulesType's name, and Deactivate
 * writes them back, creating the entry when it is absent. Derived view models extend the virtual
 * copy, reset and tooltip methods with their own fields.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// The base view model for the naming rules.
    /// </summary>
    /// <typeparam name="TView">The type of the used view.</typeparam>
    public class NamingRulesViewModelBase<TView> : PartViewModel<INamingRulesView>
    {
        #region Public constants

        /// <summary>
        /// The name of the property <see cref="NamingRulesViewModelBase{TView}.PrefixToAdd"/>.
        /// </summary>
        public const string PrefixToAddPropertyName = "PrefixToAdd";

        /// <summary>
        /// The name of the property <see cref="NamingRulesViewModelBase{TView}.SuffixToAdd"/>.
        /// </summary>
        public const string SuffixToAddPropertyName = "SuffixToAdd";

        /// <summary>
        /// The default value of the property <see cref="NamingRulesViewModelBase{TView}.ExampleTextBefore"/>.
        /// </summary>
        public const string SampleText = "SampleText";
        #endregion

        #region Protected Members

        /// <summary>
        /// The naming rules instance.
        /// </summary>
        protected NamingRules namingRules;
        #endregion Protected Members

        #region Private Members

        /// <summary>
        /// Message from the latest validation; ValidateProperty clears it first, and only a failing
        /// ValidatePrefixToAdd or ValidateSuffixToAdd writes to it.
        /// </summary>
        private string errorMessage;
        /// <summary>
        /// Last validation result for PrefixToAdd; together with isSuffixToAddValid it decides
        /// IsDataValid. Both start false, so IsDataValid stays false until each flag has been set
        /// by Validate, ResetState or ValidateProperty for that property.
        /// </summary>
        private bool isPrefixToAddValid;
        private bool isSuffixToAddValid;

        /// <summary>
        /// Set only through SetTitle; ShortName returns the same value.
        /// </summary>
        private string title;

        /// <summary>
        /// The prefix to add.
        /// </summary>
        protected string prefixToAdd;

        /// <summary>
        /// The suffix to add.
        /// </summary>
        protected string suffixToAdd;

        /// <summary>
        /// The prefix to remove.
        /// </summary>
        protected string prefixToRemove;

        /// <summary>
        /// The suffix to remove.
        /// </summary>
        protected string suffixToRemove;
        /// <summary>
        /// Filled lazily by the PluralizationModes getter and then reused, so bound lists keep one
        /// instance.
        /// </summary>
        private ObservableCollection<PluralizationModes> pluralizationModes;

        /// <summary>
        /// The current pluralization mode.
        /// </summary>
        protected PluralizationModes selectedPluralizationMode;

        /// <summary>
        /// Null stands for the default SampleText; the getter fills it in on first read.
        /// </summary>
        private string exampleTextBefore;
        /// <summary>
        /// Output of the current rules applied to ExampleTextBefore; ApplyNamingRules writes it,
        /// and its getter never computes it.
        /// </summary>
        private string exampleTextAfter;

        private TooltipData addPrefixDecription;
        private TooltipData addSuffixDecription;
        private TooltipData removePrefixDecription;
        private TooltipData removeSuffixDecription;
        /// <summary>
        /// Description for the pluralization option.
        /// </summary>
        protected TooltipData pluralizationDescription;

        /// <summary>
        /// Set by SetTooltipData, which rejects null; until then TooltipData returns null.
        /// </summary>
        private TooltipData tooltipData;
        /// <summary>
        /// Its ToString() is the key under which Activate and Deactivate read and write NamingRules
        /// in the session.
        /// </summary>
        private NamingRulesType rulesType;

        #endregion Private Members

        #region .ctors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NamingRulesViewModelBase(NamingRulesType rulesType)
            : this(new NamingRulesView(), rulesType)
        {
        }
        /// <summary>
        /// Language identifier passed to each Utils identifier check and conversion in this class;
        /// the Language property can replace it.
        /// </summary>
        private string language = "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}";
        /// <summary>
        /// Constructor.
        /// </summary>
        public NamingRulesViewModelBase(INamingRulesView view, NamingRulesType rulesType)
            : base(view)
        {
            this.RulesType = rulesType;
        }
        #endregion .ctors

        #region Properties

        /// <summary>
        /// Gets the <see cref="TooltipData"/> instance for the current view.
        /// </summary>
        public override TooltipData TooltipData
        {
            get
            {
                return this.tooltipData;
            }
        }

        /// <summary>
        /// Gets the title of this tab.
        /// </summary>
        public override string Title
        {
            get { return this.title; }
        }

        /// <summary>
        /// Gets the short name of this tab.
        /// </summary>
        public override string ShortName
        {
            // Mirrors Title, so SetTitle sets both, though only Title is notified.
            get { return Title; }
        }

        /// <summary>
        /// Gets the <see cref="NamingRulesViewModel.PrefixToAdd"/> that should be appended before the word.
        /// </summary>
        public string PrefixToAdd
        {
            get
            {
                // Null becomes an empty string on read, so callers never see null, even after
                // SetFromNamingRulesToViewModel stored a null taken from the rules.
                if (this.prefixToAdd == null)
                {
                    prefixToAdd = string.Empty;
                }
                return this.prefixToAdd;
            }
            set
            {
                // An unchanged value raises nothing. A change refreshes ExampleTextAfter and then
                // notifies under PrefixToAddPropertyName, the name ValidateProperty matches to run
                // the prefix check.
                if (this.prefixToAdd != value)
                {
                    this.prefixToAdd = value;
                    OnNamingStrategyPropertyChanged(PrefixToAddPropertyName);
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="NamingRulesViewModel.SuffixToAdd"/> that should be appended after the word.
        /// </summary>
        public string SuffixToAdd
        {
            get
            {
                if (this.suffixToAdd == null)
                {
                    this.suffixToAdd = string.Empty;
                }
                return this.suffixToAdd;
            }
            set
            {
                if (this.suffixToAdd != value)
                {
                    this.suffixToAdd = value;
                    // Raised under SuffixToAddPropertyName so ValidateProperty recognizes it and
                    // reruns the suffix check.
                    OnNamingStrategyPropertyChanged(SuffixToAddPropertyName);
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="NamingRulesViewModel.PrefixToRemove"/> that should be omitted when creating class names based on database names.
        /// </summary>
        public string PrefixToRemove
        {
            get
            {
                if (this.prefixToRemove == null)
                {
                    this.prefixToRemove = string.Empty;
                }
                return this.prefixToRemove;
            }
            set
            {
                if (this.prefixToRemove != value)
                {
                    this.prefixToRemove = value;
                    // The remove values have no validator; ValidateProperty treats this name like
                    // any other unmatched one.
                    OnNamingStrategyPropertyChanged("PrefixToRemove");
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="NamingRulesViewModel.SuffixToRemove"/> that should be omitted when creating class names based on database names.
        /// </summary>
        public string SuffixToRemove
        {
            get
            {
                if (this.suffixToRemove == null)
                {
                    this.suffixToRemove = string.Empty;
                }
                return this.suffixToRemove;
            }
            set
            {
                if (this.suffixToRemove != value)
                {
                    this.suffixToRemove = value;
                    OnNamingStrategyPropertyChanged("SuffixToRemove");
                }
            }
        }

        /// <summary>
        /// Gets the available modes for pluralization.
        /// </summary>
        public ObservableCollection<PluralizationModes> PluralizationModes
        {
            get
            {
                if (pluralizationModes == null)
                {
                    // Built once from Enum.GetValues, so the order follows the enum's underlying
                    // values.
                    pluralizationModes = GetEnumValues<PluralizationModes>();
                }
                return pluralizationModes;
            }
        }

        /// <summary>
        /// Gets the selected <see cref="NamingRulesViewModel.PluralizationModes"/>.
        /// </summary>
        public PluralizationModes SelectedPluralizationMode
        {
            get
            {
                return this.selectedPluralizationMode;
            }
            set
            {
                if (this.selectedPluralizationMode != value)
                {
                    this.selectedPluralizationMode = value;
                    OnNamingStrategyPropertyChanged("SelectedPluralizationMode");
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ExampleTextBefore"/>
        /// </summary>
        /// <remarks>
        /// This property describes the text before a NamingRule is applied.
        /// </remarks>
        public string ExampleTextBefore
        {
            get
            {
                // A null value, including the null ResetState writes, reads back as SampleText, so
                // the example always has input.
                if (this.exampleTextBefore == null)
                {
                    this.exampleTextBefore = SampleText;
                }
                return this.exampleTextBefore;
            }
            set
            {
                if (this.exampleTextBefore != value)
                {
                    this.exampleTextBefore = value;
                    OnNamingStrategyPropertyChanged("ExampleTextBefore");
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ExampleTextAfter"/>
        /// </summary>
        /// <remarks>
        /// This property describes the ExampleTextBefore text after the changes.
        /// </remarks>
        public string ExampleTextAfter
        {
            get
            {
                return this.exampleTextAfter;
            }
            set
            {
                if (this.exampleTextAfter != value)
                {
                    this.exampleTextAfter = value;
                    // Notifies directly rather than through OnNamingStrategyPropertyChanged,
                    // because this value is the output of the rules, not an input to them.
                    OnPropertyChanged("ExampleTextAfter");
                }
            }
        }

        internal string Language
        {
            // Setting it changes the language for every later identifier check and conversion;
            // nothing is recomputed when it is set.
            get { return this.language; }
            set { this.language = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TooltipData"/> for the <seealso cref="NamingRulesViewModelBase{TView}.PrefixToAdd"/>.
        /// </summary>
        public TooltipData AddPrefixDecription
        {
            get { return addPrefixDecription; }
            set { this.addPrefixDecription = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TooltipData"/> for the <see cref="NamingRulesViewModelBase{TView}.SuffixToAdd"/>.
        /// </summary>
        public TooltipData AddSuffixDecription
        {
            get { return addSuffixDecription; }
            set { this.addSuffixDecription = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TooltipData"/> for the <see cref="NamingRulesViewModelBase{TView}.PrefixToRemove"/>.
        /// </summary>
        public TooltipData RemovePrefixDecription
        {
            get { return removePrefixDecription; }
            set { this.removePrefixDecription = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TooltipData"/> for the <see cref="NamingRulesViewModelBase{TView}.SuffixToRemove"/>.
        /// </summary>
        public TooltipData RemoveSuffixDecription
        {
            get { return removeSuffixDecription; }
            set { this.removeSuffixDecription = value; }
        }

        /// <summary>
        /// Gets the <see cref="TooltipData"/> for the <see cref="NamingRulesViewModelBase{TView}.SelectedPluralizationMode"/>.
        /// </summary>
        public TooltipData PluralizationDescription
        {
            get
            {
                return this.pluralizationDescription;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="NamingRulesType"/>.
        /// </summary>
        public NamingRulesType RulesType
        {
            get
            {
                return rulesType;
            }
            set
            {
                rulesType = value;
            }
        }
        #endregion

        #region Public methods

        /// <inheritdoc/>
        public override string ValidateProperty(string propertyName)
        {
            // Clears the previous message so that a passing check returns an empty string.
            errorMessage = string.Empty;
            // Names are matched ignoring case. Any other property name only recomputes IsDataValid
            // from the stored flags and returns an empty message.
            if (string.Equals(propertyName, PrefixToAddPropertyName, System.StringComparison.InvariantCultureIgnoreCase))
            {
                isPrefixToAddValid = ValidatePrefixToAdd();
            }
            else if (string.Equals(propertyName, SuffixToAddPropertyName, System.StringComparison.InvariantCultureIgnoreCase))
            {
                isSuffixToAddValid = ValidateSuffixToAdd();
            }

            // Both flags must hold; the one not checked on this call keeps its earlier result.
            IsDataValid = isPrefixToAddValid && isSuffixToAddValid;
            return errorMessage;
        }

        /// <inheritdoc/>
        public override void Validate()
        {
            // Checks both values at once, which is also one way both flags get their first real
            // value; errorMessage is updated but not returned here.
            isPrefixToAddValid = ValidatePrefixToAdd();
            isSuffixToAddValid = ValidateSuffixToAdd();
            IsDataValid = isPrefixToAddValid && isSuffixToAddValid;
        }

        /// <summary>
        /// Sets the naming rules from the view model to the instance
        /// </summary>
        public virtual void SetFromViewModelToNamingRules(NamingRules rules)
        {
            // A null target is ignored rather than rejected.
            if (rules == null)
            {
                return;
            }
            // Reads through the getters, so null fields are written to the rules as empty strings.
            rules.AddPrefix = this.PrefixToAdd;
            rules.AddSuffix = this.SuffixToAdd;

            rules.RemovePrefix = this.PrefixToRemove;
            rules.RemoveSuffix = this.SuffixToRemove;

            rules.PluralizationMode = this.SelectedPluralizationMode;
        }

        /// <summary>
        /// Sets the view model from the naming rules instance
        /// </summary>
        public virtual void SetFromNamingRulesToViewModel(NamingRules rules)
        {
            // Null rules leave the current state as it is.
            if (rules == null)
            {
                return;
            }
            // Writes the fields directly and bypasses the setters, so no notification is raised
            // and ExampleTextAfter is not recomputed here; a caller that needs the view refreshed
            // must trigger that afterwards. Null strings from the rules are kept and become empty
            // only when the getters read them.
            prefixToAdd = rules.AddPrefix;
            suffixToAdd = rules.AddSuffix;

            prefixToRemove = rules.RemovePrefix;
            suffixToRemove = rules.RemoveSuffix;

            selectedPluralizationMode = rules.PluralizationMode;
        }

        /// <summary>
        /// Returns the naming rules state.
        /// </summary>
        public virtual NamingRules GetNamingRules()
        {
            // A new instance on each call, filled by the virtual SetFromViewModelToNamingRules so
            // derived classes add their own fields; members that method does not set keep their
            // NamingRules defaults.
            NamingRules rules = new NamingRules();
            SetFromViewModelToNamingRules(rules);
            return rules;
        }

        internal virtual void OnNamingStrategyPropertyChanged(string propertyName)
        {
            // Recomputed before the notification, so listeners of propertyName already see the new
            // ExampleTextAfter.
            this.ApplyNamingRules();
            OnPropertyChanged(propertyName);
        }

        internal void ApplyNamingRules()
        {
            // Reading ExampleTextBefore substitutes SampleText when the field is null.
            this.ExampleTextAfter = ApplyNamingRules(this.ExampleTextBefore);
        }

        internal virtual string ApplyNamingRules(string textBefore)
        {
            return ApplyNamingRules(textBefore, GetNamingRules());
        }

        internal virtual string ApplyNamingRules(string textBefore, NamingRules namingRules)
        {
            // Applies the rules first, then makes sure the outcome can be used as an identifier in
            // Language.
            string temp = DefaultNamingStrategy.ApplyNamingRules(namingRules, textBefore);
            string tempAfter = string.Empty;
            // Null or empty results and identifiers that are already valid pass unchanged;
            // anything else is rewritten by Utils.CreateValidIdentifier.
            if (string.IsNullOrEmpty(temp) || Utils.IsValidIdentifier(temp, Language))
            {
                tempAfter = temp;
            }
            else
            {
                tempAfter = Utils.CreateValidIdentifier(temp, Language);
            }
            return tempAfter;
        }

        /// <summary>
        /// Stores the title and raises a change for Title only; ShortName is not notified
        /// separately.
        /// </summary>
        internal void SetTitle(string title)
        {
            this.title = title;
            OnPropertyChanged("Title");
        }

        internal virtual void ResetState()
        {
            // Each assignment goes through its setter, so every value that actually changes
            // refreshes the example and raises its notification.
            this.PrefixToAdd = string.Empty;
            this.PrefixToRemove = string.Empty;
            this.SuffixToAdd = string.Empty;
            this.SuffixToRemove = string.Empty;
            // After a reset, the empty prefix and suffix count as valid without the validators
            // being called.
            this.isPrefixToAddValid = true;
            this.isSuffixToAddValid = true;
            this.SelectedPluralizationMode = Telerik.OpenAccess.Metadata.PluralizationModes.Unchanged;

            // Null makes the getter fall back to SampleText. If the field held text, the setter
            // fires and the example is recomputed for the default.
            this.ExampleTextBefore = null;
        }

        internal bool ValidatePrefixToAdd()
        {
            // The prefix is tested as part of a full name: PrefixToAdd "Tbl" is checked as
            // "TblSuffix", and an empty prefix is checked as just "Suffix".
            string sampleName = this.PrefixToAdd + "Suffix";
            bool result = Utils.IsValidIdentifier(sampleName, Language);
            if (!result)
            {
                this.errorMessage = "The prefix is invalid.";
            }
            return result;
        }

        internal bool ValidateSuffixToAdd()
        {
            // An empty suffix adds nothing, so it is accepted without a check.
            if (string.IsNullOrEmpty(this.SuffixToAdd))
            {
                return true;
            }
            // The suffix is tested as the end of a full name: SuffixToAdd "Id" is checked as
            // "prefixId".
            string sampleName = "prefix" + this.SuffixToAdd;
            bool result = Utils.IsValidIdentifier(sampleName, Language);
            if (!result)
            {
                this.errorMessage = "The suffix is invalid.";
            }
            return result;
        }

        internal override void InitializeTooltips()
        {
            // Both calls are virtual, so a derived class's texts replace these defaults.
            this.InitializeControlsTooltips();
            this.InitializePluralizationTooltip();
        }

        internal virtual void SetTooltipData(TooltipData tooltip)
        {
            if (tooltip == null)
            {
                // Null is rejected before the field changes, so TooltipData keeps its earlier
                // value.
                throw new System.ArgumentNullException("tooltip");
            }
            this.tooltipData = tooltip;

        }

        /// <summary>
        /// Virtual so a derived class can give the pluralization tooltip its own title and text
        /// while reusing the same option items.
        /// </summary>
        internal virtual void InitializePluralizationTooltip()
        {
            this.pluralizationDescription = new TooltipData("Pluralization", "The Pluralization option controls the object pluralization. The following options are available:");
            InitializePluralizationItemsTooltip(pluralizationDescription);
        }

        internal void InitializePluralizationItemsTooltip(TooltipData pluralizationTooltip)
        {
            // Replaces any existing Items on the given tooltip with three entries, in the order
            // Unchanged, Singularize, Pluralize; the pluralization tooltips of this class and its
            // derived classes share this list.
            pluralizationTooltip.Items = new List<TooltipData>()
                {
                    new TooltipData("Unchanged", "No changes will be applied. This is the default value."),
                    new TooltipData("Singularize", "In order to understand correctly this option, consider the following situation: If you have a table named Products in the database, and the pluralization option is set to Singularize, the generated entity will be Product. The wizard 'assumes' that your tables are in plural form and will try to make the generated classes in singular form."),
                    new TooltipData("Pluralize", "In order to understand correctly this option, consider the following situation: If you have a table named Product in the database, and the pluralization option is set to Pluralize, the generated entity will be Products. The wizard 'assumes' that your tables are in singular form and will try to make the generated classes in plural form.")
                };
        }

        /// <summary>
        /// Initializes the controls tooltip decriptions.
        /// </summary>
        protected virtual void InitializeControlsTooltips()
        {
            // Generic texts for the four prefix and suffix fields; derived classes override this
            // method to word them for their own kind of name.
            this.AddPrefixDecription = new TooltipData("Add Prefix", "Add a prefix to the name.");
            this.AddSuffixDecription = new TooltipData("Add Suffix", "Add a suffix to the name.");
            this.RemovePrefixDecription = new TooltipData("Remove Prefix(es)", "Remove prefix(es) from the name.");
            this.RemoveSuffixDecription = new TooltipData("Remove Suffix(es)", "Remove suffix(es) from the name.");
        }

        #endregion Public methods

        #region Private methods
        /// <summary>
        /// Creates a new collection on each call, with the values in the order Enum.GetValues
        /// returns them.
        /// </summary>
        private ObservableCollection<T> GetEnumValues<T>()
        {
            ObservableCollection<T> collection = new ObservableCollection<T>();
            var enumValues = System.Enum.GetValues(typeof(T));
            foreach (var enumValue in enumValues)
            {
                collection.Add((T)enumValue);
            }
            return collection;
        }
        #endregion Private methods

        #region IWizardPart Members

        /// <inheritdoc/>
        public override void Activate(IStoreDataContainer session)
        {
            // If the session holds no rules under this key, the view model stays as it is; found
            // rules are copied into the fields without notifications.
            NamingRules namingRules = session.GetData<NamingRules>(rulesType.ToString());
            if (namingRules != null)
            {
                this.SetFromNamingRulesToViewModel(namingRules);
            }

        }

        /// <inheritdoc/>
        public override void Deactivate(IStoreDataContainer session)
        {
            NamingRules namingRules = session.GetData<NamingRules>(rulesType.ToString());
            // A missing entry is created and stored under the same key before it is filled from
            // the view model.
            if (namingRules == null)
            {
                namingRules = new NamingRules();
                session.SetData(rulesType.ToString(), namingRules);
            }
            this.SetFromViewModelToNamingRules(namingRules);
        }

        #endregion

        /// <summary>
        /// Copies the settings from a naming rules instance to another.
        /// </summary>
        /// <param name="source">Source naming rules.</param>
        /// <param name="target">Target naimng rules. This naming rules will be changed</param>
        public void CopyNamingRules(NamingRules source, NamingRules target)
        {
            // Copies member by member into the existing target, including settings this class
            // never edits, such as the case and delimiter options; a null source or target throws
            // NullReferenceException at this first access.
            target.AddPrefix = source.AddPrefix;
            target.AddSuffix = source.AddSuffix;
            target.CapitalLetterAsWordDelimiter = source.CapitalLetterAsWordDelimiter;
            target.CaseMode = source.CaseMode;
            target.IsPrefixSuffixEnabled = source.IsPrefixSuffixEnabled;
            target.NavigationCollectionMode = source.NavigationCollectionMode;
            target.NavigationReferenceMode = source.NavigationReferenceMode;
            target.PluralizationMode = source.PluralizationMode;
            target.PluralizationModeCollections = source.PluralizationModeCollections;
            target.RemovePrefix = source.RemovePrefix;
            target.RemoveSuffix = source.RemoveSuffix;
            target.RemoveUnderscore = source.RemoveUnderscore;
            target.SchemaNameAsPrefix = source.SchemaNameAsPrefix;
            target.ShouldApplyPropertyNamingRuleOnReference = source.ShouldApplyPropertyNamingRuleOnReference;
            target.UnderscoreAsWordDelimiter = source.UnderscoreAsWordDelimiter;

        }
    }
}
