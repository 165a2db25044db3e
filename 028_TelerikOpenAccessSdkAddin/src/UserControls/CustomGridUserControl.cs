/*
 * Abstract base for tab controls that show a class's fields in a grid. A subclass creates
 * `dataGrid`, sets `metadata` and fills `bindingList` in `setBindingList`. `DataBindToGrid` first
 * checks that the class has actual fields, then asks the subclass for rows and shows a message
 * label instead of the grid when either step yields nothing. `GridInitialization` then builds one
 * table style from the first row's properties. String properties become read-only label columns,
 * and every other property becomes a boolean column whose value changes and cell selections both
 * go to `onCellClicked`.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Design.UIBinding;
using Telerik.OpenAccess.Sdk.Design.UIBinding.Controls;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using Telerik.OpenAccess.Sdk.Addin.Model;

using Telerik.OpenAccess.Sdk.Design;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls
{
	/// <summary>
	/// Subclasses supply the row list, the click handler and the enabling and showing of their own
	/// extra controls.
	/// </summary>
	internal abstract class CustomGridUserControl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Not created by `InitializeComponent`, so a subclass must create and add it before any
		/// binding method runs.
		/// </summary>
		protected System.Windows.Forms.DataGrid dataGrid;
		/// <summary>
		/// Filled by the subclass in `setBindingList`; its first item's properties decide the grid
		/// columns.
		/// </summary>
		protected GridBindingList bindingList;
		protected System.Windows.Forms.Label lblErrorMsg;
		protected System.Windows.Forms.HelpProvider helpProvider1;
		protected System.Windows.Forms.ToolTip toolTip1;
		/// <summary>
		/// Inserted into the error messages, for example "...in order to define " + tabTitle + "(s)
		/// for this class.".
		/// </summary>
		private string tabTitle;
		/// <summary>
		/// Handed to `setBindingList`, so it must be assigned before `DataBindToGrid` is called.
		/// </summary>
		protected VSMetadata metadata;
		protected IMdClass mdClass;

		protected CustomGridUserControl(string title)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			tabTitle=title;
		}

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

		#region Component Designer generated code
		/// <summary>
		/// Designer support - do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblErrorMsg = new System.Windows.Forms.Label();

			// 
			// lblErrorMsg
			// 
			this.lblErrorMsg.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.lblErrorMsg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblErrorMsg.Location = new System.Drawing.Point(8, 104);
			this.lblErrorMsg.Name = "lblErrorMsg";
			this.lblErrorMsg.Size = new System.Drawing.Size(352, 40);
			this.lblErrorMsg.TabIndex = 9;
			this.lblErrorMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblErrorMsg.Visible = false;
		}
		#endregion


		protected void GridInitialization()
		{
			try
			{
				// Old styles are disposed and cleared so a rebind does not keep columns from an
				// earlier list.
				foreach(DataGridTableStyle dg in dataGrid.TableStyles)
				{
					dg.Dispose();
				}
				dataGrid.TableStyles.Clear();
				dataGrid.Refresh();

				// An empty or null list returns before any column is built, leaving the grid with
				// no table style.
				if(bindingList == null || bindingList.Count == 0)
					return;

				((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
				DataGridTableStyle dataGridTableStyle1;
				dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
				dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
				// The name must match the bound list's type name, `GridBindingList`, or the grid
				// will not use this style.
				dataGridTableStyle1.MappingName = "GridBindingList";
				// Columns come only from the first item, so every row is expected to expose the
				// same properties.
				PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(bindingList[0], null, false);
				ArrayList psArray = new ArrayList();
						
				foreach (PropertyDescriptor pd in pdc)
				{
					DataGridColumnStyle dataGridColumnStyle1;
					// The choice is by type alone: any property that is not a string gets a
					// boolean column.
					if (pd.PropertyType.Equals(typeof(System.String)))
					{
						dataGridColumnStyle1 = new DataGridLabelColumn(dataGrid);
						dataGridColumnStyle1.MappingName = pd.Name;
						dataGridColumnStyle1.HeaderText = pd.Name;
						dataGridColumnStyle1.ReadOnly = true;
					}
					else
					{
						dataGridColumnStyle1 = new DataGridBooleanColumn(dataGrid);
						dataGridColumnStyle1.MappingName = pd.Name;
						dataGridColumnStyle1.HeaderText = pd.Name;	
						((DataGridBooleanColumn)dataGridColumnStyle1).AllowNull = false;
						((DataGridBooleanColumn)dataGridColumnStyle1).BoolValueChanged += new BoolValChangedEventHandler(onCellClicked);
						((DataGridBooleanColumn)dataGridColumnStyle1).CellSelected += new CellSelectedEventHandler(onCellClicked);
					}
					psArray.Add(dataGridColumnStyle1);
				}

				DataGridColumnStyle [] psArray1 = (DataGridColumnStyle[]) psArray.ToArray(typeof(DataGridColumnStyle));					
				dataGridTableStyle1.DataGrid = this.dataGrid;
				dataGridTableStyle1.GridColumnStyles.AddRange(psArray1);
				this.dataGrid.TableStyles.AddRange(new DataGridTableStyle[] { dataGridTableStyle1 });

			}
			catch(Exception exc)
			{
				// Errors are reported through `ExceptionHelper`, and `EndInit` still runs in the
				// finally block.
				ExceptionHelper.HandleException(exc);
			}
			finally
			{
				((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
			}
		}


		public void ResetGrid(GridBindingList gridList)
		{		
			// The grid is detached from its old source before the new list is assigned.
			this.dataGrid.SetDataBinding(null, "");
			this.dataGrid.DataSource = gridList;
			this.dataGrid.Refresh();

		}

		protected void DataBindToGrid(IMdClass _mdClass)
		{
			// Rebinds the current list before `setBindingList` may replace it.
			ResetGrid(bindingList);
			//check whether the actual list has any elements 
			if(_mdClass.getActualFieldList().Count == 0)
			{
				// The grid and the subclass's controls are hidden and the label is shown instead.
				dataGrid.Hide();
				VisibleControls(false);
				lblErrorMsg.Visible = true;
				lblErrorMsg.Text = "There are no persistent fields defined on this class. "
					+ "Please add persistent field(s) in order to define " + tabTitle + "(s) for this class.";

				return;

			}
			lblErrorMsg.Visible = false;
			dataGrid.Show();
			// If the subclass leaves `bindingList` null, the else branch runs, `ResetGrid` binds
			// null, and `GridInitialization` returns before building columns.
			setBindingList(_mdClass, metadata);
			if (bindingList != null && bindingList.Count == 0)
			{
				dataGrid.Hide();
				VisibleControls(false);
				lblErrorMsg.Visible = true;
				lblErrorMsg.Text = "There are no valid fields defined on this class. "
					+ tabTitle +" can defined only on the basic and reference types field.";
				return;
			}
			else
			{
				ResetGrid(bindingList);
				GridInitialization();
			}
		}

		/// <summary>
		/// Hooks that subclasses use to enable or show their own controls, handle boolean cell
		/// events and build the rows and field descriptors.
		/// </summary>
		protected abstract void EnableControls(bool enable);
		protected abstract void VisibleControls(bool enable);
		public abstract void onCellClicked(object sender, CellSelectedEventArgs e);
		public abstract void setBindingList(IMdClass _mdClass, VSMetadata _metadata);
		protected abstract FieldTypeDescriptor getFieldDescriptor(IMdField _mdField, IMdClass _mdClass, VSMetadata _metadata);
	}
}
