/*
 * A WinForms control that edits how one reverse-engineered table node (TreeLevel2) is mapped:
 * ignored, as a class, as a collection join table or as a map join table. CreateControls reads the
 * node's action code, checks the matching radio button and puts the matching editor, or a
 * locked-code view, into the lower group box. Each editor is created once and reused for later
 * nodes. The radio handlers write the chosen code back through SetType and then rebuild through
 * CreateControls, so the node holds the state. The executeCheckChanged flag stops all handlers
 * while CreateControls sets buttons itself. The stored-procedure checkbox sets up or resets the
 * node's procedure mapping and shows the upper split panel only while checked.
 */
using System;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table.Procedures;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table
{
	/// <summary>
	/// Keeps one instance of each editor and one locked view; they are created on first need and
	/// kept in fields for reuse.
	/// </summary>
	internal class TableCtrl : UserControl
	{
		private System.Windows.Forms.Label labelTableName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton radioButtonIgnore;
		private System.Windows.Forms.RadioButton radioButtonClass;
		private Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table.TableClassCtrl tableClassCtrl;
		private Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table.TableCollectionCtrl tableCollectionCtrl;
		private Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table.TableMapCtrl tableMapCtrl;
		private Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table.LockedCodeCtrl lockedCodeCtrl;
		private GroupBox groupBox1;
		private RadioButton radioButtonCollection;
		private RadioButton radioButtonMap;
		private ReverseProperties properties;
		private HelpProvider helpProvider1;
		private ToolTip toolTip1;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set only by CreateControls from a non-null argument; every handler reads it and passes
		/// it back into CreateControls.
		/// </summary>
		private TreeLevel2 treeLevel2;
		/// <summary>
		/// Receives the help namespace chosen for the current kind, so the host's help follows this
		/// control.
		/// </summary>
		private ReverseMainCtrl mainForm;
		private SplitContainer splitContainer1;
		private CheckBox checkBoxUseSp;
		private GroupBox groupBoxProcedureMapping;
		private TableProceduresUserControl tableProceduresUserControl;
		// indicate if executing checked change should proceed (needed especially for intializer)
		private bool executeCheckChanged = true;
		public TableCtrl(ReverseMainCtrl mainForm)
		{
			this.mainForm = mainForm;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns the tooltip, so disposing it releases the tooltip registrations too.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				DisposeControls();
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
            this.labelTableName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.radioButtonIgnore = new System.Windows.Forms.RadioButton();
            this.radioButtonClass = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonCollection = new System.Windows.Forms.RadioButton();
            this.radioButtonMap = new System.Windows.Forms.RadioButton();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBoxProcedureMapping = new System.Windows.Forms.GroupBox();
            this.checkBoxUseSp = new System.Windows.Forms.CheckBox();
            this.tableProceduresUserControl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table.Procedures.TableProceduresUserControl();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBoxProcedureMapping.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTableName
            // 
            this.labelTableName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTableName.Location = new System.Drawing.Point(72, 8);
            this.labelTableName.Name = "labelTableName";
            this.labelTableName.Size = new System.Drawing.Size(555, 23);
            this.labelTableName.TabIndex = 0;
            this.labelTableName.Text = "labelTableName";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "Table:";
            // 
            // radioButtonIgnore
            // 
            this.helpProvider1.SetHelpKeyword(this.radioButtonIgnore, "Kind");
            this.helpProvider1.SetHelpNavigator(this.radioButtonIgnore, System.Windows.Forms.HelpNavigator.Topic);
            this.radioButtonIgnore.Location = new System.Drawing.Point(8, 32);
            this.radioButtonIgnore.Name = "radioButtonIgnore";
            this.helpProvider1.SetShowHelp(this.radioButtonIgnore, true);
            this.radioButtonIgnore.Size = new System.Drawing.Size(104, 24);
            this.radioButtonIgnore.TabIndex = 2;
            this.radioButtonIgnore.Text = "Ignore";
            this.toolTip1.SetToolTip(this.radioButtonIgnore, "Ignore this table");
            this.radioButtonIgnore.CheckedChanged += new System.EventHandler(this.radioButtonIgnore_CheckedChanged);
            // 
            // radioButtonClass
            // 
            this.radioButtonClass.Checked = true;
            this.helpProvider1.SetHelpKeyword(this.radioButtonClass, "Kind");
            this.helpProvider1.SetHelpNavigator(this.radioButtonClass, System.Windows.Forms.HelpNavigator.Topic);
            this.radioButtonClass.Location = new System.Drawing.Point(96, 32);
            this.radioButtonClass.Name = "radioButtonClass";
            this.helpProvider1.SetShowHelp(this.radioButtonClass, true);
            this.radioButtonClass.Size = new System.Drawing.Size(104, 24);
            this.radioButtonClass.TabIndex = 3;
            this.radioButtonClass.TabStop = true;
            this.radioButtonClass.Text = "Class";
            this.toolTip1.SetToolTip(this.radioButtonClass, "Map this table to a class");
            this.radioButtonClass.CheckedChanged += new System.EventHandler(this.radioButtonClass_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(628, 171);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            //
            // radioButtonCollection
            //
            this.helpProvider1.SetHelpKeyword(this.radioButtonCollection, "Kind");
            this.helpProvider1.SetHelpNavigator(this.radioButtonCollection, System.Windows.Forms.HelpNavigator.Topic);
            this.radioButtonCollection.Location = new System.Drawing.Point(184, 32);
            this.radioButtonCollection.Name = "radioButtonCollection";
            this.helpProvider1.SetShowHelp(this.radioButtonCollection, true);
            this.radioButtonCollection.Size = new System.Drawing.Size(104, 24);
            this.radioButtonCollection.TabIndex = 5;
            this.radioButtonCollection.Text = "Collection";
            this.toolTip1.SetToolTip(this.radioButtonCollection, "This is a join table for a collection");
            this.radioButtonCollection.CheckedChanged += new System.EventHandler(this.radioButtonCollection_CheckedChanged);

            //
            // radioButtonMap
            //
            this.helpProvider1.SetHelpKeyword(this.radioButtonMap, "Kind");
            this.helpProvider1.SetHelpNavigator(this.radioButtonMap, System.Windows.Forms.HelpNavigator.Topic);
            this.radioButtonMap.Location = new System.Drawing.Point(272, 32);
            this.radioButtonMap.Name = "radioButtonMap";
            this.helpProvider1.SetShowHelp(this.radioButtonMap, true);
            this.radioButtonMap.Size = new System.Drawing.Size(104, 24);
            this.radioButtonMap.TabIndex = 6;
            this.radioButtonMap.Text = "Map";
            this.toolTip1.SetToolTip(this.radioButtonMap, "This is a join table for a map");
            this.radioButtonMap.CheckedChanged += new System.EventHandler(this.radioButtonMap_CheckedChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(8, 62);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupBoxProcedureMapping);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBox1);
            this.splitContainer1.Size = new System.Drawing.Size(628, 357);
            this.splitContainer1.SplitterDistance = 182;
            this.splitContainer1.TabIndex = 8;
            // 
            // groupBoxProcedureMapping
            // 
            this.groupBoxProcedureMapping.Controls.Add(this.tableProceduresUserControl);
            this.groupBoxProcedureMapping.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxProcedureMapping.Location = new System.Drawing.Point(0, 0);
            this.groupBoxProcedureMapping.Name = "groupBoxProcedureMapping";
            this.groupBoxProcedureMapping.Size = new System.Drawing.Size(628, 182);
            this.groupBoxProcedureMapping.TabIndex = 0;
            this.groupBoxProcedureMapping.TabStop = false;
            this.groupBoxProcedureMapping.Text = "Stored Procedure Mapping";
            // 
            // checkBoxUseSp
            // 
            this.checkBoxUseSp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxUseSp.AutoSize = true;
            this.checkBoxUseSp.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxUseSp.Location = new System.Drawing.Point(494, 37);
            this.checkBoxUseSp.Name = "checkBoxUseSp";
            this.checkBoxUseSp.Size = new System.Drawing.Size(136, 17);
            this.checkBoxUseSp.TabIndex = 9;
            this.checkBoxUseSp.Text = "Use Stored Procedures";
            this.checkBoxUseSp.UseVisualStyleBackColor = true;
            this.checkBoxUseSp.CheckedChanged += new System.EventHandler(this.checkBoxUseSp_CheckedChanged);
            // 
            // tableProceduresUserControl
            // 
            this.tableProceduresUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableProceduresUserControl.Location = new System.Drawing.Point(3, 16);
            this.tableProceduresUserControl.Name = "tableProceduresUserControl";
            this.tableProceduresUserControl.Size = new System.Drawing.Size(622, 163);
            this.tableProceduresUserControl.TabIndex = 0;
            // 
            // TableCtrl
            // 
            this.Controls.Add(this.checkBoxUseSp);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.radioButtonMap);
            this.Controls.Add(this.radioButtonCollection);
            this.Controls.Add(this.radioButtonClass);
            this.Controls.Add(this.radioButtonIgnore);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelTableName);
            this.Name = "TableCtrl";
            this.Size = new System.Drawing.Size(639, 419);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.groupBoxProcedureMapping.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// CreateControls overwrites this for the ignore kind and for unlocked nodes of the other
		/// kinds; locked class, collection and map nodes keep the previous value.
		/// </summary>
		public String HelpNamespace
		{
			get { return helpProvider1.HelpNamespace; }
			set { helpProvider1.HelpNamespace = value; }
		}

		/// <summary>
		/// Unregister/destroys the controls used by this dialog
		/// </summary>
		private void DisposeControls()
		{
		}

		/// <summary>
		/// A null node changes nothing; only the flag is cleared and then restored, so handler
		/// calls are blocked just during the rebuild.
		/// </summary>
		internal void CreateControls(TreeLevel2 _treeLevel2, ReverseProperties properties)
		{
			// cancel execution of checked changed delegates  
			this.executeCheckChanged = false;
			this.properties = properties;
			DisposeControls();
			if (_treeLevel2 != null)
			{
				this.treeLevel2 = _treeLevel2;
				// Action codes follow SetType: 0 ignore, 1 class, 2 collection, and any other
				// value is treated as a map.
				int kind = treeLevel2.getAction();
				// Clear detaches the previous editor without disposing it, which is why the fields
				// can hand it back on a later call.
				groupBox1.Controls.Clear();
				labelTableName.Text = Helper.GetNodeName(treeLevel2);
				// locked control ?
				if (treeLevel2.isLocked())
				{
					// A locked node shows only this view; the editor branches below skip their
					// editors, and the radio buttons are disabled at the end.
					if (lockedCodeCtrl == null)
					{
						lockedCodeCtrl = new LockedCodeCtrl();
						lockedCodeCtrl.Location = new System.Drawing.Point(8, 16);
						lockedCodeCtrl.Name = "lockedCodeCtrl";
						lockedCodeCtrl.TabIndex = 0;
						lockedCodeCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)
						((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
					}
					lockedCodeCtrl.CreateControls(treeLevel2, properties);
					groupBox1.Controls.Add(lockedCodeCtrl);
					// Sized after it is added, with 16 and 24 pixels kept for the group box border
					// and caption: a 628x171 box gives 612x147.
					lockedCodeCtrl.Size = new System.Drawing.Size(groupBox1.Size.Width - 16, groupBox1.Size.Height - 24);
				}
				// Stays null for the ignore kind, which also keeps the stored-procedure checkbox
				// disabled.
				GenClass genClass = null;
				if (kind == 0)
				{
					radioButtonIgnore.Checked = true;
					// For the ignore kind the group box stays empty unless the node is locked.
					mainForm.HelpNamespace = helpProvider1.HelpNamespace = "http://help.example/help/openaccess-orm/reverse-engineering-class-ignore.html";
				}
				else if (kind == 1)
				{
					radioButtonClass.Checked = true;
					genClass = treeLevel2.getGenClass();
					if (!treeLevel2.isLocked())
					{
						if (tableClassCtrl == null)
						{
							tableClassCtrl = new TableClassCtrl();
							tableClassCtrl.Location = new System.Drawing.Point(8, 16);
							tableClassCtrl.Name = "tableClassCtrl";
							tableClassCtrl.TabIndex = 0;
							tableClassCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
								| System.Windows.Forms.AnchorStyles.Left) 
								| System.Windows.Forms.AnchorStyles.Right)));
						}
						tableClassCtrl.HelpNamespace = mainForm.HelpNamespace = helpProvider1.HelpNamespace = "http://help.example/help/openaccess-orm/reverse-engineering-class-class.html";
						tableClassCtrl.CreateControls(treeLevel2, properties);
						groupBox1.Controls.Add(tableClassCtrl);
						tableClassCtrl.Size = new System.Drawing.Size(groupBox1.Size.Width - 16, groupBox1.Size.Height - 24);
					}
				}
				else if (kind == 2)
				{
					radioButtonCollection.Checked = true;
					// A collection takes its class from the link field and a map from the map
					// field, not from the node itself.
					genClass = treeLevel2.getLinkField().getGenClass();
					if (!treeLevel2.isLocked())
					{
						if (tableCollectionCtrl == null)
						{
							tableCollectionCtrl = new TableCollectionCtrl();
							tableCollectionCtrl.Location = new System.Drawing.Point(8, 16);
							tableCollectionCtrl.Name = "tableCollectionCtrl";
							tableCollectionCtrl.TabIndex = 0;
							tableCollectionCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
								| System.Windows.Forms.AnchorStyles.Left) 
								| System.Windows.Forms.AnchorStyles.Right)));
						}
						tableCollectionCtrl.HelpNamespace = mainForm.HelpNamespace = helpProvider1.HelpNamespace = "http://help.example/help/openaccess-orm/reverse-engineering-class-collection.html";
						tableCollectionCtrl.CreateControls(treeLevel2);
						groupBox1.Controls.Add(tableCollectionCtrl);
						tableCollectionCtrl.Size = new System.Drawing.Size(groupBox1.Size.Width - 16, groupBox1.Size.Height - 24);
					}
				}
					// join table for a map
				else
				{
					radioButtonMap.Checked = true;
					genClass = treeLevel2.getMapField().getGenClass();
					if (!treeLevel2.isLocked())
					{
						if (tableMapCtrl == null)
						{
							tableMapCtrl = new TableMapCtrl();
							tableMapCtrl.Location = new System.Drawing.Point(8, 16);
							tableMapCtrl.Name = "tableMapCtrl";
							tableMapCtrl.TabIndex = 0;
							tableMapCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
								| System.Windows.Forms.AnchorStyles.Left) 
								| System.Windows.Forms.AnchorStyles.Right)));
						}
						tableMapCtrl.HelpNamespace = mainForm.HelpNamespace = helpProvider1.HelpNamespace = "http://help.example/help/openaccess-orm/reverse-engineering-class-map.html";
						tableMapCtrl.CreateControls(treeLevel2);
						groupBox1.Controls.Add(tableMapCtrl);
						tableMapCtrl.Size = new System.Drawing.Size(groupBox1.Size.Width - 16, groupBox1.Size.Height - 24);
					}
				}
				checkBoxUseSp.Checked = treeLevel2.UseProcedures;
				// Enabled only for a kind other than ignore, an unlocked node, and a class whose
				// full name differs from System.Object; a map field whose class is System.Object
				// leaves it disabled.
				checkBoxUseSp.Enabled = (kind != 0)
					&& !treeLevel2.isLocked()
					&& (genClass != null)
					&& !genClass.getFullName().Equals(typeof (Object).FullName);
				// With Panel1 collapsed, the lower group box fills the split container.
				splitContainer1.Panel1Collapsed = !checkBoxUseSp.Checked;
				if (kind != 0)
				{
					// The procedure editor is rebuilt only when the node already uses procedures;
					// otherwise its panel is collapsed anyway.
					if (treeLevel2.UseProcedures)
					{
						tableProceduresUserControl.CreateControls(treeLevel2);
					}
				}
				// A locked node's kind cannot be changed from here.
				radioButtonClass.Enabled = radioButtonCollection.Enabled = radioButtonIgnore.Enabled = radioButtonMap.Enabled = !treeLevel2.isLocked();
			}
			// resume execution of checked changed delegates  
			this.executeCheckChanged = true;
		}

		/// <summary>
		/// Reads the buttons in a fixed order and stops at the first checked one; if none of the
		/// first three is checked, code 3 is stored.
		/// </summary>
		private void SetType()
		{
			if (radioButtonIgnore.Checked)
			{
				treeLevel2.setAction(0);
				return;
			}
			if (radioButtonClass.Checked)
			{
				treeLevel2.setAction(1);
				return;
			}
			if (radioButtonCollection.Checked)
			{
				treeLevel2.setAction(2);
				return;
			}
			treeLevel2.setAction(3);
		}

		/// <summary>
		/// Switching buttons raises CheckedChanged on both the button losing the check and the one
		/// gaining it, so this work can run twice; SetType reads the current checked button both
		/// times and stores the same code.
		/// </summary>
		private void radioButtonIgnore_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!this.executeCheckChanged)
				return;
			// Set here at once; the CreateControls call below works out Enabled again from the new
			// kind.
			checkBoxUseSp.Enabled = !radioButtonIgnore.Checked;
			SetType();
			CreateControls(treeLevel2, properties);
		}

		private void radioButtonClass_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!this.executeCheckChanged)
				return;
			SetType();
			CreateControls(treeLevel2, properties);
		}

		private void radioButtonCollection_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!this.executeCheckChanged)
				return;
			SetType();
			CreateControls(treeLevel2, properties);
		}

		private void radioButtonMap_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!this.executeCheckChanged)
				return;
			SetType();
			CreateControls(treeLevel2, properties);
		}

		/// <summary>
		/// While CreateControls runs, the flag stops this handler, so loading a node's saved
		/// UseProcedures value does not rebuild or reset its mapping.
		/// </summary>
		private void checkBoxUseSp_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.executeCheckChanged)
				return;
			if (checkBoxUseSp.Checked)
			{
                try
                {
                    // Setup, mapping and editor build run in this order; a failure in any of them
                    // goes to the catch, which undoes the mapping.
                    treeLevel2.InitializeProcedureMapping();
                    treeLevel2.MapProcedures();
                    tableProceduresUserControl.CreateControls(treeLevel2);
                }
                catch (Exception ex)
                {
                    string message = string.Format("Unable to calculate stored procedures for class '{0}'.Stored Procedures cannot be used with this class.",
                        treeLevel2.getGenClass().Name);
                    InvalidOperationException exception = new InvalidOperationException(message, ex);
                    ExceptionHelper.HandleException(exception);
                    treeLevel2.ResetProcedureMapping();
                    // Clearing the check raises this handler again with the flag set, which takes
                    // the else branch and resets the mapping a second time before the panel is
                    // collapsed.
                    checkBoxUseSp.Checked = false;
                }
			}
			else
			{
				treeLevel2.ResetProcedureMapping();
			}
			// The panel shows only if the checkbox is still checked after a possible failure
			// above.
			splitContainer1.Panel1Collapsed = !checkBoxUseSp.Checked;
		}
	}
}
