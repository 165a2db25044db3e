/*
 * Groups each package's settings as four plain properties: a name, a package Uri, a license Uri
 * and a flag for whether to install it. Nothing here acts on the flags or checks the URLs. The
 * class adds no logic to ServiceGenerationConfiguration, so whatever reads these values decides
 * what they mean.
 */
using System;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Options of the ServiceStack engine: the three NuGet packages it can install.
    /// </summary>
    public class ServiceStackServiceConfiguration : ServiceGenerationConfiguration
    {
        public string ServiceStackNuGetPackageName { get; set; }
        public Uri ServiceStackNuGetPackageUrl { get; set; }
        public Uri ServiceStackNuGetPackageLicenseUrl { get; set; }
        public bool ShouldInstallServiceStackNugetPackage { get; set; }

        public string ServiceStackInterfacesNuGetPackageName { get; set; }
        public Uri ServiceStackInterfacesNuGetPackageUrl { get; set; }
        public Uri ServiceStackInterfacesNuGetPackageLicenseUrl { get; set; }
        public bool ShouldInstallServiceStackInterfacesNugetPackage { get; set; }

        public string DynamicLinqNuGetPackageName { get; set; }
        public Uri DynamicLinqNuGetPackageUrl { get; set; }
        public Uri DynamicLinqNuGetPackageLicenseUrl { get; set; }
        public bool ShouldInstallDynamicLinqNugetPackage { get; set; }
    }
}
