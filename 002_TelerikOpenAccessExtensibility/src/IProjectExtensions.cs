using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Defines a set of extension properties and methods on the IProject object model that 
    /// are accessible without inheriting explicitly from the IProject interface.
    /// </summary>
    public static class IProjectExtensions
    {
        /// <summary>
        /// Recursively finds all project items in the hierarchy of the given 
        /// IProject instance.
        /// </summary>
        /// <param name="project">The IProject instance for which all items are searched.</param>
        /// <returns>A list filled with all project items.</returns>
        public static List<IProjectItem> GetAllItems(this IProject project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "The given parameter cannot be null.");
            }

            // The non-generic form collects every item, because every item is assignable to
            // IProjectItem.
            return IProjectExtensions.GetAllItems<IProjectItem>(project);
        }

        /// <summary>
        /// Recursively finds project items that are assignable from <typeparamref name="TProjectItem"/> in
        /// the hierarchy of the given IProject instance.
        /// </summary>
        /// <typeparam name="TProjectItem">The type of project items that are assignable to.</typeparam>
        /// <param name="project">The IProject instance for which all items are searched.</param>
        /// <returns>A list filled with all project items assignable from <typeparamref name="TProjectItem"/>.</returns>
        public static List<TProjectItem> GetAllItems<TProjectItem>(this IProject project) 
            where TProjectItem : IProjectItem
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "The given parameter cannot be null.");
            }

            List<TProjectItem> allItems = new List<TProjectItem>();
            // A project with no items gives an empty list, never null.
            if (project.ProjectItems == null)
            {
                return allItems;
            }

            // Items are added in depth-first pre-order, with each parent before its children.
            IProjectExtensions.PopulateInnerItems(project.ProjectItems, ref allItems);
            return allItems;
        }

        /// <summary>
        /// Recursively populates the given list based on the given projectItems items.
        /// </summary>
        /// <typeparam name="TProjectItem">The type of project items that are assignable to.</typeparam>
        /// <param name="projectItems">The project items to recursively traverse.</param>
        /// <param name="allProjectItems">The list to populate.</param>
        internal static void PopulateInnerItems<TProjectItem>(
            IEnumerable<IProjectItem> projectItems,
            ref List<TProjectItem> allProjectItems)
            where TProjectItem : IProjectItem
        {
            if (allProjectItems == null)
            {
                throw new ArgumentNullException("allProjectItems", "The given parameter cannot be null.");
            }

            if (projectItems == null)
            {
                return;
            }

            foreach (IProjectItem item in projectItems)
            {
                // add the item only if assignable
                if (typeof(TProjectItem).IsAssignableFrom(item.GetType()))
                {
                    allProjectItems.Add((TProjectItem)item);
                }

                // Recursion continues under items that do not match, so matching items nested
                // under other kinds of items are still found.
                IProjectExtensions.PopulateInnerItems(item.ProjectItems, ref allProjectItems);
            }
        }
    }
}
