/*
 * Loads a reference field into its editor: the field name, its column mapping, and the inverse
 * list option with the inverse field's name.
 */
using System;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table
{
    internal partial class ColumnRefCtrl
    {
        internal void CreateControls(GenField field)
        {
            // Stored first because the two helpers below read it.
            this.field = field;
            this.textBoxFieldName.Text = field.getName();
            this.fieldColumnMappingCtrl1.CreateControls(field);
            SetCheckCreateInverseList();
            SetTextBoxInverseFieldName();
        }

        private void SetCheckCreateInverseList()
        {
            this.checkBoxCreateInverse.Checked = field.isCreateOne2Many();
        }

        private void SetTextBoxInverseFieldName()
        {
            // The inverse name box is editable only while the field creates a one-to-many list,
            // and it is empty when there is no inverse field.
            this.textBoxInverseFieldName.Enabled = field.isCreateOne2Many();
            this.textBoxInverseFieldName.Text = inverseField == null ? string.Empty : inverseField.getName();
        }
    }
}
