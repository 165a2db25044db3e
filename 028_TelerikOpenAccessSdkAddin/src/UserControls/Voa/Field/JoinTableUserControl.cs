/*
 * Edits the join table mapping of one persistent field in a Windows Forms panel.
 * ActivateUserControl stores the metadata, field and link table, releases the old table-level
 * bindings and calls CreateControls, then fills ComboBoxColumns from the link table's column
 * dictionary. Choosing a column looks its entry up in that dictionary and replaces the per-column
 * bindings. The binding objects are hooked to ControlChangedEvent, which saves the whole project
 * on a change. Each Dispose helper nulls the fields it frees, so bindings are released once before
 * new ones are made.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;
using Telerik.OpenAccess.Sdk.IDEMetaData;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	internal partial class JoinTableUserControl : UserControl
	{
		private System.Windows.Forms.GroupBox GroupBoxJoinTable;
		
		private System.Windows.Forms.CheckBox	CheckBoxCreateUpdateTable;
		/// <summary>
		/// The binding for CheckBoxCreateUpdateTable; it and bindTableName are table-level and
		/// released in DisposeControls, while the other bind fields are per-column and released in
		/// DisposeControlsForColumn.
		/// </summary>
		private MdCheckBox						bindCreateUpdateTable;
		
		private System.Windows.Forms.Label		LabelTableName;
		private System.Windows.Forms.TextBox	TextBoxTableName;
		private MdTextBox						bindTableName;
		
		private System.Windows.Forms.Label		LabelScale;
		private System.Windows.Forms.TextBox	TextBoxScale;
		private MdTextBox						bindScale;

		private System.Windows.Forms.Label		LabelLength;
		private System.Windows.Forms.TextBox	TextBoxLength;
		private MdTextBox						bindLength;

		private System.Windows.Forms.Label		LabelType;
		private System.Windows.Forms.ComboBox	ComboBoxType;
		private MdComboBox						bindType;

		private MdComboBox						bindSqlType;

		private System.Windows.Forms.Label		LabelColumnName;
		private System.Windows.Forms.TextBox	TextBoxColumnName;
		private MdTextBox						bindColumnName;

		private System.Windows.Forms.Label		LabelColumns;
		private System.Windows.Forms.ComboBox	ComboBoxColumns;

		IMdField		mdField		= null;
		IMdLinkTable	mdLinkTable	= null;
		/// <summary>
		/// The column chosen in ComboBoxColumns; reset to null on each activation until a selection
		/// is made.
		/// </summary>
		IMdColumn		mdColumn	= null;
        VSMetadata metadata;

        System.Windows.Forms.HelpProvider helpProvider1;

		/// <summary>
		/// The column entries of the active link table. Their keys fill ComboBoxColumns, and a
		/// selection is looked up again by its text, so the key text must match the listed item.
		/// </summary>
		IDictionary						cols		= null;

		private System.Windows.Forms.GroupBox	GroupBoxJoinTableControls;
		private System.Windows.Forms.ToolTip	joinTableToolTip;
		private System.Windows.Forms.ComboBox ComboBoxSqlType;
		private System.Windows.Forms.Label LabelSQLType;

		private System.ComponentModel.IContainer components = null;

		public JoinTableUserControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.GroupBoxJoinTable = new System.Windows.Forms.GroupBox();
			this.GroupBoxJoinTableControls = new System.Windows.Forms.GroupBox();
			this.ComboBoxSqlType = new System.Windows.Forms.ComboBox();
			this.LabelSQLType = new System.Windows.Forms.Label();
			this.LabelScale = new System.Windows.Forms.Label();
			this.TextBoxScale = new System.Windows.Forms.TextBox();
			this.LabelColumnName = new System.Windows.Forms.Label();
			this.TextBoxColumnName = new System.Windows.Forms.TextBox();
			this.LabelType = new System.Windows.Forms.Label();
			this.ComboBoxType = new System.Windows.Forms.ComboBox();
			this.LabelLength = new System.Windows.Forms.Label();
			this.TextBoxLength = new System.Windows.Forms.TextBox();
			this.CheckBoxCreateUpdateTable = new System.Windows.Forms.CheckBox();
			this.TextBoxTableName = new System.Windows.Forms.TextBox();
			this.LabelTableName = new System.Windows.Forms.Label();
			this.ComboBoxColumns = new System.Windows.Forms.ComboBox();
			this.LabelColumns = new System.Windows.Forms.Label();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.joinTableToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.GroupBoxJoinTable.SuspendLayout();
			this.GroupBoxJoinTableControls.SuspendLayout();
			this.SuspendLayout();
			// 
			// GroupBoxJoinTable
			// 
			this.GroupBoxJoinTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.GroupBoxJoinTable.Controls.Add(this.GroupBoxJoinTableControls);
			this.GroupBoxJoinTable.Controls.Add(this.CheckBoxCreateUpdateTable);
			this.GroupBoxJoinTable.Controls.Add(this.TextBoxTableName);
			this.GroupBoxJoinTable.Controls.Add(this.LabelTableName);
			this.GroupBoxJoinTable.Controls.Add(this.ComboBoxColumns);
			this.GroupBoxJoinTable.Controls.Add(this.LabelColumns);
			this.GroupBoxJoinTable.Location = new System.Drawing.Point(0, 0);
			this.GroupBoxJoinTable.Name = "GroupBoxJoinTable";
			this.GroupBoxJoinTable.Size = new System.Drawing.Size(320, 246);
			this.GroupBoxJoinTable.TabIndex = 0;
			this.GroupBoxJoinTable.TabStop = false;
			this.GroupBoxJoinTable.Text = "Join table";
			// 
			// GroupBoxJoinTableControls
			// 
			this.GroupBoxJoinTableControls.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.GroupBoxJoinTableControls.Controls.Add(this.ComboBoxSqlType);
			this.GroupBoxJoinTableControls.Controls.Add(this.LabelSQLType);
			this.GroupBoxJoinTableControls.Controls.Add(this.LabelScale);
			this.GroupBoxJoinTableControls.Controls.Add(this.TextBoxScale);
			this.GroupBoxJoinTableControls.Controls.Add(this.LabelColumnName);
			this.GroupBoxJoinTableControls.Controls.Add(this.TextBoxColumnName);
			this.GroupBoxJoinTableControls.Controls.Add(this.LabelType);
			this.GroupBoxJoinTableControls.Controls.Add(this.ComboBoxType);
			this.GroupBoxJoinTableControls.Controls.Add(this.LabelLength);
			this.GroupBoxJoinTableControls.Controls.Add(this.TextBoxLength);
			this.GroupBoxJoinTableControls.Location = new System.Drawing.Point(8, 88);
			this.GroupBoxJoinTableControls.Name = "GroupBoxJoinTableControls";
			this.GroupBoxJoinTableControls.Size = new System.Drawing.Size(300, 151);
			this.GroupBoxJoinTableControls.TabIndex = 18;
			this.GroupBoxJoinTableControls.TabStop = false;
			this.GroupBoxJoinTableControls.Text = "Column";
			// 
			// ComboBoxSqlType
			// 
			this.ComboBoxSqlType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ComboBoxSqlType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.helpProvider1.SetHelpKeyword(this.ComboBoxSqlType, "SqlType");
			this.helpProvider1.SetHelpNavigator(this.ComboBoxSqlType, System.Windows.Forms.HelpNavigator.Topic);
			this.ComboBoxSqlType.Location = new System.Drawing.Point(76, 67);
			this.ComboBoxSqlType.Name = "ComboBoxSqlType";
			this.helpProvider1.SetShowHelp(this.ComboBoxSqlType, true);
			this.ComboBoxSqlType.Size = new System.Drawing.Size(216, 21);
			this.ComboBoxSqlType.TabIndex = 17;
			// 
			// LabelSQLType
			// 
			this.LabelSQLType.Location = new System.Drawing.Point(8, 70);
			this.LabelSQLType.Name = "LabelSQLType";
			this.LabelSQLType.Size = new System.Drawing.Size(74, 24);
			this.LabelSQLType.TabIndex = 16;
			this.LabelSQLType.Text = "SQL Type:";
			// 
			// LabelScale
			// 
			this.LabelScale.Location = new System.Drawing.Point(8, 123);
			this.LabelScale.Name = "LabelScale";
			this.LabelScale.Size = new System.Drawing.Size(48, 24);
			this.LabelScale.TabIndex = 14;
			this.LabelScale.Text = "Scale:";
			// 
			// TextBoxScale
			// 
			this.TextBoxScale.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.helpProvider1.SetHelpKeyword(this.TextBoxScale, "ColumnScale");
			this.helpProvider1.SetHelpNavigator(this.TextBoxScale, System.Windows.Forms.HelpNavigator.Topic);
			this.TextBoxScale.Location = new System.Drawing.Point(76, 120);
			this.TextBoxScale.Name = "TextBoxScale";
			this.helpProvider1.SetShowHelp(this.TextBoxScale, true);
			this.TextBoxScale.Size = new System.Drawing.Size(216, 20);
			this.TextBoxScale.TabIndex = 15;
			// 
			// LabelColumnName
			// 
			this.LabelColumnName.Location = new System.Drawing.Point(8, 16);
			this.LabelColumnName.Name = "LabelColumnName";
			this.LabelColumnName.Size = new System.Drawing.Size(48, 24);
			this.LabelColumnName.TabIndex = 8;
			this.LabelColumnName.Text = "Name:";
			// 
			// TextBoxColumnName
			// 
			this.TextBoxColumnName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.helpProvider1.SetHelpKeyword(this.TextBoxColumnName, "ColumnName");
			this.helpProvider1.SetHelpNavigator(this.TextBoxColumnName, System.Windows.Forms.HelpNavigator.Topic);
			this.TextBoxColumnName.Location = new System.Drawing.Point(76, 16);
			this.TextBoxColumnName.Name = "TextBoxColumnName";
			this.helpProvider1.SetShowHelp(this.TextBoxColumnName, false);
			this.TextBoxColumnName.Size = new System.Drawing.Size(216, 20);
			this.TextBoxColumnName.TabIndex = 9;
			// 
			// LabelType
			// 
			this.LabelType.Location = new System.Drawing.Point(8, 40);
			this.LabelType.Name = "LabelType";
			this.LabelType.Size = new System.Drawing.Size(56, 24);
			this.LabelType.TabIndex = 10;
			this.LabelType.Text = "Type:";
			// 
			// ComboBoxType
			// 
			this.ComboBoxType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ComboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.helpProvider1.SetHelpKeyword(this.ComboBoxType, "ColumnType");
			this.helpProvider1.SetHelpNavigator(this.ComboBoxType, System.Windows.Forms.HelpNavigator.Topic);
			this.ComboBoxType.Location = new System.Drawing.Point(76, 40);
			this.ComboBoxType.Name = "ComboBoxType";
			this.helpProvider1.SetShowHelp(this.ComboBoxType, true);
			this.ComboBoxType.Size = new System.Drawing.Size(216, 21);
			this.ComboBoxType.TabIndex = 11;
			// 
			// LabelLength
			// 
			this.LabelLength.Location = new System.Drawing.Point(8, 97);
			this.LabelLength.Name = "LabelLength";
			this.LabelLength.Size = new System.Drawing.Size(48, 24);
			this.LabelLength.TabIndex = 12;
			this.LabelLength.Text = "Length:";
			// 
			// TextBoxLength
			// 
			this.TextBoxLength.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.helpProvider1.SetHelpKeyword(this.TextBoxLength, "ColumnLength");
			this.helpProvider1.SetHelpNavigator(this.TextBoxLength, System.Windows.Forms.HelpNavigator.Topic);
			this.TextBoxLength.Location = new System.Drawing.Point(76, 94);
			this.TextBoxLength.Name = "TextBoxLength";
			this.helpProvider1.SetShowHelp(this.TextBoxLength, true);
			this.TextBoxLength.Size = new System.Drawing.Size(216, 20);
			this.TextBoxLength.TabIndex = 13;
			// 
			// CheckBoxCreateUpdateTable
			// 
			this.helpProvider1.SetHelpKeyword(this.CheckBoxCreateUpdateTable, "JoinTable");
			this.helpProvider1.SetHelpNavigator(this.CheckBoxCreateUpdateTable, System.Windows.Forms.HelpNavigator.Topic);
			this.CheckBoxCreateUpdateTable.Location = new System.Drawing.Point(8, 40);
			this.CheckBoxCreateUpdateTable.Name = "CheckBoxCreateUpdateTable";
			this.helpProvider1.SetShowHelp(this.CheckBoxCreateUpdateTable, true);
			this.CheckBoxCreateUpdateTable.Size = new System.Drawing.Size(288, 24);
			this.CheckBoxCreateUpdateTable.TabIndex = 2;
			this.CheckBoxCreateUpdateTable.Text = "Create/Update table";
			// 
			// TextBoxTableName
			// 
			this.TextBoxTableName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.helpProvider1.SetHelpKeyword(this.TextBoxTableName, "JoinTable");
			this.helpProvider1.SetHelpNavigator(this.TextBoxTableName, System.Windows.Forms.HelpNavigator.Topic);
			this.TextBoxTableName.Location = new System.Drawing.Point(84, 16);
			this.TextBoxTableName.Name = "TextBoxTableName";
			this.helpProvider1.SetShowHelp(this.TextBoxTableName, true);
			this.TextBoxTableName.Size = new System.Drawing.Size(224, 20);
			this.TextBoxTableName.TabIndex = 1;
			this.joinTableToolTip.SetToolTip(this.TextBoxTableName, "Join table holding the value for each element in the collection/map/array");
			// 
			// LabelTableName
			// 
			this.LabelTableName.Location = new System.Drawing.Point(8, 16);
			this.LabelTableName.Name = "LabelTableName";
			this.LabelTableName.Size = new System.Drawing.Size(80, 16);
			this.LabelTableName.TabIndex = 0;
			this.LabelTableName.Text = "Table name:";
			// 
			// ComboBoxColumns
			// 
			this.ComboBoxColumns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ComboBoxColumns.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.helpProvider1.SetHelpKeyword(this.ComboBoxColumns, "ColumnType");
			this.helpProvider1.SetHelpNavigator(this.ComboBoxColumns, System.Windows.Forms.HelpNavigator.Topic);
			this.ComboBoxColumns.Location = new System.Drawing.Point(84, 64);
			this.ComboBoxColumns.Name = "ComboBoxColumns";
			this.helpProvider1.SetShowHelp(this.ComboBoxColumns, true);
			this.ComboBoxColumns.Size = new System.Drawing.Size(224, 21);
			this.ComboBoxColumns.TabIndex = 17;
			this.joinTableToolTip.SetToolTip(this.ComboBoxColumns, "Column list of Join table created for collection/map/array.");
			this.ComboBoxColumns.SelectedIndexChanged += new System.EventHandler(this.ComboBoxColumns_SelectedIndexChanged);
			// 
			// LabelColumns
			// 
			this.LabelColumns.Location = new System.Drawing.Point(8, 64);
			this.LabelColumns.Name = "LabelColumns";
			this.LabelColumns.Size = new System.Drawing.Size(82, 24);
			this.LabelColumns.TabIndex = 16;
			this.LabelColumns.Text = "Columns:";
			// 
			// JoinTableUserControl
			// 
			this.Controls.Add(this.GroupBoxJoinTable);
			this.Name = "JoinTableUserControl";
			this.Size = new System.Drawing.Size(320, 252);
			this.GroupBoxJoinTable.ResumeLayout(false);
			this.GroupBoxJoinTable.PerformLayout();
			this.GroupBoxJoinTableControls.ResumeLayout(false);
			this.GroupBoxJoinTableControls.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Toggles only the table-level inputs; the column group box and its fields keep their
		/// enabled state.
		/// </summary>
		public void EnDisableControls(bool enable)
		{
			TextBoxTableName.Enabled        = enable;
			CheckBoxCreateUpdateTable.Enabled = enable;
		}

		public void ActivateUserControl(VSMetadata metadata, IMdField _mdField, IMdLinkTable _mdLinkTable)
		{
			this.metadata = metadata;
			mdField      = _mdField;
			mdLinkTable  = _mdLinkTable;
			mdColumn     = null;

			// Old bindings are released first so the previous field's bindings stop saving edits
			// before new ones exist.
			DisposeControls();
			CreateControls();

			// Cleared before refilling so columns of a previously shown field do not remain
			// listed.
			ComboBoxColumns.Items.Clear();
			cols = mdLinkTable._getLinkTableCols();
			if (cols.Count > 0)
			{
				foreach (object col in cols.Keys)
				{
					ComboBoxColumns.Items.Add(col);
				}
				ComboBoxColumns.Visible          = true;
				GroupBoxJoinTableControls.Visible = true;
				LabelColumns.Visible             = true;
				// Setting index 0 raises SelectedIndexChanged, which sets mdColumn to the first
				// column and builds its bindings; cols is assigned above, otherwise the handler
				// would skip.
				ComboBoxColumns.SelectedIndex    = 0;
			}
			else
			{
				// A link table with no columns hides the whole column area, leaving only the table
				// name and checkbox.
				ComboBoxColumns.Visible          = false;
				GroupBoxJoinTableControls.Visible = false;
				LabelColumns.Visible             = false;
			}
		}

		/// <summary>
		/// Each binding is disposed, detached from ControlChangedEvent and nulled, so a repeat
		/// call, or one before any activation, does nothing for fields already null.
		/// </summary>
		private void DisposeControls()
		{
			if (bindTableName != null)
			{
				bindTableName.Dispose();
				bindTableName.changedEventHandler -= new EventHandler(ControlChangedEvent);
				bindTableName = null;
			}
			if (bindCreateUpdateTable != null)
			{
				bindCreateUpdateTable.Dispose();
				bindCreateUpdateTable.changedEventHandler -= new EventHandler(ControlChangedEvent);
				bindCreateUpdateTable = null;
			}
			DisposeControlsForColumn();
		}

		/// <summary>
		/// Any change saves the whole metadata project rather than a single value; failures go to
		/// ExceptionHelper so they do not escape from the UI event.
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

		private void ComboBoxColumns_SelectedIndexChanged(object sender, EventArgs e)
		{
			// cols is null before the first activation, so selection changes then are ignored.
			if (cols != null)
			{
				try
				{
					// The lookup uses the item's text; for example, selecting the key "ID" fetches
					// cols["ID"]. A null selection or failed cast is reported through
					// ExceptionHelper and leaves the old bindings in place.
					mdColumn = (IMdColumn)cols[ComboBoxColumns.SelectedItem.ToString()];
					DisposeControlsForColumn();
					CreateControlsForColumn();
				}
				catch (Exception ex)
				{
					ExceptionHelper.HandleException(ex);
				}
			}
		}

		/// <summary>
		/// Releases the five per-column bindings; called on every column switch and from
		/// DisposeControls when the whole field changes.
		/// </summary>
		private void DisposeControlsForColumn()
		{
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
	}
}
