/*
 * Keeps the list control's selected items and the view model's SelectedSchemas collection in step
 * in both directions. It re-subscribes to the collection whenever the DataContext switches to
 * another SchemaListViewModel. A synchronizing flag stops an update made by one side from echoing
 * back from the other. Every change to SelectedSchemas, whether it comes from the list or from
 * elsewhere, ends by running the model's SelectionChangedCommand with a null parameter.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// This is a UserControl that shows a flat-list of UI 
    /// elements, grouped by schemas. 
    /// </summary>
    public partial class SchemaListView : UserControl, ISchemaListView
    {
        public SchemaListView()
        {
            this.InitializeComponent();
            this.DataContextChanged += this.SchemaListView_DataContextChanged;
        }

        /// <summary>
        /// This flag is true while one side is being copied into the other.
        /// </summary>
        private bool synchronizing;

        /// <summary>
        /// The list shows the view model's selected schemas; each change of them is reported
        /// through its selection changed command.
        /// </summary>
        private void SchemaListView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SchemaListViewModel oldModel = e.OldValue as SchemaListViewModel;
            if (oldModel != null)
            {
                // Unsubscribing means a replaced model can no longer drive this list.
                oldModel.SelectedSchemas.CollectionChanged -= this.SelectedSchemas_CollectionChanged;
            }
            SchemaListViewModel newModel = e.NewValue as SchemaListViewModel;
            if (newModel != null)
            {
                newModel.SelectedSchemas.CollectionChanged += this.SelectedSchemas_CollectionChanged;
            }
        }

        private void SelectedSchemas_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SchemaListViewModel model = this.DataContext as SchemaListViewModel;
            if (model == null)
            {
                return;
            }
            // When the change came from the list, the flag is already set; the list is already
            // correct, so only the command runs. Otherwise the list selection is rebuilt from the
            // model. Trace: the user picks a schema, the handler below sets the flag and adds it,
            // this handler skips the rebuild, and the command runs.
            if (!this.synchronizing)
            {
                this.synchronizing = true;
                // Clearing and refilling the list raises its SelectionChanged event. That handler
                // returns at once because the flag is set.
                this.schemasList.SelectedItems.Clear();
                foreach (string schema in model.SelectedSchemas)
                {
                    this.schemasList.SelectedItems.Add(schema);
                }
                this.synchronizing = false;
            }
            model.SelectionChangedCommand.Execute(null);
        }

        private void SchemasList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SchemaListViewModel model = this.DataContext as SchemaListViewModel;
            if (model == null || this.synchronizing)
            {
                return;
            }
            this.synchronizing = true;
            // Removals are applied before additions. The Contains check keeps a schema from being
            // added to SelectedSchemas twice.
            foreach (string schema in e.RemovedItems)
            {
                model.SelectedSchemas.Remove(schema);
            }
            foreach (string schema in e.AddedItems)
            {
                if (!model.SelectedSchemas.Contains(schema))
                {
                    model.SelectedSchemas.Add(schema);
                }
            }
            this.synchronizing = false;
        }

        object IView.DataContext
        {
            get
            {
                return this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }
}
