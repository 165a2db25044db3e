/*
 * Drives a wizard page that owns a list of sub-page view models: select, filter, sort, group and
 * advanced by default. It listens to their property change notifications and combines the preview
 * strings they publish into one query preview. Initialize stores the session and passes it to
 * every child. Activate reads the DataSourceConfiguration from the session, starts a new
 * expression when the entity set changed, activates each child, refreshes its preview and then
 * selects the first child. Changing the selection deactivates the old child and activates the new
 * one with the stored session. Finish and Cancel detach the handler and forward the call to each
 * child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Common.UI;
using System.ComponentModel;
using System.Collections;
using System.Reflection;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// Provides members for the Configure Data Selection page.
    /// </summary>
    public class ConfigureDataSelectionViewModel : PartViewModel<IConfigureDataSelectionView>
    {
        /// <summary>
        /// Set only by Initialize; the SelectedConfigurationViewModel setter passes this stored
        /// session to children, so it stays null until Initialize has run.
        /// </summary>
        private IStoreDataContainer session;
        private IList<IDataSourcePartViewModel> configurationViewModels;
        private IPartViewModel selectedConfigurationViewModel;
        private string queryPreview;
        /// <summary>
        /// Accumulates the query parts reported by the children; Activate replaces it when the
        /// entity set's name changes.
        /// </summary>
        private DynamicLinqExpression queryPreviewExpression = new DynamicLinqExpression();

        /// <summary>
        /// Creates new instance of ConfigureDataSelectionViewModel using the ConfigureDataSelectionView
        /// as the default view.
        /// </summary>
        public ConfigureDataSelectionViewModel()
            : this(new ConfigureDataSelectionView())
        {
        }

        /// <summary>
        /// Creates new instance of ConfigureDataSelectionViewModel using the specified view.
        /// </summary>
        /// <param name="view">View for ConfigureDataSelectionViewModel</param>
        public ConfigureDataSelectionViewModel(IConfigureDataSelectionView view)
            : base(view)
        {
            // Subscribing here means preview changes raised by any child update QueryPreview from
            // construction on; Finish and Cancel detach the handler again.
            configurationViewModels = CreateConfigurationViewModels();
            foreach (IPartViewModel viewModel in ConfigurationViewModels)
            {
                viewModel.PropertyChanged += ConfigurationViewModel_PropertyChanged;
            }
        }

        /// <inheritdoc />
        public override void Finish()
        {
            foreach (IPartViewModel viewModel in ConfigurationViewModels)
            {
                // The handler is detached before the child is finished, so notifications the child
                // raises while finishing no longer rewrite the preview.
                viewModel.PropertyChanged -= ConfigurationViewModel_PropertyChanged;

                viewModel.Finish();
            }
        }

        /// <inheritdoc />
        public override void Cancel()
        {
            foreach (IPartViewModel viewModel in ConfigurationViewModels)
            {
                viewModel.PropertyChanged -= ConfigurationViewModel_PropertyChanged;

                viewModel.Cancel();
            }
        }

        /// <summary>
        /// Create all specific configuration ViewModels.
        /// </summary>
        /// <returns>List of specific configuration view models.</returns>
        protected virtual IList<IDataSourcePartViewModel> CreateConfigurationViewModels()
        {
            return new List<IDataSourcePartViewModel>
            {
                new SelectConfigurationViewModel(),
                new FilterConfigurationViewModel(),
                new SortConfigurationViewModel(),
                new GroupConfigurationViewModel(),
                new AdvancedConfigurationViewModel()
            };
        }

        /// <summary>
        /// Reads the changed property from the sender by reflection and stores it in the matching
        /// query part. For example, with endpoint "Products", a WherePreview of "Price &gt; 10"
        /// makes the preview context.Products.Where("Price &gt; 10").
        /// </summary>
        protected virtual void ConfigurationViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender == null)
            {
                return;
            }

            // The lookup runs for every notification, but its result is read only inside a branch
            // whose property name matched.
            PropertyInfo memberInfo = sender.GetType().GetProperty(e.PropertyName);
            if ("SelectPreview".Equals(e.PropertyName))
            {
                queryPreviewExpression.Select = memberInfo.GetValue(sender, null) as string;
            }
            else if ("GroupByPreview".Equals(e.PropertyName))
            {
                queryPreviewExpression.GroupBy = memberInfo.GetValue(sender, null) as string;
            }
            else if ("OrderByPreview".Equals(e.PropertyName))
            {
                queryPreviewExpression.OrderBy = memberInfo.GetValue(sender, null) as string;
            }
            else if ("OrderByKeyPreview".Equals(e.PropertyName))
            {
                queryPreviewExpression.OrderByKey = memberInfo.GetValue(sender, null) as string;
            }
            else if ("WherePreview".Equals(e.PropertyName))
            {
                queryPreviewExpression.Where = memberInfo.GetValue(sender, null) as string;
            }
            else if ("IsGroupByAvailable".Equals(e.PropertyName) && !((bool)memberInfo.GetValue(sender, null)))
            {
                // When grouping is unavailable, the group projection, group key and key ordering
                // are cleared, while Where and OrderBy are kept.
                queryPreviewExpression.Select = string.Empty;
                queryPreviewExpression.GroupBy = string.Empty;
                queryPreviewExpression.OrderByKey = string.Empty;
            }

            // Runs for every notification, including unrecognised names; the setter raises a
            // change only when the text differs.
            this.QueryPreview = queryPreviewExpression.ToString();
        }

        /// <inheritdoc />
        public override void Initialize(IStoreDataContainer session)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            this.session = session;
            foreach (IPartViewModel configurationViewModel in configurationViewModels)
            {
                InitializeConfigurationViewModel(configurationViewModel, this.session);
            }
        }

        /// <inheritdoc />
        public override void Activate(IStoreDataContainer session)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            // If the configuration or its entity set is missing, the children are neither
            // activated nor refreshed here, but the first child is still selected below.
            DataSourceConfiguration dataSourceConfiguration = session.GetData<DataSourceConfiguration>("DataSourceConfiguration");
            if (dataSourceConfiguration != null && dataSourceConfiguration.EntitySet != null)
            {
                // Item1 of the entity set serves as the endpoint name. A different endpoint
                // discards parts built for the previous entity, while the same endpoint keeps
                // them.
                if (queryPreviewExpression.EndpointName != dataSourceConfiguration.EntitySet.Item1)
                {
                    queryPreviewExpression = new DynamicLinqExpression();
                }
                queryPreviewExpression.EndpointName = dataSourceConfiguration.EntitySet.Item1;

                // Each child is activated and asked to refresh its preview, so any preview
                // properties it raises flow through the handler into the expression.
                foreach (var viewModel in ConfigurationViewModels)
                {
                    viewModel.Activate(session);
                    viewModel.UpdatePreview();
                }

                // Rebuilt explicitly so the text shows the new endpoint even if no child raised a
                // change.
                this.QueryPreview = queryPreviewExpression.ToString();
            }

            // The setter activates through the stored session field, not this method's parameter,
            // and the first child, already activated above, receives Activate again.
            SelectedConfigurationViewModel = ConfigurationViewModels.FirstOrDefault();
        }

        /// <inheritdoc />
        public override void Deactivate(IStoreDataContainer session)
        {
            // Setting null deactivates the current child and leaves nothing selected; the session
            // argument is not used.
            this.SelectedConfigurationViewModel = null;
        }

        protected virtual void InitializeConfigurationViewModel(IPartViewModel viewModel, IStoreDataContainer session)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel");
            }

            viewModel.Initialize(session);
        }

        /// <inheritdoc />
        public override string Title
        {
            get
            {
                return "Configure Data Selection";
            }
        }

        /// <inheritdoc />
        public override string ShortName
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the live list created in the constructor, so callers see the same instances the
        /// page subscribed to.
        /// </summary>
        public IList<IDataSourcePartViewModel> ConfigurationViewModels
        {
            get
            {
                return configurationViewModels;
            }
        }

        public IPartViewModel SelectedConfigurationViewModel
        {
            get
            {
                return selectedConfigurationViewModel;
            }
            set
            {
                // The current child is deactivated even when the same value is assigned again; it
                // is then reactivated, with no change notification in that case.
                if (selectedConfigurationViewModel != null)
                {
                    selectedConfigurationViewModel.Deactivate(session);
                }

                if (selectedConfigurationViewModel != value)
                {
                    selectedConfigurationViewModel = value;

                    OnPropertyChanged("SelectedConfigurationViewModel");
                }

                if (selectedConfigurationViewModel != null)
                {
                    selectedConfigurationViewModel.Activate(session);
                }
            }
        }

        public string QueryPreview
        {
            get
            {
                return queryPreview;
            }
            set
            {
                // Raises QueryPreview only when the text actually changes, so repeated rebuilds
                // with equal text stay silent.
                if (queryPreview != value)
                {
                    queryPreview = value;

                    OnPropertyChanged("QueryPreview");
                }
            }
        }

        /// <inheritdoc />
        public override bool IsPageSkippable
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Holds the query parts as plain strings and renders them as chained method-call text for
    /// display.
    /// </summary>
    internal class DynamicLinqExpression
    {
        public string EndpointName { get; set; }

        public string Select { get; set; }

        public string Where { get; set; }

        public string OrderBy { get; set; }

        public string OrderByKey { get; set; }

        public string GroupBy { get; set; }

        /// <summary>
        /// Returns an empty string when EndpointName is empty. Otherwise the parts are appended in
        /// a fixed order: Where, OrderBy, GroupBy, OrderByKey, Select. For example, endpoint
        /// "Orders", Where "Total &gt; 5", GroupBy "Customer" and OrderByKey "Key" give
        /// context.Orders.Where("Total &gt; 5").GroupBy("Customer").OrderBy("Key").
        /// </summary>
        public override string ToString()
        {
            StringBuilder querySB = new StringBuilder();
            if (!String.IsNullOrEmpty(EndpointName))
            {
                querySB.AppendFormat("context.{0}", EndpointName);

                if (!String.IsNullOrEmpty(Where))
                {
                    querySB.AppendFormat(".Where(\"{0}\")", Where);
                }

                if (!String.IsNullOrEmpty(OrderBy))
                {
                    querySB.AppendFormat(".OrderBy(\"{0}\")", OrderBy);
                }

                if (!String.IsNullOrEmpty(GroupBy))
                {
                    querySB.AppendFormat(".GroupBy(\"{0}\")", GroupBy);
                }

                if (!String.IsNullOrEmpty(OrderByKey))
                {
                    querySB.AppendFormat(".OrderBy(\"{0}\")", OrderByKey);
                }

                if (!String.IsNullOrEmpty(Select))
                {
                    querySB.AppendFormat(".Select(\"{0}\")", Select);
                }
            }

            return querySB.ToString();
        }
    }
}
