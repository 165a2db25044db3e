using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract that allows easy querying and manipulation of the Solution Explorer.
    /// </summary>
    public interface ISolutionModelService
    {
        //Methods
        /// <summary>
        /// Gets the solution.
        /// </summary>
        /// <returns>The current solution.</returns>
        ISolution GetSolution();

        /// <summary>
        /// Saves the solution.
        /// </summary>
        /// <param name="solution">The solution to save.</param>
        void SaveSolution(ISolution solution);

        /// <summary>
        /// Builds the project.
        /// </summary>
        /// <param name="projectUniqueName">The unique name of the project to build.</param>
        /// <returns>Returns a boolean value representing build result.</returns>
        bool BuildProject(string projectUniqueName);

        /// <summary>
        /// Gets the list of types in the project.
        /// </summary>
        /// <param name="projectUniqueName">The unique name of the project</param>
        /// <returns>The list of types in the project</returns>
        IList<Type> GetTypes(string projectUniqueName);

        /// <summary>
        /// Gets the list of all types of <typeparamref name="T" /> in the project.
        /// </summary>
        /// <typeparam name="T">The type of queried objects.</typeparam>
        /// <param name="projectUniqueName">The unique name of the project</param>
        /// <returns>The list of matching types in the project</returns>
        IList<Type> GetTypes<T>(string projectUniqueName);

        /// <summary>
        /// Gets the list of all types of type <typeparamref name="T" /> in the project with provided inclusion filters.
        /// To exclude any type category - set respective flag to true.
        /// </summary>
        /// <typeparam name="T">The type of queried objects.</typeparam>
        /// <param name="projectUniqueName">The unique name of the project</param>
        /// <param name="excludeGacTypes">If set to 'true', excludes types from GAC</param>
        /// <param name="excludeReferencesTypes">If set to 'true', excludes types from referenced assemblies</param>
        /// <param name="excludePrivateTypes">If set to 'true', excludes private types</param>
        /// <param name="excludeAbstractTypes">If set to 'true', excludes abstract types</param>
        /// <param name="excludeInterfaceTypes">If set to 'true', excludes interface types</param>
        /// <param name="excludeGenericTypes">If set to 'true', excludes generic types</param>
        /// <returns>The list filtered based on set flags.</returns>
        IList<Type> GetTypes<T>(string projectUniqueName, bool excludeGacTypes, bool excludeReferencesTypes, bool excludePrivateTypes, bool excludeAbstractTypes, bool excludeInterfaceTypes, bool excludeGenericTypes);

        /// <summary>
        /// Gets the list of types based on filtering.
        /// </summary>
        /// <param name="projectUniqueName">The unique name of the project</param>
        /// <returns>The list of types in the project</returns>
        IList<Type> GetOpenAccessContextTypes(string projectUniqueName);

        /// <summary>
        /// Gets the list of all types in the project with provided inclusion filters.
        /// To exclude any type category - set respective flag to true.
        /// </summary>
        /// <param name="projectUniqueName">The unique name of the project</param>
        /// <param name="excludeGacTypes">If set to 'true', excludes types from GAC</param>
        /// <param name="excludeReferencesTypes">If set to 'true', excludes types from referenced assemblies</param>
        /// <param name="excludePrivateTypes">If set to 'true', excludes private types</param>
        /// <param name="excludeAbstractTypes">If set to 'true', excludes abstract types</param>
        /// <param name="excludeInterfaceTypes">If set to 'true', excludes interface types</param>
        /// <param name="excludeGenericTypes">If set to 'true', excludes generic types</param>
        /// <returns>The list filtered based on set flags.</returns>
        IList<Type> GetOpenAccessContextTypes(string projectUniqueName, bool excludeGacTypes, bool excludeReferencesTypes, bool excludePrivateTypes, bool excludeAbstractTypes, bool excludeInterfaceTypes, bool excludeGenericTypes);
    }
}
