using System;
using System.Linq;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Encapsulates a visual studio web project directory model object.
    /// </summary>
    public abstract class VsWebDirectory : VsProjectDirectory, IWebDirectory
    {
        /// <summary>
        /// Initializes a new instance of <see cref="VsWebDirectory"/>.
        /// </summary>
        /// <param name="name">The project directory item name.</param>
        protected VsWebDirectory(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Adds a project item to current item.
        /// </summary>
        /// <param name="projectItem">The item to add.</param>
        public override void AddProjectItem(IProjectItem projectItem)
        {
            if (projectItem == null)
                throw new ArgumentNullException("projectItem", "The given parameter cannot be null.");

            VsProjectItem item = projectItem as VsProjectItem;

            if (item == null)
                throw new InvalidOperationException(string.Format("Expected parameter '{0}' of type '{1}'. Actual type '{2}'.", "projectItem", typeof(VsProjectItem).ToString(), projectItem.GetType()));

            // Rejects an already contained item with its own message. The base method then applies
            // the name clash check and attaches the item.
            if (ProjectItems.Contains(item))
                throw new InvalidOperationException("The given item cannot be added, because it is already available in the collection");

            base.AddProjectItem(projectItem);
        }
    }
}
