/*
 * Builds a modal dialog for browsing and editing fetch plans. On Load it reads the existing plans
 * from a FetchPlanSerializer, lists them, and fills the class and fetch-group combos. Selecting a
 * plan copies its MaxDepth, Limit and group names into the controls. Edits are written back into
 * the selected FetchPlan object and set its IsDirty flag. The tree shows the selected class's
 * fields: fields of the listed groups turn blue, and fields of the group picked in the
 * specific-group combo turn red. A code preview is rebuilt as values change, and OK hands every
 * dirty plan to the serializer.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.OpenAccess.Debug;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.Options;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using Telerik.OpenAccess.Sdk.Design.Helper;
using Telerik.OpenAccess.Sdk.Design.Images;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.FetchGroup
{
	/// <summary>
	/// Edits FetchPlan objects in place: each combo item is the same instance held in
	/// fetchPlanList, so changes made through SelectedItem are what OK later finds dirty.
	/// </summary>
	internal class FetchPlanForm : Form
	{
		#region Private Fields
		private Label labelPersistentType;
		private ComboBox comboBoxPersistentClasses;
		private NumericUpDown numericUpDownMaxDepth;
		private Label label2;
		private Label labelMaxdepth;
        private GroupBox groupBoxFpDef;
		private Button buttonAddRemoveFgps;
		private Label label1;
		private ListBox listBoxFGps;
		private GroupBox groupBoxFieldsFetched;
		private Button buttonExpandTree;
		private CheckBox checkBoxHideDfg;
		private CheckBox checkBoxShowReferences;
		private CheckBox checkBoxShowAllFields;
		private ComboBox comboBoxFetchGroups;
		private Label labelSpecificGroup;		
		private TreeView treeViewbaseTreeView;
		private TextBox textBoxMaxObjFetched;
		/// <summary>
		/// Replaced by the constructor argument; GetGeneratedCode reads its project language.
		/// </summary>
		private VSMetadata metadata = new VSMetadata();
		private GroupBox groupBoxGeneratedCode;
		private RichTextBox richTextBox1;
		private Button buttonHelp;
		private HelpProvider helpProvider1;
		/// <summary>
		/// DefaultFG and AllFG appear in the group list without a "(Class)" suffix, which is how
		/// several methods tell them apart from user-defined groups.
		/// </summary>
		private const string DefaultFG = "Default";
		private const string AllFG = "All";
		/// <summary>
		/// Texts of the two child nodes added under an expanded map field.
		/// </summary>
		private const string MAP_KEY = "key";
		private const string MAP_VALUE = "value";
		/// <summary>
		/// Parsed when no plans exist; GetGeneratedCode also treats depth 3 as the value needing no
		/// MaxDepth line.
		/// </summary>
		private const string Default_MaxDepth = "3";
		private IContainer components;
		/// <summary>
		/// Shared by every instance of the form and initialized once per constructor call with the
		/// new instance.
		/// </summary>
		private static readonly FormProperties formProperties = new FormProperties();
		
		/// <summary>
		/// KeyDown sees the key code but cannot stop the character, and KeyPress can stop it but
		/// only sees the character, so this flag carries the decision from one to the other.
		/// </summary>
		private bool nonNumPressed = false;  // To prevent non numeric pressing into Textbox

		/// <summary>
		/// Same object as treeViewbaseTreeView, typed as TreeViewController to reach its
		/// tree-building and highlighting methods.
		/// </summary>
		private TreeViewController fieldTreeView;

		private FetchPlanSerializer fetchPlanSerializer;

		private Button button1;
		private RadioButton radioButton3;
		private RadioButton radioButtonShowAllFields;
		private ComboBox comboBoxSpecificGroup;
		private RadioButton radioButtonShowRefs;
		private Button buttonOk;
		private Button buttonCancel;
		private Label labelFPName;
		private ComboBox comboBoxFetchPlans;
		private ToolTip toolTip1;
		private Button buttonAddNew;

		/// <summary>
		/// Master list of plans; OK scans it for IsDirty entries.
		/// </summary>
		private ArrayList fetchPlanList = new ArrayList();

		#endregion

		/// <summary>
		/// InitializeComponent must run before InitializeTreeView, because the tree is added to
		/// groupBoxFieldsFetched, and the cast to fieldTreeView needs the tree to exist. The
		/// designer's HelpProvider is replaced with an ExtendedHelpProvider so the casts in both
		/// help handlers succeed.
		/// </summary>
		public FetchPlanForm(VSMetadata _metadata)
		{
			InitializeComponent();
			this.Icon = ProductImages.Icon;
			formProperties.Init(this);
			SuspendLayout();
			helpProvider1 = new ExtendedHelpProvider(this, OpenAccessAddin80.Help);
			HelpRequested += new HelpEventHandler(FetchPlanForm_HelpRequested);
			ResumeLayout(false);
			InitializeTreeView();
			metadata = _metadata;
			this.fieldTreeView = (TreeViewController)treeViewbaseTreeView;
			fetchPlanSerializer = new FetchPlanSerializer();		
		}

		/// <summary>
		/// F1 opens the help topic by keyword, while the Help button opens it by URL.
		/// </summary>
		private void FetchPlanForm_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			ExtendedHelpProvider help = (ExtendedHelpProvider)this.helpProvider1;
			HelpHelper.GetHelpInfo(help);
			help.DisplayTopicFromF1Keyword();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


        #region Windows Form Designer generated code

		/// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.labelPersistentType = new System.Windows.Forms.Label();
			this.comboBoxPersistentClasses = new System.Windows.Forms.ComboBox();
			this.numericUpDownMaxDepth = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.labelMaxdepth = new System.Windows.Forms.Label();
			this.groupBoxFpDef = new System.Windows.Forms.GroupBox();
			this.textBoxMaxObjFetched = new System.Windows.Forms.TextBox();
			this.buttonAddRemoveFgps = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.listBoxFGps = new System.Windows.Forms.ListBox();
			this.groupBoxFieldsFetched = new System.Windows.Forms.GroupBox();
			this.checkBoxShowReferences = new System.Windows.Forms.CheckBox();
			this.buttonExpandTree = new System.Windows.Forms.Button();
			this.checkBoxHideDfg = new System.Windows.Forms.CheckBox();
			this.checkBoxShowAllFields = new System.Windows.Forms.CheckBox();
			this.comboBoxFetchGroups = new System.Windows.Forms.ComboBox();
			this.labelSpecificGroup = new System.Windows.Forms.Label();
			this.radioButtonShowRefs = new System.Windows.Forms.RadioButton();
			this.button1 = new System.Windows.Forms.Button();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.radioButtonShowAllFields = new System.Windows.Forms.RadioButton();
			this.comboBoxSpecificGroup = new System.Windows.Forms.ComboBox();
			this.groupBoxGeneratedCode = new System.Windows.Forms.GroupBox();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelFPName = new System.Windows.Forms.Label();
			this.comboBoxFetchPlans = new System.Windows.Forms.ComboBox();
			this.buttonAddNew = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxDepth)).BeginInit();
			this.groupBoxFpDef.SuspendLayout();
			this.groupBoxFieldsFetched.SuspendLayout();
			this.groupBoxGeneratedCode.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelPersistentType
			// 
			this.labelPersistentType.AutoSize = true;
			this.labelPersistentType.Location = new System.Drawing.Point(8, 21);
			this.labelPersistentType.Name = "labelPersistentType";
			this.labelPersistentType.Size = new System.Drawing.Size(83, 13);
			this.labelPersistentType.TabIndex = 1;
			this.labelPersistentType.Text = "Persistent Type:";
			// 
			// comboBoxPersistentClasses
			// 
			this.comboBoxPersistentClasses.Location = new System.Drawing.Point(112, 21);
			this.comboBoxPersistentClasses.Name = "comboBoxPersistentClasses";
			this.comboBoxPersistentClasses.Size = new System.Drawing.Size(147, 21);
			this.comboBoxPersistentClasses.TabIndex = 3;
			this.toolTip1.SetToolTip(this.comboBoxPersistentClasses, "List of all the persistent classes in your project and in its referenced assemb" +
        "lies");
			this.comboBoxPersistentClasses.SelectedIndexChanged += new System.EventHandler(this.comboBoxPersistentClasses_SelectedIndexChanged);
			// 
			// numericUpDownMaxDepth
			// 
			this.numericUpDownMaxDepth.Enabled = false;
			this.numericUpDownMaxDepth.Location = new System.Drawing.Point(112, 17);
			this.numericUpDownMaxDepth.Minimum = new decimal(new int[] {
									   1,
									   0,
									   0,
									   0});
			this.numericUpDownMaxDepth.Name = "numericUpDownMaxDepth";
			this.numericUpDownMaxDepth.Size = new System.Drawing.Size(101, 20);
			this.numericUpDownMaxDepth.TabIndex = 11;
			this.toolTip1.SetToolTip(this.numericUpDownMaxDepth, "Set maximum depth to show relationship upto, MaxDepth is the depth of references " +
        "(fields of relationship types) to instantiate");
			this.numericUpDownMaxDepth.Value = new decimal(new int[] {
									   3,
									   0,
									   0,
									   0});
			this.numericUpDownMaxDepth.ValueChanged += new System.EventHandler(this.numMaxDepth_ValueChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(219, 19);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(140, 23);
			this.label2.TabIndex = 10;
			this.label2.Text = "Maximum Objects Fetched:";
			// 
			// labelMaxdepth
			// 
			this.labelMaxdepth.Location = new System.Drawing.Point(8, 19);
			this.labelMaxdepth.Name = "labelMaxdepth";
			this.labelMaxdepth.Size = new System.Drawing.Size(100, 23);
			this.labelMaxdepth.TabIndex = 9;
			this.labelMaxdepth.Text = "Maximum Depth:";
			// 
			// groupBoxFpDef
			// 
			this.groupBoxFpDef.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxFpDef.Controls.Add(this.textBoxMaxObjFetched);
			this.groupBoxFpDef.Controls.Add(this.buttonAddRemoveFgps);
			this.groupBoxFpDef.Controls.Add(this.label1);
			this.groupBoxFpDef.Controls.Add(this.label2);
			this.groupBoxFpDef.Controls.Add(this.numericUpDownMaxDepth);
			this.groupBoxFpDef.Controls.Add(this.listBoxFGps);
			this.groupBoxFpDef.Controls.Add(this.labelMaxdepth);
			this.groupBoxFpDef.Location = new System.Drawing.Point(12, 31);
			this.groupBoxFpDef.Name = "groupBoxFpDef";
			this.groupBoxFpDef.Size = new System.Drawing.Size(472, 117);
			this.groupBoxFpDef.TabIndex = 13;
			this.groupBoxFpDef.TabStop = false;
			this.groupBoxFpDef.Text = "FetchPlan Definition";
			// 
			// textBoxMaxObjFetched
			// 
			this.textBoxMaxObjFetched.Enabled = false;
			this.textBoxMaxObjFetched.Location = new System.Drawing.Point(361, 17);
			this.textBoxMaxObjFetched.Name = "textBoxMaxObjFetched";
			this.textBoxMaxObjFetched.Size = new System.Drawing.Size(100, 20);
			this.textBoxMaxObjFetched.TabIndex = 12;
			this.toolTip1.SetToolTip(this.textBoxMaxObjFetched, "Sets the number of objects that can be retrieved in one fetch operation");
			this.textBoxMaxObjFetched.TextChanged += new System.EventHandler(this.textBoxMaxObjFetched_TextChanged);
			this.textBoxMaxObjFetched.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxMaxObjFetched_KeyDown);
			this.textBoxMaxObjFetched.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxMaxObjFetched_KeyPress);
			// 
			// buttonAddRemoveFgps
			// 
			this.buttonAddRemoveFgps.Enabled = false;
			this.buttonAddRemoveFgps.Location = new System.Drawing.Point(360, 64);
			this.buttonAddRemoveFgps.Name = "buttonAddRemoveFgps";
			this.buttonAddRemoveFgps.Size = new System.Drawing.Size(101, 23);
			this.buttonAddRemoveFgps.TabIndex = 6;
			this.buttonAddRemoveFgps.Text = "Add/Remove";
			this.buttonAddRemoveFgps.Click += new System.EventHandler(this.buttonAddRemoveFgps_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 55);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 23);
			this.label1.TabIndex = 4;
			this.label1.Text = "FetchGroups Used:";
			// 
			// listBoxFGps
			// 
			this.listBoxFGps.HorizontalScrollbar = true;
			this.listBoxFGps.Location = new System.Drawing.Point(112, 55);
			this.listBoxFGps.Name = "listBoxFGps";
			this.listBoxFGps.Size = new System.Drawing.Size(227, 56);
			this.listBoxFGps.Sorted = true;
			this.listBoxFGps.TabIndex = 5;
			this.toolTip1.SetToolTip(this.listBoxFGps, "Displays the fetchgroups that are part of the fetchplan configuration");
			// 
			// groupBoxFieldsFetched
			// 
			this.groupBoxFieldsFetched.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxFieldsFetched.Controls.Add(this.checkBoxShowReferences);
			this.groupBoxFieldsFetched.Controls.Add(this.buttonExpandTree);
			this.groupBoxFieldsFetched.Controls.Add(this.checkBoxHideDfg);
			this.groupBoxFieldsFetched.Controls.Add(this.checkBoxShowAllFields);
			this.groupBoxFieldsFetched.Controls.Add(this.comboBoxFetchGroups);
			this.groupBoxFieldsFetched.Controls.Add(this.labelSpecificGroup);
			this.groupBoxFieldsFetched.Controls.Add(this.labelPersistentType);
			this.groupBoxFieldsFetched.Controls.Add(this.comboBoxPersistentClasses);
			this.groupBoxFieldsFetched.Location = new System.Drawing.Point(12, 148);
			this.groupBoxFieldsFetched.Name = "groupBoxFieldsFetched";
			this.groupBoxFieldsFetched.Size = new System.Drawing.Size(472, 264);
			this.groupBoxFieldsFetched.TabIndex = 14;
			this.groupBoxFieldsFetched.TabStop = false;
			this.groupBoxFieldsFetched.Text = "Fields Fetched Together:";
			// 
			// checkBoxShowReferences
			// 
			this.checkBoxShowReferences.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxShowReferences.Checked = true;
			this.checkBoxShowReferences.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxShowReferences.Location = new System.Drawing.Point(286, 152);
			this.checkBoxShowReferences.Name = "checkBoxShowReferences";
			this.checkBoxShowReferences.Size = new System.Drawing.Size(111, 17);
			this.checkBoxShowReferences.TabIndex = 12;
			this.checkBoxShowReferences.Text = "Show References";
			this.checkBoxShowReferences.CheckedChanged += new System.EventHandler(this.checkBoxShowReferences_CheckedChanged);
			// 
			// buttonExpandTree
			// 
			this.buttonExpandTree.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonExpandTree.Location = new System.Drawing.Point(288, 216);
			this.buttonExpandTree.Name = "buttonExpandTree";
			this.buttonExpandTree.Size = new System.Drawing.Size(85, 23);
			this.buttonExpandTree.TabIndex = 14;
			this.buttonExpandTree.Text = "Expand Tree";
			this.buttonExpandTree.Click += new System.EventHandler(this.buttonExpandTree_Click);
			// 
			// checkBoxHideDfg
			// 
			this.checkBoxHideDfg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxHideDfg.Location = new System.Drawing.Point(286, 176);
			this.checkBoxHideDfg.Name = "checkBoxHideDfg";
			this.checkBoxHideDfg.Size = new System.Drawing.Size(176, 31);
			this.checkBoxHideDfg.TabIndex = 13;
			this.checkBoxHideDfg.Text = "Hide Base Type Fields In DFG";
			this.checkBoxHideDfg.CheckedChanged += new System.EventHandler(this.checkBoxHideDfg_CheckedChanged);
			// 
			// checkBoxShowAllFields
			// 
			this.checkBoxShowAllFields.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxShowAllFields.Checked = true;
			this.checkBoxShowAllFields.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxShowAllFields.Location = new System.Drawing.Point(286, 120);
			this.checkBoxShowAllFields.Name = "checkBoxShowAllFields";
			this.checkBoxShowAllFields.Size = new System.Drawing.Size(97, 17);
			this.checkBoxShowAllFields.TabIndex = 11;
			this.checkBoxShowAllFields.Text = "Show All Fields";
			this.checkBoxShowAllFields.CheckedChanged += new System.EventHandler(this.checkBoxShowAllFields_CheckedChanged);
			// 
			// comboBoxFetchGroups
			// 
			this.comboBoxFetchGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxFetchGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFetchGroups.Items.AddRange(new object[] {
									""});
			this.comboBoxFetchGroups.Location = new System.Drawing.Point(286, 80);
			this.comboBoxFetchGroups.Name = "comboBoxFetchGroups";
			this.comboBoxFetchGroups.Size = new System.Drawing.Size(175, 21);
			this.comboBoxFetchGroups.Sorted = true;
			this.comboBoxFetchGroups.TabIndex = 10;
			this.toolTip1.SetToolTip(this.comboBoxFetchGroups, "List contains all the fetchgroups that are defined in your project. Select partic" +
        "ular group and those retrieved fields for this particular fetchgroup get highli" +
        "ghted in red in the tree view.");
			this.comboBoxFetchGroups.SelectedIndexChanged += new System.EventHandler(this.comboBoxFetchGroups_SelectedIndexChanged);
			// 
			// labelSpecificGroup
			// 
			this.labelSpecificGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.labelSpecificGroup.AutoSize = true;
			this.labelSpecificGroup.Location = new System.Drawing.Point(286, 56);
			this.labelSpecificGroup.Name = "labelSpecificGroup";
			this.labelSpecificGroup.Size = new System.Drawing.Size(110, 13);
			this.labelSpecificGroup.TabIndex = 9;
			this.labelSpecificGroup.Text = "Show Specific Group:";
			// 
			// radioButtonShowRefs
			// 
			this.radioButtonShowRefs.Location = new System.Drawing.Point(0, 0);
			this.radioButtonShowRefs.Name = "radioButtonShowRefs";
			this.radioButtonShowRefs.Size = new System.Drawing.Size(104, 24);
			this.radioButtonShowRefs.TabIndex = 0;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(0, 0);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 0;
			// 
			// radioButton3
			// 
			this.radioButton3.Location = new System.Drawing.Point(0, 0);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(104, 24);
			this.radioButton3.TabIndex = 0;
			// 
			// radioButtonShowAllFields
			// 
			this.radioButtonShowAllFields.Location = new System.Drawing.Point(0, 0);
			this.radioButtonShowAllFields.Name = "radioButtonShowAllFields";
			this.radioButtonShowAllFields.Size = new System.Drawing.Size(104, 24);
			this.radioButtonShowAllFields.TabIndex = 0;
			// 
			// comboBoxSpecificGroup
			// 
			this.comboBoxSpecificGroup.Location = new System.Drawing.Point(0, 0);
			this.comboBoxSpecificGroup.Name = "comboBoxSpecificGroup";
			this.comboBoxSpecificGroup.Size = new System.Drawing.Size(121, 21);
			this.comboBoxSpecificGroup.TabIndex = 0;
			// 
			// groupBoxGeneratedCode
			// 
			this.groupBoxGeneratedCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxGeneratedCode.Controls.Add(this.richTextBox1);
			this.groupBoxGeneratedCode.Location = new System.Drawing.Point(12, 412);
			this.groupBoxGeneratedCode.Name = "groupBoxGeneratedCode";
			this.groupBoxGeneratedCode.Size = new System.Drawing.Size(472, 108);
			this.groupBoxGeneratedCode.TabIndex = 15;
			this.groupBoxGeneratedCode.TabStop = false;
			this.groupBoxGeneratedCode.Text = "FetchPlan Generated Code:";
			// 
			// richTextBox1
			// 
			this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.richTextBox1.Location = new System.Drawing.Point(5, 16);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.ReadOnly = true;
			this.richTextBox1.Size = new System.Drawing.Size(461, 88);
			this.richTextBox1.TabIndex = 0;
			this.richTextBox1.Text = "";
			this.toolTip1.SetToolTip(this.richTextBox1, "This shows the code preview for generated fetchplan");
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Location = new System.Drawing.Point(304, 528);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 16;
			this.buttonOk.Text = "&Ok";
			this.buttonOk.Click += new System.EventHandler(this.buttnOk_Click);
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonHelp.Location = new System.Drawing.Point(12, 528);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 17;
			this.buttonHelp.Text = "&Help";
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(409, 528);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 18;
			this.buttonCancel.Text = "&Cancel";
			// 
			// labelFPName
			// 
			this.labelFPName.Location = new System.Drawing.Point(16, 8);
			this.labelFPName.Name = "labelFPName";
			this.labelFPName.Size = new System.Drawing.Size(100, 23);
			this.labelFPName.TabIndex = 19;
			this.labelFPName.Text = "FetchPlan Name:";
			// 
			// comboBoxFetchPlans
			// 
			this.comboBoxFetchPlans.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFetchPlans.Items.AddRange(new object[] {
									""});
			this.comboBoxFetchPlans.Location = new System.Drawing.Point(125, 8);
			this.comboBoxFetchPlans.Name = "comboBoxFetchPlans";
			this.comboBoxFetchPlans.Size = new System.Drawing.Size(226, 21);
			this.comboBoxFetchPlans.Sorted = true;
			this.comboBoxFetchPlans.TabIndex = 20;
			this.toolTip1.SetToolTip(this.comboBoxFetchPlans, "Select Existing FetchPlan");
			this.comboBoxFetchPlans.SelectedIndexChanged += new System.EventHandler
				(this.comboBoxFetchPlans_SelectedIndexChanged);
			// 
			// buttonAddNew
			// 
			this.buttonAddNew.Location = new System.Drawing.Point(373, 8);
			this.buttonAddNew.Name = "buttonAddNew";
			this.buttonAddNew.Size = new System.Drawing.Size(100, 23);
			this.buttonAddNew.TabIndex = 21;
			this.buttonAddNew.Text = "Add New";
			this.toolTip1.SetToolTip(this.buttonAddNew, "Add new FetchPlan name");
			this.buttonAddNew.Click += new System.EventHandler(this.buttonAddNew_Click);
			// 
			// FetchPlanForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(496, 566);
			this.Controls.Add(this.buttonAddNew);
			this.Controls.Add(this.comboBoxFetchPlans);
			this.Controls.Add(this.labelFPName);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.groupBoxGeneratedCode);
			this.Controls.Add(this.groupBoxFieldsFetched);
			this.Controls.Add(this.groupBoxFpDef);
			this.Name = "FetchPlanForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FetchPlan Browser";
			this.Load += new System.EventHandler(this.frm_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxDepth)).EndInit();
			this.groupBoxFpDef.ResumeLayout(false);
			this.groupBoxFpDef.PerformLayout();
			this.groupBoxFieldsFetched.ResumeLayout(false);
			this.groupBoxFieldsFetched.PerformLayout();
			this.groupBoxGeneratedCode.ResumeLayout(false);
			this.ResumeLayout(false);

        }
		#endregion


		/// <summary>
		/// Created outside the designer block because the control is a TreeViewController;
		/// AfterExpand is hooked so child nodes load only when a node is opened.
		/// </summary>
		private void InitializeTreeView() 
		{
			this.treeViewbaseTreeView = new TreeViewController();
			this.treeViewbaseTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.treeViewbaseTreeView.ImageIndex = -1;
			this.treeViewbaseTreeView.Location = new System.Drawing.Point(6, 48);
			this.treeViewbaseTreeView.Name = "fetchTreeView";
			this.treeViewbaseTreeView.SelectedImageIndex = -1;
			this.treeViewbaseTreeView.Size = new System.Drawing.Size(253, 205);
			this.treeViewbaseTreeView.TabIndex = 4;
			this.treeViewbaseTreeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(fetchTreeView_AfterExpand);
			this.groupBoxFieldsFetched.Controls.Add(this.treeViewbaseTreeView);
		}
	

		/// <summary>
		/// Called from Load. Plans are set up first; at that point the class combo is still empty,
		/// so depth changes made while selecting the first plan do not mark it dirty.
		/// </summary>
		public void ActivateUserForm()
		{
			try
			{
				//Initialize all needed classes and controls
				foreach(ClassMetaData cmeta in FetchPlanBrowser.GetAllPersistentClasses()) 
				{
					// Each persistent class is passed, together with this form's metadata, to
					// GetUserDefinedFetchGroups before any combo is filled.
					FetchPlanBrowser.GetUserDefinedFetchGroups(cmeta,metadata);
				}
				InitializeFetchPlanControls();
				this.comboBoxPersistentClasses.Items.Clear();
				this.comboBoxFetchGroups.Items.Clear();
				// Restores the blank choice in the specific-group combo after clearing it.
				this.comboBoxFetchGroups.Items.Add("");
				// Selecting the first class here raises its SelectedIndexChanged handler, which
				// builds the tree.
				FillComboWithClassesAndfetchGroups();
			} 
			catch (Exception ex) 
			{
				ExceptionHelper.HandleException(ex);
			}
		}


		/// <summary>
		/// A null result from GetFetchPlans means no plans exist. In that case the controls stay
		/// disabled as the designer left them, and the fields are reset to Default and depth 3. A
		/// non-null but empty list still enables the controls.
		/// </summary>
		private void InitializeFetchPlanControls()
		{
			try
			{
				ArrayList fetchPlans = fetchPlanSerializer.GetFetchPlans();
				if(fetchPlans != null)
				{
					this.fetchPlanList = fetchPlans;
					FillFetchPlanComoBox();

					//Maximax depth,total number of objects fetched and comma seperatedlist of fetchplans should show the information of current selected fetchplan in combo box.
					this.buttonAddRemoveFgps.Enabled = true;
					this.numericUpDownMaxDepth.Enabled = true;
					this.textBoxMaxObjFetched.Enabled = true;
				}
				else
				{
					//Empty all the fieds when there is no fetchplan is created
					this.comboBoxFetchPlans.Items.Clear();
					this.listBoxFGps.Items.Clear();
					this.listBoxFGps.Items.Add(DefaultFG);
					this.numericUpDownMaxDepth.Value = Int32.Parse(Default_MaxDepth);
					this.textBoxMaxObjFetched.Text = "";
				}

			}
			catch(Exception ex)
			{
				ExceptionHelper.HandleException(ex);
			}
		}

		//Fills the fetch plan names to combobox
		private void FillFetchPlanComoBox()
		{
			this.comboBoxFetchPlans.Items.Clear();
			if(fetchPlanList.Count>0)
			{
				this.comboBoxFetchPlans.Items.AddRange(this.fetchPlanList.ToArray());
				// Raises comboBoxFetchPlans_SelectedIndexChanged, which loads the first plan's
				// values into the controls.
				this.comboBoxFetchPlans.SelectedIndex = 0;
				this.comboBoxFetchPlans.DisplayMember = ((FetchPlan)this.comboBoxFetchPlans.SelectedItem).Name;
			}
		}

		/// <summary>
		/// Adds every persistent class name and, through FillComboWithFetchGroups, the union of
		/// their fetch-group names.
		/// </summary>
		private void FillComboWithClassesAndfetchGroups() 
		{
			string className;
			foreach(ClassMetaData cmd in FetchPlanBrowser.GetAllPersistentClasses()) 
			{
				className = cmd.Name;
				this.comboBoxPersistentClasses.Items.Add(className);
				if(cmd != null)
				{
					FillComboWithFetchGroups(cmd);
				}
			}
			// Setting the selection triggers the tree build for that class.
			if(this.comboBoxPersistentClasses.Items.Count > 0)
				this.comboBoxPersistentClasses.SelectedItem = this.comboBoxPersistentClasses.Items[0];
		}


		private void frm_Load(object sender, System.EventArgs e)
		{			
			ActivateUserForm();
		}
	


		/// <summary>
		/// A group name defined by several classes is added once; the combo is sorted, so insertion
		/// order does not matter.
		/// </summary>
		private void FillComboWithFetchGroups(ClassMetaData cmd) 
		{
			ArrayList fgmds = FetchPlanBrowser.GetFetchGroups(cmd);
			string strFGMD;
			foreach(FetchGroupMetaData fgmd in fgmds)
			{
				strFGMD = fgmd.Name;
				if(!(this.comboBoxFetchGroups.Items.Contains(strFGMD)))
				{
					this.comboBoxFetchGroups.Items.Add(strFGMD);
				}
			}	
		}


		private void comboBoxFetchGroups_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				HighLightTreeNodes();
			} 
			catch (Exception ex) 
			{
				ExceptionHelper.HandleException(ex);
			}
		}
	

		/// <summary>
		/// Order matters. The tree is reset first, then listed groups are colored blue, and the
		/// specific group is colored red last so red wins on fields in both. For example, list
		/// entries "Default" and "Address (Customer)" become "default" and "address" before
		/// highlighting.
		/// </summary>
		private void HighLightTreeNodes()
		{
			try
			{
				ArrayList fgShowListAllGreen = new ArrayList();	
				//Resetting all the fileds to Red colored ,when fetchgroup changes we need to reset those tags to initial color.
				fieldTreeView.ResetTree((int)numericUpDownMaxDepth.Value);

				ClassMetaData cmd = FetchPlanBrowser.GetClassMetaData(this.comboBoxPersistentClasses.SelectedItem.ToString());
				foreach (object item in this.listBoxFGps.Items)
				{
					string groupName = item.ToString();
					// Strips the class suffix, so "Summary (Order,Customer)" becomes "Summary".
					if (groupName.IndexOf('(') != -1) 
					{
						groupName = item.ToString().Substring(0, item.ToString().LastIndexOf('(')).Trim();
					}
					if (groupName.Equals(AllFG))
					{
						// "All" is handled here rather than by HighLightNodesWithFetchGroups,
						// coloring only the direct children of the first root node.
						TreeNode baseNode = treeViewbaseTreeView.Nodes[0];
							foreach (TreeNode node in baseNode.Nodes)
							{
								if (node.Tag != null)
								{
									FieldMetaData field = (FieldMetaData) node.Tag;									
									//Highlight all the fields which are not References/Collections
									if (!field.IsReferenceType)
									{
										node.ForeColor = System.Drawing.Color.Blue;									
									}
									else if  (!field.IsMapKeyRef || !field.IsMapValueRef) 
									{										
										node.ForeColor = System.Drawing.Color.Blue;									
									}									
								}								
							}
					}
					else
					{
						fgShowListAllGreen.Add(groupName.ToLower());
					}
				}
				if (fgShowListAllGreen.Count > 0) 
				{
					fieldTreeView.HighLightNodesWithFetchGroups(cmd, fgShowListAllGreen, System.Drawing.Color.Blue);
				}
				// The blank combo entry passes an empty name here.
				if (this.comboBoxFetchGroups.SelectedItem != null) 
				{
					//Shows fields in Red which are in user selected fetchgroup.
					fgShowListAllGreen.Clear();
					fgShowListAllGreen.Add(this.comboBoxFetchGroups.SelectedItem.ToString().ToLower());
					fieldTreeView.HighLightNodesWithFetchGroups(cmd, fgShowListAllGreen, System.Drawing.Color.Red);
				}
			}
			catch (Exception ex) 
			{
				ExceptionHelper.HandleException(ex);
			}
		}

		/// <summary>
		/// Rebuilds the tree for the new class with the current depth and filter settings, then
		/// reapplies colors, since a rebuilt tree starts uncolored.
		/// </summary>
		private void comboBoxPersistentClasses_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				this.fieldTreeView.FillFetchGroupTree(this.comboBoxPersistentClasses.SelectedItem.ToString(), (int)this.numericUpDownMaxDepth.Value, this.checkBoxShowAllFields.Checked, this.checkBoxShowReferences.Checked, this.checkBoxHideDfg.Checked);
				HighLightTreeNodes();
			} 
			catch (Exception ex) 
			{
				ExceptionHelper.HandleException(ex);
			}
		}	


		
		/// <summary>
		/// Loads children lazily. A first child with empty text marks a node whose children are not
		/// loaded yet; it is removed and replaced with real nodes. Class nodes are skipped, and
		/// loading happens only while the node's level is below MaxDepth. For example, with
		/// MaxDepth 3, a node at level 2 loads and a node at level 3 does not. Colors are reapplied
		/// afterwards so new nodes are highlighted.
		/// </summary>
		private void fetchTreeView_AfterExpand(object sender, TreeViewEventArgs e) 
		{
			try 
			{
				TreeNode current = e.Node;
				if (current != null) 
				{
					if(current.Tag is ClassMetaData)
					{
						return;
					}

					FieldMetaData field = (FieldMetaData) current.Tag;

					if (this.numericUpDownMaxDepth.Value > 0) 
					{
						int level = this.fieldTreeView.GetNodeLevel(current);
						
						ArrayList nodes = null;
						if (level < (decimal)this.numericUpDownMaxDepth.Value) 
						{
							// Once the placeholder is replaced, later expansions of the same node
							// skip loading.
							if (current.FirstNode.Text.ToString() == "" || current.FirstNode.Text.Length < 0)
							{
								current.Nodes.Remove(current.FirstNode);
								if (field != null) 
								{
									//Set for forward map types only key/value
									if (field.IsMapKeyRef || field.IsMapValueRef)
									{
										ClassMetaData keyCmd = field.KeyTypeMetaData;
										ClassMetaData valueCmd = field.ValueTypeMetaData;
										TreeNode keyNode = new TreeNode();
										keyNode.Text = MAP_KEY;
										keyNode.Tag = field;			

										ArrayList keyFields = new ArrayList();
										if (keyCmd != null)
										{
											keyFields = fieldTreeView.GetFieldNode(keyCmd, level, (int)this.numericUpDownMaxDepth.Value, this.checkBoxShowAllFields.Checked, this.checkBoxShowReferences.Checked, this.checkBoxHideDfg.Checked);
										}
										if (keyFields != null) 
										{
											foreach (TreeNode node in keyFields)
											{
												keyNode.Nodes.Add(node);
											}
										}
										current.Nodes.Add(keyNode);
										TreeNode valueNode = new TreeNode();
										valueNode.Text = MAP_VALUE;
										valueNode.Tag = field;
										ArrayList valueFields = new ArrayList();
										if (valueCmd != null)
										{
											valueFields = fieldTreeView.GetFieldNode(valueCmd, level, (int)this.numericUpDownMaxDepth.Value, this.checkBoxShowAllFields.Checked, this.checkBoxShowReferences.Checked, this.checkBoxHideDfg.Checked);
										}
										if (valueFields != null) 
										{
											foreach (TreeNode node in valueFields) 
											{
												valueNode.Nodes.Add(node);
											}
										}
										current.Nodes.Add(valueNode);
									}
										// For one-many or many-one && normal fields.
									else 
									{
										// Other fields load their referenced type's fields through
										// GetRefNode.
										nodes = fieldTreeView.GetRefNode(field, level, (int)this.numericUpDownMaxDepth.Value, this.checkBoxShowAllFields.Checked, this.checkBoxShowReferences.Checked, this.checkBoxHideDfg.Checked);
										if (nodes != null) 
										{
											foreach (TreeNode node in nodes) 
											{
												current.Nodes.Add(node);
											}
										}
									}
								}	
							}
							HighLightTreeNodes();
						}
					}
				}
			} 
			catch (Exception ex) 
			{
				ExceptionHelper.HandleException(ex);
			}
		}


		/// <summary>
		/// Depth is part of the plan, so it is stored and marks the plan dirty. This needs both a
		/// class and a plan selected; otherwise nothing happens.
		/// </summary>
		private void numMaxDepth_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (this.comboBoxPersistentClasses.SelectedItem != null && this.comboBoxFetchPlans.SelectedItem != null) 
				{
					((FetchPlan) this.comboBoxFetchPlans.SelectedItem).MaxDepth = (int) this.numericUpDownMaxDepth.Value;
					((FetchPlan) this.comboBoxFetchPlans.SelectedItem).IsDirty = true;
					this.fieldTreeView.UpdateFetchTree(this.comboBoxPersistentClasses.SelectedItem.ToString(), (int)this.numericUpDownMaxDepth.Value, this.checkBoxShowAllFields.Checked, this.checkBoxShowReferences.Checked, this.checkBoxHideDfg.Checked);
					HighLightTreeNodes();
					// Refreshes the preview so a MaxDepth line appears or disappears.
					this.richTextBox1.Text = GetGeneratedCode();
				}
			} 
			catch (Exception ex) 
			{
				ExceptionHelper.HandleException(ex);
			}
		}		
		/// <summary>
		/// The three checkboxes only filter the view; they rebuild the tree but never touch the
		/// plan or its dirty flag.
		/// </summary>
		private void checkBoxShowAllFields_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				this.fieldTreeView.UpdateFetchTree(this.comboBoxPersistentClasses.SelectedItem.ToString(), (int)this.numericUpDownMaxDepth.Value, this.checkBoxShowAllFields.Checked, this.checkBoxShowReferences.Checked, this.checkBoxHideDfg.Checked);
				HighLightTreeNodes();
			} 
			catch (Exception ex) 
			{
				ExceptionHelper.HandleException(ex);
			}
		}

		private void checkBoxShowReferences_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{			
				this.fieldTreeView.UpdateFetchTree(this.comboBoxPersistentClasses.SelectedItem.ToString(), (int)this.numericUpDownMaxDepth.Value, this.checkBoxShowAllFields.Checked, this.checkBoxShowReferences.Checked, this.checkBoxHideDfg.Checked);
				HighLightTreeNodes();
			} 
			catch (Exception ex) 
			{
				ExceptionHelper.HandleException(ex);
			}
		}

		private void checkBoxHideDfg_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				this.fieldTreeView.UpdateFetchTree(this.comboBoxPersistentClasses.SelectedItem.ToString(), (int)this.numericUpDownMaxDepth.Value, this.checkBoxShowAllFields.Checked, this.checkBoxShowReferences.Checked, this.checkBoxHideDfg.Checked);
				// Show All Fields is disabled, but keeps its checked state, while both Hide DFG
				// and Show References are checked.
				if (this.checkBoxHideDfg.Checked && this.checkBoxShowReferences.Checked) 
				{
					this.checkBoxShowAllFields.Enabled = false;
				}
				else
				{
					this.checkBoxShowAllFields.Enabled = true;
				}
				HighLightTreeNodes();
			} 
			catch (Exception ex) 
			{
				ExceptionHelper.HandleException(ex);
			}
		}

		private void buttonExpandTree_Click(object sender, System.EventArgs e)
		{
			try 
			{
				treeViewbaseTreeView.ExpandAll();
			} 
			catch (Exception ex) 
			{
				ExceptionHelper.HandleException(ex);
			}
		}

		/// <summary>
		/// The dialog gets a copy of the current entries. On OK the list is replaced, names are
		/// stored into the plan with their class suffixes stripped (for example, "Address
		/// (Customer,Order)" is stored as "Address"), and the plan is marked dirty.
		/// </summary>
		private void buttonAddRemoveFgps_Click(object sender, System.EventArgs e)
		{
			ManageGroupListForm manageGroups = new ManageGroupListForm(new ArrayList(listBoxFGps.Items));
			DialogResult res = manageGroups.ShowDialog(this);
			if (res == DialogResult.OK) 
			{
				this.listBoxFGps.Items.Clear();
				foreach (object o in manageGroups.GetGroupsList()) 
				{
					listBoxFGps.Items.Add(o);
					string objString = o.ToString();
					// Paints all second-level nodes blue at once; HighLightTreeNodes below redraws
					// the same colors from a reset tree.
					if (objString.Equals(AllFG)) 
					{
						foreach (TreeNode node in this.treeViewbaseTreeView.Nodes) 
						{
							foreach (TreeNode childNode in node.Nodes) 
							{
								childNode.ForeColor = System.Drawing.Color.Blue;									
							}
						}
					}
				}
				int i = 0;
				string[] fetchGroups = new string[this.listBoxFGps.Items.Count];
				foreach (object o in listBoxFGps.Items) 
				{
					string newGroup = o.ToString();
					if (newGroup.IndexOf('(') != -1) 
					{
						newGroup = o.ToString().Substring(0, o.ToString().LastIndexOf('(')).Trim();					
					}
					fetchGroups[i] = newGroup;
					i++;			
				}
				if (this.comboBoxFetchPlans.SelectedItem != null) 
				{
					((FetchPlan) this.comboBoxFetchPlans.SelectedItem).FetchGroups = fetchGroups;
					((FetchPlan) this.comboBoxFetchPlans.SelectedItem).IsDirty = true;
				}
				HighLightTreeNodes();
				this.richTextBox1.Text = GetGeneratedCode();
			}
		}
		
		/// <summary>
		/// Builds preview text: Clear, one Add per listed group, then MaxDepth when it is not 3 and
		/// Limit when text is set. C# lines end in ";", other languages get none. User groups
		/// become quoted names, and Default and All become FetchPlan members. With no groups, the
		/// Clear line is omitted, and any later line starts with a line break because null
		/// concatenates as empty text.
		/// </summary>
		public string GetGeneratedCode()
		{
			string result = null;
			string eol = this.metadata.Project.IsCSharp() ? ";" : null;

			string fgText1 = "objectScope.FetchPlan.Clear()" + eol;			
			string fgText2 = null;

			foreach (object item in this.listBoxFGps.Items) 
			{
				string newfetchgroup = item.ToString(); 
				if (newfetchgroup.IndexOf('(') != -1)
				{ 
					newfetchgroup = "\"" + newfetchgroup.Substring(0, newfetchgroup.LastIndexOf('(')).Trim() + "\"";
				}
				else 
				{
					// Entries without a suffix are Default or All.
					newfetchgroup = "FetchPlan." + newfetchgroup;
				}
				if (fgText2 != null) 
				{
					fgText2 = fgText2 + "\r\nobjectScope.FetchPlan.Add(" + newfetchgroup + ")" + eol;
				}
				else 
				{
					fgText2 = "objectScope.FetchPlan.Add(" + newfetchgroup + ")" + eol;
				}
			}
			string fgText3 = null;
			if (!this.numericUpDownMaxDepth.Value.Equals(3m)) 
			{
				fgText3 = "objectScope.FetchPlan.MaxDepth = " + this.numericUpDownMaxDepth.Value + eol;
			}
            string fgText5 = null;
			if (this.textBoxMaxObjFetched.Text != null && this.textBoxMaxObjFetched.Text.Length > 0) 
			{
				fgText5 = "objectScope.FetchPlan.Limit = " + this.textBoxMaxObjFetched.Text + eol;
			}
			if (fgText2 != null) 
			{
				result = fgText1 + "\r\n" + fgText2;
			}
			if (fgText3 != null) 
			{
				result = result + "\r\n" + fgText3;
			}
            if (fgText5 != null) 
			{
				result = result + "\r\n" + fgText5;
			}
			return result;
		}

		/// <summary>
		/// Empty text stores Limit 0, which comboBoxFetchPlans_SelectedIndexChanged shows as empty
		/// again. Text that does not parse keeps the previous Limit but still sets the dirty flag.
		/// </summary>
		private void textBoxMaxObjFetched_TextChanged(object sender, System.EventArgs e)
		{
			if (this.comboBoxFetchPlans.SelectedItem != null) 
			{
				if (this.textBoxMaxObjFetched.Text.Equals("")) 
				{
					((FetchPlan) this.comboBoxFetchPlans.SelectedItem).Limit = 0;
				}
				else 
				{
					int limit;
					if (Int32.TryParse(this.textBoxMaxObjFetched.Text, out limit)) 
					{
						((FetchPlan) this.comboBoxFetchPlans.SelectedItem).Limit = limit;
					}
				}
				((FetchPlan) this.comboBoxFetchPlans.SelectedItem).IsDirty = true;
				//If groups are added then only we show them in Generated code
				if(this.listBoxFGps.Items.Count > 0)
				{
					this.richTextBox1.Text = GetGeneratedCode();
				}
			}
		}

		/// <summary>
		/// Only digit keys on the top row or keypad and Backspace leave the flag clear. Keys such
		/// as arrows or Delete produce no KeyPress character, so they are not blocked.
		/// </summary>
		private void textBoxMaxObjFetched_KeyDown(object sender, KeyEventArgs e)
		{
			nonNumPressed = false;
			// Determine whether the keystroke is a number from the top of the keyboard
			if (e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) 
			{
				// Determine whether the keystroke is a number from the keypad
				if (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9) 
				{
					//Determine whether the keystroke is backspace                
					if (e.KeyCode != Keys.Back) 
					{
						nonNumPressed = true;
					}
				}
			}
		}

		private void textBoxMaxObjFetched_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (nonNumPressed) 
			{
				//Stop the character from being entered into the control				
				e.Handled = true;
			}
		}

		/// <summary>
		/// Only plans flagged dirty are written. If writing throws, the handler reports it and
		/// Close is not called.
		/// </summary>
		private void buttnOk_Click(object sender, System.EventArgs e)
		{
			try 
			{
				ArrayList updatedFetchPlans = new ArrayList();
				foreach (FetchPlan fetchPlan in this.fetchPlanList)
				{
					if (fetchPlan.IsDirty) 
					{
						updatedFetchPlans.Add(fetchPlan);
					}
				}
				this.fetchPlanSerializer.WriteToSourceCode(updatedFetchPlans);
				Close();
			}
			catch (Exception ex)
			{
				ExceptionHelper.HandleException(ex);
			}
		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{			
			ExtendedHelpProvider help = (ExtendedHelpProvider)this.helpProvider1;
			HelpHelper.GetHelpInfo(help);
			help.DisplayTopicFromURL();
		}

		/// <summary>
		/// The dialog receives fetchPlanList, so the Contains check keeps the plan from being
		/// listed twice. Selecting the new plan loads its values through the selection handler.
		/// Controls are enabled here because this may be the first plan.
		/// </summary>
		private void buttonAddNew_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Add new FetchPlan name dialog will show up
				NewFetchPlanForm newFetchPlan = new NewFetchPlanForm(this.fetchPlanList);
				newFetchPlan.ShowDialog(this);							
				
				//Select the newly added fetch plan
				FetchPlan add = newFetchPlan.NewAddedFetchPlan;
				if(add != null)
				{
					//Add it to combobox and set the selection to the newly added fetchplan.
					comboBoxFetchPlans.Items.Add(add);
					if(!this.fetchPlanList.Contains(add))
					{
						this.fetchPlanList.Add(add);
					}
					comboBoxFetchPlans.SelectedItem = add;
					this.buttonAddRemoveFgps.Enabled = true;
					this.numericUpDownMaxDepth.Enabled = true;
					this.textBoxMaxObjFetched.Enabled = true;		
				}
			}
			catch(Exception ex)
			{
				ExceptionHelper.HandleException(ex);
			}
		}

		/// <summary>
		/// Assigning these controls raises their change handlers, which write the same values back
		/// to the selected plan and may set IsDirty. A MaxDepth below the control's minimum of 1,
		/// or above its maximum, throws and is reported by the catch.
		/// </summary>
		private void comboBoxFetchPlans_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				FetchPlan selected = ((FetchPlan)this.comboBoxFetchPlans.SelectedItem);
				this.numericUpDownMaxDepth.Value = selected.MaxDepth;
				if(selected.Limit.Equals(0))
				{
					this.textBoxMaxObjFetched.Text = "";
				}
				else
				{
					this.textBoxMaxObjFetched.Text = selected.Limit.ToString();
				}
				this.listBoxFGps.Items.Clear();

				ParseFetchGroupsNameForListFGps(selected.FetchGroups);
				this.richTextBox1.Text = GetGeneratedCode();
			}
			catch(Exception ex)
			{
				ExceptionHelper.HandleException(ex);
			}
		}

		/// <summary>
		/// Rebuilds list entries from stored names. Default and All are added as they are. Any
		/// other name is matched against every persistent class's groups: the first match adds
		/// "Name (Class)", and later matches replace that entry with the class appended. For
		/// example, "Summary" on Order then Customer gives "Summary (Order)" and then "Summary
		/// (Order,Customer)". Names matching no class are not added.
		/// </summary>
		private void ParseFetchGroupsNameForListFGps(string[] fgps)
		{
			try
			{
				if(fgps.Length >= 0)
				{
					for (int i = 0; i < fgps.Length; i++) 
					{
						string newFetchGroup = fgps[i];
						ArrayList alreadyAdded = new ArrayList();
						foreach(ClassMetaData cmeta in FetchPlanBrowser.GetAllPersistentClasses()) 
						{
							string className = cmeta.Name;
							if(cmeta != null)
							{
								//get all fetch groups defined for this class
								ArrayList fetchGroups = FetchPlanBrowser.GetFetchGroups(cmeta);
								foreach(FetchGroupMetaData fgmd in fetchGroups)
								{
									string name = fgmd.Name;
									object removeObject = null;
									if (!newFetchGroup.Equals(DefaultFG) && newFetchGroup.Equals(name)) 
									{
										if(alreadyAdded.Contains(name))
										{
											foreach (object o in this.listBoxFGps.Items) 
											{
												// Entries without a '(' suffix (Default, All) are
												// skipped before the suffix is parsed.
												if (o.ToString().IndexOf('(') != -1 && o.ToString().Substring(0, o.ToString().LastIndexOf('(')).Trim().Equals(name))
												{
													// Takes the text between the last '(' and the last
													// ')', which is the class list so far, and appends
													// ",Class".
													name = name + " (" + o.ToString().Substring(o.ToString().LastIndexOf('(') + 1, o.ToString().LastIndexOf(')') - 1 - o.ToString().LastIndexOf('(')).Trim() + "," + cmeta.Name + ")";
													removeObject = o;
												}
											}
											// The old entry is removed and the extended one added,
											// keeping one entry per group name.
											this.listBoxFGps.Items.Remove(removeObject);
											this.listBoxFGps.Items.Add(name);
										}
										else
										{
											alreadyAdded.Add(name);
											name = name + " (" + cmeta.Name + ")";
											this.listBoxFGps.Items.Add(name);
										}
									}
								}						
							}
						}
						if (newFetchGroup.Equals(DefaultFG) || newFetchGroup.Equals(AllFG)) 
						{
							this.listBoxFGps.Items.Add(newFetchGroup);
						}
					}
				}
			}
			catch(Exception ex)
			{
				ExceptionHelper.HandleException(ex);
			}
		}	
	}
}
