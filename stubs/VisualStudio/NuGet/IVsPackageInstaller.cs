// Stands in for NuGet.VisualStudio.IVsPackageInstaller (NuGet.VisualStudio.dll), the package manager
// service that installs a package into a project; the package feed itself is the served NuGet.Core.
using System;
using EnvDTE;

namespace NuGet.VisualStudio
{
    public interface IVsPackageInstaller
    {
        void InstallPackage(string source, Project project, string packageId, Version version, bool ignoreDependencies);
    }
}
