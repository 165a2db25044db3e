using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Defines a set of extension properties and methods on the ISolution object model that 
    /// are accessible without inheriting explicitly from the ISolution interface.
    /// </summary>
    public static class ISolutionExtensions
    {
        /// <summary>
        /// Recursively finds all IProject instances in the hierarchy of the given solution structure.
        /// </summary>
        /// <param name="solution">The solution instance which hierarchy is searched for IProject instances.</param>
        /// <returns>A list filled with all IProject instances that are in the solution.</returns>
        public static List<IProject> GetAllProjects(this ISolution solution)
        {
            if (solution == null)
            {
                throw new ArgumentNullException("solution", "The given parameter cannot be null.");
            }

            // Passing IProject as the filter type keeps only project entries; solution directories
            // are searched but not returned unless they also implement IProject.
            return ISolutionExtensions.GetAllProjects<IProject>(solution);
        }

        /// <summary>
        /// Recursively finds all ISolutionItem instances in the hierarchy of the given solution structure that
        /// are assignable from <typeparamref name="TSolutionItem"/>.
        /// </summary>
        /// <param name="solution">The solution instance which hierarchy is searched for instances.</param>
        /// <returns>A list filled with all <typeparamref name="TSolutionItem"/> instances that are in the solution.</returns>
        public static List<TSolutionItem> GetAllProjects<TSolutionItem>(this ISolution solution) 
            where TSolutionItem : ISolutionItem
        {
            if (solution == null)
            {
                throw new ArgumentNullException("solution", "The given parameter cannot be null.");
            }

            List<TSolutionItem> allProjects = new List<TSolutionItem>();
            // A solution with no items gives an empty list, unlike
            // DteSolutionUtility.GetAllProjects, which returns null.
            if (solution.SolutionItems == null)
            {
                return allProjects;
            }

            ISolutionExtensions.PopulateInnerProjects(solution.SolutionItems, ref allProjects);
            return allProjects;
        }

        /// <summary>
        /// Recursively populates the given list based on the given projects items.
        /// </summary>
        /// <typeparam name="TSolutionItem">Specifies the type of solution items that are assignable to.</typeparam>
        /// <param name="projects">Specifies the projects items to traversed recursively.</param>
        /// <param name="allProjects">Specifies the collection to populate.</param>
        internal static void PopulateInnerProjects<TSolutionItem>(
            IEnumerable<ISolutionItem> projects, 
            ref List<TSolutionItem> allProjects)
            where TSolutionItem : ISolutionItem
        {
            if (allProjects == null)
            {
                throw new ArgumentNullException("allProjects", "The given parameter cannot be null.");
            }

            if (projects == null)
            {
                return;
            }

            foreach (ISolutionItem item in projects)
            {
                // call add only if assignable
                if (typeof(TSolutionItem).IsAssignableFrom(item.GetType()))
                {
                    // Items are added in pre-order, so a directory that matches the filter comes
                    // before its contents.
                    allProjects.Add((TSolutionItem)item);
                }

                // Only solution directories are searched further; projects nested in projects are
                // not visited here.
                var solutionDirectory = item as ISolutionDirectory;
                if (solutionDirectory != null)
                {
                    ISolutionExtensions.PopulateInnerProjects(solutionDirectory.SolutionItems, ref allProjects);
                }
            }
        }
    }
}
