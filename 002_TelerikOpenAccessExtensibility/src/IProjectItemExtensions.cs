using System;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Defines a set of extension properties and methods on the IProjectItem object model that 
    /// are accessible without inheriting explicitly from the IProjectItem interface.
    /// </summary>
    public static class IProjectItemExtensions
    {
        /// <summary>
        /// Recursively looks for the containing project of a given project item by looking up
        /// into the navigation path starting from the given project item.
        /// </summary>
        /// <param name="projectItem">The project item for which to find its containing project.</param>
        /// <returns>An IProject instance if a containing project for the given project item could be found,
        /// otherwise null.</returns>
        public static IProject GetContainingProject(this IProjectItem projectItem)
        {
            if (projectItem == null)
            {
                throw new ArgumentNullException("projectItem", "The given parameter cannot be null.");
            }

            // walk up the parent items starting from the given project item 
            // until an item with a containing project is found
            IProjectItem tmp = projectItem;
            do
            {
                // The item itself is checked before its parents, so an item that carries its own
                // Project returns it directly.
                if (tmp.Project != null)
                {
                    return tmp.Project;
                }
                else
                {
                    // The walk ends with null when it passes the top parent without finding a
                    // project.
                    tmp = tmp.ParentItem;
                }
            }
            while (tmp != null);

            return null;
        }
    }
}
