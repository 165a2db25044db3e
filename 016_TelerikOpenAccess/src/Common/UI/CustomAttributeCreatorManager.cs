/*
 * Holds the state behind a dialog where a user types a custom attribute. It checks that attribute
 * against the attributes found in the current project's references and reports validity, error
 * text and auto-complete status through property-change notifications. Initialize stores the
 * session and starts a background worker. Through the project helper, the worker fills a
 * name-to-namespaces map, a full-name-to-information map and the class and property suggestion
 * lists. ParseAttribute then parses AttributeText and resolves the parsed name to exactly one
 * namespace. When options ask for it, it also checks that the attribute may be applied to a class
 * or property. Both maps stay null until the worker fills them, and after InvalidateInformation
 * clears them.
 */
namespace Telerik.OpenAccess.Common.UI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;

    using Telerik.OpenAccess.Common.UI.ViewModels.CustomAttributesDialog;
    using Telerik.OpenAccess.Metadata;

    internal class CustomAttributeCreatorManager : INotifyPropertyChanged, IDisposable
    {
        #region Consts

        /// <summary>
        /// Once AttributeText reaches this length, the status may show a potential-match count;
        /// shorter or empty text shows "Ready".
        /// </summary>
        public const int MINIMAL_SEARCH_TEXT_FIZE = 3;

        public const string ERRORMESSAGE_CANT_RESOLVE_ATTRIBUTE = "The attribute was not resolved from any of the referenced assemblies. (Are you missing a reference?)";

        /// <summary>
        /// {0} receives the candidate namespaces joined by Environment.NewLine, one per line.
        /// </summary>
        public const string ERRORMESSAGE_MULTIPLE_ATTRIBUTES_MATCHED = "The specified attribute was found in the following namespaces: \r\n{0}";
        /// <summary>
        /// {0} becomes "a class" when AppliedOverClass is set, otherwise "a property".
        /// </summary>
        public const string ERRORMESSAGE_ATTRIBUTE_TARGET_MISMATCH = "This attribute cannot be applied over {0}";

        #endregion

        #region Variables

        /// <summary>
        /// Backing delegate for PropertyChanged, replaced atomically by the event accessors and
        /// read by OnPropertyChanged.
        /// </summary>
        private PropertyChangedEventHandler propertyChanged;

        /// <summary>
        /// One parser is reused; after each parse its IsDataValid, ErrorMessage and ParsedAttribute
        /// are copied into this object.
        /// </summary>
        private AttributeParser attributeParser;

        private string attributeText;

        /// <summary>
        /// Wired in the constructor and started by Initialize; it fills the maps and suggestion
        /// lists off the calling thread.
        /// </summary>
        private BackgroundWorker loadAssembliesWorker;

        private ICustomAttributeProjectHelper projectHelper;

        /// <summary>
        /// Null means no count is known, and then the status text is not replaced by a count.
        /// </summary>
        private int? filteredCount;

        /// <summary>
        /// Raw status text; the AutoCompleteState getter adds the "Auto-Complete: " prefix.
        /// </summary>
        private string autoCompleteState;

        private IEnumerable<string> classAutoComplete;

        private IEnumerable<string> propertyAutoComplete;

        #endregion

        #region Events

        /// <summary>
        /// Subscription is lock-free, so handlers can be added from any thread while the worker
        /// raises notifications.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler oldHandler;
                PropertyChangedEventHandler currentHandler = this.propertyChanged;
                do
                {
                    oldHandler = currentHandler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Combine(oldHandler, value);
                    // CompareExchange stores the combined delegate only if the field still holds
                    // oldHandler, and it returns the value it found. If another thread changed the
                    // field in between, the returned value differs, so the loop retries the
                    // combine on that newer delegate rather than losing the other change.
                    currentHandler = Interlocked.CompareExchange(ref this.propertyChanged, newHandler, oldHandler);
                }
                while (currentHandler != oldHandler);
            }
            // Same compare-and-swap retry as add, using Delegate.Remove instead.
            remove
            {
                PropertyChangedEventHandler oldHandler;
                PropertyChangedEventHandler currentHandler = this.propertyChanged;
                do
                {
                    oldHandler = currentHandler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Remove(oldHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref this.propertyChanged, newHandler, oldHandler);
                }
                while (currentHandler != oldHandler);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// True while the worker loads assemblies; while set, the status text reads "Loading
        /// attributes...".
        /// </summary>
        public bool IsBusy { get; set; }

        /// <summary>
        /// Overwritten on each ParseAttribute; the later resolution and target checks can only turn
        /// it false, never back to true.
        /// </summary>
        public bool IsDataValid { get; set; }

        public string ErrorMessage { get; set; }

        public int? FilteredCount
        {
            get
            {
                return this.filteredCount;
            }

            set
            {
                // A new count is stored and announced even when equal to the old one.
                this.filteredCount = value;
                this.OnPropertyChanged("FilteredCount");

                // Passing false marks this as a non-text change, the only case in which the status
                // can show the count.
                this.SetAutocompleteBoxState(false);
            }
        }

        public string AttributeText
        {
            get
            {
                return this.attributeText;
            }

            set
            {
                // Assigning the same text does nothing, so no notification or status refresh
                // happens.
                if (value != attributeText)
                {
                    attributeText = value;
                    this.OnPropertyChanged("AttributeText");

                    // Passing true keeps the status from showing a count on a text change. It
                    // becomes "Ready" for text under three characters and otherwise stays as it
                    // was, though the notification is still raised.
                    this.SetAutocompleteBoxState(true);
                }
            }
        }

        #endregion

        #region Properties
        public IStoreDataContainer Session { get; set; }

        /// <summary>
        /// Keyed by the attribute's short type name; each value lists the namespaces where that
        /// name was found.
        /// </summary>
        internal IDictionary<string, IList<string>> AvailableAttributesNamespaces { get; set; }

        /// <summary>
        /// Keyed by "Namespace.Name" (see GetCurrentAttributeKey); more than one entry under a key
        /// means several matches.
        /// </summary>
        internal IDictionary<string, IList<AttributeInformation>> AvailableAttributesInformation { get; set; }

        public IEnumerable<string> ClassAutoComplete
        {
            get
            {
                return this.classAutoComplete;
            }

            set
            {
                this.classAutoComplete = value;
                this.OnPropertyChanged("ClassAutoComplete");
            }
        }

        public IEnumerable<string> PropertyAutoComplete
        {
            get
            {
                return this.propertyAutoComplete;
            }

            set
            {
                this.propertyAutoComplete = value;
                this.OnPropertyChanged("PropertyAutoComplete");
            }
        }

        public string AutoCompleteState
        {
            get
            {
                // A null field formats as an empty string, so this never returns null.
                return string.Format("Auto-Complete: {0}", this.autoCompleteState);
            }

            set
            {
                if (value == autoCompleteState)
                {
                    this.autoCompleteState = value;
                    this.OnPropertyChanged("AutoCompleteState");
                }
            }
        }

        /// <summary>
        /// Null when no session is set; otherwise the "Project" entry stored in the session.
        /// </summary>
        internal EnvDTE.Project CurrentProject
        {
            get
            {
                if (this.Session == null)
                {
                    return null;
                }

                return this.Session.GetData<EnvDTE.Project>("Project");
            }
        }

        public MetaCustomAttribute CustomAttribute { get; set; }

        public IList<AttributeInformation> CurrentAttributeInformation { get; set; }
        #endregion

        public CustomAttributeCreatorManager()
            : this(new SeparateAppDomainProjectHelper())
        {
        }

        /// <summary>
        /// The worker is created and wired here so that Initialize only has to start it.
        /// </summary>
        public CustomAttributeCreatorManager(ICustomAttributeProjectHelper projectHelper)
        {
            this.projectHelper = projectHelper;
            this.attributeParser = new AttributeParser();

            this.loadAssembliesWorker = new BackgroundWorker();
            this.loadAssembliesWorker.DoWork += this.loadAssembliesWorker_DoWork;
            this.loadAssembliesWorker.RunWorkerCompleted += this.loadAssembliesWorker_RunWorkerCompleted;
        }

        #region Methods

        /// <summary>
        /// Session is set before the worker starts because DoWork reads CurrentProject from it.
        /// Calling this again while the worker is still running makes BackgroundWorker throw
        /// InvalidOperationException.
        /// </summary>
        public void Initialize(IStoreDataContainer session)
        {
            this.Session = session;
            this.loadAssembliesWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Returns false when nothing valid is parsed or no key is found. With a single match it
        /// returns that attribute's AllowMultiple; with two or more matches it returns true.
        /// </summary>
        public bool DoesCurrentAttributeAllowMultiple()
        {
            if (this.CustomAttribute == null || !this.IsDataValid)
            {
                return false;
            }

            var name = this.GetCurrentAttributeKey();

            if (name != null && this.AvailableAttributesInformation.ContainsKey(name) && this.AvailableAttributesInformation[name].Count == 1)
            {
                return this.AvailableAttributesInformation[name][0].AllowMultiple;
            }

            if (name != null && this.AvailableAttributesInformation.ContainsKey(name) && this.AvailableAttributesInformation[name].Count > 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The order matters. Namespace resolution reads the parser's result, and the target check
        /// builds its lookup key from the namespace resolution just applied. A null options object
        /// skips the target check.
        /// </summary>
        public void ParseAttribute(AttributeParseOptions options = null)
        {
            this.attributeParser.ParseAttribute(this.AttributeText);
            this.IsDataValid = this.attributeParser.IsDataValid;
            this.ErrorMessage = this.attributeParser.ErrorMessage;

            this.AppliedResolvedNamespaces();
            this.ValidateAttributeTarget(options);
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// Runs only when the data is still valid and options.ValidateAttributeTarget is set. With
        /// the information map not loaded, GetCurrentAttributeKey returns null and this reports the
        /// can't-resolve error.
        /// </summary>
        private void ValidateAttributeTarget(AttributeParseOptions options)
        {
            bool validate = options != null && options.ValidateAttributeTarget;

            if (this.IsDataValid && validate)
            {
                string key = this.GetCurrentAttributeKey();

                // Single result from the available attributes
                if (key != null && this.AvailableAttributesInformation[key].Count == 1)
                {
                    this.CurrentAttributeInformation = this.AvailableAttributesInformation[key];

                    AttributeInformation attributeInformation = this.AvailableAttributesInformation[key][0];

                    // The attribute passes if either requested place is among its targets.
                    // Example: AppliedOverProperty only, and the attribute targets classes only;
                    // both flags are false, so the error says "a property".
                    bool classCorrectTarget = options.AppliedOverClass && attributeInformation.IsAttributeTargetClass;
                    bool propertyCorrectTarget = options.AppliedOverProperty && attributeInformation.IsAttributeTargetProperty;

                    bool correctTarget = classCorrectTarget || propertyCorrectTarget;

                    if (!correctTarget)
                    {
                        this.IsDataValid = false;
                        this.ErrorMessage = string.Format(ERRORMESSAGE_ATTRIBUTE_TARGET_MISMATCH, options.AppliedOverClass ? "a class" : "a property");
                    }
                }

                // Multiple results are found
                else if (key != null && this.AvailableAttributesInformation[key].Count > 1)
                {
                    // With several matches there is no single target set to check, so the data
                    // stays valid.
                    this.CurrentAttributeInformation = this.AvailableAttributesInformation[key];
                }

                // No results available from the available attributes
                else
                {
                    this.IsDataValid = false;
                    this.ErrorMessage = ERRORMESSAGE_CANT_RESOLVE_ATTRIBUTE;
                }
            }
        }

        /// <summary>
        /// Builds "Namespace.Name", then tries that key and the key with "Attribute" appended. For
        /// example, "N.Key" is tried first and then "N.KeyAttribute", with null if neither exists.
        /// CustomAttribute must be non-null.
        /// </summary>
        private string GetCurrentAttributeKey()
        {
            var durrentAttribute = string.Format("{0}.{1}", this.CustomAttribute.Namespace, this.CustomAttribute.Name);

            if (this.AvailableAttributesInformation != null && this.AvailableAttributesInformation.ContainsKey(durrentAttribute))
            {
                return durrentAttribute;
            }

            if (this.AvailableAttributesInformation != null && this.AvailableAttributesInformation.ContainsKey(durrentAttribute + "Attribute"))
            {
                return durrentAttribute + "Attribute";
            }

            return null;
        }

        /// <summary>
        /// Only a valid parse replaces CustomAttribute. A single known namespace is adopted when
        /// none was typed or the typed one matches. Otherwise, the typed namespace must appear
        /// exactly once in the list.
        /// </summary>
        private void AppliedResolvedNamespaces()
        {
            if (this.IsDataValid)
            {
                this.CustomAttribute = this.attributeParser.ParsedAttribute;

                IList<string> resolvedNamespaces = this.GetResolvedNamespaces(this.CustomAttribute.Name);

                if (resolvedNamespaces.Count == 1)
                {
                    if (string.IsNullOrEmpty(this.CustomAttribute.Namespace) || resolvedNamespaces[0] == this.CustomAttribute.Namespace)
                    {
                        this.CustomAttribute.Namespace = resolvedNamespaces[0];
                        return;
                    }
                }

                // Example: Name "Key" found in ["A","B"] with no namespace typed; Equals against
                // null counts zero, so parsing fails and the error lists A and B on separate
                // lines.
                if (resolvedNamespaces.Count > 0)
                {
                    if (resolvedNamespaces.Count(x => x.Equals(this.CustomAttribute.Namespace)) == 1)
                    {
                        return;
                    }
                }

                // A single known namespace that differs from the typed one also reaches here and
                // gets the multiple-namespaces message naming that one namespace.
                this.IsDataValid = false;

                if (resolvedNamespaces.Count == 0)
                {
                    this.ErrorMessage = ERRORMESSAGE_CANT_RESOLVE_ATTRIBUTE;
                }
                else
                {
                    var foundIn = string.Join(Environment.NewLine, resolvedNamespaces);

                    var error = string.Format(ERRORMESSAGE_MULTIPLE_ATTRIBUTES_MATCHED, foundIn);

                    this.ErrorMessage = error;
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanged on the calling thread, which is the worker thread when called
        /// from DoWork.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (this.propertyChanged != null)
            {
                this.propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Reads the "MetadataContainer" entry from the session; Session must be set first.
        /// </summary>
        public MetadataContainer GetMetadataContainer()
        {
            MetadataContainer container = this.Session.GetData<MetadataContainer>("MetadataContainer");

            return container;
        }

        /// <summary>
        /// Tries the exact name, then name + "Attribute". It returns a new empty list when the name
        /// is empty, the map is not loaded or neither key exists, so callers can test Count without
        /// a null check.
        /// </summary>
        private IList<string> GetResolvedNamespaces(string attributeType)
        {
            if (!string.IsNullOrEmpty(attributeType) && this.AvailableAttributesNamespaces != null && this.AvailableAttributesNamespaces.ContainsKey(attributeType))
            {
                var namespaces = this.AvailableAttributesNamespaces[attributeType];

                return namespaces;
            }

            if (!string.IsNullOrEmpty(attributeType)
                && this.AvailableAttributesNamespaces != null
                && this.AvailableAttributesNamespaces.ContainsKey(attributeType + "Attribute"))
            {
                var namespaces = this.AvailableAttributesNamespaces[attributeType + "Attribute"];

                return namespaces;
            }

            return new List<string>();
        }
        #endregion

        #region Events
        /// <summary>
        /// A count is shown only when this is not a text change, the text has at least
        /// MINIMAL_SEARCH_TEXT_FIZE characters and FilteredCount has a value. A count of 1 gives "1
        /// potential match" and 5 gives "5 potential matches". Null text while not busy returns
        /// without a notification.
        /// </summary>
        private void SetAutocompleteBoxState(bool firedOnAttributesTextChanged)
        {
            if (this.IsBusy)
            {
                this.autoCompleteState = "Loading attributes...";
            }
            else if (this.AttributeText == null)
            {
                return;
            }
            else
            {
                if (!firedOnAttributesTextChanged && this.AttributeText.Length >= MINIMAL_SEARCH_TEXT_FIZE && !string.IsNullOrEmpty(this.AttributeText))
                {
                    if (this.FilteredCount.HasValue)
                    {
                        if (this.FilteredCount == 1 && this.FilteredCount.HasValue)
                        {
                            this.autoCompleteState = "1 potential match";
                        }
                        else
                        {
                            this.autoCompleteState = string.Format("{0} potential matches", this.FilteredCount);
                        }
                    }
                }
                else if (string.IsNullOrEmpty(this.AttributeText) || this.AttributeText.Length < MINIMAL_SEARCH_TEXT_FIZE)
                {
                    this.autoCompleteState = "Ready";
                }
            }

            this.OnPropertyChanged("AutoCompleteState");
        }

        /// <summary>
        /// Runs on a thread-pool thread, so the notifications raised here reach handlers on that
        /// thread. Reload needs CurrentProject, so Session must be set.
        /// </summary>
        private void loadAssembliesWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.IsBusy = true;

            this.OnPropertyChanged("IsBusy");

            // This method internaly fires OnPropertyChanged event so we shoudn't call it afterwards
            this.SetAutocompleteBoxState(false);

            // Load all attributes
            this.projectHelper.Reload(this.CurrentProject.Object as VSLangProj.VSProject);

            // Load attributes namespaces
            this.AvailableAttributesNamespaces = this.projectHelper.GetAttributeGroupedByNamespaces();

            // Load attributes informaion
            this.AvailableAttributesInformation = this.projectHelper.GetAttributesInformation();

            // Load clasess
            this.ClassAutoComplete = this.AvailableAttributesInformation.SelectMany(x => x.Value).Where(x => x.IsAttributeTargetClass).Select(x => string.Format("{0}{1}", x.FullName, "()"));
            // Both lists are deferred LINQ queries over the dictionary just loaded and are
            // evaluated each time they are enumerated. Each item is an attribute's FullName
            // followed by "()", and an attribute targeting both classes and properties appears in
            // both lists.
            this.PropertyAutoComplete = this.AvailableAttributesInformation.SelectMany(x => x.Value).Where(x => x.IsAttributeTargetProperty).Select(x => string.Format("{0}{1}", x.FullName, "()"));

        }

        /// <summary>
        /// Clears the busy flag and refreshes the status. With a count set and text of three or
        /// more characters this shows the count; shorter text shows "Ready".
        /// </summary>
        private void loadAssembliesWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.IsBusy = false;

            this.OnPropertyChanged("IsBusy");

            // This method internaly fires OnPropertyChanged event so we shoudn't call it afterwards
            this.SetAutocompleteBoxState(false);
        }

        #endregion

        /// <summary>
        /// With the maps null, later parses report the can't-resolve error until Initialize loads
        /// them again. Setting the suggestion lists raises their notifications.
        /// </summary>
        internal void InvalidateInformation()
        {
            this.AvailableAttributesNamespaces = null;
            this.AvailableAttributesInformation = null;
            this.ClassAutoComplete = null;
            this.PropertyAutoComplete = null;
            this.projectHelper.InvalidateInformation();
        }

        /// <summary>
        /// Disposing only clears the loaded information through InvalidateInformation.
        /// </summary>
        public void Dispose()
        {
            this.InvalidateInformation();
        }
    }
}
