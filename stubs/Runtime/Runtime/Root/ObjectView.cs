// Stands in for the data-access runtime's data-binding components (Telerik.OpenAccess.ObjectProvider,
// ObjectView): a provider says which persistent objects a form shows, a view binds a list of them.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.OpenAccess
{
    /// <summary>Says where the objects of a form come from: a query, a web request or a widget enumerable.</summary>
    [Designer("Telerik.OpenAccess.Sdk.Addin.Design.ObjectProviderDesigner, Tooling")]
    [ToolboxItem("Telerik.OpenAccess.Sdk.Addin.Design.ObjectProviderToolboxItem, Tooling")]
    public class ObjectProvider : Component
    {
        public enum ResultMethodType
        {
            Query,
            Request,
            WidgetEnumarable,
        }

        public ObjectProvider()
        {
        }

        public ObjectProvider(IContainer container)
        {
            container.Add(this);
        }

        public string ObjectContextProviderTypeName { get; set; }

        public bool UsePrivateObjectContext { get; set; }

        public Type BaseType { get; set; }

        public ResultMethodType ResultMethod { get; set; }

        public string OQLStatement { get; set; }

        public string ResultName { get; set; }

        public string RequestName { get; set; }
    }

    /// <summary>Binds a list of persistent objects of a root type, as a grid or form shows them.</summary>
    [Designer("Telerik.OpenAccess.Sdk.Addin.Design.ObjectViewDesigner, Tooling")]
    [ToolboxItem("Telerik.OpenAccess.Sdk.Addin.Design.ObjectViewToolboxItem, Tooling")]
    public class ObjectView : BindingSource
    {
        public ObjectView(IContainer container)
            : base(container)
        {
        }

        public ObjectView(IObjectScope scope, IList result, Type rootType)
            : base(result, null)
        {
            this.Scope = scope;
            this.RootType = rootType;
        }

        public IObjectScope Scope { get; private set; }

        public ObjectProvider ObjectProvider { get; set; }

        public Type RootType { get; set; }

        public bool AllowListChanges { get; set; }

        public bool AllowUpdates { get; set; }

        public bool ReferencesAsCollections { get; set; }

        /// <summary>The view's objects are of its root type: their properties are its columns, as a grid or a binding reads them.</summary>
        public override PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return this.RootType != null && (listAccessors == null || listAccessors.Length == 0) ? TypeDescriptor.GetProperties(this.RootType) : base.GetItemProperties(listAccessors);
        }
    }
}
