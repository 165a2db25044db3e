/*
 * Design-time support for an OpenAccess LINQ data source control in the web forms designer. The
 * designer keeps one piece of state, a worker created in Initialize, and forwards view lookup,
 * schema refresh, capability checks and the data properties to it. PreFilterProperties replaces
 * the component's property descriptors with ones declared on the designer, so edits in the
 * property grid pass through these forwarders. Configure runs a wizard view model inside a
 * designer transaction, writes the accepted result back to the worker and refreshes the schema. A
 * nested action list puts the enable flags on the smart tag, and static helpers show dialogs and
 * errors through IUIService when the host offers it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Security;
using System.Security.Permissions;
using System.Web.UI.Design;
using System.Windows;
using System.Windows.Forms.Design;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Web.Design
{/// <summary>
 ///OpenAccessLinqDataSourceDesigner 
 ///</summary>
    [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    [SuppressMessage("Microsoft.Security", "CA2309 : Microsoft.Security", Justification = "Handled via DataBinding.")]
    public class OpenAccessLinqDataSourceDesigner : DataSourceDesigner
    {
        internal const string DefaultViewName = "DefaultView";

        /// <summary>
        /// Created in Initialize. Every forwarding member below dereferences it, so Initialize has
        /// to run before any of them is used. DesignerWorker can replace it.
        /// </summary>
        private OpenAccessLinqDataSourceWorker worker;

        /// <summary>
        ///OpenAccessLinqDataSourceDesigner 
        ///</summary>
        public OpenAccessLinqDataSourceDesigner()
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        /// <summary>
        ///Configure 
        ///</summary>
        public override void Configure()
        {
            // InvokeTransactedChange runs the callback inside a designer transaction with this
            // description. It commits the transaction when the callback returns true and cancels
            // it when the callback returns false.
            System.Web.UI.Design.ControlDesigner.InvokeTransactedChange(this.Component,
                                                   this.ConfigureDataSourceChangeCallback,
                                                   null, "Configure OpenAccessLinqDataSource");
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This method quite explaines itself")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "This is simple wizzard if there is any exception configuration will not be saved")]
        /// <summary>
        ///ConfigureDataSourceChangeCallback 
        ///</summary>
        private bool ConfigureDataSourceChangeCallback(object context)
        {
            // Stays false unless the user accepts the dialog and the new state is applied. The
            // returned value decides whether the surrounding transaction is kept.
            bool executedSuccessfully = false;
            try
            {
                // Events are suppressed before anything changes, so the DataSourceChanged raised
                // below is held by the base designer. It is delivered when ResumeDataSourceEvents
                // runs in finally, after all changes are in place.
                this.SuppressDataSourceEvents();            

                OpenAccessLinqDataSourceWizardViewModel viewModel = new OpenAccessLinqDataSourceWizardViewModel();
                // The wizard starts from the worker's current state plus the component, so
                // reopening Configure shows the settings saved earlier.
                DataSourceState state = this.worker.GetDataSourceState();
                viewModel.Initialize(state, Component);

                var nativeView = viewModel.View as INativeParentedView;
                IntPtr mainWindow = Utils.GetVSMainWindowReference(this.ServiceProvider);
                // The host window becomes the owner only when the view supports native parenting
                // and a non-zero handle was found. Otherwise the dialog opens without a native
                // owner.
                if (nativeView != null && mainWindow != IntPtr.Zero)
                {
                    nativeView.Owner = mainWindow;
                }
                viewModel.View.ShowDialog();
                // If the dialog was not accepted, nothing is written back and the method returns
                // false.
                if (viewModel.DialogResult)
                {
                    // The order matters. The worker receives the new state before the change event
                    // and the schema refresh, so both of them see the updated settings.
                    DataSourceState changedState = viewModel.GetDataSourceState();
                    this.worker.SetDataSourceState(changedState);
                    this.OnDataSourceChanged(EventArgs.Empty);
                    this.RefreshSchema(true);
                    executedSuccessfully = true;
                }

                // Runs whether or not the dialog was accepted, as long as nothing above threw.
                Utils.AddReferenceToActiveDocumentProject("Telerik.OpenAccess.Web.40");
            }
            catch (InvalidOperationException ex)
            {
                // Each handler extracts the inner exception message and shows it. The method then
                // returns whatever executedSuccessfully held at the time of the exception, which
                // is false for any failure before the state is applied.
                string message = ErrorHelper.GetInnerExceptionMessage(ex);
                ErrorHelper.ShowErrorMessage(message);
            }
            catch (ApplicationException ex)
            {
                string message = ErrorHelper.GetInnerExceptionMessage(ex);
                ErrorHelper.ShowErrorMessage(message);
            }
            catch (InvalidCastException ex)
            {
                string message = ErrorHelper.GetInnerExceptionMessage(ex);
                ErrorHelper.ShowErrorMessage(message);
            }
            catch (Exception ex)
            {
                string message = ErrorHelper.GetInnerExceptionMessage(ex);
                ErrorHelper.ShowErrorMessage(message);
            }
            finally
            {
                // Runs on every path, so each suppression above is paired with a resume.
                this.ResumeDataSourceEvents();
            }
            return executedSuccessfully;
        }

        /// <summary>
        ///ShowDialog 
        ///</summary>
        public static System.Windows.Forms.DialogResult ShowDialog(IServiceProvider serviceProvider, System.Windows.Forms.Form form)
        {
            // Prefers the host's IUIService, which shows the form as a dialog of the design
            // environment. With no service provider or no such service, it falls back to the
            // form's own modal ShowDialog.
            if (serviceProvider != null)
            {
                IUIService uiService = (IUIService)serviceProvider.GetService(typeof(System.Windows.Forms.Design.IUIService));
                if (uiService != null)
                {
                    return uiService.ShowDialog(form);
                }
            }
            return form.ShowDialog();
        }

        internal static bool ShowEditorDialog(IServiceProvider serviceProvider, Window iContainerView)
        {
            // The WPF ShowDialog returns a nullable bool. Only an explicit true counts as
            // accepted, so both null and false give false.
            bool? result = iContainerView.ShowDialog();
            return (result.HasValue && result.Value);
        }

        /// <summary>
        ///ShowError 
        ///</summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "User Interface")]
        public static void ShowError(IServiceProvider serviceProvider, string message)
        {
            // Same fallback pattern as ShowDialog: the host's IUIService if it is available,
            // otherwise a plain error MessageBox with no owner window.
            if (serviceProvider != null)
            {
                IUIService uiService =
                    (IUIService)serviceProvider.GetService(typeof(IUIService));
                if (uiService != null)
                {
                    uiService.ShowError(message);
                    return;
                }
            }
            System.Windows.Forms.MessageBox.Show(null, message, "Error", System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error);
        }

        /// <summary>
        ///FireOnDataSourceChanged 
        ///</summary>
        internal void FireOnDataSourceChanged(EventArgs e)
        {
            // Lets internal code raise the protected base DataSourceChanged event without deriving
            // from DataSourceDesigner.
            this.OnDataSourceChanged(e);
        }

        /// <summary>
        ///FireOnSchemaRefreshed 
        ///</summary>
        internal void FireOnSchemaRefreshed(EventArgs e)
        {
            // Same role as FireOnDataSourceChanged, for the base SchemaRefreshed event.
            this.OnSchemaRefreshed(e);
        }

        /// <summary>
        ///GetView 
        ///</summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
            Justification = "It is usefull when we need to return more then one view")]
        public override System.Web.UI.Design.DesignerDataSourceView GetView(string viewName)
        {
            // The worker decides which view names exist and which view objects come back; the
            // designer adds nothing.
            return this.worker.GetView(viewName);
        }

        /// <summary>
        ///GetViewNames 
        ///</summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
            Justification = "It is usefull when we need to return more then one view")]
        public override string[] GetViewNames()
        {
            return this.worker.GetViewNames();
        }

        /// <summary>
        ///Initialize 
        ///</summary>
        public override void Initialize(IComponent component)
        {
            // base.Initialize runs first so that Component is set before the worker, which is
            // handed this designer, is created.
            base.Initialize(component);
            this.worker = new OpenAccessLinqDataSourceWorker(this);
        }

        /// <summary>
        ///InternalViewSchemasEquivalent 
        ///</summary>
        internal bool InternalViewSchemasEquivalent(IDataSourceViewSchema viewSchema1, IDataSourceViewSchema viewSchema2)
        {
            // Exposes the protected ViewSchemasEquivalent helper of the base designer so that
            // internal code can compare two schemas.
            return ViewSchemasEquivalent(viewSchema1, viewSchema2);
        }

        internal virtual object LoadFromDesignerState(string key)
        {
            // Virtual so that a derived type can use another store. This version reads the base
            // designer's DesignerState dictionary under the given key.
            return this.DesignerState[key];
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This method quite explaines itself")]
        /// <summary>
        ///PreFilterProperties 
        ///</summary>
        protected override void PreFilterProperties(IDictionary properties)
        {
            // Base filtering runs first, then the named entries are overwritten.
            base.PreFilterProperties(properties);
            // The descriptors are built on the designer's runtime type. The grid therefore reads
            // and writes these properties on this designer, and through it on the worker, using
            // the attributes declared here, such as the type converters, editors and serialization
            // visibility.
            var type = this.GetType();

            // Override the ContextTypeName and TableName properties adding custom a TypeConverter
            properties["ContextTypeName"] = TypeDescriptor.CreateProperty(
                type, "ContextTypeName", typeof(string));
            // The grid's ResourceSetName is backed by the designer property of that name, which
            // stores into the worker's TableName.
            properties["ResourceSetName"] = TypeDescriptor.CreateProperty(
                type, "ResourceSetName", typeof(string));

            // we need to to override these properties so that their value isn't stored in the control tag, but rather in a more standard location
            properties["Where"] = TypeDescriptor.CreateProperty(
                type, "Where", typeof(string));
            properties["OrderBy"] = TypeDescriptor.CreateProperty(
                type, "OrderBy", typeof(string));
            properties["GroupBy"] = TypeDescriptor.CreateProperty(
                type, "GroupBy", typeof(string));
            properties["OrderGroupsBy"] = TypeDescriptor.CreateProperty(
                type, "OrderGroupsBy", typeof(string));
            properties["Select"] = TypeDescriptor.CreateProperty(
                type, "Select", typeof(string));
            // Insert, Update and Delete map to designer properties whose getters return null and
            // whose setters discard the value, so editing them changes no designer state.
            properties["Insert"] = TypeDescriptor.CreateProperty(
                type, "Insert", typeof(string));
            properties["Update"] = TypeDescriptor.CreateProperty(
                type, "Update", typeof(string));
            properties["Delete"] = TypeDescriptor.CreateProperty(
                type, "Delete", typeof(string));
        }

        /// <summary>
        ///RefreshSchema 
        ///</summary>
        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.Web.UI.Design.DataSourceDesigner.RaiseSchemaRefreshed",
            Justification = "It would be hard to implement well and it will cause uneccessery complxity")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose Objects Before Losing Scope", MessageId = "System.Web.UI.Design.DataSourceDesigner.RaiseDataSourceChanged",
            Justification = "It would be hard to implement well and it will cause uneccessery complxity")]
        [SuppressMessage("Microsoft.Design", "CA1031:ThrowOutOfMemoryException", Justification = "Memory ")]
        public override void RefreshSchema(bool preferSilent)
        {
            // preferSilent is passed through unchanged; the worker performs the refresh.
            this.worker.RefreshSchema(preferSilent);
        }

        internal virtual void SaveDesignerState(string key, object value)
        {
            // Counterpart of LoadFromDesignerState, writing into the same DesignerState
            // dictionary.
            this.DesignerState[key] = value;
        }

        /// <summary>
        ///ActionLists 
        ///</summary>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // A new collection is built on each read: the base action lists first, then this
                // designer's list, which captures the worker current at that moment.
                DesignerActionListCollection actionLists = new DesignerActionListCollection();
                actionLists.AddRange(base.ActionLists);
                actionLists.Add(new LinqDataSourceDesignerActionList(this));

                return actionLists;
            }
        }

        internal OpenAccessLinqDataSourceWorker DesignerWorker
        {
            get { return this.worker; }
            // Replacing the worker redirects every forwarding member on the designer. Action lists
            // that already exist keep the worker they captured when they were built.
            set { this.worker = value; }
        }

        /// <summary>
        ///CanConfigure 
        ///</summary>
        public override bool CanConfigure
        {
            // The worker receives the component's current Site and decides whether Configure is
            // offered.
            get { return this.worker.CanConfigure(this.Component.Site); }
        }

        /// <summary>
        ///CanRefreshSchema 
        ///</summary>
        public override bool CanRefreshSchema
        {
            // Same pattern as CanConfigure, for whether the schema refresh is offered.
            get { return this.worker.CanRefreshSchema(this.Component.Site); }
        }

        /// <summary>
        ///ContextTypeName 
        ///</summary>
        [TypeConverter(typeof(OpenAccessLinqDataSourceContextTypeConverter))]
        [Description("The domain context type that contains the resource set property.")]
        [DefaultValue((string)null)]
        [Category("Data")]
        [MergableProperty(false)]
        public string ContextTypeName
        {
            get { return this.worker.ContextTypeName; }
            set { this.worker.ContextTypeName = value; }
        }

        /// <summary>
        ///Delete 
        ///</summary>
        [Category("Data")]
        [DefaultValue((string)null)]
        [MergableProperty(false)]
        [TypeConverter(typeof(OpenAccessLinqDataSourceInsertUpdateDeleteStatementConverter))]
        [Editor(typeof(LinqDataSourceStatementEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Collection of parameters used during the Delete operation. These parameters are merged with the parameters provided by data-bound controls.")]
        public string Delete
        {
            get
            {
                // Returns null whatever was assigned. Together with Hidden serialization and the
                // converter, this makes the property appear blank and keeps the designer from
                // persisting it.
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        ///EnableDelete 
        ///</summary>
        public bool EnableDelete
        {
            // The enable flags live in the worker. The smart-tag list below edits the same worker
            // values, so both routes stay in step.
            get { return this.worker.EnableDelete; }
            set { this.worker.EnableDelete = value; }
        }

        /// <summary>
        ///EnableInsert 
        ///</summary>
        public bool EnableInsert
        {
            get { return this.worker.EnableInsert; }
            set { this.worker.EnableInsert = value; }
        }

        /// <summary>
        ///EnableUpdate 
        ///</summary>
        public bool EnableUpdate
        {
            get { return this.worker.EnableUpdate; }
            set { this.worker.EnableUpdate = value; }
        }

        /// <summary>
        ///GroupBy 
        ///</summary>
        [MergableProperty(false)]
        [Editor(typeof(LinqDataSourceStatementEditor), typeof(UITypeEditor))]
        [Category("Data")]
        [Description("The expression passed to the GroupBy operator during the Select query.")]
        [DefaultValue("")]
        public string GroupBy
        {
            get { return this.worker.GroupBy; }
            set { this.worker.GroupBy = value; }
        }

        /// <summary>
        ///Insert 
        ///</summary>
        [Category("Data")]
        [DefaultValue((string)null)]
        [MergableProperty(false)]
        [TypeConverter(typeof(OpenAccessLinqDataSourceInsertUpdateDeleteStatementConverter))]
        [Editor(typeof(LinqDataSourceStatementEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Collection of parameters used during the Insert operation. These parameters are merged with the parameters provided by data-bound controls.")]
        public string Insert
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        ///OrderBy 
        ///</summary>
        [MergableProperty(false)]
        [Editor(typeof(LinqDataSourceStatementEditor), typeof(UITypeEditor))]
        [Category("Data")]
        [Description("The expression passed to the OrderBy operator during the Select query.")]
        [DefaultValue("")]
        public string OrderBy
        {
            get { return this.worker.OrderBy; }
            set { this.worker.OrderBy = value; }
        }

        /// <summary>
        ///OrderGroupsBy 
        ///</summary>
        [MergableProperty(false)]
        [Editor(typeof(LinqDataSourceStatementEditor), typeof(UITypeEditor))]
        [Category("Data")]
        [Description("The expression passed to the OrderBy operator used for ordering groups after a GroupBy has been performed during the Select query.")]
        [DefaultValue("")]
        public string OrderGroupsBy
        {
            get { return this.worker.OrderGroupsBy; }
            set { this.worker.OrderGroupsBy = value; }
        }

        /// <summary>
        ///Select 
        ///</summary>
        [Editor(typeof(LinqDataSourceStatementEditor), typeof(UITypeEditor))]
        [Category("Data")]
        [DefaultValue("")]
        [MergableProperty(false)]
        [Description("Collection of parameters used in the projection during the Select query.")]
        public string Select
        {
            get { return this.worker.Select; }
            set { this.worker.Select = value; }
        }

        /// <summary>
        ///ServiceProvider 
        ///</summary>
        public IServiceProvider ServiceProvider
        {
            // Read from the worker. Configure passes it to find the host main window, and the
            // static ShowDialog and ShowError helpers accept a provider such as this one.
            get { return this.worker.ServiceProvider; }
        }

        /// <summary>
        ///ResourceSetName 
        ///</summary>
        [TypeConverter(typeof(OpenAccessLinqDataSourceTableConverter))]
        [MergableProperty(false)]
        [Description("The name of the IQueryable property on the domain context.")]
        [DefaultValue((string)null)]
        [Category("Data")]
        public string ResourceSetName
        {
            // ResourceSetName is the public name for the value the worker keeps as TableName.
            get { return this.worker.TableName; }
            set { this.worker.TableName = value; }
        }

        /// <summary>
        ///Update 
        ///</summary>
        [Category("Data")]
        [DefaultValue((string)null)]
        [MergableProperty(false)]
        [TypeConverter(typeof(OpenAccessLinqDataSourceInsertUpdateDeleteStatementConverter))]
        [Editor(typeof(LinqDataSourceStatementEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Collection of parameters used during the Update operation. These parameters are merged with the parameters provided by data-bound controls.")]
        public string Update
        {
            get
            {
                // Same blank, non-persisted behaviour as Delete and Insert.
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        ///Where 
        ///</summary>
        [Category("Data")]
        [DefaultValue("")]
        [MergableProperty(false)]
        [Description("The expression passed to the Where operator during the Select query.")]
        [Editor(typeof(LinqDataSourceStatementEditor), typeof(UITypeEditor))]
        public string Where
        {
            get { return this.worker.Where; }
            set { this.worker.Where = value; }
        }

        /// <summary>
        ///LinqDataSourceDesignerActionList 
        ///</summary>
        internal class LinqDataSourceDesignerActionList : DesignerActionList
        {
            /// <summary>
            /// Copied from the parent when the list is created, so a later change to the parent's
            /// DesignerWorker does not reach this list.
            /// </summary>
            private OpenAccessLinqDataSourceWorker worker;

            /// <summary>
            ///LinqDataSourceDesignerActionList 
            ///</summary>
            public LinqDataSourceDesignerActionList(OpenAccessLinqDataSourceDesigner parent)
                : base(parent.Component)
            {
                // base(parent.Component) ties the list to the data source component being
                // designed.
                this.worker = parent.DesignerWorker;
            }

            /// <summary>
            ///GetSortedActionItems 
            ///</summary>
            [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This method quite explains itself")]
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                DesignerActionItemCollection items = new DesignerActionItemCollection();
                // The three checkboxes appear only when the worker reports insert, update and
                // delete support; otherwise this list contributes an empty collection. The member
                // names passed must match the bool properties below, because
                // DesignerActionPropertyItem binds to properties of this list by name.
                if (this.worker.CanInsertUpdateDelete())
                {
                    items.Add(new DesignerActionPropertyItem("EnableDelete", "Enable Delete"));
                    items.Add(new DesignerActionPropertyItem("EnableInsert", "Enable Insert"));
                    items.Add(new DesignerActionPropertyItem("EnableUpdate", "Enable Update"));
                }
                return items;
            }

            /// <summary>
            ///EnableDelete 
            ///</summary>
            public bool EnableDelete
            {
                // Reads and writes go straight to the shared worker, so ticking the box has the
                // same effect as setting EnableDelete on the designer.
                get { return this.worker.EnableDelete; }
                set { this.worker.EnableDelete = value; }
            }

            /// <summary>
            ///EnableInsert 
            ///</summary>
            public bool EnableInsert
            {
                get { return this.worker.EnableInsert; }
                set { this.worker.EnableInsert = value; }
            }

            /// <summary>
            ///EnableUpdate 
            ///</summary>
            public bool EnableUpdate
            {
                get { return this.worker.EnableUpdate; }
                set { this.worker.EnableUpdate = value; }
            }
        }
    }
}
