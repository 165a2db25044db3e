/*
 * Provides shared helpers for translators that turn persistence metadata into code elements:
 * argument checks, nullable-type handling, generic-type details, enum text and namespace
 * resolution. The namespace overloads chain together. A MetaType that is a MetaPersistentType is
 * resolved through its own container and namespace, which reaches the string overload. Any other
 * meta type returns its Namespace directly. Namespace resolution and ProjectLanguageStr both read
 * ProjectLanguage, so it should be set before these helpers are used.
 */
namespace Telerik.OpenAccess.CodeGeneration
{
#region Using

using System;
using System.Reflection;
using Telerik.Data.Dsl;
using Telerik.OpenAccess.Metadata;
#endregion

    public abstract class TranslatorBase: ITranslatorBase 
    {
        private string fieldProjectLanguageStr;

        public ProjectLanguage ProjectLanguage { get; set; }

        #region protected

        protected void EnsureNotNull(object parameter, string parameterName )
        {
            if (parameter == null )
            {
                throw new ArgumentNullException(parameterName) ;
            }
        }

        /// <summary>
        /// Computed from ProjectLanguage on the first read while the cached value is null or blank,
        /// then reused on later reads.
        /// </summary>
        internal string ProjectLanguageStr
        {
            get {
                if ( string.IsNullOrWhiteSpace(fieldProjectLanguageStr) )
		        {
                    fieldProjectLanguageStr = this.ProjectLanguage.ToString();
		        }
                return fieldProjectLanguageStr;
            }

        }

        /// <summary>
        /// True only for a constructed Nullable&lt;T&gt;: int? gives true, while int and
        /// List&lt;int&gt; give false.
        /// </summary>
        protected bool IsNullableType(Type theType)
        {
            Type type;

            type = typeof(Nullable<> );
            return theType.IsGenericType && theType.GetGenericTypeDefinition().Equals(type);
        }

        /// <summary>
        /// Wraps value types in Nullable&lt;T&gt;: int gives int?, int? is returned as it is, and
        /// reference types such as string come back unchanged.
        /// </summary>
        protected Type GetNullableType(Type type)
        {
            Type nullableType;

            if (IsNullableType(type))
            {
                return type;
            }

            if (type.IsValueType)
            {
                nullableType = typeof(Nullable<> ).MakeGenericType(new[] { type });
                return nullableType;
            }
            else
            {
                return type;
            }
        }

        protected string GetNamespaceName(MetadataContainer metadataContainer, MetaType persistentType)
        {
            EnsureNotNull(metadataContainer, "metadataContainer");
            EnsureNotNull(persistentType, "persistentType");

            return GetNamespaceName(metadataContainer, persistentType.Namespace);

        }
        protected string GetNamespaceName(MetaType metaType)
        {
                EnsureNotNull(metaType, "metaType");
                MetaPersistentType persistentType = metaType as MetaPersistentType;
                if (persistentType != null)
                {
                    return GetNamespaceName(persistentType.MetaDataContainer, persistentType);

                }
                else
                {
                    return metaType.Namespace;
                }
        }

        /// <summary>
        /// An empty namespace first falls back to the container's DefaultNamespace, then the
        /// language rule below is applied.
        /// </summary>
        protected string GetNamespaceName(MetadataContainer container, string @namespace)
        {
            EnsureNotNull(container, "container");

            if (string.IsNullOrEmpty(@namespace))
            {
                @namespace = container.DefaultNamespace;
            }

            // For Visual Basic the root namespace is prefixed: root App with namespace Model gives
            // App.Model. A namespace equal to the root, or an empty root, leaves the namespace
            // unchanged, and an empty namespace yields the root alone. Other languages get the
            // namespace as is.
            if ((this.ProjectLanguage == ProjectLanguage.VisualBasic))
            {
			    // vb.net puts the container root namespace before the meta type namespace
			    string rootNamespace = container.RootNamespace;
			    if (!string.IsNullOrEmpty(rootNamespace))
                {
                    if (!string.IsNullOrEmpty(@namespace))
                    {
                        if (rootNamespace != @namespace)
                        {
				            return string.Concat(rootNamespace,'.',@namespace);
                        }
                    }
                    else
                    {
                        return rootNamespace;
                    }
                }
            }
            return @namespace;
        }

        protected void SetGenericProperties(CodeTypeElement codeProperty, Type type, bool nullable)
        {
            EnsureNotNull(codeProperty, "codeProperty");
            EnsureNotNull(type, "type");

            // Only generic types fill in these details, so the nullable flag is recorded only for
            // them and non-generic types leave the element untouched.
            if (type.IsGenericType)
            {
                codeProperty.IsGeneric = true;
                codeProperty.UnderlyingGenericType = type.GetGenericTypeDefinition();
                codeProperty.IsNullable = nullable;
                codeProperty.GenericArguments = type.GetGenericArguments();
            }
        }

        /// <summary>
        /// Produces TypeName.MemberName, for example "ProjectLanguage.VisualBasic" for that value
        /// of the ProjectLanguage enum.
        /// </summary>
        protected static string GetEnumStringRepresentation<T>(object enumValue)
        {
            Type enumType;
            string enumName;

            enumType = typeof(T);
            enumName = Enum.GetName(enumType, enumValue);
            enumName = enumType.Name + "." + enumName;
            return enumName;
	}
        #endregion
    }
}
