using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Installs NuGet packages into projects of the solution.
    /// </summary>
    public interface INuGetPackageInstaller
    {
        string PackageRepositoryAddress { get; }

        bool IsServiceAvailable { get; }

        void InstallNuGetPackageForProject(string packageID, IProject project);

        void InstallNuGetPackageForProject(string packageID, string packageVersion, IProject project);
    }
}
