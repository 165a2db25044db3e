// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Web (types the design-time code
// uses): the LINQ data source control of web forms and its view, which reads the entity set the
// control names from a new instance of its context type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.OpenAccess.Web
{
    [Designer("Telerik.OpenAccess.Web.Design.OpenAccessLinqDataSourceDesigner, Tooling")]
    public class OpenAccessLinqDataSource : DataSourceControl
    {
        private readonly ParameterCollection[] parameters = Enumerable.Range(0, 8).Select(i => new ParameterCollection()).ToArray();
        private OpenAccessLinqDataSourceView view;

        public string ContextTypeName { get; set; }

        public string ResourceSetName { get; set; }

        public string Where { get; set; }

        public string Select { get; set; }

        public string OrderBy { get; set; }

        public string GroupBy { get; set; }

        public string OrderGroupsBy { get; set; }

        public bool AutoGenerateWhereClause { get; set; }

        public bool AutoGenerateOrderByClause { get; set; }

        public bool EnableInsert { get; set; }

        public bool EnableUpdate { get; set; }

        public bool EnableDelete { get; set; }

        public ParameterCollection WhereParameters { get { return this.parameters[0]; } }

        public ParameterCollection SelectParameters { get { return this.parameters[1]; } }

        public ParameterCollection OrderByParameters { get { return this.parameters[2]; } }

        public ParameterCollection GroupByParameters { get { return this.parameters[3]; } }

        public ParameterCollection OrderGroupsByParameters { get { return this.parameters[4]; } }

        public ParameterCollection InsertParameters { get { return this.parameters[5]; } }

        public ParameterCollection UpdateParameters { get { return this.parameters[6]; } }

        public ParameterCollection DeleteParameters { get { return this.parameters[7]; } }

        public OpenAccessLinqDataSourceView View
        {
            get { return this.view ?? (this.view = new OpenAccessLinqDataSourceView(this, "DefaultView")); }
        }

        protected override DataSourceView GetView(string viewName)
        {
            return this.View;
        }
    }

    /// <summary>The single view of the data source: the entity set named by ResourceSetName.</summary>
    public class OpenAccessLinqDataSourceView : DataSourceView
    {
        private readonly OpenAccessLinqDataSource owner;

        public OpenAccessLinqDataSourceView(OpenAccessLinqDataSource owner, string viewName)
            : base(owner, viewName)
        {
            this.owner = owner;
        }

        public override bool CanPage
        {
            get { return true; }
        }

        public override bool CanSort
        {
            get { return true; }
        }

        /// <summary>The element type of the context property named by ResourceSetName, or null.</summary>
        public Type EntityType
        {
            get
            {
                PropertyInfo set = this.EntitySet();
                Type enumerable = set == null ? null : set.PropertyType.GetInterfaces().Concat(new[] { set.PropertyType })
                    .FirstOrDefault(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IEnumerable<>));
                return enumerable == null ? null : enumerable.GetGenericArguments()[0];
            }
        }

        protected override IEnumerable ExecuteSelect(DataSourceSelectArguments arguments)
        {
            PropertyInfo set = this.EntitySet();
            if (set == null)
            {
                throw new InvalidOperationException("The context type '" + this.owner.ContextTypeName + "' has no entity set '" + this.owner.ResourceSetName + "'.");
            }
            return (IEnumerable)set.GetValue(Activator.CreateInstance(set.DeclaringType), null);
        }

        private PropertyInfo EntitySet()
        {
            Type context = string.IsNullOrEmpty(this.owner.ContextTypeName) ? null : AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(this.owner.ContextTypeName, false)).FirstOrDefault(t => t != null);
            return context == null || this.owner.ResourceSetName == null ? null : context.GetProperty(this.owner.ResourceSetName);
        }
    }

    // The designer clears its selected operator with null: the operators are instances, named
    // by ToString.
    public sealed class OpenAccessLinqDataSourceOperators
    {
        public static readonly OpenAccessLinqDataSourceOperators GT = new OpenAccessLinqDataSourceOperators("GT");
        public static readonly OpenAccessLinqDataSourceOperators GE = new OpenAccessLinqDataSourceOperators("GE");
        public static readonly OpenAccessLinqDataSourceOperators LT = new OpenAccessLinqDataSourceOperators("LT");
        public static readonly OpenAccessLinqDataSourceOperators LE = new OpenAccessLinqDataSourceOperators("LE");
        public static readonly OpenAccessLinqDataSourceOperators EQ = new OpenAccessLinqDataSourceOperators("EQ");
        public static readonly OpenAccessLinqDataSourceOperators NE = new OpenAccessLinqDataSourceOperators("NE");

        private readonly string name;

        private OpenAccessLinqDataSourceOperators(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return this.name;
        }
    }

    public class OpenAccessLinqDataSourceTableConverter
    {
    }
}
