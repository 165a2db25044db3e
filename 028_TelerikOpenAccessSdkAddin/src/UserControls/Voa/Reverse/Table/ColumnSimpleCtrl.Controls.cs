/*
 * Fills the simple column editor with the field's name and the source code generated for that
 * field.
 */
using System;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table
{
    internal partial class ColumnSimpleCtrl
    {
        internal void CreateControls(GenField field)
        {
            // A null field leaves the controls empty.
            this.field = field;
            this.textBoxFieldName.Text = field == null ? string.Empty : field.getName();
            // The generated field code is shown as plain text.
            this.richTextBoxFieldCode.Text = field == null ? string.Empty : field.getFieldCode();
        }
    }
}
