using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.Reflection.Emit;
using System.Security.Policy;
using System.ComponentModel;
using System.Diagnostics;
using EnvDTE;

using Telerik.OpenAccess;
using Telerik.OpenAccess.RT;

using VS = Telerik.OpenAccess.Sdk.Addin.VSAddin;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.Design;

namespace Telerik.OpenAccess.Sdk.Addin.Core
{
    /// <summary>
    /// Serializable because DoCallBack with a delegate bound to an instance method copies that
    /// instance into the target domain; fields marked NonSerialized stay behind, and changes made
    /// to the copy never reach the original.
    /// </summary>
    [Serializable]
    internal class DesignTimeHelper
    {
        /// <summary>
        /// Last seen write time of each project output and referenced assembly, keyed by path;
        /// shared by both public getters through TryCache and replaced as a whole whenever a
        /// difference is found.
        /// </summary>
        static Hashtable lastTimestamps = new Hashtable();


        /// <summary>
        /// Joins nested value-type property names when they are flattened, e.g. Address and Street
        /// give Address:Street.
        /// </summary>
        const string SEP = ":";

        /// <summary>
        /// Automation root used to enumerate solution projects; set before the instance crosses
        /// domains and read again in the other domain by GetHelperClassNamesFromWebSite.
        /// </summary>
        private _DTE myDTE;
        private string propertyEnhancing;
        /// <summary>
        /// Domain that created this helper; the copy running in the scan domain calls back into it
        /// to hand results over.
        /// </summary>
        private AppDomain parentDomain;

        /// <summary>
        /// Writes the message to the log of an attached debugger and the whole exception to the
        /// console; callers decide whether to continue or rethrow.
        /// </summary>
        private static void Debug(System.Exception e)
        {
            System.Diagnostics.Debugger.Log(40, "Telerik Data Access", e.Message);
            Console.WriteLine(e);
        }

        /// <summary>
        /// Resolves a type name through ClassHelper; any failure is logged and turned into null,
        /// which callers treat as an unresolvable type and either skip or emit an empty value for.
        /// </summary>
        private Type ClassForName(string name)
        {
            Type type;
            try
            {
                type = ClassHelper.forName(name).ToType();
            }
            catch (Exception e)
            {
                Debug(e);
                type = null;
            }
            return type;
        }

        /// <summary>
        /// Returns the map from type name to an object[] holding the emitted Type and its
        /// value-type flag. The cache is used only when it exists and TryCache reports no change;
        /// on the first call TryCache is short-circuited, so lastTimestamps stays empty and the
        /// next call finds a count mismatch, unless no paths were collected, and rebuilds once
        /// more. With no DTE, Initialize does nothing and the previous cache, possibly null, is
        /// returned.
        /// </summary>
        public static IDictionary GetProxyTypes()
        {
            if (cachedCreatedTypes != null && TryCache())
                return cachedCreatedTypes;

            Initialize();
            return cachedCreatedTypes;
        }

        /// <summary>
        /// Shares lastTimestamps with GetProxyTypes, so a change seen by one call refreshes the
        /// timestamps and the other call then sees none; the names are still current because
        /// Initialize refreshes both caches together. Returns a new string array copied from the
        /// cache, or null when no names were ever posted back.
        /// </summary>
        public static string[] GetHelperTypeNames()
        {
            if (cachedHelperTypeNames != null && TryCache())
                return (string[])cachedHelperTypeNames.ToArray(typeof(string));

            Initialize();
            return cachedHelperTypeNames != null ? (string[])cachedHelperTypeNames.ToArray(typeof(string)) : null;
        }

        /// <summary>
        /// Runs the scan in a new AppDomain whose application base is this add-in's folder and
        /// whose config file matches the current one; project assemblies loaded there with LoadFrom
        /// go away when that domain is unloaded. Order matters: the solution is read here first,
        /// the copy works in the other domain and posts results back through ProvideResult1 and
        /// ProvideResult2, the domain is unloaded in finally, and only then are types emitted here
        /// from retVal.
        /// </summary>
        private static void Initialize()
        {
            // Without an automation root nothing can be enumerated, so both caches keep their
            // previous values.
            if (VSAddin.OpenAccessAddin80.GetDTE() == null)
                return;
            AppDomainSetup setup = new AppDomainSetup();
            setup.LoaderOptimization = LoaderOptimization.SingleDomain;
            // Need to find our working dir and setup acordingly
            // This AppDomain needs to be able to load assemblies
            // available to the solution.
            // CodeBase is a URI; the directory of its local path is the application base.
            String appPath = System.IO.Path.GetDirectoryName(new Uri(typeof(DesignTimeHelper).Assembly.CodeBase).LocalPath);
            setup.ApplicationBase = appPath;
            setup.ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;

            AppDomain domain = null;
            try
            {
                // A creation failure is logged and rethrown, so callers of the public getters see
                // the exception.
                domain = AppDomain.CreateDomain("OpenAccess.Sdk.Addin.DesignTimeHelper", null, setup);
            }
            catch (Exception e)
            {
                Debug(e);
                throw;
            }
            DesignTimeHelper myself;
            try
            {
                // The instance is filled in the current domain, where the automation objects live,
                // before DoCallBack copies it; assMap must be set first because
                // DoWorkInAnotherDomain loads only what that map lists.
                myself = new DesignTimeHelper();
                myself.myDTE = VSAddin.OpenAccessAddin80.GetDTE();
                myself.propertyEnhancing = VSAddin.OpenAccessAddin80.TheAddin.GetProjectExtenderPropertyFullname("Enhancing");
                myself.assMap = myself.GetAssemblyUsageInSolution();
                myself.parentDomain = AppDomain.CurrentDomain;
                // Blocks until DoWorkInAnotherDomain finishes in the other domain; an exception it
                // rethrows surfaces here, is logged, and is rethrown after the finally block
                // unloads the domain.
                domain.DoCallBack(new CrossAppDomainDelegate(myself.DoWorkInAnotherDomain));
            }
            catch (System.Exception e)
            {
                Debug(e);
                throw;
            }
            finally
            {
                // Runs on success and failure alike, so the scan domain never outlives this call;
                // domain is non-null here because a failed creation has already rethrown.
                AppDomain.Unload(domain);
            }
            // Runs in the current domain on the original instance, using retVal that
            // ProvideResult1 set during the callback; the dynamic assembly has to live here, since
            // anything emitted in the unloaded domain would be gone.
            cachedCreatedTypes = myself.CreateTypes(retVal);
        }

        /// <summary>
        /// Reports whether the cached results still hold by rebuilding the table of path to write
        /// time and comparing it with lastTimestamps. Equal counts with every old path present at
        /// the same time means the sets match; adding a reference raises the count, while
        /// rebuilding one project changes one time. On any difference the new table replaces the
        /// old one, so each change is reported only once.
        /// </summary>
        private static bool TryCache()
        {
            // With no automation root the cache counts as stale, which sends callers to
            // Initialize, which then does nothing.
            if (VSAddin.OpenAccessAddin80.GetDTE() == null)
                return false;
            VASolution solution = VASolution.GetSolution(VSAddin.OpenAccessAddin80.GetDTE());

            Hashtable currentTimestamps = new Hashtable();
            foreach (VAProject proj in solution.GetProjects())
            {
                // Projects without Globals are skipped here and in GetAssemblyUsageInSolution
                // alike, so both look at the same projects.
                if (proj == null || proj.DteProject.Globals == null)
                    continue;
                try
                {
                    // The output path is FullPath, the active configuration's OutputPath and
                    // OutputFileName joined as plain strings, e.g. proj/ + bin/Debug/ + App.dll;
                    // GetAssemblyUsageInSolution builds the loaded paths the same way.
                    string pf = proj.GetProjectProperty("FullPath");
                    string outputPath = (string)proj.DteProject.ConfigurationManager.ActiveConfiguration.Properties.Item("OutputPath").Value;
                    string outputFileName = proj.GetProjectProperty("OutputFileName");

                    string full = pf + outputPath + outputFileName;
                    currentTimestamps[full] = new FileInfo(full).LastWriteTime;
                }
                catch (Exception)
                {
                    // A project whose properties cannot be read is dropped together with its
                    // references, so none of its files take part in the comparison.
                    continue;
                }
                // Reference paths are taken as they are, including the runtime assemblies that
                // GetAssemblyUsageInSolution leaves out, so a newer copy of one of those also
                // invalidates the cache.
                foreach (string reference in BuildEventHandlerBase.GetReferencedAssemblies(proj))
                {
                    if (!string.IsNullOrEmpty((reference)))
                        currentTimestamps[reference] = new FileInfo(reference).LastWriteTime;
                }
            }

            bool changesFound = false;
            if (lastTimestamps.Count != currentTimestamps.Count)
            {
                changesFound = true;
            }
            else
            {
                IDictionaryEnumerator iterator = lastTimestamps.GetEnumerator();
                while (iterator.MoveNext())
                {
                    // A path missing from the new table yields null from the Hashtable indexer and
                    // counts as a change.
                    object currentTime = currentTimestamps[iterator.Key];
                    if (currentTime == null)
                    {
                        changesFound = true;
                        break;
                    }
                    if (!((DateTime)currentTime).Equals((DateTime)iterator.Value))
                    {
                        changesFound = true;
                        break;
                    }

                }
            }
            if (changesFound)
            {
                lastTimestamps = currentTimestamps;
            }
            return !changesFound;
        }

        /// <summary>
        /// Full path of every assembly to inspect, mapped to its usage entry; built in the current
        /// domain and carried across with the instance.
        /// </summary>
        Dictionary<string, AssemblyUsage> assMap;

        /// <summary>
        /// Collects project outputs and references into one map keyed by full path. An output
        /// overwrites any entry at its path, while a reference is added only for a new path, so a
        /// project output referenced by another project keeps its output entry whatever the project
        /// order. Three runtime assemblies are left out by case-sensitive suffix match.
        /// </summary>
        private Dictionary<string, AssemblyUsage> GetAssemblyUsageInSolution()
        {
            Dictionary<string, AssemblyUsage> names = new Dictionary<string, AssemblyUsage>(100);
            VASolution solution = VASolution.GetSolution(myDTE);

            foreach (VAProject proj in solution.GetProjects())
            {
                if (proj == null)
                    continue;
                Project pr = proj.DteProject;
                if (pr == null || pr.Globals == null)
                    continue;
                try
                {
                    string pf = proj.GetProjectProperty("FullPath");
                    string outputPath = (string)pr.ConfigurationManager.ActiveConfiguration.Properties.Item("OutputPath").Value;
                    string outputFileName = proj.GetProjectProperty("OutputFileName");

                    string full = pf + outputPath + outputFileName;
                    // Output entries and reference entries differ only in the final constructor
                    // argument, true here and false below; DoWorkInAnotherDomain tells them apart
                    // through IsProjectOutput.
                    names[full] = new AssemblyUsage(proj.Name, full, true, true);
                }
                catch (Exception)
                {
                    continue;
                }

                foreach (string reference in BuildEventHandlerBase.GetReferencedAssemblies(proj))
                {
                    if (!string.IsNullOrEmpty(reference))
                        if (!reference.EndsWith("Telerik.OpenAccess.Runtime.dll", StringComparison.Ordinal)
                            && !reference.EndsWith("Telerik.OpenAccess.dll", StringComparison.Ordinal)
                            && !reference.EndsWith("Telerik.OpenAccess.Adonet2.dll", StringComparison.Ordinal)
                            && !names.ContainsKey(reference))
                            names[reference] = new AssemblyUsage(proj.Name, reference, true, false);

                }
            }
            return names;
        }

        /// <summary>
        /// Runs inside the scan domain on the copied instance. It loads each mapped assembly, sorts
        /// the assemblies into those searched for persistent types and those searched for helper
        /// classes, produces a TypeDescription for each persistent type and for the IQueryable
        /// element type of each context property, and posts both lists back to the parent domain.
        /// Load failures are logged and skipped, but reflection failures while scanning rethrow and
        /// abort the whole scan.
        /// </summary>
        internal void DoWorkInAnotherDomain()
        {
            // Capacities are only size hints; with fewer than four entries the integer division
            // gives zero, which ArrayList accepts.
            ArrayList result = new ArrayList(50 * (assMap.Count / 4));
            ArrayList allAssemblies = new ArrayList(assMap.Count);
            ArrayList proxyAssemblies = new ArrayList(assMap.Count / 4);
            ArrayList webSiteHClasses = new ArrayList(assMap.Count / 4);

            foreach (AssemblyUsage assUsage in assMap.Values)
            {
                try
                {
                    Assembly assembly = Assembly.LoadFrom(assUsage.FullPath);
                    // A project output enters the persistent-type scan only when its entry is
                    // flagged enhanced, but is always searched for helper classes; a reference
                    // enters the persistent-type scan and is searched for helper classes only if
                    // it carries the enhancement attribute.
                    if (assUsage.IsProjectOutput)
                    {
                        if (assUsage.IsEnhanced && !allAssemblies.Contains(assembly))
                            allAssemblies.Add(assembly);
                        if (!proxyAssemblies.Contains(assembly))
                            proxyAssemblies.Add(assembly);
                    }
                    else
                    {
                        if (!allAssemblies.Contains(assembly))
                            allAssemblies.Add(assembly);
                    }
                }
                catch (Exception e)
                {
                    Debug(e);
                    continue;
                }
            }
            foreach (Assembly asm in allAssemblies)
            {
                // The attribute on the loaded assembly decides here, not the map flag, so an
                // output flagged enhanced that lacks the attribute yields no descriptions.
                if (IsEnhanced(asm))
                {
                    try
                    {
                        // Enhanced assemblies are also searched for helper classes in the next
                        // loop.
                        if (!proxyAssemblies.Contains(asm))
                            proxyAssemblies.Add(asm);
                        Type[] types = asm.GetTypes();
                        foreach (Type t in types)
                        {
                            if (IsPersistent(t))
                            {
                                object type = GenerateProxy(t);
                                result.Add(type);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug(e);
                        throw;
                    }
                }
            }

            foreach (Assembly asm in proxyAssemblies)
            {
                try
                {
                    Type[] types = asm.GetTypes();
                    foreach (Type t in types)
                    {
                        if (!IsPersistent(t))
                        {
                            // Helper classes are recorded as FullName, AssemblyName strings, e.g.
                            // Ns.ScopeProvider, MyLib, a form Type.GetType accepts.
                            if (typeof(Telerik.OpenAccess.Util.IObjectScopeProvider).IsAssignableFrom(t))
                                webSiteHClasses.Add(t.FullName + ", " + t.Assembly.GetName().Name);

                            if (typeof(OpenAccessContextBase).IsAssignableFrom(t))
                            {
                                webSiteHClasses.Add(t.FullName + ", " + t.Assembly.GetName().Name);

                                foreach (PropertyInfo pi in t.GetProperties())
                                {
                                    Type queryableType = pi.PropertyType;
                                    // Each IQueryable<T> property on a context yields a
                                    // description of T. A T that is also persistent in an enhanced
                                    // assembly is described twice; CreateTypes keeps the first.
                                    if (queryableType.IsGenericType && queryableType.GetGenericTypeDefinition().Name.StartsWith("IQueryable"))
                                    {
                                        queryableType = queryableType.GetGenericArguments()[0];
                                        object type = GenerateProxy(queryableType);
                                        result.Add(type);
                                    }
                                }
                            }
                        }
                    }
                    // Called inside the per-assembly loop, so the web-site provider names are
                    // appended once for every proxy assembly; unlike the names above they carry no
                    // assembly part.
                    webSiteHClasses.AddRange(GetHelperClassNamesFromWebSite());
                }
                catch (Exception e)
                {
                    Debug(e);
                    throw;
                }
            }
            // Both lists are posted before this method returns, so Initialize can use them as soon
            // as its DoCallBack completes.
            ReturnResult("ProvideResult1", result);
            ReturnResult("ProvideResult2", webSiteHClasses);
        }

        /// <summary>
        /// Looks through the content of web-site projects for ProjectClass entries that implement
        /// IObjectScopeProvider and returns their full names; it runs in the scan domain through
        /// the copied automation reference.
        /// </summary>
        private List<string> GetHelperClassNamesFromWebSite()
        {
            VASolution solution = Telerik.OpenAccess.Sdk.Addin.VASolution.GetSolution(myDTE);
            List<string> retVal = new List<string>();
            List<VAProject> projList = solution.GetProjects();
            foreach (VAProject proj in projList)
            {
                if (proj.IsWebSite())
                {
                    SortedList projContent = proj.GetProjectContent(true);

                    foreach (object key in projContent.Values)
                    {
                        if (key is ProjectClass && ((ProjectClass)key).Implements(typeof(Telerik.OpenAccess.Util.IObjectScopeProvider)))
                            retVal.Add(((ProjectClass)key).FullName);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Matches the attribute by full type name instead of by Type identity, so an attribute
        /// type loaded from another copy of its assembly in the scan domain still counts. Any
        /// exception while reading attributes yields false, so an unreadable assembly is simply not
        /// scanned.
        /// </summary>
        private static bool IsEnhanced(Assembly asm)
        {
            try
            {
                string fullName = (typeof(EnhancedExAttribute)).FullName;
                object[] attrs = asm.GetCustomAttributes(false);
                foreach (Object attr in attrs)
                    if (fullName.Equals(attr.GetType().FullName))
                        return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Same name-based attribute test as IsEnhanced but without a catch, so failures reach the
        /// scan loops, which log and rethrow.
        /// </summary>
        private static bool IsPersistent(Type t)
        {
            string fullName = (typeof(PersistentAttribute)).FullName;
            object[] attrs = t.GetCustomAttributes(false);
            foreach (Object attr in attrs)
                if (fullName.Equals(attr.GetType().FullName))
                    return true;
            return false;
        }

        /// <summary>
        /// Static fields are per AppDomain, so assigning retVal here would only change the scan
        /// domain's copy; the container carries this type's name and the method name to a delegate
        /// that runs in parentDomain.
        /// </summary>
        private void ReturnResult(string methodName, ArrayList result)
        {
            //Result is not serializable, we have to marshal it back via a result container
            ResultContainer container = new ResultContainer(result, this.GetType().FullName, methodName);
            parentDomain.DoCallBack(container.GetDelegate());
        }

        /// <summary>
        /// Receives the description list in the parent domain; Initialize hands it to CreateTypes
        /// right after DoCallBack returns.
        /// </summary>
        public static void ProvideResult1(object result)
        {
            retVal = (ArrayList)result;
        }

        /// <summary>
        /// Receives the helper class names in the parent domain, replacing the previous cache even
        /// when the list is empty.
        /// </summary>
        public static void ProvideResult2(object result)
        {
            cachedHelperTypeNames = (ArrayList)result;
        }

        /// <summary>
        /// Each build defines a new run-only dynamic assembly named tempAsm in the current domain;
        /// CreateTypes and GetKeyValuePairGetter both define their types in this module.
        /// </summary>
        private void StartNewAssembly()
        {
            AssemblyName asmName = new AssemblyName();
            asmName.Name = "tempAsm";
            assembly = System.AppDomain.CurrentDomain.DefineDynamicAssembly(
                                            asmName, AssemblyBuilderAccess.Run);
            module = assembly.DefineDynamicModule("tempAsm");
        }

        /// <summary>
        /// Emit builders are needed only in the parent domain and are kept out of the copy sent to
        /// the scan domain.
        /// </summary>
        [NonSerialized]
        AssemblyBuilder assembly;
        [NonSerialized]
        ModuleBuilder module;
        /// <summary>
        /// Descriptions posted back by ProvideResult1 and consumed by Initialize.
        /// </summary>
        static ArrayList retVal;
        /// <summary>
        /// Caches the singleton getter of each generated key/value pair class by its Pair#key#value
        /// name, so each key and value combination is emitted once per helper instance.
        /// </summary>
        readonly Hashtable name2PairInstanceGetter = new Hashtable();
        /// <summary>
        /// Last result of CreateTypes: type name to object[] { Type, bool isValueType }.
        /// </summary>
        static IDictionary cachedCreatedTypes;

        static ArrayList cachedHelperTypeNames;

        static bool debug = false;

        /// <summary>
        /// Emits one class per distinct described type name in three passes. First every
        /// TypeBuilder is defined with [Persistent], a default constructor and a singleton getter,
        /// so properties can refer to any generated type; then properties are added whose getters
        /// return sample values; then each builder is created and its table entry becomes the
        /// created Type plus value-type flag. Later descriptions with an already seen name are
        /// skipped.
        /// </summary>
        private IDictionary CreateTypes(ArrayList descriptions)
        {
            int count = descriptions.Count;

            Hashtable name2description = new Hashtable(count);
            Hashtable name2type = new Hashtable(count);
            Hashtable name2ctor = new Hashtable(count);
            Hashtable name2instanceGetter = new Hashtable(count);
            Hashtable name2valueKind = new Hashtable(count);

            this.StartNewAssembly();

            // Alias for the same table: it holds TypeBuilders during the first two passes and is
            // turned into the final map in the last pass.
            Hashtable name2TypeBuilder = name2type;
            Type[] argTypes = new Type[] { };
            // Attribute constructors are looked up once; Persistent and Identity take no arguments
            // and FieldAlias takes the aliased field name.
            ConstructorInfo ctorPersistent = typeof(PersistentAttribute).GetConstructor(argTypes);
            ConstructorInfo ctorFieldAlias = typeof(FieldAliasAttribute).GetConstructor(new Type[] { typeof(string) });
            ConstructorInfo ctorIdentity = typeof(Telerik.OpenAccess.Sdk.Addin.Design.DataSource.IdentityAttribute).GetConstructor(argTypes);
            for (int i = 0; i < count; i++)
            {
                TypeDescription td = (TypeDescription)descriptions[i];
                string name = td.Name;
                if (name2description.Contains(name))
                    continue;
                name2description[name] = td;
                // The generated class reuses the described full name, which is also the key other
                // properties use to refer to it.
                TypeBuilder tb = module.DefineType(name);
                CustomAttributeBuilder attr = new CustomAttributeBuilder(ctorPersistent, new object[0]);
                tb.SetCustomAttribute(attr);
                name2valueKind[name] = td.IsValueType;
                ConstructorInfo ci = tb.DefineDefaultConstructor(MethodAttributes.Public);
                name2ctor[name] = ci;
                name2type[name] = tb;
                // Every described type gets a static GetSingleton, so any property referring to it
                // can return one shared instance.
                name2instanceGetter[name] = CreateInstanceGetter(tb, ci);
            }

            IDictionaryEnumerator tenum = name2type.GetEnumerator();
            while (tenum.MoveNext())
            {
                TypeBuilder tb = (TypeBuilder)tenum.Value;
                TypeDescription td = (TypeDescription)name2description[tenum.Key];
                foreach (PropertyDescription pd in td.Properties)
                {
                    // A Hashtable miss gives null and the cast accepts it, so null here means the
                    // property type was not described; such types are resolved by name below and
                    // skipped if unknown.
                    Type propType = (TypeBuilder)name2type[pd.TypeName];
                    bool valueTypeProperty = false;
                    bool referenceTypeProperty = false;
                    bool collectionTypeProperty = false;
                    PropertyBuilder prop = null;
                    if (propType != null)
                    {
                        TypeDescription desc = (TypeDescription)name2description[pd.TypeName];
                        // A described type is classified once: value types are flattened,
                        // collection types become ArrayList properties, anything else becomes a
                        // property typed as the generated class.
                        if (desc.IsValueType)
                            valueTypeProperty = true;
                        else if (desc.IsICollection)
                            collectionTypeProperty = true;
                        else
                            referenceTypeProperty = true;
                    }
                    if (propType == null)
                    {
                        propType = ClassForName(pd.TypeName);
                    }
                    if (propType != null)
                    {
                        if (valueTypeProperty)
                        {
                            // Value-type members become flattened properties on this class instead
                            // of one property, and no FieldAlias is applied to them because prop
                            // stays null.
                            this.GeneratePropertiesForStruct(tb, pd, pd.Name, name2description, name2type, name2instanceGetter);
                        }
                        else if (referenceTypeProperty)
                        {
                            Type tt = (Type)propType;
                            prop = tb.DefineProperty(pd.Name, PropertyAttributes.None, tt, new Type[0]);
                            // FamANDAssem (2) ORed with Family (4) gives 6, the Public access
                            // value, so these generated getters are public.
                            MethodBuilder getMethod = tb.DefineMethod("get_" + pd.Name, MethodAttributes.FamANDAssem | MethodAttributes.Family |  MethodAttributes.HideBySig | MethodAttributes.SpecialName, tt, null);
                            prop.SetGetMethod(getMethod);
                            CreateGetter(getMethod, tt, pd.Name, (MethodInfo)name2instanceGetter[pd.TypeName], null);
                            if (!pd.IsReadOnly)
                            {
                                MethodBuilder setMethod = tb.DefineMethod("set_" + pd.Name, MethodAttributes.Public | MethodAttributes.HideBySig | MethodAttributes.SpecialName, null, new Type[1] { tt });
                                prop.SetSetMethod(setMethod);
                                // Read-only properties get no setter; writable ones get a setter
                                // that ignores its argument.
                                CreateFaultySetter(setMethod);
                            }
                        }
                        else if (collectionTypeProperty)
                        {
                            // Described collection types are exposed as ArrayList holding one
                            // sample item; when the item type is not described the lookup gives
                            // null and CreateGetter resolves ItemTypeName by name instead.
                            prop = tb.DefineProperty(pd.Name, PropertyAttributes.None, typeof(ArrayList), new Type[0]);
                            MethodBuilder getMethod = tb.DefineMethod("get_" + pd.Name, MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName, typeof(ArrayList), null);
                            prop.SetGetMethod(getMethod);
                            CreateGetter(getMethod, typeof(ArrayList), pd.Name, (MethodInfo)name2instanceGetter[pd.ItemTypeName], pd.ItemTypeName);
                        }
                        else if (IsIDictionary(propType))
                        {
                            // Dictionaries become an ArrayList holding one generated pair object
                            // whose Key and Value properties carry sample values.
                            prop = tb.DefineProperty(pd.Name, PropertyAttributes.None, typeof(ArrayList), new Type[0]);
                            MethodBuilder getMethod = tb.DefineMethod("get_" + pd.Name, MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName, typeof(ArrayList), null);
                            prop.SetGetMethod(getMethod);
                            CreateGetter(getMethod, typeof(ArrayList), pd.Name, GetKeyValuePairGetter(pd.KeyTypeName, pd.ValueTypeName, name2instanceGetter), null);
                        }
                        else
                        {
                            // Declared as IList instead; CreateGetter still builds a list because
                            // IList extends ICollection.
                            if (propType == typeof(ICollection))
                                propType = typeof(IList);

                            prop = tb.DefineProperty(pd.Name, PropertyAttributes.None, propType, new Type[0]);
                            MethodBuilder getMethod = tb.DefineMethod("get_" + pd.Name, MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName, propType, null);
                            prop.SetGetMethod(getMethod);
                            // Identity and version members both receive the Identity attribute.
                            if (pd.IsIdentiy || pd.IsVersion)
                                prop.SetCustomAttribute(new CustomAttributeBuilder(ctorIdentity, new object[0]));
                            CreateGetter(getMethod, propType, pd.Name, (MethodInfo)name2instanceGetter[pd.ItemTypeName], pd.ItemTypeName);
                        }
                        if (prop != null)
                        {
                            string an = pd.AliasFor;
                            if (an != null)
                            {
                                prop.SetCustomAttribute(new CustomAttributeBuilder(ctorFieldAlias, new object[] { an }));
                            }
                        }
                    }
                }
            }
            // Types are created only after every property is defined, because a TypeBuilder cannot
            // change once CreateType has run; each entry then becomes object[] { Type, isValueType
            // }, the shape GetProxyTypes returns.
            foreach (string name in name2description.Keys)
            {
                TypeBuilder tb = (TypeBuilder)name2TypeBuilder[name];
                name2TypeBuilder.Remove(name);
                name2type[name] = new object[] { tb.CreateType(), name2valueKind[name] };
            }
            return name2type;
        }

        /// <summary>
        /// Flattens a value-type property into this class: every member of the struct becomes a
        /// property named with its full path, e.g. Address holding Street and a described struct
        /// Geo holding Lat gives Address:Street and Address:Geo:Lat. Only described value types
        /// recurse, unresolvable member types are skipped, and a string member's sample value is
        /// its own path because CreateDummyValue loads propName for strings.
        /// </summary>
        private void GeneratePropertiesForStruct(TypeBuilder tb, PropertyDescription pd, string parentNames, Hashtable name2description, Hashtable name2type, Hashtable name2instanceGetter)
        {
            TypeDescription td = (TypeDescription)name2description[pd.TypeName];
            foreach (PropertyDescription pd1 in td.Properties)
            {
                Type propType = (TypeBuilder)name2type[pd1.TypeName];
                if (propType != null && ((TypeDescription)name2description[pd1.TypeName]).IsValueType)
                {
                    this.GeneratePropertiesForStruct(tb, pd1, parentNames + SEP + pd1.Name, name2description, name2type, name2instanceGetter);
                    continue;
                }

                bool icollection = false;
                if (propType == null)
                {
                    propType = ClassForName(pd1.TypeName);
                    if (propType == null)
                        continue;

                    // As in CreateTypes, a plain ICollection is declared as IList, and
                    // CreateGetter then still builds a list for it.
                    if (propType == typeof(ICollection))
                        propType = typeof(IList);
                }
                else
                {
                    // For a described type only its collection flag matters here, since described
                    // value types were handled by the recursion above.
                    icollection = ((TypeDescription)name2description[pd1.TypeName]).IsICollection;
                }

                if (icollection)
                {
                    PropertyBuilder prop1 = tb.DefineProperty(parentNames + SEP + pd1.Name, PropertyAttributes.None, typeof(ArrayList), new Type[0]);
                    MethodBuilder getMethod = tb.DefineMethod("get_" + parentNames + SEP + pd1.Name, MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName, typeof(ArrayList), null);
                    prop1.SetGetMethod(getMethod);
                    // The item getter is null when the item type is not described, and
                    // CreateGetter then resolves ItemTypeName by name.
                    CreateGetter(getMethod, typeof(ArrayList), parentNames + SEP + pd1.Name, (MethodInfo)name2instanceGetter[pd1.ItemTypeName], pd1.ItemTypeName);
                }
                else
                {
                    PropertyBuilder prop = tb.DefineProperty(parentNames + SEP + pd1.Name, PropertyAttributes.None, propType, new Type[0]);
                    MethodBuilder getMethod = tb.DefineMethod("get_" + parentNames + SEP + pd1.Name, MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName, propType, null);
                    prop.SetGetMethod(getMethod);
                    CreateGetter(getMethod, propType, parentNames + SEP + pd1.Name, (MethodInfo)name2instanceGetter[pd1.ItemTypeName], pd1.ItemTypeName);
                }
            }

        }

        /// <summary>
        /// Returns the singleton getter of a generated pair class named Pair#key#value, e.g.
        /// Pair#System.String#System.Int32, creating it on first use. The getter is cached before
        /// Key and Value are defined and the type is created at once, so later dictionaries with
        /// the same key and value types share it.
        /// </summary>
        private MethodInfo GetKeyValuePairGetter(string keyTypeName, string valueTypeName, Hashtable name2instanceGetter)
        {
            string name = "Pair" + "#" + keyTypeName + "#" + valueTypeName;
            if (name2PairInstanceGetter.Contains(name))
                return (MethodInfo)name2PairInstanceGetter[name];

            TypeBuilder tb = module.DefineType(name);
            ConstructorInfo ci = tb.DefineDefaultConstructor(MethodAttributes.Public);
            MethodInfo instanceGetter = CreateInstanceGetter(tb, ci);
            name2PairInstanceGetter[name] = instanceGetter;

            this.DefineProperty(tb, "Key", keyTypeName, name2instanceGetter);
            this.DefineProperty(tb, "Value", valueTypeName, name2instanceGetter);

            tb.CreateType();
            return instanceGetter;
        }

        /// <summary>
        /// Adds one read-only property to a pair class: a described type name gives an ArrayList
        /// holding that type's singleton, any other name is resolved to a real type with a sample
        /// value, and an unknown name adds nothing.
        /// </summary>
        private void DefineProperty(TypeBuilder tb, string name, string typeName, Hashtable name2instanceGetter)
        {
            Type keyProp;
            MethodInfo instanceGetter;
            if (name2instanceGetter.Contains(typeName))
            {
                keyProp = typeof(ArrayList);
                instanceGetter = (MethodInfo)name2instanceGetter[typeName];
            }
            else
            {
                keyProp = ClassForName(typeName);
                if (keyProp == null)
                {
                    return;
                }
                instanceGetter = null;
            }
            PropertyBuilder prop = tb.DefineProperty(name, PropertyAttributes.None, keyProp, new Type[0]);
            MethodBuilder getMethod = tb.DefineMethod("get_" + name, MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName, keyProp, null);
            prop.SetGetMethod(getMethod);
            CreateGetter(getMethod, keyProp, name, instanceGetter, null);
        }

        /// <summary>
        /// Emits a static lazily created singleton: load the field, jump to the return if it is
        /// non-null, otherwise construct with the default constructor and store, then load and
        /// return the field. The first call builds the instance and every later call returns the
        /// same object.
        /// </summary>
        private static MethodBuilder CreateInstanceGetter(TypeBuilder tb, ConstructorInfo ci)
        {
            FieldInfo singleton = tb.DefineField("singleton", tb, FieldAttributes.Private | FieldAttributes.Static);
            MethodBuilder instanceGetter =
                tb.DefineMethod("GetSingleton", MethodAttributes.FamANDAssem|MethodAttributes.Family | MethodAttributes.Static, tb, null);

            ILGenerator ilg = instanceGetter.GetILGenerator();
            Label labelInstanceTrue = ilg.DefineLabel();
            
            ilg.Emit(OpCodes.Ldsfld, singleton);
            ilg.Emit(OpCodes.Brtrue_S, labelInstanceTrue);
            
            ilg.Emit(OpCodes.Newobj, ci);
            ilg.Emit(OpCodes.Stsfld, singleton);

            ilg.MarkLabel(labelInstanceTrue);
            ilg.Emit(OpCodes.Ldsfld, singleton);
            ilg.Emit(OpCodes.Ret);
            return instanceGetter;
        }

        /// <summary>
        /// The setter body is a single ret, so the argument is ignored and the property keeps
        /// returning its sample value.
        /// </summary>
        private static void CreateFaultySetter(MethodBuilder setMethod)
        {
            ILGenerator setp = setMethod.GetILGenerator();
            setp.Emit(OpCodes.Ret);
        }

        /// <summary>
        /// Emits the whole getter body. For a collection type the stack holds list, list, item; Add
        /// consumes one list and the item and pushes the new index, which is popped, leaving the
        /// list with one element to return. The item is the singleton from itemTypeGetter when
        /// given, otherwise a sample value of the item type resolved by name, boxed for value
        /// types. Other property types return a sample value from CreateDummyValue.
        /// </summary>
        private void CreateGetter(MethodBuilder getMethod, Type propType, string propName, MethodInfo itemTypeGetter, string itemTypeName)
        {
            ILGenerator getp = getMethod.GetILGenerator();
            if (IsICollection(propType))
            {
                getp.Emit(OpCodes.Newobj, typeof(ArrayList).GetConstructor(new Type[0]));
                getp.Emit(OpCodes.Dup);

                if (itemTypeGetter != null)
                {
                    getp.Emit(OpCodes.Call, itemTypeGetter);
                }
                else
                {
                    Type t = ClassForName(itemTypeName);
                    if (t == null)
                    {
                        // An unresolved item type yields an empty list.
                        getp.Emit(OpCodes.Pop);
                        getp.Emit(OpCodes.Ret);
                        return;
                    }
                    this.CreateDummyValue(t, getp, propName);
                    if (t.IsValueType)
                    {
                        getp.Emit(OpCodes.Box, t);
                    }
                }

                getp.Emit(OpCodes.Callvirt, typeof(ArrayList).GetMethod("Add", new Type[] { typeof(object) }));
                getp.Emit(OpCodes.Pop);
                getp.Emit(OpCodes.Ret);
            }
            else
            {
                this.CreateDummyValue(propType, getp, propName);
                getp.Emit(OpCodes.Ret);
            }
        }

        /// <summary>
        /// True for ICollection and any type implementing it, including IList, ArrayList and
        /// Hashtable; GenerateProxy stores it as the description's collection flag.
        /// </summary>
        static bool IsICollection(Type t)
        {
            return typeof(ICollection).IsAssignableFrom(t);
        }

        /// <summary>
        /// Every IDictionary is also an ICollection, so a described dictionary takes the collection
        /// branch in CreateTypes; the IDictionary branch there is reached only for types that were
        /// not described.
        /// </summary>
        static bool IsIDictionary(Type t)
        {
            return typeof(IDictionary).IsAssignableFrom(t);
        }

        /// <summary>
        /// Pushes one sample value of propType for the caller's ret or Add. Nullable&lt;T&gt; is
        /// unwrapped to T, the T value is pushed and then wrapped again, so int? yields 12345 as
        /// int?. Unsigned types share the signed constants, strings return the property name, and
        /// any unlisted type, including every class except Object, yields null.
        /// </summary>
        private void CreateDummyValue(Type propType, ILGenerator ilGen, string propName)
        {
            Type nullableType = null;
            
            if (propType.IsGenericType && propType.GetGenericTypeDefinition() == typeof(System.Nullable<>))
            {
                nullableType = propType;
                propType = propType.GetGenericArguments()[0];
            }

            if (propType == typeof(Byte) || propType == typeof(SByte))
            {
                ilGen.Emit(OpCodes.Ldc_I4_S, (sbyte)123);
            }
            else if (propType == typeof(Int16) || propType == typeof(UInt16))
            {
                ilGen.Emit(OpCodes.Ldc_I4, 1234);
            }
            else if (propType == typeof(Int32) || propType == typeof(UInt32))
            {
                ilGen.Emit(OpCodes.Ldc_I4, 12345);
            }
            else if (propType == typeof(Int64) || propType == typeof(UInt64))
            {
                // Loads a 32-bit constant and widens it with conv.i8, so no 64-bit literal is
                // needed.
                ilGen.Emit(OpCodes.Ldc_I4, 123456);
                ilGen.Emit(OpCodes.Conv_I8);
            }
            else if (propType == typeof(String))
            {
                ilGen.Emit(OpCodes.Ldstr, propName);
            }
            else if (propType == typeof(float))
            {
                ilGen.Emit(OpCodes.Ldc_R4, (float)12.34);
            }
            else if (propType == typeof(Double))
            {
                ilGen.Emit(OpCodes.Ldc_R8, (double)123.456);
            }
            else if (propType == typeof(Char))
            {
                ilGen.Emit(OpCodes.Ldc_I4_S, 'a');
            }
            else if (propType == typeof(Boolean))
            {
                ilGen.Emit(OpCodes.Ldc_I4_1);
            }
            else if (propType == typeof(DateTime))
            {
                // The date is read while emitting, so every call to the getter returns the day the
                // types were generated, not the current day.
                DateTime now = DateTime.Now;
                ilGen.Emit(OpCodes.Ldc_I4, now.Year);
                ilGen.Emit(OpCodes.Ldc_I4, now.Month);
                ilGen.Emit(OpCodes.Ldc_I4, now.Day);
                ilGen.Emit(OpCodes.Newobj, typeof(DateTime).GetConstructor(new Type[] { typeof(int), typeof(int), typeof(int) }));
            }
            else if(propType == typeof(TimeSpan))
            {
                ilGen.Emit(OpCodes.Ldc_I4, 12);
                ilGen.Emit(OpCodes.Ldc_I4, 3);
                ilGen.Emit(OpCodes.Ldc_I4, 4);
                ilGen.Emit(OpCodes.Ldc_I4, 5);
                ilGen.Emit(OpCodes.Newobj, typeof(TimeSpan).GetConstructor(new Type[] { typeof(int), typeof(int), typeof(int) ,typeof(int)}));
            }
            else if (propType == typeof(Decimal))
            {
                ilGen.Emit(OpCodes.Ldc_I4, 1234567);
                ilGen.Emit(OpCodes.Newobj, typeof(Decimal).GetConstructor(new Type[] { typeof(int) }));
            }
            else if (propType == typeof(Object))
            {
                ilGen.Emit(OpCodes.Newobj, typeof(Object).GetConstructor(new Type[] { }));
            }
            else if (propType == typeof(Guid))
            {
                ilGen.Emit(OpCodes.Ldstr, "12345678-90AB-CDEF-0000-000000000000");
                ilGen.Emit(OpCodes.Newobj, typeof(Guid).GetConstructor(new Type[] { typeof(string) }));
            }
            else
            {
                ilGen.Emit(OpCodes.Ldnull);
            }

            if (nullableType != null)
            {
                // The Nullable constructor takes the underlying type, which is why propType was
                // unwrapped first.
                ilGen.Emit(OpCodes.Newobj, nullableType.GetConstructor(new Type[] { propType }));
            }
        }

        /// <summary>
        /// Culture-sensitive, case-insensitive comparison used when matching identity and version
        /// field names.
        /// </summary>
        private static bool EqualsIgnoreCase(string a, string b)
        {
            return string.Compare(a, b, true) == 0;
        }

        /// <summary>
        /// Returns the FieldAlias field name found on the property, searching inherited
        /// declarations too, or null; callers match identity and version names against it as a
        /// second name.
        /// </summary>
        static string GetAliasedFieldName(PropertyInfo pi)
        {
            // Pull the FieldAlias attribute off the property
            FieldAliasAttribute fieldAliasAttr = System.Attribute.GetCustomAttribute(pi, typeof(FieldAliasAttribute), true) as FieldAliasAttribute;
            if (fieldAliasAttr != null)
            {
                return fieldAliasAttr.FieldName;
            }
            return null;
        }

        /// <summary>
        /// Null when the type carries no such attribute, in which case only DataObjectField and
        /// DataObjectKey can mark identity.
        /// </summary>
        private static PersistentAttribute GetPersistentAttribute(Type type)
        {
            return System.Attribute.GetCustomAttribute(type, typeof(PersistentAttribute), true) as PersistentAttribute;
        }

        /// <summary>
        /// Summarises a CLR type as the TypeDescription that travels back to the parent domain:
        /// name, value-type, collection and dictionary flags, and one entry per public property.
        /// Enum properties are recorded as string, other generic types except Nullable become
        /// ArrayList with one type argument or Hashtable with more, and item, key and value types
        /// come from GetItemTypeAttribute, each missing one defaulting to object.
        /// </summary>
        private object GenerateProxy(Type t)
        {
            TypeDescription type = new TypeDescription(t.FullName, t.IsValueType, IsICollection(t), IsIDictionary(t));
            PersistentAttribute persistentAttribute = GetPersistentAttribute(t);
            foreach (PropertyInfo pi in t.GetProperties())
            {
                string aliasedField = GetAliasedFieldName(pi);
                bool isVersion = IsVersionField(t, pi, aliasedField, persistentAttribute);
                bool isIdentity = IsIdentityField(t, pi, aliasedField, persistentAttribute);
                bool isReadonly = !pi.CanWrite;
                if (pi.PropertyType.IsEnum)
                {
                    type.AddProperty(pi.Name, typeof(string), isIdentity, isVersion, isReadonly, aliasedField);
                }
                else
                {
                    ItemTypeAttribute item = GetItemTypeAttribute(pi);
                    Type properType = pi.PropertyType;
                    if (properType.IsGenericType && properType.GetGenericTypeDefinition() != typeof(Nullable<>))
                    {
                        if (properType.GetGenericArguments().Length == 1)
                        {
                            properType = typeof(ArrayList);
                        }
                        else
                        {
                            properType = typeof(Hashtable);
                        }
                    }
                    if(item == null)
                        type.AddProperty(pi.Name, properType, isIdentity, isVersion, isReadonly, aliasedField);
                    else
                        type.AddProperty(pi.Name, properType, item.ItemType ?? typeof(object), item.KeyType ?? typeof(object), item.ValueType ?? typeof(object), isIdentity, isVersion, isReadonly, aliasedField);
                }
            }
            return type;
        }

        /// <summary>
        /// Decides whether a property belongs to the identity. Candidate names come from the
        /// persistent attribute's IdentityField or, failing that, the public instance fields of its
        /// Identity type; a leading underscore is stripped, so _id matches a property Id or an
        /// alias id, ignoring case. A DataObjectField marked as primary key, or a property named
        /// DataObjectKey on an IDataObjectKey type, also counts.
        /// </summary>
        private static bool IsIdentityField(Type t, PropertyInfo pi, string aliasedField, PersistentAttribute pa)
        {
            bool isDataObject = typeof(IDataObjectKey).IsAssignableFrom(t);
            string[] identityFields = null;
            if (pa != null)
            {
                if (!string.IsNullOrEmpty(pa.IdentityField))
                {
                    identityFields = new string[] { pa.IdentityField };
                }
                if (identityFields == null)
                {
                    Type idType = pa.Identity;
                    identityFields = GetMultipleFieldIdentityFields(idType);
                }

                if (identityFields != null)
                {
                    for (int i = 0; i < identityFields.Length; i++)
                    {
                        if (identityFields[i] != null && identityFields[i][0] == '_')
                        {
                            identityFields[i] = identityFields[i].Substring(1);
                        }
                    }
                }
            }
            if (identityFields != null)
            {
                foreach (string idf in identityFields)
                {
                    if (EqualsIgnoreCase(idf, pi.Name))
                    {
                        return true;
                    }
                }
            }
            if (identityFields != null && aliasedField != null)
            {
                foreach (string idf in identityFields)
                {
                    if (EqualsIgnoreCase(idf, aliasedField))
                        return true;
                }
            }
            DataObjectFieldAttribute doatrAttr = System.Attribute.GetCustomAttribute(pi, typeof(DataObjectFieldAttribute), true) as DataObjectFieldAttribute;
            if (doatrAttr != null && doatrAttr.PrimaryKey == true)
                return true;

            if (isDataObject && pi.Name.Equals("DataObjectKey"))
                return true;

            return false;
        }

        /// <summary>
        /// Returns the public instance field names of the identity type, an empty array when it has
        /// none, or null when no identity type is given.
        /// </summary>
        static string[] GetMultipleFieldIdentityFields(Type idType)
        {
            string[] result = null;
            if (idType != null)
            {
                FieldInfo[] fields = idType.GetFields(BindingFlags.Instance | BindingFlags.Public);
                result = new string[fields.Length];
                for (int i = 0; i < fields.Length; i++)
                {
                    result[i] = fields[i].Name;
                }
            }
            return result;
        }

        /// <summary>
        /// Same matching as IsIdentityField but against the single VersionField name; a
        /// DataObjectKey property on an IDataObjectKey type counts as both version and identity.
        /// </summary>
        private static bool IsVersionField(Type t, PropertyInfo pi, string aliasedField, PersistentAttribute pa)
        {
            bool isDataObject = typeof(IDataObjectKey).IsAssignableFrom(t);
            string versionField = null;
            if (pa != null)
            {
                versionField = pa.VersionField;
                if (versionField != null && versionField[0] == '_')
                {
                    versionField = versionField.Substring(1);
                }
            }
            if (versionField != null && EqualsIgnoreCase(versionField, pi.Name))
            {
                return true;
            }
            if (versionField != null && aliasedField != null)
            {
                if (EqualsIgnoreCase(versionField, aliasedField))
                    return true;
            }
            if (isDataObject && pi.Name.Equals("DataObjectKey"))
                return true;

            return false;
        }

        /// <summary>
        /// Returns the attribute's KeyType, which may itself be null, or object when no ItemType
        /// attribute is found.
        /// </summary>
        private Type GetKeyType(PropertyInfo pi)
        {
            ItemTypeAttribute itemType = GetItemTypeAttribute(pi);
            if (itemType != null)
                return itemType.KeyType;
            return typeof(object);
        }

        /// <summary>
        /// Like GetKeyType, for the value type.
        /// </summary>
        private Type GetValueType(PropertyInfo pi)
        {
            ItemTypeAttribute itemType = GetItemTypeAttribute(pi);
            if (itemType != null)
                return itemType.ValueType;
            return typeof(object);
        }

        /// <summary>
        /// Like GetKeyType, for the item type.
        /// </summary>
        private Type GetItemType(PropertyInfo pi)
        {
            ItemTypeAttribute itemType = GetItemTypeAttribute(pi);
            if (itemType != null)
                return itemType.ItemType;
            return typeof(object);
        }

        /// <summary>
        /// Looks up item type information for a collection-like property, in this order: the
        /// generic type of the aliased backing field, a single ItemType attribute on that field, a
        /// single ItemType attribute on the property, the property's own generic type, and finally
        /// a field named after the property.
        /// </summary>
        private ItemTypeAttribute GetItemTypeAttribute(PropertyInfo pi)
        {
            if (!ItemAttributePossible(pi.PropertyType))
                return null;

            FieldInfo aliasedField = PropertyDescriptorHelper.GetAliasedField(pi, false);
            if (aliasedField != null)
            {
                if (aliasedField.FieldType.IsGenericType)
                {
                    return PropertyDescriptorHelper.DeductItemTypeFromGeneric(aliasedField.FieldType);
                }
                object[] attrs = aliasedField.GetCustomAttributes(typeof(ItemTypeAttribute), false);
                if (attrs != null)
                {
                    if (attrs.Length == 1)
                        return (ItemTypeAttribute)attrs[0];
                }
            }

            object[] attr = pi.GetCustomAttributes(typeof(ItemTypeAttribute), true);
            if (attr.Length == 1)
            {
                return (ItemTypeAttribute)attr[0];
            }
            if (pi.PropertyType.IsGenericType)
            {
                return PropertyDescriptorHelper.DeductItemTypeFromGeneric(pi.PropertyType);
            }

            object[] attrs1 = null;
            Type t = pi.DeclaringType;
            string propertyName = pi.Name;
            string lower = propertyName.ToLower();
            // Lowers only the first character: lower holds the fully lowered name, and its first
            // letter is joined to the rest of the original, so OrderLines becomes orderLines.
            propertyName = lower.Substring(0, 1) + propertyName.Substring(1, propertyName.Length - 1);
            FieldInfo lowcaseField = t.GetField(propertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);
            if (lowcaseField != null)
            {
                attrs1 = lowcaseField.GetCustomAttributes(typeof(ItemTypeAttribute), false);
            }
            else
            {
                // The underscore-prefixed field, matched ignoring case, is tried only when the
                // lowered name finds no field at all; a field found without the attribute ends the
                // search with null.
                lowcaseField = t.GetField("_" + propertyName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);
                if (lowcaseField != null)
                {
                    attrs1 = lowcaseField.GetCustomAttributes(typeof(ItemTypeAttribute), false);
                }
            }
            if (attrs1 == null || (attrs1.Length == 0))
                return null;
            return (ItemTypeAttribute)attrs1[0];
        }

        /// <summary>
        /// Strings and value types never carry item information; every IDictionary and ICollection
        /// is also IEnumerable, so the result is true exactly for non-string reference types that
        /// implement IEnumerable.
        /// </summary>
        private static bool ItemAttributePossible(Type t)
        {
            if (typeof(string) == t || t.IsValueType)
                return false;
            if (typeof(IDictionary).IsAssignableFrom(t))
                return true;
            if (typeof(ICollection).IsAssignableFrom(t))
                return true;
            if (typeof(IEnumerable).IsAssignableFrom(t))
                return true;
            return false;

        }
    }
}
