/*
 * An update item for the whole solution, built from the context alone.
 */
using Telerik.OpenAccess.Tools.MappingMigration;


namespace Telerik.OpenAccess.Tools.MappingMigration
{
	internal class SolutionItem : UpdateItem
	{

		public SolutionItem(UpdateContext context)
			: base(context)
		{}
	}
}
