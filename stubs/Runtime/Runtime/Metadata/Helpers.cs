// Stands in for the data-access runtime's metadata helpers: list helpers, default type mappings,
// the naming-settings attribute of fluent models and the keys of validation data.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.OpenAccess.Metadata
{
    public static class EnumerableHelper
    {
        public static T FirstOrDefault<T>(IEnumerable<T> items, Func<T, bool> predicate)
        {
            return items == null ? default(T) : items.FirstOrDefault(predicate);
        }

        public static IList<T> FindAll<T>(IEnumerable<T> items, Func<T, bool> predicate)
        {
            return items.Where(predicate).ToList();
        }

        public static void AddRange<T>(ICollection<T> target, IEnumerable<T> items)
        {
            foreach (T item in items.ToList())
            {
                target.Add(item);
            }
        }

        public static int RemoveAll<T>(ICollection<T> target, Func<T, bool> predicate)
        {
            List<T> remove = target.Where(predicate).ToList();
            remove.ForEach(i => target.Remove(i));
            return remove.Count;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class NamingSettingsAttribute : Attribute
    {
        public bool RemoveCamelCase { get; set; }

        public bool RemoveLeadingUnderscores { get; set; }

        public bool ResolveReservedWords { get; set; }

        public NamingSourceStrategy SourceStrategy { get; set; }

        public bool WordBreak { get; set; }

        public bool UseDelimitedSQL { get; set; }
    }

    public static class ValidationDataKeys
    {
        public const string BackendSettings = "BackendSettings";
        public const string ClrTypes = "ClrTypes";
        public const string DefaultMappingHelper = "DefaultMappingHelper";
        public const string ModelChangedAction = "ModelChangedAction";
        public const string NamingStrategy = "NamingStrategy";
        public const string ProjectLanguage = "ProjectLanguage";
        public const string SqlTypes = "SqlTypes";
        public const string TypeResolver = "TypeResolver";
    }

    public static class ModelStringHelper
    {
        /// <summary>Splits a type name at its last dot; a collection type "IList&lt;T&gt;" is split for its item type T.</summary>
        public static void SplitFullNameToNameAndNamespace(string typeName, out string fullName, out string @namespace, out string name)
        {
            fullName = typeName;
            int open = typeName == null ? -1 : typeName.IndexOf('<');
            if (open >= 0 && typeName.EndsWith(">", StringComparison.Ordinal))
            {
                fullName = typeName.Substring(open + 1, typeName.Length - open - 2).Trim();
            }
            int dot = fullName == null ? -1 : fullName.LastIndexOf('.');
            name = dot < 0 ? fullName : fullName.Substring(dot + 1);
            @namespace = dot < 0 ? string.Empty : fullName.Substring(0, dot);
        }
    }
}

namespace Telerik.OpenAccess.Metadata.Relational
{
    /// <summary>One row of a type mapping: CLR type name, ADO type and SQL type.</summary>
    public class DefaultTypeMapping
    {
        public string ClrType { get; set; }

        public OpenAccessType AdoType { get; set; }

        public string SqlType { get; set; }
    }

    /// <summary>The default mapping of a model: ADO and CLR type maps and SQL options.</summary>
    public class DefaultMapping
    {
        private readonly List<DefaultTypeMapping> adoMap = new List<DefaultTypeMapping>();
        private readonly List<DefaultTypeMapping> clrMap = new List<DefaultTypeMapping>();

        public bool UseDelimitedSQL { get; set; }

        public bool NullForeignKey { get; set; }

        public IList<DefaultTypeMapping> AdoMap
        {
            get { return this.adoMap; }
        }

        public IList<DefaultTypeMapping> ClrMap
        {
            get { return this.clrMap; }
        }

        /// <summary>The backend's own default mapping that this one overrides.</summary>
        public DefaultMapping Default { get; set; }
    }
}

namespace Telerik.OpenAccess.Helpers
{
    public static class EnumerationHelper
    {
        /// <summary>The enum value named (or numbered) by the value's text, or the default when it names none.</summary>
        public static T GetEnumValue<T>(object value, T defaultValue)
        {
            return GetEnumValue<T>(value, defaultValue, true);
        }

        public static T GetEnumValue<T>(object value, T defaultValue, bool ignoreCase)
        {
            if (value is T)
            {
                return (T)value;
            }
            if (value == null || !typeof(T).IsEnum)
            {
                return defaultValue;
            }
            try
            {
                object result = Enum.Parse(typeof(T), value.ToString(), ignoreCase);
                return Enum.IsDefined(typeof(T), result) ? (T)result : defaultValue;
            }
            catch (ArgumentException)
            {
                return defaultValue;
            }
        }

        public static bool IsEnumValueDefined(Type enumType, string value)
        {
            return !string.IsNullOrEmpty(value) && Enum.GetNames(enumType).Any(n => string.Equals(n, value, StringComparison.OrdinalIgnoreCase));
        }
    }
}

namespace Telerik.OpenAccess
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class PersistentAttribute : Attribute
    {
        public string IdentityField { get; set; }

        public string VersionField { get; set; }

        public Type Identity { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ItemTypeAttribute : Attribute
    {
        public ItemTypeAttribute()
        {
        }

        public ItemTypeAttribute(Type itemType)
        {
            this.ItemType = itemType;
        }

        public Type ItemType { get; set; }

        public Type KeyType { get; set; }

        public Type ValueType { get; set; }
    }
}
