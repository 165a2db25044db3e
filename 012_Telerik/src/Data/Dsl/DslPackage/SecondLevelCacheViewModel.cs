using Telerik.OpenAccess;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl.DslPackage
{
    #region SecondLevelCacheViewModel

    /// <summary>
    /// A view model binding the second level cache panel in the Open Access configuration dialog.
    /// </summary>
    public class SecondLevelCacheViewModel : PartViewModel<ISecondLevelCacheView>
    {
        #region Fields

        /// <summary>
        /// The field holding the value of the enable second level cache property.
        /// </summary>
        private bool enableSecondLevelCache;

        /// <summary>
        /// The field holding the value of the enable cache query results property.
        /// </summary>
        private bool enableCacheQueryResults;

        /// <summary>
        /// The field holding the value of the number of objects property.
        /// </summary>
        private int numberOfObjects;

        /// <summary>
        /// The field holding the value of the number of query results property.
        /// </summary>
        private int numberOfQueryResults;

        /// <summary>
        /// The field holding a reference to the second level cache configuration.
        /// </summary>
        private BackendConfiguration.SecondLevelCacheConfiguration secondLevelCacheSettings;

        /// <summary>
        /// The tooltip data for the setting.
        /// </summary>
        private TooltipData tooltipData;

        /// <summary>
        /// The tooltip data for the setting.
        /// </summary>
        private TooltipData enableSecondLevelCacheDescription;

        /// <summary>
        /// The tooltip data for the setting.
        /// </summary>
        private TooltipData cacheQueryResultsDescription;

        /// <summary>
        /// The tooltip data for the setting.
        /// </summary>
        private TooltipData maxNumberOfObjectsInCacheDescription;

        /// <summary>
        /// The tooltip data for the setting.
        /// </summary>
        private TooltipData maxNumberOfQueryResultsInCacheDescription;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SecondLevelCacheViewModel"/> class.
        /// </summary>
        public SecondLevelCacheViewModel()
            : this(new SecondLevelCacheView())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SecondLevelCacheViewModel"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        public SecondLevelCacheViewModel(ISecondLevelCacheView view) : base(view)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the value which controls if the second level cache is enabled.
        /// </summary>
        public bool EnableSecondLevelCache
        {
            get
            {
                return this.enableSecondLevelCache;
            }
            set
            {
                if (this.enableSecondLevelCache != value)
                {
                    this.enableSecondLevelCache = value;
                    // Turning the cache on or off turns query-result caching on or off with it,
                    // because query results can only be cached while the second level cache is
                    // enabled. The backing field is written here rather than the property, so
                    // EnableCacheQueryResults runs no reset of its own and the single reset on the
                    // next line sees both new values.
                    this.enableCacheQueryResults = value;
                    // Runs after both flags are set. When the cache is being disabled, both limits
                    // fall back to their defaults at once. When it is being enabled, both flags
                    // are true and the limits stay as they are.
                    this.ResetSecondLevelCacheSettings();
                    this.OnPropertyChanged("EnableSecondLevelCache");
                    // The notification for EnableCacheQueryResults is raised by hand because its
                    // setter was bypassed. Without it the bound view would keep showing the old
                    // query-caching state.
                    this.OnPropertyChanged("EnableCacheQueryResults");
                }
            }
        }

        /// <summary>
        /// Gets or sets the value which controls if the query results are cached.
        /// </summary>
        public bool EnableCacheQueryResults
        {
            get
            {
                return this.enableCacheQueryResults;
            }
            set
            {
                if (this.enableCacheQueryResults != value)
                {
                    this.enableCacheQueryResults = value;
                    // Turning query caching off restores only the query-result limit to its
                    // default. The object limit is left alone as long as the second level cache
                    // itself stays enabled.
                    this.ResetSecondLevelCacheSettings();
                    this.OnPropertyChanged("EnableCacheQueryResults");
                }
            }
        }

        /// <summary>
        /// Gets or sets the value which controls the maximum number of objects managed by the second level cache.
        /// </summary>
        public int NumberOfObjects
        {
            get
            {
                return this.numberOfObjects;
            }
            set
            {
                if (this.numberOfObjects != value)
                {
                    this.numberOfObjects = value;
                    this.OnPropertyChanged("NumberOfObjects");
                }
            }
        }

        /// <summary>
        /// Gets or sets the value which controls the maximum number of queries managed by the second level cache.
        /// </summary>
        public int NumberOfQueryResults
        {
            get
            {
                return this.numberOfQueryResults;
            }
            set
            {
                if (this.numberOfQueryResults != value)
                {
                    this.numberOfQueryResults = value;
                    this.OnPropertyChanged("NumberOfQueryResults");
                }
            }
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        public override string Title
        {
            get { return "Second Level Cache"; }
        }

        /// <summary>
        /// Gets the short title. In this panel the short title is overridden to return the same value as the Title.
        /// </summary>
        public override string ShortName
        {
            // The panel uses the full title wherever a short name is shown.
            get { return this.Title; }
        }

        /// <summary>
        /// Get the tooltip data for the setting.
        /// </summary>
        public override TooltipData TooltipData
        {
            get { return this.tooltipData; }
        }

        /// <summary>
        /// Get the tooltip data for the <see cref="EnableSecondLevelCache"/> property.
        /// </summary>
        public TooltipData EnableSecondLevelCacheDescription
        {
            get { return this.enableSecondLevelCacheDescription; }
        }

        /// <summary>
        /// Get the tooltip data for the <see cref="EnableCacheQueryResults"/> property.
        /// </summary>
        public TooltipData CacheQueryResultsDescription
        {
            get { return this.cacheQueryResultsDescription; }
        }

        /// <summary>
        /// Get the tooltip data for the <see cref="NumberOfObjects"/> property.
        /// </summary>
        public TooltipData MaxNumberOfObjectsInCacheDescription
        {
            get { return this.maxNumberOfObjectsInCacheDescription; }
        }

        /// <summary>
        /// Get the tooltip data for the <see cref="NumberOfQueryResults"/> property.
        /// </summary>
        public TooltipData MaxNumberOfQueryResultsInCacheDescription
        {
            get { return this.maxNumberOfQueryResultsInCacheDescription; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes the view model.
        /// </summary>
        /// <param name="session">The dialog session object.</param>
        public override void Initialize(IStoreDataContainer session)
        {
            if (session == null)
            {
                // Initialization stops at the first missing link in the chain from session to
                // settings. The fields then keep their initial values, and Finish will not write
                // anything back.
                ShowError("The dialog session is not initialized.");
                return;
            }

            ModelSettings modelSettings = session.GetData<ModelSettings>("ModelSettings");
            if (modelSettings == null)
            {
                ShowError("The model settings are not initialized.");
                return;
            }
                       
            // A null BackendConfigurationSettings on the model is not checked here and would throw
            // before the null test on the next line is reached.
            BackendConfiguration backendConfigurationSettings = modelSettings.BackendConfigurationSettings.BackendConfiguration;            
            if (backendConfigurationSettings == null)
            {
                ShowError("The backend configuration settings are not initialized.");
                return;
            }

            // Keeps a reference into the session's model settings, not a copy. UpdateModelFromView
            // writes into this same object later, and Finish skips writing while it is still null.
            this.secondLevelCacheSettings = backendConfigurationSettings.SecondLevelCache;
            if (this.secondLevelCacheSettings == null)
            {
                ShowError("The second level cache settings are not initialized.");
                return;
            }

            this.UpdateViewFromModel();
        }

        /// <summary>
        /// Finalizes the view. In this case updates the model.
        /// </summary>
        public override void Finish()
        {
            // Nothing is saved when Initialize failed to locate the settings, or when the panel
            // reports invalid data. Because Validate always sets IsDataValid to true, in practice
            // only the null check can stop the write.
            if (!this.IsDataValid || this.secondLevelCacheSettings == null)
            {
                return;
            }

            this.UpdateModelFromView();
        }

        /// <summary>
        /// Validates the data in the view.
        /// </summary>
        public override void Validate()
        {
            // The values are not range-checked, so any integer entered for either limit is
            // accepted and written to the model.
            this.IsDataValid = true;
        }

        #endregion

        #region Internal and Private Methods

        /// <summary>
        /// Refreshes the values of the view model fields from the ones stored in the dialog session.
        /// </summary>
        internal virtual void UpdateViewFromModel()
        {
            // The order matters. Setting EnableSecondLevelCache also changes
            // EnableCacheQueryResults and may reset both limits, so the stored query flag and the
            // stored limits are applied after it. If they came first, the values loaded from the
            // model would be overwritten.
            this.EnableSecondLevelCache = this.secondLevelCacheSettings.Enabled;
            this.EnableCacheQueryResults = this.secondLevelCacheSettings.CacheQueryResults;
            // When a stored flag is false, the reset triggered above may already have put the
            // default limit here. The stored value still wins because it is assigned last.
            this.NumberOfObjects = this.secondLevelCacheSettings.NumberOfObjects;
            this.NumberOfQueryResults = this.secondLevelCacheSettings.NumberOfQueryResults;
        }

        /// <summary>
        /// Updates the dialog session from what is entered in the view model.
        /// </summary>
        internal virtual void UpdateModelFromView()
        {
            // This runs from Finish only, so edits made in the panel reach the shared settings
            // object only when the dialog completes with valid data. Because the query flag is
            // written after the cache flag, a disabled cache with query caching on can still be
            // saved here if the view sets EnableCacheQueryResults directly.
            this.secondLevelCacheSettings.Enabled = this.EnableSecondLevelCache;
            this.secondLevelCacheSettings.CacheQueryResults = this.EnableCacheQueryResults;
            this.secondLevelCacheSettings.NumberOfObjects = this.NumberOfObjects;
            this.secondLevelCacheSettings.NumberOfQueryResults = this.NumberOfQueryResults;
        }

        /// <summary>
        /// Initialize the tooltips for the Second Level Cache view.
        /// </summary>
        internal override void InitializeTooltips()
        {
            // These tooltip texts are shown to the user. The defaults they quote (10000 objects,
            // 1000 query results) are not enforced here, because the reset reads its default
            // values from a new BackendConfiguration.
            this.tooltipData = new TooltipData("Second Level Cache Configuration", "Allow the user to configure the second level cache mechanism, which reduces the calls made to the relational server, by conserving data already loaded from the database.");
            this.enableSecondLevelCacheDescription =
                new TooltipData("Enable the Second Level Cache", "Controls if the second level cache is enabled.");
            this.cacheQueryResultsDescription =
                new TooltipData("Cache Query Results", "The query results are cached, when its value is set to True. By default this property is set to False. You have to enable the 2nd level cache to cache the query results");
            this.maxNumberOfObjectsInCacheDescription =
                new TooltipData("Maximum Number of Objects in Cache", "Controls the maximum number of objects which can be contained in the 2nd level cache. By default its value is set to 10000.");
            this.maxNumberOfQueryResultsInCacheDescription =
                new TooltipData("Maximum Number of Query Results in Cache", "Controls the maximum number of queries that can be contained in the 2nd level cache. By default its value is set to 1000.");
        }

        /// <summary>
        /// Reset the second level cache backend configuration settings.
        /// </summary>
        private void ResetSecondLevelCacheSettings()
        {
            // A fresh configuration is built only to read the library's default limits. It is
            // never attached to the model, so the session's settings are not changed here.
            BackendConfiguration backendConfigurationSettings = new BackendConfiguration();
            BackendConfiguration.SecondLevelCacheConfiguration secondLevelCacheSettings
                = new BackendConfiguration.SecondLevelCacheConfiguration(backendConfigurationSettings);

            // Each limit is reset only when its own option is off. This lets a user who disables
            // and then re-enables an option see the default value again instead of the previously
            // entered one.
            if (!this.EnableSecondLevelCache)
            {
                this.NumberOfObjects = secondLevelCacheSettings.NumberOfObjects;
            }

            if (!this.EnableCacheQueryResults)
            {
                this.NumberOfQueryResults = secondLevelCacheSettings.NumberOfQueryResults;
            }
        }

        #endregion
    }

    #endregion
}
