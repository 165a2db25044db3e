using System;
using EnvDTE;
using Telerik.OpenAccess.Extensibility;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// The checks the wizard pages make on the names typed in and on the project of the session.
    /// </summary>
    internal static class ViewModelExtensions
    {
        internal static bool IsValidIdentifier(this string id, string language)
        {
            return Telerik.OpenAccess.Common.UI.Utils.IsValidIdentifier(id, language);
        }

        internal static bool IsValidNamespace(this string testNamespace, string language)
        {
            return Telerik.OpenAccess.Common.UI.Utils.IsValidNamespace(testNamespace, language);
        }

        /// <summary>
        /// The folder of a project or file path, as UpdateDatabaseUtils.GetParentDirectory gives it.
        /// </summary>
        internal static string GetParentDirectory(this string fullPath)
        {
            return Telerik.VS.Data.Design.UpdateDatabaseUtils.GetParentDirectory(fullPath);
        }

        /// <summary>
        /// The target framework of the session's "Project"; none without a project.
        /// </summary>
        internal static FrameworkVersion? GetTargetFrameworkVersion<TView>(this Telerik.OpenAccess.Common.UI.PartViewModel<TView> viewModel, IStoreDataContainer session)
            where TView : Telerik.OpenAccess.Common.UI.IView
        {
            Project project = session.GetData<Project>("Project");
            return project == null ? (FrameworkVersion?)null : DteProjectUtility.GetTargetFrameworkVersion(project);
        }
    }
}
