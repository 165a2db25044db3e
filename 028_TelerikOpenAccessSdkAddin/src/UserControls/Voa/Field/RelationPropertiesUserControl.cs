/*
 * Edits the cascade-delete, default-fetch-group, preserve-order and managed-collection settings of
 * a collection field. ActivateUserControl stores the metadata and the field, rebuilds the
 * metadata-bound check boxes, and disables the managed-collection box for 1:n collections. The
 * cascade-delete and default-fetch-group handlers write attributes through
 * metadata.UpdateAttribute and undo the check box change when that call returns false.
 * ControlChangedEvent saves the project and keeps any AddinException message in errorText, which
 * callers read through ErrorText.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using static Telerik.OpenAccess.Sdk.Design.Core.AddinDefs;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;
using Telerik.OpenAccess.Sdk.Addin;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	/// <summary>
	/// Edits the relation properties of a collection field.
	/// </summary>
	internal partial class RelationPropertiesUserControl : System.Windows.Forms.UserControl
	{
		private Telerik.OpenAccess.Sdk.IDEMetaData.IMdField mdField;
		private VSMetadata metadata;
		private CheckBox manageCollectionCheckBox;
		/// <summary>
		/// DisposeControls disposes, unhooks and nulls these wrappers on every activation.
		/// </summary>
		private MdCheckBox manageCollectionMdCheckBox;
		private CheckBox preserveOrderCheckBox;
		private MdCheckBox preserveOrderMdCheckBox;
		private System.Windows.Forms.CheckBox defaultFetchGroupCheckBox;
		private System.Windows.Forms.CheckBox cascadingDeleteCheckBox;
		private System.Windows.Forms.ToolTip relationPropertiesToolTip;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private string errorText;
		/// <summary>
		/// While true, defaultFetchGroupCheckBox_CheckedChanged does nothing. It is set during
		/// activation and while a failed update is being reverted.
		/// </summary>
		private Boolean suppressFetchChangedEvent;
		/// <summary>
		/// While true, CascadeDeleteChangedEvent does nothing, for the same two situations as the
		/// fetch-group flag.
		/// </summary>
		private Boolean suppressCheckChangedEvent;
		
		public RelationPropertiesUserControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			return;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.manageCollectionCheckBox = new System.Windows.Forms.CheckBox();
			this.preserveOrderCheckBox = new System.Windows.Forms.CheckBox();
			this.defaultFetchGroupCheckBox = new System.Windows.Forms.CheckBox();
			this.cascadingDeleteCheckBox = new System.Windows.Forms.CheckBox();
			this.relationPropertiesToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.SuspendLayout();
			// 
			// manageCollectionCheckBox
			// 
			this.manageCollectionCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.manageCollectionCheckBox.Location = new System.Drawing.Point(173, 27);
			this.manageCollectionCheckBox.Name = "manageCollectionCheckBox";
			this.manageCollectionCheckBox.Size = new System.Drawing.Size(120, 17);
			this.manageCollectionCheckBox.TabIndex = 3;
			this.manageCollectionCheckBox.Text = "Managed collection";
			this.relationPropertiesToolTip.SetToolTip(this.manageCollectionCheckBox, "When one side of the relationship is changed automatically update the other side" +
"");
			// 
			// preserveOrderCheckBox
			// 
			this.preserveOrderCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.helpProvider1.SetHelpKeyword(this.preserveOrderCheckBox, "Preserve Order");
			this.helpProvider1.SetHelpNavigator(this.preserveOrderCheckBox, System.Windows.Forms.HelpNavigator.Topic);
			this.preserveOrderCheckBox.Location = new System.Drawing.Point(173, 0);
			this.preserveOrderCheckBox.Name = "preserveOrderCheckBox";
			this.helpProvider1.SetShowHelp(this.preserveOrderCheckBox, true);
			this.preserveOrderCheckBox.Size = new System.Drawing.Size(120, 16);
			this.preserveOrderCheckBox.TabIndex = 1;
			this.preserveOrderCheckBox.Text = "Preserve order";
			this.relationPropertiesToolTip.SetToolTip(this.preserveOrderCheckBox, "Preserve index of each element by adding a sequence column to the join table ");
			// 
			// defaultFetchGroupCheckBox
			// 
			this.helpProvider1.SetHelpKeyword(this.defaultFetchGroupCheckBox, "DefaultFetchGroup");
			this.helpProvider1.SetHelpNavigator(this.defaultFetchGroupCheckBox, System.Windows.Forms.HelpNavigator.Topic);
			this.defaultFetchGroupCheckBox.Location = new System.Drawing.Point(0, 27);
			this.defaultFetchGroupCheckBox.Name = "defaultFetchGroupCheckBox";
			this.helpProvider1.SetShowHelp(this.defaultFetchGroupCheckBox, true);
			this.defaultFetchGroupCheckBox.Size = new System.Drawing.Size(120, 17);
			this.defaultFetchGroupCheckBox.TabIndex = 2;
			this.defaultFetchGroupCheckBox.Text = "Default fetch group";
			this.relationPropertiesToolTip.SetToolTip(this.defaultFetchGroupCheckBox, "Load field with other default fetch group fields when instance is populated");
			this.defaultFetchGroupCheckBox.CheckedChanged += new System.EventHandler(this.defaultFetchGroupCheckBox_CheckedChanged);
			// 
			// cascadingDeleteCheckBox
			// 
			this.helpProvider1.SetHelpKeyword(this.cascadingDeleteCheckBox, "CascadingDelete");
			this.helpProvider1.SetHelpNavigator(this.cascadingDeleteCheckBox, System.Windows.Forms.HelpNavigator.Topic);
			this.cascadingDeleteCheckBox.Location = new System.Drawing.Point(0, 0);
			this.cascadingDeleteCheckBox.Name = "cascadingDeleteCheckBox";
			this.helpProvider1.SetShowHelp(this.cascadingDeleteCheckBox, true);
			this.cascadingDeleteCheckBox.Size = new System.Drawing.Size(120, 17);
			this.cascadingDeleteCheckBox.TabIndex = 0;
			this.cascadingDeleteCheckBox.Text = "Cascading delete";
			this.relationPropertiesToolTip.SetToolTip(this.cascadingDeleteCheckBox, "Delete objects in collection when owning object is deleted");
			// 
			// RelationPropertiesUserControl
			// 
			this.Controls.Add(this.manageCollectionCheckBox);
			this.Controls.Add(this.preserveOrderCheckBox);
			this.Controls.Add(this.defaultFetchGroupCheckBox);
			this.Controls.Add(this.cascadingDeleteCheckBox);
			this.Name = "RelationPropertiesUserControl";
			this.Size = new System.Drawing.Size(296, 48);
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// ActivateUserControl initializes the control. It should be called whenever the control becomes visible.
		/// </summary>
		public void ActivateUserControl(VSMetadata _metadata, Telerik.OpenAccess.Sdk.IDEMetaData.IMdField _mdField, Relationship collectionType)
		{
			metadata = _metadata;
			mdField = _mdField;
			errorText = null;
			// Both flags stay set while the controls are recreated, so check boxes changed during
			// the rebuild do not write attributes. They are cleared only at the end.
			suppressFetchChangedEvent = true;
			suppressCheckChangedEvent = true;

			DisposeControls();
			CreateControls();

			//The manageCollectionCheckBox should be disabled in One to Many case
			manageCollectionCheckBox.Enabled = (collectionType != Relationship.OneToMany) ? true : false;
			
			suppressFetchChangedEvent = false;
			suppressCheckChangedEvent = false;
		}

		private void DisposeControls()
		{
			// Removing a newly created delegate works because delegates compare equal by target
			// and method, so this detaches a handler that was added with the same target and
			// method.
			cascadingDeleteCheckBox.CheckedChanged -= new EventHandler(CascadeDeleteChangedEvent);

			if (preserveOrderMdCheckBox != null)
			{
				preserveOrderMdCheckBox.Dispose();
				preserveOrderMdCheckBox.changedEventHandler -= new EventHandler(ControlChangedEvent);
				preserveOrderMdCheckBox = null;
			}
			if (manageCollectionMdCheckBox != null)
			{
				manageCollectionMdCheckBox.Dispose();
				manageCollectionMdCheckBox.changedEventHandler -= new EventHandler(ControlChangedEvent);
				manageCollectionMdCheckBox = null;
			}
		}

		public void ControlChangedEvent(object sender, System.EventArgs e)
		{
			try
			{
				MdProjectHelper.SaveMdProject(metadata);
			}
			catch (AddinException ae)
			{
				// The failure is not shown here. It is kept for the caller to read through
				// ErrorText and is reset to null on the next activation.
				errorText = ae.Message + ae.SuggestedFix;
			}
		}
		
		public void CascadeDeleteChangedEvent(object sender, System.EventArgs e)
		{
			if (!suppressCheckChangedEvent)
			{
				try
				{
					bool newValue = cascadingDeleteCheckBox.Checked;
			
					bool ok = false;
					AttributeCategory category = AttributeCategory.CascadeDelete;
					// bool.ToString yields True, which is written when the box is checked.
					// Unchecking passes null to UpdateAttribute instead.
					string cascadeDeleteContent = newValue.ToString();
					if (newValue)
					{
						ok = metadata.UpdateAttribute(category, cascadeDeleteContent);
					}
					else
					{
						ok = metadata.UpdateAttribute(category, null);
					}
					if (!ok)
					{
						// Reverting raises CheckedChanged again, so the flag is set around the
						// revert to stop it from writing the old value back.
						suppressCheckChangedEvent = true;
						cascadingDeleteCheckBox.Checked = !newValue; // revert change b/c update failed
						suppressCheckChangedEvent = false;
					}
				}
				catch (Exception ex)
				{
					ExceptionHelper.HandleException(ex);
				}
			}
		}

		private void defaultFetchGroupCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (!suppressFetchChangedEvent)
			{
				try
				{
					// When CheckParentTypeIsPersistent returns false, nothing is written and the
					// check box keeps the user's change.
					if (metadata.CheckParentTypeIsPersistent())
					{
						bool newValue = this.defaultFetchGroupCheckBox.Checked;
						bool oldValue = false;
						// With oldValue fixed at false, a checked box gives nonDefaultValue true
						// and content "true". An unchecked box gives nonDefaultValue false and
						// content null.
						bool nonDefaultValue = (newValue != oldValue);
						AttributeCategory category = AttributeCategory.DefaultFetchGroup;
						string content = nonDefaultValue ? (newValue ? "true" : "false") : null;
						bool ok = metadata.UpdateAttribute(category, content);
						if (!ok)
						{
							suppressFetchChangedEvent = true;
							defaultFetchGroupCheckBox.Checked = !newValue; // revert change b/c update failed
							suppressFetchChangedEvent = false;
						}
					}
				}
				catch (Exception ex)
				{
					ExceptionHelper.HandleException(ex);
				}
			}
		}
		///<summary>
		/// Get errorText
		///</summary>
		public string ErrorText
		{
			get
			{
				return errorText;
			}
		}

		/// <summary>
		/// This method sets the help toppic in the help system for this usecontrol.
		/// </summary>
		/// <param name="helpNamespace"></param>
		public void SetHelpNamespace(string helpNamespace)
		{
			helpProvider1.HelpNamespace = helpNamespace;
		}

	}
}
