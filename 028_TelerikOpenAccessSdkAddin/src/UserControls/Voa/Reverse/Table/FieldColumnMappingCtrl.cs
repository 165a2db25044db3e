/*
 * Shows and edits how one generated field maps to table columns. A grid pairs a read-only field
 * column with a combo column of candidate columns, and two read-only panes below show generated
 * code. CreateControls resolves the mapping field through Helper and binds its mapping list to the
 * grid. It refills the combo pick list, puts the owner class's version of the field in the left
 * pane, and puts the inverse link-table field in the right pane for some action and relation
 * combinations. The resolved field is kept so the Resize handler can place the splitter. Any
 * failure is written in red into the left pane, and the right pane is hidden.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;

using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table
{
	internal class FieldColumnMappingCtrl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.DataGrid dataGridMapping;
		private System.Windows.Forms.RichTextBox fieldCodeRichTextBox1;
		private System.Windows.Forms.RichTextBox fieldCodeRichTextBox2;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ComboBox columnComboBox;
		private System.Windows.Forms.DataGridTextBoxColumn cField;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.ToolTip toolTip1;
		private GroupBox groupBox2;
		private DataGridComboBoxColumn cColumn;
		private GenField genField = null;
		
		public FieldColumnMappingCtrl()
		{
			InitializeComponent();
			
			DataGridTableStyle leftGridStyle = new DataGridTableStyle();
			// The style is matched to the bound list by its type name, so these column styles take
			// effect only when the grid's data source is an ArrayList.
			leftGridStyle.MappingName = "ArrayList";

			cField = new DataGridTextBoxColumn();           
			cField.MappingName = "Field";
			cField.HeaderText = "Field";
			cField.ReadOnly = true;
			cField.Width = 130;

            
			cColumn = new DataGridComboBoxColumn();		
			cColumn.MappingName = "Column";
			cColumn.HeaderText = "Column";
			cColumn.Width = 130;

			// Keeps the column's embedded combo box so CreateControls can replace its items for
			// each field without rebuilding the table style.
			columnComboBox = cColumn.ComboBox;

		
			leftGridStyle.GridColumnStyles.Add(cField);
			leftGridStyle.GridColumnStyles.Add(cColumn);

			dataGridMapping.TableStyles.Clear();
			dataGridMapping.TableStyles.Add(leftGridStyle);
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
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.dataGridMapping = new System.Windows.Forms.DataGrid();
            this.fieldCodeRichTextBox1 = new System.Windows.Forms.RichTextBox();
            this.fieldCodeRichTextBox2 = new System.Windows.Forms.RichTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridMapping)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridMapping
            // 
            this.dataGridMapping.AllowNavigation = false;
            this.dataGridMapping.AllowSorting = false;
            this.dataGridMapping.CaptionVisible = false;
            this.dataGridMapping.DataMember = "";
            this.dataGridMapping.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridMapping.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.helpProvider1.SetHelpKeyword(this.dataGridMapping, "FieldToColumnMapping");
            this.helpProvider1.SetHelpNavigator(this.dataGridMapping, System.Windows.Forms.HelpNavigator.Topic);
            this.dataGridMapping.Location = new System.Drawing.Point(3, 16);
            this.dataGridMapping.Name = "dataGridMapping";
            this.dataGridMapping.PreferredColumnWidth = 200;
            this.dataGridMapping.RowHeadersVisible = false;
            this.helpProvider1.SetShowHelp(this.dataGridMapping, true);
            this.dataGridMapping.Size = new System.Drawing.Size(482, 133);
            this.dataGridMapping.TabIndex = 16;
            // 
            // fieldCodeRichTextBox1
            // 
            this.fieldCodeRichTextBox1.AcceptsTab = true;
            this.fieldCodeRichTextBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.helpProvider1.SetHelpKeyword(this.fieldCodeRichTextBox1, "SourceCode");
            this.helpProvider1.SetHelpNavigator(this.fieldCodeRichTextBox1, System.Windows.Forms.HelpNavigator.Topic);
            this.fieldCodeRichTextBox1.Location = new System.Drawing.Point(3, 16);
            this.fieldCodeRichTextBox1.Name = "fieldCodeRichTextBox1";
            this.fieldCodeRichTextBox1.ReadOnly = true;
            this.helpProvider1.SetShowHelp(this.fieldCodeRichTextBox1, true);
            this.fieldCodeRichTextBox1.Size = new System.Drawing.Size(237, 221);
            this.fieldCodeRichTextBox1.TabIndex = 4;
            this.fieldCodeRichTextBox1.Text = "fieldCodeRichTextBox1";
            this.fieldCodeRichTextBox1.WordWrap = false;
            // 
            // fieldCodeRichTextBox2
            // 
            this.fieldCodeRichTextBox2.AcceptsTab = true;
            this.fieldCodeRichTextBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpProvider1.SetHelpKeyword(this.fieldCodeRichTextBox2, "SourceCode");
            this.helpProvider1.SetHelpNavigator(this.fieldCodeRichTextBox2, System.Windows.Forms.HelpNavigator.TableOfContents);
            this.fieldCodeRichTextBox2.Location = new System.Drawing.Point(240, 16);
            this.fieldCodeRichTextBox2.Name = "fieldCodeRichTextBox2";
            this.fieldCodeRichTextBox2.ReadOnly = true;
            this.helpProvider1.SetShowHelp(this.fieldCodeRichTextBox2, true);
            this.fieldCodeRichTextBox2.Size = new System.Drawing.Size(301, 221);
            this.fieldCodeRichTextBox2.TabIndex = 4;
            this.fieldCodeRichTextBox2.Text = "fieldCodeRichTextBox2";
            this.fieldCodeRichTextBox2.WordWrap = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.splitter1);
            this.groupBox1.Controls.Add(this.fieldCodeRichTextBox2);
            this.groupBox1.Controls.Add(this.fieldCodeRichTextBox1);
            this.groupBox1.Location = new System.Drawing.Point(0, 152);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(544, 240);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Source Code and Mapping Fragments for the Field (and opposite Field):";
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(240, 16);
            this.splitter1.MinExtra = 0;
            this.splitter1.MinSize = 0;
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 221);
            this.splitter1.TabIndex = 19;
            this.splitter1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox2.Controls.Add(this.dataGridMapping);
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(488, 152);
            this.groupBox2.TabIndex = 20;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Field to Column Mapping:";
            // 
            // FieldColumnMappingCtrl
            // 
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "FieldColumnMappingCtrl";
            this.Size = new System.Drawing.Size(488, 384);
            this.Resize += new System.EventHandler(this.FieldColumnMappingCtrl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridMapping)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		
		private void DisposeControls()
		{
		}

		/// <summary>
		/// Write-only; the help keywords set on the grid and text boxes are resolved against this
		/// namespace when help is requested.
		/// </summary>
		public string HelpNamespace {
			set { helpProvider1.HelpNamespace = value; }
		}

		/// <summary>
		/// Rebuilds the whole view for the given field; a null field leaves both panes cleared and
		/// the grid and pick list unchanged.
		/// </summary>
		internal void CreateControls(GenField _genField)
		{
			try 
			{
				DisposeControls();
				fieldCodeRichTextBox1.Clear();
				fieldCodeRichTextBox2.Clear();
				// The error path hides the second pane, so each call shows it again before
				// refilling.
				fieldCodeRichTextBox2.Visible = true;
				
				if (_genField != null)
				{
					// Restores the two-pane layout, because an earlier call or the error path may
					// have docked the left pane to Fill.
					fieldCodeRichTextBox1.Dock = DockStyle.Left;

					// The stored field is the resolved mapping field, not the argument, and the
					// Resize handler reads its action later.
					this.genField = Helper.GetMappingField(_genField);
					IList fieldColumnMapping = Helper.GetFieldColumnMapping(genField);


					columnComboBox.Items.Clear();
					// The leading empty entry lets a field be left without any column.
					columnComboBox.Items.Add("");
					columnComboBox.Items.AddRange(Helper.GetColumnPickList(fieldColumnMapping));
					dataGridMapping.DataSource = fieldColumnMapping;
					GenClass genClass = Helper.GetOwnerClass(genField);
					if (genClass != null)
					{
						GenField f = Helper.GetField(genClass, genField.getName());
						if (f != null)
						{
							fieldCodeRichTextBox1.Text = Helper.GetFieldCode(f, ReverseMainCtrl.PrintMeta);	
						}
						else
						{
							// No text is set in this case, so the left pane stays empty unless
							// Helper.Error throws into the catch below.
							Helper.Error("No owner field found for field",genField);
						}
					}
					else
					{
						fieldCodeRichTextBox1.Text = "";
					}

					// The inverse field is shown only for action code 4 with many-to-many creation
					// or action code 2 with one-to-many creation; every other case docks the left
					// pane to Fill and copies its text into the right pane.
					if (genField.getAction() == 4
						&& genField.isCreateMany2Many())
					{
						if (Helper.GetLinkTableInverseField(genField) != null)
						{
							fieldCodeRichTextBox2.Text = Helper.GetFieldCode(Helper.GetLinkTableInverseField(genField), ReverseMainCtrl.PrintMeta);
						}
						else
						{
							fieldCodeRichTextBox2.Text = "";
						}
					}
					else if (genField.getAction() == 2
						  && genField.isCreateOne2Many())
					{
						if (Helper.GetLinkTableInverseField(genField) != null)
						{
							fieldCodeRichTextBox2.Text = Helper.GetFieldCode(Helper.GetLinkTableInverseField(genField), ReverseMainCtrl.PrintMeta);
						}
						else
						{
							fieldCodeRichTextBox2.Text = "";
						}
					}
					else
					{
						fieldCodeRichTextBox1.Dock = DockStyle.Fill;
						fieldCodeRichTextBox2.Text = fieldCodeRichTextBox1.Text;
					}
				}				
			}
			catch (Exception e) 
			{
				// If the message starts with the prefix below, the text between the prefix and
				// "for:" is taken as the directory and rewrapped as a template-not-found
				// AddinException with its suggested fix.
				string text = e.Message;
				string separator0 = "for:";
				int i = text.IndexOf(separator0);

                string separator1 = "No '.vm' files found in";
                int k = text.IndexOf(separator1);
                if (k == 0)
				{
                    string directory = text.Substring(k + separator1.Length, i - separator1.Length);
					if (k == 0)
					{
						AddinException ex = new AddinException(e);
						ex.Add(AddinException.ErrorCode.ErrorTemplateFileNotFound, directory);
						text = ex.Message.ToString() + "\n" + ex.SuggestedFix;
					}
				}


				// The error is inserted at the current selection in red, with the left pane
				// filling the group box.
				fieldCodeRichTextBox2.Visible = false;
				fieldCodeRichTextBox1.Dock = DockStyle.Fill;
				fieldCodeRichTextBox1.SelectionColor = Color.Red;
				fieldCodeRichTextBox1.SelectedText = text;
			}
		}

		private void FieldColumnMappingCtrl_Resize(object sender, System.EventArgs e)
		{
			// For action code 6 the splitter sits 24 pixels from the right edge, otherwise at half
			// the width; a width of 488 gives 464 or 244.
			if (genField != null && genField.getAction() == 6)
			{
				this.splitter1.SplitPosition = this.Size.Width - 24;
			}
			else
			{
				this.splitter1.SplitPosition = this.Size.Width / 2;
			}
		}
	}
}
