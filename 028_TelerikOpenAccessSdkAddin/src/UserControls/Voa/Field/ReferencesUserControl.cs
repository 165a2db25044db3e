/*
 * Lets the user pick how a collection field is mapped: 1:n without a join table, 1:n with a join
 * table, or m:n. It shows the matching child editor below the Relationship group box.
 * ActivateUserControl stores the metadata, the field and the item type, then asks
 * RelationshipHelper what the field already maps to and sets the radio buttons and the join-table
 * check box to match. Every control change leads to DisplayUserControl, which activates and shows
 * the matching editor, may rewrite and save the project metadata, and shows the editor's error
 * text in a red label instead of the editor when one is reported.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.VisualStudio.CommandBars;
using static Telerik.OpenAccess.Sdk.Design.Core.AddinDefs;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using vcs = VSLangProj80;

using Telerik.OpenAccess.Sdk;
using Telerik.OpenAccess.Sdk.Addin;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	/// <summary>
	/// ReferencesUserControl lets the user choose the relationship type of a collection field.
	/// </summary>
	internal class ReferencesUserControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The field being edited. It is set by ActivateUserControl and passed on to whichever
		/// child editor is shown.
		/// </summary>
		private Telerik.OpenAccess.Sdk.IDEMetaData.IMdField mdField = null;
		private NTo1NoLinktableUserControl nTo1NoLinktableUserControl;
		/// <summary>
		/// The collection's item type name. It is trimmed and checked with
		/// MdClassHelper.isBasicType to choose between basic-type and persistent-type handling.
		/// </summary>
		private string fullItemType;
		private NToMUserControl nToMUserControl = null;
		private HelpProvider helpProvider1;
		private NTo1WithLinktableUserControl nTo1WithLinktableUserControl;
		/// <summary>
		/// While false, DisplayUserControl does nothing. HandleRelationshipClick clears it while it
		/// changes the join-table check box, so the check box event cannot switch editors midway.
		/// </summary>
		private bool allowSwitchUserControl = true;
		private System.Windows.Forms.Label labelErrorText;
		private VSMetadata metadata;
		private System.Windows.Forms.ToolTip referencesToolTip;
		private System.Windows.Forms.CheckBox CheckBoxJoinTable;
		private System.Windows.Forms.RadioButton RadioButtonNToM;
		private System.Windows.Forms.RadioButton RadioButtonNTo1;
		private System.Windows.Forms.GroupBox GroupBoxRelationship;
		/// <summary>
		/// While false, CheckBoxJoinTable_CheckedChanged ignores the event. It is cleared only
		/// while the code itself unchecks the box for a 1:n mapping that was found.
		/// </summary>
		private bool allowCheckBoxChanged = true;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public ReferencesUserControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The error label shares the area below the group box with the child editors and is
			// shown only when an editor reports error text.
			labelErrorText.Visible = false;
			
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
			this.nTo1NoLinktableUserControl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field.NTo1NoLinktableUserControl();
			this.nToMUserControl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field.NToMUserControl();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.CheckBoxJoinTable = new System.Windows.Forms.CheckBox();
			this.RadioButtonNToM = new System.Windows.Forms.RadioButton();
			this.RadioButtonNTo1 = new System.Windows.Forms.RadioButton();
			this.nTo1WithLinktableUserControl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field.NTo1WithLinktableUserControl();
			this.labelErrorText = new System.Windows.Forms.Label();
			this.referencesToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.GroupBoxRelationship = new System.Windows.Forms.GroupBox();
			this.GroupBoxRelationship.SuspendLayout();
			this.SuspendLayout();
			// 
			// nTo1NoLinktableUserControl
			// 
			this.nTo1NoLinktableUserControl.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.nTo1NoLinktableUserControl.Location = new System.Drawing.Point(0, 48);
			this.nTo1NoLinktableUserControl.Name = "nTo1NoLinktableUserControl";
			this.nTo1NoLinktableUserControl.Size = new System.Drawing.Size(328, 397);
			this.nTo1NoLinktableUserControl.TabIndex = 1;
			// 
			// nToMUserControl
			// 
			this.nToMUserControl.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.nToMUserControl.Location = new System.Drawing.Point(0, 48);
			this.nToMUserControl.Name = "nToMUserControl";
			this.nToMUserControl.Size = new System.Drawing.Size(328, 644);
			this.nToMUserControl.TabIndex = 3;
			// 
			// CheckBoxJoinTable
			// 
			this.CheckBoxJoinTable.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.CheckBoxJoinTable.Checked = true;
			this.CheckBoxJoinTable.CheckState = System.Windows.Forms.CheckState.Checked;
			this.helpProvider1.SetHelpKeyword(this.CheckBoxJoinTable, "RelationShip");
			this.helpProvider1.SetHelpNavigator(this.CheckBoxJoinTable, System.Windows.Forms.HelpNavigator.Topic);
			this.CheckBoxJoinTable.Location = new System.Drawing.Point(184, 16);
			this.CheckBoxJoinTable.Name = "CheckBoxJoinTable";
			this.helpProvider1.SetShowHelp(this.CheckBoxJoinTable, true);
			this.CheckBoxJoinTable.Size = new System.Drawing.Size(136, 24);
			this.CheckBoxJoinTable.TabIndex = 2;
			this.CheckBoxJoinTable.Text = "Join table";
			this.referencesToolTip.SetToolTip(this.CheckBoxJoinTable, "Check to store contents of collection in a join table else an inverse foreign key" +
" is used to complete the collection");
			this.CheckBoxJoinTable.CheckedChanged += new System.EventHandler(this.CheckBoxJoinTable_CheckedChanged);
			// 
			// RadioButtonNToM
			// 
			this.helpProvider1.SetHelpKeyword(this.RadioButtonNToM, "RelationShip");
			this.helpProvider1.SetHelpNavigator(this.RadioButtonNToM, System.Windows.Forms.HelpNavigator.Topic);
			this.RadioButtonNToM.Location = new System.Drawing.Point(80, 16);
			this.RadioButtonNToM.Name = "RadioButtonNToM";
			this.helpProvider1.SetShowHelp(this.RadioButtonNToM, true);
			this.RadioButtonNToM.Size = new System.Drawing.Size(96, 24);
			this.RadioButtonNToM.TabIndex = 1;
			this.RadioButtonNToM.Text = "m:n";
			this.referencesToolTip.SetToolTip(this.RadioButtonNToM, "Field represents a many-to-many collection");
			this.RadioButtonNToM.CheckedChanged += new System.EventHandler(this.RadioButtonNToM_CheckedChanged);
			// 
			// RadioButtonNTo1
			// 
			this.RadioButtonNTo1.Checked = true;
			this.helpProvider1.SetHelpKeyword(this.RadioButtonNTo1, "RelationShip");
			this.helpProvider1.SetHelpNavigator(this.RadioButtonNTo1, System.Windows.Forms.HelpNavigator.Topic);
			this.RadioButtonNTo1.Location = new System.Drawing.Point(8, 16);
			this.RadioButtonNTo1.Name = "RadioButtonNTo1";
			this.helpProvider1.SetShowHelp(this.RadioButtonNTo1, true);
			this.RadioButtonNTo1.Size = new System.Drawing.Size(64, 24);
			this.RadioButtonNTo1.TabIndex = 0;
			this.RadioButtonNTo1.TabStop = true;
			this.RadioButtonNTo1.Text = "1:n";
			this.referencesToolTip.SetToolTip(this.RadioButtonNTo1, "Field represents a one-to-many collection ");
			this.RadioButtonNTo1.CheckedChanged += new System.EventHandler(this.RadioButtonNTo1_CheckedChanged);
			// 
			// nTo1WithLinktableUserControl
			// 
			this.nTo1WithLinktableUserControl.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.nTo1WithLinktableUserControl.Location = new System.Drawing.Point(0, 52);
			this.nTo1WithLinktableUserControl.Name = "nTo1WithLinktableUserControl";
			this.nTo1WithLinktableUserControl.Size = new System.Drawing.Size(328, 596);
			this.nTo1WithLinktableUserControl.TabIndex = 2;
			// 
			// labelErrorText
			// 
			this.labelErrorText.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelErrorText.ForeColor = System.Drawing.Color.Red;
			this.labelErrorText.Location = new System.Drawing.Point(8, 56);
			this.labelErrorText.Name = "labelErrorText";
			this.labelErrorText.Size = new System.Drawing.Size(320, 64);
			this.labelErrorText.TabIndex = 4;
			this.labelErrorText.Text = "Error Text Label";
			// 
			// GroupBoxRelationship
			// 
			this.GroupBoxRelationship.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.GroupBoxRelationship.Controls.Add(this.CheckBoxJoinTable);
			this.GroupBoxRelationship.Controls.Add(this.RadioButtonNToM);
			this.GroupBoxRelationship.Controls.Add(this.RadioButtonNTo1);
			this.GroupBoxRelationship.Location = new System.Drawing.Point(0, 0);
			this.GroupBoxRelationship.Name = "GroupBoxRelationship";
			this.GroupBoxRelationship.Size = new System.Drawing.Size(328, 48);
			this.GroupBoxRelationship.TabIndex = 0;
			this.GroupBoxRelationship.TabStop = false;
			this.GroupBoxRelationship.Text = "Relationship";
			// 
			// ReferencesUserControl
			// 
			this.Controls.Add(this.GroupBoxRelationship);
			this.Controls.Add(this.labelErrorText);
			this.Controls.Add(this.nTo1WithLinktableUserControl);
			this.Controls.Add(this.nToMUserControl);
			this.Controls.Add(this.nTo1NoLinktableUserControl);
			this.Name = "ReferencesUserControl";
			this.Size = new System.Drawing.Size(328, 695);
			this.GroupBoxRelationship.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// ActivateUserControl initializes the control. It should be called whenever the control becomes visible.
		/// </summary>
		public void ActivateUserControl(VSMetadata metadata, Telerik.OpenAccess.Sdk.IDEMetaData.IMdField _mdField, string _fullItemType)
		{
			this.metadata = metadata;
			mdField = _mdField;
			fullItemType = _fullItemType;

			// Must run after the three assignments above, because the analysis and every child
			// editor read these fields.
			DetermineIf_NTo1_Or_NToM_RelationshipExists();
		}


		private void DetermineIf_NTo1_Or_NToM_RelationshipExists()
		{
			Telerik.OpenAccess.Sdk.IDEMetaData.IMdField mmField = null;
			Telerik.OpenAccess.Sdk.IDEMetaData.IMdField mmFieldInv = null;

			// Everything is re-enabled first so that restrictions left from a previously edited
			// field do not carry over. The cases below disable again whatever does not apply.
			CheckBoxJoinTable.Enabled = true;
			RadioButtonNToM.Enabled = true;
			GroupBoxRelationship.Enabled = true;

			try
			{
				Relationship res = RelationshipHelper.analyzeFieldMapping(mdField, ref mmField, ref mmFieldInv);

				switch (res)
				{
					case Relationship.ManyToMany: // N-to-M references found
						CheckBoxJoinTable.Enabled = false;
						// Setting an already checked radio button raises no CheckedChanged event,
						// so the editor is shown directly. Otherwise, checking the button raises
						// the event, and HandleRelationshipClick shows the editor.
						if (RadioButtonNToM.Checked)
						{
							DisplayUserControl();
						}
						else
						{
							RadioButtonNToM.Checked = true;
						}
						break;
					case Relationship.OneToMany: // 1-to-N references found
						// Suppresses the check box handler while forcing the foreign-key variant,
						// so the editor is displayed below rather than from the check box event.
						allowCheckBoxChanged = false;
						CheckBoxJoinTable.Checked = false;
						allowCheckBoxChanged = true;
						if (RadioButtonNTo1.Checked)
						{
							DisplayUserControl();
						}
						else
						{
							RadioButtonNTo1.Checked = true;
						}
						break;
					case Relationship.None:
						ShowControlsForRelationshipNone();
						break;

				}
			}
			catch (Exception ex)
			{
				ExceptionHelper.HandleException(ex);
			}

		}

		/// <summary>
		/// Sets defaults for a field with no 1:n or m:n mapping, based on its category and, for
		/// category 8, its component type code. If 1:n is not yet selected, it only checks that
		/// button; the button's event then shows the editor without these defaults being applied.
		/// </summary>
		private void ShowControlsForRelationshipNone()
		{
			if (RadioButtonNTo1.Checked)
			{
				int category = 0;

				category = mdField.getCategory();

				switch (category)
				{
					case 8: // Array
						
						int componentType = mdField._getFieldComponentTypeCode();
						// Code -1 keeps the join table optional but disallows m:n. Codes 17, 43
						// and 48 force a join table and lock the whole group. Any other code keeps
						// the enabled states set at the start of
						// DetermineIf_NTo1_Or_NToM_RelationshipExists.
						switch (componentType)
						{
							case -1:
								CheckBoxJoinTable.Enabled = true;
								CheckBoxJoinTable.Checked = true;
								RadioButtonNToM.Enabled = false;
								break;
							case 17:
							case 43:
							case 48:
								CheckBoxJoinTable.Enabled = false;
								CheckBoxJoinTable.Checked = true;
								RadioButtonNToM.Enabled = false;
								GroupBoxRelationship.Enabled = false;
								break;
						}
						
						
						
						break;

					case 7: // Reference
						// A basic item type gets a fixed join-table mapping with the group locked.
						// Other item types may use any of the three mappings.
						if (MdClassHelper.isBasicType(fullItemType.Trim()))
						{
							CheckBoxJoinTable.Enabled = false;
							CheckBoxJoinTable.Checked = true;
							RadioButtonNToM.Enabled = false;
							GroupBoxRelationship.Enabled = false;
						}
						else
						{
							CheckBoxJoinTable.Enabled = true;
							CheckBoxJoinTable.Checked = true;
							RadioButtonNToM.Enabled = true;
						}
						break;
						
					default:
						CheckBoxJoinTable.Enabled = true;
						CheckBoxJoinTable.Checked = true;
						RadioButtonNToM.Enabled = true;
						break;
				}
				
				DisplayUserControl();
			}
			else
			{
				RadioButtonNTo1.Checked = true;
			}
		}

		private void RadioButtonNToM_CheckedChanged(object sender, System.EventArgs e)
		{
			HandleRelationshipClick();
		}

		private void RadioButtonNTo1_CheckedChanged(object sender, System.EventArgs e)
		{
			HandleRelationshipClick();
		}

		/// <summary>
		/// Radio buttons raise CheckedChanged both for the button being unchecked and for the one
		/// being checked, so a single click can reach this method twice.
		/// </summary>
		private void HandleRelationshipClick()
		{
			// Blocks the check box event from calling DisplayUserControl while the box is changed
			// here. The single call at the end then shows the editor for the final state.
			allowSwitchUserControl = false;
			if(RadioButtonNTo1.Checked)
			{
				CheckBoxJoinTable.Enabled=true;
			}
			else
			{
				// m:n always uses a join table, so the box is checked and locked.
				CheckBoxJoinTable.Enabled=false;
				CheckBoxJoinTable.Checked=true;
			}
			allowSwitchUserControl = true;
			DisplayUserControl();
		}

		private void CheckBoxJoinTable_CheckedChanged(object sender, System.EventArgs e)
		{
			if (allowCheckBoxChanged)
			{
				DisplayUserControl();
			}
		}


		/// <summary>
		/// Shows the editor for the current radio button and check box combination. Each editor is
		/// activated before its ErrorText is read, because activation fills that text. Any
		/// exception is handed to ExceptionHelper.
		/// </summary>
		private void DisplayUserControl()
		{
			try
			{
				if(allowSwitchUserControl)
				{
					if (RadioButtonNTo1.Checked && CheckBoxJoinTable.Checked == false)	//One to N, without join table
					{
						nToMUserControl.Visible = false;
						nTo1WithLinktableUserControl.Visible = false;
					
						nTo1NoLinktableUserControl.ActivateUserControl(metadata, mdField, fullItemType);
						if(nTo1NoLinktableUserControl.ErrorText == null)
						{
							nTo1NoLinktableUserControl.Visible = true;
							labelErrorText.Visible=false;

							// Maybe the metadata has recently been changed from linktable to foreign key. If so, the original linktable must me removed
							if (mdField._removeLinkTable())
							{
								MdProjectHelper.SaveMdProject(metadata);
							}
						
						}
						else
						{
							nTo1NoLinktableUserControl.Visible = false;
							labelErrorText.Text = nTo1NoLinktableUserControl.ErrorText;
							labelErrorText.Visible=true;
						}
					
						// The help target follows the visible editor and is taken from that
						// editor's own help provider.
						helpProvider1.HelpNamespace = nTo1NoLinktableUserControl.GetHelpProvider().HelpNamespace;
					}
					else if (RadioButtonNTo1.Checked && CheckBoxJoinTable.Checked == true)	//One to N, with join table
					{
						nToMUserControl.Visible = false;
						nTo1NoLinktableUserControl.Visible = false;

						// Maybe the metadata has recently been changed from no linktable to with linktable. If so then we might not have
						// an linktable already in the metadata, so we have to create it

					
						try
						{
							//  First we must check if this is The One of the 1:N relation. If so then we must remove the "Foreign Key"
							//  that was added earlier
							IMdValue invOneToMany = mdField._getInverseOneToMany();
							if(invOneToMany.getText() != null && invOneToMany.getText() != "")
							{
								invOneToMany.setText("");
								mdField._setInverseOneToMany(invOneToMany);
							}

							// Managed state is cleared and the project saved before the recompile
							// below, so the join-table editor is activated against the rewritten
							// metadata.
							mdField.clearManaged();
							MdProjectHelper.SaveMdProject(metadata);
						}
						catch(AddinException ae)
						{
							// The message is shown here, but the editor activation below still
							// runs and hides the label again if the editor reports no error.
							labelErrorText.Text = ae.Message + ae.SuggestedFix;
							labelErrorText.Visible=true;
						}

					
						// After the clean-up above we must reanalyze the metadata - just to be sure that everything is up-to-date.
						// We might not have a management-file
						if(CheckBoxJoinTable.Checked)
						{
							MdProjectHelper.CompileProjectMetadata(metadata, true, false);
						}

					
						nTo1WithLinktableUserControl.ActivateUserControl(metadata, mdField);
						if(nTo1WithLinktableUserControl.ErrorText == null)
						{
							nTo1WithLinktableUserControl.Visible = true;
							labelErrorText.Visible=false;
						}
						else
						{
							nTo1WithLinktableUserControl.Visible = false;
							labelErrorText.Text = nTo1WithLinktableUserControl.ErrorText;
							labelErrorText.Visible = true;
						}
					

						// In this branch the help target comes from the field itself, not from the
						// editor, and is then handed down to the editor.
						setHelpFornTo1WithLinktable();

						nTo1WithLinktableUserControl.SetHelpNamespace(helpProvider1.HelpNamespace);
					}
					else														//M to N
					{
						// After hiding the other two editors, the link table is removed and the
						// project saved only when _getFieldWeAreInverseFor returns null for this
						// field.
						nTo1NoLinktableUserControl.Visible = false;
						nTo1WithLinktableUserControl.Visible = false;
					
						// Maybe the metadata has recently been changed from linktable to foreign key. If so, the original linktable must me removed
						if (mdField._getFieldWeAreInverseFor()==null)
							if (mdField._removeLinkTable())
								MdProjectHelper.SaveMdProject(metadata);
					
						nToMUserControl.ActivateUserControl(metadata, mdField, fullItemType);
						nToMUserControl.Visible = true;
						// The editor is made visible first and then corrected from its error text,
						// following the same rule as the other two branches.
						if(nToMUserControl.GetErrorText() == null)
						{
							nToMUserControl.Visible = true;
							labelErrorText.Visible=false;
						}
						else
						{
							nToMUserControl.Visible = false;
							labelErrorText.Text = nToMUserControl.GetErrorText();
							labelErrorText.Visible=true;
						}
					
						helpProvider1.HelpNamespace = nToMUserControl.GetHelpProvider().HelpNamespace;
					}
				}
			}
			catch (Exception ex)
			{
				ExceptionHelper.HandleException(ex);
			}
		}

		/// <summary>
		/// Picks the help page for the 1:n join-table editor from the category and the component
		/// code. For category 8 with a code other than -1 or 17, or for any other category,
		/// HelpNamespace keeps its previous value.
		/// </summary>
		private void setHelpFornTo1WithLinktable()
		{
			int category = mdField.getCategory();
			if(category == 8) // Array
			{
				int componentType = mdField._getFieldComponentTypeCode();
				if (componentType == -1)		//1 to N with jointable
				{
					helpProvider1.HelpNamespace = "http://docs.example/help/openaccess-orm/mapping-properties-persistent-type-arrays.html";
				}
				else if (componentType == 17)  //String-array
				{
					helpProvider1.HelpNamespace = "http://docs.example/help/openaccess-orm/mapping-properties-string-type-arrays.html";
				}
			}
			else if(category == 7) // Reference
			{
				if (MdClassHelper.isBasicType(fullItemType.Trim()))
				{
					helpProvider1.HelpNamespace = "http://docs.example/help/openaccess-orm/mapping-properties-basic-datatypes.html";
				}
				else
				{
					helpProvider1.HelpNamespace = "http://docs.example/help/openaccess-orm/mapping-properties-one-to-many-reference-with-join-table.html";
				}
			}
		}
		///<summary>
		/// Return HelpProvider
		///</summary>
		public System.Windows.Forms.HelpProvider GetHelpProvider()
		{
			return helpProvider1;
		}

	}
}
