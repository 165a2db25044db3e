namespace Telerik.Data.Dsl.DslPackage
{
    public partial class TableEditorErrorListView
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView errorListView;
        private System.Windows.Forms.ToolTip errorListTooltip;
        private System.Windows.Forms.TextBox errorListTitleText;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.errorListView = new System.Windows.Forms.ListView();
            this.errorListTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.errorListTitleText = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // errorListView
            // 
            this.errorListView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.errorListView.FullRowSelect = true;
            this.errorListView.Location = new System.Drawing.Point(0, 48);
            this.errorListView.Margin = new System.Windows.Forms.Padding(5);
            this.errorListView.Name = "errorListView";
            this.errorListView.ShowItemToolTips = true;
            this.errorListView.Size = new System.Drawing.Size(445, 287);
            this.errorListView.TabIndex = 0;
            this.errorListView.UseCompatibleStateImageBehavior = false;
            this.errorListView.View = System.Windows.Forms.View.SmallIcon;
            // 
            // errorListTitleText
            // 
            this.errorListTitleText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.errorListTitleText.Location = new System.Drawing.Point(4, 4);
            this.errorListTitleText.Multiline = true;
            this.errorListTitleText.Name = "errorListTitleText";
            this.errorListTitleText.ReadOnly = true;
            this.errorListTitleText.Size = new System.Drawing.Size(438, 40);
            this.errorListTitleText.TabIndex = 2;
            this.errorListTitleText.Text = "Following error(s) occurred while trying to map the class 'classname' to a table 'tablename'";
            // 
            // TableEditorErrorListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.errorListTitleText);
            this.Controls.Add(this.errorListView);
            this.Name = "TableEditorErrorListView";
            this.Size = new System.Drawing.Size(445, 335);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
