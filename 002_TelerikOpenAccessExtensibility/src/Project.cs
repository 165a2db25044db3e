namespace Telerik.OpenAccess.Extensibility
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using EnvDTE;
    using Telerik.OpenAccess.Extensibility.Contracts;
    using Language = Telerik.OpenAccess.Extensibility.Contracts.Language;

    /// <summary>
    /// Represents web application project type.
    /// </summary>
    [DebuggerDisplay("Name={Name}, Kind={Kind}")]
    public class VsWebApplicationProject : VsProject, IWebApplicationProject
    {
        #region Fields and Constants

        private int port;

        #endregion

        /// <summary>
        /// Initializes a new instance of the VsWebApplicationProject class.
        /// </summary>
        /// <param name="name">
        /// Name of the project item.
        /// </param>
        /// <param name="outputFileExtension">
        /// The extension of the project assembly.
        /// </param>
        /// <param name="language">
        /// Programming language of the current project.
        /// </param>
        /// <param name="targetFrameworkVersion">
        /// Framework architecture version.
        /// </param>
        public VsWebApplicationProject(
                    string name, 
                    string outputFileExtension, 
                    Language language, 
                    FrameworkVersion targetFrameworkVersion)
            : base(name, outputFileExtension, language, targetFrameworkVersion)
        {
            // Assembly name and default namespace both start equal to the project name.
            this.AssemblyName = name;
            this.DefaultNamespace = name;
        }

        /// <summary>
        /// Initializes a new instance of the VsWebApplicationProject class.
        /// </summary>
        /// <param name="name">
        /// Name of the project item.
        /// </param>
        /// <param name="outputFileExtension">
        /// The extension of the project assembly.
        /// </param>
        /// <param name="templateName">
        /// The template used for the new project.
        /// </param>
        /// <param name="language">
        /// Programming language of the current project. 
        /// </param>
        /// <param name="targetFrameworkVersion">
        /// Framework architecture version.
        /// </param>
        public VsWebApplicationProject(
                    string name, 
                    string outputFileExtension, 
                    string templateName, 
                    Language language, 
                    FrameworkVersion targetFrameworkVersion)
            : base(name, outputFileExtension, templateName, language, targetFrameworkVersion)
        {
            // Assembly name and default namespace both start equal to the project name.
            this.AssemblyName = name;
            this.DefaultNamespace = name;
        }

        #region IRemotingProject Members

        /// <summary>
        /// When overridden in a derived class gets or sets the port of the project (used for remoting purposes).
        /// </summary>
        public virtual int Port
        {
            get
            {
                return this.port;
            }

            set
            {
                // Change events fire only when the value actually differs, with Changing raised
                // before the field is written.
                if (value != this.port)
                {
                    string propName = "Port";
                    this.OnPropertyChanging(propName);
                    this.port = value;
                    this.OnPropertyChanged(propName);
                }
            }
        }

        #endregion

        /// <summary>
        /// Gets the solution item kind.
        /// </summary>
        public override SolutionItemKind Kind
        {
            get { return SolutionItemKind.WebApplicationProject; }
        }

        #region IWebApplicationProject members

        /// <summary>
        /// Add a web directory project object.
        /// </summary>
        /// <param name="directory">
        /// The web directory project object.
        /// </param>
        public void AddWebDirectory(IWebDirectory directory)
        {
            this.AddProjectItem(directory);
        }

        /// <summary>
        /// Add a web directory object by its name.
        /// </summary>
        /// <param name="directoryName">
        /// Web directory name.
        /// </param>
        /// <returns>
        /// The web directory project object.
        /// </returns>
        public IWebDirectory AddWebDirectory(string directoryName)
        {
            // The registry may be absent, in which case no directory is created and null is
            // returned.
            if (RegisterContainer.DteProjectItemNameToVsWebDirectoryType != null)
            {
                Type objectType =
                    RegisterContainer.DteProjectItemNameToVsWebDirectoryType.GetItem(
                        directoryName.ToUpperInvariant());

                if (objectType != null)
                {
                    IWebDirectory instance = Activator.CreateInstance(objectType) as IWebDirectory;
                    if (instance != null)
                    {
                        this.AddWebDirectory(instance);
                    }

                    // If the registered type is not an IWebDirectory, null is returned and nothing
                    // is added.
                    return instance;
                }
            }

            return null;
        }
        #endregion
    }

    [DebuggerDisplay("Name={Name}, Kind={Kind}")]
    public class VsWebSiteProject : VsProject, IWebSiteProject
    {
        #region Fields and Constants

        private int port;
        private WebServer webServerUsed = WebServer.Cassini;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the VsWebSiteProject class.
        /// </summary>
        /// <param name="name">
        /// Name of the project item.
        /// </param>
        /// <param name="language">
        /// Programming language of the current project. 
        /// </param>
        /// <param name="targetFrameworkVersion">
        /// Framework architecture version.
        /// </param>
        public VsWebSiteProject(string name, Language language, FrameworkVersion targetFrameworkVersion)
            : base(name, null, language, targetFrameworkVersion)
        {
        }

        /// <summary>
        /// Initializes a new instance of the VsWebSiteProject class.
        /// </summary>
        /// <param name="name">
        /// Name of the project item.
        /// </param>
        /// <param name="templateName">
        /// The template used for the new project.
        /// </param>
        /// <param name="language">
        /// Programming language of the current project. 
        /// </param>
        /// <param name="targetFrameworkVersion">
        /// Framework architecture version.
        /// </param>
        public VsWebSiteProject(string name, string templateName, Language language, FrameworkVersion targetFrameworkVersion)
            : base(name, null, templateName, language, targetFrameworkVersion)
        {
        }

        #endregion // Constructor(s)

        #region Overrides

        #region IProject Members

        public override string FullPath
        {
            get
            {
                // For website full path is equal to its name
                return this.Name;
            }
        }

        /// <summary>
        /// Gets the solution item kind.
        /// </summary>
        public override SolutionItemKind Kind
        {
            get { return SolutionItemKind.WebSiteProject; }
        }

        #region Assembly Information

        /// <summary>
        /// Gets or sets the assembly name of the project.
        /// </summary>
        public override string AssemblyName
        {
            get { return string.Empty; }
            set
            {
                // For website the assembly name is not relevant
                // and we are always returning string.Empty
                if (value != this.AssemblyName)
                {
                    throw new InvalidOperationException("You cannot set assembly name property in project of type website!");
                }
            }
        }
        #endregion

        #region File Information

        /// <summary>
        /// Gets the file name of the project.
        /// Example: MyProject, MyCSharpProject
        /// </summary>
        public override string FileName
        {
            get { return string.Empty; }
            internal set
            {
                // For website the filename is not relevant
                // and we are always returning string.Empty
                if (value != this.FileName)
                {
                    throw new InvalidOperationException("You cannot set file name property in project of type website!");
                }
            }
        }

        /// <summary>
        /// Gets the file extension of the project.
        /// Example: csproj, dbproj
        /// </summary>
        public override string FileExtension
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets or sets the default namespace of the project.
        /// </summary>
        public override string DefaultNamespace
        {
            get { return string.Empty; }
            set
            {
                // For website the default namespace is not relevant
                // and we are always returning string.Empty
                if (value != this.DefaultNamespace)
                {
                    throw new InvalidOperationException("You cannot set default namespace property in project of type website!");
                }
            }
        }

        /// <summary>
        /// Gets the project output folder.
        /// Example: root_folder\\MyProject\\bin\\Debug
        /// </summary>
        public override string OutputFolder
        {
            get { return string.Empty; }
            internal set
            {
                // Null or empty is accepted, so the base constructor's null extension passes
                // through; any other value throws.
                if (!string.IsNullOrEmpty(value))
                {
                    throw new NotImplementedException("The output folder property for project of type website is not implemented yet.");
                }
            }
        }

        /// <summary>
        /// Gets the file extension of the file that is the output or build product of the project (without build).
        /// Example: dbschema for database projects, dll for class library project, exe for executable projects
        /// </summary>
        public override string OutputFileExtension
        {
            get { return string.Empty; }
            protected set
            {
                // The constructors pass null here through the base, which this check lets through.
                if (!string.IsNullOrEmpty(value))
                {
                    throw new NotImplementedException("The output file extension property for project of type website is not implemented yet.");
                }
            }
        }

        /// <summary>
        /// Gets the file name of the output or build product of the project.
        /// </summary>
        public override string OutputFileName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets the full path of the output or build product of the project.
        /// </summary>
        public override string OutputFileFullPath
        {
            // This is always empty because OutputFolder is.
            get { return this.OutputFolder; }
        }
        #endregion

        #endregion

        #endregion // Overrides

        #region IRemotingProject Members

        /// <summary>
        /// When overridden in a derived class gets or sets the port of the project (used for remoting purposes).
        /// </summary>
        public virtual int Port
        {
            get
            {
                return this.port;
            }

            set
            {
                // Change events fire only when the value actually differs, with Changing raised
                // before the field is written.
                if (value != this.port)
                {
                    string propName = "Port";
                    this.OnPropertyChanging(propName);
                    this.port = value;
                    this.OnPropertyChanged(propName);
                }
            }
        }

        #endregion

        #region IWebSiteProject members

        /// <summary>
        /// Add a web directory project object.
        /// </summary>
        /// <param name="directory">
        /// The web directory project object.
        /// </param>
        public void AddWebDirectory(IWebDirectory directory)
        {
            this.AddProjectItem(directory);
        }

        /// <summary>
        /// Add a web directory object by its name.
        /// </summary>
        /// <param name="directoryName">
        /// Web directory name.
        /// </param>
        /// <returns>
        /// The web directory project object.
        /// </returns>
        public IWebDirectory AddWebDirectory(string directoryName)
        {
            // The registry may be absent, in which case no directory is created and null is
            // returned.
            if (RegisterContainer.DteProjectItemNameToVsWebDirectoryType != null)
            {
                Type objectType =
                    RegisterContainer.DteProjectItemNameToVsWebDirectoryType.GetItem(directoryName.ToUpperInvariant());

                if (objectType != null)
                {
                    IWebDirectory instance = Activator.CreateInstance(objectType) as IWebDirectory;
                    if (instance != null)
                    {
                        this.AddWebDirectory(instance);
                    }

                    // If the registered type is not an IWebDirectory, null is returned and nothing
                    // is added.
                    return instance;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets or sets which web server should be used for web site project when using remoting.
        /// </summary>
        public WebServer WebServerUsed
        {
            get
            {
                return this.webServerUsed;
            }

            set
            {
                // Unlike Port, no change notification is raised for this property.
                if (this.webServerUsed != value)
                {
                    this.webServerUsed = value;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Represents windows project type.
    /// </summary>
    [DebuggerDisplay("Name={Name}, Kind={Kind}")]
    public class VsWindowsProject : VsProject, IWindowsProject
    {
        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the VsWindowsProject class.
        /// </summary>
        /// <param name="name">
        /// Name of the project item.
        /// </param>
        /// <param name="outputFileExtension">
        /// The extension of the project assembly.
        /// </param>
        /// <param name="language">
        /// Programming language of the current project.
        /// </param>
        /// <param name="targetFrameworkVersion">
        /// Framework architecture version.
        /// </param>
        public VsWindowsProject(
                    string name, 
                    string outputFileExtension, 
                    Language language, 
                    FrameworkVersion targetFrameworkVersion)
            : base(name, outputFileExtension, language, targetFrameworkVersion)
        {
            this.AssemblyName = name;
            this.DefaultNamespace = name;
        }
        
        /// <summary>
        /// Initializes a new instance of the VsWindowsProject class.
        /// </summary>
        /// <param name="name">
        /// Name of the project item.
        /// </param>
        /// <param name="fullPath">
        /// The full path where the project should be created.
        /// </param>
        /// <param name="outputFileExtension">
        /// The extension of the project assembly.
        /// </param>
        /// <param name="templateName">
        /// The template used for the new project.
        /// </param>
        /// <param name="language">
        /// Programming language of the current project. 
        /// </param>
        /// <param name="targetFrameworkVersion">
        /// Framework architecture version.
        /// </param>
        public VsWindowsProject(
                    string name, 
                    string fullPath, 
                    string outputFileExtension, 
                    string templateName, 
                    Language language, 
                    FrameworkVersion targetFrameworkVersion)
            : base(name, outputFileExtension, templateName, language, targetFrameworkVersion)
        {
            this.AssemblyName = name;
            this.DefaultNamespace = name;
            // The full path is set after the base constructor runs, so it replaces whatever path
            // the base derived.
            this.FullPath = fullPath;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Gets the solution item kind.
        /// </summary>
        public override SolutionItemKind Kind
        {
            get { return SolutionItemKind.WindowsProject; }
        }
        #endregion
    }

    /// <summary>
    /// Represents WPF project type.
    /// </summary>
    [DebuggerDisplay("Name={Name}, Kind={Kind}")]
    public class VsWpfProject : VsProject, IWpfProject
    {
        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the VsWpfProject class.
        /// </summary>
        /// <param name="name">
        /// Name of the project item.
        /// </param>
        /// <param name="outputFileExtension">
        /// The extension of the project assembly.
        /// </param>
        /// <param name="language">
        /// Programming language of the current project.
        /// </param>
        /// <param name="targetFrameworkVersion">
        /// Framework architecture version.
        /// </param>
        public VsWpfProject(
                    string name, 
                    string outputFileExtension, 
                    Language language, 
                    FrameworkVersion targetFrameworkVersion)
            : base(name, outputFileExtension, language, targetFrameworkVersion)
        {
            this.AssemblyName = name;
            this.DefaultNamespace = name;
        }

        /// <summary>
        /// Initializes a new instance of the VsWpfProject class.
        /// </summary>
        /// <param name="name">
        /// Name of the project item.
        /// </param>
        /// <param name="outputFileExtension">
        /// The extension of the project assembly.
        /// </param>
        /// <param name="templateName">
        /// The template used for the new project.
        /// </param>
        /// <param name="language">
        /// Programming language of the current project. 
        /// </param>
        /// <param name="targetFrameworkVersion">
        /// Framework architecture version.
        /// </param>
        public VsWpfProject(
                    string name, 
                    string outputFileExtension, 
                    string templateName, 
                    Language language, 
                    FrameworkVersion targetFrameworkVersion)
            : base(name, outputFileExtension, templateName, language, targetFrameworkVersion)
        {
            this.AssemblyName = name;
            this.DefaultNamespace = name;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Gets the solution item kind.
        /// </summary>
        public override SolutionItemKind Kind
        {
            get { return SolutionItemKind.WpfProject; }
        }
        #endregion
    }

    /// <summary>
    /// Class that represents solution directory as part of the hierarchical structure that is visible in solution explorer.
    /// </summary>
    [DebuggerDisplay("Name={Name}, Kind={Kind}")]
    public class VsSolutionDirectory : VsSolutionItem, ISolutionDirectory
    {
        #region Fields and Constants
        /// <summary>
        /// Both lists hold entries of every state, including PendingAdd and PendingDelete, so
        /// readers must check State themselves.
        /// </summary>
        private List<VsProjectFile> projectFiles;
        private List<VsSolutionItem> solutionItems;
        #endregion

        /// <summary>
        /// Initializes a new instance of the VsSolutionDirectory class.
        /// </summary>
        /// <param name="name">
        /// Name of the directory.
        /// </param>
        public VsSolutionDirectory(string name)
            : base(name)
        {
            this.projectFiles = new List<VsProjectFile>();
            this.solutionItems = new List<VsSolutionItem>();
        }

        /// <summary>
        /// Gets the solution item kind.
        /// </summary>
        public override SolutionItemKind Kind
        {
            get { return SolutionItemKind.SolutionDirectory; }
        }

        public override string FullPath
        {
            get
            {
                // For directory that is not inside a folder full path is full path of the solution
                // For directory that is inside a folder full path is that of the parent folder
                if (this.Solution != null)
                {
                    return this.Solution.FullPath;
                }
                else if (this.SolutionDirectory != null)
                {
                    return this.SolutionDirectory.FullPath;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        #region ISolutionDirectory Members

        /// <summary>
        /// Gets project files contained in the current solution directory.
        /// </summary>
        public virtual IEnumerable<IProjectFile> ProjectFiles
        {
            // The live list is exposed, so entries marked PendingDelete appear to callers.
            get { return this.projectFiles; }
        }

        /// <summary>
        /// Adds a project file to the collection of project files.
        /// </summary>
        /// <param name="projectFile">
        /// A project file.
        /// </param>
        /// <exception cref="System.InvalidOperationException">
        /// Thrown when the item is already available in the collection
        /// or a item with the same name already exists in the collection.
        /// </exception>
        public virtual void AddProjectFile(IProjectFile projectFile)
        {
            if (projectFile == null)
            {
                throw new ArgumentNullException("projectFile", "The given parameter cannot be null.");
            }

            VsProjectFile vsFile = projectFile as VsProjectFile;
            if (vsFile == null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Expected parameter '{0}' of type '{1}'. Actual type '{2}'.", "projectItem", typeof(VsProjectFile).ToString(), projectFile.GetType()));
            }

            // Check if already there
            if (this.projectFiles.Contains(vsFile))
            {
                throw new InvalidOperationException("The given item cannot be added, because it is already available in the collection");
            }

            // Check for same name
            if (this.projectFiles.Any(t => (t.Name != null)
                    && (t.Name.Equals(vsFile.Name, StringComparison.OrdinalIgnoreCase))
                    && (t.State != SolutionModelState.PendingDelete)))
            {
                throw new InvalidOperationException("The given item cannot be added, because a item with the same name already exists in the collection");
            }

            // Mark this item as PendingAdd
            vsFile.State = SolutionModelState.PendingAdd;
            // Ownership moves to this directory: the item takes this directory's service and
            // parent, so a file added to a second directory would point only at the last one.
            vsFile.Service = this.Service;
            vsFile.SolutionDirectory = this;

            this.projectFiles.Add(vsFile);
        }

        /// <summary>
        /// Deletes a project file from the collection of project files.
        /// </summary>
        /// <param name="projectFile">
        /// A project file.
        /// </param>
        /// <returns>
        /// True if the item was removed, false if the item was not found.
        /// </returns>
        public virtual bool DeleteProjectFile(IProjectFile projectFile)
        {
            VsProjectFile vsFile = projectFile as VsProjectFile;
            if (vsFile == null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Expected parameter '{0}' of type '{1}'. Actual type '{2}'.", "projectItem", typeof(VsProjectFile).ToString(), projectFile.GetType()));
            }

            if (!this.projectFiles.Contains(vsFile))
            {
                return false;
            }

            // A file that was never committed is dropped outright; a committed one stays in the
            // list marked PendingDelete so the removal can still be applied later.
            if (vsFile.State == SolutionModelState.PendingAdd)
            {
                return this.projectFiles.Remove(vsFile);
            }
            else
            {
                vsFile.State = SolutionModelState.PendingDelete;
                return true;
            }
        }

        /// <summary>
        /// Deletes a project file from the collection of project files.
        /// </summary>
        /// <param name="name">
        /// Name of the item.
        /// </param>
        /// <returns>
        /// True if the item was removed, false if the item was not found.
        /// </returns>
        public virtual bool DeleteProjectFile(string name)
        {
            // The match is case-insensitive and skips entries already marked PendingDelete.
            VsProjectFile existingItem = this.projectFiles.FirstOrDefault(t => (t.Name != null)
                    && (t.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    && (t.State != SolutionModelState.PendingDelete));
            if (existingItem == null)
            {
                return false;
            }

            if (existingItem.State == SolutionModelState.PendingAdd)
            {
                return this.projectFiles.Remove(existingItem);
            }
            else
            {
                existingItem.State = SolutionModelState.PendingDelete;
                return true;
            }
        }
        #endregion

        #region ISolutionDirectory Members

        /// <summary>
        /// Gets solution items (folders and files) contained in the current solution directory.
        /// </summary>
        public virtual IEnumerable<ISolutionItem> SolutionItems
        {
            // The live list is exposed, so entries marked PendingDelete appear to callers.
            get { return this.solutionItems; }
        }

        /// <summary>
        /// Adds a solution item to the collection of items in the folder.
        /// </summary>
        /// <param name="solutionItem">
        /// A solution item.
        /// </param>
        /// <exception cref="System.InvalidOperationException">
        /// Thrown when the item is already available in the collection or
        /// an item with the same name already exists in the collection.
        /// </exception>
        public virtual void AddSolutionItem(ISolutionItem solutionItem)
        {
            if (solutionItem == null)
            {
                throw new ArgumentNullException("solutionItem", "The given parameter cannot be null.");
            }

            VsSolutionItem vsFile = solutionItem as VsSolutionItem;
            if (vsFile == null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Expected parameter '{0}' of type '{1}'. Actual type '{2}'.", "solutionItem", typeof(VsSolutionItem).ToString(), solutionItem.GetType()));
            }

            // Check if already there
            if (this.solutionItems.Contains(vsFile))
            {
                throw new InvalidOperationException("The given item cannot be added, because it is already available in the collection");
            }

            // Check for same name
            if (this.solutionItems.Any(t => (t.Name != null)
                    && (t.Name.Equals(vsFile.Name, StringComparison.OrdinalIgnoreCase))
                    && (t.State != SolutionModelState.PendingDelete)))
            {
                throw new InvalidOperationException("The given item cannot be added, because an item with the same name already exists in the collection");
            }

            // Mark this item as PendingAdd
            vsFile.State = SolutionModelState.PendingAdd;
            // Ownership moves to this directory: the item takes this directory's service and
            // parent.
            vsFile.Service = this.Service;
            vsFile.SolutionDirectory = this;

            this.solutionItems.Add(vsFile);
        }

        /// <summary>
        /// Deletes a solution item from the collection of project files.
        /// </summary>
        /// <param name="solutionItem">
        /// A solution item.
        /// </param>
        /// <returns>
        /// True if the item was removed, false if the item was not found.
        /// </returns>
        public virtual bool DeleteSolutionItem(ISolutionItem solutionItem)
        {
            VsSolutionItem vsFile = solutionItem as VsSolutionItem;
            if (vsFile == null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Expected parameter '{0}' of type '{1}'. Actual type '{2}'.", "solutionItem", typeof(VsSolutionItem).ToString(), solutionItem.GetType()));
            }

            if (!this.solutionItems.Contains(vsFile))
            {
                return false;
            }

            // A never-committed item is dropped outright; a committed one stays in the list marked
            // PendingDelete.
            if (vsFile.State == SolutionModelState.PendingAdd)
            {
                return this.solutionItems.Remove(vsFile);
            }
            else
            {
                vsFile.State = SolutionModelState.PendingDelete;
                return true;
            }
        }

        /// <summary>
        /// Deletes a solution item from the collection of project files.
        /// </summary>
        /// <param name="name">
        /// Name of the item.
        /// </param>
        /// <returns>
        /// True if the item was removed, false if the item was not found.
        /// </returns>
        public virtual bool DeleteSolutionItem(string name)
        {
            // The match is case-insensitive and skips entries already marked PendingDelete.
            VsSolutionItem existingItem = this.solutionItems.FirstOrDefault(t => (t.Name != null)
                    && (t.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    && (t.State != SolutionModelState.PendingDelete));
            if (existingItem == null)
            {
                return false;
            }

            if (existingItem.State == SolutionModelState.PendingAdd)
            {
                return this.solutionItems.Remove(existingItem);
            }
            else
            {
                existingItem.State = SolutionModelState.PendingDelete;
                return true;
            }
        }
        #endregion

        #region IDispose

        protected override void Dispose(bool disposing)
        {
            // The base is disposed first, so children are disposed after their parent.
            base.Dispose(disposing);
            if (disposing)
            {
                if (this.solutionItems != null)
                {
                    // Walking backward keeps indexes valid while RemoveAt shrinks the list; null
                    // entries are skipped and left in place until the list itself is dropped.
                    for (int i = this.solutionItems.Count - 1; i >= 0; i--)
                    {
                        VsSolutionItem item = this.solutionItems[i];
                        if (item != null)
                        {
                            item.Dispose();
                            this.solutionItems.RemoveAt(i);
                        }
                    }

                    // Nulling the list makes a second Dispose call and a later ResetState skip
                    // this block.
                    this.solutionItems = null;
                }

                if (this.projectFiles != null)
                {
                    for (int i = this.projectFiles.Count - 1; i >= 0; i--)
                    {
                        VsProjectFile file = this.projectFiles[i];
                        if (file != null)
                        {
                            file.Dispose();
                            this.projectFiles.RemoveAt(i);
                        }
                    }

                    // Nulling the list makes a second Dispose call and a later ResetState skip
                    // this block.
                    this.projectFiles = null;
                }
            }
        }

        #endregion

        internal override void ResetState()
        {
            base.ResetState();

            if (this.solutionItems != null)
            {
                // Parents are reset before children, and items marked PendingDelete are kept in
                // the list and reset along with the rest; nothing is removed here.
                for (int i = 0; i < this.solutionItems.Count; i++)
                {
                    VsSolutionItem item = this.solutionItems[i];
                    if (item != null)
                    {
                        item.ResetState();
                    }
                }
            }

            if (this.projectFiles != null)
            {
                for (int i = 0; i < this.projectFiles.Count; i++)
                {
                    VsProjectFile projectFile = this.projectFiles[i];
                    if (projectFile != null)
                    {
                        projectFile.ResetState();
                    }
                }
            }
        }
    }
}
