using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// The prefix that marks a named parameter in the SQL of each backend, written before the
    /// parameter names of generated stored procedure calls.
    /// </summary>
    public static class ParameterPrefixHelper
    {
        public static string GetParameterPrefix(Backend backend)
        {
            switch (backend)
            {
                case Backend.Oracle:
                    return ":";
                case Backend.MySql:
                    return "?";
                default:
                    return "@";
            }
        }
    }
}
