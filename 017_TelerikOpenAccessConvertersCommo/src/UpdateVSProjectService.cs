using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Converters.Common
{
    /// <summary>
    /// Represents a VS project service.
    /// It can update the references section of the VS project XML document and can add new rlinq files to the project.
    /// </summary>
    public class UpdateVSProjectService : ProjectService, IUpdateVSProjectService
    {
        /// <summary>
        /// The MetaModelCodeGenerator.
        /// </summary>
        private const string MetaModelCodeGenerator = "MetaModelCodeGenerator";

        /// <summary>
        /// Specifies OpenAccess.target import condition.
        /// </summary>
        private const string Condition = "Exists('$(MSBuildExtensionsPath)\\OpenAccess.targets')";

        /// <summary>
        /// Specifies the OpenAccess.target file.
        /// </summary>
        private const string Project = "$(MSBuildExtensionsPath)\\OpenAccess.targets";

        /// <summary>
        /// The default namespace.
        /// </summary>
        private XNamespace NS = "http://schemas.microsoft.com/developer/msbuild/2003";

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateVSProjectService" /> class.
        /// </summary>
        /// <param name="projectFileFullName">The full name of the project file.</param>
        public UpdateVSProjectService(string projectFileFullName)
            : base(projectFileFullName)
        {
        }

        /// <summary>
        /// Gets the update references resource path.
        /// </summary>
        /// <value>The update references resource path.</value>
        public string UpdateReferencesResourcePath
        {
            get
            {
                return "Telerik.OpenAccess.Converters.Common.Resources.UpdateReferences.xml";
            }
        }

        /// <summary>
        /// Updates the missing OpenAccess references in the project.
        /// </summary>
        /// <returns>
        /// Returns the list of succesfully updated references.
        /// </returns>
        public List<ProjectReference> UpdateReferences()
        {
            var document = XDocument.Load(this.ProjectFileFullName);
            var root = document.Root;
            if (root == null)
            {
                return new List<ProjectReference>();
            }

            // The namespace is stored on the instance, so later element lookups and created
            // elements use the project's own namespace (none when the root has no xmlns).
            this.NS = root.GetDefaultNamespace();

            var references = from el in root.Elements(this.NS + "ItemGroup").Elements(this.NS + "Reference")
                             select el;

            var currentReferences = this.GetCurrentProjectReferences(references);
            // The list is read afresh from the embedded resource on every access.
            var missingReferences = this.MissingReferences;

            // we need to update the versions before adding them to the project
            var mdAsm = typeof(MetadataContainer).Assembly.FullName;
            // Every added reference gets the version, culture and token of the assembly that holds
            // MetadataContainer, whatever the resource file says.
            foreach (var mdRef in missingReferences)
            {
                mdRef.Culture = this.GetAssemblyCulture(mdAsm);
                mdRef.Version = this.GetAssemblyVersion(mdAsm);
                mdRef.PublicKeyToken = this.GetAssemblyKeyToken(mdAsm);
            }

            var updatedReferences = this.WriteProjectReferences(references, currentReferences, missingReferences);

            // The project file is saved even when nothing was added.
            document.Save(this.ProjectFileFullName);
            return updatedReferences;
        }

        /// <summary>
        /// Adds the rlinq file to project.
        /// </summary>
        /// <param name="fileFullPath">The RLINQ file full path.</param>
        public void AddRlinqFileToProject(string fileFullPath)
        {
            var document = XDocument.Load(this.ProjectFileFullName);
            var root = document.Root;

            this.NS = root.GetDefaultNamespace();

            // The deploy item is added once per relative path, so running again does not duplicate
            // it.
            if (!this.CheckRlinqFileImported(root, fileFullPath))
            {
                // The new item goes into its own ItemGroup appended at the end of the project.
                var OAGroup = new XElement(this.NS + "ItemGroup");
                var rlinqFile = new XElement(this.NS + "OpenAccessDeploy");
                rlinqFile.SetAttributeValue("Include", PathHelper.GetRelativePath(this.ProjectFileFullName, fileFullPath));
                var generator = new XElement(this.NS + "Generator", MetaModelCodeGenerator);

                OAGroup.Add(rlinqFile);
                rlinqFile.Add(generator);
                root.Add(OAGroup);
            }

            // we need to import OpenAccess.targets
            if (!this.CheckOpenAccessTargetsImported(root))
            {
                root.Add(this.CreateImportElement());
            }

            document.Save(this.ProjectFileFullName);
        }

        /// <summary>
        /// Excludes the file from the project.
        /// </summary>
        /// <param name="fileFullPath">The file to exclude.</param>
        public void ExcludeFileFromProject(string fileFullPath)
        {
            if (string.IsNullOrEmpty(fileFullPath))
            {
                throw new ArgumentNullException("fileFullPath", "Value cannot be null or empty.");
            }

            var document = XDocument.Load(this.ProjectFileFullName);
            var root = document.Root;
            if (root == null)
            {
                return;
            }

            // Items are matched by the same relative form that was used when adding them.
            var rlinqInclude = PathHelper.GetRelativePath(this.ProjectFileFullName, fileFullPath);            
            var ns = root.GetDefaultNamespace();

            // `root` is ref come from `document`
            XElement node = null;

            // namespace can change between Project documents (VS version changes)
            foreach (var itemNode in root.Elements(ns + "ItemGroup"))
            {
                foreach (var el in itemNode.Elements())
                {
                    var include = string.Empty;
                    var includeAttribute = el.Attribute("Include");
                    if (includeAttribute != null)
                    {
                        include = includeAttribute.Value;
                    }

                    // Exact, case sensitive string match on Include; only the first matching item
                    // is removed.
                    if (include == rlinqInclude)
                    {
                        node = el;
                        break;
                    }
                }

                if (node != null)
                {
                    node.Remove();
                    break;
                }
            }

            // Exclude recursive all duplicates of item element (that are added by OpenAccess)
            if (node != null)
            {
                // Dependents refer to their master by file name only, not by relative path.
                var masterItem = Path.GetFileName(fileFullPath);
                this.ExcludeDependentItems(root, masterItem);
            }

            document.Save(this.ProjectFileFullName);            
        }

        /// <summary>
        /// Excludes dependent items from project.
        /// </summary>
        /// <param name="root">The project document root.</param>
        /// <param name="masterItem">The RLINQ file.</param>
        private void ExcludeDependentItems(XElement root, string masterItem)
        {
            var ns = root.GetDefaultNamespace();
            
            // exclude all md.cs and tables.cs
            Queue<string> masterItems = new Queue<string>();
            masterItems.Enqueue(masterItem);
            // Breadth first: each removed dependent becomes a master in turn, so chains like model
            // to generated file to its child are all removed.
            while (masterItems.Count > 0)
            {
                var item = masterItems.Dequeue();
                var dependendItems = root.Elements(ns + "ItemGroup").Elements()
                    .Where(el => el.Elements(ns + "DependentUpon").Any(d => d.Value == item))
                    .ToList();                
                foreach (var dependentEl in dependendItems)
                {
                    var includeAttribute = dependentEl.Attribute("Include");
                    if (includeAttribute != null)
                    {
                        masterItems.Enqueue(includeAttribute.Value);
                    }

                    dependentEl.Remove();
                }
            }
        }

        /// <summary>
        /// Checks if OpenAccess.targets is imported.
        /// </summary>
        /// <param name="root">The project document root.</param>
        /// <returns><c>True</c> if OpenAccess.targets is specified in the Import node; otherwise <c>false</c>.</returns>
        private bool CheckOpenAccessTargetsImported(XElement root)
        {
            XElement importNode = null;
            foreach (var el in root.Elements(this.NS + "Import"))
            {
                // An import counts only with exactly these two attributes; an extra attribute
                // makes it look absent and a second import is added.
                if (el.Attributes().Count() == 2)
                {
                    var conditionAttribute = el.Attributes().FirstOrDefault(a => a.Name == "Condition" && a.Value == Condition);
                    var projectAttribute = el.Attributes().FirstOrDefault(a => a.Name == "Project" && a.Value == Project);
                    if (conditionAttribute != null && projectAttribute != null)
                    {
                        importNode = el;
                        break;
                    }
                }
            }

            return importNode != null;
        }

        /// <summary>
        /// Checks if RLINQ file is imported as target.
        /// </summary>
        /// <param name="root">The project document root.</param>
        /// <param name="fileFullPath">The file full path.</param>
        /// <returns><c>True</c> if the file is already imported; otherwise <c>false</c>.</returns>
        private bool CheckRlinqFileImported(XElement root, string fileFullPath)
        {
            XElement itemNode = null;
            foreach (var el in root.Elements(this.NS + "ItemGroup"))
            {
                var rlinqs = el.Elements(this.NS + "OpenAccessDeploy");
                if (rlinqs.Count() != 0)
                {
                    // Attributes of all deploy items in the group are checked; the group is
                    // remembered if any Include matches.
                    foreach (var attr in rlinqs.Attributes())
                    {
                        if (attr.Name == "Include" && attr.Value == PathHelper.GetRelativePath(this.ProjectFileFullName, fileFullPath))
                        {
                            itemNode = el;
                        }
                    }
                }
            }

            return itemNode != null;
        }

        /// <summary>
        /// Creates the import element.
        /// </summary>
        /// <returns>A XML element that represents the project import.</returns>
        private XElement CreateImportElement()
        {
            var importEl = new XElement(this.NS + "Import");
            importEl.SetAttributeValue("Condition", Condition);
            importEl.SetAttributeValue("Project", Project);
            return importEl;
        }

        /// <summary>
        /// Gets the current opened project references.
        /// </summary>
        /// <param name="references">References to extract from.</param>
        /// <returns>List of ProjectReference objects.</returns>
        private IEnumerable<ProjectReference> GetCurrentProjectReferences(IEnumerable<XElement> references)
        {
            var currentReferences = new List<ProjectReference>();
            foreach (XElement r in references)
            {
                var includeAttribute = r.Attribute("Include");
                if (includeAttribute != null)
                {
                    var name = includeAttribute.Value;
                    currentReferences.Add(new ProjectReference()
                    {
                        Name = this.GetAssemblyName(name),
                        Version = this.GetAssemblyVersion(name),
                        Culture = this.GetAssemblyCulture(name),
                        PublicKeyToken = this.GetAssemblyKeyToken(name)
                    });
                }
            }

            return currentReferences;
        }

        /// <summary>
        /// Gets the missing references.
        /// </summary>
        /// <value>The missing references.</value>
        private IEnumerable<ProjectReference> MissingReferences
        {
            get
            {
                using (Stream stream = this.GetType().Assembly.GetManifestResourceStream(this.UpdateReferencesResourcePath))
                {
                    var references = (List<ProjectReference>)XmlPersistenceUtility.Deserialize(stream, typeof(List<ProjectReference>));
                    return references;
                }
            }
        }

        /// <summary>
        /// Gets the name of the assembly from the assembly full name.
        /// </summary>
        /// <param name="assemblyFullName">Full name of the assembly.</param>
        /// <returns>The short name of the assembly.</returns>
        private string GetAssemblyName(string assemblyFullName)
        {
            // Full name split example: "A, Version=1.0, Culture=neutral, PublicKeyToken=x" gives
            // name "A", version "1.0", culture "neutral", token "x".
            var splittedParts = assemblyFullName.Split(',');
            if (splittedParts.Length <= 0)
            {
                return string.Empty;
            }

            return splittedParts[0];
        }

        /// <summary>
        /// Gets the version of the assembly from the assembly full name.
        /// </summary>
        /// <param name="assemblyFullName">Full name of the assembly.</param>
        /// <returns>The version of the assembly.</returns>
        private string GetAssemblyVersion(string assemblyFullName)
        {
            var splittedParts = assemblyFullName.Split(',');
            if (splittedParts.Length <= 1)
            {
                return string.Empty;
            }

            // Parts keep their leading space before the key; only the value after "=" is returned,
            // and a part without "=" yields empty.
            var versionParts = splittedParts[1].Split('=');
            if (versionParts.Length <= 1)
            {
                return string.Empty;
            }

            return versionParts[1];
        }

        /// <summary>
        /// Gets the culture of the assembly from the assembly full name.
        /// </summary>
        /// <param name="assemblyFullName">Full name of the assembly.</param>
        /// <returns>The culture of the assembly.</returns>
        private string GetAssemblyCulture(string assemblyFullName)
        {
            var splittedParts = assemblyFullName.Split(',');
            if (splittedParts.Length <= 2)
            {
                return string.Empty;
            }

            var cultureParts = splittedParts[2].Split('=');
            if (cultureParts.Length <= 1)
            {
                return string.Empty;
            }

            return cultureParts[1];
        }

        /// <summary>
        /// Gets the public key token of the assembly from the assembly full name.
        /// </summary>
        /// <param name="assemblyFullName">Full name of the assembly.</param>
        /// <returns>The public key token of the assembly.</returns>
        private string GetAssemblyKeyToken(string assemblyFullName)
        {
            var splittedParts = assemblyFullName.Split(',');
            if (splittedParts.Length <= 3)
            {
                return string.Empty;
            }

            var tokenParts = splittedParts[3].Split('=');
            if (tokenParts.Length <= 1)
            {
                return string.Empty;
            }

            return tokenParts[1];
        }

        /// <summary>
        /// Writes the missing references to the project XML document.
        /// </summary>
        /// <param name="referencesNodes">Existing project references.</param>
        /// <param name="projectReferences">Missing references.</param>
        /// <param name="missingReferences">Updated references.</param>
        /// <returns>The missing references added to the VS project.</returns>
        private List<ProjectReference> WriteProjectReferences(IEnumerable<XElement> referencesNodes, IEnumerable<ProjectReference> projectReferences, IEnumerable<ProjectReference> missingReferences)
        {
            var updatedReferences = new List<ProjectReference>();
            if (referencesNodes == null || projectReferences == null || missingReferences == null)
            {
                return updatedReferences;
            }

            // iterate missing references and set their versions or if names match and versions doesn't remove them and add the new ones
            foreach (var missingRef in missingReferences)
            {
                // look if loaded projects with the same versions
                ProjectReference projectRef = null;
                foreach (var loadedRef in projectReferences)
                {
                    if (loadedRef.Name == missingRef.Name && loadedRef.Version == missingRef.Version)
                    {
                        projectRef = loadedRef;
                        break;
                    }
                }

                // we didn't find a reference with the same version.
                // look if a project with the same name is loaded.
                if (projectRef == null)
                {
                    // look if project with the same name but different version is loaded.
                    foreach (var projRef in projectReferences)
                    {
                        if (projRef.Name == missingRef.Name)
                        {
                            projectRef = projRef;
                            break;
                        }
                    }

                    // get the first node in XML
                    var firstRefNodeInXml = referencesNodes.FirstOrDefault();
                    // With no existing Reference element at all, nothing is written, yet the
                    // reference is still reported as updated.
                    if (firstRefNodeInXml != null && firstRefNodeInXml.Parent != null)
                    {
                        if (projectRef == null)
                        {
                            // project with the same name and version is not loaded add it
                            firstRefNodeInXml.Parent.Add(this.CreateReferenceElement(missingRef));
                        }
                        else
                        {
                            // remove the reference with the same name - we want to use the assembly versions we have added to the VS project
                            var referencesParent = firstRefNodeInXml.Parent;
                            var elementToRemove = this.GetReferenceToBeRemoved(referencesNodes, missingRef.Name);
                            if (elementToRemove != null)
                            {
                                elementToRemove.Remove();
                            }

                            // add the missing reference
                            referencesParent.Add(this.CreateReferenceElement(missingRef));
                        }
                    }

                    // Only references not already present with the same version are reported;
                    // exact matches are skipped.
                    updatedReferences.Add(missingRef);
                }
            }

            return updatedReferences;
        }

        /// <summary>
        /// Creates the reference element which should be added to the project XML document.
        /// </summary>
        /// <param name="pr">The reference.</param>
        /// <returns>A XML element that represents the project assembly reference.</returns>
        private XElement CreateReferenceElement(ProjectReference pr)
        {
            var referenceEl = new XElement(this.NS + "Reference");
            referenceEl.SetAttributeValue("Include", pr.ToString());

            return referenceEl;
        }

        /// <summary>
        /// Gets the reference that should be removed from the project. The removing reference should be the OpenAccess reference with the same name but different version.
        /// </summary>
        /// <param name="referencesNodes">The references nodes.</param>
        /// <param name="name">The reference name.</param>
        /// <returns>A XML element that represents the project assembly reference.</returns>
        private XElement GetReferenceToBeRemoved(IEnumerable<XElement> referencesNodes, string name)
        {
            foreach (var node in referencesNodes)
            {
                var includeAttribute = node.Attribute("Include");
                if (includeAttribute != null && name == this.GetAssemblyName(includeAttribute.Value))
                {
                    return node;
                }
            }

            return null;
        }
    }
}
