using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Encapsulates a visual studio project item model object.
    /// </summary>
    public abstract class VsProjectItem : VsSolutionModelObject, IProjectItem
    {
        /// <summary>
        /// Child items are owned by this item. Disposing it disposes them and empties the list.
        /// </summary>
        private List<VsProjectItem> projectItems;

        /// <summary>
        /// Initializes a new instance of <see cref="VsProjectItem"/>.
        /// </summary>
        /// <param name="name">The project item name.</param>
        /// <exception cref="ArgumentException">The exception that is thrown when the name parameter is empty string or null.</exception>
        protected VsProjectItem(string name)
        {
            // A name is required because FullPath and the duplicate checks in AddProjectItem rely
            // on it.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("The parameter cannot be null or empty string.", "name");

            Name = name;

            projectItems = new List<VsProjectItem>();
        }

        /// <summary>
        /// Gets the item kind type.
        /// </summary>
        public abstract ProjectItemKind Kind { get; }

        /// <summary>
        /// Gets the name of the item.
        /// </summary>
        public virtual string Name
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the full path of the current item beginning with Project or SolutionFolder directory.
        /// </summary>
        public virtual string FullPath
        {
            get
            {
                // Precedence is the owning project's directory, then the parent item's directory.
                // With neither, the bare name is returned.
                if (Project != null)
                    return PathUtility.Instance.Combine(PathUtility.Instance.GetSafeDirectoryName(Project.FullPath), Name);
                if (ParentItem != null)
                    return PathUtility.Instance.Combine(PathUtility.Instance.GetSafeDirectoryName(ParentItem.FullPath), Name);

                return Name;
            }
        }

        /// <summary>
        /// Gets the project in which this item is located.
        /// </summary>
        public virtual IProject Project
        {
            get;
            protected internal set;
        }

        /// <summary>
        /// Gets the item which contains the current item.
        /// </summary>
        public virtual IProjectItem ParentItem
        {
            get;
            protected internal set;
        }

        /// <summary>
        /// Gets all item which are immediately enclosed in this project item.
        /// </summary>
        public virtual IEnumerable<IProjectItem> ProjectItems
        {
            get { return projectItems; }
        }

        /// <summary>
        /// Adds a project item to current item.
        /// </summary>
        /// <param name="projectItem">The item to add.</param>
        public virtual void AddProjectItem(IProjectItem projectItem)
        {
            if (projectItem == null)
                throw new ArgumentNullException("projectItem", "The given parameter cannot be null.");

            var itemToAdd = projectItem as VsProjectItem;

            if (itemToAdd == null)
                throw new InvalidOperationException(string.Format("Expected parameter '{0}' of type '{1}'. Actual type '{2}'.", "projectItem", typeof(VsProjectItem).ToString(), projectItem.GetType()));

            if (projectItems.Contains(itemToAdd))
            {
                string message = string.Format("Item {0} cannot be added to {1}, because it is already available in the collection", itemToAdd.Name, Name);
                throw new InvalidOperationException(message);
            }

            // The name clash test is case-insensitive, so "Model.cs" and "model.cs" clash. Deleted
            // siblings are ignored, so a name freed by a pending delete can be reused.
            if (projectItems.Any(t => t.Name != null && t.Name.Equals(itemToAdd.Name, StringComparison.OrdinalIgnoreCase) && t.State != SolutionModelState.Deleted))
            {
                string message = string.Format("Item {0} cannot be added to {1}, because an item with the same name already exists in the collection", itemToAdd.Name, Name);
                throw new InvalidOperationException(message);
            }

            // An item already marked Deleted throws here, because Deleted cannot become Added.
            itemToAdd.State = SolutionModelState.Added;
            itemToAdd.Service = Service;
            // Only ParentItem is assigned. Project stays as it was, and FullPath prefers Project
            // when it is set.
            itemToAdd.ParentItem = this;

            projectItems.Add(itemToAdd);
        }

        /// <summary>
        /// Deletes the item from current item.
        /// </summary>
        public virtual bool DeleteProjectItem(IProjectItem projectItem)
        {
            var itemToDelete = projectItem as VsProjectItem;

            if (itemToDelete == null)
                throw new InvalidOperationException(string.Format("Expected parameter '{0}' of type '{1}'. Actual type '{2}'.", "projectItem", typeof(VsProjectItem).ToString(), projectItem.GetType()));

            // Only direct children are searched. Nested items return false.
            if (!projectItems.Contains(itemToDelete))
                return false;

            // An item added since the last reset is removed outright. Any other item is only
            // marked Deleted and stays in the collection.
            if (itemToDelete.State == SolutionModelState.Added)
                return projectItems.Remove(itemToDelete);

            itemToDelete.State = SolutionModelState.Deleted;
            return true;
        }

        /// <summary>
        /// Deletes the item with a given name from the current item.
        /// </summary>
        public virtual bool DeleteProjectItem(string name)
        {
            // Takes the first case-insensitive match that is not already a Deleted item.
            VsProjectItem itemToDelete = projectItems.FirstOrDefault(t => t.Name != null && t.Name.Equals(name, StringComparison.OrdinalIgnoreCase) && t.State != SolutionModelState.Deleted);

            if (itemToDelete == null)
                return false;

            if (itemToDelete.State == SolutionModelState.Added)
                return projectItems.Remove(itemToDelete);

            itemToDelete.State = SolutionModelState.Deleted;
            return true;
        }

        /// <summary>
        /// Disposes the model object.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                Project = null;
                ParentItem = null;

                if (projectItems != null)
                {
                    // Walks backwards so RemoveAt does not shift entries still to be visited. Null
                    // entries are skipped, and the list is dropped afterwards.
                    for (int i = projectItems.Count - 1; i >= 0; i--)
                    {
                        VsProjectItem t = projectItems[i];
                        if (t != null)
                        {
                            t.Dispose();
                            this.projectItems.RemoveAt(i);
                        }
                    }

                    projectItems = null;
                }
            }
        }

        #region internal methods

        /// <summary>
        /// Resets the model object state to its initial value.
        /// </summary>
        internal override void ResetState()
        {
            // Resets this item and then its whole subtree, depth first.
            base.ResetState();

            if (projectItems != null)
            {
                for (int i = 0; i < projectItems.Count; i++)
                {
                    VsProjectItem t = projectItems[i];
                    if (t != null)
                    {
                        t.ResetState();
                    }
                }
            }
        }

        #endregion
    }
}
