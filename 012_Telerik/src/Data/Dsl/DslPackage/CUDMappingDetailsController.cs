/*
 * Drives the CUD mapping panel, which attaches a stored procedure to a persistent class for one
 * create, update or delete operation. BindStoredProceduresComboBox must run first. It records the
 * class, the operation, the bridge and a MetadataWorker over the container, then loads any
 * existing mapping into the view. Ticking the check box computes a default procedure mapping and
 * stores it; clearing it removes the mapping after the user confirms. Both paths update the view
 * at once and pass their model edits through the ChangeModel delegate, and BindListViewFromMapping
 * rebuilds the parameter grid from procedureMapping.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.Data.Dsl;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.SPI;

namespace Telerik.Data.Dsl.DslPackage
{
    class CUDMappingDetailsController
    {
        private CUDMappingDetailsView view;
        private MetaPersistentType type;
        private CUDOperation operationType;
        private DslBridge bridge;
        /// <summary>
        /// True only while ResetMapProcedureState sets the check box from code, so
        /// MapProcedureCheckBox_CheckedChanged ignores that change instead of mapping or removing a
        /// procedure.
        /// </summary>
        protected bool isFakeFire;
        /// <summary>
        /// Runs each model edit passed to it; when the caller supplies null, EmptyAction is used
        /// and just invokes the edit directly.
        /// </summary>
        protected Action<Action> ChangeModel;
        /// <summary>
        /// Mapping currently shown for CurrentType and OperationType; null when the class has none
        /// for that operation.
        /// </summary>
        protected MetaStoredProcedureMapping procedureMapping;
        /// <summary>
        /// Rebuilt over the bound container on every BindStoredProceduresComboBox call and used to
        /// add the procedure or to remove it again.
        /// </summary>
        protected MetadataWorker metadataWorker;

        public CUDMappingDetailsController(Action<Action> modelChangeAction)
        {
            ChangeModel = modelChangeAction != null ? modelChangeAction : EmptyAction;
            // Reading View here creates the view, so the handler is attached to the same instance
            // the View property returns from then on.
            this.View.MapProcedureCheckBox.CheckedChanged += this.MapProcedureCheckBox_CheckedChanged;
        }

        internal void MapProcedureCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (this.isFakeFire)
                return;

            bool isChecked = this.View.MapProcedureCheckBox.Checked;
            if (isChecked)
            {
                this.MapStoredProcedure();
            }
            else
            {
                string message = "Are you sure you want to remove this stored procedure? This will remove all Domain Methods associated with this procedure.";
                string caption = "Remove stored procedure";
                // Clearing the box asks for confirmation; OK removes the mapping, while Cancel
                // ticks the box again without re-entering this handler.
                DialogResult result = MessageBox.Show(message, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (result == DialogResult.OK)
                {
                    this.RemoveStoredProcedureMapping();
                }
                else
                {
                    this.ResetMapProcedureState(true);
                }
            }
        }

        internal void MapStoredProcedure()
        {
            // Without a class or its table there is nothing to map, and the check box stays ticked
            // with no procedure shown.
            if (this.CurrentType == null || this.CurrentType.Table == null)
            {
                return;
            }

            // The default mapping is also abandoned when it yields no procedure, which leaves the
            // model and the view unchanged.
            MetaStoredProcedureMapping cudProcedureMapping = this.CalculateDefaultMappingForStoredProcedure();
            if (cudProcedureMapping == null || cudProcedureMapping.Procedure == null)
            {
                return;
            }
            // The field and the view take the new mapping first; the model itself changes only
            // inside the ChangeModel edit below.
            this.procedureMapping = cudProcedureMapping;
            this.View.ProcedureNameTextBox.Text = cudProcedureMapping.Procedure.FullName;
            this.BindListViewFromMapping();

            this.ChangeModel(
                () =>
                {
                    MetaStoredProcedure cudProcedure = cudProcedureMapping.Procedure;
                    if (cudProcedure != null)
                    {
                        // The procedure is registered with the worker and the bridge is notified
                        // before the class mapping is pointed at it.
                        this.metadataWorker.AddStoredProcedure(cudProcedure);
                        this.bridge.OnModelsChanged();

                        MetadataWorker.SetMetaStoredProcedureMappingForClass(this.CurrentType, cudProcedureMapping, this.OperationType);
                    }
                });
        }

        internal void RemoveStoredProcedureMapping()
        {
            this.View.ProcedureNameTextBox.Text = string.Empty;
            this.View.ParametersMappingListView.Items.Clear();

            this.ChangeModel(
                () =>
                {
                    // Removing the procedure is skipped when nothing was mapped or no worker was
                    // bound, but the class mapping for the operation is still set to null.
                    if (this.procedureMapping != null && this.procedureMapping.Procedure != null && this.metadataWorker != null)
                    {
                        ModelSchemaExplorerToolWindow.RemoveStoredProcedure(this.procedureMapping.Procedure, bridge.DslModel, this.metadataWorker);
                    }

                    MetadataWorker.SetMetaStoredProcedureMappingForClass(this.CurrentType, null, this.OperationType);
                });
        }

        internal MetaStoredProcedureMapping CalculateDefaultMappingForStoredProcedure()
        {
            DomainModel model = this.bridge.DslModel;
            BackendConfiguration configuration = model.Settings.BackendConfigurationSettings.BackendConfiguration;
            // Works on the container returned by PrepareContainerForDefaultMapping, so the type
            // matching CurrentType is looked up there by FullName.
            MetadataContainer metaContainer = DefaultMappingHelper.PrepareContainerForDefaultMapping(this.bridge.MetaModel);

            MetaStoredProcedureMapping procedureMappingCopy = new MetaStoredProcedureMapping();
            MetaPersistentType metaPersistentTypeCopy = EnumerableHelper.FirstOrDefault(metaContainer.PersistentTypes, x => String.Equals(x.FullName, this.CurrentType.FullName));
            // An empty mapping is attached to the matching type for this operation before the
            // default mapping settings are built from the container; if no type matches,
            // FirstOrDefault gives null.
            MetadataWorker.SetMetaStoredProcedureMappingForClass(metaPersistentTypeCopy, procedureMappingCopy, this.OperationType);

            DefaultMappingSettings settings = DefaultMappingSettings.GetDefaultMappingSettings(metaContainer, configuration, true, model.ModelFileFullName);
            MetadataContainer mappedContainer = DefaultMappingHelper.GetDefaultMappedContainer(settings);
            // A null mapped container means the default mapping produced nothing, so null is
            // returned and MapStoredProcedure stops.
            if (mappedContainer == null)
            {
                return null;
            }

            MetaPersistentType currentMetaPersistentType = EnumerableHelper.FirstOrDefault(mappedContainer.PersistentTypes, x => String.Equals(x.FullName, this.CurrentType.FullName));
            MetaStoredProcedureMapping mappedProcedureMapping = MetadataWorker.GetMetaStoredProcedureMappingForClass(currentMetaPersistentType, this.OperationType);
            if (mappedProcedureMapping != null)
            {
                // Both the returned mapping and its procedure are flagged UseDefaultMapping.
                mappedProcedureMapping.UseDefaultMapping = true;
                if (mappedProcedureMapping.Procedure != null)
                {
                    mappedProcedureMapping.Procedure.UseDefaultMapping = true;
                }
            }

            return mappedProcedureMapping;
        }

        internal void BindListViewFromMapping()
        {
            //clear list before initializing items
            this.View.ParametersMappingListView.Items.Clear();
            if (procedureMapping != null && procedureMapping.Procedure != null)
            {
                // Each parameter definition yields at most one row. Its column is found in the
                // class table by RequiredParameter, ignoring case, and its procedure parameter by
                // an exact Name match with MappedParameter, which stays null if nothing matches.
                foreach (var requiredParameter in procedureMapping.ParameterDefinition)
                {
                    MetaColumn requiredColumn = this.GetMetaColumnForRequiredParameter(requiredParameter);
                    MetaStoredProcedureParameter parameter = null;
                    foreach (var param in procedureMapping.Procedure.Parameters)
                    {
                        if (param.Name == requiredParameter.MappedParameter)
                        {
                            parameter = param;
                            break;
                        }
                    }

                    // Rows are added only for named definitions that do not start with OACC_ in
                    // any case and whose column exists; a definition named oacc_x, for example, is
                    // never shown.
                    if (requiredParameter.Name != null && !requiredParameter.Name.StartsWith("OACC_", StringComparison.InvariantCultureIgnoreCase) && requiredColumn != null)
                    {
                        string columnName = requiredColumn.Name;
                        string propertyName = string.Empty;
                        MetaPrimitiveMember primitiveMember = MetadataWorker.FindMetaPrimitiveMemberMappedToColumn(requiredColumn, this.CurrentType);
                        if (primitiveMember != null)
                        {
                            // Property Name stays empty when no primitive member of CurrentType is
                            // mapped to the column.
                            propertyName = primitiveMember.PropertyName;
                        }
        
                        // The item holds the parameter and the column's TargetField; the two sub
                        // items fill the Column Name and Property Name columns.
                        CUDMappingListViewItem listViewItem = new CUDMappingListViewItem(parameter, requiredColumn.TargetField);

                        listViewItem.SubItems.Add(new ListViewItem.ListViewSubItem(listViewItem, columnName));
                        listViewItem.SubItems.Add(new ListViewItem.ListViewSubItem(listViewItem, propertyName));
                        this.View.ParametersMappingListView.Items.Add(listViewItem);
                    }
                }
            }
        }

        internal MetaColumn GetMetaColumnForRequiredParameter(MetaParameterMapping parameter)
        {
            if (this.CurrentType != null && this.CurrentType.Table != null)
            {
                return this.GetMetaColumnForRequiredParameter(this.CurrentType.Table, parameter);
            }
            return null;
        }

        internal MetaColumn GetMetaColumnForRequiredParameter(MetaTable table, MetaParameterMapping parameter)
        {
            if (table == null || parameter == null)
            {
                return null;
            }

            // The first column whose Name equals RequiredParameter, ignoring case, wins; null
            // entries are skipped and null is returned when nothing matches.
            foreach (MetaColumn column in table.Columns)
            {
                if (column != null)
                {
                    string columnName = column.Name;

                    if (string.Equals(columnName, parameter.RequiredParameter, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return column;
                    }
                }
            }
            return null;
        }

        internal IList<MetaPrimitiveMember> GetPrimitiveMembersFromBaseTypes(MetaPersistentType type)
        {
            List<MetaPrimitiveMember> retVal = new List<MetaPrimitiveMember>();
            // Walks from the type up its base chain and stops at the first type with Horizontal
            // inheritance, which is left out; for C : B : A with B horizontal, only C's members
            // are returned.
            for (MetaPersistentType current = type; current != null && current.InheritanceStrategy != InheritanceStrategy.Horizontal; current = current.BaseType)
            {
                IList<MetaPrimitiveMember> primitiveMembers = MetadataWorker.GetPrimitiveMembers(current);
                retVal.AddRange(primitiveMembers);
            }
            return retVal;
        }

        public void BindStoredProceduresComboBox(MetadataContainer container, ref MetaPersistentType selectedType, string operation, DslBridge bridge)
        {
            // Clears the tick silently first, so switching to another class never triggers a map
            // or a remove.
            this.ResetMapProcedureState(false);
            this.View.ProcedureNameTextBox.Text = string.Empty;
            this.type = selectedType;
            if (this.CurrentType == null)
            {
                return;
            }

            MetaTable table = this.CurrentType.Table;
            // Mapping is allowed only for a class that has a table not itself using default
            // mapping.
            this.View.MapProcedureCheckBox.Enabled = (table != null && !table.UseDefaultMapping);

            // bridge and metadataWorker must be set here before any check box change can map or
            // remove a procedure, since both paths use them.
            this.bridge = bridge;

            this.OperationType = this.ConvertToCudOperation(operation);
            metadataWorker = MetadataWorker.With(container, new DefaultNamingStrategy(new ModelNamingSettings()));
            procedureMapping = MetadataWorker.GetMetaStoredProcedureMappingForClass(this.CurrentType, this.OperationType);

            // An existing mapping with a procedure ticks the box silently and shows the procedure
            // name; otherwise the box stays cleared.
            if (procedureMapping != null && procedureMapping.Procedure != null)
            {
                ResetMapProcedureState(true);
                this.View.ProcedureNameTextBox.Text = procedureMapping.Procedure.FullName;
            }

            // Runs even without a mapping, so the grid is emptied for the new selection.
            this.BindListViewFromMapping();
        }

        private void ResetMapProcedureState(bool isChecked)
        {
            // The flag brackets the assignment so the CheckedChanged handler treats it as driven
            // by code and returns at once.
            this.isFakeFire = true;
            this.View.MapProcedureCheckBox.Checked = isChecked;
            this.isFakeFire = false;
        }

        private CUDOperation ConvertToCudOperation(string operation)
        {
            // Compares the lowercased text, so Update and UPDATE match as well; any unknown
            // operation falls back to Insert.
            switch (operation.ToLower())
            {
                case "create": return CUDOperation.Insert;
                case "update": return CUDOperation.Update;
                case "delete": return CUDOperation.Delete;
                default: return CUDOperation.Insert;
            }
        }

        private void EmptyAction(Action action)
        {
            action();
        }

        public MetaPersistentType CurrentType
        {
            get
            {
                return this.type;
            }
        }

        public CUDOperation OperationType
        {
            get { return this.operationType; }
            set { this.operationType = value; }
        }

        public CUDMappingDetailsView View
        {
            get
            {
                // Created lazily on first access; the constructor's access makes this the only
                // view instance.
                if (this.view == null)
                {
                    this.view = new CUDMappingDetailsView();
                }
                return this.view;
            }
        }
    }
}
