using System.Collections;

namespace Telerik.OpenAccess.Sdk.Design.UIBinding
{
	/// <summary>
	/// Row objects of the add-in's grids. A grid takes its columns from the public properties of
	/// the rows, and its table styles are matched by this type's name ("GridBindingList").
	/// </summary>
	public class GridBindingList : ArrayList
	{
		public GridBindingList()
		{
		}

		public GridBindingList(ICollection rows) : base(rows)
		{
		}
	}
}
