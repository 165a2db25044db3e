/*
 * Implements the wizard page where the user either names a new IObjectContext provider or picks an
 * existing helper type found by Page1. InitializeParam runs on Load and fills the choices only
 * once, guarded by param. It selects the first existing type that lies in the project's default
 * namespace, then applies the enable rules and refreshes the error icon. Keystroke filtering on
 * KeyDown and KeyPress, together with the language-keyword check on Leave, keep the new name
 * usable as a type name. PerformWork1 makes that name unique among the project's items,
 * PerformWork2 starts the generation only for the context-provider wizard, and the public
 * properties expose the final choice.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using InsideVSNet.WizardLibrary;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.Core;
using WizardLib = InsideVSNet.WizardLibrary;
using System.Text.RegularExpressions;
using Telerik.OpenAccess.Sdk;


namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm {
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Page2 : System.Windows.Forms.UserControl, InsideVSNet.WizardLibrary.IWizardPage {
        private System.Windows.Forms.ComboBox comboBoxHelperTypes;
        private System.Windows.Forms.RadioButton radioButtonCreate;
        private System.Windows.Forms.RadioButton radioButtonUse;
        private System.Windows.Forms.Label labelWhichObjectContextprovider;

        private AddWizard theWizard;
        /// <summary>
        /// Set in Initialize, and decides whether PerformWork2 triggers generation.
        /// </summary>
        private bool isContextProviderWizard;
        /// <summary>
        /// Used only as a first-load marker; once it is set, later loads skip repopulating the
        /// controls, so the user's choices survive.
        /// </summary>
        private Page2.FormParameter param;
        private System.Windows.Forms.TextBox textBoxCreateNew;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.CheckBox checkBoxUseContainer;
        private System.ComponentModel.IContainer components;

        public Page2() {
            InitializeComponent();

            // Control won't receive the messages automatically; you have to
            // Hook in the HelpRequested event handler and call the WizardLibrary.

            this.HelpRequested += new HelpEventHandler(Page2_HelpRequested);
            this.SuspendLayout();
            this.ResumeLayout(false);

            isContextProviderWizard = false;
        }

        private void Page2_HelpRequested(object sender, HelpEventArgs hlpevent) {
            theWizard.WizardLibrary_HelpRequested(sender, hlpevent);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.comboBoxHelperTypes = new System.Windows.Forms.ComboBox();
            this.textBoxCreateNew = new System.Windows.Forms.TextBox();
            this.radioButtonCreate = new System.Windows.Forms.RadioButton();
            this.radioButtonUse = new System.Windows.Forms.RadioButton();
            this.labelWhichObjectContextprovider = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxUseContainer = new System.Windows.Forms.CheckBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBoxHelperTypes
            // 
            this.comboBoxHelperTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.errorProvider1.SetIconAlignment(this.comboBoxHelperTypes, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.comboBoxHelperTypes.ItemHeight = 13;
            this.comboBoxHelperTypes.Location = new System.Drawing.Point(48, 192);
            this.comboBoxHelperTypes.Name = "comboBoxHelperTypes";
            this.comboBoxHelperTypes.Size = new System.Drawing.Size(424, 21);
            this.comboBoxHelperTypes.TabIndex = 23;
            this.toolTip1.SetToolTip(this.comboBoxHelperTypes, "A generated class that provides an IObjectContext.");
            this.comboBoxHelperTypes.SelectedIndexChanged += new System.EventHandler(this.comboBoxHelperTypes_SelectedIndexChanged);
            // 
            // textBoxCreateNew
            // 
            this.textBoxCreateNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.errorProvider1.SetIconAlignment(this.textBoxCreateNew, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.textBoxCreateNew.Location = new System.Drawing.Point(48, 96);
            this.textBoxCreateNew.Name = "textBoxCreateNew";
            this.textBoxCreateNew.Size = new System.Drawing.Size(424, 20);
            this.textBoxCreateNew.TabIndex = 24;
            this.toolTip1.SetToolTip(this.textBoxCreateNew, "Enter a type name for the IObjectContext Provider (without a namespace)");
            this.textBoxCreateNew.TextChanged += new System.EventHandler(this.textBoxCreate_TextChanged);
            this.textBoxCreateNew.Validated += new System.EventHandler(this.textBoxCreateNew_Validated);
            this.textBoxCreateNew.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxCreateNew_KeyDown);
            this.textBoxCreateNew.Leave += new System.EventHandler(this.textBoxCreateNew_Leave);
            this.textBoxCreateNew.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxCreateNew_KeyPress);
            // 
            // radioButtonCreate
            // 
            this.radioButtonCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButtonCreate.Location = new System.Drawing.Point(32, 64);
            this.radioButtonCreate.Name = "radioButtonCreate";
            this.radioButtonCreate.Size = new System.Drawing.Size(144, 24);
            this.radioButtonCreate.TabIndex = 27;
            this.radioButtonCreate.Text = "Create a new";
            this.toolTip1.SetToolTip(this.radioButtonCreate, "Create a new IObjectContext Provider");
            this.radioButtonCreate.CheckedChanged += new System.EventHandler(this.radioButtonCreate_CheckedChanged);
            // 
            // radioButtonUse
            // 
            this.radioButtonUse.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButtonUse.Checked = true;
            this.radioButtonUse.Location = new System.Drawing.Point(32, 160);
            this.radioButtonUse.Name = "radioButtonUse";
            this.radioButtonUse.Size = new System.Drawing.Size(128, 24);
            this.radioButtonUse.TabIndex = 28;
            this.radioButtonUse.TabStop = true;
            this.radioButtonUse.Text = "Select an existing";
            this.toolTip1.SetToolTip(this.radioButtonUse, "Select an existing IObjectContext Provider");
            this.radioButtonUse.CheckedChanged += new System.EventHandler(this.radioButtonUse_CheckedChanged);
            // 
            // labelWhichObjectContextprovider
            // 
            this.labelWhichObjectContextprovider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelWhichObjectContextprovider.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWhichObjectContextprovider.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(32)))), ((int)(((byte)(5)))));
            this.labelWhichObjectContextprovider.Location = new System.Drawing.Point(32, 32);
            this.labelWhichObjectContextprovider.Name = "labelWhichObjectContextprovider";
            this.labelWhichObjectContextprovider.Size = new System.Drawing.Size(440, 23);
            this.labelWhichObjectContextprovider.TabIndex = 29;
            this.labelWhichObjectContextprovider.Text = "Which ObjectContextProvider do you want to use ?";
            // 
            // checkBoxUseContainer
            // 
            this.checkBoxUseContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxUseContainer.Location = new System.Drawing.Point(240, 64);
            this.checkBoxUseContainer.Name = "checkBoxUseContainer";
            this.checkBoxUseContainer.Size = new System.Drawing.Size(232, 24);
            this.checkBoxUseContainer.TabIndex = 30;
            this.checkBoxUseContainer.Text = "Create an ObjectContainerProvider";
            this.toolTip1.SetToolTip(this.checkBoxUseContainer, "Check if you work disconnected using an ObjectContainer.");
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // Page2
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.checkBoxUseContainer);
            this.Controls.Add(this.labelWhichObjectContextprovider);
            this.Controls.Add(this.radioButtonUse);
            this.Controls.Add(this.radioButtonCreate);
            this.Controls.Add(this.textBoxCreateNew);
            this.Controls.Add(this.comboBoxHelperTypes);
            this.Name = "Page2";
            this.Size = new System.Drawing.Size(496, 256);
            this.Load += new System.EventHandler(this.Page2_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region IWizardPage Member

        /// <summary>
        /// The context-provider wizard can only create a new provider, so the choice controls are
        /// hidden and the remaining ones moved up.
        /// </summary>
        public void Initialize(WizardLib.WizardLibrary baseWizard) {
            theWizard = (AddWizard)baseWizard;
            if (theWizard is ContextProviderWizard) {
                isContextProviderWizard = true;
                radioButtonCreate.Checked = true;
                radioButtonCreate.Visible = false;
                radioButtonUse.Visible = false;
                this.comboBoxHelperTypes.Visible = false;
                labelWhichObjectContextprovider.Text = "Enter a type name for the new ObjectContext Provider :";
                labelWhichObjectContextprovider.Location = new System.Drawing.Point(48, 64);
                checkBoxUseContainer.Location = new System.Drawing.Point(48, 128);
            }
        }

        public void InitializeParam(AddWizard baseWizard) {
            // Blocks input while the controls are filled; both settings are reverted at the end of
            // this method.
            baseWizard.Enabled = false;
            baseWizard.Capture = true;

            bool createNew = false;
            if (param == null) {
                createNew = true;
                param = new FormParameter();
            }
            if (createNew) {
                try {
                    VAProject vaProject = theWizard.theActiveProject;
                    checkBoxUseContainer.Checked = theWizard.useContainer;
                    // The container option is switched off for web service scenarios, and
                    // ActivateControls applies the same rule again.
                    if (theWizard.IsWebservice || theWizard.usesWebservices) {
                        checkBoxUseContainer.Enabled = false;
                    }
                    // Creating a new provider needs an enabled project, so only selecting an
                    // existing one is left.
                    if (!vaProject.IsEnabled()) {
                        textBoxCreateNew.Enabled = false;
                        radioButtonCreate.Checked = false;
                        radioButtonCreate.Enabled = false;
                    }

                    // get existing helper types
                    string[] theHelperTypeNames = null;
                    Page1 p1 = null;
                    // Page index 0 is expected to be Page1; if it is not, the cast throws and the
                    // outer catch leaves the combo box unfilled.
                    p1 = (Page1)theWizard.getPage(null, 0);
                    if (p1 != null) {
                        theHelperTypeNames = p1.ExistingHelperTypes;
                    }

                    // Normalises a missing list to the same single empty string Page1 would
                    // return.
                    if (theHelperTypeNames == null || theHelperTypeNames.Length == 0) { //no helper types available
                        string[] r1 = { "" };
                        theHelperTypeNames = r1;
                    }

                    comboBoxHelperTypes.DataSource = theHelperTypeNames;
                    comboBoxHelperTypes.SelectedIndex = 0;
                    // An empty first entry means that no existing provider is available, so create
                    // mode is forced; this raises CheckedChanged and ActivateControls.
                    if (theHelperTypeNames[0].CompareTo("") == 0) {
                        //default: create new
                        radioButtonCreate.Checked=true;
                        comboBoxHelperTypes.Enabled = false;
                    }
                    else if (theHelperTypeNames.Length > 1) { 
                        // set to Default helper if default namespace is fitting...
                        string defNameSpace = vaProject.GetDefaultNamespace();
                        string defNameSpaceDot = defNameSpace + ".";
                        int ct = 0;
                        foreach (string objContextName in theHelperTypeNames) {
                            if (objContextName.IndexOf(defNameSpaceDot) == 0) {
                                comboBoxHelperTypes.SelectedIndex = ct;
                                break;
                            }
                            ct++;
                        }
                    }
                }
                catch (Exception e) {
                    //no helperTypes enabled or incomplete mapping
                }
            }
            // Applies the enable rules and refreshes the error icon on every load, including loads
            // that skip repopulation.
            ActivateControls();
            textBoxCreateNew_Validated(null, null);

            // init done, reactivate controls
            baseWizard.Capture = false;
            baseWizard.Enabled = true;
        }

        private void ActivateControls() {
            // The container option is enabled only in create mode and when no web service is
            // involved; a null wizard counts as no web service.
            checkBoxUseContainer.Enabled = radioButtonCreate.Checked && (theWizard == null || !(theWizard.IsWebservice || theWizard.usesWebservices));
            textBoxCreateNew.Enabled = radioButtonCreate.Checked;
            comboBoxHelperTypes.Enabled = radioButtonUse.Checked;
        }

        public void PageEntered() { }
        /// <summary>
        /// Stores the checkbox back on the wizard; InitializeParam reads it only on the first load.
        /// </summary>
        public void PageLeaved() {
            theWizard.useContainer = checkBoxUseContainer.Checked;
        }

        /// <summary>
        /// Refreshes the error icon, then blocks Next only in create mode with an empty name.
        /// </summary>
        public bool VerifyNext() { // property, but direct event handler needed for Finish button
            textBoxCreateNew_Validated(null, null);
            if (radioButtonCreate.Checked && textBoxCreateNew.Text.CompareTo("") == 0) {
                return false;
            }
            return true;
        }

        private void textBoxCreateNew_Validated(object sender, System.EventArgs e) {
            if (radioButtonCreate.Checked && textBoxCreateNew.Text.CompareTo("") == 0) {
                errorProvider1.SetError(textBoxCreateNew, "An IObjectContext Provider name is required.");
                return;
            }
            errorProvider1.SetError(textBoxCreateNew, "");
        }

        /// <summary>
        /// In create mode, appends a counter until no top-level project item is named testName plus
        /// the extension. For example, "Ctx" with "Ctx.cs" and "Ctx1.cs" present becomes "Ctx2".
        /// The comparison is case-sensitive, and any exception leaves the name unchanged.
        /// </summary>
        public void PerformWork1(InsideVSNet.WizardLibrary.WizardLibrary baseWizard) {
            if (this.CreateNewHelper) {
                VAProject project = theWizard.theActiveProject;
                try {
                    string ext = project.GetProjectItemExtension();
                    int ct = 0;
                    string testName = this.HelperTypeName;
                    bool exists = true;
                    while (exists) {
                        exists = false;
                        foreach (EnvDTE.ProjectItem p in project.DteProject.ProjectItems) {
                            if (p.Name.Equals(testName + ext)) {
                                ct++;
                                // Builds each candidate from the untouched text box value, because
                                // the text box is written only after the loop ends.
                                testName = HelperTypeName + ct;
                                exists = true;
                                break;
                            }
                        }
                    }
                    if (ct > 0) {
                        this.textBoxCreateNew.Text = testName;
                    }
                }
                catch (Exception e) {
                }
            }
        }

        /// <summary>
        /// For the data-form wizard the generation is started elsewhere; this page triggers it only
        /// for the context-provider wizard.
        /// </summary>
        public void PerformWork2(InsideVSNet.WizardLibrary.WizardLibrary baseWizard) {
            if (isContextProviderWizard) {
                theWizard.RunWork();
            }
        }

        #endregion

        /////
        /////  Public methods
        /////

        public bool CreateNewHelper {
            get {
                return radioButtonCreate.Checked;
            }
        }

        /// <summary>
        /// True when an existing type is used, or when a new one is created with the container
        /// option checked.
        /// </summary>
        public bool IsContainerHelperType {
            get {
                return !this.CreateNewHelper||this.checkBoxUseContainer.Checked;
            }
        }

        public string HelperTypeName {
            get {
                if (CreateNewHelper) {
                    return textBoxCreateNew.Text;
                }
                // Indexes the original name array by the selected index, and returns "" when no
                // data source was ever set.
                string[] ss = (string[])comboBoxHelperTypes.DataSource;
                if (ss != null) {
                    return ss[comboBoxHelperTypes.SelectedIndex];
                }
                return "";
            }
        }

        #region IWizardPage Members

        public void ShowHelp() {
        }

        /////
        /////  Local Event Handles
        /////

        private void comboBoxHelperTypes_SelectedIndexChanged(object sender, System.EventArgs e) {
        }

        /// <summary>
        /// Typing a name automatically switches to create mode.
        /// </summary>
        private void textBoxCreate_TextChanged(object sender, System.EventArgs e) {
            radioButtonCreate.Checked = true;
        }

        private void Page2_Load(object sender, System.EventArgs e) {
            InitializeParam(theWizard);
        }



        #endregion

        private void radioButtonCreate_CheckedChanged(object sender, System.EventArgs e) {
            ActivateControls();
            textBoxCreateNew_Validated(null, null);
        }

        private void radioButtonUse_CheckedChanged(object sender, System.EventArgs e) {
            ActivateControls();
            textBoxCreateNew_Validated(null, null);
        }

        /// <summary>
        /// Set by KeyDown and read by the KeyPress that follows, which swallows the character when
        /// the flag is true.
        /// </summary>
        private bool nonNumPressed = false;

        /// <summary>
        /// Accepts a key when the current text plus the key's character still matches a letter
        /// followed by letters, digits or underscores; Backspace and OemMinus are accepted as well.
        /// The character comes from the key code, not the typed character, and is always appended
        /// at the end whatever the caret position.
        /// </summary>
        private void textBoxCreateNew_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            nonNumPressed = true;
            string strText = textBoxCreateNew.Text;
            char c = (Char)e.KeyValue;
            if (e.KeyCode == Keys.Back || e.KeyValue == (int)Keys.OemMinus)
                nonNumPressed = false;
            if (System.Text.RegularExpressions.Regex.IsMatch(strText + c.ToString(), @"^[a-zA-Z]+[A-Za-z0-9_]*$")) {
                nonNumPressed = false;
            }
        }


        /// <summary>
        /// Compares the name case-insensitively with the keyword list of the project's language; on
        /// a match it warns, clears the name and puts focus back. Projects that are neither C# nor
        /// VB are not checked.
        /// </summary>
        private void textBoxCreateNew_Leave(object sender, System.EventArgs e) {
            VAProject project = theWizard.theActiveProject;
            ArrayList keywords = null;
            if (project.IsCSharp()) {
                keywords = Statics.GetKeyWordArrayListForCSharp();
            }
            else if (project.IsVB()) {
                keywords = Statics.GetKeyWordArrayListForVB();
            }
            if (keywords == null) {
                return;
            }
            foreach (string key in keywords) {
                if (key.ToLower().Equals(textBoxCreateNew.Text.ToLower())) {
                    System.Windows.Forms.MessageBox.Show("ObjectContextProvider name " + '"' + textBoxCreateNew.Text + '"' + " is a Keyword. Please add ObjectContextProvider with differnt name.", " Keyword Not Allowed");
                    textBoxCreateNew.Text = "";
                    textBoxCreateNew.Focus();
                }
            }
        }

        private void textBoxCreateNew_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
            if (nonNumPressed) {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Has no members, and serves only as the marker object assigned to param.
        /// </summary>
        internal class FormParameter {
            public FormParameter() {
            }
        }

        public string HeadingLabel {
            get {
                return "Specify the IObjectContext Provider";
            }
        }

        public string DescriptionLabel {
            get {
                return "The IObjectContext Provider specifies the database and manages the objects in a transactional context.";
            }
        }

        /// <summary>
        /// Reuses Page1's icon; any failure, such as page 0 not being a Page1, gives null.
        /// </summary>
        public Image Icon {
            get {
                try {
                    Page1 p1 = null;
                    p1 = (Page1)theWizard.getPage(null, 0);
                    return p1.Icon;
                }
                catch (Exception e) { }
                return null;
            }
        }
    }
}
