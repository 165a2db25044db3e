/*
 * Edits an interface-typed reference field: two check boxes for cascading delete and default fetch
 * group, plus a grid with one row per project class that implements the field's type.
 * ActivateUserControl stores the metadata and field, then takes the field's relational reference.
 * It rewires the check box handlers with the suppress flags raised, so its own assignments write
 * nothing back, and rebinds the grid. Check box changes go through metadata.UpdateAttribute and
 * are reverted on failure. Grid edits are written by the BindToGrid row objects, which update the
 * relational reference and save the project themselves.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using Telerik.OpenAccess.Sdk.Design.UIBinding;
using Telerik.OpenAccess.Sdk.Design.UIBinding.Controls;
using static Telerik.OpenAccess.Sdk.Design.Core.AddinDefs;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	/// <summary>
	/// Summary description for InterfaceReferenceFieldUserControl.
	/// </summary>
	internal class InterfaceReferenceFieldUserControl : UserControl
	{
		#region Component Designer generated code
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridImplementedClassColumn;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridIdValueColumn;
		private Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.DataGridBooleanColumn dataGridClickableBooleanColumn;
		private System.Windows.Forms.HelpProvider helpProvider1;

		#endregion
		/// <summary>
		/// private vars
		/// </summary>
		private VSMetadata metadata = null;
		private IMdField mdField = null;
		/// <summary>
		/// Taken from the field on each activation and shared with every BindToGrid row, so grid
		/// edits change this object directly.
		/// </summary>
		private IMdRelationalRef relationalRef=null;
		private GridBindingList bindingList = null;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// While true, the matching CheckedChanged handler ignores events. It is raised during
		/// activation and while a rejected change is reverted.
		/// </summary>
		private bool suppressFetchChangedEvent = false;
		private System.Windows.Forms.DataGrid dataGrid;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox CheckBoxCascadingDelete;
		private System.Windows.Forms.CheckBox CheckBoxDefaultFetchGroup;
		private bool suppressCheckChangedEvent = false;

		public InterfaceReferenceFieldUserControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// The table styles created by the designer are disposed and replaced in code between
			// BeginInit and EndInit, so the grid shows only the three columns built below.
			this.dataGrid.BeginInit();
			foreach(DataGridTableStyle style in this.dataGrid.TableStyles)
			{
				style.Dispose();
			}
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridImplementedClassColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridIdValueColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridClickableBooleanColumn = new Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.DataGridBooleanColumn(this.dataGrid);

			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			// Matches the GridBindingList type that DataBindToGrid assigns as DataSource, so this
			// style applies to the bound rows.
			this.dataGridTableStyle1.MappingName = "GridBindingList";
			// 
			// dataGridImplementedClassColumn
			// 
			this.dataGridImplementedClassColumn.Format = "";
			this.dataGridImplementedClassColumn.FormatInfo = null;
			this.dataGridImplementedClassColumn.HeaderText = "Implemented Class";
			// Each MappingName names a public property of BindToGrid: ImplementedClass, ValidClass
			// and IdValue.
			this.dataGridImplementedClassColumn.MappingName = "ImplementedClass";
			this.dataGridImplementedClassColumn.Width = 150;
			// 
			// dataGridClickableBooleanColumn
			// 
			this.dataGridClickableBooleanColumn.MappingName = "ValidClass";
			this.dataGridClickableBooleanColumn.HeaderText = "Valid Class";
			this.dataGridClickableBooleanColumn.Width = 75;
			this.dataGridClickableBooleanColumn.AllowNull = false;
			// 
			// dataGridIdValueColumn
			// 
			this.dataGridIdValueColumn.HeaderText = "ID Value";
			this.dataGridIdValueColumn.MappingName = "IdValue";
			this.dataGridIdValueColumn.Width = 75;
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.DataGrid = this.dataGrid;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																												  this.dataGridImplementedClassColumn,
																												  this.dataGridClickableBooleanColumn,
																												  this.dataGridIdValueColumn});
			this.dataGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																								 this.dataGridTableStyle1});

			this.dataGrid.EndInit();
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
			this.dataGrid = new System.Windows.Forms.DataGrid();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.CheckBoxCascadingDelete = new System.Windows.Forms.CheckBox();
			this.CheckBoxDefaultFetchGroup = new System.Windows.Forms.CheckBox();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGrid
			// 
			this.dataGrid.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.dataGrid.CaptionVisible = false;
			this.dataGrid.DataMember = "";
			this.dataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid.Location = new System.Drawing.Point(0, 64);
			this.dataGrid.Name = "dataGrid";
			this.dataGrid.Size = new System.Drawing.Size(353, 104);
			this.dataGrid.TabIndex = 1;
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.groupBox2.Controls.Add(this.CheckBoxCascadingDelete);
			this.groupBox2.Controls.Add(this.CheckBoxDefaultFetchGroup);
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(352, 56);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Field";
			// 
			// CheckBoxCascadingDelete
			// 
			this.CheckBoxCascadingDelete.Location = new System.Drawing.Point(12, 24);
			this.CheckBoxCascadingDelete.Name = "CheckBoxCascadingDelete";
			this.CheckBoxCascadingDelete.Size = new System.Drawing.Size(144, 24);
			this.CheckBoxCascadingDelete.TabIndex = 3;
			this.CheckBoxCascadingDelete.Text = "Cascading delete";
			// 
			// CheckBoxDefaultFetchGroup
			// 
			this.CheckBoxDefaultFetchGroup.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.CheckBoxDefaultFetchGroup.Location = new System.Drawing.Point(164, 24);
			this.CheckBoxDefaultFetchGroup.Name = "CheckBoxDefaultFetchGroup";
			this.CheckBoxDefaultFetchGroup.Size = new System.Drawing.Size(172, 24);
			this.CheckBoxDefaultFetchGroup.TabIndex = 2;
			this.CheckBoxDefaultFetchGroup.Text = "Default fetch group";
			// 
			// InterfaceReferenceFieldUserControl
			// 
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.dataGrid);
			this.Name = "InterfaceReferenceFieldUserControl";
			this.Size = new System.Drawing.Size(352, 168);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		public void ActivateUserControl (VSMetadata _metadata, IMdField _mdField)
		{
			metadata = _metadata;
			mdField = _mdField;
			relationalRef = mdField._getJdbcRef();

			// Both flags stay raised until binding finishes, so setting Checked in CreateControls
			// cannot call UpdateAttribute.
			suppressFetchChangedEvent = true;
			suppressCheckChangedEvent = true;
			DisposeControls();
			CreateControls();
			DataBindToGrid(metadata, mdField);
			suppressFetchChangedEvent = false;
			suppressCheckChangedEvent = false;
		}

		/// <summary>
		/// Removing a handler that was never added has no effect in C#. Calling this before
		/// CreateControls therefore keeps each handler attached once, however many activations
		/// occur.
		/// </summary>
		private void DisposeControls ()
		{
			CheckBoxCascadingDelete.CheckedChanged -= new System.EventHandler(this.CascadeDeleteChangedEvent);
			CheckBoxDefaultFetchGroup.CheckedChanged -= new System.EventHandler(this.defaultFetchGroupCheckBox_CheckedChanged);
		}

		/// <summary>
		/// Each box is filled from metadata before its handler is attached, so the initial value
		/// does not count as a user change. When mdField is null, the boxes are neither filled nor
		/// hooked.
		/// </summary>
		private void CreateControls()
		{
			if (mdField != null)
			{
				CheckBoxCascadingDelete.Checked = metadata.ReferenceType_IsCascadeDelete();
				CheckBoxCascadingDelete.CheckedChanged += new System.EventHandler(this.CascadeDeleteChangedEvent);
				CheckBoxDefaultFetchGroup.Checked = metadata.ReferenceType_IsInDefaultFetchGroup();
				CheckBoxDefaultFetchGroup.CheckedChanged += new System.EventHandler(this.defaultFetchGroupCheckBox_CheckedChanged);
			}
		}

		/// <summary>
		/// Builds a new list on every call by scanning all project classes and keeping those where
		/// isInterfaceImplemented holds for the field's declared type. For example, if three
		/// classes qualify, the grid shows three rows, each sharing relationalRef.
		/// </summary>
		private void DataBindToGrid (VSMetadata _metadata, IMdField _mdField)
		{
			bindingList = new GridBindingList();				
			IMdClass mdc = null; ;
			ArrayList list = new ArrayList();

			IEnumerator k = _metadata.MdProject.getAllClasses().GetEnumerator();
			while (k.MoveNext()) 
			{
				mdc = (IMdClass)k.Current;
				if (mdc.isInterfaceImplemented(_mdField.getField().getType()))
				{
					BindToGrid bg = new BindToGrid(mdc, relationalRef, _metadata);
					bindingList.Add(bg);
				}
			}
			
			dataGrid.DataSource = bindingList;
		}

		#region events and handling methods
		public void CascadeDeleteChangedEvent(object sender, System.EventArgs e)
		{
			if (suppressCheckChangedEvent == false)
			{
				try
				{
					bool newIsChecked = CheckBoxCascadingDelete.Checked;
					bool ok=false;
					AttributeCategory ac = AttributeCategory.ReferenceType_Cascade_Delete;
					// bool.ToString gives "True". Checking passes that value, and unchecking
					// passes null to UpdateAttribute.
					string param1 = newIsChecked.ToString();					
					if (newIsChecked)
						ok = metadata.UpdateAttribute(ac, param1);
					else
						ok = metadata.UpdateAttribute(ac, null);
				
					// The check box is flipped back under the suppress flag, so the revert does
					// not call UpdateAttribute again.
					if (ok==false)
					{
						suppressCheckChangedEvent = true;
						CheckBoxCascadingDelete.Checked = !newIsChecked;
						suppressCheckChangedEvent = false;
					}
				}
				catch (Exception ex)
				{
					// Exceptions are passed to ExceptionHelper instead of being thrown out of the
					// WinForms event.
					ExceptionHelper.HandleException(ex);
				}
			}				
		}	
	
		private void defaultFetchGroupCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (suppressFetchChangedEvent == false)
			{
				try
				{
					// Nothing is written unless the parent type is persistent.
					if (metadata.CheckParentTypeIsPersistent() == false)
						return;

					bool newIsChecked = CheckBoxDefaultFetchGroup.Checked;
					bool oldIsChecked = false;

					// oldIsChecked is always false, so needChange equals newIsChecked.
					bool needChange = !(newIsChecked == oldIsChecked);//if they are equal then we don't need to update the this.mdField

					AttributeCategory ac = AttributeCategory.ReferenceType_In_Default_FetchGroup;

					// Because needChange equals newIsChecked, checking sends "true" and unchecking
					// sends null. No path sends "false".
					string param1 =(needChange==false)?null:newIsChecked?"true":"false";
					bool ok = metadata.UpdateAttribute(ac, param1);

					if (ok==false)
					{
						suppressFetchChangedEvent = true;
						CheckBoxDefaultFetchGroup.Checked = !newIsChecked;
						suppressFetchChangedEvent = false;
					}
				}
				catch (Exception ex)
				{
					ExceptionHelper.HandleException(ex);
				}

			}
		}
		#endregion

		public HelpProvider GetHelpProvider()
		{
			return this.helpProvider1;
		}

	}

	/// <summary>
	/// One grid row per implementing class. Its setters write straight into the shared relational
	/// reference and then save the whole project, so every cell edit is saved immediately.
	/// </summary>
	internal class BindToGrid
		{
			private IMdRelationalRef relationalRef;
			public IMdClass mdClass;
			private VSMetadata metadata;
		
			public BindToGrid (IMdClass _mdClass, IMdRelationalRef relationalRef, VSMetadata _metadata)
			{
				mdClass = _mdClass;
				this.relationalRef = relationalRef;
				this.metadata = _metadata;
			}

			public string ImplementedClass
			{
				get	
				{
					return mdClass.getName(); 
				}
			}

			/// <summary>
			/// The getter asks the relational reference whether the class is valid. Setting true
			/// adds the class and setting false removes it.
			/// </summary>
			public bool ValidClass
			{
				get	
				{ 
					return relationalRef._isValidClass(mdClass); 
				}
				set	
				{
					if (value)
						relationalRef._addValidClass(mdClass);
					else
						relationalRef._removeValidClass(mdClass);

					//save metadata settings to md
					MdProjectHelper.SaveMdProject(metadata);
				}
			}

			public string IdValue
			{
				get
				{
					// If no id value exists for the class, the cell shows an empty string.
					IMdValue mdValue = relationalRef._getValidClassId(mdClass);
					if (mdValue != null)
					{
						return mdValue.getText();
					}
					return "";
				}
				set
				{
					// Gets the class's current value object, sets its text, stores it back on the
					// relational reference, and then saves.
					IMdValue mdValue = relationalRef._getValidClassId(mdClass);
					mdValue.setText(value);
					relationalRef._setValidClassId(mdClass, mdValue);

					//save metadata settings to md
					MdProjectHelper.SaveMdProject(metadata);
				}
			}
		}
}
