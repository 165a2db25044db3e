/*
 * Collects model validation details as Visual Studio Error List entries and reopens them in a
 * validation dialog. Each registered detail is wrapped in a ValidationErrorTask whose parent is
 * this view, and the base class adds it both to its own task list and to the Error List provider.
 * Navigating to an entry calls back into ShowValidationDialog, which reaches the editor service
 * through the held model's bridge.
 */
namespace Telerik.VS.Data.Design.CommonHelpers.ErrorListHelper
{
    using System.Collections.Generic;
    using Telerik.Data.Dsl;
    using Telerik.OpenAccess.Metadata;

    /// <summary>
    /// Displays model validation details in the Visual Studio Error List.
    /// </summary>
    internal class ErrorListView : ErrorListBase, IValidationResultView
    {
        /// <summary>
        /// May be null; ShowValidationDialog then does nothing, and ValidatedModel returns null.
        /// </summary>
        private DomainModel model;

        public ErrorListView(DomainModel model)
            : base()
        {
            this.model = model;
        }

        #region IValidationResultView Members

        public void RegisterValidationDetail(IValidationDetail validationDetail, string modelFilePath)
        {
            ValidationErrorTask err = new ValidationErrorTask(this, validationDetail, modelFilePath, string.Empty);
            this.AddItem(err);
        }
        
        public void RegisterValidationDetail(IValidationDetail validationDetail)
        {
            // The task gets an empty Document, so the entry has no file to show.
            ValidationErrorTask err = new ValidationErrorTask(this, validationDetail, string.Empty, string.Empty);
            this.AddItem(err);
        }

        public void ClearValidationDetails()
        {
            Clear();
        }

        public void RegisterValidationDetail(IEnumerable<IValidationDetail> validationDetails, string modelFilePath)
        {
            foreach (IValidationDetail detail in validationDetails)
            {
                RegisterValidationDetail(detail, modelFilePath);
            }
        }

        /// <summary>
        /// Lazy iterator over the live task list, so it reflects registrations made after the call
        /// but before enumeration.
        /// </summary>
        public IEnumerable<IValidationDetail> GetValidationDetails()
        {
            foreach (ValidationErrorTask task in Tasks)
            {
                yield return task.Detail;
            }
        }

        public void BringValidationDetailsIntoView()
        {
            // Null when the base class was built without a service provider.
            if (this.Provider != null)
            {
                this.Provider.BringToFront();
            }
        }

        public void ShowValidationDialog(IValidationDetail selectedDetail)
        {
            if (this.model != null)
            {
                DslBridge bridge = this.model.Bridge;
                if (bridge != null)
                {
                    IDslEditorService ui = bridge.DslServiceLocator.EditorService;
                    bool? result = ui.ShowValidationDialog(GetValidationDetails(), this.model, selectedDetail);
                    // The result is nullable, so only an explicit true re-runs validation; false
                    // and null both leave the list as it is.
                    if (result == true)
                    {
                        this.model.RunOpenAccessValidationAndFocusErrorList(bridge);
                    }
                }
            }
        }

        public DomainModel ValidatedModel
        {
            get 
            {
                return this.model;
            }
        }
        
        #endregion
    }
}
