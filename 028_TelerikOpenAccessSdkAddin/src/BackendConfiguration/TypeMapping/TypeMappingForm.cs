/*
 * Shows a modal dialog whose grid edits, in place, the type mapping entries passed in as an
 * ArrayList. The constructor binds the list to the grid, then builds one table style whose columns
 * bind by name to properties of each entry. A flag picks one of two layouts: one has a read-only
 * CLR Type column and an ADO Type drop-down, the other has only a read-only ADO Type text column.
 * OK and Cancel close the dialog with the matching DialogResult for the caller to read.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Design.Helper;

namespace Telerik.OpenAccess.Sdk.Addin.BackendConfiguration.TypeMapping
{
	class TypeMappingForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.DataGrid dataGridTypeMapping;
		private DataGridComboBoxColumn dataGridComboBoxColumnLength;
		private DataGridComboBoxColumn dataGridComboBoxColumnScale;
		private DataGridComboBoxColumn dataGridComboBoxColumnNulls;
		private System.Windows.Forms.DataGridBoolColumn dataGridBoolColumnEqualityTest;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnConverterFactory;
		private System.ComponentModel.Container components;
		/// <summary>
		/// Typed as the text box base class so it can hold either a drop-down column (CLR layout)
		/// or a plain read-only text column (ADO layout); the drop-down needs the cast before Init
		/// is called.
		/// </summary>
		private System.Windows.Forms.DataGridTextBoxColumn dataGridComboBoxColumnADO;
		private DataGridComboBoxColumn dataGridComboBoxColumnSQL;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnCLR;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.HelpProvider helpProvider1;
		/// <summary>
		/// Set once by the constructor; true selects the CLR layout with the extra CLR Type column.
		/// </summary>
		bool isCLRMapping = false;

		public TypeMappingForm(ArrayList _mappings, bool _isCLRMapping)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Icon = Telerik.OpenAccess.Sdk.Design.Images.ProductImages.Icon;
			helpProvider1.HelpNamespace = "http://help.example/orm/backend-config.html";
			// Layout is suspended while scaling is switched to DPI mode with a 96 dpi baseline,
			// after InitializeComponent has set AutoScaleBaseSize.
			SuspendLayout();
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			ResumeLayout(false);

			// Binding the list itself means grid edits are written straight into the entry
			// objects; the form hands nothing else back.
			dataGridTypeMapping.DataSource = _mappings;
			isCLRMapping = _isCLRMapping;

			// set column style of first table style
			dataGridComboBoxColumnADO = new DataGridComboBoxColumn();
			dataGridComboBoxColumnSQL = new DataGridComboBoxColumn();
			dataGridComboBoxColumnLength = new DataGridComboBoxColumn();
			dataGridComboBoxColumnScale = new DataGridComboBoxColumn();
			dataGridComboBoxColumnNulls = new DataGridComboBoxColumn();
			dataGridBoolColumnEqualityTest = new System.Windows.Forms.DataGridBoolColumn();
			dataGridTextBoxColumnConverterFactory = new System.Windows.Forms.DataGridTextBoxColumn();

			// set first datagrid table style
			System.Windows.Forms.DataGridTableStyle _tableStyleMapping = new System.Windows.Forms.DataGridTableStyle();
			// The grid applies a table style only when its MappingName matches the bound list's
			// type name, so this must stay "ArrayList" while the data source is an ArrayList.
			_tableStyleMapping.MappingName = "ArrayList";
			_tableStyleMapping.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			_tableStyleMapping.HeaderFont = dataGridTypeMapping.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			
			dataGridComboBoxColumnSQL.HeaderText = "SQL Type";
			// Each MappingName must equal a property name on the list entries, or the grid does
			// not show that column.
			dataGridComboBoxColumnSQL.MappingName = "SQLType";
			dataGridComboBoxColumnSQL.Width = 120;
			dataGridComboBoxColumnLength.Format = "";
			dataGridComboBoxColumnLength.FormatInfo = null;
			dataGridComboBoxColumnLength.HeaderText = "Length";
			dataGridComboBoxColumnLength.MappingName = "Length";
			dataGridComboBoxColumnLength.Width = 75;
			// DropDown is the combo style that allows typing as well as picking; Nulls below uses
			// DropDownList, which restricts input to listed items.
			dataGridComboBoxColumnLength.Init(ComboBoxStyle.DropDown);
 
			dataGridComboBoxColumnScale.Format = "";
			dataGridComboBoxColumnScale.FormatInfo = null;
			dataGridComboBoxColumnScale.HeaderText = "Scale";
			dataGridComboBoxColumnScale.MappingName = "Scale";
			dataGridComboBoxColumnScale.Width = 75;
			dataGridComboBoxColumnScale.Init(ComboBoxStyle.DropDown);
			
			dataGridComboBoxColumnNulls.HeaderText = "Nulls";
			dataGridComboBoxColumnNulls.MappingName = "Nulls";
			dataGridComboBoxColumnNulls.Width = 75;
			dataGridComboBoxColumnNulls.Init(ComboBoxStyle.DropDownList);
			
			// With AllowNull false the check box has two states, so each row shows true or false
			// and never an indeterminate value.
			dataGridBoolColumnEqualityTest.AllowNull = false;
			dataGridBoolColumnEqualityTest.FalseValue = false;
			dataGridBoolColumnEqualityTest.HeaderText = "Equality Test";
			dataGridBoolColumnEqualityTest.MappingName = "EqualityTest";
			dataGridBoolColumnEqualityTest.TrueValue = true;
			dataGridBoolColumnEqualityTest.Width = 75;
			dataGridTextBoxColumnConverterFactory.Format = "";
			dataGridTextBoxColumnConverterFactory.FormatInfo = null;
			dataGridTextBoxColumnConverterFactory.HeaderText = "Converter Factory";
			dataGridTextBoxColumnConverterFactory.MappingName = "ConverterFactory";
			dataGridTextBoxColumnConverterFactory.Width = 150;

			// Column order follows the Add calls: CLR Type first when present, then ADO Type, then
			// SQL Type through Converter Factory.
			if (isCLRMapping)
			{
				dataGridTextBoxColumnCLR = new System.Windows.Forms.DataGridTextBoxColumn();
				dataGridTextBoxColumnCLR.HeaderText = "CLR Type";
				dataGridTextBoxColumnCLR.MappingName = "CLRType";
				dataGridTextBoxColumnCLR.Width = 200;
				dataGridTextBoxColumnCLR.ReadOnly = true;	//CLR types are a project issue, not an issue for backend config
				dataGridComboBoxColumnADO = new DataGridComboBoxColumn();
				dataGridComboBoxColumnADO.MappingName = "ADOType";
				((DataGridComboBoxColumn)dataGridComboBoxColumnADO).Init(ComboBoxStyle.DropDownList);
				
				//***** add the dataGridTextBoxColumnCLR to table style
				_tableStyleMapping.GridColumnStyles.Add(dataGridTextBoxColumnCLR);
			}
			else
			{
				// In the ADO layout the ADO type is shown as read-only text through ADOTypeString,
				// not as a drop-down.
				dataGridComboBoxColumnADO = new DataGridTextBoxColumn();
				dataGridComboBoxColumnADO.MappingName = "ADOTypeString";
				dataGridComboBoxColumnADO.ReadOnly = true;	//No editing of ADO type available
			}
			dataGridComboBoxColumnADO.HeaderText = "ADO Type";
			dataGridComboBoxColumnADO.Width = 120;
			
			//***** add the dataGridComboBoxColumnADO to table style
			_tableStyleMapping.GridColumnStyles.Add(dataGridComboBoxColumnADO);

			//***** add the rest of columns to table style
			_tableStyleMapping.GridColumnStyles.AddRange(
				new System.Windows.Forms.DataGridColumnStyle[] {
							dataGridComboBoxColumnSQL,
							dataGridComboBoxColumnLength,
							dataGridComboBoxColumnScale,
							dataGridComboBoxColumnNulls,
							dataGridBoolColumnEqualityTest,
							dataGridTextBoxColumnConverterFactory});

			//Add this table style to datagrid.
			dataGridTypeMapping.TableStyles.Clear();
			// TableStyles was cleared just before this, so this is the grid's only style and the
			// layout chosen above is the one shown.
			dataGridTypeMapping.TableStyles.Add(_tableStyleMapping);
			
			dataGridComboBoxColumnSQL.Init(ComboBoxStyle.DropDown);
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dataGridTypeMapping = new System.Windows.Forms.DataGrid();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();

			this.buttonHelp = new System.Windows.Forms.Button();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.dataGridTypeMapping)).BeginInit();
			this.SuspendLayout();
			this.dataGridTypeMapping.AllowNavigation = false;
			this.dataGridTypeMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridTypeMapping.CaptionBackColor = System.Drawing.Color.LightSteelBlue;
			this.dataGridTypeMapping.CaptionVisible = false;
			this.dataGridTypeMapping.DataMember = "";
			this.dataGridTypeMapping.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTypeMapping.Location = new System.Drawing.Point(16, 8);
			this.dataGridTypeMapping.Name = "dataGridTypeMapping";
			this.dataGridTypeMapping.Size = new System.Drawing.Size(768, 304);
			this.dataGridTypeMapping.TabIndex = 0;
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Location = new System.Drawing.Point(536, 328);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 1;
			this.buttonOk.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(620, 328);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonHelp.Location = new System.Drawing.Point(704, 328);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 3;
			this.buttonHelp.Text = "Help";
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// TypeMappingForm
			// 
			this.AcceptButton = this.buttonOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(800, 365);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.dataGridTypeMapping);
			helpProvider1.SetHelpKeyword(this, "typemapping");
			helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TypeMappingForm";
			helpProvider1.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Type Mapping";
			((System.ComponentModel.ISupportInitialize)(this.dataGridTypeMapping)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			// Uses the same help source and keyword that the help provider uses for F1 on the
			// form.
			Help.ShowHelp(this, helpProvider1.HelpNamespace, "typemapping");
		}
	}
}
