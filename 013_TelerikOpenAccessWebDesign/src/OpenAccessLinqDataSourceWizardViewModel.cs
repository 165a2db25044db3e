/*
 * Wizard view model for configuring an OpenAccessLinqDataSource at design time. Initialize loads
 * the control's DataSourceState into a shared session: the service provider, the control, the
 * state, a DataSourceConfiguration, and select, where and order-by configurations built from that
 * configuration's entity properties. The registered pages read and change these session entries.
 * GetDataSourceState writes every configuration back into the stored state object. Finish runs
 * when the dialog closes, and after a positive result it may offer to copy the context's
 * connection string into the current project.
 */
namespace Telerik.OpenAccess.Web.Design {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using Telerik.OpenAccess.Common.UI;

    /// <summary>
    /// Represents the wizard view model for the domain data source designer dialog.
    /// </summary>
    public class OpenAccessLinqDataSourceWizardViewModel : WizardViewModelBase<IContainerView> {
        /// <summary>
        /// Format string for the confirmation dialog in Finish; both {0} placeholders are filled
        /// with the context's connection string name.
        /// </summary>
        private static string CopyConnectionStringMessage = String.Concat(
            "The data source is configured to use a connection string with name '{0}'. Such connection is not present in the project's configuration file but is available from another project in this solution.",
            Environment.NewLine,
            "Do you want to copy the '{0}' connection string to the configuration file of the current project?");

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenAccessLinqDataSourceWizardViewModel"/> class.
        /// </summary>
        public OpenAccessLinqDataSourceWizardViewModel()
            : this(new WizardView()) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenAccessLinqDataSourceWizardViewModel"/> class.
        /// </summary>
        public OpenAccessLinqDataSourceWizardViewModel(IContainerView view)
            : base(view) {
        }

        /// <summary>
        /// Initializes the view model session using the data source control state.
        /// </summary>
        internal void Initialize(DataSourceState dataSourceState, IComponent component) {
            if (dataSourceState == null) {
                throw new ArgumentNullException("dataSourceState");
            }

            if (component == null) {
                throw new ArgumentNullException("component");
            }

            // A non-null component of any other type is rejected, because the session and later
            // casts expect an OpenAccessLinqDataSource.
            if (!(component is OpenAccessLinqDataSource)) {
                throw new ArgumentOutOfRangeException("component");
            }

            // The component's Site serves as the service provider. Finish reads it back, and
            // SelectContextTypeViewModel.Initialize throws if this entry is null.
            this.Session.SetData<IServiceProvider>("ServiceProvider", component.Site);
            this.Session.SetData("DataSource", component as OpenAccessLinqDataSource);
            this.Session.SetData("DataSourceState", dataSourceState);

            var dataSourceConfiguration = new DataSourceConfiguration();
            dataSourceConfiguration.ServiceProvider = component.Site;
            // Properties are passed as null here because this configuration is the source of
            // EntityProperties for the other three.
            dataSourceConfiguration.LoadState(dataSourceState, null);

            this.Session.SetData("DataSourceConfiguration", dataSourceConfiguration);

            // Must run after the DataSourceConfiguration is loaded so that each sub-configuration
            // receives its entity property list.
            this.LoadConfiguration<SelectConfiguration>(dataSourceState, dataSourceConfiguration.EntityProperties, "SelectConfiguration");
            // This key, trailing space included, must match exactly in GetDataSourceState and in
            // SelectContextTypeViewModel.RefreshConfigurationsInSession, or the entry is not
            // found.
            this.LoadConfiguration<WhereConfiguration>(dataSourceState, dataSourceConfiguration.EntityProperties, "WhereConfiguration ");
            this.LoadConfiguration<OrderByConfiguration>(dataSourceState, dataSourceConfiguration.EntityProperties, "OrderByConfiguration");

            // Pages are initialized last, once every session entry exists; the context type page
            // reads ServiceProvider and DataSourceConfiguration from this session.
            this.InitializePages();
        }

        /// <summary>
        /// Gets the current state of the data sourceconfiguration.
        /// </summary>
        internal DataSourceState GetDataSourceState() {
            // This is the same instance stored by Initialize, so the saves below modify it in
            // place and the caller receives that object back.
            var resultState = this.Session.GetData<DataSourceState>("DataSourceState");

            // The base configuration is saved first, then select, where and order-by, each over
            // the same state object.
            this.SaveConfiguration<DataSourceConfiguration>(resultState, "DataSourceConfiguration");
            this.SaveConfiguration<SelectConfiguration>(resultState, "SelectConfiguration");
            this.SaveConfiguration<WhereConfiguration>(resultState, "WhereConfiguration ");
            this.SaveConfiguration<OrderByConfiguration>(resultState, "OrderByConfiguration");

            return resultState;
        }

        private void LoadConfiguration<T>(DataSourceState state, IList<OpenAccessLinqDataSourcePropertyItem> properties, string configKey) where T : IDataSourceConfiguration, new() {
            var config = new T();
            config.LoadState(state, properties);

            this.Session.SetData(configKey, config);
        }

        private void SaveConfiguration<T>(DataSourceState state, string configKey) where T : IDataSourceConfiguration {
            var config = this.Session.GetData<T>(configKey);
            // A configuration missing from the session is skipped and leaves its part of the state
            // as it was.
            if (config != null) {
                config.SaveState(state);
            }
        }

        /// <summary>
        /// Gets the title of the wizard view model.
        /// </summary>
        public override string Title {
            get { return "LINQ DataSource Configuration Wizard"; }
        }

        /// <summary>
        /// Returns the view model registrations of the wizard.
        /// </summary>
        public override IList<IViewModelRegistration> RegisterViews() {
            // Pages run in list order: context type selection first, then data selection
            // configuration.
            var registrations = new List<IViewModelRegistration>() {
                new ViewModelRegistration<SelectContextTypeViewModel>(),
                new ViewModelRegistration<ConfigureDataSelectionViewModel>(),
            };

            return registrations;
        }

        /// <summary>
        /// Called when the view is going to be closed.
        /// </summary>
        public override void Finish() {
            // The base Finish runs first; the connection string check below applies only when
            // DialogResult is true.
            base.Finish();

            if (!this.DialogResult) {
                return;
            }

            IServiceProvider serviceProvider = this.Session.GetData<IServiceProvider>("ServiceProvider");
            Type contextType = this.GetOpenAccessContextTypeFromSession();
            // The context type may be null when no context was chosen; the check below runs only
            // when this name is non-empty.
            string contextConnectionStringName = ContextUtils.GetConnectionStringNameForContext(contextType);
         
            // Copying is offered only when all of these hold: a service provider and name exist,
            // the name is missing from the current project, another project in the solution has
            // it, and the user answers Yes.
            if (serviceProvider != null && !String.IsNullOrEmpty(contextConnectionStringName)) {
                bool isContextConntectionStringPresentInCurrentProject = Utils.IsConnectionStringPresentInCurrentProject(contextConnectionStringName, serviceProvider);
                if (!isContextConntectionStringPresentInCurrentProject) {
                    bool isContextConnectionStringPresentInSolution = Utils.IsConnectionStringPresentInSolution(contextConnectionStringName, serviceProvider);
                    if (isContextConnectionStringPresentInSolution) {
                        string message = string.Format(CopyConnectionStringMessage, contextConnectionStringName);
                        bool shouldCopyConnectionString = UIHelper.ShowConfirmationDialog(message, "Confirm Copying") == MessageBoxResult.Yes;
                        if (shouldCopyConnectionString) {
                            Utils.CopyConnectionStringToCurrentProject(contextConnectionStringName, serviceProvider);
                        }
                    }
                }
            }
        }

        private Type GetOpenAccessContextTypeFromSession() {
            DataSourceConfiguration config = this.Session.GetData<DataSourceConfiguration>("DataSourceConfiguration");
            // The session must hold the configuration that Initialize stored; a missing entry
            // throws instead of returning null.
            if(config == null) {
                throw new ArgumentOutOfRangeException("dataSourceConfiguration");
            }
            // Returns null when no context type is selected so that Finish can skip the connection
            // string lookup.
            if(config.ContextType == null) {
                return null;
            }
            
            return config.ContextType.Type;
        }
    }
}
