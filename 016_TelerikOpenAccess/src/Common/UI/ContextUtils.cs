/*
 * Finds OpenAccess context candidates in a Visual Studio project and in the projects it
 * references, and turns each one into context data for the UI. There are three kinds of candidate:
 * compiled context types, .rlinq files found by walking project items, and fluent metadata source
 * types. Candidate types come from one type discovery service per project, obtained through
 * DynamicTypeService and the project's IVsHierarchy, and are merged with duplicates removed before
 * filtering. Metadata and connection string names are read by reflection from private static
 * fields first. Only when those give nothing does the code construct the context, read from it,
 * and dispose it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using Microsoft.VisualStudio.DataTools.Interop;
using EnvDTE;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Design;
using Microsoft.VisualStudio.Shell.Interop;
using VSLangProj;
using VsWebSite;
using IServiceProvider = System.IServiceProvider;
using Microsoft.VisualStudio.Data.Services;

using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// A helper class for getting needed information about a mapping or context.
    /// </summary>
    internal class ContextUtils
    {
        /// <summary>
        /// Gets the assembly/.rlinq file names structure from the given project and its referenced projects. 
        /// </summary>
        internal static IList<KeyValuePair<string, IList<string>>> GetRlinqFilesPaths(Project activeProject)
        {
            // Each entry pairs a project's assembly name with the .rlinq file paths found in that
            // project, one entry per project even when it has no .rlinq files.
            var projectItemsOutput = new List < KeyValuePair<string, IList<string>>>();

            // Only VSProject-based projects are searched; anything else, such as a web site, gives
            // an empty list.
            VSProject vsProject = activeProject.Object as VSProject;
            if (vsProject != null)
            {
                // The active project is listed first, so its entry comes before those of its
                // referenced projects.
                List<Project> selectedProjects = new List<Project>();
                selectedProjects.Add(activeProject);

                foreach (Reference projectRef in vsProject.References)
                {
                    if (projectRef != null)
                        if (!string.IsNullOrEmpty(projectRef.Name) && projectRef.Type == prjReferenceType.prjReferenceTypeAssembly && projectRef.SourceProject != null)
                        {
                            selectedProjects.Add(projectRef.SourceProject);
                        }
                }

                foreach (Project project in selectedProjects)
                {
                    // The key is the AssemblyName project property, not the project name, so it
                    // matches the compiled assembly that holds the context.
                    string assemblyName = project.Properties.Item("AssemblyName").Value as string;

                    IList<string> rlinqFileList = new List<string>();
                    TraverseProjectItemsForRlinqFiles(rlinqFileList, project.ProjectItems);
                    projectItemsOutput.Add(new KeyValuePair<string, IList<string>>(assemblyName, rlinqFileList));
                }
            }

            return projectItemsOutput;
        }

        /// <summary>
        /// Recursively walks the item tree depth first, appending to the shared list, so file order
        /// follows the Solution Explorer nesting.
        /// </summary>
        private static void TraverseProjectItemsForRlinqFiles(IList<string> rlinqFiles, EnvDTE.ProjectItems projectItems)
        {
            // Items such as plain files can have a null child collection, which ends the
            // recursion.
            if (projectItems == null)
                return;

            foreach (EnvDTE.ProjectItem projectItem in projectItems)
            {
                if (projectItem.Name.EndsWith(RlinqContextData.RlinqFilesExtension))
                {
                    // The path the item reports at index 0 is stored, not its display name.
                    string rlinqFileName = projectItem.get_FileNames(0);
                    rlinqFiles.Add(rlinqFileName);
                }

                // The walk goes into every item's children, including folders and the .rlinq item
                // itself, so nested files are found.
                TraverseProjectItemsForRlinqFiles(rlinqFiles, projectItem.ProjectItems);
            }
        }

        /// <summary>
        /// Collects subclasses of baseType from the active project and the projects it references,
        /// then drops types that do not pass the generic-type check or that come from OpenAccess's
        /// own assemblies.
        /// </summary>
        internal static IEnumerable<Type> GetCandidateTypes(EnvDTE.Project activeProject, Type baseType)
        {
            List<Project> selectedProjects = new List<Project>();
            selectedProjects.Add(activeProject);

            VSProject vsProject = activeProject.Object as VSProject;
            if (vsProject != null)
            {
                foreach (Reference projectRef in vsProject.References)
                {
                    if (projectRef != null)
                        if (projectRef.Type == prjReferenceType.prjReferenceTypeAssembly && projectRef.SourceProject != null)
                        {
                            selectedProjects.Add(projectRef.SourceProject);
                        }
                }
            }

            // Web site projects expose references through VSWebSite rather than VSProject, so both
            // shapes are handled; at most one of these two blocks applies to a project.
            VSWebSite vsWebSite = activeProject.Object as VSWebSite;
            if (vsWebSite != null)
            {
                foreach (AssemblyReference projectRef in vsWebSite.References)
                {
                    if (projectRef != null && projectRef.ReferencedProject != null)
                    {
                        selectedProjects.Add(projectRef.ReferencedProject);
                    }
                }
            }
            // The same type can be reported by more than one project's discovery service, so a set
            // removes the repeats.
            HashSet<Type> typeSet = new HashSet<Type>();

            foreach (Project selectedProject in selectedProjects)
            {
                var typeDiscoveryService = GetTypeDiscoveryService(selectedProject);
                if (typeDiscoveryService != null)
                {
                    // Passing true excludes global types, so framework and GAC assemblies are not
                    // scanned.
                    foreach (Type type in typeDiscoveryService.GetTypes(baseType, true))
                    {
                        typeSet.Add(type);
                    }
                }
            }

            Func<Type, bool> criteria = t => Utils.IsValidGenericType(t)  && !TypeIsFromOpenAccessAssembly(t);
            // The filter is lazy: it runs each time the result is enumerated, not here.
            return typeSet.Where(criteria);
        }

        internal static bool TypeIsFromOpenAccessAssembly(Type type)
        {
            // The simple assembly name is compared exactly and case-sensitively against the three
            // names below.
            string assemblyName = type.Assembly.GetName().Name;

            bool isOpenAccess35Beta = "Telerik.OpenAccess.35.Extensions".Equals(assemblyName);
            bool isOpenAccess40Extensions = "Telerik.OpenAccess.40.Extensions".Equals(assemblyName);
            bool isOpenAccess = "Telerik.OpenAccess".Equals(assemblyName);

            return isOpenAccess35Beta || isOpenAccess40Extensions || isOpenAccess;
        }

        internal static IEnumerable<Type> GetFluentCandidateTypes(EnvDTE.Project activeProject)
        {
            IEnumerable<Type> types = GetCandidateTypes(activeProject, typeof(MetadataSource));
            IList<Type> result = new List<Type>();

            foreach (Type type in types)
            {
                // IsAssignableFrom is called on the candidate, so a type is skipped when
                // XmlMetadataSourceBase or AttributesMetadataSource can be assigned to it, that
                // is, when it is one of those types or a base of them.
                if (type.IsAssignableFrom(typeof(XmlMetadataSourceBase)) || type.IsAssignableFrom(typeof(AttributesMetadataSource)))
                {
                    continue;
                }

               result.Add(type);
            }

            return result; ;
        }

        /// <summary>
        /// Any exception, including failure to find the active project, makes this return null
        /// rather than an empty sequence, so callers must check for null.
        /// </summary>
        internal static IEnumerable<Type> GetContextCandidateTypes(IServiceProvider serviceProvider)
        {
            try
            {
                Project activeProject = Utils.GetActiveProject(serviceProvider);
                return GetContextCandidateTypes(activeProject);
            }
            catch
            {
                return null;
            }
        }

        private static IEnumerable<Type> GetContextCandidateTypes(EnvDTE.Project activeProject)
        {
            return GetCandidateTypes(activeProject, (typeof(OpenAccessContextBase)));
        }

        /// <summary>
        /// This overload takes an OLE service provider directly instead of building one from the
        /// project, and returns null when DynamicTypeService is unavailable.
        /// </summary>
        private static ITypeDiscoveryService GetTypeDiscoveryService(Project project, Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider)
        {
            DynamicTypeService dynamicTypeService = Utils.GetService(typeof(DynamicTypeService),
                    serviceProvider) as DynamicTypeService;
            if (dynamicTypeService == null)
            {
                return null;
            }

            IVsHierarchy hierarchy = GetVsHierarchy(project, serviceProvider);
            return dynamicTypeService.GetTypeDiscoveryService(hierarchy);
        }

        private static IVsHierarchy GetVsHierarchy(Project project, Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider)
        {
            IVsSolution solution = Utils.GetService(typeof(SVsSolution), serviceProvider) as IVsSolution;

            IVsHierarchy hierarchy = null;
            // The hierarchy is looked up by the project's unique name; the out value is returned
            // as the solution sets it.
            solution.GetProjectOfUniqueName(project.UniqueName, out hierarchy);

            return hierarchy;
        }

        /// <summary>
        /// Gets the type discovery service.
        /// The type discovery service enumerates the types, defined in a project. 
        /// </summary>
        /// <param name="project">The project.</param>
        public static ITypeDiscoveryService GetTypeDiscoveryService(Project project)
        {
            // Projects that are not VSProject, such as web sites, get no discovery service, so
            // GetCandidateTypes adds nothing for them, though their referenced projects are still
            // searched.
            VSProject vsProject = project.Object as VSProject;
            if (vsProject == null)
            {
                return null;
            }

            DynamicTypeService dynamicTypeService = null;
            // The provider is disposed when this block ends; only the DynamicTypeService obtained
            // from it is used afterwards.
            using (ServiceProvider provider = ToServiceProvider(project))
            {
                if (provider == null)
                {
                    return null;
                }

                dynamicTypeService = provider.GetService(typeof(DynamicTypeService)) as DynamicTypeService;
                if (dynamicTypeService == null)
                {
                    return null;
                }
            }

            // ToHierarchy builds and disposes its own service provider rather than reusing the one
            // above.
            IVsHierarchy hierarchy = ToHierarchy(project);
            if (hierarchy == null)
            {
                return null;
            }

            return dynamicTypeService.GetTypeDiscoveryService(hierarchy);
        }

        /// <summary>
        /// Converts a project to a service provider object. The returned object can then be used to request access to services.
        /// If this is called on a null value argument, this will throw an System.ArgumentNullException.
        /// </summary>
        public static ServiceProvider ToServiceProvider(Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "The given parameter cannot be null.");
            }

            // The project's DTE object is wrapped as an OLE service provider; the caller owns the
            // returned ServiceProvider and should dispose it, as the callers in this class do.
            return new ServiceProvider(project.DTE as Microsoft.VisualStudio.OLE.Interop.IServiceProvider);
        }

        /// <summary>
        /// Converts a project to a hierarchy object.
        /// If this is called on a null value argument, this will throw an System.ArgumentNullException.
        /// </summary>
        public static IVsHierarchy ToHierarchy(Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "The given parameter cannot be null.");
            }

            ServiceProvider serviceProvider = ToServiceProvider(project);
            if (serviceProvider == null)
            {
                return null;
            }

            IVsSolution solution = null;
            // The solution service is taken before the provider is disposed and is still used
            // after the using block ends.
            using (serviceProvider)
            {
                solution = serviceProvider.GetService(typeof(SVsSolution)) as Microsoft.VisualStudio.Shell.Interop.IVsSolution;
                if (solution == null)
                {
                    return null;

                }
            }

            IVsHierarchy hierarchy = null;
            solution.GetProjectOfUniqueName(project.UniqueName, out hierarchy);

            return hierarchy;
        }

        internal static IList<OpenAccessContextDataBase> GetReflectionContextDataFrom(Project activeProject)
        {
            // A null project gives an empty list instead of an exception.
            var candidateTypes = activeProject != null ? ContextUtils.GetContextCandidateTypes(activeProject) : Enumerable.Empty<Type>();
            IList<OpenAccessContextDataBase> pageDataList = new List<OpenAccessContextDataBase>();
            foreach (Type candidateType in candidateTypes)
            {
                var pageData = new OpenAccessContextData(candidateType);
                pageDataList.Add(pageData);
            }

            return pageDataList;
        }

        internal static IList<OpenAccessContextDataBase> GetRlinqContextDataFromProject(Project activeProject)
        {
            var pageDataList = new List<OpenAccessContextDataBase>();
            if (activeProject != null)
            {
                // Get a list of .rlinq files
                IList<KeyValuePair<string, IList<string>>> rlinqFileList = ContextUtils.GetRlinqFilesPaths(activeProject);
                // Each .rlinq path becomes its own context data entry, tagged with the assembly
                // name of the project that holds it; for example, two files in a project whose
                // AssemblyName is "Model" give two entries keyed "Model".
                foreach (var assemblyAndRlinqFiles in rlinqFileList)
                {
                    string assemblyName = assemblyAndRlinqFiles.Key;
                    foreach (var rlinqFile in assemblyAndRlinqFiles.Value)
                    {
                        pageDataList.Add(new RlinqContextData(assemblyName, rlinqFile));
                    }
                }
            }

            return pageDataList;
        }

        internal static IList<OpenAccessContextDataBase> GetFluentContextDataFromProject(Project activeProject)
        {
            var candidateTypes = activeProject != null ? ContextUtils.GetFluentCandidateTypes(activeProject) : Enumerable.Empty<Type>();

            // This is the default language identifier used when there is no active project. Note
            // that GetFluentCandidateTypes above is skipped when there is no active project.
            string projectLanguage = "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}";
            if (activeProject != null)
            {
                // With a project, the language GUID comes from its code model, so
                // FluentContextData is built with the project's actual language.
                projectLanguage = activeProject.CodeModel.Language;
            }

            IList<OpenAccessContextDataBase> pageDataList = new List<OpenAccessContextDataBase>();
            foreach (Type candidateType in candidateTypes)
            {
                var pageData = new FluentContextData(candidateType, projectLanguage);
                pageDataList.Add(pageData);
            }

            return pageDataList;
        }

        /// <summary>
        /// Lookup order: static fields first, which avoids constructing the context; otherwise a
        /// temporary instance is built. Returns null for a null type and throws
        /// IncompatibleFluentContextException when no instance can be made.
        /// </summary>
        public static MetadataContainer GetMetadataContainer(Type contextType)
        {
            if (contextType == null)
            {
                return null;
            }

            MetadataContainer metadataContainer = GetMetadataContainerFromStaticFields(contextType);
            if(metadataContainer != null)
            {
                return metadataContainer;
            }

            OpenAccessContextBase dataContext = GetInitializedDataContext(contextType);
            if (dataContext != null)
            {
                // Metadata is read before Dispose so the container is taken while the context is
                // still alive.
                metadataContainer = dataContext.Metadata;
                dataContext.Dispose();
            }
            else
            {
                // We cannot load the data context
                string messageText = string.Format("Type '{0}' is currently incompatible with Add OpenAccess Service Wizard.\r\n" + 
                "In order to make it compatible please follow the online instructions.", contextType.FullName);
                throw new IncompatibleFluentContextException(messageText);
            }

            return metadataContainer;
        }

        /// <summary>
        /// Prefers a public constructor with a single string parameter and falls back to a public
        /// parameterless one. Returns null if neither exists or neither result is an
        /// OpenAccessContextBase; exceptions from a constructor are not caught here.
        /// </summary>
        private static OpenAccessContextBase GetInitializedDataContext(Type contextType)
        {
            OpenAccessContextBase dataContext = null;

            var ctors = contextType.GetConstructors();
            var ctorWith1StringArgument = ctors
                .Select(ctor => new { ctor, parameters = ctor.GetParameters() })
                .Where(c => c.parameters.Count() == 1 && c.parameters.First().ParameterType == typeof(string))
                .Select(c => c.ctor)
                .FirstOrDefault();

            if (ctorWith1StringArgument != null)
            {
                // The string argument is a new GUID string on every call, not any configured name.
                dataContext = ctorWith1StringArgument.Invoke(new object[] { Guid.NewGuid().ToString() }) as OpenAccessContextBase;
            }

            // The fallback also runs when the string constructor exists but its result is not an
            // OpenAccessContextBase.
            if (dataContext == null)
            {
                var parameterlessCtor = ctors.Where(ctor => !ctor.GetParameters().Any()).FirstOrDefault();
                if (parameterlessCtor != null)
                {
                    dataContext = parameterlessCtor.Invoke(new object[0]) as OpenAccessContextBase;
                }
            }

            return dataContext;
        }

        /// <summary>
        /// Reads the private static "metadataSource" field and builds the model from it; the
        /// "metadataContainer" field is tried only when no "metadataSource" field exists at all. If
        /// "metadataSource" exists but holds null, the result is null and the container field is
        /// never checked.
        /// </summary>
        private static MetadataContainer GetMetadataContainerFromStaticFields(Type contextType)
        {
            MetadataContainer result = null;

            FieldInfo staticField = contextType.GetField("metadataSource", BindingFlags.Static | BindingFlags.NonPublic);
            if (staticField != null)
            {
                var metadataSource = staticField.GetValue(null) as MetadataSource;
                if (metadataSource != null)
                {
                    // GetModel is called on every lookup, so each call builds the model from the
                    // source again.
                    result = metadataSource.GetModel();
                }
            }
            else
            {
                staticField = contextType.GetField("metadataContainer", BindingFlags.Static | BindingFlags.NonPublic);
                if (staticField != null)
                {
                    var container = staticField.GetValue(null) as MetadataContainer;
                    if (container != null)
                    {
                        result = container;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns string.Empty for a null type. Otherwise it reads the private static
        /// "connectionStringName" field, and if that is null or empty, it builds an instance with a
        /// parameterless constructor and reads the base class's private "connectionString" field.
        /// </summary>
        public static string GetConnectionStringNameForContext(Type contextType)
        {
            string result = string.Empty;
            if (contextType != null)
            {
                FieldInfo staticField = contextType.GetField("connectionStringName", BindingFlags.Static | BindingFlags.NonPublic);
                if (staticField != null)
                {
                    // If the field holds a non-string or null, result becomes null; should the
                    // fallback below then fail, the method returns null, not string.Empty.
                    result = staticField.GetValue(null) as string;
                }

                if (string.IsNullOrEmpty(result))
                {
                    // The field is looked up on OpenAccessContextBase itself, because a private
                    // instance field declared by a base class cannot be reached through the
                    // derived type.
                    FieldInfo fieldInfo = typeof(OpenAccessContextBase).GetField("connectionString", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (fieldInfo != null)
                    {
                        OpenAccessContextBase dataContext = null;
                        try
                        {
                            // Activator.CreateInstance needs a public parameterless constructor;
                            // if there is none, or construction throws, the empty catch keeps
                            // whatever result already held.
                            dataContext = Activator.CreateInstance(contextType) as OpenAccessContextBase;
                            result = fieldInfo.GetValue(dataContext) as string;
                        }
                        catch
                        {
                        }
                        finally
                        {
                            // The temporary context is disposed whether or not reading the field
                            // succeeded.
                            if (dataContext != null)
                            {
                                dataContext.Dispose();
                            }
                        }
                    }
                }
            }

            return result;
        }
    }
}
