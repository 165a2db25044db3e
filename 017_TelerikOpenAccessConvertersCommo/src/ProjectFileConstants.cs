/*
 * Holds, as internal string constants, element and attribute names used in MSBuild project files,
 * such as ItemGroup, Compile, None, Reference and Import, and the Include, Exclude and Condition
 * attributes, plus a few configuration-file names.
 */
namespace Telerik.OpenAccess.Converters.Common
{
    internal class ProjectFileConstants
    {
        public const string NoneNode = "None";
        public const string DependentUponNode = "DependentUpon";
        public const string CompileNode = "Compile";
        public const string ReferenceAttribute = "Reference";
        public const string IncludeAttribute = "Include";
        public const string ExcludeAttribute = "Exclude";
        public const string ConditionAttribute = "Condition";
        public const string ProjectAttribute = "Project";
        public const string OpenAccessDeployAttribute = "OpenAccessDeploy";
        public const string ImportAttribute = "Import";
        public const string GeneratorAttibute = "Generator";
        public const string ItemGroupAttribute = "ItemGroup";
        /// <summary>
        /// The standard XML attribute name for declaring a namespace.
        /// </summary>
        public const string XmlnsAttribute = "xmlns";
        /// <summary>
        /// These four hold the same strings as the matching constants in ConfigFileConstants, so a
        /// change to one should be mirrored in the other.
        /// </summary>
        public const string ConnectionStringsAttribute = "connectionStrings";
        public const string ConnectionStringAttribute = "connectionString";
        public const string AddAttribute = "add";
        public const string ProviderNameAttribute = "providerName";
        public const string ConnectionStringNameAttribute = "name";
    }
}
