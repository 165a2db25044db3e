// Stands in for the wizard framework's progress page (Telerik.WizardFramework.Pages): a WinForms page that runs
// the wizard's task, shows a message box control and the ending message of the task.
using System;
using System.Windows.Forms;
using Telerik.OpenAccess.Design.Wizard;

namespace Telerik.WizardFramework.Pages
{
    public class ProgressPage_ProgressBar : UserControl
    {
        protected bool m_navigatingBackFromNextPage;

        private readonly TextBox messageControl = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill };

        public ProgressPage_ProgressBar()
        {
            this.Controls.Add(this.messageControl);
        }

        public Control MessageControl
        {
            get { return this.messageControl; }
        }

        public string EndingMessage
        {
            get { return this.messageControl.Text; }
            set { this.messageControl.Text = value; }
        }

        public string EndingFailureMessage
        {
            get { return this.messageControl.Text; }
            set { this.messageControl.Text = value; }
        }

        public bool PageSkipForward { get; set; }

        public virtual void DoProgress(object sender, EventArgs e)
        {
        }

        protected virtual void TaskComplete(WizardTaskStatus status, Exception[] exceptions)
        {
        }

        protected virtual string OnSuccess()
        {
            return this.EndingMessage;
        }

        protected virtual string OnFailure()
        {
            return this.EndingFailureMessage;
        }
    }
}
