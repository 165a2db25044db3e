/*
 * Loads the link field already held by the control into the collection editor: its name, its
 * column mapping, and the many-to-many option with the inverse list name.
 */
using System;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table
{
    internal partial class TableCollectionCtrl
    {
        /// <summary>
        /// linkField must be set before this runs; it is not checked for null.
        /// </summary>
        private void CreateControls()
        {
            this.textBoxFieldName.Text = linkField.getName();
            this.fieldColumnMappingCtrl1.CreateControls(linkField);
            SetCheckManyToMany();
            SetTextBoxInverseListName();
        }

        private void SetCheckManyToMany()
        {
            this.checkManyToMany.Checked = linkField.isCreateMany2Many();
        }

        private void SetTextBoxInverseListName()
        {
            // Editable only while many-to-many is on, and empty when there is no inverse field.
            this.textBoxInverseListName.Enabled = linkField.isCreateMany2Many();
            this.textBoxInverseListName.Text = inverseField == null ? string.Empty : inverseField.getName();
        }
    }
}
