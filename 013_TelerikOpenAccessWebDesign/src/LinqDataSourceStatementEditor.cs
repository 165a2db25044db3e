/*
 * Lets the property grid edit a data source clause in a modal expression editor, chosen by the
 * name of the edited property. EditValue finds the OpenAccessLinqDataSourceDesigner of the edited
 * component through the designer host. It seeds the editor's view model with the DataSourceState
 * from the designer worker, and after a confirmed dialog writes that state back to the worker and
 * returns the new value.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// Edits a clause of the data source in the property grid (Where, OrderBy, GroupBy,
    /// OrderGroupsBy, Select, Insert, Update, Delete) with the expression editor of that clause.
    /// </summary>
    public class LinqDataSourceStatementEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the property grid show an ellipsis button, and clicking it calls
            // EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// The editor starts from the control's current settings; a confirmed edit is written back
        /// to the control and the edited clause is returned.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IComponent component = context == null ? null : context.Instance as IComponent;
            IDesignerHost host = provider == null ? null : provider.GetService(typeof(IDesignerHost)) as IDesignerHost;
            OpenAccessLinqDataSourceDesigner designer = component == null || host == null ? null : host.GetDesigner(component) as OpenAccessLinqDataSourceDesigner;
            ExpressionEditorViewModel viewModel = context == null || context.PropertyDescriptor == null ? null : CreateViewModel(context.PropertyDescriptor.Name);
            // A missing context, host or designer, a designer of another type, or a property name
            // with no editor returns the incoming value, which leaves the setting unchanged.
            if (designer == null || viewModel == null)
            {
                return value;
            }

            DataSourceState state = designer.DesignerWorker.GetDataSourceState();
            viewModel.Initialize(state, component);
            viewModel.View.ShowDialog();
            // The outcome comes from the view model's DialogResult, not from the return value of
            // ShowDialog; a cancelled dialog changes nothing.
            if (!viewModel.DialogResult)
            {
                return value;
            }

            // The view model's edits go into the state first, and only then is the state pushed to
            // the designer worker, so the worker receives the edited values.
            viewModel.UpdateDataSourceState(state);
            designer.DesignerWorker.SetDataSourceStateFromPropertiesGrid(state);
            // Where, OrderBy, GroupBy, OrderGroupsBy and Select have like-named properties on
            // DataSourceState, so the edited string is returned; Insert, Update and Delete have
            // none, GetProperty gives null, and the incoming value is returned.
            System.Reflection.PropertyInfo clause = typeof(DataSourceState).GetProperty(context.PropertyDescriptor.Name);
            return clause != null ? clause.GetValue(state, null) : value;
        }

        private static ExpressionEditorViewModel CreateViewModel(string propertyName)
        {
            switch (propertyName)
            {
                case "Where": return new WhereExpressionEditorViewModel();
                case "OrderBy": return new OrderByExpressionEditorViewModel();
                case "GroupBy": return new GroupByExpressionEditorViewModel();
                case "OrderGroupsBy": return new OrderGroupsByExpressionEditorViewModel();
                case "Select": return new SelectExpressionEditorViewModel();
                case "Insert": return new InsertExpressionEditorViewModel();
                case "Update": return new UpdateExpressionEditorViewModel();
                case "Delete": return new DeleteExpressionEditorViewModel();
                default: return null;
            }
        }
    }
}
