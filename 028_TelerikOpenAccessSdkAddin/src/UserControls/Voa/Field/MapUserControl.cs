/*
 * Hosts the mapping page for a single field. It shows cascading-delete and default-fetch-group
 * check boxes above a foreign-key reference panel and a join-table panel. ActivateUserControl
 * stores the metadata and field, builds a fresh link table from the field, and hands the same
 * three objects to both child panels, so the panels edit one shared link table.
 * Default-fetch-group clicks write a metadata attribute directly. Project save failures are kept
 * as text and read back through ErrorText.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;
using static Telerik.OpenAccess.Sdk.Design.Core.AddinDefs;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
  /// <summary>
  /// Summary description for MapUserControl.
  /// </summary>
  partial class MapUserControl : System.Windows.Forms.UserControl
	{
		ForeignKeyReferenceUserControl foreignKeyReferenceUserControl;
		JoinTableUserControl joinTableUserControl;
		CheckBox deleteRefValueCheckBox;
		MdCheckBox deleteRefValueMdCheckBox;
		CheckBox deleteRefKeyCheckBox;
		MdCheckBox deleteRefKeyMdCheckBox;
		System.Windows.Forms.CheckBox defaultFetchGroupCheckBox;
		VSMetadata metadata;
		IMdField mdField;
		IMdLinkTable mdLinkTable;
		String errorText = null;
		private System.Windows.Forms.ToolTip mapUserControlToolTip;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Raised during activation and while a rejected value is being reverted. Programmatic
		/// changes to Checked are then not written back to metadata as user edits.
		/// </summary>
		private bool suppressCheckChangedEvent = false;
		
		public MapUserControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			helpProvider1.HelpNamespace = "http://docs.example/help/orm/mapping-properties-map.html";
		}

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


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.foreignKeyReferenceUserControl = new ForeignKeyReferenceUserControl();
			this.joinTableUserControl = new JoinTableUserControl();
			this.deleteRefValueCheckBox = new System.Windows.Forms.CheckBox();
			this.deleteRefKeyCheckBox = new System.Windows.Forms.CheckBox();
			this.defaultFetchGroupCheckBox = new System.Windows.Forms.CheckBox();
			this.mapUserControlToolTip = new System.Windows.Forms.ToolTip(this.components);
      this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.SuspendLayout();
			// 
			// ForeignKeyReferenceUserControl
			// 
			this.foreignKeyReferenceUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.foreignKeyReferenceUserControl.Location = new System.Drawing.Point(2, 53);
			this.foreignKeyReferenceUserControl.Name = "foreignKeyReferenceUserControl";
			this.foreignKeyReferenceUserControl.Size = new System.Drawing.Size(310, 285);
			this.foreignKeyReferenceUserControl.TabIndex = 3;
			// 
			// JoinTableUserControl
			// 
			this.joinTableUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.joinTableUserControl.Location = new System.Drawing.Point(2, 342);
			this.joinTableUserControl.Name = "joinTableUserControl";
			this.joinTableUserControl.Size = new System.Drawing.Size(308, 254);
			this.joinTableUserControl.TabIndex = 4;
			// 
			// deleteRefValueCheckBox
			// 
			this.deleteRefValueCheckBox.Location = new System.Drawing.Point(3, 5);
			this.deleteRefValueCheckBox.Name = "deleteRefValueCheckBox";
			this.deleteRefValueCheckBox.Size = new System.Drawing.Size(181, 17);
			this.deleteRefValueCheckBox.TabIndex = 0;
			this.deleteRefValueCheckBox.Text = "Cascading delete value object";
			this.mapUserControlToolTip.SetToolTip(this.deleteRefValueCheckBox, "Delete referenced value object when referencing object is deleted");
			// 
			// deleteRefKeyCheckBox
			// 
			this.deleteRefKeyCheckBox.Location = new System.Drawing.Point(3, 26);
			this.deleteRefKeyCheckBox.Name = "deleteRefKeyCheckBox";
			this.deleteRefKeyCheckBox.Size = new System.Drawing.Size(165, 17);
			this.deleteRefKeyCheckBox.TabIndex = 1;
			this.deleteRefKeyCheckBox.Text = "Cascading delete key object";
			this.mapUserControlToolTip.SetToolTip(this.deleteRefKeyCheckBox, "Delete referenced key object when referencing object is deleted");
			// 
			// defaultFetchGroupCheckBox
			// 
      this.defaultFetchGroupCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                                                                                   | System.Windows.Forms.AnchorStyles.Right));
			this.defaultFetchGroupCheckBox.Location = new System.Drawing.Point(192, 5);
			this.defaultFetchGroupCheckBox.Name = "defaultFetchGroupCheckBox";
			this.defaultFetchGroupCheckBox.Size = new System.Drawing.Size(118, 17);
			this.defaultFetchGroupCheckBox.TabIndex = 2;
			this.defaultFetchGroupCheckBox.Text = "Default fetch group";
			this.mapUserControlToolTip.SetToolTip(this.defaultFetchGroupCheckBox, "Load field with other default fetch group fields when instance is populated");
			this.defaultFetchGroupCheckBox.CheckedChanged += new System.EventHandler(this.defaultFetchGroupCheckBox_CheckedChanged);
			// 
			// MapUserControl
			// 
			this.Controls.Add(this.defaultFetchGroupCheckBox);
			this.Controls.Add(this.deleteRefKeyCheckBox);
			this.Controls.Add(this.deleteRefValueCheckBox);
			this.Controls.Add(this.joinTableUserControl);
			this.Controls.Add(this.foreignKeyReferenceUserControl);
			this.Name = "MapUserControl";
			this.Size = new System.Drawing.Size(320, 599);
			this.ResumeLayout(false);

		}
		#endregion

    public void ActivateUserControl(VSMetadata _metadata, IMdField _mdField)
    {
      metadata = _metadata;
      mdField = _mdField;
      // Cleared on every activation, so ErrorText reports only errors raised for the field now
      // shown.
      errorText = null;
      // The flag stays raised until both child panels are activated, so filling the controls
      // writes nothing to metadata.
      suppressCheckChangedEvent = true;

      CreateControls();

      // A new link table is made on each activation and filled from the field before either child
      // panel sees it. Both panels get this same instance.
      mdLinkTable = new TeldaTor.DataObjects.tools.workbench.model.MdLinkTable();
      mdField._initMdLinkTable(mdLinkTable);
      foreignKeyReferenceUserControl.ActivateUserControl(metadata, mdField, mdLinkTable);
      joinTableUserControl.ActivateUserControl(metadata, mdField, mdLinkTable);

      suppressCheckChangedEvent = false;
    }

    public void ControlChangedEvent(object sender, System.EventArgs e)
    {
      try
      {
        MdProjectHelper.SaveMdProject(metadata);
      }
      catch (AddinException ex)
      {
        // The save error is stored instead of shown; callers read it through ErrorText. The
        // message and suggested fix are joined with no separator.
        errorText = ex.Message + ex.SuggestedFix;
      }
    }

    private void defaultFetchGroupCheckBox_CheckedChanged(object sender, System.EventArgs e)
    {
      if (!suppressCheckChangedEvent)
      {
        try
        {
          // Metadata is written only when the owning type is persistent. Otherwise the box keeps
          // its new state and nothing is updated.
          if (metadata.CheckParentTypeIsPersistent())
          {
            bool newValue = defaultFetchGroupCheckBox.Checked;
            bool compareValue = false;
            bool updateEnabled = newValue != compareValue;
            AttributeCategory attribute = AttributeCategory.DefaultFetchGroup;
            // Because compareValue is false, updateEnabled always equals newValue. A checked box
            // sends "true" and an unchecked box sends null.
            string attValue = updateEnabled ? (newValue ? "true" : "false") : null;
            bool ok = metadata.UpdateAttribute(attribute, attValue);
            // If the update is refused, the box is flipped back with the flag raised, so this
            // handler does not run again for the revert.
            if (!ok)
            {
              suppressCheckChangedEvent = true;
              defaultFetchGroupCheckBox.Checked = !newValue;
              suppressCheckChangedEvent = false;
            }
          }
        }
        catch (System.Exception exception)
        {
          // Any exception from the persistence check or the update is passed to the shared handler
          // rather than rethrown.
          ExceptionHelper.HandleException(exception);
        }
      }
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

    public HelpProvider GetHelpProvider()
    {
      return helpProvider1;
    }
  }
}
