using System.Windows.Forms;

using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl.DslPackage
{
    internal class RelationshipsPage : ClassRelationshipsPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="RelationshipsPage" /> class.
        /// </summary>
        public RelationshipsPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the component container is released here. The controls are released by the base
            // class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the controls on the page.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.listViewDetails.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.listViewDetails.Dock = DockStyle.Bottom;
            this.listViewDetails.Location = new System.Drawing.Point(0, 34);
            this.listViewDetails.Size = new System.Drawing.Size(708, 236);

            this.panelUseJoinTable.Dock = DockStyle.Left;
            this.panelUseJoinTable.Location = new System.Drawing.Point(0, 0);
            this.panelUseJoinTable.Size = new System.Drawing.Size(375, 34);

            this.panelRelatesTo.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.panelRelatesTo.Location = new System.Drawing.Point(0, 0);
            this.panelRelatesTo.Visible = false;

            this.Name = "RelationshipsPage";
            this.Size = new System.Drawing.Size(708, 270);

            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
