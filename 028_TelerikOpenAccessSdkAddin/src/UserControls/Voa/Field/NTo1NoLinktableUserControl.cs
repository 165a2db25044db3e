/*
 * Edits a one-to-many collection field that has no join table. It covers the inverse field choice,
 * cascading delete, default fetch group and collection management, plus a column panel for the
 * inverse field. ActivateUserControl stores the metadata, field and item type, then removes the
 * previous bindings and builds new ones with both suppression flags raised, so filling the
 * controls writes nothing. After that, check-box edits go to metadata attributes.
 * ControlChangedEvent saves and compiles the project and refreshes the column panel. Save and
 * compile errors are kept for ErrorText.
 */
using System;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using static Telerik.OpenAccess.Sdk.Design.Core.AddinDefs;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
  /// <summary>
  /// Summary description for NTo1NoLinktableUserControl.
  /// </summary>
  partial class NTo1NoLinktableUserControl : System.Windows.Forms.UserControl
  {
    private System.Windows.Forms.Label LabelReferenceField;
    IMdField mdField;
    private CheckBox CheckBoxDefaultFetchGroup;
    String fullItemType;
    private System.Windows.Forms.ComboBox ComboBoxReferenceField;
    MdComboBox bindReferenceField;
    private System.Windows.Forms.CheckBox CheckBoxCascadingDelete;
    private System.Windows.Forms.CheckBox CheckBoxUpdate1SideWhenElementsAddedRemoved;
    MdCheckBox bindUpdate1SideWhenElementsAddedRemoved;
    private System.Windows.Forms.GroupBox groupBox1;
    private HelpProvider helpProvider1;

    VSMetadata metadata;
    String errorText = null;
    /// <summary>
    /// Guards only the default-fetch-group handler. It is separate from the cascading-delete guard
    /// so each handler can revert its own box without silencing the other.
    /// </summary>
    private bool suppressFetchChangedEvent = false;
    private bool suppressCheckChangedEvent = false;
    private DBColumnUserControl dbColumnUserControl;
    private System.ComponentModel.Container components = null;

    public NTo1NoLinktableUserControl()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

      helpProvider1.HelpNamespace = "http://docs.example/help/orm/mapping-properties-one-to-many-reference-without-join-table.html";
      
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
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
    private void InitializeComponent()
    {
      this.LabelReferenceField = new System.Windows.Forms.Label();
      this.ComboBoxReferenceField = new System.Windows.Forms.ComboBox();
      this.CheckBoxCascadingDelete = new System.Windows.Forms.CheckBox();
      this.CheckBoxDefaultFetchGroup = new System.Windows.Forms.CheckBox();
      this.CheckBoxUpdate1SideWhenElementsAddedRemoved = new System.Windows.Forms.CheckBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.helpProvider1 = new System.Windows.Forms.HelpProvider();
      this.dbColumnUserControl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field.DBColumnUserControl();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // LabelReferenceField
      // 
      this.LabelReferenceField.Location = new System.Drawing.Point(8, 24);
      this.LabelReferenceField.Name = "LabelReferenceField";
      this.LabelReferenceField.Size = new System.Drawing.Size(88, 24);
      this.LabelReferenceField.TabIndex = 0;
      this.LabelReferenceField.Text = "Inverse Field:";
      // 
      // ComboBoxReferenceField
      // 
      this.ComboBoxReferenceField.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
																				| System.Windows.Forms.AnchorStyles.Right));
      this.helpProvider1.SetHelpKeyword(this.ComboBoxReferenceField, "InverseField");
      this.helpProvider1.SetHelpNavigator(this.ComboBoxReferenceField, System.Windows.Forms.HelpNavigator.Topic);
      this.ComboBoxReferenceField.Location = new System.Drawing.Point(104, 24);
      this.ComboBoxReferenceField.Name = "ComboBoxReferenceField";
      this.helpProvider1.SetShowHelp(this.ComboBoxReferenceField, true);
      this.ComboBoxReferenceField.Size = new System.Drawing.Size(216, 21);
      this.ComboBoxReferenceField.TabIndex = 1;
      this.ComboBoxReferenceField.SelectedIndexChanged += new System.EventHandler(this.ComboBoxReferenceField_SelectedIndexChanged);
      // 
      // CheckBoxCascadingDelete
      // 
      this.helpProvider1.SetHelpKeyword(this.CheckBoxCascadingDelete, "CascadingDelete");
      this.helpProvider1.SetHelpNavigator(this.CheckBoxCascadingDelete, System.Windows.Forms.HelpNavigator.Topic);
      this.CheckBoxCascadingDelete.Location = new System.Drawing.Point(16, 56);
      this.CheckBoxCascadingDelete.Name = "CheckBoxCascadingDelete";
      this.helpProvider1.SetShowHelp(this.CheckBoxCascadingDelete, true);
      this.CheckBoxCascadingDelete.Size = new System.Drawing.Size(304, 24);
      this.CheckBoxCascadingDelete.TabIndex = 3;
      this.CheckBoxCascadingDelete.Text = "Cascading delete";
      // 
      // CheckBoxDefaultFetchGroup
      // 
      this.helpProvider1.SetHelpKeyword(this.CheckBoxDefaultFetchGroup, "DefaultFetchGroup");
      this.helpProvider1.SetHelpNavigator(this.CheckBoxDefaultFetchGroup, System.Windows.Forms.HelpNavigator.Topic);
      this.CheckBoxDefaultFetchGroup.Location = new System.Drawing.Point(16, 80);
      this.CheckBoxDefaultFetchGroup.Name = "CheckBoxDefaultFetchGroup";
      this.helpProvider1.SetShowHelp(this.CheckBoxDefaultFetchGroup, true);
      this.CheckBoxDefaultFetchGroup.Size = new System.Drawing.Size(304, 24);
      this.CheckBoxDefaultFetchGroup.TabIndex = 2;
      this.CheckBoxDefaultFetchGroup.Text = "Default fetch group";
      this.CheckBoxDefaultFetchGroup.CheckedChanged += new System.EventHandler(this.CheckBoxDefaultFetchGroup_CheckedChanged);
      // 
      // CheckBoxUpdate1SideWhenElementsAddedRemoved
      // 
      this.helpProvider1.SetHelpKeyword(this.CheckBoxUpdate1SideWhenElementsAddedRemoved, "ManageCollection");
      this.helpProvider1.SetHelpNavigator(this.CheckBoxUpdate1SideWhenElementsAddedRemoved, System.Windows.Forms.HelpNavigator.Topic);
      this.CheckBoxUpdate1SideWhenElementsAddedRemoved.Location = new System.Drawing.Point(16, 104);
      this.CheckBoxUpdate1SideWhenElementsAddedRemoved.Name = "CheckBoxUpdate1SideWhenElementsAddedRemoved";
      this.helpProvider1.SetShowHelp(this.CheckBoxUpdate1SideWhenElementsAddedRemoved, true);
      this.CheckBoxUpdate1SideWhenElementsAddedRemoved.Size = new System.Drawing.Size(304, 24);
      this.CheckBoxUpdate1SideWhenElementsAddedRemoved.TabIndex = 4;
      this.CheckBoxUpdate1SideWhenElementsAddedRemoved.Text = "Manage Collection";
      // 
      // groupBox1
      // 
      this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
																	| System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox1.Controls.Add(this.CheckBoxUpdate1SideWhenElementsAddedRemoved);
      this.groupBox1.Controls.Add(this.LabelReferenceField);
      this.groupBox1.Controls.Add(this.ComboBoxReferenceField);
      this.groupBox1.Controls.Add(this.CheckBoxCascadingDelete);
      this.groupBox1.Controls.Add(this.CheckBoxDefaultFetchGroup);
      this.groupBox1.Location = new System.Drawing.Point(0, 0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(328, 136);
      this.groupBox1.TabIndex = 5;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "1:n Collection";
      // 
      // dbColumnUserControl
      // 
      this.dbColumnUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
																				   | System.Windows.Forms.AnchorStyles.Right));
      this.dbColumnUserControl.Location = new System.Drawing.Point(3, 142);
      this.dbColumnUserControl.Name = "dbColumnUserControl";
      this.dbColumnUserControl.Size = new System.Drawing.Size(317, 248);
      this.dbColumnUserControl.TabIndex = 6;
      // 
      // NTo1NoLinktableUserControl
      // 
      this.Controls.Add(this.dbColumnUserControl);
      this.Controls.Add(this.groupBox1);
      this.Name = "NTo1NoLinktableUserControl";
      this.Size = new System.Drawing.Size(328, 397);
      this.groupBox1.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    public void ActivateUserControl(VSMetadata metadata, IMdField _mdField, string _fullItemType)
    {
      this.metadata = metadata;
      mdField = _mdField;
      fullItemType = _fullItemType;
      errorText = null;
      suppressFetchChangedEvent = true;
      suppressCheckChangedEvent = true;

      // Old bindings and the cascading-delete handler are detached before new ones are made.
      // Otherwise bindings from a previously shown field could still call ControlChangedEvent.
      DisposeControls();
      CreateControls();

      suppressFetchChangedEvent = false;
      suppressCheckChangedEvent = false;
    }

    private void DisposeControls()
    {
      // Removing a delegate that was never added does nothing in C#, so the first activation needs
      // no check here.
      CheckBoxCascadingDelete.CheckedChanged -= new System.EventHandler(this.CascadeDeleteChangedEvent);

      // Each binding is disposed, detached from ControlChangedEvent and set to null. The null
      // check covers the first activation, when no bindings exist yet.
      if (bindReferenceField != null)
      {
        bindReferenceField.Dispose();
        bindReferenceField.changedEventHandler -= new System.EventHandler(this.ControlChangedEvent);
        bindReferenceField = null;
      }

      if (bindUpdate1SideWhenElementsAddedRemoved != null)
      {
        bindUpdate1SideWhenElementsAddedRemoved.Dispose();
        bindUpdate1SideWhenElementsAddedRemoved.changedEventHandler -= new System.EventHandler(this.ControlChangedEvent);
        bindUpdate1SideWhenElementsAddedRemoved = null;
      }
    }

    public void ControlChangedEvent(object sender, System.EventArgs e)
    {
      try
      {
        MdProjectHelper.SaveMdProject(metadata);
        // Compilation runs only if the save did not throw, since a failed save jumps straight to
        // the catch.
        MdProjectHelper.CompileProjectMetadata(metadata, true, false);
      }
      catch (AddinException ex)
      {
        // The message and suggested fix are joined and stored for ErrorText. Execution continues
        // to the refresh below even after a failure.
        errorText = ex.Message + ex.SuggestedFix;
      }
	    // The column panel is reloaded from the field's inverse field after every change, whether
	    // or not the save succeeded.
	    dbColumnUserControl.ActivateUserControl(metadata, mdField._getInverseField());
    }

    public void CascadeDeleteChangedEvent(object sender, System.EventArgs e)
    {
      if (!suppressCheckChangedEvent)
      {
        try
        {
          bool newValue = CheckBoxCascadingDelete.Checked;
          bool updateOk = false;
          AttributeCategory attribute = AttributeCategory.UnidirectionalCascadeDelete;
          // A checked box stores bool.ToString(), which is "True" with a capital letter. An
          // unchecked box passes null.
          if (newValue)
          {
            updateOk = metadata.UpdateAttribute(attribute, newValue.ToString());
          }
          else
          {
            updateOk = metadata.UpdateAttribute(attribute, null);
          }
          // A refused update flips the box back with the guard raised, so the revert is not
          // written to metadata again.
          if (!updateOk)
          {
            suppressCheckChangedEvent = true;
            CheckBoxCascadingDelete.Checked = !newValue;
            suppressCheckChangedEvent = false;
          }
        }
        catch (System.Exception exception)
        {
          ExceptionHelper.HandleException(exception);
        }
      }
    }

    private void CheckBoxDefaultFetchGroup_CheckedChanged(object sender, System.EventArgs e)
    {
      if (!suppressFetchChangedEvent)
      {
        try
        {
          // The same persistence check applies: on a non-persistent owner the box changes but
          // metadata is untouched.
          if (metadata.CheckParentTypeIsPersistent())
          {
            bool newValue = CheckBoxDefaultFetchGroup.Checked;
            bool compareValue = false;
            bool updateEnabled = newValue != compareValue;
            AttributeCategory attribute = AttributeCategory.DefaultFetchGroup;
            // With compareValue false, checked sends "true" and unchecked sends null; the "false"
            // text is never produced.
            string attValue = updateEnabled ? (newValue ? "true" : "false") : null;
            bool ok = metadata.UpdateAttribute(attribute, attValue);
            if (!ok)
            {
              suppressFetchChangedEvent = true;
              CheckBoxDefaultFetchGroup.Checked = !newValue;
              suppressFetchChangedEvent = false;
            }
          }
        }
        catch (System.Exception exception)
        {
          ExceptionHelper.HandleException(exception);
        }
      }
    }

    private void ComboBoxReferenceField_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      string referenceField = ComboBoxReferenceField.Text;
      // The Manage Collection box is hidden for "{auto}", shown for any other non-empty name, and
      // hidden for empty text. For example, picking a named inverse field shows it, and clearing
      // the text hides it.
      if (referenceField == "{auto}")
      {
        CheckBoxUpdate1SideWhenElementsAddedRemoved.Visible = false;
        return;
      }
      if (referenceField.Length > 0)
      {
        CheckBoxUpdate1SideWhenElementsAddedRemoved.Visible = true;
        return;
      }
      CheckBoxUpdate1SideWhenElementsAddedRemoved.Visible = false;
    }
      
    public HelpProvider GetHelpProvider()
    {
      return helpProvider1;
    }

    /// <summary>
    /// Error text for the last operation performed, or null if there was no error.
    /// </summary>
    public string ErrorText
    {
      get
      {
        return errorText;
      }
    }

  
  }
}
