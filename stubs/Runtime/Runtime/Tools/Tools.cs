// Stands in for the data-access tools' enhancer front (licence queries) and service contracts.
using System;

namespace Telerik.OpenAccess.Tools
{
    /// <summary>The licence queries of the enhancer. This install is free and unlicensed: there is no licence key.</summary>
    public static class Enhancer
    {
        public const string FreeLicenseText = "Free License";

        public static string GetLicenseText()
        {
            return FreeLicenseText;
        }

        public static string GetLicense()
        {
            return null;
        }
    }
}

namespace Telerik.OpenAccess.Tools.Interfaces
{
    /// <summary>The service key under which the upgrade tool's logger is registered.</summary>
    public interface ILoggerService
    {
    }
}
