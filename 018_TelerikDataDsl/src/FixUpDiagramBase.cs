/*
 * A base for add rules whose fixup is skipped, by default, only when the added element is already
 * deleted.
 */
using Microsoft.VisualStudio.Modeling;
using Telerik.Data.Dsl;
using System.Windows.Controls;

namespace Telerik.Data.Dsl
{
    internal class FixUpDiagramBase : AddRule
    {
        protected virtual bool SkipFixup(ModelElement childElement)
        {
            return childElement.IsDeleted;
        }
    }
}
