using System;
using System.Windows.Interop;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// The window of an expression editor: the dialog window showing the editor's page, owned by
    /// the Visual Studio main window when it is given.
    /// </summary>
    public class ExpressionEditorView : DialogView, INativeParentedView
    {
        IntPtr INativeParentedView.Owner
        {
            get { return new WindowInteropHelper(this).Owner; }
            set { new WindowInteropHelper(this).Owner = value; }
        }
    }

    /// <summary>
    /// The window of the Insert, Update and Delete editors, which have no custom clause.
    /// </summary>
    public class ExpressionEditorNoCustomClauseView : ExpressionEditorView
    {
    }
}
