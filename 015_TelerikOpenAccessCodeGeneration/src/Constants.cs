/*
 * Holds shared string constants for code generation; being const, their values are compiled into
 * every assembly that reads them.
 */
namespace Telerik.OpenAccess.CodeGeneration
{
    public static class Constants
    {
        public const string ContextNameDefaultPrefix = "My";
        public const string OpenAccessContextBase = "OpenAccessContext";
        public const string IUnitOfWork = "IUnitOfWork";
        public const string TelerikOpenAccess35Extensions = "Telerik.OpenAccess.35.Extensions";
    }
}
