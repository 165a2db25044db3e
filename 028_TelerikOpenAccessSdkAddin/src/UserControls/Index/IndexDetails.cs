/*
 * A modal dialog asks for a new index name with unique and clustered flags and adds that index to
 * the class it was given. Ok is enabled only while the name box is not empty. On Ok the name is
 * checked against the property names passed in, and on success the created index is kept for
 * getCreatedIndex and the dialog returns OK.
 */
using System;
using System.ComponentModel;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using Telerik.OpenAccess.Sdk.Design.Images;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Index
{
	/// <summary>
	/// Summary description for IndexDetails.
	/// </summary>
	internal class IndexDetails : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox chkCluster;
		private System.Windows.Forms.Button cmdOk;
		private System.Windows.Forms.CheckBox chkUnique;
		private System.Windows.Forms.Label lblCluster;
		private System.Windows.Forms.Label lblUnique;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.GroupBox gbIndexDetails;
		/// <summary>
		/// Property names of one grid row, used as the set of taken names; the set can also hold
		/// the row's non-index properties.
		/// </summary>
		private PropertyDescriptorCollection indexNames;
		private System.Windows.Forms.Button buttonCancel;
		private IMdClass mdClass;
		/// <summary>
		/// Null until Ok succeeds, so a cancelled dialog leaves getCreatedIndex returning null.
		/// </summary>
		private IMdIndex mdIndex;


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
		public IndexDetails(PropertyDescriptorCollection props, IMdClass _mdClass)
		{
			InitializeComponent();
			this.Icon = ProductImages.Icon;
			indexNames = props;
			mdClass = _mdClass;
		}
		private void InitializeComponent()
		{
			this.gbIndexDetails = new System.Windows.Forms.GroupBox();
			this.chkCluster = new System.Windows.Forms.CheckBox();
			this.chkUnique = new System.Windows.Forms.CheckBox();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblCluster = new System.Windows.Forms.Label();
			this.lblUnique = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.cmdOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.gbIndexDetails.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbIndexDetails
			// 
			this.gbIndexDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbIndexDetails.Controls.Add(this.chkCluster);
			this.gbIndexDetails.Controls.Add(this.chkUnique);
			this.gbIndexDetails.Controls.Add(this.txtName);
			this.gbIndexDetails.Controls.Add(this.lblCluster);
			this.gbIndexDetails.Controls.Add(this.lblUnique);
			this.gbIndexDetails.Controls.Add(this.lblName);
			this.gbIndexDetails.Location = new System.Drawing.Point(11, 7);
			this.gbIndexDetails.Name = "gbIndexDetails";
			this.gbIndexDetails.Size = new System.Drawing.Size(339, 117);
			this.gbIndexDetails.TabIndex = 0;
			this.gbIndexDetails.TabStop = false;
			this.gbIndexDetails.Text = "Index Details";
			// 
			// chkCluster
			// 
			this.chkCluster.Location = new System.Drawing.Point(95, 81);
			this.chkCluster.Name = "chkCluster";
			this.chkCluster.Size = new System.Drawing.Size(15, 14);
			this.chkCluster.TabIndex = 5;
			// 
			// chkUnique
			// 
			this.chkUnique.Location = new System.Drawing.Point(95, 54);
			this.chkUnique.Name = "chkUnique";
			this.chkUnique.Size = new System.Drawing.Size(15, 14);
			this.chkUnique.TabIndex = 4;
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(95, 22);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(172, 20);
			this.txtName.TabIndex = 3;
			this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
			// 
			// lblCluster
			// 
			this.lblCluster.AutoSize = true;
			this.lblCluster.Location = new System.Drawing.Point(12, 82);
			this.lblCluster.Name = "lblCluster";
			this.lblCluster.Size = new System.Drawing.Size(57, 13);
			this.lblCluster.TabIndex = 2;
			this.lblCluster.Text = "Clustered :";
			// 
			// lblUnique
			// 
			this.lblUnique.AutoSize = true;
			this.lblUnique.Location = new System.Drawing.Point(12, 55);
			this.lblUnique.Name = "lblUnique";
			this.lblUnique.Size = new System.Drawing.Size(47, 13);
			this.lblUnique.TabIndex = 1;
			this.lblUnique.Text = "Unique :";
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.Location = new System.Drawing.Point(12, 25);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(70, 13);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "Index Name :";
			// 
			// cmdOk
			// 
			this.cmdOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdOk.Enabled = false;
			this.cmdOk.Location = new System.Drawing.Point(181, 140);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size(75, 23);
			this.cmdOk.TabIndex = 1;
			this.cmdOk.Text = "&Ok";
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(275, 140);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// IndexDetails
			// 
			this.AcceptButton = this.cmdOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(356, 170);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.cmdOk);
			this.Controls.Add(this.gbIndexDetails);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(372, 208);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(372, 208);
			this.Name = "IndexDetails";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Index";
			this.gbIndexDetails.ResumeLayout(false);
			this.gbIndexDetails.PerformLayout();
			this.ResumeLayout(false);
		}

		private void txtName_TextChanged(object sender, System.EventArgs e)
		{
			if(txtName.Text == "")
			{	
				cmdOk.Enabled = false;
				return;
			}
			cmdOk.Enabled = true;
		}

        public IMdIndex getCreatedIndex()
        {
            return mdIndex;
        }

		private void cmdOk_Click(object sender, System.EventArgs e)
		{
			if(validateData())
			{
                // The flags are passed as lowercase text, so a checked box sends "true" and a
                // cleared one sends "false".
                mdIndex = mdClass._addIndex(txtName.Text, 
                    chkUnique.Checked.ToString().ToLower(), 
                    chkCluster.Checked.ToString().ToLower());
				this.DialogResult = DialogResult.OK;
			    this.Close();
			}
		}
        
		/// <summary>
		/// The match is exact and case-sensitive: "IX_A" is rejected if a property of that name
		/// exists, while "ix_a" passes.
		/// </summary>
		private bool validateData()
		{
			foreach(PropertyDescriptor itemProp in indexNames)
			{
				string propName = itemProp.Name;
				if(propName == txtName.Text)
				{
					MessageBox.Show(this,"Index name already exist","Dublicate Index warning", MessageBoxButtons.OK);
					return false;
					 
				}
				
			}
			return true;
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
