using System;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	internal partial class JoinTableUserControl
	{
		/// <summary>
		/// Binds the table name (the field's link table name) and the create/update box (the link
		/// table's "do not create", so inverted). The column editors are bound once a column is
		/// chosen.
		/// </summary>
		private void CreateControls()
		{
			bindTableName = new MdTextBox(TextBoxTableName, new MdTextBox.GetMdValueCallback(mdField._getJdbcLinkTableName), new MdTextBox.SetMdValueCallback(mdField._setJdbcLinkTableName));
			bindTableName.changedEventHandler += new EventHandler(ControlChangedEvent);
			bindCreateUpdateTable = new MdCheckBox(CheckBoxCreateUpdateTable, new MdCheckBox.GetMdValueCallback(mdLinkTable._getJdbcDoNotCreateTable), new MdCheckBox.SetMdValueCallback(mdLinkTable._setJdbcDoNotCreateTable));
			bindCreateUpdateTable.Inverse = true;
			bindCreateUpdateTable.changedEventHandler += new EventHandler(ControlChangedEvent);
		}

		/// <summary>
		/// Binds the column editors to the chosen column; with none chosen they stay unbound.
		/// </summary>
		private void CreateControlsForColumn()
		{
			if (mdColumn == null)
			{
				return;
			}
			bindColumnName = new MdTextBox(TextBoxColumnName, new MdTextBox.GetMdValueCallback(mdColumn._getColumnName), new MdTextBox.SetMdValueCallback(mdColumn._setColumnName));
			bindColumnName.changedEventHandler += new EventHandler(ControlChangedEvent);
			bindType = new MdComboBox(ComboBoxType, new MdComboBox.GetMdValueCallback(mdColumn._getJdbcType), new MdComboBox.SetMdValueCallback(mdColumn._setJdbcType));
			bindType.changedEventHandler += new EventHandler(ControlChangedEvent);
			bindSqlType = new MdComboBox(ComboBoxSqlType, new MdComboBox.GetMdValueCallback(mdColumn._getSqlType), new MdComboBox.SetMdValueCallback(mdColumn._setSqlType));
			bindSqlType.changedEventHandler += new EventHandler(ControlChangedEvent);
			bindLength = new MdTextBox(TextBoxLength, new MdTextBox.GetMdValueCallback(mdColumn._getLength), new MdTextBox.SetMdValueCallback(mdColumn._setLength));
			bindLength.changedEventHandler += new EventHandler(ControlChangedEvent);
			bindScale = new MdTextBox(TextBoxScale, new MdTextBox.GetMdValueCallback(mdColumn._getScale), new MdTextBox.SetMdValueCallback(mdColumn._setScale));
			bindScale.changedEventHandler += new EventHandler(ControlChangedEvent);
		}
	}
}
