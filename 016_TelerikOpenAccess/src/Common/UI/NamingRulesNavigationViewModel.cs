using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// The NamingRule view model.
    /// </summary>
    public class NamingRulesNavigationViewModel : NamingRulesViewModelBase<INamingRulesView>
    {
        #region Constants

        /// <summary>
        /// The default value of the property <see cref="NamingRulesNavigationViewModel.ExampleClassTextBefore"/>.
        /// </summary>
        public const string SampleClassText = "ClassName";

        /// <summary>
        /// The default value of the property <see cref="NamingRulesNavigationViewModel.ExamplePropertyTextBefore"/>.
        /// </summary>
        public const string SamplePropertyText = "PropertyName";
        /// <summary>
        ///  "Class" value of the <seealso cref="NamingRulesNavigationViewModel.NavigationReferenceMap"/> and for the <seealso cref="NamingRulesNavigationViewModel.NavigationCollectionMap"/>.
        /// </summary>
        public const string NavigationModeClass = "Class";
        /// <summary>
        /// "ForeignKeyProperty" value of the <seealso cref="NamingRulesNavigationViewModel.NavigationReferenceMap"/>.
        /// </summary>
        public const string NavigationModeForeignKeyProperty = "Foreign Key Property";
        /// <summary>
        /// "ForeignKeyProperty" value of the <seealso cref="NamingRulesNavigationViewModel.NavigationCollectionMap"/>.
        /// </summary>
        public const string NavigationModeFKProperty = "ForeignKeyProperty";
        #endregion

        #region Private Members
        private ObservableCollection<PluralizationModes> collectionsPluralizationModes;
        private PluralizationModes selectedCollectionsPluralizationMode;
        private Dictionary<ReferenceNavigationMode, string> navigationReferenceMap;
        private ReferenceNavigationMode selectedNavigationReferenceMode;

        private Dictionary<CollectionNavigationMode, string> navigationCollectionMap;
        private CollectionNavigationMode selectedNavigationCollectionMode;

        private bool shouldApplyPropertyNamingRuleOnReference;

        /// <summary>
        /// Holds the example foreign key property text before the naming rules are applied.
        /// </summary>
        string examplePropertyTextBefore;

        /// <summary>
        /// Holds the example foreign key property text after the naming rules are applied.
        /// </summary>
        string examplePropertyTextAfter;

        /// <summary>
        /// Holds the example class name before the naming rules are applied.
        /// </summary>
        string exampleClassTextBefore;

        /// <summary>
        /// Holds the example class name after the naming rules are applied.
        /// </summary>
        string exampleClassTextAfter;
        private TooltipData navigationReferenceDescription;
        private TooltipData navigationCollectionDescription;
        private TooltipData collectionsPluralizationDescription;
        private TooltipData samplePropertyTextDescription;
        private TooltipData sampleClassTextDescription;
        private TooltipData shouldApplyPropertyNamingRuleDescription;
        private TooltipData tooltipData;
        private ModelNamingSettings namingSettings;
        private bool isPrefixSuffixEnabled;
        #endregion

        #region .ctors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NamingRulesNavigationViewModel(NamingRulesType rulesType)
            : this(new NamingRulesNavigationView(), rulesType)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="view">The view.</param>
        public NamingRulesNavigationViewModel(INamingRulesView view, NamingRulesType rulesType)
            : base(view, rulesType)
        {
            // Created up front because OnNamingStrategyPropertyChanged writes into NamingSettings
            // on every change, even before Activate runs.
            this.NamingSettings = new ModelNamingSettings();
        }
        #endregion .ctors

        #region Properties

        /// <summary>
        /// Gets the <see cref="PluralizationModes"/> colection.
        /// </summary>
        public ObservableCollection<PluralizationModes> CollectionsPluralizationModes
        {
            get
            {
                if (collectionsPluralizationModes == null)
                {
                    collectionsPluralizationModes = GetEnumValues<PluralizationModes>();
                }
                return collectionsPluralizationModes;
            }
        }

        /// <summary>
        /// Gets the selected <see cref="PluralizationModes"/> for collections.
        /// </summary>
        public PluralizationModes SelectedCollectionsPluralizationMode
        {
            get
            {
                return this.selectedCollectionsPluralizationMode;
            }
            set
            {
                if (this.selectedCollectionsPluralizationMode != value)
                {
                    this.selectedCollectionsPluralizationMode = value;
                    OnNamingStrategyPropertyChanged("SelectedCollectionsPluralizationMode");
                }
            }
        }

        /// <summary>
        /// Gets the available <see cref="ReferenceNavigationMode"/> values.
        /// </summary>
        public Dictionary<ReferenceNavigationMode, string> NavigationReferenceMap
        {
            get
            {
                if (navigationReferenceMap == null)
                {

                    // The dictionary keys give the selectable modes and the values are the labels
                    // shown; the labels match the tooltip item titles built below.
                    navigationReferenceMap = new Dictionary<ReferenceNavigationMode, string>
                        {   
                            {ReferenceNavigationMode.Class, NavigationModeClass}, 
                            {ReferenceNavigationMode.ForeignKeyProperty, NavigationModeForeignKeyProperty}
                        };
                }
                return navigationReferenceMap;
            }
        }

        /// <summary>
        /// Gets the selected <see cref="ReferenceNavigationMode"/> value.
        /// </summary>
        public ReferenceNavigationMode SelectedNavigationReferenceMode
        {
            get
            {
                return this.selectedNavigationReferenceMode;
            }
            set
            {
                if (this.selectedNavigationReferenceMode != value)
                {

                    this.selectedNavigationReferenceMode = value;
                    OnNamingStrategyPropertyChanged("SelectedNavigationReferenceMode");
                }
            }
        }

        /// <summary>
        /// Gets the available <see cref="CollectionNavigationMode"/> string values.
        /// </summary>
        public Dictionary<CollectionNavigationMode, string> NavigationCollectionMap
        {
            get
            {
                if (navigationCollectionMap == null)
                {

                    navigationCollectionMap = new Dictionary<CollectionNavigationMode, string>
                        {   
                            {CollectionNavigationMode.Class, NavigationModeClass}, 
                            {CollectionNavigationMode.Class_ForeignKeyProperty,NavigationModeClass + "_" + NavigationModeFKProperty},
                            {CollectionNavigationMode.ForeignKeyProperty_Class, NavigationModeFKProperty + "_" + NavigationModeClass }
                        };
                }
                return navigationCollectionMap;
            }
        }

        /// <summary>
        /// Gets or sets the selected <see cref="CollectionNavigationMode"/>.
        /// </summary>
        public CollectionNavigationMode SelectedNavigationCollectionMode
        {
            get
            {
                return this.selectedNavigationCollectionMode;
            }
            set
            {
                if (this.selectedNavigationCollectionMode != value)
                {
                    this.selectedNavigationCollectionMode = value;
                    OnNamingStrategyPropertyChanged("SelectedNavigationCollectionMode");
                }
            }
        }

        /// <summary>
        /// Gets or sets ShouldApplyPropertyNamingRuleOnReference
        /// </summary>
        public bool ShouldApplyPropertyNamingRuleOnReference
        {
            get
            {
                return shouldApplyPropertyNamingRuleOnReference;
            }
            set
            {
                // Unlike the other setters there is no equality check, so setting the same value
                // still recomputes the preview and notifies.
                shouldApplyPropertyNamingRuleOnReference = value;
                OnNamingStrategyPropertyChanged("ShouldApplyPropertyNamingRuleOnReference");
            }
        }

        /// <summary>
        /// Gets or sets the naming settings from the Property tab, it will be used to
        /// show change in the settings and call OnPropertyChanged event
        /// </summary>
        public ModelNamingSettings NamingSettings
        {
            get
            {
                return namingSettings;
            }
            set
            {
                // Replacing this instance drops the settings the preview used; Activate replaces
                // it with language defaults before copying the session rules in.
                namingSettings = value;
            }
        }

        /// <summary>
        /// Gets the calculated property, which value hould be used to enable 
        /// or disable the Prefix_Suffix group.
        /// </summary>
        private bool GetIsPrefixSuffixEnabled
        {
            get
            {
                // Prefix/suffix only affect names built from the foreign key property, so the
                // group is disabled only when both reference and collection modes are Class.
                return !(this.selectedNavigationCollectionMode == CollectionNavigationMode.Class &&
                     this.selectedNavigationReferenceMode == ReferenceNavigationMode.Class);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ExamplePropertyTextBefore"/>
        /// </summary>
        /// <remarks>
        /// Gets or sets the example foreign key property name that is used as an argument to the 
        /// DefaultNamingStrategy methods that generate navigational properties names.
        /// </remarks>
        public string ExamplePropertyTextBefore
        {
            get
            {
                if (this.examplePropertyTextBefore == null)
                {
                    this.examplePropertyTextBefore = SamplePropertyText;
                }
                return this.examplePropertyTextBefore;
            }
            set
            {
                if (this.examplePropertyTextBefore != value)
                {
                    this.examplePropertyTextBefore = value;
                    OnNamingStrategyPropertyChanged("ExamplePropertyTextBefore");
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ExamplePropertyTextAfter"/>
        /// </summary>
        /// <remarks>
        /// Gets the example foreign key property name that is generated using the 
        /// DefaultNamingStrategy methods that generate navigational properties names.
        /// </remarks>
        public string ExamplePropertyTextAfter
        {
            get
            {
                return this.examplePropertyTextAfter;
            }
            set
            {
                if (this.examplePropertyTextAfter != value)
                {
                    this.examplePropertyTextAfter = value;
                    OnPropertyChanged("ExamplePropertyTextAfter");
                }
            }
        }
        /// <summary>
        /// Gets or sets the <see cref="ExampleClassTextBefore"/>
        /// </summary>
        /// <remarks>
        /// Gets or sets the example class name that is used as an argument to the 
        /// DefaultNamingStrategy methods that generate navigational properties names.
        /// </remarks>
        public string ExampleClassTextBefore
        {
            get
            {
                if (this.exampleClassTextBefore == null)
                {
                    this.exampleClassTextBefore = SampleClassText;
                }
                return this.exampleClassTextBefore;
            }
            set
            {
                if (this.exampleClassTextBefore != value)
                {
                    this.exampleClassTextBefore = value;
                    OnNamingStrategyPropertyChanged("ExampleClassTextBefore");
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ExampleClassTextAfter"/>
        /// </summary>
        /// <remarks>
        /// Gets the example class name that is generated using the 
        /// DefaultNamingStrategy methods that generate navigational properties names.
        /// </remarks>
        public string ExampleClassTextAfter
        {
            get
            {
                return this.exampleClassTextAfter;
            }
            set
            {
                if (this.exampleClassTextAfter != value)
                {
                    this.exampleClassTextAfter = value;
                    OnPropertyChanged("ExampleClassTextAfter");
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="TooltipData"/> for the <see cref="NamingRulesNavigationViewModel.SelectedCollectionsPluralizationMode"/>.
        /// </summary>
        public TooltipData CollectionsPluralizationDescription
        {
            get
            {
                return this.collectionsPluralizationDescription;
            }
        }
        /// <summary>
        /// Gets the <see cref="TooltipData"/> for the <see cref="NamingRulesNavigationViewModel.SelectedNavigationReferenceMode"/>.
        /// </summary>
        public TooltipData NavigationReferenceDescription
        {
            get
            {
                return this.navigationReferenceDescription;
            }
        }
        /// <summary>
        /// Gets the <see cref="TooltipData"/> for the <see cref="NamingRulesNavigationViewModel.SelectedNavigationCollectionMode"/>.
        /// </summary>
        public TooltipData NavigationCollectionDescription
        {
            get
            {
                return this.navigationCollectionDescription;
            }
        }

        /// <summary>
        /// Gets the <see cref="TooltipData"/> for the <see cref="NamingRulesNavigationViewModel.ExamplePropertyTextBefore"/> and <see cref="NamingRulesNavigationViewModel.ExamplePropertyTextAfter"/>.
        /// </summary>
        public TooltipData SamplePropertyTextDescription
        {
            get
            {
                return this.samplePropertyTextDescription;
            }
        }
        /// <summary>
        /// Gets the <see cref="TooltipData"/> for the <see cref="NamingRulesNavigationViewModel.ExampleClassTextBefore"/> and <see cref="NamingRulesNavigationViewModel.ExampleClassTextAfter"/>.
        /// </summary>
        public TooltipData SampleClassTextDescription
        {
            get
            {
                return sampleClassTextDescription;
            }
        }

        /// <summary>
        /// Gets the <see cref="TooltipData"/> for the <see cref="NamingRulesNavigationViewModel.ShouldApplyPropertyNamingRuleOnReference"/>.
        /// </summary>
        public TooltipData ShouldApplyPropertyNamingRuleDescription
        {
            get { return this.shouldApplyPropertyNamingRuleDescription; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Propefix/Suffix can be edited.
        /// </summary>
        /// <value>
        /// <c>False</c> if the <see cref="SelectedNavigationCollectionMode"/> and <see cref="SelectedNavigationReferenceMode" /> 
        /// are set to use the class name. Otherwise <c>True</c>.
        /// </value>
        public bool IsPrefixSuffixEnabled
        {
            get
            {
                return this.isPrefixSuffixEnabled;
            }
            set
            {
                this.isPrefixSuffixEnabled = value;
                OnPropertyChanged("IsPrefixSuffixEnabled");
            }
        }

        #endregion properties

        #region Public methods

        /// <inheritdoc/>
        public override void Validate()
        {
            base.Validate();
        }

        /// <inheritdoc/>
        public override void SetFromViewModelToNamingRules(NamingRules rules)
        {
            base.SetFromViewModelToNamingRules(rules);
            // Stores the computed enable flag with the rules so it matches the current modes when
            // saved.
            rules.IsPrefixSuffixEnabled = IsPrefixSuffixEnabled;
            rules.NavigationReferenceMode = this.SelectedNavigationReferenceMode;
            rules.NavigationCollectionMode = this.SelectedNavigationCollectionMode;
            rules.PluralizationModeCollections = SelectedCollectionsPluralizationMode;
            rules.ShouldApplyPropertyNamingRuleOnReference = ShouldApplyPropertyNamingRuleOnReference;
        }

        /// <inheritdoc/>
        public override void SetFromNamingRulesToViewModel(NamingRules rules)
        {
            base.SetFromNamingRulesToViewModel(rules);
            // Backing fields are set directly so the setters do not fire a preview refresh for
            // each value; the single refresh below covers them all.
            this.selectedNavigationReferenceMode = rules.NavigationReferenceMode;
            this.selectedNavigationCollectionMode = rules.NavigationCollectionMode;
            this.selectedCollectionsPluralizationMode = rules.PluralizationModeCollections;
            this.shouldApplyPropertyNamingRuleOnReference = rules.ShouldApplyPropertyNamingRuleOnReference;
            IsPrefixSuffixEnabled = GetIsPrefixSuffixEnabled;
            // An empty name makes the refresh notify all bound properties at once, since the
            // fields above changed without notifications.
            OnNamingStrategyPropertyChanged("");
        }

        internal override void OnNamingStrategyPropertyChanged(string propertyName)
        {
            // The enable state is recomputed on every change because it depends on the two
            // navigation modes; it goes first, as the rules below carry it.
            IsPrefixSuffixEnabled = GetIsPrefixSuffixEnabled;
            // Settings are rebuilt from the current state before the strategy is created,
            // otherwise the preview would use the previous rules.
            namingSettings.NavigationPropertyRules = GetNamingRules();
            ApplyNamingRulesOnExampleTexts();
            OnPropertyChanged(propertyName);
        }

        private void ApplyNamingRulesOnExampleTexts()
        {
            DefaultNamingStrategy strategy = new DefaultNamingStrategy(namingSettings);

            // The first type is only a fixed placeholder for the owning side; the sample class and
            // sample property stand for the opposite class and its foreign key, so the preview
            // shows the reference name.
            this.ExamplePropertyTextAfter = strategy.GetReferencePropertyName(
                new MetaPersistentType("CLASSSOMETHING", string.Empty),
                new MetaPersistentType(this.ExampleClassTextBefore, string.Empty),
                new MetaPrimitiveMember("fk", this.ExamplePropertyTextBefore, new MetaPrimitiveType(typeof(int))));
            // The same inputs go to the collection naming method, so both previews use one sample
            // class and property.
            this.ExampleClassTextAfter = strategy.GetReferencePropertyCollectionName(
                new MetaPersistentType("CLASSSOMETHING", string.Empty),
                new MetaPersistentType(this.ExampleClassTextBefore, string.Empty),
                new MetaPrimitiveMember("fk", this.ExamplePropertyTextBefore, new MetaPrimitiveType(typeof(int))));
        }

        internal override void ResetState()
        {
            // The base reset runs first; its setters already refresh the preview, and the lines
            // below each refresh it again with the navigation defaults.
            base.ResetState();
            // Navigation defaults differ from the base: collections are pluralized and both
            // navigation modes start as Class, which leaves prefix/suffix disabled.
            this.SelectedCollectionsPluralizationMode = Telerik.OpenAccess.Metadata.PluralizationModes.Pluralize;
            this.SelectedNavigationReferenceMode = ReferenceNavigationMode.Class;
            this.SelectedNavigationCollectionMode = CollectionNavigationMode.Class;
            this.ShouldApplyPropertyNamingRuleOnReference = true;
            this.ExamplePropertyTextBefore = null;
            this.ExampleClassTextBefore = null;
        }

        internal override void InitializeTooltips()
        {
            //Initializes the general controls tooltips.
            this.InitializeControlsTooltips();

            //Initializes the collections pluralization tooltip description.
            this.InitializeCollectionsPluralizationDecription();
            //Initializes the reference navigation description tooltip.
            this.InitializeNavigationReferenceDescriptionTooltip();
            //Initializes the reference pluralization description tooltip.
            this.InitializePluralizationTooltip();
            //Initializes the collection navigation description tooltip.
            this.InitializeNavigationCollectionDescriptionTooltip();
        }

        internal override void SetTooltipData(TooltipData tooltip)
        {
            if (tooltip == null)
            {
                throw new System.ArgumentNullException("tooltip");
            }
            // The base keeps its own copy for the inherited TooltipData getter, and this class
            // stores the same instance in its own field.
            base.SetTooltipData(tooltip);
            this.tooltipData = tooltip;
        }

        #endregion

        /// <summary>
        /// Initializes the controls tooltip decriptions.
        /// </summary>
        protected override void InitializeControlsTooltips()
        {
            this.AddPrefixDecription = new TooltipData("Add Prefix", "Add a prefix to the foreign key property name.");
            this.AddSuffixDecription = new TooltipData("Add Suffix", "Add a suffix to the foreign key property name.");
            this.RemovePrefixDecription = new TooltipData("Remove Prefix(es)", "Remove prefix(es) from the foreign key property name.");
            this.RemoveSuffixDecription = new TooltipData("Remove Suffix(es)", "Remove suffix(es) from the foreign key property name.");

            this.sampleClassTextDescription = new TooltipData("Sample Class Name", "The sample class name is used to see what the name of the generated navigational properties will be, considering the specified naming settings.");
            this.samplePropertyTextDescription = new TooltipData("Sample Property Name", "The sample foreign key property name is used to see what the name of the generated navigational properties will be, considering the specified naming settings.");

            this.shouldApplyPropertyNamingRuleDescription = new TooltipData("Apply Property naming rules", "Apply the naming settings from the Property tab, to the navigation reference side of the 1:M and 1:1 associations.");
        }
        private void InitializeNavigationReferenceDescriptionTooltip()
        {
            this.navigationReferenceDescription = new TooltipData("Navigation Reference", "Select which string should be used as a basis for the reference navigation property naming in 1:M associations. The following options are available:");
            this.navigationReferenceDescription.Items = new List<TooltipData>()
                {
                    new TooltipData(NavigationModeClass, "Base the reference side navigation property name on the opposite class name."),
                    new TooltipData(NavigationModeForeignKeyProperty, "Base the reference side navigation property name on the foreign key property name.")
                };
        }

        private void InitializeNavigationCollectionDescriptionTooltip()
        {
            this.navigationCollectionDescription = new TooltipData("Navigation Collection", "Select which string should be used as a basis for the collection navigation property naming in 1:M associations. The following options are available:");
            this.navigationCollectionDescription.Items = new List<TooltipData>()
                {
                    new TooltipData(NavigationModeClass, "Base the collection side navigation property name on the opposite class name."),
                    new TooltipData(NavigationModeClass + "_" + NavigationModeFKProperty, "Base the collection side navigation property name on the opposite class name and the foreign key property name, separated by an underscore."),
                    new TooltipData(NavigationModeFKProperty + "_" + NavigationModeClass , "Base the collection side navigation property name on the foreign key property name and the opposite class name, separated by an underscore.")
                };
        }

        internal override void InitializePluralizationTooltip()
        {
            this.pluralizationDescription = new TooltipData("Foreign Key Pluralization", "The Pluralization option controls the navigation reference object pluralization. The following options are available:");
            InitializePluralizationItemsTooltip(pluralizationDescription);
        }

        private void InitializeCollectionsPluralizationDecription()
        {
            this.collectionsPluralizationDescription = new TooltipData("Collections Pluralization", "Controls the pluralization of the collection fields.");
            InitializePluralizationItemsTooltip(collectionsPluralizationDescription);
        }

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

        #region ModelView Members

        /// <inheritdoc/>
        public override void Activate(IStoreDataContainer session)
        {
            NamingRules namingRulesNavigation = session.GetData<NamingRules>(NamingRulesType.NavigationProperty.ToString());
            NamingRules namingRules = session.GetData<NamingRules>(NamingRulesType.Property.ToString());

            // The navigation preview uses both the navigation and the property rules, so the
            // session is only applied when both are present; otherwise the current settings stay.
            if (namingRulesNavigation != null && namingRules != null)
            {
                // Fresh defaults for the current language are taken before the copies, so settings
                // not held by NamingRules start from known values.
                this.NamingSettings = ModelNamingSettings.GetDefaultNamingSettings(Language);
                CopyNamingRules(namingRulesNavigation, NamingSettings.NavigationPropertyRules);
                CopyNamingRules(namingRules, NamingSettings.PropertyRules);
                // Loads the navigation rules into the view, which also refreshes the previews with
                // the combined settings.
                this.SetFromNamingRulesToViewModel(namingSettings.NavigationPropertyRules);
            }

        }

        #endregion
    }
}
