/*
 * Builds four WPF pages in code, with no XAML. Each constructor creates its controls and sets
 * string-path bindings that resolve against the page's DataContext, so the view model is attached
 * later, when that context is set. The search page writes criteria into ClassOptions and
 * PropertyOptions. The metadata page shows BindingItems and sends its selected rows back through
 * ResultsSelectionChangedCommand. The refactoring page lists operations and hosts the selected
 * operation's own view, such as the custom attribute page. All layout helpers come from
 * ViewLayout, so how a "Shown", "Enabled" or "Suggest" control reacts is decided there.
 */
namespace Telerik.OpenAccess.BatchOperationsDialog
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using Telerik.Data.Dsl.DslPackage;
    using Telerik.OpenAccess.Common.UI;

    /// <summary>
    /// The page with the search criteria; it shows its view model through data binding.
    /// </summary>
    public class BatchOperationSearchView : UserControl, IBatchOperationSearchView
    {
        public BatchOperationSearchView()
        {
            // The mode form is added to the stack first, so the display mode choice and the
            // advanced flag stay on top whichever criteria form applies.
            Grid mode = ViewLayout.Form();
            ViewLayout.Row(mode, "Search for:", ViewLayout.Choice("SearchDisplayMode", typeof(DisplayModes)));
            ViewLayout.Row(mode, string.Empty, ViewLayout.Flag("AdvancedMode", "Advanced mode"));

            // Both criteria forms go through ViewLayout.Shown with the same SearchDisplayMode
            // path, one with the entities mode and one with the members mode, so each is tied to
            // one value of the choice made above.
            Grid classes = ViewLayout.Shown(ViewLayout.Form(), "SearchDisplayMode", DisplayModes.EntitiesViewMode);
            ViewLayout.Row(classes, "Class name:", ViewLayout.Suggest("PersistentTypeNames", "ClassOptions.Name"));
            ViewLayout.Row(classes, "Namespace:", ViewLayout.Suggest("AllNamespaces", "ClassOptions.Namespace"));
            ViewLayout.Row(classes, "Base class:", ViewLayout.Suggest("BaseTypeNames", "ClassOptions.BaseTypeName"));
            ViewLayout.Row(classes, "Table:", ViewLayout.Suggest("TableNames", "ClassOptions.TableName"));
            ViewLayout.Row(classes, "Schema:", ViewLayout.Suggest("AllSchemas", "ClassOptions.Schema"));
            // Choice rows pass a list path for the items and an options path for the selection;
            // the third argument is null here and "ItemName" only for the CLR type row.
            ViewLayout.Row(classes, "Key generator:", ViewLayout.Choice("KeyGeneratorList", "ClassOptions.KeyGeneratorName", null));
            ViewLayout.Row(classes, "Data access kind:", ViewLayout.Choice("DataAccessKindList", "ClassOptions.DataAccessKind", null));
            ViewLayout.Row(classes, "Concurrency control:", ViewLayout.Choice("ConcurrencyControlList", "ClassOptions.ConcurrencyControlStrategy", null));
            ViewLayout.Row(classes, "Custom attribute:", ViewLayout.Suggest("CustomClassAttributes", "ClassOptions.CustomClassAttribute"));

            Grid properties = ViewLayout.Shown(ViewLayout.Form(), "SearchDisplayMode", DisplayModes.MembersViewMode);
            ViewLayout.Row(properties, "Property name:", ViewLayout.Suggest("AllPropertyNames", "PropertyOptions.PropertyName"));
            // Unlike the other rows, the CLR type selection binds to SelectedComboItem on the view
            // model and not to a PropertyOptions path.
            ViewLayout.Row(properties, "CLR type:", ViewLayout.Choice("AllCLRTypes", "SelectedComboItem", "ItemName"));
            ViewLayout.Row(properties, "Data access kind:", ViewLayout.Choice("DataAccessKindList", "PropertyOptions.PropertyDataAccessKind", null));
            ViewLayout.Row(properties, "Access modifier:", ViewLayout.Choice("MemberAccessModifierList", "PropertyOptions.MemberAccessModifier", null));
            // The yes/no criteria share BooleanList as their items, and each row gets its own
            // BooleanToStringConverter instance to show the values as text.
            ViewLayout.Row(properties, "Identity:", ViewLayout.Choice("BooleanList", "PropertyOptions.PropertyIsIdentity", null, new BooleanToStringConverter()));
            ViewLayout.Row(properties, "Version:", ViewLayout.Choice("BooleanList", "PropertyOptions.IsVersion", null, new BooleanToStringConverter()));
            ViewLayout.Row(properties, "Backend calculated:", ViewLayout.Choice("BooleanList", "PropertyOptions.BackendCalculated", null, new BooleanToStringConverter()));
            ViewLayout.Row(properties, "Column name:", ViewLayout.Suggest("AllColumnNames", "PropertyOptions.ColumnName"));
            ViewLayout.Row(properties, "Nullable column:", ViewLayout.Choice("BooleanList", "PropertyOptions.ColumnIsNullable", null, new BooleanToStringConverter()));
            ViewLayout.Row(properties, "Primary key column:", ViewLayout.Choice("BooleanList", "PropertyOptions.ColumnsIsPrimaryKey", null, new BooleanToStringConverter()));
            // Length and scale are typed as free text, with no list to pick from.
            ViewLayout.Row(properties, "Length:", ViewLayout.Text("PropertyOptions.Length"));
            ViewLayout.Row(properties, "Scale:", ViewLayout.Text("PropertyOptions.Scale"));
            ViewLayout.Row(properties, "SQL type:", ViewLayout.Suggest("SqlTypes", "PropertyOptions.SqlType"));
            ViewLayout.Row(properties, "Has default value:", ViewLayout.Choice("BooleanList", "PropertyOptions.HasDefaultValue", null, new BooleanToStringConverter()));
            ViewLayout.Row(properties, "Custom attribute:", ViewLayout.Suggest("CustomPropertyAttributes", "PropertyOptions.CustomPropertyAttribute"));

            // The reset button binds to ResetUICommand on the view model; its right alignment and
            // margin set it apart from the form rows.
            Button reset = ViewLayout.Command("Reset", "ResetUICommand");
            reset.HorizontalAlignment = HorizontalAlignment.Right;
            reset.Margin = new Thickness(8);

            StackPanel panel = new StackPanel();
            panel.Children.Add(mode);
            panel.Children.Add(classes);
            panel.Children.Add(properties);
            panel.Children.Add(reset);
            // The ScrollViewer lets the long members form scroll when the dialog is shorter than
            // the stack.
            this.Content = new ScrollViewer { Content = panel };
        }
    }

    /// <summary>
    /// The page that lists the found classes or properties.
    /// </summary>
    public class BatchOperationMetadataView : UserControl, IBatchOperationMetadataView
    {
        public BatchOperationMetadataView()
        {
            // Both result grids are added to one Grid with no rows or columns, so they share the
            // same cell and overlap; which one is seen rests on ViewLayout.Shown and
            // CurrentDisplayMode.
            DataGrid classes = ViewLayout.Shown(this.ResultsGrid(), "CurrentDisplayMode", DisplayModes.EntitiesViewMode);
            this.AddColumn(classes, "Class", "PersistentTypeName");
            this.AddColumn(classes, "Table", "Table.Name");
            this.AddColumn(classes, "Schema", "SchemaName");
            DataGrid members = ViewLayout.Shown(this.ResultsGrid(), "CurrentDisplayMode", DisplayModes.MembersViewMode);
            this.AddColumn(members, "Property", "MemberName");
            this.AddColumn(members, "CLR type", "ClrType");
            this.AddColumn(members, "Column", "Column.Name");
            this.AddColumn(members, "Converter", "Converter");

            // The no-data text is added first and docked to the top, so the grids, added last,
            // fill the rest of the DockPanel through its default last-child fill.
            TextBlock noData = ViewLayout.Visible(new TextBlock { Text = "No items match the search.", Margin = new Thickness(8) }, "DisplayNoDataText");
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(noData, Dock.Top);
            panel.Children.Add(noData);
            Grid grids = new Grid();
            grids.Children.Add(classes);
            grids.Children.Add(members);
            panel.Children.Add(grids);
            this.Content = panel;
        }

        /// <summary>
        /// A read-only grid of the found items; its selected rows are handed to the view model's command.
        /// </summary>
        private DataGrid ResultsGrid()
        {
            // Columns are added by hand instead of generated, so only the listed paths appear, and
            // read-only keeps cell edits out of the found metadata.
            DataGrid grid = new DataGrid { AutoGenerateColumns = false, IsReadOnly = true, Margin = new Thickness(8) };
            grid.SetBinding(ItemsControl.ItemsSourceProperty, "BindingItems");
            // Each grid gets its own handler that captures that grid, so the command always
            // receives the selection of the grid that changed.
            grid.SelectionChanged += (sender, e) =>
            {
                // The view model is read from DataContext when the event fires rather than stored,
                // so a context set after construction is still used; any other context type makes
                // the handler do nothing.
                BatchOperationMetadataViewModel model = this.DataContext as BatchOperationMetadataViewModel;
                if (model != null)
                {
                    // SelectedItems is the grid's current list of selected rows, for example two
                    // rows when two classes are selected.
                    model.ResultsSelectionChangedCommand.Execute(grid.SelectedItems);
                }
            };
            return grid;
        }

        private void AddColumn(DataGrid grid, string header, string path)
        {
            // Every column gets one star, so the columns share the width equally: each of the
            // three class columns takes a third, and each of the four member columns a quarter.
            grid.Columns.Add(new DataGridTextColumn { Header = header, Binding = new Binding(path), Width = new DataGridLength(1, DataGridLengthUnitType.Star) });
        }

        /// <summary>
        /// Refreshes the default collection view of the items, which redraws the grids when item
        /// values change without the collection raising its own notifications; with no model or no
        /// items it does nothing.
        /// </summary>
        public void RefreshItems()
        {
            BatchOperationMetadataViewModel model = this.DataContext as BatchOperationMetadataViewModel;
            if (model != null && model.BindingItems != null)
            {
                System.Windows.Data.CollectionViewSource.GetDefaultView(model.BindingItems).Refresh();
            }
        }
    }

    /// <summary>
    /// The page where an operation is chosen and run.
    /// </summary>
    public class BatchOperationRefactoringView : UserControl, IBatchOperationRefactoringView
    {
        public BatchOperationRefactoringView()
        {
            // DisplayMemberPath shows each operation by its Name; the two-way selected item writes
            // the picked operation back to SelectedOperation.
            ListBox operations = new ListBox { DisplayMemberPath = "Name", Margin = new Thickness(8), MinWidth = 150 };
            operations.SetBinding(ItemsControl.ItemsSourceProperty, "BatchOperations");
            operations.SetBinding(Selector.SelectedItemProperty, new Binding("SelectedOperation") { Mode = BindingMode.TwoWay });

            TextBlock description = new TextBlock { Margin = new Thickness(8), TextWrapping = TextWrapping.Wrap };
            // The description and result follow SelectedOperation and Result, so they change when
            // another operation is picked or one is run.
            description.SetBinding(TextBlock.TextProperty, "SelectedOperation.Description");
            TextBlock result = new TextBlock { Margin = new Thickness(8), TextWrapping = TextWrapping.Wrap };
            result.SetBinding(TextBlock.TextProperty, "Result");

            // The order of adding matters in this DockPanel: description and result are docked to
            // the top and bottom first, and the host added last fills the space between them.
            DockPanel operation = new DockPanel();
            DockPanel.SetDock(description, Dock.Top);
            DockPanel.SetDock(result, Dock.Bottom);
            operation.Children.Add(description);
            operation.Children.Add(result);
            // ViewLayout.Host is given the SelectedOperationUI.View path, so the page shown here
            // changes with the selected operation.
            operation.Children.Add(ViewLayout.Host("SelectedOperationUI.View"));

            DockPanel panel = new DockPanel();
            // The operations list is docked left, and the operation panel, added last, takes the
            // remaining width.
            DockPanel.SetDock(operations, Dock.Left);
            panel.Children.Add(operations);
            panel.Children.Add(operation);
            this.Content = panel;
        }
    }

    /// <summary>
    /// The page of the custom attributes operations.
    /// </summary>
    public class CustomAttributeModelOperationView : UserControl, IView
    {
        public CustomAttributeModelOperationView()
        {
            Grid form = ViewLayout.Form();
            // The add and remove radio buttons share the "Action" group, so checking one unchecks
            // the other, and both changes flow back through their two-way bindings.
            ViewLayout.Row(form, string.Empty, this.Action("Add attribute", "AddActionButtonIsChecked"));
            ViewLayout.Row(form, "Attribute:", ViewLayout.Enabled(ViewLayout.Suggest("AutoCompleteList", "AttributeText"), "AddActionButtonIsChecked"));
            ViewLayout.Row(form, string.Empty, this.Action("Remove attribute", "RemoveActionButtonIsChecked"));
            ViewLayout.Row(form, string.Empty, ViewLayout.Enabled(ViewLayout.Flag("RemoveAll", "Remove all attributes"), "RemoveActionButtonIsChecked"));
            // The remove combo sits inside a ContentControl tied to RemoveActionButtonIsChecked,
            // while the combo itself follows IsSelectionComboEnabled; in WPF a disabled parent
            // disables its children, so if both helpers set IsEnabled, the combo is usable only
            // when both values are true.
            ComboBox removed = ViewLayout.Enabled(ViewLayout.Choice("AttributesToBeDeleted", "SelectedToBeDeleted", "Name"), "IsSelectionComboEnabled");
            ViewLayout.Row(form, "Attribute to remove:", ViewLayout.Enabled(new ContentControl { Content = removed }, "RemoveActionButtonIsChecked"));
            // The error message is the last row and wraps, so a long text stays within the form.
            TextBlock error = new TextBlock { TextWrapping = TextWrapping.Wrap };
            error.SetBinding(TextBlock.TextProperty, "ErrorMessage");
            ViewLayout.Row(form, string.Empty, error);
            this.Content = form;
        }

        /// <summary>
        /// Makes one option of the add/remove choice; the shared group name is what makes the
        /// options exclusive.
        /// </summary>
        private RadioButton Action(string content, string path)
        {
            RadioButton action = new RadioButton { Content = content, GroupName = "Action" };
            action.SetBinding(ToggleButton.IsCheckedProperty, new Binding(path) { Mode = BindingMode.TwoWay });
            return action;
        }
    }
}
