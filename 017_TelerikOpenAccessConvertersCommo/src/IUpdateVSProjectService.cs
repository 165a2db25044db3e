/*
 * Contract for changing a Visual Studio project by updating its references into a returned list,
 * adding .rlinq files and excluding files.
 */
using System.Collections.Generic;

namespace Telerik.OpenAccess.Converters.Common
{
    public interface IUpdateVSProjectService
    {
        string UpdateReferencesResourcePath { get; }

        List<ProjectReference> UpdateReferences();

        void AddRlinqFileToProject(string fileFullPath);
        void ExcludeFileFromProject(string fileFullPath);
    }
}
