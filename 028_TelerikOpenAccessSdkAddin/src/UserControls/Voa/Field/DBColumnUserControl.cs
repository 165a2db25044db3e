/*
 * Builds a column editor panel in code and binds it to the columns of one metadata field. The
 * labels and editors sit in a group box, in rows 30 pixels apart, and each editor is registered
 * with one help provider under its own topic keyword. Activation collects the field's columns and
 * fills the chooser. Choosing an entry throws away the previous wrapper objects and makes new ones
 * whose callbacks read and write the chosen column, so only one column is bound at a time. Every
 * change a wrapper reports saves the whole metadata project.
 */
using System;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;
using Telerik.OpenAccess.Sdk.IDEMetaData;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	/// <summary>
	/// Database column panel of a field: the reference's columns (or, with none, the field's own
	/// column), one chosen at a time, with its name, JDBC type, SQL type, length and scale bound
	/// like the join table's column editors. The field pages activate it with the field and share
	/// its help page.
	/// </summary>
	internal class DBColumnUserControl : System.Windows.Forms.UserControl
	{
		private GroupBox groupBoxColumn;
		private Label labelColumns;
		private ComboBox comboBoxColumns;
		private Label labelColumnName;
		private TextBox textBoxColumnName;
		private MdTextBox bindColumnName;
		private Label labelType;
		private ComboBox comboBoxType;
		private MdComboBox bindType;
		private Label labelSqlType;
		private ComboBox comboBoxSqlType;
		private MdComboBox bindSqlType;
		private Label labelLength;
		private TextBox textBoxLength;
		private MdTextBox bindLength;
		private Label labelScale;
		private TextBox textBoxScale;
		private MdTextBox bindScale;
		private HelpProvider helpProvider1;
		/// <summary>
		/// Kept from activation so that every edit can save this metadata project.
		/// </summary>
		private VSMetadata metadata;
		private IMdField mdField;
		/// <summary>
		/// Columns in the same order as the chooser's items, so a chooser index is also an index
		/// into this array; after activation it is empty rather than null.
		/// </summary>
		private IMdColumn[] cols;
		/// <summary>
		/// The column the editors are currently bound to, or null while nothing is bound.
		/// </summary>
		private IMdColumn mdColumn;

		public DBColumnUserControl()
		{
			// All labels and editors go into this group box rather than into the control, so
			// hiding the box's children hides the whole editor.
			this.groupBoxColumn = new GroupBox();
			this.groupBoxColumn.Dock = DockStyle.Fill;
			this.helpProvider1 = new HelpProvider();
			// Rows are placed at y = 20, 50, 80, 110, 140 and 170.
			this.labelColumns = this.AddLabel("Columns:", 20);
			this.comboBoxColumns = this.AddComboBox(20, "Column");
			this.comboBoxColumns.SelectedIndexChanged += new EventHandler(this.comboBoxColumns_SelectedIndexChanged);
			this.labelColumnName = this.AddLabel("Name:", 50);
			this.textBoxColumnName = this.AddTextBox(50, "ColumnName");
			this.textBoxColumnName.Name = "textBoxColumnName";
			this.labelType = this.AddLabel("Type:", 80);
			this.comboBoxType = this.AddComboBox(80, "ColumnType");
			this.labelSqlType = this.AddLabel("SQL Type:", 110);
			this.comboBoxSqlType = this.AddComboBox(110, "SqlType");
			this.labelLength = this.AddLabel("Length:", 140);
			this.textBoxLength = this.AddTextBox(140, "ColumnLength");
			this.labelScale = this.AddLabel("Scale:", 170);
			this.textBoxScale = this.AddTextBox(170, "ColumnScale");
			this.Controls.Add(this.groupBoxColumn);
		}

		/// <summary>
		/// Places the label at x = 8, 3 pixels below the row's y so its text lines up with the
		/// editor's text. With a width of 74 it ends at x = 82, just left of the editors at x = 84.
		/// </summary>
		private Label AddLabel(string text, int y)
		{
			Label label = new Label();
			label.Text = text;
			label.Location = new System.Drawing.Point(8, y + 3);
			label.Size = new System.Drawing.Size(74, 20);
			this.groupBoxColumn.Controls.Add(label);
			return label;
		}

		private TextBox AddTextBox(int y, string helpKeyword)
		{
			TextBox textBox = new TextBox();
			textBox.Location = new System.Drawing.Point(84, y);
			textBox.Size = new System.Drawing.Size(260, 20);
			// Anchored on both sides, so editors widen with the panel while the labels keep their
			// fixed width.
			textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			// F1 on the editor opens the help topic named by the keyword; GetHelpProvider hands
			// this same provider to the field pages.
			this.helpProvider1.SetHelpKeyword(textBox, helpKeyword);
			this.helpProvider1.SetHelpNavigator(textBox, HelpNavigator.Topic);
			this.helpProvider1.SetShowHelp(textBox, true);
			this.groupBoxColumn.Controls.Add(textBox);
			return textBox;
		}

		private ComboBox AddComboBox(int y, string helpKeyword)
		{
			ComboBox comboBox = new ComboBox();
			// DropDownList lets the user pick only listed items and never type free text.
			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox.Location = new System.Drawing.Point(84, y);
			comboBox.Size = new System.Drawing.Size(260, 21);
			comboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.helpProvider1.SetHelpKeyword(comboBox, helpKeyword);
			this.helpProvider1.SetHelpNavigator(comboBox, HelpNavigator.Topic);
			this.helpProvider1.SetShowHelp(comboBox, true);
			this.groupBoxColumn.Controls.Add(comboBox);
			return comboBox;
		}

		/// <summary>
		/// Binds the panel to a new field: its reference columns, or its own column when it has
		/// none. The first column is chosen, which binds the column editors; with no column at all
		/// the editors stay unbound and hidden.
		/// </summary>
		public void ActivateUserControl(VSMetadata metadata, IMdField _mdField)
		{
			this.metadata = metadata;
			this.mdField = _mdField;
			// The previous field's column is unbound first, so the editors cannot write into it
			// while the list is rebuilt.
			this.mdColumn = null;
			this.DisposeControlsForColumn();
			// The inverse of a one-sided reference may be missing.
			this.groupBoxColumn.Text = mdField != null ? "Column of " + mdField.getName() : "Column";
			this.cols = new IMdColumn[0];
			if (mdField != null)
			{
				int category = mdField.getCategory();
				// Only reference and interface fields look at the JDBC reference. Any other field,
				// or a reference whose column list is null or empty, falls back to the field's own
				// column; with neither, cols stays empty.
				bool isRef = category == (int)MapCategories.RefType || category == (int)MapCategories.InterfaceType;
				IMdRelationalRef jdbcRef = isRef ? mdField._getJdbcRef() : null;
				if (jdbcRef != null && jdbcRef._getRefCols() != null && jdbcRef._getRefCols().Length > 0)
				{
					this.cols = jdbcRef._getRefCols();
				}
				else if (mdField._getCol() != null)
				{
					this.cols = new IMdColumn[] { mdField._getCol() };
				}
			}
			this.comboBoxColumns.Items.Clear();
			foreach (IMdColumn col in this.cols)
			{
				// An unset name is shown by its default, as the name box shows it.
				IMdValue name = col._getColumnName();
				// Example: a name with text "" and default "ID" is listed as "ID". Null text also
				// falls back to the default, and a null default is listed as "".
				string text = String.IsNullOrEmpty(name.getText()) ? name.getDefText() : name.getText();
				this.comboBoxColumns.Items.Add(text ?? "");
			}
			bool any = this.cols.Length > 0;
			// Without any column, every child is hidden, the labels included.
			foreach (Control control in this.groupBoxColumn.Controls)
			{
				control.Visible = any;
			}
			// The chooser shows only for two or more columns. With one column it is still filled
			// and selected, just out of sight.
			this.labelColumns.Visible = this.cols.Length > 1;
			this.comboBoxColumns.Visible = this.cols.Length > 1;
			if (any)
			{
				// Clearing the items set the index to -1, so choosing 0 raises SelectedIndexChanged.
				this.comboBoxColumns.SelectedIndex = 0;
			}
		}

		private void comboBoxColumns_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// cols is null before the first activation, and the index is -1 once the items are
				// cleared; neither case binds anything.
				if (this.cols == null || this.comboBoxColumns.SelectedIndex < 0)
				{
					return;
				}
				this.mdColumn = this.cols[this.comboBoxColumns.SelectedIndex];
				// The old wrappers are disposed before new ones are made, so the editors end up
				// driven only by the newly chosen column.
				this.DisposeControlsForColumn();
				this.CreateControlsForColumn();
			}
			catch (Exception ex)
			{
				// Exceptions are reported through ExceptionHelper and do not leave the event
				// handler.
				ExceptionHelper.HandleException(ex);
			}
		}

		private void CreateControlsForColumn()
		{
			if (mdColumn == null)
			{
				return;
			}
			// Each delegate is created from mdColumn's methods and keeps that column instance as
			// its target, so a later change to the mdColumn field does not redirect an existing
			// wrapper.
			bindColumnName = new MdTextBox(textBoxColumnName, new MdTextBox.GetMdValueCallback(mdColumn._getColumnName), new MdTextBox.SetMdValueCallback(mdColumn._setColumnName));
			// Each wrapper's change notice leads to a project save.
			bindColumnName.changedEventHandler += new EventHandler(ControlChangedEvent);
			bindType = new MdComboBox(comboBoxType, new MdComboBox.GetMdValueCallback(mdColumn._getJdbcType), new MdComboBox.SetMdValueCallback(mdColumn._setJdbcType));
			bindType.changedEventHandler += new EventHandler(ControlChangedEvent);
			bindSqlType = new MdComboBox(comboBoxSqlType, new MdComboBox.GetMdValueCallback(mdColumn._getSqlType), new MdComboBox.SetMdValueCallback(mdColumn._setSqlType));
			bindSqlType.changedEventHandler += new EventHandler(ControlChangedEvent);
			bindLength = new MdTextBox(textBoxLength, new MdTextBox.GetMdValueCallback(mdColumn._getLength), new MdTextBox.SetMdValueCallback(mdColumn._setLength));
			bindLength.changedEventHandler += new EventHandler(ControlChangedEvent);
			bindScale = new MdTextBox(textBoxScale, new MdTextBox.GetMdValueCallback(mdColumn._getScale), new MdTextBox.SetMdValueCallback(mdColumn._setScale));
			bindScale.changedEventHandler += new EventHandler(ControlChangedEvent);
		}

		private void DisposeControlsForColumn()
		{
			// Each wrapper is disposed, its handler detached and its field set to null, so the
			// method does nothing before any binding or when called twice. Removing the handler
			// with a new delegate works because delegates compare equal by target and method.
			if (bindColumnName != null)
			{
				bindColumnName.Dispose();
				bindColumnName.changedEventHandler -= new EventHandler(ControlChangedEvent);
				bindColumnName = null;
			}
			if (bindType != null)
			{
				bindType.Dispose();
				bindType.changedEventHandler -= new EventHandler(ControlChangedEvent);
				bindType = null;
			}
			if (bindSqlType != null)
			{
				bindSqlType.Dispose();
				bindSqlType.changedEventHandler -= new EventHandler(ControlChangedEvent);
				bindSqlType = null;
			}
			if (bindLength != null)
			{
				bindLength.Dispose();
				bindLength.changedEventHandler -= new EventHandler(ControlChangedEvent);
				bindLength = null;
			}
			if (bindScale != null)
			{
				bindScale.Dispose();
				bindScale.changedEventHandler -= new EventHandler(ControlChangedEvent);
				bindScale = null;
			}
		}

		/// <summary>
		/// Every edit in a bound control saves the whole metadata project at once.
		/// </summary>
		public void ControlChangedEvent(object sender, EventArgs e)
		{
			try
			{
				MdProjectHelper.SaveMdProject(this.metadata);
			}
			catch (Exception ex)
			{
				ExceptionHelper.HandleException(ex);
			}
		}

		public HelpProvider GetHelpProvider()
		{
			// The same provider serves every editor on the panel.
			return this.helpProvider1;
		}
	}
}
