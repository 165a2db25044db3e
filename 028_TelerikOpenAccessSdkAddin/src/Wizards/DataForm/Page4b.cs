/*
 * Lets the user choose the data form style and which members of the root class are shown, and in
 * what order. Reset reads the selected class from the page one step back and rebuilds the
 * PropertyDescriptorHelper and the checked list only when that class changes, so check marks and
 * ordering survive revisits with the same class. InitializeParam runs on Load and each time the
 * page becomes visible, and it always puts the style back to the grid view. Grid styles disable
 * the member list and the move buttons. The chosen style is published through DataFormStyle, and
 * the checked members, in list order, through SelectedColumns.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using InsideVSNet.WizardLibrary;
using Telerik.OpenAccess.RT;

namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm
{
	/// <summary>
	/// Wizard page to choose the data form layout and the displayed members.
	/// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Page4b : UserControl, IWizardPage
	{

		/// <summary>
		/// These display texts double as the switch cases in
		/// comboBoxDataFormStyle_SelectedIndexChanged and as the tests in
		/// comboBoxDataFormStyleChanged, so they must stay distinct.
		/// </summary>
		private const string ALLOBJECTINDATAGRID = "All objects in a grid (old DataGrid)";
		private const string ALLOBJECTINDATAGRIDVIEW = "All objects in a grid";
		private const string ONEOBJECTPERPAGE = "One object per page (old DataGrid)";
		private const string ONEOBJECTPERPAGEDATAGRIDVIEW = "One object per page";

		#region IWizardPage Members

		/// <summary>
		/// Built for rootType by Reset. While it is null, InitializeParam calls Reset, and Reset
		/// builds a new one.
		/// </summary>
		PropertyDescriptorHelper pdHelper;

		/// <summary>
		/// The class whose properties currently fill the list; Reset compares it by reference to
		/// decide whether to rebuild.
		/// </summary>
		Type rootType;

		public void Initialize(InsideVSNet.WizardLibrary.WizardLibrary baseWizard)
		{
			theWizard = (Wizard)baseWizard;
		}


		/// <summary>
		/// Reset only runs here while no helper exists yet. Later class changes reach this page
		/// through PageEntered or through Page4's selection handler.
		/// </summary>
		public void InitializeParam(Wizard baseWizard)
		{
			baseWizard.Enabled = false;
			baseWizard.Capture = true;
			theWizard = baseWizard;
			if (this.pdHelper == null)
			{
				Reset();
			}
			baseWizard.Capture = false;
			baseWizard.Enabled = true;

			//Set the DataFormStyle, and consequently the state of the control
			comboBoxDataFormStyle.SelectedItem = ALLOBJECTINDATAGRIDVIEW;
			// Called directly because assigning the same SelectedItem again raises no
			// SelectedIndexChanged, yet the enabled state of the list must still match the style.
			comboBoxDataFormStyleChanged();
		}

		/// <summary>
		/// Does nothing while theWizard is null. If reading the previous page fails, rootType
		/// becomes null without marking a new type, so the list is not refilled.
		/// </summary>
		public void Reset()
		{
            bool newType = false;
			if (theWizard != null)
			{
                try
                {
                    object newRoot = ((Page3)theWizard.getPage(this, -1)).SelectedClass;
                    if (this.rootType != (Type)newRoot)
                    {
                        this.pdHelper = null;
                        this.rootType = (Type)newRoot;
                        checkedListBoxColumns.Items.Clear();
                        this.Invalidate();
                        newType = true;
                    }
                } 
                catch (Exception)
                {
                    this.rootType = null;
                }
				if (this.pdHelper == null)
				{
					// Created whenever it is missing, even when rootType is null after a failure.
					this.pdHelper = new PropertyDescriptorHelper(this.rootType, null, true);
				}
			}
			if (this.pdHelper != null)
			{
                if (newType)
                {
                    this.SuspendLayout();
                    try
                    {
                        // Each descriptor returned by the helper becomes one list entry, checked
                        // by default, with its DisplayName shown.
                        PropertyDescriptor[] props = new PropertyDescriptor[0];
                        PropertyDescriptorCollection pdc = this.pdHelper.GetItemProperties(props, null, false);
                        if (pdc.Count > 0)
                        {
                            foreach (PropertyDescriptor pd in pdc)
                            {
                                checkedListBoxColumns.Items.Add(pd, CheckState.Checked);
                            }
                            checkedListBoxColumns.DisplayMember = "DisplayName";
                            checkedListBoxColumns.ValueMember = "PropertyType";
                            // Selecting the first entry raises SelectedIndexChanged, which sets
                            // the move buttons and marks ColumnsChanged.
                            checkedListBoxColumns.SelectedIndex = 0;
                        }
                    } 
                    catch (Exception)
                    {
                    }
                    this.ResumeLayout(false);
                }
			}
		}

		/// <summary>
		/// True only for the old DataGrid grid style; the DataGridView grid style returns false.
		/// </summary>
		public bool IsGridView
		{
			get
			{
				return DataFormStyle == FormStyle.ALLOBJECTINDATAGRID;
			}
		}

		/// <summary>
		/// Returns the checked PropertyDescriptor entries in their list order, so the move buttons
		/// decide the column order.
		/// </summary>
		public System.Collections.IList SelectedColumns
		{
			get
			{
				return checkedListBoxColumns.CheckedItems;
			}
		}

		private FormStyle dataformstyle;

		public FormStyle DataFormStyle
		{
			get
			{
				return dataformstyle;
			}
			set
			{
				dataformstyle = value;
			}
		}

		/// <summary>
		/// Becomes true once an entry is selected or moved, including when Reset selects the first
		/// one.
		/// </summary>
		private bool columnsChanged;

		public bool ColumnsChanged 
		{
			get
			{
				return columnsChanged;
			}
		}

		/// <summary>
		/// Re-checks the previous page's class on every entry; the list is rebuilt only if that
		/// class changed.
		/// </summary>
		public void PageEntered()
		{
			Reset();
		}

		public void PageLeaved()
		{
		}

		public bool VerifyNext()
		{
			return true;
		}

		public void PerformWork1(InsideVSNet.WizardLibrary.WizardLibrary baseWizard)
		{
		}

		public void PerformWork2(InsideVSNet.WizardLibrary.WizardLibrary baseWizard)
		{
		}

		public void ShowHelp()
		{
		}
		#endregion

		private void Page4b_Load(object sender, System.EventArgs e)
		{
			InitializeParam(theWizard);
		}

		#region IWizardPage Properties

		public string HeadingLabel
		{
			get
			{
				return "Choose your layout";
			}
		}

		public string DescriptionLabel
		{
			get
			{
				return "Choose your layout and select the member of the class type that should be displayed";
			}
		}

		public System.Drawing.Image Icon
		{
			get
			{
				try
				{
					Page1 page1 = null;
					page1 = (Page1)theWizard.getPage(null, 0);
					return page1.Icon;
				}
				catch (Exception)
				{
				}
				return null;
			}
		}

		#endregion

		private System.Windows.Forms.Label labelSelectProperties;

	 
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Designer generated
        private System.Windows.Forms.ToolTip toolTip1;
		private Wizard theWizard;

		/// <summary>
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.IContainer components;

		private System.Windows.Forms.CheckedListBox checkedListBoxColumns;
		private System.Windows.Forms.Button buttonMoveUp;
		private System.Windows.Forms.Button buttonMoveDown;

		/// <summary> 
		/// Required method for Designer support 
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.labelSelectProperties = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.checkedListBoxColumns = new System.Windows.Forms.CheckedListBox();
            this.buttonMoveUp = new System.Windows.Forms.Button();
            this.buttonMoveDown = new System.Windows.Forms.Button();
            this.labelChooseDataFormStyle = new System.Windows.Forms.Label();
            this.comboBoxDataFormStyle = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // labelSelectProperties
            // 
            this.labelSelectProperties.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSelectProperties.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(32)))), ((int)(((byte)(5)))));
            this.labelSelectProperties.Location = new System.Drawing.Point(16, 64);
            this.labelSelectProperties.Name = "labelSelectProperties";
            this.labelSelectProperties.Size = new System.Drawing.Size(208, 17);
            this.labelSelectProperties.TabIndex = 13;
            this.labelSelectProperties.Text = "Select the properties to be displayed";
            // 
            // checkedListBoxColumns
            // 
            this.checkedListBoxColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkedListBoxColumns.Location = new System.Drawing.Point(232, 64);
            this.checkedListBoxColumns.Name = "checkedListBoxColumns";
            this.checkedListBoxColumns.Size = new System.Drawing.Size(248, 169);
            this.checkedListBoxColumns.TabIndex = 15;
            this.toolTip1.SetToolTip(this.checkedListBoxColumns, "Choose the member that should be viewed");
            this.checkedListBoxColumns.SelectedIndexChanged += new System.EventHandler(this.checkedListBox1_SelectedIndexChanged);
            // 
            // buttonMoveUp
            // 
            this.buttonMoveUp.Location = new System.Drawing.Point(112, 131);
            this.buttonMoveUp.Name = "buttonMoveUp";
            this.buttonMoveUp.Size = new System.Drawing.Size(75, 23);
            this.buttonMoveUp.TabIndex = 16;
            this.buttonMoveUp.Text = "MoveUp";
            this.toolTip1.SetToolTip(this.buttonMoveUp, "Change the order of the member in the dialog");
            this.buttonMoveUp.Click += new System.EventHandler(this.buttonMoveUp_Click);
            // 
            // buttonMoveDown
            // 
            this.buttonMoveDown.Location = new System.Drawing.Point(112, 171);
            this.buttonMoveDown.Name = "buttonMoveDown";
            this.buttonMoveDown.Size = new System.Drawing.Size(75, 23);
            this.buttonMoveDown.TabIndex = 17;
            this.buttonMoveDown.Text = "MoveDown";
            this.toolTip1.SetToolTip(this.buttonMoveDown, "Change the order of the member in the dialog");
            this.buttonMoveDown.Click += new System.EventHandler(this.buttonMoveDown_Click);
            // 
            // labelChooseDataFormStyle
            // 
            this.labelChooseDataFormStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelChooseDataFormStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(32)))), ((int)(((byte)(5)))));
            this.labelChooseDataFormStyle.Location = new System.Drawing.Point(16, 19);
            this.labelChooseDataFormStyle.Name = "labelChooseDataFormStyle";
            this.labelChooseDataFormStyle.Size = new System.Drawing.Size(208, 24);
            this.labelChooseDataFormStyle.TabIndex = 20;
            this.labelChooseDataFormStyle.Text = "Choose the data form style";
            // 
            // comboBoxDataFormStyle
            // 
            this.comboBoxDataFormStyle.Location = new System.Drawing.Point(232, 19);
            this.comboBoxDataFormStyle.Name = "comboBoxDataFormStyle";
            this.comboBoxDataFormStyle.Size = new System.Drawing.Size(248, 21);
            this.comboBoxDataFormStyle.TabIndex = 21;
            this.comboBoxDataFormStyle.SelectedIndexChanged += new System.EventHandler(this.comboBoxDataFormStyle_SelectedIndexChanged);
            // 
            // Page4b
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.comboBoxDataFormStyle);
            this.Controls.Add(this.labelChooseDataFormStyle);
            this.Controls.Add(this.buttonMoveDown);
            this.Controls.Add(this.buttonMoveUp);
            this.Controls.Add(this.checkedListBoxColumns);
            this.Controls.Add(this.labelSelectProperties);
            this.Name = "Page4b";
            this.Size = new System.Drawing.Size(496, 256);
            this.Load += new System.EventHandler(this.Page4b_Load);
            this.ResumeLayout(false);

		}
        private System.Windows.Forms.Label labelChooseDataFormStyle;
        private ComboBox comboBoxDataFormStyle;
		#endregion

		/// <summary>
		/// Every time the page becomes visible, InitializeParam resets the style to the grid view.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);
			if (this.Visible)
				InitializeParam(theWizard);
		}

		#region
		public Page4b()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();


			// The DataGridView styles come first; InitializeParam selects ALLOBJECTINDATAGRIDVIEW.
			comboBoxDataFormStyle.Items.AddRange(new object[] { ALLOBJECTINDATAGRIDVIEW, ONEOBJECTPERPAGEDATAGRIDVIEW, ALLOBJECTINDATAGRID, ONEOBJECTPERPAGE });

			// Default help event handler
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Page4b_HelpRequested);
			this.SuspendLayout();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Enables MoveUp above index 0 and MoveDown below the last index. With three entries,
		/// index 0 enables only MoveDown, index 2 enables only MoveUp, and no selection (-1)
		/// disables both.
		/// </summary>
		private void checkedListBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int index = checkedListBoxColumns.SelectedIndex;
			if (index > 0)
			{
				this.buttonMoveUp.Enabled = true;
			}
			else
			{
				buttonMoveUp.Enabled = false;
			}
			if (index >= 0 && index < this.checkedListBoxColumns.Items.Count - 1)
			{
				this.buttonMoveDown.Enabled = true;
			}
			else
			{
				buttonMoveDown.Enabled = false;
			}
			columnsChanged = true;
		}

        

		private void Page4b_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			theWizard.WizardLibrary_HelpRequested(sender, hlpevent);
		}

		/// <summary>
		/// Check states are swapped first while the selection moves up one, and then the items
		/// themselves are swapped, so each property keeps its own check mark and stays selected.
		/// For example, moving a checked entry at 2 above an unchecked one at 1 leaves it checked
		/// at 1 and the other unchecked at 2.
		/// </summary>
		private void buttonMoveUp_Click(object sender, System.EventArgs e)
		{
			int index = this.checkedListBoxColumns.SelectedIndex;
			if (index > 0)
			{
				columnsChanged = true;
				int i = index;
				bool ichecked = this.checkedListBoxColumns.GetItemChecked(i);
				this.checkedListBoxColumns.SelectedIndex -= 1;
				bool minueschecked = this.checkedListBoxColumns.GetItemChecked(this.checkedListBoxColumns.SelectedIndex);
				this.checkedListBoxColumns.SetItemChecked(i, minueschecked);
				this.checkedListBoxColumns.SetItemChecked(this.checkedListBoxColumns.SelectedIndex, ichecked);

				object selectedObject = this.checkedListBoxColumns.Items[index - 1];
				this.checkedListBoxColumns.Items[index - 1] = this.checkedListBoxColumns.Items[index];
				this.checkedListBoxColumns.Items[index] = selectedObject;
			}


		}
		/// <summary>
		/// Mirror of buttonMoveUp_Click, guarded so the last entry cannot move down.
		/// </summary>
		private void buttonMoveDown_Click(object sender, System.EventArgs e)
		{
			int index = this.checkedListBoxColumns.SelectedIndex;
			if (index >= 0 && index < this.checkedListBoxColumns.Items.Count - 1)
			{
				columnsChanged = true;
				int i = index;
				bool ichecked = this.checkedListBoxColumns.GetItemChecked(i);
				this.checkedListBoxColumns.SelectedIndex += 1;
				bool plusschecked = this.checkedListBoxColumns.GetItemChecked(this.checkedListBoxColumns.SelectedIndex);
				this.checkedListBoxColumns.SetItemChecked(i, plusschecked);
				this.checkedListBoxColumns.SetItemChecked(this.checkedListBoxColumns.SelectedIndex, ichecked);

				object selectedObject = this.checkedListBoxColumns.Items[index + 1];
				this.checkedListBoxColumns.Items[index + 1] = this.checkedListBoxColumns.Items[index];
				this.checkedListBoxColumns.Items[index] = selectedObject;
			}

		}



		/// <summary>
		/// Either grid text disables the list and both move buttons; the one-object-per-page styles
		/// enable them.
		/// </summary>
		private void comboBoxDataFormStyleChanged()
		{
			string selectedItem = comboBoxDataFormStyle.Text;
			bool enabled = selectedItem != ALLOBJECTINDATAGRID && selectedItem != ALLOBJECTINDATAGRIDVIEW;
			this.checkedListBoxColumns.Enabled = enabled;
			this.buttonMoveUp.Enabled = enabled;
			this.buttonMoveDown.Enabled = enabled;
		}

		private void comboBoxDataFormStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			comboBoxDataFormStyleChanged();

			// Text that matches none of the four constants leaves DataFormStyle unchanged.
			switch (comboBoxDataFormStyle.Text)
			{
				case ALLOBJECTINDATAGRIDVIEW:
					DataFormStyle = FormStyle.ALLOBJECTINDATAGRIDVIEW;
					break;
				case ALLOBJECTINDATAGRID:
					DataFormStyle = FormStyle.ALLOBJECTINDATAGRID;
					break;
				case ONEOBJECTPERPAGE:
					DataFormStyle = FormStyle.ONEOBJECTPERPAGE;
					break;
				case ONEOBJECTPERPAGEDATAGRIDVIEW:
					DataFormStyle = FormStyle.ONEOBJECTPERPAGEDATAGRIDVIEW;
					break;
			}
		}
	}
}
