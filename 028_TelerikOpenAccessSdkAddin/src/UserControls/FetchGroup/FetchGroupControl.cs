using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using EnvDTE;

using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.Model;

using Telerik.OpenAccess.Sdk.IDEMetaData;
using Telerik.OpenAccess.Sdk.Design.UIBinding;
using Telerik.OpenAccess.Sdk.Design.UIBinding.Controls;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.FetchGroup
{
	/// <summary>
	/// Designer panel showing one row per persistent field (two rows for a keyed field: value and
	/// key) and one check box column per fetch group. Selecting a ticked cell binds the reference
	/// settings box below the grid to that field's entry in that fetch group.
	/// </summary>
	internal class FetchGroupControl : System.Windows.Forms.UserControl
	{
		
		#region components

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnAddRemove;
		private System.Windows.Forms.Label lblDepth;
		private System.Windows.Forms.TextBox txtNextFetchDepth;
		private MdTextBox bindNextFG;
		private MdTextBox bindNextFetchDepth;
		private MdTextBox bindPath;
		private HelpProvider helpProvider1;
		private DataGrid dataGrid;
		private GridBindingList bindingList;
		private AddRemoveFetchGroupForm fetchGroupDialog;
		private VSMetadata metadata;
		private IMdClass mdClass;

		#endregion

		#region designer elements

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox chkNextFetchGroup;
		private System.Windows.Forms.CheckBox chkPath;
		private System.Windows.Forms.TextBox txtNextFg;
		private System.Windows.Forms.TextBox txtPath;
		private System.Windows.Forms.ComboBox cmbPersistentClasses;
		private System.Windows.Forms.Label lblClassName;

		#endregion

		#region private declarations

		/// <summary>
		/// Category codes compared against IMdField.getCategory().
		/// </summary>
		private const int CategoryCollection = 4;
		private const int CategoryReference = 5;
		private const int CategoryKeyed = 9;
		
		/// <summary>
		/// While true, the two check box CheckedChanged handlers do nothing. Code that sets Checked
		/// itself raises these flags first, so reloading the UI never writes anything back to the
		/// metadata.
		/// </summary>
		private bool suppressNextFetchgroupCheckChangedEvent = false;
		private bool suppressNextPathCheckChangedEvent = false;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label lblErrorMsg;
		private System.ComponentModel.IContainer components;

		#endregion

		#region constructor

		public FetchGroupControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			helpProvider1.HelpNamespace = "http://docs.example/help/orm/mapping-properties-fetch-groups.html";
		}

		#endregion

		#region clean up code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Designer Code

		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.dataGrid = new System.Windows.Forms.DataGrid();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtPath = new System.Windows.Forms.TextBox();
			this.txtNextFg = new System.Windows.Forms.TextBox();
			this.chkPath = new System.Windows.Forms.CheckBox();
			this.chkNextFetchGroup = new System.Windows.Forms.CheckBox();
			this.txtNextFetchDepth = new System.Windows.Forms.TextBox();
			this.lblDepth = new System.Windows.Forms.Label();
			this.btnAddRemove = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.cmbPersistentClasses = new System.Windows.Forms.ComboBox();
			this.lblClassName = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.lblErrorMsg = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGrid
			// 
			this.dataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.dataGrid.DataMember = "";
			this.dataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.helpProvider1.SetHelpKeyword(this.dataGrid, "Fetch Group\'s Grid");
			this.helpProvider1.SetHelpNavigator(this.dataGrid, System.Windows.Forms.HelpNavigator.Topic);
			this.dataGrid.Location = new System.Drawing.Point(8, 64);
			this.dataGrid.Name = "dataGrid";
			this.helpProvider1.SetShowHelp(this.dataGrid, true);
			this.dataGrid.Size = new System.Drawing.Size(360, 136);
			this.dataGrid.TabIndex = 3;
			this.toolTip1.SetToolTip(this.dataGrid, "Displays the fetch groups defined on this class");
			this.dataGrid.CurrentCellChanged += new System.EventHandler(this.GetSelectedFieldFromGrid);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.groupBox1.Controls.Add(this.txtPath);
			this.groupBox1.Controls.Add(this.txtNextFg);
			this.groupBox1.Controls.Add(this.chkPath);
			this.groupBox1.Controls.Add(this.chkNextFetchGroup);
			this.groupBox1.Controls.Add(this.txtNextFetchDepth);
			this.groupBox1.Controls.Add(this.lblDepth);
			this.helpProvider1.SetHelpKeyword(this.groupBox1, "Reference Field Settings");
			this.helpProvider1.SetHelpNavigator(this.groupBox1, System.Windows.Forms.HelpNavigator.Topic);
			this.groupBox1.Location = new System.Drawing.Point(8, 232);
			this.groupBox1.Name = "groupBox1";
			this.helpProvider1.SetShowHelp(this.groupBox1, true);
			this.groupBox1.Size = new System.Drawing.Size(360, 120);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " Reference Field Settings:";
			// 
			// txtPath
			// 
			this.txtPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.txtPath.Enabled = false;
			this.txtPath.Location = new System.Drawing.Point(160, 48);
			this.txtPath.Name = "txtPath";
			this.txtPath.Size = new System.Drawing.Size(160, 20);
			this.txtPath.TabIndex = 9;
			this.txtPath.Text = "";
			// 
			// txtNextFg
			// 
			this.txtNextFg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.txtNextFg.Enabled = false;
			this.txtNextFg.Location = new System.Drawing.Point(160, 16);
			this.txtNextFg.Name = "txtNextFg";
			this.txtNextFg.Size = new System.Drawing.Size(160, 20);
			this.txtNextFg.TabIndex = 8;
			this.txtNextFg.Text = "";
			// 
			// chkPath
			// 
			this.chkPath.Enabled = false;
			this.chkPath.Location = new System.Drawing.Point(24, 48);
			this.chkPath.Name = "chkPath";
			this.chkPath.TabIndex = 7;
			this.chkPath.Text = "Path";
			this.toolTip1.SetToolTip(this.chkPath, "Check this if you want to specify a \'Path\' on the selected fetch group field");
			this.chkPath.CheckedChanged += new System.EventHandler(this.PathChangedEvent);
			// 
			// chkNextFetchGroup
			// 
			this.chkNextFetchGroup.Enabled = false;
			this.chkNextFetchGroup.Location = new System.Drawing.Point(24, 16);
			this.chkNextFetchGroup.Name = "chkNextFetchGroup";
			this.chkNextFetchGroup.Size = new System.Drawing.Size(120, 24);
			this.chkNextFetchGroup.TabIndex = 6;
			this.chkNextFetchGroup.Text = "Next Fetch Group";
			this.toolTip1.SetToolTip(this.chkNextFetchGroup, "Check this if you want to specify a \'Next FetchGroup\' on the selected fetch group" +
				" field");
			this.chkNextFetchGroup.CheckedChanged += new System.EventHandler(this.NextFetchGroupChangedEvent);
			// 
			// txtNextFetchDepth
			// 
			this.txtNextFetchDepth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.txtNextFetchDepth.Enabled = false;
			this.helpProvider1.SetHelpKeyword(this.txtNextFetchDepth, "Next Fetch Depth");
			this.helpProvider1.SetHelpNavigator(this.txtNextFetchDepth, System.Windows.Forms.HelpNavigator.Topic);
			this.txtNextFetchDepth.Location = new System.Drawing.Point(160, 80);
			this.txtNextFetchDepth.Name = "txtNextFetchDepth";
			this.helpProvider1.SetShowHelp(this.txtNextFetchDepth, true);
			this.txtNextFetchDepth.Size = new System.Drawing.Size(160, 20);
			this.txtNextFetchDepth.TabIndex = 4;
			this.txtNextFetchDepth.Text = "";
			// 
			// lblDepth
			// 
			this.lblDepth.Location = new System.Drawing.Point(24, 80);
			this.lblDepth.Name = "lblDepth";
			this.lblDepth.Size = new System.Drawing.Size(100, 24);
			this.lblDepth.TabIndex = 1;
			this.lblDepth.Text = "Fetch Depth:";
			// 
			// btnAddRemove
			// 
			this.btnAddRemove.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.helpProvider1.SetHelpKeyword(this.btnAddRemove, "Add/Remove");
			this.helpProvider1.SetHelpNavigator(this.btnAddRemove, System.Windows.Forms.HelpNavigator.Topic);
			this.btnAddRemove.Location = new System.Drawing.Point(280, 208);
			this.btnAddRemove.Name = "btnAddRemove";
			this.helpProvider1.SetShowHelp(this.btnAddRemove, true);
			this.btnAddRemove.Size = new System.Drawing.Size(88, 23);
			this.btnAddRemove.TabIndex = 5;
			this.btnAddRemove.Text = "Add/Remove";
			this.toolTip1.SetToolTip(this.btnAddRemove, "Add/Remove a FetchGroup");
			this.btnAddRemove.Click += new System.EventHandler(this.btnAddRemove_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.TabIndex = 6;
			this.label1.Text = "Class Name:";
			// 
			// cmbPersistentClasses
			// 
			this.cmbPersistentClasses.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.cmbPersistentClasses.Enabled = false;
			this.cmbPersistentClasses.Location = new System.Drawing.Point(136, 8);
			this.cmbPersistentClasses.Name = "cmbPersistentClasses";
			this.cmbPersistentClasses.Size = new System.Drawing.Size(137, 21);
			this.cmbPersistentClasses.TabIndex = 7;
			// 
			// lblClassName
			// 
			this.lblClassName.Location = new System.Drawing.Point(8, 40);
			this.lblClassName.Name = "lblClassName";
			this.lblClassName.Size = new System.Drawing.Size(112, 23);
			this.lblClassName.TabIndex = 8;
			this.lblClassName.Text = "Class Fetch Groups:";
			// 
			// lblErrorMsg
			// 
			this.lblErrorMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.lblErrorMsg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblErrorMsg.Location = new System.Drawing.Point(8, 104);
			this.lblErrorMsg.Name = "lblErrorMsg";
			this.lblErrorMsg.Size = new System.Drawing.Size(352, 40);
			this.lblErrorMsg.TabIndex = 9;
			this.lblErrorMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblErrorMsg.Visible = false;
			
			this.Controls.Add(this.lblErrorMsg);
			this.Controls.Add(this.lblClassName);
			this.Controls.Add(this.cmbPersistentClasses);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnAddRemove);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.dataGrid);
			this.Name = "FetchGroupControl";
			this.Size = new System.Drawing.Size(384, 360);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#region initialize and destroy control

		//called when Fetch Group tab is clicked
		// first load up the controls with data
		public void ActivateUserControl(VSMetadata _metadata)
		{
			try
			{
				suppressNextFetchgroupCheckChangedEvent = true;
				suppressNextPathCheckChangedEvent = true;

				cmbPersistentClasses.Items.Clear();
				
				metadata = _metadata;
				mdClass = _metadata.MdClass;

				if(mdClass == null)
				{
					btnAddRemove.Enabled = false;
				}
				else
				{
					btnAddRemove.Enabled = true;
				}
				
				if (mdClass != null)
				{
					FillComboWithClasses(_metadata);
					
					//Setup the data grid
					DataBindToGrid(mdClass);
					// Overrides the earlier setting: Add/Remove stays disabled when the class
					// produced no grid rows.
					btnAddRemove.Enabled = (this.bindingList.Count > 0);
					EnableControls(false);
				}
				else
				{
					EnableControls(false);
				}
			}
			catch(Exception e)
			{
				ExceptionHelper.HandleException(e);
			}
			finally
			{
				// Cleared in finally so a failed reload does not leave the check box handlers
				// switched off.
				suppressNextFetchgroupCheckChangedEvent = false;
				suppressNextPathCheckChangedEvent = false;
			}

		} // ActivateUserControl()



		// free up resources and release the controls
		private void DisposeControls()
		{
			if(bindNextFG!=null)
			{
				bindNextFG.Dispose();
				bindNextFG.changedEventHandler -= new EventHandler(NextFGControlChangedEvent);
				bindNextFG = null;
			}

			if(bindPath!=null)
			{
				bindPath.Dispose();
				bindPath.changedEventHandler -= new EventHandler(NextFetchDepthControlChangedEvent);
				bindPath = null;
			}

			if(bindNextFetchDepth!=null)
			{
				bindNextFetchDepth.Dispose();
				bindNextFetchDepth.changedEventHandler -= new EventHandler(ControlChangedEvent);
				bindNextFetchDepth = null;
			}
		} // DisposeControls

		#endregion
		
		#region internal functions

		// we have a fetch group associated with this persistent field.
		// map the controls of the UI to handle the selected fetchgroup
		private void CreateControls(FieldFetchGroups fgc,IMdFetchGroupField mdFetchGroupField)
		{
			if (mdFetchGroupField != null)
			{
				EnableControls(true);
				
				// Key rows of keyed fields carry "#key" in their name. They bind to the key
				// variants of next fetch group and fetch depth; every other row binds to the plain
				// ones. The path binding below serves both, because GetPath and SetPath branch on
				// GetIsKey.
				if(fgc.GetMdField().getCategory() == CategoryKeyed && fgc.FieldName.IndexOf("#key") != -1)
				{
					bindNextFG = new MdTextBox(this.txtNextFg, new MdTextBox.GetMdValueCallback(mdFetchGroupField._getNextKeyFetchGroup), new MdTextBox.SetMdValueCallback(SetNextKeyFetchGroup));
					bindNextFG.changedEventHandler += new EventHandler(NextFGControlChangedEvent);

					bindNextFetchDepth = new MdTextBox(this.txtNextFetchDepth, new MdTextBox.GetMdValueCallback(mdFetchGroupField._getNextKeyFetchDepth), new MdTextBox.SetMdValueCallback(SetNextKeyFetchDepth));
					bindNextFetchDepth.changedEventHandler += new EventHandler(NextFetchDepthControlChangedEvent);
				}
				else
				{
					bindNextFG = new MdTextBox(txtNextFg, new MdTextBox.GetMdValueCallback(mdFetchGroupField._getNextFetchGroup), new MdTextBox.SetMdValueCallback(setNextFetchGroup));
					bindNextFG.changedEventHandler += new EventHandler(NextFGControlChangedEvent);

					bindNextFetchDepth = new MdTextBox(this.txtNextFetchDepth, new MdTextBox.GetMdValueCallback(mdFetchGroupField._getNextFetchDepth), new MdTextBox.SetMdValueCallback(SetNextFetchDepth));
					bindNextFetchDepth.changedEventHandler += new EventHandler(NextFetchDepthControlChangedEvent);
				}

				bindPath = new MdTextBox(this.txtPath, new MdTextBox.GetMdValueCallback(GetPath), new MdTextBox.SetMdValueCallback(SetPath));
				bindPath.changedEventHandler += new EventHandler(ControlChangedEvent);
			
				// Runs after the bindings exist, so it decides the check box states from whatever
				// the text boxes hold at this point.
				EnableReferenceSettingsControls();
				//Check if the current field references its own class
				if (fgc.GetMdField().getCategory() == CategoryReference
					&& fgc.GetMdField()._getFieldType().Equals(fgc.GetMdField()._getMdClass()._getCls()))
				{
					this.txtNextFetchDepth.Enabled = true;
				}
				else
				{
					this.txtNextFetchDepth.Text = "";
					this.txtNextFetchDepth.Enabled = false;
				}
			}
			else
				EnableControls(false);
		}//CreateControls()

		// set the 'Fetch Depth' attribute of the selected fetch group field
		private void SetNextFetchDepth(IMdValue value)
		{
			//Get the row and the column of the current cell of the dataGrid.
			DataGridCell cell = dataGrid.CurrentCell;
			// The grid row number is used directly as an index into bindingList, so grid rows must
			// stay in bindingList order.
			int  selectedRow = cell.RowNumber;
			int  selectedCol = dataGrid.CurrentCell.ColumnNumber;

			//Get the table's style in which the selected grid cell belongs.
			DataGridTableStyle ts = dataGrid.TableStyles[0];

			//Get the FieldFetchGroups object that is bound to the Grid's current row.
			FieldFetchGroups rowBind = (FieldFetchGroups)bindingList[selectedRow];

			// Only fetch group columns have a FetchGroupPropertyDescriptor; the read-only name
			// column does not. Selecting that column disables the settings.
			if (ts.GridColumnStyles[selectedCol].PropertyDescriptor is FetchGroupPropertyDescriptor)
			{
				FetchGroupPropertyDescriptor property = (FetchGroupPropertyDescriptor) ts.GridColumnStyles[selectedCol].PropertyDescriptor;
				IMdFetchGroupField field = property.GetFetchGroup()._getField(rowBind.GetMdField().getName(), rowBind.GetIsKey());
				// The value is flagged to be saved to the metadata only when the solution does not
				// store fetch groups as attributes.
				if (metadata.Project.Solution.Options.saveFetchGroupUsingAttrib)
				{
					value.setSaveValue(false); 
				}
				else
				{
					value.setSaveValue(true); 
				}
				if(field != null)
				{
					field._setNextFetchDepth(value);
				}//if
			}//if
			else
			{
				this.EnableControls(false);
			}//if-else
		}//SetNextFetchDepth()

		private void SetNextKeyFetchDepth(IMdValue value)
		{
			//Get the row and the column of the current cell of the dataGrid.
			DataGridCell cell = dataGrid.CurrentCell;
			int  selectedRow = cell.RowNumber;
			int  selectedCol = dataGrid.CurrentCell.ColumnNumber;

			//Get the table's style in which the selected grid cell belongs.
			DataGridTableStyle ts = dataGrid.TableStyles[0];

			//Get the FieldFetchGroups object that is bound to the Grid's current row.
			FieldFetchGroups rowBind = (FieldFetchGroups)bindingList[selectedRow];

			if (ts.GridColumnStyles[selectedCol].PropertyDescriptor is FetchGroupPropertyDescriptor)
			{
				FetchGroupPropertyDescriptor property = (FetchGroupPropertyDescriptor) ts.GridColumnStyles[selectedCol].PropertyDescriptor;
				IMdFetchGroupField field = property.GetFetchGroup()._getField(rowBind.GetMdField().getName(), rowBind.GetIsKey());
				if (metadata.Project.Solution.Options.saveFetchGroupUsingAttrib)
				{
					value.setSaveValue(false); 
				}
				else
				{
					value.setSaveValue(true); 
				}
				if(field != null)
				{
					field._setNextKeyFetchDepth(value);
				}//if
			}//if
			else
			{
				this.EnableControls(false);
			}//if-else
		}//SetNextKeyFetchDepth()

		private void SetNextKeyFetchGroup(IMdValue value)
		{
			//Get the row and the column of the current cell of the dataGrid.
			DataGridCell cell = dataGrid.CurrentCell;
			int  selectedRow = cell.RowNumber;
			int  selectedCol = dataGrid.CurrentCell.ColumnNumber;

			//Get the table's style in which the selected grid cell belongs.
			DataGridTableStyle ts = dataGrid.TableStyles[0];

			//Get the FieldFetchGroups object that is bound to the Grid's current row.
			FieldFetchGroups rowBind = (FieldFetchGroups)bindingList[selectedRow];

			if (ts.GridColumnStyles[selectedCol].PropertyDescriptor is FetchGroupPropertyDescriptor)
			{
				FetchGroupPropertyDescriptor property = (FetchGroupPropertyDescriptor) ts.GridColumnStyles[selectedCol].PropertyDescriptor;
				IMdFetchGroupField field = property.GetFetchGroup()._getField(rowBind.GetMdField().getName(), rowBind.GetIsKey());
				if (metadata.Project.Solution.Options.saveFetchGroupUsingAttrib)
				{
					value.setSaveValue(false); 
				}
				else
				{
					value.setSaveValue(true); 
				}
				if(field != null)
				{
					field._setNextKeyFetchGroup(value);
				}//if
			}//if
			else
			{
				this.EnableControls(false);
			}//if-else
		}//SetNextKeyFetchGroup()


		// this method helps in setting the next fetch group attribute of the the selected fetch group with value from the control 
		private void setNextFetchGroup(IMdValue value)
		{
			//Get the row and the column of the current cell of the dataGrid.
			DataGridCell cell = dataGrid.CurrentCell;
			int  selectedRow = cell.RowNumber;
			int  selectedCol = dataGrid.CurrentCell.ColumnNumber;

			//Get the table's style in which the selected grid cell belongs.
			DataGridTableStyle ts = dataGrid.TableStyles[0];

			//Get the FieldFetchGroups object that is bound to the Grid's current row.
			FieldFetchGroups rowBind = (FieldFetchGroups)bindingList[selectedRow];

			if (ts.GridColumnStyles[selectedCol].PropertyDescriptor is FetchGroupPropertyDescriptor)
			{
				FetchGroupPropertyDescriptor property = (FetchGroupPropertyDescriptor) ts.GridColumnStyles[selectedCol].PropertyDescriptor;
				IMdFetchGroup fg = property.GetFetchGroup();
				IMdFetchGroupField field = fg._getField(rowBind.GetMdField().getName(), rowBind.GetIsKey());
				if(field != null)
				{
					field._setNextFetchGroup(value);
				}//if
			}//if
			else
			{
				this.EnableControls(false);
			}//if-else
		}//setNextFetchGroup()


		// method to enable or disable the list of controls used for handling of fetch groups
		private void EnableControls(bool enable)
		{
			// Clears both text boxes. Enabling also ticks both check boxes, which raises
			// CheckedChanged, so callers raise the suppress flags first.
			// EnableReferenceSettingsControls then corrects the ticks.
			this.chkNextFetchGroup.Enabled = enable;
			this.chkPath.Enabled = enable;

			this.txtNextFg.Text = "";
			this.txtNextFg.Enabled = enable;

			this.txtPath.Text = "";
			this.txtPath.Enabled = enable;

			this.chkPath.Checked = enable;
			this.chkNextFetchGroup.Checked = enable;

		}//enableControls()

		//utility function to enable or disable controls based on data
		private void EnableReferenceSettingsControls()
		{
			//enable checkboxes
			if(((this.txtNextFg.Text.ToString() == null) || (this.txtNextFg.Text.ToString() == "")))
			{
				// Empty text means no next fetch group, so its box stays disabled.
				this.chkNextFetchGroup.Checked = false;
				this.txtNextFg.Enabled = false;
			}
			else
			{
				this.chkNextFetchGroup.Checked = true;
				this.chkNextFetchGroup.Enabled = true;
				this.txtNextFg.Enabled = true;
				this.chkPath.Checked = false;
				this.txtPath.Enabled = false;
				this.txtPath.Text = "";
			}

			//select the appropriate checkbox
			if(((this.txtPath.Text.ToString() == null) || ((this.txtPath.Text.ToString() == ""))))
			{
				this.chkPath.Checked = false;
				this.txtPath.Enabled = false;
			}
			else 
			{
				this.chkPath.Enabled = true;
				this.chkPath.Checked = true;
				this.chkNextFetchGroup.Checked = false;
				this.txtNextFg.Text = "";
			}
		}//EnableReferenceSettingsControls

		// builds the column styles of the grid from the properties of the bound items
		private void GridInitialization()
		{
			DataGridBooleanColumn cs;
			GridTableStylesCollection ds;

			try
			{				
				//Remove the TableStyles from the Grid, if it exists
				foreach(DataGridTableStyle ts in dataGrid.TableStyles)
					ts.Dispose();
				dataGrid.TableStyles.Clear();
				dataGrid.Refresh();
				// With no rows there is no item to take properties from, so the grid is left
				// without a table style.
				if(this.bindingList.Count==0)
					return;
				//Turns off the visual aspects of the data grid while it is being initialized
				((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();

				//Create the cell styles which defines a table style in a DataGrid control. 					
				DataGridTableStyle gridTableStyle = new DataGridTableStyle();
				gridTableStyle.HeaderForeColor = SystemColors.ControlText;
				// The grid applies a table style only when its MappingName matches the name it
				// uses for the bound list.
				gridTableStyle.MappingName = "GridBindingList";

				// Columns are built from the first item's properties only, so every row must
				// expose the same set. Passing false for noCustomTypeDesc lets a custom type
				// descriptor supply the per-fetch-group properties.
				PropertyDescriptorCollection itembinding = TypeDescriptor.GetProperties(this.bindingList[0], null, false);
				ArrayList nameValue = new ArrayList();
				
				
					DataGridColumnStyle sarParetStyle = null;
					//Create a column style for each property of the bound item
					foreach (PropertyDescriptor prop in itembinding)
					{
						// String properties become read-only label columns. All other properties
						// become two-state check box columns whose changes go to onCellClicked.
						if (prop.PropertyType.Equals(typeof(System.String)))
						{
							sarParetStyle = new DataGridLabelColumn(dataGrid);						
							sarParetStyle.MappingName = prop.Name;
							sarParetStyle.HeaderText= prop.Name;
							sarParetStyle.ReadOnly = true;
							
						}

						else
						{
							sarParetStyle = new DataGridBooleanColumn(dataGrid);						
							sarParetStyle.MappingName = prop.Name;
							sarParetStyle.HeaderText= prop.Name;
							cs = (DataGridBooleanColumn)sarParetStyle;
							cs.AllowNull = false;
							cs.BoolValueChanged += new BoolValChangedEventHandler(onCellClicked);
						}

	
						nameValue.Add(sarParetStyle);
					}//foreach


					DataGridColumnStyle[] temp = (DataGridColumnStyle[])nameValue.ToArray(typeof(DataGridColumnStyle));
					gridTableStyle.DataGrid = dataGrid;
					gridTableStyle.GridColumnStyles.AddRange(temp);

					ds =  dataGrid.TableStyles;
					ds.AddRange(new DataGridTableStyle[]{gridTableStyle});
					
					//Resumes the visual aspects of the data grid after it has been initialized
					((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
			}//try

		
			catch(Exception e)
			{
				ExceptionHelper.HandleException(e);
			}
			finally
			{	//Resumes the visual aspects of the data grid after it has been initialized
				((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
			}
		}//GridInitialization()
		

		#endregion
		
		#region events handlers
		// event handler triggered when a cell of the data grid is clicked
		public void onCellClicked( object sender, CellSelectedEventArgs ec)
		{
			try 
			{
				// Only check box value changes are handled; other cell selection events are
				// ignored.
				BoolValChangedEventArgs bc = ec as BoolValChangedEventArgs; 
				if( bc == null )
					return; 
				FieldFetchGroups it = (FieldFetchGroups)bc.Object; 
				FetchGroupPropertyDescriptor propTrans = (FetchGroupPropertyDescriptor)bc.PropertyDescriptor; 

				IMdFetchGroup fg = propTrans.GetFetchGroup(); 
				IMdField mdfield = it.GetMdField();

				this.suppressNextFetchgroupCheckChangedEvent = true;
				this.suppressNextPathCheckChangedEvent = true;
				// enable the controls only if the check box is selected
				if(bc.Value)
				{
					IMdFetchGroupField fgc = fg._getField(it.GetMdField().getName(), it.GetIsKey());
					// The previous field's text bindings are released first, so they stop writing
					// into the field that was selected before.
					DisposeControls();
					if (fgc != null)
					{
						if (it.GetMdField() != null)
						{
							// Collection fields get no reference settings.
							if((it.GetMdField().getCategory() != CategoryCollection))
							{
								CreateControls(it, fgc);
							}
							else
								EnableControls(false);
						}
					}
					else
						EnableControls(false);
				}
				else
					this.EnableControls(false);

				this.suppressNextFetchgroupCheckChangedEvent = false;
				this.suppressNextPathCheckChangedEvent = false;
			}
			catch(Exception e)
			{
				ExceptionHelper.HandleException(e);
			}
		}//onCellClicked


		// load up the combo with list of persistent classes
		private void FillComboWithClasses(VSMetadata _metadata)
		{
			IMdClass curMdc = null;
			//Goes through all the Persistent classes in the current project.
			IEnumerator mdList = _metadata.MdProject.getAllClasses().GetEnumerator();

			while(mdList.MoveNext())
			{
				curMdc = (IMdClass)mdList.Current;
				this.cmbPersistentClasses.Items.Add(curMdc);
			}//while
			mdClass = _metadata.MdClass;
			// initial the combo box to the probable class name if there is one
			this.cmbPersistentClasses.SelectedItem =_metadata.MdClass;
		}//FillComboWithClasses


		// this method is called from the Tab control Activate event
		// show all the fields in the selected class
		public void DataBindToGrid(IMdClass _mdClass)
		{
			// The grid is unbound before the list is replaced, so it never shows the old list with
			// new styles.
			this.dataGrid.SetDataBinding(null, "");
			this.dataGrid.DataSource = null;
			this.dataGrid.Refresh();
			this.bindingList = new GridBindingList();

			IMdField curMdField = null;

			// With no persistent fields the grid is hidden and bindingList stays empty.
			// ActivateUserControl then disables Add/Remove.
			if(_mdClass.getActualFieldList().Count == 0)
			{
				this.dataGrid.Hide();
				this.lblErrorMsg.Visible = true;
				this.lblErrorMsg.Text = "There are no persistent fields defined on this class. Please add persistent field(s) in order to define Fetch Group(s) for this class.";
			}
			else
			{
				this.lblErrorMsg.Visible = false;
				this.dataGrid.Show();
				IEnumerator theEnumerator = _mdClass.getActualFieldList().GetEnumerator();
				while (theEnumerator.MoveNext())
				{
					FieldFetchGroups fg = null;
					FieldFetchGroups fgKey = null;
					curMdField = (IMdField)theEnumerator.Current;
					//if the current mdfield is not of the keyed category, then go ahead and bindingList.Add the 
					// field bassed on its name, otherwise create two FieldFetchGroups objects, one for a normal
					// field and one for its key
					if (curMdField != null && (curMdField.getCategory() != CategoryKeyed))
					{
						fg = new FieldFetchGroups(curMdField, _mdClass, false, metadata);
					}
					else
					{
						fg = new FieldFetchGroups(curMdField, _mdClass, false, metadata);
						fgKey = new FieldFetchGroups(curMdField, _mdClass, true, metadata);   
					}
					this.bindingList.Add(fg);
					//If the fgKey is not equal to null, add it to the bindingList.
					if(fgKey != null)
					{
						this.bindingList.Add(fgKey);
					}//if

				}//while
				// The data source must be set before GridInitialization, which reads the
				// properties of bindingList[0].
				this.dataGrid.DataSource= this.bindingList; 
				//Sets up the column styles of the grid.
				GridInitialization();
			}//if-else
		}//DataBindToGrid

		// handler call wheneve the current cell in the grid changes
		// display the selected fetch group field accross the UI
		// let the user change any of the settings associated with the fetch group field
		private void GetSelectedFieldFromGrid(object sender, System.EventArgs e)
		{
			try
			{
				suppressNextFetchgroupCheckChangedEvent = true;
				suppressNextPathCheckChangedEvent = true;

				//Get the row and the column of the current cell of the dataGrid.
				int selectedRow = dataGrid.CurrentCell.RowNumber;
				int selectedCol = dataGrid.CurrentCell.ColumnNumber;
			
				//Get the table's style in which the selected grid cell belongs.
				DataGridTableStyle ts = dataGrid.TableStyles[0];

				//Get the FieldFetchGroups object that is bound to the Grid's current row.
				FieldFetchGroups rowBind =	(FieldFetchGroups)bindingList[selectedRow];
				if (ts.GridColumnStyles[selectedCol].PropertyDescriptor is FetchGroupPropertyDescriptor)
				{
					FetchGroupPropertyDescriptor property = (FetchGroupPropertyDescriptor) ts.GridColumnStyles[selectedCol].PropertyDescriptor;
  					IMdFetchGroup fg = property.GetFetchGroup();
					// A column without a fetch group leaves the current bindings and settings as
					// they are.
					if (fg == null)
					{
						return;
					}
					else
					{
						IMdFetchGroupField fgc = fg._getField(rowBind.GetMdField().getName(), rowBind.GetIsKey());
						// Old bindings are released before new ones are created for the newly
						// selected cell.
						DisposeControls();

						if (fgc != null)
						{
							if (rowBind.GetMdField() != null)
							{
								if(rowBind.GetMdField().getCategory() != CategoryCollection)
								{
									CreateControls(rowBind, fgc);
								}
								else
									EnableControls(false);
							}
						}
						else
							EnableControls(false);
					}
				}
				else
					this.EnableControls(false);
			}
			catch(Exception eie)
			{
				ExceptionHelper.HandleException(eie);
			}
			finally
			{
				this.suppressNextFetchgroupCheckChangedEvent = false;
				this.suppressNextPathCheckChangedEvent = false;
			}

		}//GetSelectedFieldFromGrid

		// return the Path attribute value for the selected fetch group field
		private IMdValue GetPath()
		{
				//Get the row and the column of the current cell of the dataGrid.
			int  selectedRow = dataGrid.CurrentCell.RowNumber;
			int  selectedCol = dataGrid.CurrentCell.ColumnNumber;

			//Get the table's style in which the selected grid cell belongs.
			DataGridTableStyle ts = dataGrid.TableStyles[0];

			//Get the FieldFetchGroups object that is bound to the Grid's current row.
			FieldFetchGroups rowBind = (FieldFetchGroups)bindingList[selectedRow];

			//Get the property descriptor that corresonds to the value of the grid.
			FetchGroupPropertyDescriptor property = (FetchGroupPropertyDescriptor) ts.GridColumnStyles[selectedCol].PropertyDescriptor;
			IMdFetchGroup fg = property.GetFetchGroup();
			IMdFetchGroupField fgc = fg._getField(rowBind.GetMdField().getName(), rowBind.GetIsKey());
			if (fgc != null)
			{
				// Key rows read the key path; all other rows read the plain path.
				if (rowBind.GetIsKey())
					return fgc._getKeyPath();
				return fgc._getPath();
			}
			return (null);
		}//GetPath

		// set the path for the selected fetch group field
		private void SetPath(IMdValue value)
		{
			
			//Get the row and the column of the current cell of the dataGrid.
			DataGridCell cell = dataGrid.CurrentCell;
			int  selectedRow = cell.RowNumber;
			int  selectedCol = dataGrid.CurrentCell.ColumnNumber;

			//Get the table's style in which the selected grid cell belongs.
			DataGridTableStyle ts = dataGrid.TableStyles[0];

			//Get the FieldFetchGroups object that is bound to the Grid's current row.
			FieldFetchGroups rowBind = (FieldFetchGroups)bindingList[selectedRow];

			if (ts.GridColumnStyles[selectedCol].PropertyDescriptor is FetchGroupPropertyDescriptor)
			{
				FetchGroupPropertyDescriptor property = (FetchGroupPropertyDescriptor) ts.GridColumnStyles[selectedCol].PropertyDescriptor;
				IMdFetchGroup fg = property.GetFetchGroup();
				IMdFetchGroupField field = fg._getField(rowBind.GetMdField().getName(), rowBind.GetIsKey());
				if (field != null)
				{
					if (rowBind.GetIsKey())
						field._setKeyPath(value);
					else
					{
						// The second argument of _setPath is true only for the value row of a
						// keyed-category field.
						if(rowBind.GetMdField().getCategory() == CategoryKeyed)
						{
							field._setPath(value, true);
						}
						else
						{
							field._setPath(value, false);
						}
					}
				}
			}
			else
			{
				this.EnableControls(false);
			}
		}//SetPath()

		//return the help provider
		public HelpProvider GetHelpProvider()
		{
			return helpProvider1;
		}
		
		#region UI behavior methods and button handlers

		//launch the add remove fetch group form
		private void btnAddRemove_Click(object sender, EventArgs e)
		{
			try
			{
				// The grid is rebuilt however the dialog closes, because fetch groups may have
				// been added or removed.
				fetchGroupDialog = new AddRemoveFetchGroupForm(metadata, mdClass);
				fetchGroupDialog.ShowDialog(this);
				//After the dialog box has been closed. Update the datagrid display.
				DataBindToGrid(mdClass);

			}//try
			catch(Exception excp)
			{
				ExceptionHelper.HandleException(excp);
			}
		}//btnAddRemove_Click

		private void NextFetchGroupChangedEvent(object sender, EventArgs e)
		{
			try
			{
				if (!suppressNextFetchgroupCheckChangedEvent)
				{
					bool isChecked = this.chkNextFetchGroup.Checked;
					if(isChecked)
					{
						this.chkPath.Checked = false;
						this.txtPath.Enabled = false;
						this.txtNextFg.Enabled = true;
						if(this.txtNextFg.Text != "")
						{
							bindNextFG.Save();
							bindNextFG.ResetMdValue();
							bindNextFG.Update();

						}
					}
					else
					{
						this.chkPath.Enabled = true;
						this.txtPath.Enabled = false;
						string tempVal = this.txtNextFg.Text;
						// Unticking with text present blanks the box, saves that empty value to
						// the metadata, then puts the text back disabled. For example, "detail" is
						// stored as "" but still shown, so ticking again saves "detail" once more.
						if(this.txtNextFg.Text != "")
						{
							this.txtNextFg.Text = "";
							bindNextFG.Save();
							bindNextFG.ResetMdValue();
							bindNextFG.Update();
							this.txtNextFg.Text = tempVal;
						}
						this.txtNextFg.Enabled = false;

					}
					OptionControlChangedEvent();
				}//if
			}//try 
			catch(Exception excp)
			{
				ExceptionHelper.HandleException(excp);
			}
		}//NextFetchGroupChangedEvent()

		public void ControlChangedEvent(object sender, EventArgs e)
		{
			try
			{
				if(this.txtPath.Text.Trim().Equals("") || this.txtPath.Text.Trim().Equals(null))
				{
					// Unticking here with the flag raised keeps PathChangedEvent from saving a
					// second time; next fetch group becomes available again.
					this.suppressNextPathCheckChangedEvent = true;
					this.chkPath.Checked = false;
					this.txtPath.Enabled = false;
					this.chkNextFetchGroup.Enabled = true;
					this.suppressNextPathCheckChangedEvent = false;
				}
				OptionControlChangedEvent();
				// The project metadata is saved only after the attributes have been updated.
				MdProjectHelper.SaveMdProject(metadata);
			}
			catch(Exception excp)
			{
				ExceptionHelper.HandleException(excp);
			}
		}
		
		//event handler for NextFetchDepthChanged() event of the Fetch Group's tab
		// calls the OptionControlChangedEvent()
		public void NextFetchDepthControlChangedEvent(object sender, EventArgs e)
		{
			try
			{
				OptionControlChangedEvent();
				MdProjectHelper.SaveMdProject(metadata);
			}//try
			catch(Exception excp)
			{
				ExceptionHelper.HandleException(excp);
			}
		}//NextFetchDepthControlChangedEvent

		public void NextFGControlChangedEvent(object sender, EventArgs e)
		{
			try
			{
				if(this.txtNextFg.Text.Trim().Equals("") || this.txtNextFg.Text.Trim().Equals(null))
				{
					// Same as for path: an emptied next fetch group box unticks itself quietly and
					// re-enables path.
					this.suppressNextFetchgroupCheckChangedEvent = true;
					this.chkNextFetchGroup.Checked = false;
					this.chkPath.Enabled = true;
					this.txtNextFg.Enabled = false;
					this.suppressNextFetchgroupCheckChangedEvent = false;
				}
				OptionControlChangedEvent();
				MdProjectHelper.SaveMdProject(metadata);
			}
			catch(Exception excp)
			{
				ExceptionHelper.HandleException(excp);
			}
		}
		
		//event handler for PathChanged() event of the Fetch Group's tab
		private void PathChangedEvent(object sender, EventArgs e)
		{
			try 
			{
				if (!suppressNextPathCheckChangedEvent)
				{
					bool isChecked = this.chkPath.Checked;
					if(isChecked)
					{
						this.chkNextFetchGroup.Checked = false;
						this.txtNextFg.Enabled = false;
						this.txtPath.Enabled = true;
						if(this.txtPath.Text != "")
						{
							bindPath.Save();
							bindPath.ResetMdValue();
							bindPath.Update(); 
						}
					}
					else
					{
						this.chkNextFetchGroup.Enabled = true;
						this.txtNextFg.Enabled = false;
						string tempVal = this.txtPath.Text;
						// Same pattern as for next fetch group: the empty path is saved, and the
						// typed path is kept on screen so re-ticking can restore it.
						if(this.txtPath.Text != "")
						{
							this.txtPath.Text = "";
							bindPath.Save();
							bindPath.ResetMdValue();
							bindPath.Update();
							this.txtPath.Text = tempVal;
						}
						this.txtPath.Enabled = false;
					}
					OptionControlChangedEvent();
					MdProjectHelper.SaveMdProject(metadata); 
				}
			}//try 
			catch(Exception excp)
			{
				ExceptionHelper.HandleException(excp);
			}
		}//PathChangedEvent

		// Any event to change one of the settings of the selected fetch group field raises the backend operation 
		// to add attributes on each field
		// Each of the settings are set-up in the MD objects.
		private void OptionControlChangedEvent()
		{
			try
			{
				// Raised because this runs from the check box and text binding handlers. The flags
				// keep the CheckedChanged handlers from running again while the attributes and
				// metadata are rewritten, and the finally block clears them even on failure.
				suppressNextFetchgroupCheckChangedEvent = true;
				suppressNextPathCheckChangedEvent = true;
              
				//Get the row and the column of the current cell of the dataGrid.
				int selectedRow = dataGrid.CurrentCell.RowNumber;
				int selectedCol = dataGrid.CurrentCell.ColumnNumber;
			
				//Get the table's style in which the selected grid cell belongs.
				DataGridTableStyle ts = dataGrid.TableStyles[0];
				
				//Get the FieldFetchGroups object that is bound to the Grid's current row.
				FieldFetchGroups rowBind =	(FieldFetchGroups)bindingList[selectedRow];
				if (ts.GridColumnStyles[selectedCol].PropertyDescriptor is FetchGroupPropertyDescriptor)
				{
					FetchGroupPropertyDescriptor property = (FetchGroupPropertyDescriptor) ts.GridColumnStyles[selectedCol].PropertyDescriptor;
					IMdFetchGroup fg = property.GetFetchGroup();
					IMdFetchGroupField field = fg._getField(rowBind.GetMdField().getName(), rowBind.GetIsKey());
					string fieldName = rowBind.FieldName;
					// Key rows are named with a "#" suffix, so the suffix is cut off to find the
					// member. For example, "items#key" becomes "items".
					if(fieldName.IndexOf("#") != -1)
					{
						int Index = rowBind.FieldName.IndexOf("#");
						fieldName = rowBind.FieldName.Substring(0, Index);
					}//if
			
					VSMetadata mdField = metadata.getField(fieldName); 
					// In attribute mode the fetch field attribute is written into code and the
					// fetch group is flagged so it is not saved as an element. Otherwise only the
					// descriptor's AddAndDeleteFetchFieldAttributes runs, with false.
					if(metadata.Project.Solution.Options.saveFetchGroupUsingAttrib == true)
					{
						property.AddAndDeleteFetchFieldAttributes(fg, true);
						Telerik.OpenAccess.Sdk.Addin.AttributeGenerator.AttributeRW.FetchGroupFieldAttributeManager.WriteFetchFieldAttribute(mdField, true, property.GetFetchFieldAttrProperties(fg,field,field.isKeySet()));
						fg.setSaveElement(false);
					}
					else {
						property.AddAndDeleteFetchFieldAttributes(fg, false);
					}
				}//if    
				else
				{
					this.EnableControls(false);
				}//if-else
			}//try
			catch(Exception excp)
			{
				ExceptionHelper.HandleException(excp);
			}
			finally
			{

				suppressNextFetchgroupCheckChangedEvent = false;
				suppressNextPathCheckChangedEvent = false;
			}
		}

		#endregion

		#endregion
	}//FetchGroupControl
}//namespace
