namespace Telerik.VS.Data.Design.Wizard.MultipleNextStepActions
{
    public partial class NextActionsDialog2 : System.Windows.Forms.Form
    {
        private NextActionGridViewControl nextActionGridViewControl;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        private void InitializeComponent()
        {
            this.nextActionGridViewControl = new NextActionGridViewControl();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.nextActionGridViewControl.Location = new System.Drawing.Point(12, 12);
            this.nextActionGridViewControl.Size = new System.Drawing.Size(460, 200);
            this.nextActionGridViewControl.Name = "nextActionGridViewControl";
            this.btnOK.Location = new System.Drawing.Point(316, 224);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new System.Drawing.Point(397, 224);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 259);
            this.Controls.Add(this.nextActionGridViewControl);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "NextActionsDialog2";
            this.ResumeLayout(false);
        }
    }
}
