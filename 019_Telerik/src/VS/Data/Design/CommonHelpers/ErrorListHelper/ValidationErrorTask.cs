/*
 * Wraps one validation detail as an Error List task and routes navigation on that entry back to
 * the owning view, which opens the validation dialog with this detail selected.
 */
namespace Telerik.VS.Data.Design.CommonHelpers.ErrorListHelper
{
    using System;
    using Microsoft.VisualStudio.Shell;
    using Telerik.Data.Dsl;
    using Telerik.OpenAccess.Metadata;

    internal class ValidationErrorTask : ErrorTask
    {
        private IValidationDetail detail;
        private IValidationResultView parent;
 
        internal ValidationErrorTask( IValidationResultView parent,
                                      IValidationDetail detail,
                                      string document, 
                                      string helpKeyword)
        {
            this.detail = detail;
            this.parent = parent;
            // Warning is the default; only a detail of type Error is shown as an error, and any
            // other type stays a warning.
            ErrorCategory = TaskErrorCategory.Warning;
            if (detail.Type == ValidationDetailType.Error)
            {
                ErrorCategory = TaskErrorCategory.Error;
            }

            this.Document = document;
            this.Text = detail.Message;
            this.HelpKeyword = helpKeyword;
        }

        protected override void OnNavigate(EventArgs e)
        {
            // The base navigation runs first, then the dialog opens for this task's detail.
            base.OnNavigate(e);
            parent.ShowValidationDialog(Detail);
        }

        public IValidationDetail Detail 
        {
            get 
            {
                return detail;
            } 
        }
    }
}
