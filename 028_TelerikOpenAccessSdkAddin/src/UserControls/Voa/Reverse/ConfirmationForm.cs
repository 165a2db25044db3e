/*
 * A dialog that is used in two ways. Built from a class list and a generation model, it lists the
 * numbered steps of a generation run and asks Yes or No. Built from a MessageBoxButtons value, it
 * is a warning dialog: SwitchMode shows a single Ok button for OK and the Yes/No pair for anything
 * else. In both cases the text can later be replaced through ShowError or DisplayText.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree.procedure;
using Telerik.OpenAccess.Sdk.Addin;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse
{
	/// <summary>
	/// Shows the steps, that will be performed during Generation.
	/// </summary>
	internal class ConfirmationForm : System.Windows.Forms.Form
	{
		#region designer fields
	    private Button buttonYes;
	    private Button buttonNo;
	    private Label label1;
	    private RichTextBox richTextBoxInfo;
	    private ToolTip toolTip1;
	    private System.ComponentModel.IContainer components;
	    private Button buttonOk;
		#endregion

		/// <summary>
		/// Set only by the warning constructor. Otherwise it keeps the enum default,
		/// MessageBoxButtons.OK, which is what ShowError then sees.
		/// </summary>
		private MessageBoxButtons mode;

		/// <summary>
		/// Confirmation form in code generation wizard
		/// </summary>
		/// <param name="classList"></param>
		/// <param name="model"></param>
		public ConfirmationForm(IList classList, TreeGenModel model)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Icon = Sdk.Design.Images.ProductImages.Icon;

			// The model supplies the partial flag and the top-level procedure nodes, whose
			// Generate flags decide which procedures are listed.
			SetDetails(classList, model.getLanguage(), model.Settings.getPartial(),
						model.ProcedureRootNode.children());
		}

		/// <summary>
		/// Warning, user confirmation form
		/// </summary>
		/// <param name="mode"></param>
		public ConfirmationForm(MessageBoxButtons mode)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Icon = Sdk.Design.Images.ProductImages.Icon;

			this.mode = mode;
			SwitchMode();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.buttonYes = new System.Windows.Forms.Button();
            this.buttonNo = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.richTextBoxInfo = new System.Windows.Forms.RichTextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonYes
            // 
            this.buttonYes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonYes.Location = new System.Drawing.Point(458, 454);
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new System.Drawing.Size(75, 23);
            this.buttonYes.TabIndex = 1;
            this.buttonYes.Text = "&Yes";
            this.toolTip1.SetToolTip(this.buttonYes, "Perform above mentioned steps");
            // 
            // buttonNo
            // 
            this.buttonNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.buttonNo.Location = new System.Drawing.Point(541, 454);
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new System.Drawing.Size(75, 23);
            this.buttonNo.TabIndex = 2;
            this.buttonNo.Text = "&No";
            this.toolTip1.SetToolTip(this.buttonNo, "Return without performing above mentioned steps");
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(458, 430);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 24);
            this.label1.TabIndex = 4;
            this.label1.Text = "Perform steps : ";
            // 
            // richTextBoxInfo
            // 
            this.richTextBoxInfo.AcceptsTab = true;
            this.richTextBoxInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxInfo.BackColor = System.Drawing.Color.White;
            this.richTextBoxInfo.Font = new System.Drawing.Font("Courier New", 9.25F);
            this.richTextBoxInfo.ForeColor = System.Drawing.Color.Navy;
            this.richTextBoxInfo.Location = new System.Drawing.Point(16, 16);
            this.richTextBoxInfo.Name = "richTextBoxInfo";
            this.richTextBoxInfo.ReadOnly = true;
            this.richTextBoxInfo.Size = new System.Drawing.Size(600, 406);
            this.richTextBoxInfo.TabIndex = 0;
            this.richTextBoxInfo.TabStop = false;
            this.richTextBoxInfo.Text = "Class list";
            this.toolTip1.SetToolTip(this.richTextBoxInfo, "Displays a list of steps that will be performed");
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(541, 454);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 5;
            this.buttonOk.Text = "&Ok";
            this.buttonOk.Visible = false;
            // 
            // ConfirmationForm
            // 
            this.AcceptButton = this.buttonYes;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonNo;
            this.ClientSize = new System.Drawing.Size(632, 483);
            this.Controls.Add(this.richTextBoxInfo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonNo);
            this.Controls.Add(this.buttonYes);
            this.Controls.Add(this.buttonOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 400);
            this.Name = "ConfirmationForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Generate Sources";
            this.ResumeLayout(false);

		}
			#endregion

			/// <summary>
		/// Changes the appearance of the form, so that it is possible to run it also
		/// as a warning dialog.
		/// </summary>
		private void SwitchMode()
		{
			// buttonOk and buttonNo sit at the same location, so each branch shows exactly one of
			// them in that spot. AcceptButton is reassigned so that Enter presses the button that
			// is visible.
			switch(mode)
			{
				case MessageBoxButtons.OK:
					buttonNo.Visible = buttonYes.Visible = label1.Visible = false;
					buttonOk.Visible = true;
					AcceptButton = buttonOk;
					break;
				default:
					buttonNo.Visible = buttonYes.Visible = label1.Visible = true;
					buttonOk.Visible = false;
					AcceptButton = buttonYes;
					break;
			}
		}

		/// <summary>
		/// Fills the text box with the steps that the wizard will perform.
		/// </summary>
		/// <param name="classList">List of classes in the reverse mapping file.</param>
		/// <param name="language">Language used for code generation.</param>
		/// <param name="isPartial">Are classes partial</param>
		/// <param name="procedureNodes">List of procedures in the reeverse mapping file.</param>
		private void SetDetails(IList classList, String language, bool isPartial,
			ICollection procedureNodes)
		{
			String newLineString = Environment.NewLine;
			int stepNo = 1;
			string warning = "CAUTION: Existing classes will be overwritten!";
			string appConfig = "Update the 'App.config' file with mapping information for generated classes.";
			string settings = "Save user settings specified in the Reverse Engineering wizard.";
			string generate = "Generate the source code for the classes listed below.";
				
			// Assigning Text replaces the designer placeholder "Class list" before anything is
			// appended.
			richTextBoxInfo.Text = @" The Wizard will perform the following steps: "
				+ newLineString + newLineString;

			// The settings step is always step 1, and stepNo then points at the next free number.
			richTextBoxInfo.Text += @" " + stepNo++ + ". " + settings + newLineString;
			
			//Identify and mark all those classes that would be actually generated
			string classString = "";
			// Only classes whose generated flag is set are counted and numbered. Classes that are
			// skipped leave no gap, so two generated classes are listed as 1. and 2.
			int classCount = 0;
			foreach(GenClass genClass in classList)
			{
				if(genClass.getGenerated() == true)
					classString += "\t" + ++classCount + ". " + genClass + newLineString;
			}
			// The App.config and generate steps appear only when at least one class is generated.
			// For example, with two classes and one procedure the steps are 1 settings, 2
			// App.config, 3 generate, 4 procedures. With no classes the procedure step becomes 2.
			if (classCount > 0)
			{
				richTextBoxInfo.Text += @" " + stepNo++ + ". " + appConfig + newLineString;
				richTextBoxInfo.Text += @" " + stepNo++ + ". " + generate + newLineString;

				richTextBoxInfo.Text += classString;
			}
			//Note down all procedures to be generated
			string procedureInfo = "Generate a static method for each of the stored procedures"
				+ " listed below.";
			string procedureString = "";
			int procIndex = 0;
			foreach (ProcedureNode treeLevel2 in procedureNodes)
			{
				if(treeLevel2.Generate)
					procedureString += "\t" + ++procIndex + ". " + treeLevel2.Name + newLineString;
			}
			if (procIndex > 0)
			{
				// stepNo is not incremented because the procedure step is the last numbered step.
				richTextBoxInfo.Text += @" " + stepNo + ". " + procedureInfo + newLineString;
				richTextBoxInfo.Text += procedureString;
			}

			//If non-partial classes (in Mapping section) are being generated, warn user
			if (classCount > 0 && isPartial == false)
			{
				richTextBoxInfo.Text += newLineString;
				richTextBoxInfo.SelectionStart = richTextBoxInfo.TextLength;
				richTextBoxInfo.SelectionColor = Color.Red; 
				richTextBoxInfo.SelectedText = "\t" + warning;
			}
		}

		/// <summary>
		/// Call when something did go wrong. This adds descriptions of the problem.
		/// </summary>
		/// <param name="e">The exception causing the problem</param>
		public void ShowError(Exception e)
		{
			// The step list is discarded, and the box then shows only the exception message, a
			// follow-up line and the settings note.
			richTextBoxInfo.Clear();
			String newLineString = Environment.NewLine;
			String settingsSaved = "NOTE: The settings made so far have been saved " +
				"to the reversemapping.config file.";
			// With mode OK there are no Yes/No buttons, so no question is asked.
			String howToContinue = (mode == MessageBoxButtons.OK?
				"Please try again after fixing the problem." : "Do you want to continue?");
			richTextBoxInfo.Text = e.Message + newLineString + newLineString;
			richTextBoxInfo.Text += howToContinue + newLineString + newLineString + settingsSaved;
		}

		/// <summary>
		/// Sets the text for the RichTextBox.
		/// </summary>
		public string DisplayText
		{
			// Write-only: each assignment replaces the whole content of the box, including any
			// coloured warning.
			set
			{
				richTextBoxInfo.Text = value;
			}
		}
	}
}
