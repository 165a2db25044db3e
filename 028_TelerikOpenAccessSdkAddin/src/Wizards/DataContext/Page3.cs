/*
 * Wizard page that lets the user pick a persistent class and then places a configured
 * ObjectProvider component on the designer of the project item added earlier. InitializeParam
 * fills the class combo from a FormParameter kept across visits and maps the stored where
 * condition back to its query template. PerformWork1 saves the selection into that parameter.
 * PerformWork2 opens the added item in the designer, reads the helper type name from the preceding
 * Page2 and copies class, result type, query and names into a new ObjectProvider, exposed through
 * AddedComponent.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using EnvDTE;
using System.Collections;
using System.ComponentModel;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Sdk.Addin.Core;
using Telerik.OpenAccess.Sdk.Addin.Model;
using InsideVSNet.WizardLibrary;
using System.ComponentModel.Design;

namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataContext
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Page3 : WizardPage
	{
        #region Attributes
        private System.Windows.Forms.ComboBox comboPersClass;
        /// <summary>
        /// Stays false while InitializeParam rebinds the combo, so SelectedIndexChanged events
        /// raised by setting DataSource and SelectedIndex are ignored until setup is done.
        /// </summary>
        private bool initialized=false;
		/// <summary>
		/// Created on the first InitializeParam and kept afterwards, so the selection and query
		/// text survive when the user returns to this page.
		/// </summary>
		private FormParameter param=null;
        /// <summary>
        /// initialQuery is the select template containing the %AliasName% placeholder; origQuery is
        /// the where condition, rewritten in terms of that template when it matches.
        /// </summary>
        private string origQuery=null, initialQuery=null;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label pClassLabel;
        private System.Windows.Forms.Label labelChoosePersistentClass;
        /// <summary>
        /// Set only when PerformWork2 finishes configuring the provider without an exception;
        /// otherwise it stays null.
        /// </summary>
        private ObjectProvider addedComponent = null;
        #endregion        
        public Page3()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                    components.Dispose();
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
            this.comboPersClass = new System.Windows.Forms.ComboBox();
            this.pClassLabel = new System.Windows.Forms.Label();
            this.labelChoosePersistentClass = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // comboPersClass
            // 
            this.comboPersClass.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboPersClass.Location = new System.Drawing.Point(128, 56);
            this.comboPersClass.Name = "comboPersClass";
            this.comboPersClass.Size = new System.Drawing.Size(352, 21);
            this.comboPersClass.TabIndex = 30;
            this.comboPersClass.Text = "Select a persistent class.";
            this.toolTip1.SetToolTip(this.comboPersClass, "Persistent class to be handled by the generated data form.");
            this.comboPersClass.SelectedIndexChanged += new System.EventHandler(this.comboPersClass_SelectedIndexChanged);
            // 
            // pClassLabel
            // 
            this.pClassLabel.Location = new System.Drawing.Point(16, 56);
            this.pClassLabel.Name = "pClassLabel";
            this.pClassLabel.Size = new System.Drawing.Size(112, 17);
            this.pClassLabel.TabIndex = 29;
            this.pClassLabel.Text = "Persistent Class";
            // 
            // labelChoosePersistentClass
            // 
            this.labelChoosePersistentClass.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelChoosePersistentClass.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(32)))), ((int)(((byte)(5)))));
            this.labelChoosePersistentClass.Location = new System.Drawing.Point(16, 16);
            this.labelChoosePersistentClass.Name = "labelChoosePersistentClass";
            this.labelChoosePersistentClass.Size = new System.Drawing.Size(456, 16);
            this.labelChoosePersistentClass.TabIndex = 35;
            this.labelChoosePersistentClass.Text = "Choose the entity sets to be exposed as properties in the entity container to be" +
    " generated.";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // Page3
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.labelChoosePersistentClass);
            this.Controls.Add(this.comboPersClass);
            this.Controls.Add(this.pClassLabel);
            this.Name = "Page3";
            this.Size = new System.Drawing.Size(496, 256);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        #region Methods
        public override void InitializeParam(WizardBase baseWizard)
        {
            base.InitializeParam (baseWizard);
            if (theWizard == null)
            {
                return;
            }
            initialized = false;
            // The wizard is disabled and captures input while the lists load; both are restored at
            // the end of this method.
            baseWizard.Enabled = false;
            baseWizard.Capture = true;
            if (param == null) { param = new FormParameter(); }

            initialQuery = param.SelectStatement;
            origQuery = param.WhereCondition;
            // InitLists fills Persclasses, whose items are read below as DictionaryEntry values
            // holding a Type, shown by Key.
            param.InitLists(baseWizard);

            comboPersClass.DisplayMember = "Key";
            comboPersClass.ValueMember = "Value";
            comboPersClass.DataSource = param.Persclasses;
            comboPersClass.SelectedIndex = param.SelectedClassIndex;

            try
            {
                // Any failure here, such as no selection, a non-Type value or a null string, is
                // swallowed and origQuery keeps the raw where condition.
                object o = ((DictionaryEntry)comboPersClass.SelectedItem).Value;
                Type type = (Type)o;
                string aliasName = type.Name;
                // The placeholder becomes the class's short Name, e.g. Customer rather than its
                // namespace-qualified name.
                string query = initialQuery.Replace("%AliasName%", aliasName);
                
                // A where condition identical to the expanded template is mapped back to the
                // unexpanded template.
                if(param.WhereCondition.Equals(query))
                {
                    origQuery = initialQuery;
                }

                else if(param.WhereCondition.IndexOf(query) == 0)
                {
                    // When the condition only begins with the expanded template, the template is
                    // kept and the condition's text from index query.Length - 1 onward is
                    // appended, so the last character of the expanded part comes before the extra
                    // tail.
                    origQuery = initialQuery + param.WhereCondition.Substring(query.Length - 1);
                }
            }
            catch (Exception)
            {
            }

            initialized = true;

            // Called directly now that initialized is true, so the handler runs once for the final
            // selection.
            comboPersClass_SelectedIndexChanged(null, null);
            baseWizard.Capture = false;
            baseWizard.Enabled = true;
        }

        public override void PerformWork1(InsideVSNet.WizardLibrary.WizardLibrary baseWizard)
        {
            param.SelectedClassIndex = comboPersClass.SelectedIndex;            
            param.WebMethod = null;
        }

        public override void PerformWork2(InsideVSNet.WizardLibrary.WizardLibrary baseWizard)
        {
            IDesignerHost designerHost = null;
            ProjectItem projectItem;
            Window openedWindow = null;

            try
            {
                projectItem = this.AddedProjectItem;

                // Without an added project item no designer host is obtained and no provider is
                // created below.
                if (projectItem != null)
                {
                    openedWindow = projectItem.Open(EnvDTE.Constants.vsViewKindDesigner);
                    object designObject = openedWindow.Object;
                    designerHost = (IDesignerHost)designObject;
                }
            }
            catch (Exception)
            {
            }

            Page2 page2 = null;

            try
            {
                // Offset -1 asks for the page before this one; a failed lookup or cast leaves
                // page2 null and the provider type name unset.
                page2 = (Page2)baseWizard.getPage(this, -1);
            }
            catch (Exception)
            {
                //no page exists
            }

            if (designerHost != null)
            {
                ObjectProvider op = null;
                try
                {
                    // Created in the designer's container, so the provider becomes a component of
                    // the opened designer document.
                    op = new ObjectProvider(designerHost.Container);
                    if (page2 != null)
                    {
                        // A newly generated helper lives in the project's default namespace, so
                        // MyApp and Helper give MyApp.Helper; an existing helper's name is used as
                        // entered.
                        if (page2.CreateNewHelper)
                        {
                            string ns = theWizard.ActiveProject.GetDefaultNamespace();
                            op.ObjectContextProviderTypeName = ns + "." + page2.HelperTypeName;
                        }
                        else
                        {
                            op.ObjectContextProviderTypeName = page2.HelperTypeName;
                        }
                    }
                    op.UsePrivateObjectContext = param.UsePrivateScope;
                    try
                    {
                        // A null or non-Type selection throws here and leaves BaseType unset
                        // without stopping the rest of the setup.
                        op.BaseType = (Type)param.SelectedClass;
                    }
                    catch (Exception)
                    {
                        //no type selected
                    }

                    // Only the exact strings Query and Request choose a result method; any other
                    // value leaves the provider's default.
                    if (param.ResultType.Equals("Query"))
                    {
                        op.ResultMethod = ObjectProvider.ResultMethodType.Query;
                    }
                    else if (param.ResultType.Equals("Request"))
                    {
                        op.ResultMethod = ObjectProvider.ResultMethodType.Request;
                    }

                    op.OQLStatement = param.WhereCondition;
                    op.ResultName = param.ResultName;
                    op.RequestName = param.WebMethod;

                    this.addedComponent = op;  
                }
                catch (Exception ex)
                {
                    string exm = ex.Message;
                }
            }
            if (openedWindow != null)
            {
                openedWindow.Activate();
            }
        }

        #endregion
        #region Properties

        public int SelectedClassIndex
        {
            get
            {
                return comboPersClass.SelectedIndex;
            }
        }

        public Type SelectedClass
        {
            get
            {
                if (param != null)
                {
                    // Reading this property writes the current combo index into param, so it
                    // changes shared state; it returns null before InitializeParam has created
                    // param.
                    param.SelectedClassIndex = SelectedClassIndex;
                    return (Type)param.SelectedClass;
                }
                return null;
            }
        }


        public ObjectProvider AddedComponent
        {
            get
            {
                return this.addedComponent;
            }
        }

        #endregion
        #region Event Handling

        private void comboPersClass_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (initialized && comboPersClass.SelectedIndex >= 0 && comboPersClass.SelectedItem != null && origQuery != null)
            {
                try
                {
                    object o = ((DictionaryEntry)comboPersClass.SelectedItem).Value;
                    string name = ((System.Type)o).Name;
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        #region Abstract Property Implementations

        public override string HeadingLabel {
            get
            {
                return "Generate an ObjectProvider";
            }
        }

        public override string DescriptionLabel {
            get
            {
                return "The ObjectProvider specifies which objects are to be displayed.";
            }
        }

        #endregion
    }
}
