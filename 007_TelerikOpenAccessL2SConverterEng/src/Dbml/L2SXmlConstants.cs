/*
 * Names the DBML elements and attributes, access and inheritance modifier values, and the key
 * delimiter that the DBML reader matches against. Element names are combined with the DBML
 * namespace at lookup, while attribute names are used unqualified.
 */
namespace Telerik.OpenAccess.L2SConverter.Engine.Dbml {
    public class L2SXmlConstants {
        /// <summary>
        /// Also used as a suffix: operation elements are named after an OperationType value
        /// followed by this text, and the reader strips it back off.
        /// </summary>
        public const string FunctionNode = "Function";

        public const string ReturnNode = "Return";

        public const string ParameterNode = "Parameter";

        public const string TableNode = "Table";

        public const string ArgumentNode = "Argument";

        public const string TypeNode = "Type";

        public const string ColumnNode = "Column";

        public const string DatabaseNode = "Database";

        public const string ConnectionStringNode = "Connection";

        public const string AssociationsNode = "Association";

        public const string NameAttribute = "Name";

        public const string MethodAttribute = "Method";

        /// <summary>
        /// The inheritance modifier is read from an attribute named "Modifier", separate from the
        /// access modifier attribute.
        /// </summary>
        public const string InheritanceModifierAttribute = "Modifier";

        public const string MemberAttribute = "Member";

        public const string IdAttribute = "Id";

        public const string FunctionIdAttribute = "FunctionId";

        public const string ParameterAttribute = "Parameter";

        public const string TypeAttribute = "Type";

        public const string DbTypeAttribute = "DbType";

        public const string ParameterDirectionAttribute = "Direction";

        public const string VersionAttribute = "Version";

        public const string AccessModifierAttribute = "AccessModifier";

        public const string IsReadOnlyAttribute = "IsReadOnly";

        public const string IsPrimaryKeyAttribute = "IsPrimaryKey";

        public const string IsForeignKeyAttribute = "IsForeignKey";

        public const string ModeAttribute = "Mode";

        public const string ConnectionStringAttribute = "ConnectionString";

        public const string SettingsObjectNameAttribute = "SettingsObjectName";

        public const string SettingsPropertyNameAttribute = "SettingsPropertyName";

        public const string ProviderAttribute = "Provider";

        public const string ClassAttribute = "Class";

        /// <summary>
        /// Read as an attribute of the root element, so it yields the default namespace
        /// declaration's value when present.
        /// </summary>
        public const string XmlNamespaceAttribute = "xmlns";

        public const string ContextNamespaceAttribute = "ContextNamespace";

        public const string ThisKeyAttribute = "ThisKey";

        public const string OtherKeyAttribute = "OtherKey";

        /// <summary>
        /// Default used when a class, column or association has no access modifier attribute.
        /// </summary>
        public const string PublicAccessModifier = "Public";

        public const string InternalAccessModifier = "Internal";

        public const string ProtectedAccessModifier = "Protected";

        public const string ProtectedInternalAccessModifier = "ProtectedInternal";

        public const string PrivateAccessModifier = "Private";

        public const string AbstractInheritanceModifier = "Abstract";

        public const string SealedInheritanceModified = "Sealed";

        /// <summary>
        /// Separates the member names inside multi-column ThisKey and OtherKey values.
        /// </summary>
        public const char CommaDelimiter = ',';

    }
}
