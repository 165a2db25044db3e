/*
 * Shows the map field's name and passes the field to the column mapping editor; mapField must be
 * set beforehand.
 */
using System;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table
{
    internal partial class TableMapCtrl
    {
        private void CreateControls()
        {
            this.textBoxFieldName.Text = mapField.getName();
            this.fieldColumnMappingCtrl1.CreateControls(mapField);
        }
    }
}
