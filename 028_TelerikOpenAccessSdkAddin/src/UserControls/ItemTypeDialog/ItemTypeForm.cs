/*
 * Runs a modal dialog that picks the item type for a field: one type for a Collection kind, or a
 * key type and a value type for a Table kind. The first tab offers sorted combo boxes filled with
 * user-defined types plus the project language's built-in item types. The second tab offers list
 * views filtered by a case-insensitive substring of the typed text. A selection on either tab
 * writes the chosen name into the SelectedItemType labels, which decide whether OK is enabled and
 * which GetSelectedItemType returns to the caller once ExitWithOK reports an OK exit.
 * Active-project types are loaded once at construction; all-project types are loaded on first
 * demand and then reused.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.Utility;
using ImageHelper = Telerik.OpenAccess.Sdk.Design.Utility.ImageHelper;
using static Telerik.OpenAccess.Sdk.Design.Core.AddinDefs;
using Telerik.OpenAccess.Sdk.Design.Images;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.ItemTypeDialog
{
	internal class ItemTypeForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button MyCancelButton;
		private System.Windows.Forms.TabPage TabPage1;
		private System.Windows.Forms.TabPage TabPage2;
        private System.Windows.Forms.GroupBox ItemTypeGroupBox1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton AllProjectsRadioButton1;
		private System.Windows.Forms.RadioButton CurProjectRadioButton1;
		private System.Windows.Forms.Label EnterLabel1;
        private System.Windows.Forms.GroupBox ItemTypeGroupBox2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton AllProjectsRadioButton2;
		private System.Windows.Forms.RadioButton CurProjectRadioButton2;
		private System.Windows.Forms.Label EnterLabel2;
		private System.Windows.Forms.Label SelectedItemType1;
		private System.Windows.Forms.Label SelectedItemType2;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox StartsWithComboBox2;
		private System.Windows.Forms.TextBox OccurTextBox2;
		private System.Windows.Forms.RadioButton OccurAllProjectsRadioButton2;
		private System.Windows.Forms.RadioButton OccurActiveProjectRadioButton2;
		private System.Windows.Forms.TextBox OccurTextBox1;
		private System.Windows.Forms.RadioButton OccurAllProjectsRadioButton1;
		private System.Windows.Forms.RadioButton OccurActiveProjectRadioButton1;
		private System.Windows.Forms.ComboBox StartsWithComboBox1;
		private System.Windows.Forms.GroupBox SelectedItemTypeGroupBox1;
		private System.Windows.Forms.GroupBox SelectedItemTypeGroupBox2;
        private System.Windows.Forms.GroupBox OccurGroupBox2;
        private System.Windows.Forms.GroupBox OccurGroupBox1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl TabControl1;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.ListView OccurListView1;
		private System.Windows.Forms.ListView OccurListView2;
		private System.Windows.Forms.ToolTip toolTip1;

		//Values for member variables
		private ItemTypeKind itemTypeKind;
		/// <summary>
		/// Set only by the OK click. A Close from OK leaves DialogResult at its default, so callers
		/// read this flag through ExitWithOK rather than the dialog result.
		/// </summary>
		private bool OKExit;
		/// <summary>
		/// Filled once in InitComboBoxes and kept for the dialog's lifetime. Both tabs search it
		/// when "active project" is selected.
		/// </summary>
		private Hashtable activeProjectVSCodeElements;
		/// <summary>
		/// Stays null until CheckFillAllHashtable first needs it. After that it is reused and never
		/// reloaded.
		/// </summary>
		private Hashtable allProjectsVSCodeElements;
		
		private VSMetadata metadata;

		/// <summary>
		/// Every step here runs after InitializeComponent because the controls must exist first.
		/// The labels are set from the predefined types before InitComboBoxes, which reads them to
		/// preselect matching combo entries.
		/// </summary>
		public ItemTypeForm(VSMetadata metadata, ItemTypeKind _itemTypeKind, string definedKeyItemType,string definedValueItemType) 
		{
			this.metadata = metadata;
	
			OKExit = false;
			this.itemTypeKind = _itemTypeKind;
			
			InitializeComponent();
			
			this.Icon = ProductImages.Icon;

			helpProvider1.HelpNamespace = @"http://docs.example/help/openaccess-orm/mapping-properties-item-type-wizard-search-methods.html";
			SelectedItemType1.Text = definedKeyItemType.Trim();
			SelectedItemType2.Text = definedValueItemType.Trim();
			
			// The title names the field being edited, using the code element's name from the
			// passed metadata.
			this.Text = "ItemType of field: " + metadata.CodeElement.GetCodeElementName(false);
			
			this.activeProjectVSCodeElements = null;
			this.allProjectsVSCodeElements = null;

			// Setting SelectedIndex inside InitComboBoxes raises the wired SelectedIndexChanged
			// handlers. A predefined type that is found can therefore enable OK before the dialog
			// is shown.
			InitComboBoxes();

			SetLabels();

			// The second list is only prepared for Table. In Collection mode its group box is
			// hidden by SetLabels and never filled.
			InitListView(this.OccurListView1);
			if (this.itemTypeKind == ItemTypeKind.Table)
			{
				InitListView(this.OccurListView2);
			}
		}
		//--------------------------------------------------------------------
		private void InitListView(ListView listView)
		{
			listView.View = View.Details;
			listView.Sorting = SortOrder.Ascending;
			// The designer adds no columns, and a Details view shows no items without one. The
			// single 1000-pixel column keeps long full names from being cut off, and the shared
			// image list supplies the icons that ListViewAdd and BasicTypeAdd refer to by index.
			listView.Columns.Add("Types", 1000, HorizontalAlignment.Left);
			listView.SmallImageList = ImageHelper.GetImageList();
		}
		//--------------------------------------------------------------------
		private void SetLabels()
		{
			// For Collection, every control in the second (value) column is hidden. The tab
			// control, the selected-type box and the form are then narrowed so that only the key
			// column remains visible.
			if (this.itemTypeKind == ItemTypeKind.Collection)
			{
				this.ItemTypeGroupBox1.Text = "Collection Type";
				this.ItemTypeGroupBox2.Visible = false;

				this.OccurGroupBox1.Text = "Collection Type";
				this.SelectedItemTypeGroupBox2.Visible = false;
				this.OccurGroupBox2.Visible = false;

				this.TabControl1.Width = 336;
				this.SelectedItemTypeGroupBox1.Width = 336;
				this.SelectedItemType1.Width = 316;

				this.Width = 360;
			}
		}
		//--------------------------------------------------------------------
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns the tooltip, so disposing it here releases the tooltip along with
			// the form's other managed parts.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		//--------------------------------------------------------------------
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.OKButton = new System.Windows.Forms.Button();
			this.MyCancelButton = new System.Windows.Forms.Button();
			this.TabControl1 = new System.Windows.Forms.TabControl();
			this.TabPage1 = new System.Windows.Forms.TabPage();
			this.ItemTypeGroupBox2 = new System.Windows.Forms.GroupBox();
			this.StartsWithComboBox2 = new System.Windows.Forms.ComboBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.AllProjectsRadioButton2 = new System.Windows.Forms.RadioButton();
			this.CurProjectRadioButton2 = new System.Windows.Forms.RadioButton();
			this.EnterLabel2 = new System.Windows.Forms.Label();
			this.ItemTypeGroupBox1 = new System.Windows.Forms.GroupBox();
			this.StartsWithComboBox1 = new System.Windows.Forms.ComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.AllProjectsRadioButton1 = new System.Windows.Forms.RadioButton();
			this.CurProjectRadioButton1 = new System.Windows.Forms.RadioButton();
			this.EnterLabel1 = new System.Windows.Forms.Label();
			this.TabPage2 = new System.Windows.Forms.TabPage();
			this.OccurGroupBox2 = new System.Windows.Forms.GroupBox();
			this.OccurListView2 = new System.Windows.Forms.ListView();
			this.OccurTextBox2 = new System.Windows.Forms.TextBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.OccurAllProjectsRadioButton2 = new System.Windows.Forms.RadioButton();
			this.OccurActiveProjectRadioButton2 = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.OccurGroupBox1 = new System.Windows.Forms.GroupBox();
			this.OccurListView1 = new System.Windows.Forms.ListView();
			this.OccurTextBox1 = new System.Windows.Forms.TextBox();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.OccurAllProjectsRadioButton1 = new System.Windows.Forms.RadioButton();
			this.OccurActiveProjectRadioButton1 = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.SelectedItemTypeGroupBox1 = new System.Windows.Forms.GroupBox();
			this.SelectedItemType1 = new System.Windows.Forms.Label();
			this.SelectedItemTypeGroupBox2 = new System.Windows.Forms.GroupBox();
			this.SelectedItemType2 = new System.Windows.Forms.Label();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.TabControl1.SuspendLayout();
			this.TabPage1.SuspendLayout();
			this.ItemTypeGroupBox2.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.ItemTypeGroupBox1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.TabPage2.SuspendLayout();
			this.OccurGroupBox2.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.OccurGroupBox1.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.SelectedItemTypeGroupBox1.SuspendLayout();
			this.SelectedItemTypeGroupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// OKButton
			// 
			this.OKButton.Enabled = false;
			this.helpProvider1.SetHelpKeyword(this.OKButton, "OKButton");
			this.helpProvider1.SetHelpNavigator(this.OKButton, System.Windows.Forms.HelpNavigator.Topic);
			this.OKButton.Location = new System.Drawing.Point(8, 320);
			this.OKButton.Name = "OKButton";
			this.helpProvider1.SetShowHelp(this.OKButton, true);
			this.OKButton.Size = new System.Drawing.Size(72, 24);
			this.OKButton.TabIndex = 32;
			this.OKButton.Text = "&OK";
			this.toolTip1.SetToolTip(this.OKButton, "Write ItemType to source file");
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// MyCancelButton
			// 
			this.MyCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.helpProvider1.SetHelpKeyword(this.MyCancelButton, "CancelButton");
			this.helpProvider1.SetHelpNavigator(this.MyCancelButton, System.Windows.Forms.HelpNavigator.Topic);
			this.MyCancelButton.Location = new System.Drawing.Point(88, 320);
			this.MyCancelButton.Name = "MyCancelButton";
			this.helpProvider1.SetShowHelp(this.MyCancelButton, true);
			this.MyCancelButton.Size = new System.Drawing.Size(72, 24);
			this.MyCancelButton.TabIndex = 33;
			this.MyCancelButton.Text = "&Cancel";
			this.toolTip1.SetToolTip(this.MyCancelButton, "Quit without writing any changes");
			this.MyCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// TabControl1
			// 
			this.TabControl1.Controls.Add(this.TabPage1);
			this.TabControl1.Controls.Add(this.TabPage2);
			this.helpProvider1.SetHelpKeyword(this.TabControl1, "");
			this.helpProvider1.SetHelpNavigator(this.TabControl1, System.Windows.Forms.HelpNavigator.Topic);
			this.TabControl1.Location = new System.Drawing.Point(8, 8);
			this.TabControl1.Name = "TabControl1";
			this.TabControl1.SelectedIndex = 0;
			this.helpProvider1.SetShowHelp(this.TabControl1, true);
			this.TabControl1.Size = new System.Drawing.Size(656, 224);
			this.TabControl1.TabIndex = 13;
			this.TabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// TabPage1
			// 
			this.TabPage1.Controls.Add(this.ItemTypeGroupBox2);
			this.TabPage1.Controls.Add(this.ItemTypeGroupBox1);
			this.TabPage1.Location = new System.Drawing.Point(4, 22);
			this.TabPage1.Name = "TabPage1";
			this.TabPage1.Size = new System.Drawing.Size(648, 198);
			this.TabPage1.TabIndex = 0;
			this.TabPage1.Text = "Search - StartsWith";
			// 
			// ItemTypeGroupBox2
			// 
			this.ItemTypeGroupBox2.Controls.Add(this.StartsWithComboBox2);
			this.ItemTypeGroupBox2.Controls.Add(this.groupBox2);
			this.ItemTypeGroupBox2.Controls.Add(this.EnterLabel2);
			this.ItemTypeGroupBox2.Location = new System.Drawing.Point(328, 8);
			this.ItemTypeGroupBox2.Name = "ItemTypeGroupBox2";
			this.ItemTypeGroupBox2.Size = new System.Drawing.Size(312, 160);
			this.ItemTypeGroupBox2.TabIndex = 7;
			this.ItemTypeGroupBox2.TabStop = false;
			this.ItemTypeGroupBox2.Text = "Collection Value Type";
			// 
			// StartsWithComboBox2
			// 
			this.StartsWithComboBox2.DropDownWidth = 500;
			this.helpProvider1.SetHelpKeyword(this.StartsWithComboBox2, "StartsWithSelectItemType");
			this.helpProvider1.SetHelpNavigator(this.StartsWithComboBox2, System.Windows.Forms.HelpNavigator.Topic);
			this.StartsWithComboBox2.Location = new System.Drawing.Point(8, 120);
			this.StartsWithComboBox2.Name = "StartsWithComboBox2";
			this.helpProvider1.SetShowHelp(this.StartsWithComboBox2, true);
			this.StartsWithComboBox2.Size = new System.Drawing.Size(288, 21);
			this.StartsWithComboBox2.Sorted = true;
			this.StartsWithComboBox2.TabIndex = 12;
			this.toolTip1.SetToolTip(this.StartsWithComboBox2, "Select an ItemType");
			this.StartsWithComboBox2.SelectedIndexChanged += new System.EventHandler(this.StartsWithComboBox2_SelectedIndexChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.AllProjectsRadioButton2);
			this.groupBox2.Controls.Add(this.CurProjectRadioButton2);
			this.groupBox2.Location = new System.Drawing.Point(8, 24);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(120, 64);
			this.groupBox2.TabIndex = 8;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "User-defined types";
			// 
			// AllProjectsRadioButton2
			// 
			this.helpProvider1.SetHelpKeyword(this.AllProjectsRadioButton2, "StartsWithUserDefinedTypes");
			this.helpProvider1.SetHelpNavigator(this.AllProjectsRadioButton2, System.Windows.Forms.HelpNavigator.Topic);
			this.AllProjectsRadioButton2.Location = new System.Drawing.Point(8, 40);
			this.AllProjectsRadioButton2.Name = "AllProjectsRadioButton2";
			this.helpProvider1.SetShowHelp(this.AllProjectsRadioButton2, true);
			this.AllProjectsRadioButton2.Size = new System.Drawing.Size(104, 16);
			this.AllProjectsRadioButton2.TabIndex = 10;
			this.AllProjectsRadioButton2.Text = "of a&ll projects";
			this.toolTip1.SetToolTip(this.AllProjectsRadioButton2, "Fill \"Select ItemType\" ComboBox with user-defined type of all projects");
			this.AllProjectsRadioButton2.CheckedChanged += new System.EventHandler(this.AllProjectsRadioButton2_CheckedChanged);
			// 
			// CurProjectRadioButton2
			// 
			this.CurProjectRadioButton2.Checked = true;
			this.helpProvider1.SetHelpKeyword(this.CurProjectRadioButton2, "StartsWithUserDefinedTypes");
			this.helpProvider1.SetHelpNavigator(this.CurProjectRadioButton2, System.Windows.Forms.HelpNavigator.Topic);
			this.CurProjectRadioButton2.Location = new System.Drawing.Point(8, 20);
			this.CurProjectRadioButton2.Name = "CurProjectRadioButton2";
			this.helpProvider1.SetShowHelp(this.CurProjectRadioButton2, true);
			this.CurProjectRadioButton2.Size = new System.Drawing.Size(110, 16);
			this.CurProjectRadioButton2.TabIndex = 9;
			this.CurProjectRadioButton2.TabStop = true;
			this.CurProjectRadioButton2.Text = "of &active project";
			this.toolTip1.SetToolTip(this.CurProjectRadioButton2, "Fill \"Select ItemType\" ComboBox with user-defined type of active project");
			this.CurProjectRadioButton2.CheckedChanged += new System.EventHandler(this.CurProjectRadioButton2_CheckedChanged);
			// 
			// EnterLabel2
			// 
			this.EnterLabel2.Location = new System.Drawing.Point(8, 104);
			this.EnterLabel2.Name = "EnterLabel2";
			this.EnterLabel2.Size = new System.Drawing.Size(96, 16);
			this.EnterLabel2.TabIndex = 11;
			this.EnterLabel2.Text = "&Select ItemType:";
			// 
			// ItemTypeGroupBox1
			// 
			this.ItemTypeGroupBox1.Controls.Add(this.StartsWithComboBox1);
			this.ItemTypeGroupBox1.Controls.Add(this.groupBox1);
			this.ItemTypeGroupBox1.Controls.Add(this.EnterLabel1);
			this.ItemTypeGroupBox1.Location = new System.Drawing.Point(8, 8);
			this.ItemTypeGroupBox1.Name = "ItemTypeGroupBox1";
			this.ItemTypeGroupBox1.Size = new System.Drawing.Size(312, 160);
			this.ItemTypeGroupBox1.TabIndex = 1;
			this.ItemTypeGroupBox1.TabStop = false;
			this.ItemTypeGroupBox1.Text = "Collection Key Type";
			// 
			// StartsWithComboBox1
			// 
			this.StartsWithComboBox1.AllowDrop = true;
			this.StartsWithComboBox1.DropDownWidth = 500;
			this.helpProvider1.SetHelpKeyword(this.StartsWithComboBox1, "StartsWithSelectItemType");
			this.helpProvider1.SetHelpNavigator(this.StartsWithComboBox1, System.Windows.Forms.HelpNavigator.Topic);
			this.StartsWithComboBox1.Location = new System.Drawing.Point(8, 120);
			this.StartsWithComboBox1.Name = "StartsWithComboBox1";
			this.helpProvider1.SetShowHelp(this.StartsWithComboBox1, true);
			this.StartsWithComboBox1.Size = new System.Drawing.Size(288, 21);
			this.StartsWithComboBox1.Sorted = true;
			this.StartsWithComboBox1.TabIndex = 6;
			this.toolTip1.SetToolTip(this.StartsWithComboBox1, "Select an ItemType");
			this.StartsWithComboBox1.SelectedIndexChanged += new System.EventHandler(this.StartsWithComboBox1_SelectedIndexChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.AllProjectsRadioButton1);
			this.groupBox1.Controls.Add(this.CurProjectRadioButton1);
			this.groupBox1.Location = new System.Drawing.Point(8, 24);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(120, 64);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "User-defined types";
			// 
			// AllProjectsRadioButton1
			// 
			this.helpProvider1.SetHelpKeyword(this.AllProjectsRadioButton1, "StartsWithUserDefinedTypes");
			this.helpProvider1.SetHelpNavigator(this.AllProjectsRadioButton1, System.Windows.Forms.HelpNavigator.Topic);
			this.AllProjectsRadioButton1.Location = new System.Drawing.Point(8, 40);
			this.AllProjectsRadioButton1.Name = "AllProjectsRadioButton1";
			this.helpProvider1.SetShowHelp(this.AllProjectsRadioButton1, true);
			this.AllProjectsRadioButton1.Size = new System.Drawing.Size(104, 16);
			this.AllProjectsRadioButton1.TabIndex = 4;
			this.AllProjectsRadioButton1.Text = "of a&ll projects";
			this.toolTip1.SetToolTip(this.AllProjectsRadioButton1, "Fill \"Select ItemType\" ComboBox with user-defined type of all projects");
			this.AllProjectsRadioButton1.CheckedChanged += new System.EventHandler(this.AllProjectsRadioButton1_CheckedChanged);
			// 
			// CurProjectRadioButton1
			// 
			this.CurProjectRadioButton1.Checked = true;
			this.helpProvider1.SetHelpKeyword(this.CurProjectRadioButton1, "StartsWithUserDefinedTypes");
			this.helpProvider1.SetHelpNavigator(this.CurProjectRadioButton1, System.Windows.Forms.HelpNavigator.Topic);
			this.CurProjectRadioButton1.Location = new System.Drawing.Point(8, 20);
			this.CurProjectRadioButton1.Name = "CurProjectRadioButton1";
			this.helpProvider1.SetShowHelp(this.CurProjectRadioButton1, true);
			this.CurProjectRadioButton1.Size = new System.Drawing.Size(110, 16);
			this.CurProjectRadioButton1.TabIndex = 3;
			this.CurProjectRadioButton1.TabStop = true;
			this.CurProjectRadioButton1.Text = "of &active project";
			this.toolTip1.SetToolTip(this.CurProjectRadioButton1, "Fill \"Select ItemType\" ComboBox with user-defined type of active project");
			this.CurProjectRadioButton1.CheckedChanged += new System.EventHandler(this.CurProjectRadioButton1_CheckedChanged);
			// 
			// EnterLabel1
			// 
			this.EnterLabel1.Location = new System.Drawing.Point(8, 104);
			this.EnterLabel1.Name = "EnterLabel1";
			this.EnterLabel1.Size = new System.Drawing.Size(96, 16);
			this.EnterLabel1.TabIndex = 5;
			this.EnterLabel1.Text = "&Select ItemType:";
			// 
			// TabPage2
			// 
			this.TabPage2.Controls.Add(this.OccurGroupBox2);
			this.TabPage2.Controls.Add(this.OccurGroupBox1);
			this.TabPage2.Location = new System.Drawing.Point(4, 22);
			this.TabPage2.Name = "TabPage2";
			this.TabPage2.Size = new System.Drawing.Size(648, 198);
			this.TabPage2.TabIndex = 1;
			this.TabPage2.Text = "Search - OccurrenceOf";
			// 
			// OccurGroupBox2
			// 
			this.OccurGroupBox2.Controls.Add(this.OccurListView2);
			this.OccurGroupBox2.Controls.Add(this.OccurTextBox2);
			this.OccurGroupBox2.Controls.Add(this.groupBox6);
			this.OccurGroupBox2.Controls.Add(this.label1);
			this.OccurGroupBox2.Location = new System.Drawing.Point(328, 8);
			this.OccurGroupBox2.Name = "OccurGroupBox2";
			this.OccurGroupBox2.Size = new System.Drawing.Size(312, 176);
			this.OccurGroupBox2.TabIndex = 21;
			this.OccurGroupBox2.TabStop = false;
			this.OccurGroupBox2.Text = "Collection Value Type";
			// 
			// OccurListView2
			// 
			this.helpProvider1.SetHelpKeyword(this.OccurListView2, "OccurrenceOfTypes");
			this.helpProvider1.SetHelpNavigator(this.OccurListView2, System.Windows.Forms.HelpNavigator.Topic);
			this.OccurListView2.Location = new System.Drawing.Point(8, 80);
			this.OccurListView2.MultiSelect = false;
			this.OccurListView2.Name = "OccurListView2";
			this.helpProvider1.SetShowHelp(this.OccurListView2, true);
			this.OccurListView2.Size = new System.Drawing.Size(288, 88);
			this.OccurListView2.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.OccurListView2.TabIndex = 25;
			this.toolTip1.SetToolTip(this.OccurListView2, "Types that match entered search criteria");
			this.OccurListView2.UseCompatibleStateImageBehavior = false;
			this.OccurListView2.View = System.Windows.Forms.View.Details;
			this.OccurListView2.SelectedIndexChanged += new System.EventHandler(this.OccurListView2_SelectedIndexChanged);
			// 
			// OccurTextBox2
			// 
			this.helpProvider1.SetHelpKeyword(this.OccurTextBox2, "OccurrenceOfEnterType");
			this.helpProvider1.SetHelpNavigator(this.OccurTextBox2, System.Windows.Forms.HelpNavigator.Topic);
			this.OccurTextBox2.Location = new System.Drawing.Point(8, 50);
			this.OccurTextBox2.Name = "OccurTextBox2";
			this.helpProvider1.SetShowHelp(this.OccurTextBox2, true);
			this.OccurTextBox2.Size = new System.Drawing.Size(160, 20);
			this.OccurTextBox2.TabIndex = 23;
			this.toolTip1.SetToolTip(this.OccurTextBox2, "Enter user-defined type for search");
			this.OccurTextBox2.TextChanged += new System.EventHandler(this.OccurTextBox2_TextChanged);
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.OccurAllProjectsRadioButton2);
			this.groupBox6.Controls.Add(this.OccurActiveProjectRadioButton2);
			this.groupBox6.Location = new System.Drawing.Point(192, 10);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(112, 60);
			this.groupBox6.TabIndex = 24;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Search in";
			// 
			// OccurAllProjectsRadioButton2
			// 
			this.helpProvider1.SetHelpKeyword(this.OccurAllProjectsRadioButton2, "OccurrenceOfUserDefinedTypes");
			this.helpProvider1.SetHelpNavigator(this.OccurAllProjectsRadioButton2, System.Windows.Forms.HelpNavigator.Topic);
			this.OccurAllProjectsRadioButton2.Location = new System.Drawing.Point(8, 36);
			this.OccurAllProjectsRadioButton2.Name = "OccurAllProjectsRadioButton2";
			this.helpProvider1.SetShowHelp(this.OccurAllProjectsRadioButton2, true);
			this.OccurAllProjectsRadioButton2.Size = new System.Drawing.Size(90, 16);
			this.OccurAllProjectsRadioButton2.TabIndex = 26;
			this.OccurAllProjectsRadioButton2.Text = "A&ll projects";
			this.toolTip1.SetToolTip(this.OccurAllProjectsRadioButton2, "Search entered type in all projects");
			this.OccurAllProjectsRadioButton2.CheckedChanged += new System.EventHandler(this.OccurAllProjectsRadioButton2_CheckedChanged);
			// 
			// OccurActiveProjectRadioButton2
			// 
			this.OccurActiveProjectRadioButton2.Checked = true;
			this.helpProvider1.SetHelpKeyword(this.OccurActiveProjectRadioButton2, "OccurrenceOfUserDefinedTypes");
			this.helpProvider1.SetHelpNavigator(this.OccurActiveProjectRadioButton2, System.Windows.Forms.HelpNavigator.Topic);
			this.OccurActiveProjectRadioButton2.Location = new System.Drawing.Point(8, 18);
			this.OccurActiveProjectRadioButton2.Name = "OccurActiveProjectRadioButton2";
			this.helpProvider1.SetShowHelp(this.OccurActiveProjectRadioButton2, true);
			this.OccurActiveProjectRadioButton2.Size = new System.Drawing.Size(90, 16);
			this.OccurActiveProjectRadioButton2.TabIndex = 25;
			this.OccurActiveProjectRadioButton2.TabStop = true;
			this.OccurActiveProjectRadioButton2.Text = "&Active project";
			this.toolTip1.SetToolTip(this.OccurActiveProjectRadioButton2, "Search entered type in active project");
			this.OccurActiveProjectRadioButton2.CheckedChanged += new System.EventHandler(this.OccurActiveProjectRadioButton2_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 16);
			this.label1.TabIndex = 22;
			this.label1.Text = "&Enter type:";
			// 
			// OccurGroupBox1
			// 
			this.OccurGroupBox1.Controls.Add(this.OccurListView1);
			this.OccurGroupBox1.Controls.Add(this.OccurTextBox1);
			this.OccurGroupBox1.Controls.Add(this.groupBox8);
			this.OccurGroupBox1.Controls.Add(this.label2);
			this.OccurGroupBox1.Location = new System.Drawing.Point(8, 8);
			this.OccurGroupBox1.Name = "OccurGroupBox1";
			this.OccurGroupBox1.Size = new System.Drawing.Size(312, 176);
			this.OccurGroupBox1.TabIndex = 14;
			this.OccurGroupBox1.TabStop = false;
			this.OccurGroupBox1.Text = "Collection Key Type";
			// 
			// OccurListView1
			// 
			this.helpProvider1.SetHelpKeyword(this.OccurListView1, "OccurrenceOfTypes");
			this.helpProvider1.SetHelpNavigator(this.OccurListView1, System.Windows.Forms.HelpNavigator.Topic);
			this.OccurListView1.Location = new System.Drawing.Point(8, 80);
			this.OccurListView1.MultiSelect = false;
			this.OccurListView1.Name = "OccurListView1";
			this.helpProvider1.SetShowHelp(this.OccurListView1, true);
			this.OccurListView1.Size = new System.Drawing.Size(288, 88);
			this.OccurListView1.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.OccurListView1.TabIndex = 18;
			this.toolTip1.SetToolTip(this.OccurListView1, "Types that match entered search criteria");
			this.OccurListView1.UseCompatibleStateImageBehavior = false;
			this.OccurListView1.View = System.Windows.Forms.View.Details;
			this.OccurListView1.SelectedIndexChanged += new System.EventHandler(this.OccurListView1_SelectedIndexChanged);
			// 
			// OccurTextBox1
			// 
			this.helpProvider1.SetHelpKeyword(this.OccurTextBox1, "OccurrenceOfEnterType");
			this.helpProvider1.SetHelpNavigator(this.OccurTextBox1, System.Windows.Forms.HelpNavigator.Topic);
			this.OccurTextBox1.Location = new System.Drawing.Point(8, 50);
			this.OccurTextBox1.Name = "OccurTextBox1";
			this.helpProvider1.SetShowHelp(this.OccurTextBox1, true);
			this.OccurTextBox1.Size = new System.Drawing.Size(160, 20);
			this.OccurTextBox1.TabIndex = 16;
			this.toolTip1.SetToolTip(this.OccurTextBox1, "Enter user-defined type for search");
			this.OccurTextBox1.TextChanged += new System.EventHandler(this.OccurTextBox1_TextChanged);
			// 
			// groupBox8
			// 
			this.groupBox8.Controls.Add(this.OccurAllProjectsRadioButton1);
			this.groupBox8.Controls.Add(this.OccurActiveProjectRadioButton1);
			this.groupBox8.Location = new System.Drawing.Point(184, 10);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(112, 60);
			this.groupBox8.TabIndex = 17;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "Search in";
			// 
			// OccurAllProjectsRadioButton1
			// 
			this.helpProvider1.SetHelpKeyword(this.OccurAllProjectsRadioButton1, "OccurrenceOfUserDefinedTypes");
			this.helpProvider1.SetHelpNavigator(this.OccurAllProjectsRadioButton1, System.Windows.Forms.HelpNavigator.Topic);
			this.OccurAllProjectsRadioButton1.Location = new System.Drawing.Point(8, 36);
			this.OccurAllProjectsRadioButton1.Name = "OccurAllProjectsRadioButton1";
			this.helpProvider1.SetShowHelp(this.OccurAllProjectsRadioButton1, true);
			this.OccurAllProjectsRadioButton1.Size = new System.Drawing.Size(95, 16);
			this.OccurAllProjectsRadioButton1.TabIndex = 19;
			this.OccurAllProjectsRadioButton1.Text = "A&ll projects";
			this.toolTip1.SetToolTip(this.OccurAllProjectsRadioButton1, "Search entered type in all projects");
			this.OccurAllProjectsRadioButton1.CheckedChanged += new System.EventHandler(this.OccurAllProjectsRadioButton1_CheckedChanged);
			// 
			// OccurActiveProjectRadioButton1
			// 
			this.OccurActiveProjectRadioButton1.Checked = true;
			this.helpProvider1.SetHelpKeyword(this.OccurActiveProjectRadioButton1, "OccurrenceOfUserDefinedTypes");
			this.helpProvider1.SetHelpNavigator(this.OccurActiveProjectRadioButton1, System.Windows.Forms.HelpNavigator.Topic);
			this.OccurActiveProjectRadioButton1.Location = new System.Drawing.Point(8, 18);
			this.OccurActiveProjectRadioButton1.Name = "OccurActiveProjectRadioButton1";
			this.helpProvider1.SetShowHelp(this.OccurActiveProjectRadioButton1, true);
			this.OccurActiveProjectRadioButton1.Size = new System.Drawing.Size(95, 16);
			this.OccurActiveProjectRadioButton1.TabIndex = 18;
			this.OccurActiveProjectRadioButton1.TabStop = true;
			this.OccurActiveProjectRadioButton1.Text = "&Active project";
			this.toolTip1.SetToolTip(this.OccurActiveProjectRadioButton1, "Search entered type in active project");
			this.OccurActiveProjectRadioButton1.CheckedChanged += new System.EventHandler(this.OccurActiveProjectRadioButton1_CheckedChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 16);
			this.label2.TabIndex = 15;
			this.label2.Text = "&Enter type:";
			// 
			// SelectedItemTypeGroupBox1
			// 
			this.SelectedItemTypeGroupBox1.Controls.Add(this.SelectedItemType1);
			this.SelectedItemTypeGroupBox1.Location = new System.Drawing.Point(8, 240);
			this.SelectedItemTypeGroupBox1.Name = "SelectedItemTypeGroupBox1";
			this.SelectedItemTypeGroupBox1.Size = new System.Drawing.Size(324, 72);
			this.SelectedItemTypeGroupBox1.TabIndex = 28;
			this.SelectedItemTypeGroupBox1.TabStop = false;
			this.SelectedItemTypeGroupBox1.Text = "Selected ItemType:";
			// 
			// SelectedItemType1
			// 
			this.SelectedItemType1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.SelectedItemType1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.helpProvider1.SetHelpKeyword(this.SelectedItemType1, "SelectedItemType");
			this.helpProvider1.SetHelpNavigator(this.SelectedItemType1, System.Windows.Forms.HelpNavigator.Topic);
			this.SelectedItemType1.Location = new System.Drawing.Point(8, 24);
			this.SelectedItemType1.Name = "SelectedItemType1";
			this.helpProvider1.SetShowHelp(this.SelectedItemType1, true);
			this.SelectedItemType1.Size = new System.Drawing.Size(304, 40);
			this.SelectedItemType1.TabIndex = 29;
			this.toolTip1.SetToolTip(this.SelectedItemType1, "Currently selected ItemType");
			// 
			// SelectedItemTypeGroupBox2
			// 
			this.SelectedItemTypeGroupBox2.Controls.Add(this.SelectedItemType2);
			this.helpProvider1.SetHelpNavigator(this.SelectedItemTypeGroupBox2, System.Windows.Forms.HelpNavigator.Topic);
			this.SelectedItemTypeGroupBox2.Location = new System.Drawing.Point(340, 240);
			this.SelectedItemTypeGroupBox2.Name = "SelectedItemTypeGroupBox2";
			this.helpProvider1.SetShowHelp(this.SelectedItemTypeGroupBox2, true);
			this.SelectedItemTypeGroupBox2.Size = new System.Drawing.Size(324, 72);
			this.SelectedItemTypeGroupBox2.TabIndex = 30;
			this.SelectedItemTypeGroupBox2.TabStop = false;
			this.SelectedItemTypeGroupBox2.Text = "Selected ItemType:";
			// 
			// SelectedItemType2
			// 
			this.SelectedItemType2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.SelectedItemType2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.helpProvider1.SetHelpKeyword(this.SelectedItemType2, "SelectedItemType");
			this.helpProvider1.SetHelpNavigator(this.SelectedItemType2, System.Windows.Forms.HelpNavigator.Topic);
			this.SelectedItemType2.Location = new System.Drawing.Point(8, 24);
			this.SelectedItemType2.Name = "SelectedItemType2";
			this.helpProvider1.SetShowHelp(this.SelectedItemType2, true);
			this.SelectedItemType2.Size = new System.Drawing.Size(304, 40);
			this.SelectedItemType2.TabIndex = 31;
			this.toolTip1.SetToolTip(this.SelectedItemType2, "Currently selected ItemType");
			// 
			// ItemTypeForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.MyCancelButton;
			this.ClientSize = new System.Drawing.Size(674, 351);
			this.Controls.Add(this.SelectedItemTypeGroupBox2);
			this.Controls.Add(this.SelectedItemTypeGroupBox1);
			this.Controls.Add(this.TabControl1);
			this.Controls.Add(this.MyCancelButton);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ItemTypeForm";
			this.helpProvider1.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ItemType Attribute";
			this.TabControl1.ResumeLayout(false);
			this.TabPage1.ResumeLayout(false);
			this.ItemTypeGroupBox2.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ItemTypeGroupBox1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.TabPage2.ResumeLayout(false);
			this.OccurGroupBox2.ResumeLayout(false);
			this.OccurGroupBox2.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.OccurGroupBox1.ResumeLayout(false);
			this.OccurGroupBox1.PerformLayout();
			this.groupBox8.ResumeLayout(false);
			this.SelectedItemTypeGroupBox1.ResumeLayout(false);
			this.SelectedItemTypeGroupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		//--------------------------------------------------------------------
		private void OKButton_Click(object sender, System.EventArgs e)
		{
			this.OKExit = true;
			this.Close();
		}

		//--------------------------------------------------------------------
		public Boolean ExitWithOK()
		{
			// True only if the dialog was closed through the OK button. Cancel, Escape or the
			// window's close box all leave it false.
			return this.OKExit;
		}
		//--------------------------------------------------------------------
		private void CancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		//--------------------------------------------------------------------
		private void InitComboBoxes()
		{
			// Loads the active project's user-defined types into the cache that later refills and
			// occurrence searches share.
			activeProjectVSCodeElements = new Hashtable();
			metadata.Project.GetAllUserDefTypesInAllNamespace(activeProjectVSCodeElements, CheckMethodFunction.None);
			FillComboBoxWithHashtable(StartsWithComboBox1, activeProjectVSCodeElements);
			// An empty label means nothing was predefined, so the box stays unselected and OK
			// stays disabled.
			if (SelectedItemType1.Text != "")
			{
				checkIndex(StartsWithComboBox1, this.SelectedItemType1.Text);

			}

			if(itemTypeKind == ItemTypeKind.Table)
			{	
				FillComboBoxWithHashtable(StartsWithComboBox2, activeProjectVSCodeElements);
				if (SelectedItemType2.Text != "")
				{
					checkIndex(StartsWithComboBox2, this.SelectedItemType2.Text);
				}
			}
		}

	    /// <summary>
	    /// Puts the dialog's predefined type into the box. FindStringExact is a case-insensitive
	    /// match on the whole item text, so a full name selects directly. Otherwise the name is treated as a
	    /// short name: "Order" matches an item "Shop.Order" by its ".Order" ending.
	    /// </summary>
	    private void checkIndex(ComboBox box,  string matchString)
	    {
            int index=box.FindStringExact(matchString);
			
	        if (index !=-1)
            {
                box.SelectedIndex=index;
                return;
            }

	        // Falls back to suffix matching, which uses an ordinal, case-sensitive comparison,
	        // unlike the exact lookup above. For example, with items "A.Order" and "B.Order" and
	        // matchString "Order", the first hit selects "A.Order" (count 1). The second hit makes
	        // count 2, shows the message and stops the loop, leaving "A.Order" selected.
	        int count=0;
	        IList myList=box.Items;
	        
            // The cast holds because these boxes are filled only through
            // FillComboBoxWithHashtable, which never adds the plain "nothing found" string.
            foreach(BoxObject box1 in myList)
	        {
	            string s=box1.ToString();
	            
                if (s.EndsWith ("."+matchString, StringComparison.Ordinal))
	                
                {
                    count++;
	                if (count>1)
	                {
	                    MessageBox.Show("Please select right class, same class entry present.");
                        break;
                    }

	                if (count==1)
                    {
                        box.SelectedIndex=myList.IndexOf(box1);
                    }

                }

	        }
	        // When no item matches, the raw name is added as its own entry so the predefined type
	        // stays selectable. The box is Sorted, so Add returns the sorted position, and that
	        // position is the one selected.
	        if (count==0)
	        {
                index=box.Items.Add(new BoxObject(null, matchString, BoxObjectNameDisplayMode.NotApplicable));
	            box.SelectedIndex =index;
	        }
	    }

		
		//--------------------------------------------------------------------
		private void AddValueTypesToListThatMatchString(VAProject project, ListView list, string searchString)
		{
			AddValueTypeToListThatMatchString(list, project.LanguageSupport.ItemTypes, searchString, (int) project.LanguageSupport.ImageIndex);
		}
		//--------------------------------------------------------------------
		private void AddValueTypeToBox(ComboBox box, string[] basicTypes)
		{
			foreach(string type in basicTypes)
			{
				box.Items.Add(new BoxObject(null, type, BoxObjectNameDisplayMode.NotApplicable));
			}
		}
		//--------------------------------------------------------------------
		private void AddValueTypeToListThatMatchString(ListView list, string[] basicTypes, string searchString, int imageIndex)
		{
			foreach(string type in basicTypes)
			{
				// This is a case-insensitive substring test. An empty search string matches every
				// type, because IndexOf of an empty string returns 0.
				if(type.ToUpper().IndexOf(searchString.ToUpper())>=0)
				{
					BasicTypeAdd(list, type, imageIndex);
				}
			}
		}
		//--------------------------------------------------------------------
		private void FillComboBoxWithHashtable(ComboBox box, Hashtable table)
		{
			// The box is cleared first and then receives user-defined types followed by built-in
			// item types. Any earlier selection in it is therefore lost.
			FillBoxWithCodeElements(box, table, false);

			//Here we add all ItemTypes
			AddValueTypeToBox(box, metadata.Project.LanguageSupport.ItemTypes);
		}
		//--------------------------------------------------------------------
		private static void FillBoxWithCodeElements(ComboBox box, Hashtable codeElements, bool addStringNothingFound)
		{
			box.BeginUpdate();
			box.Items.Clear();

			if(codeElements.Count>0)
			{				
				IDictionaryEnumerator enumerator = codeElements.GetEnumerator();
				while (enumerator.MoveNext()) 
				{
					VSCodeElement ce = (VSCodeElement) enumerator.Value;
					// Hashtable order is arbitrary, so the combo's Sorted setting determines the
					// order the user sees. Each entry shows the element's full name.
					box.Items.Add(new BoxObject(ce.DteCodeElement, "", BoxObjectNameDisplayMode.FullName));
				}
			}
			else if(addStringNothingFound)
			{
				box.Items.Add("No type definitions found");
				box.SelectedIndex = -1;
			}
			box.EndUpdate();
		}
		//--------------------------------------------------------------------
		private void RefillComboBox(ComboBox box, bool showActiveProject)
		{
			// Loading all projects' types can be slow, so the wait cursor stays up until the box
			// is refilled.
			this.Cursor = Cursors.WaitCursor;
			CheckFillAllHashtable();
			if(showActiveProject)
			{
				FillComboBoxWithHashtable(box, this.activeProjectVSCodeElements);
			}
			else
			{
				FillComboBoxWithHashtable(box, this.allProjectsVSCodeElements);
			}
			this.Cursor = Cursors.Default;
		}
		//--------------------------------------------------------------------
		private void CheckFillAllHashtable()
		{
			// The all-projects table is built at most once. It is built only when some "all
			// projects" radio button is checked; otherwise it stays null and callers keep using
			// the active-project table.
			if(this.allProjectsVSCodeElements == null)
			{
				if(AllProjectsRadioButton1.Checked || AllProjectsRadioButton2.Checked || OccurAllProjectsRadioButton1.Checked ||OccurAllProjectsRadioButton2.Checked)
				{
					this.allProjectsVSCodeElements = new Hashtable();

					metadata.Project.Solution.GetAllPersUserDefTypesInAllNamespacesAndProjects(allProjectsVSCodeElements, CheckMethodFunction.None);
				}
			}
		}
		//--------------------------------------------------------------------
		private void CurProjectRadioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			// CheckedChanged fires both when a radio button becomes checked and when it is
			// cleared. Each switch between the two options therefore runs a refill from both
			// handlers.
			RefillComboBox(StartsWithComboBox1, true);
		}
		//--------------------------------------------------------------------
		private void AllProjectsRadioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			RefillComboBox(StartsWithComboBox1, false);
		}
		//--------------------------------------------------------------------
		private void CurProjectRadioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			RefillComboBox(StartsWithComboBox2, true);
		}
		//--------------------------------------------------------------------
		private void AllProjectsRadioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			RefillComboBox(StartsWithComboBox2, false);
		}
		//--------------------------------------------------------------------
		private void StartsWithComboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBoxSelectionChanged(StartsWithComboBox1, SelectedItemType1);
		}
		//--------------------------------------------------------------------
		private void StartsWithComboBox2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBoxSelectionChanged(StartsWithComboBox2, SelectedItemType2);
		}
		//--------------------------------------------------------------------
		private void ComboBoxSelectionChanged(ComboBox box, Label SelectedItemType)
		{
			try
			{
				// SelectedItem is null when the box is cleared during a refill. In that case the
				// label keeps its previous text, and only the OK state is rechecked.
				BoxObject bo = (BoxObject) box.SelectedItem;
				if(bo != null)
				{
					SelectedItemType.Text = bo.GetFullName();
				}
				CheckOKEnabled();
			}
			catch(Exception exc)
			{
				ExceptionHelper.HandleException(exc);
			}
		}
		//--------------------------------------------------------------------
		private void OccurTextBox1_TextChanged(object sender, System.EventArgs e)
		{
			FillListBoxes(true);
		}
		//--------------------------------------------------------------------
		private void OccurTextBox2_TextChanged(object sender, System.EventArgs e)
		{
			FillListBoxes(false);
		}
		//--------------------------------------------------------------------
		private void FillListBoxes(bool fill1)
		{
			// fill1 selects the key-side controls; false selects the value-side controls. The "all
			// projects" table is loaded here on first use before it is searched.
			if(fill1)
			{
				if(OccurAllProjectsRadioButton1.Checked)
				{
					CheckFillAllHashtable();
					FillBoxWithOccurSearch(OccurListView1, this.allProjectsVSCodeElements, OccurTextBox1.Text);
				}
				else
				{
					FillBoxWithOccurSearch(OccurListView1, this.activeProjectVSCodeElements, OccurTextBox1.Text);
				} 
			}
			else
			{
				if(OccurAllProjectsRadioButton2.Checked)
				{
					CheckFillAllHashtable();
					FillBoxWithOccurSearch(OccurListView2, allProjectsVSCodeElements, OccurTextBox2.Text);
				}
				else
				{
					FillBoxWithOccurSearch(OccurListView2, this.activeProjectVSCodeElements, OccurTextBox2.Text);
				}
			}
		}
		//--------------------------------------------------------------------
		private	void FillBoxWithOccurSearch(ListView box, Hashtable codeElements, string searchString)
		{
			VSCodeElement ce = null;

			box.BeginUpdate();
			box.Items.Clear();
			//Here we add user defined Types
			IDictionaryEnumerator enumerator = codeElements.GetEnumerator();
			while (enumerator.MoveNext()) 
			{
				// An empty search lists every user-defined type. Otherwise the code keeps only
				// types whose full name contains the text, ignoring case; for example, "ord"
				// matches "Shop.Order".
				if(searchString.Length == 0)
				{
					ListViewAdd(box, (VSCodeElement) enumerator.Value);
				}
				else
				{
					ce = (VSCodeElement) enumerator.Value;
					if(ce.FullName.ToUpper().IndexOf(searchString.ToUpper())>=0)
					{
					  ListViewAdd(box, (VSCodeElement) enumerator.Value);
					}
				}
			}
			//And here we add all ItemTypes too		
			AddValueTypesToListThatMatchString(this.metadata.Project, box, searchString);
			// Built-in item types are appended after user-defined types. The list view's ascending
			// sort merges them into one alphabetical list.
			box.EndUpdate();
		}
		//--------------------------------------------------------------------
		private void ListViewAdd(ListView listView, VSCodeElement element)
		{
			// The icon index comes from the element itself and points into the image list set up
			// in InitListView.
			int index = element.GetCodeElementImageIndex();
			listView.Items.Add(new ListViewItem(element.FullName, index));
		}
		//--------------------------------------------------------------------
		private void BasicTypeAdd(ListView listView, string text, int imageIndex)
		{
			listView.Items.Add(new ListViewItem(text, imageIndex));
		}
		//--------------------------------------------------------------------
		private void OccurListView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListBoxSelectedItemChanged(OccurListView1, SelectedItemType1);
		}
		//--------------------------------------------------------------------
		private void OccurListView2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListBoxSelectedItemChanged(OccurListView2, SelectedItemType2);
		}
		//--------------------------------------------------------------------
		private void ListBoxSelectedItemChanged(ListView box, Label SelectedItemType)
		{
			try
			{
				IEnumerator enumerator = box.SelectedItems.GetEnumerator();
				// SelectedIndexChanged also fires when a selection is cleared. With no selected
				// item, the method returns early and the label keeps the last chosen type.
				// MultiSelect is off, so at most one item is read.
				if(!enumerator.MoveNext())
				{
					return;
				}
				ListViewItem lvi = (ListViewItem) enumerator.Current;
				SelectedItemType.Text = lvi.Text;

				CheckOKEnabled();
			}
			catch(Exception exc)
			{
				ExceptionHelper.HandleException(exc);
			}

		}
		//--------------------------------------------------------------------
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The occurrence lists are filled only when their tab is shown, using the current text
			// and scope. That way the tab opens with results even before anything is typed.
			if(this.TabControl1.SelectedTab == this.TabPage2)
			{
				FillListBoxes(true);
				if(itemTypeKind == ItemTypeKind.Table)
				{
					FillListBoxes(false);
				}
				this.helpProvider1.SetHelpKeyword(TabControl1, "occurenceof");
			}
			else
			{
				this.helpProvider1.SetHelpKeyword(TabControl1, null);
			}
		}
		//--------------------------------------------------------------------
		private void OccurActiveProjectRadioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			FillListBoxes(true);
		}
		//--------------------------------------------------------------------
		private void OccurAllProjectsRadioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			FillListBoxes(true);
		}
		//--------------------------------------------------------------------
		private void OccurActiveProjectRadioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			FillListBoxes(false);
		}
		//--------------------------------------------------------------------
		private void OccurAllProjectsRadioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			FillListBoxes(false);
		}
		//--------------------------------------------------------------------
		private void CheckOKEnabled()
		{
			// Any kind other than Collection needs both a key type and a value type before OK is
			// enabled. A Collection needs only the first.
			if(!(itemTypeKind == ItemTypeKind.Collection)) 
			{
				if(SelectedItemType1.Text.Length > 0 && SelectedItemType2.Text.Length > 0)
				{
					OKButton.Enabled = true;
				}
				else
				{
					OKButton.Enabled = false;
				}
			}
			else
			{
				if(SelectedItemType1.Text.Length > 0)
				{
					OKButton.Enabled = true;
					
                    // Making OK the accept button and notifying it as default lets Enter confirm
                    // the dialog and gives the button its default border.
                    this.AcceptButton = OKButton;
                    OKButton.NotifyDefault(true);

                }
				else
				{
					OKButton.Enabled = false;
				}
			}			
		}
		//--------------------------------------------------------------------
		public void GetSelectedItemType(ref string type1, ref string type2)
		{
			// In Collection mode the second output is always an empty string, whatever the hidden
			// second label holds.
			if(itemTypeKind == ItemTypeKind.Collection)
			{
				type1 = SelectedItemType1.Text;
				type2 = "";
			}
			else
			{
				type1 = SelectedItemType1.Text;
				type2 = SelectedItemType2.Text;			
			}
		}
	}
}
