/*
 * Provides helpers for a Visual Studio extension. They validate identifiers and namespaces with
 * the C# and VB CodeDom providers, find the active, selected or enumerated project through DTE and
 * IVsSolution, sort a project into website, web application or other, and find or create its app
 * or web config file. LoadConfigFile reads config XML and UpdateConfigFile writes it back; both go
 * through the running document table first, so an open editor buffer, including unsaved edits,
 * takes part. Connection-string checks build a ConnectionManager, fill it from a project or the
 * whole solution, then query it. Many lookups return null rather than throw when a service,
 * project or document is missing. WaitingHelper swaps the mouse cursor for the length of a using
 * block.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;
using EnvDTE;
using EnvDTE80;
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Design;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Telerik.OpenAccess.Common.UI.Properties;
using Telerik.OpenAccess.Metadata;
using Telerik.VS.Data.Design;
using ConnectionString = Telerik.OpenAccess.Sdk.Design.Wizards.ConnectionString;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// All methods and properties here are static. The state they touch lives elsewhere: the static
    /// flags on AddDomainServiceViewModel and the services reached through ServiceLocator.
    /// </summary>
    public class Utils
    {
        #region Constants

        /// <summary>
        /// Project-kind and language GUID strings. The language GUIDs are compared with == against
        /// CodeModel.Language, which is an ordinal, case-sensitive match, so their letter case must
        /// equal what the code model returns. GetApplicationType compares upper-cased literal
        /// copies of projectKindWeb and WebAppProjectGuid instead of these fields.
        /// </summary>
        public const string projectKindCpp = "{8BC9CEB8-8B4A-11D0-8D11-00A0C91BC942}";
        public const string projectKindCSharp = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}";
        public const string projectKindVB = "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}";
        public const string projectKindWeb = "{E24C65DC-7377-472b-9ABA-BC803B73C61A}";
        public const string projectKindJSharp = "{E6FDF86B-F3D1-11D4-8576-0002A516ECE8}";
        public const string projectKindSilverlight = "{A1591282-1198-4647-A2B1-27E5FF5F6F3B}";
        public const string WebAppProjectGuid = "{349c5851-65df-11da-9384-00065b846f21}";
        public const string CsWebApplicationKind = "{349C5853-65DF-11DA-9384-00065B846F21}";
        public const string VbWebApplicationKind = "{349C5854-65DF-11DA-9384-00065B846F21}";
        public const string CSharpLanguageGuid = "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}";
        public const string VBLanguageGuid = "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}";

        #endregion

        #region Public Methods

        /// <summary>
        /// The type must be non-null and a class, so interfaces, structs and enums fail. It must be
        /// either public at top level or nested public; a nested type has IsPublic false, so it
        /// passes only through IsNestedPublic. The last check accepts a public parameterless
        /// constructor or an abstract class. Example: a public abstract class with only a
        /// constructor taking an int passes, while a public sealed class with that same constructor
        /// fails.
        /// </summary>
        public static bool IsValidGenericTypeParam(Type type)
        {
            // A nested private or internal type is rejected here even though IsNested is true,
            // because the third clause requires IsNestedPublic.
            if (type == null || !(type.IsNested == true || type.IsPublic == true) ||
                (type.IsNested == true && !(type.IsNestedPublic == true)) || !type.IsClass)
            {
                return false;
            }

            // GetConstructor with Type.EmptyTypes finds only a public instance constructor, so a
            // class whose parameterless constructor is protected or internal passes only if it is
            // abstract.
            return (type.GetConstructor(Type.EmptyTypes) != null || type.IsAbstract);
        }

        /// <summary>
        /// Indicates whether the specified string is a valid identifier.
        /// </summary>
        /// <param name="id">The string to check.</param>
        /// <param name="language">The language used in the project.</param>
        /// <returns><lang cref="true"/> if the string is a valid identifier; otherwise <lang cref="false"/>.</returns>
        public static bool IsValidIdentifier(string id, string language)
        {
            CodeDomProvider objectToTest = null;

            // Any language value other than the exact VB GUID, including null or an unknown GUID,
            // falls through to the C# provider.
            if (VBLanguageGuid == language)
            {
                objectToTest = new VBCodeProvider();
            }
            else
            {
                objectToTest = new CSharpCodeProvider();
            }

            // CodeDomProvider.IsValidIdentifier also rejects the language's reserved keywords, so
            // the answer depends on which provider was picked. For example, "1Order" fails because
            // it starts with a digit, while "Order" passes.
            return objectToTest.IsValidIdentifier(id);
        }

        /// <summary>
        /// Indicates whether the specified namespace is a valid.
        /// </summary>
        /// <param name="testNamespace">the namespace</param>
        /// <param name="project">the selected project</param>
        /// <param name="appType">the application type</param>
        /// <returns></returns>
        public static bool IsValidNamespace(string testNamespace, Project project, VisualStudioProjectSystem appType)
        {
            // Each dot-separated segment must be a valid identifier on its own. For example,
            // "Shop.Data" checks "Shop" and then "Data", and the first failing segment ends the
            // loop with false.
            foreach (string ns in testNamespace.Split('.'))
            {
                if (!IsValidIdentifier(ns, project, appType))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Indicates whether the specified string is a valid identifier.
        /// </summary>
        /// <param name="id">The string to check.</param>
        /// <param name="project">The currently selected project.</param>
        /// <param name="appType">The application type.</param>
        /// <returns><lang cref="true"/> if the string is a valid identifier; otherwise <lang cref="false"/>.</returns>
        public static bool IsValidIdentifier(string id, Project project, VisualStudioProjectSystem appType)
        {
            // When the language can't be read from a code model (website, no project, no code
            // model, or the miscellaneous-files project), the identifier must pass both the C# and
            // the VB providers, so it is usable in either language.
            if (appType == VisualStudioProjectSystem.Website || project == null || project.CodeModel == null ||
                IsMiscellaneousProject(project) == true)
            {
                CodeDomProvider cSharpObject = new CSharpCodeProvider();
                if (cSharpObject.IsValidIdentifier(id) == true)
                {
                    // The variable is reused for the VB provider; reaching this line means the C#
                    // check already passed.
                    cSharpObject = new VBCodeProvider();
                    return cSharpObject.IsValidIdentifier(id);
                }

                return false;
            }

            // With a real code model, only the project's own language is checked, using the same
            // VB-or-else-C# choice as the string overload.
            string language = project.CodeModel.Language;
            CodeDomProvider objectToTest = null;

            if (VBLanguageGuid == language)
            {
                objectToTest = new VBCodeProvider();
            }
            else
            {
                objectToTest = new CSharpCodeProvider();
            }

            return objectToTest.IsValidIdentifier(id);
        }

        /// <summary>
        /// Indicates whether the specified namespace is a valid.
        /// </summary>
        /// <param name="testNamespace">the namespace</param>
        /// <param name="language">the selected project</param>        
        /// <returns></returns>
        public static bool IsValidNamespace(string testNamespace, string language)
        {
            // Same segment-by-segment rule as the project overload, but the language is given
            // directly as a GUID string.
            foreach (string ns in testNamespace.Split('.'))
            {
                if (!IsValidIdentifier(ns, language))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Wraps the OLE service provider in a managed ServiceProvider just for this one lookup and
        /// disposes the wrapper straight after. A null provider yields null rather than an
        /// exception.
        /// </summary>
        internal static object GetService(Type serviceType, Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider)
        {
            if (serviceProvider == null)
            {
                return null;
            }

            using (ServiceProvider provider = new ServiceProvider(serviceProvider))
            {
                return provider.GetService(serviceType);
            }
        }

        internal static bool IsValidGenericType(Type t)
        {
            return IsValidGenericTypeParam(t);
        }

        /// <summary>
        /// Maps each persistent type to the name of the context property that exposes it. It scans
        /// every public property of contextType whose type is IQueryable&lt;T&gt; with a concrete
        /// T, and matches T by its simple Name against the container's persistent types. Example: a
        /// property Customers of type IQueryable&lt;Customer&gt; maps the persistent type named
        /// Customer to "Customers". Null arguments give an empty dictionary.
        /// </summary>
        internal static Dictionary<MetaPersistentType, string> PersistentTypeToEntitySetName(Type contextType,
                                                                                             MetadataContainer
                                                                                                 container)
        {
            Dictionary<MetaPersistentType, string> retVal = new Dictionary<MetaPersistentType, string>();
            if (contextType == null || container == null)
            {
                return retVal;
            }

            foreach (var property in contextType.GetProperties())
            {
                Type propertyType = property.PropertyType;
                if (propertyType != null && propertyType.IsGenericType &&
                    propertyType.GetGenericTypeDefinition().Equals(typeof (IQueryable<>)))
                {
                    Type[] genericArguments = propertyType.GetGenericArguments();
                    // A property typed with an open generic parameter, like IQueryable<T> inside a
                    // generic context, is skipped because its argument has no usable name.
                    if (genericArguments != null && genericArguments.Length > 0 && !genericArguments[0].IsGenericParameter)
                    {
                        string typeName = genericArguments[0].Name;
                        // Matching uses the short type name only, so namespaces are ignored; the
                        // first persistent type with that name is taken.
                        MetaPersistentType pt = container.PersistentTypes.FirstOrDefault(
                            t => ((MetaItem) t).Name.Equals(typeName));
                        // If two properties expose the same type, the first one returned by
                        // GetProperties wins and later ones are ignored.
                        if (pt != null && !retVal.ContainsKey(pt))
                        {
                            retVal.Add(pt, property.Name);
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Sets process-wide static flags on AddDomainServiceViewModel, so the setting stays in
        /// force for every later use of that view model until changed again.
        /// </summary>
        internal static void SetDisplayableGridColumns(bool enableEditColumn, bool enableCudColumns)
        {
            AddDomainServiceViewModel.ShowEnableEditColumn = enableEditColumn;

            AddDomainServiceViewModel.IncludeCudOperations = enableCudColumns;
        }

        /// <summary>
        /// Returns the main window handle, for use as a dialog owner. IntPtr.Zero comes back when
        /// there is no provider or no DTE service.
        /// </summary>
        public static IntPtr GetVSMainWindowReference(IServiceProvider serviceProvider)
        {
            if (serviceProvider == null)
            {
                return new IntPtr(0);
            }

            EnvDTE.DTE dte = serviceProvider.GetService(typeof(EnvDTE.DTE)) as EnvDTE.DTE;

            if (dte == null)
            {
                return new IntPtr(0);
            }

            return dte.MainWindow.HWnd;
        }

        /// <summary>
        /// Resolves DTE from the provider and returns the project of the active document; null at
        /// each missing step.
        /// </summary>
        public static Project GetActiveProject(IServiceProvider serviceProvider)
        {
            if (serviceProvider == null)
            {
                return null;
            }

            EnvDTE.DTE dte = serviceProvider.GetService(typeof(EnvDTE.DTE)) as EnvDTE.DTE;

            if (dte == null)
            {
                return null;
            }

            return GetActiveDocumentProject((EnvDTE._DTE)dte);
        }

        /// <summary>
        /// Follows active document, then its ProjectItem, then ContainingProject. A document opened
        /// outside any project has no ProjectItem and yields null.
        /// </summary>
        public static EnvDTE.Project GetActiveDocumentProject(EnvDTE._DTE vs)
        {
            if (vs == null)
            {
                return null;
            }

            Document activeDocument = null;

            // DTE.ActiveDocument can throw, for example when no document window is active; any
            // such exception is swallowed and handled as "no document".
            try
            {
                activeDocument = vs.ActiveDocument;
            }
            catch
            {

            }

            if (activeDocument == null)
            {
                return null;
            }

            ProjectItem docProjectItem = activeDocument.ProjectItem;

            if (docProjectItem == null)
            {
                return null;
            }

            Project docProject = docProjectItem.ContainingProject;

            return docProject;

        }

        /// <summary>
        /// Returns true when the collections differ. Two nulls are equal, and one null is
        /// different. Otherwise sizes must match and every element of the first must be found by
        /// Equals somewhere in the second; order is ignored. Membership is checked in one direction
        /// only and duplicates are not counted, so {1,1,2} and {1,2,2} compare as not different.
        /// Cost grows with the product of the sizes.
        /// </summary>
        public static bool AreCollectionsDifferent<T1, T2>(ICollection<T1> collectionOne, ICollection<T2> collectionTwo)
        {
            if (collectionOne == null && collectionTwo == null)
            {
                return false;
            }

            if (collectionOne == null || collectionTwo == null)
            {
                return true;
            }

            if (collectionOne.Count != collectionTwo.Count)
            {
                return true;
            }

            foreach (var elementOne in collectionOne)
            {
                bool foundItem = false;

                foreach (var elementTwo in collectionTwo)
                {
                    if (elementOne.Equals(elementTwo))
                    {
                        foundItem = true;
                        break;
                    }
                }

                if (foundItem == false)
                {
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Checks whether a connection string with the specified name is present in the currently open project in the solution
        /// </summary>
        /// <param name="connectionStringName">The Name of the connection string to check for the existance of</param>
        /// <param name="serviceProvider">The service provider</param>
        /// <returns>True if the connection string is present in the app.config or web.config file of the currently open project</returns>
        public static bool IsConnectionStringPresentInCurrentProject(string connectionStringName,
                                                                     IServiceProvider serviceProvider)
        {
            // The project comes from the active document, so no open document in a project means a
            // null project is passed on.
            Project activeProject = GetActiveProject(serviceProvider);
            return IsConnectionStringPresentInProject(connectionStringName, serviceProvider, activeProject);
        }

        /// <summary>
        /// Checks whether a connection string with the specified name is present in the currently open project in the solution
        /// </summary>
        /// <param name="connectionStringName">The Name of the connection string to check for the existance of</param>
        /// <param name="serviceProvider">The service provider</param>
        /// <param name="activeProject">The active project</param>
        /// <returns>True if the connection string is present in the app.config or web.config file of the currently open project</returns>
        public static bool IsConnectionStringPresentInProject(string connectionStringName,
                                                              IServiceProvider serviceProvider,
                                                              Project activeProject)
        {
            // The name is validated before the manager is created, so a null name throws
            // ArgumentNullException even when the provider is also null.
            if (connectionStringName == null)
            {
                throw new ArgumentNullException("connectionStringName");
            }
            // CreateConnectionManager throws if the provider is null. Extraction must run before
            // the names are read, since the names are taken from what the manager has just loaded.
            ConnectionManager connManager = CreateConnectionManager(serviceProvider);
            connManager.ExtractConnStringsIntoHash(activeProject, false);
            var connectionStringNames = connManager.GetExistingConnectionStringNames(activeProject);

            // Contains on the returned name collection decides the result, so any case sensitivity
            // comes from that collection's own comparison.
            return connectionStringNames.Contains(connectionStringName);
        }

        /// <summary>
        /// Checks if a connection string is in the solution hash
        /// </summary>
        /// <param name="connectionStringName">The Name of the connection string to check for the existance of</param>
        /// <param name="serviceProvider">The service provider</param>
        /// <returns>True if the connection string is present in the hash of the ConnectionManager</returns>
        public static bool IsConnectionStringPresentInSolution(string connectionStringName,
                                                               IServiceProvider serviceProvider)
        {
            // True only when the lookup returned a non-null, non-empty list. A null active project
            // makes the lookup return null, which reads as not present.
            var connectionStrings = GetUniqueConnectionStringsFromSolution(connectionStringName, serviceProvider);
            return (connectionStrings != null && connectionStrings.Count > 0);
        }

        /// <summary>
        /// Checks if a connection string is in the solution hash
        /// </summary>
        /// <param name="connectionStringName">The Name of the connection string to check for the existance of</param>
        /// <param name="serviceProvider">The service provider</param>
        /// <param name="activeProject">The active project</param>
        /// <returns>True if the connection string is present in the hash of the ConnectionManager</returns>
        public static bool IsConnectionStringPresentInSolution(string connectionStringName,
                                                               IServiceProvider serviceProvider, Project activeProject)
        {
            // Same rule as the overload above, but against the given project's solution instead of
            // the one behind the active document.
            var connectionStrings = GetUniqueConnectionStringsFromSolution(connectionStringName, serviceProvider,
                                                                           activeProject);
            return (connectionStrings != null && connectionStrings.Count > 0);
        }

        /// <summary>
        /// Copies connection string from project hash to project config file
        /// </summary>
        /// <param name="connectionStringName">The Name of the connection string to check for the existance of</param>
        /// <param name="serviceProvider">The service provider</param>
        /// <remarks>First it fetches the connection string from the project hash and then copies it the app.config file of the currently open project.</remarks>
        public static void CopyConnectionStringToCurrentProject(string connectionStringName,
                                                                IServiceProvider serviceProvider)
        {
            // Resolves the project from the active document first; if there is none, the copy does
            // nothing.
            Project activeProject = GetActiveProject(serviceProvider);
            CopyConnectionStringToProject(connectionStringName, serviceProvider, activeProject);
        }

        /// <summary>
        /// Copies connection string from project hash to project config file
        /// </summary>
        /// <param name="connectionStringName">The Name of the connection string to check for the existance of</param>
        /// <param name="serviceProvider">The service provider</param>
        /// <param name="activeProject">The active project</param>
        /// <remarks>First it fetches the connection string from the project hash and then copies it the app.config file of the currently open project.</remarks>
        public static void CopyConnectionStringToProject(string connectionStringName, IServiceProvider serviceProvider,
                                                         Project activeProject)
        {
            // Searches the whole solution of activeProject for connection strings with this name.
            // Only the first match is copied, through WizardUtils.UpdateConfig, with its text and
            // design-time provider name. No match, or no project, returns silently.
            IList<ConnectionString> connList = GetUniqueConnectionStringsFromSolution(connectionStringName,
                                                                                      serviceProvider, activeProject);
            if (connList == null)
            {
                return;
            }

            ConnectionString connectionString = connList.FirstOrDefault();
            if (connectionString == null)
            {
                return;
            }

            if (activeProject == null)
            {
                return;
            }

            WizardUtils.UpdateConfig(connectionStringName, connectionString.Text,
                                     connectionString.DesignTimeProviderInvariantName, activeProject);
        }

        /// <summary>
        /// Convenience overload that takes the project from the active document.
        /// </summary>
        private static IList<ConnectionString> GetUniqueConnectionStringsFromSolution(string connectionStringName,
                                                                                       IServiceProvider serviceProvider)
        {
            Project activeProject = GetActiveProject(serviceProvider);
            return GetUniqueConnectionStringsFromSolution(connectionStringName, serviceProvider, activeProject);
        }

        private static IList<ConnectionString> GetUniqueConnectionStringsFromSolution(string connectionStringName,
                                                                                       IServiceProvider serviceProvider,
                                                                                       Project activeProject)
        {
            // The order of the checks matters: a null name throws, then a null provider throws
            // inside CreateConnectionManager, and only after that does a null project return null.
            if (connectionStringName == null)
            {
                throw new ArgumentNullException("connectionStringName");
            }
            ConnectionManager connManager = CreateConnectionManager(serviceProvider);
            if (activeProject == null)
            {
                return null;
            }

            // Connection strings are gathered from every project in the project's solution, not
            // just this project, before the manager is asked for the unique entries with the given
            // name.
            connManager.ExtractConnStringsIntoHash(activeProject.DTE.Solution);
            return connManager.GetUniqueConnectionStringsFromHash(connectionStringName);
        }

        /// <summary>
        /// A single place for the null-provider check, so every connection-string helper throws
        /// ArgumentNullException for a missing provider.
        /// </summary>
        private static ConnectionManager CreateConnectionManager(IServiceProvider serviceProvider)
        {
            if (serviceProvider == null)
            {
                throw new ArgumentNullException("serviceProvider");
            }

            return new ConnectionManager(serviceProvider);
        }

        /// <summary>
        /// Adds a file to the first top-level solution project whose Name equals
        /// deploymentProjectName (ordinal, case-sensitive), using the file's full path. It can then
        /// open the item in its primary view. A missing solution or unmatched project name does
        /// nothing.
        /// </summary>
        internal static void AddItemToProject(string itemPath, Solution solution, string deploymentProjectName,
                                              bool openInEditor, bool throwIfCannotOpen)
        {
            if (solution == null)
            {
                return;
            }

            try
            {
                ProjectItem keyBackupItem = null;
                foreach (Project prj in solution.Projects)
                {
                    if (string.Equals(prj.Name, deploymentProjectName))
                    {
                        string keyFilePath = Path.GetFullPath(itemPath);
                        // Path.GetFullPath resolves a relative itemPath against the process's
                        // current directory, not the project folder.
                        keyBackupItem = prj.ProjectItems.AddFromFile(keyFilePath);
                        break;
                    }
                }

                if (keyBackupItem != null)
                {
                    // Only open the item in the VS editor if specified
                    if (openInEditor)
                    {
                        try
                        {
                            Window wdwKeyBackup = keyBackupItem.Open(EnvDTE.Constants.vsViewKindPrimary);
                            if (wdwKeyBackup != null)
                            {
                                wdwKeyBackup.Visible = true;
                            }
                        }
                        catch
                        {
                            // A failure to open is ignored unless throwIfCannotOpen is set. In
                            // that case the rethrow is caught by the outer handler, which shows it
                            // as an error message, so it still never reaches the caller.
                            if (throwIfCannotOpen)
                            {
                                throw;
                            }
                        }		// We can fail silently because the user doesn't need to know about this						
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while adding or opening is reported to the user through ErrorHelper
                // instead of propagating.
                string errMessage = ErrorHelper.GetInnerExceptionMessage(e);
                ErrorHelper.ShowErrorMessage(errMessage);
            }
        }

        /// <summary>
        /// Adds an assembly reference only to projects whose automation object is a
        /// VSLangProj.VSProject. Null or empty input, or another project system, returns without
        /// change.
        /// </summary>
        internal static void AddReference(Project project, string referenceName)
        {
            if (project == null || project.Object == null || string.IsNullOrEmpty(referenceName))
            {
                return;
            }

            VSLangProj.VSProject vsProject = project.Object as VSLangProj.VSProject;

            if (vsProject == null)
            {
                return;
            }

            // Looking the reference up first keeps an existing reference from being added twice.
            VSLangProj.Reference reference = vsProject.References.Find(referenceName);
            if (reference == null)
            {
                vsProject.References.Add(referenceName);
            }
        }

        internal static void AddReferenceToActiveDocumentProject(string reference)
        {
            // Uses the active document's project, so with no active document the null project
            // makes AddReference a no-op.
            Project activeProject = GetActiveProject(ServiceLocator.ServiceProvider);
            AddReference(activeProject, reference);
        }

        /// <summary>
        /// This is an iterator, so nothing runs until the result is enumerated; the solution
        /// service is resolved on the first MoveNext. Only projects loaded in the solution are
        /// enumerated.
        /// </summary>
        internal static IEnumerable<Project> GetAllProjectsInSolution(IServiceProvider serviceProvider)
        {
            IVsSolution solution = serviceProvider.GetService(typeof(SVsSolution)) as IVsSolution;

            IEnumHierarchies enumerator = null;
            Guid empty = Guid.Empty;
            // Guid.Empty as the type filter together with EPF_LOADEDINSOLUTION asks for loaded
            // projects of every type.
            solution.GetProjectEnum((uint)__VSENUMPROJFLAGS.EPF_LOADEDINSOLUTION, ref empty, out enumerator);

            uint fetched;
            var hierarchy = new IVsHierarchy[1];
            enumerator.Reset();
            // Fetches one hierarchy per call into a one-slot array, and stops when Next returns
            // anything other than S_OK or delivers no item.
            while (enumerator.Next(1, hierarchy, out fetched) == VSConstants.S_OK && fetched == 1)
            {
                // GetProject can return null for a hierarchy whose extensibility object is not an
                // EnvDTE Project, so callers may receive null entries.
                yield return GetProject(hierarchy[0]);
            }
        }

        /// <summary>
        /// Reads the root node's VSHPROPID_ExtObject property, which carries the automation object
        /// of the hierarchy. A null hierarchy, a failed call, or an object that is not a Project
        /// gives null.
        /// </summary>
        public static Project GetProject(IVsHierarchy hierarchy)
        {
            Project project = null;
            object projectObject;
            if (null != hierarchy && Succeeded(hierarchy.GetProperty((uint)VSConstants.VSITEMID.Root,
                                                                     (int)__VSHPROPID.VSHPROPID_ExtObject, out projectObject))
                && null != projectObject)
            {
                project = projectObject as Project;
            }

            return project;
        }

        /// <summary>
        /// HRESULTs carry failure in the sign bit, so any negative value is a failure and S_FALSE
        /// (1) is not.
        /// </summary>
        public static bool Failed(int hr)
        {
            return hr < 0;
        }

        /// <summary>
        /// Returns true if the HResult indicates success
        /// true for S_OK and S_FALSE
        /// </summary>
        /// <param name="hr">HResult</param>
        /// <returns>True if hr is >= 0, otherwise false</returns>
        public static bool Succeeded(int hr)
        {
            return hr >= 0;
        }

        /// <summary>
        /// Logs a message to the OutputWindowPane "Telerik Data Access Output"
        /// </summary>
        /// <exception cref="ArgumentNullException">When message is null.</exception>
        public static void LogOutputWindowPaneMessage(Project _project, string message)
        {
            // A null message throws. When no output pane can be obtained, the message is dropped
            // without notice.
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            OutputWindowPane oPane = GetOutputWindowPane(_project);

            if (oPane != null)
            {
                // A newline is appended, so each call writes one line in the pane.
                oPane.OutputString(message + Environment.NewLine);
            }
        }

        /// <summary>
        /// Gets the Output Window Pane "Telerik Data Access Output"
        /// </summary>
        /// <returns>OutputWindowPane</returns>
        private static OutputWindowPane GetOutputWindowPane(Project _project)
        {
            // Gets the Output tool window through the project's DTE and reuses the pane with the
            // fixed title. The first call creates the pane, and later calls find it by title.
            OutputWindowPane oPane = null;

            if (_project.DTE != null)
            {
                Window oWindow = _project.DTE.Windows.Item(EnvDTE.Constants.vsWindowKindOutput);

                if (oWindow == null)
                {
                    return oPane;
                }

                OutputWindow oOutputW = oWindow.Object as OutputWindow;

                if (oOutputW == null)
                {
                    return oPane;
                }
                try
                {
                    // OutputWindowPanes.Item throws when no pane has that title. Either exception
                    // below is treated as "not there yet" and leads to creating it.
                    oPane = oOutputW.OutputWindowPanes.Item(_outputWindowPaneTitle);
                }
                catch (ArgumentException)
                {
                    oPane = oOutputW.OutputWindowPanes.Add(_outputWindowPaneTitle);
                }
                catch (NullReferenceException)
                {
                    oPane = oOutputW.OutputWindowPanes.Add(_outputWindowPaneTitle);
                }
            }

            return oPane;
        }

        /// <summary>
        /// Construct ConnectionString object.
        /// </summary>
        /// <param name="sqlConnectionString">connection string</param>
        /// <param name="providerInvariantName">provider invariant name</param>
        /// <returns></returns>
        public static ConnectionString ConstructConnectionStringObject(string sqlConnectionString,
                                                                       string providerInvariantName)
        {
            // A null connection string throws, but an empty one passes this check. The provider
            // name must be non-empty.
            if (sqlConnectionString == null)
            {
                throw new ArgumentNullException("sqlConnectionString");
            }
            if (string.IsNullOrEmpty(providerInvariantName))
            {
                throw new ArgumentNullException("providerInvariantName");
            }

            // DbConnectionStringBuilder parses the string into key/value pairs; a malformed string
            // throws ArgumentException here, before any ConnectionString is built.
            var connection = new System.Data.Common.DbConnectionStringBuilder();
            connection.ConnectionString = sqlConnectionString;
            ConnectionString connectionStringObject = new ConnectionString(connection);
            connectionStringObject.DesignTimeProviderInvariantName = providerInvariantName;

            return connectionStringObject;
        }

        /// <summary>
        /// Get full web.config or app.config file path.
        /// </summary>
        /// <param name="project">selected project</param>
        /// <param name="createConfig">create config if it does not exist</param>
        /// <returns></returns>
        internal static string GetConfigFilePath(Project project, bool createConfig)
        {
            // Picks web config for website and web application projects, and app config for
            // everything else. It returns the full path of the file, or null when there is no file
            // and createConfig is false, or when the project's language is unsupported.
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            ProjectItem configItem = null;

            VisualStudioProjectSystem applicationType = GetApplicationType(ServiceLocator.ServiceProvider, project);
            try
            {
                if (applicationType == VisualStudioProjectSystem.WebApplication ||
                    applicationType == VisualStudioProjectSystem.Website)
                {
                    configItem = FindOrCreateWebConfig(project, createConfig);
                }
                else
                {
                    configItem = FindOrCreateAppConfig(project, createConfig);
                }
            }
            catch (NotSupportedException)
            {
                return null;
            }

            if (configItem == null)
            {
                return null;
            }

            // ProjectItem.FileNames is 1-based, so index 1 is the item's first (full) file path.
            return configItem.get_FileNames(1);
        }

        /// <summary>
        /// Find or create config file (app.config or web.config)
        /// </summary>
        /// <param name="project">the active project</param>
        /// <param name="configFileName">name of the configuration file</param>
        /// <param name="configItemTemplate">configuration file template</param>
        /// <param name="createConfig">create config file if it does not exist</param>
        /// <returns></returns>
        private static ProjectItem FindOrCreateConfig(Project project, string configFileName, string configItemTemplate, bool createConfig)
        {
            // Returns the project item for configFileName at the project's top level, creating it
            // when asked. The item is located in the project's item list and the file in the
            // project folder; the outcome depends on which of the two exist.
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            // Only top-level project items are searched, so a config file placed in a subfolder is
            // not found.
            ProjectItem configFile = FindFirstProjectItemWithName(project.ProjectItems, configFileName);
            DirectoryInfo root = GetProjectRoot(project);
            // The folder scan matches the name case-insensitively. If nothing matches, a FileInfo
            // is built for the expected path, whose Exists is false.
            var configFileInfo = root.EnumerateFiles().FirstOrDefault(f => string.Equals(f.Name, configFileName, StringComparison.OrdinalIgnoreCase))
                ?? new FileInfo(root.FullName + @"\" + configFileName);

            // - 1) If an app.config is found, return it
            if (configFile != null && configFileInfo.Exists)
            {
                return configFile;
            }

            // - 2) app.config is not found, check if we need to create one
            if (!createConfig)
            {
                // Without creation, whatever was found is returned: null, or an item whose file is
                // missing from the folder.
                return configFile;
            }

            if (configFileInfo.Exists)
            {
                // The file exists on disk but is not in the project, so it is added instead of
                // being generated from a template.
                project.ProjectItems.AddFromFile(configFileInfo.FullName);
            }
            // - 3) if the config file is not exists create it
            else
            {
                var solution = project.DTE.Solution as Solution2;
                if (solution != null)
                {
                    string template = null;

                    VisualStudioProjectSystem projectType = GetApplicationType(ServiceLocator.ServiceProvider, project);
                    // Web application projects take their template by language, using the C# or VB
                    // web application kind GUID. Other projects take it by their own Kind. Any
                    // other language throws NotSupportedException, which GetConfigFilePath turns
                    // into null.
                    if (projectType == VisualStudioProjectSystem.WebApplication)
                    {
                        if (project.CodeModel == null)
                        {
                            throw new NotSupportedException(Resources.UnsupportedProjectLanguage);
                        }
                        if (project.CodeModel.Language == CSharpLanguageGuid)
                        {
                            try
                            {
                                template = solution.GetProjectItemTemplate(configItemTemplate, CsWebApplicationKind);

                            }
                            catch
                            {
                                throw;
                            }

                        }
                        else if (project.CodeModel.Language == VBLanguageGuid)
                        {
                            try
                            {
                                template = solution.GetProjectItemTemplate(configItemTemplate, VbWebApplicationKind);
                            }
                            catch
                            {
                                throw;
                            }
                        }
                        else
                        {
                            throw new NotSupportedException(Resources.UnsupportedProjectLanguage);
                        }
                    }
                    else
                    {
                        try
                        {
                            template = solution.GetProjectItemTemplate(configItemTemplate, project.Kind);
                        }
                        catch
                        {
                            throw;
                        }
                    }

                    // Creates the config file from the resolved template under configFileName.
                    project.ProjectItems.AddFromTemplate(template, configFileName);

                    string outputFileName;
                    try
                    {
                        outputFileName = (string)project.Properties.Item("OutputFileName").Value;
                        var tempFile = new FileInfo(root.FullName + @"\"  + outputFileName + ".config");
                    }
                    catch (ArgumentException)
                    {
                    }
                }
            }


            // The item is looked up again rather than taken from the add calls, so every branch
            // returns through the same name-based lookup; null if nothing was added.
            return FindFirstProjectItemWithName(project.ProjectItems, configFileName);
        }


        /// <summary>
        /// Public entry point that always creates web config when it is missing.
        /// </summary>
        public static ProjectItem FindOrCreateWebConfig(Project project)
        {
            return FindOrCreateConfig(project, WebConfigFileName, webConfigItemTemplate, true);
        }

        private static ProjectItem FindOrCreateWebConfig(Project project, bool createConfig)
        {
            return FindOrCreateConfig(project, WebConfigFileName, webConfigItemTemplate, createConfig);
        }

        /// <summary>
        /// Public entry point that always creates app config when it is missing.
        /// </summary>
        internal static ProjectItem FindOrCreateAppConfig(Project project)
        {
            return FindOrCreateAppConfig(project, true);
        }

        /// <summary>
        /// Picks the app config template zip by project language. A missing code model, a code
        /// model that throws NotImplementedException, or a language other than the C# and VB GUIDs
        /// all become NotSupportedException.
        /// </summary>
        private static ProjectItem FindOrCreateAppConfig(Project project, bool createConfig)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            string templateFileName = string.Empty;

            try
            {
                if (project.CodeModel == null)
                {
                    throw new NotSupportedException("UnsupportedProjectLanguage");
                }
            }
            catch (NotImplementedException)
            {
                throw new NotSupportedException("UnsupportedProjectLanguage");
            }

            if (project.CodeModel.Language == CSharpLanguageGuid)
            {
                templateFileName = _appConfigItemTemplateCS;
            }
            else if (project.CodeModel.Language == VBLanguageGuid)
            {
                templateFileName = _appConfigItemTemplateVB;
            }
            else
            {
                throw new NotSupportedException("UnsupportedProjectLanguage");
            }

            return FindOrCreateConfig(project, AppConfigFileName, templateFileName, createConfig);
        }

        /// <summary>
        /// Classifies a project. The website GUID wins over the web application GUID, and anything
        /// else is WindowsApplication. When aggregate project type GUIDs are available only they
        /// are consulted, with a substring check after upper-casing. Otherwise the project's Kind
        /// is compared exactly. Example: an aggregate list that contains the web application GUID
        /// but not the website GUID gives WebApplication.
        /// </summary>
        public static VisualStudioProjectSystem GetApplicationType(IServiceProvider serviceProvider, Project project)
        {
            VisualStudioProjectSystem appType = VisualStudioProjectSystem.WindowsApplication;

            string aggregateProjectTypes = GetAggregateProjectTypeGuids(serviceProvider, project);
            if (aggregateProjectTypes != null)
            {
                // Upper-casing is needed because the literals are upper case and Contains is an
                // ordinal, case-sensitive test.
                aggregateProjectTypes = aggregateProjectTypes.ToUpperInvariant();
                if (aggregateProjectTypes.Contains("{E24C65DC-7377-472B-9ABA-BC803B73C61A}"))
                {
                    return VisualStudioProjectSystem.Website;
                }
                if (aggregateProjectTypes.Contains("{349C5851-65DF-11DA-9384-00065B846F21}"))
                {
                    appType = VisualStudioProjectSystem.WebApplication;
                }
                return appType;
            }

            // Fallback when the project is not aggregatable. Here Kind must equal one of the GUIDs
            // in full, not just contain it.
            string projectKind = project.Kind.ToUpper(CultureInfo.InvariantCulture);
            if (projectKind.Equals("{E24C65DC-7377-472B-9ABA-BC803B73C61A}"))
            {
                return VisualStudioProjectSystem.Website;
            }
            if (projectKind.Equals("{349C5851-65DF-11DA-9384-00065B846F21}"))
            {
                appType = VisualStudioProjectSystem.WebApplication;
            }

            return appType;
        }

        /// <summary>
        /// Find first project item with the specified name.
        /// </summary>
        /// <param name="projectItems">collection of project items.</param>
        /// <param name="nameToMatch">name we are looking for.</param>
        /// <returns>ProjectItem if exists or null unless.</returns>
        public static ProjectItem FindFirstProjectItemWithName(ProjectItems projectItems, string nameToMatch)
        {
            if (projectItems == null)
            {
                throw new ArgumentNullException("projectItems");
            }
            foreach (ProjectItem aProjectItem in projectItems)
                if (string.Compare(aProjectItem.Name.ToUpperInvariant(), nameToMatch.ToUpperInvariant(), StringComparison.Ordinal) == 0)
                {
                    return aProjectItem;
                }

            return null;
        }

        /// <summary>
        /// Uses the solution directory for the miscellaneous-files project and the project's
        /// FullPath property otherwise. If either is unavailable it falls back to the current
        /// working directory.
        /// </summary>
        public static DirectoryInfo GetProjectRoot(Project project)
        {
            DirectoryInfo retVal = null;
            if (IsMiscellaneousProject(project))
            {
                var solution = ServiceLocator.IVsSolution;
                if (solution != null)
                {
                    string directory;
                    string solutionFile;
                    string userOptsFile;
                    solution.GetSolutionInfo(out directory, out solutionFile, out userOptsFile);
                    if (!string.IsNullOrEmpty(directory))
                    {
                        retVal = new DirectoryInfo(directory);
                    }
                }
            }
            else
            {
                // Item throws if the project has no FullPath property; that exception is not
                // caught here.
                string fullPath = project.Properties.Item("FullPath").Value as string;
                if (!string.IsNullOrEmpty(fullPath))
                {
                    retVal = new DirectoryInfo(fullPath);
                }
            }
            if (retVal == null)
            {
                // ".\" is relative, so this root depends on the process's current directory at the
                // time of the call.
                retVal = new DirectoryInfo(@".\");
            }
            return retVal;
        }

        /// <summary>
        /// Returns the aggregate project type GUID string from the project's hierarchy. It returns
        /// null when either argument is null or when the hierarchy does not support aggregation,
        /// which makes GetApplicationType fall back to Project.Kind.
        /// </summary>
        internal static string GetAggregateProjectTypeGuids(IServiceProvider serviceProvider, Project project)
        {
            string aggregateProjectTypes = null;
            if (serviceProvider != null && project != null)
            {
                IVsHierarchy hierarchy;
                var vsSolution = serviceProvider.GetService(typeof (IVsSolution)) as IVsSolution;
                // The hierarchy is found through the project's UniqueName, the same key
                // IVsSolution uses for its projects.
                vsSolution.GetProjectOfUniqueName(project.UniqueName, out hierarchy);
                var aggregatableProject = hierarchy as IVsAggregatableProject;

                if (aggregatableProject != null)
                {
                    aggregatableProject.GetAggregateProjectTypeGuids(out aggregateProjectTypes);
                }
            }
            return aggregateProjectTypes;
        }

        /// <summary>
        /// Identifies the miscellaneous-files pseudo-project by its fixed UniqueName, with an exact
        /// ordinal comparison.
        /// </summary>
        public static bool IsMiscellaneousProject(Project project)
        {
            return project.UniqueName.Equals("<MiscFiles>", StringComparison.Ordinal);
        }

        /// <summary>
        /// Prefers the text of an already open editor buffer, so unsaved edits are parsed and
        /// whitespace is kept for writing back. Otherwise it loads the file from disk.
        /// </summary>
        internal static XmlDocument LoadConfigFile(Project project, string configFilePath)
        {
            XmlDocument retVal = null;

            IVsTextLines buffer = GetDocData(ServiceLocator.ServiceProvider, configFilePath) as IVsTextLines;
            if (buffer != null)
            {
                string fileText = GetTextFromVsTextLines(buffer);
                retVal = new XmlDocument();
                // With XmlResolver set to null, external resources referenced by the document,
                // such as DTDs, are not fetched.
                retVal.XmlResolver = null;
                retVal.PreserveWhitespace = true;
                retVal.LoadXml(fileText);
                return retVal;
            }

            retVal = new XmlDocument();
            retVal.XmlResolver = null;
            try
            {
                // Any XmlException from a malformed file propagates to the caller.
                retVal.Load(configFilePath);
            }
            catch (XmlException)
            {
                throw;
            }

            return retVal;
        }

        /// <summary>
        /// Looks the document up without taking a lock, so there is nothing to unlock afterwards
        /// and the cookie is discarded.
        /// </summary>
        public static object GetDocData(IServiceProvider site, string documentPath)
        {
            uint dummyDocCookie;
            return GetDocData(site, documentPath, _VSRDTFLAGS.RDT_NoLock, out dummyDocCookie);
        }

        /// <summary>
        /// Looks the path up in the running document table and returns its document data object,
        /// usually an open text buffer, or null when the document is not open. The cookie is reset
        /// to 0 first, so callers can tell whether a lock was taken.
        /// </summary>
        public static object GetDocData(IServiceProvider site, string documentPath, _VSRDTFLAGS lockFlags,
                                        out uint docCookie)
        {
            docCookie = 0;

            if (site == null)
            {
                // A null site is turned into a COMException through E_UNEXPECTED rather than a
                // NullReferenceException.
                ErrorHandler.ThrowOnFailure(VSConstants.E_UNEXPECTED);
            }

            var rdt = site.GetService(typeof(IVsRunningDocumentTable)) as IVsRunningDocumentTable;
            IVsHierarchy hierarchy;
            uint itemID;
            IntPtr docData;
            // FindAndLockDocument takes the lock given in lockFlags; with RDT_EditLock the caller
            // must release it through UnlockRunningDocument with the returned cookie.
            if (ErrorHandler.Succeeded(rdt.FindAndLockDocument((uint)lockFlags, documentPath, out hierarchy, out itemID, out docData, out docCookie))
                && docData != IntPtr.Zero)
            {
                // Converts the native IUnknown pointer into a managed runtime-callable wrapper so
                // it can be cast to IVsTextLines.
                return Marshal.GetObjectForIUnknown(docData);
            }

            return null;
        }

        public static string GetTextFromVsTextLines(IVsTextLines vsTextLines)
        {
            int lineCount;
            ErrorHandler.ThrowOnFailure(vsTextLines.GetLineCount(out lineCount));

            int lastLineLength;
            ErrorHandler.ThrowOnFailure(vsTextLines.GetLengthOfLine(lineCount - 1, out lastLineLength));

            string textBuffer;
            ErrorHandler.ThrowOnFailure(vsTextLines.GetLineText(0, 0, lineCount - 1, lastLineLength, out textBuffer));

            return textBuffer;
        }

        /// <summary>
        /// Convenience overload that appends new elements rather than prepending them.
        /// </summary>
        public static XmlNode FindOrCreateXmlElement(XmlNode parentNode, string elementPath)
        {
            return FindOrCreateXmlElement(parentNode, elementPath, false);
        }

        /// <summary>
        /// Walks a slash-separated path from parentNode, creating each missing element along the
        /// way, and returns the deepest node. Example: "configuration/connectionStrings" selects or
        /// creates configuration, then connectionStrings under it. Empty segments from doubled or
        /// trailing slashes are dropped, and an all-slash path returns null.
        /// </summary>
        public static XmlNode FindOrCreateXmlElement(XmlNode parentNode, string elementPath, bool prependChild)
        {
            XmlNode retVal = null;

            foreach (string element in elementPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Each segment is used as an XPath expression relative to the current node, so a
                // plain element name picks the first child with that name.
                retVal = parentNode.SelectSingleNode(element);
                if (retVal == null)
                {
                    retVal = parentNode.OwnerDocument.CreateElement(element);
                    if (prependChild)
                    {
                        // prependChild puts a newly created element first among its siblings; an
                        // element that already exists keeps its position.
                        parentNode.PrependChild(retVal);
                    }
                    else
                    {
                        parentNode.AppendChild(retVal);
                    }
                }
                parentNode = retVal;
            }

            return retVal;
        }

        /// <summary>
        /// Writes the XML back. If the file is open in an editor, the buffer's text is replaced and
        /// the buffer marked dirty while an edit lock is held. If it is not open, the file is
        /// checked out from source control when it is under source control and not yet checked out.
        /// In both cases the document is then saved to disk.
        /// </summary>
        public static void UpdateConfigFile(XmlDocument configXmlDoc, string configFilePath)
        {
            // The cookie starts at 0, and GetDocData leaves it at 0 when no lock was taken, so the
            // finally block unlocks only a lock that was really acquired.
            var cookie = uint.MinValue;

            try
            {
                var docData = GetDocData(ServiceLocator.ServiceProvider, configFilePath,
                                         _VSRDTFLAGS.RDT_EditLock, out cookie);

                if (docData != null)
                {
                    var buffer = docData as IVsTextLines;
                    // The whole buffer is replaced with InnerXml, so the open editor shows the new
                    // content.
                    SetTextForVsTextLines(buffer, configXmlDoc.InnerXml);

                    var dirtyHandling = buffer as IVsPersistDocData2;
                    if (dirtyHandling != null)
                    {
                        // Marking the buffer dirty makes the editor treat the new text as a
                        // pending change.
                        dirtyHandling.SetDocDataDirty(1);
                    }
                }
                else
                {
                    var dte = ServiceLocator.DTEObject;
                    if (dte != null && dte.SourceControl != null && dte.SourceControl.IsItemUnderSCC(configFilePath) && !dte.SourceControl.IsItemCheckedOut(configFilePath))
                    {
                        // The checkout comes before the save below, since a file under source
                        // control that is not checked out may be read-only.
                        dte.SourceControl.CheckOutItem(configFilePath);
                    }
                }
                configXmlDoc.Save(configFilePath);
            }
            finally
            {
                if (cookie != uint.MinValue)
                {
                    UnlockRunningDocument(ServiceLocator.ServiceProvider, cookie, _VSRDTFLAGS.RDT_EditLock);
                }
            }
        }

        /// <summary>
        /// Replaces the whole buffer, from (0,0) to the end of its last line, with the given text.
        /// The text is copied to unmanaged memory for the call and freed in the finally block even
        /// if ReplaceLines fails.
        /// </summary>
        internal static void SetTextForVsTextLines(IVsTextLines vsTextLines, string text)
        {
            int lineCount, lastLineLength;
            ErrorHandler.ThrowOnFailure(vsTextLines.GetLastLineIndex(out lineCount, out lastLineLength));

            // Null text gives a length of 0, so the buffer is emptied.
            int length = text == null ? 0 : text.Length;
            IntPtr textPointer = IntPtr.Zero;
            try
            {
                // StringToCoTaskMemAuto makes a native copy of the string, and length is counted
                // in characters to match it.
                textPointer = Marshal.StringToCoTaskMemAuto(text);
                ErrorHandler.ThrowOnFailure(vsTextLines.ReplaceLines(0, 0, lineCount, lastLineLength, textPointer, length,
                                                                     null));
            }
            finally
            {
                if (textPointer != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(textPointer);
                }
            }
        }

        /// <summary>
        /// Falls back from DefaultNamespace to RootNamespace to AssemblyName, and takes the first
        /// one that is non-empty.
        /// </summary>
        public static string GetProjectNamespace(Project project)
        {
            string ns = project.Properties.Item("DefaultNamespace").Value.ToString();
            if (string.IsNullOrEmpty(ns))
            {
                ns = project.Properties.Item("RootNamespace").Value.ToString();
            }
            if (string.IsNullOrEmpty(ns))
            {
                ns = project.Properties.Item("AssemblyName").Value.ToString();
            }

            return ns;
        }

        /// <summary>
        /// Releases a lock taken through GetDocData, using the same flags and the cookie it
        /// returned.
        /// </summary>
        public static void UnlockRunningDocument(IServiceProvider site, uint docCookie, _VSRDTFLAGS unlockFlags)
        {
            var rdt = new RunningDocumentTable(site);
            rdt.UnlockDocument(unlockFlags, docCookie);
        }

        /// <summary>
        /// Creates a valid identifier.
        /// </summary>
        /// <param name="id">The string to check.</param>
        /// <param name="language">The language used in the project.</param>
        /// <returns>A valid language string.</returns>
        public static string CreateValidIdentifier(string id, string language)
        {
            CodeDomProvider objectToTest = null;

            if (VBLanguageGuid == language)
            {
                objectToTest = new VBCodeProvider();
            }
            else
            {
                objectToTest = new CSharpCodeProvider();
            }

            return objectToTest.CreateValidIdentifier(id);
        }

        /// <summary>
        /// Gets the IVsHierarchy of the given project in the current solution.
        /// </summary>
        /// <param name="provider">The provider used to retrieve the IVsSolution reference.</param>
        /// <param name="project">The project in which to check.</param>
        /// <returns>An IVsHierarchy reference that corresponds to the given project.</returns>
        public static IVsHierarchy GetVsHierarchy(IServiceProvider provider, Project project)
        {
            var solution = (IVsSolution) provider.GetService(typeof (SVsSolution));

            if (solution != null && project != null)
            {
                IVsHierarchy hierarchy = null;
                solution.GetProjectOfUniqueName(project.UniqueName, out hierarchy);

                return hierarchy;
            }

            return null;
        }

        /// <summary>
        /// Uses the project selected in Solution Explorer, or the first project in the solution,
        /// and returns its hierarchy.
        /// </summary>
        public static IVsHierarchy GetVsHierarchy()
        {
            Project project = GetActiveSolutionProject();

            if (project != null)
            {
                return GetVsHierarchy(ServiceLocator.ServiceProvider, project);
            }

            return null;
        }

        /// <summary>
        /// Falls back to the first project of the solution when nothing is selected.
        /// Solution.Projects is 1-based, so Item(1) is the first project, and it throws when the
        /// solution has none.
        /// </summary>
        internal static Project GetActiveSolutionProject()
        {
            EnvDTE.DTE vsDTE = ServiceLocator.DTEObject;
            Project activeProject = GetSelectedProject((EnvDTE._DTE)vsDTE);
            if (activeProject == null)
            {
                activeProject = vsDTE.Solution.Projects.Item(1);
            }
            return activeProject;
        }

        /// <summary>
        /// Returns the first Project among the active solution projects. Any exception, such as a
        /// null DTE or a failed cast of ActiveSolutionProjects, is swallowed and gives null.
        /// </summary>
        public static Project GetSelectedProject(EnvDTE._DTE vs)
        {
            try
            {
                object[] projects = (object[])vs.ActiveSolutionProjects;

                foreach (object project in projects)
                {
                    if (project is Project)
                    {
                        return project as Project;
                    }
                }

                return null;
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Item template zip names passed to GetProjectItemTemplate, chosen by language in
        /// FindOrCreateAppConfig.
        /// </summary>
        private static readonly string _appConfigItemTemplateCS = "AppConfigInternal.zip";
        private static readonly string _appConfigItemTemplateVB = "AppConfigurationInternal.zip";
        private static readonly string webConfigItemTemplate = "WebConfig.zip";
        /// <summary>
        /// The config file names are matched case-insensitively both in project items and on disk,
        /// so the casing here only affects newly created files.
        /// </summary>
        private static readonly string _appConfigFileName = "App.Config";
        private static readonly string _webConfigFileName = "Web.Config";
        /// <summary>
        /// Title used to find or create the output window pane in GetOutputWindowPane.
        /// </summary>
        private static readonly string _outputWindowPaneTitle = "Telerik Data Access Output";

        #endregion

        #region Nested type: WaitingHelper

        /// <summary>
        /// Change the mouse cursor to hour glass mouse cursor, and initializeds a new instance of the WaitingHelper class. 
        /// </summary>
        /// <example>
        /// using (new Utils.WaitingHelper())
        /// {
        ///         //code region
        /// } 
        /// //here the cursor will be automatically changed to the default mouse cursor
        /// </example>
        public sealed class WaitingHelper : IDisposable
        {
            /// <summary>
            /// The field initializer runs before the constructor body, so this captures the cursor
            /// in use before the wait cursor replaces it.
            /// </summary>
            private Cursor previousCursor = Cursor.Current;
            #region Constructors
            /// <summary>
            /// Change the mouse cursor to hour glass mouse cursor, and initializeds a new instance of the WaitingHelper class. 
            /// </summary>
            /// <example>
            /// using (new Utils.WaitingHelper())
            /// {
            ///         //code region
            /// } 
            /// //here the cursor will be automatically changed to the default mouse cursor
            /// </example>
            public WaitingHelper()
            {
                // Cursor.Current affects only the current thread's cursor, and it can be reset by
                // message processing, so this fits work done synchronously on the UI thread.
                Cursor.Current = Cursors.WaitCursor;
            }

            #endregion

            #region IDisposable Members

            /// <summary>
            /// Changes the cursor to the default mouse cursor
            /// </summary>
            public void Dispose()
            {
                // Restores the cursor captured at construction rather than a fixed default, so
                // nested helpers undo one another in reverse order.
                Cursor.Current = this.previousCursor;
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Read-only access to the app config file name used in project and folder lookups.
        /// </summary>
        public static string AppConfigFileName
        {
            get
            {
                return _appConfigFileName;
            }
        }

        /// <summary>
        /// Read-only access to the web config file name used for website and web application
        /// projects.
        /// </summary>
        public static string WebConfigFileName
        {
            get
            {
                return _webConfigFileName;
            }
        }
    }
}
