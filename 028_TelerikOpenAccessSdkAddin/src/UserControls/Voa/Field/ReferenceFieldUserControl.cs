/*
 * Lets the user edit a single reference field's options: default fetch group, cascading delete,
 * prefetch join and foreign key constraint generation. ActivateUserControl stores the metadata and
 * field, clears errorText, and rebuilds the bindings with both suppress flags raised, so values
 * loaded by code don't write back. The two check box handlers write attributes through
 * metadata.UpdateAttribute and flip the box back when the update fails. The radio button bindings
 * are unhooked from ControlChangedEvent in DisposeControls; that handler saves the project and
 * keeps any AddinException text for ErrorText.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;
using static Telerik.OpenAccess.Sdk.Design.Core.AddinDefs;
using Telerik.OpenAccess.Sdk.IDEMetaData;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	/// <summary>
	/// Summary description for ReferenceFieldUserControl.
	/// </summary>
	internal partial class ReferenceFieldUserControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox GroupBoxField;
		private System.Windows.Forms.GroupBox GroupBoxPrefetch;
		private System.Windows.Forms.GroupBox GroupBoxConstraint;
		private System.Windows.Forms.CheckBox CheckBoxDefaultFetchGroup;
		private System.Windows.Forms.CheckBox CheckBoxCascadingDelete;
		private System.Windows.Forms.RadioButton RadioButtonOuterJoin;
		private System.Windows.Forms.RadioButton RadioButtonInnerJoin;
		private System.Windows.Forms.RadioButton RadioButtonNoJoin;		
			// controls -> mdField
		private MdRadioButton bindOuterJoin;
		
		private System.Windows.Forms.RadioButton RadioButtonDefaultName;
		private System.Windows.Forms.RadioButton RadioButtonNoConstraint;
		private System.Windows.Forms.RadioButton RadioButtonConstraintName;
			// controls -> mdField
		private MdRadioButton bindConstraint;
		
		private System.Windows.Forms.TextBox TextBoxCustomName;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private HelpProvider helpProvider1;

		// State
		private IMdField mdField;
		private VSMetadata metadata;
		private String errorText;
		/// <summary>
		/// While a suppress flag is true, its check box handler does nothing; the flags are raised
		/// during activation and while a failed update is reverted.
		/// </summary>
		private Boolean suppressFetchChangedEvent;

		public ReferenceFieldUserControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			helpProvider1.HelpNamespace = "http://help.vendor.example/orm/mapping-properties-simple-reference.html";
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.GroupBoxField = new System.Windows.Forms.GroupBox();
			this.GroupBoxConstraint = new System.Windows.Forms.GroupBox();
			this.TextBoxCustomName = new System.Windows.Forms.TextBox();
			this.RadioButtonConstraintName = new System.Windows.Forms.RadioButton();
			this.RadioButtonNoConstraint = new System.Windows.Forms.RadioButton();
			this.RadioButtonDefaultName = new System.Windows.Forms.RadioButton();
			this.GroupBoxPrefetch = new System.Windows.Forms.GroupBox();
			this.RadioButtonNoJoin = new System.Windows.Forms.RadioButton();
			this.RadioButtonInnerJoin = new System.Windows.Forms.RadioButton();
			this.RadioButtonOuterJoin = new System.Windows.Forms.RadioButton();
			this.CheckBoxCascadingDelete = new System.Windows.Forms.CheckBox();
			this.CheckBoxDefaultFetchGroup = new System.Windows.Forms.CheckBox();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.GroupBoxField.SuspendLayout();
			this.GroupBoxConstraint.SuspendLayout();
			this.GroupBoxPrefetch.SuspendLayout();
			this.SuspendLayout();
			// 
			// GroupBoxField
			// 
			this.GroupBoxField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.GroupBoxField.Controls.Add(this.GroupBoxConstraint);
			this.GroupBoxField.Controls.Add(this.GroupBoxPrefetch);
			this.GroupBoxField.Controls.Add(this.CheckBoxCascadingDelete);
			this.GroupBoxField.Controls.Add(this.CheckBoxDefaultFetchGroup);
			this.GroupBoxField.Location = new System.Drawing.Point(0, 0);
			this.GroupBoxField.Name = "GroupBoxField";
			this.GroupBoxField.Size = new System.Drawing.Size(352, 272);
			this.GroupBoxField.TabIndex = 1;
			this.GroupBoxField.TabStop = false;
			this.GroupBoxField.Text = "Field";
			// 
			// GroupBoxConstraint
			// 
			this.GroupBoxConstraint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.GroupBoxConstraint.Controls.Add(this.TextBoxCustomName);
			this.GroupBoxConstraint.Controls.Add(this.RadioButtonConstraintName);
			this.GroupBoxConstraint.Controls.Add(this.RadioButtonNoConstraint);
			this.GroupBoxConstraint.Controls.Add(this.RadioButtonDefaultName);
			this.GroupBoxConstraint.Location = new System.Drawing.Point(8, 144);
			this.GroupBoxConstraint.Name = "GroupBoxConstraint";
			this.GroupBoxConstraint.Size = new System.Drawing.Size(336, 120);
			this.GroupBoxConstraint.TabIndex = 3;
			this.GroupBoxConstraint.TabStop = false;
			this.GroupBoxConstraint.Text = "Generate SQL Foreign Key Constraint";
			// 
			// TextBoxCustomName
			// 
			this.TextBoxCustomName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.helpProvider1.SetHelpKeyword(this.TextBoxCustomName, "KeyConstrains");
			this.helpProvider1.SetHelpNavigator(this.TextBoxCustomName, System.Windows.Forms.HelpNavigator.Topic);
			this.TextBoxCustomName.Location = new System.Drawing.Point(32, 88);
			this.TextBoxCustomName.Name = "TextBoxCustomName";
			this.helpProvider1.SetShowHelp(this.TextBoxCustomName, true);
			this.TextBoxCustomName.Size = new System.Drawing.Size(296, 20);
			this.TextBoxCustomName.TabIndex = 3;
			this.TextBoxCustomName.Text = "";
			// 
			// RadioButtonConstraintName
			// 
			this.helpProvider1.SetHelpKeyword(this.RadioButtonConstraintName, "KeyConstrains");
			this.helpProvider1.SetHelpNavigator(this.RadioButtonConstraintName, System.Windows.Forms.HelpNavigator.Topic);
			this.RadioButtonConstraintName.Location = new System.Drawing.Point(16, 64);
			this.RadioButtonConstraintName.Name = "RadioButtonConstraintName";
			this.helpProvider1.SetShowHelp(this.RadioButtonConstraintName, true);
			this.RadioButtonConstraintName.Size = new System.Drawing.Size(312, 24);
			this.RadioButtonConstraintName.TabIndex = 2;
			this.RadioButtonConstraintName.Tag = "CustomName";
			this.RadioButtonConstraintName.Text = "Generate with custom name:";
			// 
			// RadioButtonNoConstraint
			// 
			this.helpProvider1.SetHelpKeyword(this.RadioButtonNoConstraint, "KeyConstrains");
			this.helpProvider1.SetHelpNavigator(this.RadioButtonNoConstraint, System.Windows.Forms.HelpNavigator.Topic);
			this.RadioButtonNoConstraint.Location = new System.Drawing.Point(16, 40);
			this.RadioButtonNoConstraint.Name = "RadioButtonNoConstraint";
			this.helpProvider1.SetShowHelp(this.RadioButtonNoConstraint, true);
			this.RadioButtonNoConstraint.Size = new System.Drawing.Size(312, 24);
			this.RadioButtonNoConstraint.TabIndex = 1;
			this.RadioButtonNoConstraint.Tag = "{no}";
			this.RadioButtonNoConstraint.Text = "Do not generate constraint";
			// 
			// RadioButtonDefaultName
			// 
			this.RadioButtonDefaultName.Checked = true;
			this.helpProvider1.SetHelpKeyword(this.RadioButtonDefaultName, "KeyConstrains");
			this.helpProvider1.SetHelpNavigator(this.RadioButtonDefaultName, System.Windows.Forms.HelpNavigator.Topic);
			this.RadioButtonDefaultName.Location = new System.Drawing.Point(16, 16);
			this.RadioButtonDefaultName.Name = "RadioButtonDefaultName";
			this.helpProvider1.SetShowHelp(this.RadioButtonDefaultName, true);
			this.RadioButtonDefaultName.Size = new System.Drawing.Size(312, 24);
			this.RadioButtonDefaultName.TabIndex = 0;
			this.RadioButtonDefaultName.TabStop = true;
			this.RadioButtonDefaultName.Tag = "auto";
			this.RadioButtonDefaultName.Text = "Generate with default name";
			// 
			// GroupBoxPrefetch
			// 
			this.GroupBoxPrefetch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.GroupBoxPrefetch.Controls.Add(this.RadioButtonNoJoin);
			this.GroupBoxPrefetch.Controls.Add(this.RadioButtonInnerJoin);
			this.GroupBoxPrefetch.Controls.Add(this.RadioButtonOuterJoin);
			this.GroupBoxPrefetch.Location = new System.Drawing.Point(8, 48);
			this.GroupBoxPrefetch.Name = "GroupBoxPrefetch";
			this.GroupBoxPrefetch.Size = new System.Drawing.Size(336, 96);
			this.GroupBoxPrefetch.TabIndex = 2;
			this.GroupBoxPrefetch.TabStop = false;
			this.GroupBoxPrefetch.Text = "Prefetch with";
			// 
			// RadioButtonNoJoin
			// 
			this.helpProvider1.SetHelpKeyword(this.RadioButtonNoJoin, "Join");
			this.helpProvider1.SetHelpNavigator(this.RadioButtonNoJoin, System.Windows.Forms.HelpNavigator.Topic);
			this.RadioButtonNoJoin.Location = new System.Drawing.Point(16, 64);
			this.RadioButtonNoJoin.Name = "RadioButtonNoJoin";
			this.helpProvider1.SetShowHelp(this.RadioButtonNoJoin, true);
			this.RadioButtonNoJoin.Size = new System.Drawing.Size(312, 24);
			this.RadioButtonNoJoin.TabIndex = 2;
			this.RadioButtonNoJoin.Tag = "no";
			this.RadioButtonNoJoin.Text = "No join";
			// 
			// RadioButtonInnerJoin
			// 
			this.helpProvider1.SetHelpKeyword(this.RadioButtonInnerJoin, "Join");
			this.helpProvider1.SetHelpNavigator(this.RadioButtonInnerJoin, System.Windows.Forms.HelpNavigator.Topic);
			this.RadioButtonInnerJoin.Location = new System.Drawing.Point(16, 40);
			this.RadioButtonInnerJoin.Name = "RadioButtonInnerJoin";
			this.helpProvider1.SetShowHelp(this.RadioButtonInnerJoin, true);
			this.RadioButtonInnerJoin.Size = new System.Drawing.Size(312, 24);
			this.RadioButtonInnerJoin.TabIndex = 1;
			this.RadioButtonInnerJoin.Tag = "inner";
			this.RadioButtonInnerJoin.Text = "Inner join";
			// 
			// RadioButtonOuterJoin
			// 
			this.RadioButtonOuterJoin.Checked = true;
			this.helpProvider1.SetHelpKeyword(this.RadioButtonOuterJoin, "Join");
			this.helpProvider1.SetHelpNavigator(this.RadioButtonOuterJoin, System.Windows.Forms.HelpNavigator.Topic);
			this.RadioButtonOuterJoin.Location = new System.Drawing.Point(16, 16);
			this.RadioButtonOuterJoin.Name = "RadioButtonOuterJoin";
			this.helpProvider1.SetShowHelp(this.RadioButtonOuterJoin, true);
			this.RadioButtonOuterJoin.Size = new System.Drawing.Size(312, 24);
			this.RadioButtonOuterJoin.TabIndex = 0;
			this.RadioButtonOuterJoin.TabStop = true;
			this.RadioButtonOuterJoin.Tag = "outer";
			this.RadioButtonOuterJoin.Text = "Outer join";
			// 
			// CheckBoxCascadingDelete
			// 
			this.helpProvider1.SetHelpKeyword(this.CheckBoxCascadingDelete, "CascadingDelete");
			this.helpProvider1.SetHelpNavigator(this.CheckBoxCascadingDelete, System.Windows.Forms.HelpNavigator.Topic);
			this.CheckBoxCascadingDelete.Location = new System.Drawing.Point(16, 16);
			this.CheckBoxCascadingDelete.Name = "CheckBoxCascadingDelete";
			this.helpProvider1.SetShowHelp(this.CheckBoxCascadingDelete, true);
			this.CheckBoxCascadingDelete.Size = new System.Drawing.Size(144, 24);
			this.CheckBoxCascadingDelete.TabIndex = 1;
			this.CheckBoxCascadingDelete.Text = "Cascading delete";
			// 
			// CheckBoxDefaultFetchGroup
			// 
			this.CheckBoxDefaultFetchGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.helpProvider1.SetHelpKeyword(this.CheckBoxDefaultFetchGroup, "DefaultFetchGroup");
			this.helpProvider1.SetHelpNavigator(this.CheckBoxDefaultFetchGroup, System.Windows.Forms.HelpNavigator.Topic);
			this.CheckBoxDefaultFetchGroup.Location = new System.Drawing.Point(168, 16);
			this.CheckBoxDefaultFetchGroup.Name = "CheckBoxDefaultFetchGroup";
			this.helpProvider1.SetShowHelp(this.CheckBoxDefaultFetchGroup, true);
			this.CheckBoxDefaultFetchGroup.Size = new System.Drawing.Size(168, 24);
			this.CheckBoxDefaultFetchGroup.TabIndex = 0;
			this.CheckBoxDefaultFetchGroup.Text = "Default fetch group";
			// 
			// ReferenceFieldUserControl
			// 
			this.Controls.Add(this.GroupBoxField);
			this.Name = "ReferenceFieldUserControl";
			this.Size = new System.Drawing.Size(352, 272);
			this.GroupBoxField.ResumeLayout(false);
			this.GroupBoxConstraint.ResumeLayout(false);
			this.GroupBoxPrefetch.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public void ActivateUserControl(VSMetadata metadata, IMdField _mdField)
		{
			this.metadata = metadata;
			this.mdField = _mdField;
			this.errorText = null;
			// Both flags are raised before CreateControls, so CheckedChanged events fired while
			// values load don't call UpdateAttribute; they are cleared only after the rebuild.
			suppressFetchChangedEvent = true;
			suppressCheckChangedEvent = true;

			DisposeControls();
			CreateControls();

			suppressFetchChangedEvent = false;
			suppressCheckChangedEvent = false;
		}

		/// <summary>
		/// Removing a newly created delegate works because delegates compare by target and method.
		/// Without this step, each activation would add another handler and each change would
		/// update the attribute several times.
		/// </summary>
		private void DisposeControls()
		{
			// dispose old control handler and bindings			
			CheckBoxDefaultFetchGroup.CheckedChanged -= new System.EventHandler(CheckBoxDefaultFetchGroup_CheckedChanged);
			CheckBoxCascadingDelete.CheckedChanged -= new System.EventHandler(this.CascadeDeleteChangedEvent);
			if (bindOuterJoin != null) 
			{
				bindOuterJoin.changedEventHandler -= new System.EventHandler(ControlChangedEvent);
				bindOuterJoin.Dispose();
				bindOuterJoin = null;
			}
			if (bindConstraint != null)
			{
				bindConstraint.changedEventHandler -= new System.EventHandler(ControlChangedEvent);
				bindConstraint.Dispose();
				bindConstraint = null;
			}			
		}

		private Boolean suppressCheckChangedEvent;
		/// <summary>
		/// Runs only when the parent type is persistent. With oldVal fixed at false, checking the
		/// box sends "true" and unchecking it sends null, which leaves the attribute unset.
		/// </summary>
		private void CheckBoxDefaultFetchGroup_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!suppressFetchChangedEvent)
				try
				{
					if (metadata.CheckParentTypeIsPersistent())
					{
						bool newVal = CheckBoxDefaultFetchGroup.Checked;
						/* Change default fetch group -> change to true. Mapping from Member (Parent) to Attribute (Child)
						*/
						AttributeCategory attrib = AttributeCategory.DefaultFetchGroup;
						bool oldVal = (bool)false;
						bool dirty = !(newVal == oldVal);
						string val = dirty ? (newVal ? "true" : "false") : null;
						bool success = metadata.UpdateAttribute(attrib, val);
						// The box is flipped back with the flag raised so the revert does not
						// enter this handler again.
						if (!success)
						{
							// revert control value
							suppressFetchChangedEvent = true;
							CheckBoxDefaultFetchGroup.Checked = (bool) !newVal;
							suppressFetchChangedEvent = false;
							return;
						}
					}
				}
				catch (Exception ex)
				{
					ExceptionHelper.HandleException(ex);
				}
		}

		/// <summary>
		/// Only AddinException is caught, and its message plus suggested fix become ErrorText; any
		/// other exception leaves this handler.
		/// </summary>
		public void ControlChangedEvent(object sender, System.EventArgs e)
		{
			try
			{
				MdProjectHelper.SaveMdProject(metadata);
			}
			catch (AddinException ex)
			{
				errorText = ex.Message + ex.SuggestedFix;
			}
		}				

		/// <summary>
		/// Checking sends "True", from bool.ToString, and unchecking sends null, so a false value
		/// is never written.
		/// </summary>
		public void CascadeDeleteChangedEvent(object sender, System.EventArgs e)
		{
			if (!suppressCheckChangedEvent)
				try
				{
					bool newVal = CheckBoxCascadingDelete.Checked;
					bool success = false;
					AttributeCategory attrib = AttributeCategory.CascadeDelete;
					string val = newVal.ToString();
					if (newVal)
					{
						success = metadata.UpdateAttribute(attrib, val);
					}
					else
					{
						// avoid printing cascadedelete=false
						success = metadata.UpdateAttribute(attrib, null);
					}
					if (!success)
					{
						suppressCheckChangedEvent= true;
						CheckBoxCascadingDelete.Checked = (bool) !newVal; 
						suppressCheckChangedEvent= false;
						return;
					}
				}
				catch (Exception ex)
				{
					ExceptionHelper.HandleException(ex);
				}
		}

		/// <summary>
		/// Null after each activation until a save in ControlChangedEvent throws an AddinException.
		/// </summary>
		public String ErrorText
		{
			get { return errorText; }
		}

		public HelpProvider GetHelpProvider()
		{
			return helpProvider1;
		}
	}
}
