namespace Telerik.VS.Data.Design.Wizard
{
    // Compiles on its own too (the page is reached as a control), so the page can stay out of the
    // build without this part.
    public partial class Page_Settings_ModelFirst
    {
        private System.Windows.Forms.ComboBox comboTemplates;
        private System.Windows.Forms.TextBox txtModelNamespace;

        private void InitializeComponent()
        {
            this.comboTemplates = new System.Windows.Forms.ComboBox();
            this.txtModelNamespace = new System.Windows.Forms.TextBox();
            var page = (System.Windows.Forms.Control)(object)this;
            page.SuspendLayout();
            this.comboTemplates.Location = new System.Drawing.Point(12, 12);
            this.comboTemplates.Name = "comboTemplates";
            this.comboTemplates.Size = new System.Drawing.Size(360, 21);
            this.txtModelNamespace.Location = new System.Drawing.Point(12, 44);
            this.txtModelNamespace.Name = "txtModelNamespace";
            this.txtModelNamespace.Size = new System.Drawing.Size(360, 20);
            page.Controls.Add(this.comboTemplates);
            page.Controls.Add(this.txtModelNamespace);
            page.Name = "Page_Settings_ModelFirst";
            page.ResumeLayout(false);
        }
    }
}
