/*
 * Static helpers for the migration tool that work against the Visual Studio automation model, the
 * modeling Store, OpenAccess databases and XML. Two searches, by implemented interface or by a set
 * of method names, scan the top-level items of a project. For items of one kind they recurse
 * through the file code model until the first matching class, and they return the item and that
 * class's full name. GetCurrentLanguage feeds the naming settings made by GetDefaultModelSettings.
 * The path overload of GetDatabaseInstance loads an assembly and hands it to the assembly
 * overload, which builds a configuration document around it.
 */
using System;
using System.Reflection;
using System.Xml;
using EnvDTE;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Telerik.OpenAccess.Metadata;
using Telerik.Data.Dsl;
using Telerik.VS.Data.Design;

namespace Telerik.OpenAccess.Tools.MappingMigration
{
    public static class Utils
    {
        /// <summary>
        /// returns language for adding nodes or new items in current project/solution.
        /// </summary>
        public static string GetCurrentLanguage()
        {

            // Takes the first active project if there is one, otherwise the first project in the
            // solution; DTE collections are indexed from 1, so Item(1) is the first project.
            Project currentProject = null;

            EnvDTE.DTE dte = ServiceLocator.DTEObject;

            Array projects = (Array)dte.ActiveSolutionProjects;
            if (projects.Length > 0)
            {
                currentProject = (Project)projects.GetValue(0);

            }
            else
            {
                // we use the first project, we assume there is at least one in the solution                
                currentProject = dte.Solution.Projects.Item(1);
            }


            return currentProject.CodeModel.Language;
        }

        public static Store CreateStore()
        {
            // The store starts with no domain models; the two designer models must be loaded
            // before it can hold diagram or entity elements.
            Store store = new Store(new Type[] { });

            Type[] domainModels = new Type[] { typeof(CoreDesignSurfaceDomainModel),
				typeof(EntityDiagramsDomainModel) };

            store.LoadDomainModels(domainModels);

            return store;
        }

        public static ModelSettings GetDefaultModelSettings(MetadataContainer metaModel)
        {
            ModelSettings settings = new ModelSettings();
            // Naming defaults follow the language of the current project's code model.
            settings.NamingSettings = ModelNamingSettings.GetDefaultNamingSettings(GetCurrentLanguage());
            settings.SaveConnectionStringInAppConfig = true;
            settings.AppConfigConnectionPropertyName = metaModel.Name;
            settings.AppConfigConnectionPropertyName = metaModel.Name;

            return settings;
        }

        public static Database GetDatabaseInstance(string assemblyPath, string connectionId)
        {
            // The assembly is loaded from the path that CreateTempDal returns, not from
            // assemblyPath itself.
            string tempAssemblyPath = VisualStudioHelper.Instance.CreateTempDal(assemblyPath, true);
            Assembly assembly = Assembly.LoadFile(tempAssemblyPath);
            return GetDatabaseInstance(assembly, connectionId);
        }

        public static Database GetDatabaseInstance(Assembly assembly, string connectionId)
        {
            // A null assembly or an empty connection id gives null instead of a database.
            if (assembly == null || string.IsNullOrEmpty(connectionId))
                return null;

            string configXml = "<openaccess><references><reference assemblyname='PLACEHOLDER' configrequired='True'/></references></openaccess>";
            // The reference names the assembly by its simple name, so an assembly named "Model"
            // yields assemblyname='Model'.
            configXml = configXml.Replace("PLACEHOLDER", assembly.GetName().Name);

            XmlDocument configDocument = new XmlDocument();
            configDocument.LoadXml(configXml);

            // The single-reference config element and the assembly array together tell
            // Database.Get which assembly to read for this connection id.
            Database database = Database.Get(connectionId, configDocument.DocumentElement, new Assembly[] { assembly });
            return database;
        }

        public static XmlNamespaceManager CreateXmlNamespaceManager(XmlDocument projectFile)
        {
            if (projectFile == null)
                throw new ArgumentNullException("projectFile");

            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(projectFile.NameTable);
            namespaceManager.AddNamespace("oa", "http://www.vendor.example/OpenAccess");
            // XPath 1.0 has no default namespace, so elements in the project file's own namespace
            // must be queried with the "msbuild" prefix bound here.
            namespaceManager.AddNamespace("msbuild", projectFile.DocumentElement.NamespaceURI);
            return namespaceManager;
        }

        internal static EnvDTE.ProjectItem GetProjectItemByInterface(Project project, Type implementedInterface, out string fullNameOfClass)
        {
            // Only the project's top-level items are scanned; items in nested folders are not
            // reached.
            foreach (EnvDTE.ProjectItem pi in project.ProjectItems)
            {
                if (pi.Kind == "{6BB5F8EE-4483-11D3-8BCF-00C04F8EC28C}")
                {
                    FileCodeModel codeModel = pi.FileCodeModel;
                    if (codeModel != null)
                    {
                        CodeClass ciObjectSourceScope = GetCodeClassByInterfaceFromCodeModel(implementedInterface, codeModel.CodeElements);
                        if (ciObjectSourceScope != null)
                        {
                            fullNameOfClass = ciObjectSourceScope.FullName;
                            return pi;
                        }
                    }
                }
            }

            // With no match, both the returned item and the out name are null.
            fullNameOfClass = null;

            return null;
        }

        private static CodeClass GetCodeClassByInterfaceFromCodeModel(Type implementedInterface, CodeElements codeElements)
        {
            if (codeElements != null && codeElements.Count > 0)
            {
                // Namespaces and other non-class elements are searched through their Children; a
                // class that does not implement the interface is skipped without searching its
                // nested classes.
                foreach (CodeElement model in codeElements)
                {
                    CodeClass codeClass = model as CodeClass;
                    if (codeClass != null)
                    {
                        string fullname = codeClass.FullName;

                        // Only the class's listed interfaces are checked, not those of its base
                        // classes.
                        bool hasInteface = IsInterfaceImplemented(codeClass.ImplementedInterfaces, implementedInterface);
                        if (!hasInteface)
                            continue;

                        return codeClass;
                    }
                    else
                    {
                        CodeClass myClass = GetCodeClassByInterfaceFromCodeModel(implementedInterface, model.Children);
                        if (myClass != null)
                            return myClass;
                    }
                }
            }

            return null;
        }

        public static EnvDTE.ProjectItem GetObjectScopeProviderProjectItem(Project project, out string fullNameOfClass)
        {
            foreach (EnvDTE.ProjectItem pi in project.ProjectItems)
            {
                if (pi.Kind == "{6BB5F8EE-4483-11D3-8BCF-00C04F8EC28C}")
                {
                    FileCodeModel codeModel = pi.FileCodeModel;
                    if (codeModel != null)
                    {
                        CodeClass ciObjectSourceScope = GetObjectScopeProviderCodeClassByItsMethods(codeModel.CodeElements);
                        if (ciObjectSourceScope != null)
                        {
                            fullNameOfClass = ciObjectSourceScope.FullName;
                            return pi;
                        }
                    }
                }
            }

            fullNameOfClass = null;

            return null;
        }

        private static CodeClass GetObjectScopeProviderCodeClassByItsMethods(CodeElements codeElements)
        {
            if (codeElements != null && codeElements.Count > 0)
            {
                foreach (CodeElement model in codeElements)
                {
                    CodeClass codeClass = model as CodeClass;
                    if (codeClass != null)
                    {
                        //find implementation of some default methods from objectscopeprovider
                        int found = 0;
                        // The counter adds one for each member function whose name is in the list,
                        // so it reaches 4 when all four names are present.
                        foreach (CodeElement func in codeClass.Members)
                        {
                            if (func is CodeFunction)
                            {
                                if (func.Name == "AdjustForDynamicLoad")
                                    found++;
                                if (func.Name == "Database")
                                    found++;
                                if (func.Name == "ObjectScope")
                                    found++;
                                if (func.Name == "GetNewObjectScope")
                                    found++;
                            }
                        }

                        // Fewer than four matches rejects the class and moves on to the next
                        // sibling element.
                        if (found < 4)
                            continue;

                        return codeClass;
                    }
                    else
                    {
                        CodeClass myClass = GetObjectScopeProviderCodeClassByItsMethods(model.Children);
                        if (myClass != null)
                            return myClass;
                    }
                }
            }

            return null;
        }

        private static bool IsInterfaceImplemented(CodeElements codeElements, Type implementedInterface)
        {
            if (codeElements != null)
            {
                foreach (CodeElement model in codeElements)
                {
                    CodeInterface codeClass = model as CodeInterface;
                    if (codeClass != null)
                    {
                        string fullName = codeClass.FullName;
                        // Interfaces are matched by full name, so the code model type and the
                        // reflection Type need not be the same object.
                        if (codeClass.FullName == implementedInterface.FullName)
                            return true;

                        // An interface that inherits the target through its Bases also counts, at
                        // any depth.
                        if (IsInterfaceImplemented(codeClass.Bases, implementedInterface))
                            return true;
                    }
                }
            }

            return false;
        }

        /// <param name="project">pass null to don't throw an exception</param>
        public static string GetAssemblyName(Project project)
        {
            if (project == null)
                return null;

            // Reads the project's AssemblyName property and returns its value as text.
            return project.Properties.Item("AssemblyName").Value.ToString();
        }

        public static XmlNode CloneXmlNode(XmlNode node, XmlDocument parent)
        {
            // The node is rebuilt in the target document, keeping only its name, namespace,
            // attributes and element children.
            XmlNode newNode = parent.CreateElement(node.Name, node.NamespaceURI);

            foreach (XmlAttribute att in node.Attributes)
            {
                XmlAttribute newAtt = parent.CreateAttribute(att.Name, att.NamespaceURI);
                newAtt.Value = att.Value;
                newNode.Attributes.Append(newAtt);
            }

            bool hasChildren = false;
            // Only element children are copied, recursively; text, comments and other nodes
            // between them are dropped.
            if (node.HasChildNodes)
            {
                foreach (XmlNode n in node.ChildNodes)
                {
                    if (n is XmlElement)
                    {
                        hasChildren = true;
                        XmlNode child = CloneXmlNode(n, parent);
                        newNode.AppendChild(child);
                    }
                }
            }

            // A node with no element children gets its full text instead, so <a x="1">hi</a> keeps
            // "hi", while <a>hi<b/></a> becomes <a><b/></a>.
            if (!hasChildren)
            {
                newNode.InnerText = node.InnerText;
            }

            return newNode;
        }

        internal static Project GetFirstProjectInSolutionFolder(Project solutionFolder)
        {
            if (solutionFolder.ProjectItems != null)
            {
                Project ptr = null;

                // Depth-first search: subprojects of the kind matched below are searched
                // recursively, and any other subproject is returned as found.
                foreach (EnvDTE.ProjectItem item in solutionFolder.ProjectItems)
                {
                    if (item.SubProject != null)
                    {
                        if (item.SubProject.Kind == "{66A26720-8FB5-11D2-AA7E-00C04F688DDE}")
                        {
                            ptr = GetFirstProjectInSolutionFolder(item.SubProject);
                        }
                        else
                        {
                            ptr = item.SubProject;
                        }

                        // A nested folder with no project returns null, and the search goes on
                        // with the next item.
                        if (ptr != null)
                        {
                            return ptr;
                        }
                    }
                }
            }

            return null;
        }

        internal static void UpdateAssemblyReferences(Project project)
        {
            if (project == null)
                return;

            // The manager works on the whole solution that contains the project, not on the
            // project alone.
            Solution solution = ((DTE)project.DTE).Solution;
            ReferenceUpgradeManager upgradeReferenceManager = new ReferenceUpgradeManager(solution);

            if (upgradeReferenceManager.IsForUpgrade)
                upgradeReferenceManager.UpgradeProject();

            // The log is shown whether or not an upgrade was carried out.
            upgradeReferenceManager.ShowLog();
        }
    }
}
