namespace Telerik.VS.Data.Design
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Microsoft.VisualStudio.OLE.Interop;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Design;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.VisualStudio.TemplateWizard;
    using EnvDTE;
    using EnvDTE80;
    using Telerik.OpenAccess;
    using Telerik.OpenAccess.Metadata;
    using Telerik.OpenAccess.Util;
    using VSLangProj;

    /// <summary>
    /// This wizard is used to generate a new domain control class that inherits from Telerik.OpenAccess.OpenAccessContextBase.
    /// </summary>
    public class DomainContextWizard : TemplateItemWizardBase
    {
        #region Wizard Implementation

        /// <summary>
        /// Fields that are assigned a value only in <seealso cref="DomainContextWizard.RunStarted"/>.
        /// </summary>
        private EnvDTE80.DTE2 dte2;

        /// <summary>
        /// Set once in RunStarted and read later in ProjectItemFinishedGenerating; RunStarted
        /// clears project first so ActiveProject looks it up again on each run.
        /// </summary>
        private Project project;
        private string nameSpace;
        private string extension;
        private string language;
        private HashSet<string> usingsSet;
        private IContextData selectedInfo;

        /// <summary>
        /// Custom implementation for RunStarted
        /// </summary>
        protected override void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary,
                        WizardRunKind runKind, object[] customParams)
        {
            // Clearing the cached project makes the ActiveProject getter query the active solution
            // projects again.
            project = null;
            dte2 = automationObject as EnvDTE80.DTE2;
            // The base class's dte field must point to the same automation object for base
            // helpers.
            dte = dte2;

            // Reads ActiveProject early, so the wizard cancels before any service or package work
            // if no project is active or no automation object was passed.
            InitializeActiveProject();

            Microsoft.VisualStudio.OLE.Interop.IServiceProvider globalProvider = DTE2 as Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
            System.IServiceProvider serviceProvider = new ServiceProvider(globalProvider);
            // The first wizard run installs the global provider; later runs keep whatever provider
            // is already registered.
            if (ServiceLocator.ServiceProvider == null)
            {
                ServiceLocator.ServiceProvider = serviceProvider;
            }

            try
            {
                // Any failure while loading the package is shown to the user and turned into
                // WizardCancelledException, so the template engine adds no item.
                PackageManager.LoadModelPackage(serviceProvider, new Guid("0d646c43-ced0-421b-8e65-b293e8bda85b"));
            }
            catch (Exception ex)
            {
                string message = "An error occurred loading the Model Package.";
                Utils.ShowErrorDialog(message + " " + ex.Message);
                throw new WizardCancelledException(message, ex);
            }

            Project projForWizard = ActiveProject;
            this.language = projForWizard.CodeModel.Language;
            // This GUID is the same value as ProjectTemplateWizard.CMLanguageCSharp; every other
            // language gets ".vb", even languages that are neither C# nor VB.
            this.extension = this.language.Equals("{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}") ? ".cs" : ".vb";

            ITypeDiscoveryService discoveryService = GetTypeDiscoveryService(projForWizard);
            if (discoveryService == null)
            {
                // TerminateWizard always throws, so the code below never runs with a null
                // discovery service.
                TerminateWizard("The TypeDiscoveryService was not available.");
            }

            IEnumerable<Type> contextTypes = GetCandidateTypes(discoveryService);

            // The indexer throws KeyNotFoundException if the template host did not supply
            // $rootname$.
            string rootname = replacementsDictionary["$rootname$"];
            rootname = rootname.Trim();
            if (string.IsNullOrEmpty(rootname))
            {
                TerminateWizard("A file name for the domain context class is required.");
            }

            string viewName = Path.GetFileNameWithoutExtension(rootname);
            // Needed as well as the check above: a name such as ".cs" is not empty but has no name
            // part, so this returns an empty string.
            if (string.IsNullOrEmpty(viewName))
            {
                TerminateWizard("A file name for the domain context class is required.");
            }

            Property nameSpaceProp = projForWizard.Properties.Item("RootNamespace");
            // Item() on EnvDTE Properties usually throws for an unknown name rather than returning
            // null, so the null check only covers a property whose value is null.
            this.nameSpace = (nameSpaceProp == null) ? null : (string)nameSpaceProp.Value;
            if (this.nameSpace == null)
            {
                TerminateWizard("No RootNamespace was available.");
            }

            Property prop = projForWizard.Properties.Item("AssemblyName");
            string projectAssemblyName = (prop == null) ? null : (string)prop.Value;
            if (string.IsNullOrEmpty(projectAssemblyName))
            {
                TerminateWizard("No AssemblyName was available for this project.");
            }

            Func<Type, bool> func = Utils.IsValidGenericType;
            contextTypes.Where(func);

            string projectPath = projForWizard.FullName;
            if (string.IsNullOrEmpty(projectPath))
            {
                TerminateWizard("The active project has no corresponding file.");
            }

            string projectDir = Path.GetDirectoryName(projectPath);

            // Recreated on every run so that namespaces from an earlier run do not carry over into
            // this item.
            this.usingsSet = new HashSet<string>();
            try
            {
                // Replaces the RootNamespace read above with the namespace of the selected folder,
                // if there is one; the null check above still guards the project-level value.
                nameSpace = ComputeNamespace();
                // get paths for rlinq files
                GetRlinqFilesPaths();
            }
            catch (Exception ex)
            {
                // Any failure here becomes a cancellation and no file is generated.
                string message = "An unexpected exception has occurred. The exception message is: '{0}'.";
                Utils.ShowErrorDialog(string.Format(CultureInfo.CurrentCulture, message, ex.Message));
                throw new WizardCancelledException();
            }

            // Runs last, after every precondition has passed. Any refusal or failure in the dialog
            // cancels the whole wizard.
            ShowRemoteContextWizard();
        }

        private void ShowRemoteContextWizard()
        {
            // If the package, locator or editor service is missing, the method returns without
            // showing a dialog and selectedInfo stays null. ProjectItemFinishedGenerating then
            // leaves the generated file unchanged.
            IDataPackage dataPackage = PackageManager.Package;
            if (dataPackage == null)
            {
                return;
            }

            Telerik.Data.Dsl.IDslServiceLocator dslServiceLocator = dataPackage.DslPackageServiceLocator;
            if (dslServiceLocator == null)
            {
                return;
            }

            Telerik.Data.Dsl.IDslEditorService dslEditorService = dslServiceLocator.EditorService;
            if (dslEditorService == null)
            {
                return;
            }

            // Starts as false so that the value can only become true when the dialog itself
            // returns true.
            bool? validationSuccessful = false;
            try
            {
                validationSuccessful = dslEditorService.GetRemoteContextWizard(out this.selectedInfo);
            }
            catch (Exception ex)
            {
                // log exception
                if (TraceUtils.TraceOn)
                {
                    TraceUtils.TraceMessage(string.Format(CultureInfo.CurrentCulture, "An exception occurred launching the wizard.  Message is {0}.  Stack trace is {1}", ex.Message, ex.StackTrace));
                }

                string message = "An unexpected exception has occurred. The exception message is: '{0}'.";
                Utils.ShowErrorDialog(string.Format(CultureInfo.CurrentCulture, message, ex.Message));
                throw new WizardCancelledException();
            }

            // keep this out of the try/catch for exceptions
            // cancel wizard if client cancels wizard; false can indicate error or user cancel
            if (validationSuccessful == null || !validationSuccessful.Value)
            {
                // We are aborting the wizard completely and allowing the user to decide if they want to restart.
                throw new WizardCancelledException();
            }

            if (TraceUtils.TraceVerbose)
            {
                TraceUtils.TraceMessage(string.Format("{0}.RunStarted(): finalizing Wizard UI", TemplateItemWizardBase.WizardTypeName));
            }
        }

        /// <summary>
        /// Rewrites the generated file in place, replacing the template tokens with values from the
        /// dialog and from the environment.
        /// </summary>
        protected override void ProjectItemFinishedGenerating(ProjectItem projectItem)
        {
            base.ProjectItemFinishedGenerating(projectItem);

            // newItem is presumably set by base.ProjectItemFinishedGenerating; without an item or
            // a dialog selection there is nothing to fill in.
            if (this.newItem == null)
            {
                return;
            }

            if (this.selectedInfo == null)
            {
                return;
            }

            string includesDir = Utils.GetIncludesDirectory(this.language);

            string rootDslDir = Utils.GetAbsoluteDslDirPath();

            //Check if directory path includes trailing backslash
            string pathSeparator = Path.DirectorySeparatorChar.ToString();
            // The DSL directory is later substituted as $DslAssemblyPath$, so it must end with a
            // separator for the text that follows it in the template.
            if (!rootDslDir.EndsWith(pathSeparator))
            {
                rootDslDir = rootDslDir + Path.DirectorySeparatorChar;
            }

            string assemblyName = this.GetDslAssemblyName(rootDslDir);

            // The context's own namespace must not appear as an import of itself.
            this.usingsSet.Remove(this.nameSpace);

            // Builds a semicolon-terminated list, e.g. {"A","B"} gives "A;B;". Order follows the
            // HashSet and is not guaranteed.
            string usings = (string.Empty);
            foreach (var item in this.usingsSet)
            {
                usings = usings + item + ";";
            }

            {
                string fileText = (string.Empty);
                {
                    // Only the first file name of the item is rewritten.
                    string filePath = newItem.FileNames[0];
                    {
                        using (StreamReader reader = new StreamReader(filePath))
                        {
                            fileText = reader.ReadToEnd();
                        }

                        // Replacements are plain ordinal string replaces of every occurrence. A
                        // token that is left in the template stays as literal text.
                        fileText = fileText.Replace("$ConnectionStringName$", selectedInfo.ConnectionStringName);
                        fileText = fileText.Replace("$DomainContextClassName$", selectedInfo.ContextName);
                        fileText = fileText.Replace("$ContextNamespace$", this.nameSpace);
                        fileText = fileText.Replace("$RlinqFullPath$", selectedInfo.RlinqFilePath);
                        fileText = fileText.Replace("$AssemblyName$", selectedInfo.AssemblyName);


                        fileText = fileText.Replace("$TemplatesRootPath$", includesDir);
                        fileText = fileText.Replace("$DslAssemblyName$", assemblyName);
                        fileText = fileText.Replace("$DslAssemblyPath$", rootDslDir);
                        fileText = fileText.Replace("$ProductVersion$", "2015.1.225.1");
                        fileText = fileText.Replace("$LanguageSpecificExtension$", this.extension);
                        fileText = fileText.Replace("$ContextEndpointTypes$", selectedInfo.GetQueryableTypes());
                        // $usings$ takes its value from the selected context, not from the string
                        // built from usingsSet above.
                        fileText = fileText.Replace("$usings$", selectedInfo.GetRequiredNamespaces());

       

                        // StreamWriter truncates and rewrites the same file with UTF-8 encoding,
                        // whatever encoding the file was read with.
                        using (var writer = new StreamWriter(filePath))
                        {
                            writer.Write(fileText);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For a v2-runtime assembly this returns the full display name for a GAC load. Otherwise
        /// it returns a file path inside the DSL directory, e.g. "&lt;dir&gt;\Name.dll".
        /// </summary>
        private string GetDslAssemblyName(string dslDirPath)
        {
            System.Reflection.Assembly designManagerAssembly = typeof(Telerik.Data.Dsl.DslBridge).Assembly;
            string dllName = designManagerAssembly.GetName().Name;
            if (designManagerAssembly.ImageRuntimeVersion.StartsWith("v2"))
            {
                // gac version
                return designManagerAssembly.FullName;
            }
            else
            {
                dllName += ".dll";
                string absolutePath = Path.Combine(dslDirPath, dllName);
                return absolutePath;
            }
        }

        private string GetTemplateFullPath()
        {
            string rootDslDir = Utils.GetAbsoluteDslDirPath();

            string relativeTemplatePath = this.GetTemplateRelativePath();

            string templatePath = Path.Combine(rootDslDir,
                relativeTemplatePath);

            return templatePath;
        }

        private string GetTemplateRelativePath()
        {
            // Only the C# and VB CodeModel language GUIDs are supported. Any other language throws
            // InvalidOperationException.
            if (this.language == "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}")
            {
                return @"CodeGenerationTemplates\DomainContext\CSharp\RlinqDomainContextCS.tt";
            }
            else if (this.language == "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}")
            {
                return @"CodeGenerationTemplates\DomainContext\VisualBasic\RlinqDomainContextVisualBasic.tt";
            }
            else
            {
                throw new System.InvalidOperationException("Unknown project language.");
            }
        }

        /// <summary>
        /// Tries to compute the namespace for the items to be added. This should be the
        /// most nested namespace, while skipping project root and folder names.
        /// </summary>
        /// <returns>
        /// The CLS compliant namespace for the selected item if any;
        /// otherwise, the CLS compliant namespace for the project root.
        /// </returns>
        private string ComputeNamespace()
        {
            ProjectItems projItems = null;
            // A folder is used only when exactly one item is selected and that item's child
            // collection has the expected kind GUID. Every other case falls back to the project
            // root.
            if (dte2.SelectedItems.Count == 1)
            {
                SelectedItem selItem = dte2.SelectedItems.Item(1);
                if (selItem.ProjectItem != null)
                {
                    projItems = selItem.ProjectItem.ProjectItems;
                    if (projItems != null && projItems.Kind != "{6BB5F8EF-4483-11D3-8BCF-00C04F8EC28C}")
                        projItems = null;
                }
            }
            if (projItems == null)
                projItems = this.ActiveProject.ProjectItems;
            return FindNSOfItem(projItems);
        }
        /// <summary>
        /// Gets the corresponding namespace for the given items.
        /// 
        /// </summary>
        /// <param name="projItems">the item collection to look into</param>
        /// <returns></returns>
        private static string FindNSOfItem(ProjectItems projItems)
        {
            // Only .csproj and .vjsproj projects take the folder-based namespace path below. Any
            // other extension, including .vbproj, returns the root namespace or a website name.
            string ext = Path.GetExtension(projItems.ContainingProject.FileName);

            // in a web project the namespace is the project root namespace.
            if (!StringComparer.OrdinalIgnoreCase.Equals(ext, ".csproj") && !StringComparer.OrdinalIgnoreCase.Equals(ext, ".vjsproj"))
            {
                if (projItems.ContainingProject.Object is VSProject)
                {
                    // VSWebProjects are VSProjects
                    return projItems.ContainingProject.Properties.Item("RootNamespace").Value.ToString();
                }
                else
                {
                    // Website
                    return MakeNameCompliant(Path.GetFileNameWithoutExtension(projItems.ContainingProject.FileName));
                }
            }

            // note that top level items may contain a RootNamespace item if there's a folder with empty name
            // so explicitly check for the project (Kind != ITEM)
            if (projItems is Project)
            {
                return projItems.ContainingProject.Properties.Item("RootNamespace").Value.ToString();
            }

            string currentNamespace = string.Empty;
            // Walks up from the selected folder to the project and prepends each folder name. For
            // example, folders A/B in root "Root" produce "Root.A.B".
            while (projItems.Kind == "{6BB5F8EF-4483-11D3-8BCF-00C04F8EC28C}")
            {
                // item
                if (projItems.Parent is Project)
                {
                    // project
                    if (currentNamespace.Length == 0)
                    {
                        return projItems.ContainingProject.Properties.Item("RootNamespace").Value.ToString();
                    }
                    else
                    {
                        return projItems.ContainingProject.Properties.Item("RootNamespace").Value.ToString() + "." + currentNamespace;
                    }
                }

                // we have a project item
                if (currentNamespace.Length == 0)
                {
                    currentNamespace = MakeNameCompliant(((ProjectItem)projItems.Parent).Name);
                }
                else
                {
                    currentNamespace = MakeNameCompliant(((ProjectItem)projItems.Parent).Name) + "." + currentNamespace;
                }

                projItems = ((ProjectItem)projItems.Parent).Collection;
            }

            // Reached only when the collection kind differs from the expected kind GUID before a
            // project parent is found. In that case only the folder part is returned.
            return currentNamespace;
        }

        /// <summary>
        /// Returns a name that is CLS compliant for fixing namespaces
        /// </summary>
        private static string MakeNameCompliant(string name)
        {
            // Null and empty both map to an empty string, which the callers treat as having no
            // folder component.
            if (string.IsNullOrEmpty(name))
            {
                return string.Empty;
            }

            // Namespaces cannot start with a number, so prefix it with an underscore if it does
            if (char.IsDigit(name[0]))
            {
                // For example, "1Data" becomes "_1Data".
                name = "_" + name;
            }

            // Dots are kept so that a dotted folder name stays a multi-part namespace segment.
            for (int i = 0; i < name.Length; i++)
            {
                UnicodeCategory uc = char.GetUnicodeCategory(name[i]);
                // the valid CLS identifier chars are: Lu, Ll, Lt, Lm, Lo, Nd, Pc
                if (uc != UnicodeCategory.UppercaseLetter
                    && uc != UnicodeCategory.LowercaseLetter
                    && uc != UnicodeCategory.TitlecaseLetter
                    && uc != UnicodeCategory.ModifierLetter
                    && uc != UnicodeCategory.OtherLetter
                    && uc != UnicodeCategory.DecimalDigitNumber
                    && uc != UnicodeCategory.ConnectorPunctuation
                    && uc != UnicodeCategory.NonSpacingMark
                    && uc != UnicodeCategory.SpacingCombiningMark
                    && uc != UnicodeCategory.LetterNumber
                    && uc != UnicodeCategory.Format
                    && name[i] != '_'
                    && name[i] != '.')
                {
                    // Replace changes every occurrence of this character, not just position i. The
                    // string length never changes, so the loop bounds stay valid.
                    name = name.Replace(name[i], '_');
                }
            }

            return name;
        }

        /// <summary>
        /// returns all file paths from unloaded or loaded projects for Rlinq files, needed if there are multiple dlls with parsed context.
        /// </summary>
        /// <returns></returns>
        private List<string> GetRlinqFilesPaths()
        {
            List<string> filesPaths = new List<string>();

            // Returns an empty list if the project is not a VSProject.
            VSProject currentProject = ActiveProject.Object as VSProject;
            if (currentProject != null)
            {
                List<Project> parentProjects = new List<Project>();
                parentProjects.Add(ActiveProject);

                foreach (Reference additionalRef in currentProject.References)
                {
                    // Only assembly references that are backed by a project in the solution are
                    // followed, so .rlinq files in those projects are included.
                    if (additionalRef != null && !string.IsNullOrEmpty(additionalRef.Name) && additionalRef.Type == prjReferenceType.prjReferenceTypeAssembly
                        && additionalRef.SourceProject != null)
                    {
                        Project additionalProject = additionalRef.SourceProject as Project;
                        parentProjects.Add(additionalProject);
                    }
                }

                foreach (Project proj in parentProjects)
                {
                    // Only top-level project items are scanned; .rlinq files in subfolders are not
                    // collected. The suffix match is case-sensitive.
                    foreach (ProjectItem item in proj.ProjectItems)
                    {
                        if (item.Name.EndsWith(".rlinq"))
                        {
                            string path = item.FileNames[0];

                            filesPaths.Add(path);
                        }
                    }
                }
            }

            return filesPaths;
        }

        /// <summary>
        /// Given a project item containing an OpenAccessContextBase-derived context, 
        /// returns an array of names of identified persistent types in the item's project.
        /// 
        /// </summary>
        /// <param name="typeDiscoveryService"></param>
        /// <returns>
        /// An array of full type names for all persistent types in the project
        /// containing the item.  This array may be empty.
        /// </returns>
        /// NOTE "project item" here is in the VS Project Explorer sense; it is not a RLinq concept.
        private IEnumerable<Type> GetCandidateTypes(ITypeDiscoveryService typeDiscoveryService)
        {
            List<Type> referencedTypes = new List<Type>();

            VSProject currentProject = ActiveProject.Object as VSProject;
            // Returns an empty list if the project is not a VSProject or there is no discovery
            // service.
            if ((currentProject != null) && (typeDiscoveryService != null))
            {
                // This list will contain references visible at runtime
                List<Reference> referencesList = new List<Reference>();

                foreach (Reference additionalRef in currentProject.References)
                {
                    // Only assembly references with a name count as visible at runtime. COM and
                    // unnamed references are ignored.
                    if (additionalRef != null && !string.IsNullOrEmpty(additionalRef.Name) && additionalRef.Type == prjReferenceType.prjReferenceTypeAssembly)
                    {
                        referencesList.Add(additionalRef);
                    }
                }

                // Passing true excludes global (GAC) types and keeps only types from the project
                // and its references.
                foreach (Type discoveredType in typeDiscoveryService.GetTypes(typeof(OpenAccessContextBase), true))
                {
                    if (ContextResolver.IsVisibleInCurrentProject(discoveredType, currentProject, referencesList))
                    {
                        // We assume the context is generated, so it cannot have namespace without locatable source file.
                        referencedTypes.Add(discoveredType);
                    }
                }

                // Direct metadata sources won't be concrete OpenAccessContext derivatives, so they must be triangulated differently.
                foreach (Type metadataType in typeDiscoveryService.GetTypes(typeof(MetadataSource), true))
                {
                    if (ContextResolver.IsVisibleInCurrentProject(metadataType, currentProject, referencesList))
                    {
                        referencedTypes.Add(metadataType);
                    }
                }
            }

            return referencedTypes;
        }

        /// <summary>
        ///
        /// A wrapper around GetService, which safely disposes its ServiceProvider instance internally.
        /// 
        /// </summary>
        /// <param name="serviceType">a type of a service to get</param>
        /// <returns></returns>
        private object GetService(Type serviceType)
        {
            // Returns null when the automation object cannot act as an OLE service provider.
            // Callers must handle that null.
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider globalProvider = DTE2 as Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
            if (globalProvider == null)
            {
                return null;
            }

            // The wrapper is disposed after each lookup; the service object returned is used after
            // that disposal.
            using (ServiceProvider serviceProvider = new ServiceProvider(globalProvider))
            {
                return serviceProvider.GetService(serviceType);
            }
        }

        /// <summary>
        /// using the received dTE2 and current project return its type discovery service
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        private ITypeDiscoveryService GetTypeDiscoveryService(Project project)
        {
            ITypeDiscoveryService discoveryService = null;

            DynamicTypeService types = GetService(typeof(DynamicTypeService)) as DynamicTypeService;
            if (types == null)
            {
                return discoveryService;
            }

            IVsHierarchy hierarchy = Utils.GetVsHierarchy(project);
            discoveryService = types.GetTypeDiscoveryService(hierarchy);

            return discoveryService;
        }

        /// <summary>
        /// Terminates the wizard optionally emitting an error message.
        /// </summary>
        /// <param name="errorMessage">Error message</param>
        private void TerminateWizard(string errorMessage)
        {
            // Always throws. Code after a call to this method never runs, so callers can treat the
            // call like a return.
            if (!string.IsNullOrEmpty(errorMessage))
            {
                Utils.ShowErrorDialog(errorMessage);
                throw new WizardCancelledException(errorMessage);
            }

            throw new WizardCancelledException();
        }

        /// <summary>
        /// Gets the reference to the active project.
        /// </summary>
        private Project ActiveProject
        {
            get
            {
                if (this.project == null)
                {
                    Array activeSolutionProjects = this.DTE2.ActiveSolutionProjects as Array;

                    // Uses the first active project when several are active. An empty or null
                    // array ends in a cancellation or an exception.
                    this.project = activeSolutionProjects.OfType<EnvDTE.Project>().FirstOrDefault();
                    if (this.project == null)
                    {
                        this.TerminateWizard("No project was active.");
                    }
                }

                return this.project;
            }
        }

        /// <summary>
        /// Gets a reference to the installed version of DTE. 
        /// </summary>
        private EnvDTE80.DTE2 DTE2
        {
            get
            {
                // Null when RunStarted was given something that is not a DTE2.
                if (this.dte2 == null)
                {
                    this.TerminateWizard("No automation object was supplied.");
                }

                return this.dte2;
            }
        }
        #endregion
    }
}
