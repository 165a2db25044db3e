/*
 * Keeps its own list of validation tasks alongside a Visual Studio ErrorListProvider, so that
 * Clear removes only the entries this instance added. The parameterless constructor takes its
 * service provider from ServiceLocator. AddItem writes each task to both the list and the
 * provider, and Clear removes them from both.
 */
namespace Telerik.VS.Data.Design
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Design;

    using Microsoft.VisualStudio.Shell;
    using Telerik.VS.Data.Design.CommonHelpers;
    using Telerik.VS.Data.Design.CommonHelpers.ErrorListHelper;

    public class ErrorListBase
    {
        #region Fields
        private ErrorListProvider provider;
        private List<ValidationErrorTask> tasks;
        #endregion

        internal ErrorListBase()
            : this(ServiceLocator.ServiceProvider)
        {}

        internal ErrorListBase(System.IServiceProvider provider)
        {
            if (provider != null)
                this.provider = new ErrorListProvider(provider); 
            
            if (tasks == null)
            {
                tasks = new List<ValidationErrorTask>();
            }
        }

        internal void AddItem(ValidationErrorTask error)
        {
            tasks.Add(error);
            this.provider.Tasks.Add(error);
        }

        public void Clear()
        {
            // Only this instance's own tasks are removed from the provider, so entries from other
            // sources stay in the Error List.
            foreach (ValidationErrorTask task in tasks)
            {
                this.provider.Tasks.Remove(task);
            }

            tasks.Clear();
        }

        public ErrorListProvider Provider
        {
            get { return provider; }
        }

        /// <summary>
        /// Returns the live list itself, so callers iterating it, such as GetValidationDetails, see
        /// later additions and clears.
        /// </summary>
        internal List<ValidationErrorTask> Tasks
        {
            get
            {
                return tasks;
            }
        }
    }
}
