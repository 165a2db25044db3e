// Stands in for the web site project automation of VsWebSite.Interop.dll (VSWebSite, AssemblyReferences,
// AssemblyReference, CodeFolders, CodeFolder): what Project.Object is for a web site project.
using System.Collections;
using EnvDTE;

namespace VsWebSite
{
    public interface VSWebSite
    {
        AssemblyReferences References { get; }

        CodeFolders CodeFolders { get; }
    }

    public interface AssemblyReferences : IEnumerable
    {
        AssemblyReference AddFromGAC(string assemblyName);

        AssemblyReference AddFromFile(string path);

        AssemblyReference AddFromProject(Project project);
    }

    public interface AssemblyReference
    {
        string Name { get; }

        string FullPath { get; }

        Project ReferencedProject { get; }

        void Remove();
    }

    public interface CodeFolders : IEnumerable
    {
    }

    public interface CodeFolder
    {
        CodeModel CodeModel { get; }
    }
}
