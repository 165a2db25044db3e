/*
 * Hosts the persistence editor for one field: a Transient check box, a Serialize to Blob check
 * box, a field-behavior combo box, an item-type line with a "..." dialog button, and two nested
 * field editors, all driven by the VSMetadata in metadata. SetUserControls reads the transient
 * flag first and loads the item type and blob flag only when the field is not transient. Each
 * check box handler writes one attribute through metadata.UpdateAttribute. If that update fails,
 * the handler flips the box back with suppressCheckChangedEvent raised so it does not run again.
 * Toggling Transient also removes or refetches the field, then reloads, compiles and saves the
 * metadata project, redraws through ActivateUserControl and raises PersistentStatusChanged.
 */
using System;
using System.Windows.Forms;
using TeldaTor.util.classhelper;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.AttributeGenerator.AttributeRW;
using static Telerik.OpenAccess.Sdk.Design.Core.AddinDefs;
using Telerik.OpenAccess.Sdk.Addin.UserControls.ItemTypeDialog;
using Telerik.OpenAccess.Sdk.Addin.AttributeGenerator;
using Telerik.OpenAccess.Sdk.CodeModelWrapper;
using System.Drawing;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls
{
    internal partial class VariableUserControl : UserControl
    {
        #region Designer generated code

        #region Members

        private Label LabelItemTypeCaption;
        private Label LabelItemTypeName;
        private Button ButtonItemTypeForm;
        private CheckBox CheckBoxTransient;
        private CheckBox CheckBoxSerializeToBlob;
        private MainFieldUserControl mainFieldUserControl;
        private EmbeddedReferenceUserControl embeddedReferenceUserControl;
        private HelpProvider helpProvider1;
        private ErrorProvider errorProvider1;
        /// <summary>
        /// Metadata of the field being edited; every setup method and handler dereferences it
        /// without a null check.
        /// </summary>
        private VSMetadata metadata;
        /// <summary>
        /// Raised while a handler reverts a check box in code, so the CheckedChanged event that
        /// assignment causes returns at once instead of updating the attribute again; both check
        /// box handlers read it.
        /// </summary>
        private bool suppressCheckChangedEvent;
        /// <summary>
        /// Used only against CheckBoxTransient for the transient warning; an empty string clears
        /// it.
        /// </summary>
        private ErrorProvider errorProvider2;
        /// <summary>
        /// Red text repeating the errorProvider2 message; hidden whenever that error is cleared.
        /// </summary>
        private Label LabelErrorText;
        /// <summary>
        /// Set by SetItemType when the stored item type fails isValidType; reset to false at the
        /// start of SetItemType.
        /// </summary>
        private bool showTransientChkBox;
        /// <summary>
        /// Set by isValidType when the collection type, or either map type, is empty; reset to
        /// false at the start of SetItemType.
        /// </summary>
        private bool showItemTypeError;
        private Label structFieldLabel;
        private ComboBox comboBoxFieldBehavior;
        private Label labelFieldBehavior;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Dispose detaches ControlChangedEvent from its changedEventHandler and disposes it.
        /// </summary>
        private MdWrapper.MdComboBox fieldBehavior;
        #endregion

        #region Events
        /// <summary>
        /// Raised after a transient toggle has been saved, with the check box event's sender and
        /// arguments; not raised when the attribute update fails and the box is reverted.
        /// </summary>
        public event EventHandler PersistentStatusChanged;
        #endregion

        public VariableUserControl()
        {
            InitializeComponent();
            SuspendLayout();
            // DPI scaling with a 96-DPI baseline scales the pixel sizes from InitializeComponent
            // by screen DPI / 96, e.g. 1.5 at 144 DPI.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            ResumeLayout(false);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Runs whether or not disposing is true, and nulls the field so a second call skips
            // it; removing a new delegate works because delegate equality compares target and
            // method.
            if (fieldBehavior != null)
            {
                fieldBehavior.changedEventHandler -= new EventHandler(ControlChangedEvent);
                fieldBehavior.Dispose();
                fieldBehavior = null;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.LabelItemTypeCaption = new System.Windows.Forms.Label();
            this.LabelItemTypeName = new System.Windows.Forms.Label();
            this.ButtonItemTypeForm = new System.Windows.Forms.Button();
            this.CheckBoxTransient = new System.Windows.Forms.CheckBox();
            this.CheckBoxSerializeToBlob = new System.Windows.Forms.CheckBox();
            this.mainFieldUserControl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field.MainFieldUserControl();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.comboBoxFieldBehavior = new System.Windows.Forms.ComboBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProvider2 = new System.Windows.Forms.ErrorProvider(this.components);
            this.LabelErrorText = new System.Windows.Forms.Label();
            this.embeddedReferenceUserControl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field.EmbeddedReferenceUserControl();
            this.structFieldLabel = new System.Windows.Forms.Label();
            this.labelFieldBehavior = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).BeginInit();
            this.SuspendLayout();
            // 
            // helpProvider1
            // 
            this.helpProvider1.SetHelpKeyword(this.LabelItemTypeCaption, "ItemType");
            this.helpProvider1.SetHelpNavigator(this.LabelItemTypeCaption, System.Windows.Forms.HelpNavigator.Topic);
            // 
            // LabelItemTypeCaption
            // 
            this.LabelItemTypeCaption.Location = new System.Drawing.Point(8, 32);
            this.LabelItemTypeCaption.Name = "LabelItemTypeCaption";
            this.helpProvider1.SetShowHelp(this.LabelItemTypeCaption, true);
            this.LabelItemTypeCaption.Size = new System.Drawing.Size(80, 24);
            this.LabelItemTypeCaption.TabIndex = 2;
            this.LabelItemTypeCaption.Text = "ItemType:";
            // 
            // LabelItemTypeName
            // 
            this.LabelItemTypeName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpProvider1.SetHelpKeyword(this.LabelItemTypeName, "ItemType");
            this.helpProvider1.SetHelpNavigator(this.LabelItemTypeName, System.Windows.Forms.HelpNavigator.Topic);
            this.LabelItemTypeName.Location = new System.Drawing.Point(88, 32);
            this.LabelItemTypeName.Name = "LabelItemTypeName";
            this.helpProvider1.SetShowHelp(this.LabelItemTypeName, true);
            this.LabelItemTypeName.Size = new System.Drawing.Size(493, 24);
            this.LabelItemTypeName.TabIndex = 3;
            // 
            // ButtonItemTypeForm
            // 
            this.ButtonItemTypeForm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.errorProvider1.SetError(this.ButtonItemTypeForm, "test");
            this.helpProvider1.SetHelpKeyword(this.ButtonItemTypeForm, "ItemType");
            this.helpProvider1.SetHelpNavigator(this.ButtonItemTypeForm, System.Windows.Forms.HelpNavigator.Topic);
            this.errorProvider1.SetIconAlignment(this.ButtonItemTypeForm, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.ButtonItemTypeForm.Location = new System.Drawing.Point(536, 32);
            this.ButtonItemTypeForm.Name = "ButtonItemTypeForm";
            this.helpProvider1.SetShowHelp(this.ButtonItemTypeForm, true);
            this.ButtonItemTypeForm.Size = new System.Drawing.Size(32, 23);
            this.ButtonItemTypeForm.TabIndex = 4;
            this.ButtonItemTypeForm.Text = "...";
            this.ButtonItemTypeForm.Click += new System.EventHandler(this.ButtonItemTypeForm_Click);
            // 
            // CheckBoxTransient
            // 
            this.CheckBoxTransient.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpProvider1.SetHelpKeyword(this.CheckBoxTransient, "Transient");
            this.helpProvider1.SetHelpNavigator(this.CheckBoxTransient, System.Windows.Forms.HelpNavigator.Topic);
            this.CheckBoxTransient.Location = new System.Drawing.Point(8, 8);
            this.CheckBoxTransient.Name = "CheckBoxTransient";
            this.helpProvider1.SetShowHelp(this.CheckBoxTransient, true);
            this.CheckBoxTransient.Size = new System.Drawing.Size(166, 18);
            this.CheckBoxTransient.TabIndex = 0;
            this.CheckBoxTransient.Text = "&Transient (skip this field)";
            this.CheckBoxTransient.CheckedChanged += new System.EventHandler(this.CheckBoxTransient_CheckedChanged);
            // 
            // CheckBoxSerializeToBlob
            // 
            this.helpProvider1.SetHelpKeyword(this.CheckBoxSerializeToBlob, "SerializeToBlob");
            this.helpProvider1.SetHelpNavigator(this.CheckBoxSerializeToBlob, System.Windows.Forms.HelpNavigator.Topic);
            this.CheckBoxSerializeToBlob.Location = new System.Drawing.Point(180, 9);
            this.CheckBoxSerializeToBlob.Name = "CheckBoxSerializeToBlob";
            this.helpProvider1.SetShowHelp(this.CheckBoxSerializeToBlob, true);
            this.CheckBoxSerializeToBlob.Size = new System.Drawing.Size(121, 16);
            this.CheckBoxSerializeToBlob.TabIndex = 1;
            this.CheckBoxSerializeToBlob.Text = "Serialize to Blob";
            this.CheckBoxSerializeToBlob.CheckedChanged += new System.EventHandler(this.CheckBoxSerializeToBlob_CheckedChanged);
            // 
            // mainFieldUserControl
            // 
            this.mainFieldUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainFieldUserControl.Location = new System.Drawing.Point(0, 56);
            this.mainFieldUserControl.Name = "mainFieldUserControl";
            this.mainFieldUserControl.Size = new System.Drawing.Size(589, 686);
            this.mainFieldUserControl.TabIndex = 5;
            // 
            // comboBoxFieldBehavior
            // 
            this.comboBoxFieldBehavior.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxFieldBehavior.DropDownWidth = 150;
            this.helpProvider1.SetHelpKeyword(this.comboBoxFieldBehavior, "ClassBehavior");
            this.helpProvider1.SetHelpNavigator(this.comboBoxFieldBehavior, System.Windows.Forms.HelpNavigator.Topic);
            this.comboBoxFieldBehavior.Location = new System.Drawing.Point(409, 9);
            this.comboBoxFieldBehavior.Name = "comboBoxFieldBehavior";
            this.helpProvider1.SetShowHelp(this.comboBoxFieldBehavior, true);
            this.comboBoxFieldBehavior.Size = new System.Drawing.Size(159, 21);
            this.comboBoxFieldBehavior.Sorted = true;
            this.comboBoxFieldBehavior.TabIndex = 10;
            this.comboBoxFieldBehavior.Text = "FieldBehavior";
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider1.ContainerControl = this;
            // 
            // errorProvider2
            // 
            this.errorProvider2.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider2.ContainerControl = this;
            // 
            // LabelErrorText
            // 
            this.LabelErrorText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelErrorText.ForeColor = System.Drawing.Color.Red;
            this.LabelErrorText.Location = new System.Drawing.Point(16, 32);
            this.LabelErrorText.Name = "LabelErrorText";
            this.LabelErrorText.Size = new System.Drawing.Size(565, 40);
            this.LabelErrorText.TabIndex = 6;
            this.LabelErrorText.Visible = false;
            // 
            // embeddedReferenceUserControl
            // 
            this.embeddedReferenceUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.embeddedReferenceUserControl.Location = new System.Drawing.Point(0, 38);
            this.embeddedReferenceUserControl.Name = "embeddedReferenceUserControl";
            this.embeddedReferenceUserControl.Size = new System.Drawing.Size(589, 783);
            this.embeddedReferenceUserControl.TabIndex = 7;
            // 
            // structFieldLabel
            // 
            this.structFieldLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.structFieldLabel.ForeColor = System.Drawing.Color.Red;
            this.structFieldLabel.Location = new System.Drawing.Point(8, 70);
            this.structFieldLabel.Name = "structFieldLabel";
            this.structFieldLabel.Size = new System.Drawing.Size(565, 40);
            this.structFieldLabel.TabIndex = 8;
            this.structFieldLabel.Text = "This is a struct field. Please use the field that references this structure to spe" +
                "cify metadata properties for this field.";
            this.structFieldLabel.Visible = false;
            // 
            // labelFieldBehavior
            // 
            this.labelFieldBehavior.Location = new System.Drawing.Point(307, 10);
            this.labelFieldBehavior.Name = "labelFieldBehavior";
            this.labelFieldBehavior.Size = new System.Drawing.Size(109, 23);
            this.labelFieldBehavior.TabIndex = 9;
            this.labelFieldBehavior.Text = "Field behavior:";
            // 
            // VariableUserControl
            // 
            this.Controls.Add(this.comboBoxFieldBehavior);
            this.Controls.Add(this.labelFieldBehavior);
            this.Controls.Add(this.embeddedReferenceUserControl);
            this.Controls.Add(this.CheckBoxSerializeToBlob);
            this.Controls.Add(this.CheckBoxTransient);
            this.Controls.Add(this.ButtonItemTypeForm);
            this.Controls.Add(this.LabelItemTypeName);
            this.Controls.Add(this.LabelItemTypeCaption);
            this.Controls.Add(this.mainFieldUserControl);
            this.Controls.Add(this.LabelErrorText);
            this.Controls.Add(this.structFieldLabel);
            this.Name = "VariableUserControl";
            this.Size = new System.Drawing.Size(589, 824);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #endregion

        #region Internal Methods
        /// <summary>
        /// The transient state decides visibility, and item type and blob state are read only for
        /// non-transient fields. If SetTransient changes Checked, CheckBoxTransient_CheckedChanged
        /// runs unless suppressCheckChangedEvent is set.
        /// </summary>
        private void SetUserControls()
        {
            SetTransient();
            ShowControls(!CheckBoxTransient.Checked);

            if (!CheckBoxTransient.Checked)
            {
                SetItemType();
                SetSerializeToBlob();
            }
        }

        /// <summary>
        /// Set the state of the 'transient' CheckBox.
        /// </summary>
        private void SetTransient()
        {
            SuspendLayout();
            if (metadata.IsVariableTransient())
                CheckBoxTransient.Checked = true;
            else
                CheckBoxTransient.Checked = false;

            ResumeLayout();
        }
        #endregion

        #region Event Handling
        
        /// <summary>
        /// Occurs when transient is checked.
        /// </summary>
        private void CheckBoxTransient_CheckedChanged(object sender, EventArgs e)
        {
            // Skipped while a handler is reverting the box in code.
            if (!suppressCheckChangedEvent)
            {
                try
                {
                    // Check, if Persistent and remove Attribute

                    if (metadata.CheckParentTypeIsPersistent())
                    {
                        AttributeCategory attributeCategory = AttributeCategory.FieldTransient;
                        // Checked writes the FieldTransient attribute with an empty value;
                        // unchecked passes null.
                        string val = CheckBoxTransient.Checked ? "": null;   
         
                        bool result = metadata.UpdateAttribute(attributeCategory, val);
                        // On failure the box is flipped back under suppression and nothing else
                        // runs: no field removal, no save, no PersistentStatusChanged.
                        if (!result)
                        {
                            suppressCheckChangedEvent = true;
                            CheckBoxTransient.Checked = !CheckBoxTransient.Checked;
                            suppressCheckChangedEvent = false;
                            return;
                        }
                    }                    
                
                    // Save Transient in the Variable
                    if (CheckBoxTransient.Checked && metadata.MdField != null)
                    {
                        // A field that has just become transient is dropped from its class's
                        // metadata. When the owning type is not persistent, the attribute step is
                        // skipped but this step and the save still run.
                        metadata.MdField._getMdClass()._removeField(metadata.MdField);
                    }
                    // Reload, compile and save run in this order for both directions, so the saved
                    // project includes the removal above.
                    MdProjectHelper.ReloadMdProject(metadata.Project);
                    MdProjectHelper.CompileProjectMetadata(metadata, true, false);
                    MdProjectHelper.SaveMdProject(metadata);

                    if (!CheckBoxTransient.Checked)
                    {
                        // After unchecking, the field is fetched again, since an earlier check may
                        // have removed it, and the whole control is redrawn.
                        metadata.MdField = metadata.GetMdField();
                        ActivateUserControl(metadata);
                    }
                    else
                    {
                        // With the box checked, every editor is hidden and any stale transient
                        // warning is cleared.
                        ShowControls(!CheckBoxTransient.Checked);
                        errorProvider2.SetError(CheckBoxTransient, ""); 
                        LabelErrorText.Visible = false;
                    }

                    if (PersistentStatusChanged != null)
                        PersistentStatusChanged(sender, e);   
                }
                catch (Exception ex)
                {
                    // Failures while updating, compiling or saving are reported through
                    // ExceptionHelper; the box keeps its new state.
                    ExceptionHelper.HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Toggles everything except the Transient box and the two warning labels.
        /// </summary>
        private void ShowControls(bool showControls)
        {
            SuspendLayout();
            ButtonItemTypeForm.Visible = showControls;
            CheckBoxSerializeToBlob.Visible = showControls;
            LabelItemTypeCaption.Visible = showControls;
            LabelItemTypeName.Visible = showControls;
            mainFieldUserControl.Visible = showControls;
            embeddedReferenceUserControl.Visible = showControls;
            labelFieldBehavior.Visible = comboBoxFieldBehavior.Visible = showControls;
            ResumeLayout();
        }

        /// <summary>
        /// Shows and sets all Controls when a Variable has been selected with TREF
        /// </summary>
        /// <param name="show">True to set</param>
        private void ShowTransientOnly(bool show)
        {
            // Hides the editors and the item-type line. When Checked equals show, it warns if the
            // variable's declared type is a code-defined class or struct rather than an enum; a
            // struct fills the message's {0} with "struct ".
            try
            {
                mainFieldUserControl.Visible = show;
                embeddedReferenceUserControl.Visible = show;
                CheckBoxSerializeToBlob.Visible = show;
                comboBoxFieldBehavior.Visible = labelFieldBehavior.Visible = show;
                ShowItemType(false);

                // When Checked differs from show, any warning is cleared; otherwise the variable's
                // DTE type is inspected.
                if (CheckBoxTransient.Checked != show)
                {
                    errorProvider2.SetError(CheckBoxTransient, "");
                    LabelErrorText.Visible = false;
                }
                else
                {
                    EnvDTE.CodeVariable var = (EnvDTE.CodeVariable)metadata.CodeElement.DteCodeElement;
                    EnvDTE.CodeTypeRef typeRef = var.Type;

                    // Other type kinds leave the current warning untouched.
                    if (typeRef.TypeKind == EnvDTE.vsCMTypeRef.vsCMTypeRefCodeType)
                    {
                        EnvDTE.CodeType codeTypeRef = typeRef.CodeType;
                        if (codeTypeRef.Kind != EnvDTE.vsCMElement.vsCMElementEnum)
                        {
                            string strStructOrClass = codeTypeRef.Kind == EnvDTE.vsCMElement.vsCMElementStruct ? "struct " : "class ";
                            const string message = "Make this field [Transient] as it is refers to a Non-Persistent " + "{0}" + "or a Non-Supported Type.";
                            string text = String.Format(message, strStructOrClass);
                            errorProvider2.SetError(CheckBoxTransient, text);
                            LabelErrorText.Text = text;
                            LabelErrorText.Visible = true;
                        }
                        else
                        {
                            errorProvider2.SetError(CheckBoxTransient, "");
                            LabelErrorText.Visible = false;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // A failing cast or DTE lookup clears the warning instead of propagating.
                errorProvider2.SetError(CheckBoxTransient, "");
                LabelErrorText.Visible = false;
            }
        }
        /// <summary>
        /// Reads the stored item types, converts them to the code element's language form and trims
        /// them. Collections show one type and maps show "key / value". The button is enabled only
        /// for the plain attribute kinds, not the WithComplex ones. An invalid type leaves the
        /// item-type line as it was and sets showTransientChkBox.
        /// </summary>
        private void SetItemType()
        {
            string type1 = "";
            string type2 = "";
            showTransientChkBox = false;
            showItemTypeError = false;
            ItemTypeKind itemTypeKind = ItemTypeKind.None;

            ItemTypeAttributeManager.GetExistingItemTypes(metadata, ref itemTypeKind, ref type1, ref type2);

            type1 = Utils.getActualItemType(type1, metadata.CodeElement.Language).Trim();
            type2 = Utils.getActualItemType(type2, metadata.CodeElement.Language).Trim();

            if (itemTypeKind == ItemTypeKind.ItemTypeAttribute || itemTypeKind == ItemTypeKind.ItemTypeWithComplex)
            {
                if (isValidType(itemTypeKind, type1, type2))
                {
                    LabelItemTypeName.Text = type1.Trim();
                    ShowItemType(true);
                    ButtonItemTypeForm.Enabled = itemTypeKind == ItemTypeKind.ItemTypeAttribute;
                }
                else
                    showTransientChkBox = true;
            }
            else if (itemTypeKind == ItemTypeKind.MapKeyValueAttribute || itemTypeKind == ItemTypeKind.MapKeyValueWithComplex)
            {
                if (isValidType(itemTypeKind, type1, type2))
                {
                    // Example: key int with value Customer displays as "int / Customer".
                    LabelItemTypeName.Text = type1.Trim() + " / " + type2.Trim();
                    ShowItemType(true);
                    ButtonItemTypeForm.Enabled = itemTypeKind == ItemTypeKind.MapKeyValueAttribute;
                }
                else
                    showTransientChkBox = true;
            }
            else
            {
                LabelItemTypeName.Text = "";
                ButtonItemTypeForm.Enabled = false;
                ShowItemType(false);
            }
        }
        /// <summary>
        /// A type is acceptable when it is persistent in the metadata or basic. An empty type
        /// counts as valid but sets showItemTypeError. Kinds other than collection and map return
        /// false.
        /// </summary>
        private bool isValidType(Sdk.Design.Core.AddinDefs.ItemTypeKind itemTypeKind, string type1, string type2)
        {                  
            if (itemTypeKind == ItemTypeKind.ItemTypeAttribute || itemTypeKind == ItemTypeKind.ItemTypeWithComplex)
            {
                if (type1 == "")
                {
                    showItemTypeError = true;
                    return true;
                }
                if (!MdClassHelper.isPersistent(metadata, type1.Trim()))
                {
                    if (MdClassHelper.isBasicType(type1.Trim()))
                        return true;
                    else
                        return false;
                }
                else
                    return true;
            }
            else if (itemTypeKind == ItemTypeKind.MapKeyValueAttribute || itemTypeKind == ItemTypeKind.MapKeyValueWithComplex)
            {
                if(type1 == "" || type2 == "")
                {
                    showItemTypeError = true;
                    return true;
                }
                
                // Map case: key and value must each be persistent or basic. Example: key "int"
                // with a persistent value "Customer" is valid. A key that is neither persistent
                // nor basic leaves this branch and reaches the final return false.
                if (!MdClassHelper.isPersistent(metadata, type1.Trim()))
                {
                    if (MdClassHelper.isBasicType(type1.Trim()))
                    {
                        if (!MdClassHelper.isPersistent(metadata, type2.Trim()))
                        {
                            if (MdClassHelper.isBasicType(type2.Trim()))
                                return true;
                            else
                                return false;
                        }
                        else
                            return true;
                    }
                }
                else                
                {
                    if (!MdClassHelper.isPersistent(metadata, type2.Trim()))
                    {
                        if (MdClassHelper.isBasicType(type2))
                            return true;
                        else
                            return false;
                    }
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Toggles only the item-type caption, name and button.
        /// </summary>
        private void ShowItemType(bool show)
        {
            LabelItemTypeName.Visible = show;
            ButtonItemTypeForm.Visible = show;
            LabelItemTypeCaption.Visible = show;
        }
        #endregion

        /// <summary>
        /// Occurs when the item type form button is clicked.
        /// </summary>
        private void ButtonItemTypeForm_Click(object sender, EventArgs e)
        {
            // ClassHelper stays in stand-alone mode only while a confirmed dialog's class is
            // re-analyzed and compiled. The finally block restores designer mode on cancel or on
            // an exception, which is not caught here.
            try
            {
                if (ItemTypeFormManager.ShowForm(metadata))
                {                    
                    // for Item Type Support, Set ClassHelper Status in Standalone
                    ClassHelper.SetMode(ClassHelper.Mode.StandAlone);

                    // Analysis runs before compilation so the compile sees the new item type.
                    metadata.MdField._getMdClass().analyze();

                    // Save and Compile Project   
                    MdProjectHelper.CompileProjectMetadata(metadata, true, true);

                    // Redraw User Controls
                    ActivateUserControl(metadata);
                }
            }
            finally
            {
                // for Item Type Support, Set ClassHelper Status in Designer
                ClassHelper.SetMode(ClassHelper.Mode.Designer);
            }
        }

        #region Serialize to Blob

        /// <summary>
        /// The assignment raises CheckBoxSerializeToBlob_CheckedChanged when the value changes,
        /// unless suppressCheckChangedEvent is set.
        /// </summary>
        private void SetSerializeToBlob()
        {
            SuspendLayout();
            if (metadata.IsVariableSerializeToBlob())
                this.CheckBoxSerializeToBlob.Checked = true;
            else
                this.CheckBoxSerializeToBlob.Checked = false;

            ResumeLayout();
        }

        private void CheckBoxSerializeToBlob_CheckedChanged(object sender, EventArgs e)
        {
            if (!suppressCheckChangedEvent)
            {
                try
                {
                    // Check, if Persistent and remove Attribute
                    if (metadata.CheckParentTypeIsPersistent())
                    {
                        // Captured before the update so a revert restores the prior state. Unlike
                        // the transient handler, this one never reloads, compiles or saves the
                        // project, and it does nothing when the owning type is not persistent.
                        bool cbtchecked = this.CheckBoxSerializeToBlob.Checked;
                        AttributeCategory attributeCategory = AttributeCategory.FieldSerializeToBlob;
                        string val = CheckBoxSerializeToBlob.Checked ? "" : null;

                        bool result = metadata.UpdateAttribute(attributeCategory, val);
                        if (!result)
                        {
                            suppressCheckChangedEvent = true;
                            CheckBoxSerializeToBlob.Checked = !cbtchecked;
                            suppressCheckChangedEvent = false;
                        }
                    }                
                }
                catch (Exception ex)
                {
                    ExceptionHelper.HandleException(ex);
                }
            }
        }

        #endregion

        public HelpProvider GetHelpProvider()
        {
            // The help provider holding the help keywords assigned to this control's children.
            return helpProvider1;
        }

        /// <summary>
        /// Occurs when a control in the usercontrol changes.
        /// The call saves the MdProject.
        /// </summary>
        public void ControlChangedEvent(Object sender, EventArgs e)
        {
            try
            {
                // Saves the whole metadata project on each change; failures go to ExceptionHelper
                // and are not rethrown.
                MdProjectHelper.SaveMdProject(metadata);
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }
    }
}
