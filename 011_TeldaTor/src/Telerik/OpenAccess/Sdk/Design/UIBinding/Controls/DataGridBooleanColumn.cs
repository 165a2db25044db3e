using System.Drawing;
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Design.UIBinding.Controls
{
	/// <summary>
	/// A check box column that tells when one of its cells is selected and when a cell's value is
	/// changed.
	/// </summary>
	public class DataGridBooleanColumn : DataGridBoolColumn
	{
		private readonly DataGrid dataGrid;

		public event CellSelectedEventHandler CellSelected;
		public event BoolValChangedEventHandler BoolValueChanged;

		public DataGridBooleanColumn(DataGrid dataGrid)
		{
			this.dataGrid = dataGrid;
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string displayText, bool cellIsVisible)
		{
			base.Edit(source, rowNum, bounds, readOnly, displayText, cellIsVisible);
			if (CellSelected != null)
				CellSelected(dataGrid, new CellSelectedEventArgs(source.List[rowNum], PropertyDescriptor));
		}

		protected override void SetColumnValueAtRow(CurrencyManager source, int rowNum, object value)
		{
			object old = GetColumnValueAtRow(source, rowNum);
			base.SetColumnValueAtRow(source, rowNum, value);
			if (BoolValueChanged != null && value is bool && !value.Equals(old))
				BoolValueChanged(dataGrid, new BoolValChangedEventArgs(source.List[rowNum], PropertyDescriptor, (bool)value));
		}
	}

	/// <summary>
	/// A read-only text column whose cells cannot be entered for editing.
	/// </summary>
	public class DataGridLabelColumn : DataGridTextBoxColumn
	{
		public DataGridLabelColumn(DataGrid dataGrid)
		{
			ReadOnly = true;
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string displayText, bool cellIsVisible)
		{
		}
	}
}
