/*
 * A DataGrid column that edits its cells through a drop-down-list ComboBox laid over the current
 * cell. Edit records the row and CurrencyManager, then positions and shows the combo. Its Leave
 * handler writes the selection back and hides it. Reads and writes of cell values are coerced to
 * the combo's items: an unknown value is reported through Helper.Error and replaced by the first
 * item, so the combo needs at least one item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse
{
	internal class DataGridComboBox : ComboBox
	{
		/// <summary>
		/// The combo handles key messages itself instead of first offering them to its parent, so
		/// the grid does not consume keys meant for the drop-down.
		/// </summary>
		protected override bool ProcessKeyMessage(ref Message m)
		{
			return ProcessKeyEventArgs(ref m);
		}
	}

	internal class DataGridComboBoxColumn : DataGridTextBoxColumn
	{
		private DataGridComboBox comboBox;
		private CurrencyManager cm;
		private int iCurrentRow;
 
		/// <summary>
		/// Initializes a new instance of the DataGridComboBoxColumn class.
		/// </summary>
		public DataGridComboBoxColumn() : base()
		{
			cm = null; 
			comboBox = new DataGridComboBox();
			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox.Leave+=new EventHandler(comboBox_Leave);
		}

		/// <summary>
		/// Gets the ComboBox used to edit the cell.
		/// </summary>
		public ComboBox ComboBox
		{
			get{ return comboBox; }
		}

		protected override void Edit(CurrencyManager source, int rowNum, 
			Rectangle bounds, bool readOnly, string instantText, 
			bool cellIsVisible) 
		{
			// base.Edit runs first so that TextBox holds the cell text used for matching below.
			base.Edit (source, rowNum, bounds, readOnly, instantText, cellIsVisible);
			if (readOnly || !cellIsVisible)
			{
				comboBox.Hide();
				return;
			}

			iCurrentRow = rowNum;
			cm = source;
			comboBox.Parent = this.TextBox.Parent;
			Rectangle rectangle = this.DataGridTableStyle.DataGrid.GetCurrentCellBounds();
			comboBox.Location = rectangle.Location;
			comboBox.Size = new Size(TextBox.Size.Width, comboBox.Size.Height);

			// FindStringExact returns -1 when no item matches, which leaves the combo with no
			// selection.
			comboBox.SelectedIndex = comboBox.FindStringExact(TextBox.Text);
			comboBox.Show();
			comboBox.BringToFront();
			comboBox.Focus();
		}

		protected override object GetColumnValueAtRow(CurrencyManager source, int rowNum)
		{
			object Value = base.GetColumnValueAtRow (source, rowNum);
			if (ComboBox.Items.Contains(Value))
				return Value;
			else
			{
				Helper.Error("Grid ComboBox Get Value: illegal value", Value);
				return ComboBox.Items[0];
			}
		}

		protected override void SetColumnValueAtRow(CurrencyManager source, 
			int rowNum, object Value)
		{
			object contents = Value;
			if (!ComboBox.Items.Contains(contents))
			{
				Helper.Error("Grid ComboBox Set Value: illegal value", contents);
				contents = ComboBox.Items[0];
			}
			base.SetColumnValueAtRow(source, rowNum, contents);
		}

		private void comboBox_Leave(object sender, EventArgs e)
		{
			// SelectedItem is null when nothing is selected, and SetColumnValueAtRow then
			// substitutes the first item.
			string Value = (string)comboBox.SelectedItem;
			// we need to make sure that "start a new row" is not closed!
			if (cm.Position == iCurrentRow)  
				SetColumnValueAtRow(cm, iCurrentRow, Value);
			// Invalidate repaints the column so the cell shows the committed value once the combo
			// is hidden.
			Invalidate();
			comboBox.Hide();
		}
	}
}
