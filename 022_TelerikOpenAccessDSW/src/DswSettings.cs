/*
 * Carries a fixed snapshot of the solution folder, the selected item's paths and name, a service
 * container and the raw selected object. All of it is set once in the constructor and read back
 * through getter-only properties.
 */
using System.ComponentModel.Design;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Keeps some information about the solution and the selected project and project items.
    /// </summary>
    public class DswSettings
    {
        private string solutionFolderPath;
        private string selectedItemFullPath;
        private string selectedItemPath;
        private string selectedItemName;
        private IServiceContainer serviceContainer;
        private object selectedItemObj;

        /// <summary>
        /// Arguments are stored as given without validation, so any of them may be null. Nothing
        /// can change them afterwards, so a new selection needs a new instance.
        /// </summary>
        public DswSettings(string solutionFolderPath, string selectedItemFullPath, string selectedItemPath, string selectedItemName, IServiceContainer serviceContainer, object selectedItemObj)
        {
            this.solutionFolderPath = solutionFolderPath;
            this.selectedItemFullPath = selectedItemFullPath;
            this.selectedItemPath = selectedItemPath;
            this.selectedItemName = selectedItemName;
            this.serviceContainer = serviceContainer;
            this.selectedItemObj = selectedItemObj;
        }

        public string SelectedItemPath
        {
            get { return selectedItemPath; }
        }

        public string SolutionFolderPath
        {
            get { return solutionFolderPath; }
        }

        public string SelectedItemFullPath
        {
            get { return selectedItemFullPath; }
        }

        public string SelectedItemName
        {
            get { return selectedItemName; }
        }

        public IServiceContainer ServiceContainer
        {
            get { return serviceContainer; }
        }

        /// <summary>
        /// Typed as object, so callers must cast it back to whatever selection type was passed in.
        /// </summary>
        public object SelectedItemObj
        {
            get { return selectedItemObj; }
        }
    }
}
