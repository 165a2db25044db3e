/*
 * Loads a class row into the table class editor, keeping the reverse properties and the row's
 * class and showing its name.
 */
using System;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table
{
    internal partial class TableClassCtrl
    {
        internal void CreateControls(TreeLevel2 treeLevel2, ReverseProperties properties)
        {
            this.properties = properties;
            // Taken from the row, so the name shown belongs to that row's class.
            this.clazz = treeLevel2.getGenClass();
            this.textBoxClassName.Text = clazz.getName();
        }
    }
}
