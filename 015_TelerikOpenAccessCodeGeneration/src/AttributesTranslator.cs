/*
 * Builds descriptions of attributes (CodeAttribute objects) for generated code from model
 * metadata: stored procedures, their parameters, persistent types, members and the context class.
 * Attributes come from two sources. CLR attribute instances kept in a CodeGenDataAttribute
 * metadata property are read by reflection, one property at a time, into constructor or named
 * parameters. MetaCustomAttribute entries on ICustomAttributable items are copied as they stand.
 * For primitive properties it also adds DataType, StringLength, Required and Key data annotations
 * derived from the mapped column. The shared avoidable-defaults table decides which reflected
 * parameters are left out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Telerik.OpenAccess.Data.Common;
using Telerik.OpenAccess.Metadata;
using System.Data;
using Telerik.OpenAccess.OAstorePlatform.ProviderFacet;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess;
using Telerik.OpenAccess.CodeGeneration;
using Telerik.Data.Dsl.Core;
using Telerik.OpenAccess.ProfiledAdoProviderAdapters;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// Translator class.
    /// </summary>
    public class AttributesTranslator : TranslatorBase, IAttributesTranslator
    {
        /// <summary>
        /// Maps an attribute property name to the text of its default value; a reflected parameter
        /// whose name and text both match is omitted. Length and Scale are compared with
        /// "-2147483648". DataAccessKind is compared with the "TypeName.Member" form built for enum
        /// values, so ReadWrite is dropped. Matching uses the property name alone, so this applies
        /// to any attribute type that has such a property.
        /// </summary>
        private Dictionary<string, string> attributePropertiesThatCanBeAvoided = 
            new Dictionary<string, string>() {
                {"Length", int.MinValue.ToString()},
                {"Scale", int.MinValue.ToString()},
                {"DataAccessKind", "DataAccessKind.ReadWrite"}
            };

        /// <summary>
        /// Cached for the exact type comparison in StringifyValue; subclasses are not possible for
        /// string, so equality suffices.
        /// </summary>
        private Type stringType = typeof (string);

        private const string DataAnnotationNamespace = "System.ComponentModel.DataAnnotations";

        #region IAttributesTranslator

        /// <summary>
        /// Gets additional attributes for stored procedure.
        /// </summary>
        /// <param name="storedProcedure">Stored procedure</param>
        /// <returns>Code attributes.</returns>
        public virtual IEnumerable<CodeAttribute> GetCustomAttributes(MetaStoredProcedure storedProcedure)
        {
            // All four GetCustomAttributes overloads forward to GetAttributes. Because that method
            // is an iterator, its null check runs only when the result is first enumerated, not at
            // the call.
            return GetAttributes(storedProcedure);
        }

        /// <summary>
        /// Gets additional attributes for stored procedure parameter.
        /// </summary>
        /// <param name="storedProcedureParameter">Stored procedure</param>
        /// <returns>Code attributes</returns>
        public virtual IEnumerable<CodeAttribute> GetCustomAttributes(MetaStoredProcedureParameter storedProcedureParameter)
        {
            return GetAttributes(storedProcedureParameter);
        }

        /// <summary>
        /// Gets additional attributes for domain class.
        /// </summary>
        /// <param name="domainClass">Domain class</param>
        /// <returns>Code attributes</returns>
        public virtual IEnumerable<CodeAttribute> GetCustomAttributes(MetaPersistentType domainClass)
        {
            return GetAttributes(domainClass);
        }

        /// <summary>
        /// Gets additional attributes for domain class property.
        /// </summary>
        /// <param name="domainClassProperty">domain class property</param>
        /// <returns>Code attributes</returns>
        public virtual IEnumerable<CodeAttribute> GetCustomAttributes(MetaMember domainClassProperty)
        {
            return GetAttributes(domainClassProperty);
        }

        /// <summary>
        /// Gets additional attributes for context.
        /// </summary>
        /// <param name="container">MetadataContainer</param>
        /// <param name="modelSettings">Current model settings</param>
        /// <returns>Code attributes</returns>
        public virtual IEnumerable<CodeAttribute> GetContextAttributes(MetadataContainer container, Telerik.Data.Dsl.ModelSettings modelSettings)
        {
            // Only fluent API mapping gets the naming-settings attribute; any other mapping type
            // yields an empty sequence. As an iterator, modelSettings is not read until
            // enumeration.
            if (modelSettings.CodeGenerationSettings.MappingDefinitionType == MappingDefinitionType.FluentAPI)
                yield return this.ConvertClrAttributeToCodeAttribute(GetNamingSettingsAttribute(container));
        }

        private static NamingSettingsAttribute GetNamingSettingsAttribute(MetadataContainer container)
        {
            // Copies the name generator options and the default mapping's UseDelimitedSQL flag
            // into a CLR attribute instance. ConvertClrAttributeToCodeAttribute then reflects it,
            // so false booleans and zero-valued enums drop out of the generated attribute.
            return new NamingSettingsAttribute
            {
                RemoveCamelCase = container.NameGenerator.RemoveCamelCase,
                RemoveLeadingUnderscores = container.NameGenerator.RemoveLeadingUnderscores,
                ResolveReservedWords = container.NameGenerator.ResolveReservedWords,
                SourceStrategy = container.NameGenerator.SourceStrategy,
                WordBreak = container.NameGenerator.WordBreak,
                UseDelimitedSQL = container.DefaultMapping.UseDelimitedSQL
            };
        }

        /// <summary>
        /// Sets additional data annotation attributes for primitive property.
        /// </summary>
        /// <param name="primitiveMember">Domain class primitive property</param>
        /// <param name="codeProperty">Code generated for this primitive property</param>
        public virtual void SetDataAnnotationAttributes(MetaPrimitiveMember primitiveMember, CodeProperty codeProperty)
        {  
            EnsureNotNull(primitiveMember, "primitiveMember");
            EnsureNotNull(codeProperty, "codeProperty");
            // Both flags default to false, so a member without a column still gets Required but
            // never Key.
            var isNullable = false;
            var isKey = false;
            var column = primitiveMember.Column;
            if (column != null)
            {
                isKey = column.IsPrimaryKey; 
                // A null IsNullable counts as not nullable, which leads to a Required attribute
                // further down.
                isNullable = column.IsNullable ?? false;
                if (column.AdoType != null)
                { 
                    // Converts the ADO type to OpenAccessType through its integer value, so the
                    // two enums must share numeric values.
                    var type = (OpenAccessType)(int)primitiveMember.Column.AdoType;
                    // The DataType attribute is decided before the string check and applies to any
                    // column type that ToDataTypeString maps, for example DateTime or Money.
                    SetDataTypeDataAnnotationAttribute(codeProperty, type);
                    // StringLength is only considered for string, binary and character column
                    // kinds, and not when the generated property is a char. A String column of
                    // length 50 mapped to a string property yields StringLength(50).
                    if (IsStringType(type, codeProperty))
                    {
                        // A null or zero length means no known limit, so no StringLength attribute
                        // is written.
                        if (column.Length != null && column.Length != 0)
                        {
                            this.SetStringLengthDataAnnotationAttribute(codeProperty, (int)column.Length);
                        }
                    }
                }
            }
            // Required and Key are independent; a non-nullable primary key column gets both.
            if (!isNullable)
            {
                  this.SetRequiredDataAnnotationAttribute(codeProperty);
            }
            if (isKey)
            {
                this.SetKeyDataAnnotationAttribute(codeProperty);
            } 
        }

        /// <summary>
        /// Sets additional data annotation attributes for navigation property.
        /// </summary>
        /// <param name="navigationMember">Domain class navigation property</param>
        /// <param name="codeProperty">Code generated for this navigation property</param>
        public virtual void SetDataAnnotationAttributes(MetaNavigationMember navigationMember, CodeProperty codeProperty)
        {

        }
        #endregion

        #region methods that write attributes

        /// <summary>
        /// The constructor parameter is named after the attribute itself and carries the length as
        /// plain text, for example "50".
        /// </summary>
        protected virtual void SetStringLengthDataAnnotationAttribute(CodeProperty codeProperty, int length)
        {
            string attrName = "System.ComponentModel.DataAnnotations.StringLength";
            CodeConstructorParameter parameter = new CodeConstructorParameter(attrName, length.ToString());
            CodeAttribute attr = new CodeAttribute(new CodeParameter[] { parameter }) { Name = attrName };
            codeProperty.AddAttribute(attr);
        }

        /// <summary>
        /// Adds a parameterless Required attribute; nothing checks whether the property already has
        /// one.
        /// </summary>
        protected virtual void SetRequiredDataAnnotationAttribute(CodeProperty codeProperty)
        {
            CodeAttribute attr = new CodeAttribute { Name = "System.ComponentModel.DataAnnotations.Required" };
            codeProperty.AddAttribute(attr);
        }

        protected virtual void SetKeyDataAnnotationAttribute(CodeProperty codeProperty)
        {
            CodeAttribute attr = new CodeAttribute { Name = "System.ComponentModel.DataAnnotations.Key" };
            codeProperty.AddAttribute(attr);
        }


        /// <summary>
        /// Writes the attribute only when ToDataTypeString finds a mapping. A null result, as for
        /// DateTimeOffset properties or unmapped types, adds nothing.
        /// </summary>
        protected virtual void SetDataTypeDataAnnotationAttribute(CodeProperty codeProperty, OpenAccessType type)
        {
            string dataType = ToDataTypeString(codeProperty, type);
            if (!String.IsNullOrEmpty(dataType))
            {
                string attrName = "System.ComponentModel.DataAnnotations.DataType";
                CodeConstructorParameter parameter = new CodeConstructorParameter(attrName, dataType);
                CodeAttribute attr = new CodeAttribute(new CodeParameter[] { parameter }) { Name = attrName };
                codeProperty.AddAttribute(attr);
            }
        }


        #endregion

        #region private helper methods

        private IEnumerable<CodeAttribute> GetAttributes(MetaItem metaItem)
        {
            // The argument check is deferred until enumeration because this method is an iterator.
            EnsureNotNull(metaItem, "metaItem");
            CodeGenDataAttribute metaItemAttributeWithClrAttributes = null;
            // Only the first CodeGenDataAttribute among the metadata properties is used; any later
            // ones are ignored.
            foreach (var att in metaItem.MetaDataProperties)
            {
                if (att is CodeGenDataAttribute)
                {
                    metaItemAttributeWithClrAttributes = (CodeGenDataAttribute)att;
                    break;
                }
            }
            if (metaItemAttributeWithClrAttributes != null)
            {
                // A Value that is not a List<System.Attribute> is treated as having no CLR
                // attributes.
                var clrAttributes = metaItemAttributeWithClrAttributes.Value as List<System.Attribute>;
                if (clrAttributes != null && clrAttributes.Count > 0)
                {
                    foreach (var clrAttribute in clrAttributes)
                    {
                        var codeAttributeFromClrAttribute = this.ConvertClrAttributeToCodeAttribute(clrAttribute);
                        yield return codeAttributeFromClrAttribute;
                    }
                }
            }
            // Custom attributes are yielded after the CLR-derived ones, so output order is CLR
            // attributes first, then custom attributes in their stored order.
            if (metaItem is ICustomAttributable)
            {
                var customAttributable = metaItem as ICustomAttributable;
                var codeAttributes = this.ConvertMetaAttributeToCodeAttribute(customAttributable.CustomAttributes);
                foreach (var codeAttribute in codeAttributes)
                {
                    yield return codeAttribute;
                }
            }
        }

        /// <summary>
        /// Each metadata attribute becomes one CodeAttribute, and its parameters keep their
        /// original order. IsConstructorParameter decides whether a parameter is positional or
        /// named.
        /// </summary>
        private IEnumerable<CodeAttribute> ConvertMetaAttributeToCodeAttribute(IEnumerable<MetaCustomAttribute> customAttributes)
        {
            foreach (var metaAttribute in customAttributes)
            {
                var codeParameters = new List<CodeParameter>();
                foreach (var parameter in metaAttribute.Parameters)
                {
                    if (parameter.IsConstructorParameter)
                    {
                        CodeConstructorParameter cp =
                            new CodeConstructorParameter(parameter.Name, parameter.Value);
                        codeParameters.Add(cp);
                    }
                    else
                    {
                        var cp = new CodeParameter(parameter.Name, parameter.Value);
                        codeParameters.Add(cp);
                    }
                }
                var codeAttribute = new CodeAttribute(codeParameters.ToArray());
                // Qualifies the name when a namespace exists. Namespace "A.B" with Name "C" gives
                // "A.B.C", while an empty namespace leaves "C".
                codeAttribute.Name = String.IsNullOrEmpty(metaAttribute.Namespace) ?
                    metaAttribute.Name :
                    String.Format("{0}.{1}", metaAttribute.Namespace, metaAttribute.Name);
                // ImportNamespace is set even when the namespace is null or empty.
                codeAttribute.ImportNamespace = metaAttribute.Namespace;
                yield return codeAttribute;
            }
        }

        private string ToDataTypeString(CodeProperty codeProperty, OpenAccessType type)
        {
            //You cannot use DataAnnotations with DateTimeOffset unless you create UI metadata manually
            if (codeProperty.IsGeneric)
            {
                // For a nullable generic property, the first generic argument is checked for
                // DateTimeOffset. A generic property that is not nullable skips this check and
                // goes straight to the switch.
                if (codeProperty.IsNullable && codeProperty.GenericArguments != null && codeProperty.GenericArguments.Any())
                {
                    var clrType = codeProperty.GenericArguments.First();
                    if (clrType == typeof(DateTimeOffset))
                    { 
                        return null;
                    }
                }
            }
            else if (codeProperty.ClrType != null && codeProperty.ClrType == typeof(DateTimeOffset))
            {
                return null;
            }
            // Only four column types map to a DataType member; every other type returns null and
            // yields no DataType attribute.
            switch (type)
            { 
                case OpenAccessType.Date: return "System.ComponentModel.DataAnnotations.DataType.Date";
                case OpenAccessType.DateTime: return "System.ComponentModel.DataAnnotations.DataType.DateTime";
                case OpenAccessType.Time: return "System.ComponentModel.DataAnnotations.DataType.Time";
                case OpenAccessType.Money: return "System.ComponentModel.DataAnnotations.DataType.Currency";
            }
            return null;
        }

        /// <summary>
        /// Reads every public property of the attribute's runtime type through reflection.
        /// Properties that convert to null, such as defaults, false booleans, zero enums and null
        /// values, are left out.
        /// </summary>
        private CodeAttribute ConvertClrAttributeToCodeAttribute(System.Attribute customAttribute)
        {
            List<CodeParameter> codeParameters = new List<CodeParameter>();
            var type = customAttribute.GetType();
            var properties = type.GetProperties();
            foreach (var property in properties)
            {
                CodeParameter codeParameter = this.ConvertAttributePropertyToCodeParameter(customAttribute, property);
                if (codeParameter != null)
                {
                    codeParameters.Add(codeParameter);
                }
            }
            var codeAttribute = new CodeAttribute(codeParameters.ToArray());
            string name = type.Name;
            // Only the short name is written; the namespace travels separately as ImportNamespace.
            codeAttribute.ImportNamespace = type.Namespace;
            // Strips the 9-character "Attribute" suffix, so NamingSettingsAttribute becomes
            // "NamingSettings".
            if (name.EndsWith("Attribute"))
            {
                name = name.Substring(0, name.Length - 9);
            }
            // In Visual Basic, the bare name Function is qualified as
            // "Telerik.OpenAccess.Function".
            if (this.ProjectLanguage == ProjectLanguage.VisualBasic && name == "Function")
            {
                name = "Telerik.OpenAccess." + name;
            }
            codeAttribute.Name = name;
            return codeAttribute;
        }


        private CodeParameter ConvertAttributePropertyToCodeParameter(System.Attribute customAttribute, PropertyInfo property)
        {
            // Skips properties declared on System.Attribute itself, so base members such as TypeId
            // never become parameters.
            if (property.DeclaringType == typeof(System.Attribute))
            {
                return null;
            }
            var name = property.Name;
            var type = property.PropertyType;
            var typeName = type.FullName;
            string value = null;
            var val = property.GetValue(customAttribute, null);
            if (val != null)
            {
                if (type.IsEnum)
                {
                    // An enum whose integer value is zero is treated as the default and omitted.
                    // Any other value is written as the enum type name, a dot and the value's
                    // ToString text, such as "E.Member".
                    int eValue = (int)val;
                    if (eValue.Equals(0))
                    {
                        return null;
                    }
                    value = type.Name + '.' + val.ToString();
                }
                else if (val is bool)
                {
                  // Only true is written, in lowercase as "true"; false becomes null and the
                  // parameter is dropped.
                  value = (bool)val ? val.ToString().ToLower() : null;
                }
                else if (val is Type)
                {
                    // Type values become a typeof or GetType expression with the full type name,
                    // depending on the project language.
                    var typeofName = ProjectLanguage == ProjectLanguage.VisualBasic ? "GetType(" : "typeof(";
                    value = typeofName + ((Type)val).FullName + ")";
                }
                else
                {
                    value = val.ToString();
                }
                // Empty text and values matching the avoidable-defaults table are dropped before
                // quoting. The comparison therefore uses the unquoted text.
                if (!string.IsNullOrEmpty(value) && !this.CanBeAvoided(name, value))
                {
                    value = StringifyValue(value, type);
                    // A property marked with ConstructorArgumentAttribute becomes a positional
                    // parameter; all others become named parameters. Both carry the property
                    // type's full name.
                    if (IsConstructorArgument(property))
                    {
                        return new CodeConstructorParameter(name, value, typeName);
                    }
                    return new CodeParameter(name, value, typeName);
                }
            }
            return null;
        }       

        /// <summary>
        /// Wraps the text in double quotes only when the declared property type is exactly string.
        /// For example, abc becomes "abc" with quotes, while numbers and enum text stay bare.
        /// </summary>
        private string StringifyValue(string value, Type propertyType)
        {
            if (propertyType == this.stringType)
            {
                return string.Format("\"{0}\"", value);
            }
            return value;
        }

        private bool IsConstructorArgument(PropertyInfo property)
        {
            // Looks only at attributes declared directly on the property, because the inherit
            // argument is false.
            var attributes = property.GetCustomAttributes(typeof(ConstructorArgumentAttribute), false);
            return attributes.Length > 0;
        }

        private bool CanBeAvoided(string name, string value)
        {
            // Both name and value must match exactly, with case-sensitive string comparison.
            if (this.attributePropertiesThatCanBeAvoided.ContainsKey(name) && this.attributePropertiesThatCanBeAvoided[name] == value)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true for string, binary and character column types. When a property is given, a
        /// char CLR type, or a nullable char as the first generic argument, turns the result to
        /// false.
        /// </summary>
        protected bool IsStringType(OpenAccessType type, CodeProperty property)
        {
            bool res;
            switch (type)
            {
                case OpenAccessType.String:
                case OpenAccessType.WString:
                case OpenAccessType.Binary:
                case OpenAccessType.ALString:
                case OpenAccessType.ALBinary:
                case OpenAccessType.Wchar:
                    res = true;
                    break;
                default:
                    res = type == OpenAccessType.Char;   
                break;
            }
            if (property != null)
            {
                // A nullable generic property with no generic arguments falls through and returns
                // the column-based result unchanged. A generic property that is not nullable is
                // judged by its ClrType in the else branch.
                if (property.IsGeneric && property.IsNullable)
                {
                    var clrType = property.GenericArguments.FirstOrDefault();
                    if (clrType != null)
                    { 
                        return res && clrType != typeof(char);
                    }
                }
                else
                {
                    return res && property.ClrType != typeof(char);
                }
            }
            return res;
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Gets the attributes that should be added on a persistent type.
        /// </summary>
        /// <param name="persistentType">Persistent type</param>
        /// <returns>List of attributes</returns>
        public IEnumerable<CodeAttribute> GetSerializableAttributes(MetaPersistentType persistentType)
        {
            // Returns a new single-element list holding a System.Serializable attribute on every
            // call; persistentType is not read.
            var serializableAttribute = new CodeAttribute();
            serializableAttribute.Name = "System.Serializable";
            var attributes = new List<CodeAttribute> { serializableAttribute };
            return attributes;
        }
        #endregion
    }
}
