/*
 * Lets the user map one persistent class to a database table and map each column of that table to
 * one of the class's primitive members, or switch the class to an automatically generated default
 * mapping. Activate fills the table combo box first and then the column list, because the list is
 * built from whichever table the combo has selected. Three flags guard the three event handlers,
 * so that selections and check states set from code do not run the handlers again. The combo box
 * always begins with two fixed entries, "None" at index 0 and "Create new table" at index 1,
 * followed by the sorted tables of the model. Model edits are wrapped in ChangeModel or in a
 * modeling transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.Data.Dsl.DslPackage
{
    using MetaMember = Telerik.OpenAccess.Metadata.MetaMember;
    internal class TableMappingsPageController : DetailsPageBaseController<global::Telerik.Data.Dsl.DslPackage.TableMappingsPage>
    {
        /// <summary>
        /// Holds the class found in the generated default model while UseDefaultMapping runs.
        /// BindListViewWithDefaultMapping overwrites it with the class's own item. ResetState
        /// clears the default-mapping flag on whichever type it holds at that moment.
        /// </summary>
        MetaPersistentType persistentType;
        /// <summary>
        /// When false, ComboBoxTables_SelectedIndexChanged does nothing. It is cleared while the
        /// combo is rebuilt, while a newly created table is selected, and while a declined
        /// unmapping is rolled back.
        /// </summary>
        private bool processIndexChanged = true;
        /// <summary>
        /// When false, the handler of the combo box inside the column list ignores selection
        /// changes. UpdateComboBoxItems clears it while it refills that combo box.
        /// </summary>
        private bool processListViewComboIndexChanged = true;
        /// <summary>
        /// When false, UseDefaultMapping_CheckedChanged is skipped. ResetState and BindListView
        /// clear it while they set the check box from code, so no default mapping is built or
        /// removed as a side effect.
        /// </summary>
        private bool processCheckBoxChanged = true;

        public TableMappingsPageController(MappingDetailsViewContainer container)
            : base(container)
        {
        }

        /// <summary>
        /// Builds the page and subscribes the three handlers this controller reacts to: the table
        /// combo, the per-row member combo and the default-mapping check box.
        /// </summary>
        protected override TableMappingsPage CreateView()
        {
            TableMappingsPage view = new global::Telerik.Data.Dsl.DslPackage.TableMappingsPage();

            // hook up events
            view.ComboBoxTables.SelectedIndexChanged += this.ComboBoxTables_SelectedIndexChanged;
            view.ListViewDetails.ComboBox.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            view.UseDefaultMapping.CheckedChanged += new System.EventHandler(this.UseDefaultMapping_CheckedChanged);

            return view;
        }

        /// <summary>
        /// Locks the manual controls while default mapping is on and records the choice on the
        /// class before building or removing the mapping. If building fails, ResetState turns the
        /// flag back off and clears the check box.
        /// </summary>
        private void UseDefaultMapping_CheckedChanged(object sender, EventArgs e)
        {
            if (processCheckBoxChanged)
            {
                this.ToggleControlAvailability(!this.View.UseDefaultMapping.Checked);

                this.Container.ClassDetailsEntry.OrmMetaModelItem.UseDefaultMapping = this.View.UseDefaultMapping.Checked;
                if (this.View.UseDefaultMapping.Checked)
                    UseDefaultMapping();
                else
                    RemoveDefaultMapping();
            }
        }

        /// <summary>
        /// Shows an existing default-mapped table: appends it to the table combo, selects it and
        /// lists the class members that have columns.
        /// </summary>
        private void UseDefaultMapping(MetaTable table)
        {
            ComboBoxMetaItem<MetaTable> comboItem = CreateTableComboBoxItem(table);
            AddDefaultMappingTable(comboItem);
        }

        /// <summary>
        /// Generates a default relational model from the backend configuration and the model file,
        /// then finds the class in it by full name. Any failure resets the page to manual mapping
        /// and returns: no schema, no generated model, no matching class, schema errors for that
        /// class, or no table. On success the generated table is marked as default-mapped, added to
        /// the real model, and its defaults are copied onto the class before the table is shown.
        /// </summary>
        private void UseDefaultMapping()
        {
            MetaClassMappingDetailsEntry metaClassMappingDetailsEntry = this.Container.ClassDetailsEntry;

            Telerik.OpenAccess.BackendConfiguration config = metaClassMappingDetailsEntry.DslMetaModel.Bridge.ModelSettings.BackendConfigurationSettings.BackendConfiguration;
            MetaPersistentType type = metaClassMappingDetailsEntry.OrmMetaModelItem;
            // A missing class item throws here, before any settings are built.
            if (type == null) throw new ArgumentException("type");

            Telerik.OpenAccess.SPI.DefaultMappingSettings settings = Telerik.OpenAccess.SPI.DefaultMappingSettings.GetDefaultMappingSettings(
                metaClassMappingDetailsEntry.OrmMetaModel, config, true, metaClassMappingDetailsEntry.DslMetaModel.ModelFileFullName);

            Telerik.OpenAccess.SPI.IDefaultMappedSchema schema = Telerik.OpenAccess.Common.UI.DefaultMappingHelper.GetDefaultMappedSchema(settings);

            if (schema == null || schema.DefaultRelationalModel == null)
            {
                this.ResetState(type);
                return;
            }

            MetadataContainer defRelContainer = schema.DefaultRelationalModel;
            // Matching is an exact, case-sensitive comparison of full names, because the generated
            // model holds its own type objects rather than the designer's.
            this.persistentType = defRelContainer.PersistentTypes.FirstOrDefault(x => String.Equals(x.FullName, type.FullName));

            if (this.persistentType == null || schema.HasErrors(this.persistentType))
            {
                this.ResetState(type);
                return;
            }

            Telerik.OpenAccess.Metadata.Relational.MetaTable table = this.persistentType.Table;
            if (table == null)
            {
                this.ResetState(type);
                return;
            }

            table.UseDefaultMapping = true;

            metaClassMappingDetailsEntry.DslMetaModel.Bridge.Worker.AddTable(table);
            Telerik.OpenAccess.Common.UI.DefaultMappingHelper.FilLPersistentTypeWithDefaultValues(type, defRelContainer);

            UseDefaultMapping(table);
        }

        /// <summary>
        /// Returns the page to manual mapping. It turns off the default-mapping flag on the class
        /// and on any generated type, re-enables the controls, and unchecks the box with its
        /// handler suppressed, so that RemoveDefaultMapping is not triggered.
        /// </summary>
        private void ResetState(MetaPersistentType type)
        {
            if (type != null)
                type.UseDefaultMapping = false;

            if (this.persistentType != null)
                this.persistentType.UseDefaultMapping = false;

            this.processCheckBoxChanged = false;
            this.ToggleControlAvailability(true);
            this.View.UseDefaultMapping.Checked = false;
            this.processCheckBoxChanged = true;
        }

        /// <summary>
        /// Takes the currently selected table out of both the combo and the model. If "None" or
        /// "Create new table" is selected, the cast yields null and nothing is removed. The method
        /// then falls back to entry 0 and empties the column list.
        /// </summary>
        private void RemoveDefaultMapping()
        {
            ComboBoxMetaItem<MetaTable> comboItem = View.ComboBoxTables.SelectedItem as ComboBoxMetaItem<MetaTable>;
            if (comboItem != null)
            {
                View.ComboBoxTables.Items.Remove(comboItem);
                
                Container.ClassDetailsEntry.DslMetaModel.Bridge.Worker.RemoveTable(comboItem.Item);         
            }

            // Entry 0 is always "None" after BindTablesComboBox, so this index exists.
            View.ComboBoxTables.SelectedItem = View.ComboBoxTables.Items[0];
            View.ListViewDetails.Items.Clear();
        }

        /// <summary>
        /// Selecting the added item can raise ComboBoxTables_SelectedIndexChanged. When
        /// processIndexChanged is true, that handler assigns the table to the class before the list
        /// is bound here.
        /// </summary>
        private void AddDefaultMappingTable(ComboBoxMetaItem<MetaTable> table)
        {
            this.View.ComboBoxTables.Items.Add(table);
            this.View.ComboBoxTables.SelectedItem = table;

            BindListViewWithDefaultMapping(table.Item);
        }

        /// <summary>
        /// Applies the user's table choice. Index 1 opens the table editor. Cancelling it returns
        /// at once, while OK adds the new table and carries on with it selected. Choosing "None"
        /// for a class that is already mapped asks for confirmation, because unmapping deletes the
        /// class. Any other choice assigns the table, or null, to the class and to its flat-derived
        /// types, then rebuilds the column list.
        /// </summary>
        private void ComboBoxTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.Container.ClassDetailsEntry == null)
                return;

            if (this.processIndexChanged)
            {
                DomainModel dslModel = this.Container.ClassDetailsEntry.DslMetaModel;
                MetadataContainer metaModel = this.Container.ClassDetailsEntry.OrmMetaModel;
                if (dslModel == null || metaModel == null)
                    return;

                DomainClass dslItem = this.Container.ClassDetailsEntry.DslMetaModelItem;
                MetaPersistentType ormItem = this.Container.ClassDetailsEntry.OrmMetaModelItem;
                if (dslItem == null || ormItem == null)
                    return;

                if (this.View.ComboBoxTables.SelectedIndex == 1)
                {
                    TableEditorController controller = this.CreateTableEditorController();
                    // ProcessNewTableCreated selects the new table with this handler suppressed.
                    // The code below then reads that selection and assigns the table.
                    if (controller.View.ShowDialog() == DialogResult.OK)
                        this.ProcessNewTableCreated(controller.Table);
                    else
                        return;
                }

                ComboBoxMetaItem<MetaTable> selectedTableItem = this.View.ComboBoxTables.SelectedItem as ComboBoxMetaItem<MetaTable>;
                // Reached only for a non-table entry such as "None". Example: class mapped to
                // Orders, user picks "None". A Yes answer removes the class from the model. A No
                // answer reselects the Orders entry with this handler off, so the prompt does not
                // appear again.
                if (selectedTableItem == null && ormItem.Table != null)
                {
                    var message = "Removing the mapping would delete the class and its relationships." + Environment.NewLine +
                                    "Do you want to continue?";
                    var caption = "Confirm Delete";
                    var result = ShowConfirmationMessage(message, caption);

                    if (result == DialogResult.Yes)
                    {
                        this.ChangeModel(() => this.UnmapCurrentClassFromTable(dslModel, dslItem));
                    }
                    else
                    {
                        this.processIndexChanged = false;

                        this.View.ComboBoxTables.SelectedItem = this.GetComboItemForTable(ormItem.Table);

                        this.processIndexChanged = true;
                    }
                    return;
                }
                else
                {
                    // When the class has no table and "None" is picked, this simply assigns null
                    // again.
                    this.ChangeModel(() => ormItem.Table = selectedTableItem == null ? null : selectedTableItem.Item);

                    MetadataWorker.SetRootTableToFlatDeriveredTypes(ormItem, ormItem.Table);
                }

                BindListView();
            }
        }

        /// <summary>
        /// Finds the combo entry by reference, skipping the two fixed string entries, and returns
        /// null if none wraps the table. Assigning null as SelectedItem clears the selection.
        /// </summary>
        private ComboBoxMetaItem<MetaTable> GetComboItemForTable(MetaTable table)
        {
            foreach (var comboItem in this.View.ComboBoxTables.Items.OfType<ComboBoxMetaItem<MetaTable>>())
            {
                if (comboItem.Item == table)
                {
                    return comboItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Shows a modal Yes/No prompt. Because it is internal virtual, a subclass can answer
        /// without showing a dialog.
        /// </summary>
        internal virtual DialogResult ShowConfirmationMessage(string message, string caption)
        {
            return MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Deleting the class must happen inside a Store transaction. Only the Commit keeps the
        /// removal. Disposing the transaction without committing rolls it back.
        /// </summary>
        private void UnmapCurrentClassFromTable(Telerik.Data.Dsl.DomainModel dslModel, Telerik.Data.Dsl.DomainClass dslClass)
        {
            // change of table - current class entry will become dirty
            using (Microsoft.VisualStudio.Modeling.Transaction tx = dslModel.Store.TransactionManager.BeginTransaction())
            {
                dslModel.Types.Remove(dslClass);
                tx.Commit();
            }
        }

        /// <summary>
        /// Adds a table built in the editor to the model, sets it as the root table of the
        /// flat-derived types, and adds and selects its combo entry. The flag is restored on every
        /// path, including when the table or the model is null and nothing is added.
        /// </summary>
        internal void ProcessNewTableCreated(MetaTable table)
        {
            this.processIndexChanged = false; // avoid recursion because of events on combo

            MetadataContainer model = this.Container.ClassDetailsEntry.OrmMetaModel;
            if (table != null && model != null)
            {
                Telerik.OpenAccess.Metadata.MetadataWorker worker = Telerik.OpenAccess.Metadata.MetadataWorker.With(model);
                this.ChangeModel(new Action(() => worker.AddTable(table)));

                MetadataWorker.SetRootTableToFlatDeriveredTypes(this.Container.ClassDetailsEntry.OrmMetaModelItem, table);

                ComboBoxMetaItem<MetaTable> comboItem = CreateTableComboBoxItem(table);
                View.ComboBoxTables.Items.Add(comboItem);
                View.ComboBoxTables.SelectedItem = comboItem;
            }

            this.processIndexChanged = true;
        }

        /// <summary>
        /// The editor always receives a new, empty table. When there is no model, an empty
        /// container stands in, so the editor still gets a non-null model.
        /// </summary>
        internal virtual TableEditorController CreateTableEditorController()
        {
            MetadataContainer model = this.Container.ClassDetailsEntry.OrmMetaModel;
            if (model != null)
                return new TableEditorController(new global::Telerik.OpenAccess.Metadata.Relational.MetaTable(), model);

            return new TableEditorController(new global::Telerik.OpenAccess.Metadata.Relational.MetaTable(), new MetadataContainer());
        }

        /// <summary>
        /// The first read makes sure the backend defaults exist and caches their CLR-to-ADO type
        /// map. Later reads return the cached list even if the model's defaults change afterwards.
        /// </summary>
        public IList<global::Telerik.OpenAccess.Metadata.Relational.DefaultTypeMapping> CLRMap
        {
            get
            {
                if (clrMap == null)
                {
                    FillDefaults();
                    clrMap = DslModel.Bridge.MetaModel.DefaultMapping.Default.ClrMap;
                }
                return clrMap;
            }
        }
        IList<global::Telerik.OpenAccess.Metadata.Relational.DefaultTypeMapping> clrMap;

        /// <summary>
        /// Fill the default mapping info if it's not already done
        /// </summary>
        private void FillDefaults()
        {
            // Runs the backend-specific default schema mapper only when the model has no CLR map
            // yet, so existing defaults are not filled again.
            MetadataContainer metaModel = DslModel.Bridge.MetaModel;
            if (metaModel.DefaultMapping.Default.ClrMap == null)
            {
                global::Telerik.OpenAccess.Metadata.Backend backend = metaModel.BackendType;
                global::Telerik.OpenAccess.SPI.IDefaultSchemaMapper mapper =
                    global::TeldaTor.Relational.MappingHandler.GetDefaultSchemaMapper(backend);
                mapper.FillDefaults(metaModel);
            }
        }

        /// <summary>
        /// Gives a column an ADO type taken from the default CLR type map. The first entry whose
        /// CLR type name matches the member's type, ignoring case, wins. Example: a member type of
        /// "System.String" matches an entry written "system.string". If no entry matches, the
        /// column is left unchanged.
        /// </summary>
        private void SetAdoTypeToColumn(Telerik.OpenAccess.Metadata.Relational.MetaColumn column, string memberType)
        {
            MetadataContainer metaModel = DslModel.Bridge.MetaModel;

            IList<global::Telerik.OpenAccess.Metadata.Relational.DefaultTypeMapping> clrMap = this.CLRMap;

            if (clrMap != null)
            {
                foreach (global::Telerik.OpenAccess.Metadata.Relational.DefaultTypeMapping tm in clrMap)
                {
                    if (String.Compare(tm.ClrType, memberType, true) == 0)
                    {
                        // The type is assigned only when the entry's AdoType equals one of the
                        // defined OpenAccessType values. Otherwise the column is left unchanged.
                        Array adoTypes = System.Enum.GetValues(typeof(global::Telerik.OpenAccess.OpenAccessType));
                        foreach (global::Telerik.OpenAccess.OpenAccessType type in adoTypes)
                        {
                            if (type == tm.AdoType)
                            {
                                column.AdoType = (int)type;
                                break;
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Reacts to a member being chosen for the selected column row. Picking a member whose
        /// column differs from this row's maps it to that column, gives the column an ADO type if
        /// it has none, and syncs the identity flag of the designer property. Picking "None" unmaps
        /// whichever member currently uses the column. In both cases the row's status is updated
        /// afterwards.
        /// </summary>
        private void ComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!this.processListViewComboIndexChanged)
                return;

            // edit existing member
            if (this.View.ListViewDetails.SelectedItems.Count == 0)
                return;
            TableMappingListViewItem listViewItem = this.View.ListViewDetails.SelectedItems[0] as TableMappingListViewItem;
            if (listViewItem != null)
            {
                ComboBoxMetaItem<MetaPrimitiveMember> selectedComboItem = this.View.ListViewDetails.ComboBox.SelectedItem as ComboBoxMetaItem<MetaPrimitiveMember>;
                DomainClass dslItem = Container.ClassDetailsEntry.DslMetaModelItem;

                if (selectedComboItem != null)
                {
                    // If the chosen member is already mapped to this row's column, nothing
                    // changes.
                    if (selectedComboItem.Item.Column != listViewItem.Column)
                    {
                        this.ChangeModel(() =>
                        {
                            Telerik.OpenAccess.Metadata.MetadataWorker.MapPrimitiveMemberToColumn(selectedComboItem.Item, listViewItem.Member, listViewItem.Column);
                            Telerik.OpenAccess.Metadata.Relational.MetaColumn col = listViewItem.Column;
                            if (col != null && col.AdoType == null)
                                SetAdoTypeToColumn(col, selectedComboItem.Item.MemberType.FullName);

                            listViewItem.Member = selectedComboItem.Item;

                            UpdateMetaClassIdentity(dslItem, listViewItem.Member);
                        });

                        listViewItem.UpdateMappingStatus(true);
                    }
                }
                else // None is selected
                {
                    // The member is looked up from the column, not from the row. The row's status
                    // is cleared even when no member was mapped.
                    MetaPrimitiveMember primitiveMember = Telerik.OpenAccess.Metadata.MetadataWorker.FindMetaPrimitiveMemberMappedToColumn(listViewItem.Column
                        , this.Container.ClassDetailsEntry.OrmMetaModelItem);
                    if (primitiveMember != null)
                        this.ChangeModel(() =>
                        {
                            Telerik.OpenAccess.Metadata.MetadataWorker.UnmapPrimitiveMember(primitiveMember);

                            UpdateMetaClassIdentity(dslItem, primitiveMember);
                        });

                    listViewItem.UpdateMappingStatus(false);
                }
            }
        }

        /// <summary>
        /// Copies the member's IsIdentity value to the matching designer property. It does nothing
        /// when the class, the member, the model, the bridge or the property is missing.
        /// </summary>
        private void UpdateMetaClassIdentity(DomainClass dslItem, MetaPrimitiveMember member)
        {
            if (dslItem == null || member == null)
                return;

            DomainModel dslModel = this.Container.ClassDetailsEntry.DslMetaModel;
            if (dslModel != null && dslModel.Bridge != null)
            {
                Property dslProperty = dslModel.Bridge.GetPropertyForMetaMember(member);
                if (dslProperty != null)
                dslProperty.Identity = member.IsIdentity;
            }
        }

        /// <summary>
        /// Sets which controls are usable for the current class, then rebinds the combo and the
        /// list in that order. The check box is enabled when there is no class, no table, or a
        /// table that is itself default-mapped.
        /// </summary>
        public override void Activate()
        {
            base.Activate();

            if (this.Container != null && this.Container.ClassDetailsEntry != null)
            {
                if (this.Container.ClassDetailsEntry.OrmMetaModelItem != null)
                    this.ToggleControlAvailability(!this.Container.ClassDetailsEntry.OrmMetaModelItem.UseDefaultMapping);

                Telerik.OpenAccess.Metadata.MetaPersistentType item = this.Container.ClassDetailsEntry.OrmMetaModelItem;

                this.View.UseDefaultMapping.Enabled = item == null || item.Table == null || item.Table.UseDefaultMapping;

                if (item != null)
                {
                    // A derived class whose base does not use horizontal inheritance, and whose
                    // own strategy is flat or default, cannot have its table or default mapping
                    // edited here.
                    if (item.BaseType != null && item.BaseType.InheritanceStrategy != Telerik.OpenAccess.InheritanceStrategy.Horizontal)
                    {
                        if (item.InheritanceStrategy == Telerik.OpenAccess.InheritanceStrategy.Flat
                            || item.InheritanceStrategy == Telerik.OpenAccess.InheritanceStrategy.Default)
                        {
                            this.View.ComboBoxTables.Enabled = false;
                            this.View.UseDefaultMapping.Enabled = false;
                        }
                    }
                    // Horizontal classes are locked in the same way, whatever their base type is.
                    if (item.InheritanceStrategy == global::Telerik.OpenAccess.InheritanceStrategy.Horizontal)
                    {
                        this.View.ComboBoxTables.Enabled = false;
                        this.View.UseDefaultMapping.Enabled = false;
                    }
                }
            }

            BindTablesComboBox();
            BindListView();
        }

        /// <summary>
        /// Rebuilds the table combo with its handler suppressed, selecting the class's current
        /// table if it is in the model. For a class flagged for default mapping, it either
        /// generates the mapping, when no table is set, or appends the existing table as the
        /// default entry. If nothing ends up selected, "None" is selected.
        /// </summary>
        private void BindTablesComboBox()
        {
            MetaClassMappingDetailsEntry target = this.Container.ClassDetailsEntry;
            if (target == null)
                return;

            MetaPersistentType item = target.OrmMetaModelItem;

            if (target.OrmMetaModel == null || item == null)
                return;

            this.processIndexChanged = false; // avoid recursion because of events on combo

            this.View.ComboBoxTables.Items.Clear();

            this.View.ComboBoxTables.Items.Add("< None >"); // item 0 will always map to null
            this.View.ComboBoxTables.Items.Add("< Create new table... >"); // item 1 is the creator for new table
            
            IEnumerable<Telerik.OpenAccess.Metadata.Relational.MetaTable> tablesFromModel = Telerik.OpenAccess.Metadata.MetadataWorker.GetRegularTablesFromModel(target.OrmMetaModel);
            List<Telerik.OpenAccess.Metadata.Relational.MetaTable> tables = tablesFromModel.ToList();
            // Tables are sorted with MetaTableComparer, so their order in the list does not follow
            // the model's storage order.
            tables.Sort(new MetaTableComparer());

            foreach (Telerik.OpenAccess.Metadata.Relational.MetaTable t in tables)
            {
                ComboBoxMetaItem<MetaTable> comboItem = CreateTableComboBoxItem(t);
                this.View.ComboBoxTables.Items.Add(comboItem);

                if (item.Table == t)
                    this.View.ComboBoxTables.SelectedItem = comboItem;
            }

            if (this.Container.ClassDetailsEntry.OrmMetaModelItem.UseDefaultMapping)
            {
                if (this.Container.ClassDetailsEntry.OrmMetaModelItem.Table == null)
                    this.UseDefaultMapping();
                else this.UseDefaultMapping(this.Container.ClassDetailsEntry.OrmMetaModelItem.Table);
            }

            if (this.View.ComboBoxTables.SelectedItem == null)
                this.View.ComboBoxTables.SelectedIndex = 0;

            this.View.ComboBoxTables.DisplayMember = "DisplayMember"; 
            this.processIndexChanged = true;
        }

        /// <summary>
        /// The label is "schema.name" when a schema is set and the bare name otherwise. Example:
        /// schema "dbo" and table "Orders" give "dbo.Orders". A null or empty schema gives
        /// "Orders".
        /// </summary>
        private ComboBoxMetaItem<MetaTable> CreateTableComboBoxItem(MetaTable table)
        {
            string displayMember;
            if (!String.IsNullOrEmpty(table.SchemaName))
                displayMember = table.SchemaName + "." + table.Name;
            else
                displayMember = table.Name;

            return new ComboBoxMetaItem<MetaTable>(table, displayMember);
        }

        /// <summary>
        /// Repopulates the column rows. The check box is first synced from the class with its
        /// handler suppressed. With default mapping on, the rows list the class members that have
        /// columns. Otherwise there is one row per column of the selected table, paired with
        /// whichever member maps to it, or null. No rows are added when a non-table entry is
        /// selected.
        /// </summary>
        private void BindListView()
        {
            this.View.ListViewDetails.Items.Clear();

            MetaClassMappingDetailsEntry target = this.Container.ClassDetailsEntry;
            if (target == null || target.OrmMetaModelItem == null)
                return;

            this.processCheckBoxChanged = false;
            this.View.UseDefaultMapping.Checked = target.OrmMetaModelItem.UseDefaultMapping;
            this.processCheckBoxChanged = true;

            ComboBoxMetaItem<MetaTable> selectedTableItem = this.View.ComboBoxTables.SelectedItem as ComboBoxMetaItem<MetaTable>;
            if (this.View.UseDefaultMapping.Checked)
            {
                if (selectedTableItem != null)
                    BindListViewWithDefaultMapping(selectedTableItem.Item);
                return;
            }

            if (selectedTableItem == null)
                return;

            foreach (Telerik.OpenAccess.Metadata.Relational.MetaColumn column in selectedTableItem.Item.Columns)
            {
                Telerik.OpenAccess.Metadata.MetaPrimitiveMember primitiveMember = Telerik.OpenAccess.Metadata.MetadataWorker.FindMetaPrimitiveMemberMappedToColumn(column,
                    target.OrmMetaModelItem);
                TableMappingListViewItem listViewItem = CreateListViewItem(column, primitiveMember);
                this.View.ListViewDetails.Items.Add(listViewItem);
            }

            this.View.ListViewDetails.ComboBox.DisplayMember = "Name";
        }

        /// <summary>
        /// Rows here come from the class's primitive members rather than from the table's column
        /// list, so members without a column are left out. The shared field is repointed at the
        /// class itself.
        /// </summary>
        private void BindListViewWithDefaultMapping(MetaTable table)
        {
            this.persistentType = this.Container.ClassDetailsEntry.OrmMetaModelItem;

            if (this.persistentType == null)
                return;

            this.View.ListViewDetails.Items.Clear();

            TableMappingListViewItem listViewItem;
            MetaPrimitiveMember primitiveMember;
            foreach (MetaMember attribute in this.persistentType.Members)
            {
                if (attribute is MetaPrimitiveMember)
                {
                    primitiveMember = attribute as MetaPrimitiveMember;
                    if (primitiveMember.Column != null)
                    {
                        listViewItem = CreateListViewItem(primitiveMember.Column, primitiveMember);
                        this.View.ListViewDetails.Items.Add(listViewItem);
                    }
                }
            }

            this.View.ListViewDetails.ComboBox.DisplayMember = "Name";
        }

        /// <summary>
        /// A row needs a column, so a null column throws. The row gets an empty second cell and a
        /// combo cell showing the member's name. UpdateComboBoxItems is passed to that combo cell
        /// to fill its choices. A null member marks the row as unmapped.
        /// </summary>
        internal TableMappingListViewItem CreateListViewItem(MetaColumn column, MetaPrimitiveMember member)
        {
            if (column == null)
                throw new ArgumentNullException("column");

            TableMappingListViewItem listViewItem = new TableMappingListViewItem(column, member);
            listViewItem.SubItems.Add(new ListViewItem.ListViewSubItem(listViewItem, ""));

            string itemName = DetailsEditorHelper.PreparePropertyNameForUI(member);
            listViewItem.SubItems.Add(new ListViewComboBoxSubItem(listViewItem, itemName, this.UpdateComboBoxItems));
            listViewItem.UpdateMappingStatus(member != null);

            return listViewItem;
        }

        /// <summary>
        /// Fills combo box item (only those items that map to column not mapped to other persitent members)
        /// </summary>
        internal void UpdateComboBoxItems()
        {
            // The combo is cleared with its handler off, so the clearing is not taken as "None"
            // being chosen. If no row is selected, the combo stays empty.
            this.processListViewComboIndexChanged = false;
            this.View.ListViewDetails.ComboBox.Items.Clear();
            this.processListViewComboIndexChanged = true;

            TableMappingListViewItem listViewItem = null;
            if (this.View.ListViewDetails.SelectedItems.Count > 0)
                listViewItem = this.View.ListViewDetails.SelectedItems[0] as TableMappingListViewItem;

            MetaClassMappingDetailsEntry target = this.Container.ClassDetailsEntry;
            if (listViewItem == null || target == null || target.OrmMetaModelItem == null)
                return;

            this.processListViewComboIndexChanged = false;

            this.View.ListViewDetails.ComboBox.Items.Add("< None >");
            foreach (MetaMember attribute in target.OrmMetaModelItem.Members)
            {
                MetaPrimitiveMember primitiveMember = attribute as MetaPrimitiveMember;
                // Only members that are unmapped, or mapped to this row's column, are offered.
                // Example: A has no column, B uses this column and C uses another column, so the
                // list is None, A, B with B preselected. When nothing matches, None is
                // preselected.
                if (primitiveMember != null && (primitiveMember.Column == null || primitiveMember.Column == listViewItem.Column))
                {
                    string itemName = DetailsEditorHelper.PreparePropertyNameForUI(primitiveMember);
                    ComboBoxMetaItem<MetaPrimitiveMember> comboItem = new ComboBoxMetaItem<MetaPrimitiveMember>(primitiveMember, itemName);
                    this.View.ListViewDetails.ComboBox.Items.Add(comboItem);

                    if (listViewItem.Column == primitiveMember.Column)
                        this.View.ListViewDetails.ComboBox.SelectedItem = comboItem;
                }
            }

            if (this.View.ListViewDetails.ComboBox.SelectedItem == null)
                this.View.ListViewDetails.ComboBox.SelectedIndex = 0;

            this.View.ListViewDetails.ComboBox.DisplayMember = "DisplayMember";
            this.processListViewComboIndexChanged = true;
        }

        /// <summary>
        /// True allows manual mapping: the table combo is enabled and the column list is editable.
        /// False locks both.
        /// </summary>
        private void ToggleControlAvailability(bool isChecked)
        {
            this.View.ComboBoxTables.Enabled = isChecked;
            this.View.ListViewDetails.IsReadOnly = !isChecked;
        }
    }
}
