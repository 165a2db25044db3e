namespace Telerik.VS.Data.Design.Wizard
{
    public partial class Page_Settings_ModelFirst
    {
        private System.Windows.Forms.ComboBox comboTemplates;
        private System.Windows.Forms.TextBox txtModelNamespace;

        private void InitializeComponent()
        {
            this.comboTemplates = new System.Windows.Forms.ComboBox();
            this.txtModelNamespace = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.comboTemplates.Location = new System.Drawing.Point(12, 12);
            this.comboTemplates.Name = "comboTemplates";
            this.comboTemplates.Size = new System.Drawing.Size(360, 21);
            this.txtModelNamespace.Location = new System.Drawing.Point(12, 44);
            this.txtModelNamespace.Name = "txtModelNamespace";
            this.txtModelNamespace.Size = new System.Drawing.Size(360, 20);
            this.Controls.Add(this.comboTemplates);
            this.Controls.Add(this.txtModelNamespace);
            this.Name = "Page_Settings_ModelFirst";
            this.ResumeLayout(false);
        }
    }
}
