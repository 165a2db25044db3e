/*
 * Declares a ToolStrip subtype that adds no behaviour of its own.
 */
using System.Windows.Forms;

namespace Telerik.Data.Dsl.DslPackage
{
    internal class MappingDetailsToolStrip : ToolStrip
    {
        public MappingDetailsToolStrip()
        {
        }
    }
}
