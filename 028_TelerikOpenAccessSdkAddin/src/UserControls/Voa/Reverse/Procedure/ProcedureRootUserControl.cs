/*
 * Displays the stored procedures under a ProcedureRootNode in an editable grid with Generate,
 * Name, Method name and Result columns. CreateControls must be called after construction to bind
 * the node's children and to fill the Result drop-down with "object[]" and the full name of every
 * generated class.
 */
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
 
using System.ComponentModel;
using System.Windows.Forms;
 
using TeldaTor.DataObjects.tools.workbench.classgeneration;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree.procedure;
 
using Telerik.OpenAccess.Sdk.Design.UIBinding;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Procedure
{
	internal class ProcedureRootUserControl : System.Windows.Forms.UserControl
	{
		private Telerik.OpenAccess.Sdk.Design.UIBinding.GridBindingList procedureList; 
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBoxProcedures;
		private System.Windows.Forms.DataGridView dataGridViewProcedures;
		private System.Windows.Forms.BindingSource bindingSourceProcedures;
		private System.Windows.Forms.DataGridViewCheckBoxColumn generateDataGridViewCheckBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn methodNameDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewComboBoxColumn resultDataGridViewComboBoxColumn;
 
		public ProcedureRootUserControl()
		{
			InitializeComponent();
		}

		public void CreateControls(ProcedureRootNode procedureRootNode)
		{
			// Replaces the design-time binding to the ProcedureNode type. The columns bind to its
			// property names Generate, Name, MethodName and Result.
			procedureList = new GridBindingList(procedureRootNode.children());
			
			this.bindingSourceProcedures.DataSource = procedureList;

			ArrayList items = new ArrayList();
			items.Add("object[]");
			foreach (GenClass type in procedureRootNode.Model.getTableRootNode().getAllClasses())
			{
				items.Add(type.getFullName());
			}

			// Each Result cell value must match one of these strings. A value that does not match
			// raises the grid's DataError event.
			resultDataGridViewComboBoxColumn.DataSource = items;
		}

 
		/// <summary>
		/// Attaching any handler stops the grid from showing its default error dialog, so such
		/// errors produce no message.
		/// </summary>
		private void dataGridViewProcedures_DataError(object sender, System.Windows.Forms.DataGridViewDataErrorEventArgs e)
		{
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		 
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.groupBoxProcedures = new System.Windows.Forms.GroupBox();
			this.dataGridViewProcedures = new System.Windows.Forms.DataGridView();
			this.bindingSourceProcedures = new System.Windows.Forms.BindingSource(this.components);
			this.generateDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.methodNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.resultDataGridViewComboBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.groupBoxProcedures.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewProcedures)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceProcedures)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxProcedures
			// 
			this.groupBoxProcedures.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxProcedures.Controls.Add(this.dataGridViewProcedures);
			this.groupBoxProcedures.Location = new System.Drawing.Point(0, 3);
			this.groupBoxProcedures.Name = "groupBoxProcedures";
			this.groupBoxProcedures.Size = new System.Drawing.Size(672, 310);
			this.groupBoxProcedures.TabIndex = 0;
			this.groupBoxProcedures.TabStop = false;
			this.groupBoxProcedures.Text = "Stored Procedures";
			// 
			// dataGridViewProcedures
			// 
			this.dataGridViewProcedures.AllowUserToAddRows = false;
			this.dataGridViewProcedures.AllowUserToDeleteRows = false;
			this.dataGridViewProcedures.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridViewProcedures.AutoGenerateColumns = false;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewProcedures.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridViewProcedures.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.generateDataGridViewCheckBoxColumn,
            this.nameDataGridViewTextBoxColumn,
            this.methodNameDataGridViewTextBoxColumn,
            this.resultDataGridViewComboBoxColumn});
			this.dataGridViewProcedures.DataSource = this.bindingSourceProcedures;
			this.dataGridViewProcedures.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.dataGridViewProcedures.Location = new System.Drawing.Point(16, 19);
			this.dataGridViewProcedures.Name = "dataGridViewProcedures";
			this.dataGridViewProcedures.Size = new System.Drawing.Size(650, 285);
			this.dataGridViewProcedures.TabIndex = 0;
			this.dataGridViewProcedures.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewProcedures_DataError);
			// 
			// bindingSourceProcedures
			// 
			this.bindingSourceProcedures.AllowNew = false;
			this.bindingSourceProcedures.DataSource = typeof(TeldaTor.DataObjects.tools.workbench.classgeneration.tree.procedure.ProcedureNode);
			// 
			// generateDataGridViewCheckBoxColumn
			// 
			this.generateDataGridViewCheckBoxColumn.DataPropertyName = "Generate";
			this.generateDataGridViewCheckBoxColumn.HeaderText = "Generate";
			this.generateDataGridViewCheckBoxColumn.Name = "generateDataGridViewCheckBoxColumn";
			this.generateDataGridViewCheckBoxColumn.Width = 65;
			// 
			// nameDataGridViewTextBoxColumn
			// 
			this.nameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
			this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
			this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
			this.nameDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// methodNameDataGridViewTextBoxColumn
			// 
			this.methodNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.methodNameDataGridViewTextBoxColumn.DataPropertyName = "MethodName";
			this.methodNameDataGridViewTextBoxColumn.FillWeight = 150F;
			this.methodNameDataGridViewTextBoxColumn.HeaderText = "Method name";
			this.methodNameDataGridViewTextBoxColumn.Name = "methodNameDataGridViewTextBoxColumn";
			// 
			// resultDataGridViewComboBoxColumn
			// 
			this.resultDataGridViewComboBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.resultDataGridViewComboBoxColumn.DataPropertyName = "Result";
			this.resultDataGridViewComboBoxColumn.DropDownWidth = 300;
			this.resultDataGridViewComboBoxColumn.FillWeight = 300F;
			this.resultDataGridViewComboBoxColumn.HeaderText = "Result";
			this.resultDataGridViewComboBoxColumn.Name = "resultDataGridViewComboBoxColumn";
			this.resultDataGridViewComboBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.resultDataGridViewComboBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// ProcedureRootUserControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBoxProcedures);
			this.Name = "ProcedureRootUserControl";
			this.Size = new System.Drawing.Size(675, 316);
			this.groupBoxProcedures.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewProcedures)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceProcedures)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
