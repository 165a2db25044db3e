/*
 * Edits a one-to-many field stored through a join table by combining a relation-properties panel,
 * a foreign-key reference panel and a join-table panel. ActivateUserControl builds one link table
 * from the field and shares it with the foreign-key and join-table panels. It then activates all
 * three panels, makes them visible and passes on the current help namespace.
 */
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;
using Telerik.OpenAccess.Sdk.IDEMetaData;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
  /// <summary>
  /// Summary description for NTo1WithLinktableUserControl.
  /// </summary>
  class NTo1WithLinktableUserControl : System.Windows.Forms.UserControl
  {
    IMdField mdField;
    VSMetadata metadata;
    IMdLinkTable mdLinkTable;
    RelationPropertiesUserControl relationPropertiesUserControl;
    ForeignKeyReferenceUserControl foreignKeyReferenceUserControl;
    HelpProvider helpProvider1;
    JoinTableUserControl joinTableUserControl;
    private System.ComponentModel.Container components = null;

    public NTo1WithLinktableUserControl()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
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
      this.relationPropertiesUserControl = new RelationPropertiesUserControl();
      this.foreignKeyReferenceUserControl = new ForeignKeyReferenceUserControl();
      this.helpProvider1 = new System.Windows.Forms.HelpProvider();
      this.joinTableUserControl = new JoinTableUserControl();
      this.SuspendLayout();
      // 
      // relationPropertiesUserControl
      // 
      this.relationPropertiesUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
																						 | System.Windows.Forms.AnchorStyles.Right)));
      this.relationPropertiesUserControl.Location = new System.Drawing.Point(10, 0);
      this.relationPropertiesUserControl.Name = "relationPropertiesUserControl";
      this.relationPropertiesUserControl.Size = new System.Drawing.Size(296, 48);
      this.relationPropertiesUserControl.TabIndex = 0;
      // 
      // foreignKeyReferenceUserControl
      // 
      this.foreignKeyReferenceUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
																						  | System.Windows.Forms.AnchorStyles.Right)));
      this.foreignKeyReferenceUserControl.Location = new System.Drawing.Point(0, 52);
      this.foreignKeyReferenceUserControl.Name = "foreignKeyReferenceUserControl";
      this.foreignKeyReferenceUserControl.Size = new System.Drawing.Size(328, 285);
      this.foreignKeyReferenceUserControl.TabIndex = 1;
      // 
      // joinTableUserControl
      // 
      this.joinTableUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
																				 | System.Windows.Forms.AnchorStyles.Right)));
      this.joinTableUserControl.Location = new System.Drawing.Point(5, 343);
      this.joinTableUserControl.Name = "joinTableUserControl";
      this.joinTableUserControl.Size = new System.Drawing.Size(323, 251);
      this.joinTableUserControl.TabIndex = 0;
      // 
      // NTo1WithLinktableUserControl
      // 
      this.Controls.Add(this.joinTableUserControl);
      this.Controls.Add(this.foreignKeyReferenceUserControl);
      this.Controls.Add(this.relationPropertiesUserControl);
      this.Name = "NTo1WithLinktableUserControl";
      this.Size = new System.Drawing.Size(336, 598);
      this.ResumeLayout(false);

    }
    #endregion

    public string ErrorText
    {
      get
      {
				// Joins errors from the relation and foreign-key panels. C# treats a null operand
				// as empty, so "A" plus null stays "A", null plus "B" gives "B", and two nulls
				// return null. Join-table errors are not included.
				string s = relationPropertiesUserControl.ErrorText;
				if (foreignKeyReferenceUserControl.ErrorText != null)
				{
					s += foreignKeyReferenceUserControl.ErrorText;
				}
        return s;
      }
    }

    public void ActivateUserControl(VSMetadata _metadata, IMdField _mdField)
    {
      metadata = _metadata;
      mdField = _mdField;
      mdLinkTable = new TeldaTor.DataObjects.tools.workbench.model.MdLinkTable();
      // The link table is filled from the field before any panel is activated, because two panels
      // receive this same instance.
      mdField._initMdLinkTable(mdLinkTable);
      
			relationPropertiesUserControl.ActivateUserControl(metadata, mdField, Relationship.OneToMany);
      relationPropertiesUserControl.Visible = true;
			// Children copy the help namespace held at activation time. SetHelpNamespace must
			// therefore run before ActivateUserControl for them to receive it.
			relationPropertiesUserControl.SetHelpNamespace(helpProvider1.HelpNamespace);
			foreignKeyReferenceUserControl.ActivateUserControl(metadata, mdField, mdLinkTable);
      foreignKeyReferenceUserControl.Visible = true;
			foreignKeyReferenceUserControl.SetHelpNamespace(helpProvider1.HelpNamespace);
			joinTableUserControl.ActivateUserControl(metadata, mdField, mdLinkTable);
			joinTableUserControl.Visible = true;
		}

		public void SetHelpNamespace(string helpNamespace)
		{
			// Only this control's provider changes; panels that were already activated keep the
			// namespace they were given.
			this.helpProvider1.HelpNamespace = helpNamespace;
		}
  }
}
