/*
 * Models one project in an in-memory solution model: it holds build-output settings and two child
 * collections, project items and project references. The output assembly's full path is derived
 * from AssemblyName, OutputFileExtension, OutputFolder and the project's own FullPath, which in
 * turn falls back to the parent solution's location. Adding a child marks it New and attaches this
 * project's Service and this project as its parent. Deleting a child removes it outright if it is
 * still New; otherwise the child stays in the list flagged Deleted. ResetState and Dispose cascade
 * to every non-null child after the base class has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Extensibility
{
    public abstract class VsProject : VsSolutionItem, IProject
    {       
        #region Constructors

        /// <summary>
        /// Required leading character of OutputFileExtension; a value that is only this character
        /// is rejected as well.
        /// </summary>
        private static readonly string ExtensionPrefix = ".";
        private List<VsProjectItem> projectItems;
        private List<VsProjectReference> projectReferences;
        private string outFileExtension;
        private string assemblyName;
        private string outputFolder;
        private string defaultNamespace;
        private FrameworkVersion targetFrameworkVer;
        /// <summary>
        /// Starts empty so FullPath derives a path until a non-empty value is assigned; assigning
        /// null or empty later restores the derived path.
        /// </summary>
        private string fullPath = string.Empty;

        /// <summary>
        /// Values go through the property setters, so the extension and framework-version checks
        /// run here and a bad argument throws before the lists exist. AssemblyName and
        /// DefaultNamespace are not set here; the shown subclasses assign both from name.
        /// </summary>
        protected VsProject(string name, string outputFileExtension, Language language, FrameworkVersion targetFrameworkVersion)
            : base(name)
        {
            this.OutputFileExtension = outputFileExtension;
            this.TargetFrameworkVersion = targetFrameworkVersion;
            this.Language = language;
            this.projectItems = new List<VsProjectItem>();
            this.projectReferences = new List<VsProjectReference>();
        }

        
        /// <summary>
        /// Runs the four-argument constructor first, then records the template name, which has no
        /// validation.
        /// </summary>
        protected VsProject(string name, string outputFileExtension, string templateName, Language language, FrameworkVersion targetFrameworkVersion)
            : this(name, outputFileExtension, language, targetFrameworkVersion)
        {
            this.TemplateName = templateName;
        }

        #endregion

        #region IProject Members

        public virtual string FileName
        {
            get; 
            internal set;
        }

        public virtual string FileExtension
        {
            get
            {
                // Derived from FileName on every call, so it changes whenever FileName is
                // reassigned.
                return PathUtility.Instance.GetExtension(FileName);
            }
        }

        /// <summary>
        /// This is the Assembly name into which the compiler will produce output, e.g. "AdventureWorksModel.dll".
        /// </summary>
        public virtual string AssemblyName
        {
            get
            {
                return this.assemblyName;
            }

            // Assigning the current value is a no-op with no events; because of this, assigning
            // null while the name is still unset does not throw, but any other change to null or
            // empty does.
            set
            {
                if (value != this.assemblyName)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        throw new InvalidOperationException("The value for the assembly name cannot be null or empty string.");
                    }
                    
                    // PropertyChanging is raised before the field changes and PropertyChanged
                    // after it, so listeners can read both the old and the new value.
                    string propertyName = "AssemblyName";
                    this.OnPropertyChanging(propertyName);
                    this.assemblyName = value;
                    this.OnPropertyChanged(propertyName);
                }
            }
        }
        
        /// <summary>
        /// This is the directory which the compiler will place output assemblies into. This can be a relative path.
        /// </summary>
        public virtual string OutputFolder 
        {
             get
            {
                return this.outputFolder;
            }
            // Unlike AssemblyName, this setter accepts any value, including null, and raises no
            // change events.
            internal set
            {
                if (value != this.outputFolder)
                {
                    this.outputFolder = value;
                }
            }
        }

        public virtual string OutputFileExtension 
        {
            get
            {
                return this.outFileExtension;
            }

            // Null or empty is accepted and clears the extension. Anything else must start with
            // "." and be longer than "." alone: ".dll" passes, while "dll" and "." throw
            // InvalidOperationException.
            protected set
            {
                if (value != this.outFileExtension)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        if (!value.StartsWith(ExtensionPrefix, StringComparison.OrdinalIgnoreCase) ||
                            value.Equals(ExtensionPrefix, StringComparison.OrdinalIgnoreCase))
                        {
                            throw new InvalidOperationException(
                                string.Format("The given OutputFileExtension is not valid. It should be in form of '{0}<extension>'",
                                ExtensionPrefix));
                        }
                    }

                    this.outFileExtension = value;
                }
            }
        }
        
        public virtual string OutputFileName 
        {
            get
            {
                // Combines the assembly name with the output extension, for example AssemblyName
                // Model with ".dll" gives Model.dll.
                return PathUtility.Instance.ChangeExtension(this.AssemblyName, this.OutputFileExtension);
            }
        }

        /// <summary>
        /// Gets the Full path of the project output assembly.
        /// </summary>
        /// <remarks> property indicates the path where the project output assembly gets produced after a build task is complete.</remarks>
        public virtual string OutputFileFullPath
        {
            get
            {
                // A rooted OutputFolder is used as is. A relative one is resolved against the
                // directory of the project file, for example FullPath C:\S\P\P.csproj with
                // OutputFolder bin\Debug gives C:\S\P\bin\Debug\Model.dll.
                if (PathUtility.Instance.IsPathRooted(this.OutputFolder))
                {
                    return PathUtility.Instance.Combine(this.OutputFolder, this.OutputFileName);
                }

                string directoryName = PathUtility.Instance.GetDirectoryName(this.FullPath);
                return PathUtility.Instance.Combine(PathUtility.Instance.Combine(directoryName, this.OutputFolder), this.OutputFileName);
            }
        }

        /// <summary>
        ///Gets the default namespace of the parent project.
        /// </summary>
        public virtual string DefaultNamespace 
        {
            get
            {
                return this.defaultNamespace;
            }

            set
            {
                // No null or empty check here, unlike AssemblyName, but the same change-only rule
                // and event pair apply.
                if (value != this.defaultNamespace)
                {
                    string propertyName = "DefaultNamespace";
                    this.OnPropertyChanging(propertyName);
                    this.defaultNamespace = value;
                    this.OnPropertyChanged(propertyName);
                }
            }
        }

        public virtual Language Language
        {
            get;
            protected set;
        }

        public virtual string TemplateName
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the version of the runtime environment targeted by the application.
        /// </summary>
        public virtual FrameworkVersion TargetFrameworkVersion
        {
            get 
            {
                return this.targetFrameworkVer; 
            }
            set
            {
                // Only a real change is validated; changing to FrameworkVersion.Empty throws
                // before any event is raised.
                if (value != this.targetFrameworkVer)
                {
                    if (value == FrameworkVersion.Empty)
                    {
                        throw new InvalidOperationException("The given TargetFrameworkVersion is not valid. It should be not empty.");
                    }

                    string propertyName = "TargetFrameworkVersion";
                    this.OnPropertyChanging(propertyName);
                    this.targetFrameworkVer = value;
                    this.OnPropertyChanged(propertyName);
                }
            }
        }

        /// <summary>
        /// Returns the live list, which still contains items flagged Deleted; callers must check
        /// State to skip them.
        /// </summary>
        public virtual IEnumerable<IProjectItem> ProjectItems
        {
            get
            {
                return this.projectItems;
            }
        }

        /// <summary>
        /// Checks run in this order: null throws ArgumentNullException; a non-VsProjectItem, the
        /// same instance already present, or a case-insensitive name clash throws
        /// InvalidOperationException. Items flagged Deleted are ignored in the name check, so a
        /// deleted name can be reused.
        /// </summary>
        public virtual void AddProjectItem(IProjectItem projectItem)
        {
            if (null == projectItem)
            {
                throw new ArgumentNullException("projectItem", "The given parameter cannot be null.");
            }

            VsProjectItem item = (projectItem as VsProjectItem);
            if (item == null)
            {
                throw new InvalidOperationException(
                    string.Format(
                    "Expected parameter '{0}' of type '{1}'. Actual type '{2}'.",
                    "projectItem", typeof(VsProjectItem).ToString(), projectItem.GetType()));
            }

            if (projectItems.Contains(item))
            {
                throw new InvalidOperationException("The given item cannot be added, because it is already available in the collection");
            }

            if (this.projectItems.Any(t => t.Name != null && t.Name.Equals(item.Name, StringComparison.OrdinalIgnoreCase) && t.State != SolutionModelState.Deleted))
            {
                throw new InvalidOperationException("The given item cannot be added, because an item with the same name already exists in the collection");
            }

            // Attaching the item gives it this project's Service and makes this project its parent
            // before it becomes visible in the list.
            item.State = SolutionModelState.New;
            item.Service = this.Service;
            item.Project = this;
            this.projectItems.Add(item);
        }

        /// <summary>
        /// Returns false when the item is not in the list. A New item is removed and the result of
        /// Remove is returned. Any other item stays listed, is flagged Deleted, and true is
        /// returned, including when it was already Deleted.
        /// </summary>
        public virtual bool DeleteProjectItem(IProjectItem projectItem)
        {
            VsProjectItem item = (projectItem as VsProjectItem);
            if (item == null)
            {
                throw new InvalidOperationException(
                    string.Format(
                    "Expected parameter '{0}' of type '{1}'. Actual type '{2}'.",
                    "projectItem", typeof(VsProjectItem).ToString(), projectItem.GetType()));
            }

            if (!this.projectItems.Contains(item))
            {
                return false;
            }

            if (item.State == SolutionModelState.New)
            {
                return this.projectItems.Remove(item);
            }

            item.State = SolutionModelState.Deleted;
            return true;
        }

        public virtual bool DeleteProjectItem(string name)
        {
            // The first match by name, ignoring case, that is not already marked Deleted.
            VsProjectItem item = this.projectItems.FirstOrDefault(t => t.Name != null && t.Name.Equals(name, StringComparison.OrdinalIgnoreCase) && t.State != SolutionModelState.Deleted);
            // A null name or no live match returns false without changing anything.
            if (item == null)
            {
                return false;
            }

            if (item.State == SolutionModelState.New)
            {
                return this.projectItems.Remove(item);
            }

            item.State = SolutionModelState.Deleted;
            return true;
        }

        /// <summary>
        /// Live list that includes references flagged Deleted.
        /// </summary>
        public virtual IEnumerable<IProjectReference> ProjectReferences
        {
            get 
            {
                return this.projectReferences; 
            }
        }

        /// <summary>
        /// Unlike AddProjectItem, duplicates are ignored silently: the same instance, a live
        /// reference to the same project instance, or a live reference with the same
        /// case-insensitive name returns without adding. Duplicate checks run before the
        /// self-reference check, so a duplicate that points at this project returns rather than
        /// throws.
        /// </summary>
        public virtual void AddProjectReference(IProjectReference projectReference)
        {
            if (null == projectReference)
            {
                throw new ArgumentNullException("projectReference", "The given parameter cannot be null.");
            }

            VsProjectReference item = (projectReference as VsProjectReference);
            if (item == null)
            {
                throw new InvalidOperationException(
                    string.Format(
                    "Expected parameter '{0}' of type '{1}'. Actual type '{2}'.",
                    "projectReference", typeof(VsProjectReference).ToString(), projectReference.GetType()));
            }

            if (this.projectReferences.Contains(item))
            {
                return;
            }

            // The project comparison is skipped when ReferencedProject is null, leaving only the
            // name check to catch duplicates.
            if (item.ReferencedProject != null && this.projectReferences.Any(t=>
                object.ReferenceEquals(t.ReferencedProject, item.ReferencedProject) && 
                t.State != SolutionModelState.Deleted))
            {
                return;
            }

            // A null or empty name skips the name comparison, so several unnamed references with
            // no project can all be added.
            if (!string.IsNullOrEmpty(item.Name) && this.projectReferences.Any(t => t.Name != null && t.Name.Equals(item.Name, StringComparison.OrdinalIgnoreCase) && t.State != SolutionModelState.Deleted))
            {
                return;
            }

            // Throws only for a reference to this exact instance; a different project object with
            // the same name is allowed.
            if (object.ReferenceEquals(item.ReferencedProject, this))
            {
                throw new InvalidOperationException("A project cannot reference itself.");
            }

            // Attaching the reference gives it this project's Service and makes this project its
            // parent.
            item.State = SolutionModelState.New;
            item.Service = this.Service;
            item.ParentProject = this;
            this.projectReferences.Add(item);
        }

        /// <summary>
        /// Follows the same rules as DeleteProjectItem: false when absent, a New reference is
        /// removed, and any other reference is flagged Deleted and left in the list.
        /// </summary>
        public virtual bool DeleteProjectReference(IProjectReference projectReference)
        {
            VsProjectReference item = (projectReference as VsProjectReference);
            if (item == null)
            {
                throw new InvalidOperationException(
                    string.Format(
                    "Expected parameter '{0}' of type '{1}'. Actual type '{2}'.",
                    "projectReference", typeof(VsProjectReference).ToString(), projectReference.GetType()));
            }

            if (!this.projectReferences.Contains(item))
            {
                return false;
            }

            if (item.State == SolutionModelState.New)
            {
                return this.projectReferences.Remove(item);
            }

            item.State = SolutionModelState.Deleted;
            return true;
        }

        public virtual bool DeleteProjectReference(string name)
        {
            // Ignores case and skips a reference already marked Deleted.
            VsProjectReference item = this.projectReferences.FirstOrDefault(t => t.Name != null && t.Name.Equals(name, StringComparison.OrdinalIgnoreCase) && t.State != SolutionModelState.Deleted);
            // Returns false when no live reference matches, including when name is null.
            if (item == null)
            {
                return false;
            }

            if (item.State == SolutionModelState.New)
            {
                return this.projectReferences.Remove(item);
            }

            item.State = SolutionModelState.Deleted;
            return true;
        }

        #endregion

        #region ISolutionItem Members

        /// <summary>
        /// An explicitly assigned path wins. Otherwise the path is built in this order: the
        /// solution file's directory plus UniqueName, then the solution directory's path plus
        /// UniqueName, then FileName, then empty. For example, a solution at C:\S\S.sln and
        /// UniqueName P\P.csproj give C:\S\P\P.csproj.
        /// </summary>
        public override string FullPath
        {
            get
            {
                if (string.IsNullOrEmpty(this.fullPath))
                {
                    if (this.Solution != null)
                    {
                        return PathUtility.Instance.Combine(PathUtility.Instance.GetSafeDirectoryName(this.Solution.FullPath), this.UniqueName);
                    }

                    if (this.SolutionDirectory != null)
                    {
                        return PathUtility.Instance.Combine(PathUtility.Instance.GetSafeDirectoryName(this.SolutionDirectory.FullPath), this.UniqueName);
                    }

                    if (!string.IsNullOrEmpty(this.FileName))
                    {
                        return this.FileName;
                    }

                    return string.Empty;
                }

                return this.fullPath;
            }

            set
            {   
                this.fullPath = value;
            }
        }

        #endregion

        #region IDispose/INotify members

        /// <summary>
        /// Children are disposed and removed back to front, so RemoveAt never shifts an index that
        /// is still to be visited. Null entries are left in place, but both lists are dropped
        /// afterwards, so the collection properties return null after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                if (this.projectItems != null)
                {
                    for (int i = this.projectItems.Count - 1; i >= 0; i--)
                    {
                        VsProjectItem t = this.projectItems[i];
                        if (t != null)
                        {
                            t.Dispose();
                            this.projectItems.RemoveAt(i);
                        }
                    }

                    this.projectItems = null;
                }

                if (this.projectReferences != null)
                {
                    for (int i = this.projectReferences.Count - 1; i >= 0; i--)
                    {
                        VsProjectReference t = this.projectReferences[i];
                        if (t != null)
                        {
                            t.Dispose();
                            this.projectReferences.RemoveAt(i);
                        }
                    }

                    this.projectReferences = null;
                }
            }
        }

        /// <summary>
        /// The base state is reset first, then each non-null item and reference in list order;
        /// entries flagged Deleted are reset like the others.
        /// </summary>
        internal override void ResetState()
        {
            base.ResetState();

            if (this.projectItems != null)
            {
                for (int i = 0; i < this.projectItems.Count; i++)
                {
                    VsProjectItem t = this.projectItems[i];
                    if (t != null)
                    {
                        t.ResetState();
                    }
                }
            }

            if (this.projectReferences != null)
            {
                for (int i = 0; i < this.projectReferences.Count; i++)
                {
                    VsProjectReference t = this.projectReferences[i];
                    if (t != null)
                    {
                        t.ResetState();
                    }
                }
            }
        }

        #endregion
    }
}
