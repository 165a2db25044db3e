using System;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Options of an engine whose service needs a NuGet package: which package, and whether to
    /// install it (the user agrees to its licence first).
    /// </summary>
    public class InstallNugetServiceConfiguration : ServiceGenerationConfiguration
    {
        public InstallNugetServiceConfiguration()
        {
            this.CanInstallNugetPackages = true;
        }

        public string NuGetPackageName { get; set; }

        public Uri NuGetPackageUrl { get; set; }

        public Uri NuGetPackageLicenseUrl { get; set; }

        public bool CanInstallNugetPackages { get; set; }

        public bool ShouldInstallNuGetPackages { get; set; }
    }
}
