using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Telerik.OpenAccess.Common.UI.ViewModels.CustomAttributesDialog
{
    /// <summary>
    /// Serializable object that holds attribute name and attribute full name.
    /// </summary>
    [Serializable]
    public class AttributeInformation
    {
        #region Public Properties

        /// <summary>
        /// Gets the attribute name.
        /// </summary>
        /// <value>The attribute name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets the attribute namespace.
        /// </summary>
        /// <value>The attribute namespace.</value>
        public string Namespace { get; set; }

        /// <summary>
        /// Gets the attribute full name (namespace + name).
        /// </summary>
        /// <value>The attribute full name.</value>
        public string FullName
        {
            get
            {
                // A null or empty Namespace still yields a leading dot, e.g. ".MyAttribute"; the
                // format matches the key built in GetAttributesInformation.
                return string.Format("{0}.{1}", Namespace, Name);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this attribute can be placed more than once on the same element.
        /// </summary>
        /// <value><c>true</c> if [allow multiple]; otherwise, <c>false</c>.</value>
        public bool AllowMultiple { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether this attribute is inherited.
        /// </summary>
        /// <value><c>true</c> if inherited; otherwise, <c>false</c>.</value>
        public bool Inherited { get; set; }


        /// <summary>
        ///  Gets or sets a value indicating whether this instance is attribute targeted at a class.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is attribute targeted at class, <c>false</c>.    
        /// </value>
        public bool IsAttributeTargetClass { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance is attribute targeted at a property.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is attribute targeted at properties, <c>false</c>.    
        /// </value>
        public bool IsAttributeTargetProperty { get; set; }

        #endregion Public Properties
    }


    /// <summary>
    /// Class that holds attribute informations and goes through all registered assemblies.
    /// </summary>
    internal class SeparateAppDomainAttributesProxy : AssemblyLoaderProxy
    {
        #region Fields

        /// <summary>
        /// Collection that holds the attributes and their namespaces information.
        /// </summary>
        private IDictionary<string, IList<string>> attributesNameAndNamespaces;

        /// <summary>
        /// Collection that holds the attributes informations (their namespace, name, etc.)
        /// </summary>
        private IDictionary<string, IList<AttributeInformation>> attributesInformations;

        /// <summary>
        /// Collection that holds the assemblies to inspect.
        /// </summary>
        private IList<Assembly> loadedAssemblies;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets the loaded assemblies (as default - this are the assemblies loaded in the current project).
        /// </summary>
        /// <value>The loaded assemblies.</value>
        internal IList<Assembly> LoadedAssemblies
        {
            get
            {
                // The list is built once and cached, so assemblies loaded after the first read are
                // never scanned.
                if (this.loadedAssemblies == null)
                {
                    // Refactored to support mscorlib (many names are missing as they already implemented in system base types)
                    this.loadedAssemblies = AppDomain.CurrentDomain.ReflectionOnlyGetAssemblies().ToList();

                    // mscorlib is added from the normal load context because it does not appear
                    // among the reflection-only assemblies; First throws if no loaded assembly
                    // name starts with "mscorlib".
                    Assembly mscorlib = AppDomain.CurrentDomain.GetAssemblies().First(x => x.FullName.StartsWith("mscorlib"));

                    this.loadedAssemblies.Add(mscorlib);
                }
                
                return this.loadedAssemblies;
            }
        }

/// <summary>
/// Maps each simple attribute name to every namespace that declares it, so a name defined in two
/// namespaces gets a list of two. The result is cached after the first call.
/// </summary>
public IDictionary<string, IList<string>> GetAttributesNamesAndNamespaces()
        {
            if (this.attributesNameAndNamespaces == null)
            {
                IDictionary<string, IList<string>> customAttributesNameAndNamespace =
                    new Dictionary<string, IList<string>>();

                foreach (var loadedAssembly in this.LoadedAssemblies)
                {
                    var attributeTypes = this.GetAttributeTypes(loadedAssembly);
                    foreach (var attributeType in attributeTypes)
                    {
                        var namespaceForAttribute = GetNamespace(attributeType);
                        // Repeated names append to the existing list instead of throwing on Add;
                        // the same namespace can appear twice if two assemblies declare the same
                        // full name.
                        if (!customAttributesNameAndNamespace.ContainsKey(attributeType.Name))
                        {
                            customAttributesNameAndNamespace.Add(attributeType.Name, new List<string>() { namespaceForAttribute });
                        }
                        else
                        {
                            customAttributesNameAndNamespace[attributeType.Name].Add(namespaceForAttribute);
                        }
                    }
                }

                this.attributesNameAndNamespaces = customAttributesNameAndNamespace;
            }

            return this.attributesNameAndNamespaces;
        }
        
        
        #endregion Properties

        #region Methods


        /// <summary>
        /// Gets the attributes information.
        /// </summary>
        /// <returns>The attribute informations.</returns>
        public IDictionary<string, IList<AttributeInformation>> GetAttributesInformation()
        {
            if (this.attributesInformations == null)
            {
                IDictionary<string, IList<AttributeInformation>> customAttributesInformations =
                    new Dictionary<string, IList<AttributeInformation>>();

                foreach (var loadedAssembly in this.LoadedAssemblies)
                {
                    var attributeTypes = this.GetAttributeTypes(loadedAssembly);
                    foreach (var attributeType in attributeTypes)
                    {
                        var namespaceForAttribute = GetNamespace(attributeType);
                        // The key is namespace plus name, so identical full names from different
                        // assemblies share one list with several entries.
                        var key = string.Format("{0}.{1}", namespaceForAttribute, attributeType.Name);
                        var attributeInformation = new AttributeInformation();
                        attributeInformation.Namespace = namespaceForAttribute;
                        attributeInformation.Name = attributeType.Name;
                        // Options are filled before the entry is stored, so every stored entry
                        // already carries its usage flags.
                        this.PopulateAttributeOptions(attributeType, attributeInformation);

                        if (!customAttributesInformations.ContainsKey(key))
                        {
                            var newAttributesCollection = new List<AttributeInformation>();
                            newAttributesCollection.Add(attributeInformation);
                            customAttributesInformations.Add(key, newAttributesCollection);
                        }
                        else
                        {
                            customAttributesInformations[key].Add(attributeInformation);
                        }
                    }
                }

                this.attributesInformations = customAttributesInformations;
            }

            return this.attributesInformations;
        }

        /// <summary>
        /// Populates the attribute options.
        /// </summary>
        /// <param name="attributeType">Type of the attribute.</param>
        /// <param name="attributeInformation">The attribute information.</param>
        private void PopulateAttributeOptions(Type attributeType, AttributeInformation attributeInformation)
        {
            var listCustomAttributes = attributeType.GetCustomAttributesData();
            // AttributeUsage is found by matching the text form of the attribute data, which works
            // for reflection-only types whose attributes cannot be instantiated.
            var attributeUsageCustomData = listCustomAttributes.FirstOrDefault(x => x.ToString().StartsWith("[System.AttributeUsageAttribute"));
            var isAttributeWithoutAttributes = attributeUsageCustomData == null;
            // Without an explicit AttributeUsage, these defaults mirror the runtime's: valid on
            // all targets, inherited, single use.
            if (isAttributeWithoutAttributes)
            {
                attributeInformation.IsAttributeTargetProperty = true;
                attributeInformation.IsAttributeTargetClass = true;
                attributeInformation.Inherited = true;
                attributeInformation.AllowMultiple = false;
                return;
            }

            // ConstructorArguments is a list of structs, so FirstOrDefault on an empty list gives
            // a default whose Value is null, and the target flags stay false.
            var constructorArgs = attributeUsageCustomData.ConstructorArguments.FirstOrDefault();
            
            if (constructorArgs.Value != null)
            {
                // Parsing the numeric value back to AttributeTargets gives its flag names, e.g. 4
                // | 128 becomes "Class, Property", which ResolveAttributesTargets then matches by
                // substring.
                var attributeTargetOption = Enum.Parse(typeof(AttributeTargets), constructorArgs.Value.ToString()).ToString();
                this.ResolveAttributesTargets(attributeInformation, attributeTargetOption);
            }

            var namedArguments = attributeUsageCustomData.NamedArguments;
            
            var allowMultipleArgs = namedArguments.FirstOrDefault(x => x.MemberInfo.Name == "AllowMultiple");
            // A missing named argument gives a default struct whose text holds no "true", so
            // AllowMultiple defaults to false.
            attributeInformation.AllowMultiple = allowMultipleArgs.ToString().ToLower(CultureInfo.InvariantCulture).Contains("true");

            var inheritedArgs = namedArguments.FirstOrDefault(x => x.MemberInfo.Name == "Inherited");
            // Here the check is negated, so a missing Inherited argument leaves the flag true,
            // matching the AttributeUsage default.
            attributeInformation.Inherited = !inheritedArgs.ToString().ToLower(CultureInfo.InvariantCulture).Contains("false");
        }

        private void ResolveAttributesTargets(AttributeInformation attributeInformation, string options)
        {
            if (attributeInformation == null || options == null)
            {
                return;
            }

            // "All" covers every target, so both flags are set and the name checks below are
            // skipped.
            if (options.Contains("All"))
            {
                attributeInformation.IsAttributeTargetClass = true;
                attributeInformation.IsAttributeTargetProperty = true;
                return;
            }

            // Matching is by substring, so any flag name that contains "Class" or "Property" also
            // sets the flag.
            if (options.Contains("Class"))
            {
                attributeInformation.IsAttributeTargetClass = true;
            }

            if (options.Contains("Property"))
            {
                attributeInformation.IsAttributeTargetProperty = true;
            }
        }

        /// <summary>
        /// Gets the attribute types.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <returns>The attribute types for the provided assembly.</returns>
        private IEnumerable<Type> GetAttributeTypes(Assembly assembly)
        {
            // Starts as an empty list so that allTypes is never null if GetTypes throws.
            IEnumerable<Type> allTypes = new List<Type>();
            try
            {
                allTypes = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // Hint can be used for find errors. For example placing BP here and going to ex object. Then LoaderExceptions will contain our assemlies.
                allTypes = ex.Types.Where(x => x != null);
            }

            // Only top-level types pass here; nested types are added back with their access rules
            // by the visibility filter.
            IEnumerable<Type> filteredTypes = this.FilterTypeSafely(allTypes, x => x.IsNested == false);
            filteredTypes = this.FilterAsseblyTypesBasedOnInternallyVisibleAssemblies(assembly, filteredTypes);

            // Attributes doesn't have to be System.Attribute, but CA should inherit from it.
            // Note: we don't apply this before filer based on the fact that nested types should be filtered before the
            // evaluated assembly.InternalsVisibleToAssembly can be applied based on assembly relaiton
            var attributeTypes = filteredTypes.Where(x => typeof(Attribute).IsAssignableFrom(x));
            return attributeTypes;
        }

        /// <summary>
        /// Each predicate call is guarded on its own, so a type that throws while being inspected
        /// is dropped and the remaining types are still checked.
        /// </summary>
        private IEnumerable<Type> FilterTypeSafely(IEnumerable<Type> allTypes, Predicate<Type> fitler)
        {
            List<Type> result = new List<Type>();
            foreach (var type in allTypes)
            {
                try
                {
                    if (fitler(type))
                    {
                        result.Add(type);
                    }
                }
                catch (Exception)
                {
                    // Failsafe - there are cases where the CLR will crash with a exception of type System.Security.Principal.ImpersonateDenyAuditPrivilegeException.
                    // This exception is weird and we can skip it safely.
                    continue;
                }
            }

            return result;
        }

        private IEnumerable<Type> FilterAsseblyTypesBasedOnInternallyVisibleAssemblies(Assembly assebmly, IEnumerable<Type> types)
        {
            List<Type> assemblyTypes = new List<Type>();
            // The assembly path is matched without regard to case, and internal types are let in
            // only for assemblies listed as internally visible.
            bool isInternalyVisibileAssembly = this.InternalyVisibleAssembliesPaths.Any(x => string.Compare(x, assebmly.Location, true) == 0);

            // Note: the internalyVisible assemblies will grant us access to enternal types
            if (isInternalyVisibileAssembly)
            {
                // IsPublic or IsNotPublic keeps every top-level type, internal ones included.
                var assemblyTypesPhase1 = FilterTypeSafely(types, x => x.IsPublic || x.IsNotPublic);
                assemblyTypes.AddRange(assemblyTypesPhase1);
                foreach (var assemblyType in assemblyTypesPhase1)
                {
                    var assemblyTypesPhase2 = this.GetNestedTypesRecursively(assemblyType, true);
                    assemblyTypes.AddRange(assemblyTypesPhase2);
                }
            }
            else
            {
                var assemblyTypesPhase1 = FilterTypeSafely(types, x => x.IsPublic);
                assemblyTypes.AddRange(assemblyTypesPhase1);
                foreach (var assemblyType in assemblyTypesPhase1)
                {
                    var assemblyTypesPhase2 = this.GetNestedTypesRecursively(assemblyType, false);
                    assemblyTypes.AddRange(assemblyTypesPhase2);
                }
            }

            // NOTE: THIS IS DIRTY HACK. Make it predicated based refactoring. The main problem here is that not every first type is considered to be annotated as nested
            // this causes System.Runtime.CompilerServices.ExtensionAttribute to be returned. What we can do is to filter this attributes out manually.
            this.ApplyCustomFultersPerAssembly(assebmly, assemblyTypes);

            return assemblyTypes;
        }

        private IEnumerable<Type> GetNestedTypesRecursively(Type currectType, bool isInternalyVisible = false)
        {
            var resultTypes = new List<Type>();

            IEnumerable<Type> nestedTypes = null;
            try
            {
                // If reading the nested types fails, this type is treated as having none.
                nestedTypes = currectType.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            }
            catch (Exception)
            {
                // NOTE: this can happen if Type cotnaints generics
                nestedTypes = new List<Type>();
            }

            var nestedTypesCurrentLevel = new List<Type>();
            // Only nested public types count unless the assembly is internally visible; then
            // nested internal types count as well.
            if (isInternalyVisible == false)
            {
                nestedTypesCurrentLevel.AddRange(FilterTypeSafely(nestedTypes, x => x.IsNestedPublic));
            }
            else
            {
                nestedTypesCurrentLevel.AddRange(FilterTypeSafely(nestedTypes, x => x.IsNestedPublic || x.IsNestedAssembly));
            }

            resultTypes.AddRange(nestedTypesCurrentLevel);

            foreach (var nestedType in nestedTypesCurrentLevel)
            {
                // The recursive call has already applied the access filter, so the deeper levels
                // added below are filtered the same way.
                var nestedTypesNextLevel = GetNestedTypesRecursively(nestedType, isInternalyVisible);
                if (isInternalyVisible)
                {
                    this.FilterTypeSafely(nestedTypesNextLevel, x => x.IsNestedPublic || x.IsNestedAssembly);
                }
                else
                {
                    this.FilterTypeSafely(nestedTypesNextLevel, x => x.IsNestedPublic);
                }

                resultTypes.AddRange(nestedTypesNextLevel);
            }

            return resultTypes;
        }

        /// <summary>
        /// Gets the namespace.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The full type namespace (nested type separators replaced with dots)</returns>
        private string GetNamespace(Type type)
        {
            // For nested types the enclosing type path counts as the namespace, e.g.
            // "A.B+Outer+Attr" gives "A.B.Outer".
            if (type.IsNested)
            {
                var fullName = type.FullName;
                
                // This is the consuming form for namespaces
                string usingFormName = fullName.Replace('+', '.');
                
                // Find the namespace
                var typeNameStarts = usingFormName.LastIndexOf('.');
                if (typeNameStarts != -1)
                {
                    string resultUsingName = usingFormName.Substring(0, typeNameStarts);
                    return resultUsingName;
                }
            }

            // Top-level types fall back to Type.Namespace, which is null for types in the global
            // namespace.
            return type.Namespace;
        }

        private void ApplyCustomFultersPerAssembly(Assembly assembly, IList<Type> filteredTypes)
        {
            // NOTE: This is based on the fact that System.Core contains a attribute path like this
            // namnespace < "System.Runtime.CompilerServices" > .class public <ExtensionAttribute>
            // While what we need is to remove this attribute from the list.
            if (assembly.FullName.StartsWith("System.Core"))
            {
                var extensionAttribute =
                    filteredTypes.FirstOrDefault(x => string.Compare(x.FullName, "System.Runtime.CompilerServices.ExtensionAttribute", false, CultureInfo.InvariantCulture) == 0);
                if (extensionAttribute != null)
                {
                    filteredTypes.Remove(extensionAttribute);
                }
            }
        }

        #endregion Methods
    }
}
