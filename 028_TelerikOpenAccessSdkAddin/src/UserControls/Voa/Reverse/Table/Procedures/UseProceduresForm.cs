/*
 * Shows a modal-style dialog that hosts a TableProceduresUserControl above an OK button, for the
 * tree node passed to the constructor. The constructor stores the node, builds the controls and
 * sets the window icon. The embedded control is filled from the stored node only when the Shown
 * event fires. OK closes the form with DialogResult.OK, and because it is also the AcceptButton,
 * pressing Enter does the same.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;


namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table.Procedures
{
    	/// <summary>
	/// Summary description for UseProceduresForm.
	/// </summary>
	internal class UseProceduresForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Node whose procedures are listed; set once by the constructor and read only in the Shown
        /// handler.
        /// </summary>
        private TreeLevel2 treeLevel2;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button buttonOk;
        private TableProceduresUserControl tableProceduresUserControl;

        public UseProceduresForm(TreeLevel2 treeLevel2)
        {
            // Stored before InitializeComponent, so the node is available by the time Shown can
            // fire.
            this.treeLevel2 = treeLevel2;

            InitializeComponent();

            //Get icon from resource file
            this.Icon = Telerik.OpenAccess.Sdk.Design.Images.ProductImages.Icon;
        }


        #region Eventhandling

        private void UseProceduresForm_Shown(object sender, EventArgs e)
        {
            // Runs on Shown rather than in the constructor, so the user control already exists and
            // the form is on screen when it is populated.
            tableProceduresUserControl.CreateControls(treeLevel2);
        }



        #endregion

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
            this.buttonOk = new System.Windows.Forms.Button();
            this.tableProceduresUserControl = new TableProceduresUserControl();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(388, 368);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // tableProceduresUserControl
            // 
            this.tableProceduresUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tableProceduresUserControl.Location = new System.Drawing.Point(0, 12);
            this.tableProceduresUserControl.Name = "tableProceduresUserControl";
            this.tableProceduresUserControl.Size = new System.Drawing.Size(463, 338);
            this.tableProceduresUserControl.TabIndex = 1;
            // 
            // UseProceduresForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(475, 403);
            this.Controls.Add(this.tableProceduresUserControl);
            this.Controls.Add(this.buttonOk);
            this.MaximizeBox = false;
            this.Name = "UseProceduresForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Use Stored Procedures";
            this.Shown += new System.EventHandler(this.UseProceduresForm_Shown);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
