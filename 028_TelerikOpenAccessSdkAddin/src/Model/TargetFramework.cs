/*
 * Members carry fixed integer values, so any int conversion depends on these exact numbers.
 */
namespace Telerik.OpenAccess.Sdk.Addin.Model
{
    internal enum TargetFramework
    {
        DOTNET11 = 1,
        DOTNET20 = 131072,
        DOTNET30 = 196608,
        DOTNET35 = 196613,
        DOTNET40 = 262144,
        DOTNET45 = 262149
    }
}
