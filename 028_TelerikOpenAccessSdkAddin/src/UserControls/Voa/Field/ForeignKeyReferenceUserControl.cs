/*
 * Lets the user pick a prefetch join and a foreign key constraint option for a reference field.
 * ActivateUserControl stores the metadata, field and link table, clears any earlier error, drops
 * the previous MdRadioButton wrappers and builds new ones through CreateControls. Whenever a
 * wrapper raises its changed event, ControlChangedEvent saves the project. If the save fails, the
 * text is kept for the host to read through ErrorText.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;
using Telerik.OpenAccess.Sdk.IDEMetaData;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	/// <summary>
	/// Summary description for ForeignKeyReferenceUserControl.
	/// </summary>
	internal partial class ForeignKeyReferenceUserControl : UserControl
	{
		private System.Windows.Forms.GroupBox foreignKeyReferenceGroupBox;
		private System.Windows.Forms.GroupBox fkConstraintGroupBox;
		private System.Windows.Forms.TextBox customNameTextBox;
		private System.Windows.Forms.GroupBox joinToUseGroupBox;
		private System.Windows.Forms.RadioButton noConstraintRadioButton;
		private System.Windows.Forms.RadioButton defaultNameRadioButton;
		private System.Windows.Forms.RadioButton customNameRadioButton;
		private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdRadioButton constraintMdRadioButton;
		private System.Windows.Forms.RadioButton noJoinRadioButton;
		private System.Windows.Forms.RadioButton innerJoinRadioButton;
		private System.Windows.Forms.RadioButton outerJoinRadioButton;
		private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdRadioButton useJoinMdRadioButton;
		private System.Windows.Forms.ToolTip fkReferenceToolTip;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.HelpProvider helpProvider1;
		/// <summary>
		/// Set only by ActivateUserControl. Each activation replaces them, together with metadata.
		/// </summary>
		private IMdField mdField = null;
		private IMdLinkTable mdLinkTable = null;
		private VSMetadata metadata=null;
		/// <summary>
		/// Holds the message and suggested fix of the last failed save. It is reset to null on
		/// every activation and exposed read-only through ErrorText.
		/// </summary>
		private String errorText=null;

		public ForeignKeyReferenceUserControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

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
			this.components = new System.ComponentModel.Container();
			this.foreignKeyReferenceGroupBox = new System.Windows.Forms.GroupBox();
			this.fkConstraintGroupBox = new System.Windows.Forms.GroupBox();
			this.customNameTextBox = new System.Windows.Forms.TextBox();
			this.customNameRadioButton = new System.Windows.Forms.RadioButton();
			this.noConstraintRadioButton = new System.Windows.Forms.RadioButton();
			this.defaultNameRadioButton = new System.Windows.Forms.RadioButton();
			this.joinToUseGroupBox = new System.Windows.Forms.GroupBox();
			this.noJoinRadioButton = new System.Windows.Forms.RadioButton();
			this.innerJoinRadioButton = new System.Windows.Forms.RadioButton();
			this.outerJoinRadioButton = new System.Windows.Forms.RadioButton();
			this.fkReferenceToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.foreignKeyReferenceGroupBox.SuspendLayout();
			this.fkConstraintGroupBox.SuspendLayout();
			this.joinToUseGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// foreignKeyReferenceGroupBox
			// 
			this.foreignKeyReferenceGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.foreignKeyReferenceGroupBox.Controls.Add(this.fkConstraintGroupBox);
			this.foreignKeyReferenceGroupBox.Controls.Add(this.joinToUseGroupBox);
			this.foreignKeyReferenceGroupBox.Location = new System.Drawing.Point(0, 0);
			this.foreignKeyReferenceGroupBox.Name = "foreignKeyReferenceGroupBox";
			this.foreignKeyReferenceGroupBox.Size = new System.Drawing.Size(312, 280);
			this.foreignKeyReferenceGroupBox.TabIndex = 0;
			this.foreignKeyReferenceGroupBox.TabStop = false;
			this.foreignKeyReferenceGroupBox.Text = "Foreign Key reference";
			// 
			// fkConstraintGroupBox
			// 
			this.fkConstraintGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.fkConstraintGroupBox.Controls.Add(this.customNameTextBox);
			this.fkConstraintGroupBox.Controls.Add(this.customNameRadioButton);
			this.fkConstraintGroupBox.Controls.Add(this.noConstraintRadioButton);
			this.fkConstraintGroupBox.Controls.Add(this.defaultNameRadioButton);
			this.fkConstraintGroupBox.Location = new System.Drawing.Point(8, 128);
			this.fkConstraintGroupBox.Name = "fkConstraintGroupBox";
			this.fkConstraintGroupBox.Size = new System.Drawing.Size(288, 144);
			this.fkConstraintGroupBox.TabIndex = 1;
			this.fkConstraintGroupBox.TabStop = false;
			this.fkConstraintGroupBox.Text = "Generate SQL Foreign Key Constraint";
			// 
			// customNameTextBox
			// 
			this.customNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.helpProvider1.SetHelpKeyword(this.customNameTextBox, "KeyConstrains");
			this.helpProvider1.SetHelpNavigator(this.customNameTextBox, System.Windows.Forms.HelpNavigator.Topic);
			this.customNameTextBox.Location = new System.Drawing.Point(32, 111);
			this.customNameTextBox.Name = "customNameTextBox";
			this.helpProvider1.SetShowHelp(this.customNameTextBox, true);
			this.customNameTextBox.Size = new System.Drawing.Size(232, 20);
			this.customNameTextBox.TabIndex = 3;
			this.customNameTextBox.Text = "";
			this.fkReferenceToolTip.SetToolTip(this.customNameTextBox, "Name for constraint");
			// 
			// customNameRadioButton
			// 
			this.helpProvider1.SetHelpKeyword(this.customNameRadioButton, "KeyConstrains");
			this.helpProvider1.SetHelpNavigator(this.customNameRadioButton, System.Windows.Forms.HelpNavigator.Topic);
			this.customNameRadioButton.Location = new System.Drawing.Point(16, 82);
			this.customNameRadioButton.Name = "customNameRadioButton";
			this.helpProvider1.SetShowHelp(this.customNameRadioButton, true);
			this.customNameRadioButton.Size = new System.Drawing.Size(168, 15);
			this.customNameRadioButton.TabIndex = 2;
			this.customNameRadioButton.Tag = "CustomName";
			this.customNameRadioButton.Text = "Generate with custom name";
			this.fkReferenceToolTip.SetToolTip(this.customNameRadioButton, "Generate a constraint with user specified name");
			// 
			// noConstraintRadioButton
			// 
			this.helpProvider1.SetHelpKeyword(this.noConstraintRadioButton, "KeyConstrains");
			this.helpProvider1.SetHelpNavigator(this.noConstraintRadioButton, System.Windows.Forms.HelpNavigator.Topic);
			this.noConstraintRadioButton.Location = new System.Drawing.Point(16, 52);
			this.noConstraintRadioButton.Name = "noConstraintRadioButton";
			this.helpProvider1.SetShowHelp(this.noConstraintRadioButton, true);
			this.noConstraintRadioButton.Size = new System.Drawing.Size(168, 18);
			this.noConstraintRadioButton.TabIndex = 1;
			this.noConstraintRadioButton.Tag = "{no}";
			this.noConstraintRadioButton.Text = "Do not generate constraint";
			this.fkReferenceToolTip.SetToolTip(this.noConstraintRadioButton, "Do not generate a foreign key constraint");
			// 
			// defaultNameRadioButton
			// 
			this.helpProvider1.SetHelpKeyword(this.defaultNameRadioButton, "KeyConstrains");
			this.helpProvider1.SetHelpNavigator(this.defaultNameRadioButton, System.Windows.Forms.HelpNavigator.Topic);
			this.defaultNameRadioButton.Location = new System.Drawing.Point(16, 25);
			this.defaultNameRadioButton.Name = "defaultNameRadioButton";
			this.helpProvider1.SetShowHelp(this.defaultNameRadioButton, true);
			this.defaultNameRadioButton.Size = new System.Drawing.Size(168, 15);
			this.defaultNameRadioButton.TabIndex = 0;
			this.defaultNameRadioButton.Tag = "auto";
			this.defaultNameRadioButton.Text = "Generate with default name";
			this.fkReferenceToolTip.SetToolTip(this.defaultNameRadioButton, "Generate with an automatically assigned name");
			// 
			// joinToUseGroupBox
			// 
			this.joinToUseGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.joinToUseGroupBox.Controls.Add(this.noJoinRadioButton);
			this.joinToUseGroupBox.Controls.Add(this.innerJoinRadioButton);
			this.joinToUseGroupBox.Controls.Add(this.outerJoinRadioButton);
			this.joinToUseGroupBox.Location = new System.Drawing.Point(8, 16);
			this.joinToUseGroupBox.Name = "joinToUseGroupBox";
			this.joinToUseGroupBox.Size = new System.Drawing.Size(288, 104);
			this.joinToUseGroupBox.TabIndex = 0;
			this.joinToUseGroupBox.TabStop = false;
			this.joinToUseGroupBox.Text = "Join to use when pre-fetching data";
			// 
			// noJoinRadioButton
			// 
			this.helpProvider1.SetHelpKeyword(this.noJoinRadioButton, "Join");
			this.helpProvider1.SetHelpNavigator(this.noJoinRadioButton, System.Windows.Forms.HelpNavigator.Topic);
			this.noJoinRadioButton.Location = new System.Drawing.Point(16, 74);
			this.noJoinRadioButton.Name = "noJoinRadioButton";
			this.helpProvider1.SetShowHelp(this.noJoinRadioButton, true);
			this.noJoinRadioButton.Size = new System.Drawing.Size(104, 15);
			this.noJoinRadioButton.TabIndex = 2;
			this.noJoinRadioButton.Tag = "no";
			this.noJoinRadioButton.Text = "No join";
			this.fkReferenceToolTip.SetToolTip(this.noJoinRadioButton, "This is a good choice if the instance will be in the level 2 cache");
			// 
			// innerJoinRadioButton
			// 
			this.helpProvider1.SetHelpKeyword(this.innerJoinRadioButton, "Join");
			this.helpProvider1.SetHelpNavigator(this.innerJoinRadioButton, System.Windows.Forms.HelpNavigator.Topic);
			this.innerJoinRadioButton.Location = new System.Drawing.Point(16, 49);
			this.innerJoinRadioButton.Name = "innerJoinRadioButton";
			this.helpProvider1.SetShowHelp(this.innerJoinRadioButton, true);
			this.innerJoinRadioButton.Size = new System.Drawing.Size(104, 15);
			this.innerJoinRadioButton.TabIndex = 1;
			this.innerJoinRadioButton.Tag = "inner";
			this.innerJoinRadioButton.Text = "INNER join";
			this.fkReferenceToolTip.SetToolTip(this.innerJoinRadioButton, "Do not use INNER unless you are sure of your database referential integrity");
			// 
			// outerJoinRadioButton
			// 
			this.helpProvider1.SetHelpKeyword(this.outerJoinRadioButton, "Join");
			this.helpProvider1.SetHelpNavigator(this.outerJoinRadioButton, System.Windows.Forms.HelpNavigator.Topic);
			this.outerJoinRadioButton.Location = new System.Drawing.Point(16, 24);
			this.outerJoinRadioButton.Name = "outerJoinRadioButton";
			this.helpProvider1.SetShowHelp(this.outerJoinRadioButton, true);
			this.outerJoinRadioButton.Size = new System.Drawing.Size(104, 15);
			this.outerJoinRadioButton.TabIndex = 0;
			this.outerJoinRadioButton.Tag = "outer";
			this.outerJoinRadioButton.Text = "OUTER join";
			this.fkReferenceToolTip.SetToolTip(this.outerJoinRadioButton, "Safe option usually offering the best performance");
			// 
			// ForeignKeyReferenceUserControl
			// 
			this.Controls.Add(this.foreignKeyReferenceGroupBox);
			this.helpProvider1.SetHelpKeyword(this, "KeyReference");
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "ForeignKeyReferenceUserControl";
			this.helpProvider1.SetShowHelp(this, true);
			this.Size = new System.Drawing.Size(312, 285);
			this.foreignKeyReferenceGroupBox.ResumeLayout(false);
			this.fkConstraintGroupBox.ResumeLayout(false);
			this.joinToUseGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The order matters: the fields are assigned before CreateControls runs, and the old
		/// wrappers are disposed and unhooked first, so that repeated activations do not keep stale
		/// handlers that save the project.
		/// </summary>
		public void ActivateUserControl (VSMetadata _metadata, IMdField _mdField, IMdLinkTable _mdLinkTable) 
		{  
			metadata = _metadata;
			mdField = _mdField;
			mdLinkTable = _mdLinkTable;
			this.errorText = null;
			DisposeControls();
			CreateControls();
		}

		/// <summary>
		/// Unhooks ControlChangedEvent from each existing wrapper, so no change event from an
		/// earlier activation still triggers a save.
		/// </summary>
		private void DisposeControls ()
		{
			if (null != useJoinMdRadioButton)
			{
				useJoinMdRadioButton.Dispose();
				useJoinMdRadioButton.changedEventHandler -=new EventHandler(ControlChangedEvent);
				useJoinMdRadioButton = null;
			}
			if (null != constraintMdRadioButton)
			{
				constraintMdRadioButton.Dispose();
				constraintMdRadioButton.changedEventHandler-=new EventHandler(ControlChangedEvent);
			}
		}
		/// <summary>
		/// Saving is the only action. An AddinException is caught and turned into errorText instead
		/// of propagating into the event source, so the host has to poll ErrorText to find out
		/// about a failure.
		/// </summary>
		public void ControlChangedEvent (object sender, System.EventArgs e)
		{
			try
			{
				MdProjectHelper.SaveMdProject(this.metadata);
			}
			catch (AddinException ex)
			{
				this.errorText = ex.Message + ex.SuggestedFix;
				return;
			}
		}

		public string ErrorText
		{
			get
			{
				return this.errorText;
			}
		}

		public void SetHelpNamespace (string helpNamespace)
		{
			this.helpProvider1.HelpNamespace = helpNamespace;
		}
	}
}
