// Stands in for the data-access runtime's design-time wizard pages (Telerik.OpenAccess.Design.Wizard.Pages): the
// progress page the designer's pages derive from, the preview page that hands the next-step action to the wizard,
// and the settings a model-first page gives the wizard.
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Design.Wizard.NextStepAction;
using Telerik.WizardFramework.Pages;

namespace Telerik.OpenAccess.Design.Wizard.Pages
{
    public interface IGeneralSettings : IDomainClassCreationParams
    {
        string TemplatePath { get; }

        string ModelName { get; }

        string ProjectName { get; }
    }

    public class ModelFirstFileChangedEventArgs : EventArgs
    {
        public string ModelFileName { get; private set; }
    }

    public abstract class ProgressPageBase_ProgressBar : ProgressPage_ProgressBar
    {
        protected IReferenceManager m_referenceManager;

        public string ModelFileName { get; private set; }

        protected virtual void NotifyFileChanged(object sender, ModelFirstFileChangedEventArgs e)
        {
        }

        protected virtual void NotifyDataClassSelectionListChanged(object sender, EventArgs e)
        {
        }

        protected void UpdateModelFileName(string modelFileName, bool keepExtension)
        {
            this.ModelFileName = keepExtension ? modelFileName : System.IO.Path.GetFileNameWithoutExtension(modelFileName);
        }

        protected void UpdateSelectedModelClasses()
        {
            this.Invalidate();
        }
    }

    public class Preview_Page : ProgressPageBase_ProgressBar
    {
        protected ITaskSpawner m_taskSpawner;

        public NextStepAction_Base NextStepAction { get; private set; }

        public virtual void DoUpdate(object sender, EventArgs e)
        {
            try
            {
                this.NextStepAction = this.CreateNextStepAction(null, m_referenceManager == null ? null : m_referenceManager.ModelDesignerName);
            }
            catch (Exception ex)
            {
                this.ReportException(ex);
            }
        }

        protected virtual NextStepAction_Base CreateNextStepAction(string classAbstractNextStepAction, string path)
        {
            return null;
        }

        protected void ReportException(Exception ex)
        {
            this.EndingFailureMessage = ex.Message;
            this.TaskComplete(WizardTaskStatus.WTS_CancelledByError, new[] { ex });
        }
    }
}
