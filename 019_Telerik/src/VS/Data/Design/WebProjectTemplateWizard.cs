/*
 * Extends the model project template wizard so that a web project is created next to the generated
 * model project. RunStartedAction must run first, because it stores the web project name, the
 * solution folder and the framework version from the template replacements. After the base has
 * generated the model, ProjectFinishedGeneratingAction adds a web project from a Visual Studio
 * template and patches its Web.config with the model's connection string while stripping Entity
 * Framework entries. It sets the web project as startup when the solution has exactly two
 * projects, then references the model project and the OpenAccess assemblies.
 * WebSiteProjectTemplateWizard swaps the template, the language path and the way references are
 * added.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

using EnvDTE;
using EnvDTE80;
using VSLangProj;
using Telerik.VS.Data.Design.CommonHelpers;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.VS.Data.Design
{
    public class WebProjectTemplateWizard : ProjectTemplateWizard
    {
        internal const string WebApplicationTemplateName = "WebApplicationProject40";
        internal const string TargetFrameworkVersion = "$targetframeworkversion$";
        internal const string DestinationDirectory = "$destinationdirectory$";
        internal const string ProjectName = "$projectname$";
        internal const string EntityFrameworkAssemblyName = "EntityFramework";

        /// <summary>
        /// Stays empty if the replacements lack the safe project name; the web project is then
        /// added and looked up under an empty name.
        /// </summary>
        protected string webProjectName = string.Empty;
        private string solutionDirectory = string.Empty;
        private string targetFrameworkVersion;

        protected override void RunStartedAction(Dictionary<string, string> replacementsDictionary)
        {
            // Save input parameters
            if (replacementsDictionary.ContainsKey(SafeProjectName))
            {
                webProjectName = replacementsDictionary[SafeProjectName];
                // Strips the five characters of the last "Model" in the safe project name, e.g.
                // "ShopModel" gives "Shop". If the name has no "Model", it is kept as is.
                int modelIndex = webProjectName.LastIndexOf("Model");
                if (modelIndex >= 0)
                {
                    webProjectName = webProjectName.Remove(modelIndex, 5);
                }
            }
            // GetDirectoryName drops the last path segment, so a destination ending in
            // Sln\ShopModel yields Sln. The web project folder then becomes Sln\Shop, a sibling of
            // the model project.
            if (replacementsDictionary.ContainsKey(DestinationDirectory))
            {
                solutionDirectory = Path.GetDirectoryName(replacementsDictionary[DestinationDirectory]);
            }

            // Read before the base call so the version is ready when the web template is
            // instantiated after generation.
            targetFrameworkVersion = GetTemplateVersion(replacementsDictionary);

            // The base runs only after the fields above are set.
            base.RunStartedAction(replacementsDictionary);
        }

        public override void ProjectFinishedGeneratingAction(Project project)
        {
            // Call save/patch model project
            base.ProjectFinishedGeneratingAction(project);

            // Create new (patched) web site
            CreateWebProject(project);
        }

        /// <summary>
        /// Every exception from creating or patching the web project is shown to the user as an
        /// error message and is not rethrown, so the model project stays in the solution even when
        /// this step fails.
        /// </summary>
        private void CreateWebProject(Project modelProject)
        {
            if (modelProject == null)
            {
                return;
            }

            string webTemplateName = string.Empty; // For logging only
            try
            {
                // Add web site using specified template
                Solution2 sln = (Solution2)modelProject.DTE.Solution;
                webTemplateName = GetWebProjectTemplateName();
                string webTemplateLanguage = GetWebProjectTemplateLanguage(modelProject);
                // Resolves the template's file path from its name and the model project's
                // language; an unresolved template surfaces as the FileNotFoundException handled
                // below.
                string webTemplatePath = sln.GetProjectTemplate(webTemplateName, webTemplateLanguage);

                // Specify .NET Framework version by adding to the template name the parameter 
                // $targetframeworkversion$ in the form: "WebApplicationProject40|$targetframeworkversion$=4.0".
                // The variable $targetframeworkversion$ is specified in ProjectItem.vstemplate
                string customizedWebTemplateName = webTemplatePath + "|" + TargetFrameworkVersion + "=" + targetFrameworkVersion;
                // The folder and the project name both use the name with "Model" stripped.
                string webAppFolder = Path.Combine(solutionDirectory, webProjectName);

                // Passing false as the Exclusive argument adds the project to the open solution
                // instead of replacing it.
                sln.AddFromTemplate(customizedWebTemplateName, webAppFolder, webProjectName, false);

                // Get back just added web project
                Project webProject = DteHelper2.FindProjectByName(modelProject.DTE, webProjectName);
                if (webProject != null)
                {
                    // Patch web.config for model
                    PatchWebConfig(webProject);
                    // Set web project as startup
                    SetStartupProject(sln, webProject);
                    // Add project references to the web project
                    AddWebProjectReferences(webProject, modelProject);
                }
            }
            catch (FileNotFoundException fnfEx)
            {
                string details = string.Format("Unable to load the required template: {0}. Inner exception: {1}",
                    webTemplateName, ErrorHelper.GetInnerExceptionMessage(fnfEx));
                ErrorHelper.ShowErrorMessage(details);
            }
            catch (Exception ex)
            {
                string details = ErrorHelper.GetInnerExceptionMessage(ex);
                ErrorHelper.ShowErrorMessage(details);
            }
        }

        protected virtual string GetWebProjectTemplateName()
        {
            return WebProjectTemplateWizard.WebApplicationTemplateName;
        }

        protected virtual string GetWebProjectTemplateLanguage(Project modelProject)
        {
            return DteHelper2.GetFriendlyProjectLanguage(modelProject);
        }

        private void PatchWebConfig(Project webProject)
        {
            ProjectItem webConfigItem = DteHelper2.FindItemByName(webProject.ProjectItems, "Web.config", false);
            // A web project without Web.config is left unchanged.
            if (webConfigItem == null)
            {
                return;
            }

            string webConfigPath = webConfigItem.get_FileNames(0);

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(webConfigPath);

            XmlNamespaceManager manager = new XmlNamespaceManager(xmlDoc.NameTable);
            // Binds the prefix "x" so that the XPath expressions below can be evaluated against
            // the document through this manager.
            manager.AddNamespace("x", xmlDoc.NamespaceURI);

            // The model's connection string is added before DefaultConnection is removed.
            // connectionStrings therefore still has a child and is not pruned as an empty parent,
            // provided a model string was added.
            AddModelConnectionString(xmlDoc, manager);
            // Each removal takes only the first match, and also drops any comment directly before
            // it and any parents left empty.
            RemoveXmlNode(@"x:configuration/x:configSections/x:section[@name='entityFramework']", xmlDoc, manager);
            RemoveXmlNode(@"x:configuration/x:connectionStrings/x:add[@name='DefaultConnection']", xmlDoc, manager);
            RemoveXmlNode(@"x:configuration/x:entityFramework", xmlDoc, manager);
            RemoveXmlNode(@"x:configuration/x:system.web/x:pages/x:namespaces/x:add[@namespace='System.Web.Optimization']", xmlDoc, manager);

            xmlDoc.Save(webConfigPath);
            return;
        }

        private void AddModelConnectionString(XmlDocument configDoc, XmlNamespaceManager manager)
        {
            // We add a ADO.NET connection string because EF connection strings are not supported for ADO.NET model type as of Q1 2013
            string name = this.SafeGetValueFromGlobalDictionary(ConnectionStringName);
            string value = this.SafeGetValueFromGlobalDictionary(MultiProjectTemplateWizardBase.ConnectionString);
            string providerName = this.SafeGetValueFromGlobalDictionary(ConnectionProviderName);

            // All three values must be non-empty; otherwise no connection string is written and
            // the config keeps only its remaining entries.
            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(providerName))
            {
                // The configuration element is created under the document itself when missing, and
                // connectionStrings is then created under it.
                XmlNode configurationNode = GetOrCreateXmlNode("x:configuration", "configuration", configDoc, configDoc, manager);
                XmlNode connectionStringsNode = GetOrCreateXmlNode("x:configuration/x:connectionStrings", "connectionStrings", configDoc, configurationNode, manager);
                ConnectionManager.CreateConnectionStringElement(connectionStringsNode, name, value, providerName);
            }
        }

        /// <summary>
        /// Returns the first node matching the path. Only when nothing matches does it append a new
        /// element with that name to the end of the given parent; the new element is created with
        /// no namespace.
        /// </summary>
        private XmlNode GetOrCreateXmlNode(string xpath, string name, XmlDocument doc, XmlNode parent, XmlNamespaceManager manager)
        {
            XmlNode configurationNode = doc.SelectSingleNode(xpath, manager);
            if (configurationNode == null)
            {
                configurationNode = doc.CreateElement(name);
                parent.AppendChild(configurationNode);
            }

            return configurationNode;
        }

        // Recursively remove all the empty parents of the node to be removed
        private void RemoveXmlNode(string xpath, XmlDocument doc, XmlNamespaceManager manager)
        {
            XmlNode node = doc.SelectSingleNode(xpath, manager);
            if (node != null)
            {
                XmlNode parent = node.ParentNode;
                if (node.PreviousSibling is XmlComment)
                {
                    parent.RemoveChild(node.PreviousSibling);
                }
                parent.RemoveChild(node);
                // Climbs while the current parent has no children left. For example, removing the
                // only add under namespaces removes namespaces, then pages if it is now empty, and
                // so on, stopping at the first ancestor that still has children or that has no
                // parent.
                while (!parent.HasChildNodes && parent.ParentNode != null)
                {
                    XmlNode newParent = parent.ParentNode;
                    newParent.RemoveChild(parent);
                    parent = newParent;
                }
            }
        }

        private void SetStartupProject(Solution2 solution, Project webProject)
        {
            // Changed only when the solution holds exactly two projects, that is the model and the
            // web project; larger solutions keep their startup project.
            if (solution.Projects.Count == 2)
            {
                solution.Properties.Item("StartupProject").Value = webProject.Name;
            }
        }

        protected virtual void AddWebProjectReferences(Project webProject, Project modelProject)
        {
            VSProject vsProject = webProject.Object as VSProject;
            // A project object that is not a VSProject gets no reference changes.
            if (vsProject == null)
            {
                return;
            }

            // Remove EF reference. Despite it has copy local == false, it gets probed and wrong assemblies gets picked up
            Reference entityFrameworkRef = vsProject.References.Find(EntityFrameworkAssemblyName);
            if (entityFrameworkRef != null)
            {
                entityFrameworkRef.Remove();
            }

            // The model project reference is added first, then both OpenAccess assemblies by name.
            vsProject.References.AddProject(modelProject);
            // Add link to Telerik.OpenAccess.dll and Telerik.OpenAccess.35.Extensions.dll
            vsProject.References.Add("Telerik.OpenAccess");
            vsProject.References.Add("Telerik.OpenAccess.35.Extensions");
        }

        /// <summary>
        /// Falls back to "4.0" when the replacements carry no target framework version.
        /// </summary>
        private string GetTemplateVersion(Dictionary<string, string> replacementsDictionary)
        {
            string version;
            if (!replacementsDictionary.TryGetValue(TargetFrameworkVersion, out version))
            {
                version = "4.0";
            }
            return version;
        }
    }

    /// <summary>
    /// Uses a web site template, and manages references through the VSWebSite object model instead
    /// of VSProject.
    /// </summary>
    public class WebSiteProjectTemplateWizard : WebProjectTemplateWizard
    {
        internal const string WebSiteTemplateName = "WebApplication40";

        protected override string GetWebProjectTemplateName()
        {
            return WebSiteTemplateName;
        }

        protected override string GetWebProjectTemplateLanguage(Project modelProject)
        {
            // For example, a language of "CSharp" becomes "Web\CSharp", selecting the web site
            // variant of the template.
            return "Web\\" + base.GetWebProjectTemplateLanguage(modelProject);
        }

        protected override void AddWebProjectReferences(Project webProject, Project modelProject)
        {
            VsWebSite.VSWebSite vsProject = webProject.Object as VsWebSite.VSWebSite;
            if (vsProject == null)
            {
                return;
            }

            // Remove EF reference. Despite it has copy local == false, it gets probed and wrong assemblies gets picked up
            VsWebSite.AssemblyReference entityFrameworkRef = null;
            // Finds the first reference whose name equals "EntityFramework" exactly
            // (case-sensitive), and only that one is removed.
            foreach (VsWebSite.AssemblyReference assemRef in vsProject.References)
            {
                if (string.Equals(assemRef.Name, EntityFrameworkAssemblyName))
                {
                    entityFrameworkRef = assemRef;
                    break;
                }
            }
            if (entityFrameworkRef != null)
            {
                entityFrameworkRef.Remove();
            }

            vsProject.References.AddFromProject(modelProject);
            // Add link to Telerik.OpenAccess.dll and Telerik.OpenAccess.35.Extensions.dll to bin = force binary deployment 
            // (shipped with the model) so the user doesn't have to install version every time
            string installPath = Telerik.OpenAccess.Metadata.Inflector.GetInstallDir();
            string frameworkBinDir = installPath + "bin";
            // The assembly references are added from files in the install bin folder only if that
            // folder exists; otherwise the web site gets just the model project reference.
            if (!string.IsNullOrEmpty(frameworkBinDir) && Directory.Exists(frameworkBinDir))
            {
                vsProject.References.AddFromFile(Path.Combine(frameworkBinDir, "Telerik.OpenAccess") + ".dll");
                vsProject.References.AddFromFile(Path.Combine(frameworkBinDir, "Telerik.OpenAccess.35.Extensions") + ".dll");
            }
        }
    }
}
