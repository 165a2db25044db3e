/*
 * Dialog that lets the user pick an object provider and a root persistent type for an object view.
 * SetData binds both combo boxes to the KeyDataAsStringAndObject lists of a FormOVParameters and
 * applies its selected indices, and GetData copies the indices back after ShowDialog. Choosing a
 * provider moves the root-type combo to that provider's base type. The New button closes the
 * dialog with DialogResult.Yes, which ObjectViewDesigner treats as a request to create a provider
 * and reopen the dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Telerik.OpenAccess;
using Telerik.OpenAccess.RT;
using Telerik.OpenAccess.Sdk.Design.Images;

namespace Telerik.OpenAccess.Sdk.Addin.Design
{
	internal class FormOV : Form
	{
        private bool initialized;
        private System.Windows.Forms.Button buttonFinish;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxObjectController;
        private System.Windows.Forms.ComboBox comboRootType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonNew;

		internal FormOV()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.Icon = ProductImages.Icon;
            // Overrides the help namespace that InitializeComponent assigned.
            helpProvider1.HelpNamespace = "http://docs.example/orm/walkthroughs-single-binding-elements-object-view.html";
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
			this.buttonFinish = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBoxObjectController = new System.Windows.Forms.ComboBox();
			this.comboRootType = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.buttonNew = new System.Windows.Forms.Button();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.SuspendLayout();
			// 
			// buttonFinish
			// 
			this.buttonFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonFinish.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.helpProvider1.SetHelpKeyword(this.buttonFinish, "FinishButton");
			this.buttonFinish.Location = new System.Drawing.Point(357, 104);
			this.buttonFinish.Name = "buttonFinish";
			this.buttonFinish.Size = new System.Drawing.Size(75, 23);
			this.buttonFinish.TabIndex = 2;
			this.buttonFinish.Text = "Finish";
			this.toolTip1.SetToolTip(this.buttonFinish, "Complete the changes");
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.helpProvider1.SetHelpKeyword(this.buttonCancel, "CancelButton");
			this.helpProvider1.SetHelpNavigator(this.buttonCancel, System.Windows.Forms.HelpNavigator.Topic);
			this.buttonCancel.Location = new System.Drawing.Point(16, 104);
			this.buttonCancel.Name = "buttonCancel";
			this.helpProvider1.SetShowHelp(this.buttonCancel, true);
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.toolTip1.SetToolTip(this.buttonCancel, "Reject the changes");
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 24);
			this.label2.TabIndex = 6;
			this.label2.Text = "ObjectProvider";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxObjectController
			// 
			this.comboBoxObjectController.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.helpProvider1.SetHelpKeyword(this.comboBoxObjectController, "ObjectProvider");
			this.helpProvider1.SetHelpNavigator(this.comboBoxObjectController, System.Windows.Forms.HelpNavigator.Topic);
			this.comboBoxObjectController.Location = new System.Drawing.Point(120, 16);
			this.comboBoxObjectController.Name = "comboBoxObjectController";
			this.helpProvider1.SetShowHelp(this.comboBoxObjectController, true);
			this.comboBoxObjectController.Size = new System.Drawing.Size(248, 21);
			this.comboBoxObjectController.TabIndex = 5;
			this.comboBoxObjectController.Text = "Select an ObjectProvider";
			this.toolTip1.SetToolTip(this.comboBoxObjectController, "Selects where the persistent objects come from.");
			this.comboBoxObjectController.SelectedIndexChanged += new System.EventHandler(this.comboBoxObjectController_SelectedIndexChanged);
			// 
			// comboRootType
			// 
			this.comboRootType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.helpProvider1.SetHelpKeyword(this.comboRootType, "RootType");
			this.helpProvider1.SetHelpNavigator(this.comboRootType, System.Windows.Forms.HelpNavigator.Topic);
			this.comboRootType.Location = new System.Drawing.Point(120, 56);
			this.comboRootType.Name = "comboRootType";
			this.helpProvider1.SetShowHelp(this.comboRootType, true);
			this.comboRootType.Size = new System.Drawing.Size(312, 21);
			this.comboRootType.TabIndex = 12;
			this.comboRootType.Text = "Select a root type";
			this.toolTip1.SetToolTip(this.comboRootType, "Persistent class type that this ObjectView will provide for data bound GUI element" +
				"s.");
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 17);
			this.label1.TabIndex = 11;
			this.label1.Text = "Root Type";
			// 
			// buttonNew
			// 
			this.buttonNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonNew.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.helpProvider1.SetHelpKeyword(this.buttonNew, "NewButton");
			this.helpProvider1.SetHelpNavigator(this.buttonNew, System.Windows.Forms.HelpNavigator.Topic);
			this.buttonNew.Location = new System.Drawing.Point(376, 16);
			this.buttonNew.Name = "buttonNew";
			this.helpProvider1.SetShowHelp(this.buttonNew, true);
			this.buttonNew.Size = new System.Drawing.Size(56, 23);
			this.buttonNew.TabIndex = 13;
			this.buttonNew.Text = "New";
			this.toolTip1.SetToolTip(this.buttonNew, "Create a new ObjectProvider");
			// 
			// FormOV
			// 
			this.AcceptButton = this.buttonFinish;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(440, 141);
			this.Controls.Add(this.buttonNew);
			this.Controls.Add(this.comboRootType);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.comboBoxObjectController);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonFinish);
			this.helpProvider1.HelpNamespace = ProductInformation.GetWalkthroughsUrl("walkthroughs-single-binding-elements-object-view.html");
			this.HelpButton = true;
			this.helpProvider1.SetShowHelp(this, true);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormOV";
			this.helpProvider1.SetShowHelp(this, true);
			this.Text = "ObjectView Wizard";
			this.ResumeLayout(false);

		}
		#endregion


		internal void SetData(FormOVParameters parms)
		{


            // Binding a DataSource and setting SelectedIndex raise SelectedIndexChanged; the flag
            // stops the handler from changing the root type while the lists are being filled.
            initialized = false;
            //
            // Fill controlls
            //
			comboBoxObjectController.DataSource = parms.Components;
			comboBoxObjectController.DisplayMember="Key";
			comboBoxObjectController.ValueMember="Data";
			comboBoxObjectController.SelectedIndex=parms.SelectedComponentIndex;

			comboRootType.DataSource = parms.Persclasses;
			comboRootType.DisplayMember="Key";
			comboRootType.ValueMember="Value";
			comboRootType.SelectedIndex=parms.SelectedClassIndex;

            initialized = true;
            //
            // Set visual settings
            //
            if (!parms.Updating)
            {
                comboBoxObjectController_SelectedIndexChanged(null, null);
            }
        }

		internal void GetData(FormOVParameters parms)
		{


          parms.SelectedComponentIndex=comboBoxObjectController.SelectedIndex;
          parms.SelectedClassIndex=comboRootType.SelectedIndex;

        }



        private void comboBoxObjectController_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (initialized && comboBoxObjectController.SelectedIndex >= 0 && comboBoxObjectController.SelectedItem != null)
            {
                try
                {
                    object o = ((KeyDataAsStringAndObject)comboBoxObjectController.SelectedItem).Value;
                    ObjectProvider op = (ObjectProvider)o;
                    // FindStringExact returns -1 when no item text equals the name, and setting -1
                    // clears the root-type selection.
                    int idx = comboRootType.FindStringExact(op.BaseType.FullName);
                    comboRootType.SelectedIndex = idx; 
                }
                catch (Exception)
                {
                }
            }

        }

	}
}
