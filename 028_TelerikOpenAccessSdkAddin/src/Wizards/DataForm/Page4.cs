/*
 * Lets the user pick the persistent class that a generated ObjectView is rooted on, then adds that
 * ObjectView to the newly created form in the Visual Studio designer. FormParameter builds the
 * class list from the first wizard page and holds the chosen index. InitializeParam binds that
 * list to the combo on Load and every time the page becomes visible. PerformWork1 copies the combo
 * index back into FormParameter, and PerformWork2 later reads it to set the view's RootType,
 * connect the view to the component added by the previous page and bind it to the first DataGrid
 * on the form. Changing the selection resets the following page so its member list follows.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using InsideVSNet.WizardLibrary;
using Telerik.OpenAccess.Sdk.Addin.Design;

namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm
{
	/// <summary>
	/// Wizard page that generates an ObjectView for the selected persistent class.
	/// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Page4 : UserControl, IWizardPage
	{

		#region IWizardPage Members

		/// <summary>
		/// Only stores the wizard; the class list is built later in InitializeParam, when the page
		/// loads or is shown.
		/// </summary>
		public void Initialize(InsideVSNet.WizardLibrary.WizardLibrary baseWizard)
		{
			theWizard = (Wizard)baseWizard;
		}


        /// <summary>
        /// The setter writes to FormParameter (when it exists) and to the combo so the two stay in
        /// step; the getter reads only the combo.
        /// </summary>
        public int SelectedClassIndex
        {
            get
            {
                return comboRootType.SelectedIndex;
            }
            set
            {
                if (param != null)
                {
                    param.SelectedClassIndex = value;
                }
                comboRootType.SelectedIndex = value;
            }
        }

        /// <summary>
        /// Copies the current combo index into FormParameter before reading, so the result follows
        /// the live selection; null before InitializeParam has created the parameter object.
        /// </summary>
        public object SelectedClass
        {
            get
            {
                if (param != null)
                {
                    param.SelectedClassIndex = this.SelectedClassIndex;
                    return param.SelectedClass;
                }
                return null;
            }
        }

		/// <summary>
		/// Disables the wizard and captures the mouse while the combo is rebound; the finally block
		/// restores both even if binding throws.
		/// </summary>
		public void InitializeParam(Wizard baseWizard)
		{
			baseWizard.Enabled = false;
			baseWizard.Capture = true;
			try
			{
			// Cleared so comboRootType_SelectedIndexChanged ignores the index changes raised while
			// DataSource and SelectedIndex are reassigned below.
			initialized = false;
			theWizard = baseWizard;
            // Created only once, so the chosen index survives the repeated calls made from Load
            // and OnVisibleChanged.
            if (param == null)
            {
                param = new FormParameter(baseWizard);
            }
			// A negative index means nothing was chosen yet (FormParameter starts at -1). It is
			// then seeded from the page one step back, or set to 0 if that page is not a Page3 or
			// cannot be read.
			if ((baseWizard != null) &&(param.SelectedClassIndex < 0))
			{
				try
				{
					param.SelectedClassIndex = ((Page3)baseWizard.getPage(this, -1)).SelectedClassIndex;
				}
				catch (Exception)
				{
					param.SelectedClassIndex = 0;
				}
			}
           
            // Entries are DictionaryEntry pairs of class name and class type, so Key is displayed
            // and Value is the combo value.
            comboRootType.DataSource = param.Persclasses;
            comboRootType.DisplayMember = "Key";
            comboRootType.ValueMember = "Value";
            // Rebinding the data source can move the selection, so the stored index is applied
            // again afterwards.
            comboRootType.SelectedIndex = param.SelectedClassIndex;
			initialized = true;
			}
			finally
			{
			baseWizard.Capture = false;
			baseWizard.Enabled = true;
			}
		}
		public void PageEntered()
		{
		}

		public void PageLeaved()
		{
		}

		public bool VerifyNext()
		{
			return true;
		}

		/// <summary>
		/// Saves the combo index so PerformWork2 resolves the same class even if the combo is
		/// rebound in between.
		/// </summary>
		public void PerformWork1(InsideVSNet.WizardLibrary.WizardLibrary baseWizard)
		{
			param.SelectedClassIndex = comboRootType.SelectedIndex;
		}

		/// <summary>
		/// Each step runs in its own try block so that a failure in one, such as a missing designer
		/// service, does not stop the later ones. If the outer block fails, the exception is
		/// swallowed and addedComponent is not updated.
		/// </summary>
		public void PerformWork2(InsideVSNet.WizardLibrary.WizardLibrary baseWizard)
		{
			EnvDTE.ProjectItem projectItem = null;
			EnvDTE.Window win = null;
			Page1 myPage1 = null;
            System.ComponentModel.Design.IDesignerHost designer = null;
			try
			{
				// The first page (index 0) holds the project item created for the new form;
				// opening it in designer view yields the IDesignerHost of that form.
				myPage1 = (Page1)baseWizard.getPage(null, 0);
				if (myPage1 != null)
				{
					projectItem = myPage1.AddedProjectItem;
					if (projectItem != null)
					{
						win = projectItem.Open(EnvDTE.Constants.vsViewKindDesigner);
						designer = (System.ComponentModel.Design.IDesignerHost)win.Object;
					}
				}
			}
			catch (Exception)
			{
			}

			Page3 myPage3 = null;
			try
			{
				// getPage(this, -1) returns the page one step back, which is expected to be a
				// Page3 that has already added a component to the form.
				myPage3 = (Page3)baseWizard.getPage(this, -1);
			}
			catch (Exception)
			{
			}

			if ((designer != null) && (myPage3 != null))
			{
				if (myPage3.AddedComponent != null)
				{
					try
					{
						ObjectView childView = null;
						try
						{
							// Creating the view on the designer's container makes it a component
							// of the form being designed. The previous page's component then
							// becomes its object provider.
							childView = new ObjectView(designer.Container);
							childView.ObjectProvider = myPage3.AddedComponent;
						}
						catch (Exception)
						{
						}
                        try
                        {
                            // SelectedClass is the Value of the chosen entry, which is the class
                            // type; if the cast fails, RootType is left unset.
                            childView.RootType = (Type)param.SelectedClass;
                        }
                        catch (Exception)
                        {
                        }
						try
						{
							// Asks the designer to reference the assembly that defines ObjectView,
							// so the project hosting the form can compile code that uses it.
							ITypeResolutionService rs = (ITypeResolutionService)designer.GetService(typeof(ITypeResolutionService));
							rs.ReferenceAssembly(typeof(ObjectView).Assembly.GetName());
						}
						catch (Exception)
						{
						}

						ArrayList components = null;
						// Only the first DataGrid found on the form, if there is one, is bound to
						// the new view; any further grids are left alone.
						components = DesignHelper.GetFilteredComponents(designer, null, typeof(System.Windows.Forms.DataGrid));
						int numberOfComponents = components.Count;
						if (numberOfComponents > 0)
						{

							System.Windows.Forms.DataGrid dg = (System.Windows.Forms.DataGrid)components[0];
							dg.DataSource = childView;
						}

						// Kept so later pages can read it through AddedComponent.
						this.addedComponent = childView;
					}
					catch (Exception exp)
					{
						string exps = exp.Message;
					}
				}
			}
		}

        public ObjectView AddedComponent
        {
            get
            {
                return this.addedComponent;
            }
        }
		public void ShowHelp()
		{
		}
		#endregion

		/// <summary>
		/// Load and OnVisibleChanged both rebuild the combo, so it reflects choices made on earlier
		/// pages.
		/// </summary>
		private void Page4_Load(object sender, System.EventArgs e)
		{
			InitializeParam(theWizard);
		}

		#region IWizardPage Properties

		public string HeadingLabel
		{
			get
			{
				return "Generate an ObjectView";
			}
		}

		public string DescriptionLabel
		{
			get
			{
				return "An ObjectView can be used as DataSource for several data bound GUI elements.";
			}
		}

		/// <summary>
		/// Reuses the first page's icon; returns null if that page is missing or of another type.
		/// </summary>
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


		#region Inner FormParameter class

        /// <summary>
        /// Holds the class list offered in the combo and the chosen index. It is created once per
        /// Page4 and outlives rebinding of the combo.
        /// </summary>
        internal class FormParameter
        {
            private ArrayList persclasses;

            private int selectedClassIndex;

            /// <summary>
            /// Reads ExistingPersistentClasses from the first page. Each value there is an object
            /// array with the class in slot 0 and a flag in slot 1, and only entries whose flag is
            /// false are kept.
            /// </summary>
            public FormParameter(Wizard theWizard)
            {
                try
                {
                    Page1 myPage1 = null;
                    myPage1 = (Page1)theWizard.getPage(null, 0);
                    if (myPage1 != null)
                    {
                        persclasses = new ArrayList();
                        foreach (DictionaryEntry de in myPage1.ExistingPersistentClasses)
                        {
                            object[] wrapper = de.Value as object[];
                            if (!(bool)wrapper[1])
                            {
                                //ok,we have to wrap the 'classtype (what ever type it is) inside a dictionaryEntry Type
                                persclasses.Add(new DictionaryEntry(de.Key, wrapper[0]));
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // On any failure, the list comes from DesignHelper.BuildKeyDataList(null)
                    // instead.
                    persclasses = DesignHelper.BuildKeyDataList(null);
                }

                // Guarantees at least one entry, so the combo always has something to select.
                if (persclasses.Count == 0)
                {
                    // Add an <empty> entry.
                    persclasses.Add(new KeyDataAsStringAndObject("<empty>", null));
                }
                // -1 marks that no class has been chosen yet; InitializeParam treats any negative
                // index this way.
                selectedClassIndex = -1;
            }

            public object Persclasses
            {
                get
                {
                    return persclasses;
                }
            }

            public int SelectedClassIndex
            {
                get
                {
                    return selectedClassIndex;
                }
                set
                {
                    this.selectedClassIndex = value;
                }
            }

            /// <summary>
            /// Returns the Value of the entry at the stored index. It returns null when the index
            /// is out of range or the entry is not a DictionaryEntry, because the exception is
            /// caught.
            /// </summary>
            public object SelectedClass
            {
                get
                {
                    object selected = null;
                    try
                    {

                        DictionaryEntry kv = (DictionaryEntry)persclasses[this.selectedClassIndex];
                        selected = kv.Value;
                    }
                    catch (Exception ee)
                    {
                        ee.ToString();
                    }
                    return selected;
                }

                // Looks the type up by full name and stores its position, defaulting to 0. With
                // keys "A.Customer" and "A.Order", setting typeof(A.Order) gives 1, while null, a
                // non-Type value or an unknown name gives 0.
                set
                {
                    selectedClassIndex = 0;
                    if (value != null && persclasses != null)
                    {
                        Type type = value as Type;
                        if (type != null)
                        {
                            int count = 0;
                            foreach (object obj in persclasses)
                            {
                                DictionaryEntry kv = (DictionaryEntry)obj;
                                if (kv.Key.Equals(type.FullName))
                                {
                                    selectedClassIndex = count;
                                    break;
                                }
                                count++;
                            }
                        }
                    }
                }
            }
        }

		#endregion

		/// <summary>
		/// Created hidden (Visible is false in InitializeComponent); its index still drives
		/// SelectedClass and PerformWork1.
		/// </summary>
		private System.Windows.Forms.ComboBox comboRootType;
		private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolTip toolTip1;
		private Wizard theWizard;
		/// <summary>
		/// True only after InitializeParam has finished binding; guards the selection handler.
		/// </summary>
		bool initialized = false;
        private FormParameter param;
        private ObjectView addedComponent;

		private void Page4_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			theWizard.WizardLibrary_HelpRequested(sender, hlpevent);
		}

	 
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
        private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox autoAdd;
		private System.Windows.Forms.CheckBox autoDel;
		private System.Windows.Forms.CheckBox allowListChg;
		private System.Windows.Forms.CheckBox allowUpd;

		/// <summary> 
		/// Required method for Designer support 
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.comboRootType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.autoAdd = new System.Windows.Forms.CheckBox();
            this.autoDel = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.allowListChg = new System.Windows.Forms.CheckBox();
            this.allowUpd = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // comboRootType
            // 
            this.comboRootType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboRootType.Location = new System.Drawing.Point(32, 208);
            this.comboRootType.Name = "comboRootType";
            this.comboRootType.Size = new System.Drawing.Size(448, 21);
            this.comboRootType.TabIndex = 14;
            this.comboRootType.Text = "Select a root type";
            this.toolTip1.SetToolTip(this.comboRootType, "Persistent class type that defines the kind of GUI connection");
            this.comboRootType.Visible = false;
            this.comboRootType.SelectedIndexChanged += new System.EventHandler(this.comboRootType_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(32)))), ((int)(((byte)(5)))));
            this.label1.Location = new System.Drawing.Point(16, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(448, 17);
            this.label1.TabIndex = 13;
            this.label1.Text = "Select Persistence Behavior";
            // 
            // autoAdd
            // 
            this.autoAdd.Checked = true;
            this.autoAdd.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autoAdd.Location = new System.Drawing.Point(16, 56);
            this.autoAdd.Name = "autoAdd";
            this.autoAdd.Size = new System.Drawing.Size(96, 24);
            this.autoAdd.TabIndex = 15;
            this.autoAdd.Text = "Auto-Add";
            this.autoAdd.CheckedChanged += new System.EventHandler(this.autoAdd_CheckedChanged);
            // 
            // autoDel
            // 
            this.autoDel.Checked = true;
            this.autoDel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autoDel.Location = new System.Drawing.Point(16, 80);
            this.autoDel.Name = "autoDel";
            this.autoDel.Size = new System.Drawing.Size(96, 24);
            this.autoDel.TabIndex = 16;
            this.autoDel.Text = "Auto-Delete";
            this.autoDel.CheckedChanged += new System.EventHandler(this.autoDel_CheckedChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(120, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(344, 48);
            this.label2.TabIndex = 17;
            this.label2.Text = "Selected Persistence Behavior";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // allowListChg
            // 
            this.allowListChg.Location = new System.Drawing.Point(16, 120);
            this.allowListChg.Name = "allowListChg";
            this.allowListChg.Size = new System.Drawing.Size(176, 24);
            this.allowListChg.TabIndex = 18;
            this.allowListChg.Text = "Allow List Change";
            this.allowListChg.CheckedChanged += new System.EventHandler(this.allowListChg_CheckedChanged);
            // 
            // allowUpd
            // 
            this.allowUpd.Location = new System.Drawing.Point(16, 152);
            this.allowUpd.Name = "allowUpd";
            this.allowUpd.Size = new System.Drawing.Size(176, 24);
            this.allowUpd.TabIndex = 19;
            this.allowUpd.Text = "Allow Modification";
            // 
            // Page4
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.allowUpd);
            this.Controls.Add(this.allowListChg);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.autoDel);
            this.Controls.Add(this.autoAdd);
            this.Controls.Add(this.comboRootType);
            this.Controls.Add(this.label1);
            this.Name = "Page4";
            this.Size = new System.Drawing.Size(496, 256);
            this.Load += new System.EventHandler(this.Page4_Load);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Re-runs InitializeParam each time the page is shown, so returning to it rebinds the
		/// list.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);
			if (this.Visible)
				InitializeParam(theWizard);
		}

		#region
		public Page4()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Default help event handler
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Page4_HelpRequested);
			this.SuspendLayout();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// After initialization, a real change of root type resets the next page (offset +1, a
		/// Page4b) so its property list is rebuilt for the new class; errors there are ignored.
		/// </summary>
		private void comboRootType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (initialized && comboRootType.SelectedIndex >= 0 && comboRootType.SelectedItem != null)
			{
				try
				{
					Page4b myPage4b = (Page4b) theWizard.getPage(this, 1);
					myPage4b.Reset();
				}
				catch (Exception)
				{
				}
			}
		}

		private void allowListChg_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		private void autoAdd_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		private void autoDel_CheckedChanged(object sender, System.EventArgs e)
		{
		}
	}
}
