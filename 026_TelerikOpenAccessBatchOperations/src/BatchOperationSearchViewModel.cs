/*
 * Backs a search panel of the batch-operations dialog: it holds a class filter and a property
 * filter, and it builds the choice lists for the combo boxes and autocomplete text boxes from a
 * MetadataContainer. Initialize has to be called with a session that holds the container before
 * the name lists return any entries; until then they return empty lists (PersistentTypeNames
 * returns null). Edits to either filter object go to SearchOptionsChanged, which starts a
 * background worker that waits half a second and then raises one notification for the whole
 * options object. The reset methods clear the filters for the current display mode and set the
 * flag that gates those notifications. SelectedComboItem keeps the CLR-type combo selection in
 * step with PropertyOptions.PropertyClrTypeName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Common.UI;
using System.ComponentModel;
using Telerik.OpenAccess.Metadata;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Metadata.Validation;
using System.Threading;

namespace Telerik.OpenAccess.BatchOperationsDialog
{
    // this class is being used for the data binding in the UI
    public class BatchOperationSearchViewModel : PartViewModel<IBatchOperationSearchView>
    {
        #region Properties/Fields

        // these are the options selected by the user in the current UI
        // class is split into a regular and advanced mode
        private ClassSearchOptions classOptions = null;
        /// <summary>
        /// Both options objects are created in the constructor, and SearchOptionsChanged is
        /// subscribed to those two instances only.
        /// </summary>
        private PropertySearchOptions propertyOptions = null;
        /// <summary>
        /// Used only to delay and merge option-change notifications; only DoWork is handled, so
        /// nothing runs on completion.
        /// </summary>
        private BackgroundWorker bgWorker = null;
        private bool advancedMode = false;
        private DisplayModes searchDisplayMode;
        private MetadataContainer container = null;
        private ICommand resetUICommand;
        /// <summary>
        /// The public SearchDisabled getter returns the negation of this field, so a true field
        /// means notifications from the options objects are ignored.
        /// </summary>
        private bool searchDisabled;
        /// <summary>
        /// True while AllCLRTypes rebuilds its collection, so that selection writes made during the
        /// rebuild are ignored by the SelectedComboItem setter.
        /// </summary>
        private bool comboBoxRefresh = false;
        /// <summary>
        /// These choice lists are built on first read and then cached, because their contents come
        /// from fixed enum values and never change.
        /// </summary>
        private IList<string> dataAccessKindList = null;
        private IList<string> booleanList = null;
        private IList<string> keyGeneratorList = null;
        private IList<string> concurrencyControlList = null;
        private IList<string> memberAccessModifierList = null;

        #endregion

        #region Constructor

        public BatchOperationSearchViewModel()
            : base(new BatchOperationSearchView())
        {
            classOptions = new ClassSearchOptions();
            propertyOptions = new PropertySearchOptions();

            // start out by showing the classes list
            searchDisplayMode = DisplayModes.EntitiesViewMode;

            // register the options changed event
            classOptions.PropertyChanged += new PropertyChangedEventHandler(SearchOptionsChanged);
            // Both subscriptions share one handler, which tells the two sources apart by the
            // sender's type.
            propertyOptions.PropertyChanged += new PropertyChangedEventHandler(SearchOptionsChanged);

            // create and register a backgroundworker to make typing smoother
            bgWorker = new BackgroundWorker();
            // The worker is not set to report progress or support cancellation; the handler only
            // sleeps and then raises a notification.
            bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
        }

        #endregion

        #region Initialize

        // initializes this part with the session container
        public override void Initialize(IStoreDataContainer session)
        {
            // The container is read by its string key; a missing entry ends initialization before
            // any state is changed.
            MetadataContainer metaContainer = session.GetData<MetadataContainer>("MetadataContainer");

            if (metaContainer == null)
            {
                // Thrown when the session has no MetadataContainer entry, so container and the
                // filters stay as they were.
                throw new ArgumentNullException("sessionContainer");
            }

            // get the list of persistent types that were selected
            IList<MetaItem> data = session.GetData<IList<MetaItem>>("SelectedPersistentTypes");
            // When a selection of persistent types is present, the searchDisabled field becomes
            // true and option changes stop starting the worker; otherwise both filters are cleared
            // with notifications enabled.
            ResetPropertySearchUI(data != null);

            // This is assigned after the reset, so the list properties see the new container only
            // from this point on.
            container = metaContainer;

            // refresh the UI
            SearchDisplayMode = DisplayModes.EntitiesViewMode;
            // This comes last so the lists are re-read against the container that was just
            // assigned.
            RefreshAutoCompleteTextBoxes();
        }

        // refreshes the autocomplete textboxes
        internal void RefreshAutoCompleteTextBoxes()
        {
            // set the autocomplete textboxes
            this.OnPropertyChanged("PersistentTypeNames");
            // Each of these properties rebuilds its list from the container on every read, so
            // raising their names makes the bound controls fetch fresh lists. The strings must
            // match the property names exactly.
            this.OnPropertyChanged("AllNamespaces");
            this.OnPropertyChanged("BaseTypeNames");
            this.OnPropertyChanged("TableNames");
            this.OnPropertyChanged("AllSchemas");
            this.OnPropertyChanged("AllPropertyNames");
            this.OnPropertyChanged("AllColumnNames");
            this.OnPropertyChanged("AllCLRTypes");
            this.OnPropertyChanged("SqlTypes");
            this.OnPropertyChanged("CustomClassAttributes");
            this.OnPropertyChanged("CustomPropertyAttributes");
        }

        #endregion

        #region Handlers and Methods

        // this sleep causes the UI to be less annoying when typing
        void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. Changes that arrive during this half second are dropped
            // rather than queued, so typing three characters within 500 ms gives one notification.
            Thread.Sleep(500);
            // The argument is "ClassOptions" or "PropertyOptions", so the bindings re-read the
            // whole options object, including any edits made during the sleep.
            OnPropertyChanged(e.Argument.ToString());
        }

        // changes the state of advanced mode. this determines how to connect the queries
        public bool AdvancedMode
        {
            get
            {
                return advancedMode;
            }

            set
            {
                // The local flag is raised first, and then the flag is copied into both filter
                // objects so they apply the same mode.
                advancedMode = value;
                OnPropertyChanged("AdvancedMode");
                classOptions.AdvancedMode = value;
                propertyOptions.AdvancedMode = value;
            }
        }

        // handles the reset UI button being clicked
        public ICommand ResetUICommand
        {
            get
            {
                if (resetUICommand == null)
                {
                    // The command is created once and cached. Its parameter is ignored, and it
                    // resets only the filter for the current display mode.
                    resetUICommand = new RelayCommand(x => this.ResetSearchUI(null));
                }
                return resetUICommand;
            }
        }

        // handles the search options changed event
        void SearchOptionsChanged(object sender, PropertyChangedEventArgs e)
        {
            // Because the getter negates the field, this returns early when the searchDisabled
            // field is true.
            if (!SearchDisabled)
            {
                return;
            }
            // Any sender that is not a ClassSearchOptions counts as the property filter.
            string type = "PropertyOptions";
            ClassSearchOptions classOption = sender as ClassSearchOptions;
            if (classOption != null)
            {
                type = "ClassOptions";
            }
            // When the worker is already busy, this change is skipped; the pending notification
            // still picks it up, because it refreshes the whole object.
            if (!bgWorker.IsBusy)
            {
                // workaround for the sleep method to provide smoother text changed event
                // if we don't do this the UI appears quite jumpy and sluggish when typing text
                bgWorker.RunWorkerAsync(type);
            }
        }

        // handles the search options changed event
        void SearchOptionsChanged(PropertyChangedEventArgs args)
        {
        }

        #endregion

        #region Accessors

        public override string Title
        {
            get { return string.Empty; }
        }

        public override string ShortName
        {
            get { return string.Empty; }
        }

        public ClassSearchOptions ClassOptions
        {
            get { return classOptions; }
            // An object assigned here is not subscribed to SearchOptionsChanged, and AdvancedMode
            // is not copied onto it.
            set { classOptions = value; }
        }

        public PropertySearchOptions PropertyOptions
        {
            get { return propertyOptions; }
            set { propertyOptions = value; }
        }

        public DisplayModes SearchDisplayMode
        {
            get
            {
                return searchDisplayMode;
            }
            set
            {
                // The notification is raised only on a real change, so setting the same mode again
                // does nothing.
                if (searchDisplayMode != value)
                {
                    searchDisplayMode = value;
                    OnPropertyChanged("SearchDisplayMode");
                }
            }
        }

        public IList<string> DataAccessKindList
        {
            get
            {
                if (dataAccessKindList == null)
                {
                    // The leading empty string gives the combo a blank choice ahead of the enum
                    // names.
                    dataAccessKindList = new List<string>() { 
                    "", 
                    DataAccessKind.ManagedObject.ToString(), 
                    DataAccessKind.ManagedStruct.ToString(), 
                    DataAccessKind.ValueObject.ToString(), 
                    DataAccessKind.NotAccessible.ToString()};
                }
                return dataAccessKindList;
            }
        }

        public IList<string> BooleanList
        {
            get
            {
                if (booleanList == null)
                {
                    booleanList = new List<string>() { 
                    "",
                    "True",
                    "False"};
                }
                return booleanList;
            }
        }

        public IList<string> KeyGeneratorList
        {
            get
            {
                if (keyGeneratorList == null)
                {
                    keyGeneratorList = new List<string>() { 
                    "", 
                    KeyGenerator.Assigned.ToString(), 
                    KeyGenerator.Increment.ToString(), 
                    KeyGenerator.NoGenerator.ToString(), 
                    KeyGenerator.Numeric.ToString(), 
                    KeyGenerator.Variable.ToString()};
                }
                return keyGeneratorList;
            }
        }

        public IList<string> ConcurrencyControlList
        {
            get
            {
                if (concurrencyControlList == null)
                {
                    // The enum values are listed one by one, so a strategy missing from this list
                    // cannot be chosen in the UI.
                    concurrencyControlList = new List<string>() { 
                    "",
                    OptimisticConcurrencyControlStrategy.Timestamp.ToString(), 
                    OptimisticConcurrencyControlStrategy.Changed.ToString(), 
                    OptimisticConcurrencyControlStrategy.Unchanged.ToString(), 
                    OptimisticConcurrencyControlStrategy.All.ToString(), 
                    OptimisticConcurrencyControlStrategy.NewValues.ToString(), 
                    OptimisticConcurrencyControlStrategy.NonLazyChanged.ToString(), 
                    OptimisticConcurrencyControlStrategy.NonLazyUnchanged.ToString()};
                }
                return concurrencyControlList;
            }
        }

        public IList<string> MemberAccessModifierList
        {
            get
            {
                if (memberAccessModifierList == null)
                {
                    memberAccessModifierList = new List<string>() { 
                    "", 
                    MemberAccessModifier.Protected.ToString(), 
                    MemberAccessModifier.Friend.ToString(), 
                    MemberAccessModifier.ProtectedFriend.ToString(),
                    MemberAccessModifier.Public.ToString(), 
                    MemberAccessModifier.Private.ToString()};
                }
                return memberAccessModifierList;
            }
        }

        // the names of the types in the container
        public IList<string> PersistentTypeNames
        {
            get
            {
                if (container != null)
                {
                    // Built fresh and sorted on each read. Unlike the other lists, this returns
                    // null rather than an empty list when no container is set.
                    return container.PersistentTypes.Select(x => x.Name).OrderBy(x => x).ToList();
                }
                return null;
            }
        }

        // these are the types that are basetypes
        public IList<string> BaseTypeNames
        {
            get
            {
                if (container == null)
                {
                    return new List<string>();
                }
                // Only types that have at least one derived type are offered as base types.
                return container.PersistentTypes.Where(x => x.DerivedTypes.Count > 0).Select(x => x.Name).OrderBy(x => x).ToList();
            }
        }

        // list of custom class attributes
        public IList<string> CustomClassAttributes
        {
            get
            {
                if (container == null)
                {
                    return new List<string>();
                }
                List<string> classAttributes = new List<string>();
                IEnumerable<string> names;
                foreach (var classItem in container.PersistentTypes)
                {
                    if (classItem != null)
                    {
                        ICustomAttributable customClass = classItem;
                        // Each attribute is shown as "Namespace.Name". If two classes both carry
                        // attribute X from namespace N, "N.X" appears once after the final
                        // Distinct.
                        names = (from x in customClass.CustomAttributes select String.Format("{0}.{1}", x.Namespace, x.Name)).Distinct();
                        classAttributes.AddRange(names);
                    }
                }
                // Order follows the types as they are enumerated, because this list is not sorted.
                return classAttributes.Distinct().ToList();
            }
        }

        // the names of the tables and views in the container
        public IList<string> TableNames
        {
            get
            {
                if (container == null)
                {
                    return new List<string>();
                }
                List<string> tableNames = new List<string>();
                // Table names are added before view names, and duplicates are kept, so a table and
                // a view with the same name both appear.
                IEnumerable<string> names = container.Tables.Select(x => x.Name);
                if (names != null)
                {
                    tableNames.AddRange(names);
                }
                IEnumerable<string> viewNames = container.Views.Select(x => x.Name);
                if (viewNames != null)
                {
                    tableNames.AddRange(viewNames);
                }
                // The sort is applied after the merge, so tables and views are interleaved
                // alphabetically.
                tableNames.Sort();
                return tableNames;
            }
        }

        // the names of the schemas in the container
        public IList<string> AllSchemas
        {
            get
            {
                if (container == null)
                {
                    return new List<string>();
                }
                List<string> allSchemas = new List<string>();
                // "Default" is always added, even when the container has no schemas, and it is
                // sorted in with the others rather than kept first.
                allSchemas.Add("Default");
                allSchemas.AddRange(container.Schemas);
                allSchemas.Sort();
                return allSchemas;
            }
        }

        // the names of the properties of the persistent types in the container
        public IList<string> AllPropertyNames
        {
            get
            {
                if (container == null)
                {
                    return new List<string>();
                }
                List<string> returnTypes = new List<string>();
                // Property names are gathered across all types, and each name is kept once however
                // many types declare it.
                foreach (var propertyItem in container.PersistentTypes.SelectMany(x => x.Members.Select(y => y.PropertyName)))
                {
                    if (!returnTypes.Contains(propertyItem))
                    {
                        returnTypes.Add(propertyItem);
                    }
                }
                returnTypes.Sort();
                return returnTypes;
            }
        }

        // the names of the columns in the container
        // includes table and views
        public IList<string> AllColumnNames
        {
            get
            {
                if (container == null)
                {
                    return new List<string>();
                }
                List<string> allColumns = new List<string>();
                // Columns from tables and views are merged into one list without duplicates, so a
                // column name shared by several tables appears once.
                IEnumerable<string> columnNames = container.Tables.SelectMany(x => x.Columns.Select(y => y.Name));
                if (columnNames != null)
                {
                    foreach (string column in columnNames)
                    {
                        
                        if (!allColumns.Contains(column))
                        {
                            allColumns.Add(column);
                        }
                    }
                }
                IEnumerable<string> viewColumnNames = container.Views.SelectMany(x => x.Columns.Select(y => y.Name));
                if (viewColumnNames != null)
                {
                    foreach (string column in viewColumnNames)
                    {
                        if (!allColumns.Contains(column))
                        {
                            allColumns.Add(column);
                        }
                    }
                }
                // Sorting happens after both passes, so the source of a column does not affect its
                // position.
                allColumns.Sort();
                return allColumns;
            }
        }

        public IList<string> CustomPropertyAttributes
        {
            get
            {
                if (container == null)
                {
                    return new List<string>();
                }
                List<string> propertyAttributes = new List<string>();
                IEnumerable<MetaMember> allProperties = container.PersistentTypes.SelectMany(x => x.Members);
                IEnumerable<string> names;
                foreach (var property in allProperties)
                {
                    if (property != null)
                    {
                        ICustomAttributable customProperty = property;
                        // Same "Namespace.Name" format as CustomClassAttributes, but over every
                        // member of every persistent type; the result is unsorted.
                        names = (from x in customProperty.CustomAttributes select String.Format("{0}.{1}", x.Namespace, x.Name)).Distinct();
                        propertyAttributes.AddRange(names);
                    }
                }
                return propertyAttributes.Distinct().ToList();
            }
        }

        // these are the namespaces in the container
        public IList<string> AllNamespaces
        {
            get
            {
                if (container == null)
                {
                    return new List<string>();
                }
                // Distinct runs before the ordering, so each namespace is listed once, in
                // alphabetical order.
                return container.PersistentTypes.Select(x => x.Namespace).Distinct().OrderBy(x => x).ToList();
            }
        }
        #endregion

        #region HelperMethods

        public void ResetSearchUI(object arg)
        {
            // Only the filter for the visible mode is cleared; the members mode also clears the
            // class filter, through ResetPropertySearchUI.
            switch (SearchDisplayMode)
            {
                case DisplayModes.EntitiesViewMode:
                    ResetClassSearchUI(false);
                    break;

                case DisplayModes.MembersViewMode:
                    ResetPropertySearchUI(false);
                    break;
            }
            // For a display mode with no case above, only the CLR-type selection is cleared.
            SelectedComboItem = null;
        }

        private void ResetPropertySearchUI(bool searchDisabled)
        {
            // The class filter is reset first, which also sets the searchDisabled field before the
            // property values below change.
            ResetClassSearchUI(searchDisabled);

            if (PropertyOptions == null)
            {
                return;
            }
            // Nullable filters go back to null and text filters go back to an empty string.
            PropertyOptions.BackendCalculated = null;
            PropertyOptions.ColumnIsNullable = null;
            PropertyOptions.ColumnName = String.Empty;
            PropertyOptions.ColumnsIsPrimaryKey = null;
            PropertyOptions.IsVersion = null;
            PropertyOptions.Length = null;
            PropertyOptions.MemberAccessModifier = null;
            PropertyOptions.PropertyClrTypeName = String.Empty;
            PropertyOptions.PropertyDataAccessKind = null;
            PropertyOptions.PropertyIsIdentity = null;
            PropertyOptions.PropertyName = String.Empty;
            PropertyOptions.Scale = null;
            PropertyOptions.SqlType = String.Empty;
            PropertyOptions.HasDefaultValue = null;
            // Clearing the selection also empties PropertyClrTypeName through the setter, but only
            // when an item was selected before.
            SelectedComboItem = null;
            PropertyOptions.CustomPropertyAttribute = String.Empty;
        }

        private void ResetClassSearchUI(bool searchDisabled)
        {
            // This writes the field directly, because the setter, unlike the getter, does not
            // negate.
            this.SearchDisabled = searchDisabled;
            if (ClassOptions == null)
            {
                return;
            }
            ClassOptions.BaseTypeName = String.Empty;
            ClassOptions.ConcurrencyControlStrategy = null;
            ClassOptions.DataAccessKind = null;
            ClassOptions.KeyGeneratorName = null;
            ClassOptions.Name = String.Empty;
            ClassOptions.Namespace = String.Empty;
            ClassOptions.Schema = String.Empty;
            ClassOptions.TableName = String.Empty;
            ClassOptions.CustomClassAttribute = String.Empty;
            // The whole class filter is announced again only when notifications are enabled.
            if(!searchDisabled)
            {
                OnPropertyChanged("ClassOptions");
            }
        }

        public bool SearchDisabled
        {
            get
            {
                // Returns true when the field is false, so callers read the opposite of what the
                // setter stores.
                return !searchDisabled;
            }
            set
            {
                // The setter compares against the raw field and raises the notification only on a
                // real change.
                if (searchDisabled != value)
                {
                    searchDisabled = value;
                    OnPropertyChanged("SearchDisabled");
                }
            }
        }

        public IList<string> SqlTypes
        {
            get
            {
                // Unlike the cached enum lists, this is rebuilt on every read from the column SQL
                // types of tables only; view columns are not included.
                List<string> results = new List<string>();
                if (container == null)
                {
                    return results;
                }
                // The blank entry sorts to the front, because an empty string orders before any
                // non-empty one.
                results.Add("");
                foreach (var table in container.Tables)
                {
                    if (table != null)
                    {
                        foreach (var column in table.Columns)
                        {
                            if (column != null && !results.Contains(column.SqlType))
                            {
                                results.Add(column.SqlType);
                            }
                        }
                    }
                }
                results.Sort();
                return results;
            }
        }

        /// <summary>
        /// The same collection instance is returned on every read, so the bound combo keeps one
        /// source; only its contents are replaced.
        /// </summary>
        private ObservableCollection<ComboBoxItem> clrTypes = new ObservableCollection<ComboBoxItem>();

        // these are the clr types in the container
        public ObservableCollection<ComboBoxItem> AllCLRTypes
        {
            get
            {
                // The selection is saved before the collection is cleared, because clearing can
                // make the combo write a new selection.
                ComboBoxItem selected = SelectedComboItem;
                // While this is true, the SelectedComboItem setter returns at once, so the saved
                // selection and PropertyClrTypeName survive the rebuild.
                comboBoxRefresh = true;
                clrTypes.Clear();
                if (container == null)
                {
                    return clrTypes;
                }
                IList<ComboBoxItem> collView = new List<ComboBoxItem>();
                // The blank item comes first and has a null Item, so choosing it clears the
                // CLR-type filter.
                clrTypes.Add(new ComboBoxItem(null, String.Empty));
                foreach (var classItem in container.PersistentTypes)
                {
                    if (classItem != null)
                    {
                        foreach (var propertyItem in classItem.Members)
                        {
                            if (propertyItem != null && propertyItem.MemberType != null)
                            {
                                MetaPrimitiveType primitive = propertyItem.MemberType as MetaPrimitiveType;
                                string displayName = propertyItem.MemberType.Name;
                                // A nullable primitive is shown by its underlying type name
                                // followed by "?", for example "Int32?" for an underlying Int32.
                                if (primitive != null && primitive.IsNullable)
                                {
                                    Type nullableType = ReflectionHelper.GetUnderlyingTypeForNullableType(primitive.ClrType);
                                    if (nullableType != null)
                                    {
                                        displayName = nullableType.Name + "?";
                                    }
                                }
                                // Items are kept unique by display name, and the first member type
                                // found for a name becomes that item's Item.
                                if (collView.Count(x => displayName.Equals(x.ItemName)) == 0)
                                {
                                    // add it to the list
                                    ComboBoxItem comboItem = new ComboBoxItem(propertyItem.MemberType, displayName);
                                    collView.Add(comboItem);
                                    // The saved selection is swapped for the new item with the
                                    // same name, so the combo selects an instance that is actually
                                    // in the collection.
                                    if (selected != null && String.Equals(selected.ItemName, displayName))
                                    {
                                        selected = comboItem;
                                    }
                                }
                            }
                        }
                    }
                }
                // Sorting covers only the gathered items, so the blank item stays first.
                var AllMembers = collView.OrderBy(x => x.ItemName);
                foreach (var mitem in AllMembers)
                {
                    clrTypes.Add(mitem);
                }
                // The flag is cleared before the selection is restored, so the setter below is not
                // ignored.
                comboBoxRefresh = false;
                // Restoring the selection through the setter also rewrites PropertyClrTypeName
                // from the new item's MetaType when the instance has changed.
                SelectedComboItem = selected;
                return clrTypes;
            }
        }

        ComboBoxItem selectedComboItem;
        public ComboBoxItem SelectedComboItem
        {
            get
            {
                return selectedComboItem;
            }
            set
            {
                // Writes made while AllCLRTypes is rebuilding are dropped without raising a
                // notification.
                if (comboBoxRefresh)
                {
                    return;
                }
                if (selectedComboItem != value)
                {
                    selectedComboItem = value;
                    // An item whose Item is a MetaType filters by its FullName; the blank item or
                    // null clears the filter.
                    if(value != null && value.Item is MetaType)
                    {
                        MetaType selectedMember = value.Item as MetaType;
                        PropertyOptions.PropertyClrTypeName = selectedMember.FullName;
                    }
                    else
                    {
                        PropertyOptions.PropertyClrTypeName = String.Empty;
                    }
                }
                // This is raised on every write outside a rebuild, even when the value has not
                // changed.
                OnPropertyChanged("SelectedComboItem");
            }
        }

        #endregion
    }
}
