/*
 * Wraps a FilteredProjectSelectorViewModel in a dialog with OK, Cancel and Add Folder commands. OK
 * computes the output paths through CalculatePaths only when the current selection is valid, and
 * then sets ClosedWithOK. The caller must assign ProjectSelectorViewModel before the commands are
 * used, and reads ClosedWithOK and the inner view model's paths after the dialog closes.
 */
using System.Windows;
using si = System.IO;
using System.Windows.Input;
using Telerik.OpenAccess.CodeGeneration;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.Data.Dsl.DslPackage
{
    public class ProjectSelectorDialogViewModel : ViewModelBase<IProjectSelectorDialogView>
    {
        #region Fields

        private FilteredProjectSelectorViewModel projectSelectorViewModel;
        private ICommand okCommand;
        private ICommand cancelCommand;
        private ICommand addFolderCommand;
        /// <summary>
        /// False until a valid OK. Cancel and an invalid OK answered "No" both leave it false.
        /// </summary>
        private bool closedWithOK;

        #endregion

        public ProjectSelectorDialogViewModel() : this(new ProjectSelectorDialogView()) { }

        public ProjectSelectorDialogViewModel(IProjectSelectorDialogView view)
            : base(view)
        {
        }

        /// <summary>
        /// A valid selection sets the result and fills in the paths before closing. With an invalid
        /// selection, "Yes" returns and keeps the dialog open for another choice; "No" closes it
        /// without a result. With no inner view model, the dialog just closes.
        /// </summary>
        private void OKAction()
        {
            if (ProjectSelectorViewModel != null)
            {
                if (ProjectSelectorViewModel.IsItemValid)
                {
                    closedWithOK = true;
                    projectSelectorViewModel.CalculatePaths();
                }
                else
                {
                    var dialogResult = MessageBox.Show("The item you have selected is invalid. Would you like to choose another?", "Invalid selection", MessageBoxButton.YesNo);
                    if (dialogResult == MessageBoxResult.Yes)
                    {
                        return;
                    }
                }
            }
            View.Close();
        }

        private void CancelAction()
        {
            closedWithOK = false;
            View.Close();
        }

        /// <summary>
        /// Delegates to AddNewProjectFolder for the selected node. It does nothing when there is no
        /// inner view model or no selection.
        /// </summary>
        private void AddFolderAction()
        {
            if (projectSelectorViewModel != null)
            {
                var selectedItem = projectSelectorViewModel.SelectedItem;
                if (selectedItem != null)
                {
                    projectSelectorViewModel.AddNewProjectFolder(selectedItem);
                }
            }
        }

        #region Public Properties
        /// <summary>
        /// Each command is created on first access and reused afterwards, so bindings always see
        /// the same instance.
        /// </summary>
        public ICommand OKCommand
        {
            get
            {
                if (okCommand == null)
                {
                    okCommand = new RelayCommand(o => OKAction());
                }
                return okCommand;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    cancelCommand = new RelayCommand(o => CancelAction());
                }
                return cancelCommand;
            }
        }

        public ICommand AddFolderCommand
        {
            get
            {
                if (addFolderCommand == null)
                {
                    addFolderCommand = new RelayCommand(o => AddFolderAction());
                }
                return addFolderCommand;
            }
        }
        /// <summary>
        /// Raises PropertyChanged only when a different instance is assigned.
        /// </summary>
        public FilteredProjectSelectorViewModel ProjectSelectorViewModel
        {
            get { return projectSelectorViewModel; }
            set
            {
                if (projectSelectorViewModel != value)
                {
                    projectSelectorViewModel = value;
                    OnPropertyChanged("ProjectSelectorViewModel");
                }
            }
        }
        public bool ClosedWithOK
        {
            get { return closedWithOK; }
        }
        #endregion
    }
}
