/*
 * Holds the keys under which the generation engines hand values to the text templates. Each value
 * equals its constant's name, so a template must look up exactly that string.
 */
namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Names of the values the service generation engines pass to the text templates.
    /// </summary>
    public static class CodeGenerationArguments
    {
        public const string Entities = "Entities";
        public const string Entity = "Entity";
        public const string CodeBehindProjectNamespace = "CodeBehindProjectNamespace";
        /// <summary>
        /// The code-behind project's framework version travels as two separate entries, major and
        /// minor.
        /// </summary>
        public const string CodeBehindProjectFrameworkVersionMajor = "CodeBehindProjectFrameworkVersionMajor";
        public const string CodeBehindProjectFrameworkVersionMinor = "CodeBehindProjectFrameworkVersionMinor";
        public const string SelectedContextInfo = "SelectedContextInfo";
        public const string SelectedContextMetadata = "SelectedContextMetadata";
        public const string ServiceName = "ServiceName";
        public const string ServiceFullName = "ServiceFullName";
    }
}
