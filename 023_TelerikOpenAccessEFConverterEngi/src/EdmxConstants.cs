/*
 * Names used when reading EDMX XML with LINQ to XML: attribute names, element (node) names, and
 * three namespace-declaration attributes. The class is internal, so only this assembly uses these
 * constants.
 */
using System;

namespace Telerik.OpenAccess.EFConverter.Engine
{
	internal class EdmxConstants
	{
		// Attributes
		public const string XmlnsEdmxAttribute = "{http://www.w3.org/2000/xmlns/}edmx";
		/// <summary>
		/// The braced form is LINQ to XML's expanded-name syntax. Prefixed declarations such as
		/// xmlns:store live in the reserved xmlns namespace, so these names address the
		/// declarations themselves, not the elements or attributes that use the prefixes.
		/// </summary>
		public const string StoreAttribute = "{http://www.w3.org/2000/xmlns/}store";
		public const string AnnotationAttribute = "{http://www.w3.org/2000/xmlns/}annotation";

		/// <summary>
		/// Plain attribute names carry no namespace, so they match unprefixed EDMX attributes
		/// directly as XName values.
		/// </summary>
		public const string VersionAttribute = "Version";
		public const string NamespaceAttribute = "Namespace";
		public const string AliasAttribute = "Alias";
		public const string ProviderAttribute = "Provider";
		public const string ProviderManifestTokenAttribute = "ProviderManifestToken";
		public const string NameAttribute = "Name";
		public const string SchemaAttribute = "Schema";
		public const string EntityTypeAttribute = "EntityType";
		public const string TypeAttribute = "Type";
		public const string NullableAttribute ="Nullable";
		public const string MaxLengthAttribute = "MaxLength";
		public const string StoreGeneratedPatternAttribute = "StoreGeneratedPattern";
		public const string LazyLoadingEnabledAttribute = "LazyLoadingEnabled";
		public const string UnicodeAttribute = "Unicode";
		public const string FixedLengthAttribute = "FixedLength";
		public const string PrecisionAttribute = "Precision";
		public const string ScaleAttribute = "Scale";
		public const string SpaceAttribute = "Space";
		public const string StorageEntityContainerAttribute = "StorageEntityContainer";
		public const string CdmEntityContainerAttribute = "CdmEntityContainer";
		public const string TypeNameAttribute = "TypeName";
		public const string StoreEntitySetAttribute = "StoreEntitySet";
		public const string ColumnNameAttribute = "ColumnName";
		public const string ValueAttribute = "Value";
		public const string FunctionImportNameAttribute = "FunctionImportName";
        /// <summary>
        /// Unlike its neighbours, this attribute name has no Attribute suffix.
        /// </summary>
        public const string FunctionName = "FunctionName";

		// Nodes
		public const string StorageModelsNode = "StorageModels";
		public const string ConceptualModelsNode = "ConceptualModels";
		public const string MappingsNode = "Mappings";
		public const string SchemaNode = "Schema";
		public const string EntityContainerNode = "EntityContainer";
		public const string EntityTypeNode = "EntityType";
		public const string EntitySetNode = "EntitySet";
		public const string KeyNode = "Key";
		public const string PropertyNode = "Property";
		public const string PropertyRefNode = "PropertyRef";
		public const string EntityContainerMappingNode = "EntityContainerMapping";
		public const string EntitySetMappingNode = "EntitySetMapping";
		public const string AssociationSetMappingNode = "AssociationSetMapping";
		public const string EntityTypeMappingNode = "EntityTypeMapping";
		public const string MappingFragmentNode = "MappingFragment";
		public const string ScalarPropertyNode = "ScalarProperty";
		public const string EndPropertyNode = "EndProperty";
		/// <summary>
		/// The three function nodes below sit inside a ModificationFunctionMapping element in the
		/// msl.
		/// </summary>
		public const string ModificationFunctionMappingNode = "ModificationFunctionMapping";
		public const string InsertFunctionNode = "InsertFunction";
		public const string UpdateFunctionNode = "UpdateFunction";
		public const string DeleteFunctionNode = "DeleteFunction";
		public const string ConditionNode = "Condition";
		public const string FunctionImportMappingNode = "FunctionImportMapping";
	}
}
