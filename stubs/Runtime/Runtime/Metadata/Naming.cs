// Stands in for the data-access runtime's naming support: naming settings and rules, the
// default naming strategy, identifier checks and English inflection.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Metadata
{
    public interface ITypeResolver
    {
        Type MetaColumnToClrType(MetaColumn column);

        IEnumerable<Type> GetTypesForColumn(MetaColumn column);
    }

    public class NamingRules
    {
        public string AddPrefix { get; set; }

        public string AddSuffix { get; set; }

        public string RemovePrefix { get; set; }

        public string RemoveSuffix { get; set; }

        public bool IsPrefixSuffixEnabled { get; set; }

        public PluralizationModes PluralizationMode { get; set; }

        public PluralizationModes PluralizationModeCollections { get; set; }

        public ReferenceNavigationMode NavigationReferenceMode { get; set; }

        public CollectionNavigationMode NavigationCollectionMode { get; set; }

        public bool ShouldApplyPropertyNamingRuleOnReference { get; set; }

        public bool CapitalLetterAsWordDelimiter { get; set; }

        public bool UnderscoreAsWordDelimiter { get; set; }

        public bool RemoveUnderscore { get; set; }

        public bool SchemaNameAsPrefix { get; set; }

        public CaseChangeModes CaseMode { get; set; }
    }

    public class ModelNamingSettings
    {
        public ModelNamingSettings()
        {
            this.ClassRules = new NamingRules();
            this.FieldRules = new NamingRules { AddPrefix = "_", IsPrefixSuffixEnabled = true };
            this.PropertyRules = new NamingRules();
            this.NavigationPropertyRules = new NamingRules();
        }

        public string ProjectLanguage { get; set; }

        public NamingRules ClassRules { get; set; }

        public NamingRules FieldRules { get; set; }

        public NamingRules PropertyRules { get; set; }

        public NamingRules NavigationPropertyRules { get; set; }

        public static ModelNamingSettings GetDefaultNamingSettings(string projectLanguage)
        {
            return new ModelNamingSettings { ProjectLanguage = projectLanguage };
        }

        public static void InitializeNamingSettingsForModelSettings(ModelNamingSettings settings)
        {
            ModelNamingSettings defaults = GetDefaultNamingSettings(settings.ProjectLanguage);
            settings.ClassRules = settings.ClassRules ?? defaults.ClassRules;
            settings.FieldRules = settings.FieldRules ?? defaults.FieldRules;
            settings.PropertyRules = settings.PropertyRules ?? defaults.PropertyRules;
            settings.NavigationPropertyRules = settings.NavigationPropertyRules ?? defaults.NavigationPropertyRules;
        }
    }

    public class MetaNameGenerator
    {
        public MetaNameGenerator()
        {
            this.RemoveCamelCase = true;
            this.ResolveReservedWords = true;
            this.RemoveLeadingUnderscores = true;
        }

        public NamingSourceStrategy SourceStrategy { get; set; }

        public bool RemoveCamelCase { get; set; }

        public bool ResolveReservedWords { get; set; }

        public bool RemoveLeadingUnderscores { get; set; }

        public bool NameCanStartWithUnderscore { get; set; }

        public bool WordBreak { get; set; }
    }

    public partial class DefaultNamingStrategy : INamingStrategy
    {
        public DefaultNamingStrategy(ModelNamingSettings namingSettings)
        {
            this.NamingSettings = namingSettings ?? new ModelNamingSettings();
            this.GenerateUniqueNames = true;
        }

        /// <summary>Whether derived field names get a number suffix when the owner already has the name.</summary>
        public bool GenerateUniqueNames { get; set; }

        public ModelNamingSettings NamingSettings { get; private set; }

        /// <summary>Strips the rules' prefix/suffix to remove, then adds the ones to add.</summary>
        public static string ApplyNamingRules(NamingRules rules, string name)
        {
            if (rules == null || string.IsNullOrEmpty(name))
            {
                return name;
            }
            if (!string.IsNullOrEmpty(rules.RemovePrefix) && name.StartsWith(rules.RemovePrefix, StringComparison.Ordinal))
            {
                name = name.Substring(rules.RemovePrefix.Length);
            }
            if (!string.IsNullOrEmpty(rules.RemoveSuffix) && name.EndsWith(rules.RemoveSuffix, StringComparison.Ordinal))
            {
                name = name.Substring(0, name.Length - rules.RemoveSuffix.Length);
            }
            if (rules.IsPrefixSuffixEnabled)
            {
                name = rules.AddPrefix + name + rules.AddSuffix;
            }
            return name;
        }

        /// <summary>The name itself if unused, else the name with the first free number appended.</summary>
        public static string SuggestNameWithANumberSuffix(string name, IEnumerable<string> existingNames)
        {
            HashSet<string> names = new HashSet<string>(existingNames ?? Enumerable.Empty<string>());
            if (!names.Contains(name))
            {
                return name;
            }
            int i = 1;
            while (names.Contains(name + i))
            {
                i++;
            }
            return name + i;
        }

        public string GetScalarFieldName(string propertyName, string prefix, MetaType ownerType)
        {
            string baseName = ApplyNamingRules(this.NamingSettings.FieldRules, prefix + Inflector.Camelize(propertyName));
            return ownerType == null || !this.GenerateUniqueNames ? baseName : SuggestNameWithANumberSuffix(baseName, ownerType.Members.Select(m => m.Name));
        }

        public string GetReferencePropertyName(string typeName)
        {
            return ApplyNamingRules(this.NamingSettings.NavigationPropertyRules, Inflector.Singularize(typeName));
        }

        public string GetReferencePropertyCollectionName(string typeName)
        {
            return ApplyNamingRules(this.NamingSettings.NavigationPropertyRules, Inflector.Pluralize(typeName));
        }

        /// <summary>The reference name from the other class or the foreign key property, per the navigation rules.</summary>
        public string GetReferencePropertyName(MetaPersistentType owner, MetaPersistentType target, MetaMember foreignKey)
        {
            NamingRules rules = this.NamingSettings.NavigationPropertyRules ?? new NamingRules();
            string name = rules.NavigationReferenceMode == ReferenceNavigationMode.ForeignKeyProperty && foreignKey != null ? foreignKey.Name : target.Name;
            return ApplyNamingRules(rules, Inflect(name, rules.PluralizationMode));
        }

        /// <summary>The collection name from the other class and/or the foreign key property, per the navigation rules.</summary>
        public string GetReferencePropertyCollectionName(MetaPersistentType owner, MetaPersistentType target, MetaMember foreignKey)
        {
            NamingRules rules = this.NamingSettings.NavigationPropertyRules ?? new NamingRules();
            string className = Inflect(target.Name, rules.PluralizationModeCollections);
            string fkName = foreignKey != null ? foreignKey.Name : string.Empty;
            string name = rules.NavigationCollectionMode == CollectionNavigationMode.Class_ForeignKeyProperty ? className + "_" + fkName
                : rules.NavigationCollectionMode == CollectionNavigationMode.ForeignKeyProperty_Class ? fkName + "_" + className : className;
            return ApplyNamingRules(rules, name);
        }

        private static string Inflect(string name, PluralizationModes mode)
        {
            return mode == PluralizationModes.Pluralize ? Inflector.Pluralize(name) : mode == PluralizationModes.Singularize ? Inflector.Singularize(name) : name;
        }

        public string GetAssociationName(MetaPersistentType source, MetaPersistentType target)
        {
            return source.Name + "_" + target.Name;
        }
    }

    public static class NamingStrategyUtilities
    {
        private const string VbLanguageGuid = "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}";

        public static bool IsVbLanguage(string language)
        {
            return !string.IsNullOrEmpty(language)
                && (string.Equals(language, VbLanguageGuid, StringComparison.OrdinalIgnoreCase)
                    || language.IndexOf("VB", StringComparison.OrdinalIgnoreCase) >= 0
                    || language.IndexOf("VisualBasic", StringComparison.OrdinalIgnoreCase) >= 0);
        }

        public static bool IsValidIdentifier(string identifier, string language)
        {
            return Inflector.IsValidIdentifier(identifier, language);
        }

        public static string CreateValidIdentifier(string identifier, string language)
        {
            return Inflector.CreateValidIdentifier(identifier, language);
        }

        public static bool IsInvalidNamespace(string @namespace, string language)
        {
            return string.IsNullOrEmpty(@namespace) || @namespace.Split('.').Any(part => !IsValidIdentifier(part, language));
        }

        /// <summary>The method name for a procedure: the last part of its full name as a valid identifier.</summary>
        public static string GetStoredProcedureName(string fullName, string language)
        {
            string name = fullName ?? string.Empty;
            int dot = name.LastIndexOf('.');
            if (dot >= 0)
            {
                name = name.Substring(dot + 1);
            }
            return CreateValidIdentifier(name.Trim('[', ']', '"', '`'), language);
        }
    }

    public static class Inflector
    {
        public static bool IsValidIdentifier(string identifier, string language)
        {
            if (string.IsNullOrEmpty(identifier))
            {
                return false;
            }
            using (CodeDomProvider provider = CodeDomProvider.CreateProvider(NamingStrategyUtilities.IsVbLanguage(language) ? "VisualBasic" : "CSharp"))
            {
                return provider.IsValidIdentifier(identifier);
            }
        }

        /// <summary>Replaces characters not allowed in identifiers by '_', prefixes a leading digit, and escapes keywords.</summary>
        public static string CreateValidIdentifier(string name, string language)
        {
            StringBuilder builder = new StringBuilder();
            foreach (char c in name ?? string.Empty)
            {
                builder.Append(char.IsLetterOrDigit(c) || c == '_' ? c : '_');
            }
            string result = builder.ToString();
            if (result.Length == 0 || char.IsDigit(result[0]))
            {
                result = "_" + result;
            }
            if (!IsValidIdentifier(result, language))
            {
                result = NamingStrategyUtilities.IsVbLanguage(language) ? "[" + result + "]" : "@" + result;
            }
            return result;
        }

        public static string CreateValidCSharpIdentifier(string name)
        {
            return CreateValidIdentifier(name, "CSharp");
        }

        public static string CreateValidVBIdentifier(string name)
        {
            return CreateValidIdentifier(name, "VisualBasic");
        }

        public static string Camelize(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }
            return char.ToLower(name[0], CultureInfo.InvariantCulture) + name.Substring(1);
        }

        public static string Pluralize(string word)
        {
            if (string.IsNullOrEmpty(word))
            {
                return word;
            }
            if (word.EndsWith("y", StringComparison.OrdinalIgnoreCase) && word.Length > 1 && "aeiou".IndexOf(char.ToLowerInvariant(word[word.Length - 2])) < 0)
            {
                return word.Substring(0, word.Length - 1) + "ies";
            }
            if (word.EndsWith("s", StringComparison.OrdinalIgnoreCase) || word.EndsWith("x", StringComparison.OrdinalIgnoreCase)
                || word.EndsWith("ch", StringComparison.OrdinalIgnoreCase) || word.EndsWith("sh", StringComparison.OrdinalIgnoreCase))
            {
                return word + "es";
            }
            return word + "s";
        }

        public static string Singularize(string word)
        {
            if (string.IsNullOrEmpty(word))
            {
                return word;
            }
            if (word.EndsWith("ies", StringComparison.OrdinalIgnoreCase) && word.Length > 3)
            {
                return word.Substring(0, word.Length - 3) + "y";
            }
            if (word.EndsWith("ses", StringComparison.OrdinalIgnoreCase) || word.EndsWith("xes", StringComparison.OrdinalIgnoreCase)
                || word.EndsWith("ches", StringComparison.OrdinalIgnoreCase) || word.EndsWith("shes", StringComparison.OrdinalIgnoreCase))
            {
                return word.Substring(0, word.Length - 2);
            }
            if (word.EndsWith("s", StringComparison.OrdinalIgnoreCase) && !word.EndsWith("ss", StringComparison.OrdinalIgnoreCase))
            {
                return word.Substring(0, word.Length - 1);
            }
            return word;
        }

        public static string RemoveSuffix(string text, string suffix)
        {
            return text != null && suffix != null && text.EndsWith(suffix, StringComparison.Ordinal) ? text.Substring(0, text.Length - suffix.Length) : text;
        }

        /// <summary>
        /// The product's install folder as the setup registers it (OPENACCESSINSTALLDIR, the
        /// native view first, then the 32-bit one), ending in a separator; empty when none is.
        /// </summary>
        public static string GetInstallDir()
        {
            string dir = null;
            foreach (string key in new[] { "SOFTWARE\\Telerik\\OpenAccess\\5.0", "SOFTWARE\\Wow6432Node\\Telerik\\OpenAccess\\5.0" })
            {
                using (Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key))
                {
                    dir = registryKey == null ? null : registryKey.GetValue("OPENACCESSINSTALLDIR") as string;
                }
                if (!string.IsNullOrEmpty(dir))
                {
                    return dir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? dir : dir + Path.DirectorySeparatorChar;
                }
            }
            return string.Empty;
        }
    }
}
