/*
 * Edits the settings of an object provider. The caller loads a FormObjectProviderParameters
 * through SetData, shows the form, and reads the choices back through GetData. The query text is
 * kept as a template with a %AliasName% placeholder in origQuery, so picking another persistent
 * class rewrites the query with that class's type name. The chosen helper type decides whether the
 * "Request" option and the result name box are offered. The result method decides which of two
 * overlapping group boxes is shown, and the initialized flag keeps the change handlers idle while
 * SetData binds data sources.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.OpenAccess.RT;
using Telerik.OpenAccess.Util;
using Telerik.OpenAccess.Sdk.Design.Images;

namespace Telerik.OpenAccess.Sdk.Addin.Design
{
	class FormObjectProvider : Form
	{
		/// <summary>
		/// Query template with the %AliasName% placeholder left in; the query box is rebuilt from
		/// it on each class change. It stays null until SetData runs.
		/// </summary>
		private string origQuery = null;
		private string initialQuery = null;
		private System.Windows.Forms.Button buttonFinish;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.ComboBox comboBoxHelperTypes;
		private System.Windows.Forms.CheckBox checkBoxUsePrivate;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox comboBoxResultType;
		private System.Windows.Forms.ComboBox comboPersClass;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.Button buttonNew;
		private System.Windows.Forms.GroupBox groupBoxQuery;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textBoxQuery;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.GroupBox groupBoxRequest;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label labelNamedSet;
		private System.Windows.Forms.TextBox textBoxNamedSet;
		private System.Windows.Forms.ComboBox comboBoxWebMethod;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// False while SetData fills the controls, so the SelectedIndexChanged events raised by
		/// binding do nothing until all data is in place.
		/// </summary>
		private bool initialized = false;
		/// <summary>
		/// Whether the selected helper type implements IObjectContainerProvider; resetResultType
		/// offers "Request" besides "Query" only when this is true.
		/// </summary>
		private bool isContainer = false;

		public FormObjectProvider()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Icon = ProductImages.Icon;

			helpProvider1.HelpNamespace = "http://www.vendor.example/help/product/walkthroughs-single-binding-elements-object-provider.html";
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
            this.components = new System.ComponentModel.Container();
            this.buttonFinish = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.comboBoxHelperTypes = new System.Windows.Forms.ComboBox();
            this.checkBoxUsePrivate = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxResultType = new System.Windows.Forms.ComboBox();
            this.comboPersClass = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonNew = new System.Windows.Forms.Button();
            this.textBoxQuery = new System.Windows.Forms.TextBox();
            this.textBoxNamedSet = new System.Windows.Forms.TextBox();
            this.comboBoxWebMethod = new System.Windows.Forms.ComboBox();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.groupBoxQuery = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBoxRequest = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.labelNamedSet = new System.Windows.Forms.Label();
            this.groupBoxQuery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.groupBoxRequest.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonFinish
            // 
            this.buttonFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.helpProvider1.SetHelpKeyword(this.buttonFinish, "FinishButton");
            this.buttonFinish.Location = new System.Drawing.Point(360, 272);
            this.buttonFinish.Name = "buttonFinish";
            this.helpProvider1.SetShowHelp(this.buttonFinish, true);
            this.buttonFinish.Size = new System.Drawing.Size(75, 23);
            this.buttonFinish.TabIndex = 10;
            this.buttonFinish.Text = "Finish";
            this.toolTip1.SetToolTip(this.buttonFinish, "Complete the changes.");
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.helpProvider1.SetHelpKeyword(this.buttonCancel, "CancelButton");
            this.helpProvider1.SetHelpNavigator(this.buttonCancel, System.Windows.Forms.HelpNavigator.Topic);
            this.buttonCancel.Location = new System.Drawing.Point(8, 272);
            this.buttonCancel.Name = "buttonCancel";
            this.helpProvider1.SetShowHelp(this.buttonCancel, true);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 99;
            this.buttonCancel.Text = "Cancel";
            this.toolTip1.SetToolTip(this.buttonCancel, "Reject the changes made.");
            // 
            // comboBoxHelperTypes
            // 
            this.comboBoxHelperTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.helpProvider1.SetHelpKeyword(this.comboBoxHelperTypes, "ObjectContextProvider");
            this.helpProvider1.SetHelpNavigator(this.comboBoxHelperTypes, System.Windows.Forms.HelpNavigator.Topic);
            this.comboBoxHelperTypes.Location = new System.Drawing.Point(120, 8);
            this.comboBoxHelperTypes.Name = "comboBoxHelperTypes";
            this.helpProvider1.SetShowHelp(this.comboBoxHelperTypes, true);
            this.comboBoxHelperTypes.Size = new System.Drawing.Size(312, 21);
            this.comboBoxHelperTypes.TabIndex = 11;
            this.toolTip1.SetToolTip(this.comboBoxHelperTypes, "The object context comes from this generated class.");
            this.comboBoxHelperTypes.SelectedIndexChanged += new System.EventHandler(this.comboBoxHelperTypes_SelectedIndexChanged);
            // 
            // checkBoxUsePrivate
            // 
            this.checkBoxUsePrivate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.helpProvider1.SetHelpKeyword(this.checkBoxUsePrivate, "UsePrivateObjectContext");
            this.helpProvider1.SetHelpNavigator(this.checkBoxUsePrivate, System.Windows.Forms.HelpNavigator.Topic);
            this.checkBoxUsePrivate.Location = new System.Drawing.Point(120, 40);
            this.checkBoxUsePrivate.Name = "checkBoxUsePrivate";
            this.checkBoxUsePrivate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.helpProvider1.SetShowHelp(this.checkBoxUsePrivate, true);
            this.checkBoxUsePrivate.Size = new System.Drawing.Size(160, 24);
            this.checkBoxUsePrivate.TabIndex = 13;
            this.checkBoxUsePrivate.Text = "Use private ObjectContext";
            this.toolTip1.SetToolTip(this.checkBoxUsePrivate, "Controls if the ObjectProvider generates a private context or shares the existing" +
        " context (transaction).");
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 17);
            this.label1.TabIndex = 19;
            this.label1.Text = "Context Provider";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 104);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 17);
            this.label3.TabIndex = 26;
            this.label3.Text = "Result Method";
            // 
            // comboBoxResultType
            // 
            this.comboBoxResultType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.helpProvider1.SetHelpKeyword(this.comboBoxResultType, "ResultType");
            this.helpProvider1.SetHelpNavigator(this.comboBoxResultType, System.Windows.Forms.HelpNavigator.Topic);
            this.comboBoxResultType.Items.AddRange(new object[] {
            "Query",
            "Request"});
            this.comboBoxResultType.Location = new System.Drawing.Point(120, 104);
            this.comboBoxResultType.Name = "comboBoxResultType";
            this.helpProvider1.SetShowHelp(this.comboBoxResultType, true);
            this.comboBoxResultType.Size = new System.Drawing.Size(312, 21);
            this.comboBoxResultType.TabIndex = 24;
            this.comboBoxResultType.Text = "Select Result Calculation";
            this.toolTip1.SetToolTip(this.comboBoxResultType, "How to build a set of objects.");
            this.comboBoxResultType.SelectedIndexChanged += new System.EventHandler(this.comboBoxResultType_SelectedIndexChanged);
            // 
            // comboPersClass
            // 
            this.comboPersClass.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.helpProvider1.SetHelpKeyword(this.comboPersClass, "PersistentClass");
            this.helpProvider1.SetHelpNavigator(this.comboPersClass, System.Windows.Forms.HelpNavigator.Topic);
            this.comboPersClass.Location = new System.Drawing.Point(120, 72);
            this.comboPersClass.Name = "comboPersClass";
            this.helpProvider1.SetShowHelp(this.comboPersClass, true);
            this.comboPersClass.Size = new System.Drawing.Size(312, 21);
            this.comboPersClass.TabIndex = 23;
            this.comboPersClass.Text = "Select a Persistent class";
            this.toolTip1.SetToolTip(this.comboPersClass, "The type that is the base type for the provided set of persistent objects.");
            this.comboPersClass.SelectedIndexChanged += new System.EventHandler(this.comboPersClass_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 17);
            this.label2.TabIndex = 22;
            this.label2.Text = "Persistent Class";
            // 
            // buttonNew
            // 
            this.buttonNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNew.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonNew.Enabled = false;
            this.helpProvider1.SetHelpKeyword(this.buttonNew, "NewButton");
            this.helpProvider1.SetHelpNavigator(this.buttonNew, System.Windows.Forms.HelpNavigator.Topic);
            this.buttonNew.Location = new System.Drawing.Point(376, 8);
            this.buttonNew.Name = "buttonNew";
            this.helpProvider1.SetShowHelp(this.buttonNew, true);
            this.buttonNew.Size = new System.Drawing.Size(56, 23);
            this.buttonNew.TabIndex = 12;
            this.buttonNew.Text = "New";
            this.toolTip1.SetToolTip(this.buttonNew, "Creates a new ObjectContextProvider.");
            this.buttonNew.Visible = false;
            // 
            // textBoxQuery
            // 
            this.textBoxQuery.AcceptsReturn = true;
            this.textBoxQuery.AcceptsTab = true;
            this.textBoxQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpProvider1.SetHelpKeyword(this.textBoxQuery, "QueryCondition");
            this.helpProvider1.SetHelpNavigator(this.textBoxQuery, System.Windows.Forms.HelpNavigator.Topic);
            this.textBoxQuery.Location = new System.Drawing.Point(112, 12);
            this.textBoxQuery.Multiline = true;
            this.textBoxQuery.Name = "textBoxQuery";
            this.helpProvider1.SetShowHelp(this.textBoxQuery, true);
            this.textBoxQuery.Size = new System.Drawing.Size(312, 80);
            this.textBoxQuery.TabIndex = 28;
            this.textBoxQuery.Text = "SELECT * FROM %AliasName%Extent AS x;";
            this.toolTip1.SetToolTip(this.textBoxQuery, "An OQL query to specify the query result.");
            this.textBoxQuery.WordWrap = false;
            // 
            // textBoxNamedSet
            // 
            this.textBoxNamedSet.AcceptsReturn = true;
            this.textBoxNamedSet.AcceptsTab = true;
            this.textBoxNamedSet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpProvider1.SetHelpKeyword(this.textBoxNamedSet, "NamedSet");
            this.helpProvider1.SetHelpNavigator(this.textBoxNamedSet, System.Windows.Forms.HelpNavigator.Topic);
            this.errorProvider1.SetIconAlignment(this.textBoxNamedSet, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.textBoxNamedSet.Location = new System.Drawing.Point(120, 136);
            this.textBoxNamedSet.Name = "textBoxNamedSet";
            this.helpProvider1.SetShowHelp(this.textBoxNamedSet, true);
            this.textBoxNamedSet.Size = new System.Drawing.Size(312, 20);
            this.textBoxNamedSet.TabIndex = 25;
            this.toolTip1.SetToolTip(this.textBoxNamedSet, "A name to identify different results in an ObjectContainer.");
            this.textBoxNamedSet.WordWrap = false;
            // 
            // comboBoxWebMethod
            // 
            this.comboBoxWebMethod.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpProvider1.SetHelpKeyword(this.comboBoxWebMethod, "WebMethod");
            this.helpProvider1.SetHelpNavigator(this.comboBoxWebMethod, System.Windows.Forms.HelpNavigator.Topic);
            this.errorProvider1.SetIconAlignment(this.comboBoxWebMethod, System.Windows.Forms.ErrorIconAlignment.TopLeft);
            this.comboBoxWebMethod.Location = new System.Drawing.Point(112, 24);
            this.comboBoxWebMethod.Name = "comboBoxWebMethod";
            this.helpProvider1.SetShowHelp(this.comboBoxWebMethod, true);
            this.comboBoxWebMethod.Size = new System.Drawing.Size(312, 21);
            this.comboBoxWebMethod.TabIndex = 33;
            this.toolTip1.SetToolTip(this.comboBoxWebMethod, "The method of an ASP.NET WebService.");
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = "";
            // 
            // groupBoxQuery
            // 
            this.groupBoxQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxQuery.Controls.Add(this.label4);
            this.groupBoxQuery.Controls.Add(this.textBoxQuery);
            this.groupBoxQuery.Location = new System.Drawing.Point(8, 160);
            this.groupBoxQuery.Name = "groupBoxQuery";
            this.groupBoxQuery.Size = new System.Drawing.Size(432, 104);
            this.groupBoxQuery.TabIndex = 29;
            this.groupBoxQuery.TabStop = false;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(4, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 24);
            this.label4.TabIndex = 29;
            this.label4.Text = "Query Condition";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // groupBoxRequest
            // 
            this.groupBoxRequest.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxRequest.Controls.Add(this.comboBoxWebMethod);
            this.groupBoxRequest.Controls.Add(this.label6);
            this.groupBoxRequest.Location = new System.Drawing.Point(8, 160);
            this.groupBoxRequest.Name = "groupBoxRequest";
            this.groupBoxRequest.Size = new System.Drawing.Size(432, 104);
            this.groupBoxRequest.TabIndex = 31;
            this.groupBoxRequest.TabStop = false;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 24);
            this.label6.TabIndex = 33;
            this.label6.Text = "WebMethod";
            // 
            // labelNamedSet
            // 
            this.labelNamedSet.Location = new System.Drawing.Point(8, 136);
            this.labelNamedSet.Name = "labelNamedSet";
            this.labelNamedSet.Size = new System.Drawing.Size(84, 24);
            this.labelNamedSet.TabIndex = 33;
            this.labelNamedSet.Text = "Result Name";
            // 
            // FormObjectProvider
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(448, 301);
            this.Controls.Add(this.labelNamedSet);
            this.Controls.Add(this.textBoxNamedSet);
            this.Controls.Add(this.buttonNew);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBoxResultType);
            this.Controls.Add(this.comboPersClass);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxHelperTypes);
            this.Controls.Add(this.checkBoxUsePrivate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.groupBoxQuery);
            this.Controls.Add(this.groupBoxRequest);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormObjectProvider";
            this.helpProvider1.SetShowHelp(this, true);
            this.Text = "ObjectProvider";
            this.groupBoxQuery.ResumeLayout(false);
            this.groupBoxQuery.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.groupBoxRequest.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// ReqNamesIndex is written only when a web method is selected, so otherwise parms keeps
		/// its earlier value. ResultType is taken from the combo box text, not from an index.
		/// </summary>
		internal void GetData(FormObjectProviderParameters parms)
		{
			parms.HelperTypeNamesIndex = comboBoxHelperTypes.SelectedIndex;
			parms.SelectedClassIndex = comboPersClass.SelectedIndex;
			parms.UsePrivateScope = checkBoxUsePrivate.Checked;
			parms.ResultType = comboBoxResultType.Text;
			parms.WhereCondition = textBoxQuery.Text;
			parms.NamedSetName = textBoxNamedSet.Text;
			if (comboBoxWebMethod.SelectedIndex >= 0)
			{
				parms.ReqNamesIndex = comboBoxWebMethod.SelectedIndex;
			}
		}

		/// <summary>
		/// After filling the controls, the three change handlers are run by hand with initialized
		/// set, so visibility, query text and result options match the loaded data.
		/// resetResultType(parms) comes last because the helper handler may have rebuilt the result
		/// list with nothing selected.
		/// </summary>
		internal void SetData(FormObjectProviderParameters parms)
		{
			initialized = false;

			// The placeholder first helper name disables Finish; reading index 0 requires at least
			// one entry.
			if (parms.HelperTypeNames[0] == "<empty, please enable and compile project first>")
			{
				buttonFinish.Enabled = false;
			}
			else
			{
				buttonFinish.Enabled = true;
			}
			comboBoxHelperTypes.DataSource = parms.HelperTypeNames;
			comboBoxHelperTypes.SelectedIndex = parms.HelperTypeNamesIndex;
			checkBoxUsePrivate.Checked = parms.UsePrivateScope;
            // Clears the text highlight that binding leaves in the combo box.
            comboBoxHelperTypes.Select(0, 0);

			comboPersClass.DisplayMember = "Key";
			comboPersClass.ValueMember = "Value";
			comboPersClass.DataSource = parms.Persclasses;
			comboPersClass.SelectedIndex = parms.SelectedClassIndex;
            comboPersClass.Select(0, 0);

			comboBoxResultType.Text = parms.ResultType;
			comboBoxResultType.SelectionLength = 0;
			textBoxQuery.Text = parms.WhereCondition;
			textBoxQuery.SelectionLength = 0;
			textBoxNamedSet.Text = parms.NamedSetName;
			textBoxNamedSet.SelectionLength = 0;
			
			//
			// Initialize Query when setting a new select statement and
			//		across changes to the PersistentClass
			//

			initialQuery = parms.SelectStatement;
			origQuery = parms.WhereCondition;
			
			// If no class is selected, its value is not a Type, or initialQuery is null, the
			// exception is ignored and origQuery stays the raw condition.
			try
			{
				object val = PersistentClassesProvider.Value(comboPersClass.SelectedItem);
				Type  current = (Type) val;
				string name = current.Name;

				// Example: with initialQuery "SELECT * FROM %AliasName%Extent AS x" and class
				// Customer, the condition "SELECT * FROM CustomerExtent AS x WHERE x.Id > 5" gives
				// origQuery "SELECT * FROM %AliasName%Extent AS x WHERE x.Id > 5". A condition
				// that does not start with the expansion is kept without a placeholder.
				string expanded = initialQuery.Replace("%AliasName%", name);
				if (parms.WhereCondition.Equals(expanded))
				{
					origQuery = initialQuery;
				}
				else if (parms.WhereCondition.IndexOf(expanded) == 0)
				{
					origQuery = initialQuery + parms.WhereCondition.Substring(expanded.Length);
				}
			}
			catch (Exception e)
			{
				GC.KeepAlive(e);
			}

			//req
			if (parms.ReqNames != null)
			{
				// Web methods are bound only when names are supplied; otherwise the list keeps
				// what it held before.
				comboBoxWebMethod.DataSource = parms.ReqNames;
				comboBoxWebMethod.SelectedIndex = parms.ReqNamesIndex;
			}
			
			initialized = true;

			comboPersClass_SelectedIndexChanged(null, null);
			comboBoxResultType_SelectedIndexChanged(null, null);
			comboBoxHelperTypes_SelectedIndexChanged(null, null);
			resetResultType(parms);

		}

		/// <summary>
		/// Replaces the query box with origQuery, substituting the selected class's type name as
		/// the alias, so text typed into the box since then is lost. If the class cannot be read as
		/// a Type, the text is left unchanged.
		/// </summary>
		private void comboPersClass_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (initialized &&
				comboPersClass.SelectedIndex >= 0 &&
				comboPersClass.SelectedItem != null &&
				origQuery != null)
			{
				try
				{
					object val = PersistentClassesProvider.Value(comboPersClass.SelectedItem);
					Type  current = (Type) val;
					string name = current.Name;
					textBoxQuery.Text = origQuery.Replace("%AliasName%", name);
				}
				catch (Exception ex)
				{
					GC.KeepAlive(ex);
				}
			}
		}

		/// <summary>
		/// Both group boxes sit at the same spot, so both are hidden first and only the one
		/// matching the choice is shown. Any other value leaves both hidden, and no selection
		/// (index -1) changes nothing.
		/// </summary>
		private void comboBoxResultType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (initialized &&
				comboBoxResultType.SelectedIndex >= 0 &&
				comboBoxResultType.SelectedItem != null)
			{
				string val = (string) comboBoxResultType.SelectedItem;
				
				textBoxQuery.Enabled = false;
				groupBoxQuery.Enabled = false;
				groupBoxQuery.Visible = false;
			
				groupBoxRequest.Enabled = false;
				groupBoxRequest.Visible = false;
				
				if (val.Equals("Query"))
				{
					textBoxQuery.Enabled = true;
					groupBoxQuery.Enabled = true;
					groupBoxQuery.Visible = true;
							
					
				}
				else if (val.Equals("Request"))
				{
					groupBoxRequest.Enabled = true;
					groupBoxRequest.Visible = true;
				}
			}
		}

		private void textBoxNamedSet_Validated(object sender, System.EventArgs e)
		{
			if (textBoxNamedSet.Text.CompareTo("") == 0)
			{
				errorProvider1.SetError(textBoxNamedSet, "A name of a Named Set is required.");
			}
			else
			{
				errorProvider1.SetError(textBoxNamedSet, "");
			}
		}

		/// <summary>
		/// Validates data before finishing wizard. 
		/// </summary>
		public bool Verify()
		{
			// A false result from Validate returns before the web method check.
			bool valid = Validate();
			if (!valid)
			{
				return valid;
			}

			// In Request mode a web method must be chosen.
			if (groupBoxRequest.Enabled)
			{
				if (comboBoxWebMethod.SelectedIndex < 0) 
				{
					valid = false;
				}
			}
			if (!valid)
			{
				return valid;
			}

			return valid;
		}

		/// <summary>
		/// Finish has no DialogResult of its own, so the form stays open when Verify fails and
		/// closes with OK only when it passes.
		/// </summary>
		private void buttonFinish_Click(object sender, System.EventArgs e)
		{
			if (Verify())
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// A null or empty name throws. A name that TypeResolver fails to resolve counts as not a
		/// container provider. The interface is looked up by its full name on the resolved type.
		/// </summary>
		private bool IsObjectContainerProvider(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new System.ArgumentNullException("ObjectProvider: No helper type specified.");
			}

			Type theType = null;
			try
			{
				theType = TypeResolver.ResolveTypeName(name, true);
			}
			catch (Exception ex)
			{
				GC.KeepAlive(ex);
			}
			if (theType != null && theType.GetInterface(typeof(IObjectContainerProvider).FullName) != null)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Replaces the result list with both options for container providers and only "Query"
		/// otherwise. It clears the selection, then reselects parms.ResultType if that option
		/// exists. With null parms, or a saved "Request" on a non-container provider, nothing is
		/// selected.
		/// </summary>
		private void resetResultType(FormObjectProviderParameters parms)
		{
			string[] available;
			if (isContainer)
			{
				string[] all =  {"Query", "Request"};
				available = all;
			}
			else
			{
				string[] singleOnly =  {"Query"};
				available = singleOnly;
			}
			comboBoxResultType.DataSource = available;
			comboBoxResultType.SelectedIndex = -1;
			
			if (parms != null && parms.ResultType != null)
			{
				for (int i = 0; i < available.Length; i++)
				{
					if (available[i].Equals(parms.ResultType))
					{
						comboBoxResultType.SelectedIndex = i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// The result name is enabled only for container providers. The request group is enabled
		/// only for a container provider with "Request" selected. The result list is rebuilt, with
		/// no selection, only when container status changes.
		/// </summary>
		private void comboBoxHelperTypes_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (initialized &&
				comboBoxHelperTypes.SelectedIndex >= 0 &&
				comboBoxHelperTypes.SelectedItem != null)
			{
				string val = (string) comboBoxHelperTypes.SelectedItem;
				bool newWizard = IsObjectContainerProvider(val);

				textBoxNamedSet.Enabled = newWizard;
				groupBoxRequest.Enabled = newWizard && "Request".Equals(comboBoxResultType.SelectedItem);
				
				if (isContainer != newWizard)
				{
					isContainer = newWizard;
					resetResultType(null);			
				}
			}

		}
	}
}
