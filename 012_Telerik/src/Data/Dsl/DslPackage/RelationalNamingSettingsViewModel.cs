/*
 * Backs the wizard page where relational naming settings are chosen, keeping its state in bindable
 * properties that raise change notifications. Initialize reads the MetadataContainer from the
 * session and loads the current name generator and mapping options into these properties. Changing
 * the strategy, casing, keyword-check or delimit option makes the setter rebuild both the
 * explanatory InfoMessage and a live preview of how the sample name "MyTableName" will look.
 * SelectedMode drives UseModelNames and CanCheckReservedWords together. Finish writes the chosen
 * values back into the same container, so Initialize must have stored it first.
 */
namespace Telerik.Data.Dsl.DslPackage
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using TeldaTor.Relational.sql;

    using Telerik.OpenAccess.Common.UI;
    using Telerik.OpenAccess.Metadata;

    public class RelationalNamingSettingsViewModel : PartViewModel<IRelationalNamingSettingsView>
    {
        /// <summary>
        /// The {0} placeholder receives the lower-cased strategy name, for example "properties".
        /// </summary>
        private const string SourceStrategyInfo = "The generated relational names will be based on your class and {0} names. ";
        /// <summary>
        /// {0} is the strategy name, {1} is " not" or empty, and {2} appends one of the two warning
        /// tails below.
        /// </summary>
        private const string UseModelNamesInfo = "The {0} names will{1} be changed{2}";
        private const string WarningForConflicts = ", any casing specified will be kept and no word breaks will be inserted. Please note that the identifiers will be shortened when they exceed the maximum allowed length for the particular backend.";
        private const string WarningForNameChanges = " in order to comply with the currently selected backend. The names will have their camel casing removed - a word break symbol will be applied before each capital letter. This is the default behavior of the Telerik Data Access naming generation.";
        private const string EscapingInfo = "The generated relational names will{0} be escaped.";
        private const string Example = "Example: Name will become {0}.";
        /// <summary>
        /// {0} and {1} receive the opening and closing delimiters, either "[" and "]" or empty
        /// strings, so this yields "[Name]" or "Name".
        /// </summary>
        private const string ExampleUseModelNames = "{0}Name{1}";
        /// <summary>
        /// Used whenever names are not kept as written or the keyword check is on; formatted like
        /// the pattern above, giving "[Nme]" or "Nme".
        /// </summary>
        private const string ExampleDoNotUseModelNames = "{0}Nme{1}";
        /// <summary>
        /// Always appended as a fixed line, whatever options are chosen.
        /// </summary>
        private const string ExampleCorrectInvalidSymbols = "Backend invalid characters will be replaced with 'string.Empty'.";

        /// <summary>
        /// Set only by a successful Initialize; Finish reads and writes through it.
        /// </summary>
        private MetadataContainer container;
        private NamingSourceStrategy namingStrategy;
        private bool useModelNames;
        private bool delimit;
        private string infoMessage;
        private Dictionary<NamingSourceStrategy, string> namingStrategyMap;
        /// <summary>
        /// Replaced with a fresh generator on every preview refresh, so it holds no settings
        /// between calls.
        /// </summary>
        private DefaultRelationalNameGenerator nameGenerator;
        private string exampleTextAfter;
        private string exampleTextBefore;
        private Dictionary<RelationalNamingMode, string> descriptionMap;        
        private RelationalNamingMode selectedMode;
        private bool canCheckReservedWords;
        private bool checkForKeyWords;
        private TooltipData tooltipData;
        private TooltipData sourceStrategyToolTip;
        private TooltipData selectedModeToolTip;
        private TooltipData checkReservedWordsToolTip;
        private TooltipData delimitToolTip;
        private TooltipData sampleTextToolTip;
        
        /// <summary>
        /// Creates its own concrete view; the other constructor lets a caller supply any
        /// IRelationalNamingSettingsView.
        /// </summary>
        public RelationalNamingSettingsViewModel()
            : base(new RelationalNamingSettingsView())
		{
		}

		public RelationalNamingSettingsViewModel(IRelationalNamingSettingsView view)
			: base(view)
		{
		}

        /// <summary>
        /// This and the following tooltip properties return null until InitializeTooltips has run.
        /// </summary>
        public override TooltipData TooltipData
        {
            get 
            {
                return tooltipData;
            }
        }

        public TooltipData DelimitToolTip
        {
            get
            {
                return delimitToolTip;
            }
        }

        public TooltipData CheckReservedWordsToolTip
        {
            get
            {
                return checkReservedWordsToolTip;
            }
        }

        public TooltipData SourceStrategyToolTip
        {
            get
            {
                return sourceStrategyToolTip;
            }
        }

        public TooltipData SelectedModeToolTip
        {
            get
            {
                return selectedModeToolTip;
            }
        }

        public TooltipData SampleTextToolTip
        {
            get
            {
                return sampleTextToolTip;
            }
        }

        public NamingSourceStrategy NamingStrategy
        {
            get
            {
                return namingStrategy;
            }
            // Only a real change notifies and refreshes the message and preview, so setting the
            // same value again costs nothing.
            set
            {
                if (value != namingStrategy)
                {
                    namingStrategy = value;
                    this.OnPropertyChanged("NamingStrategy");
                    this.UpdateInfoMessage();    
                    this.UpdateAfterText();
                }
            }
        }

        public bool CheckForKeyWords
        {
            get
            {
                return checkForKeyWords;
            }
            set
            {
                if (checkForKeyWords != value)
                {
                    checkForKeyWords = value;
                    this.OnPropertyChanged("CheckForKeyWords");
                    this.UpdateInfoMessage();    
                    this.UpdateAfterText();
                }
            }
        }

        public bool CanCheckReservedWords
        {
            get
            {
                return canCheckReservedWords;
            }
            // Only raises a notification; it does not touch CheckForKeyWords or the generated
            // texts.
            set
            {
                if (canCheckReservedWords != value)
                {
                    canCheckReservedWords = value;
                    this.OnPropertyChanged("CanCheckReservedWords");
                }
            }
        }

        public bool UseModelNames
        {
            get 
            {
                return useModelNames; 
            }
            // True keeps model names as written, and Finish stores the inverse as RemoveCamelCase
            // and RemoveLeadingUnderscores.
            set 
            {
                if (useModelNames != value)
                {
                    useModelNames = value;
                    this.OnPropertyChanged("UseModelNames");    
                    this.UpdateInfoMessage();
                    this.UpdateAfterText();
                }
            }
        }

        public string InfoMessage
        {
            get 
            {
                return infoMessage;
            }
            set 
            {
                if (!string.Equals(value, infoMessage))
                {
                    infoMessage = value;
                    this.OnPropertyChanged("InfoMessage");
                }
            }
        }

        public bool Delimit
        {
            get 
            {
                return delimit;
            }
            set 
            {
                if (delimit != value)
                {
                    delimit = value;
                    this.OnPropertyChanged("Delimit");    
                    this.UpdateInfoMessage();
                    this.UpdateAfterText();
                }
            }
        }

        public override string Title
        {
            get
            {
                return "Define Relational Naming Settings";
            }
        }
        
        public override string ShortName
        {
            get
            {
                return "Database Names";
            }
        }

        public string ExampleTextAfter
        {
            get
            {
                return exampleTextAfter;
            }
            // Set by UpdateAfterText rather than by the user, so it triggers no further refresh.
            set
            {
                if (!string.Equals(value, exampleTextAfter))
                {
                    exampleTextAfter = value;
                    this.OnPropertyChanged("ExampleTextAfter");
                }
            }
        }

        public string ExampleTextBefore
        {
            get
            {
                return exampleTextBefore;
            }
            // Editing the sample text re-runs the preview immediately.
            set
            {
                if (!string.Equals(value, exampleTextBefore))
                {
                    exampleTextBefore = value;
                    this.OnPropertyChanged("ExampleTextBefore");
                    this.UpdateAfterText();
                }
            }
        }

        /// <summary>
        /// Built on first read and cached; the labels describe the two modes offered by the page.
        /// </summary>
        public Dictionary<RelationalNamingMode, string> DescriptionMap
        {
            get 
            {
                if (descriptionMap == null) 
                {
                    descriptionMap = new Dictionary<RelationalNamingMode, string>
                    {
                        { RelationalNamingMode.Basic, "Use input string as object name" },
                        { RelationalNamingMode.OpenAccessAlgorithm, "Generate valid object name" }
                    };
                }
                return descriptionMap;
            }
        }

        /// <summary>
        /// Offers only Properties and Fields, which is why Initialize maps a stored Both strategy
        /// to Properties.
        /// </summary>
        public Dictionary<NamingSourceStrategy, string> NamingStrategyMap
        {
            get 
            {
                if (namingStrategyMap == null) 
                {
                    namingStrategyMap = new Dictionary<NamingSourceStrategy, string>
                    {
                        { NamingSourceStrategy.Properties, "Properties" },
                        { NamingSourceStrategy.Fields, "Fields" }
                    };
                }
                return namingStrategyMap;
            }
        }

        public RelationalNamingMode SelectedMode 
        {
            get 
            {
                return selectedMode;
            }
            // Changing the mode goes through UpdateSelectedMode, which sets UseModelNames and so
            // refreshes the message and preview as well.
            set 
            {
                if (selectedMode != value)
                {
                    selectedMode = value;
                    this.OnPropertyChanged("SelectedMode");    
                    this.UpdateSelectedMode();
                }
            }
        }

        public override bool IsPageSkippable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Rebuilds the whole message each time from the current option values. For example, with
        /// Properties, names kept, no keyword check and Delimit on, it says the properties names
        /// will not be changed and ends with "Example: Name will become [Name]."
        /// </summary>
        private void UpdateInfoMessage()
        {
            StringBuilder builder = new StringBuilder();
            var strategyString = this.NamingStrategy.ToString().ToLowerInvariant();
            builder.AppendFormat(SourceStrategyInfo, strategyString);

            // Picks the example pattern in stages: keyword checking or changed names switch to the
            // second pattern, and Delimit later fills in the brackets.
            var codeExampleString = ExampleUseModelNames;            
            if (this.CheckForKeyWords)
            {
                codeExampleString = ExampleDoNotUseModelNames;
            }

            if (this.UseModelNames)
            {
                builder.AppendFormat(UseModelNamesInfo, strategyString, " not", WarningForConflicts);                
            }
            else
            {
                builder.AppendFormat(UseModelNamesInfo, strategyString, string.Empty, WarningForNameChanges);
                // Changed names always use the second pattern, even when keyword checking is off.
                codeExampleString = ExampleDoNotUseModelNames;
            }
            
            builder.AppendLine();
            builder.Append(ExampleCorrectInvalidSymbols);
            builder.AppendLine();

            string escapingInfo = string.Empty;
            if (this.Delimit)
            {
                codeExampleString = string.Format(codeExampleString, "[", "]");                
            }
            else
            {
                escapingInfo = " not";
                codeExampleString = string.Format(codeExampleString, string.Empty, string.Empty);
            }
            builder.AppendFormat(EscapingInfo, escapingInfo);
            builder.AppendLine();

            builder.AppendFormat(Example, codeExampleString);
            
            // Goes through the setter, so the view is notified only if the text actually differs.
            this.InfoMessage = builder.ToString();
        }
        
        public override void Initialize(IStoreDataContainer session)
        {
            // A null session throws, while missing metadata only shows an error and leaves the
            // page unloaded.
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            MetadataContainer mainContainer = session.GetData<MetadataContainer>("MetadataContainer");
            if (mainContainer == null)
            {
                base.ShowError("Metadata is null.");
                return;    
            }

            this.container = mainContainer;

            // Setting this first already runs a preview with default options; the explicit
            // refreshes at the end redo it with the loaded values.
            this.ExampleTextBefore = "MyTableName";

            MetaNameGenerator nameGenerator = this.container.NameGenerator;
            if (nameGenerator != null)
            {
                // Both has no entry in NamingStrategyMap, so it is shown as Properties, and Finish
                // will then save Properties.
                if (nameGenerator.SourceStrategy == NamingSourceStrategy.Both)
                {
                    this.NamingStrategy = NamingSourceStrategy.Properties;
                }
                else
                {
                    this.NamingStrategy = nameGenerator.SourceStrategy;     
                }
                
                // Stored settings hold the inverse flag, so RemoveCamelCase false means model
                // names are used.
                this.UseModelNames = !nameGenerator.RemoveCamelCase;
                this.CheckForKeyWords = nameGenerator.ResolveReservedWords;
            }

            // Without a default mapping, Delimit keeps its current value, false for a new
            // instance.
            if (this.container.DefaultMapping != null)
            {
                this.Delimit = mainContainer.DefaultMapping.UseDelimitedSQL;
            }

            // The mode is derived from UseModelNames rather than stored, so reopening the page
            // restores it from the casing flag.
            if (this.UseModelNames)
            {
                this.SelectedMode = RelationalNamingMode.Basic;
                // The SelectedMode setter does nothing when the mode is already Basic, so this
                // line keeps the keyword option enabled in that case too.
                this.CanCheckReservedWords = true;

            }
            else
            {
                this.SelectedMode = RelationalNamingMode.OpenAccessAlgorithm;
            }

            // Setters only refresh on change, so if every loaded value equals the defaults nothing
            // has updated yet; these calls make sure both texts match the loaded state.
            this.UpdateAfterText();    
            this.UpdateInfoMessage();
        }

		public override void Finish()
		{
            this.UpdateSettingsFromView();
		}

        /// <summary>
        /// Copies the page state into the container's name generator and default mapping. Both must
        /// be non-null, as Initialize only found them on a container it stored.
        /// </summary>
        internal void UpdateSettingsFromView()
        {
            this.container.NameGenerator.RemoveCamelCase = !this.UseModelNames;
            // Leading underscores follow the same switch as camel casing; the preview generator
            // has no matching setting.
            this.container.NameGenerator.RemoveLeadingUnderscores = !this.UseModelNames;
            this.container.NameGenerator.SourceStrategy = this.NamingStrategy;
            this.container.DefaultMapping.UseDelimitedSQL = this.Delimit;
            this.container.NameGenerator.ResolveReservedWords = this.CheckForKeyWords;
        }

        /// <summary>
        /// Computes the preview from ExampleTextBefore. With model names kept it passes the text
        /// through. Otherwise generateClassTableName transforms it. Delimit then wraps it in
        /// brackets before the optional reserved-word check. For example, "MyTableName" with names
        /// kept, Delimit on and keyword check off becomes "[MyTableName]".
        /// </summary>
        internal virtual void UpdateAfterText()
        {            
            string exampleNameBefore = string.Empty;
            
            // A new generator each time picks up the current flags without carrying over state
            // from earlier previews.
            this.nameGenerator = new DefaultRelationalNameGenerator();

            this.nameGenerator.ResolveReservedWords = this.CheckForKeyWords;
            this.nameGenerator.RemoveCamelCase = !this.UseModelNames;
            this.nameGenerator.SourceStrategy = this.NamingStrategy;
            
            if (this.UseModelNames)
            {   
                exampleNameBefore = this.ExampleTextBefore;
            }
            else
            {
                exampleNameBefore = this.nameGenerator.generateClassTableName(this.ExampleTextBefore);
            }

            if (this.Delimit)
            {
                exampleNameBefore = "[" + exampleNameBefore + "]";
            }
            
            if (this.CheckForKeyWords)
            {
                // The check sees the already bracketed name when Delimit is on.
                this.ExampleTextAfter = nameGenerator.CheckForReservedWords(exampleNameBefore);
            }
            else 
            {
                this.ExampleTextAfter = exampleNameBefore;
            }
        }

        /// <summary>
        /// Keeps the mode, the casing flag and the keyword option in step: Basic keeps names and
        /// enables keyword checking, and the other mode changes names and disables it.
        /// </summary>
        private void UpdateSelectedMode()
        {
            if (this.SelectedMode == RelationalNamingMode.Basic)
            {
                this.UseModelNames = true;
                this.CanCheckReservedWords = true;
            }
            else
            {
                this.UseModelNames = false;
                this.CanCheckReservedWords = false;
            }
        }

        /// <summary>
        /// Builds every tooltip object exposed by the page, including the per-option entries listed
        /// under the strategy and mode tooltips.
        /// </summary>
        internal override void InitializeTooltips()
        {
            this.tooltipData = new TooltipData(
                    "Database Names", 
                    "Customize the way table and column names are generated when the database is created or migrated.");

            this.sourceStrategyToolTip = new TooltipData("Base column names on", "Specifies the base string used to generate column names.");
            this.sourceStrategyToolTip.Items = new List<TooltipData>();
            this.sourceStrategyToolTip.Items.Add(new TooltipData("Properties", "The names of the public properties are transformed to create column names."));
            this.sourceStrategyToolTip.Items.Add(new TooltipData("Fields", "The names of the private fields are transformed to create column names."));

            this.selectedModeToolTip = new TooltipData("Name processing", "Specifies the algorithm used during name processing.");
            this.selectedModeToolTip.Items = new List<TooltipData>();
            this.selectedModeToolTip.Items.Add(new TooltipData("Use input string as object name", "The base name is not modified."));
            this.selectedModeToolTip.Items.Add(new TooltipData("Generate valid object name", "The base name is always processed to guarantee a valid name on the server."));

            this.checkReservedWordsToolTip = new TooltipData(
                    "Check for reserved words",
                    "Specifies whether the generated identifiers are changed if they match a reserved word on the server.");

            this.delimitToolTip = new TooltipData(
                    "Delimit identifiers",
                    "Specifies if the generated identifiers are escaped on the database server.");
            
            this.sampleTextToolTip = new TooltipData(
                    "Sample Text",
                    "The sample text is used to see what the name of the generated table will be, considering the specified database naming settings.");
        }
    }
}
