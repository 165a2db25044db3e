/*
 * Lists the layouts a generated data form can use, pairing all objects or one object per page with
 * a grid control choice.
 */
using EnvDTE80;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Sdk.Addin.Wizards;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using System.CodeDom.Compiler;
using System.Xml.XPath;
using EnvDTE;
using Telerik;
using Telerik.OpenAccess.Sdk.Addin.Utility;
using Telerik.OpenAccess.SDK;
using DataFormHelpers = Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm.DataFormHelpers;
using Telerik.OpenAccess.Util;
using Telerik.OpenAccess.SDK.Upgrade;
using Telerik.OpenAccess.SDK.Utilities;
using Telerik.OpenAccess.SDK.Upgrade.Present.View.GenerationSelection;

namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm
{
    /// <summary>
    /// Members take implicit values 0 to 3 by declaration order, so reordering changes their
    /// integer form.
    /// </summary>
    internal enum FormStyle
    {
        ALLOBJECTINDATAGRIDVIEW,
        ALLOBJECTINDATAGRID,
        ONEOBJECTPERPAGE,
        ONEOBJECTPERPAGEDATAGRIDVIEW
    } 
}
