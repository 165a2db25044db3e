/*
 * Pairs an association end's name with the scalar property that maps it to a store column.
 */
namespace Telerik.OpenAccess.EFConverter.Engine.Edmx.CSMapping
{
	public class CSEndProperty : EdmxItem
    {
		internal CSEndProperty(string name, CSScalarProperty scalarProperty)
		{
			this.Name = name;
			this.ScalarProperty = scalarProperty;
		}

		public CSScalarProperty ScalarProperty
		{
			get;
			protected set;
		}
	}
}
